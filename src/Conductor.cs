/*
 * Base class for current-carrying coils. It holds the winding, wire diameter, current supply link
 * and drawing options, reads and writes them as text commands, and turns field results from the
 * object frame into the lab frame. findFields moves probe points into the object frame, lets a
 * subclass fill in objectFrameFindField, and moves the results back. Flux, self inductance, force
 * and torque share one path. A subclass builds _selfProbe and _formPathDensity, these are moved to
 * the lab frame, the probe is calculated against a partial field matrix, the results are summed
 * against the path density, and the probe is dropped.
 */
using System.Text;
using Tao.OpenGl;
using Zenrerix;

namespace BiotSavart {
/// <summary>
/// Conductor represents a loop of wire which can carry current.
/// This is the supertype of all coils.
/// </summary>
public class Conductor : BiotEntity {
/// <summary>
/// Default side count and default angle range; writeText compares against these to skip default
/// values.
/// </summary>
protected const int
	DEFAULT_nPhi= 12;
protected const double
	DEFAULT_phi0= 0, DEFAULT_phi1= 360;
/* Describes the intended geometry of the coil */
protected Parameter _wireDiameter;
protected bool _wireDiameterSpecified;
/// <summary>
/// Recomputed from the Euler angles at the end of each definition and each change.
/// </summary>
protected bool _coaxial;
/* The name of the current supply which will pilot this conductor */
protected string _currentSupply;
/* How much to scale the current supply values by */
protected double _currentScale;
/* Net Wire in the material of this Conductor */
protected double _winding; // dimensionless real
protected bool _windingSpecified;
/*
 * nPhi: number of sides to use when drawing (like cylinder)
 * phi0, phi1: start and end angle for drawing with OpenGL
 */
protected int _nPhi;
protected double _phi0;
protected double _phi1;
/* Enables paraxial field calculation for
 * speeding up loops of large radius and close to the axis.
 * paraxialR: maximum radius allowed for approximation */
protected bool _paraxialEnabled;
protected Parameter _paraxialR;

/* Instruct OpenGL to draw the filamentary version of the conductor */
protected bool _drawFilamentary;

/* Instruct OpenGL to draw it's dots */
protected bool _drawMPoints;
protected bool _drawLPoints;

/* Self Inductance. */
protected int _fluxPhiSteps;
protected Probe _selfProbe;
/// <summary>
/// Holds one vector per self-probe point, matched by index; it is summed against A or B at the same
/// point.
/// </summary>
protected XYZ[] _formPathDensity;
protected XYZ _force, _torque;
/// <summary>
/// While this is true, current() reports 1.
/// </summary>
protected bool _findingSelfInductance;

/// <summary>
/// Turns axisymmetric results into Cartesian ones at a point whose radial direction is (ux, uy). A
/// is azimuthal, so it becomes A·(-uy, ux, 0). B is Br along the radial direction plus Bz along z.
/// temp equals Br/r, taken from div B = 0, so no division by r is needed. On the x axis (ux = 1, uy
/// = 0) this gives C.xx = dBrdr, C.yy = temp and C.xy = 0.
/// </summary>
public void SolenoidalToCartesian(double ux, double uy,
	double A, double Br, double Bz,
	double dBrdr, double dBrdz, double dBzdr, double dBzdz,
	ref Field field)
	{
	field.A.x= - uy*A;
	field.A.y= ux*A;
	field.A.z= 0;
	field.B.x= ux*Br;
	field.B.y= uy*Br;
	field.B.z= Bz;
	// curl B = 0
	double temp= -(dBzdz + dBrdr);
	field.C.xx= ux*ux*dBrdr + uy*uy*temp;
	field.C.xy= ux*uy*(dBrdr - temp);
	field.C.xz= ux*dBrdz;
	field.C.yx= field.C.xy;
	field.C.yy= ux*ux*temp + uy*uy*dBrdr;
	field.C.yz= uy*dBrdz;
	field.C.zx= ux*dBzdr;
	field.C.zy= uy*dBzdr;
	field.C.zz= dBzdz;
	}

/// <summary>
/// Defaults are supply "0" scaled by 1, one turn and zero diameter, with both winding and diameter
/// marked as specified.
/// </summary>
public Conductor() : base() {
/**/
	_menuTableType= 2;
	_coaxial= true;
	setCurrentSupply("0");
	_currentScale= 1;
	_winding= 1;
	_windingSpecified= true;
	_wireDiameter= new Parameter(0);
	_wireDiameterSpecified= true;
	_nPhi= DEFAULT_nPhi;
	_phi0= DEFAULT_phi0;
	_phi1= DEFAULT_phi1;
	_fluxPhiSteps= 16;
	_paraxialEnabled= false;
	_paraxialR= new Parameter(0);
	_drawFilamentary= false;
	_drawMPoints= false;
	_drawLPoints= false;
	_selfProbe= null;
	_formPathDensity= null;
	} // Conductor::Conductor()

public void dealloc() {
/**/
	deleteSelfProbeAndPathDensity();
	} // Conductor::dealloc()

public override void startChange() {
/**/
	base.startChange();
	} // Conductor::startChange()

/// <summary>
/// The conductor is coaxial when the Euler angles are phi 90 with psi -90, or all zero.
/// </summary>
public override void endChange() {
/**/
	_coaxial= (_eulerPhi == 90 && _eulerPsi == -90) || (_eulerPhi == 0 && _eulerTheta == 0 && _eulerPsi == 0);
	base.endChange();

	} // Conductor::endChange()

public override void startDefinition() {
/**/
	base.startDefinition();
	// Both flags are cleared so that the definition's own commands decide which of winding and
	// diameter are given.
	_wireDiameterSpecified= false;
	_windingSpecified= false;
	} // Conductor::startDefinition()

public override void endDefinition() {
/**/
	_coaxial= (_eulerPhi == 90 && _eulerPsi == -90) || (_eulerPhi == 0 && _eulerTheta == 0 && _eulerPsi == 0);
	// If the definition gave neither, both become specified and keep their current values.
	if (!_windingSpecified && !_wireDiameterSpecified) {
		_windingSpecified= true;
		_wireDiameterSpecified= true;
		}
	base.endDefinition();
	} // Conductor::endDefinition()

public override ReadTextResult readCmd(string cmd, RSScanner scanner) {
/**/
string s;
Parameter p;
double d;
if (cmd == "currentid") {
	if (!scanner.scanToken(out s)) return ReadTextResult.Fail;
	setCurrentSupply(s);
	}

else if (cmd == "currentsupply") {
	if (!scanner.scanToken(out s)) return ReadTextResult.Fail;
	setCurrentSupply(s);
	}

else if (cmd == "currentscale") {
	d= 0;
	if (!scanner.scanDouble(ref d)) return ReadTextResult.Fail;
	// Multiplies the existing scale, so repeated commands compound: currentScale 2 followed by
	// current 3 gives 6.
	_currentScale *= d;
	}

else if (cmd == "current") {
	d= 0;
	if (!scanner.scanDouble(ref d)) return ReadTextResult.Fail;
	_currentScale *= d;
	// The current command also sets the supply name back to the constructor's default "0".
	setCurrentSupply("0");
	}

else if (cmd == "winding") {
	if (!scanner.scanDouble(ref _winding))
		return ReadTextResult.Fail;
	_windingSpecified= true;
	}

else if (cmd == "wirediameter") {
	if (!scanner.scanParameter(out p))
		return ReadTextResult.Fail;
	setWireDiameter(p);
	// A negative diameter is clamped to zero.
	if (_wireDiameter.mksValue() < 0) {
		setWireDiameter(new Parameter(0));
		}
	_wireDiameterSpecified= true;
	}

else if (cmd == "wireradius") {
	if (!scanner.scanParameter(out p))
		return ReadTextResult.Fail;
	// Doubles the root value and keeps its units, so a radius of 0.5 in some unit becomes a
	// diameter of 1 in that unit.
	p= new Parameter(2*p.rootValue(), p.units());
	setWireDiameter(p);
	if (_wireDiameter.mksValue() < 0) {
		setWireDiameter(new Parameter(0));
		}
	_wireDiameterSpecified= true;
	}

else if (cmd == "phi") {
	if (!scanner.scanDouble(ref _phi0)) return ReadTextResult.Fail;
	if (!scanner.scanDouble(ref _phi1)) return ReadTextResult.Fail;
	}

else if (cmd == "nphi") {
	if (!scanner.scanInt(ref _nPhi)) return ReadTextResult.Fail;
	// The side count is clamped to the range 3 to 128.
	if (_nPhi < 3) _nPhi= 3;
	if (_nPhi > 128) _nPhi= 128;
	}

else if (cmd == "paraxialenabled") {
	// The flag is set first so that a bare command means true; scanBool may then replace it.
	_paraxialEnabled= true;
	scanner.scanBool(ref _paraxialEnabled);
	}

else if (cmd == "drawfilamentary") {
	_drawFilamentary= true;
	scanner.scanBool(ref _drawFilamentary);
	}

else if (cmd == "drawmpoints" || cmd == "drawprobe") {
	_drawMPoints= true;
	scanner.scanBool(ref _drawMPoints);
	}

else if (cmd == "drawlpoints") {
	_drawLPoints= true;
	scanner.scanBool(ref _drawLPoints);
	}

else if (cmd == "paraxialr") {
	if (!scanner.scanParameter(out p))
		return ReadTextResult.Fail;
	setParaxialR(p);
	}

else if (cmd == "fluxphisteps") {
	if (!scanner.scanInt(ref _fluxPhiSteps)) return ReadTextResult.Fail;
	}

else return base.readCmd(cmd, scanner);

return ReadTextResult.Success;
} // Conductor::readCmd()

public void setCurrentSupply(string newCurrentSupply) {
/**/
if (newCurrentSupply != _currentSupply) {
	_currentSupply= newCurrentSupply;
	_feelsDifferent= true;
	}
} // Conductor::setCurrentSupply()

public string getCurrentSupply() {
/**/
return _currentSupply;
} // Conductor::getCurrentSupply()

public void setCurrentScale(double scale) {
/**/
if (_currentScale != scale) {
	_feelsDifferent= true;
	}
_currentScale= scale;
} // Conductor::setCurrentScale()

public double getCurrentScale() {
/**/
return _currentScale;
} // Conductor::getCurrentScale()

public Parameter wireDiameter() {
/**/
return _wireDiameter;
} // Conductor::wireDiameter()

public virtual void setWireDiameter(Parameter pR) {
/**/
if (_wireDiameter.mksValue() != pR.mksValue()) {
	_looksDifferent= true;
	_feelsDifferent= true;
	}
_wireDiameter= pR;
} // Conductor::setWireDiameter

public int fluxPhiSteps() {
/**/
return _fluxPhiSteps;
} // Conductor::fluxPhiSteps()

public void setFluxPhiSteps(int n) {
/**/
if (_fluxPhiSteps != n) {
	_looksDifferent= true;
	_feelsDifferent= true;
	}
_fluxPhiSteps= n;
} // Conductor::setFluxPhiSteps()

public int nPhi() {
/**/
return _nPhi;
} // Conductor::nPhi()

public double phi0() {
/**/
return _phi0;
} // Conductor::phi0()

public double phi1() {
/**/
return _phi1;
} // Conductor::phi1()

public void setNPhi(int nPhi) {
/**/
if (_nPhi != nPhi) {
	_looksDifferent= true;
	}
_nPhi= nPhi;
} // Conductor::setNPhi()

public void setPhi0(double phi0) {
/**/
if (_phi0 != phi0) {
	_looksDifferent= true;
	}
_phi0= phi0;
} // Conductor::setPhi0()

public void setPhi1(double phi1) {
/**/
if (_phi1 != phi1) {
	_looksDifferent= true;
	}
_phi1= phi1;
} // Conductor::setPhi1()

public bool paraxialEnabled() {
/**/
return _paraxialEnabled;
} // Conductor::paraxialEnabled()

public void setParaxialEnabled(bool enabled) {
/**/
if (_paraxialEnabled != enabled) {
	_feelsDifferent= true;
	}
_paraxialEnabled= enabled;
} // Conductor::setParaxialEnabled()

public Parameter paraxialR() {
/**/
return _paraxialR;
} // Conductor::paraxialR()

public void setParaxialR(Parameter pR) {
/**/
if (pR.mksValue() != _paraxialR.mksValue()) {
	_feelsDifferent= true;
	}
_paraxialR= pR;
} // Conductor::setParaxialR()

public double winding() {
/**/
return _winding;
} // Conductor::winding()

public void setWinding(double w) {
/**/
_windingSpecified= true;
if (w != _winding) {
	_looksDifferent= _feelsDifferent= true;
	}
_winding= w;
} // Conductor::setWinding()

public bool windingSpecified() {
/**/
return _windingSpecified;
} // Conductor::windingSpecified()

/// <summary>
/// Sets no change flag.
/// </summary>
public void setWindingSpecified(bool f) {
/**/
_windingSpecified= f;
} // Conductor::setWindingSpecified()

public bool wireDiameterSpecified() {
/**/
return _wireDiameterSpecified;
} // Conductor::wireDiameterSpecified() 

public void setWireDiameterSpecified(bool f) {
/**/
_wireDiameterSpecified= f;
} // Conductor::setWireDiameterSpecified()

public bool drawFilamentary() {
/**/
return _drawFilamentary;
} // Conductor::drawFilamentary()

public void setDrawFilamentary(bool enabled) {
/**/
if (_drawFilamentary != enabled) {
	_looksDifferent= true;
	}
_drawFilamentary= enabled;
} // Conductor::setDrawFilamentary()

public bool drawMPoints() {
/**/
return _drawMPoints;
} // Conductor::drawMPoints()

public void setDrawMPoints(bool enabled) {
/**/
if (_drawMPoints != enabled) {
	_looksDifferent= true;
	}
_drawMPoints= enabled;
} // Conductor::setDrawMPoints()

public bool drawLPoints() {
/**/
return _drawLPoints;
} // Conductor::drawLPoints()

public void setDrawLPoints(bool enabled) {
/**/
if (_drawLPoints != enabled) {
	_looksDifferent= true;
	}
_drawLPoints= enabled;
} // Conductor::setDrawLPoints()

/// <summary>
/// Always writes currentSupply, and writes the other settings only when they differ from their
/// defaults, using names that readCmd accepts. drawMPoints is written as drawProbe.
/// </summary>
public override void writeText(StringBuilder theText) {
/**/
base.writeText(theText);
theText.AppendFormat("currentSupply {0}\n", _currentSupply);
	if (_currentScale != 1) {
	theText.AppendFormat("currentScale {0}\n", _currentScale);
	}
if (_wireDiameterSpecified) {
	theText.AppendFormat("wireDiameter {0}\n", _wireDiameter);
	}
if (_windingSpecified) {
	theText.AppendFormat("winding {0}\n", _winding);
	}
if (_nPhi != DEFAULT_nPhi) {
	theText.AppendFormat("nPhi {0}\n", _nPhi);
	}
if (_phi0 != 0 || _phi1 != DEFAULT_phi1) {
	theText.AppendFormat("phi {0} {1}\n", _phi0, _phi1);
	}
if (_paraxialEnabled) {
	theText.AppendFormat("paraxialEnabled {0}\n", _paraxialEnabled);
	}
if (_paraxialR.mksValue() != 0) {
	theText.AppendFormat("paraxialR {0}\n", _paraxialR);
	}
if (_drawFilamentary) {
	theText.AppendFormat("drawFilamentary {0}\n", _drawFilamentary ? 1 : 0);
	}
if (_drawMPoints) {
	theText.AppendFormat("drawProbe {0}\n", _drawMPoints ? 1 : 0);
	}
if (_drawLPoints) {
	theText.AppendFormat("drawLPoints {0}\n", _drawLPoints ? 1 : 0);
	}
} // Conductor::writeText()

/// <summary>
/// Points are moved with the lab-to-object transform built with true, and results with the
/// object-to-lab transform built with false. n must not exceed the lengths of probe and field. An
/// abort returns before any result is turned back into the lab frame.
/// </summary>
public void findFields(int n, XYZ[] probe, Field[] field) {
/**/
int i;
XYZ p;
Zenrerix.GTransformer trans= new Zenrerix.GTransformer();
	setupTransformLabToObject(trans, true);
i= 0;
while (i < n) {
	if (Abort.CheckAbort()) return;
	p= probe[i];
	trans.transform(ref p);
	objectFrameFindField(p, ref field[i]);
	++i;
	}
trans.Ident();
	setupTransformObjectToLab(trans, false);
i= 0;
// A, B and P are transformed as vectors, and C as a tensor.
while (i < n) { trans.transform(ref field[i].A); ++i; }
i= 0;
while (i < n) { trans.transform(ref field[i].B); ++i; }
i= 0;
while (i < n) { trans.transform(ref field[i].P); ++i; }
i= 0;
while (i < n) { trans.transformTensor(ref field[i].C); ++i; }
} // Conductor::findFields()

/// <summary>
/// Does nothing here, so field stays as it was passed in.
/// </summary>
public virtual void objectFrameFindField(XYZ testpoint, ref Field field) {
/**/
} // Conductor::objectFrameFindField()

/// <summary>
/// Returns 1 while self inductance is being found, so the linked flux then equals the inductance.
/// Otherwise it returns the scaled supply current, or 0 when there is no supply manager.
/// </summary>
public double current() {
/**/
if (_findingSelfInductance) return 1;
Current currentSupply= _biotDoc.currentSupplyManager();
if (currentSupply != null)
	return _currentScale * currentSupply.currentForName(_currentSupply);
else return 0.0;
} // Conductor::current()

public void createSelfProbeAndPathDensity() {
/**/
createSelfProbeOptimizingForSelfInductance(false);
} // Conductor::createSelfProbeAndPathDensity()

/// <summary>
/// Does nothing here, so _selfProbe stays null and the flux, inductance, force and torque paths
/// return zero.
/// </summary>
public virtual void createSelfProbeOptimizingForSelfInductance(bool optimizeForSelfInductance) {
/**/
} // Conductor::createSelfProbeOptimizingForSelfInductance()

public void deleteSelfProbeAndPathDensity() {
/**/
_selfProbe= null;
_formPathDensity= null;
} // Conductor::deleteSelfProbeAndPathDensity()

/// <summary>
/// Probe points are moved with the true form of the transform and path-density vectors with the
/// false form, as in findFields. Returns without action when there is no probe.
/// </summary>
public void transformSelfProbeAndPathDensityToLabFrame() {
/**/
if (_selfProbe == null) return;
int	i, n;

Zenrerix.GTransformer trans= new Zenrerix.GTransformer();
setupTransformObjectToLab(trans, true);
_selfProbe.transformPoints(trans);
n= _selfProbe.numberOfPoints();
trans.Ident();
setupTransformObjectToLab(trans, false);
for (i= 0; i < n; ++i) {
	trans.transform(ref _formPathDensity[i]);
	}
} // Conductor::transformSelfProbeAndPathDensityToLabFrame()

/// <summary>
/// Uses the document's partial field matrix and the real current. The probe is connected for one
/// calculation only and deleted afterwards. Returns 0 when there is no document or no probe.
/// </summary>
public double findLinkedFlux() {
/**/
double	f= 0;
if (_biotDoc == null) return f;
_biotDoc.waitForCompute();
createSelfProbeAndPathDensity();
if (_selfProbe == null) return f;
transformSelfProbeAndPathDensityToLabFrame();

_biotDoc.partialFieldMatrix().connectProbe(_selfProbe, false);
_selfProbe.doCalc();
_biotDoc.partialFieldMatrix().disconnectProbe(_selfProbe);

f= fluxFromSelfProbe();
deleteSelfProbeAndPathDensity();

return f;
} // Conductor::findLinkedFlux()

public double findSelfInductance() {
/**/
double	inductance= 0;
if (_biotDoc != null) _biotDoc.waitForCompute();	// a compute reads current(), which is 1 A while this runs
createSelfProbeOptimizingForSelfInductance(true);
if (_selfProbe == null) return inductance;
transformSelfProbeAndPathDensityToLabFrame();
// A fresh matrix that holds only this conductor, so only its own field reaches the probe.
var partialFieldMatrix= new PartialFieldMatrix();
if (partialFieldMatrix != null) {
	partialFieldMatrix.connectConductor(this);
	partialFieldMatrix.connectProbe(_selfProbe, false);
	// find partial fields and path integrate them with path density
	_findingSelfInductance= true;
	_selfProbe.doCalc();
	_findingSelfInductance= false;
	inductance= fluxFromSelfProbe();
	}
deleteSelfProbeAndPathDensity();
return inductance;
} // Conductor::findSelfInductance()

/// <summary>
/// Returns false here; canCalculateForce follows this value.
/// </summary>
public virtual bool canCalculateFlux() {
/**/
return false;
} // Conductor::canCalculateFlux()

/// <summary>
/// Sums A·p over the probe points. For example, a point with A = (0, 2, 0) and path density (0,
/// 0.5, 0) adds 1. Returns 0 when there is no probe or no path density.
/// </summary>
public double fluxFromSelfProbe() {
/**/
int i, n;
double[] A_x, A_y, A_z;
XYZ p;
double f= 0;
if (_selfProbe != null && _formPathDensity != null) {
	n= _selfProbe.numberOfPoints();
	_selfProbe.getMagneticVectorPotential(out A_x, out A_y, out A_z);
	for (i= 0; i < n; ++i) {
		p= _formPathDensity[i];
		f += A_x[i]*p.x + A_y[i]*p.y + A_z[i]*p.z;
		}
	}
return f;
} // Conductor::fluxFromSelfProbe()

public bool canCalculateForce() {
	return canCalculateFlux();
}

/// <summary>
/// Zeroes force and torque first, so each early return leaves zero vectors.
/// </summary>
public void updateForceAndTorque() {
_force= new XYZ();
_torque= new XYZ();
if (_biotDoc == null) return;
if (_biotDoc.partialFieldMatrix() == null) return;
_biotDoc.waitForCompute();
createSelfProbeAndPathDensity();
if (_selfProbe == null) return;
transformSelfProbeAndPathDensityToLabFrame();

_biotDoc.partialFieldMatrix().connectProbe(_selfProbe, false, this);
_selfProbe.doCalc();
_biotDoc.partialFieldMatrix().disconnectProbe(_selfProbe);

_force= forceFromSelfProbe();
_torque= torqueFromSelfProbe();
deleteSelfProbeAndPathDensity();
} // Conductor::updateForceAndTorque()

/// <summary>
/// Sums p × B over the points and multiplies the result by current(). A zero current skips the sum
/// and returns a zero vector.
/// </summary>
public XYZ forceFromSelfProbe() {
/**/
int	i, n;
double[] B_x, B_y, B_z;
double	current;
XYZ	p, force;
force= new XYZ();
if (_selfProbe != null && _formPathDensity != null) {
	current= this.current();
	if (current != 0) {
	n= _selfProbe.numberOfPoints();
	_selfProbe.getMagneticFluxDensity(out B_x, out B_y, out B_z);
	for (i= 0; i < n; ++i) {
		p= _formPathDensity[i];
		force.x += p.y*B_z[i] - p.z*B_y[i];
		force.y += p.z*B_x[i] - p.x*B_z[i];
		force.z += p.x*B_y[i] - p.y*B_x[i];
		}
	force.x *= current;
	force.y *= current;
	force.z *= current;
	}
	}
return force;
} // Conductor::forceFromSelfProbe()

/// <summary>
/// Torque is taken about the mean of the probe points. Each point's p × B is crossed with that
/// point's offset from the mean, and the results are summed and scaled by current().
/// </summary>
public XYZ torqueFromSelfProbe() {
/**/
int	i, n;
double[] B_x, B_y, B_z;
double	current;
XYZ	p, f, center, position, t;
XYZ[] probeCoordinates;
XYZ	torque;
torque= new XYZ();
if (_selfProbe != null && _formPathDensity != null) {
	current= this.current();
	if (current != 0) {
	_selfProbe.getProbeCoordinates(out n, out probeCoordinates);
	_selfProbe.getMagneticFluxDensity(out B_x, out B_y, out B_z);
	// find center of coordinates
	center= new XYZ();
	for (i= 0; i < n; ++i) {
		p= probeCoordinates[i];
		center.x += p.x;
		center.y += p.y;
		center.z += p.z;
		}
	center.x /= n;
	center.y /= n;
	center.z /= n;
	for (i= 0; i < n; ++i) {
		p= _formPathDensity[i];
		// convert path density to force density
		f.x= p.y*B_z[i] - p.z*B_y[i];
		f.y= p.z*B_x[i] - p.x*B_z[i];
		f.z= p.x*B_y[i] - p.y*B_x[i];
		// find position relative to center
		position= probeCoordinates[i];
		position.x -= center.x;
		position.y -= center.y;
		position.z -= center.z;
		// torque is now position cross force
		t.x= position.y*f.z - position.z*f.y;
		t.y= position.z*f.x - position.x*f.z;
		t.z= position.x*f.y - position.y*f.x;
		// sum all torques together
		torque.x += t.x;
		torque.y += t.y;
		torque.z += t.z;
		}
	torque.x *= current;
	torque.y *= current;
	torque.z *= current;
	}
	}
return torque;
} // Conductor::torqueFromSelfProbe()

/// <summary>
/// Returns the value stored by the last call to updateForceAndTorque.
/// </summary>
public XYZ force() {
return _force;
}

public XYZ torque() {
return _torque;
}

} // Conductor{}
}
