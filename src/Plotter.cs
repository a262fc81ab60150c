/*
 * Turns lists of x/y point arrays into a two-dimensional line, dot or square plot with ticked and
 * labelled linear or logarithmic axes, titles and an optional legend, issuing viewport, window,
 * move and draw calls to _g2 and System.Drawing text calls. Callers register data with addCurve,
 * set axis options with the xmin/ymax/dx/tight setters, then call plot, which runs setup to
 * compute axis specifications from the data, then drawCurves, drawAxes and drawLegend. setup keeps
 * the configured specs in _xd/_yd and the final, possibly squared or isotropic, specs in
 * _xdx/_ydx; all drawing, encode/resolve and the range getters read the latter. Log axes work in
 * decades: limits and data are stored as log10 values and turned back into powers of ten only for
 * labels and resolve. Label drawing shares the left/right text bound fields so that a label drawn
 * with Forbid is skipped when it would overlap its neighbours.
 */
using System;
using System.Drawing;

public class Plotter {

   /// <summary>
   /// Floor substituted for non-positive limits before Math.Log10 in xmin/xmax/ymin/ymax, so a log
   /// axis limit of 0 becomes log10(1e-35) = -35 instead of negative infinity.
   /// </summary>
   static double EPS = 1.0E-35;

   /// <summary>
   /// One node of the singly linked curve list built by addCurve; the arrays are held by reference,
   /// and only the first n entries of x and y are read.
   /// </summary>
   public class Curve {
      /// <summary>
      /// Number of points read from x and y; it must not exceed either array's length, and quasi-3D
      /// drawing reads x[n-1], so n must be at least 1 there.
      /// </summary>
      public int n;
      public double[] x;
      public double[] y;
      /// <summary>
      /// Caller's tag for the curve, passed unchanged to the PropertySetter before drawing and to
      /// the CurveNameCallback for its legend text.
      /// </summary>
      public Object b;
      public Plotter.Curve next;
   };
   public enum AxisType { Linear, Log };
   public enum AxisDirection { X, Y };

   /// <summary>
   /// Per-axis scaling state: a and b are the limits the window is set to, aq and bq the rounded
   /// tick range, q the major tick step and qm the minor step or log-axis flag; on a log axis all
   /// of these are log10 values.
   /// </summary>
   public struct AxisSpecification {
      public AxisType type;
      /// <summary>
      /// When true, setup keeps dataMin/dataMax from earlier calls, so the axis range can only grow
      /// as curves change.
      /// </summary>
      public bool scale_expands;
      /// <summary>
      /// Set by xmin/ymin, and by setup for square or isotropic plots; keeps a from being replaced
      /// by the data minimum or the rounded aq.
      /// </summary>
      public bool fix_a;
      public bool fix_b;
      /// <summary>
      /// Tight limits override fixed ones, because updateAxisSpecification assigns dataMin and
      /// dataMax last, after rounding.
      /// </summary>
      public bool tight_a;
      public bool tight_b;
      /// <summary>
      /// Set by dx/dy; the step q is then used as given and the limits are not rounded.
      /// </summary>
      public bool fix_q;
      /// <summary>
      /// Start at +infinity and -infinity so the first valid value replaces them; if no valid value
      /// arrives they stay inverted, and lim then yields -1..1.
      /// </summary>
      public double dataMin;
      public double dataMax;
      public double a;
      public double b;
      public double aq;
      public double bq;
      /// <summary>
      /// Above 0 this is a minor tick spacing; on log axes -1 asks ticks for minor marks at
      /// log10(1..9) within each decade.
      /// </summary>
      public double q;
      public double qm;
      /// <summary>
      /// Numeric format string passed to double.ToString for labels: "G" or "F&lt;n&gt;" from lim,
      /// or "0e+00" from lim_log.
      /// </summary>
      public string format;
   };

   private G2 _g2;
   public G2 g2() { return _g2; }

   /// <summary>
   /// Tolerance in decades for deciding whether a log tick lies within the axis limits when
   /// labelling.
   /// </summary>
   static double LOGFUZZ = 1.0E-4;
   private bool _quasi3d;
   /// <summary>
   /// Per-curve shift of the viewport in quasi-3D mode, set by setup_3d.
   /// </summary>
   private double _quasi3d_increment;
   private double _sx,_sy; // size of largest characters

   public delegate void PropertySetter(Object b,Plotter plotter);
   public delegate string CurveNameCallback(Object b);
   private PropertySetter _propertySetter;
   private CurveNameCallback _curveNameCallback;

   /// <summary>
   /// Axis specs as configured by the setters and last computed by setup, before square or
   /// isotropic adjustment; setup starts from these on each call.
   /// </summary>
   AxisSpecification _xd;
   AxisSpecification _yd;

   /// <summary>
   /// Final specs from the latest setup, including square and isotropic changes; the drawing and
   /// coordinate routines read these.
   /// </summary>
   AxisSpecification _xdx;
   AxisSpecification _ydx;
   Curve _curveList;
   /// <summary>
   /// Any non-null value routes drawString to drawStringDXF instead of drawStringWindows.
   /// </summary>
   Object _DXF;

   private bool   _drawAsDots;
   private double _dotSize;
   private bool   _drawAsSquares;
    /// <summary>
    /// When set, setup widens the shorter axis range to equal the longer one.
    /// </summary>
    bool _squaref;
    public void setSquaref(bool n) {
        _squaref = n;
    }

   /// <summary>
   /// 0 disables drawAxes and makes preflightYAxis return its default; 2 also draws zero lines
   /// across axes whose linear range straddles 0.
   /// </summary>
   int _gridf;
   public void setGridf(int n) { _gridf = n; }

   /// <summary>
   /// When set, setup adjusts one axis using _g2.viewport_aspect_ratio so that aspect times the x
   /// span equals the y span.
   /// </summary>
   bool _isotropic;
   public void setIsotropic(bool n) { _isotropic = n; }

   public void setQuasi3d(bool f) { _quasi3d = f; }
   public void setDrawAsDots(bool n) { _drawAsDots = n; }
   public void setDrawAsSquares(bool n) { _drawAsSquares = n; }
   public void setDotSize(double w) { _dotSize = w; }

   public bool squaref() { return _squaref; }
   public int gridf() { return _gridf; }
   public bool isotropic() { return _isotropic; }
   public bool quasi3d() { return _quasi3d; }
   public bool drawAsDots() { return _drawAsDots; }

   /// <summary>
   /// Defaults: linear axes with no limits set, grid on, no legend, dot size 3, and an axis
   /// viewport of 0.2 to 0.9 until setupLegend derives margins from the frame size.
   /// </summary>
   public Plotter(G2 g2) {
      _g2 = g2;
      _quasi3d=false;
      _quasi3d_increment=0;
      _sx = 1;
      _sy = 1;
      setPropertySetter(null);
      setCurveNameCallback(null);
      initializeDataLimits(ref _xd);
      initializeDataLimits(ref _yd);
      initializeAxisSpecification(ref _xd);
      initializeAxisSpecification(ref _yd);
      // AxisSpecification is a struct, so these assignments copy the values; later changes to _xd
      // do not reach _xdx until setup runs.
      _xdx = _xd;
      _ydx = _yd;
      _curveList = null;
      _DXF = null;
      _drawAsSquares = false;
      _drawAsDots = false;
      _dotSize = 3;
      _squaref = false;
      _gridf = 1;
      _isotropic = false;
      _textConflict = false;
      _minimumAllowableTextLeft = 0;
      _maximumAllowableTextRight = 0;
      _legend = 0;
      axis_viewport_xmin=0.2;
      axis_viewport_xmax=0.9;
      axis_viewport_ymin=0.2;
      axis_viewport_ymax=0.9;
   }
   ~Plotter() {
      freeCurves();
   }
   public void setPropertySetter(PropertySetter f) {
      _propertySetter=f;
   }
   public void setCurveNameCallback(CurveNameCallback f) {
      _curveNameCallback=f;
   }

    /// <summary>
    /// Each title gets its own viewport strip around the axis area and a -20..20 wide window so
    /// that (0,0) is its anchor: the x title below the axes, the y title in the left margin rotated
    /// 90 degrees, the plot title above. A null title is skipped. Afterwards the data coordinate
    /// system is restored and the margins recomputed.
    /// </summary>
    public void drawTitle(String title_t, String title_x, String title_y) {
        if(title_x != null) {
            _g2.viewport(axis_viewport_xmin,axis_viewport_xmax,0,axis_viewport_ymin);
            _g2.window(-20,20,-1,3);
            drawString(title_x,'C','B',0,0,2.0,2.0,0, TextConflictResponse.Allow);
        }
        if(title_y != null) {
            _g2.viewport(0,axis_viewport_xmin,axis_viewport_ymin,axis_viewport_ymax);
            _g2.window(-3,1,-20,20);
            drawString(title_y,'C','B',0,0,2.0,2.0,90, TextConflictResponse.Allow);
        }
        if(title_t != null) {
            _g2.viewport(axis_viewport_xmin,axis_viewport_xmax,axis_viewport_ymax,1.0);
            _g2.window(-20,20,-1,3);
            if(!_quasi3d) {
                drawString(title_t,'C','B',0,0,2.0,2.0,0, TextConflictResponse.Allow);
            } else {
                drawString(title_t,'L','B',-20,0,2.0,2.0,0, TextConflictResponse.Allow);
            }
        }
        restoreDataCoordinateSystem();
        setupLegend();
    }

   /// <summary>
   /// Set the type before xmin/xmax: those convert their argument with the type current at the time
   /// of the call.
   /// </summary>
   public void xtype(AxisType type) {
      _xd.type=type;
   }
   public void xmin(double xmin) {
      // On a log axis the limit is stored in decades, e.g. xmin(100) stores a = 2; values below
      // EPS are clamped first.
      _xd.a = _xd.type==AxisType.Linear ? xmin : Math.Log10(xmin < EPS ? EPS : xmin);
      _xd.fix_a=true;
   }
   public void xmax(double xmax) {
      _xd.b = _xd.type==AxisType.Linear ? xmax : Math.Log10(xmax < EPS ? EPS : xmax);
      _xd.fix_b=true;
   }
   /// <summary>
   /// Fixes the major tick step and skips rounding; on a log axis the step is in decades.
   /// </summary>
   public void dx(double dx) {
      _xd.q=dx;
      _xd.fix_q=true;
   }
   public void xmaxtight(bool flag) {
      _xd.tight_b=flag;
   }
   public void xmintight(bool flag) {
      _xd.tight_a=flag;
   }
   public void ytype(AxisType type) {
      _yd.type=type;
   }
   public void ymin(double ymin) {
      _yd.a = _yd.type==AxisType.Linear ? ymin : Math.Log10(ymin < EPS ? EPS : ymin);
      _yd.fix_a=true;
   }
   public void ymax(double ymax) {
      _yd.b = _yd.type==AxisType.Linear ? ymax : Math.Log10(ymax < EPS ? EPS : ymax);
      _yd.fix_b=true;
   }
   public void dy(double dy) {
      _yd.q=dy;
      _yd.fix_q=true;
   }
   public void ymintight(bool flag) {
      _yd.tight_a=flag;
   }
   public void ymaxtight(bool flag) {
      _yd.tight_b=flag;
   }
   /// <summary>
   /// Prepends, so curves are drawn and listed in the legend newest first. The arrays are stored by
   /// reference, so later changes to them show up in the next plot.
   /// </summary>
   public void addCurve(int n,double[] x, double[] y,Object b) {
      Plotter.Curve p = new Plotter.Curve();
      p.n = n;
      p.x = x;
      p.y = y;
      p.b = b;
      p.next = _curveList;
      _curveList = p;
   }
   /// <summary>
   /// Drops the list; the arrays themselves stay with the caller.
   /// </summary>
   public void freeCurves() {
      _curveList = null;
   }

   /// <summary>
   /// Estimates where the y-axis labels would start: measures each tick label that drawAxes would
   /// print and returns the smallest left edge found, starting from 50. Returns 50 unchanged when
   /// gridf is 0.
   /// </summary>
   private double preflightYAxis() {
      double newLabelWidthInPixels = 50.0;
      AxisSpecification x0_scale = _xd;
      AxisSpecification y0_scale = _yd;
      if(gridf()==0) {
         return newLabelWidthInPixels;
      }
      // The window is widened so the data range still maps onto the axis viewport while the whole
      // 0..1 viewport is used; e.g. with viewport 0.2..0.9 and a 7-unit x range, the window runs
      // from a-2 to b+1.
      _g2.viewport(0,1,0,1);
      double delta_x = x0_scale.b - x0_scale.a;
      double delta_y = y0_scale.b - y0_scale.a;
      _g2.window(x0_scale.a-axis_viewport_xmin*delta_x/(axis_viewport_xmax- axis_viewport_xmin),
         x0_scale.b+(1.0-axis_viewport_xmax)*delta_x/(axis_viewport_xmax- axis_viewport_xmin),
         y0_scale.a-axis_viewport_ymin*delta_y/(axis_viewport_ymax- axis_viewport_ymin),
         y0_scale.b+(1.0-axis_viewport_ymax)*delta_y/(axis_viewport_ymax- axis_viewport_ymin));
      double curLabelWidthInPixels;
      int countGuard = 0;
      if(y0_scale.type == AxisType.Linear) {
         // A zero step would never advance the loop, so only the first tick label is measured.
         if(y0_scale.q == 0)  {
            curLabelWidthInPixels = measurenum(AxisDirection.Y,y0_scale.aq,y0_scale.aq,TextConflictResponse.Allow);
            if(curLabelWidthInPixels < newLabelWidthInPixels) {
               newLabelWidthInPixels = curLabelWidthInPixels;
            }
         } else {
            countGuard = 0;
            // Mirrors the y-label loop in drawAxes, including the 0.001*q tolerance, the snap to 0
            // and the 100-iteration guard, so the measured labels match the drawn ones.
            for(double y = y0_scale.aq; y < (y0_scale.bq+0.5*y0_scale.q); y+= y0_scale.q) {
               if(countGuard++ > 100) {
                  break;
               }
               if(y >= (y0_scale.a-0.001*y0_scale.q) && y <= (y0_scale.b+0.001*y0_scale.q)) {
                  if(Math.Abs(y) < 0.1*y0_scale.q) {
                     y = 0.0;
                  }
                  curLabelWidthInPixels = measurenum(AxisDirection.Y,y,y,TextConflictResponse.Allow);
                  if(curLabelWidthInPixels < newLabelWidthInPixels) {
                     newLabelWidthInPixels = curLabelWidthInPixels;
                  }
               }
            }
         }
      } else if(y0_scale.type == AxisType.Log) {
         countGuard = 0;
         for(double y = y0_scale.aq; y < (y0_scale.bq+0.5*y0_scale.q); y+= y0_scale.q) {
            if(countGuard++ > 100) {
               break;
            }
            if(y >= (y0_scale.a-LOGFUZZ) && y <= (y0_scale.b+LOGFUZZ)) {
               // The measured text is 10^y while the position stays in decades.
               curLabelWidthInPixels = measurenum(AxisDirection.Y,Math.Pow(10,y),y,TextConflictResponse.Allow);
               if(curLabelWidthInPixels < newLabelWidthInPixels) {
                  newLabelWidthInPixels = curLabelWidthInPixels;
               }
            }
         }
      }
      return newLabelWidthInPixels;
   }
   /// <summary>
   /// Nonzero reserves a wider right margin and enables drawLegend.
   /// </summary>
   private int _legend;
   public void setLegend(int n) { _legend = n; }
   double axis_viewport_xmin;
   double axis_viewport_xmax;
   double axis_viewport_ymin;
   double axis_viewport_ymax;
   /// <summary>
   /// Sets the axis viewport from fixed pixel margins: 60 left, 40 bottom, 20 top, and 100 right
   /// with a legend or 20 without. If the leftmost y label edge found by preflightYAxis is below
   /// 20, the left margin grows by the shortfall; e.g. on a 600-wide frame an edge at 5 gives xmin
   /// = 0.1 + 15/600 = 0.125.
   /// </summary>
   private void setupLegend() {
      axis_viewport_xmin=60.0/_g2.frame_pixels_x();
      axis_viewport_ymin=40.0/_g2.frame_pixels_y();
      if(_legend!=0) {
         axis_viewport_xmax=1-100.0/_g2.frame_pixels_x();
      } else {
         axis_viewport_xmax=1-20.0/_g2.frame_pixels_x();
      }
      axis_viewport_ymax=1-20.0/_g2.frame_pixels_y();
      double newLabelWidthInPixels = preflightYAxis();
      if(newLabelWidthInPixels < 20.0) {
         axis_viewport_xmin += (20.0-newLabelWidthInPixels)/_g2.frame_pixels_x();
      }
   }
   /// <summary>
   /// Recomputes both axis specs from the current curves. _xd/_yd receive the data limits and
   /// rounded limits; square and isotropic adjustments act on local copies that go only to
   /// _xdx/_ydx, so the limits they mark as fixed do not change what the user configured. Must run
   /// before drawing, which reads _xdx/_ydx and the viewport fractions set here.
   /// </summary>
   public void setup() {

      AxisSpecification xd_scale = _xd;
      AxisSpecification yd_scale = _yd;

      // the fixed limits of a log axis are in decades already: xmin ... ymax take their logarithms
      if(!_xd.scale_expands) {
         // Without scale_expands the data limits restart at the sentinels each time, so removed
         // curves no longer widen the axis.
         initializeDataLimits(ref xd_scale);
      }
      if(!_yd.scale_expands) {
         initializeDataLimits(ref yd_scale);
      }

      Plotter.Curve cur;
      for(cur = _curveList; cur != null; cur = cur.next) {
         updateDataLimits(ref xd_scale,cur.n, cur.x);
      }

      for(cur = _curveList; cur != null; cur = cur.next) {
         updateDataLimits(ref yd_scale, cur.n, cur.y);
      }

      updateAxisSpecification(ref xd_scale);
      updateAxisSpecification(ref yd_scale);

      _xd = xd_scale;
      _yd = yd_scale;

      // Centres the shorter range inside a span equal to the longer one; e.g. x 0..10 and y 0..4
      // turn y into -3..7, which is then fixed, so updateAxisSpecification only re-rounds the tick
      // range.
      if(_squaref) {
         double delta_x = xd_scale.b - xd_scale.a;
         double delta_y = yd_scale.b - yd_scale.a;
         if(delta_x > delta_y) {
            double midpoint = (yd_scale.a+yd_scale.b)/2.0;
            yd_scale.a = (midpoint-delta_x/2.0);
            yd_scale.b = (midpoint+delta_x/2.0);
            yd_scale.fix_a = true;
            yd_scale.fix_b = true;
            updateAxisSpecification(ref yd_scale);
         } else if(delta_y > delta_x) {
            double midpoint = (xd_scale.a+xd_scale.b)/2.0;
            xd_scale.a = (midpoint-delta_y/2.0);
            xd_scale.b = (midpoint+delta_y/2.0);
            xd_scale.fix_a = true;
            xd_scale.fix_b = true;
            updateAxisSpecification(ref xd_scale);
         }
      }

      // Same centring, balancing aspect*delta_x against delta_y: the y range grows to
      // aspect*delta_x or the x range to delta_y/aspect.
      if(_isotropic) {
         double aspect = _g2.viewport_aspect_ratio();
         double delta_x = xd_scale.b - xd_scale.a;
         double delta_y = yd_scale.b - yd_scale.a;
         if(aspect*delta_x > delta_y) {
            double midpoint = (yd_scale.a+yd_scale.b)/2.0;
            yd_scale.a = (midpoint-aspect*delta_x/2.0);
            yd_scale.b = (midpoint+aspect*delta_x/2.0);
            yd_scale.fix_a = true;
            yd_scale.fix_b = true;
            updateAxisSpecification(ref yd_scale);
         } else if(delta_y > aspect*delta_x) {
            double midpoint = (xd_scale.a+xd_scale.b)/2.0;
            xd_scale.a = (midpoint-delta_y/aspect/2.0);
            xd_scale.b = (midpoint+delta_y/aspect/2.0);
            xd_scale.fix_a = true;
            xd_scale.fix_b = true;
            updateAxisSpecification(ref xd_scale);
         }
      }

      // setup_3d sizes the per-curve viewport shift from the curve count.
      if(_quasi3d) {
         setup_3d();
      }

      _xdx = xd_scale;
      _ydx = yd_scale;

      restoreDataCoordinateSystem();
      // setupLegend measures y labels through measurenum, which reads _xdx/_ydx, so the new specs
      // must be stored first.
      setupLegend();
    }
   /// <summary>
   /// Applies to both axes together; see setup for how the kept data limits make the range only
   /// grow.
   /// </summary>
   public void scaleOnlyExpands(bool f) {
      _xd.scale_expands=f;
      _yd.scale_expands=f;
   }
   /// <summary>
   /// Order matters: setup fills _xdx/_ydx and the viewport that the three drawing steps read, and
   /// axes and labels are drawn over the curves.
   /// </summary>
   public void plot() {
      setup();
      drawCurves();
      drawAxes();
      drawLegend();
   }

   /// <summary>
   /// Returns the final window limits; on a log axis these are decades, not data values.
   /// </summary>
   public void getRange(out double xMin,out double xMax,out double yMin,out double yMax) {
      AxisSpecification x0 = _xdx;
      AxisSpecification y0 = _ydx;
      xMin = x0.a;
      xMax = x0.b;
      yMin = y0.a;
      yMax = y0.b;
   }
   /// <summary>
   /// Log-axis values here are log10 of the data extremes.
   /// </summary>
   public void getDataRange(out double xMin,out double xMax,out double yMin,out double yMax) {
      AxisSpecification x0 = _xdx;
      AxisSpecification y0 = _ydx;
      xMin = x0.dataMin;
      xMax = x0.dataMax;
      yMin = y0.dataMin;
      yMax = y0.dataMax;
   }
   /// <summary>
   /// Sets the viewport to the axis area and the window to the final limits, so later drawing is in
   /// data coordinates.
   /// </summary>
   public void restoreDataCoordinateSystem() {
      AxisSpecification x0 = _xdx;
      AxisSpecification y0 = _ydx;
      _g2.viewport(axis_viewport_xmin,axis_viewport_xmax,axis_viewport_ymin,axis_viewport_ymax);
      _g2.window(x0.a,x0.b,y0.a,y0.b);
   }
   /// <summary>
   /// Same viewport and window as restoreDataCoordinateSystem.
   /// </summary>
   public void setCurveView() {
      double xvmin, xvmax, yvmin, yvmax;
      AxisSpecification x0 = _xdx;
      AxisSpecification y0 = _ydx;
      xvmin = axis_viewport_xmin;
      xvmax = axis_viewport_xmax;
      yvmin = axis_viewport_ymin;
      yvmax = axis_viewport_ymax;
      _g2.viewport(xvmin,xvmax,yvmin,yvmax);
      _g2.window(x0.a,x0.b,y0.a,y0.b);
   }
   /// <summary>
   /// Draws each curve with the window set to the final limits. Points that are NaN, infinite, or
   /// non-positive on a log axis are skipped and break the polyline, so the next valid point starts
   /// a new segment with move. In dot or square mode every valid point is marked and the polyline
   /// logic is unused.
   /// </summary>
   public void drawCurves() {
      if(_curveList == null) {
         return;
      }
      Curve curve;
      double[] x;
      double[] y;
      double xvmin, xvmax, yvmin, yvmax;
      int k;
      AxisSpecification xd_scale = _xdx;
      AxisSpecification yd_scale = _ydx;
      xvmin = axis_viewport_xmin;
      xvmax = axis_viewport_xmax;
      yvmin = axis_viewport_ymin;
      yvmax = axis_viewport_ymax;
      _g2.viewport(xvmin,xvmax,yvmin,yvmax);
      _g2.window(xd_scale.a, xd_scale.b,
         yd_scale.a, yd_scale.b);
      curve = _curveList;
      Curve lastCurve = null;
      while(curve != null) {
         push_graphics_state();
         // Quasi-3D: each curve is drawn in a viewport shifted up and right by one more
         // _quasi3d_increment than the previous one; before shifting, a solid draw goes to the
         // previous curve's last x at the bottom limit. The property setter is not applied in this
         // mode.
         if(_quasi3d) {
            _g2.dash(0);
            if(lastCurve!=null) {
               _g2.draw(lastCurve.x[lastCurve.n-1],yd_scale.a);
            }
            xvmin+=_quasi3d_increment;
            xvmax+=_quasi3d_increment;
            yvmin+=_quasi3d_increment;
            yvmax+=_quasi3d_increment;
            _g2.viewport(xvmin,xvmax,yvmin,yvmax);
            _g2.window(xd_scale.a, xd_scale.b, yd_scale.a, yd_scale.b);
         } else {
            if(_propertySetter!=null) {
               _propertySetter(curve.b,this);
            }
         }
         x = curve.x;
         y = curve.y;
         bool was_inside=false;
         for(k = 0; k < curve.n; k++) {
            // A NaN or infinite value in either coordinate ends the current run of connected
            // points.
            if(Double.IsInfinity(x[k]) || Double.IsNaN(x[k]) || Double.IsInfinity(y[k]) || Double.IsNaN(y[k])) {
               was_inside = false;
            } else {
               double x1;
               if(xd_scale.type == AxisType.Linear) {
                  x1 = (x[k]);
               } else {
                  // Log10 is undefined for zero or negative values, so these points also end the
                  // run.
                  if(x[k] <= 0) {
                     was_inside = false;
                     continue;
                  }
                  x1 = Math.Log10(x[k]);
               }
               double y1;
               if(yd_scale.type == AxisType.Linear) {
                  y1 = (y[k]);
               } else {
                  if(y[k] <= 0) {
                     was_inside = false;
                     continue;
                  }
                  y1 = Math.Log10(y[k]);
               }
               if(_drawAsDots) {
                  dot(	x1,y1,_dotSize);
               } else if(_drawAsSquares) {
                  square(	x1,y1,_dotSize);
               } else {
                  // The first point after a break only moves the pen.
                  if(was_inside) {
                     _g2.draw(x1,y1);
                  } else {
                     _g2.move(x1,y1);
                     was_inside=true;
                  }
               }
            }
         }
         pop_graphics_state();
         lastCurve=curve;
         curve = curve.next;
      }
      // Closes the last curve the same way after the loop.
      if(_quasi3d && lastCurve!=null) {
         _g2.dash(0);
         _g2.draw(lastCurve.x[lastCurve.n-1],yd_scale.a);
      }
      // Called once more after all curves, with a boxed long 0 in place of a curve tag.
      if(_propertySetter!=null) {
         _propertySetter(0L,this);
      }
   }
   /// <summary>
   /// Draws the frame, major and minor ticks on all four sides and numeric labels for both axes,
   /// then the optional zero lines. _sx and _sy are set here to 3% of each final range and serve as
   /// the character size and label offsets in putnum.
   /// </summary>
   public void drawAxes() {
      double delta_x, delta_y;  /* size of plot in viewport coords */
      AxisSpecification xd_scale = _xdx;
      AxisSpecification yd_scale = _ydx;
      if(_gridf == 0) {
         return;
      }

      _sx = 3.0E-2*(xd_scale.b - xd_scale.a);
      _sy = 3.0E-2*(yd_scale.b - yd_scale.a);

      _g2.viewport(axis_viewport_xmin,axis_viewport_xmax,axis_viewport_ymin,axis_viewport_ymax);

      if(!_quasi3d) {
         _g2.boxviewport();
      }
      // With a 0..1 vertical window the tick length 0.02 is a fraction of the axis height; the
      // second call, under trans(0,1) and scale(1,-1), repeats the ticks from the opposite edge.
      _g2.window(xd_scale.a,xd_scale.b,0,1);
      ticks(xd_scale.aq,xd_scale.bq,xd_scale.q,xd_scale.type,xd_scale.qm,2.0e-2,1.0e-2,AxisDirection.X);
      _g2.push();
         _g2.trans(0,1);
         _g2.scale(1,-1);
         ticks(xd_scale.aq,xd_scale.bq,xd_scale.q,xd_scale.type,xd_scale.qm,2.0e-2,1.0e-2,AxisDirection.X);
      _g2.pop();
      _g2.window(0,1,yd_scale.a,yd_scale.b);
      ticks(yd_scale.aq,yd_scale.bq,yd_scale.q,yd_scale.type,yd_scale.qm,2.0e-2,1.0e-2,AxisDirection.Y);
      _g2.push();
         _g2.trans(1,0);
         _g2.scale(-1,1);
         ticks(yd_scale.aq,yd_scale.bq,yd_scale.q,yd_scale.type,yd_scale.qm,2.0e-2,1.0e-2,AxisDirection.Y);
      _g2.pop();
      push_graphics_state();
      // Labels use the same widened window as preflightYAxis, so they can fall in the margins
      // outside the axis viewport.
      _g2.viewport(0,1,0,1);
      delta_x = xd_scale.b - xd_scale.a;
      delta_y = yd_scale.b - yd_scale.a;
      _g2.window(xd_scale.a-axis_viewport_xmin*delta_x/(axis_viewport_xmax- axis_viewport_xmin),
         xd_scale.b+(1.0-axis_viewport_xmax)*delta_x/(axis_viewport_xmax- axis_viewport_xmin),
         yd_scale.a-axis_viewport_ymin*delta_y/(axis_viewport_ymax- axis_viewport_ymin),
         yd_scale.b+(1.0-axis_viewport_ymax)*delta_y/(axis_viewport_ymax- axis_viewport_ymin));
      // In quasi-3D mode the box is omitted, and only the bottom and left edges are drawn here.
      if(_quasi3d) {
         _g2.move(xd_scale.b,yd_scale.a);
         _g2.draw(xd_scale.a,yd_scale.a);
         _g2.draw(xd_scale.a,yd_scale.b);
      }
      int countGuard = 0;
      if(xd_scale.type == AxisType.Linear) {
         // Labels every tick within 0.001*q of the limits; the 100-iteration guard also stops the
         // loop when q is 0.
         for(double x = xd_scale.aq; x < (xd_scale.bq+0.5*xd_scale.q); x+= xd_scale.q) {
            if(countGuard++ > 100) {
               break;
            }
            if(x >= (xd_scale.a-0.001*xd_scale.q) && x <= (xd_scale.b+0.001*xd_scale.q)) {
               // Repeated addition of q can leave a tiny residue such as 1E-17 where 0 belongs;
               // snapping keeps the label at 0.
               if(Math.Abs(x) < 0.1*xd_scale.q) {
                  x = 0.0;
               }
               putnum(AxisDirection.X,x,x,TextConflictResponse.Allow);
            }
         }
      } else if(xd_scale.type == AxisType.Log) {
         // Log x labels: first finds the last decade tick inside the limits and labels it with
         // Update, which sets the right bound for later labels; the ticks before it are then
         // labelled left to right, Allow for the first and last of the tick range and Forbid
         // otherwise, stopping once textConflict reports a conflict.
         double y = 0;
         for(double x = xd_scale.aq; x < (xd_scale.bq+0.5*xd_scale.q); x+= xd_scale.q) {
            if(countGuard++ > 100) {
               break;
            }
            if(x >= (xd_scale.a-LOGFUZZ) && x <= (xd_scale.b+LOGFUZZ)) {
               y = x;
            }
         }
         putnum(AxisDirection.X,Math.Pow(10,y),y,TextConflictResponse.Update);
         for(double x = xd_scale.aq; x < y; x += xd_scale.q) {
            if(countGuard++ > 100) {
               break;
            }
            if(x >= (xd_scale.a-LOGFUZZ) && x <= (xd_scale.b+LOGFUZZ)) {
               TextConflictResponse mode;
               if(x==xd_scale.aq || (x+xd_scale.q) >= (xd_scale.bq+0.5*xd_scale.q)) {
                  mode = TextConflictResponse.Allow;
               } else {
                  mode = TextConflictResponse.Forbid;
               }
               putnum(AxisDirection.X,Math.Pow(10,x),x,mode);
               if(textConflict()) {
                  break;
               }
            }
         }
      }
      // Same tolerance and snapping as the linear x labels.
      if(yd_scale.type == AxisType.Linear) {
         for(double y = yd_scale.aq; y < (yd_scale.bq+0.5*yd_scale.q); y+= yd_scale.q) {
            if(countGuard++ > 100) {
               break;
            }
            if(y >= (yd_scale.a-0.001*yd_scale.q) && y <= (yd_scale.b+0.001*yd_scale.q)) {
               if(Math.Abs(y) < 0.1*yd_scale.q) {
                  y = 0.0;
               }
               putnum(AxisDirection.Y,y,y,TextConflictResponse.Allow);
            }
         }
      } else if(yd_scale.type == AxisType.Log) {
         for(double y = yd_scale.aq; y < (yd_scale.bq+0.5*yd_scale.q); y+= yd_scale.q) {
            if(countGuard++ > 100) {
               break;
            }
            if(y >= (yd_scale.a-LOGFUZZ) && y <= (yd_scale.b+LOGFUZZ)) {
               putnum(AxisDirection.Y,Math.Pow(10,y),y,TextConflictResponse.Allow);
            }
         }
      }
      pop_graphics_state();
      // Zero lines are drawn only for linear axes whose final limits straddle 0.
      if(gridf() == 2 && yd_scale.type==AxisType.Linear && yd_scale.a < 0 && yd_scale.b > 0) {
         _g2.move(xd_scale.a,0);
         _g2.draw(xd_scale.b,0);
      }
      if(gridf() == 2 && xd_scale.type==AxisType.Linear && xd_scale.a < 0 && xd_scale.b > 0) {
         _g2.move(0,yd_scale.a);
         _g2.draw(0,yd_scale.b);
      }
   }
   /// <summary>
   /// Draws one sample per curve in the strip right of the axes with a 0..10 by 0..1 window: a line
   /// from x 1 to 9, or a single dot or square at x 5, starting at y 0.9 and stepping down 0.15, so
   /// the seventh entry sits at about 0. The callback's name is centred on the sample; a null name
   /// or callback draws no text.
   /// </summary>
   public void drawLegend() {
      if(_curveList==null) {
         return;
      }
      if(_legend==0) {
         return;
      }
      Curve curve;
      double x,y;
      double xvmin, xvmax, yvmin, yvmax;
      xvmin=axis_viewport_xmax;
      xvmax=1;
      yvmin=axis_viewport_ymin;
      yvmax=axis_viewport_ymax;
      _g2.viewport(xvmin,xvmax,yvmin,yvmax);
      _g2.window(0,10,0,1);
      double x0 = 1;
      double x1 = 9;
      x = (x0+x1)/2;  //  mid point of line in legend
      y = 0.9;
      for(curve = _curveList; curve != null; curve = curve.next) {
         push_graphics_state();
         if(_propertySetter!=null) {
            _propertySetter(curve.b,this);
         }
         if(_drawAsDots) {
            dot(	x,y,_dotSize);
         } else if(_drawAsSquares) {
            square(	x,y,_dotSize);
         } else {
            _g2.move(x0,y);
            _g2.draw(x1,y);
         }
         pop_graphics_state();
         if(_curveNameCallback!=null) {
            String s = _curveNameCallback(curve.b);
            if(s!=null) {
               drawString(s,'C','M',x,y,2.0,2.0,0, TextConflictResponse.Allow);
            }
         }
         y -= 0.15;
      }
      // Same trailing call with 0L as in drawCurves.
      if(_propertySetter!=null) {
         _propertySetter(0L,this);
      }
   }
   /// <summary>
   /// Maps data coordinates to view coordinates; on log axes the value is first taken as log10, and
   /// a non-positive value returns false with both outputs 0.
   /// </summary>
   public bool encode(double userX,double userY,out double viewX,out double viewY) {
      AxisSpecification xd_scale = _xdx;
      AxisSpecification yd_scale = _ydx;
      viewX=viewY=0;
      if(xd_scale.type == AxisType.Log) {
         if(userX > 0) {
            userX = Math.Log10(userX);
         } else {
            return false;
         }
      }
      if(yd_scale.type == AxisType.Log) {
         if(userY > 0) {
            userY = Math.Log10(userY);
         } else {
            return false;
         }
      }
      return _g2.encode(userX,userY,out viewX,out viewY);
   }
   /// <summary>
   /// Inverse of encode: _g2.resolve gives window coordinates, which log axes turn back into
   /// 10^value.
   /// </summary>
   public bool resolve(double viewX,double viewY,out double userX,out double userY) {
      AxisSpecification xd_scale = _xdx;
      AxisSpecification yd_scale = _ydx;
      if(_g2.resolve(viewX,viewY,out userX,out userY)==false) {
         return false;
      }
      if(xd_scale.type == AxisType.Log) {
         userX = Math.Pow(10,userX);
      }
      if(yd_scale.type == AxisType.Log) {
         userY = Math.Pow(10,userY);
      }
      return true;
   }

   /*
    *  Support routines for axis.cc
    */

   private void setup_3d() {
      // k counts curves plus one, so 4 curves give an increment of 0.1/5 = 0.02, and the total
      // shift stays below 0.1.
      Curve b;
      int k=1;
      for(b=_curveList;b!=null;b=b.next) k++;
      _quasi3d_increment=0.1/k;
   }

   /// <summary>
   /// Resets every option and sets a to +infinity and b to -infinity; q, aq, bq and qm are left as
   /// they are.
   /// </summary>
   private static void initializeAxisSpecification(ref AxisSpecification p) {
      p.type=AxisType.Linear;
      p.scale_expands=false;
      p.fix_a=p.fix_b=p.fix_q=false;
      p.tight_a=false;
      p.tight_b=false;
      p.dataMin=Double.PositiveInfinity;
      p.dataMax=Double.NegativeInfinity;
      p.a=Double.PositiveInfinity;
      p.b=Double.NegativeInfinity;
      p.format="G";
   }

   private static void initializeDataLimits(ref AxisSpecification p) {
      p.dataMin=Double.PositiveInfinity;
      p.dataMax=Double.NegativeInfinity;
   }

   /// <summary>
   /// Widens dataMin/dataMax with the first n values of x. Linear axes skip NaN and infinities; log
   /// axes consider only positive values and record their log10, e.g. 0.01 and 1000 give -2 and 3.
   /// </summary>
   private static void updateDataLimits(ref AxisSpecification p,int n, double[] x) {
      int k;
      /*
       *  update the data limits
       */
      if(p.type == AxisType.Linear) {
         for(k=0;k<n;k++) {
            if(Double.IsInfinity(x[k]) || Double.IsNaN(x[k])) {
         } else {
               if(p.dataMin > x[k]) {
                  p.dataMin = x[k];
               }
               if(p.dataMax < x[k]) {
                  p.dataMax = x[k];
               }
            }
         }
      } else {
         for(k=0;k<n;k++) {
            if(x[k]>0 && (p.dataMin > Math.Log10(x[k]))) {
               p.dataMin = Math.Log10(x[k]);
            }
         }
         for(k=0;k<n;k++) {
            if(x[k]>0 && (p.dataMax < Math.Log10(x[k]))) {
               p.dataMax = Math.Log10(x[k]);
            }
         }
      }
   }

   /// <summary>
   /// Derives a and b from the data unless fixed, rounds them to tick multiples, then lets unfixed
   /// limits take the rounded values. Tight limits are reassigned after rounding, so the axis ends
   /// exactly at the data while ticks still start at aq. With fix_q the given q is kept, the tick
   /// range equals a..b and qm = 0 means no minor ticks. With no data, a = +infinity and b =
   /// -infinity reach lim, which returns -1..1.
   /// </summary>
   private static void updateAxisSpecification(ref AxisSpecification p) {
      /*
       *  finally do the scaling
       */
      if(!p.fix_a) {
         p.a = p.dataMin;
      }
      if(!p.fix_b) {
         p.b = p.dataMax;
      }
      if(p.tight_a) {
         p.a = p.dataMin;
      }
      if(p.tight_b) {
         p.b = p.dataMax;
      }
      if(p.fix_q) {
         p.aq = p.a;
         p.bq = p.b;
         p.qm=0;
         return;
      }
      if(p.type == AxisType.Linear) {
         lim(p.a,p.b,out p.aq,out p.bq,out p.q,out p.qm,out p.format);
      } else {
         lim_log(p.a,p.b,out p.aq,out p.bq,out p.q,out p.qm,out p.format);
      }
      if(!p.fix_a) {
         p.a = p.aq;
      }
      if(!p.fix_b) {
         p.b = p.bq;
      }
      if(p.tight_a) {
         p.a = p.dataMin;
      }
      if(p.tight_b) {
         p.b = p.dataMax;
      }
   }

   /// <summary>
   /// Chooses a rounded linear tick layout. The range is scaled by powers of ten until it lies in
   /// [10, 100), then steps 2, 5, 10 and 20 are tried until at most 6 ticks result. Example: a =
   /// 0.22, b = 0.87 scale by 100 to 22..87; steps 2, 5 and 10 give 34, 15 and 8 ticks, step 20
   /// gives 20..100 with 5, so aq = 0.2, bq = 1.0, q = 0.2, qm = 0.1, format "F1".
   /// </summary>
   private static void lim(double a,double b,out double aq,out double bq,out double q,out double qm,out string format) {
      /*
       * given a and b, lim picks aq and bq and q for the axis.
       *
       * input:
       *   if b <= a, then aq=a-1 and bq=b+1
       *
       * output:
       *   aq         bq         q
       *   0.20000    0.30000    0.01000
       *   0.20000    0.71000    0.10000
       *   0.22000    0.71000    0.10000
       *   0.22000    0.81000    0.10000
       *   0.22000    0.81000    0.10000
       *   0.22000    0.87000    0.10000
       *   0.12000    0.87000    0.10000
       *
       */
      if(b <= a) {
         // Empty or inverted range: one unit is added on each side, the infinity checks turn
         // never-updated sentinels into -1..1, and e.g. a = b = 5 gives 4..6 with q = 1.
         aq = a-1;
         if(aq == Double.PositiveInfinity) {
            aq = -1;
         }
         bq = b+1;
         if(bq == Double.NegativeInfinity) {
            bq = 1;
         }
         q=1;
         qm=0;
         format="G";
         return;
      }
      double c=b-a;		// range of user's data
      double s=1;		// scale factor
      int z=0;		// decimal shift (to recover aq, bq and q to unscaled value)
      int njump;		// number of ticmarks
      int cGuardCount=0;
      // s tracks the power of ten and z its exponent, which later becomes the number of decimals
      // in the F format; one guard of 1000 steps covers both loops.
      while(((s*c)<10.0) && (s<Double.PositiveInfinity)) {
         if(cGuardCount++ < 1000) {
            s *= 10.0;
            z += 1;
         } else {
            break;
         }
      }
      while((s*c>=100.0) && (s>0)) {
         if(cGuardCount++ < 1000) {
            s /= 10.0;
            z -= 1;
         } else {
            break;
         }
      }
      a *= s;
      b *= s;
      c = b-a;
      // Each try overwrites aq and bq, so the outputs come from the last step tried.
      njump = limtry(a,b,q=2,out aq,out bq);
      if(njump>6) {
         njump = limtry(a,b,q=5,out aq,out bq);
      }
      if(njump>6) {
         njump = limtry(a,b,q=10,out aq,out bq);
      }
      if(njump>6) {
         njump = limtry(a,b,q=20,out aq,out bq);
      }
      // Minor spacing in scaled units: 1 for steps 2 and 5, none for 10, 10 for 20.
      qm=0;
      if(q<10) {
         qm=1;
      }
      if(q>10) {
         qm=10;
      }
      // A step of 10 or more scaled units needs one decimal fewer; e.g. step 10 at s = 100 labels
      // 0.1, 0.2, ... with F1.
      if(q>=10) {
         z--;
      }
      // Very small or large scales fall back to the general "G" format; F takes max(z, 0)
      // decimals.
      if(z > 4 || z < -4 || Math.Abs(a) > 100000 || Math.Abs(b) > 100000) {
         format="G";
      } else {
         format = (new System.Text.StringBuilder()).AppendFormat("F{0}", z < 0 ? 0 : z).ToString();
      }
      // Undoes the scaling so all outputs are in the caller's units.
      aq /= s;
      bq /= s;
      q /= s;
      qm /= s;
   }
   /// <summary>
   /// Rounds a down and b up to multiples of q and returns the inclusive tick count; the 1e-6
   /// allowance keeps a b that already sits on a multiple, give or take floating-point error, from
   /// moving to the next one. E.g. a = 22, b = 87, q = 5 gives 20..90 and 15 ticks.
   /// </summary>
   private static int limtry(double a,double b,double q,out double aq,out double bq) {
      aq = q*Math.Floor(a/q);
      bq = q*Math.Ceiling(b/q-1.0E-6);
      int njump = (int)(1+((bq-aq)/q));
      return(njump);
   }

   private static void lim_log(double a,double b,out double aq,out double bq,out double q,out double qm,out string foraqt) {
      /*
       *  Fancy algorithm to design a logarithmic scale.
       *
       *
       *  input:
       *     a and b   (min and max desired)
       *  output:
       *     aq and bq  (actual min and max)
       *     q          (interval/increment)
       *     qm         (number of minor tic marks)
       *     foraqt       (string descibing format)
       *
       *
       *  examples with output
       *
       *           a        b          aq       bq      q           qm
       *       5.02575  5.06921    5.00000   5.10000  0.02000     0.00000
       *       0.00230  0.00879    0.00200   0.00900  0.00100    -1.0
       *       0.00230  0.00889    0.00200   0.00900  0.00100     0.00000
       *       0.00230  0.00899    0.00200   0.00900  0.00100     0.00000
       *       0.00230  0.00909    0.00100   0.01000  0.00100     0.0
       *       0.00231  0.00870    0.00200   0.00900  0.00100    -1.0
       *       0.00265  0.00904    0.00200   0.00900  0.00100    -1.0
       *       0.00278  0.00949    0.00200   0.01000  0.00100    -1.0
       *       0.00288  0.00856    0.00200   0.00900  0.00100    -1.0
       *       0.00359  0.00598    0.00300   0.00600  0.00100    -1.0
       *       0.00359  0.00694    0.00300   0.00800  0.00100    -1.0
       *       0.00501  0.00894    0.00500   0.00900  0.00100    -1.0
       *       0.00510  0.00894    0.00400   0.00900  0.00100    -1.0
       *       0.00598  0.00898    0.00500   0.00900  0.00100    -1.0
       *      21.90877  {error aq==bq}
       *      21.90877 21.96954   21.90000  22.00000  0.02000     0.0
       *      21.90877 23.17620   21.90000  23.20000  0.10000     0.0
       *      87.20825 93.26826   87.00000  93.50000  0.50000     0.0
       *      97.53478 100.61151  97.50000 100.75000  0.10000     0.0
       *      473.61484 485.91187 473.60000 486.00000  0.20000     0.0
       *
       */
      aq = 0;
      // a and b are decades here. aq ends at the largest whole number not above a, stepping from
      // 0: a = 1.5 goes up to 2 and back to 1, a = -2.3 goes down to -3. The shared guard stops
      // after 1000 steps in all, e.g. for infinite input.
      int cGuardCount = 0;
      while(aq < a) {
         if(cGuardCount++ < 1000) {
            aq = aq + 1;
         } else {
            break;
         }
      }
      while(aq > a) {
         if(cGuardCount++ < 1000) {
            aq = aq - 1;
         } else {
            break;
         }
      }
      // bq is the smallest whole number, counted up from aq, that is not below b.
      bq = aq;
      while(bq < b) {
         if(cGuardCount++ < 1000) {
            bq = bq + 1.0;
         } else {
            break;
         }
      }
      // q doubles until there are at most 8 steps, e.g. 20 decades give q = 4 and 5 steps.
      q = 1;
      while((bq-aq)/q > 8) {
         if(cGuardCount++ < 100) {
            q = q*2;
         } else {
            break;
         }
      }
      // qm -1 asks ticks for marks at each integer multiple within a decade; spans above 6 decades
      // drop them (0), and with q above 1 a minor mark falls on each decade (1).
      if(q ==1 ) {
         qm=-1;
         if(bq-aq>6.0) {
            qm=0;
         }
      } else {
         qm=1;
      }
      // Custom .NET format applied to the value 10^tick, so 100 prints as 1e+02.
      foraqt="0e+00";
      return;
   }

   /// <summary>
   /// Writes every field of p to the console; each format string ends in \n, so WriteLine leaves a
   /// blank line after each field.
   /// </summary>
   private static void printAxisSpecification(string label, AxisSpecification p) {
      Console.WriteLine("----------------------------\n");
      Console.WriteLine("axis specification {0}\n",label);
      Console.WriteLine("   type = {0}\n",p.type);
      Console.WriteLine("scale_expands = {0}\n",p.scale_expands);
      Console.WriteLine("  fix_a = {0}\n",p.fix_a);
      Console.WriteLine("  fix_b = {0}\n",p.fix_b);
      Console.WriteLine("tight_a = {0}\n",p.tight_a);
      Console.WriteLine("tight_b = {0}\n",p.tight_b);
      Console.WriteLine("  fix_q = {0}\n",p.fix_q);
      Console.WriteLine("dataMin = {0} dataMax = {1}\n",p.dataMin,p.dataMax);
      Console.WriteLine("      a = {0}       b = {1}\n",p.a,p.b);
      Console.WriteLine("     aq = {0}      bq = {1}\n",p.aq,p.bq);
      Console.WriteLine("      q = {0}\n",p.q);
      Console.WriteLine("     qm = {0}\n",p.qm);
      Console.WriteLine(" format = {0}\n",p.format);
   }

   /// <summary>
   /// Draws ticks from coordinate 0 to length t, major ones at a, a+q, ... while below b + 0.5q,
   /// and minor ones of length tm every qm between them, stopping half a minor step short of the
   /// next major and at b. One guard of 100 counts majors and minors together; reaching it on a
   /// major ends the whole call.
   /// </summary>
   private void ticks(double a,double b,double q,AxisType type,double qm,double t,double tm,AxisDirection direction) {
      int cGuardCount = 0;
      if(type == AxisType.Linear) {
         double x;
         for(x=a; x < b+0.5*q; x+= q) {
            if(cGuardCount++ > 100) {
               return;
            }
            if(direction==AxisDirection.Y) {
               _g2.move(0,x);
               _g2.draw(t,x);
            } else {
               _g2.move(x,0);
               _g2.draw(x,t);
            }
            if(qm > 0) {
               double m;
               for(m=x+qm; m < x+q-0.5*qm && m < b; m+= qm) {
                  if(cGuardCount++ > 100) {
                     break;
                  }
                  if(direction==AxisDirection.Y) {
                     _g2.move(0,m);
                     _g2.draw(tm,m);
                  } else {
                     _g2.move(m,0);
                     _g2.draw(m,tm);
                  }
               }
            }
         }
      } else if(type == AxisType.Log) {
         double x;
         for(x=a; x < b+0.5*q; x+= q) {
            if(cGuardCount++ > 100) {
               return;
            }
            if(direction==AxisDirection.Y) {
               _g2.move(0,x);
            } else {
               _g2.move(x,0);
            }
            if(direction==AxisDirection.Y) {
               _g2.draw(t,x);
            } else {
               _g2.draw(x,t);
            }
            if(qm > 0) {
               double m;
               for(m=x+qm; m < x+q-0.5*qm && m < b; m+= qm) {
                  if(cGuardCount++ > 100) {
                     break;
                  }
                  if(direction==AxisDirection.Y) {
                     _g2.move(0,m);
                  } else {
                     _g2.move(m,0);
                  }
                  if(direction==AxisDirection.Y) {
                     _g2.draw(tm,m);
                  } else {
                     _g2.draw(m,tm);
                  }
               }
            }
            // qm < 0 on a log axis: marks at x + log10(m) for m = 1..9, e.g. from decade 2 at 2,
            // 2.301, 2.477 and so on to 2.954; m = 1 repeats the major tick.
            if(qm < 0) {
               double m;
               for(m=1; m < 10; m++) {
                  double mm = x+Math.Log10(m);
                  if(direction==AxisDirection.Y) {
                     _g2.move(0,mm);
                  } else {
                     _g2.move(mm,0);
                  }
                  if(direction==AxisDirection.Y) {
                     _g2.draw(tm,mm);
                  } else {
                     _g2.draw(mm,tm);
                  }
               }
            }
         }
      }
   }
   /// <summary>
   /// Formats v with the axis format and draws it at plot position vplot: x labels centred below
   /// the bottom limit by _sy, y labels right-aligned 0.3*_sx left of the left limit. On log axes v
   /// is 10^vplot.
   /// </summary>
   private void putnum(AxisDirection c,double v,double vplot, TextConflictResponse textConflictResponse) {
      string label;
      AxisSpecification xd_scale = _xdx;
      AxisSpecification yd_scale = _ydx;
      textConflictResponse = TextConflictResponse.Allow;
      label = v.ToString(c==AxisDirection.X ? xd_scale.format : yd_scale.format);
      if(c==AxisDirection.X) {
         drawString(label,'C','T',vplot,yd_scale.a-1.0*_sy,_sx,_sy,0, textConflictResponse);
      } else {
         drawString(label,'R','C',xd_scale.a-0.3*_sx,vplot,_sx,_sy,0, textConflictResponse);
      }
   }

    /// <summary>
    /// View x coordinate that a Forbid label must start right of; each drawString call sets it to
    /// that label's right edge.
    /// </summary>
    int _minimumAllowableTextLeft;

    public void setMinimumAllowableTextLeft(int n) {
        _minimumAllowableTextLeft = n;
    }

    /// <summary>
    /// View x coordinate that a Forbid label must end left of; set to a label's left edge when it
    /// is drawn with Update.
    /// </summary>
    int _maximumAllowableTextRight;

    public void setMaximumAllowableTextRight(int n) {
        _maximumAllowableTextRight = n;
    }

    /// <summary>
    /// Set when a Forbid label is skipped and cleared by an Update label; drawAxes stops log x
    /// labelling when it is set.
    /// </summary>
    bool _textConflict;

    public void setTextConflict(bool newTextConflict) {
        _textConflict = newTextConflict;
    }
    
    public bool textConflict() { return _textConflict; }
    
    public int minimumAllowableTextLeft() { return _minimumAllowableTextLeft; }
    public int maximumAllowableTextRight() { return _maximumAllowableTextRight; }


    public enum TextConflictResponse {	// how should stringDraw respond to a conflict?
        Forbid,	// don't draw when it can't fit
        Allow,	// draw regardless of fit
        Update	// update the conflict width check
    }

    private void drawString(string label,char alignH,char alignV,double x,double y,double sx,double sy,double theta, TextConflictResponse textConflictResponse) {
        if(_DXF != null) {
            drawStringDXF(label,alignH,alignV,x,y,sx,sy,theta, textConflictResponse);
        } else {
            drawStringWindows(label,alignH,alignV,x,y,sx,sy,theta, textConflictResponse);
        }
    }
    /* allow an object to be stored in a plot object.  It can be used
    *  by the callback routines in the main program to allow a C++ object
    * to behave as s C object.  This allows the program to circumvent the
    * API limitation preventing C++ namespaces from being compliant with
    * global namespace functional callbacks
    */
    public void setDXF(Object s) { _DXF = s;}
    private void drawStringDXF(string label,char alignH,char alignV,double x,double y,double sx,double sy, double theta, TextConflictResponse textConflictResponse) {
        double dx = 0.03;
        _g2.transform1(ref x,ref y);
        double vxt;
        vxt=x;
        switch(alignH) {
            case 'C': vxt -= 0.319*dx*label.Length;
            break;
            case 'R': vxt -= 0.638*dx*label.Length;
            break;
        }
        switch(alignH) {
            case 'C': break;
            case 'R': break;
        }
    }

    /// <summary>
    /// Draws label in view coordinates: the anchor (x, y) is encoded, the string is measured with
    /// the current font (width limit 999) and truncated to whole units, and alignH 'L'/'C'/'R' and
    /// alignV 'T'/'C'/'B' shift the box so that edge or centre sits at the anchor. rectForLabel is
    /// called first for its conflict bookkeeping; its rectangle is not used.
    /// </summary>
    public void drawStringWindows(string label,int alignH,int alignV,double x,double y,double sx,double sy, double theta, TextConflictResponse textConflictResponse) {
        rectForLabel(label,alignH,alignV,x,y,sx,sy,0,0,theta, textConflictResponse);
        double vxt,vyt;
        _g2.encode(x, y,out vxt,out vyt);
        double htlw;	// half the true line width of the string
        double htlh;	// half the true line height of the string
        /*
         * mimic the old 'text' coordinate transform pipeline
         * that was: scale, then translate to user position
         * and finaly do a clockwise rotation.
         * The clockwise rotation needs to be encoded so that text
         * is all rotated the same given how the page is rotated
         *
         * Unfortunately, FreeMat likes its text to be flipped upside
         * is the wrong orientation, so we flip the bounding box back
         * to the correct orientation.
         *
         */
        double xpos = vxt, ypos = vyt; // Save the position at which we are drawing the text
        NSSize size;
        SizeF sz1 = _g2.graphics().MeasureString(label, _g2.font(), 999);
        size.height = sz1.Height;
        size.width = sz1.Width;
        htlh = (int)(size.height);
        htlw = (int)(size.width);
        double vxbll, vxbtl;
        double vyb;
        switch(alignH) {
            case 'C': vxt -= htlw/2.0;
            break;
            case 'R': vxt -= htlw;
            break;
            case 'L':
            default: break;
        }
        switch(alignV) {
            case 'C': vyt -= htlh/2.0;
            break;
            case 'B': vyt -= htlh;
            break;
            case 'T':
            default:
            break;
        }
        vxbll = vxt;
        vxbtl = vxbll+htlw;
        vyb = vyt;
        // Update starts a new run of labels by clearing the conflict flag.
        if(textConflictResponse == TextConflictResponse.Update) {
            setTextConflict(false);
        }
        // Any response but Forbid draws regardless; Forbid draws only if the box lies strictly
        // between the left and right bounds, and otherwise sets the conflict flag.
        if(textConflictResponse != TextConflictResponse.Forbid || ((vxbll > minimumAllowableTextLeft()) && (vxbtl < maximumAllowableTextRight()))) {
            // Transforms are prepended, so a point is first shifted by the alignment offset, then
            // rotated by -theta about the origin, then moved to the anchor; alignment therefore
            // follows the text's own direction. GDI+ angles turn clockwise with y down, so
            // negating makes positive theta turn the text counter-clockwise, e.g. 90 for the y
            // title.
            _g2.graphics().TranslateTransform((float)xpos,(float)ypos);
            double xt,yt;
            xt=0;
            yt=0;
            switch(alignH) {
                case 'C': xt = -htlw/2;
                break;
                case 'R': xt = -htlw;
                break;
                case 'L':
                default: break;
            }
            switch(alignV) {
                case 'C': yt = -htlh/2;
                break;
                case 'B': yt = -htlh;
                break;
                case 'T':
                default:
                break;
            }
            _g2.graphics().RotateTransform(-(float)theta, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            _g2.graphics().TranslateTransform((float)xt,(float)yt);
            _g2.graphics().DrawString(label, _g2.font(), _g2.brush(), 0, 0);
            // ResetTransform leaves the identity matrix, discarding any transform set before the
            // call.
            _g2.graphics().ResetTransform();
        } else {
            setTextConflict(true);
        }
        // Every call, drawn or not, moves the left bound to this label's right edge; only Update
        // sets the right bound, to its left edge.
        setMinimumAllowableTextLeft((int) vxbtl);
        if(textConflictResponse == TextConflictResponse.Update) {
            setMaximumAllowableTextRight((int) vxbll);
        }
    }

    /// <summary>
    /// Fills a black circle of diameter w view units centred on the encoded point; nothing is drawn
    /// if encode fails.
    /// </summary>
    public void dot(double x,double y,double w) {
        double vx,vy;
        if(!_g2.encode(x,y,out vx,out vy)) {return;}
        x=vx;y=vy;
        _g2.graphics().FillEllipse(System.Drawing.Brushes.Black, (float)(x-w/2), (float)(y-w/2), (float)w, (float)w);
    }
    /// <summary>
    /// Same as dot with a filled black square of side w.
    /// </summary>
    public void square(double x,double y,double w) {
        double vx,vy;
        if(!_g2.encode(x,y,out vx,out vy)) {return;}
        x=vx;y=vy;
        _g2.graphics().FillRectangle(System.Drawing.Brushes.Black, (float)(x-w/2), (float)(y-w/2), (float)w, (float)w);
    }

    public struct NSSize {
        public double width;
        public double height;
    }
    /* plotter handling of stack */
    public void push_graphics_state() {
        _g2.PushGraphicsState();
    }
    public void pop_graphics_state() {
        _g2.PopGraphicsState();
    }

    /// <summary>
    /// Computes, without drawing, the view-space rectangle a label would occupy, with the same
    /// measuring and conflict bookkeeping as drawStringWindows. The rectangle's origin is the
    /// horizontal alignment offset with y 0; for nonzero theta the origin and size vectors are
    /// rotated by theta and negative extents are flipped so width and height stay positive, then
    /// the anchor is added.
    /// </summary>
    UBCRECT rectForLabel(string label,int alignH,int alignV,double x,double y,double sx,double sy,double tx,double ty,double theta, TextConflictResponse textConflictResponse) {
        double vxt,vyt; /* text position */
        _g2.encode(x,y,out vxt,out vyt);/*get the equivalent point on the view plane */
        /*
        * mimic the old 'text' coordinate transform pipeline
        * that was: scale, then translate to user position
        * and finaly do a clockwise rotation.
        * The clockwise rotation needs to be encoded so that text
        * is all rotated the same given how the page is rotated
        *
        * Unfortunately, FreeMat likes its text to be flipped upside
        * is the wrong orientation, so we flip the bounding box back
        * to the correct orientation.
        */
        double htlw; /* half the true line width of the string*/
        double htlh; /* half the true line height of the string */
        NSSize size;
        SizeF sz1 = _g2.graphics().MeasureString(label, _g2.font(), 999);
        size.height = sz1.Height;
        size.width = sz1.Width;
        htlh = (int)(size.height);
        htlw = (int)(size.width);
        double xpos = vxt, ypos = vyt;
        /* form the rectangle */
        NSRect rect = default(NSRect);
        double vxbll;
        double vxbtl;
        double vyb;
        double xorg,yorg;
        UBCRECT ans = default(UBCRECT);
        switch(alignH) {
            case 'C': vxt -= htlw/2.0;
            break;
            case 'R': vxt -= htlw;
            break;
            case 'L':
            default: break;
        }
        switch(alignV) {
            case 'C': vyt -= htlh/2.0;
            break;
            case 'B': vyt -= htlh;
            break;
            case 'T':
            default:
            break;
        }
        // tx and ty are truncated to integers before shifting the box used for the conflict test.
        vxt=vxt+(int)tx;
        vyt=vyt+(int)ty;
        vxbll = vxt;	/* bounding box test limits need to be same? as string drawStringWindows()? */
        vxbtl = vxbll+htlw;
        vyb = vyt;
        xorg=0;
        yorg=0;
        switch(alignH) {
            case 'C': xorg = -htlw/2;
            break;
            case 'R': xorg = -htlw;
            break;
            case 'L':
            default: break;
        }
        switch(alignV) {
            case 'C': yorg = -htlh/2;
            break;
            case 'B': yorg = -htlh;
            break;
            case 'T':
            default:
            break;
        }
        rect.origin.x = xorg;
        rect.origin.y = 0*yorg;
        rect.size.width = size.width;
        rect.size.height = size.height;
        if(textConflictResponse == TextConflictResponse.Update) {
            setTextConflict(false);
        }
        if(textConflictResponse != TextConflictResponse.Forbid || ((vxbll > minimumAllowableTextLeft()) && (vxbtl < maximumAllowableTextRight()))) {
            if(theta != 0) {
                double alpha = 0.017453292519943295*theta;
                double xt0 = rect.origin.x;
                double yt0 = rect.origin.y;
                double xta = Math.Cos(alpha)*xt0 - Math.Sin(alpha)*yt0;
                double yta = Math.Sin(alpha)*xt0 + Math.Cos(alpha)*yt0;
                rect.origin.x = xta;
                rect.origin.y = yta;
                xt0 = rect.size.width;
                yt0 = rect.size.height;
                xta = Math.Cos(alpha)*xt0 - Math.Sin(alpha)*yt0;
                yta = Math.Sin(alpha)*xt0 + Math.Cos(alpha)*yt0;
                rect.size.width = xta;
                rect.size.height = yta;
                if(rect.size.width < 0) {
                    rect.origin.x = rect.origin.x + rect.size.width;
                    rect.size.width = -rect.size.width;
                }
                if(rect.size.height < 0) {
                    rect.origin.y = rect.origin.y + rect.size.height;
                    rect.size.height = -rect.size.height;
                }
            }
            rect.origin.x = rect.origin.x + xpos;
            rect.origin.y = rect.origin.y + ypos;
        } else {
            setTextConflict(true);
        }
        setMinimumAllowableTextLeft((int) vxbtl);
        if(textConflictResponse == TextConflictResponse.Update) {
            setMaximumAllowableTextRight((int) vxbll);
        }
        ans.origin.x = rect.origin.x;
        ans.origin.y = rect.origin.y;
        ans.size.width = rect.size.width;
        ans.size.height = rect.size.height;
        return ans;
    }
    /// <summary>
    /// Returns the left edge of the rectangle the label for v would occupy at vplot: x labels
    /// centred on the bottom limit, y labels right-aligned at the left limit and shifted 5 units
    /// further left by tx.
    /// </summary>
    private double measurenum(AxisDirection c,double v,double vplot, TextConflictResponse textConflictResponse) {
        UBCRECT t;
        string label;
        AxisSpecification xd_scale = _xdx;
        AxisSpecification yd_scale = _ydx;
        textConflictResponse = TextConflictResponse.Allow;
        label = v.ToString(c==AxisDirection.X ? xd_scale.format : yd_scale.format);
        if(c==AxisDirection.X) {
            t = rectForLabel(label,'C','T',vplot,yd_scale.a,_sx,_sy, 0,0,0, textConflictResponse);
        } else {
            t = rectForLabel(label,'R','C',xd_scale.a,vplot,_sx,_sy,-5,0,0, textConflictResponse);
        }
        return t.origin.x;
    }
}
