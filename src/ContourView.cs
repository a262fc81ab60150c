/*
 * Draws a Contour kept under "contour" in the plot dictionary and reports the value at a clicked
 * point as a point-of-interest string. drawGraph sets the plotter range, plots, draws the title,
 * clips, draws the contour and axes, then stores the resulting range back into the view's bounds.
 * A select-mode click runs selectMouseDown, then updatePointOfInterestFromUserPosition, then
 * setPointOfInterestDescription, which fires the registered change delegate. Key handlers record
 * modifier state, so holding shift switches interpolation to the nearest contour.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Tao.OpenGl;

using BiotSavart;

public partial class ContourView:ZoomPlotView
{
private string _pointOfInterestDescription;
/// <summary>
/// Called after every description change and on registration; it may be null, so each call site
/// checks first.
/// </summary>
private POIChangedDelegate _POIChangedDelegate;

/// <summary>
/// The new listener is called at once, so it picks up the current description without waiting for
/// the next change.
/// </summary>
public void setPOIChangedDelegate(POIChangedDelegate newValue)
{
    _POIChangedDelegate = newValue;
    if (_POIChangedDelegate != null)
        _POIChangedDelegate();
}

public ContourView()
{
    // This call is required by the Win Form Designer.
    InitializeComponent();
}

public string pointOfInterestDescription()
{
    return _pointOfInterestDescription;
}

public void setPointOfInterestDescription(string s)
{
    _pointOfInterestDescription = s;
	if (_POIChangedDelegate != null)
		_POIChangedDelegate();
}

// ----------------------------------------------------------------------------
public void clear()
{
}

// ----------------------------------------------------------------------------
public override void drawGraph(Hashtable plotDictionary)
{
    System.Console.WriteLine("drawGraph, plotDictionary = {0}", plotDictionary);
    if (plotDictionary == null)
        return;

    Contour contour = (Contour)plotDictionary["contour"];
    if (contour == null)
        return;

    // When not zoomed to fit, the range saved from the previous draw is reused; otherwise the
    // contour's own extents set the range.
    if (!_zoomedToFit)
    {
        _plotter.xmin(_xMin);
        _plotter.xmax(_xMax);
        _plotter.ymin(_yMin);
        _plotter.ymax(_yMax);
    }
    else
    {
	Extents e = extents();
	_plotter.xmin(e.xMin);
	_plotter.xmax(e.xMax);
	_plotter.ymin(e.yMin);
	_plotter.ymax(e.yMax);
    }

    // Any exception from plot is swallowed, so the title, contour and axes are still drawn.
    try
    {
        _plotter.plot();
    }
    catch
    {
    }

    string title = (string)plotDictionary["title"];
    string xLabel = (string)plotDictionary["xLabel"];
    string yLabel = (string)plotDictionary["yLabel"];
    _plotter.drawTitle(title, xLabel, yLabel);
    
    // make the contour clip itself to the data rectangle.
	_plotter.restoreDataCoordinateSystem();
	_g2.clip(true);

	contour.draw(_g2);
    _plotter.drawAxes();

    // Reading the range back means the next redraw keeps this view unless zoom-to-fit is on.
    _plotter.getRange(out _xMin, out _xMax, out _yMin, out _yMax);
    updateWindowUserCoordinates();
}

public void defineOuter()
{
}

public override Extents extents()
{
    Hashtable ht = plotDictionary();
    if (ht != null)
    {
        Contour contour = (Contour)ht["contour"];
	if (contour != null)
            return contour.extents();
    }
    // With no dictionary or no contour, a default Extents is returned.
    return new Extents();
}

public void updatePointOfInterestFromUserPosition(NSPoint p, bool selectClosestContour)
{
    // The dictionary is expected to hold a Contour under "contour"; this method does not check for
    // null.
    Hashtable ht = plotDictionary();
    Contour contour = (Contour)ht["contour"];
    double strength = contour.interpolateForPoint(p, selectClosestContour);
    string nearestString;
    if (selectClosestContour)
    	nearestString = "(nearest)";
    else
        nearestString = "";
    string s = String.Format("u = {0:g6}, v = {1:g6}, b = {2:g6} {3}", p.x, p.y, strength, nearestString);
    System.Console.WriteLine(s);
    setPointOfInterestDescription(s);
}

// ----------------------------------------------------------------------------
public override void selectMouseDown(MouseEventArgs theEvent)
{
    NSPoint viewPoint = convertPoint(theEvent.Location);
    NSPoint p = userPointForViewPoint(viewPoint);
    // Shift state comes from setModifiers, which both key handlers update.
    bool selectClosestContour = shiftKeyIsDepressed();
    
    updatePointOfInterestFromUserPosition(p, selectClosestContour);
}

public void selectNone()
{
}

// ----------------------------------------------------------------------------
protected override Hashtable defaultPlotDictionary()
{
    Hashtable ht = new Hashtable();

    ht.Add("title", "ContourView");
    ht.Add("xLabel", "x");
    ht.Add("yLabel", "y");

    Contour contour;
    // Builds an 11 by 11 sample grid from -5 to 5, stored row-major at nY*i+j. For example, i=0
    // and j=10 give index 10 with x=-5 and y=5, so z=50.
    int nX = 11;
    int nY = 11;
    double[] xs = new double[nX];
    double[] ys = new double[nY];
    double[] zs = new double[nX*nY];

    int i, j;
    for (i = 0; i < nX; i++)
        xs[i] = (i-5);
    for (j = 0; j < nY; j++)
        ys[j] = (j-5);

    for (i = 0; i < nX; i++)
        for (j = 0; j < nY; j++)
            zs[nY*i+j] = xs[i] * xs[i] +  ys[j] * ys[j];
            
    contour = new Contour();
    contour.setData(nX, nY, xs, ys, zs);
    contour.setScale(-1000.0, 1000.0);
    contour.setDelta(10.0);
    ht.Add("contour", contour);

    return ht;
}

// ----------------------------------------------------------------------------
private void ContourView_Load(object sender, System.EventArgs e)
{
	
}

// ----------------------------------------------------------------------------
private void ContourView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
{
	// Modifiers are updated on key-down and key-up alike, so releasing shift is also noticed.
	setModifiers(e.Modifiers);
	flagsChanged();
}

// ----------------------------------------------------------------------------
private void ContourView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
{
	setModifiers(e.Modifiers);
	flagsChanged();
}

public override void mouseModeStress()
{
    // In select mode the description is cleared, which notifies the delegate, and the base
    // handling is skipped.
    if (_mouseMode == kMouseModeSelect)
    {
        setPointOfInterestDescription("");
        return;
    }

    base.mouseModeStress();
}
}
