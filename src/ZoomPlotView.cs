/*
 * Draws 2D plots in a WinForms view by sending them through a Plotter that sits on a G2 drawing
 * wrapper, and adds zoom tracking on top of ZoomView. Each paint runs drawRect, which calls
 * drawContent; drawContent clears the view, sets up G2 and passes the merged plot dictionary to
 * drawGraph. drawGraph rebuilds the Plotter, adds curves, applies axis options, plots, and then
 * records the resulting ranges. The _zoomedToFit flag links zooming to plotting: after zoom() the
 * stored limits are forced onto the next plot, and after zoomToFit() the plotter's range is read
 * back into them. Mouse-to-data conversion and extents rely on the Plotter built by the most
 * recent drawGraph.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;


public class ZoomPlotView : ZoomView
{
    /// <summary>
    /// When true, drawRect paints the zoom rectangle as a translucent box in pixel coordinates;
    /// when false, drawGraph outlines it in data coordinates through G2.
    /// </summary>
    protected bool _useShadedZoomRect;

    protected G2 _g2;
    /// <summary>
    /// drawGraph replaces this on every call, so userPointForViewPoint and extents always use the
    /// mapping from the last plot.
    /// </summary>
    protected Plotter _plotter;

    /// <summary>
    /// True means the plotter autoscales and _xMin.._yMax follow its range; false means those
    /// fields are passed to the plotter as fixed limits.
    /// </summary>
    protected bool _zoomedToFit;

    PlotDictionaryDelegate _plotDictionaryDelegate;
    PlotDoneDelegate _plotDoneDelegate;
    /// <summary>
    /// drawGraph replaces this after each plot with a new table holding the plotter's current xMin,
    /// xMax, yMin and yMax as boxed doubles.
    /// </summary>
    Hashtable _feedbackDictionary;

    public ZoomPlotView() 
    {
        InitializeComponent();

        _g2 = new G2();
        _plotter = new Plotter(_g2);


        _enabled = true;

        _mouseMode = kMouseModeZoom;

        _useShadedZoomRect = true;

        // Because this starts true, the first drawGraph overwrites the -1..1 placeholder limits
        // below with the plotter's own range.
        _zoomedToFit = true;
        _isotropic = false;

        _xMin = -1.0;
        _xMax = 1.0;
        _yMin = -1.0;
        _yMax = 1.0;
    }

    public void setPlotDoneDelegate( PlotDoneDelegate d)
    {
        _plotDoneDelegate = d;
    }

    public void setFeedbackDictionary( Hashtable d)
    {
        _feedbackDictionary = d;
    }

    public Hashtable feedbackDictionary()
    {
        return _feedbackDictionary;
    }

    public void setPlotDictionaryDelegate(PlotDictionaryDelegate plotDictionaryDelegate)
    {
        _plotDictionaryDelegate = plotDictionaryDelegate;
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // ZoomPlotView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Name = "ZoomPlotView";
        this.Enter += new System.EventHandler(this.ZoomPlotView_Enter);
        this.ResumeLayout(false);

    }

    public override void zoom(NSRect r, bool zoomOut)
    {
        base.zoom(r, zoomOut);

        // Clearing the flag makes the next plotDictionary() push the zoomed _xMin.._yMax as
        // explicit limits, so the plotter does not autoscale over them.
        _zoomedToFit = false;
    }

    public override void zoomToFit(object sender)
    {
        base.zoomToFit(sender);

        // Setting the flag lets the next drawGraph autoscale and then copy the plotter's range
        // back into _xMin.._yMax.
        _zoomedToFit = true;
    }

    /// <summary>
    /// Installed as the Plotter's property callback; it receives either a bare Color or a curve's
    /// Hashtable. For a Hashtable, any style key that is missing resets to its default (solid line,
    /// no dots, no squares, dot size 3), so one curve's style does not carry over to the next. A
    /// missing "color" key leaves the pen unchanged.
    /// </summary>
    protected void myPropertySetter( object o, Plotter plotter)
    {
        G2 ags = plotter.g2();

        if (o is Color)
        {
            ags.setPen(new Pen((Color)o));
            return;
        }

        if (o is Hashtable)
        {
            Hashtable pd = (Hashtable)o;
            if ( pd.ContainsKey( "color"))
            {
                ags.setPen(new Pen((Color)pd["color"]));
            }
            if ( pd.ContainsKey( "dashed"))
            {
                // A true value maps to dash pattern 1 and false maps to 0.
                ags.dash( ((bool)pd["dashed"] ? 1 : 0));
            }
            else
            {
                ags.dash( 0);
            }

            if (pd.ContainsKey("drawAsDots"))
            {
                _plotter.setDrawAsDots((bool)pd["drawAsDots"]);
            }
            else
            {
                _plotter.setDrawAsDots(false);
            }

            if (pd.ContainsKey("drawAsSquares"))
            {
                _plotter.setDrawAsSquares((bool)pd["drawAsSquares"]);
            }
            else
            {
                _plotter.setDrawAsSquares(false);
            }

            if (pd.ContainsKey("dotSize"))
            {
                _plotter.setDotSize((double)pd["dotSize"]);
            }
            else
            {
                _plotter.setDotSize(3);
            }
        }
  }

    /// <summary>
    /// Fallback used when no delegate is set or the delegate returns null. It has no "curves" key,
    /// so drawGraph draws the test pattern.
    /// </summary>
    protected virtual Hashtable defaultPlotDictionary()
    {
        Hashtable pd = new Hashtable();

        pd.Add("title", "ZoomPlotView");

        pd.Add("xLabel", "x");
        pd.Add("yLabel", "y");

        return pd;
    }

    protected Hashtable plotDictionary()
    {
        Hashtable pd = null;

        if (_plotDictionaryDelegate != null)
        {
            pd = _plotDictionaryDelegate();
        }

        if (pd == null)
        {
            pd = defaultPlotDictionary();
        }

        // After a zoom, the limits are written into the table the delegate returned, so any table
        // the delegate reuses keeps these keys from then on.
        if (!_zoomedToFit)
        {
            pd["xMin"] = _xMin;
            pd["xMax"] = _xMax;
            pd["yMin"] = _yMin;
            pd["yMax"] = _yMax;
        }

        return pd;
    }

    public override void drawRect(NSRect rect)
    {
        drawContent(_graphics, contentOptions());

        if (drawZoomRect && _useShadedZoomRect)
        {
            double minX = zoomRect.origin.x;
            double minY = zoomRect.origin.y;
            double maxX = zoomRect.origin.x + zoomRect.size.width;
            double maxY = zoomRect.origin.y + zoomRect.size.height;

            // Restoring the data coordinate system first makes encode map the zoom rectangle's
            // data coordinates to pixels using the last plot.
            _plotter.restoreDataCoordinateSystem();

            double left, bottom, right, top;
            _plotter.encode(minX, minY, out left, out bottom);
            _plotter.encode(maxX, maxY, out right, out top);

            // Encoding can flip an axis. For example, bottom=300 and top=120 swap to 120 and 300,
            // giving a height of 180, because Rectangle needs a non-negative size.
            double temp;
            if( right < left)
            {
                temp = left;
                left = right;
                right = temp;
            }

            if( top < bottom)
            {
                temp = bottom;
                bottom = top;
                top = temp;
            }

            Rectangle r = new Rectangle((int)left, (int)bottom, (int)(right - left), (int)(top - bottom));
            // An alpha of 25 out of 255 gives a black tint that is about 10% opaque.
            using (SolidBrush shade = new SolidBrush(Color.FromArgb(25, Color.Black)))
                _graphics.FillRectangle(shade, r);
            using (Pen edge = new Pen(Brushes.Black, (float)gPixelX))
                _graphics.DrawRectangle(edge, r);
        }
    }

    public override void drawContent(Graphics graphics, Hashtable options)
    {
        Font font = new Font("Arial", 10.0f);

        graphics.Clear(Color.White);

        _g2.setGraphics( graphics);
        // Maps the view's full pixel size onto a -1..1 window before drawGraph runs.
        _g2.frame(0, Size.Width, 0, Size.Height);
        _g2.window(-1.0, 1.0, -1.0, 1.0);

        drawGraph(plotDictionary());
    }

    public virtual void drawGraph(Hashtable plotDictionary)
    {
        bool drawTestPattern = true;
        bool drawZeroLines = false;

        // A fresh Plotter on each draw stops options from an earlier dictionary from carrying
        // over.
        _plotter = new Plotter(_g2);

        if (plotDictionary.ContainsKey("drawZeroLines"))
        {
            drawZeroLines = (bool)plotDictionary["drawZeroLines"];
        }

        if (drawZeroLines)
        {
            _plotter.setGridf(2);
        }

        if (plotDictionary.ContainsKey("drawTestPattern"))
        {
            drawTestPattern = (bool)plotDictionary["drawTestPattern"];
        }

        ArrayList curveDictionaries = null;
        if( plotDictionary.ContainsKey("curves"))
        {
            curveDictionaries = (ArrayList)plotDictionary["curves"];
        }

        // The test pattern appears only when there is no "curves" key. A present but empty list
        // draws nothing. It holds 100 points with x running from 0 to 4.95 in steps of 0.05, with
        // cos drawn in red and sin in green.
        if( drawTestPattern && curveDictionaries == null)
        {
            const int maxPointCount = 100;

            double[] x = new double[maxPointCount];
            double[] y1 = new double[maxPointCount];
            double[] y2 = new double[maxPointCount];

            for (int i = 0; i < maxPointCount; i++)
            {
                double v = 0.05 * i;
                x[i] = v;
                y1[i] = Math.Cos(v);
                y2[i] = Math.Sin(v);
            }

            _plotter.addCurve(maxPointCount, x, y1, Color.Red);
            _plotter.addCurve(maxPointCount, x, y2, Color.Green);
        }
        else if (curveDictionaries != null)
        {
            foreach (Hashtable curveDictionary in curveDictionaries)
            {
                // Entries that lack either series are skipped. The point count comes from xSeries,
                // and the curve's own table is passed along for myPropertySetter to read its
                // styles.
                if (curveDictionary.ContainsKey("xSeries") && curveDictionary.ContainsKey("ySeries"))
                {
                    double[] xSeries = (double[])curveDictionary["xSeries"];
                    double[] ySeries = (double[])curveDictionary["ySeries"];

                    _plotter.addCurve(xSeries.GetLength(0), xSeries, ySeries, curveDictionary);
                }
            }
        }

        // The setter is installed after the curves are added; the Plotter calls it with each
        // curve's properties.
        _plotter.setPropertySetter(new Plotter.PropertySetter(myPropertySetter));

        _g2.dash(0);

        if (plotDictionary.ContainsKey("scaleOnlyExpands"))
        {
            _plotter.scaleOnlyExpands((bool)plotDictionary["scaleOnlyExpands"]);
        }

        // equalAxis means that the iso lines in the data space will appear at a 45 degree angle
        // to the edge of the graph
        if (plotDictionary.ContainsKey("equalAxis"))
        {
            _plotter.setSquaref((bool)plotDictionary["equalAxis"]);
        }

        // isotropic means that the vertical and horizontal data increments will appear the
        // same length in the graph
        if (plotDictionary.ContainsKey("isotropic"))
        {
            _plotter.setIsotropic((bool)plotDictionary["isotropic"]);
        }

        // plotTight sets all four sides, and the xTight or yTight keys below it can then override
        // one axis.
        if (plotDictionary.ContainsKey("plotTight"))
        {
            bool tight = (bool)plotDictionary["plotTight"];
            _plotter.xmintight(tight);
            _plotter.xmaxtight(tight);
            _plotter.ymintight(tight);
            _plotter.ymaxtight(tight);
        }

        if (plotDictionary.ContainsKey("xTight"))
        {
            bool tight = (bool)plotDictionary["xTight"];
            _plotter.xmintight(tight);
            _plotter.xmaxtight(tight);
        }

        if (plotDictionary.ContainsKey("yTight"))
        {
            bool tight = (bool)plotDictionary["yTight"];
            _plotter.ymintight(tight);
            _plotter.ymaxtight(tight);
        }

        // Explicit limits are applied last. After a zoom, they are the view's stored limits added
        // by plotDictionary().
        if (plotDictionary.ContainsKey("xMin"))
        {
            _plotter.xmin((double)plotDictionary["xMin"]);
        }
        if (plotDictionary.ContainsKey("xMax"))
        {
            _plotter.xmax((double)plotDictionary["xMax"]);
        }
        if (plotDictionary.ContainsKey("yMin"))
        {
            _plotter.ymin((double)plotDictionary["yMin"]);
        }
        if (plotDictionary.ContainsKey("yMax"))
        {
            _plotter.ymax((double)plotDictionary["yMax"]);
        }

        try
        {
            // Exceptions from plotting are swallowed, so the title, range feedback and done
            // delegate still run afterwards.
            _plotter.plot();
        }
        catch
        {
        }

        if( drawZoomRect && ! _useShadedZoomRect)
        {
            // Moves to the rectangle's origin, then draws its four sides in turn, returning to the
            // origin to close it.
            _g2.move(ZoomView.zoomRect.origin.x, ZoomView.zoomRect.origin.y);
            _g2.draw(ZoomView.zoomRect.origin.x + ZoomView.zoomRect.size.width, ZoomView.zoomRect.origin.y + 0.0 * ZoomView.zoomRect.size.height);
            _g2.draw(ZoomView.zoomRect.origin.x + ZoomView.zoomRect.size.width, ZoomView.zoomRect.origin.y + ZoomView.zoomRect.size.height);
            _g2.draw(ZoomView.zoomRect.origin.x + 0.0 * ZoomView.zoomRect.size.width, ZoomView.zoomRect.origin.y + ZoomView.zoomRect.size.height);
            _g2.draw(ZoomView.zoomRect.origin.x + 0.0 * ZoomView.zoomRect.size.width, ZoomView.zoomRect.origin.y + 0.0 * ZoomView.zoomRect.size.height);
        }

        string title = null, xLabel = null, yLabel = null;
        if (plotDictionary.ContainsKey("title"))
        {
            title = (string) plotDictionary["title"];
        }
        if (plotDictionary.ContainsKey("xLabel"))
        {
            xLabel = (string) plotDictionary["xLabel"];
        }
        if (plotDictionary.ContainsKey("yLabel"))
        {
            yLabel = (string) plotDictionary["yLabel"];
        }
        // Labels whose key is missing are passed as null.
        _plotter.drawTitle( title, xLabel, yLabel);

        if (_zoomedToFit)
        {
            // When fitted, the autoscaled range becomes the view's limits, so a later zoom starts
            // from what was actually drawn.
            _plotter.getRange( out _xMin, out _xMax, out _yMin, out _yMax);
            updateWindowUserCoordinates();
        }

        double currentXMin, currentXMax, currentYMin, currentYMax;
        _plotter.getRange(out currentXMin, out currentXMax, out currentYMin, out currentYMax);

        Hashtable d = new Hashtable();
        d["xMin"] = currentXMin;
        d["xMax"] = currentXMax;
        d["yMin"] = currentYMin;
        d["yMax"] = currentYMax;
        // The feedback table is replaced before the done delegate fires, so a handler can read the
        // current range.
        setFeedbackDictionary(d);

        // Stores the full range of the data, independent of zoom, in the view's outer bounds.
        _plotter.getDataRange( out _xMinMin, out _xMaxMax, out _yMinMin, out _yMaxMax);

        if (_plotDoneDelegate != null)
        {
            _plotDoneDelegate();
        }
    }

    public override NSPoint userPointForViewPoint(NSPoint p)
    {
        // Restoring the data coordinate system before resolve converts a view pixel using the last
        // plot's mapping.
        _plotter.restoreDataCoordinateSystem();

        double resolvedX, resolvedY;

        _plotter.resolve( p.x, p.y, out resolvedX, out resolvedY);

        NSPoint resolved;
        resolved.x = resolvedX;
        resolved.y = resolvedY;

        return resolved;
    }

    public override Extents extents()
    {
        Extents e = new Extents();

        // Falls back to ZoomView's extents when there is no plotter yet.
        if (_plotter == null)
        {
            return base.extents();
        }

        _plotter.getDataRange(out e.xMin, out e.xMax, out e.yMin, out e.yMax);
        // zMax is set to 1.0 before the zero-volume check; if the extents still have zero volume,
        // ZoomView's extents are used instead.
        e.zMax = 1.0;

        if (e.isZeroVolume())
        {
            e = base.extents();
        }

        return e;
    }

    private void ZoomPlotView_Enter(object sender, EventArgs e)
    {
      // On focus, the cursor is set to match the current mouse mode.
      this.Cursor = cursorForMouseMode(_mouseMode);
    }
}
