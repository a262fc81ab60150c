/*
 * A Windows Forms control that shows content in a user coordinate system and lets the mouse zoom
 * and pan it. Three sets of bounds drive it: the requested window (_xMin.._yMax), the outer limits
 * (_xMinMin.._yMaxMax) that zooms and pans keep around it, and the drawing window
 * (_xMinWindow.._yMaxWindow) built from the requested one and widened on one axis when scaling is
 * isotropic. zoom, zoomOn, zoomToFit and shiftBy change the requested window and then call
 * adjustWindow, which rebuilds the drawing window and the per-pixel size and invalidates the
 * control. OnPaint stores the Graphics, maps the drawing window onto the control with a transform,
 * and calls drawContent before outlining the three sets of bounds. The shadowMouse events go to
 * the zoom or select handlers by mouse mode, the right button always pans, and the drag state
 * lives in static fields that every instance shares.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

public class ZoomView : DragoutImageView {
    public const int kMouseModeSelect = 0;
    public const int kMouseModeZoom = 1;
    public const int kMouseModePan = 2;

    /// <summary>
    /// Holds the Graphics of the paint in progress and is set only in OnPaint, so
    /// setupTransformation, drawRect and drawContent work only while a paint is running.
    /// </summary>
    protected	Graphics  _graphics;
    private	Pen _pen;
    private		Color	_clearColor;
    /// <summary>
    /// Is true only inside setNeedsDisplay, which invalidates at once and clears it again.
    /// </summary>
    private bool	_needsDisplay;
    private object hScroller, vScroller;

    /// <summary>
    /// When _shiftPin is true, shiftBy clamps the window inside the outer limits; when false,
    /// shiftBy grows the outer limits to follow the window.
    /// </summary>
    private bool	_shiftPin,
        _reverseVerticalScrollAction;

    protected double	_xMin,
            _xMax,
            _yMin,
            _yMax,
            _xMinMin,	// A minimum that goes with out zooms and pans.  This is useable as a xMin, xMax being as zoomed out as we get.
            _xMaxMax,	// A maximum that goes with out zooms and pans.  This is useable as a xMax.
            _yMinMin,	// "y" counterpart
            _yMaxMax;	// "y" counterpart

    // These _XxxxWindow variables, are the window as the drawing code perceives it.  This will differ from the _Xxxx variables above
    // if the display has "Force Isotropic Scaling" turned on.  
    private double	_xMinWindow,
            _xMaxWindow,
            _yMinWindow,
            _yMaxWindow;
    /// <summary>
    /// User units covered by one pixel on each axis, set by updatePixelScaleForBounds. Drawing code
    /// uses gPixelX as a pen width because the transform scales pens too, so the lines come out
    /// about one pixel wide.
    /// </summary>
    public double	gPixelX,
            gPixelY;
    private double	_xMouse,
            _yMouse;
    private bool	_mouseValid;

    protected bool _isotropic;		// Force scaling to be isotropic

    /// <summary>
    /// Pixels per user unit, applied to both axes in setupTransformation.
    /// </summary>
    private double	_scaleFactor;

    private bool	_useImageCalibration;
    private double	_imageCalibrationZ,
        _imageCalibrationY,
        _imageCalibrationL,
        _imageCalibrationH,
        _imageCalibrationV,
        _imageCalibrationN;

    // Zoom and selection rectangle stuff
    protected static bool drawZoomRect = false;
    /// <summary>
    /// zoomRect and drawZoomRect are static, so a zoom drag in one ZoomView appears in the paint of
    /// every ZoomView.
    /// </summary>
    protected static NSRect zoomRect = new NSRect();
    /// <summary>
    /// Mouse positions for pan and zoom drags, in view coordinates (oldLocation, startLocation,
    /// endLocation) or user coordinates (p0, p1). They are static and shared by all instances.
    /// </summary>
    private static NSPoint	oldLocation = new NSPoint(),
        startLocation = new NSPoint(),
        endLocation = new NSPoint(),
        p0 = new NSPoint(),
        p1 = new NSPoint();

    private float[] rgbaForColor(Color c) {
        // Returns the color as a float[4] rgba array
		
        float[] f = new float[4];
        // Each 0..255 channel is scaled to 0..1, so an opaque white comes out as {1, 1, 1, 1}.
        f[0] = (float)c.R / 255.0f;
        f[1] = (float)c.G / 255.0f;
        f[2] = (float)c.B / 255.0f;
        f[3] = (float)c.A / 255.0f;
        return f;
    }

    public ZoomView() {
		
        // The order matters: the designer setup runs first, then the defaults from initWithFrame,
        // then zoomToFit, which needs bounds() to give the control's size. zoomToFit and extents
        // are virtual, so a subclass's overrides run here, before that subclass's own constructor
        // body.
        InitializeComponent();
        initWithFrame(bounds());
        _clearColor = Color.Black;
        zoomToFit(this);
    }

    protected override void OnPaint(PaintEventArgs pe) {
        base.OnPaint (pe);
        _graphics = pe.Graphics;
        // A new pen is made for each paint, one pixel wide in user units.
        _pen = new Pen(Brushes.Black, (float)gPixelX);

        drawRect(bounds());
    }

    protected override void OnResize(EventArgs e) {
        base.OnResize (e);
       // A new size changes the isotropic widening and the per-pixel size, so the drawing window
       // is rebuilt before the repaint.
       adjustWindow();
        Invalidate();
    }

    /// <summary>
    /// Widens one axis of the given window so that a unit spans the same number of pixels on both
    /// axes. Example: width 400, height 200, x and y both 0..10 give 40 and 20 pixels per unit, so
    /// x grows about its middle 5 by a factor of 2 to -5..15, and both axes then show 20 pixels per
    /// unit.
    /// </summary>
    static void FindGoodWindow(double width, double height,
        double xMin, double xMax, double yMin, double yMax,
        out double x1, out double x2, out double y1, out double y2)
    {
        x1 = xMin;
        x2 = xMax;
        y1 = yMin;
        y2 = yMax;
        double xRange = x2 - x1;
        double yRange = y2 - y1;
        double pixelAspectRatio;
        // A zero range on an axis counts as 1 pixel per unit, which avoids dividing by zero.
        if (xRange != 0) {
            pixelAspectRatio = width / xRange;
        } else {
            pixelAspectRatio = 1.0;
        }
        double regionAspectRatio;
        if (yRange != 0) {
            regionAspectRatio = height / yRange;
        }
        else {
            regionAspectRatio = 1.0;
        }
		
        if (pixelAspectRatio > regionAspectRatio) {
            double middle = 0.5 * (x2 + x1);
            double halfDiff = 0.5 * (x2 - x1);
            halfDiff *= pixelAspectRatio / regionAspectRatio;
            // When the range on the widened axis is zero, it becomes a span of 2 (half-width 1)
            // around the middle so the window never collapses.
            if (halfDiff == 0.0) halfDiff = 1.0;
            x1 = middle - halfDiff;
            x2 = middle + halfDiff;
        }
        else {
            double middle = 0.5 * (y2 + y1);
            double halfDiff = 0.5 * (y2 - y1);
            halfDiff *= regionAspectRatio / pixelAspectRatio;
            if (halfDiff == 0.0) halfDiff = 1.0;
            y1 = middle - halfDiff;
            y2 = middle + halfDiff;
        }
    }

    public override void initWithFrame(NSRect frameRect) {
        base.initWithFrame(frameRect);
        // Defaults: isotropic scaling is on, and the calibration values start at 0, except L at
        // 100 and N at 10.
        _isotropic = true;
        _imageCalibrationZ = _imageCalibrationY = 0;
        _imageCalibrationL = 100.0;
        _imageCalibrationH = _imageCalibrationV = 0;
        _imageCalibrationN = 10.0;
    }

    public bool drawsFocusRing() {
        return false;
    }

    public bool drawsDragRing() {
        return true;
    }

    // setNeedsDisplay
    public virtual void setNeedsDisplay(bool f) {
        // Invalidate only queues a repaint, so the flag is cleared at once and a later call with
        // true queues another one.
        _needsDisplay = f;
        if (_needsDisplay) {
            Invalidate();
            _needsDisplay = false;
        }
    }

    public void setUseImageCalibration(bool newFlag) {
        // Each calibration setter stores its value and repaints, so drawContent sees the change on
        // the next paint.
        _useImageCalibration = newFlag;
        setNeedsDisplay(true);
    }

    public bool useImageCalibration() {
        return _useImageCalibration;
    }

    public void setImageCalibrationZ(double t) {
        _imageCalibrationZ = t;
        setNeedsDisplay(true);
    }

    public void setImageCalibrationY(double t) {
        _imageCalibrationY = t;
        setNeedsDisplay(true);
    }

    public void setImageCalibrationL(double t) {
        _imageCalibrationL = t;
        setNeedsDisplay(true);
    }

    public void setImageCalibrationH(double t) {
        _imageCalibrationH = t;
        setNeedsDisplay(true);
    }

    public void setImageCalibrationV(double t) {
        _imageCalibrationV = t;
        setNeedsDisplay(true);
    }

    public void setImageCalibrationN(double t) {
        _imageCalibrationN = t;
        setNeedsDisplay(true);
    }

    public double imageCalibrationZ() {
        return _imageCalibrationZ;
    }

    public double imageCalibrationY() {
        return _imageCalibrationY;
    }

    public double imageCalibrationL() {
        return _imageCalibrationL;
    }

    public double imageCalibrationH() {
        return _imageCalibrationH;
    }

    public double imageCalibrationV() {
        return _imageCalibrationV;
    }

    public double imageCalibrationN() {
        return _imageCalibrationN;
    }

    public void drawCalibratedBackgroundImage() {
        // becomes a no-op here
    }

    public void drawBackgroundImage() {
        // no-op in this base class, but allow subclasses to write their own.
    }

    public virtual void setupTransformation() {
		
        // Introduce transformation into Graphics class
        // It is imperative that the order of calls is maintained
		
        double xRange = _xMaxWindow - _xMinWindow;
        // The drawing window is used here, not the requested window, so with isotropic scaling the
        // x scale also fits the y axis.
        double yRange = _yMaxWindow - _yMinWindow;
        NSRect r = bounds();
        _scaleFactor = r.size.width / xRange;
        double pixelAspectRatio = r.size.height / yRange;
        // A zero or tiny x range gives an infinite or huge scale, and the scale falls back to 1 in
        // that case.
        if (_scaleFactor > 1e99) _scaleFactor = 1.0;

        // GDI+ prepends each transform by default, so a point goes through these steps in reverse
        // order: it is moved by minus the window centre, then scaled, then moved to the control
        // centre. Example: window x -5..15 on 400 pixels gives scale 20, and the centre x 5 goes
        // to 0, then 0, then pixel 200. The y axis is not flipped, so larger y is lower on screen.
        _graphics.TranslateTransform((float)r.size.width / 2.0f, (float)r.size.height / 2.0f);
        _graphics.ScaleTransform((float)_scaleFactor, (float)_scaleFactor);
        _graphics.TranslateTransform((float)(-(_xMinWindow + _xMaxWindow)) / 2.0f, (float)(-(_yMinWindow + _yMaxWindow)) / 2.0f);
    }

    /// <summary>
    /// Gathers what drawContent needs to know about the view: the pixel width in user units, a
    /// contrasting default colour and the requested window.
    /// </summary>
    public Hashtable contentOptions() {
        Hashtable info = new Hashtable();
        info["pixelWidth"] = gPixelX;
        info["defaultColor"] = colorHavingGoodContrastAgainstBackground();
        info["xMin"] = _xMin;
        info["xMax"] = _xMax;
        info["yMin"] = _yMin;
        info["yMax"] = _yMax;
        return info;
    }

    public Color colorHavingGoodContrastAgainstBackground() {
        Color theColor;
        float[] f = rgbaForColor(_clearColor);
        // A background whose r+g+b is above 1.5 (on a 0..3 scale) gets black, any darker one gets
        // white. The default black background sums to 0 and gets white.
        if (f[0] + f[1] + f[2] > 1.5) theColor = Color.Black; else theColor = Color.White;
        return theColor;		
    }
    // drawRect
    public virtual void drawRect(NSRect rect) {
		
        // The transform must be in place before anything is drawn, so every shape after this is
        // given in user coordinates.
        setupTransformation();
        drawContent(_graphics, contentOptions());
        // The zoom drag rectangle is drawn as a faint black fill with a one-pixel outline, only
        // while drawZoomRect is true.
        if (ZoomView.drawZoomRect) {
            _graphics.FillRectangle(new SolidBrush(Color.FromArgb(25, Color.Black)), zoomRect.Rectangle());
            _graphics.DrawRectangle(new Pen(Brushes.Black, (float)gPixelX), zoomRect.Rectangle());
        }
		
		// Draw out Rectangles
		
		// Cyan window
        NSRect Ext = new NSRect(_xMinWindow, _yMinWindow, _xMaxWindow - _xMinWindow, _yMaxWindow - _yMinWindow);
        // The cyan outline is the drawing window, the full visible area.
        _graphics.DrawRectangle(new Pen(Brushes.Cyan, (float)gPixelX), Ext.Rectangle());
        double xMidPoint = (_xMinWindow + _xMaxWindow) / 2;
        double yMidPoint = (_yMinWindow + _yMaxWindow) / 2;
        double halfWidth  = (_xMaxWindow - _xMinWindow) / 2;
        double halfHeight  = (_yMaxWindow - _yMinWindow) / 2;
        // Dividing the half-sizes by 1.05 gives a second cyan outline about 5% inside the visible
        // area.
        halfWidth /= 1.05;
        halfHeight /= 1.05;

        Ext = new NSRect(xMidPoint - halfWidth, yMidPoint - halfHeight, 2*halfWidth, 2*halfHeight);
        _graphics.DrawRectangle(new Pen(Brushes.Cyan, (float)gPixelX), Ext.Rectangle());
        // A box 40 pixels wide and high, sized through gPixelX and gPixelY, is centred on the
        // window.
        halfWidth =20*gPixelX;
        halfHeight = 20*gPixelY;
        Ext = new NSRect(xMidPoint - halfWidth, yMidPoint - halfHeight, 2*halfWidth, 2*halfHeight);
        _graphics.DrawRectangle(new Pen(Brushes.Black, (float)gPixelX), Ext.Rectangle());
		
		// Green window
        Ext = new NSRect(_xMin, _yMin, _xMax - _xMin, _yMax - _yMin);
        // The green fill and outline show the requested window. With isotropic scaling it can be
        // narrower than the cyan drawing window on one axis.
        _graphics.FillRectangle(new SolidBrush(Color.FromArgb(25, Color.Green)), Ext.Rectangle());
        _graphics.DrawRectangle(new Pen(Brushes.Green, (float)gPixelX), Ext.Rectangle());
		
		// Blue window
        Ext = new NSRect(_xMinMin, _yMinMin, _xMaxMax - _xMinMin, _yMaxMax - _yMinMin);
        // The blue fill and outline show the outer limits that zooms and pans maintain.
        _graphics.FillRectangle(new SolidBrush(Color.FromArgb(25, Color.Blue)), Ext.Rectangle());
        _graphics.DrawRectangle(new Pen(Brushes.Blue,(float)gPixelX), Ext.Rectangle());

    }

    // drawContent
    public virtual void drawContent(Graphics graphics, Hashtable options) {

        // The calibrated background hook runs before the content shapes so that they draw over it.
        if (_useImageCalibration) {
            drawCalibratedBackgroundImage();
        }

        _graphics.DrawEllipse(Pens.Green, new Rectangle(-50, -50, 100, 100));
        _graphics.DrawEllipse(Pens.Green, new Rectangle(0, 20, 5, 5));
    }


    // bounds
    public NSRect bounds() {
        // ClientRectangle's location is always (0, 0). The width and height come from Size, the
        // control's outer size.
        NSRect bounds = new NSRect();
        bounds.origin.x = ClientRectangle.X;	// the control's own coordinates, in which the mouse is given
        bounds.origin.y = ClientRectangle.Y;
        bounds.size.width = Size.Width;
        bounds.size.height = Size.Height;

        return bounds;
    }

    public void updateWindowUserCoordinates() {
        NSRect r = bounds();
        if (_isotropic) 
        {
            // The widened window goes straight into the drawing window fields. The requested
            // window stays unchanged, so later zooms and pans keep working on it.
            FindGoodWindow(r.size.width, r.size.height, _xMin, _xMax, _yMin, _yMax, out _xMinWindow, out _xMaxWindow, out _yMinWindow, out _yMaxWindow);
        } else {
            _xMinWindow = _xMin;
            _xMaxWindow = _xMax;
            _yMinWindow = _yMin;
            _yMaxWindow = _yMax;
        }
        // The per-pixel size has to be recomputed after the drawing window changes, because
        // gPixelX and gPixelY are taken from it.
        updatePixelScaleForBounds(r);
    }

    // adjustWindow
    public void adjustWindow() {
        updateWindowUserCoordinates();
        setNeedsDisplay(true);
    }

    // updatePixelScaleForBounds
    // r is in boundsView OR frame coordinates, which ever is appropriate at the time you call this method.
    public void updatePixelScaleForBounds(NSRect r) {
        // Example: a drawing window 20 units wide on 400 pixels gives 0.05 units per pixel. A zero
        // width or height gives an infinite or NaN value.
        gPixelX = (_xMaxWindow - _xMinWindow) / r.size.width;
        gPixelY = (_yMaxWindow - _yMinWindow) / r.size.height;
    }


    public virtual NSPoint userPointForViewPoint(NSPoint p) {
        NSRect r = bounds();
        NSPoint q = new NSPoint();
        // A linear map from view pixels to the drawing window with no y flip, matching
        // setupTransformation. Example: window x -5..15 on 400 pixels maps pixel 200 to 5.
        q.x = _xMinWindow + (p.x - r.origin.x) * (_xMaxWindow - _xMinWindow) / r.size.width;
        q.y = _yMinWindow + (p.y - r.origin.y) * (_yMaxWindow - _yMinWindow) / r.size.height;
        return q;
    }

    public void shiftBy(NSPoint delta) {
        double shiftX = delta.x;
        double shiftY = delta.y;

        // The delta is in user units and moves the requested window without changing its size.
        _xMin      += shiftX;
        _xMax      += shiftX;
        _yMin      += shiftY;
        _yMax      += shiftY;

        if (_shiftPin) {
            // Pin the window corners so we don't shift an area outside the larger xM, xM limits.
            if (_xMax > _xMaxMax) {
                // For each axis only one side is clamped: max is checked first, and min only when
                // max is inside. The window is moved back against that limit and keeps its width.
                shiftX = _xMax - _xMin;
                _xMax  = _xMaxMax;
                _xMin = _xMax - shiftX;	// preserve the previous size
            }
            else if (_xMin < _xMinMin) {
                shiftX = _xMax - _xMin;
                _xMin  = _xMinMin;
                _xMax = _xMin + shiftX;	// preserve the previous size
            }
            if (_yMax > _yMaxMax) {
                shiftY = _yMax - _yMin;
                _yMax  = _yMaxMax;
                _yMin = _yMax - shiftY;	// preserve the previous size
            }
            else if (_yMin < _yMinMin) {
                shiftY = _yMax - _yMin;
                _yMin  = _yMinMin;
                _yMax = _yMin + shiftY;	// preserve the previous size
            }
        }
        else {
            // Adjust the _XxxxMax and _XxxxMin if we went outside them (when shiftPin == NO)
            if (_xMax > _xMaxMax) { _xMaxMax = _xMax; }
            // Without pinning, the outer limits grow to hold the moved window, so the blue outline
            // follows the pan.
            if (_xMin < _xMinMin) { _xMinMin = _xMin; }
            if (_yMax > _yMaxMax) { _yMaxMax = _yMax; }
            if (_yMin < _yMinMin) { _yMinMin = _yMin; }
        }
        // Rebuilds the drawing window from the moved requested window and repaints.
        adjustWindow();
    }

    public virtual Extents extents() {
        return new Extents(100.0);
    }

    public void zoomInRect(/*in*/ NSRect r) {
        zoom(r, false);
    }

    public void zoomOutRect(/*in*/ NSRect r) {
        zoom(r, true);
    }


    public virtual void zoom(/*in*/ NSRect r, /*in*/ bool zoomOut) {

        // A rectangle with zero width or height leaves the view unchanged.
        if (r.size.width == 0.0 || r.size.height == 0.0) { return; }

        double x1 = r.origin.x, x2 = x1 + r.size.width;
        double y1 = r.origin.y, y2 = y1 + r.size.height;

        double h;
        if (zoomOut)  {
            double oxMid, oyMid, oxRange, oyRange;
            double zxMid, zyMid, zxRange, zyRange;

            oxMid = 0.5 * (_xMax + _xMin); oyMid = 0.5 * (_yMax + _yMin);
            oxRange = _xMax - _xMin; oyRange = _yMax - _yMin;
            zxMid = 0.5 * (x1 + x2); zyMid = 0.5 * (y1 + y2);
            zxRange = x2 - x1; zyRange = y2 - y1;

            // A zero range in the current window or the rectangle would mean dividing by zero, so
            // zooming out stops here.
            if (oxRange == 0.0 || oyRange == 0.0 || zxRange == 0.0 || zyRange == 0.0) {
                return;
            }

            // The larger of the two axis ratios is used for both axes so that the current window
            // ends up at least as small as r in both directions. Example: window x 0..10 and r x
            // 4..6 give ratio 5, so _xMin = 5 + 5*(0-5) = -20 and _xMax = 5 + 5*(10-5) = 30.
            h = oxRange / zxRange;
            double h1 = oyRange / zyRange;
            if (h > h1) h1 = h;

            _xMin = oxMid + h1 * (_xMin - zxMid);
            _xMax = oxMid + h1 * (_xMax - zxMid);
            _yMin = oyMid + h1 * (_yMin - zyMid);
            _yMax = oyMid + h1 * (_yMax - zyMid);
        }
        else {
            // Zooming in makes the requested window exactly r, and isotropic widening happens
            // later in adjustWindow.
            _xMin = x1; _xMax = x2;
            _yMin = y1; _yMax = y2;
        }

        double xxMin, xxMax, yyMin, yyMax;
        Extents extentsToUse = extents();
        xxMin = extentsToUse.xMin;
        xxMax = extentsToUse.xMax;
        yyMin = extentsToUse.yMin;
        yyMax = extentsToUse.yMax;

        // Adjust the outer window so that it stays centered on the extents and contains both
        // the extents and the current _Xxx and _Yyy window.

        double xMid, xRange, yMid, yRange;
        // The outer limits are centred on the extents, and their half-range is the largest of the
        // extents' half-range and the distances from that centre to each edge of the window.
        // Example: extents 0..10 and window -20..30 give centre 5 and half-range 25, so the limits
        // become -20..30.
        xMid = 0.5 * (xxMin + xxMax);
        xRange = xxMax - xMid;
        h = _xMax - xMid; if (h > xRange) xRange = h;
        h = xMid - _xMin; if (h > xRange) xRange = h;
        h = xMid - xxMin; if (h > xRange) xRange = h;
        _xMinMin = xMid - xRange;
        _xMaxMax = xMid + xRange;

        yMid = 0.5 * (yyMin + yyMax);
        yRange = yyMax - yMid;
        h = _yMax - yMid; if (h > yRange) yRange = h;
        h = yMid - _yMin; if (h > yRange) yRange = h;
        h = yMid - yyMin; if (h > yRange) yRange = h;
        _yMinMin = yMid - yRange;
        _yMaxMax = yMid + yRange;

        adjustWindow();
    }

    public void zoomOn(NSPoint p, double scale, bool zoomOut) {

        double xMin, xMax, yMin, yMax;
        // The drawing window is scaled about p, so p stays at the same screen position. A scale of
        // 0.5 halves the span and a scale of 2 doubles it.
        xMin = p.x + scale * (_xMinWindow - p.x);
        xMax = p.x + scale * (_xMaxWindow - p.x);
        yMin = p.y + scale * (_yMinWindow - p.y);
        yMax = p.y + scale * (_yMaxWindow - p.y);
        NSRect r = new NSRect();
        r.origin.x = xMin;
        r.origin.y = yMin;
        r.size.width = xMax - xMin;
        r.size.height = yMax - yMin;
        // Moving on to zoom also applies the empty-rectangle check and recomputes the outer
        // limits.
        zoom(r, zoomOut);
    }

    // In some cases, you don't really want to "zoom to fit" exactly into the enclosing extents, but do it a little bigger (so you don't just see the exact boundaries)
    // You can subclass this method and adjust the scale factor to suit your need.
    public double zoomToFitScaleFactor() {
        // zoomToFit scales the extents about their centre by this value, and 1 fits them exactly.
        return 1.0;
    }

    public virtual void zoomToFit(object sender) {

        Extents extentsToUse = extents();
        
        double sf = zoomToFitScaleFactor();

        // With a factor other than 1 the window is scaled about the extents centre. Example: x
        // extents 0..10 with a factor of 1.1 give -0.5..10.5.
        if (sf != 1.0)
        {
            _xMin = 0.5 * (extentsToUse.xMax + extentsToUse.xMin - sf * (extentsToUse.xMax - extentsToUse.xMin));
            _xMax = 0.5 * (extentsToUse.xMax + extentsToUse.xMin + sf * (extentsToUse.xMax - extentsToUse.xMin));
            _yMin = 0.5 * (extentsToUse.yMax + extentsToUse.yMin - sf * (extentsToUse.yMax - extentsToUse.yMin));
            _yMax = 0.5 * (extentsToUse.yMax + extentsToUse.yMin + sf * (extentsToUse.yMax - extentsToUse.yMin));
        }
        else
        {
            _xMin = extentsToUse.xMin;
            _xMax = extentsToUse.xMax;
            _yMin = extentsToUse.yMin;
            _yMax = extentsToUse.yMax;
        }
        // The outer limits are set to the extents themselves even when the window is scaled past
        // them.
        _xMinMin = extentsToUse.xMin;
        _xMaxMax = extentsToUse.xMax;
        _yMinMin = extentsToUse.yMin;
        _yMaxMax = extentsToUse.yMax;
        adjustWindow();
    }

    // Scroll wheel action for zooming in/out
    public override void scrollWheel(MouseEventArgs theEvent) {
        // One standard wheel notch reports a Delta of 120, which becomes 0.1 here.
        float zoomFactor = theEvent.Delta;

        // Normalize to manageable values
        zoomFactor /= 1200;

        // Forward notches give exp(-0.1), about 0.905, so the span shrinks by about 9.5% around
        // the cursor. Backward notches give about 1.105, and the larger rectangle, applied as a
        // zoom in, widens the view.
        if (zoomFactor != 0) {
            // Construct the point about which we wish to scroll
            NSPoint p = convertPoint(theEvent.Location);
            NSPoint userP = userPointForViewPoint(p);
            zoomOn(userP, Math.Exp(-zoomFactor), false);
        }
    }




    public void mousePan(NSPoint newLocation) {
        // Technically not a zoom function, but an extension of pan.  Invulnerable to subclassing, similar to zoomOnPoint.
        NSPoint p0 = userPointForViewPoint(oldLocation);
        // Both positions become user coordinates, and the shift is their negative difference, so
        // the content follows the cursor. panMouseDown must have set oldLocation first.
        NSPoint p1 = userPointForViewPoint(newLocation);
        NSPoint shift = new NSPoint();
        shift.x = -(p1.x - p0.x); shift.y = -(p1.y - p0.y);
        shiftBy(shift);
        // Storing the new position makes the next drag step measure only its own movement.
        oldLocation = newLocation;
    }

    public void panMouseDown(MouseEventArgs theEvent) {
        // Stores the pan anchor that mousePan measures the first drag step from.
        NSPoint p = convertPoint(theEvent.Location);
        oldLocation = p;
    }

    public void panMouseDragged(MouseEventArgs theEvent) {
        NSPoint p = convertPoint(theEvent.Location);
        mousePan(p);
        setNeedsDisplay(true);
    }

    public void panMouseUp(MouseEventArgs theEvent) {
    }

    public override void shadowMouseDown(MouseEventArgs theEvent) {
        // Only zoom mode goes to the zoom handlers, and every other mode, pan included, goes to
        // the select handlers.
        if (_mouseMode == ZoomView.kMouseModeZoom) {
            zoomMouseDown(theEvent);
        } else {
            selectMouseDown(theEvent);
        }
    }

    public override void shadowMouseUp(MouseEventArgs theEvent) {
        if (_mouseMode == ZoomView.kMouseModeZoom) {
            zoomMouseUp(theEvent);
        } else {
            selectMouseUp(theEvent);
        }
    }

    public override void shadowMouseDragged(MouseEventArgs theEvent) {
        if (_mouseMode == ZoomView.kMouseModeZoom) {
            zoomMouseDragged(theEvent);
        } else {
            selectMouseDragged(theEvent);
        }
    }

    public override void mouseModeStress() {
        // A mouse mode stress in zoom mode resets the view to fit the extents, and other modes
        // ignore it.
        if (_mouseMode == ZoomView.kMouseModeZoom) {
            zoomToFit(this);
        }
    }

    public override int rightMouseMode() { return kMouseModePan; }

    // rightMouseDOwn  // calls panMouseDown:  <- (override this)
    public override void rightMouseDown(MouseEventArgs theEvent) {
        // The right button pans in any mouse mode.
        panMouseDown(theEvent);
    }

    // rightMouseUp    // calls panMouseUp:  <- (override this)
    public override void rightMouseUp(MouseEventArgs theEvent) {
        panMouseUp(theEvent);
        // The pan handling runs before the base class gets the event.
        base.rightMouseUp(theEvent);
    }

    // rightMouseDragged  // calls panMouseDragged:  <- (override this)
    public override void rightMouseDragged(MouseEventArgs theEvent) {
        panMouseDragged(theEvent);
    }

    // "a cursor suitable for the specified mode"
    // Since I subclass this here, I don't have to override this in subclasses.  It will then work in them by default,
    // for any non-zero mouseMode.
    public override Cursor cursorForMouseMode(int mode) {
        // Select mode gets a hand, zoom mode a cross, pan mode a move cursor, and any other mode
        // the arrow.
        Cursor rc;
        switch (mode) {
            case kMouseModeSelect:
                rc = Cursors.Hand;
                break;
            case kMouseModeZoom:
                rc = Cursors.Cross;
                break;
            case kMouseModePan:
                rc = Cursors.NoMove2D;
                break;
            default:
                rc = Cursors.Arrow;
                break;
        }
        return rc;
    }

    public int mouseModeForDeviceIndependentBits(int deviceIndependentBits) {
        // Every input maps to select mode.
        return kMouseModeSelect;
    }


    // select   // Function to "select" a set of objects that lie within a rectangle
    // selectMouseDown will get moused on first point in an envelope for selection.

    public virtual void selectMouseDown(MouseEventArgs theEvent) {
    }

    public virtual void selectMouseDragged(MouseEventArgs theEvent) {
    }

    public virtual void selectMouseUp(MouseEventArgs theEvent) {
    }

    public NSPoint convertPoint(Point p) // Converts a mouse point in control coordinates to an NSPoint
    {
        NSPoint q = new NSPoint();
        // Only the position is copied, with no scaling or flip, so the result is still in view
        // pixels.
        q.x = p.X;
        q.y = p.Y;
        return q;
    }

    public virtual void zoomMouseDown(MouseEventArgs theEvent) {
        startLocation = convertPoint(theEvent.Location);
        // The drag start is saved in view pixels for the click threshold and in user units for the
        // rectangle corner.
        p0 = userPointForViewPoint(startLocation);
    }

    public void updateZoomRectForMouseEvent(MouseEventArgs theEvent) {
        endLocation = convertPoint(theEvent.Location);
        p1 = userPointForViewPoint(endLocation);
        // The corners are sorted so the rectangle always has a non-negative width and height,
        // whichever way the drag went.
        if (p0.x < p1.x) {
            zoomRect.origin.x = p0.x; zoomRect.size.width = p1.x - p0.x;
        }
        else {
            zoomRect.origin.x = p1.x; zoomRect.size.width = p0.x - p1.x;
        }
        if (p0.y < p1.y) {
            zoomRect.origin.y = p0.y; zoomRect.size.height = p1.y - p0.y;
        }
        else {
            zoomRect.origin.y = p1.y; zoomRect.size.height = p0.y - p1.y;
        }

        // A drag of more than 2 pixels on either axis counts as a rectangle. Anything shorter
        // counts as a click and is handled in zoomMouseUp.
        drawZoomRect = (Math.Abs(startLocation.x - endLocation.x) > 2.0 ||
                        Math.Abs(startLocation.y - endLocation.y) > 2.0);
        setNeedsDisplay(true);
    }

    public void updateMouseReadoutWithLocation(NSPoint location) {
        NSPoint uPoint = userPointForViewPoint(location);
        setXMouse(uPoint.x); setYMouse(uPoint.y);
    }

    public void zoomMouseDragged(MouseEventArgs theEvent) {
        updateZoomRectForMouseEvent(theEvent);
        updateMouseReadoutWithLocation(endLocation);
    }

    public void zoomMouseUp(MouseEventArgs theEvent) {
        updateZoomRectForMouseEvent(theEvent);
        updateMouseReadoutWithLocation(endLocation);
        // The flag is cleared before zooming so the repaint that zoom starts does not draw the old
        // rectangle. Holding Shift zooms out instead of in.
        if (drawZoomRect) {
            drawZoomRect = false;
            zoom(zoomRect, shiftKeyIsDepressed());
        }
        else {
            // For a click the rectangle origin is about the click point, and the window is halved
            // around it, or widened when Shift is held.
            zoomOn(zoomRect.origin, 0.5, shiftKeyIsDepressed());
        }
    }

    public void mouseMoved(MouseEventArgs theEvent) {
    }
    public void setFrameSize(NSSize newSize) {
        // The new size is read back through bounds(), so the argument itself is not used.
        adjustWindow();
    }

    public void dragStart() {
        // A drag start marks the mouse position as invalid.
        setMouseValid(false);
    }

    public void setMouseValidWithObject(object o) {
        // The object must be a boxed bool. Any other type throws InvalidCastException, and null
        // throws NullReferenceException.
        setMouseValid((bool)o);
    }

    public void setMouseValid(bool newMouseValid) {
        _mouseValid = newMouseValid;
    }

    public bool mouseValid() {
        return _mouseValid;
    }

    public void setXMouse(double x) {
        _xMouse = x;
    }

    public double xMouse() {
        return _xMouse;
    }

    public void setYMouse(double y) {
        _yMouse = y;
    }

    public double yMouse() {
        return _yMouse;
    }

    public string commentForPresentMousePosition() {
        // The base view gives the same fixed text for every position.
        return "No comment";
    }
    public override void setMouseMode(int newMouseMode) {
        // Mode changes go straight to the base class.
        base.setMouseMode(newMouseMode);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        // Only designer-created components are disposed here, and the base class releases the
        // control itself.
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.SuspendLayout();
        // 
        // ZoomView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.DoubleBuffered = true;
        this.Name = "ZoomView";
        this.ResumeLayout(false);

    }
    #endregion
}
