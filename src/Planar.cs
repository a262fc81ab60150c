/*
 * A probe that samples a flat grid of probeNu by probeNv points. The grid spans the parallelogram
 * from the origin along vectors U and V, and is then moved to the lab frame. U and V are each held
 * twice: as Parameters with units, which writeText emits, and as XYZ values in mks, which
 * makeGrid, extents and drawing use. Each setter keeps the two in step. After a recompute,
 * plotRange sets the contour scale from the data named by _curveToPlot, and drawUsingOpenGL draws
 * the contour plus either grid lines or a frame. endDefinition and endChange close an unwanted
 * separate window and rebuild the grid when the shape changed.
 */
using System.Text;
using Tao.OpenGl;
using BiotSavart;
using BiotSavart.Editor;

namespace BiotSavart
{
public class Planar : Probe
{
	/// <summary>
	/// makeGrid creates probeNu*probeNv points.
	/// </summary>
	public int probeNu,probeNv;
	public Parameter probeUX,probeUY,probeUZ;
	public Parameter probeVX,probeVY,probeVZ;
	/// <summary>
	/// XYZ is a struct, so these values are copied wherever they are handed out, as in
	/// describeProbe.
	/// </summary>
	XYZ probeU,probeV;

	/// <summary>
	/// Passed to dataForName to choose the data that is contoured and range-scanned.
	/// </summary>
	string _curveToPlot;
	/// <summary>
	/// While true, plotRange overwrites _contourMin and _contourMax from the data.
	/// </summary>
	bool   _plotAuto;
	double _contourMin;
	double _contourMax;
	bool   _apartWindow;
	/// <summary>
	/// Zero means no "contour" line is written.
	/// </summary>
	double _contourDelta;

	Contour3 contourObject;
	public bool _drawContour;
	public bool _drawGrid;
	public bool _drawFrame;

	/// <summary>
	/// The defaults are U = (0.5,0,0), V = (0,0,1) and a 5 by 10 grid, which gives 50 points once
	/// makeGrid runs.
	/// </summary>
	public Planar()
	{
		setName("a Planar");
		_plotDifferent = true;
		_apartWindow = false;
		_windowController = null;
		contourObject = null;
		_drawContour = true;
		_drawGrid = true;
		_drawFrame = true;

		_curveToPlot = "B";
		_plotAuto = true;
		_contourMin=0;_contourMax=0;
		_contourDelta=0;
		probeNu=5;
		probeNv=10;
		probeU.x=0.5;probeU.y=0.0;probeU.z=0.0;
		probeV.x=0.0;probeV.y=0.0;probeV.z=1.0;
		probeUX = new Parameter(probeU.x);
		probeUY = new Parameter(probeU.y);
		probeUZ = new Parameter(probeU.z);
		probeVX = new Parameter(probeV.x);
		probeVY = new Parameter(probeV.y);
		probeVZ = new Parameter(probeV.z);
		makeGrid();
	}

	public override void makeWindowController()
	{
		if(_goodResult && _biotDoc!=null && _apartWindow)
		{
			_windowController = new PlanarDoc();
			_windowController.setProbe(this);
		}
	}
	/// <summary>
	/// The "u" and "v" commands take two or three numbers and an optional unit word applied to all
	/// of them. With only two numbers they become x and z and y is 0, so "u 1 2" gives (1,0,2).
	/// These commands set no change flags.
	/// </summary>
	public override ReadTextResult readCmd(string cmd,RSScanner scanner)
	{
		if(cmd=="u")
		{
			double ux=0,uy=0,uz=0;
			string units=null;
			if(!scanner.scanDouble(ref ux)) return ReadTextResult.Fail;
			if(!scanner.scanDouble(ref uy)) return ReadTextResult.Fail;
			if(!scanner.scanDouble(ref uz)) {uz=uy; uy=0;}
			scanner.scanCharactersFromSet(RSCharacterSet.whitespaceCharacterSet());
			scanner.scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(),out units);
			probeUX = new Parameter(ux,units);probeU.x = probeUX.mksValue();
			probeUY = new Parameter(uy,units);probeU.y = probeUY.mksValue();
			probeUZ = new Parameter(uz,units);probeU.z = probeUZ.mksValue();
		}
		else if(cmd=="v")
		{
			double vx=0,vy=0,vz=0;
			string units=null;
			if(!scanner.scanDouble(ref vx)) return ReadTextResult.Fail;
			if(!scanner.scanDouble(ref vy)) return ReadTextResult.Fail;
			if(!scanner.scanDouble(ref vz)) {vz=vy; vy=0;}
			scanner.scanCharactersFromSet(RSCharacterSet.whitespaceCharacterSet());
			scanner.scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(),out units);
			probeVX = new Parameter(vx,units);probeV.x = probeVX.mksValue();
			probeVY = new Parameter(vy,units);probeV.y = probeVY.mksValue();
			probeVZ = new Parameter(vz,units);probeV.z = probeVZ.mksValue();
		}
		else if(cmd=="start")
		{
			XYZ v = XYZ.Make(0,0,0);
			if(!scanner.scanVectorL(ref v)) return ReadTextResult.Fail;
			setPosition(v);
		}
		else if(cmd=="grid")
		{
			int gu=0,gv=0;
			if(!scanner.scanInt(ref gu)) return ReadTextResult.Fail;
			if(!scanner.scanInt(ref gv)) return ReadTextResult.Fail;
			setGrid(gu,gv);
		}
		else if(cmd=="ux")
		{
			scanner.scanParameter(out probeUX);
			probeU.x = probeUX.mksValue();
		}
		else if(cmd=="uy")
		{
			scanner.scanParameter(out probeUY);
			probeU.y = probeUY.mksValue();
		}
		else if(cmd=="uz")
		{
			scanner.scanParameter(out probeUZ);
			probeU.z = probeUZ.mksValue();
		}
		else if(cmd=="vx")
		{
			scanner.scanParameter(out probeVX);
			probeV.x = probeVX.mksValue();
		}
		else if(cmd=="vy")
		{
			scanner.scanParameter(out probeVY);
			probeV.y = probeVY.mksValue();
		}
		else if(cmd=="vz")
		{
			scanner.scanParameter(out probeVZ);
			probeV.z = probeVZ.mksValue();
		}
		else if(cmd=="contour")
		{
			// A missing number leaves x at 0, which setContourDelta stores.
			double x=0;
			scanner.scanDouble(ref x);
			setContourDelta(x);
		}
		else if(cmd=="apartwindow")
		{
			// Each flag is set true before scanBool reads into it, so the bare keyword means true
			// if scanBool leaves it unchanged.
			_apartWindow = true;
			scanner.scanBool(ref _apartWindow);
		}
		else if(cmd=="drawgrid")
		{
			_drawGrid = true;
			scanner.scanBool(ref _drawGrid);
		}
		else if(cmd=="drawframe")
		{
			_drawFrame = true;
			scanner.scanBool(ref _drawFrame);
		}
		else if(cmd=="drawcontour")
		{
			_drawContour = true;
			scanner.scanBool(ref _drawContour);
		}
		else if(cmd=="plotrange")
		{
			double a=0,b=0;
			// The non-short-circuit & runs both scans; the fixed range applies only when both
			// succeed.
			if(scanner.scanDouble(ref a) & scanner.scanDouble(ref b))
			{
				setPlotAuto(false);
				setContourMin(a); setContourMax(b);
			}
		}
		else if(cmd=="plot")
		{
			string a;
			// Only the first token is used; lowercase b names are normalized to capitals.
			if(scanner.scanToken(out a))
			{
				if(a=="bx") a="Bx";
				else if(a=="by") a="By";
				else if(a=="bz") a="Bz";
				else if(a=="b") a="B";
				setCurveToPlot(a);
			}
		}
		else return base.readCmd(cmd,scanner);
		return ReadTextResult.Success;
	}

	/// <summary>
	/// U and V are written one Parameter per line; booleans are written as 1 or 0, and the range
	/// and delta only when not auto or nonzero.
	/// </summary>
	public override void writeText(StringBuilder destination)
	{
		base.writeText(destination);
		destination.AppendFormat("grid {0} {1}\n",probeNu,probeNv);
		destination.AppendFormat("uX {0}\n",probeUX);
		destination.AppendFormat("uY {0}\n",probeUY);
		destination.AppendFormat("uZ {0}\n",probeUZ);
		destination.AppendFormat("vX {0}\n",probeVX);
		destination.AppendFormat("vY {0}\n",probeVY);
		destination.AppendFormat("vZ {0}\n",probeVZ);
		destination.AppendFormat("plot {0}\n",_curveToPlot);
		if(!_plotAuto)
			destination.AppendFormat("plotrange {0} {1}\n",_contourMin,_contourMax);
		if(_contourDelta!=0)
			destination.AppendFormat("contour {0}\n",_contourDelta);
		destination.AppendFormat("apartWindow {0}\n",_apartWindow?1:0);
		destination.AppendFormat("drawGrid {0}\n",_drawGrid?1:0);
		destination.AppendFormat("drawContour {0}\n",_drawContour?1:0);
		destination.AppendFormat("drawFrame {0}\n",_drawFrame?1:0);
	}

	public bool plotAuto()
	{
		return _plotAuto;
	}
	/// <summary>
	/// The plot is marked stale only when the value actually changes.
	/// </summary>
	public void setPlotAuto(bool f)
	{
		if(f!=_plotAuto) _plotDifferent=true;
		_plotAuto=f;
	}
	public void setContourDelta(double delta)
	{
		if(_contourDelta != delta) _plotDifferent=true;
		_contourDelta = delta;
	}
	/// <summary>
	/// Setting min or max alone raises no flag; readCmd pairs it with setPlotAuto(false).
	/// </summary>
	public void setContourMin(double newValue)
	{
		_contourMin = newValue;
	}
	public void setContourMax(double newValue)
	{
		_contourMax = newValue;
	}
	/// <summary>
	/// Equal counts return early. Negatives are clamped to 0 after that comparison, so
	/// setGrid(-1,3) stores 0 by 3 and sets the flags each time it is called.
	/// </summary>
	public void setGrid(int nnu,int nnv)
	{
		if(nnu==probeNu && nnv==probeNv) return;
		probeNu=nnu;probeNv=nnv;
		if(probeNu<0) probeNu=0;
		if(probeNv<0) probeNv=0;
		_feelsDifferent=_looksDifferent=true;
	}
	/// <summary>
	/// Changes are detected by comparing mks values before the new Parameters are stored, and the
	/// Parameters are stored even when nothing differs.
	/// </summary>
	public void setProbeU(Parameter ux,Parameter uy,Parameter uz)
	{
		if(probeU.x != ux.mksValue()) _feelsDifferent=_looksDifferent=true;
		if(probeU.y != uy.mksValue()) _feelsDifferent=_looksDifferent=true;
		if(probeU.z != uz.mksValue()) _feelsDifferent=_looksDifferent=true;
		probeUX = ux; probeU.x = probeUX.mksValue();
		probeUY = uy; probeU.y = probeUY.mksValue();
		probeUZ = uz; probeU.z = probeUZ.mksValue();
	}
	public void setProbeV(Parameter vx,Parameter vy,Parameter vz)
	{
		if(probeV.x != vx.mksValue()) _feelsDifferent=_looksDifferent=true;
		if(probeV.y != vy.mksValue()) _feelsDifferent=_looksDifferent=true;
		if(probeV.z != vz.mksValue()) _feelsDifferent=_looksDifferent=true;
		probeVX = vx; probeV.x = probeVX.mksValue();
		probeVY = vy; probeV.y = probeVY.mksValue();
		probeVZ = vz; probeV.z = probeVZ.mksValue();
	}

	public string curveToPlot()
	{
		return _curveToPlot;
	}
	public void setCurveToPlot(string curveToPlot)
	{
		if(_curveToPlot==curveToPlot) return;
		_curveToPlot = curveToPlot;
		_plotDifferent = true;
	}
	public bool apartWindow()
	{
		return _apartWindow;
	}
	public void setApartWindow(bool f)
	{
		_apartWindow=f;
		_plotDifferent = true;
	}
	public bool drawContour()
	{
		return _drawContour;
	}
	public void setDrawContour(bool f)
	{
		if(f!=_drawContour) _looksDifferent = true;
		_drawContour=f;
	}
	public bool drawGrid()
	{
		return _drawGrid;
	}
	public void setDrawGrid(bool f)
	{
		if(f!=_drawGrid) _looksDifferent = true;
		_drawGrid=f;
	}
	public bool drawFrame()
	{
		return _drawFrame;
	}
	public void setDrawFrame(bool f)
	{
		if(f!=_drawFrame) _looksDifferent = true;
		_drawFrame=f;
	}

	/// <summary>
	/// Returns copies of the counts and vectors, so callers may scale u and v freely. The result is
	/// true only when points exist.
	/// </summary>
	public bool describeProbe(out int pnu,out int pnv,out XYZ u,out XYZ v)
	{
		pnu=probeNu; pnv=probeNv; u=probeU; v=probeV;
		return (_numberOfPoints>0);
	}

	public override void doCalc()
	{
		base.doCalc();
	}

	/// <summary>
	/// Runs doMacro before plotRange, so the scale is set after the macro.
	/// </summary>
	public override void recomputeIsComplete()
	{
		base.recomputeIsComplete();
		if(_drawContour)announce(Change.Dynamic);
		doMacro();
		plotRange();
	}

	/// <summary>
	/// With auto on, it scans all points for the extremes: data [3,-1,5] gives min -1 and max 5.
	/// Null data or no points gives 0 and 0.
	/// </summary>
	public override void plotRange()
	{
		if(_plotAuto)
		{
			double []currentData;
			int i;
			currentData = dataForName(_curveToPlot);
			if(currentData!=null && _numberOfPoints>0)
			{
				_contourMin = _contourMax = currentData[0];
				for(i=1;i<_numberOfPoints;i++)
				{
					if(currentData[i]<_contourMin) _contourMin = currentData[i];
					if(currentData[i]>_contourMax) _contourMax = currentData[i];
				}
			}
			else
			{
				_contourMin = _contourMax = 0;
			}
		}
		if(_editor!=null) _editor.updateDynamicQuantities();
		if(_drawContour)announce(Change.Dynamic);
	}

	public double contourMin()
	{
		return _contourMin;
	}

	public double contourMax()
	{
		return _contourMax;
	}

	public double contourDelta()
	{
		return _contourDelta;
	}

	/// <summary>
	/// Rebuilt on each draw and left null when there are no points. The shape starts at a zero base
	/// point, which is the same local origin makeGrid uses.
	/// </summary>
	public void makeContourObject()
	{
		double[] currentData;

		contourObject = null;
		if(_numberOfPoints>0)
		{
			currentData = dataForName(_curveToPlot);
			contourObject = new Contour3();
			XYZ basePoint = new XYZ();basePoint.x=basePoint.y=basePoint.z=0;
			contourObject.SetShape(basePoint,probeU,probeV);
			contourObject.SetData(probeNu,probeNv,currentData);
			contourObject.SetScale(_contourMin,_contourMax);
			contourObject.SetDelta(contourDelta());
		}
	}

	/// <summary>
	/// The contour is drawn before the grid or frame lines.
	/// </summary>
	public override void drawUsingOpenGL()
	{
		superDraw();
		if(_drawContour)
		{
			makeContourObject();
			if(contourObject!=null) contourObject.draw();
		}
		int pnu,pnv;
		XYZ u,v;
		XYZ p,q;
		if(_drawGrid)
		{
			// There are pnv lines parallel to U, stepped by V/(pnv-1); with pnv = 10 and V =
			// (0,0,1) they lie at z = 0, 1/9, ..., 1.
			describeProbe(out pnu,out pnv,out u,out v);
			p.x=p.y=p.z=0;
			v.x/=(pnv-1);
			v.y/=(pnv-1);
			v.z/=(pnv-1);
			Gl.glBegin(Gl.GL_LINES);
			while(pnv-->0)
			{
				q.x = p.x+u.x; q.y = p.y+u.y; q.z = p.z+u.z;
				Gl.glVertex3d(p.x,p.y,p.z);
				Gl.glVertex3d(q.x,q.y,q.z);
				p.x += v.x; p.y += v.y; p.z += v.z;
			}			
			Gl.glEnd();
			// describeProbe is called again because the loop above used up pnv and scaled v. This
			// pass draws pnu lines parallel to V, stepped by U/(pnu-1).
			describeProbe(out pnu,out pnv,out u,out v);
			p.x=p.y=p.z=0;
			u.x/=(pnu-1);
			u.y/=(pnu-1);
			u.z/=(pnu-1);
			Gl.glBegin(Gl.GL_LINES);
			while(pnu-->0)
			{
				q.x = p.x+v.x; q.y = p.y+v.y; q.z = p.z+v.z;
				Gl.glVertex3d(p.x,p.y,p.z);
				Gl.glVertex3d(q.x,q.y,q.z);
				p.x += u.x; p.y += u.y; p.z += u.z;
			}			
			Gl.glEnd();
		}
		else if(_drawFrame)
		{
			describeProbe(out pnu,out pnv,out u,out v);
			p.x=p.y=p.z=0;
			Gl.glBegin(Gl.GL_LINE_LOOP);
			Gl.glVertex3d(p.x,p.y,p.z);
			q.x = p.x+u.x; q.y = p.y+u.y; q.z = p.z+u.z;
			Gl.glVertex3d(q.x,q.y,q.z);
			q.x += v.x; q.y += v.y; q.z += v.z;
			Gl.glVertex3d(q.x,q.y,q.z);
			q.x -= u.x; q.y -= u.y; q.z -= u.z;
			Gl.glVertex3d(q.x,q.y,q.z);
			Gl.glEnd();
		}
	}

	/// <summary>
	/// The separate window closes when apartWindow is off. _plotDifferent is forced true, so
	/// _looksDifferent then follows _drawContour. The grid is rebuilt before base.endDefinition
	/// sees the flags.
	/// </summary>
	public override void endDefinition()
	{
		if(!_apartWindow && _windowController!=null)
		{
			_windowController.close();
			_windowController = null;
		}
		_plotDifferent=true;
		if(_plotDifferent && _drawContour) _looksDifferent=true;
		if(_feelsDifferent) makeGrid();
		if(_looksDifferent) _plotDifferent=true;
		base.endDefinition();
	}
	/// <summary>
	/// Follows the same order as endDefinition.
	/// </summary>
	public override void endChange()
	{
		if(!_apartWindow && _windowController!=null)
		{
			_windowController.close();
			_windowController = null;
		}
		_plotDifferent=true;
		if(_plotDifferent && _drawContour) _looksDifferent=true;
		if(_feelsDifferent) makeGrid();
		if(_looksDifferent) _plotDifferent=true;
		base.endChange();
	}

	public override void makeEditor()
	{
		_editor = new PlanarEditor(this);
	}

	/// <summary>
	/// Point index = u*probeNv + v, stepping U/(probeNu-1) and V/(probeNv-1). With probeNu = 5 and
	/// U = (0.5,0,0), x takes 0, 0.125, ..., 0.5. A count of 1 leaves its step at 0, so that row
	/// stays at the origin.
	/// </summary>
	public void makeGrid()
	{
		double p,q;
		double x;
		int u,v;
		double ux=0,uy=0,uz=0,vx=0,vy=0,vz=0;
		setNumberOfPoints(probeNu*probeNv);
		if(probeNv>1)
		{
			vx = probeV.x / (probeNv-1);
			vy = probeV.y / (probeNv-1);
			vz = probeV.z / (probeNv-1);
		}
		if(probeNu>1)
		{
			ux = probeU.x / (probeNu-1);
			uy = probeU.y / (probeNu-1);
			uz = probeU.z / (probeNu-1);
		}
		p=0;q=0;x=0;
		XYZ[] rp = _probePoint;
		int rpIndex = 0;
		for(u=0;u<probeNu;u++)
		{
			for(v=0;v<probeNv;v++)
			{
				rp[rpIndex].x = p + ux*u + vx*v;
				rp[rpIndex].y = q + uy*u + vy*v;
				rp[rpIndex].z = x + uz*u + vz*v;
				rpIndex++;
			}
		}
		transformPointsToLabFrame();
	}

	/// <summary>
	/// Bounding box of the corners 0, U, V and U+V in the local frame, always including the origin.
	/// With the defaults it is x 0..0.5, y 0..0 and z 0..1.
	/// </summary>
	public override Extents extents()
	{
		double xMin,yMin,zMin;
		double xMax,yMax,zMax;
		double q,qq,qqq;

		xMin = xMax = yMin = yMax = zMin = zMax = 0;
		q = probeU.x;qq = probeU.y;qqq = probeU.z;
		if(q<xMin) xMin=q;if(q>xMax) xMax=q;
		if(qq<yMin) yMin=qq;if(qq>yMax) yMax=qq;
		if(qqq<zMin) zMin=qqq;if(qqq>zMax) zMax=qqq;
		q = probeV.x;qq = probeV.y;qqq = probeV.z;
		if(q<xMin) xMin=q;if(q>xMax) xMax=q;
		if(qq<yMin) yMin=qq;if(qq>yMax) yMax=qq;
		if(qqq<zMin) zMin=qqq;if(qqq>zMax) zMax=qqq;
		q = probeU.x+probeV.x;qq = probeU.y+probeV.y;qqq = probeU.z+probeV.z;
		if(q<xMin) xMin=q;if(q>xMax) xMax=q;
		if(qq<yMin) yMin=qq;if(qq>yMax) yMax=qq;
		if(qqq<zMin) zMin=qqq;if(qqq>zMax) zMax=qqq;
		Extents e = new Extents();
		e.xMin=xMin;e.xMax=xMax;e.yMin=yMin;e.yMax=yMax;e.zMin=zMin;e.zMax=zMax;
		return e;
	}
}
}
