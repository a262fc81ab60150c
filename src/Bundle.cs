/*
 * Models a conductor with a rectangular cross-section, width by height, that is split into a grid
 * of _nu by _nv elements. Text commands and setters change the geometry, packing, resolution and
 * drawing flags, and they set _looksDifferent or _feelsDifferent when a value actually changes. A
 * definition or a change is bracketed by two calls. startDefinition or startChange drops the
 * elements. endDefinition or endChange recomputes the resolution when it is automatic, derives
 * winding, wire diameter and current density in windingUpdate, rebuilds the elements through
 * makeElements, and then calls the base class.
 */
using System;
using System.Collections;
using System.Text;
using Tao.OpenGl;
using Zenrerix;

namespace BiotSavart {
/// <summary>
/// Subclasses supply the element geometry through makeElements and killElements, which do nothing
/// here.
/// </summary>
public class Bundle : Conductor {
protected Parameter _width, _height;
/* For automatic segmentation */
protected Parameter _resolution;
protected bool _autoResolution;
/* If YES, the bundle is drawn as an annular surface */
protected bool _drawSurface;
protected bool _drawElements;
/* Net Current Density *IN* the material of this Bundle.
Winding is the stuff in actual units that you enter in field texts.
_currentDensity is for internal use only. _currentDensity is NOT
position dependent */
protected bool _hexPacking;
/// <summary>
/// Holds turns per unit area, or turns per unit length when one side is zero, as set by
/// windingUpdate.
/// </summary>
protected double _currentDensity;
protected double _elementCurrent;  // signed directed current
/// <summary>
/// Element counts across the width and across the height; generateWinding keeps each count at least
/// 1.
/// </summary>
protected int _nu, _nv;

/// <summary>
/// Starts with a zero-sized section, automatic resolution and surface drawing.
/// _wireDiameterSpecified is cleared here after the base constructor has set it to true.
/// </summary>
protected Bundle() : base() {
/**/
setName("a Bundle");
_wireDiameterSpecified= false;
_width= new Parameter(0); _height= new Parameter(0);
_hexPacking= false;
setResolution(new Parameter(0.1));
_drawSurface= true;
_drawElements= false;
_autoResolution= true;
}

public bool drawElements() {
/**/
return _drawElements;
} // Bundle::drawElements()

public void setDrawElements(bool newFlag) {
/**/
if (_drawElements != newFlag) {
	_looksDifferent= true;
}
_drawElements= newFlag;
} // Bundle::setDrawElements()

public override ReadTextResult readCmd(string cmd, RSScanner scanner) {
/**/
string s;
Parameter p;

// Any token other than hex turns hex packing off. This branch has no return of its own and reaches
// the final Success return.
if (cmd == "packing") {
	if (!scanner.scanToken(out s)) return ReadTextResult.Fail;
	_hexPacking= s == "hex";
	}

else if (cmd == "resolution") {
	if (!scanner.scanParameter(out p)) return ReadTextResult.Fail;
	setResolution(p);
	// An explicit resolution turns automatic resolution off, so endDefinition keeps the value that
	// was read.
	_autoResolution= false;
	return ReadTextResult.Success;
	}

else if (cmd == "autoresolution") {
	// The flag is set first so that a bare command means true; scanBool may then replace it with a
	// value it reads.
	_autoResolution= true;
	scanner.scanBool(ref _autoResolution);
	return ReadTextResult.Success;
	}

else if (cmd == "drawelements") {
	_drawElements= true;
	return ReadTextResult.Success;
	}

else if (cmd == "drawloops") {
	_drawElements= true;	// for backwards compatability
	return ReadTextResult.Success;
	}

else if (cmd == "drawwires") {
	_drawElements= true;	// for backwards compatability
	return ReadTextResult.Success;
	}

else if (cmd == "drawsurface") {
	_drawSurface= true;
	scanner.scanBool(ref _drawSurface);
	return ReadTextResult.Success;
	}

else return base.readCmd(cmd, scanner);

return ReadTextResult.Success;
} // Bundle::readCmd()

public Parameter width() {
/**/
return _width;
} // Bundle::width()

public void setWidth(Parameter newWidth) {
/**/
if (!newWidth.Equals(_width)) {
	_looksDifferent= true;
	_feelsDifferent= true;
	}
_width= newWidth;
} // Bundle::setWidth()

public Parameter height() {
/**/
return _height;
} // Bundle::height();

public void setHeight(Parameter newHeight) {
/**/
if (!newHeight.Equals(_height)) {
	_looksDifferent= true;
	_feelsDifferent= true;
	}
_height= newHeight;
} // Bundle::setHeight()

public Parameter resolution() {
/**/
return _resolution;
} // Bundle::resolution()

/// <summary>
/// Compares by mksValue, so a value in other units but of equal size is not a change. If both the
/// old and new values are null, it returns without storing anything. A change to or from null
/// counts as a change. _looksDifferent is set only when elements are drawn.
/// </summary>
public void setResolution(Parameter newResolution) {
/**/
bool f= false;
if (_resolution == null) {
	if (newResolution == null) return;
	f= true;
	}
else if (newResolution == null) {
	f= true;
	}
else if (_resolution.mksValue() != newResolution.mksValue()) {
	f= true;
	}
if (f) {
	_feelsDifferent= true;
	if (_drawElements) {
		_looksDifferent= true;
		}
	}
_resolution= newResolution;
} // Bundle::setResolution()

public void setAutoResolution(bool flag) {
/**/
if (_autoResolution != flag) {
	_subtleChange= true;
	}
_autoResolution= flag;
} // Bundle::setAutoResolution(

public bool autoResolution() {
/**/
return _autoResolution;
} // Bundle::autoResolution()

/// <summary>
/// Uses a tenth of the larger side. For example, width 0.02 m and height 0.05 m give a resolution
/// of 0.005 m.
/// </summary>
protected virtual void updateResolution() {
/**/
double	resolution, width, height;
width= _width.mksValue();
height= _height.mksValue();
resolution= width;
if (height > resolution) resolution= height;
resolution /= 10;
setResolution(new Parameter(resolution));
} // Bundle::updateResolution()

public bool hexPacking() {
/**/
return _hexPacking;
} // Bundle::hexPacking()

public void setHexPacking(bool newPacking) {
/**/
if (_hexPacking != newPacking) {
	_feelsDifferent= true;
	_hexPacking= newPacking;
	}
} // Bundle::setHexPacking()

public bool drawSurface() {
/**/
return _drawSurface;
} // Bundle::drawSurface()

public void setDrawSurface(bool newDrawSurface) {
/**/
if (_drawSurface != newDrawSurface) {
	_looksDifferent= true;
	}
_drawSurface= newDrawSurface;
} // Bundle::setDrawSurface()

public virtual void makeElements() {
/**/
} // Bundle::makeElements()

public virtual void killElements() {
/**/
} // Bundle::killElements()

public override void startDefinition() {
/**/
killElements();
} // Bundle::startDefinition()

/// <summary>
/// The order matters. The resolution must be current before generateWinding counts elements, and
/// the counts must exist before makeElements runs. Because base.endDefinition runs last, a bundle
/// given neither winding nor diameter still has both flags false inside windingUpdate, which then
/// uses N = 1.
/// </summary>
public override void endDefinition() {
/**/
if (_autoResolution) {
	updateResolution();
	}
generateWinding();
makeElements();
base.endDefinition();
} // Bundle::endDefinition()

public override void startChange() {
/**/
base.startChange();
killElements();
} // Bundle::startChange()

public override void endChange() {
/**/
if (_autoResolution) {
	updateResolution();
	}
generateWinding();
makeElements();
base.endChange();
} // Bundle::endChange()

public override void writeText(StringBuilder theText) {
/**/
base.writeText(theText);
if (_hexPacking) {
	theText.Append("packing hex\n");
	}
// Resolution is always written, even when automatic. The autoResolution line after it turns
// automatic mode back on when the text is read.
theText.AppendFormat("resolution {0}\n", _resolution);
if (_autoResolution) {
	theText.Append("autoResolution\n");
	}
if (_drawElements) {
	theText.Append("drawElements\n");
	}
// Only the non-default false value is written, as 0.
if (!_drawSurface) {
	theText.AppendFormat("drawSurface {0}\n", _drawSurface ? 1 : 0);
	}
} // Bundle::writeText()

/// <summary>
/// Works only on its arguments. An unspecified winding is taken as N = 1 and an unspecified
/// diameter as 0. When exactly one of the two was given, the other is derived and returned.
/// currentDensity is always returned.
/// </summary>
public Hashtable windingUpdate(Parameter width, Parameter height,
	Parameter wireDiameter, double N,
	bool wireDiameterSpecified, bool windingSpecified,
	bool hexPacking) {
/* Returns a hash table with key values
winding, wireDiameter, currentDensity
*/
double d= wireDiameter.mksValue();
Hashtable res= new Hashtable();
if (!windingSpecified) N= 1;
if (!wireDiameterSpecified) d= 0;
double width_mks= width.mksValue();
double height_mks= height.mksValue();
double currentDensity;
// With both sides zero there is no section and the density is 0. With one side zero, the wires lie
// in a line along the other side, so the density is turns per metre and N is not rounded.
if (width_mks == 0) {
	if (height_mks == 0) {
		currentDensity= 0;
		}
	else {
	if (windingSpecified && !wireDiameterSpecified) {
		if (N != 0) {
			d= height_mks/N;
			}
		res["wireDiameter"]= new Parameter(d);
		}
	if (wireDiameterSpecified && !windingSpecified) {
		if (d != 0) {
			N= height_mks/d;
		}
		res["winding"]= N;
		}
	currentDensity= N/height_mks;
	}
	}
else {
if (height_mks == 0) {
	if (windingSpecified && !wireDiameterSpecified) {
		if (N != 0) {
			d= width_mks/N;
			}
		res["wireDiameter"]= new Parameter(d);
		}
	if (wireDiameterSpecified && !windingSpecified) {
		if (d != 0) {
			N= width_mks/d;
		}
		res["winding"]= N;
		}
	currentDensity= N/width_mks;
	}
else {
// Example: a 0.01 m by 0.01 m section gives an area of 1e-4 m². With d = 0.001 m and square
// packing, N = (int)(0.5 + 100) = 100 and the density is 1e6 per m². Hex packing multiplies
// area/d² by 1.1547.
double area= width_mks*height_mks;
if (windingSpecified && !wireDiameterSpecified) {
	if (N != 0) {
	if (hexPacking) {
		d= Math.Sqrt(1.1547*area/N);
		}
	else {
		d= Math.Sqrt(area/N);
		}
	}
	res["wireDiameter"]= new Parameter(d);
	}
if (wireDiameterSpecified && !windingSpecified) {
	if (d != 0) {
	if (hexPacking) {
		N= (int)(0.5 + 1.1547*area/(d*d));
		}
	else {
		N= (int)(0.5 + area/(d*d));
		}
	// A diameter larger than the section still gives one turn.
	if (N == 0) N= 1;
	}
	res["winding"]= N;
	}
currentDensity= N/area;
}
}
res["currentDensity"]= currentDensity;
return res;
} // Bundle::windingUpdate()

/// <summary>
/// Writes back only the keys that were derived, so values the user gave are kept.
/// </summary>
public void generateWinding() {
/**/
Hashtable res= windingUpdate(_width, _height, _wireDiameter, _winding, _wireDiameterSpecified, _windingSpecified, _hexPacking);
if (res.ContainsKey("winding"))
	_winding= (double)res["winding"];
if (res.ContainsKey("wireDiameter"))
	_wireDiameter= (Parameter)res["wireDiameter"];
_currentDensity= (double)res["currentDensity"];
double width= this.width().mksValue();
double height= this.height().mksValue();
double resolution= this.resolution().mksValue();
// Counts round to the nearest integer. Width 0.02 m over resolution 0.005 m gives 4 and height
// 0.05 m gives 10, so each of the 40 elements carries winding/40. A zero resolution gives a single
// element.
if (resolution != 0) {
	_nu= (int)(0.5 + width/resolution);
	_nv= (int)(0.5 + height/resolution);
	if (_nu < 1) _nu= 1;
	if (_nv < 1) _nv= 1;
	}
else {
	_nu= _nv= 1;
	}
_elementCurrent= _winding/(_nu*_nv);
} // Bundle::generateWinding()

} // Bundle{}
}
