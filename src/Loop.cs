/*
 * Describes a conductor made of coaxial circular loops about the z axis. Each loop has its own
 * radius, altitude along z and winding weight, held in a LoopInfoid. Text commands read during a
 * definition build the loop list, and writeText writes it back in the same brace form. The field
 * at a point is the winding-weighted sum of each loop's axisymmetric field, converted from
 * cylindrical to Cartesian components. Drawing shows each loop as a torus, or in the coaxial view
 * as its cut through the x-z plane. Probe points with tangent weights are also placed along the
 * loops.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Tao.OpenGl;
using Zenrerix;
using BiotSavart.Editor;
using BiotSavart.BField;

namespace BiotSavart
{
    /// <summary>
    /// Holds one loop's radius and altitude as Parameters, and its winding as a plain factor that
    /// scales that loop's field contributions.
    /// </summary>
    public class LoopInfoid
    {
        private Parameter _radius;
        private Parameter _altitude;
        private double _winding;

        public void setRadius(Parameter radius)
        {
            _radius = radius;
        }
        public void setAltitude(Parameter altitude)
        {
            _altitude = altitude;
        }
        public void setWinding(double winding)
        {
            _winding = winding;
        }
        public Parameter radius()
        {
            return _radius;
        }
        public Parameter altitude()
        {
            return _altitude;
        }
        public double winding()
        {
            return _winding;
        }
    }

    public class Loop : Conductor
    {
        /// <summary>
        /// writeText writes nZeta only when it differs from this value.
        /// </summary>
        private const int DEFAULT_nZeta = 6;
        private Parameter _radius;
        private Parameter _altitude;
        /// <summary>
        /// Sets the number of facets around the tube of each drawn torus and around each
        /// cross-section circle in coaxialDraw. readCmd clamps it to 3..64.
        /// </summary>
        private int _nZeta;
        private List<LoopInfoid> _loopInfoidArray;
        /// <summary>
        /// Snapshot taken at the end of a definition or a change. setLoopInfoidArray compares list
        /// references against it, not list contents.
        /// </summary>
        private List<LoopInfoid> _formerLoopInfoidArray;
        /// <summary>
        /// Static, so every Loop instance shares it. It is true from startDefinition until the
        /// first loop or loops command, and it tells those commands and endDefinition to drop the
        /// constructor's default loops.
        /// </summary>
        private static bool waitingForLoopCommand = false;

        public Loop()
        {
            setName("a Loop");
            setLoopInfoidArray(new List<LoopInfoid>());
            _nZeta = DEFAULT_nZeta;

            _radius = new Parameter(1.0);
            _altitude = new Parameter(0.0);
            // _winding is inherited. Its default of 1.0 weights the three starting loops.
            _winding = 1.0;
            // Creates three loops of radius 1 at altitudes 0, 1 and -1, all passed the same
            // _radius object, then takes a snapshot so this list counts as unchanged.
            addLoopWithRadius(_radius, _altitude, _winding);
            addLoopWithRadius(_radius, new Parameter(_altitude.mksValue() + 1.0), _winding);
            addLoopWithRadius(_radius, new Parameter(_altitude.mksValue() - 1.0), _winding);
            updateFormerLoopInfoidArray();
        }

        ~Loop()
        {
            setLoopInfoidArray(null);
        }

        public List<LoopInfoid> loopInfoidArray()
        {
            return _loopInfoidArray;
        }

        public void updateFormerLoopInfoidArray()
        {
            // The new list is a different object from _loopInfoidArray but holds the same
            // LoopInfoid entries, so later edits to an entry's fields show in both lists.
            _formerLoopInfoidArray = new List<LoopInfoid>(_loopInfoidArray);
        }

        public void setLoopInfoidArray(List<LoopInfoid> newLoopInfoidArray)
        {
            // Any list object other than the snapshot, even an equal or empty one, marks both
            // appearance and field as changed.
            if (newLoopInfoidArray != _formerLoopInfoidArray)
            {
                _looksDifferent = true;
                _feelsDifferent = true;
            }

            _loopInfoidArray = newLoopInfoidArray;
        }

        public void setNZeta(int nZeta)
        {
            // Only appearance is flagged, because the field calculation here does not use _nZeta.
            if (_nZeta != nZeta)
            {
                _looksDifferent = true;
            }
            _nZeta = nZeta;
        }
        public int nZeta()
        {
            return _nZeta;
        }

        public override void startDefinition()
        {
            base.startDefinition();
            // These defaults are what endDefinition uses if the text gives no loop. _winding is
            // the weight that later loop commands apply.
            waitingForLoopCommand = true;
            _radius = new Parameter(1.0);
            _altitude = new Parameter(0.0);
            _winding = 1.0;
        }

        public override void endDefinition()
        {
            if (waitingForLoopCommand == true)
            {
                // discard the default single loop
                if (_loopInfoidArray.Count > 0)
                {
                    setLoopInfoidArray(new List<LoopInfoid>());
                }
                waitingForLoopCommand = false;
            }
            // just in case there are no loops given, we'll add one.
            if (_loopInfoidArray.Count == 0)
            {
                // The loop comes from the current _radius, _altitude and _winding, so a definition
                // containing only "radius 2" yields one loop of radius 2 at altitude 0 with
                // winding 1.
                addLoopWithRadius(_radius, _altitude, _winding);
            }
            // The finished list becomes the reference that setLoopInfoidArray compares against.
            updateFormerLoopInfoidArray();
            base.endDefinition();
        }

        public override void startChange()
        {
            base.startChange();
        }

        public override void endChange()
        {
            // Edits made during the change become the new snapshot.
            updateFormerLoopInfoidArray();
            base.endChange();
        }

        public override void makeEditor()
        {
            _editor = new LoopEditor(this);
        }

        public override ReadTextResult readCmd(string cmd, RSScanner scanner)
        {
            if (cmd == "loops")
            {
                // Replaces all loops. The command expects a braced list whose entries each hold
                // {r} {z} {w}, the form writeText emits. Clearing the flag keeps endDefinition
                // from discarding the loops read below. A bad entry returns Fail, and entries read
                // before it stay added.
                setLoopInfoidArray(new List<LoopInfoid>());
                waitingForLoopCommand = false;

                if (!scanner.isBiotSavartString())
                {
                    return ReadTextResult.Fail;
                }
                string theListString;
                if (!scanner.scanBiotSavartStringIntoString(out theListString))
                {
                    return ReadTextResult.Fail;
                }
                RSScanner listScanner = new RSScanner(theListString);
                string theLoopString;
                while (listScanner.scanBiotSavartStringIntoString(out theLoopString))
                {
                    RSScanner loopScanner = new RSScanner(theLoopString);
                    string r;
                    string z;
                    string w;
                    if (!loopScanner.scanBiotSavartStringIntoString(out r))
                    {
                        return ReadTextResult.Fail;
                    }
                    if (!loopScanner.scanBiotSavartStringIntoString(out z))
                    {
                        return ReadTextResult.Fail;
                    }
                    if (!loopScanner.scanBiotSavartStringIntoString(out w))
                    {
                        return ReadTextResult.Fail;
                    }
                    // r and z go through Parameter, so they can carry units.
                    _radius = new Parameter(r);
                    _altitude = new Parameter(z);
                    try
                    {
                        _winding = CMath.atof(w);
                    }
                    catch (Exception)
                    {
                        // A winding that atof cannot parse becomes 0, which removes that loop's
                        // field contribution.
                        _winding = 0.0;
                    }
                    addLoopWithRadius(_radius, _altitude, _winding);
                }
            }
            else if (cmd == "radius")
            {
                // Sets only the pending radius. No loop is added until a loop command or
                // endDefinition.
                scanner.scanParameter(out _radius);
            }
            else if (cmd == "diameter")
            {
                scanner.scanParameter(out _radius);
                // Halves the value but keeps the units, so "diameter 4 cm" becomes a radius of 2
                // cm.
                _radius = new Parameter(0.5 * _radius.rootValue(), _radius.units());
            }
            else if (cmd == "loop")
            {
                double theRadius = 0.0;
                double theAltitude = 0.0;
                if (!scanner.scanDouble(ref theRadius))
                {
                    return ReadTextResult.Fail;
                }
                string theUnits;
                // If a non-number follows the radius, it is read as the radius units, followed by
                // the altitude and its optional units: "loop 2 cm 5 mm" gives 2 cm and 5 mm. If
                // the altitude follows directly, one optional units token applies to both: "loop 2
                // 5 cm" gives 2 cm and 5 cm.
                if (!scanner.scanDouble(ref theAltitude))
                {
                    if (!scanner.scanToken(out theUnits))
                    {
                        return ReadTextResult.Fail;
                    }
                    _radius = new Parameter(theRadius, theUnits);
                    if (!scanner.scanDouble(ref theAltitude))
                    {
                        return ReadTextResult.Fail;
                    }
                    theUnits = null;
                    scanner.scanToken(out theUnits);
                    _altitude = new Parameter(theAltitude, theUnits);
                }
                else
                {
                    theUnits = null;
                    scanner.scanToken(out theUnits);
                    _radius = new Parameter(theRadius, theUnits);
                    _altitude = new Parameter(theAltitude, theUnits);
                }
                // The first loop command of a definition clears the defaults, and later ones
                // append.
                if (waitingForLoopCommand == true)
                {
                    setLoopInfoidArray(new List<LoopInfoid>());
                    waitingForLoopCommand = false;
                }
                // The weight is the current _winding: 1.0 after startDefinition unless an earlier
                // loops entry changed it.
                addLoopWithRadius(_radius, _altitude, _winding);
            }
            else if (cmd == "nzeta")
            {
                if (!scanner.scanInt(ref _nZeta))
                {
                    return ReadTextResult.Fail;
                }
                // Values of 3 or less become 3, and values above 64 become 64.
                if (_nZeta <= 3)
                {
                    _nZeta = 3;
                }
                if (_nZeta > 64)
                {
                    _nZeta = 64;
                }
            }
            else
            {
                return base.readCmd(cmd, scanner);
            }
            return ReadTextResult.Success;
        }

        public void addLoopWithRadius(Parameter r, Parameter z, double w)
        {
            LoopInfoid loopInfoid = new LoopInfoid();
            // Appends to the current list in place, storing r and z as passed.
            _loopInfoidArray.Add(loopInfoid);
            loopInfoid.setRadius(r);
            loopInfoid.setAltitude(z);
            loopInfoid.setWinding(w);
        }

        public override bool canCalculateFlux()
        {
            return true;
        }

        public override void writeText(StringBuilder theText)
        {
            base.writeText(theText);
            theText.Append("loops {\n");
            for (int i = 0; i < _loopInfoidArray.Count; i++)
            {
                LoopInfoid li = _loopInfoidArray[i];
                // The doubled braces are literal braces, so each line reads {{r} {z} {w}}, which
                // is the entry form the loops command parses.
                theText.AppendFormat("	{{{{{0}}} {{{1}}} {{{2}}}}}\n", li.radius(), li.altitude(), li.winding());
            }
            theText.Append("}\n");
            if (_nZeta != DEFAULT_nZeta)
            {
                theText.AppendFormat("nZeta {0}\n", _nZeta);
            }
            // fluxPhiSteps is written every time, unlike nZeta.
            theText.AppendFormat("fluxPhiSteps {0}\n", _fluxPhiSteps);
        }

        public override void objectFrameFindField(XYZ testpoint, ref Field field)
        {
            int i;
            double x = testpoint.x;
            double y = testpoint.y;
            double rsq, z = testpoint.z;
            double r_hat, theta_hat;
            // Works in cylindrical coordinates: r is the distance from the z axis, and r_hat and
            // theta_hat are the cosine and sine of the azimuth.
            double r = CMath.sqrt(x * x + y * y);
            // On the axis the azimuth is undefined, so azimuth 0 is used to avoid dividing by
            // zero.
            if (r == 0.0)
            {
                r_hat = 1.0;
                theta_hat = 0.0;
            }
            else
            {
                r_hat = testpoint.x / r;
                theta_hat = testpoint.y / r;
            }
            double A = 0.0;
            double Br = 0.0, Bz = 0.0, dBrdr = 0.0;
            double dBrdz = 0.0, dBzdr = 0.0, dBzdz = 0.0;

            double A0;
            double wireDiameter = _wireDiameter.mksValue();
            // rsq is the squared wire radius, (d/2)^2, used by the BLoop routine.
            rsq = wireDiameter * wireDiameter / 4.0;
            // The Jackson routine is used only when paraxial mode is enabled and the point lies
            // within _paraxialR of the axis.
            bool doParaxial = _paraxialEnabled && r <= _paraxialR.mksValue();
            {
                double Br0 = 0.0, Bz0 = 0.0, dBrdr0 = 0.0;
                double dBrdz0 = 0.0, dBzdr0 = 0.0, dBzdz0 = 0.0;
                for (i = 0; i < _loopInfoidArray.Count; i++)
                {
                    LoopInfoid li = _loopInfoidArray[i];
                    double b = li.radius().mksValue();
                    double l = li.altitude().mksValue();
                    double w = li.winding();
                    // Zero-radius loops are skipped and contribute nothing.
                    if (b != 0.0)
                    {
                        if (doParaxial == true)
                        {
                            // z - l places the point relative to this loop's plane. Only this
                            // branch multiplies its results by 6.283185307179585e-07.
                            Jackson.jf_loop_g(b, r, (z - l), out A0, out Br0, out Bz0, out dBrdr0, out dBrdz0, out dBzdr0, out dBzdz0);
                            A0 *= 6.283185307179585e-07;
                            Br0 *= 6.283185307179585e-07;
                            Bz0 *= 6.283185307179585e-07;
                            dBrdr0 *= 6.283185307179585e-07;
                            dBrdz0 *= 6.283185307179585e-07;
                            dBzdr0 *= 6.283185307179585e-07;
                            dBzdz0 *= 6.283185307179585e-07;
                        }
                        else
                        {
                            BLoop.b_loop_g(b, rsq, r, (z - l), out A0, out Br0, out Bz0, out dBrdr0, out dBrdz0, out dBzdr0, out dBzdz0);
                        }

                        // The winding scales the potential, the field and all four gradients of
                        // this loop alike before they are summed.
                        A0 *= w;
                        Br0 *= w;
                        Bz0 *= w;
                        dBrdr0 *= w;
                        dBrdz0 *= w;
                        dBzdr0 *= w;
                        dBzdz0 *= w;

                        A += A0;
                        Br += Br0;
                        Bz += Bz0;
                        dBrdr += dBrdr0;
                        dBrdz += dBrdz0;
                        dBzdr += dBzdr0;
                        dBzdz += dBzdz0;
                    }
                }
                // Converts the summed cylindrical potential, field and gradients into Cartesian
                // components in field, using the azimuth cosine and sine.
                SolenoidalToCartesian(r_hat, theta_hat, A, Br, Bz, dBrdr, dBrdz, dBzdr, dBzdz, ref field);
            }
        }

        public override Extents extents()
        {
            int i;
            double r = 0.0;
            double zMin = 0.0, zMax = 0.0;
            Extents extents;
            // The box is symmetric in x and y with half-width equal to the largest loop radius
            // plus the wire radius, and it spans the altitude range padded by the wire radius. For
            // example, loops of radius 1 at -1, 0 and 1 with wire diameter 0.1 give -1.05 to 1.05
            // on every axis. An empty list gives a box of half-size r0 about the origin.
            double diameter = _wireDiameter.mksValue(), r0 = diameter / 2.0;
            for (i = 0; i < _loopInfoidArray.Count; i++)
            {
                LoopInfoid li = _loopInfoidArray[i];
                double b = li.radius().mksValue();
                double z = li.altitude().mksValue();
                // The first loop seeds both the largest radius and the z range, so the else-if
                // below cannot miss a new maximum.
                if (i == 0)
                {
                    r = b;
                    zMin = zMax = z;
                }
                else
                {
                    if (b > r)
                    {
                        r = b;
                    }
                    if (z < zMin)
                    {
                        zMin = z;
                    }
                    else if (z > zMax)
                    {
                        zMax = z;
                    }
                }
            }
            r += r0;
            zMin -= r0;
            zMax += r0;
            extents = new Extents();
            extents.xMin = -r;
            extents.yMin = -r;
            extents.zMin = zMin;
            extents.xMax = r;
            extents.yMax = r;
            extents.zMax = zMax;
            return extents;
        }

        public override void drawUsingOpenGL()
        {
            // With no loops, nothing is drawn, not even the base drawing.
            if (_loopInfoidArray.Count <= 0)
            {
                return;
            }
            // The tube radius is half the wire diameter, or zero in filamentary mode.
            double w = _wireDiameter.mksValue() / 2.0;
            if (_drawFilamentary)
            {
                w = 0.0;
            }
            base.drawUsingOpenGL();
            for (int i = 0; i < _loopInfoidArray.Count; i++)
            {
                LoopInfoid li = _loopInfoidArray[i];
                double r = li.radius().mksValue();
                double z = li.altitude().mksValue();
                // Each loop is drawn at its altitude by translating along z inside a pushed
                // matrix.
                Gl.glPushMatrix();
                Gl.glTranslated(0.0, 0.0, z);
                // A thick tube also gets a zero-thickness torus, which is a plain circle of radius
                // r.
                if (w > 0.0)
                {
                    Zenrerix.Draw.Torus(r, 0.0, 0.0, _nPhi, _nZeta, _phi0, _phi1, TorusOrientation.Default, RevolvedSegments.All);
                }
                Zenrerix.Draw.Torus(r, w, w, _nPhi, _nZeta, _phi0, _phi1, TorusOrientation.Default, RevolvedSegments.All);
                Gl.glPopMatrix();
            }
            // The probe exists only for this draw: it is created, drawn and deleted. M points use
            // createSelfProbeAndPathDensity, and L points use the self-inductance probe.
            if (_drawMPoints)
            {
                createSelfProbeAndPathDensity();

                if (_selfProbe != null)
                {
                    _selfProbe.drawUsingOpenGL();
                }
                deleteSelfProbeAndPathDensity();
            }
            else if (_drawLPoints)
            {
                createSelfProbeOptimizingForSelfInductance(true);

                if (_selfProbe != null)
                {
                    _selfProbe.drawUsingOpenGL();
                }
                deleteSelfProbeAndPathDensity();
            }
        }

        public override void coaxialDraw()
        {
            // Coaxial view: each loop appears as two circles centered at x = ±loopR at its
            // altitude in the x-z plane, or as two 2-pixel points when the wire has no thickness.
            if (!_coaxial)
            {
                drawUsingOpenGL();
                return;
            }
            XYZ pUr;

            int i;

            // Here w is the full wire diameter, so the circles have radius w/2.
            double w = _wireDiameter.mksValue();

            base.drawUsingOpenGL();
            for (i = 0; i < _loopInfoidArray.Count; i++)
            {
                LoopInfoid li = _loopInfoidArray[i];
                Gl.glPushMatrix();
                pUr.x = pUr.y = 0.0;
                pUr.z = li.altitude().mksValue();
                Gl.glTranslated(pUr.x, pUr.y, pUr.z);
                double loopR = li.radius().mksValue();
                double maxTheta, Delta, RDelta, IDelta, cosDelta, sinDelta, RDeltaOld;
                if (w > 0.0)
                {
                    // The offset (RDelta, IDelta) starts half a step off the x axis and is turned
                    // by Delta per vertex using cosDelta and sinDelta. The bound DEFAULT_phi1 +
                    // Delta/2 keeps the final step despite rounding: with nZeta 6 the loop runs 7
                    // times, with theta from 0 through 6·Delta = DEFAULT_phi1.
                    Delta = DEFAULT_phi1 / nZeta();
                    cosDelta = CMath.cos(DTR * Delta);
                    sinDelta = CMath.sin(DTR * Delta);
                    maxTheta = DEFAULT_phi1 + 0.5 * Delta;
                    RDelta = CMath.cos(DTR * Delta / 2.0) * w / 2.0;
                    IDelta = CMath.sin(DTR * Delta / 2.0) * w / 2.0;
                    Gl.glBegin(Gl.GL_LINE_LOOP);
                    for (double theta = 0.0; theta < maxTheta; theta += Delta)
                    {
                        Gl.glVertex3d(loopR + RDelta, 0.0, IDelta);
                        RDeltaOld = cosDelta * RDelta - sinDelta * IDelta;
                        IDelta = sinDelta * RDelta + cosDelta * IDelta;
                        RDelta = RDeltaOld;
                    }
                    Gl.glEnd();
                    // Restarts from the same offset for the mirrored circle, whose x offset is
                    // negated about -loopR.
                    RDelta = CMath.cos(DTR * Delta / 2.0) * w / 2.0;
                    IDelta = CMath.sin(DTR * Delta / 2.0) * w / 2.0;
                    Gl.glBegin(Gl.GL_LINE_LOOP);
                    for (double theta = 0.0; theta < maxTheta; theta += Delta)
                    {
                        Gl.glVertex3d(-loopR - RDelta, 0.0, IDelta);
                        RDeltaOld = cosDelta * RDelta - sinDelta * IDelta;
                        IDelta = sinDelta * RDelta + cosDelta * IDelta;
                        RDelta = RDeltaOld;
                    }
                    Gl.glEnd();
                }
                else
                {
                    Gl.glPointSize(2);
                    Gl.glBegin(Gl.GL_POINTS);
                    Gl.glVertex3d(loopR, 0.0, 0.0);
                    Gl.glVertex3d(-loopR, 0.0, 0.0);
                    Gl.glEnd();
                }
                Gl.glPopMatrix();
            }
            // Unlike drawUsingOpenGL, this view uses the self-inductance probe for both L and M
            // points.
            if (_drawLPoints || _drawMPoints)
            {
                createSelfProbeOptimizingForSelfInductance(true);

                if (_selfProbe != null)
                {
                    _selfProbe.drawUsingOpenGL();
                }
                deleteSelfProbeAndPathDensity();
            }
        }

        public override void createSelfProbeOptimizingForSelfInductance(bool optimizeForSelfInductance)
        {
            // Places probe points on each loop and, in _formPathDensity, a tangent weight for each
            // point. There is one point per loop when optimizing for self-inductance, otherwise
            // _fluxPhiSteps points per loop.
            XYZ p;
            double radius, z, w;
            double phi0;
            double rotDelta, RNext, cosStep, sinStep, RDelta, IDelta;
            int numPhi, numPhiSteps, iLoop, iPhi, nLoops, nPoints;

            nLoops = _loopInfoidArray.Count;
            // With no loops, no probe is created and _selfProbe keeps its previous value.
            if (nLoops <= 0)
            {
                return;
            }
            if (optimizeForSelfInductance == true)
            {
                numPhiSteps = 1;
            }
            else
            {
                numPhiSteps = _fluxPhiSteps;
            }
            _selfProbe = new Probe();
            _selfProbe.setColor(_color);
            _selfProbe.setNumberOfPoints(nLoops * numPhiSteps);
            // The point count is read back from the probe rather than taken as nLoops*numPhiSteps,
            // so the two checks below throw if these disagree.
            nPoints = _selfProbe.numberOfPoints();
            XYZ[] points = _selfProbe.probePoint();

            _formPathDensity = new XYZ[nPoints];

            numPhi = 0;
            for (iLoop = 0; iLoop < nLoops; iLoop++)
            {
                LoopInfoid li = _loopInfoidArray[iLoop];
                radius = li.radius().mksValue();
                z = li.altitude().mksValue();
                w = li.winding();
                phi0 = 0.0;
                double phi1 = DEFAULT_phi1 ;
                // The arc from 0 to DEFAULT_phi1 is split into numPhiSteps rotations of rotDelta.
                // (RDelta, IDelta) starts at (1, 0) and is turned once per step, so the first
                // stored point lies one step past phi 0 and the last lies at DEFAULT_phi1.
                rotDelta = DTR * (phi1 - phi0) / numPhiSteps;
                cosStep = CMath.cos(rotDelta);
                sinStep = CMath.sin(rotDelta);
                RDelta = 1;
                IDelta = 0;
                p.x = radius * RDelta;
                p.y = radius * IDelta;
                p.z = z;
                for (iPhi = numPhiSteps; iPhi > 0; iPhi--)
                {
                    if (iPhi > 0)
                    {
                        RNext = cosStep * RDelta - sinStep * IDelta;
                        IDelta = sinStep * RDelta + cosStep * IDelta;
                    }
                    else
                    {
                        RNext = 1.0;
                        IDelta = 0.0;
                    }
                    p.x = radius * RNext;
                    p.y = radius * IDelta;

                    if (numPhi > nPoints - 1)
                    {
                        throw new Exception("too many points");
                    }
                    points[numPhi] = p;
                    // Each weight is the tangent (-sin, cos) at the point, times the step arc
                    // length radius*rotDelta, times the winding. For example, radius 2, rotDelta
                    // 0.1 and winding 3 give a vector of length 0.6, perpendicular to the radius.
                    double ww = radius * rotDelta * w;
                    _formPathDensity[numPhi].x = -IDelta * ww;
                    _formPathDensity[numPhi].y = RNext * ww;
                    _formPathDensity[numPhi].z = 0.0;

                    numPhi++;

                    RDelta = RNext;
                }
            }
            if (numPhi != nPoints)
            {
                throw new Exception("not enough points");
            }
        }
    }
}
