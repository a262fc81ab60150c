/*
 * Holds an object's placement in the lab and turns it into transforms for OpenGL drawing, for
 * lab/object extents conversion and for window-space bounds. The placement is a position kept both
 * as unit-bearing Parameters and as mks XYZ values, plus three Euler angles, a color and a
 * visibility flag. Setters compare new values with old and raise the inherited _looksDifferent
 * flag and, for active objects, _feelsDifferent. broadcastAnnouncements later turns those flags
 * into document notifications and clears them. endChange recomputes the reference position from
 * the offset signs and coreExtents before announcing, so a change of size moves the anchor point.
 */
using System.Text;

using Tao.OpenGl;

using Zenrerix;

namespace BiotSavart
{
	public class BiotEntity : BiotObject
	{
		// external values ---

		protected int		_positionOffsetSignX;	//	references center,
		protected int		_positionOffsetSignY;	//		 min,
		protected int		_positionOffsetSignZ;	//		  or max of dimensions
		/// <summary>
		/// Positions as entered, with units; _position mirrors their mks values, and every setter
		/// keeps the two in step.
		/// </summary>
		protected Parameter	_positionX, _positionY, _positionZ;
		/// <summary>
		/// Passed straight to glRotated in orientForDrawing, so they are degrees, applied as
		/// rotations about z, then x, then z.
		/// </summary>
		protected double	_eulerPhi, _eulerTheta, _eulerPsi;
		protected RSColor	_color;
		protected bool		_visible;
		/// <summary>
		/// When false, position and angle changes mark only _looksDifferent and never
		/// _feelsDifferent.
		/// </summary>
		protected bool		_activeObject;

		// internally derived values ---

		protected XYZ		_position;		// position of the origin of the object coordinate system, in the lab.
			// so you can set the position to something simple like 5in and the center will be there in the lab.
			// and the reference position can move to the left side or right side or x-center of the object, and
			// therefore appropriately.

		// more derived stuff
		protected XYZ		_referencePosition;

		// constructor ---

		public BiotEntity()
		{
			// No document is attached yet, so the SubtleChange that setName announces goes
			// nowhere.
			setName("a BiotEntity");
			_activeObject = true;
			// _visible starts false, so this call flips it and sets _changeVisible, which a later
			// broadcastAnnouncements reports unless startChange clears it first.
			setVisible(true);
			_position.x = _position.y = _position.z = 0.0;
			// The Parameters are built from the zeroed _position so both representations agree
			// from the start.
			_positionX = new Parameter(_position.x);
			_positionY = new Parameter(_position.y);
			_positionZ = new Parameter(_position.z);
			_eulerPhi = _eulerTheta = _eulerPsi = 0.0;
			setColor(RSColor.colorWithRGBA(0.3, 0.7, 0.7, 1.0));
		}

		// external setters ---

		public void setVisible(bool newVisible)
		{
			// Only a real toggle sets _changeVisible, which lets hiding an object still announce
			// even though broadcastAnnouncements otherwise requires _visible.
			if (_visible != newVisible)
			{
				_changeVisible = true;
				_visible = newVisible;
			}
		}

		public bool visible()
		{
			return _visible;
		}

		public RSColor color()
		{
			return _color;
		}

		public void setColor(RSColor newColor)
		{
			// Colors are compared by their string forms, so two colors that format alike count as
			// equal and raise no flag.
			if (_color.ToString() != newColor.ToString())
			{
				_color = newColor;
				_looksDifferent = true;
			}
		}

		public Parameter positionX() { return _positionX; }
		public Parameter positionY() { return _positionY; }
		public Parameter positionZ() { return _positionZ; }

		public void setPositionX(Parameter newPositionX)
		{
			// Flags are raised only on a changed mks value, but the Parameter is replaced in every
			// case, so new units are kept even when the value is the same.
			if (_position.x != newPositionX.mksValue()) // if we've more accuracy than 4 places then this hurts
			{
				_looksDifferent = true;
				
				if (_activeObject)
					_feelsDifferent = true;
			}

			_positionX = newPositionX;
			_position.x = _positionX.mksValue();
		}

		public void setPositionY(Parameter newPositionY)
		{
			if (_position.y != newPositionY.mksValue()) // if we've more accuracy than 4 places then this hurts
			{
				_looksDifferent = true;
				
				if (_activeObject)
					_feelsDifferent = true;
			}

			_positionY = newPositionY;
			_position.y = _positionY.mksValue();
		}

		public void setPositionZ(Parameter newPositionZ)
		{
			if (_position.z != newPositionZ.mksValue()) // if we've more accuracy than 4 places then this hurts
			{
				_looksDifferent = true;
				
				if (_activeObject)
					_feelsDifferent = true;
			}

			_positionZ = newPositionZ;
			_position.z = _positionZ.mksValue();
		}

		public void setPosition(XYZ newPosition)
		{
			// One XYZ.Equal test covers all three axes, so moving any axis raises the flags once.
			if (!XYZ.Equal(_position, newPosition))
			{
				_looksDifferent = true;

				if (_activeObject)
					_feelsDifferent = true;
			}

			_position = newPosition;

			// note that this will lose our parameter information

			_positionX = new Parameter(_position.x);
			_positionY = new Parameter(_position.y);
			_positionZ = new Parameter(_position.z);
		}

		public double eulerPhi()	{ return _eulerPhi; }
		public double eulerTheta()	{ return _eulerTheta; }
		public double eulerPsi()	{ return _eulerPsi; }

		public void setEulerPhi(double newPhi)
		{
			if (_eulerPhi != newPhi) // if we've more accuracy than 4 places then this hurts
			{
				_looksDifferent = true;
				
				if (_activeObject)
					_feelsDifferent = true;
			}

			_eulerPhi = newPhi;
		}

		public void setEulerTheta(double newTheta)
		{
			if (_eulerTheta != newTheta) // if we've more accuracy than 4 places then this hurts
			{
				_looksDifferent = true;
				
				if (_activeObject)
					_feelsDifferent = true;
			}

			_eulerTheta = newTheta;
		}

		public void setEulerPsi(double newPsi)
		{
			if (_eulerPsi != newPsi) // if we've more accuracy than 4 places then this hurts
			{
				_looksDifferent = true;
				
				if (_activeObject)
					_feelsDifferent = true;
			}
			_eulerPsi = newPsi;
		}

		// dependency management ---

		// the appearance may change whenever my information changes.
		// the control "feel" may change whenever my my size or my parameters change


		public override void startChange()
		{
			// base.startChange first waits for the document's compute; then any visibility change
			// flagged before this call is forgotten.
			base.startChange();
			_changeVisible = false;
		}

		public override void endChange()
		{
			// check to make sure the parameter/dimensions haven't changed
			// if they have, then we need to refix our reference position
			setReferencePosition(referencePositionFromFlags());
			// The anchor is recomputed before base.endChange broadcasts, so listeners told of the
			// change already see the updated reference position.
			base.endChange();
		}

		public override void broadcastAnnouncements()
		{
			// A visibility toggle always announces; other appearance changes announce only while
			// visible. Both flags are cleared here, and base then handles the Dynamic,
			// SubtleChange and FeelsDifferent flags.
			if (_changeVisible || (_visible && _looksDifferent))
			{
				announce(Change.LooksDifferent);
			}
			_changeVisible = false;
			_looksDifferent = false;
			base.broadcastAnnouncements();
		}

		public override void startDefinition()
		{
		}

		public override void endDefinition()
		{
			// readText sets both change flags before calling this, so a successful read announces
			// LooksDifferent (when visible) and FeelsDifferent.
			broadcastAnnouncements();
		}

		public bool relocated()
		{
			// An anchor exactly at (0,0,0) counts as not relocated, and the transforms skip the
			// extra translation; e.g. a +1 x sign with xMax 0 leaves the object unrelocated.
			return (_referencePosition.x != 0.0 || _referencePosition.y != 0.0 || _referencePosition.z != 0.0);
		}

		public void setReferencePosition(XYZ p)
		{
			// Stored as given; the next endChange overwrites it from the offset signs.
			_referencePosition = p;
		}

		public XYZ referencePosition()
		{
			return _referencePosition;
		}

		public XYZ referencePositionFromFlags()
		{
			Extents e;
			XYZ p;

			// coreExtents rather than extents supplies the anchor, so a subclass can narrow what
			// the anchor depends on. Example: signs (+1, 0, -1) with x from -2 to 3 and z from 1
			// to 4 give (3, 0, 1).
			e = coreExtents();
			if (_positionOffsetSignX == +1)
				p.x = e.xMax;
			else if (_positionOffsetSignX == -1)
				p.x = e.xMin;
			else
				p.x = 0.0;
			if (_positionOffsetSignY == +1)
				p.y = e.yMax;
			else if (_positionOffsetSignY == -1)
				p.y = e.yMin;
			else
				p.y = 0.0;
			if (_positionOffsetSignZ == +1)
				p.z = e.zMax;
			else if (_positionOffsetSignZ == -1)
				p.z = e.zMin;
			else
				p.z = 0.0;
			return p;
		}

		public void setupTransformLabToObject(GTransformer g, bool translate)
		{
			// Mirrors setupTransformObjectToLab step for step, with euler in place of invEuler and
			// the two translations swapped. Passing translate as false leaves a pure rotation.
			if (translate && relocated())
				g.translate(referencePosition());
			g.euler(_eulerPhi, _eulerTheta, _eulerPsi);
			if (translate)
				g.invTranslate(_position);
		}

		public void setupTransformObjectToLab(GTransformer g, bool translate)
		{
			if (translate)
				g.translate(_position);
			g.invEuler(_eulerPhi, _eulerTheta, _eulerPsi);
			if (translate && relocated())
				g.invTranslate(referencePosition());
		}

		public void inheritTransform()
		{
		}

		public virtual void orientForDrawing()
		{
			XYZ ref_p;

			// OpenGL post-multiplies the modelview matrix, so vertices are first shifted by minus
			// the reference position, then rotated by psi about z, theta about x and phi about z,
			// and finally moved to _position. The matrix is changed in place with no push, so
			// callers needing the previous matrix must save it.
			Gl.glTranslated(_position.x, _position.y, _position.z);
			Gl.glRotated(_eulerPhi, 			0.0, 0.0, 1.0);
			Gl.glRotated(_eulerTheta,			1.0, 0.0, 0.0);
			Gl.glRotated(_eulerPsi, 			0.0, 0.0, 1.0);
			if (relocated())		// no offset is relocated as well
			{
				ref_p = referencePosition();
				Gl.glTranslated(-ref_p.x, -ref_p.y, -ref_p.z);
			}
		}

		public virtual void setupColor() 
		{ 
			float[] clr = new float[4];

			Gl.glDisable(Gl.GL_COLOR_MATERIAL);	// a material that GL_COLOR_MATERIAL tracks is not set (Mesa)
			clr[0] = (float)(_color.redComponent());
			clr[1] = (float)(_color.greenComponent());
			clr[2] = (float)(_color.blueComponent());
			clr[3] = (float)(_color.alphaComponent());
			// Front faces get the color for ambient, diffuse and specular; glColor3f also sets the
			// current color to it.
			Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_AMBIENT_AND_DIFFUSE, clr);
			Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SPECULAR, clr);
			Gl.glColor3f(clr[0], clr[1], clr[2]);
			// The halved RGB becomes the emission once glColorMaterial ties glColor to
			// GL_EMISSION. A selected object glows at half its color, e.g. (0.3, 0.7, 0.7) emits
			// (0.15, 0.35, 0.35), while an unselected one gets black emission. GL_COLOR_MATERIAL
			// is left enabled, so later glColor calls change emission.
			clr[0] *= 0.5f;
			clr[1] *= 0.5f;
			clr[2] *= 0.5f;
			Gl.glEnable(Gl.GL_COLOR_MATERIAL);
			Gl.glColorMaterial(Gl.GL_FRONT_AND_BACK, Gl.GL_EMISSION);
			if (_selected)
				Gl.glColor4fv(clr);
			else
				Gl.glColor3d(0, 0, 0);
		}

		public virtual void drawUsingOpenGL() 
		{ 
			// Leaves material and modelview set for geometry in object coordinates, which is also
			// where the bounding box from extents() is drawn.
			setupColor();
			orientForDrawing();

			if (_drawBoundingBox)
				drawBoundingBoxUsingOpenGL();
		}

		public void drawBoundingBoxUsingOpenGL() 
		{ 
			Extents e;
			double x1, x2, y1, y2, z1, z2;

			// Two four-edge loops draw the z1 and z2 faces, then four segments join matching
			// corners, giving all 12 edges of the box.
			e = extents();
			x1 = e.xMin; x2 = e.xMax;
			y1 = e.yMin; y2 = e.yMax;
			z1 = e.zMin; z2 = e.zMax;

			Gl.glBegin(Gl.GL_LINE_LOOP);
			Gl.glVertex3d(x1,y1,z1);
			Gl.glVertex3d(x2,y1,z1);
			Gl.glVertex3d(x2,y2,z1);
			Gl.glVertex3d(x1,y2,z1);
			Gl.glEnd();
			Gl.glBegin(Gl.GL_LINE_LOOP);
			Gl.glVertex3d(x1,y1,z2);
			Gl.glVertex3d(x2,y1,z2);
			Gl.glVertex3d(x2,y2,z2);
			Gl.glVertex3d(x1,y2,z2);
			Gl.glEnd();
			Gl.glBegin(Gl.GL_LINES);
			Gl.glVertex3d(x1,y1,z1);
			Gl.glVertex3d(x1,y1,z2);
			Gl.glVertex3d(x2,y1,z1);
			Gl.glVertex3d(x2,y1,z2);
			Gl.glVertex3d(x2,y2,z1);
			Gl.glVertex3d(x2,y2,z2);
			Gl.glVertex3d(x1,y2,z1);
			Gl.glVertex3d(x1,y2,z2);
			Gl.glEnd();
		}

		public virtual void coaxialDraw() 
		{ 
			drawUsingOpenGL(); 
		}

		/// <summary>
		/// The base supplies a default-constructed Extents; coreExtents, labExtents and
		/// windowExtents all build on this.
		/// </summary>
		public virtual Extents extents() { return new Extents(); }

		// so the core doesn't include wires I think.
		public virtual Extents coreExtents() { return extents(); }


		public virtual Extents labExtents()
		{
			return labExtentsWithObjectExtents(extents());
		}
		
// corners defined in object space
// convert them to lab space
// find the lab space extents

		public Extents labExtentsWithObjectExtents(Extents objectExtents)
		{
			double xmn, ymn, zmn;
			double xmx, ymx, zmx;

			xmn = objectExtents.xMin;
			ymn = objectExtents.yMin;
			zmn = objectExtents.zMin;

			xmx = objectExtents.xMax;
			ymx = objectExtents.yMax;
			zmx = objectExtents.zMax;
			XYZ[] corners;
			corners = new XYZ[8];
			// All eight corners are transformed because a rotated box's lab bounds can come from
			// any corner. The result is the axis-aligned box around them and may be larger than
			// the object: a 2 by 2 square turned 45° about z spans about 2.83 on x and y.
			corners[0] = XYZ.Make(xmn, ymn, zmn);
			corners[1] = XYZ.Make(xmn, ymn, zmx);
			corners[2] = XYZ.Make(xmn, ymx, zmn);
			corners[3] = XYZ.Make(xmn, ymx, zmx);
			corners[4] = XYZ.Make(xmx, ymn, zmn);
			corners[5] = XYZ.Make(xmx, ymn, zmx);
			corners[6] = XYZ.Make(xmx, ymx, zmn);
			corners[7] = XYZ.Make(xmx, ymx, zmx);
			
			int i;
			Extents labExtents = new Extents();
			GTransformer g = new GTransformer();

			// translate is true, so _position and the reference offset apply as well as the
			// rotation.
			setupTransformObjectToLab(g, true);
			for (i = 0; i < 8; i++)
			{
				g.transform(ref corners[i]);
				labExtents.absorb(corners[i]);
			}
			return labExtents;
		}

		public Extents objectExtentsWithLabExtents(Extents labExtents)
		{
			Extents objectExtents;
			double xmn, ymn, zmn;
			double xmx, ymx, zmx;

			xmn = labExtents.xMin;
			ymn = labExtents.yMin;
			zmn = labExtents.zMin;

			xmx = labExtents.xMax;
			ymx = labExtents.yMax;
			zmx = labExtents.zMax;
			XYZ[] corners;
			corners = new XYZ[8];
			corners[0] = XYZ.Make(xmn, ymn, zmn);
			corners[1] = XYZ.Make(xmn, ymn, zmx);
			corners[2] = XYZ.Make(xmn, ymx, zmn);
			corners[3] = XYZ.Make(xmn, ymx, zmx);
			corners[4] = XYZ.Make(xmx, ymn, zmn);
			corners[5] = XYZ.Make(xmx, ymn, zmx);
			corners[6] = XYZ.Make(xmx, ymx, zmn);
			corners[7] = XYZ.Make(xmx, ymx, zmx);
			
			int i;
			objectExtents = new Extents();
			GTransformer g = new GTransformer();

			// Carries the lab corners into object space with the mirrored transform; a round trip
			// through both methods grows the box whenever the object is rotated.
			setupTransformLabToObject(g, true);
			for (i = 0; i < 8; i++)
			{
				g.transform(ref corners[i]);
				objectExtents.absorb(corners[i]);
			}
			return objectExtents;
		}

		static private void transform(
			double x, double y, double z, 
			double[] modelviewMatrix, double[] projectionMatrix, int[] viewport, 
			out double xw, out double yw, out double zw)
		{
			int ip;
			double xt, yt, zt, wt;

			ip = 0;
			// Does by hand what gluProject does, on column-major OpenGL matrices. The index runs
			// down each column, so x scales column 0, y column 1 and z column 2, and an implied w
			// of 1 adds column 3.
			xt = modelviewMatrix[ip++]*x;
			yt = modelviewMatrix[ip++]*x;
			zt = modelviewMatrix[ip++]*x;
			wt = modelviewMatrix[ip++]*x;
			xt += modelviewMatrix[ip++]*y;
			yt += modelviewMatrix[ip++]*y;
			zt += modelviewMatrix[ip++]*y;
			wt += modelviewMatrix[ip++]*y;
			xt += modelviewMatrix[ip++]*z;
			yt += modelviewMatrix[ip++]*z;
			zt += modelviewMatrix[ip++]*z;
			wt += modelviewMatrix[ip++]*z;
			xt += modelviewMatrix[ip++];
			yt += modelviewMatrix[ip++];
			zt += modelviewMatrix[ip++];
			wt += modelviewMatrix[ip++];
			// eye to clip coordinates, then through the viewport to the window (as gluProject)
			double xc = projectionMatrix[0]*xt + projectionMatrix[4]*yt + projectionMatrix[8]*zt + projectionMatrix[12]*wt;
			double yc = projectionMatrix[1]*xt + projectionMatrix[5]*yt + projectionMatrix[9]*zt + projectionMatrix[13]*wt;
			double zc = projectionMatrix[2]*xt + projectionMatrix[6]*yt + projectionMatrix[10]*zt + projectionMatrix[14]*wt;
			wt = projectionMatrix[3]*xt + projectionMatrix[7]*yt + projectionMatrix[11]*zt + projectionMatrix[15]*wt;
			// Clip x/w of -1..1 maps across the viewport width; e.g. with viewport (0, 0, 800,
			// 600), a point with xc/wt of 0 lands at xw 400.
			xw = viewport[0] + viewport[2]*(1 + xc/wt)/2;
			yw = viewport[1] + viewport[3]*(1 + yc/wt)/2;
			// Depth is mapped from -1..1 to 0..1; a wt of 0 yields infinite or NaN results.
			zw = (1 + zc/wt)/2;
		}

		public Extents windowExtents()
		{
			Extents e = new Extents();
			Extents val = new Extents();
			double xmn, ymn, zmn;
			double xmx, ymx, zmx;
			double xw, yw, zw;

			double[] modelview = new double[16];
			double[] projection = new double[16];
			int[] viewport = new int[4];

			// orientForDrawing alters the current modelview and leaves it altered, so the matrices
			// read back include this object's placement on top of whatever was current.
			orientForDrawing();

			Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelview);
			Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projection);
			Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);

			val=extents();
			xmn = val.xMin; xmx = val.xMax;
			ymn = val.yMin; ymx = val.yMax;
			zmn = val.zMin; zmx = val.zMax;

			// The first corner seeds the minimum and maximum; each of the other seven projected
			// corners widens them.
			transform(xmn, ymn, zmn, modelview, projection, viewport, out xw, out yw, out zw);
			e.xMin = e.xMax = xw;
			e.yMin = e.yMax = yw;
			e.zMin = e.zMax = zw;

			transform(xmx, ymn, zmn, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;

			transform(xmn, ymx, zmn, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;

			transform(xmx, ymx, zmn, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;

			transform(xmn, ymn, zmx, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;

			transform(xmx, ymn, zmx, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;

			transform(xmn, ymx, zmx, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;
		
			transform(xmx, ymx, zmx, modelview, projection, viewport, out xw, out yw, out zw);
			if (xw < e.xMin) e.xMin = xw;
			if (xw > e.xMax) e.xMax = xw;
			if (yw < e.yMin) e.yMin = yw;
			if (yw > e.yMax) e.yMax = yw;
			if (zw < e.zMin) e.zMin = zw;
			if (zw > e.zMax) e.zMax = zw;

			return e;
		}

		public override ReadTextResult readCmd(string cmd, RSScanner scanner)
		{
			// cmd arrives lowercased from readText, so the mixed-case names writeText emits, such
			// as positionX or eulerPhi, match these lowercase tests.
			if (cmd == "invisible")
			{
				setVisible(false);
			}
			else if (cmd == "visible")
			{
				// Written to the field directly, so unlike setVisible it raises no _changeVisible.
				_visible = true;
				scanner.scanBool(ref _visible);
			}
			else if (cmd == "color")
			{
				double clrRed=0.0, clrGreen=0.0, clrBlue=0.0;

				scanner.scanDouble(ref clrRed);
				scanner.scanDouble(ref clrGreen);
				scanner.scanDouble(ref clrBlue);
				// Components arrive on a 0..65535 scale, the same as writeText produces; e.g.
				// 13107 becomes 0.2.
				clrRed /= 65535.0;
				clrGreen /= 65535.0;
				clrBlue /= 65535.0;
				setColor(RSColor.colorWithRGBA(clrRed, clrGreen, clrBlue, 1.0));
			}
			else if (cmd == "position")
			{
				double px=0.0, py=0.0, pz=0.0;
				string units = null;

				// x and y are required. If only two numbers are present they become x and z, and y
				// is 0. A trailing alphanumeric word, if any, supplies the units for all three.
				if (!scanner.scanDouble(ref px))
					return ReadTextResult.Fail;
				if (!scanner.scanDouble(ref py))
					return ReadTextResult.Fail;
				if (!scanner.scanDouble(ref pz))
				{
					pz = py;
					py = 0.0;
				}
				scanner.scanCharactersFromSet(RSCharacterSet.whitespaceCharacterSet());
				scanner.scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(), out units);
				_positionX = new Parameter(px,units);
				_position.x = _positionX.mksValue();
				_positionY = new Parameter(py,units);
				_position.y = _positionY.mksValue();
				_positionZ = new Parameter(pz,units);
				_position.z = _positionZ.mksValue();
			}
			else if (cmd == "positionx")
			{
				// Single-axis commands parse a full Parameter, units included, and refresh the
				// matching _position component.
				scanner.scanParameter(out _positionX);
				_position.x = _positionX.mksValue();
			}
			else if (cmd == "positiony")
			{
				scanner.scanParameter(out _positionY);
				_position.y = _positionY.mksValue();
			}
			else if (cmd == "positionz")
			{
				scanner.scanParameter(out _positionZ);
				_position.z = _positionZ.mksValue();
			}
			else if (cmd == "eulerphi")
			{
				// The angle fields are written directly; readText raises the change flags after
				// the whole read.
				if (!scanner.scanDouble(ref _eulerPhi))
					return ReadTextResult.Fail;
			}
			else if (cmd == "eulertheta")
			{
				if (!scanner.scanDouble(ref _eulerTheta))
					return ReadTextResult.Fail;
			}
			else if (cmd == "eulerpsi")
			{
				if (!scanner.scanDouble(ref _eulerPsi))
					return ReadTextResult.Fail;
			}
			else												// if not one of my commands, pass to super
				return base.readCmd(cmd, scanner);
			return ReadTextResult.Success;
		}

		public override void writeText(StringBuilder destination)
		{
			// Base writes name and comment first. Zero positions, angles and offset signs are
			// omitted, so a reader keeps whatever the object already holds for them.
			base.writeText(destination);
			destination.AppendFormat("visible {0}\n", _visible ? 1 : 0);
			// Color is scaled to 0..65535 and truncated by the uint cast; e.g. 0.3 gives 19660.5,
			// written as 19660. Reading divides back by 65535.
			uint r = (uint)(_color.redComponent()*65535);
			uint g = (uint)(_color.greenComponent()*65535);
			uint b = (uint)(_color.blueComponent()*65535);
			destination.AppendFormat("color {0} {1} {2}\n", r, g, b);

			if (_positionOffsetSignX != 0)
				destination.AppendFormat("positionOffsetSignX {0}\n", _positionOffsetSignX);
			if (_positionOffsetSignY != 0)
				destination.AppendFormat("positionOffsetSignY {0}\n", _positionOffsetSignY);
			if (_positionOffsetSignZ != 0)
				destination.AppendFormat("positionOffsetSignZ {0}\n", _positionOffsetSignZ);

			// The test uses the mks value, but the Parameter itself is written through its
			// ToString.
			if (_position.x != 0.0)
				destination.AppendFormat("positionX {0}\n", _positionX);
			if (_position.y != 0.0)
				destination.AppendFormat("positionY {0}\n", _positionY);
			if (_position.z != 0.0)
				destination.AppendFormat("positionZ {0}\n", _positionZ);

			if (_eulerPhi != 0.0)
				destination.AppendFormat("eulerPhi {0}\n", _eulerPhi);
			if (_eulerTheta != 0.0)
				destination.AppendFormat("eulerTheta {0}\n", _eulerTheta);
			if (_eulerPsi != 0.0)
				destination.AppendFormat("eulerPsi {0}\n", _eulerPsi);
		}
	}
}
