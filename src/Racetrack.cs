/*
 * Models a conductor of rectangular cross-section bent into a closed racetrack loop in the y-z
 * plane, as a chain of bar segments built from the length, span, base, width and height
 * parameters. makeBars fills the points _e, with width vectors _u and height vectors _v. The
 * constructor then calls generateWinding and makeElements on that geometry. The setters only store
 * values and raise the looks/feels-different flags. The arrays are dropped by killBars when a
 * definition or change starts and rebuilt by makeBars when it ends. readCmd and writeText handle
 * the same keywords.
 */
#region using ...
using System;
using System.Windows.Forms;
using Tao.OpenGl;

using Zenrerix;
using BiotSavart.Editor;
using BiotSavart.BField;
#endregion

namespace BiotSavart {

   public class Racetrack : Busbar {
       /// <summary>
       /// _length is the run of each straight side along z, and _span sets the sides at y =
       /// ±span/2. A nonzero _base splits each end turn into two quarter arcs joined by a straight
       /// piece of that length.
       /// </summary>
       private Parameter
          _base,
          _length,
          _span;
       /// <summary>
       /// Count of intermediate points in each end turn. When base is nonzero, makeBars halves it
       /// between the two quarter arcs, so an odd value loses one point.
       /// </summary>
       private int
          _numberOfTurnSegments;

    /// <summary>
    /// Width and height are set before updateResolution, which derives the resolution from them.
    /// The bars are built before the winding and elements are generated.
    /// </summary>
    public Racetrack() {
        setName("a Racetrack");
        _base = new Parameter(0);
        _length = new Parameter(1);
        _span = new Parameter(0.5);
        _width = new Parameter(0.1);
        _height = new Parameter(0.1);
        _numberOfTurnSegments = 4;
        if (_autoResolution) updateResolution();
        makeBars();
        generateWinding();
        makeElements();
    }

    ~Racetrack() {
        killBars();
    }

    public override void makeEditor() {
        _editor = new RacetrackEditor(this);
    }

    public Parameter baseLength() {
        return _base;
    }

    /// <summary>
    /// The comparison only decides whether to raise the flags, and the value is stored either way.
    /// The geometry arrays keep the old shape until makeBars runs again.
    /// </summary>
    public void setBaseLength(Parameter t) {
        if (!t.Equals(_base)) {
            _looksDifferent = true;
            _feelsDifferent = true;
        }
        _base = t;
    }

    public Parameter length() {
        return _length;
    }

    public void setLength(Parameter t) {
        if (!t.Equals(_length)) {
            _looksDifferent = true;
            _feelsDifferent = true;
        }
        _length = t;
    }

    public Parameter span() {
        return _span;
    }

    public void setSpan(Parameter t) {
        if (!t.Equals(_span)) {
            _looksDifferent = true;
            _feelsDifferent = true;
        }
        _span = t;
    }

    public int numberOfTurnSegments() {
        return _numberOfTurnSegments;
    }

    /// <summary>
    /// Same pattern as the Parameter setters. A changed count is only used at the next makeBars.
    /// </summary>
    public void setNumberOfTurnSegments(int n) {
        if (n != _numberOfTurnSegments)
            _looksDifferent = _feelsDifferent = true;
        _numberOfTurnSegments = n;
    }

    /// <summary>
    /// Returns a box centred on the origin. With the defaults L=1, S=0.5, B=0, hw=0.1 and H=0.1, x
    /// spans ±0.05, y spans ±(0+0.5+0.1)/2 = ±0.3 and z spans ±(1+0.5+0.1)/2 = ±0.8.
    /// </summary>
    public override Extents extents() {
        Extents e = new Extents();
        double hw, L, S, B, H;
        L = _length.mksValue();
        B = _base.mksValue();
        S = _span.mksValue();
        hw = _width.mksValue();
        H = _height.mksValue();
        e.xMin = -H / 2;
        e.xMax = H / 2;
        e.yMin = -(B + S + hw) / 2;
        e.yMax = (B + S + hw) / 2;
        e.zMin = -(L + S + hw) / 2;
        e.zMax = (L + S + hw) / 2;
        return e;
    }

    /// <summary>
    /// The resolution is a quarter of the larger cross-section side, so the 0.1 by 0.1 defaults
    /// give 0.025.
    /// </summary>
    protected override void updateResolution() {
        double w, h, r;
        w = _width.mksValue();
        h = _height.mksValue();
        r = w;
        if (h > r) r = h;
        setResolution(new Parameter(r / 4));
    }

    /// <summary>
    /// Each keyword overwrites its field directly, without raising change flags. A scan failure
    /// returns Fail, and keywords not listed here go to the base class.
    /// </summary>
    public override ReadTextResult readCmd(string cmd, RSScanner scanner) {
        if (cmd == "length") {
            if (!scanner.scanParameter(out _length))
                return ReadTextResult.Fail;
        } else if (cmd == "span") {
            if (!scanner.scanParameter(out _span))
                return ReadTextResult.Fail;
        } else if (cmd == "width") {
            if (!scanner.scanParameter(out _width))
                return ReadTextResult.Fail;
        } else if (cmd == "height") {
            if (!scanner.scanParameter(out _height))
                return ReadTextResult.Fail;
        } else if (cmd == "nturn") {
            if (!scanner.scanInt(ref _numberOfTurnSegments))
                return ReadTextResult.Fail;
        } else if (cmd == "base") {
            if (!scanner.scanParameter(out _base))
                return ReadTextResult.Fail;
        } else {
            return base.readCmd(cmd, scanner);
        }
        return ReadTextResult.Success;
    }

    public override void writeText(System.Text.StringBuilder theText) {
        superWriteText(theText);
        theText.AppendFormat("length {0}\n", _length);
        theText.AppendFormat("span {0}\n", _span);
        theText.AppendFormat("width {0}\n", _width);
        theText.AppendFormat("height {0}\n", _height);
        theText.AppendFormat("nturn {0}\n", _numberOfTurnSegments);
        // A zero base is omitted. On reading, a missing base line leaves whatever value the object
        // already holds, which is 0 after construction.
        if (_base.mksValue() != 0)
            theText.AppendFormat("base {0}\n", _base);
    }

    /// <summary>
    /// The base class starts first, then the geometry arrays and elements are discarded.
    /// </summary>
    public override void startDefinition() {
        base.startDefinition();
        killBars();
    }

    /// <summary>
    /// The arrays are rebuilt from the current parameters before the base class finishes the
    /// definition.
    /// </summary>
    public override void endDefinition() {
        makeBars();
        base.endDefinition();
    }

    public override void startChange() {
        base.startChange();
        killBars();
    }

    public override void endChange() {
        makeBars();
        base.endChange();
    }

    /// <summary>
    /// Builds the geometry into the instance fields.
    /// </summary>
    public void makeBars() {
        makeBars(ref _e, ref _u, ref _v);
    }

    /// <summary>
    /// Walks the loop in order: up the +y side, around the far turn, down the −y side, around the
    /// near turn, and back to the start. The results go to the _e, _u and _v fields. Example: nturn
    /// 4 with base 0 gives r=4 and _nSegment 12, so 13 points. With a nonzero base, r becomes 2 and
    /// _nSegment 16, so 17 points.
    /// </summary>
    public void makeBars(ref XYZ[] e, ref XYZ[] u, ref XYZ[] v) {
        int r = _numberOfTurnSegments, i, c;
        bool hasTurn = (_base.mksValue() != 0);
        if (hasTurn) {
            r /= 2;
            _nSegment = 4 * (r + 2);
        } else {
            _nSegment = 2 * (r + 2);
        }
        // There is one more point than segments because the last point repeats the first, which
        // closes the loop.
        _e = new XYZ[_nSegment + 1];
        _u = new XYZ[_nSegment + 1];
        _v = new XYZ[_nSegment + 1];
        double
           L = _length.mksValue(),
           B = _base.mksValue(),
           S = _span.mksValue(),
           hw = _width.mksValue(),
           ht = _height.mksValue();

        c = 0;
        _e[c] = XYZ.Make(0, S / 2, -L / 2);
        // _u lies in the y-z plane, across the path and pointing outward (+y on this side). _v
        // always points along x with length equal to the height.
        _u[c] = XYZ.Make(0, hw, 0);
        _v[c] = XYZ.Make(ht, 0, 0);
        ++c;
        _e[c] = XYZ.Make(0, S / 2, L / 2);
        _u[c] = XYZ.Make(0, hw, 0);
        _v[c] = XYZ.Make(ht, 0, 0);
        ++c;

        if (hasTurn) {
            // Each quarter arc has radius (S−B)/2 and is centred at (B/2, L/2). phi=0 would land
            // on the +y side and phi=90° on the end at z=L/2+rr. The loop covers only the interior
            // angles, i=1..r, because the endpoints are added explicitly.
            double rr = (0.5 * (S - B));
            for (i = 1; i <= r; i++) {
                // For r=2 the angles are 30° and 60°.
                double phi = DTR * (i * 90.0 / (r + 1.0));
                _e[c] = XYZ.Make(0, B / 2 + rr * CMath.cos(phi), L / 2 + rr * CMath.sin(phi));
                _u[c] = XYZ.Make(0, hw * CMath.cos(phi), hw * CMath.sin(phi));
                _v[c] = XYZ.Make(ht, 0, 0);
                ++c;
            }

            // The straight end piece runs from y=B/2 to y=−B/2 at the top of the arcs, with _u
            // pointing along +z.
            _e[c] = XYZ.Make(0, B / 2, L / 2 + rr);
            _u[c] = XYZ.Make(0, 0, hw);
            _v[c] = XYZ.Make(ht, 0, 0);
            ++c;

            _e[c] = XYZ.Make(0, -B / 2, L / 2 + rr);
            _u[c] = XYZ.Make(0, 0, hw);
            _v[c] = XYZ.Make(ht, 0, 0);
            ++c;

            for (i = 1; i <= r; i++) {
                double phi = DTR * (i * 90.0 / (r + 1.0));
                // The second arc is centred at (−B/2, L/2). It runs from the end piece down to the
                // −y side.
                _e[c] = XYZ.Make(0, -B / 2 - rr * CMath.sin(phi), L / 2 + rr * CMath.cos(phi));
                _u[c] = XYZ.Make(0, -hw * CMath.sin(phi), hw * CMath.cos(phi));
                _v[c] = XYZ.Make(ht, 0, 0);
                ++c;
            }
        } else {
            // With no base, each end is a single semicircle of radius S/2 centred at (0, L/2). For
            // r=4 the step is 180/5 = 36°, giving angles 36°, 72°, 108° and 144°.
            double rr = 0.5 * S;
            for (i = 1; i <= r; i++) {
                double phi = DTR * (i * 180.0 / (r + 1.0));
                _e[c] = XYZ.Make(0, rr * CMath.cos(phi), 0.5 * L + rr * CMath.sin(phi));
                _u[c] = XYZ.Make(0, hw * CMath.cos(phi), hw * CMath.sin(phi));
                _v[c] = XYZ.Make(ht, 0, 0);
                ++c;
            }
        }

        // This is the return straight at y=−S/2, where _u flips to −y so it still points outward.
        _e[c] = XYZ.Make(0, -0.5 * S, 0.5 * L);
        _u[c] = XYZ.Make(0, -hw, 0);
        _v[c] = XYZ.Make(ht, 0, 0);
        ++c;
        _e[c] = XYZ.Make(0, -0.5 * S, -0.5 * L);
        _u[c] = XYZ.Make(0, -hw, 0);
        _v[c] = XYZ.Make(ht, 0, 0);
        ++c;

        // The near turn mirrors the far one through the origin.
        if (hasTurn) {
            double rr = (0.5 * (S - B));
            for (i = 1; i <= r; i++) {
                double phi = DTR * (i * 90.0 / (r + 1.0));
                _e[c] = XYZ.Make(0, -B / 2 - rr * CMath.cos(phi), -L / 2 - rr * CMath.sin(phi));
                _u[c] = XYZ.Make(0, -hw * CMath.cos(phi), -hw * CMath.sin(phi));
                _v[c] = XYZ.Make(ht, 0, 0);
                ++c;
            }

            _e[c] = XYZ.Make(0, -B / 2, -L / 2 - rr);
            _u[c] = XYZ.Make(0, 0, -hw);
            _v[c] = XYZ.Make(ht, 0, 0);
            ++c;

            _e[c] = XYZ.Make(0, B / 2, -L / 2 - rr);
            _u[c] = XYZ.Make(0, 0, -hw);
            _v[c] = XYZ.Make(ht, 0, 0);
            ++c;

            for (i = 1; i <= r; i++) {
                double phi = DTR * (i * 90.0 / (r + 1.0));
                _e[c] = XYZ.Make(0, B / 2 + rr * CMath.sin(phi), -L / 2 - rr * CMath.cos(phi));
                _u[c] = XYZ.Make(0, hw * CMath.sin(phi), -hw * CMath.cos(phi));
                _v[c] = XYZ.Make(ht, 0, 0);
                ++c;
            }
        } else {
            double rr = 0.5 * S;
            for (i = 1; i <= r; i++) {
                // Angles run from 180° to 360°, which traces the lower semicircle centred at (0,
                // −L/2) from the −y side back to the +y side.
                double phi = DTR * (180.0 + i * 180.0 / (r + 1.0));
                _e[c] = XYZ.Make(0, rr * CMath.cos(phi), -0.5 * L + rr * CMath.sin(phi));
                _u[c] = XYZ.Make(0, hw * CMath.cos(phi), hw * CMath.sin(phi));
                _v[c] = XYZ.Make(ht, 0, 0);
                ++c;
            }
        }

        // This closing point equals the first point. Afterwards c equals _nSegment+1, the array
        // length.
        _e[c] = XYZ.Make(0, 0.5 * S, -0.5 * L);
        _u[c] = XYZ.Make(0, hw, 0);
        _v[c] = XYZ.Make(ht, 0, 0);
        ++c;

    }

    /// <summary>
    /// Elements are killed before the arrays they derive from. _nSegment is reset to match the
    /// empty arrays.
    /// </summary>
    public void killBars() {
        killElements();
        _e = null;
        _u = null;
        _v = null;
        _nSegment = 0;
    }

   }

}
