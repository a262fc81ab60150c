/*
 * Renders a GraphicsModel in a Windows Forms control through Tao OpenGL, using an orthographic
 * projection over a 2D user range (xMin..xMax, yMin..yMax) that adjustWindow widens on one axis to
 * match the control's shape. Mouse events are routed by _mouseMode to select, zoom, rotate, pan
 * and light handlers. Rotation drags go through static trackball state shared by every instance.
 * Pan, zoom and the scroll bars change the user range and then call adjustWindow, which recomputes
 * the window, the pixel scale and the projection and asks for a repaint. A 30 Hz timer advances an
 * automatic object rotation while animation is on, and pick redraws the scene in GL_SELECT mode to
 * find the object under the cursor.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using Tao.OpenGl;
using Tao.Platform.Windows;

/// <summary>
/// Overrides the mouse hooks of MouseOpenGLView (rightMouseMode, otherMouseMode,
/// cursorForMouseMode, the button handlers) and uses its _mouseMode, _mouseIsDown and
/// shiftKeyIsDepressed.
/// </summary>
public class BasicOpenGLView : MouseOpenGLView {
	/// <summary>
	/// Static, so shared by all views: the pixel position where the last pan or dolly press began,
	/// written by panMouseDown and dollyMouseDown.
	/// </summary>
	static double[] gDollyPanStartPoint = new double[2];
	
	// mouse mode constants
	public const int kMouseModeSelect = 0;
	public const int kMouseModeZoom = 1;
	public const int kMouseModeRotate = 2;
	public const int kMouseModePan = 3;
	public const int kMouseModeLight = 4;

	/// <summary>
	/// Size in ints of the buffer pick hands to glSelectBuffer. Each hit record takes three ints
	/// plus one per name on the stack.
	/// </summary>
	const int selectionBufferLength = 256;

	// variables
	bool _needsDisplay;
	GraphicsModel _model;
	/// <summary>
	/// Static total of all animation time deltas, passed to the model through setTime in
	/// drawContent.
	/// </summary>
	static double animationAbsoluteTime = 0.0;
	/// <summary>
	/// Angle-axis rotation {degrees, x, y, z} in glRotated's argument order for the drag in
	/// progress. updateModelView applies it only while gTrackingViewInfo is this view, and
	/// endTrackball folds it into worldRotation.
	/// </summary>
	static double[] gTrackballRotation = new double[4];
	/// <summary>
	/// True from rotateMouseDown until endTrackball. gTrackingViewInfo names the view that owns the
	/// current rotate or pan drag, so animationTimer skips auto-rotation for that view.
	/// </summary>
	static bool gTrackball = false;
	static BasicOpenGLView gTrackingViewInfo = null;
	/// <summary>
	/// Seconds for which animationTimer keeps repainting after _msgTime or gErrorTime.
	/// </summary>
	static double gMsgPresistance = 10.0;
	/// <summary>
	/// Reset on every OnPaint, so getElapsedTime measures seconds since the last paint began.
	/// </summary>
	static double gStartTime = 0.0;
	double _msgTime = 0.0;
	bool _reverseVerticalScrollAction = false;


	// outlets
	ScrollBar _hScroller;
	ScrollBar _vScroller;


	// colors
	Color _clearColor, _ambientColor, _diffuseColor, _specularColor;

	// flags
	bool fAnimate;
	bool fInfo;
	bool fDrawHelp;
	bool fDrawCaps;
	bool _useLight;
	bool _fillPolygons;
	bool _clockwiseIsFront;
	bool _cullFace;
	bool _reverseNormal;
	bool _blend;
	
	bool _drawBoundingBox;
	bool _drawPlane;
	bool _drawAlsoReversed;
	bool _useAntialiasing;

	// ui values
	int _numberOfSegmentsPerRevolution;
	double _phiMin;
	double _phiMax;

	/// <summary>
	/// Time in seconds of the last animation tick; animationTimer subtracts it from the current
	/// time to get the step.
	/// </summary>
	double time;
	/// <summary>
	/// Per-axis auto-rotation angle, velocity and acceleration. updateObjectRotationForTimeDelta
	/// keeps the velocity within plus or minus 1 by flipping the acceleration at the limits.
	/// </summary>
	double[] rRot = new double[3];
	double[] rVel = new double[3];
	double[] rAccel = new double[3];

	/// <summary>
	/// Only its size is used: the last viewport size, so resizeGL reacts only to real size changes,
	/// and the height used to flip y for the trackball.
	/// </summary>
	NSRect camera;

	/// <summary>
	/// Translated to the origin last in updateModelView, so rotations pivot about this point;
	/// zoomToFit sets it to the centre of the extents.
	/// </summary>
	double[] worldCenter = new double[3];
	double[] worldRotation = new double[4];
	double[] objectRotation = new double[4];

	double _lightPhi, _lightTheta;

	/// <summary>
	/// Visible user range before aspect fitting. Zoom, pan and scrolling change it, then
	/// adjustWindow derives the window from it.
	/// </summary>
	double xMin = -1.0;
	double xMax = 1.0;
	double yMin = -1.0;
	double yMax = 1.0;

	/// <summary>
	/// World bounds inside which the scroll bars place the visible range. shiftBy grows them,
	/// zoomToFit resets them, and zMinMin/zMaxMax are the near and far planes for glOrtho.
	/// </summary>
	double xMinMin = -1.0;
	double xMaxMax = 1.0;
	double yMinMin = -1.0;
	double yMaxMax = 1.0;

	double zMinMin = -1.0;
	double zMaxMax = 1.0;

	/// <summary>
	/// Range actually loaded by glOrtho: the user range from FindGoodWindow with one axis widened
	/// so x and y get the same units per pixel.
	/// </summary>
	double xMinWindow;
	double xMaxWindow;
	double yMinWindow;
	double yMaxWindow;

	/// <summary>
	/// User units per pixel on each axis; pick uses them to make its pick box a fixed number of
	/// pixels wide.
	/// </summary>
	double gPixelX;
	double gPixelY;

	int turnIndex = 0;

	static float gErrorTime = 0.0f;

	/// <summary>
	/// Fires every 1000/30 ms. SynchronizingObject marshals Elapsed onto this control's thread, so
	/// animationTimer can touch GL state and the view.
	/// </summary>
	System.Timers.Timer _timer;

	/// <summary>
	/// Direct assignment of the Cube skips setModel, so the model's changed and zoom-to-fit
	/// delegates are not hooked until setModel is called. The view ends up in select mode.
	/// </summary>
	public BasicOpenGLView() : base()
	{
		_mouseMode = kMouseModeRotate;
		_model = new Cube();
		InitializeComponent();
		initialize();
		_mouseMode = kMouseModeSelect;
	}

	static bool NSEqualSizes(NSSize a, NSSize b)
	{
		return (a.width == b.width && a.height == b.height);
	}

	/// <summary>
	/// Keeps the centre of the range and widens the axis that has more pixels per unit until both
	/// axes match. Example: 400x200 pixels over [-1,1]x[-1,1] gives scales 200 and 100, so x takes
	/// the first branch, halfRange becomes 1*200/100 = 2, and x runs over [-2,2]. A zero range
	/// counts as scale 1, and a zero half range becomes 1. Equal scales go through the y branch
	/// with a ratio of 1, which changes nothing.
	/// </summary>
	static void FindGoodWindow(double width, double height, double xMin, double xMax, double yMin, double yMax,
					    out double x1, out double x2, out double y1, out double y2)
	{
		x1 = xMin; 
		x2 = xMax; 
		y1 = yMin;
		y2 = yMax;

		double rangeX = (x2 - x1);
		double rangeY = (y2 - y1);
		double frameScaleX;
		double frameScaleY;

		if (rangeX != 0.0)
			frameScaleX = width / rangeX;
		else
			frameScaleX = 1.0;

		if (rangeY != 0.0)
			frameScaleY = height / rangeY;
		else
			frameScaleY = 1.0;

		double origin, halfRange;

		if (frameScaleX > frameScaleY)  {
			origin = 0.5 * (x2 + x1);
			halfRange = 0.5 * (x2-x1);
			halfRange *= frameScaleX / frameScaleY;
			if (halfRange == 0.0)
				halfRange = 1.0;
			x1 = origin - halfRange;
			x2 = origin + halfRange;
		}
		else {
			origin = 0.5 * (y2 + y1);
			halfRange = 0.5 * (y2-y1);
			halfRange *= frameScaleY / frameScaleX;
			if (halfRange == 0.0)
				halfRange = 1.0;
			y1 = origin - halfRange;
			y2 = origin + halfRange;
		}
	}

	static void setStartTime()
	{
		gStartTime=CFAbsoluteTimeGetCurrent();
	}

	/// <summary>
	/// Environment.TickCount milliseconds turned into seconds. Only differences between two
	/// readings are used.
	/// </summary>
	static double CFAbsoluteTimeGetCurrent()
	{
		return 0.001*System.Environment.TickCount;
	}
	
	static double getElapsedTime()
	{
		return CFAbsoluteTimeGetCurrent() - gStartTime;
	}
	
	static void reportError(string strError)
	{
	}
	
	/// <summary>
	/// glGetError returns the oldest recorded error and clears that flag; callers here ignore the
	/// value.
	/// </summary>
	static int glReportError()
	{
		int err = Gl.glGetError();
		return err;
	}

	// methods
	public void setNeedsDisplay(bool f) {
		_needsDisplay = f;
		if (_needsDisplay)
		{
			Invalidate();
			_needsDisplay = false;
		}
	}
	
	/// <summary>
	/// Resets the elapsed-time base and draws through drawRect, whose rectangle argument is
	/// ignored, before base.OnPaint raises Paint.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		setStartTime();
		drawRect(new NSRect());
		base.OnPaint(e);
		GC.Collect();
	}

	public bool needsDisplay() {
		return _needsDisplay;
	}
	
	public NSRect bounds()
	{
		NSRect r = new NSRect();
		r.origin.x = 0.0;
		r.origin.y = 0.0;
		r.size.width = this.Size.Width;
		r.size.height = this.Size.Height;

		return r;
	}
	
	/// <summary>
	/// Order matters: the window must exist before the pixel scale is taken from it, and the
	/// projection loads that window.
	/// </summary>
	public void adjustWindow() {
		NSRect bounds = this.bounds();
		FindGoodWindow(bounds.size.width, bounds.size.height, xMin, xMax, yMin, yMax, out this.xMinWindow, out this.xMaxWindow, out this.yMinWindow, out this.yMaxWindow);
		updatePixelScale();
		updateProjection();
		setNeedsDisplay(true);
	}

	public void updatePixelScale() {
		// Example: a window 4 units wide on a 400-pixel control gives 0.01 units per pixel.
		gPixelX = (xMaxWindow - xMinWindow) / bounds().size.width;
		gPixelY = (yMaxWindow - yMinWindow) / bounds().size.height;
	}
	
	public void updateProjection() {
		Gl.glMatrixMode(Gl.GL_PROJECTION);
		Gl.glLoadIdentity();
		Gl.glOrtho(xMinWindow, xMaxWindow, yMinWindow, yMaxWindow, zMinMin, zMaxMax);
	}
	
	/// <summary>
	/// OpenGL multiplies each call on the right, so a vertex is first moved by -worldCenter, then
	/// turned by objectRotation, then worldRotation, then the live trackball drag. rRot is zeroed
	/// here, so the angles built up by the timer restart after each draw.
	/// </summary>
	public void updateModelView() {
		Gl.glMatrixMode(Gl.GL_MODELVIEW);
		Gl.glLoadIdentity();
		if (gTrackingViewInfo == this && gTrackballRotation[0] != 0.0)
			Gl.glRotated(gTrackballRotation[0], gTrackballRotation[1], gTrackballRotation[2], gTrackballRotation[3]);
		Gl.glRotated(worldRotation[0], worldRotation[1], worldRotation[2], worldRotation[3]);
		if (objectRotation[0] != 0.0)
			Gl.glRotated(objectRotation[0], objectRotation[1], objectRotation[2], objectRotation[3]);
		rRot[0] = 0.0;
		rRot[1] = 0.0;
		rRot[2] = 0.0;
		Gl.glTranslated(-worldCenter[0], -worldCenter[1], -worldCenter[2]);
	}

	/// <summary>
	/// Only when the control size differs from the last viewport does it reset the viewport and
	/// refit the window.
	/// </summary>
	public void resizeGL() {
		NSRect b = bounds();
		if (!NSEqualSizes(camera.size, b.size))  {
			camera.size = b.size;
			Gl.glViewport(0, 0, (int)camera.size.width, (int)camera.size.height);
			adjustWindow();
			updateInfoString();
		}
	}

	/// <summary>
	/// Maps control pixels to user coordinates and flips y, because Forms y grows downward.
	/// Example: 400x200 control, window x [-2,2], y [-1,1]: pixel (100,50) gives x = -2 + 100*4/400
	/// = -1 and y = 1 - 50*2/200 = 0.5.
	/// </summary>
	public NSPoint userPointForViewPoint(NSPoint p) {
		NSPoint result = new NSPoint();
		NSRect b = bounds();
		result.x = xMinWindow + ((p.x - b.origin.x) * (xMaxWindow - xMinWindow) / b.size.width);
		result.y = yMaxWindow - ((p.y - b.origin.y) * (yMaxWindow - yMinWindow) / b.size.height);
		return result;
	}

	/// <summary>
	/// Converts both points with the same window and negates the difference, so moving the range
	/// opposite to the mouse makes the content follow the cursor. oldLocation is advanced so the
	/// next drag event measures from here.
	/// </summary>
	public void mousePan(NSPoint newLocation) {
		NSPoint p0 = userPointForViewPoint(oldLocation);
		NSPoint p1 = userPointForViewPoint(newLocation);
		NSPoint delta = new NSPoint();
		delta.x = -(p1.x - p0.x);
		delta.y = -(p1.y - p0.y);
		shiftBy(delta);
		oldLocation = newLocation;
	}
	
	/// <summary>
	/// Example for axis 0 with rVel 0.3, rAccel 0.003 and one 1/30 s tick: rVel becomes 0.3 + 0.003
	/// = 0.303 and rRot grows by 0.303 degrees. The three axis rotations are then handed in x, y, z
	/// order to Trackball.addToRotationTrackball with objectRotation as the target.
	/// </summary>
	public void updateObjectRotationForTimeDelta(double deltaTime) {
		double[] deltaRotation;

		animationAbsoluteTime += deltaTime;
		
		deltaRotation = new double[4];
		short i;
		double limit = 1.0;
		for (i = 0; i < 3; i++) {
			rVel[i] += rAccel[i] * deltaTime * 30;
			if (rVel[i] > limit) {
				rAccel[i] *= -1.0;
				rVel[i] = limit;
			}
			else if (rVel[i] < -limit) {
				rAccel[i] *= -1.0;
				rVel[i] = -limit;
			}
			rRot[i] += rVel[i] * deltaTime * 30;
			// Keeps each angle within plus or minus 360; values at exactly 360 stay.
			while (rRot[i] > 360.0)
				rRot[i] -= 360.0;
			while (rRot[i] < -360.0)
				rRot[i] += 360.0;
		}
		
		deltaRotation=new double[]{rRot[0],1.0,0.0,0.0};
		Trackball.addToRotationTrackball(deltaRotation, objectRotation);
		
		deltaRotation=new double[]{rRot[1],0.0,1.0,0.0};
		Trackball.addToRotationTrackball(deltaRotation, objectRotation);
		
		deltaRotation=new double[]{rRot[2],0.0,0.0,1.0};
		Trackball.addToRotationTrackball(deltaRotation, objectRotation);
	}
	
    /// <summary>
    /// While animating, steps the rotation by the real time since the last tick. The view being
    /// dragged by the trackball is skipped so the drag is not fought. It also keeps repainting for
    /// gMsgPresistance seconds after a message or error time, even when not animating.
    /// </summary>
    public void animationTimer(object sender, ElapsedEventArgs e)
    {
		bool needsDisplay = false;

		if (fAnimate) {
			double deltaTime = CFAbsoluteTimeGetCurrent() - time;
			if (deltaTime > 10.0)  {
				time = CFAbsoluteTimeGetCurrent();	// the next tick animates again
				return;
			}
			if (!gTrackball || gTrackingViewInfo != this) {
				updateObjectRotationForTimeDelta(deltaTime);
			}
			needsDisplay = true;
		}
		time = CFAbsoluteTimeGetCurrent();

		if (getElapsedTime() - _msgTime < gMsgPresistance || getElapsedTime() - gErrorTime < gMsgPresistance)
			needsDisplay = true;

		if (needsDisplay)
			setNeedsDisplay(true);
	}

	public void updateInfoString() {}
	public void createHelpString() {}
	public void createMessageString() {}
	public void updateCameraString() {}
	public void drawInfo() {
		glReportError();
	}

	/// <summary>
	/// Rotate and light modes build their cursor each call from a bitmap drawn at runtime; unknown
	/// modes get the arrow.
	/// </summary>
	public override Cursor cursorForMouseMode(int mode)
	{
		switch (mode) {
			case BasicOpenGLView.kMouseModeSelect:
				return Cursors.Hand;
			case BasicOpenGLView.kMouseModeZoom:
				return Cursors.Cross;
			case BasicOpenGLView.kMouseModeRotate:
			{
				Bitmap cursorImg = new Bitmap(32, 32);
				Graphics graphics = Graphics.FromImage(cursorImg);
				graphics.DrawEllipse(new Pen(Brushes.Blue, 2), 15, 15, 16, 16);
				return new Cursor(cursorImg.GetHicon());
			}
			case BasicOpenGLView.kMouseModePan:
				return Cursors.NoMove2D;
			case BasicOpenGLView.kMouseModeLight:
				Bitmap cursor = new Bitmap(55, 25);
				Graphics pictureBox1 = System.Drawing.Graphics.FromImage(cursor);
				pictureBox1.DrawString("*", Font, Brushes.Blue, 0, 0);
				return new Cursor(cursor.GetHicon());
		}
		return Cursors.Arrow;
	}

	public int mouseModeForDeviceIndependentBits(int deviceIndependentBits) {
		int newMouseMode = kMouseModeSelect;
		return newMouseMode;
	}
	
	/// <summary>
	/// The right button always pans, whatever _mouseMode holds.
	/// </summary>
	public override int rightMouseMode() {
		return kMouseModePan;
	}

	/// <summary>
	/// The other (middle) button always moves the light.
	/// </summary>
	public override int otherMouseMode() {
		return kMouseModeLight;
	}

	/// <summary>
	/// In zoom mode it fits the view to the model; in select mode it passes object 0 with no shift
	/// to the model's select.
	/// </summary>
	public override void mouseModeStress()
	{
		if (_mouseMode == kMouseModeZoom)
			zoomToFit(this);
		else if (_mouseMode == kMouseModeSelect && _model!=null)
			_model.select(0, false);
	}

	/// <summary>
	/// Pan mode has no branch here, so a left press in pan mode does nothing in this view.
	/// </summary>
	public override void leftMouseDown(MouseEventArgs theEvent) {
		if (_mouseMode == kMouseModeSelect)
			selectMouseDown(theEvent);
		else if (_mouseMode == kMouseModeRotate)
			rotateMouseDown(theEvent);
		else if (_mouseMode == kMouseModeZoom)
			zoomMouseDown(theEvent);
		else if (_mouseMode == kMouseModeLight)
			lightMouseDown(theEvent);
	}

	public override void leftMouseUp(MouseEventArgs theEvent) {
		if (_mouseMode == kMouseModeSelect)
			selectMouseUp(theEvent);
		else if (_mouseMode == kMouseModeRotate)
			rotateMouseUp(theEvent);
		else if (_mouseMode == kMouseModeZoom)
			zoomMouseUp(theEvent);
		else if (_mouseMode == kMouseModeLight)
			lightMouseUp(theEvent);
		
		base.leftMouseUp(theEvent);
	}
	
	public override void leftMouseDragged(MouseEventArgs theEvent) {
		if (_mouseMode == kMouseModeSelect)
			selectMouseDragged(theEvent);
		else if (_mouseMode == kMouseModeRotate)
			rotateMouseDragged(theEvent);
		else if (_mouseMode == kMouseModeZoom)
			zoomMouseDragged(theEvent);
		else if (_mouseMode == kMouseModeLight)
			lightMouseDragged(theEvent);
	}

	public override void rightMouseDown(MouseEventArgs theEvent) {
		panMouseDown(theEvent);
	}

	public override void rightMouseUp(MouseEventArgs theEvent)
	{
		panMouseUp(theEvent);
		base.rightMouseUp(theEvent);
	}

	public override void rightMouseDragged(MouseEventArgs theEvent) {
		panMouseDragged(theEvent);
	}

	public override void otherMouseDown(MouseEventArgs theEvent)
	{
		lightMouseDown(theEvent);
	}

	public override void otherMouseUp(MouseEventArgs theEvent)
	{
		lightMouseUp(theEvent);
		base.otherMouseUp(theEvent);
	}

	public override void otherMouseDragged(MouseEventArgs theEvent) {
		lightMouseDragged(theEvent);
	}

	/// <summary>
	/// Static and remembered from the single click, so the Clicks == 2 event of a double-click acts
	/// on the object picked by the first click rather than picking again.
	/// </summary>
	static uint pickedObject = 0;

	public void selectMouseDown(MouseEventArgs theEvent) {
		NSPoint hitPt = convertPoint(theEvent.Location);

		if( theEvent.Clicks == 1 )  {
			pickedObject = (uint)pick(hitPt);
			_model.select(pickedObject, shiftKeyIsDepressed());
			setNeedsDisplay(true);
		}
        else if (theEvent.Clicks == 2)
        {
            _model.doubleClick(pickedObject);
			setNeedsDisplay(true);
        }
    }
		
	public void selectMouseUp(MouseEventArgs theEvent) {
	}
	
	public void selectMouseDragged(MouseEventArgs theEvent) {
	}
	
	/// <summary>
	/// Copies coordinates unchanged; the y flip into user space happens in userPointForViewPoint.
	/// </summary>
	public NSPoint convertPoint(System.Drawing.Point p)
	{
		NSPoint result = new NSPoint();
		result.x = p.X;
        result.y = p.Y;
        return result;
	}

	// zoom
    static NSRect zoomRect = new NSRect();
    static NSPoint startLocation = new NSPoint();
    static NSPoint endLocation = new NSPoint();
    static NSPoint p0 = new NSPoint();
    static NSPoint p1 = new NSPoint();

    public void zoomMouseDown(MouseEventArgs theEvent)
    {
        startLocation = convertPoint(theEvent.Location);
        p0 = userPointForViewPoint(startLocation);
    }

    /// <summary>
    /// Normalises the rectangle so width and height are never negative, whatever the drag
    /// direction. The overlay is drawn only after the mouse moves more than 2 pixels on either
    /// axis, so a small jitter still counts as a click.
    /// </summary>
    public void updateZoomRectForMouseEvent(MouseEventArgs theEvent)
    {
        endLocation = convertPoint(theEvent.Location);
        p1 = userPointForViewPoint(endLocation);
		
		if (p0.x < p1.x)  {
			zoomRect.origin.x = p0.x;
			zoomRect.size.width  = p1.x - p0.x;
		}
		else {
			zoomRect.origin.x = p1.x;
			zoomRect.size.width  = p0.x - p1.x;
		}
		if (p0.y < p1.y)  {
			zoomRect.origin.y = p0.y;
			zoomRect.size.height = p1.y - p0.y;
		}
		else {
			zoomRect.origin.y = p1.y;
			zoomRect.size.height = p0.y - p1.y;
		}
        drawZoomRect = Math.Abs(startLocation.x - endLocation.x) > 2 || Math.Abs(startLocation.y - endLocation.y) > 2;
        setNeedsDisplay(true);
	}
	
	static bool drawZoomRect = false;
	public void zoomMouseDragged(MouseEventArgs theEvent) {
		updateZoomRectForMouseEvent(theEvent);
	}

	/// <summary>
	/// A real drag zooms to the rectangle. A click zooms by a factor of 0.5 about the rectangle
	/// origin, which for a click lies within 2 pixels of the press point. Shift turns either one
	/// into a zoom out.
	/// </summary>
	public void zoomMouseUp(MouseEventArgs theEvent) {
		updateZoomRectForMouseEvent(theEvent);
		bool zoomOut = shiftKeyIsDepressed();
		if (drawZoomRect)  {
			drawZoomRect = false;
			zoom(zoomRect, zoomOut);
		}
		else {
			zoomOn(zoomRect.origin, 0.5, zoomOut);
		}
	}

	// rotate
	public void rotateMouseDown(MouseEventArgs theEvent) {
		// Zeroing rVel means auto-rotation restarts from rest after a drag. The trackball gets y
		// measured from the bottom, matching OpenGL's window origin.
		NSPoint point = convertPoint(theEvent.Location);
		gTrackball = true;
		rVel[0] = 0.0;
		rVel[1] = 0.0;
		rVel[2] = 0.0;
		Trackball.startTrackball(point.x, camera.size.height - point.y, 0, 0, camera.size.width, camera.size.height);
		gTrackingViewInfo = this;
	}

	/// <summary>
	/// endTrackball keeps the dragged rotation by folding it into worldRotation before the drag
	/// state is cleared.
	/// </summary>
	public void rotateMouseUp(MouseEventArgs theEvent) {
		if (gTrackball)
			endTrackball();
		gTrackingViewInfo = null;
	}

	public void rotateMouseDragged(MouseEventArgs theEvent) {
		NSPoint point = convertPoint(theEvent.Location);
		// The model is told on every drag event, before the rotation is rolled.
		if (_model!=null)
			_model.viewChanging();
		if (gTrackball)  {
			Trackball.rollToTrackball(point.x, camera.size.height - point.y, gTrackballRotation);
			setNeedsDisplay(true);
		}
	}

	// pan
	public void panMouseDown(MouseEventArgs theEvent) {
		// oldLocation must be set here because mousePan measures each drag step from it. Any
		// unfinished trackball drag is folded into worldRotation first so its rotation is not
		// lost.
		NSPoint point = convertPoint(theEvent.Location);
		oldLocation = point;
		if (gTrackball)
			endTrackball();
		gTrackball = false;
		gDollyPanStartPoint[0] = point.x;
		gDollyPanStartPoint[1] = point.y;
		gTrackingViewInfo = this;
    }

	public void panMouseUp(MouseEventArgs theEvent) {
	}

	public void panMouseDragged(MouseEventArgs theEvent) {
		NSPoint point = convertPoint(theEvent.Location);
		mousePan(point);
		setNeedsDisplay(true);
	}

	// dolly
	public void dollyMouseDown(MouseEventArgs theEvent) {
		NSPoint point = convertPoint(theEvent.Location);
		if (gTrackball)
			endTrackball();
		gTrackball = false;
		gDollyPanStartPoint[0] = point.x;
		gDollyPanStartPoint[1] = point.y;
		gTrackingViewInfo = this;
	}

	public void dollyMouseUp(MouseEventArgs theEvent) {
	}
	
	public void dollyMouseDragged(MouseEventArgs theEvent) {
	}

	// light
	public void lightMouseDown(MouseEventArgs theEvent) {
        startLocation = convertPoint(theEvent.Location);
	}

	public void lightMouseUp(MouseEventArgs theEvent) {
	}

	/// <summary>
	/// One pixel of drag is one degree: horizontal motion changes phi, vertical motion changes
	/// theta. Each angle is wrapped by a single add or subtract of 360, e.g. phi 355 plus 10 gives
	/// 365, which becomes 5. startLocation moves on so each event adds only its own step.
	/// </summary>
	public void lightMouseDragged(MouseEventArgs theEvent) {
        endLocation = convertPoint(theEvent.Location);
		
		double deltaX = endLocation.x - startLocation.x;
		double deltaY = endLocation.y - startLocation.y;
		
		double newPhi = _lightPhi + deltaX;
		double newTheta = _lightTheta + deltaY;

		if (newPhi > 360.0)
			newPhi -= 360.0;
		if (newPhi < 0.0)
			newPhi += 360.0;
		if (newTheta > 360.0)
			newTheta -= 360.0;
		if (newTheta < 0.0)
			newTheta += 360.0;

		setLightPhi(newPhi);
		setLightTheta(newTheta);

        startLocation = endLocation;
	}

	// flag methods
	public double lightPhi() { return _lightPhi; }
	public double lightTheta() { return _lightTheta; }

    public void setLightTheta(double newLightTheta)
	{
		_lightTheta = newLightTheta;
		setNeedsDisplay(true);
	}

	public void setLightPhi(double newLightPhi)
	{
		_lightPhi = newLightPhi;
		setNeedsDisplay(true);
	}

	public void setDrawsHelp(bool newDrawsHelp) {
		fDrawHelp = newDrawsHelp;
		setNeedsDisplay(true);
	}

	public bool drawsHelp() {
		return fDrawHelp;
	}

	public void setDrawsCaps(bool newDrawsCaps) {
		fDrawCaps = newDrawsCaps;
		setNeedsDisplay(true);
	}

	public bool drawsCaps() {
		return fDrawCaps;
	}

	/// <summary>
	/// The timer is enabled only while animating. Turning animation off repaints once so the last
	/// state is shown.
	/// </summary>
	public void setIsAnimated(bool newIsAnimated) {
		fAnimate = newIsAnimated;
		time = CFAbsoluteTimeGetCurrent();	// the timer runs only while animating: its first tick is no pause
		_timer.Enabled = fAnimate;
		if (!fAnimate)
			setNeedsDisplay(true);
	}
	
	public bool isAnimated() {
		return fAnimate;
	}
	
	public void setDrawsInfo(bool newDrawsInfo) {
		fInfo = newDrawsInfo;
		setNeedsDisplay(true);
	}

	public bool drawsInfo() {
		return fInfo;
	}

    public void setUseLight(bool newUseLight)
    {
    	_useLight = newUseLight;
    	setNeedsDisplay(true);
    }
    
    public bool useLight()
    {
    	return _useLight;
    }
    
	public void setUseAntialiasing(bool newUseAntialiasing)
    {
    	_useAntialiasing = newUseAntialiasing;
    	setNeedsDisplay(true);
    }
    
    public bool useAntialiasing()
    {
    	return _useAntialiasing;
    }
    
    public void setFillPolygons(bool newFillPolygons)
    {
    	_fillPolygons = newFillPolygons;
    	setNeedsDisplay(true);
    }
    
    public bool fillPolygons()
    {
    	return _fillPolygons;
    }

    public void setClockwiseIsFront(bool newClockwiseIsFront)
    {
    	_clockwiseIsFront = newClockwiseIsFront;
    	setNeedsDisplay(true);
    }

    public bool clockwiseIsFront()
    {
    	return _clockwiseIsFront;
    }
    
    public void setReverseNormal(bool newReverseNormal)
    {
    	_reverseNormal = newReverseNormal;
    	setNeedsDisplay(true);
    }
    
    public bool reverseNormal()
    {
    	return _reverseNormal;
    }
    
    public void setCullFace(bool newCullFace)
    {
    	_cullFace = newCullFace;
    	setNeedsDisplay(true);
    }
    
    public bool cullFace()
    {
    	return _cullFace;
    }
    
    public void setBlend(bool newBlend)
    {
    	_blend = newBlend;
    	setNeedsDisplay(true);
    }
    
    public bool blend()
    {
    	return _blend;
    }

    public void setDrawBoundingBox(bool newDrawBoundingBox)
    {
    	_drawBoundingBox = newDrawBoundingBox;
    	setNeedsDisplay(true);
    }
    
    public bool drawBoundingBox()
    {
    	return _drawBoundingBox;
    }
    
    public void setDrawPlane(bool newDrawPlane)
    {
    	_drawPlane = newDrawPlane;
    	setNeedsDisplay(true);
    }
    
    public bool drawPlane()
    {
    	return _drawPlane;
    }
    
    public void setDrawAlsoReversed(bool newDrawAlsoReversed)
    {
    	_drawAlsoReversed = newDrawAlsoReversed;
    	setNeedsDisplay(true);
    }
    
    public bool drawAlsoReversed()
    {
    	return _drawAlsoReversed;
    }
    
    public void setNumberOfSegmentsPerRevolution(int newNumberOfSegmentsPerRevolution)
    {
    	_numberOfSegmentsPerRevolution = newNumberOfSegmentsPerRevolution;
    	setNeedsDisplay(true);
    }
    
    public int numberOfSegmentsPerRevolution()
    {
    	return _numberOfSegmentsPerRevolution;
    }
    
    public void setPhiMin(int newPhiMin)
    {
    	_phiMin = newPhiMin;
    	setNeedsDisplay(true);
    }
    
    public double phiMin()
    {
    	return _phiMin;
    }
    
    public void setPhiMax(int newPhiMax)
    {
    	_phiMax = newPhiMax;
    	setNeedsDisplay(true);
    }

	/// <summary>
	/// Unhooks both delegates from the old model before replacing it, so the old model no longer
	/// calls back into this view. A null model is allowed; drawing then skips the model and extents
	/// fall back to a default.
	/// </summary>
	public void setModel(GraphicsModel newModel)
	{
		if (_model != null) 
		{
			_model.setModelChangedDelegate(null);
			_model.setModelRequestsZoomToFitDelegate(null);
		}
		_model = newModel;
		if (_model != null) 
		{
			_model.setModelChangedDelegate(modelChanged);
			_model.setModelRequestsZoomToFitDelegate(zoomToFit);
		}
		setNeedsDisplay(true);
	}

	public GraphicsModel model()
	{
		return _model;
	}

	// Mono takes a letter typed in the view for a menu mnemonic (F opens File): the view's keys are its own
	protected override bool IsInputChar(char charCode)
	{
		return true;
	}

	/// <summary>
	/// For letter keys KeyValue is the uppercase code whether or not shift is held, so the cases
	/// use capitals. Most letters toggle a flag through its setter, which also repaints, and V
	/// reverses the auto-rotation direction.
	/// </summary>
	public void keyDown(KeyEventArgs theEvent)
	{
		switch ((char)theEvent.KeyValue)
		{
			case 'H':
				setDrawsHelp(!drawsHelp());
				break;
			case 'C':
				setDrawsCaps(!drawsCaps());
				break;
			case 'A':
				setIsAnimated(!isAnimated());
				break;
			case 'L':
				setUseLight(!useLight());
				break;
			case 'I':
				setDrawsInfo(!drawsInfo());
				break;
			case 'N':
				setReverseNormal(!reverseNormal());
				break;
			case 'T':
				setClockwiseIsFront(!clockwiseIsFront());
				break;
			case 'F':
				setFillPolygons(!fillPolygons());
				break;
			case 'X':
				setCullFace(!cullFace());
				break;
			case 'V':
				rVel[0] *= -1.0;
				rVel[1] *= -1.0;
				rVel[2] *= -1.0;
				break;
			case 'B': case 'D': case 'E': case 'G': case 'M': case 'U': case 'W':
				break;
		}
	}

	/// <summary>
	/// Compares the sum of the normalised RGB channels with 1.5. Example: mid grey (128,128,128)
	/// sums to about 1.506, so black is used; the default black background gets white.
	/// </summary>
	public Color colorHavingGoodContrastAgainstBackground()
    {
        Color color;
		float[] rgba = rgbaForColor(_clearColor);
		if (rgba[0] + rgba[1] + rgba[2] > 1.5f)
			color = Color.Black;
		else
			color = Color.White;
        return color;
    }

	/// <summary>
	/// After the rotation is folded in and cleared, updateModelView shows the same orientation
	/// through worldRotation alone.
	/// </summary>
	public void endTrackball() {
		if (gTrackballRotation[0] != 0.0)
			Trackball.addToRotationTrackball(gTrackballRotation, worldRotation);
		Trackball.clearRotationTrackball(gTrackballRotation);
		gTrackball = false;
		setNeedsDisplay(true);
	}

	/// <summary>
	/// One wheel notch reports 120, so deltaY is 0.1 and the scale is exp(-0.1), about 0.905, which
	/// shrinks the window about the cursor by roughly 9.5%. Scrolling the other way gives a scale
	/// above 1 and widens the window.
	/// </summary>
	public override void scrollWheel(MouseEventArgs theEvent) {
		float deltaY = theEvent.Delta;
		deltaY /= 1200;
		if (deltaY != 0.0) 
		{
			NSPoint p = convertPoint(theEvent.Location);
			NSPoint p0 = userPointForViewPoint(p);
			zoomOn(p0, Math.Exp(-deltaY), false);
		}
	}

	/// <summary>
	/// Builds the modelview matrix, clears the buffers, sets up light and material, draws the
	/// content, and then draws the zoom rectangle on top. The rectangle is drawn under an identity
	/// modelview with depth testing off: a translucent fill followed by an opaque outline, in the
	/// same user coordinates as the orthographic projection.
	/// </summary>
	public void drawRect(NSRect rect) {
		updateModelView();

		float[] rgba = rgbaForColor(_clearColor);
		Gl.glClearColor(rgba[0], rgba[1], rgba[2], rgba[3]);

		Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
		Gl.glDepthMask(Gl.GL_TRUE);

		updateLighting();
		setupDefaultMaterial();
		
		if (_useAntialiasing)
			Gl.glEnable(Gl.GL_LINE_SMOOTH);
		else
			Gl.glDisable(Gl.GL_LINE_SMOOTH);

		Gl.glEnable(Gl.GL_DEPTH_TEST);

		drawContent();

		Gl.glDisable(Gl.GL_LIGHTING);
		Gl.glPolygonMode(Gl.GL_FRONT, Gl.GL_FILL);
		Gl.glPolygonMode(Gl.GL_BACK, Gl.GL_FILL);

		if (drawZoomRect)  
		{
			int depthTestIsEnabled = Gl.glIsEnabled(Gl.GL_DEPTH_TEST);

			// Make sure no rotations or translations are applied to the selection rectangle:
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();

			Gl.glDisable(Gl.GL_DEPTH_TEST);		// draw always

			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			Color color = colorHavingGoodContrastAgainstBackground();
			Gl.glColor4d(color.R, color.G, color.B, 0.2);
			Gl.glBegin(Gl.GL_POLYGON);
				Gl.glVertex3d(zoomRect.origin.x,						  zoomRect.origin.y, 0.0);
				Gl.glVertex3d(zoomRect.origin.x + zoomRect.size.width,	  zoomRect.origin.y, 0.0);
				Gl.glVertex3d(zoomRect.origin.x + zoomRect.size.width, zoomRect.origin.y+ zoomRect.size.height, 0.0);
				Gl.glVertex3d(zoomRect.origin.x,					   zoomRect.origin.y + zoomRect.size.height, 0.0);
			Gl.glEnd();
			
			color = colorHavingGoodContrastAgainstBackground();
			Gl.glColor4d(color.R, color.G, color.B, color.A);
			Gl.glBegin(Gl.GL_LINE_LOOP);
				Gl.glVertex3d(zoomRect.origin.x,						  zoomRect.origin.y, 0.0);
				Gl.glVertex3d(zoomRect.origin.x + zoomRect.size.width,	  zoomRect.origin.y, 0.0);
				Gl.glVertex3d(zoomRect.origin.x + zoomRect.size.width, zoomRect.origin.y + zoomRect.size.height, 0.0);
				Gl.glVertex3d(zoomRect.origin.x,					   zoomRect.origin.y + zoomRect.size.height, 0.0);
			Gl.glEnd();
			
			// Restores depth testing only if it was on before the overlay turned it off.
			if (depthTestIsEnabled != 0)
				Gl.glEnable(Gl.GL_DEPTH_TEST);
		}

		if (fInfo || fDrawHelp || fDrawCaps)
			drawInfo();

		glReportError();
	}

	/// <summary>
	/// Sets polygon mode, winding, culling and blending from the view flags, and publishes the fill
	/// and reverse-normal flags to Zenrerix.Draw. It then lets the model draw at the current
	/// animation time. pick also calls this to redraw the scene into the selection buffer.
	/// </summary>
	public void drawContent() {
		if (_fillPolygons) {
			Gl.glPolygonMode(Gl.GL_FRONT, Gl.GL_FILL);
			Gl.glPolygonMode(Gl.GL_BACK, Gl.GL_FILL);
			Zenrerix.Draw.FillPolygons = true;
		}
		else {
			Gl.glPolygonMode(Gl.GL_FRONT, Gl.GL_LINE);
			Gl.glPolygonMode(Gl.GL_BACK, Gl.GL_LINE);
			Zenrerix.Draw.FillPolygons = false;
		}
		
		if (_reverseNormal) 
			Zenrerix.Draw.ReverseNormal = true;
		else 
			Zenrerix.Draw.ReverseNormal = false;
		
		if (_clockwiseIsFront) 
			Gl.glFrontFace(Gl.GL_CW);
		else 
			Gl.glFrontFace(Gl.GL_CCW);
		
		if (_cullFace)  
			Gl.glEnable(Gl.GL_CULL_FACE);
		else  
			Gl.glDisable(Gl.GL_CULL_FACE);
		
		if (_blend)  {
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
		}
		else  
			Gl.glDisable(Gl.GL_BLEND);

		if (_model != null) {
			Hashtable fieldValues = new Hashtable();
			fieldValues["fillPolygons"] = _fillPolygons;
			_model.setTime(animationAbsoluteTime);
			_model.drawUsingOpenGL(fieldValues);
		}

		// Blending and culling are switched off before the helper geometry, so the box and plane
		// draw whatever the model flags were.
		Gl.glDisable(Gl.GL_BLEND);
		Gl.glDisable(Gl.GL_CULL_FACE);

		Extents e = extents();

		// Two rectangles at zMin and zMax joined by four edges outline the box of the extents.
		if (_drawBoundingBox) 
		{
			setupDefaultMaterial();
			Gl.glBegin(Gl.GL_LINE_LOOP);
				Gl.glVertex3d(e.xMin, e.yMin, e.zMin);
				Gl.glVertex3d(e.xMax, e.yMin, e.zMin);
				Gl.glVertex3d(e.xMax, e.yMax, e.zMin);
				Gl.glVertex3d(e.xMin, e.yMax, e.zMin);
			Gl.glEnd();
			Gl.glBegin(Gl.GL_LINE_LOOP);
				Gl.glVertex3d(e.xMin, e.yMin, e.zMax);
				Gl.glVertex3d(e.xMax, e.yMin, e.zMax);
				Gl.glVertex3d(e.xMax, e.yMax, e.zMax);
				Gl.glVertex3d(e.xMin, e.yMax, e.zMax);
			Gl.glEnd();
			Gl.glBegin(Gl.GL_LINES);
				Gl.glVertex3d(e.xMin, e.yMin, e.zMin); 
				Gl.glVertex3d(e.xMin, e.yMin, e.zMax);
				Gl.glVertex3d(e.xMax, e.yMin, e.zMin); 
				Gl.glVertex3d(e.xMax, e.yMin, e.zMax);
				Gl.glVertex3d(e.xMax, e.yMax, e.zMin); 
				Gl.glVertex3d(e.xMax, e.yMax, e.zMax);
				Gl.glVertex3d(e.xMin, e.yMax, e.zMin); 
				Gl.glVertex3d(e.xMin, e.yMax, e.zMax);
			Gl.glEnd();
		}

		// A quad in the x = 0 plane spanning the y and z extents.
		if (_drawPlane)  
		{
			setupDefaultMaterial();
			Gl.glNormal3f(1.0f, 0.0f, 0.0f);
			if (_reverseNormal)
				Gl.glNormal3f(-1.0f, 0.0f, 0.0f);
			Gl.glBegin(Gl.GL_POLYGON);
				Gl.glVertex3d(0, e.yMin, e.zMin);
				Gl.glVertex3d(0, e.yMax, e.zMin);
				Gl.glVertex3d(0, e.yMax, e.zMax);
				Gl.glVertex3d(0, e.yMin, e.zMax);
			Gl.glEnd();
		}
	}

	/// <summary>
	/// Sets the fixed GL state the view relies on (depth test, normalised normals, smooth shading,
	/// counter-clockwise front faces) and the initial clear colour, light and material.
	/// </summary>
	public void prepareOpenGL() {
		Gl.glEnable(Gl.GL_DEPTH_TEST);
		Gl.glEnable(Gl.GL_NORMALIZE);

		Gl.glShadeModel(Gl.GL_SMOOTH);
		Gl.glEnable(Gl.GL_CULL_FACE);
		Gl.glFrontFace(Gl.GL_CCW);
		Gl.glPolygonOffset(1.0f, 1.0f);

		float[] rgba = rgbaForColor(_clearColor);
		Gl.glClearColor(rgba[0], rgba[1], rgba[2], rgba[3]);

		updateLighting();
		setupDefaultMaterial();
		createHelpString();
		createMessageString();
	}

	/// <summary>
	/// Scales each byte channel to 0..1, e.g. 255 becomes 1.0 and 128 becomes about 0.502.
	/// </summary>
	float[] rgbaForColor(Color c) {
		float[] rgba = new float[4];
		rgba[0] = c.R / 255.0f;
		rgba[1] = c.G / 255.0f;
		rgba[2] = c.B / 255.0f;
		rgba[3] = c.A / 255.0f;
		return rgba;
	}
	
	/// <summary>
	/// Converts the light angles from degrees to radians and places the light on a sphere, with
	/// theta measured from +y and phi turning in the xz plane. Example: phi 0 and theta 90 give
	/// (1000, 0, 0). A w of 0 makes it a directional light. The position is set under an identity
	/// modelview, so it stays fixed relative to the viewer as the model rotates.
	/// </summary>
	public void updateLighting() {
		if (_useLight) 
		{
			Gl.glEnable(Gl.GL_LIGHTING);
			Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_AMBIENT,  rgbaForColor(_ambientColor));
			Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_DIFFUSE,  rgbaForColor(_diffuseColor));
			Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_SPECULAR, rgbaForColor(_specularColor));
			Gl.glEnable(Gl.GL_LIGHT0);
			Gl.glLightModeli(Gl.GL_LIGHT_MODEL_LOCAL_VIEWER, Gl.GL_TRUE);

			double distance = 1000.0;
			double phi = 0.017453292519943295 * _lightPhi;
			double theta = 0.017453292519943295 * _lightTheta;
			double costheta = Math.Cos(theta);
			double sintheta = Math.Sin(theta);
			double cosphi = Math.Cos(phi);
			double sinphi = Math.Sin(phi);
			float[] position = new float[]{(float)(distance*sintheta*cosphi),(float)(distance*costheta),(float)(distance*sintheta*sinphi),0};

			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_POSITION, position);
			Gl.glPopMatrix();
		}
		else 
			Gl.glDisable(Gl.GL_LIGHTING);
	}

	public void modelChanged() {
		setNeedsDisplay(true);
	}

	/// <summary>
	/// With GL_COLOR_MATERIAL on, later glColor calls drive ambient and diffuse for both faces. The
	/// red set here therefore only lasts until the model sets its own colour. Emission is black and
	/// front shininess is 32.
	/// </summary>
	public void setupDefaultMaterial()
	{
		float[] ambientMat = new float[]{0.0f, 0.0f, 0.0f, 1.0f};
		float[] diffuseMat = new float[]{1.0f, 0.0f, 0.0f, 1.0f};

		// default material
		Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_AMBIENT_AND_DIFFUSE, diffuseMat);
		Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SPECULAR, diffuseMat);
		Gl.glColor4f(diffuseMat[0], diffuseMat[1], diffuseMat[2], diffuseMat[3]);
		Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_EMISSION, ambientMat);
		Gl.glMaterialfv(Gl.GL_BACK,  Gl.GL_EMISSION, ambientMat);
		Gl.glEnable(Gl.GL_COLOR_MATERIAL);
		Gl.glColorMaterial(Gl.GL_FRONT_AND_BACK, Gl.GL_AMBIENT_AND_DIFFUSE);

		float[] shininess = new float[]{32.0f};
		Gl.glMaterialfv(Gl.GL_FRONT, Gl.GL_SHININESS, shininess);
	}

	
	public void reshape() {
		resizeGL();
	}

	public void update() {
		_msgTime = getElapsedTime();
	}

	/// <summary>
	/// Resets the revolution settings to a full turn of 16 segments and the user range and depth to
	/// [-1,1].
	/// </summary>
	public void initWithFrame(NSRect frameRect) {
		_mouseIsDown = false;
		_numberOfSegmentsPerRevolution = 16;
		_phiMin = 0.0;
		_phiMax = 360.0;
		xMin = -1.0;
		xMax = 1.0;
		yMin = -1.0;
		yMax = 1.0;
		zMinMin = -1.0;
		zMaxMax = 1.0;
	}
	
	/// <summary>
	/// The timer must exist before restoreDefaultFlags runs, because setIsAnimated(false) sets
	/// _timer.Enabled.
	/// </summary>
	public void initialize() {
		setStartTime();

		rVel[0] = 0.3;
		rVel[1] = 0.1;
		rVel[2] = 0.2;
		rAccel[0] = 0.003;
		rAccel[1] = -0.005;
		rAccel[2] = 0.004;
		time = CFAbsoluteTimeGetCurrent();
		_timer = new System.Timers.Timer(1000.0 / 30.0);
		_timer.SynchronizingObject = this;
		_timer.Elapsed += new ElapsedEventHandler(animationTimer);

		// arbitrarily chosen viewing position
		worldRotation[0] = 300.0;
		worldRotation[1] = 0.61; 
		worldRotation[2] = 0.21;
		worldRotation[3] = 0.76;

		// L: arbitrarily chosen light position
		setLightPhi(275.0);
		setLightTheta(289.0);

		restoreDefaultColors(this);
		restoreDefaultFlags(this);
	}

	public void restoreDefaultColors(object sender) {
		setClearColor(Color.Black); 
		setAmbientColor(Color.Black);
		setDiffuseColor(Color.White);
		setSpecularColor(Color.White);
		setNeedsDisplay(true);
	}
	
	public void restoreDefaultFlags(object sender) {
		setUseLight(true);
		setFillPolygons(true);
		setClockwiseIsFront(false);
		setCullFace(false);
		setReverseNormal(false);
		setIsAnimated(false);
		setDrawsInfo(false);
		setDrawAlsoReversed(true);
		setDrawBoundingBox(false);
		setBlend(false);
		setUseAntialiasing(true);
		setNeedsDisplay(true);
	}
	
	public void restoreFullRevolved(object sender) {
		setPhiMin(0);
		setPhiMax(360);
	}

	public void setClearColor(Color newClearColor) {
		_clearColor = newClearColor;
		setNeedsDisplay(true);
	}

	public Color clearColor() {
		return _clearColor;
	}
	
	public void setAmbientColor(Color newAmbientColor) {
		_ambientColor = newAmbientColor;
		setNeedsDisplay(true);
	}

	public void setDiffuseColor(Color newDiffuseColor) {
		_diffuseColor = newDiffuseColor;
		setNeedsDisplay(true);
	}

	public void setSpecularColor(Color newSpecularColor) {
		_specularColor = newSpecularColor;
		setNeedsDisplay(true);
	}

	/// <summary>
	/// Small steps move the visible range by 10% of its width and large steps by a full width. The
	/// range is clamped at the world bounds while keeping its width. Thumb moves treat NewValue as
	/// a percentage, e.g. world [-2,2] with width 1 gives 3 units of travel, so NewValue 50 gives
	/// [-0.5, 0.5]. The window is refit only if the range actually changed.
	/// </summary>
	public void horizontalScrollAction(ScrollBar scroller, ScrollEventArgs scrollEvent) {
		double dx = xMax - xMin;
		double dX = xMaxMax - xMinMin;
			
		double oldXMin = xMin;
		double oldXMax = xMax;

		switch (scrollEvent.Type) {
			case ScrollEventType.SmallIncrement:
				xMax += 0.1 * dx;
				if (xMax > xMaxMax)
					xMax = xMaxMax;
				xMin = xMax - dx;
				adjustHorizontalScroller(scroller);
				break;

			case ScrollEventType.SmallDecrement:
				xMin -= 0.1 * dx;
				if (xMin < xMinMin) 
					xMin = xMinMin;
				xMax = xMin + dx;
				adjustHorizontalScroller(scroller);
				break;

			case ScrollEventType.LargeIncrement:
				xMax += dx;
				if (xMax > xMaxMax)
					xMax = xMaxMax;
				xMin = xMax - dx;
				adjustHorizontalScroller(scroller);
				break;

			case ScrollEventType.LargeDecrement:
				xMin -= dx;
				if (xMin < xMinMin) 
					xMin = xMinMin;
				xMax = xMin + dx;
				adjustHorizontalScroller(scroller);
				break;

			case ScrollEventType.ThumbPosition:
				xMin = xMinMin + (dX - dx) * scrollEvent.NewValue / 100.0;
				xMax = xMin + dx;
				break;

			default:
				break;
		}

		if (xMin != oldXMin || xMax != oldXMax) 
			adjustWindow();
	}

	/// <summary>
	/// The inverse of the thumb mapping in horizontalScrollAction. When the visible width covers
	/// the whole world the bar is disabled, which also avoids dividing by zero travel.
	/// </summary>
	public void adjustHorizontalScroller(ScrollBar scroller)
	{
		if (scroller == null) 
			return;

		double dx = xMax - xMin;
		double dX = xMaxMax - xMinMin;

		if (dx < dX) {
			scroller.Enabled = true;
			scroller.Value = (int)(100.0 * (xMin - xMinMin) / (dX - dx));
		}
		else		
			scroller.Enabled = false;
	}

	public void setReverseVerticalScrollAction(bool newReverseVerticalScrollAction) {
		_reverseVerticalScrollAction = newReverseVerticalScrollAction;
    }

	/// <summary>
	/// In the default direction an increment moves the view down (yMin falls) and the thumb
	/// percentage is measured down from yMaxMax, matching a bar whose value grows downward. The
	/// reverse setting swaps this and measures up from yMinMin. Example, default: world [-2,2],
	/// visible height 1, NewValue 0 gives yMax 2 and yMin 1.
	/// </summary>
	public void verticalScrollAction(ScrollBar scroller, ScrollEventArgs scrollEvent) {
		double dy = yMax - yMin;	// y range of picture
		double dY = yMaxMax - yMinMin;	// y range of world
			
		double oldYMax = yMax;
		double oldYMin = yMin;

		if (!_reverseVerticalScrollAction) 
		{
			switch (scrollEvent.Type) {
				case ScrollEventType.SmallDecrement:
					yMax += 0.1 * dy;
					if (yMax > yMaxMax)
						yMax = yMaxMax;
					yMin = yMax - dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.SmallIncrement:
					yMin -= 0.1 * dy;
					if (yMin < yMinMin) 
						yMin = yMinMin;
					yMax = yMin + dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.LargeDecrement:
					yMax += dy;
					if (yMax > yMaxMax)
						yMax = yMaxMax;
					yMin = yMax - dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.LargeIncrement:
					yMin -= dy;
					if (yMin < yMinMin) 
						yMin = yMinMin;
					yMax = yMin + dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.ThumbPosition:
					yMax = yMaxMax - (dY - dy ) * scrollEvent.NewValue / 100.0;
					yMin = yMax - dy;
					break;

				default:
					break;
			}
		}
		else 
		{
			/********* reverse direction *************/
			switch (scrollEvent.Type) 
			{
				case ScrollEventType.SmallIncrement:
					yMax += 0.1 * dy;
					if (yMax > yMaxMax)
						yMax = yMaxMax;
					yMin = yMax - dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.SmallDecrement:
					yMin -= 0.1 * dy;
					if (yMin < yMinMin) 
						yMin = yMinMin;
					yMax = yMin + dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.LargeIncrement:
					yMax += dy;
					if (yMax > yMaxMax)
						yMax = yMaxMax;
					yMin = yMax - dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.LargeDecrement:
					yMin -= dy;
					if (yMin < yMinMin) 
						yMin = yMinMin;
					yMax = yMin + dy;
					adjustVerticalScroller(scroller);
					break;

				case ScrollEventType.ThumbPosition:
                    yMin = yMinMin + (dY - dy) * scrollEvent.NewValue / 100.0;
					yMax = yMin + dy;
					break;

				default:
					break;
			}
		}

		if (yMin != oldYMin || yMax != oldYMax) 
			adjustWindow();
	}
					
	/// <summary>
	/// Must use the same direction flag as verticalScrollAction so the thumb lands where the last
	/// scroll left the range.
	/// </summary>
	public void adjustVerticalScroller(ScrollBar scroller) {
		if (scroller == null) 
			return;
		
		double dy = yMax - yMin;
		double dY = yMaxMax - yMinMin;
		
		if (dy < dY) {
			scroller.Enabled = true;

			if (!_reverseVerticalScrollAction) 
				scroller.Value = (int)(100.0 * (yMaxMax - yMax) / (dY - dy));
			else 
				scroller.Value = (int)(100.0 * (yMin - yMinMin) / (dY - dy));
		}
		else		
			scroller.Enabled = false;
	}

	/// <summary>
	/// Moves the range and grows the world bounds to contain it, so the scroll bars can still
	/// represent the new position.
	/// </summary>
	public void shiftBy(NSPoint delta) {
		double deltaX = delta.x;
		double deltaY = delta.y;
		
		xMin += deltaX;
		xMax += deltaX;
		yMin += deltaY;
		yMax += deltaY;

		if (xMax > xMaxMax)
			xMaxMax = xMax;
		if (xMin < xMinMin)
			xMinMin = xMin;
		if (yMax > yMaxMax)
			yMaxMax = yMax;
		if (yMin < yMinMin)
			yMinMin = yMin;
		
		adjustWindow();
		adjustHorizontalScroller(_hScroller);
		adjustVerticalScroller(_vScroller);
	}

	public Extents extents() {
		if (_model != null)
			return _model.extents();
		else
			return new Extents(100.0);
	}

	/// <summary>
	/// Zooming in takes the rectangle as the new range; FindGoodWindow restores the aspect later.
	/// Zooming out scales the range by the larger range/rectangle ratio about the rectangle centre.
	/// Example: range [-1,1], rectangle [0,0.5] gives ratio 4, centre 0.25, and a new x range of
	/// [4*(-1.25), 4*0.75] = [-5,3]. An empty range or rectangle leaves everything unchanged.
	/// </summary>
	public void zoom(NSRect r, bool zoomOut) {
		double xBegin = r.origin.x;
		double xEnd = xBegin + r.size.width;
		double yBegin = r.origin.y;
		double yEnd = yBegin + r.size.height;

		if (zoomOut) {
			double xAverage = 0.5 * (xMax + xMin);
			double yAverage = 0.5 * (yMax + yMin);
			double dx = xMax - xMin;
			double dy = yMax - yMin;
			double xMiddle = 0.5 * (xBegin + xEnd);
			double yMiddle = 0.5 * (yBegin + yEnd);
			double Dx = xEnd - xBegin;
			double Dy = yEnd - yBegin;

			if (dx == 0.0 || dy == 0.0 || Dx == 0.0 || Dy == 0.0)  
				return;

			double dratio = dx / Dx;
			double ratio = dy / Dy;
			double aratio;

			if (dratio > ratio)  
				aratio = dratio; 
			else 
				aratio = ratio;

			xMin = xAverage + aratio * (xMin - xMiddle);
			xMax = xAverage + aratio * (xMax - xMiddle);
			yMin = yAverage + aratio * (yMin - yMiddle);
			yMax = yAverage + aratio * (yMax - yMiddle);
		}
		else {
			xMin = xBegin;
			xMax = xEnd;
			yMin = yBegin;
			yMax = yEnd;
		}

		adjustWindow();
		adjustHorizontalScroller(_hScroller);
		adjustVerticalScroller(_vScroller);
	}

	/// <summary>
	/// Builds a rectangle from the current window scaled about p, so p keeps its relative place.
	/// Example: window x [-2,2], p.x = 1, scale 0.5 gives x from -0.5 to 1.5.
	/// </summary>
	public void zoomOn(NSPoint p, double scale, bool zoomOut) {
		double URX = p.x + scale * (xMinWindow - p.x);
		double ULX = p.x + scale * (xMaxWindow - p.x);
		double URY = p.y + scale * (yMinWindow - p.y);
		double ULY = p.y + scale * (yMaxWindow - p.y);
		NSRect r = new NSRect();
		r.origin.x = URX;
		r.origin.y = URY;
		r.size.width = ULX - URX;
		r.size.height = ULY - URY;
		zoom(r, zoomOut);
	}

	public double zoomToFitScaleFactor()
	{
		return 1.0;
	}
	
	/// <summary>
	/// Centres the view on the middle of the extents and takes r as the distance from that centre
	/// to the max corner. The cube from -r to r in x, y and z then holds the model in any rotation,
	/// and it becomes the visible range, the world bounds and the depth range. Example: extents
	/// [0,2] on every axis give centre (1,1,1) and r = sqrt(3), about 1.732.
	/// </summary>
	public void zoomToFit(object sender) {
		Extents e = extents();
		worldCenter[0] = 0.5 * (e.xMin + e.xMax);
		worldCenter[1] = 0.5 * (e.yMin + e.yMax);
		worldCenter[2] = 0.5 * (e.zMin + e.zMax);

		double xRange = Math.Abs(e.xMax - worldCenter[0]);
		double yRange = Math.Abs(e.yMax - worldCenter[1]);
		double zRange = Math.Abs(e.zMax - worldCenter[2]);
		double r  = Math.Sqrt(xRange*xRange+yRange*yRange+zRange*zRange);

		e.xMin = -r;
		e.xMax = r;
		e.yMin = -r;
		e.yMax = r;
		e.zMin = -r;
		e.zMax = r;

		double f = zoomToFitScaleFactor();
		xMin = f * e.xMin;
		xMax = f * e.xMax;
		yMin = f * e.yMin;
		yMax = f * e.yMax;

		xMinMin = e.xMin;
		xMaxMax = e.xMax;
		yMinMin = e.yMin;
		yMaxMax = e.yMax;
		zMinMin = e.zMin;
		zMaxMax = e.zMax;

		adjustWindow();
		adjustHorizontalScroller(_hScroller);
		adjustVerticalScroller(_vScroller);
	}

	public void orient(object sender) {

	}
	
	/// <summary>
	/// Clears the accumulated auto-rotation so the new world orientation is seen unmodified.
	/// </summary>
	void resetRotation()
	{
		Trackball.clearRotationTrackball(objectRotation);
		setNeedsDisplay(true);
	}

	public void orientXY(object sender) {
		if (_model != null)
			_model.viewChanging();
		worldRotation[0] = 0.0;
		worldRotation[1] = 1.0;
		worldRotation[2] = 0.0;
		worldRotation[3] = 0.0;
		resetRotation();
	}		

	public void orientYZ(object sender) {
		if (_model != null)
			_model.viewChanging();
		// A 120 degree turn about a main diagonal permutes the three axes cyclically; the two
		// diagonals used here turn opposite ways.
		worldRotation[0] = 120.0;
		worldRotation[1] = -1.0;
		worldRotation[2] = -1.0;
		worldRotation[3] = -1.0;
		resetRotation();
	}

	public void orientZX(object sender) {
		if (_model != null)
			_model.viewChanging();
		worldRotation[0] = 120.0;
		worldRotation[1] = 1.0;
		worldRotation[2] = 1.0;
		worldRotation[3] = 1.0;
		resetRotation();
	}
	
	public void orientXZ(object sender) {
		worldRotation[0] = -90.0;
		worldRotation[1] = 1.0;
		worldRotation[2] = 0.0;
		worldRotation[3] = 0.0;
		resetRotation();
	}
	
	public void orientZY(object sender) {
		if (_model != null)
			_model.viewChanging();
		worldRotation[0] = 90.0;
		worldRotation[1] = 0.0;
		worldRotation[2] = 1.0;
		worldRotation[3] = 0.0;
		resetRotation();
	}

	public void orientYX(object sender) {
		if (_model != null)
			_model.viewChanging();
		worldRotation[0] = 180.0;
		worldRotation[1] = -1.0;
		worldRotation[2] = -1.0;
		worldRotation[3] = 0.0;
		resetRotation();
	}
	
	/// <summary>
	/// Steps through the six orientations in order and wraps back to the first after the sixth.
	/// </summary>
	public void turnAction(object sender) {
		switch(turnIndex) {
			case 0: orientXY(sender); break;
			case 1: orientYZ(sender); break;
			case 2: orientZX(sender); break;
			case 3: orientXZ(sender); break;
			case 4: orientZY(sender); break;
			case 5: orientYX(sender); break;
		}
		turnIndex++;
		if (turnIndex > 5)
			turnIndex = 0;
	}

	public void copy(object sender) {
	}

	/// <summary>
	/// Static, shared by all views: the last pan position, written by panMouseDown and advanced by
	/// mousePan.
	/// </summary>
	static NSPoint oldLocation = new NSPoint();
	/// <summary>
	/// True only while pick redraws the scene for selection.
	/// </summary>
	bool gSelectionMode;
	
	/// <summary>
	/// Loads a projection covering plus or minus 4 pixels around the point, redraws in GL_SELECT
	/// mode, and reads back the hit records (name count, min z, max z, names). It keeps the first
	/// name of the record with the smallest min z; a best name of 0 counts as none and is replaced.
	/// With no hits, or -1 on overflow, the loop does not run and 0 is returned. The normal
	/// projection is restored at the end.
	/// </summary>
	public int pick(NSPoint hitPt)
	{
		int[] selectBuf = new int[selectionBufferLength];
		int hits;
		
		hitPt = userPointForViewPoint(hitPt);
		double mouseX = hitPt.x;
		double mouseY = hitPt.y;

		Gl.glSelectBuffer(selectionBufferLength, selectBuf);
		Gl.glRenderMode(Gl.GL_SELECT);
		Gl.glInitNames();
		Gl.glPushName(0);

		Gl.glMatrixMode(Gl.GL_PROJECTION);
		Gl.glLoadIdentity();
		
		double magnifyX = 4.0 * gPixelX;
		double magnifyY = 4.0 * gPixelY;

		Gl.glOrtho(mouseX - magnifyX, mouseX + magnifyX, mouseY - magnifyY, mouseY + magnifyY, zMinMin, zMaxMax);
		Gl.glMatrixMode(Gl.GL_MODELVIEW);
		Gl.glLoadIdentity();
		updateModelView();
		
		gSelectionMode = true;
		bool cullFaceSave = _cullFace;
		bool clockwiseIsFrontSave = _clockwiseIsFront;
		// The winding is inverted only for this selection pass and put back straight after it.
		_clockwiseIsFront = !_clockwiseIsFront;
		drawContent();
		_cullFace = cullFaceSave;
		_clockwiseIsFront = clockwiseIsFrontSave;
		gSelectionMode = false;
		hits = Gl.glRenderMode(Gl.GL_RENDER);
	
		// reverses the above operation to end up with OpenGL in render mode
		// "If since the last call to this function, there have been too many hits to record, 
		// the overflow bit in the feedback buffer (for GL_FEEDBACK) or the selection buffer 
		// (for GL_SELECT) is set, and -1 is returned."

		int ptr  = 0;
		int obj = 0;
		int obj_z = 0;
		uint obj_z_min = 0;
		int names;
		uint z1, z2;
		for (int i = 0; i < hits; i++) 
		{
			names = selectBuf[ptr++];
			z1 = (uint)selectBuf[ptr++];
			z2 = (uint)selectBuf[ptr++];
			for (int j = 0; j < names; j++) 
			{
				obj = selectBuf[ptr++];
				if (j == 0) 
				{
					if (obj_z == 0 || z1 < obj_z_min) 
					{
						obj_z = obj;
						obj_z_min = z1;
					}
				}
			}
		}
		
		updateProjection();
		setNeedsDisplay(true);
		return obj_z; // the object in the selection buffer that has the minimum distance to the camera.
	}
	
	/// <summary>
	/// Lets the model switch its drawing mode and, when it ends up coaxial, turns the view to the
	/// XZ orientation.
	/// </summary>
	public void toggleDrawingMode(object sender)
	{
		_model.toggleDrawingMode(sender);
		if (_model._drawingModeIsCoaxial)
			orientXZ(this);
	}

	/// <summary>
	/// Copies the framebuffer as BGR bytes into a 24-bit bitmap. OpenGL rows run bottom-up, so the
	/// image is flipped vertically; Rotate180FlipX amounts to a vertical flip. GDI+ pads rows to 4
	/// bytes, which matches OpenGL's default pack alignment.
	/// </summary>
	public System.Drawing.Bitmap GrabScreenshot()
	{
		// create a new bitmap.
        System.Drawing.Bitmap bitmap;
        Size size = ClientSize;
        bitmap = new Bitmap(size.Width, ClientSize.Height);
        

		// lock the bitmap's bits.
		System.Drawing.Imaging.BitmapData data = bitmap.LockBits(ClientRectangle,
			System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

		// read in the pixels
		Gl.glReadPixels(0, 0, ClientSize.Width, ClientSize.Height, Gl.GL_BGR_EXT, Gl.GL_UNSIGNED_BYTE, data.Scan0);

		// unlock the bitmap
		bitmap.UnlockBits(data);

		// the image is upside down, flip it
		bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);

		return bitmap;
	}

    private void InitializeComponent()
    {
        this.SuspendLayout();
		// 
		// BasicOpenGLView
		// 
        this.Name = "BasicOpenGLView";
        this.ResumeLayout(false);
    }
}
