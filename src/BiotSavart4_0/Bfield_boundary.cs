using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows.Forms;

using Tao.OpenGl;

using Zenrerix;

namespace BiotSavart
{
    /// <summary>
    /// A solenoid: a cylindrical winding described by its inner radius, outer radius
    /// and length, computed and drawn as a set of coaxial current loops.
    /// </summary>
    public class Solenoid : Bundle
    {
        private Parameter _innerRadius;
        private Parameter _outerRadius;
        private Parameter _length;
        public Solenoid()
        {
            setName("a Solenoid");

            setInnerRadius(new Parameter(0.3));
            setOuterRadius(new Parameter(1.0));
            setLength(new Parameter(2.0));

            updateBundleParameters();
            generateWinding();
            makeElements();
        }

        //---------- innerRadius ------------------------//
        /// <summary>
        /// Answer the inner radius.
        /// </summary>
        /// <returns></returns>
        public Parameter innerRadius()
        {
            return _innerRadius;
        }

        /// <summary>
        /// Set a new inner radius
        /// </summary>
        /// <param name="newInnerRadius"></param>
        public void setInnerRadius(Parameter newInnerRadius)
        {
            if (!newInnerRadius.Equals(_innerRadius))
            {
                _looksDifferent = true;
                _feelsDifferent = true;
            }
            _innerRadius = newInnerRadius;
        }
        //---------- outerRadius ------------------------//
        /// <summary>
        /// Answer the outer radius.
        /// </summary>
        /// <returns></returns>
        public Parameter outerRadius()
        {
            return _outerRadius;
        }

        /// <summary>
        /// Set a new outer radius
        /// </summary>
        /// <param name="newOuterRadius"></param>
        public void setOuterRadius(Parameter newOuterRadius)
        {
            if (!newOuterRadius.Equals(_outerRadius))
            {
                _looksDifferent = true;
                _feelsDifferent = true;
            }
            _outerRadius = newOuterRadius;
        }
        //---------- length ------------------------//
        /// <summary>
        /// Answer the length.
        /// </summary>
        /// <returns></returns>
        public Parameter length()
        {
            return _length;
        }

        /// <summary>
        /// Set a new length
        /// </summary>
        /// <param name="newLength"></param>
        public void setLength(Parameter newLength)
        {
            if (!newLength.Equals(_length))
            {

                _looksDifferent = true;
                _feelsDifferent = true;
            }
            _length = newLength;
        }

        /// <summary>
        /// Overridden version.  Can read cmd above.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="scanner"></param>
        /// <returns></returns>
        public override ReadTextResult readCmd(string cmd, RSScanner scanner)
        {
            Parameter dummy;
            if (cmd == "innerradius")
            {
                if (!scanner.scanParameter(out dummy))
                    return ReadTextResult.Fail;
                setInnerRadius(dummy);
            }
            else if (cmd == "innerdiameter")
            {
                if (!scanner.scanParameter(out dummy))
                    return ReadTextResult.Fail;
                dummy = new Parameter(0.5 * dummy.rootValue(), dummy.units());
                setInnerRadius(dummy);
            }
            else if (cmd == "outerradius")
            {
                if (!scanner.scanParameter(out dummy))
                    return ReadTextResult.Fail;
                setOuterRadius(dummy);
            }
            else if (cmd == "outerdiameter")
            {
                if (!scanner.scanParameter(out dummy))
                    return ReadTextResult.Fail;
                dummy = new Parameter(0.5 * dummy.rootValue(), dummy.units());
                setOuterRadius(dummy);
            }
            else if (cmd == "length")
            {
                if (!scanner.scanParameter(out dummy))
                    return ReadTextResult.Fail;
                setLength(dummy);
            }
            else
            {
                return base.readCmd(cmd, scanner);
            }

            return ReadTextResult.Success;
        }

        public override bool canCalculateFlux()
        {
            return true;
        }
        /// <summary>
        /// Update the _height, _width according the _outerRadius, _innerRadius, and _length
        /// </summary>
        public void updateBundleParameters()
        {
            double ri = _innerRadius.mksValue();
            double ro = _outerRadius.mksValue();
            double zh = _length.mksValue();
            _width = new Parameter(ro - ri);
            _height = new Parameter(zh);
        }
        /// <summary>
        /// A sequence of calculations common to all 4 kinds of updates.
        /// </summary>
        /// <param name="innerRadius"></param>
        /// <param name="outerRadius"></param>
        /// <param name="length"></param>
        /// <param name="wireDiameter"></param>
        /// <param name="N"></param>
        /// <param name="wireDiameterSpecified"></param>
        /// <param name="windingSpecified"></param>
        /// <param name="hexPacking"></param>
        public System.Collections.Hashtable windingUpdate(Parameter innerRadius, Parameter outerRadius,
            Parameter length, Parameter wireDiameter, double N, bool wireDiameterSpecified, bool windingSpecified,
            bool hexPacking)
        {
            double ri = innerRadius.mksValue();
            double ro = outerRadius.mksValue();
            double zh = length.mksValue();
            Parameter width, height;
            width = new Parameter(ro - ri);
            height = new Parameter(zh);
            return windingUpdate(width, height, wireDiameter, N, wireDiameterSpecified, windingSpecified, hexPacking);
        }
        //// End of   Parameter accessor functions //////////////
        //////////////////////////////////////////////////////////
        //
        // End Of Section 1------------Accessory functions for BiotSolenoid Object:

        public override void endDefinition()
        {
            this.updateBundleParameters();
            base.endDefinition();
        }
        public override void endChange()
        {
            this.updateBundleParameters();
            base.endChange();
        }
        //////////////////////////////////////////////////////////
        // Section 2-------------Drawing Problems for Solenoid Object:

        /// <summary>
        /// write object as text that look just like dials that you would fill in to make
        /// this copy of the object.
        /// </summary>
        public override void writeText(StringBuilder theText)
        {
            base.writeText(theText);
            theText.AppendFormat("innerRadius {0}\n", _innerRadius);
            theText.AppendFormat("outerRadius {0}\n", _outerRadius);
            theText.AppendFormat("length {0}\n", _length);
            theText.AppendFormat("fluxPhiSteps {0}\n", _fluxPhiSteps);
            //
            // You should dump all the chosen parameters for this construction the text.
            // They should be written in exactly the format readText expects.
        }

        public override void objectFrameFindField(XYZ testpoint, ref Field field)
        {
            if (Zenrerix.Abort.CheckAbort())
            {
                return;
            }
            int iu, iv;
            double rho, z, xu, xv, dRho, du, iKernelFactor;
            double sx, sy, Ax, Ay, Az;
            double Bxx, Bxy, Bxz, Bzz;
            // Paramaters measured in meters.
            double a = _innerRadius.mksValue();
            double b = _outerRadius.mksValue();
            double L = _length.mksValue();
            // Convert the XYZ testpoint into cylindrical radius, rho
            rho = CMath.sqrt(testpoint.x * testpoint.x + testpoint.y * testpoint.y);
            z = testpoint.z;
            sx = 1.0;
            sy = 0.0;
            if (_paraxialEnabled && rho <= _paraxialR.mksValue())
            {
                if (rho > 0.0)
                {
                    sx = testpoint.x / rho;
                    sy = testpoint.y / rho;
                }
                BiotSavart.BField.Jackson.jf_solenoid_g(a, b, L, rho, z, out Ax, out Ay, out Az,
                    out Bxx, out Bxy, out Bxz, out Bzz);
                double convFactor = 6.283185307179585e-07 * _currentDensity; // mu0 / 2
                Ax *= convFactor;
                Ay *= convFactor;
                Az *= convFactor;
                Bxx *= convFactor;
                Bxy *= convFactor;
                Bxz *= convFactor;
                Bzz *= convFactor;
            }
            else
            {
                if (rho > 0.0)
                {
                    sx = testpoint.x / rho;
                    sy = testpoint.y / rho;
                }
                Ax = 0.0;
                Ay = 0.0;
                Az = 0.0;
                Bxx = 0.0;
                Bxy = 0.0;
                Bxz = 0.0;
                Bzz = 0.0;
                dRho = (b - a) / _nu;
                du = L / _nv;
                iKernelFactor = 0.25 * dRho * dRho;

                xu = a + 0.5 * dRho;
                for (iu = 0; iu < _nu; iu++)
                {
                    if (Zenrerix.Abort.CheckAbort())
                    {
                        return;
                    }
                    xv = -0.5 * (L - du);
                    for (iv = 0; iv < _nv; iv++)
                    {
                        double dAx, dAy, dAz, dBxx, dBxy, dBxz, dBzz;
                        BiotSavart.BField.BLoop.b_loop_g(xu, iKernelFactor, rho, z - xv,
                            out dAx, out dAy, out dAz, out dBxx, out dBxy, out dBxz, out dBzz);
                        Ax += dAx;
                        Ay += dAy;
                        Az += dAz;
                        Bxx += dBxx;
                        Bxy += dBxy;
                        Bxz += dBxz;
                        Bzz += dBzz;
                        xv += du;
                    } // for_v
                    xu += dRho;
                } // for u

                Ax *= _elementCurrent;
                Ay *= _elementCurrent;
                Az *= _elementCurrent;
                Bxx *= _elementCurrent;
                Bxy *= _elementCurrent;
                Bxz *= _elementCurrent;
                Bzz *= _elementCurrent;
            }
            SolenoidalToCartesian(sx, sy, Ax, Ay, Az, Bxx, Bxy, Bxz, Bzz, ref field);
        }

        /// <summary>
        /// construct the polygon.
        /// </summary>
        /// <param name="q"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        static private void setquad(XYZ[] q, XYZ a, XYZ b, XYZ c, XYZ d)
        {
            q[0] = a;
            q[1] = b;
            q[2] = c;
            q[3] = d;
        }
        /// <summary>
        /// Draw depending on the state of variables _drawElements, _drawSurface, _nv, and _nu
        /// </summary>
        public override void drawUsingOpenGL()
        {
            double pa = Math.Sqrt(0.5);
            // Collect parameters for tows during to accommodate possible derived class modification.
            double ri = _innerRadius.mksValue();
            double ro = _outerRadius.mksValue();
            double zh = _length.mksValue();
            base.drawUsingOpenGL();
            if (_drawElements)
            {
                double r, dr = (ro - ri) / _nu;
                double dz = zh / _nv;
                // diameter
                double wdiamMKS = dr / 2.0;
                if (_drawFilamentary)
                    wdiamMKS = 0.0;
                for (int i = 0; i < (int)_nv; i++)
                {
                    Gl.glPushMatrix();
                    Gl.glTranslated(0.0, 0.0, (double)i * dz + dz / 2.0 - zh / 2.0);

                    for (int k = 0; k < (int)_nu; k++)
                    {
                        bool isInside = k > 0 && k < _nu - 1 && i > 0 && i < _nv - 1;
                        r = ri + 0.5 * dr + (double)k * dr;

                        // if hollow, we need the inside tube...
                        if (wdiamMKS > 0.0)
                        {
                            Draw.Torus(r, 0.0, 0.0, _nPhi, 8, (int)_phi0, (int)_phi1, TorusOrientation.Default, isInside ? RevolvedSegments.All : RevolvedSegments.None);
                        }
                        Draw.Torus(r, wdiamMKS, wdiamMKS, _nPhi, 8, (int)_phi0, (int)_phi1, TorusOrientation.Default, isInside ? RevolvedSegments.All : RevolvedSegments.None);
                    }
                    Gl.glPopMatrix();
                }
            }
            if (_drawSurface)
            {
                if (ri != ro)
                {
                    if (zh != 0.0)
                    {
                        Draw.Torus(0.5 * (ro + ri), pa * (ro - ri), pa * zh, _nPhi, 4, (int)_phi0, (int)_phi1, TorusOrientation.Solenoid, RevolvedSegments.All);
                    }
                    else
                    {
                        Draw.Torus(0.5 * (ro + ri), pa * (ro - ri), 0.0, _nPhi, 4, (int)_phi0, (int)_phi1, TorusOrientation.Solenoid, RevolvedSegments.All);
                    }

                }
                else
                {
                    if (zh != 0.0)
                    {
                        Draw.Torus(ri, 0, pa * zh, _nPhi, 4, (int)_phi0, (int)_phi1, TorusOrientation.Solenoid, RevolvedSegments.All);
                    }
                    else
                    {
                        Draw.Torus(ri, 0, 0, _nPhi, 4, (int)_phi0, (int)_phi1, TorusOrientation.Solenoid, RevolvedSegments.All);
                    }
                }
            }
            // Determine what kind of point to draw.
            if (_drawMPoints) // M: mutual inductance points
            {
                // Create _selfProbe, Optimizing for flux through loop, so that sufficient number of
                // points are drawn to capture this.

                this.createSelfProbeAndPathDensity();
                if (_selfProbe != null)
                {
                    // _formPathDensity has the dl that we need.
                    _selfProbe.drawUsingOpenGL();
                }
                this.deleteSelfProbeAndPathDensity();
                return;
            }
            if (_drawLPoints) // L: self-inductance points
            {
                this.createSelfProbeOptimizingForSelfInductance(true/*optimizedForSelfInductance*/);
                if (_selfProbe != null)
                {
                    _selfProbe.drawUsingOpenGL();
                }
                this.deleteSelfProbeAndPathDensity();
            }
            return;
        }

        /// <summary>
        /// Draw one X section
        /// </summary>
        public override void coaxialDraw()
        {
            XYZ bMID, bRIGHT, bDOWN, bDIAG;
            XYZ[] quad = new XYZ[4];
            if (!_coaxial)
            {
                drawUsingOpenGL();
                return;
            }
            double ri = _innerRadius.mksValue();
            double ro = _outerRadius.mksValue();
            double zh = _length.mksValue();

            base.drawUsingOpenGL();


            if (_drawLPoints || _drawMPoints)
            {
                this.createSelfProbeOptimizingForSelfInductance( true/*optimizedForSelfInductance*/);
                if (_selfProbe != null)
                {
                    _selfProbe.drawUsingOpenGL();
                }
                this.deleteSelfProbeAndPathDensity();
            }
            

            if (ri == ro)
            {
                if (zh == 0.0)
                {
                    bMID.x = ri;
                    bMID.y = bMID.z = 0.0;
                    Gl.glBegin(Gl.GL_POINTS);
                    Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                    Gl.glEnd();
                    return;
                }
                else
                {
                    bMID.x = -ri;
                    bMID.y = ri;
                    bMID.z = 0.5 * zh;
                    bRIGHT = bMID;
                    bRIGHT.x = ri;
                    bDOWN = bRIGHT;
                    bDOWN.z -= zh;
                    bDIAG = bDOWN;
                    bDIAG.x = -ri;
                    setquad(quad, bRIGHT, bMID, bDIAG, bDOWN);
                    Draw.Polygon.Convex(4, quad);
                    return;
                }
            }
            else // ri != ro
            {
                if (zh == 0.0)
                {
                    bMID.x = ri;
                    bMID.y = bMID.z = 0.0;
                    bRIGHT = bMID;
                    bRIGHT.x = ro;
                    Gl.glBegin(Gl.GL_LINES);
                    Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                    Gl.glVertex3d(bRIGHT.x, bRIGHT.y, bRIGHT.z);
                    bMID.x = -ri;
                    bRIGHT.x = -ro;
                    Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                    Gl.glVertex3d(bRIGHT.x, bRIGHT.y, bRIGHT.z);
                    Gl.glEnd();
                    return;
                }
                else
                {
                    bMID.x = -ri;
                    bMID.y = ri;
                    bMID.z = 0.5 * zh;
                    bRIGHT = bMID;
                    bRIGHT.x = ri;
                    bDOWN = bRIGHT;
                    bDOWN.z -= zh;
                    bDIAG = bDOWN;
                    bDIAG.x = -ri;
                    setquad(quad, bRIGHT, bMID, bDIAG, bDOWN);
                    Draw.Polygon.Convex(4, quad);

                    bMID.x = -ro;
                    bMID.y = 0.0;
                    bMID.z = 0.5 * zh;
                    bRIGHT = bMID;
                    bRIGHT.x = -ri;
                    bDOWN = bRIGHT;
                    bDOWN.z -= zh;
                    bDIAG = bDOWN;
                    bDIAG.x = -ro;
                    setquad(quad, bRIGHT, bMID, bDIAG, bDOWN);
                    Draw.Polygon.Convex(4, quad);
                    bMID.y = bRIGHT.y = bDIAG.y = bDOWN.y = -0.001;
                    Gl.glBegin(Gl.GL_LINES);
                    Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                    Gl.glVertex3d(bDOWN.x, bDOWN.y, bDOWN.z);
                    Gl.glVertex3d(bRIGHT.x, bRIGHT.y, bRIGHT.z);
                    Gl.glVertex3d(bDIAG.x, bDIAG.y, bDIAG.z);
                    Gl.glEnd();

                    bMID.x = ro;
                    bMID.y = 0.0;
                    bMID.z = 0.5 * zh;
                    bRIGHT = bMID;
                    bRIGHT.x = ri;
                    bDOWN = bRIGHT;
                    bDOWN.z -= zh;
                    bDIAG = bDOWN;
                    bDIAG.x = ro;
                    setquad(quad, bMID, bRIGHT, bDOWN, bDIAG);
                    Draw.Polygon.Convex(4, quad);

                    bMID.y = bRIGHT.y = bDIAG.y = bDOWN.y = -0.001;


                    if (!_drawElements)
                    {
                        Gl.glBegin(Gl.GL_LINES);
                        Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                        Gl.glVertex3d(bDOWN.x, bDOWN.y, bDOWN.z);
                        Gl.glVertex3d(bRIGHT.x, bRIGHT.y, bRIGHT.z);
                        Gl.glVertex3d(bDIAG.x, bDIAG.y, bDIAG.z);
                        Gl.glEnd();
                        return;
                    }
                    else
                    {
                        int i;
                        double dr = (ro - ri) / this._nu;
                        double dz = zh / this._nv;

                        Gl.glBegin(Gl.GL_LINES);
                        bMID.x = ri;
                        bMID.z = -0.5 * zh;
                        bRIGHT.x = ri;
                        bRIGHT.z = 0.5 * zh;
                        for (i = 0; i < _nu - 1; i++)
                        {
                            bMID.x += dr;
                            bRIGHT.x += dr;
                            Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                            Gl.glVertex3d(bRIGHT.x, bRIGHT.y, bRIGHT.z);
                        }
                        bMID.x = ri;
                        bMID.z = -0.5 * zh;
                        bRIGHT.x = ro;
                        bRIGHT.z = -0.5 * zh;
                        for (i = 0; i < _nv - 1; i++)
                        {
                            bMID.z += dz;
                            bRIGHT.z += dz;
                            Gl.glVertex3d(bMID.x, bMID.y, bMID.z);
                            Gl.glVertex3d(bRIGHT.x, bRIGHT.y, bRIGHT.z);
                        }
                        Gl.glEnd();
                    }
                }
            }
        }

        public override Extents extents()
        {
            Extents x = new Extents();
            double r1 = _outerRadius.mksValue();
            double a = _length.mksValue();

            x.xMin = x.yMin = x.zMin = -r1;
            x.xMax = x.yMax = x.zMax = r1;
            x.zMin = -a/2.0;
            x.zMax = a/2.0;

	       return x;
        }
        public override void makeEditor()
        {
            _editor = new BiotSavart.Editor.SolenoidEditor(this);
        }
        /// <summary>
        /// For a Solenoid, if the parameter is set to true, one point is placed per element;
        /// otherwise _fluxPhiSteps points are placed around each element loop.
        /// </summary>
        /// <param name="optimizeForSelfInductance"></param>
        public override void createSelfProbeOptimizingForSelfInductance(bool optimizeForSelfInductance)
        {
            int n, iu, iv;
            int u, v, nphi;
            // Paramaters measured in meters.
            double r0 = _innerRadius.mksValue();
            double r1 = _outerRadius.mksValue();
            double a = _length.mksValue();
            u = (int)_nu;
            v = (int)_nv;
            if (optimizeForSelfInductance)
            {
                nphi = 1;
            }
            else
            {
                nphi = _fluxPhiSteps;
            }

            double dr = (r1 - r0) / u;
            double dz = a / v;
            _selfProbe = new Probe();
            _selfProbe.setColor(_color);
            _selfProbe.setNumberOfPoints(n = u * v * nphi);

            n = _selfProbe.numberOfPoints();
            XYZ[] pp = _selfProbe.probePoint();
            _formPathDensity = new XYZ[n];

            n = 0;
            for (iu = 0; iu < u; iu++)
            {
                double radius = r0 + 0.5 * dr + (double)iu * dr;
                for (iv = 0; iv < v; iv++)
                {
                    double z = dz * (double)iv + dz / 2.0 - 0.5 * a;
                    double PHI0 = 0.0;
                    double PHI1 = DEFAULT_phi1;
                    XYZ P;
                    // numeric integral point location by rotation.

                    double u1, v1, p1, p0, phip = DTR * (PHI1 - PHI0) / (double)nphi;
                    double cosp = CMath.cos(phip);
                    double sinp = CMath.sin(phip);

                    p0 = 1.0;
                    p1 = 0.0; // trivial starting point.
                    P.x = radius * p0;  // radius with phi = 0.
                    P.y = radius * p1;
                    P.z = z;
                    double phidl = radius * phip * _winding/(u*v);
                    int m;
                    for (m = nphi; m > 0; m--)
                    {
                        u1 = cosp * p0 - sinp * p1;
                        v1 = sinp * p0 + cosp * p1;
                        p0 = u1;
                        p1 = v1;
                        P.x = radius * u1;
                        P.y = radius * v1;
                        pp[n] = P; // P rotated a phi+dphi from last point.
                        _formPathDensity[n].x = -v1 * phidl;
                        _formPathDensity[n].y = u1 * phidl;  // bfield is B = dL cross r' * loopCurrrent
                        _formPathDensity[n].z = 0.0;
                        n++;
                    }
                }
            }
            if (n != _selfProbe.numberOfPoints())
            {
                throw (new Exception("not enough points"));
            }
        }
    }

    public class Wire : BiotSavart.Conductor
    {
        //----------------- Fields ------------------------//
        private Path _path;
        private Parameter _resolution;
        protected Parameter _fluxPathStep;
        /// <summary>
        /// In a wire, the path is not specified in a BundleFrame, as Bundles require, but rather.
        /// in a pathFrame.  If this is a compatibility style path, then commands that normally
        /// read Bundle commands should be repeated for Wires.
        /// </summary>
        private bool _pathCompatibilityMode = false;
        /// <summary>
        /// sentinal to look for wire changes
        /// </summary>
        PathVertex _oldPathList;
        /// <summary>
        /// for computing integral through wire.
        /// </summary>
        Path _fluxPath = null;
        public Wire()
        {
            setName("a Wire");
            _coaxial = false;
            _resolution = new Parameter(0.0);
            _path = new Path("start 0 0 0\ngoto 1 0 0\n");
            _fluxPathStep = new Parameter(0.1);
        }
        ~Wire()
        {
            _path.freeList(_oldPathList);
        }
        /// <summary>
        /// At what resolution should the path compute
        /// the magnetic flux through the wire.
        /// </summary>
        /// <param name="newFluxPathStep"></param>
        public void setFluxPathStep(Parameter newFluxPathStep)
        {
            if (_fluxPathStep.mksValue() != newFluxPathStep.mksValue())
            {

                _looksDifferent = true;
                _feelsDifferent = true;
            }
            _fluxPathStep = newFluxPathStep;
        }
        /// <summary>
        /// (mks) resolution used to compute the flux, i.e., when voting for detector or solenoid location, etc.
        /// </summary>
        /// <returns></returns>
        public Parameter fluxPathStep()
        {
            return _fluxPathStep;
        }
        /// <summary>
        /// The definition of the shape of the wire, including resolution and location, is
        /// given in text of this form.
        /// </summary>
        /// <returns></returns>
        public string pathText()
        {
            return _path.text() ;
        }
        /// <summary>
        /// An accessor method to aid in converting version 3.x documents to newer versions.
        /// </summary>
        /// <param name="s"></param>
        public void setPathText(string s)
        {
            _path.eatText(s);
        }
        //// End of   Parameter accessor functions //////////////

        /// <summary>
        /// For compatibility with older documents,
        /// this allows wire tags like those used for bundles to
        /// be defined by text in a BundleFrame.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="scanner"></param>
        /// <returns></returns>
        public override ReadTextResult readCmd(string cmd, RSScanner scanner)
        {
            // First we try compatibility mode.
            if (_pathCompatibilityMode)
            {
                if (_path.readCmd(cmd, scanner) == ReadTextResult.Success)
                {
                    return ReadTextResult.Success;
                }
            }
            //// rest of BundleFrame commands supported.
            if (cmd == "path")
            {
                _pathCompatibilityMode = false;
                String newText;
                if (!scanner.scanBiotSavartStringIntoString(out newText))
                {
                    return ReadTextResult.Fail;
                }
                else
                {
                    return _path.eatText(newText);
                }
            }
            else if (cmd == "resolution")
            {
                if (!scanner.scanParameter(out _resolution))
                {
                    return ReadTextResult.Fail;
                }
                return ReadTextResult.Success;
            }
            else if (cmd == "fluxpathstep")
            {
                Parameter dummy;
                if (!scanner.scanParameter(out dummy))
                {
                    return ReadTextResult.Fail;
                }
                setFluxPathStep(dummy);
                return ReadTextResult.Success;
            }
            // If this line of code is executed, then we haven't
            // handled the currentCommand yet.  Give the superclasses
            // a whack at it.
            return base.readCmd(cmd, scanner);
        }
        public Parameter resolution()
        {
            return _resolution;
        }
        public void setResolution(Parameter newResolution)
        {
            if (_resolution.mksValue() != newResolution.mksValue())
            {
                _feelsDifferent = true;
            }
            _resolution = newResolution;
        }
        /// <summary>
        /// One of the parameters in base classes eatText might
        /// be a text description of the path of the wire; we needa
        /// free the list before using all that.
        /// </summary>
        /// <param name="newText"></param>
        public override ReadTextResult eatText(String newText)
        {
            if (newText != null)
            {
                _path.eatText(null);
            }
            return base.eatText(newText);
        }

        public override void writeText(StringBuilder theText)
        {
            base.writeText(theText);
            theText.Append("path {");
            theText.Append(packagedVersionOfString(_path.text()) );
            theText.Append("}\n");
            if (_resolution.mksValue() != 0.0)
            {
                theText.AppendFormat("resolution {0}\n", _resolution.ToString());
            }
            theText.AppendFormat("fluxPathStep {0}\n", _fluxPathStep.ToString());

        }
        public override void makeEditor()
        {
            _editor = new BiotSavart.Editor.WireEditor(this);
        }

        //////////////////////////////////////////////////////////
        // Section 2-------------Drawing Problems for Wire Object:

        /// <summary>
        /// This guy computes the magnetic vector potential A and the magnetic induction B
        /// at testpoint.  Present implemenation uses existing integral route.
        /// </summary>
        /// <param name="testpoint"></param>
        /// <param name="field"></param>
        public override void objectFrameFindField(XYZ testpoint, ref Field field)
        {
            PathVertex v;
            XYZ A, dA, R, dR;
            dA = new XYZ();
            R = new XYZ();
            XYZTensor C;
            double r = 0.0;
            double s, rp;
            XYZ p = testpoint;
            double d = _wireDiameter.mksValue();
            rp = (d * d / 4);

            field.A.x = field.A.y = field.A.z = 0.0;
            field.B.x = field.B.y = field.B.z = 0.0;
            field.C = new XYZTensor();
            v = _path.getList();
            if (v != null)
            {
                for (; v != null; v = v.next)
                {
                    R.x = v.x.x - p.x;
                    R.y = v.x.y - p.y;
                    R.z = v.x.z - p.z;
                    s = CMath.sqrt(XYZ.Dot(R, R));

                    if (v.grid > 0)
                    {
                        BiotSavart.BField.BWire.b_segment_g(dA, r, R, s, rp, out A, out dR,out C);
                        field.A.x += A.x;
                        field.A.y += A.y;
                        field.A.z += A.z;
                        field.B.x += dR.x;
                        field.B.y += dR.y;
                        field.B.z += dR.z;
                        field.C.xx += C.xx;
                        field.C.xy += C.xy;
                        field.C.xz += C.xz;
                        field.C.yx += C.yx;
                        field.C.yy += C.yy;
                        field.C.yz += C.yz;
                        field.C.zx += C.zx;
                        field.C.zy += C.zy;
                        field.C.zz += C.zz;
                    }
                    dA = R;
                    r = s;
                }
                if (_winding != 0.0)
                {
                    field.A.x *= _winding;
                    field.A.y *= _winding;
                    field.A.z *= _winding;
                    field.B.x *= _winding;
                    field.B.y *= _winding;
                    field.B.z *= _winding;
                    field.C.xx *= _winding;
                    field.C.xy *= _winding;
                    field.C.xz *= _winding;
                    field.C.yx *= _winding;
                    field.C.yy *= _winding;
                    field.C.yz *= _winding;
                    field.C.zx *= _winding;
                    field.C.zy *= _winding;
                    field.C.zz *= _winding;
                }
            }
        }

        /// <summary>
        /// Draw the wire as a path of segments.
        /// </summary>
        public override void drawUsingOpenGL()
        {
            base.drawUsingOpenGL();
            double diam = _wireDiameter.mksValue();
            if( _drawFilamentary || diam == 0.0 )
            {
                _path.draw();
            }
            else
            {
                _path.drawWithWireRadius( diam / 2.0 );
            }

            // Set up the flux path because this is the simplest way to get
            // LPoints and MPoints drawn.
            if (_drawLPoints || _drawMPoints)
            {
                // Self inductance only cares about flux through _path.
                // This means that _fluxPathStep cares about resolution of _path.
                this.createFluxPath();
                _fluxPath.drawPathIntegral();
                this.deleteFluxPath();
            }

        }

        /// <summary>
        /// Prepare to accept texual commands as defined at this level of the
        /// heirarchy; this is where extra commands of derived classes is accepted.
        /// </summary>
        public override void startDefinition()
        {
            base.startDefinition();
            _path.prepareToReadCommands();
            _path.setResolution(_resolution.mksValue());
            _pathCompatibilityMode = true;
        }

        public override void endDefinition()
        {
            _path.setDefaultResolution(_resolution.mksValue());
            _path.parseText();
            bool differentPath = _path.differentList(_oldPathList);
            if (differentPath)
            {
                _path.freeList(_oldPathList);
                _oldPathList = _path.getListCopy();
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            base.endDefinition();
        }
        public override void startChange()
        {
            base.startChange();
            _path.freeList(_oldPathList);
            _oldPathList = _path.getListCopy();
        }
        public override void endChange()
        {
            _path.setDefaultResolution(_resolution.mksValue());
            _path.parseText();
            if (_path.differentList(_oldPathList))
            {
                _path.freeList(_oldPathList);
                _oldPathList = _path.getListCopy();
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            base.endChange();
        }
        public override Extents extents()
        {
            return _path.extents();
        }

        public override bool canCalculateFlux()
        {
            return true;
        }

        /// <summary>
        /// Create a self probe for determining the flux linking the wire.
        /// </summary>
        /// <param name="optimizeForSelfInductance"></param>
        public override void createSelfProbeOptimizingForSelfInductance(bool optimizeForSelfInductance)
        {
            // Create flux Path from _path, then set numberOfPoints, and load
            // probe array.
            this.createFluxPath();
            _selfProbe = new Probe();
            // To allow the wire to power the probe with _voltage, set the probe colors to be the same.
            _selfProbe.setColor(_color);
            int n;
            XYZ[] p;
            // Find out how many sample points we need to compute flux, then copy them
            //  into this list.
            _fluxPath.getPathIntegralInformation(out n, out p, out _formPathDensity);
            int i;
            for (i = 0; i < n; i++)
            {
                _formPathDensity[i].x *= _winding;
                _formPathDensity[i].y *= _winding;
                _formPathDensity[i].z *= _winding;
            }
            _selfProbe.setNumberOfPoints(n, p);
            this.deleteFluxPath();
        }

        public void createFluxPath()
        {
            if (_fluxPath != null)
            {
                return;
            }
            _fluxPath = new BiotSavart.Path(null);
            _fluxPath.setDefaultResolution(_fluxPathStep.mksValue());
            _fluxPath.setUseDefaultResolutionAlways(true);
            _fluxPath.eatText(_path.text());
        }
        public void deleteFluxPath()
        {
            _fluxPath = null;
        }
    }
}
