/*
 * Parses a line-based command language for wire paths into a singly linked list of PathVertex,
 * then turns that list into arrays, extents and OpenGL drawings. eatText stores the text, and
 * readText scans it line by line. readCmd updates a shared drawing state (present point,
 * direction, normal, centre, axis, pitch, resolution, grid) and appends vertices through addPoint.
 * A vertex with grid 0 starts a new piece. Any other grid value is a count of equal steps from the
 * previous vertex, which fullVectorArray and getPathIntegralInformation expand into evenly spaced
 * points. fullVectorArray reuses the same present, direction and displacement fields as the
 * parser.
 */
using System;
using System.Text;
using Tao.OpenGl;
using Zenrerix;

namespace BiotSavart
{
    using grid_type = System.Int32;

    public class PathVertex
    {
        public XYZ x;
        public int grid;    /* 0 marks a start point, where a new piece
                             of wire begins. Otherwise the number of
                             equal steps from the previous point to this one.
                           */
        public PathVertex next;
    }

    public class Path : CMath
    {
        /// <summary>
        /// Current source text. When it is null, text() rebuilds it from lostText, or falls back to
        /// a single start at the origin.
        /// </summary>
        string _text;
        /// <summary>
        /// Collects each command's source through saveLostText, but only while _text is null.
        /// </summary>
        StringBuilder lostText;
        /// <summary>
        /// Set by prepareToReadCommands so the first readCmd afterwards empties the list. This lets
        /// commands be fed straight to readCmd.
        /// </summary>
        bool clearOnRead;
        PathVertex head;
        /// <summary>
        /// Tail pointer, so addPoint appends without walking the list.
        /// </summary>
        PathVertex curr;

        bool _useDefaultResolutionAlways;
        double defaultResolution;
        /// <summary>
        /// Step length used to subdivide moves. If it is zero or less, u, goto and close add a
        /// single step. turn only tests it for nonzero.
        /// </summary>
        double resolution;
        /// <summary>
        /// When nonzero, each u command sets the resolution so the move splits into this many
        /// steps. It lasts until the next grid command or a reset.
        /// </summary>
        grid_type grid;
        double displacement;
        double pitch;
        /// <summary>
        /// Degree step for turn. The dtheta command keeps it at 1 or more, but turn overwrites it
        /// whenever resolution is nonzero.
        /// </summary>
        double dTheta;
        /// <summary>
        /// present is the pen position that u, goto, close and turn advance. fullVectorArray also
        /// overwrites present and direction.
        /// </summary>
        XYZ start, present, direction, normal, centre;
        /// <summary>
        /// Two points on a rotation axis. While axisDefined is true, turn derives centre and normal
        /// from them. The centre and normal commands clear the flag.
        /// </summary>
        XYZ axis1, axis2; bool axisDefined;

        /// <summary>
        /// The parse result is discarded. Exceptions from parsing propagate out of the constructor.
        /// </summary>
        public Path(string s) { eatText (s); }

        public void appendTextToMutableString (StringBuilder destination)
        {
            destination.Append (text ());
        }

        public string text ()
        {
            // Lazily rebuilds the text. lostText is consumed, so it is turned into _text only
            // once.
            if (_text == null) {
                if (lostText == null) {
                    _text = "start 0 0 0\n";
                }
                else {
                    _text = lostText.ToString ();
                    lostText = null;
                }
            }

            return _text;
        }

        public ReadTextResult eatText (string newText)
        {
            // Text that StringUtilities.Equivalent accepts as matching returns Success without
            // reparsing and keeps the current vertex list.
            if (StringUtilities.Equivalent(newText,_text))
                return ReadTextResult.Success;

            // A null text clears the stored text but leaves the vertex list untouched. The next
            // text() call then uses lostText or the default.
            _text = null;
            if (newText==null) {
                return ReadTextResult.Success;
            }

            _text = newText;
            return parseText ();
        }

        public ReadTextResult parseText()
        {
            // Parses whatever text() yields, so an empty Path gets a single start vertex at the
            // origin.
            RSScanner text = new RSScanner (this.text ());
            return readText (text);
        }

        public void prepareToReadCommands ()
        {
            clearOnRead = true;

            // The defaults place start and centre at the origin, point direction along +z and
            // normal along +y, and set pitch 0 and a 10-degree arc step.
            resolution = defaultResolution;
            grid = 0;
            axisDefined = false;

            start.x = start.y = start.z = 0;
            direction.x = direction.y = 0.0;
            direction.z = 1.0;
            normal.x = normal.z = 0.0;
            normal.y = 1.0;
            centre = start;
            pitch = 0.0;
            dTheta = 10.0;
        }

        public bool useDefaultResolutionAlways()
        {
            return _useDefaultResolutionAlways;
        }

        public void setUseDefaultResolutionAlways(bool newState)
        {
            _useDefaultResolutionAlways = newState;
        }

        public void setDefaultResolution(double res)
        {
            defaultResolution = res;
        }

        public void setResolution (double res)
        {
            // While this flag is on, every request, including the one derived from grid in u, is
            // replaced by the default.
            if (_useDefaultResolutionAlways) {
                resolution = defaultResolution;
            }
            else {
                resolution = res;
            }
        }

        public ReadTextResult readText (RSScanner text)
        {
            string s;
            // State and list are reset up front, so each parse starts fresh rather than appending.
            prepareToReadCommands ();
            forgetVertexList ();

            try {
                while (text.scanLine(out s)) {
                    string cmd;
                    RSScanner line = new RSScanner(s);

                    // Lines without a token are skipped. Command names are matched in lower case.
                    if (line.scanToken(out cmd)) {
                        cmd = cmd.ToLower ();

                        // The first failing command ends the parse with Fail. Vertices added
                        // before it stay in the list.
                        if (ReadTextResult.Fail == readCmd(cmd, line)) {
                            return ReadTextResult.Fail;
                        }
                    }
                }
            }
            catch {
                // On an exception the partial list is dropped before rethrowing.
                forgetVertexList ();
                throw;
            }

            return ReadTextResult.Success;
        }


        public ReadTextResult readCmd (string cmd, RSScanner scanner)
        {
            // Only the first command after prepareToReadCommands clears the list. Later ones
            // append.
            if (clearOnRead) {
                forgetVertexList ();
                clearOnRead = false;
            }

            double d;

            if (cmd == "grid") {
                if (!scanner.scanInt (ref grid))
                    return ReadTextResult.Fail;
                saveLostText (scanner.source ());
            }
            else if (cmd == "u") {
                if (!scanner.scanVectorL (ref direction))
                    return ReadTextResult.Fail;
                saveLostText(scanner.source ());
                // direction becomes a unit vector, and displacement receives the move length used
                // below.
                XYZ.Normalize1 (ref direction, out displacement);
                if (grid != 0) {
                    // For example, u 0 0 10 with grid 5 sets the resolution to 2, unless the
                    // default is forced.
                    setResolution (displacement / grid);
                }
                if (resolution > 0) {
                    /* Split the move into equal steps, as many as the
                     resolution allows, at least 1 and at most 32767.
                     */
                    double ddisplacement;
                    // With displacement 10 and resolution 3, j is 3, so there are three vertices
                    // 3.333 apart, each with grid 1.
                    int j = (int) (displacement / resolution);
                    // At least one step, so a very short move still adds a point. The cap keeps
                    // the count within 32767.
                    if (j<1) j=1;
                    if (j>32767) j=32767;
                    ddisplacement = displacement / j;
                    XYZ d2;
                    d2.x = ddisplacement * direction.x;
                    d2.y = ddisplacement * direction.y;
                    d2.z = ddisplacement * direction.z;

                    while (j-- > 0) {
                        present.x += d2.x;
                        present.y += d2.y;
                        present.z += d2.z;

                        addPoint (present, 1);
                    }
                }
                else {
                    // With no resolution, the whole move becomes one vertex.
                    present.x += displacement * direction.x;
                    present.y += displacement * direction.y;
                    present.z += displacement * direction.z;

                    addPoint (present, 1);
                }
            }
            else if (cmd == "resolution") {
                d = 0;
                if (!scanner.scanDoubleL (ref d))
                    return ReadTextResult.Fail;

                saveLostText(scanner.source ());
                // Negative values are made positive. Zero is kept and turns subdivision off.
                if (d<0) d = -d;
                setResolution(d);
            }
            else if (cmd == "start") {
                if (!scanner.scanVectorL (ref start))
                    return ReadTextResult.Fail;

                saveLostText(scanner.source ());
                // The start point is also the target of close. Its grid 0 begins a new wire piece.
                present = start;

                addPoint (present,0);
            }
            else if (cmd == "centre" || cmd == "center") {
                if (!scanner.scanVectorL (ref centre))
                    return ReadTextResult.Fail;

                saveLostText(scanner.source ());
                // An explicit centre overrides any axis given earlier.
                axisDefined = false;
            }
            else if (cmd == "dtheta") {
                // dTheta is cleared first, so if scanning fails partway the old value is not kept.
                dTheta = 0.0;
                if (!scanner.scanDoubleA (ref dTheta))
                    return ReadTextResult.Fail;

                saveLostText(scanner.source ());
                if (dTheta<0) dTheta = -dTheta;
                // Values are forced to 1 or more. For example, -0.5 becomes 0.5, then 1.
                if (dTheta<1.0) dTheta = 1.0;
            }
            else if (cmd == "goto") {
                // Unlike u, goto adds one vertex that carries its step count.
                XYZ to = XYZ.Make(0,0,0);
                if(!scanner.scanVectorL (ref to))
                    return ReadTextResult.Fail;
                saveLostText(scanner.source ());

                direction.x = to.x - present.x;
                direction.y = to.y - present.y;
                direction.z = to.z - present.z;
                XYZ.Normalize1 (ref direction, out displacement);

                if (resolution>0) {
                    // Rounds to nearest. Distance 10 at resolution 3 gives int(0.5+3.33) = 3
                    // steps, and at least 1.
                    int num = (int) (0.5 + displacement/resolution);
                    if (num<1) num = 1;
                    addPoint (to, num);
                }
                else {
                    addPoint (to, 1);
                }
                
                present = to;
            }
            else if (cmd == "close") {
                saveLostText(scanner.source ());
                // Returns to the most recent start point. The vertex has a nonzero grid, so the
                // loop stays joined to the wire.
                XYZ to = start;

                direction.x = to.x - present.x;
                direction.y = to.y - present.y;
                direction.z = to.z - present.z;
                XYZ.Normalize1 (ref direction, out displacement);

                if (resolution>0) {
                    int num = (int) (0.5 + displacement/resolution);
                    if (num<1) num = 1;
                    addPoint (to, num);
                }
                else {
                    addPoint (to, 1);
                }
                
                present = to;
            }
            else if (cmd == "turn") {
                double angle=0;
                XYZ v;
                XYZ axis;
                double length;
                double t;
                if (!scanner.scanDoubleA(ref angle))
                    return ReadTextResult.Fail;

                saveLostText(scanner.source ());

                // Projects present onto the axis line. With axis1 at the origin, axis2 at (0,0,2)
                // and present at (1,0,3): v1·v = 6 and v·v = 4, so t = 1.5, giving centre (0,0,3)
                // and normal along +z.
                if (axisDefined) {
                    var v1 = new XYZ();
                    v1.x = present.x-axis1.x;
                    v1.y = present.y-axis1.y;
                    v1.z = present.z-axis1.z;
                    v.x = axis2.x-axis1.x;
                    v.y = axis2.y-axis1.y;
                    v.z = axis2.z-axis1.z;
                    t = XYZ.Dot(v1,v) / XYZ.Dot(v,v);

                    centre.x = axis1.x + t*v.x;
                    centre.y = axis1.y + t*v.y;
                    centre.z = axis1.z + t*v.z;
                    normal = v;
                    // A true result from XYZ.Normalize on the axis direction ends the command with
                    // Fail.
                    if (XYZ.Normalize (ref normal))
                        return ReadTextResult.Fail;
                }

                v.x = present.x-centre.x;
                v.y = present.y-centre.y;
                v.z = present.z-centre.z;
                // v becomes the radial unit vector and length the radius. The cross product below
                // gives the in-plane tangent (normal × v).
                XYZ.Normalize1 (ref v, out length);
                axis.x = normal.y*v.z - normal.z*v.y;
                axis.y = normal.z*v.x - normal.x*v.z;
                axis.z = normal.x*v.y - normal.y*v.x;

                if (resolution!=0) {
                    // This replaces the stored dTheta, so later turns keep the step derived here.
                    dTheta = resolution / (DTR*length);
                }
                // Guards the division below. A zero step would make the whole turn one step.
                if (dTheta==0) dTheta = fabs(angle);

                // A 90-degree turn with a 10-degree step gives n = 9 and da = 10. At least two
                // points are always produced.
                int n = (int) ( 0.5 + fabs(angle)/dTheta);
                if (n<2) n = 2;
                double da = angle/n;
                double px, cx;

                XYZ p;
                p.x = centre.x + length * v.x;
                p.y = centre.y + length * v.y;
                p.z = centre.z + length * v.z;
                // The first point is one step past the current position, and the last lands on the
                // full angle.
                px = da;

                while (n>0) {
                    cx = cos (DTR*px);
                    double sx = sin (DTR*px);
                    // pitch is the rise along the normal per full 360 degrees. For example, pitch
                    // 2 over 180 degrees ends 1 unit along the normal, which makes a helix.
                    t = px*pitch/360;

                    p.x = centre.x
                        + length*(v.x*cx + axis.x*sx)
                        + normal.x*t;
                    p.y = centre.y
                        + length*(v.y*cx + axis.y*sx)
                        + normal.y*t;
                    p.z = centre.z
                        + length*(v.z*cx + axis.z*sx)
                        + normal.z*t;
                    addPoint (p, 1);
                    n--;
                    px += da;
                }
                present = p;

                // The new heading is the circle's tangent at the end angle. The pitch climb is not
                // included.
                cx = cos(DTR*angle);
                double sx2 = sin(DTR*angle);
                direction.x = -v.x*sx2 + axis.x * cx;
                direction.y = -v.y*sx2 + axis.y * cx;
                direction.z = -v.z*sx2 + axis.z * cx;
            }
            else if (cmd == "axis") {
                // Both points are required. The flag is set only after both have been scanned.
                if (!scanner.scanVectorL (ref axis1))
                    return ReadTextResult.Fail;
                if (!scanner.scanVectorL (ref axis2))
                    return ReadTextResult.Fail;
                saveLostText(scanner.source ());
                axisDefined = true;
            }
            else if (cmd == "normal") {
                // A normal is read with scanVector, not scanVectorL, and made unit length. A true
                // result from Normalize fails the command.
                if (!scanner.scanVector (ref normal))
                    return ReadTextResult.Fail;

                saveLostText(scanner.source ());
                if (XYZ.Normalize (ref normal))
                    return ReadTextResult.Fail;
                axisDefined = false;
            }
            else if (cmd == "pitch") {
                if (!scanner.scanDoubleL (ref pitch))
                    return ReadTextResult.Fail;
                saveLostText(scanner.source ());
            }
            else {
                // An unknown command fails the command and therefore the whole readText.
                return ReadTextResult.Fail;
            }

            return ReadTextResult.Success;
        }


        public void saveLostText (string s)
        {
            // Command source is recorded only while no text is stored, so text() can later rebuild
            // the text from commands fed directly.
            if (_text != null)
                return;

            if (lostText == null) {
                lostText = new StringBuilder ();
            }
            lostText.AppendFormat ("{0}\n", s);
        }

        public void addPoint (XYZ x, grid_type g)
        {
            var p = new PathVertex();
            p.x = x; p.grid = g; p.next = null;
            
            if (head == null) {
                head = curr = p;
            }
            else {
                curr.next = p;
                curr = p;
            }
        }

        public void forgetVertexList ()
        {
            freeList (head);
            head = curr = null;
        }

        public void freeList (PathVertex p)
        {
            //for the .NET GC, nothing needs to be done
        }

        /// <summary>
        /// Forces the first vertex to grid 0, so consumers always see a piece start. It returns the
        /// live list, not a copy.
        /// </summary>
        public PathVertex getList ()
        {
            if (head == null) return null;
            if (head.grid != 0) head.grid = 0;

            return head;
        }

        public PathVertex getListCopy ()
        {
            PathVertex c1 = null;
            PathVertex c2 = null;

            try {
                for (PathVertex p = head; p != null; p = p.next) {
                    var q = new PathVertex();
                    q.x = p.x;
                    q.grid = p.grid;
                    // The copied link first points into the original list. It is replaced when the
                    // next copy is appended, so only the final node keeps its null.
                    q.next = p.next;
                    if (c1 == null) {
                        c1 = c2 = q;
                    }
                    else {
                        c2.next = q;
                        c2 = q;
                    }
                }
            }
            catch {
                freeList (c1);
                c1 = null;
                throw;
            }

            return c1;
        }

        /// <summary>
        /// Compares node by node and returns true at the first differing point or grid, or if one
        /// list is longer.
        /// </summary>
        public bool differentList (PathVertex q)
        {
            PathVertex p = head;
            for (;
                p != null && q != null; p=p.next, q=q.next)
            {
                if (!XYZ.Equal(p.x, q.x))
                    return true;
                if (p.grid != q.grid)
                    return true;
            }

            if (!(p == null) || !(q == null)) {    /* if one has more */
                return true;
            }

            return false;   /* They are the same */
        }

        /// <summary>
        /// Returns false if n, v and g already match the list exactly. Otherwise it rebuilds them
        /// with one entry per vertex, not expanded, and returns true. When the incoming n is 0, it
        /// always rebuilds and returns true, even for an empty list.
        /// </summary>
        public bool shortVectorArray (ref int n, ref XYZ[] v, ref int[] g)
        {
            var response = false;

            // The first grid is zeroed before comparing, so the arrays always start with a piece
            // start.
            if (head != null && head.grid != 0)
                head.grid = 0;

            if (n>0 && v!=null && g!=null) {
                /* compare same number to see if they are the same */
                PathVertex p = head;
                int i1;
                for (i1=0; i1<n; i1++) {
                    if (p==null || !XYZ.Equal(p.x, v[i1]) || p.grid != g[i1])
                        break;
                    p = p.next;
                }

                if (i1==n && p==null)    /* they are the same */
                    return response;
            }

            response = true;
            n = 0; v = null; g = null;

            {
                PathVertex p = head; n=0;
                while (p!=null) {p = p.next; n++;}
            }

            if (n>0) {
                try {
                    v = new XYZ[n];
                    g = new int[n];
                }
                catch {
                    n = 0; v = null; g = null;
                    throw;
                }

                PathVertex p = head; int j = 0;
                while (p!=null) {
                    v[j] = p.x;
                    g[j] = p.grid;
                    p = p.next;
                    j++;
                }
            }

            return response;
        }

        public bool fullVectorArray (
            out int pn, out XYZ[] pv, out XYZ[] pDelta, bool wantDelta)
        {
            var response = false;
            // pn starts at 0, so a non-empty list always allocates fresh arrays and the method
            // then returns true.
            pn=0; pv=null; pDelta=null;

            int n = 0;
            PathVertex p;
            // A start counts as 1 point and a g-step vertex as g. For example, start followed by a
            // 3-step goto gives 4.
            for (p = head; p != null; p = p.next) {
                if (p.grid==0) n++;
                else if (p.grid>0) n += p.grid;
            }

            if (n!=pn) {
                if (n > 0) {
                    pv = new XYZ[n];
                    if (wantDelta)
                        pDelta = new XYZ[n];
                }
                else {
                    pv = null;
                    if (wantDelta)
                        pDelta = null;
                }

                pn = n;
                response = true;
            }

            XYZ[] v = pv;
            XYZ[] delta;
            if (pDelta != null) delta = pDelta;
            else delta = null;

            int i = 0;
            int idelta = 0;
            int g;

            for (p = head; p != null; p = p.next) {
                // Starts and single-step vertices are placed as they are, with a zero delta.
                if (p.grid==0 || p.grid==1) {   /* absolute coordinate,1 unit */
                    present = p.x;
                    if (!response && !XYZ.Equal(present, v[i]))
                        response=true;
                    v[i++] = present;
                    if (delta != null) {
                        delta[idelta].x = 0;
                        delta[idelta].y = 0;
                        delta[idelta].z = 0;
                        idelta++;
                    }
                }
                else if (p.grid>1) {   /* move g units */
                   // Walks from present in g equal steps that end on the vertex. From (0,0,0) to
                   // (3,0,0) with g = 3, this gives (1,0,0), (2,0,0) and (3,0,0), each with delta
                   // (1,0,0).
                   XYZ to = p.x;
                   g = p.grid;
                   direction.x = to.x - present.x;
                   direction.y = to.y - present.y;
                   direction.z = to.z - present.z;
                   XYZ.Normalize1 (ref direction, out displacement);

                   double oneUnit = displacement/g;
                   XYZ oneUnitVector;
                   oneUnitVector.x = oneUnit * direction.x;
                   oneUnitVector.y = oneUnit * direction.y;
                   oneUnitVector.z = oneUnit * direction.z;

                   while (g-- > 0) {
                        present.x += oneUnitVector.x;
                        present.y += oneUnitVector.y;
                        present.z += oneUnitVector.z;
                        if (!response && !XYZ.Equal(present, v[i]))
                            response=true;
                        v[i++] = present;

                        if (delta != null) {
                            delta[idelta++] = oneUnitVector;
                        }
                   }
                }
            }

            return response;
        }

        public Extents extents ()
        {
            // Covers the stored vertices only, not the grid subdivisions between them.
            Extents e = new Extents();

            for (PathVertex p = head; p != null; p = p.next) {
                e.absorb (p.x);
            }

            return e;
        }

        public void draw ()
        {
            // A strip opened before the loop is closed at the first start vertex. Each grid 0
            // vertex then begins a new strip, so separate pieces are not joined.
            Gl.glBegin (Gl.GL_LINE_STRIP);

            for (PathVertex p = head; p != null; p = p.next) {
                if (p.grid == 0) {
                    Gl.glEnd ();
                    Gl.glBegin (Gl.GL_LINE_STRIP);
                }
                Gl.glVertex3d (p.x.x, p.x.y, p.x.z);
            }
            Gl.glEnd ();
        }


        /// <summary>
        /// Draws a six-sided prism of the given radius around the segment from x0 to x1.
        /// </summary>
        public static void drawSegmentFrom (XYZ x0, XYZ x1, double wireRadius)
        {
            XYZ dir; dir.x = x1.x - x0.x;
            dir.y = x1.y - x0.y;
            dir.z = x1.z - x0.z;
            XYZ.Normalize(ref dir);
 
            XYZ v;//perpendicular to dir,
            v.x = v.y = v.z = 0;//of length wireRadius
            // Picks a unit axis that is not the dominant one of dir. The projection then removes
            // dir's component, so v is perpendicular to dir before it is scaled to the radius.
            if (fabs(dir.x) > fabs(dir.y)) v.y = 1;
            else v.x = 1;
            double dot = XYZ.Dot(v, dir);
            v.x -= dot*dir.x;
            v.y -= dot*dir.y;
            v.z -= dot*dir.z;
            XYZ.Normalize(ref v);
            v.x *= wireRadius;
            v.y *= wireRadius;
            v.z *= wireRadius;

            // With dir a unit vector, w is perpendicular to both dir and v and has v's length, so
            // v and w span the prism's cross-section circle.
            XYZ w = XYZ.Cross(dir, v);

            // Steps 0, 60, … 300 give six faces. The 0.1 margin stops a seventh pass when the sum
            // comes out just under 360.
            for (var i = 0.0; i < 360.0-0.1; i += 60.0)
            {
                var poly = new XYZ[4];
                double cos = CMath.cos(DTR * i);
                double sin = CMath.sin(DTR * i);
                poly[0].x = x0.x + cos * v.x + sin * w.x;
                poly[0].y = x0.y + cos * v.y + sin * w.y;
                poly[0].z = x0.z + cos * v.z + sin * w.z;

                cos = CMath.cos(DTR * (i + 60));
                sin = CMath.sin(DTR * (i + 60));
                poly[1].x = x0.x + cos * v.x + sin * w.x;
                poly[1].y = x0.y + cos * v.y + sin * w.y;
                poly[1].z = x0.z + cos * v.z + sin * w.z;

                // The far edge of each quad is the near edge moved by the segment vector.
                poly[2].x = poly[1].x + x1.x - x0.x;
                poly[2].y = poly[1].y + x1.y - x0.y;
                poly[2].z = poly[1].z + x1.z - x0.z;

                poly[3].x = poly[0].x + x1.x - x0.x;
                poly[3].y = poly[0].y + x1.y - x0.y;
                poly[3].z = poly[0].z + x1.z - x0.z;


                Zenrerix.Draw.Polygon.Convex(4, poly, Zenrerix.Draw.Polygon.Order.Normal);
            }
        }

        public void drawWithWireRadius (double wireRadius)
        {
            // A zero radius falls back to line strips.
            if (wireRadius == 0) {
                draw (); return;
            }

            for (PathVertex p = head; p != null && p.next != null; p = p.next) {
                // Links into a start vertex are skipped, so pieces are not bridged. Grid steps are
                // ignored, giving one prism per vertex pair.
                if (p.next.grid != 0) {
                    drawSegmentFrom (p.x, p.next.x, wireRadius);
                }
            }
        }

        public void drawPathIntegral ()
        {
            int i; int n;
            XYZ[] v, d;
            getPathIntegralInformation (out n, out v, out d);

            // Only the sample points are drawn. The step vectors are unused here.
            Gl.glPointSize (4.0f);
            Gl.glBegin (Gl.GL_POINTS);

            for (i = 0; i < n; i++) {
                Gl.glVertex3d (v[i].x, v[i].y, v[i].z);
            }
            Gl.glEnd ();
        }

        public void getPathIntegralInformation (out int n, out XYZ[] v, out XYZ[] d)
        {
            n = 0;
            for (PathVertex p = head; p != null && p.next != null; p = p.next) {
                // Every link into a non-start vertex contributes its grid count of samples.
                if (p.next.grid != 0)
                    n = n + p.next.grid;
            }

            v = new XYZ[n];
            d = new XYZ[n];

            /*
              Each point is placed halfway along its step, so the field
              is sampled at the middle of each step of the segment.
            */

            int i = 0;
            for (PathVertex p = head; p != null && p.next != null; p = p.next) {
                if (p.next.grid != 0) {
                    var delta1 = p.x;
                    XYZ delta;
                    // The step is the link divided by its grid. From (0,0,0) to (4,0,0) with grid
                    // 2, the step is (2,0,0) and the samples are at (1,0,0) and (3,0,0).
                    delta.x = 1.0/p.next.grid * (p.next.x.x - p.x.x);
                    delta.y = 1.0/p.next.grid * (p.next.x.y - p.x.y);
                    delta.z = 1.0/p.next.grid * (p.next.x.z - p.x.z);

                    delta1.x += 0.5 * delta.x;
                    delta1.y += 0.5 * delta.y;
                    delta1.z += 0.5 * delta.z;

                    for (int j = 0; j < p.next.grid; j++) {
                        v[i] = delta1;
                        d[i] = delta;
                        i++;

                        delta1.x += delta.x;
                        delta1.y += delta.y;
                        delta1.z += delta.z;
                    }
                }
            }
        }

        public void drawVertices ()
        {
            int i; int n;
            XYZ[] v, d;
            // Goes through fullVectorArray, which also moves the shared present and direction
            // fields.
            fullVectorArray (out n, out v, out d, false);

            Gl.glPointSize (4.0f);
            Gl.glBegin (Gl.GL_POINTS);

            //drawing
            for (i = 0; i < n; i++) {
                Gl.glVertex3d (v[i].x, v[i].y, v[i].z);
            }
            Gl.glEnd ();
        }
    }
}
