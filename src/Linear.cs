/*
 * A probe that samples along a Path built from text and plots the chosen quantities against one
 * coordinate. Path text comes in through readCmd or setPathText, and generatePositionArray turns
 * the path into the probe's point array. The plot selection is a list of Hashtables that readCmd,
 * writeText and the editor share. startChange and endChange, and startDefinition and
 * endDefinition, each compare a saved copy of the path's vertex list with the current one. They
 * raise the base class flags _feelsDifferent, _looksDifferent and _plotDifferent, and regenerate
 * positions before handing off to the base class.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using Tao.OpenGl;
using BiotSavart;
using BiotSavart.Editor;

namespace BiotSavart
{
public class Linear : Probe
{
	/// <summary>
	/// The horizontal plot variable, read and written as the lowercase letter after "vs" in the
	/// plot command.
	/// </summary>
	public enum Versus
	{
		X,
		Y,
		Z,
		S
	}

	Path _path;
	/// <summary>
	/// Set by startDefinition and cleared when a "path" command is read; while set, each command is
	/// first offered to the path's own readCmd.
	/// </summary>
	bool _pathCompatibilityMode;
	/// <summary>
	/// Copy of the path's vertex list, taken in startChange or kept by endDefinition, against which
	/// differentList detects edits.
	/// </summary>
	PathVertex _oldPathList;

	Versus _versus;
	/// <summary>
	/// Each entry has the keys "name", "included" and "color"; updatePlotArrayUsingArray relies on
	/// the entry order set in initializePlotArray.
	/// </summary>
	System.Collections.Generic.List<Hashtable> _plotArray;
	bool _xAutoScale;
	double _xMin,_xMax;
	bool _yAutoScale;
	double _yMin,_yMax;

	/// <summary>
	/// The default path runs straight from the origin to (0,0,1) at resolution 0.1, and positions
	/// are generated at once so the probe has points before any definition is read.
	/// </summary>
	public Linear()
	{
		setName("a Linear");
		_plotDifferent = true;
		_path = new Path("start 0 0 0\nresolution 0.1\ngoto 0 0 1\n");
		_xAutoScale = true;
		_yAutoScale =true;
		initializePlotArray();
		_versus = Versus.Z;
		generatePositionArray();
	}

	~Linear()
	{
		_path.freeList(_oldPathList);
	}

	/// <summary>
	/// Builds the 18 plottable entries, all excluded at first, and installs them through
	/// setPlotArray so the plot is marked stale.
	/// </summary>
	protected void initializePlotArray()
	{
		System.Collections.Generic.List<Hashtable> p = new System.Collections.Generic.List<Hashtable>();
		Hashtable e;
		e = new Hashtable(); e["name"]="A";  e["included"]=false; e["color"]=System.Drawing.Color.Black;   p.Add(e);
		e = new Hashtable(); e["name"]="Ax"; e["included"]=false; e["color"]=System.Drawing.Color.Red;     p.Add(e);
		e = new Hashtable(); e["name"]="Ay"; e["included"]=false; e["color"]=System.Drawing.Color.Green;   p.Add(e);
		e = new Hashtable(); e["name"]="Az"; e["included"]=false; e["color"]=System.Drawing.Color.Blue;    p.Add(e);
		e = new Hashtable(); e["name"]="B";  e["included"]=false; e["color"]=System.Drawing.Color.Black;   p.Add(e);
		e = new Hashtable(); e["name"]="Bx"; e["included"]=false; e["color"]=System.Drawing.Color.Red;     p.Add(e);
		e = new Hashtable(); e["name"]="By"; e["included"]=false; e["color"]=System.Drawing.Color.Green;   p.Add(e);
		e = new Hashtable(); e["name"]="Bz"; e["included"]=false; e["color"]=System.Drawing.Color.Blue;    p.Add(e);
		e = new Hashtable(); e["name"]="f";  e["included"]=false; e["color"]=System.Drawing.Color.Cyan;    p.Add(e);
		e = new Hashtable(); e["name"]="dBxdx";  e["included"]=false; e["color"]=System.Drawing.Color.Red;     p.Add(e);
		e = new Hashtable(); e["name"]="dBxdy";  e["included"]=false; e["color"]=System.Drawing.Color.Orange;  p.Add(e);
		e = new Hashtable(); e["name"]="dBxdz";  e["included"]=false; e["color"]=System.Drawing.Color.Magenta; p.Add(e);
		e = new Hashtable(); e["name"]="dBydx";  e["included"]=false; e["color"]=System.Drawing.Color.Orange;  p.Add(e);
		e = new Hashtable(); e["name"]="dBydy";  e["included"]=false; e["color"]=System.Drawing.Color.Green;   p.Add(e);
		e = new Hashtable(); e["name"]="dBydz";  e["included"]=false; e["color"]=System.Drawing.Color.Cyan;    p.Add(e);
		e = new Hashtable(); e["name"]="dBzdx";  e["included"]=false; e["color"]=System.Drawing.Color.Magenta; p.Add(e);
		e = new Hashtable(); e["name"]="dBzdy";  e["included"]=false; e["color"]=System.Drawing.Color.Cyan;    p.Add(e);
		e = new Hashtable(); e["name"]="dBzdz";  e["included"]=false; e["color"]=System.Drawing.Color.Blue;    p.Add(e);
		setPlotArray(p);
	}

	public void setPlotArray(System.Collections.Generic.List<System.Collections.Hashtable> A)
	{
		_plotArray = A;
		_plotDifferent = true;
	}

	public System.Collections.Generic.List<Hashtable> plotArray()
	{
		return _plotArray;
	}

	/// <summary>
	/// Matches flags to entries by index, so A needs at least as many elements as _plotArray.
	/// Unlike setPlotArray, this does not set _plotDifferent.
	/// </summary>
	public void updatePlotArrayUsingArray(System.Collections.Generic.List<bool> A)
	{
		for (int i=0; i<_plotArray.Count; i++)
		{
			System.Collections.Hashtable h = _plotArray[i];
			h["included"]=A[i];
		}
	}

	/// <summary>
	/// Returns a new list holding the same Hashtable objects as _plotArray, in their original
	/// order.
	/// </summary>
	public System.Collections.Generic.List<System.Collections.Hashtable> filteredPlotArray()
	{
		System.Collections.Generic.List<System.Collections.Hashtable> a = new System.Collections.Generic.List<System.Collections.Hashtable>();
		foreach (System.Collections.Hashtable h in _plotArray)
		{
			if ((bool)h["included"]) a.Add(h);
		}
		return a;
	}

	/// <summary>
	/// The window controller is created only for a good result with a document attached; otherwise
	/// the existing one is left as it is.
	/// </summary>
	public override void makeWindowController()
	{
		if(_goodResult && _biotDoc!=null)
		{
			_windowController = new LinearDoc();
			_windowController.setProbe(this);
		}
	}

	public void plotDone()
	{
		if(_editor!=null)_editor.updateDynamicQuantities();
	}

	public override void makeEditor()
	{
		_editor = new LinearEditor(this);
	}

	/// <summary>
	/// Non-null text first sends null to the path's eatText, before the base class parses the new
	/// text.
	/// </summary>
	public override ReadTextResult eatText(string newText)
	{
		if(newText!=null) _path.eatText(null);
		return base.eatText(newText);
	}

	public void setVersus(Versus newVersus)
	{
		_versus = newVersus;
		_plotDifferent = true;
	}

	public Versus versus()
	{
		return _versus;
	}

	public void plotNone()
	{
		foreach (System.Collections.Hashtable h in _plotArray)
		{
			h["included"]=false;
		}
	}

	public void addToPlot(string word)
	{
		foreach (System.Collections.Hashtable h in _plotArray)
		{
			if((string)h["name"]==word) h["included"]=true;
		}
	}

	public bool getXAutoScale() {return _xAutoScale;}
	public double getXMin() {return _xMin;}
	public double getXMax() {return _xMax;}

	public bool getYAutoScale() {return _yAutoScale;}
	public double getYMin() {return _yMin;}
	public double getYMax() {return _yMax;}

	public void setXAuto(bool newFlag) {_xAutoScale=newFlag;_plotDifferent=true;}
	public void setXMin(double newValue) {_xMin=newValue;_plotDifferent=true;}
	public void setXMax(double newValue) {_xMax=newValue;_plotDifferent=true;}
	public void setYAuto(bool newFlag) {_yAutoScale=newFlag;_plotDifferent=true;}
	public void setYMin(double newValue) {_yMin=newValue;_plotDifferent=true;}
	public void setYMax(double newValue) {_yMax=newValue;_plotDifferent=true;}

	public string pathText()
	{
		return _path.text();
	}

	/// <summary>
	/// Only _subtleChange is set here; the position array is not regenerated.
	/// </summary>
	public void setPathText(string text)
	{
		_path.eatText(text);
		_subtleChange = true;
	}

	/// <summary>
	/// In compatibility mode, bare path commands mixed among probe commands go to the path. A
	/// command the path accepts ends here with Success.
	/// </summary>
	public override ReadTextResult readCmd(string cmd,RSScanner scanner)
	{
		if(_pathCompatibilityMode)
		{
			if(_path.readCmd(cmd,scanner)==ReadTextResult.Success) return ReadTextResult.Success;
		}
		if(cmd=="path")
		{
			_pathCompatibilityMode = false;
			string pathText;
			if(!scanner.scanBiotSavartStringIntoString(out pathText)) return ReadTextResult.Fail;
			_path.eatText(pathText);
		}
		else if(cmd=="plotrange" | cmd=="yrange")
		{
			double a=0,b=0;
			if(!scanner.scanDouble(ref a)) return ReadTextResult.Fail;
			if(!scanner.scanDouble(ref b)) return ReadTextResult.Fail;
			if(a!=0 || b!=0)
			{
				setYAuto(false); setYMin(a); setYMax(b);
			}
			else setYAuto(true);
		}
		else if(cmd=="xrange")
		{
			double a=0,b=0;
			if(!scanner.scanDouble(ref a)) return ReadTextResult.Fail;
			if(!scanner.scanDouble(ref b)) return ReadTextResult.Fail;
			if(a!=0 || b!=0)
			{
				setXAuto(false); setXMin(a); setXMax(b);
			}
			else setXAuto(true);
		}
		else if(cmd=="plot")
		{
			// plotNone runs first, so each plot command replaces the selection. Lowercase a/b
			// names are normalized, and once "vs" (any case) is seen, the later words only pick
			// the versus axis. Example: "plot bx by vs s" includes Bx and By and sets Versus.S.
			// Derivative names must match case exactly, and unknown words are ignored.
			string word;
			int vs=0;
			plotNone();
			while(scanner.scanToken(out word))
			{
				if(word=="bx") word="Bx";
				else if(word=="by") word="By";
				else if(word=="bz") word="Bz";
				else if(word=="b") word="B";
				else if(word=="ax") word="Ax";
				else if(word=="ay") word="Ay";
				else if(word=="az") word="Az";
				else if(word=="a") word="A";
				if(word.ToLower() == "vs")
				{
					vs = 1;
				}
				if(vs!=0)
				{
					if(word == "x") setVersus(Versus.X);
					if(word == "y") setVersus(Versus.Y);
					if(word == "z") setVersus(Versus.Z);
					if(word == "s") setVersus(Versus.S);
				}
				else addToPlot(word);
			}
		}
		else return base.readCmd(cmd,scanner);
		return ReadTextResult.Success;
	}

	/// <summary>
	/// Emits the same commands readCmd parses: the path in braces, the included names followed by
	/// "vs" and the axis, and x or y ranges only when not auto scaled.
	/// </summary>
	public override void writeText(StringBuilder destination)
	{
		base.writeText(destination);
		destination.Append("path {");
		destination.Append(packagedVersionOfString(_path.text()));
		destination.Append("}\n");
		destination.Append("plot ");
		foreach (System.Collections.Hashtable h in filteredPlotArray())
		{
			destination.Append(h["name"]);
			destination.Append(" ");
		}
		switch(_versus)
		{
		case Versus.X:
			destination.Append("vs x\n");
			break;
		case Versus.Y:
			destination.Append("vs y\n");
			break;
		case Versus.Z:
			destination.Append("vs z\n");
			break;
		case Versus.S:
			destination.Append("vs s\n");
			break;
		default:
			destination.Append("\n");
			break;
		}
		if(!_xAutoScale) destination.AppendFormat("xrange {0} {1}\n",_xMin,_xMax);
		if(!_yAutoScale) destination.AppendFormat("yrange {0} {1}\n",_yMin,_yMax);
	}

	/// <summary>
	/// Each new definition starts with both axes auto scaled and path compatibility mode on.
	/// </summary>
	public override void startDefinition()
	{
		base.startDefinition();
		_path.prepareToReadCommands();
		setXAuto(true); setYAuto(true);
		_pathCompatibilityMode = true;
	}

	/// <summary>
	/// Unlike endChange, a changed path list replaces the stored copy, which is kept so the next
	/// definition compares against it. Positions must be regenerated before base.endDefinition
	/// runs.
	/// </summary>
	public override void endDefinition()
	{
		if(_path.differentList(_oldPathList))
		{
			_path.freeList(_oldPathList);
			_oldPathList = _path.getListCopy();
			_feelsDifferent=true;
			_looksDifferent=true;
		}
		if(_feelsDifferent)
		{
			generatePositionArray();
			_plotDifferent=true;
		}
		base.endDefinition();
	}

	/// <summary>
	/// Pairs with endChange, which compares against this copy and then frees it.
	/// </summary>
	public override void startChange()
	{
		base.startChange();
		_oldPathList = _path.getListCopy();
	}

	public override void endChange()
	{
		if(_path.differentList(_oldPathList))
		{
			_feelsDifferent=true;
			_looksDifferent=true;
		}
		_path.freeList(_oldPathList);
		_oldPathList = null;
		if(_feelsDifferent)
		{
			generatePositionArray();
			_plotDifferent=true;
		}
		base.endChange();
	}

	/// <summary>
	/// pointCount is overwritten by the out parameter; only the q array becomes probe points, and t
	/// is discarded. Points are then moved to the lab frame.
	/// </summary>
	public void generatePositionArray()
	{
		int pointCount;
		XYZ[] q;
		XYZ[] t;

		pointCount = _numberOfPoints;
		_path.fullVectorArray(out pointCount,out q,out t,false);
		setNumberOfPoints(pointCount,q);
		transformPointsToLabFrame();
	}

	/// <summary>
	/// The path's vertices and curve are drawn after the base drawing.
	/// </summary>
	public override void drawUsingOpenGL()
	{
		superDraw();

		bool showVertices = true;
		bool drawCurve = true;
		if(showVertices) _path.drawVertices();
		if(drawCurve) _path.draw();
	}

	/// <summary>
	/// The bounds come from the path alone.
	/// </summary>
	public override Extents extents()
	{
		return _path.extents();
	}
}
}
