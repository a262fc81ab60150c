/*
 * Models a probe that samples a box of nx by ny by nz points centred on its local origin and shows
 * the results as grid lines, a frame, cones for a chosen vector quantity and a level-set surface.
 * Setters compare old and new values and raise the base class's dirty flags: _feelsDifferent for
 * grid shape or size, which makes endDefinition and endChange rebuild points through makeGrid, and
 * _looksDifferent or _plotDifferent for display settings. readCmd and writeText carry the same
 * settings through text commands. After a recompute, plotRange refreshes the automatic contour
 * range, and LevelSetArtist draws the surface by splitting grid cells into tetrahedra.
 */
using System;            // for Exception
using BiotSavart.Editor;

namespace BiotSavart {
    /// <summary>
    /// Point l sits at grid indices (i, j, k) with l = i + nx * (j + ny * k), so x varies fastest;
    /// makeGrid, the arrow drawing and LevelSetArtist all depend on this same layout.
    /// </summary>
    public class Volumetric : Probe {
        /// <summary>
        /// Sample counts per axis; their product is the point count set in makeGrid. An axis with a
        /// count of 1 puts all of its points at coordinate 0 instead of spreading them over the
        /// size.
        /// </summary>
        public int _probeNX;
        public int _probeNY;
        public int _probeNZ;
        /// <summary>
        /// Box edge lengths; only mksValue is used for geometry, and the grid spans from -size/2 to
        /// +size/2 on each axis that has more than one sample.
        /// </summary>
        public Parameter _probeSizeX;
        public Parameter _probeSizeY;
        public Parameter _probeSizeZ;

        /// <summary>
        /// Name handed to dataForName to fetch the scalar array used for the level set and for the
        /// automatic contour range.
        /// </summary>
        private string _curveToPlot;
        /// <summary>
        /// When true, plotRange overwrites _contourMin and _contourMax with the data's minimum and
        /// maximum after every recompute.
        /// </summary>
        private bool _plotAuto;
        private double _contourMin;
        private double _contourMax;

        /// <summary>
        /// Scalar value at which LevelSetArtist extracts the surface.
        /// </summary>
        private double _levelSetValue;
        private bool _drawArrows;
        private bool _drawLevelSet;
        private bool _drawGrid;
        private bool _drawFrame;
        /// <summary>
        /// Selects which arrays the arrows read; only "A", "B" and "M" are handled, and any other
        /// value makes updateArrowScale and drawArrowsUsingOpenGL throw.
        /// </summary>
        private string _arrowQuantity;
        /// <summary>
        /// Multiplier from a sample's vector magnitude to cone length in metres; when
        /// _autoArrowScale is set it is recomputed before every arrow draw.
        /// </summary>
        private double _arrowScale;
        private bool _autoArrowScale;

        public Volumetric() {
            setName("a Volumetric");
            _probeNX = 5;
            _probeNY = 5;
            _probeNZ = 5;
            _probeSizeX = new Parameter(1.0);
            _probeSizeY = new Parameter(1.0);
            _probeSizeZ = new Parameter(1.0);
            // A new probe starts with the plot marked out of date so the first end of definition
            // produces a plot.
            _plotDifferent = true;

            _drawGrid = true;
            _drawFrame = true;

            _curveToPlot = "B";
            _plotAuto = true;
            _contourMin = 0.0;
            _contourMax = 0.0;

            // Goes through the setter so the look flag is raised if the stored quantity differs.
            setArrowQuantity("B");
            _autoArrowScale = true;

            // Builds the 5 by 5 by 5 points at once so the probe has positions before any
            // evaluation.
            makeGrid();
        }

        /// <summary>
        /// Records new contour settings and marks the plot stale only when the visible result
        /// changes: switching to automatic, or a changed range while manual. Switching from
        /// automatic to manual with the same numbers raises no flag, and in automatic mode the
        /// bounds are stored but plotRange will overwrite them.
        /// </summary>
        public void setScale(bool autoscale, double bmin, double bmax) {
            // Nothing to do when all three values already match.
            if (_plotAuto == autoscale && _contourMin == bmin 
                && _contourMax == bmax)
                return;
            if (autoscale && !_plotAuto)
                _plotDifferent = true;
            _plotAuto = autoscale;
            if (!_plotAuto) {
                if (_contourMin != bmin || _contourMax != bmax)
                    _plotDifferent = true;
            }
            _contourMin = bmin;
            _contourMax = bmax;
        }

        public bool plotAuto() {
            return _plotAuto;
        }

        /// <summary>
        /// Toggling between automatic and manual range always makes the plot stale.
        /// </summary>
        public void setPlotAuto(bool f) {
            if (f != _plotAuto)
                _plotDifferent = true;
            _plotAuto = f;
        }

        public bool autoArrowScale() {
            return _autoArrowScale;
        }

        /// <summary>
        /// Unlike the other arrow settings, this one raises _plotDifferent rather than
        /// _looksDifferent.
        /// </summary>
        public void setAutoArrowScale(bool f) {
            if (f != _autoArrowScale)
                _plotDifferent = true;
            _autoArrowScale = f;
        }

        /// <summary>
        /// In automatic mode a new bound is stored without a flag because plotRange replaces it
        /// after the next recompute.
        /// </summary>
        public void setContourMin(double x) {
            if (!_plotAuto && _contourMin != x)
                _plotDifferent = true;
            _contourMin = x;
        }

        public void setContourMax(double x) {
            if (!_plotAuto && _contourMax != x)
                _plotDifferent = true;
            _contourMax = x;
        }

        public string curveToPlot() {
            return _curveToPlot;
        }

        /// <summary>
        /// Strings are compared by value, so setting the same name again leaves the flag alone.
        /// </summary>
        public void setCurveToPlot(string s) {
            if (s != _curveToPlot)
                _plotDifferent = true;
            _curveToPlot = s;
        }

        public double contourMin() {
            return _contourMin;
        }

        public double contourMax() {
            return _contourMax;
        }

        /// <summary>
        /// Changing a count alters both geometry and appearance; the geometry flag makes the next
        /// endDefinition or endChange call makeGrid. The same pattern holds for the Y and Z counts.
        /// </summary>
        public void setProbeNX(int n) {
            if (n != _probeNX) {
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _probeNX = n;
        }

        public void setProbeNY(int n) {
            if (n != _probeNY) {
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _probeNY = n;
        }

        public void setProbeNZ(int n) {
            if (n != _probeNZ) {
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _probeNZ = n;
        }

        /// <summary>
        /// Compares metric values, so the same length given in another unit raises no flag, yet the
        /// new Parameter is still stored and later written by writeText. The Y and Z setters behave
        /// the same way.
        /// </summary>
        public void setSizeX(Parameter p) {
            if (_probeSizeX.mksValue() != p.mksValue()) {
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _probeSizeX = p;
        }

        public void setSizeY(Parameter p) {
            if (_probeSizeY.mksValue() != p.mksValue()) {
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _probeSizeY = p;
        }

        public void setSizeZ(Parameter p) {
            if (_probeSizeZ.mksValue() != p.mksValue()) {
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            _probeSizeZ = p;
        }

        public double metersPerTeslaForArrows() {
            return _arrowScale;
        }

        /// <summary>
        /// Setting a scale by hand does not clear _autoArrowScale, so while automatic scaling is on
        /// the value is replaced on the next arrow draw.
        /// </summary>
        public void setMetersPerTeslaForArrows(double x) {
            if (x != _arrowScale)
                _looksDifferent = true;
            _arrowScale = x;
        }

        public void setLevelSetValue(double x) {
            if (x != _levelSetValue)
                _looksDifferent = true;
            _levelSetValue = x;
        }

        public string arrowQuantity() {
            return _arrowQuantity;
        }

        /// <summary>
        /// Uses StringUtilities.Equivalent rather than plain string inequality to decide whether
        /// the look changed.
        /// </summary>
        public void setArrowQuantity(string s) {
            if (!StringUtilities.Equivalent(_arrowQuantity, s))
                _looksDifferent = true;
            _arrowQuantity = s;
        }

        public void setDrawLevelSet(bool f) {
            if (f != _drawLevelSet)
                _looksDifferent = true;
            _drawLevelSet = f;
        }

        public bool drawArrows() {
            return _drawArrows;
        }

        public void setDrawArrows(bool f) {
            if (f != _drawArrows)
                _looksDifferent = true;
            _drawArrows = f;
        }

        public bool drawGrid() {
            return _drawGrid;
        }

        public void setDrawGrid(bool f) {
            if (f != _drawGrid)
                _looksDifferent = true;
            _drawGrid = f;
        }

        public bool drawFrame() {
            return _drawFrame;
        }

        public void setDrawFrame(bool f) {
            if (f != _drawFrame)
                _looksDifferent = true;
            _drawFrame = f;
        }

        public bool drawLevelSet() {
            return _drawLevelSet;
        }

        public double levelSetValue() {
            return _levelSetValue;
        }

        public override void recomputeIsComplete() {
            base.recomputeIsComplete();
            if (_drawLevelSet || _drawArrows)
                // This is a dynamic change because level set or 
                // arrow artists may need to be re-initialized.
                announce(Change.Dynamic);
            // Runs the macro and then refreshes the automatic contour range so both see the data
            // from this recompute.
            doMacro();
            plotRange();
        }

        /// <summary>
        /// Scans the first _numberOfPoints entries of the plotted array, not its Length. For data
        /// 3, -1, 7 with three points, min becomes -1 and max 7. With no array or no points both
        /// bounds become 0.
        /// </summary>
        public override void plotRange() {
            if (_plotAuto) {
                int i;
                double[] a = dataForName(curveToPlot());
                // A single point gives equal bounds, because both start at a[0] and the loop does
                // not run.
                if (a != null && _numberOfPoints > 0) {
                    _contourMin = _contourMax = a[0];
                    for (i = 1; i < _numberOfPoints; i++) {
                        if (a[i] < _contourMin)
                            _contourMin = a[i];
                        if (a[i] > _contourMax)
                            _contourMax = a[i];
                    }
                }
                else {
                    _contourMin = _contourMax = 0.0;
                }
            }
            if (_drawLevelSet)
                // This is a dynamic change because level set artist may 
                // need to update.
                announce(Change.Dynamic);
        }
        
        /// <summary>
        /// Parses one settings command and returns Success, Fail when a required number or
        /// Parameter is missing, or the base result for commands not handled here. Boolean commands
        /// first set their flag to true and then let scanBool override it, so a bare "drawgrid"
        /// means true. Several commands assign fields directly and so raise no dirty flags, while
        /// grid, size, plot range, plot and arrow quantity go through the setters.
        /// </summary>
        public override ReadTextResult readCmd(string cmd, RSScanner scanner) {
            Parameter p;
            string tok;
            
            if (cmd == "grid") {
                int nx = 0, ny = 0, nz = 0;
                if (!scanner.scanInt(ref nx))
                    return ReadTextResult.Fail;
                if (!scanner.scanInt(ref ny))
                    return ReadTextResult.Fail;
                if (!scanner.scanInt(ref nz))
                    return ReadTextResult.Fail;
                // The three counts are applied only after all three integers parsed, so a short
                // command leaves the grid untouched.
                setProbeNX(nx);
                setProbeNY(ny);
                setProbeNZ(nz);
            }
            else if (cmd == "sizex") {
                if (!scanner.scanParameter(out p))
                    return ReadTextResult.Fail;
                setSizeX(p);
            }
            else if (cmd == "sizey") {
                if (!scanner.scanParameter(out p))
                    return ReadTextResult.Fail;
                setSizeY(p);
            }
            else if (cmd == "sizez") {
                if (!scanner.scanParameter(out p))
                    return ReadTextResult.Fail;
                setSizeZ(p);
            }
            else if (cmd == "drawgrid") {
                _drawGrid = true;
                scanner.scanBool(ref _drawGrid);
            }
            else if (cmd == "drawframe") {
                _drawFrame = true;
                scanner.scanBool(ref _drawFrame);
            }
            else if (cmd == "drawlevelset") {
                _drawLevelSet = true;
                scanner.scanBool(ref _drawLevelSet);
            }
            else if (cmd == "levelsetvalue") {
                // Reads straight into the field, so a failed scan returns Fail without calling the
                // setter.
                if (!scanner.scanDouble(ref _levelSetValue))
                    return ReadTextResult.Fail;
            }
            else if (cmd == "plotrange") {
                double min = 0.0, max = 0.0;
                if (!scanner.scanDouble(ref min))
                    return ReadTextResult.Fail;
                if (!scanner.scanDouble(ref max))
                    return ReadTextResult.Fail;
                // Giving an explicit range implies manual mode; the mode is switched before the
                // bounds so the bound setters see manual mode and raise the plot flag when the
                // numbers differ.
                setPlotAuto(false);
                setContourMin(min);
                setContourMax(max);
            }
            else if (cmd == "plot") {
                // A missing token leaves the current name and still reports Success;
                // "arrowquantity" behaves the same way.
                if (scanner.scanToken(out tok))
                    setCurveToPlot(tok);
            }
            else if (cmd == "drawarrows") {
                _drawArrows = true;
                scanner.scanBool(ref _drawArrows);
            }
            else if (cmd == "arrowquantity") {
                if (scanner.scanToken(out tok))
                    setArrowQuantity(tok);
            }
            else if (cmd == "arrowscale") {
                // An explicit scale turns automatic scaling off, so a later "autoarrowscale" in
                // the same text turns it back on.
                if (!scanner.scanDouble(ref _arrowScale))
                    return ReadTextResult.Fail;
                _autoArrowScale = false;
            }
            else if (cmd == "autoarrowscale") {
                _autoArrowScale = true;
                scanner.scanBool(ref _autoArrowScale);
            }
            else
                return base.readCmd(cmd, scanner);
            return ReadTextResult.Success;
        }
        
        /// <summary>
        /// Writes the base settings, then grid and sizes, then booleans as 1 or 0. Arrow and
        /// level-set settings are written only when that drawing is enabled, and a zero arrow scale
        /// or zero level value is omitted, so reading the text back keeps whatever value the field
        /// already holds.
        /// </summary>
        public override void writeText(System.Text.StringBuilder destination) {
            base.writeText(destination);
            destination.AppendFormat("grid {0} {1} {2}\n",
                    _probeNX, _probeNY, _probeNZ);
            destination.AppendFormat("sizeX {0}\n", _probeSizeX);
            destination.AppendFormat("sizeY {0}\n", _probeSizeY);
            destination.AppendFormat("sizeZ {0}\n", _probeSizeZ);
            destination.AppendFormat("drawGrid {0}\n", _drawGrid ? 1 : 0);
            destination.AppendFormat("drawFrame {0}\n", _drawFrame ? 1 : 0);

            if (_drawArrows) {
                destination.AppendFormat("drawArrows\n");
                destination.AppendFormat("arrowQuantity {0}\n", _arrowQuantity);
                // Written before autoArrowScale on purpose: reading arrowscale turns automatic
                // scaling off, and the following autoArrowScale line turns it on again.
                if (_arrowScale != 0.0)
                    destination.AppendFormat("arrowScale {0}\n", _arrowScale);
                if (_autoArrowScale)
                    destination.Append("autoArrowScale\n");
            }
            if (_drawLevelSet) {
                destination.AppendFormat("drawLevelSet\n");
                destination.AppendFormat("plot {0}\n", _curveToPlot);
                // The range is written only in manual mode, and reading plotrange switches to
                // manual, so the mode survives a round trip.
                if (!_plotAuto)
                    destination.AppendFormat("plotrange {0} {1}\n", _contourMin, _contourMax);
                if (_levelSetValue != 0.0)
                    destination.AppendFormat("levelSetValue {0}\n",
                        _levelSetValue);
            }
        }

        /// <summary>
        /// Builds a surface drawer over the current plotted data with the same origin-centred
        /// placement as makeGrid, so surface and grid line up in the local frame. Returns null when
        /// there are no points.
        /// </summary>
        private LevelSetArtist newLevelSetArtist() {
            LevelSetArtist a = null;
            if (_numberOfPoints > 0) {
                double[] b = dataForName(_curveToPlot);
                a = new LevelSetArtist();
                a.setData(_probeNX, _probeNY, _probeNZ, b);
                double sizex = _probeSizeX.mksValue();
                double sizey = _probeSizeY.mksValue();
                double sizez = _probeSizeZ.mksValue();
                a.setStartingPoint(-sizex / 2, -sizey / 2, -sizez / 2);
                a.setSize(sizex, sizey, sizez);
                a.setLevel(_levelSetValue);
            }
            return a;
        }

        /// <summary>
        /// Picks an arrow scale so the longest arrow spans the smallest nonzero grid spacing. With
        /// sizes of 1 m and 5 samples per axis the spacing is 0.25; with a largest value of 0.003
        /// the scale is 83.33, which the E1 round trip turns into "8.3E+001" and then 83. The
        /// previous scale is kept when no axis has two samples or all values are zero or negative.
        /// </summary>
        public void updateArrowScale() {
            double lastdx = 0.0, lastdy = 0.0, lastdz = 0.0;
            int j;

            // Absolute values keep the spacing positive even if a size is negative.
            double sizeX = Math.Abs(_probeSizeX.mksValue());
            double sizeY = Math.Abs(_probeSizeY.mksValue());
            double sizeZ = Math.Abs(_probeSizeZ.mksValue());
            
            if (_probeNX > 1) 
                lastdx = sizeX / (_probeNX - 1);
            if (_probeNY > 1) 
                lastdy = sizeY / (_probeNY - 1);
            if (_probeNZ > 1) 
                lastdz = sizeZ / (_probeNZ - 1);
            
            // Starts at infinity so axes with zero spacing are skipped; if every axis has one
            // sample the infinity is turned into 0, which blocks the update below.
            double minSep = Double.PositiveInfinity;
            if (lastdx != 0.0 && lastdx < minSep)
                minSep = lastdx;
            if (lastdy != 0.0 && lastdy < minSep)
                minSep = lastdy;
            if (lastdz != 0.0 && lastdz < minSep)
                minSep = lastdz;
            if (minSep == Double.PositiveInfinity)
                minSep = 0.0;
            
            double[] v;
            if (_arrowQuantity == "A") {
                v = _A;
            }
            else if (_arrowQuantity == "B") {
                v = _B;
            }
            else if (_arrowQuantity == "M") {
                v = _M;
            }
            else {
                throw new Exception("unimplemented arrowQuantity");
            }
            // Only the first _numberOfPoints entries count, and only values above zero can become
            // the maximum.
            double maxVectorLength = 0.0;
            for (j = 0; j < _numberOfPoints; j++) {
                if (v[j] > maxVectorLength)
                    maxVectorLength = v[j];
            }
            if (maxVectorLength > 0.0 && minSep > 0.0) {
                _arrowScale = minSep / maxVectorLength;
                // Formatting with one decimal in the mantissa and parsing back rounds the scale to
                // two significant digits so the displayed value stays short.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendFormat("{0:E1}", _arrowScale);       // 1 digit accuracy
                _arrowScale = CMath.atof(sb.ToString());
            }
        }
        
        /// <summary>
        /// Draws one cone per sample with a nonzero vector, placed at the grid position in the
        /// local frame and turned to point along the vector, with length _arrowScale times the
        /// magnitude value stored for that sample.
        /// </summary>
        public void drawArrowsUsingOpenGL() {
            double startx = 0.0, starty = 0.0, startz = 0.0;
            double lastdx = 0.0, lastdy = 0.0, lastdz = 0.0;
            int i, j, k, l;
            double x, y, z, px, py, pz, mag, len, dx, dy, h;
            double[] xx, yy, zz, v;
            
            // Refreshes the scale first so the cone lengths below use data from the latest result.
            if (_autoArrowScale) 
                updateArrowScale();
            
            double sizeX = _probeSizeX.mksValue();
            double sizeY = _probeSizeY.mksValue();
            double sizeZ = _probeSizeZ.mksValue();

            // Same start and step rules as makeGrid, so each cone sits on its sample point; an
            // axis with one sample keeps start 0 and step 0.
            if (_probeNX > 1) 
                startx = -sizeX / 2;
            if (_probeNY > 1) 
                starty = -sizeY / 2;
            if (_probeNZ > 1) 
                startz = -sizeZ / 2;
            if (_probeNX > 1) 
                lastdx = sizeX / (_probeNX - 1);
            if (_probeNY > 1) 
                lastdy = sizeY / (_probeNY - 1);
            if (_probeNZ > 1) 
                lastdz = sizeZ / (_probeNZ - 1);
            
            if (_arrowQuantity == "A") {
                xx = _Ax;
                yy = _Ay;
                zz = _Az;
                v = _A;
            }
            else if (_arrowQuantity == "B") {
                xx = _Bx;
                yy = _By;
                zz = _Bz;
                v = _B;
            }
            else if (_arrowQuantity == "M") {
                xx = _Mx;
                yy = _My;
                zz = _Mz;
                v = _M;
            }
            else {
                throw new Exception("unimplemented arrowQuantity");
            }
            // Loops with x innermost so l walks through the arrays in storage order.
            for (k = 0; k < _probeNZ; k++) {
                pz = startz + k * lastdz;
                for (j = 0; j < _probeNY; j++) {
                    py = starty + j * lastdy;
                    for (i = 0; i < _probeNX; i++) {
                        px = startx + i * lastdx;
                        l = i + _probeNX * (j + _probeNY * k);
                        x = xx[l];
                        y = yy[l];
                        z = zz[l];
                        // Squared length is enough to skip zero vectors without a square root.
                        mag = x * x + y * y + z * z;
                        if (mag > 0.0) {
                            // Begin drawing this cone
                            Tao.OpenGl.Gl.glPushMatrix();
                            Tao.OpenGl.Gl.glTranslated(px, py, pz);
                            len = CMath.sqrt(mag);
                            // (dx, dy, 0) is the unit z axis crossed with the unit vector, the
                            // axis that turns the cone's +z onto the vector; its length h is the
                            // sine of the turn angle. For the vector (1, 0, 0) the axis is (0, 1,
                            // 0) with h = 1, giving a 90 degree turn that maps +z onto +x.
                            dx = -y / len;
                            dy = x / len;
                            h = CMath.sqrt(dx * dx + dy * dy);
                            // When h is 0 the vector lies along the z axis and the cross product
                            // gives no axis, so any axis in the xy plane serves, with angle 0
                            // here.
                            if (h > 0) {
                                dx /= h;
                                dy /= h;
                                h = Math.Asin(h) * (180.0 / Math.PI);
                            }
                            else {
                                dx = 1;
                                dy = 0;
                                h = 0;
                            }
                            // Asin only returns 0 to 90 degrees, so a vector pointing below the xy
                            // plane needs the supplementary angle; a vector along -z gets 180
                            // degrees.
                            if (z < 0.0)
                                h = 180.0 - h;
                            Tao.OpenGl.Gl.glRotated(h, dx, dy, 0.0);
                            // The cone's length comes from the magnitude array for this sample,
                            // and its width is one fifth of that length.
                            double zscale = _arrowScale * v[l];
                            Tao.OpenGl.Gl.glScaled(0.2 * zscale, 0.2 * zscale, zscale);
                            Zenrerix.Draw.Cone(6);
                            Tao.OpenGl.Gl.glPopMatrix();
                            // Done drawing this cone
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Draws straight lines through the grid points parallel to each axis, one family per axis
        /// that has more than one sample, since a single sample would give zero-length lines. A 5
        /// by 5 by 5 grid gives 25 lines per axis, 75 in all.
        /// </summary>
        public void drawGridUsingOpenGL() {
            double startx = 0.0;
            double starty = 0.0;
            double startz = 0.0;
            double lastx = 0.0;
            double lasty = 0.0;
            double lastz = 0.0;
            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            int i, j, k;

            double sizeX = _probeSizeX.mksValue();
            double sizeY = _probeSizeY.mksValue();
            double sizeZ = _probeSizeZ.mksValue();

            if (_probeNX > 1) {
                startx = -sizeX / 2;
                dx = sizeX / (_probeNX - 1);
                lastx = sizeX / 2;
            }
            if (_probeNY > 1) {
                starty = -sizeY / 2;
                dy = sizeY / (_probeNY - 1);
                lasty = sizeY / 2;
            }
            if (_probeNZ > 1) {
                startz = -sizeZ / 2;
                if (_probeNZ > 1)
                    dz = sizeZ / (_probeNZ - 1);
                lastz = sizeZ / 2;
            }
            
            double kpos, jpos, ipos;
            // All lines go inside one GL_LINES block, each pair of vertices forming a separate
            // segment.
            Tao.OpenGl.Gl.glLineWidth(0.1f);
            Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_LINES);
            // Lines along z run from startz to lastz at every (x, y) grid position; the next two
            // blocks do the same along x and y.
            if (_probeNZ > 1) {
                for (j = 0; j < _probeNY; j++) {
                    jpos = starty + j * dy;
                    for (i = 0; i < _probeNX; i++) {
                        ipos = startx + i * dx;
                        Tao.OpenGl.Gl.glVertex3d(ipos, jpos, startz);
                        Tao.OpenGl.Gl.glVertex3d(ipos, jpos, lastz);
                    }
                }
            }
            if (_probeNX > 1) {
                for (k = 0; k < _probeNZ; k++) {
                    kpos = startz + k * dz;
                    for (j = 0; j < _probeNY; j++) {
                        jpos = starty + j * dy;
                        Tao.OpenGl.Gl.glVertex3d(startx, jpos, kpos);
                        Tao.OpenGl.Gl.glVertex3d(lastx, jpos, kpos);
                    }
                }
            }
            if (_probeNY > 1) {
                for (k = 0; k < _probeNZ; k++) {
                    kpos = startz + k * dz;
                    for (i = 0; i < _probeNX; i++) {
                        ipos = startx + i * dx;
                        Tao.OpenGl.Gl.glVertex3d(ipos, starty, kpos);
                        Tao.OpenGl.Gl.glVertex3d(ipos, lasty, kpos);
                    }
                }
            }
            Tao.OpenGl.Gl.glEnd();
        }

        /// <summary>
        /// Base drawing comes first; grid and frame are drawn even without a result, while level
        /// set and arrows read sampled data and so wait for a good result. The surface drawer is
        /// rebuilt on every draw from the current data.
        /// </summary>
        public override void drawUsingOpenGL() {
            superDraw();
            if (_drawGrid)
                drawGridUsingOpenGL();
            if (_drawFrame)
                drawBoundingBoxUsingOpenGL();
            if (_goodResult) {
                if (_drawLevelSet)
                    newLevelSetArtist().drawUsingOpenGL();
                if (_drawArrows)
                    drawArrowsUsingOpenGL();
            }
        }

        /// <summary>
        /// A finished definition always needs a new plot and look; points are rebuilt only when
        /// geometry changed, and before the base call so it works with the new positions.
        /// </summary>
        public override void endDefinition() {
            _plotDifferent = true;
            _looksDifferent = true;
            if (_feelsDifferent)
                makeGrid();
            if (_looksDifferent)
                _plotDifferent = true;
            base.endDefinition();
        }
        
        public override void startChange() {
            base.startChange();
        }
        
        /// <summary>
        /// Like endDefinition, but also marks the change as dynamic before the base class handles
        /// it.
        /// </summary>
        public override void endChange() {
            _plotDifferent = true;
            _dynamicChange = true;
            if (_feelsDifferent)
                makeGrid();
            if (_looksDifferent)
                _plotDifferent = true;
            base.endChange();
        }

        /// <summary>
        /// Lays out the sample points evenly from -size/2 to +size/2 on each axis and then moves
        /// them to the lab frame. With 5 samples and size 1, x runs -0.5, -0.25, 0, 0.25, 0.5; with
        /// 1 sample the only coordinate is 0.
        /// </summary>
        public void makeGrid() {
            double startx = 0.0, starty = 0.0, startz = 0.0;
            double xi = 0.0, yj = 0.0, zk = 0.0, dx = 0.0, dy = 0.0, dz = 0.0; 
            int i, j, k, l;

            // The point count is set before the loop that fills _probePoint up to index nx * ny *
            // nz - 1.
            setNumberOfPoints(_probeNX * _probeNY * _probeNZ);

            double sizeX = _probeSizeX.mksValue();
            double sizeY = _probeSizeY.mksValue();
            double sizeZ = _probeSizeZ.mksValue();
            
            if (_probeNX > 1) {
                startx = -sizeX / 2;
                dx = sizeX / (_probeNX - 1);
            }
            if (_probeNY > 1) {
                starty = -sizeY / 2;
                dy = sizeY / (_probeNY - 1);
            }
            if (_probeNZ > 1) {
                startz = -sizeZ / 2;
                dz = sizeZ / (_probeNZ - 1);
            }
            for (k = 0; k < _probeNZ; k++) {
                zk = startz + k * dz;
                for (j = 0; j < _probeNY; j++) {
                    yj = starty + j * dy;
                    for (i = 0; i < _probeNX; i++) {
                        xi = startx + i * dx;
                        // Same x-fastest index as the drawing code: with nx = ny = 5, point (i =
                        // 1, j = 2, k = 0) goes to slot 11.
                        l = i + _probeNX * (j + _probeNY * k);
                        _probePoint[l].x = xi;
                        _probePoint[l].y = yj;
                        _probePoint[l].z = zk;
                    }
                }
            }
            // Coordinates above are local to the probe; this step is done last so every point is
            // moved together.
            transformPointsToLabFrame();
        }
        
        /// <summary>
        /// Reports the box from -size/2 to +size/2 in the local frame, whatever the sample counts,
        /// so an axis with one sample still reports its full size.
        /// </summary>
        public override Extents extents() {
            double meanX = 0.5 * _probeSizeX.mksValue();
            double meanY = 0.5 * _probeSizeY.mksValue();
            double meanZ = 0.5 * _probeSizeZ.mksValue();
            Extents ext = new Extents();
            ext.absorb(XYZ.Make(-meanX, -meanY, -meanZ));
            ext.absorb(XYZ.Make(meanX, meanY, meanZ));
            return ext;
        }

        /// <summary>
        /// Attaches a VolumetricEditor bound to this probe.
        /// </summary>
        public override void makeEditor() {
            _editor = new BiotSavart.Editor.VolumetricEditor(this);
        }
    }

    /// <summary>
    /// Draws the surface where the grid scalar equals a chosen level. Each grid cell is split into
    /// five tetrahedra, the level's crossings on tetrahedron edges are found by linear
    /// interpolation, and each crossing set is drawn as a convex polygon of three or four corners.
    /// </summary>
    internal class LevelSetArtist {
        private int _nx, _ny, _nz;
        private double _x0, _y0, _z0;
        private double _sx, _sy, _sz;
        /// <summary>
        /// Scalar samples in the same x-fastest layout as the Volumetric grid.
        /// </summary>
        private double[] _phi;
        private double _level;
        
        public void setData(int nx, int ny, int nz, double[] p) {
            _nx = nx;
            _ny = ny;
            _nz = nz;
            _phi = p;
        }
        
        public void setStartingPoint(double x0, double y0, double z0) {
            _x0 = x0;
            _y0 = y0;
            _z0 = z0;
        }
        
        public void setSize(double sx, double sy, double sz) {
            _sx = sx;
            _sy = sy;
            _sz = sz;
        }
        
        public void setLevel(double level) {
            _level = level;
        }
        
        /// <summary>
        /// Visits every cell by its upper corner (i, j, k) from 1, so n samples on an axis give n -
        /// 1 cells and an axis with one sample yields no surface. Neighbouring cells alternate
        /// between two five-tetrahedron splits by the parity of i + j + k; the odd split has the
        /// inner tetrahedron on corners 1, 2, 4 and 7 and the even split on corners 0, 3, 5 and 6.
        /// </summary>
        public void drawUsingOpenGL() {
            int i, j, k;
            double[] x = new double[8];
            double[] y = new double[8];
            double[] z = new double[8];
            double[] v = new double[8];
            if (_phi == null)
                return;
            // No data or an empty axis means nothing to draw.
            if (_nx < 1 || _ny < 1 || _nz <1)
                return;

            // Spacing matches makeGrid; with one sample the full size is kept, though no cells are
            // drawn then.
            double dx = _sx; 
            if (_nx > 1)
                dx /= (_nx - 1);
            double dy = _sy;
            if (_ny > 1)
                dy /= (_ny - 1);
            double dz = _sz;
            if (_nz > 1) 
                dz /= (_nz - 1);

            // Smooth lines are enabled only for the duration of this draw and disabled again at
            // the end.
            Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_LINE_SMOOTH);
            for (k = 1; k < _nz; k++) {
                for (j = 1; j < _ny; j++) {
                    for (i = 1; i < _nx; i++) {
                        // Checked once per cell so a long draw can be cut short; on abort the
                        // method returns without disabling line smoothing.
                        if (Zenrerix.Abort.CheckAbort())
                            return;
                        // index of point on (-, -, -) of cell
                        int ijk = ((i - 1) + _nx * (j - 1)
                                + (_nx * _ny) * (k - 1));
                        // index of adjacent point on (+, -, -)
                        int ijkpi = ijk + 1;
                        // index of adjacent point on (-, +, -)
                        int ijkpj = ijk + _nx;
                        // index of adjacent point on (+, +, -)
                        int ijkpipj = ijkpi + _nx;
                        // index of adjacent point on (-, -, +)
                        int ijkpk = ijk + _nx * _ny;
                        // index of adjacent point on (+, -, +)
                        int ijkpipk = ijkpk + 1;
                        // index of adjacent point on (-, +, +)
                        int ijkpjpk = ijkpk + _nx;
                        // index of adjacent point on (+, +, +)
                        int ijkpipjpk = ijkpjpk + 1;

                        // coordinates of points in the cell
                        double x0 = _x0 + (i - 1) * dx;
                        // Corner coordinates of this cell; x1, y1 and z1 are one step further than
                        // x0, y0 and z0.
                        double y0 = _y0 + (j - 1) * dy;
                        double z0 = _z0 + (k - 1) * dz;
                        double x1 = x0 + dx;
                        double y1 = y0 + dy;
                        double z1 = z0 + dz;

                        // (x, y, z) coordinates of cell points in
                        // same order as v
                        x[0] = x0;
                        y[0] = y0;
                        z[0] = z0; 

                        x[1] = x1;
                        y[1] = y0;
                        z[1] = z0; 

                        x[2] = x0;
                        y[2] = y1;
                        z[2] = z0; 

                        x[3] = x1; 
                        y[3] = y1;
                        z[3] = z0; 

                        x[4] = x0;
                        y[4] = y0;
                        z[4] = z1; 

                        x[5] = x1;
                        y[5] = y0;
                        z[5] = z1; 

                        x[6] = x0;
                        y[6] = y1;
                        z[6] = z1; 

                        x[7] = x1;
                        y[7] = y1;
                        z[7] = z1;

                        // v at (x, y, z) coordinates
                        v[0] = _phi[ijk];
                        // Corner numbers follow bits: adding 1 moves along +x, 2 along +y and 4
                        // along +z, so corner 7 is (x1, y1, z1).
                        v[1] = _phi[ijkpi];
                        v[2] = _phi[ijkpj];
                        v[3] = _phi[ijkpipj];
                        v[4] = _phi[ijkpk];
                        v[5] = _phi[ijkpipk];
                        v[6] = _phi[ijkpjpk];
                        v[7] = _phi[ijkpipjpk];
                        
                        // decompose cell into tetrahedrons, each of 
                        // which is specified with indices into the cell 
                        // (x, y, z, v) arrays.  Each cell is split into 
                        // 5 tetrahedrons.

                        // Cases:
                        // (i + j + k) = odd
                        // (i + j + k) = even

                        // It's important to have the same exact decomposition 
                        // of similar regions (alternate checkerboarding)
                        // otherwise you'll get discontinuity artifacts in the
                        // diagram. Also, you must pick an orientation such 
                        // that the triangular polygon has the right orientation
                        // for lighting and such. 

                        if ((i + j + k) % 2 != 0) {
                            // 0
                            coordinateData(x, y, z, v, 0, 4, 1, 2);

                            // 3
                            coordinateData(x, y, z, v, 1, 2, 7, 3);

                            // 5
                            coordinateData(x, y, z, v, 1, 7, 2, 4);

                            // 6
                            coordinateData(x, y, z, v, 1, 7, 4, 5);

                            // 9
                            coordinateData(x, y, z, v, 2, 4, 7, 6);
                        }
                        else {
                            // 0
                            coordinateData(x, y, z, v, 0, 3, 5, 1);

                            // 1
                            coordinateData(x, y, z, v, 0, 5, 6, 4);

                            // 2
                            coordinateData(x, y, z, v, 0, 6, 3, 2);

                            // 4
                            coordinateData(x, y, z, v, 0, 6, 5, 3);

                            // 7
                            coordinateData(x, y, z, v, 3, 6, 5, 7);
                        }
                    }
                }
            }
            Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_LINE_SMOOTH);   
        }
        
        /// <summary>
        /// Gathers four cell corners into local slots 0 to 3 in the order given; that order fixes
        /// which edges inTetrahedron pairs and which way the resulting polygon faces.
        /// </summary>
        public void coordinateData(double[] x, double[] y, double[] z, double[] v,
                int i0, int i1, int i2, int i3) {
            double[,] t = new double[4,3];
            double[] ts = new double[4];
            t[0,0] = x[i0];
            t[0,1] = y[i0];
            t[0,2] = z[i0];
            ts[0] = v[i0];
            t[1,0] = x[i1];
            t[1,1] = y[i1];
            t[1,2] = z[i1];
            ts[1] = v[i1];
            t[2,0] = x[i2];
            t[2,1] = y[i2];
            t[2,2] = z[i2];
            ts[2] = v[i2];
            t[3,0] = x[i3];
            t[3,1] = y[i3];
            t[3,2] = z[i3];
            ts[3] = v[i3];
            inTetrahedron(t, ts);
        }
        
        /// <summary>
        /// Finds where the level crosses the tetrahedron's edges and draws the crossing polygon. A
        /// vertex exactly at the level counts as plus, so at least one vertex is plus whenever the
        /// level lies within the range.
        /// </summary>
        public void inTetrahedron(double[,] t, double[] v) {
            int i, j, k, count, sign1, sign2;
            double f, g;
            f = g = v[0];
            if (v[1] < f)
                f = v[1];
            if (v[2] < f)
                f = v[2];
            if (v[3] < f)
                f = v[3];
            if (v[1] > g)
                g = v[1];
            if (v[2] > g)
                g = v[2];
            if (v[3] > g)
                g = v[3];
            // Skips the tetrahedron when the level is above its maximum or below its minimum.
            if (g < _level || f > _level)
                return;

            double v0, v1, dv, dx, dy, dz;
            double[] vl = new double[4];
            int nPlus = 0;
            int[] plusIndices = new int[4];
            int nMinus = 0;
            int[] minusIndices = new int[4];

            // Values are shifted so the level sits at 0; plusIndices and minusIndices fill in
            // ascending order, which limits the index pairs the tables below must handle.
            for (i = 0; i < 4; i++) {
                vl[i] = v[i] - _level;
                if (vl[i] >= 0) {
                    plusIndices[nPlus] = i;
                    nPlus++;
                }
                else if (vl[i] <= 0) {
                    minusIndices[nMinus] = i;
                    nMinus++;
                }
            }

            // Each row of pairs is an edge from a plus vertex (column 0) to a minus vertex (column
            // 1), listed so consecutive edges share a vertex and the crossing points form a convex
            // loop.
            int connections = 0;
            int[,] pairs = new int[4,2];
            // Order of surface: Normal is counterclockwise, 
            // the Right Hand Rule normal way.
            Zenrerix.Draw.Polygon.Order signOfPolygon = 
                Zenrerix.Draw.Polygon.Order.Reversed;
            // For 3 +, 1 -, the sole minus vertex is treated as the sole
            // plus vertex and the polygon order is Normal.
            if (nPlus == 3 && nMinus == 1) {
                // Three plus and one minus mirrors the single-plus case: the lone minus vertex
                // takes the plus role and the winding flips to keep the surface facing the same
                // way.
                nPlus = 1;
                plusIndices[0] = minusIndices[0];
                signOfPolygon = Zenrerix.Draw.Polygon.Order.Normal;
            }
            // One plus vertex gives three crossing edges and a triangle.
            if (nPlus == 1) {
                if (plusIndices[0] == 0) {
                    // 0 is the sole plus cell coordinate
                    connections = 3;
                    // minus indices pair into edges that connect to plus vertex 0
                    pairs[0,0] = 0;
                    pairs[0,1] = 1;
                    pairs[1,0] = 0;
                    pairs[1,1] = 2;
                    pairs[2,0] = 0;
                    pairs[2,1] = 3;
                }
                else if (plusIndices[0] == 1) {
                    // 1 is the sole plus cell coordinate
                    connections = 3;
                    // minus indices pair into edges that connect to plus vertex 1
                    pairs[0,0] = 1;
                    pairs[0,1] = 0;
                    pairs[1,0] = 1;
                    pairs[1,1] = 3;
                    pairs[2,0] = 1;
                    pairs[2,1] = 2;
                }
                else if (plusIndices[0] == 2) {
                    // 2 is the sole plus cell coordinate
                    connections = 3;
                    // minus indices pair into edges that connect to plus vertex 2
                    pairs[0,0] = 2;
                    pairs[0,1] = 0;
                    pairs[1,0] = 2;
                    pairs[1,1] = 1;
                    pairs[2,0] = 2;
                    pairs[2,1] = 3;
                }
                else if (plusIndices[0] == 3) {
                    // 3 is the sole plus cell coordinate
                    connections = 3;
                    // minus indices pair into edges that connect to plus vertex 3
                    pairs[0,0] = 3;
                    pairs[0,1] = 0;
                    pairs[1,0] = 3;
                    pairs[1,1] = 2;
                    pairs[2,0] = 3;
                    pairs[2,1] = 1;
                }
                else {
                    throw new System.Exception();
                }
            }
            else if (nPlus == 2) {
                // Two plus and two minus vertices give four crossing edges and a quadrilateral;
                // for plus 0 and 1 the loop is 0-2, 0-3, 1-3, 1-2.
                if (plusIndices[0] == 0) {
                    if (plusIndices[1] == 1) {
                        // 0 and 1 is the plus cell coordinates
                        connections = 4;
                        // minus indices pair into edges that connect to plus
                        //  vertices 0 and 1
                        //  2 and 3 is the minus cell coordinates
                        pairs[0,0] = 0;
                        pairs[0,1] = 2;
                        pairs[1,0] = 0;
                        pairs[1,1] = 3;
                        pairs[2,0] = 1;
                        pairs[2,1] = 3;
                        pairs[3,0] = 1;
                        pairs[3,1] = 2;
                    }
                    else if (plusIndices[1] == 2) {
                        // 0 and 2 is the plus cell coordinates
                        connections = 4;
                        // minus indices pair into edges that connect to plus
                        // 1 and 3 is the minus cell coordinates
                        pairs[0,0] = 0;
                        pairs[0,1] = 3;
                        pairs[1,0] = 0;
                        pairs[1,1] = 1;
                        pairs[2,0] = 2;
                        pairs[2,1] = 1;
                        pairs[3,0] = 2;
                        pairs[3,1] = 3;
                    }
                    else if (plusIndices[1] == 3) {
                        // 0 and 3 is the plus cell coordinates
                        connections = 4;
                        // minus indices pair into edges that connect to plus
                        // vertices 0 and 3
                        // 1 and 2 is the minus cell coordinates
                        pairs[0,0] = 0;
                        pairs[0,1] = 1;
                        pairs[1,0] = 0;
                        pairs[1,1] = 2;
                        pairs[2,0] = 3;
                        pairs[2,1] = 2;
                        pairs[3,0] = 3;
                        pairs[3,1] = 1;
                    }
                    else {
                        throw new System.Exception();
                    }
                }
                else if (plusIndices[0] == 1) {
                    if (plusIndices[1] == 2) {
                        // 1 and 2 is the plus cell coordinates
                        connections = 4;
                        // minus indices pair into edges that connect to plus
                        // vertices 1 and 2
                        // 0 and 3 is the minus cell coordinates
                        pairs[0,0] = 1;
                        pairs[0,1] = 0;
                        pairs[1,0] = 1;
                        pairs[1,1] = 3;
                        pairs[2,0] = 2;
                        pairs[2,1] = 3;
                        pairs[3,0] = 2;
                        pairs[3,1] = 0;
                    }
                    else if (plusIndices[1] == 3) {
                        // 1 and 3 is the plus cell coordinates
                        connections = 4;
                        // minus indices pair into edges that connect to plus
                        // vertices 1 and 3
                        // 2 and 0 is the minus cell coordinates
                        pairs[0,0] = 1;
                        pairs[0,1] = 2;
                        pairs[1,0] = 1;
                        pairs[1,1] = 0;
                        pairs[2,0] = 3;
                        pairs[2,1] = 0;
                        pairs[3,0] = 3;
                        pairs[3,1] = 2;
                    }
                    else {
                        throw new System.Exception();
                    }
                }
                else if (plusIndices[0] == 2) {
                    if (plusIndices[1] == 3) {
                        // 2 and 3 is the plus cell coordinates
                        connections = 4;
                        // minus indices pair into edges that connect to plus
                        // vertices 2 and 3
                        // 0 and 1 is the minus cell coordinates
                        pairs[0,0] = 2;
                        pairs[0,1] = 0;
                        pairs[1,0] = 2;
                        pairs[1,1] = 1;
                        pairs[2,0] = 3;
                        pairs[2,1] = 1;
                        pairs[3,0] = 3;
                        pairs[3,1] = 0;
                    }
                    else {
                        throw new System.Exception();
                    }
                }
            }
            
            // At most four crossings exist, so four slots suffice; four plus vertices leave
            // connections at 0 and nothing is drawn.
            int numberOfCorners = 0;
            XYZ[] p = new XYZ[] { new XYZ(), new XYZ(), new XYZ(), new XYZ() };
            for (i = 0; i < connections; i++) {
                j = pairs[i, 0];
                k = pairs[i, 1];
                // value at k
                // used to interpolate towards j
                v0 = vl[k];
                // value at j
                v1 = vl[j];
                // Zero counts as positive here, matching the plus classification above, so an edge
                // with a vertex exactly at the level still produces a point.
                if (v0 < 0) 
                    sign1 = -1;
                else
                    sign1 = 1;
                if (v1 < 0) 
                    sign2 = -1;
                else
                    sign2 = 1;
                // End of sign match tests
                if (sign1 != sign2) {
                    // Linear interpolation from the k end towards j: with -1 at k and 3 at j, dv
                    // is 0.25 and the point lies a quarter of the way along the edge.
                    dv = -v0 / (v1 - v0);
                    dx = t[k, 0] + dv * (t[j, 0] - t[k, 0]);
                    dy = t[k, 1] + dv * (t[j, 1] - t[k, 1]);
                    dz = t[k, 2] + dv * (t[j, 2] - t[k, 2]);
                    p[numberOfCorners].x = dx;
                    p[numberOfCorners].y = dy;
                    p[numberOfCorners].z = dz;
                    numberOfCorners++;
                }
            }   // i
            
            // Draws the triangle or quadrilateral with the winding chosen above.
            if (numberOfCorners > 0)
                Zenrerix.Draw.Polygon.Convex(numberOfCorners, p, signOfPolygon);
        }
    }       // final brace of LevelSetArtist class
}       // final brace of BiotSavart namespace
