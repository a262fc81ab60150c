/*
 * Models a conductor made by revolving a path in the radius-altitude (x, z) plane about the z
 * axis. makeLoops turns each gridded path segment into elementary current loops, recording a
 * radius, an altitude and a weight for each. objectFrameFindField uses one of two methods. Inside
 * an enabled paraxial radius it sums a tapered series over the path segments. Elsewhere it sums
 * the closed-form field of every loop. It then scales by _winding, applies the reverse flag and
 * converts to Cartesian components. The start/end definition and change methods snapshot the path
 * list and rebuild the loops only when the path or density mode changed. The drawing methods
 * render the path as a surface of revolution, as a profile, or as the individual loops.
 */
#region using ...
using Tao.OpenGl;

using Zenrerix;
using BiotSavart.Editor;
using BiotSavart.BField;
#endregion

namespace BiotSavart {
    public class Revolved : Conductor {
        /// <summary>
        /// Its vertices carry x as radius, z as altitude and a grid count. A zero grid marks a
        /// vertex that starts a new piece instead of ending a current-carrying segment.
        /// </summary>
        private Path         _path;
        /// <summary>
        /// A copy of the path list taken when an edit starts. It is compared with the path at the
        /// end of the edit, then freed.
        /// </summary>
        private PathVertex   _oldPathList;
        private bool
           _backwards,
           _uniformDensity;
        /// <summary>
        /// A nonzero count also tells makeLoops that the loops already exist, so it must be reset
        /// by killLoops before a rebuild.
        /// </summary>
        private int          _nLoop;
        private LoopElement[] _loop;
        private bool        _drawElements;

        /// <summary>
        /// Set by readText so that bare path commands in a description are handed to the path.
        /// Reading a "path" block clears it.
        /// </summary>
        private bool        _pathCompatibilityMode;  // optimize file loading
        private bool        _regenerateLoops;        // optimize edit

        /// <summary>
        /// The default path is built and converted to loops at once, so a new object already
        /// produces a field.
        /// </summary>
        public Revolved() {
            setName("a Revolved");
            _drawElements = false;
            _backwards = false;
            _uniformDensity = false;
            _winding = 1;
            _nLoop = 0;
            _loop = null;
            _oldPathList = null;
            _path = new Path("start 1 0\nresolution 0.1\ngoto 2 1\n");
            makeLoops();
        }

        ~Revolved() {
            killLoops();
            _path.freeList(_oldPathList);
        }

        /// <summary>
        /// Only the look changes here, because loops are drawn but the field is unaffected.
        /// </summary>
        public bool drawElements() { return _drawElements; }
        public void setDrawElements(bool newFlag) {
            if (_drawElements != newFlag) _looksDifferent = true;
            _drawElements = newFlag;
        }

        public override ReadTextResult eatText(string newText) {
            // Non-null text first feeds null to the path's eatText, then the base class handles
            // the text.
            if (newText != null) _path.eatText(null);
            return base.eatText(newText);
        }

        public override ReadTextResult readText(RSScanner scanner) {
            _pathCompatibilityMode = true;
            return base.readText(scanner);
        }

        /// <summary>
        /// While compatibility mode is on, any command the path accepts is consumed by it before
        /// the Revolved keywords are tried. "drawloops" and "drawelements" are synonyms. Keywords
        /// not listed here go to the base class.
        /// </summary>
        public override ReadTextResult readCmd(string cmd, RSScanner scanner) {
            if (_pathCompatibilityMode && _path.readCmd(cmd, scanner) == ReadTextResult.Success)
                return ReadTextResult.Success;
            if (cmd == "path") {
                _pathCompatibilityMode = false;
                string value;
                if (!scanner.scanBiotSavartStringIntoString(out value))
                    return ReadTextResult.Fail;
                _path.eatText(value);
            } else if (cmd == "wirediameter") {
                if (!scanner.scanParameter(out _wireDiameter))
                    return ReadTextResult.Fail;
                // The path resolution follows the wire diameter, as in setWireDiameter.
                _path.setResolution(_wireDiameter.mksValue());
            } else if (cmd == "drawloops") {
                _drawElements = true;
            } else if (cmd == "drawelements") {
                _drawElements = true;
            } else if (cmd == "reverse") {
                _backwards = true;
            } else if (cmd == "uniformdensity") {
                _uniformDensity = true;
            } else {
                return base.readCmd(cmd, scanner);
            }
            return ReadTextResult.Success;
        }

        public bool backwards() {
            return _backwards;
        }
        /// <summary>
        /// Reversal only negates the computed field and flips the drawing order, so the loops are
        /// not regenerated.
        /// </summary>
        public void setBackwards(bool newFlag) {
            if (newFlag != _backwards) _feelsDifferent = true;
            _backwards = newFlag;
        }
        /// <summary>
        /// Loop weights depend on the density mode, so endChange is told to rebuild the loops.
        /// </summary>
        public void setUniformDensity(bool newFlag) {
            if (newFlag != _uniformDensity) {
                _feelsDifferent = true;
                _regenerateLoops = true;
            }
            _uniformDensity = newFlag;
        }
        public bool uniformDensity() {
            return _uniformDensity;
        }

        public override void setWireDiameter(Parameter p) {
            _path.setResolution(p.mksValue());
            base.setWireDiameter(p);
        }

        public string pathText() {
            return _path.text();
        }

        public void setPathText(string s) {
            _path.eatText(s);
        }

        /// <summary>
        /// Since the path is revolved about z, its largest x, which is a radius, bounds both x and
        /// y symmetrically, e.g. xMax 2 gives x and y in [−2, 2]. The z range is kept from the
        /// path.
        /// </summary>
        public override Extents extents() {
            Extents e = _path.extents();
            e.xMin = e.yMin = -e.xMax;
            e.yMax = e.xMax;
            return e;
        }

        public override void makeEditor() {
            _editor = new RevolvedEditor(this);
        }

        /// <summary>
        /// The path text is written last, inside braces, after packagedVersionOfString has
        /// processed it.
        /// </summary>
        public override void writeText(System.Text.StringBuilder theText) {
            base.writeText(theText);
            theText.AppendFormat("fluxPhiSteps {0}\n", _fluxPhiSteps);
            if (_drawElements)  theText.Append("drawElements\n");
            if (_backwards)     theText.Append("reverse\n");
            if (_uniformDensity) theText.Append("uniformDensity\n");
            theText.Append("path {");
            theText.Append(packagedVersionOfString(_path.text()));
            theText.Append("}\n");
        }


        /// <summary>
        /// Runs two identical walks over the path list. The first only counts loops and, in uniform
        /// mode, sums the path length. The second allocates nothing and fills _loop. Each gridded
        /// segment from the previous vertex is split into grid equal pieces, with one loop at the
        /// midpoint of each piece.
        /// </summary>
        public void makeLoops() {
            PathVertex searchList;
            int j, segments;
            double t, z = 0;
            double lastRadius = 0, last_z = 0;

            // The loops already exist, so nothing is rebuilt.
            if (_nLoop > 0) return;

            searchList = _path.getList();
            if (searchList == null) return;

            double thisRadius, this_z = 0, q;
            t = 0; z = 0;
            double totalWinding = 0;
            j = 0;
            while (searchList != null) {
                thisRadius = searchList.x.x;
                this_z = searchList.x.z;
                if (searchList.grid != 0) {
                    double dr = thisRadius - lastRadius;
                    double dz = this_z - last_z;
                    if (_uniformDensity) {
                        // assume that the winding density is the same per unit length of path.
                        double dp =  CMath.sqrt(dr * dr + dz * dz);
                        totalWinding += dp;
                        q = dp;
                    } else
                        q = -795774.715457 * dz;
                    if (q != 0) {
                        // A segment lying entirely on the axis, with both radii zero, is skipped.
                        if (lastRadius != 0 || thisRadius != 0) {
                            segments = searchList.grid;
                            dr /= segments;
                            dz /= segments;
                            q /= segments;
                            // The first loop sits half a piece in. Example: from (1, 0) to (2, 1)
                            // with grid 2 gives dr = dz = 0.5 and loops at (1.25, 0.25) and (1.75,
                            // 0.75).
                            t = lastRadius + 0.5 * dr;
                            z = last_z + 0.5 * dz;
                            while (segments-- > 0) {
                                ++j;
                                t += dr;
                                z += dz;
                            }
                        }
                    }
                }
                searchList = searchList.next;
                lastRadius = thisRadius;
                last_z = this_z;
            }
            // The count from the first pass sizes the array exactly. If the allocation throws, the
            // count is reset to zero and the array to null.
            _nLoop = j;
            try {
                _loop = new LoopElement[_nLoop];
            } catch {
                _nLoop = 0;
                _loop = null;
            }
            searchList = _path.getList();
            j = 0;
            while (searchList != null) {
                thisRadius = searchList.x.x;
                this_z = searchList.x.z;
                if (searchList.grid != 0) {
                    double dr = thisRadius - lastRadius;
                    double dz = this_z - last_z;
                    if (_uniformDensity) {
                        // assume that the winding density is the same per unit length of path.
                        double dp = CMath.sqrt(dr * dr + dz * dz);
                        // In uniform mode each segment's weight is its share of the total path
                        // length, so all the loop weights sum to 1. For the single segment above,
                        // dp = √2 = totalWinding, which gives 0.5 per loop.
                        q = dp / totalWinding;
                    } else
                        q = -795774.715457 * dz;
                    if (q != 0) {
                        if (lastRadius != 0 || thisRadius != 0) {
                            segments = searchList.grid;
                            dr /= segments;
                            dz /= segments;
                            q /= segments;
                            t = lastRadius + 0.5 * dr;
                            z = last_z + 0.5 * dz;
                            while (segments-- > 0) {
                                // A negative radius from the path is stored as its magnitude.
                                _loop[j].radius = CMath.fabs(t);
                                _loop[j].altitude = z;
                                _loop[j].winding = q;
                                ++j;
                                t += dr;
                                z += dz;
                            }
                        }
                    }
                }
                searchList = searchList.next;
                lastRadius = thisRadius;
                last_z = this_z;
            }
        }

        public void killLoops() {
            _nLoop = 0;
            _loop = null;
        }

        /// <summary>
        /// Works in cylindrical coordinates about the z axis. It computes the azimuthal vector
        /// potential and the radial and axial field, then rotates them back to x, y and z.
        /// </summary>
        public override void objectFrameFindField(XYZ testpoint, ref Field field) {
            double wireDiameter, rp, xx, yy, zz, cosPhi, sinPhi, dz, A_phi, Bz, Br;

            int interruptRate = 1000;
            wireDiameter = _wireDiameter.mksValue();
            xx = testpoint.x;
            yy = testpoint.y;
            zz = testpoint.z;
            rp = CMath.sqrt(xx * xx + yy * yy);
            // On the axis the angle is undefined, so phi=0 is used, and the radial terms vanish
            // there anyway because Br and A_phi are multiplied by rp.
            if (rp == 0) {
                cosPhi = 1;
                sinPhi = 0;
            } else {
                cosPhi = xx / rp;
                sinPhi = yy / rp;
            }
            Bz = Br = A_phi = 0;
            // This is a second-order expansion in rp of the on-axis winding profile and its
            // z-derivatives, as given by taper2 for each path segment relative to the test
            // altitude.
            if (_paraxialEnabled && rp <= _paraxialR.mksValue()) {
                // a trapezoidally tapered expansion is used to find the field   
                // Go through and add up the axial and transverse fields of each segment
                PathVertex v0 = _path.getList();
                PathVertex v1 = v0.next;
                while (v0 != null && v1 != null) {
                    if (v1.grid != 0) {
                        double g_0, dgds_s, d2gds2_s;
                        if (_uniformDensity) {
                            dgds_s = 0; d2gds2_s = 0;
                            g_0 = 0;
                        } else {
                            BTaper.taper2(
                               v0.x.x,
                               v0.x.z - zz,
                               v1.x.x,
                               v1.x.z - zz,

                               out g_0,        // 0th derivative of winding density
                               out dgds_s,     // 1st
                               out d2gds2_s);  // and 2nd

                        }
                        // A_phi = g·r, Br = −(r/2)·g′ and Bz = g − (r²/4)·g″.
                        A_phi += g_0 * rp;
                        Br += -0.5 * rp * dgds_s;
                        Bz += g_0 - 0.25 * d2gds2_s * rp * rp;
                    }
                    v0 = v1;
                    v1 = v0.next;
                }
            } else {
                // The quantity passed to b_loop_g is the square of the wire radius.
                double wireDiameter2overFour = wireDiameter * wireDiameter / 4;
                for (int j = 0; j < _nLoop; ++j) {
                    // The counter is checked once every 1001 loops. The first check is at j=1000,
                    // the next at j=2001, and so on. An abort ends the sum early with a partial
                    // field.
                    if (interruptRate-- == 0) {
                        if (Zenrerix.Abort.CheckAbort())
                            break;
                        interruptRate = 1000;
                    }

                    dz = zz - _loop[j].altitude;
                    double radius = _loop[j].radius;
                    double winding = _loop[j].winding;
                    // Zero-weight and zero-radius loops add nothing and are skipped.
                    if (winding == 0) continue;
                    if (radius <= 0) continue;

                    double Aphi_, Br_, Bz_, dBrdr_, dBrdz_, dBzdr_, dBzdz_;
                    // Only the potential and field outputs are used, and the derivative outputs
                    // are discarded.
                    BLoop.b_loop_g(radius, wireDiameter2overFour, rp, dz,
                        out Aphi_, out Br_, out Bz_, out dBrdr_, out dBrdz_, out dBzdr_, out dBzdz_);

                    double factor = winding;
                    A_phi += Aphi_ * factor;
                    Br += Br_ * factor;
                    Bz += Bz_ * factor;
                }

            }
            // The global winding scale and the reverse flag are applied after the sum, so changing
            // them never requires new loops.
            Bz *= _winding;
            Br *= _winding;
            A_phi *= _winding;
            if (_backwards) {
                Bz = -Bz;
                Br = -Br;
                A_phi = -A_phi;
            }
            // A is purely azimuthal (−sinφ, cosφ)·A_phi, and B's radial part is rotated into x and
            // y.
            field.A.x = -sinPhi * A_phi;
            field.A.y = cosPhi * A_phi;
            field.A.z = 0;
            field.B.x = cosPhi * Br;
            field.B.y = sinPhi * Br;
            field.B.z = Bz;

            return;
        }

        /// <summary>
        /// Copies length consecutive entries starting at start, so the caller must keep
        /// start+length within the mother array.
        /// </summary>
        private XYZ[] subarray(XYZ[] mother, int start, int length) {
            XYZ[] daughter = new XYZ[length];
            for (int j = 0; j < length; ++j) daughter[j] = mother[start + j];
            return daughter;
        }

        /// <summary>
        /// Draws either each elementary loop as a torus or the path revolved as open surfaces. It
        /// then optionally draws the probe points used for flux or self-inductance.
        /// </summary>
        public override void drawUsingOpenGL() {
            int ns = 0;
            int[] grid;
            XYZ[] v = null;
            grid = null;
            _path.shortVectorArray(ref ns, ref v, ref grid);
            if (ns == 0) return;
            try {
                base.drawUsingOpenGL();
                Gl.glLineWidth(1);

                // If we're drawing the coils, then the elementary loops are what is getting
                // drawn.  This is necessary for debugging.
                if (_drawElements) {
                    for (int j = 0; j < _nLoop; ++j) {
                        int nms = 6;
                        const double wr = 1;
                        const double wt = 1;
                        double wireRadius = _wireDiameter.mksValue() / 2;
                        // In filamentary mode the wire radius is 0, so only the thin circle is
                        // drawn.
                        if (_drawFilamentary) wireRadius = 0;
                        Gl.glPushMatrix();
                        XYZ translate;
                        translate.x = translate.y = 0;
                        translate.z = _loop[j].altitude;
                        Gl.glTranslated(
                           translate.x, translate.y, translate.z);
                        double r = _loop[j].radius;
                        // With a real wire radius, a zero-thickness torus is drawn first and the
                        // thick one after it.
                        if (wireRadius > 0)
                            Draw.Torus(
                               r,
                               0,
                               0,
                               _nPhi,
                               nms,
                               _phi0,
                               _phi1,
                               TorusOrientation.Default,
                               RevolvedSegments.All);
                        Draw.Torus(
                           r,
                           wireRadius * wt,
                           wireRadius * wr,
                           _nPhi,
                           nms,
                           _phi0,
                           _phi1,
                           TorusOrientation.Default,
                           RevolvedSegments.All);
                        Gl.glPopMatrix();
                    }
                } else {
                    XYZ[] everything = v;
                    int i, start;
                    int subarrayLength;
                    start = 0;
                    subarrayLength = 1;
                    // A vertex with grid 0 starts a new run, and each run becomes its own revolved
                    // surface. For grid 0,1,1,0,1 the runs are vertices 0–2 and 3–4.
                    for (i = 0; i < ns; ++i) {
                        if (grid[i] == 0) {
                            if (subarrayLength > 0) {
                                XYZ[] w = subarray(everything, start, subarrayLength);
                                Draw.RevolvedOpen(
                                   subarrayLength,
                                   w,
                                   _nPhi,
                                   _phi0,
                                   _phi1,
                                   _backwards ? Draw.Polygon.Order.Reversed : Draw.Polygon.Order.Normal);
                            }
                            start = i;
                            subarrayLength = 1;
                        } else {
                            ++subarrayLength;
                        }
                    }
                    if (subarrayLength > 0) {
                        XYZ[] w = subarray(everything, start, subarrayLength);
                        Draw.RevolvedOpen(
                           subarrayLength,
                           w,
                           _nPhi,
                           _phi0,
                           _phi1,
                           _backwards ? Draw.Polygon.Order.Reversed : Draw.Polygon.Order.Normal);
                    }
                }
            } catch { }

            // These probe points are created, drawn and deleted within the call, so nothing
            // persists between frames.
            if (_drawMPoints) {
                createSelfProbeAndPathDensity();
                if (_selfProbe != null)
                    _selfProbe.drawUsingOpenGL();
                deleteSelfProbeAndPathDensity();
            } else if (_drawLPoints) {
                createSelfProbeOptimizingForSelfInductance(true);
                if (_selfProbe != null)
                    _selfProbe.drawUsingOpenGL();
                deleteSelfProbeAndPathDensity();
            }
        }


        /// <summary>
        /// Draws the profile as line segments and skips any segment whose two endpoints both have
        /// zero radius. It then draws the same lines mirrored through x → −x, so both halves of the
        /// cross-section appear. Each pass starts its checks at j=1, so the tPrev left over from
        /// the first pass is never used in the second.
        /// </summary>
        protected static void drawCurve(int ns, XYZ[] v) {
            int j;
            double tPrev = 0;
            double t = 0;
            Gl.glBegin(Gl.GL_LINES);
            for (j = 0; j < ns; ++j) {
                t = v[j].x;
                if (j != 0) {
                    if (tPrev != 0 || t != 0) {
                        Gl.glVertex3d(v[j - 1].x, v[j - 1].y, v[j - 1].z);
                        Gl.glVertex3d(v[j].x, v[j].y, v[j].z);
                    }
                }
                tPrev = t;
            }
            Gl.glEnd();
            Gl.glPushMatrix();
            Gl.glScaled(-1.0, 1, 1);
            Gl.glBegin(Gl.GL_LINES);
            for (j = 0; j < ns; ++j) {
                t = v[j].x;
                if (j != 0) {
                    if (tPrev != 0 || t != 0) {
                        Gl.glVertex3d(v[j - 1].x, v[j - 1].y, v[j - 1].z);
                        Gl.glVertex3d(v[j].x, v[j].y, v[j].z);
                    }
                }
                tPrev = t;
            }
            Gl.glEnd();
            Gl.glPopMatrix();
        }

        public override void coaxialDraw() {
            // When not in coaxial mode, the full 3D drawing is used instead.
            if (!_coaxial) { drawUsingOpenGL(); return; }
            double diameter = _wireDiameter.mksValue();
            int ns = 0;
            int[] grid;
            XYZ[] v = null;
            grid = null;
            _path.shortVectorArray(ref ns, ref v, ref grid);
            if (ns == 0) return;
            try {
                base.drawUsingOpenGL();
                int j;
                XYZ[] everything = v;
                int start = 0;
                int subarrayLength = 1;
                for (j = 0; j < ns; ++j) {
                    if (grid[j] == 0) {
                        if (subarrayLength != 0) {
                            drawCurve(subarrayLength, subarray(everything, start, subarrayLength));
                        }
                        start = j;
                        subarrayLength = 1;
                    } else {
                        ++subarrayLength;
                    }
                }
                if (subarrayLength != 0) {
                    drawCurve(subarrayLength, subarray(everything, start, subarrayLength));
                }
                // Each loop is shown as a square in the y=0 plane, centred on its radius and
                // altitude, with sides equal to the wire diameter.
                if (_drawElements) {
                    for (int i = 0; i < _nLoop; ++i) {
                        double r = _loop[i].radius;
                        double z = _loop[i].altitude;
                        double rr = diameter / 2;
                        double oRho = r + rr;
                        double iRho = r - rr;
                        double oZ = z + rr;
                        double iZ = z - rr;
                        Gl.glBegin(Gl.GL_LINE_LOOP);
                        Gl.glVertex3d(oRho, 0, oZ);
                        Gl.glVertex3d(iRho, 0, oZ);
                        Gl.glVertex3d(iRho, 0, iZ);
                        Gl.glVertex3d(oRho, 0, iZ);
                        Gl.glEnd();
                    }
                }
            } catch { }
        }

        /// <summary>
        /// The snapshot is taken before the path is prepared to read commands, so endDefinition
        /// compares against the pre-edit list.
        /// </summary>
        public override void startDefinition() {
            base.startDefinition();
            _oldPathList = _path.getListCopy();
            _path.prepareToReadCommands();
        }

        public override void endDefinition() {
            if (_path.differentList(_oldPathList)) {
                // killLoops is required first, because makeLoops does nothing while _nLoop is
                // positive.
                killLoops();
                makeLoops();
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _path.freeList(_oldPathList);
            _oldPathList = null;
            base.endDefinition();
        }

        /// <summary>
        /// The flag is cleared so that only a setUniformDensity call or a path change during this
        /// edit forces a rebuild.
        /// </summary>
        public override void startChange() {
            base.startChange();
            _oldPathList = _path.getListCopy();
            _regenerateLoops = false;
        }

        public override void endChange() {
            // The edited path text is parsed before the comparison, so the comparison sees the new
            // list.
            _path.parseText();
            if (_path.differentList(_oldPathList))
                _regenerateLoops = true;
            if (_regenerateLoops) {
                killLoops();
                makeLoops();
                _feelsDifferent = true;
                _looksDifferent = true;
                _regenerateLoops = false;
            }
            _path.freeList(_oldPathList);
            _oldPathList = null;
            base.endChange();
        }

        /// <summary>
        /// Places n probe points on each loop at angles dphi, 2·dphi, … n·dphi, where n is 1 when
        /// optimizing for self-inductance or _fluxPhiSteps otherwise. Each point gets a tangential
        /// path-density vector in _formPathDensity with matching index.
        /// </summary>
        public override void createSelfProbeOptimizingForSelfInductance(bool optimizeForSelfInductance) {
            if (_nLoop <= 0) return;
            XYZ e;
            double radius, sinStep, cosStep, scos, ssin, cosNext, sinNext, dphi;
            int n, i, j, totalM;
            if (optimizeForSelfInductance)
                n = 1;
            else
                n = _fluxPhiSteps;
            _selfProbe = new Probe();
            _selfProbe.setColor(_color);
            totalM = _nLoop * n;
            _selfProbe.setNumberOfPoints(totalM);
            // The count is read back from the probe, which sizes both the point array and
            // _formPathDensity.
            totalM = _selfProbe.numberOfPoints();
            XYZ[] m = _selfProbe.probePoint();
            _formPathDensity = new XYZ[totalM];
            j = 0;
            for (i = 0; i < _nLoop; ++i) {
                radius = _loop[i].radius;
                double phi0 = 0;
                double phi1 = DEFAULT_phi1;
                // The step spreads n points over DEFAULT_phi1 degrees, starting from 0.
                dphi = DTR * (phi1 - phi0) / n;
                cosStep = CMath.cos(dphi);
                sinStep = CMath.sin(dphi);
                scos = 1;
                ssin = 0;
                e.x = radius * scos;
                e.y = radius * ssin;
                e.z = _loop[i].altitude;
                for (int k = n; k > 0; --k) {
                    if (k > 0) {
                        // The next point comes from rotating the previous cos/sin pair by the
                        // fixed step with the angle-addition formulas, so there is no per-point
                        // trigonometry call.
                        cosNext = cosStep * scos - sinStep * ssin;
                        sinNext = sinStep * scos + cosStep * ssin;
                    } else {
                        cosNext = 1;
                        sinNext = 0;
                    }
                    e.x = radius * cosNext;
                    e.y = radius * sinNext;
                    m[j] = e;
                    // The weight is the arc length of the piece times the global and per-loop
                    // winding, directed along (−sin, cos), the azimuthal direction.
                    double mMagnitude = radius * dphi * _winding * _loop[i].winding;
                    _formPathDensity[j].x = -sinNext * mMagnitude;
                    _formPathDensity[j].y = cosNext * mMagnitude;
                    _formPathDensity[j].z = 0;
                    ++j;
                    scos = cosNext;
                    ssin = sinNext;
                }
            }
        }
    }
}
