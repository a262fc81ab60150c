/*
 * Models a solenoid as a cylindrical winding described by inner radius, outer radius and length,
 * and plugs it into the Bundle machinery by deriving the bundle's _width and _height from those
 * three values. Setters raise the _looksDifferent and _feelsDifferent flags, readCmd and writeText
 * carry the dimensions to and from text, and endDefinition and endChange refresh _width and
 * _height before the base class runs. The field at a point comes either from a closed-form routine
 * in terms of current density, inside the paraxial radius, or from summing _nu by _nv coaxial
 * filament loops. Drawing covers the 3D view, a coaxial cross-section in the xz plane, and probe
 * points built around each element loop.
 */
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
        /// <summary>
        /// The three dimensions are kept as Parameter objects; every geometric and field
        /// calculation below reads them through mksValue(), so the arithmetic is done in meters.
        /// </summary>
        private Parameter _innerRadius;
        private Parameter _outerRadius;
        private Parameter _length;
        public Solenoid()
        {
            // The defaults are inner radius 0.3, outer radius 1.0 and length 2.0;
            // updateBundleParameters has to run before generateWinding and makeElements so that
            // the Bundle's _width and _height come from these values rather than staying unset.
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
            // Equals is called on the new value, so the first call from the constructor, when
            // _innerRadius is still null, works, but a null argument throws; the flags are only
            // raised, never cleared, and the new object is stored even when it is equal.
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
            // Same rule as setInnerRadius: flags are raised only on a different value, and the new
            // object always replaces the old one.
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
            // Same rule as the other setters; changing the length marks the solenoid as both
            // looking and feeling different.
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
            // Keywords are matched exactly against lowercase strings; each one scans a single
            // Parameter and returns Fail without changing anything when the scan fails.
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
                // A diameter is turned into a radius by halving the root value and keeping the
                // units, so "innerdiameter 0.6" gives an inner radius of 0.3 in the same units.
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
                // Any keyword not handled here, including the Bundle's own, is passed to the base
                // class, whose result is returned unchanged.
                return base.readCmd(cmd, scanner);
            }

            // Success is reached only after one of the setters above has run.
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
            // Width is the radial build and height is the length: with ri 0.3, ro 1.0 and length
            // 2.0 in meters this gives _width 0.7 and _height 2.0, both built from mks values.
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
            // Converts radii and length into width and height the same way updateBundleParameters
            // does, then hands off to the overload that takes width and height; no field of this
            // object is changed here.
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
            // _width and _height are refreshed first so the base class finishes the definition
            // with dimensions that match the current radii and length.
            this.updateBundleParameters();
            base.endDefinition();
        }
        public override void endChange()
        {
            // Same ordering as endDefinition, applied when an edit ends.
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
            // The base fields are written first, then one line per dimension using the Parameter's
            // string form, plus the flux step count.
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
            // An abort request returns before anything is written into field.
            if (Zenrerix.Abort.CheckAbort())
            {
                return;
            }
            int iu, iv;
            double rho, z, xu, xv, dRho, du, iKernelFactor;
            double sx, sy, A, Br, Bz;
            double dBrdr, dBrdz, dBzdr, dBzdz;
            // Paramaters measured in meters.
            double a = _innerRadius.mksValue();
            double b = _outerRadius.mksValue();
            double L = _length.mksValue();
            // Convert the XYZ testpoint into cylindrical radius, rho
            rho = CMath.sqrt(testpoint.x * testpoint.x + testpoint.y * testpoint.y);
            z = testpoint.z;
            sx = 1.0;
            sy = 0.0;
            // Inside the paraxial radius the closed-form routine is used; its outputs are scaled
            // by 6.283185307179585e-07, which is mu0/2 = 2π×10⁻⁷, times the current density.
            if (_paraxialEnabled && rho <= _paraxialR.mksValue())
            {
                if (rho > 0.0)
                {
                    sx = testpoint.x / rho;
                    sy = testpoint.y / rho;
                }
                BiotSavart.BField.Jackson.jf_solenoid_g(a, b, L, rho, z, out A, out Br, out Bz,
                    out dBrdr, out dBrdz, out dBzdr, out dBzdz);
                double convFactor = 6.283185307179585e-07 * _currentDensity; // mu0 / 2
                A *= convFactor;
                Br *= convFactor;
                Bz *= convFactor;
                dBrdr *= convFactor;
                dBrdz *= convFactor;
                dBzdr *= convFactor;
                dBzdz *= convFactor;
            }
            else
            {
                if (rho > 0.0)
                {
                    sx = testpoint.x / rho;
                    sy = testpoint.y / rho;
                }
                A = 0.0;
                Br = 0.0;
                Bz = 0.0;
                dBrdr = 0.0;
                dBrdz = 0.0;
                dBzdr = 0.0;
                dBzdz = 0.0;
                // Outside that radius the winding cross-section is split into _nu radial by _nv
                // axial cells with one filament loop at each cell centre; the same quarter of dRho
                // squared is passed to every loop as its kernel factor.
                dRho = (b - a) / _nu;
                du = L / _nv;
                iKernelFactor = 0.25 * dRho * dRho;

                // Example: a 0.3, b 1.0, _nu 7 gives dRho 0.1 and loop radii 0.35 up to 0.95; L
                // 2.0, _nv 4 gives du 0.5 and loop positions -0.75, -0.25, 0.25, 0.75, symmetric
                // about z = 0.
                xu = a + 0.5 * dRho;
                for (iu = 0; iu < _nu; iu++)
                {
                    // Abort is checked once per radial row; returning here leaves field untouched
                    // and discards the partial sums.
                    if (Zenrerix.Abort.CheckAbort())
                    {
                        return;
                    }
                    xv = -0.5 * (L - du);
                    for (iv = 0; iv < _nv; iv++)
                    {
                        double A_, Br_, Bz_, dBrdr_, dBrdz_, dBzdr_, dBzdz_;
                        // z - xv moves the test point into the frame of the loop sitting at axial
                        // position xv.
                        BiotSavart.BField.BLoop.b_loop_g(xu, iKernelFactor, rho, z - xv,
                            out A_, out Br_, out Bz_, out dBrdr_, out dBrdz_, out dBzdr_, out dBzdz_);
                        A += A_;
                        Br += Br_;
                        Bz += Bz_;
                        dBrdr += dBrdr_;
                        dBrdz += dBrdz_;
                        dBzdr += dBzdr_;
                        dBzdz += dBzdz_;
                        xv += du;
                    } // for_v
                    xu += dRho;
                } // for u

                // Every loop carries the same current, so the sums are scaled by _elementCurrent
                // once, after the loops finish.
                A *= _elementCurrent;
                Br *= _elementCurrent;
                Bz *= _elementCurrent;
                dBrdr *= _elementCurrent;
                dBrdz *= _elementCurrent;
                dBzdr *= _elementCurrent;
                dBzdz *= _elementCurrent;
            }
            // Both branches end here, turning the cylindrical potential, field and gradients into
            // Cartesian components along the radial direction (sx, sy).
            SolenoidalToCartesian(sx, sy, A, Br, Bz, dBrdr, dBrdz, dBzdr, dBzdz, ref field);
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
            // The corners are stored in the order given, so the caller's argument order sets the
            // polygon's vertex order.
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
            // pa is √0.5 ≈ 0.7071 and scales the cross-section sizes handed to Draw.Torus for the
            // surface.
            double pa = Math.Sqrt(0.5);
            // Collect parameters for tows during to accommodate possible derived class modification.
            double ri = _innerRadius.mksValue();
            double ro = _outerRadius.mksValue();
            double zh = _length.mksValue();
            // The base drawing comes first; the element, surface and point drawing below is added
            // on top of it.
            base.drawUsingOpenGL();
            if (_drawElements)
            {
                // Element tori use the same cell grid as the field calculation; the tube diameter
                // is half the radial cell size, or zero when filamentary drawing is on.
                double r, dr = (ro - ri) / _nu;
                double dz = zh / _nv;
                // diameter
                double wdiamMKS = dr / 2.0;
                if (_drawFilamentary)
                    wdiamMKS = 0.0;
                for (int i = 0; i < _nv; i++)
                {
                    Gl.glPushMatrix();
                    // Each axial layer is moved to its cell centre, i·dz + dz/2 − zh/2, inside its
                    // own push/pop so the translations do not add up from one layer to the next.
                    Gl.glTranslated(0.0, 0.0, (double)i * dz + dz / 2.0 - zh / 2.0);

                    for (int k = 0; k < _nu; k++)
                    {
                        // isInside is true only for cells off the outer border of the grid; those
                        // get RevolvedSegments.All and border cells get RevolvedSegments.None.
                        bool isInside = k > 0 && k < _nu - 1 && i > 0 && i < _nv - 1;
                        r = ri + 0.5 * dr + (double)k * dr;

                        // if hollow, we need the inside tube...
                        if (wdiamMKS > 0.0)
                        {
                            // When the tube has thickness, a zero-thickness torus at the same
                            // radius is drawn as well as the tube.
                            Draw.Torus(r, 0.0, 0.0, _nPhi, 8, (int)_phi0, (int)_phi1, TorusOrientation.Default, isInside ? RevolvedSegments.All : RevolvedSegments.None);
                        }
                        Draw.Torus(r, wdiamMKS, wdiamMKS, _nPhi, 8, (int)_phi0, (int)_phi1, TorusOrientation.Default, isInside ? RevolvedSegments.All : RevolvedSegments.None);
                    }
                    Gl.glPopMatrix();
                }
            }
            if (_drawSurface)
            {
                // Four cases cover zero and non-zero radial build and length, passing 0 for
                // whichever cross-section size is degenerate.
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
                // The probe is drawn only if one was created, and it is deleted right after; the
                // return means that when both point flags are set, only the M points are drawn.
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
                // Passing true places one probe point per element.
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
            // When not in coaxial mode the full 3D drawing is used instead of a cross-section.
            if (!_coaxial)
            {
                drawUsingOpenGL();
                return;
            }
            double ri = _innerRadius.mksValue();
            double ro = _outerRadius.mksValue();
            double zh = _length.mksValue();

            base.drawUsingOpenGL();


            // In coaxial mode both point flags draw the same self-inductance probe.
            if (_drawLPoints || _drawMPoints)
            {
                this.createSelfProbeOptimizingForSelfInductance( true/*optimizedForSelfInductance*/);
                if (_selfProbe != null)
                {
                    _selfProbe.drawUsingOpenGL();
                }
                this.deleteSelfProbeAndPathDensity();
            }
            

            // With no radial build and no length the winding collapses to a single point at (ri,
            // 0, 0).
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
                    // With no radial build but some length, one quad spans x from -ri to ri at y =
                    // ri and z from -zh/2 to zh/2.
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
                // With radial build but no length, two segments from ri to ro on each side of the
                // axis at z = 0 are drawn.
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
                    // The full case draws the same quad as above first, then the left section, x
                    // from -ro to -ri at y = 0.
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
                    // Moving the corners to y = -0.001 puts the two diagonals just off the
                    // section's plane y = 0; they join (-ro, top) to (-ri, bottom) and (-ri, top)
                    // to (-ro, bottom), forming an X.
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
                    // The right section, x from ri to ro, is passed in the order MID, RIGHT, DOWN,
                    // DIAG rather than the order used for the left one.
                    setquad(quad, bMID, bRIGHT, bDOWN, bDIAG);
                    Draw.Polygon.Convex(4, quad);

                    bMID.y = bRIGHT.y = bDIAG.y = bDOWN.y = -0.001;


                    // Without elements the right section gets the same X of diagonals; with
                    // elements it gets the cell grid instead.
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
                        // _nu − 1 vertical lines at ri + dr, ri + 2dr and so on, still at y =
                        // -0.001; with ri 0.3, ro 1.0 and _nu 7 they fall at 0.4 through 0.9.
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
                        // _nv − 1 horizontal lines from ri to ro, stepping up from -zh/2 by dz.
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

            // The box is ±outer radius in x and y; z is first set to ±r1 and then replaced by
            // ±length/2.
            x.xMin = x.yMin = x.zMin = -r1;
            x.xMax = x.yMax = x.zMax = r1;
            x.zMin = -a/2.0;
            x.zMax = a/2.0;

	       return x;
        }
        public override void makeEditor()
        {
            // The editor is bound to this solenoid.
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
            u = _nu;
            v = _nv;
            // true gives one point per element loop; false gives _fluxPhiSteps points around each
            // loop.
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
            // The probe holds u·v·nphi points, one set per cell of the same _nu by _nv grid used
            // for the field.
            _selfProbe.setNumberOfPoints(n = u * v * nphi);

            n = _selfProbe.numberOfPoints();
            XYZ[] pp = _selfProbe.probePoint();
            _formPathDensity = new XYZ[n];

            n = 0;
            for (iu = 0; iu < u; iu++)
            {
                // Radius and z are the cell centres, the same as the filament loops in
                // objectFrameFindField.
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

                    // The recurrence starts at (1, 0) and rotates by phip before each store, so
                    // the first stored point sits at angle phip, not at 0.
                    p0 = 1.0;
                    p1 = 0.0; // trivial starting point.
                    P.x = radius * p0;  // radius with phi = 0.
                    P.y = radius * p1;
                    P.z = z;
                    // phidl is the arc length of one step times _winding shared evenly over the
                    // u·v elements.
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
                        // The path density is the tangent (-sin, cos) at the point scaled by
                        // phidl, so it lies in the xy plane at right angles to the radius.
                        _formPathDensity[n].x = -v1 * phidl;
                        _formPathDensity[n].y = u1 * phidl;  // bfield is B = dL cross r' * loopCurrrent
                        _formPathDensity[n].z = 0.0;
                        n++;
                    }
                }
            }
            // The number of points filled is checked against the probe's own count, and an
            // exception is thrown when they differ.
            if (n != _selfProbe.numberOfPoints())
            {
                throw (new Exception("not enough points"));
            }
        }
    }
}
