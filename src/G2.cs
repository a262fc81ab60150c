/*
 * Maps model points through an optional stack of 2D affine transforms into a window rectangle,
 * clips each line to that window, and scales the result into a pixel viewport inside a frame,
 * where the lines are drawn with System.Drawing. Points flow from move and draw (transform, extent
 * tracking, clipping) to cdo_move and cdo_line (normalise to 0..1 of the window, optional
 * dashing), then to systemLevelDraw (viewport pixels) and sdraw, which draws from the last pixel
 * point. The pen position, current point, dash progress and last pixel point are shared across
 * these calls, so every drawing path has to go through them in that order. Call frame before
 * viewport, because viewport derives pixels from the frame and resets the window. encode and
 * resolve convert between model and pixel coordinates for callers.
 */
using System;
using System.Drawing;
/// 
/// G2 drawing package
/// 
public class G2 {
  /// <summary>
  /// When true, move hides off-window points and draw trims segments to the window.
  /// </summary>
  private bool _clip;
  /// <summary>
  /// Frame edges in pixels; top may be numerically smaller than bottom, which makes the vertical
  /// sizes below negative.
  /// </summary>
  private double _left;
  private double _right;
  private double _top;
  private double _bottom;
  /// <summary>
  /// Viewport bounds as fractions of the frame, 0..1.
  /// </summary>
  private double _vxmin;
  private double _vxmax;
  private double _vymin;
  private double _vymax;
  /// <summary>
  /// Viewport origin and signed size in pixels, derived from the frame by viewport; _viewy is the
  /// pixel row of the window's bottom edge.
  /// </summary>
  private double _viewx;
  private double _viewdx;
  private double _viewy;
  private double _viewdy;
  /// <summary>
  /// Window in transformed model units; it is both the clip rectangle and the range mapped onto the
  /// viewport.
  /// </summary>
  private double _clipxl;
  private double _clipxr;
  private double _clipyb;
  private double _clipyt;
  /// <summary>
  /// Bounding box of every transformed point passed to move or draw since newdrawing.
  /// </summary>
  private double _xmin;
  private double _xmax;
  private double _ymin;
  private double _ymax;
  /// // current x model coordinates 
  private double _currx;
  /// // current y model coordinates 
  private double _curry;
  /// // previous x model coordinates 
  private double _penx;
  /// // previous y model coordinates 
  private double _peny;
  /// // previous polygon x model coordinates 
  private double _polyx;
  /// // previous polygon y model coordinates 
  private double _polyy;
  /// <summary>
  /// Signed angle, in radians, that the polygon's unclipped points have swept around the window
  /// centre since poly0.
  /// </summary>
  private double _theta;
  private PolyState _pstate;
  /// <summary>
  /// Top of the transform stack; null means points pass through unchanged.
  /// </summary>
  private g2stack _stack;
  /// one 3x3 matrix of the transform stack, linked to the one pushed before it
  private class g2stack {
    public double m11, m12, m13, m21, m22, m23, m31, m32, m33;
    public g2stack prev;
  }
  /// <summary>
  /// Active dash pattern or null for solid lines; _dash_index, _dash_mode and _dash_current_s
  /// record where the pattern stands, and it carries on across segments.
  /// </summary>
  private double[] _dash;
  private int _dash_index;
  private PenState _dash_mode;
  private double _dash_current_s;
  /// <summary>
  /// Last point given to systemLevelDraw, normalised to the window; cdo_line measures the dash
  /// advance from here.
  /// </summary>
  private double _dash_x;
  private double _dash_y;
  private object _DXF;
  /// 
  /// if true then negative results from resolve 
  /// function are clipped to zero and positive results 
  /// are clipped to 1 (for viewport clipping) 
  /// 
  private bool _pinresolve;
  private Graphics _graphics;
  private Pen _pen;
  private Font _font;
  private Brush _brush;
  /// <summary>
  /// returns the current graphics state
  /// </summary>
  public Graphics graphics() { return _graphics; }
  public Font font() { return _font; }
  public Pen pen() { return _pen; }
  public Brush brush() { return _brush; }
  /// <summary>
  /// set the current graphics state
  /// </summary>
  public void setGraphics(Graphics g) { _graphics = g; }
  public void setPen(Pen p) { _pen = p; }
  public void setFont(Font font) { _font = font; }
  public void setBrush(Brush brush) { _brush = brush; }
  /// <summary>
  /// A single saved slot, so a second PushGraphicsState overwrites the first and only one level can
  /// be restored.
  /// </summary>
  private Pen oldPen;
  private Font oldFont;
  public void PushGraphicsState() {
    oldPen = _pen;
    oldFont = _font;
  }
  public void PopGraphicsState() {
    _pen = oldPen;
    _font = oldFont;
  }

  /// <summary>
  /// Starts with a 100 by 100 pixel frame, a window of -1..+1 on both axes, no transform, solid
  /// lines and clipping on.
  /// </summary>
  public G2() {
    _clip = true;
    _pinresolve = true;
    _left = 0.0;
    _right = 100.0;
    _top = 0.0;
    _bottom = 100.0;
    _vxmin = 0.0;
    _vxmax = 1.0;
    _vymin = 0.0;
    _vymax = 1.0;
    _viewx = 0.0;
    _viewdx = 100.0;
    _viewy = 0.0;
    _viewdy = 100.0;
    _clipxl = -1.0;
    _clipxr = +1.0;
    _clipyb = -1.0;
    _clipyt = +1.0;
    _currx = _curry = 0.0;
    _penx = _peny = 0.0;
    _pstate = PolyState.Idle;
    _stack = null;
    _dash = null;
    _dash_index = 0;
    _dash_mode = PenState.Down;
    _dash_current_s = 0.0;
    _dash_x = _dash_y = 0.0;
    _font = new System.Drawing.Font("Arial", 10);
    _brush = Brushes.Blue;
    _pen = new Pen(Color.Black);
  }

  ~G2() {
    while (_stack != null) {
      pop();
    }
  }

  /// <summary>
  /// Signed: frame(0,100,0,100) gives _viewdy = -100 and _viewdx = 100, so the ratio is -1.
  /// </summary>
  public double viewport_aspect_ratio() {
    return _viewdy / _viewdx;
  }

  /// <summary>
  /// Resets the viewport to the whole frame, and through it the window to 0..1.
  /// </summary>
  public void frame(int left, int right, int top, int bottom) {
    _left = left;
    _right = right;
    _top = top;
    _bottom = bottom;
    viewport(0, 1, 0, 1);
  }

  /// <summary>
  /// Example: with frame(0,200,0,100), viewport(0.5,1,0,1) gives _viewx=100, _viewdx=100,
  /// _viewy=100, _viewdy=-100, and the window becomes 0.5..1 by 0..1.
  /// </summary>
  public void viewport(double xmin, double xmax, double ymin, double ymax) {
    _vxmin = xmin;
    _vxmax = xmax;
    _vymin = ymin;
    _vymax = ymax;
    _viewx = _left + xmin * (_right - _left);
    _viewdx = (xmax - xmin) * (_right - _left);
    _viewy = _bottom + ymin * (_top - _bottom);
    _viewdy = (ymax - ymin) * (_top - _bottom);
    window(xmin, xmax, ymin, ymax);
  }

  /// <summary>
  /// Shrinks the larger pixel size to the smaller one so both axes share a scale, then recomputes
  /// the right and top fractions; viewdx 200 and viewdy -100 become 100 and -100. The window is
  /// left unchanged.
  /// </summary>
  public void square() {
    if (Math.Abs(_viewdx) > Math.Abs(_viewdy)) {	// a frame's top may lie above its bottom: keep each sign
      _viewdx = Math.Sign(_viewdx) * Math.Abs(_viewdy);
    } else if (Math.Abs(_viewdy) > Math.Abs(_viewdx)) {
      _viewdy = Math.Sign(_viewdy) * Math.Abs(_viewdx);
    }
    _vxmax = _vxmin + _viewdx / (float)(_right - _left);
    _vymax = _vymin + _viewdy / (float)(_top - _bottom);
  }

  public void boxviewport() {
    double x1;
    double y1;
    double x2;
    double y2;
    // With a DXF target, traces the window border through move and draw with clipping off, then
    // restores the old clip setting.
    if (_DXF != null) {
      bool oldclip;
      /// 
      /// it might be a lot better to leave on the page in most cases 
      /// 
      oldclip = clip(false);
      move(_clipxl, _clipyt);
      draw(_clipxl, _clipyb);
      draw(_clipxr, _clipyb);
      draw(_clipxr, _clipyt);
      draw(_clipxl, _clipyt);
      clip(oldclip);
      return;
    }
    // Otherwise the rectangle is drawn straight in pixels through sdraw, bypassing the window,
    // clipping and dashing.
    x1 = _viewx;
    y1 = _viewy;
    x2 = _viewx + _viewdx;
    y2 = _viewy + _viewdy;
    // An edge that lands exactly on the frame's right or top value is pulled back by one pixel.
    if (x2 == _right) {
      x2--;
    }
    if (y2 == _top) {
      y2--;
    }
    sdraw(x1, y1, PenState.Up);
    sdraw(x1, y2, PenState.Down);
    sdraw(x2, y2, PenState.Down);
    sdraw(x2, y1, PenState.Down);
    sdraw(x1, y1, PenState.Down);
    // Sets the last pixel point back to the pen, so the next line does not start from the box
    // corner.
    cdo_move(_penx, _peny);
  }

  /// <summary>
  /// Moving the pen to the new window's centre gives later lines a defined start point; the current
  /// point in _currx/_curry is left as it was.
  /// </summary>
  public void window(double xl, double xr, double yb, double yt) {
    _clipxl = xl;
    _clipxr = xr;
    _clipyb = yb;
    _clipyt = yt;
    cdo_move(0.5 * (_clipxl + _clipxr), 0.5 * (_clipyb + _clipyt));
  }

  public void get_window(out double xl, out double xr, out double yb, out double yt) {
    xl = _clipxl;
    xr = _clipxr;
    yb = _clipyb;
    yt = _clipyt;
  }

  /// <summary>
  /// Types 1 to 3 select a pattern and any other value gives solid lines; each call restarts at the
  /// first drawn dash.
  /// </summary>
  public void dash(int type) {
    if (type == 1) {
      _dash = dash1;
    } else if (type == 2) {
      _dash = dash2;
    } else if (type == 3) {
      _dash = dash3;
    } else {
      _dash = null;
    }
    _dash_index = 0;
    _dash_mode = PenState.Down;
    _dash_current_s = 0.0;
  }

  /// <summary>
  /// Returns the previous setting so the caller can restore it afterwards, as boxviewport and poly1
  /// do.
  /// </summary>
  public bool clip(bool new_clip) {
    bool old_clip;
    old_clip = _clip;
    _clip = new_clip;
    return old_clip;
  }

  public void newdrawing() {
    _xmin = double.MaxValue;	// nothing drawn yet: the first point sets the extents
    _xmax = -double.MaxValue;
    _ymin = double.MaxValue;
    _ymax = -double.MaxValue;
  }

  public void extents(out double xmin, out double xmax, out double ymin, out double ymax) {
    xmin = _xmin;
    xmax = _xmax;
    ymin = _ymin;
    ymax = _ymax;
  }

  /// <summary>
  /// The point always counts toward the extents and becomes the current point, but the pen moves
  /// only if clipping is off or the point lies inside the window; otherwise the next draw's
  /// clipping finds where the line enters.
  /// </summary>
  public void move(double x, double y) {
    transform(ref x, ref y);
    _currx = x;
    _curry = y;
    if (x < _xmin) {
      _xmin = x;
    }
    if (x > _xmax) {
      _xmax = x;
    }
    if (y < _ymin) {
      _ymin = y;
    }
    if (y > _ymax) {
      _ymax = y;
    }
    if (!_clip || (x >= _clipxl && x <= _clipxr && y >= _clipyb && y <= _clipyt)) {
      cdo_move(x, y);
    }
  }

  /// <summary>
  /// Outcode bits: 1 left of, 2 right of, 4 below, 8 above the window; with the window -1..1, the
  /// point (-2,3) gives 1+8 = 9.
  /// </summary>
  private int code(double x, double y) {
    int outcode;
    outcode = 0;
    if (x < _clipxl) {
      outcode += 1;
    }
    if (x > _clipxr) {
      outcode += 2;
    }
    if (y < _clipyb) {
      outcode += 4;
    }
    if (y > _clipyt) {
      outcode += 8;
    }
    return outcode;
  }

  public void draw(double x2, double y2) {
    int outcode1;
    int outcode2;
    int out_;
    double x1;
    double y1;
    double xa = 0.0;
    double ya = 0.0;
    // The closing pass from poly1 takes no new point: it targets the polygon's first visible
    // point, draws no line to x2,y2, and returns at once if the current point is already there.
    if (_pstate == PolyState.End) {
      if (_currx == _polyx && _curry == _polyy) {
        return;
      }
      x1 = _polyx;
      y1 = _polyy;
    } else {
      transform(ref x2, ref y2);
      if (x2 < _xmin) {
        _xmin = x2;
      }
      if (x2 > _xmax) {
        _xmax = x2;
      }
      if (y2 < _ymin) {
        _ymin = y2;
      }
      if (y2 > _ymax) {
        _ymax = y2;
      }
      x1 = _currx;
      y1 = _curry;
      _currx = x2;
      _curry = y2;
      // Adds the signed angle from centre→previous point to centre→new point, taken as
      // atan2(cross, dot); going from (1,0) to (0,1) around centre (0,0) adds +π/2.
      if (_pstate != PolyState.Idle) {
        double cx = 0.5 * (_clipxl + _clipxr);
        double cy = 0.5 * (_clipyb + _clipyt);
        double dx1 = x1 - cx;
        double dy1 = y1 - cy;
        double dx2 = x2 - cx;
        double dy2 = y2 - cy;
        _theta += Math.Atan2(dx1 * dy2 - dx2 * dy1, dx1 * dx2 + dy1 * dy2);
      }
      // Trims the segment one edge at a time: if both ends lie beyond the same edge the segment is
      // dropped, else the end still outside is moved onto the edge of its lowest set bit and coded
      // again. Example: window -1..1, (-2,0)→(0,0) becomes (-1,0)→(0,0).
      if (_clip) {
        outcode1 = code(x1, y1);
        outcode2 = code(x2, y2);
        while (outcode1 != 0 || outcode2 != 0) {
          if ((outcode1 & outcode2) != 0) {
            return;
          }
          out_ = outcode1;
          if (out_ == 0) {
            out_ = outcode2;
          }
          if ((out_ & 1) != 0) {
            // x2 - x1 cannot be zero here, because only one endpoint lies beyond this edge.
            ya = y1 + (y2 - y1) * (_clipxl - x1) / (x2 - x1);
            xa = _clipxl;
          } else if ((out_ & 2) != 0) {
            ya = y1 + (y2 - y1) * (_clipxr - x1) / (x2 - x1);
            xa = _clipxr;
          } else if ((out_ & 4) != 0) {
            xa = x1 + (x2 - x1) * (_clipyb - y1) / (y2 - y1);
            ya = _clipyb;
          } else if ((out_ & 8) != 0) {
            xa = x1 + (x2 - x1) * (_clipyt - y1) / (y2 - y1);
            ya = _clipyt;
          }
          if (out_ == outcode1) {
            x1 = xa;
            y1 = ya;
            outcode1 = code(xa, ya);
          } else {
            x2 = xa;
            y2 = ya;
            outcode2 = code(xa, ya);
          }
        }
      }
    }
    // The first segment that survives clipping fixes the polygon's start point and puts the pen
    // there.
    if (_pstate == PolyState.Start) {
      _polyx = x1;
      _polyy = y1;
      _pstate = PolyState.Draw;
      cdo_move(x1, y1);
    }
    // If the segment begins somewhere other than the pen, which happens after clipping, the pen
    // must first reach x1.
    if (_penx != x1 || _peny != y1) {
      if (_pstate != PolyState.Idle && (x1 == _clipxl || x1 == _clipxr || y1 == _clipyb || y1 == _clipyt)) {
        /// 
        /// curvature effects require that we include intermediate corners 
        /// we assume that we are a multiple of the border rectangle in length 
        /// and that the curvature is linear along the path (theta divided by the number of corners) 
        /// 
        while (_penx != x1 || _peny != y1) {
          // The walk goes down the left edge, right along the bottom, up the right edge and left
          // along the top. Example: window -1..1, pen (-1,0.5), x1 (1,-0.2): lines go to (-1,-1),
          // then (1,-1), then (1,-0.2).
          if (_penx == _clipxl && _peny != _clipyb) {
            if (x1 == _clipxl && _peny >= y1) {
              cdo_line(x1, y1);
            } else {
              cdo_line(_clipxl, _clipyb);
            }
          } else if (_penx == _clipxr && _peny != _clipyt) {
            if (x1 == _clipxr && _peny <= y1) {
              cdo_line(x1, y1);
            } else {
              cdo_line(_clipxr, _clipyt);
            }
          } else if (_peny == _clipyb && _penx != _clipxr) {
            if (y1 == _clipyb && _penx <= x1) {
              cdo_line(x1, y1);
            } else {
              cdo_line(_clipxr, _clipyb);
            }
          } else if (_peny == _clipyt && _penx != _clipxl) {
            if (y1 == _clipyt && _penx >= x1) {
              cdo_line(x1, y1);
            } else {
              cdo_line(_clipxl, _clipyt);
            }
          } else {
            // A pen that is not on the border cannot be walked, so it jumps, and this ends the
            // loop.
            cdo_move(x1, y1);
          }
        }
      } else {
        cdo_move(x1, y1);
      }
    }
    // The closing pass only brings the pen home; every other pass draws the trimmed segment.
    if (_pstate != PolyState.End) {
      cdo_line(x2, y2);
    }
  }

  /// <summary>
  /// poly0/poly/poly1 is sometimes preferable
  /// to a sequence as move/draw/draw/.../draw because
  /// curvature calculation are avoids for horizontal or vertical lines.
  /// </summary>
  public void poly0() {
    // A polygon stays in Start until one of its segments survives clipping.
    _pstate = PolyState.Start;
    _theta = 0.0;
  }

  public void poly1() {
    int n;
    switch (_pstate) {
        // Closing pass, then back to Idle.
        case PolyState.Draw:
        _pstate = PolyState.End;
        draw(0.0, 0.0);
        _pstate = PolyState.Idle;
        break;
        // No segment was visible, so the polygon either misses the window or surrounds it; theta
        // is rounded to half turns, e.g. 2π gives n = 2, and only a positive count outlines the
        // whole window.
        case PolyState.Start:
        if (_theta >= 0.0) {
          n = (int)(_theta / Math.PI + 0.5);
        } else {
          n = -(int)(0.5 - _theta / Math.PI);
        }
        if (n > 0) {
          bool oldclip;
          /// 
          /// compare poly1() with p2d1() 
          /// it seems that after poly1() focus is lost
          /// suggesting that there may be problems remaining
          /// such as persistency in loops containing poly1()
          /// or the like surrounding by screendump
          /// 
          /// inside loops you will want to bracket with clip(false)
          /// as nothing happens if we have n==0
          /// 
          oldclip = clip(false);
          move(_clipxl, _clipyt);
          draw(_clipxl, _clipyb);
          draw(_clipxr, _clipyb);
          draw(_clipxr, _clipyt);
          draw(_clipxl, _clipyt);
          clip(oldclip);
        }
        break;
    }
    _pstate = PolyState.Idle;
  }

  /// <summary>
  /// Returns pixel coordinates truncated to whole numbers; the result is false when the point lies
  /// more than 0.1% of the window size outside the window.
  /// </summary>
  public bool encode(double x, double y, out double viewX, out double viewY) {
    transform(ref x, ref y);
    x = (x - _clipxl) / (_clipxr - _clipxl);
    y = (y - _clipyb) / (_clipyt - _clipyb);
    viewX = (int)(_viewx + _viewdx * x);
    viewY = (int)(_viewy + _viewdy * y);
    if (x < -0.001 || x > 1.001 || y < -0.001 || y > 1.001) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Keeps the pen in window units and sends the lifted move as 0..1 fractions of the window.
  /// </summary>
  private void cdo_move(double x, double y) {
    _penx = x;
    _peny = y;
    x = (x - _clipxl) / (_clipxr - _clipxl);
    y = (y - _clipyb) / (_clipyt - _clipyb);
    systemLevelDraw(x, y, PenState.Up);
  }
  /// <summary>
  /// returns the conversion factor from g2 units to pixels squared
  /// pixel()/get_metric().fst == get_metric().snd
  /// </summary>
  public void get_metric(out double gxx, out double gyy) {
    // Pixels per window unit, squared, on each axis; viewdx 200 over a window 2 wide gives dx =
    // 100 and gxx = 10000.
    double dx = _viewdx / (_clipxr - _clipxl);
    double dy = _viewdy/ (_clipyt - _clipyb);
    gxx = dx * dx;
    gyy = dy * dy;
  }

  private void cdo_line(double x, double y) {
    double gxx;
    double gyy;
    double dx;
    double dy;
    double ds;
    _penx = x;
    _peny = y;
    x = (x - _clipxl) / (_clipxr - _clipxl);
    y = (y - _clipyb) / (_clipyt - _clipyb);
    // ds is the segment length in viewport pixels, and dx,dy become the normalised step per pixel,
    // so dash lengths are in pixels whatever the window. A zero-length segment skips the loop.
    if (_dash != null) {
      gxx = _viewdx * _viewdx;
      gyy = _viewdy * _viewdy;
      dx = x - _dash_x;
      dy = y - _dash_y;
      ds = Math.Sqrt(dx * gxx * dx + dy * gyy * dy);
      dx /= ds;
      dy /= ds;
      while (ds > 0.0) {
        /// draw to the next endpoint 
        if (_dash[_dash_index] > _dash_current_s + ds) {
          systemLevelDraw(x, y, _dash_mode);
          _dash_current_s += ds;
          ds = 0.0;
        } else {
          double s;
          s = _dash[_dash_index] - _dash_current_s;
          systemLevelDraw(_dash_x + s * dx, _dash_y + s * dy, _dash_mode);
          ds -= s;
          _dash_current_s = 0.0;
          _dash_index++;
          _dash_mode = (PenState)(1 - (int)_dash_mode);
          if (0.0 == _dash[_dash_index]) {
            _dash_index = 0;
          }
        }
      }
    } else {
      systemLevelDraw(x, y, PenState.Down);
    }
  }

  /// <summary>
  /// Gives the point as fractions of the frame: a point at the window centre with viewport 0.5..1
  /// gets x = 0.75.
  /// </summary>
  public void transform1(ref double x, ref double y) {
    transform(ref x, ref y);
    x = (x - _clipxl) / (_clipxr - _clipxl);
    y = (y - _clipyb) / (_clipyt - _clipyb);
    x = _vxmin + x * (_vxmax - _vxmin);
    y = _vymin + y * (_vymax - _vymin);
  }

  /// <summary>
  /// Converts window fractions to pixels through the viewport, and records the fractions for the
  /// next dash step.
  /// </summary>
  private void systemLevelDraw(double x, double y, PenState m) {
    if (_DXF != null) {
      if (m == PenState.Down) {
      }
    } else {
      sdraw(_viewx + _viewdx * x, _viewy + _viewdy * y, m);
    }
    _dash_x = x;
    _dash_y = y;
  }
  /// <summary>
  /// coordinates when pushed are identity ie. before=after;
  /// after a  pop all inverse transformations are previous restored
  /// </summary>
  public void push() {
    g2stack prev;
    prev = _stack;
    _stack = new g2stack();
    if (prev != null) {
      _stack.m11 = prev.m11;
      _stack.m12 = prev.m12;
      _stack.m13 = prev.m13;
      _stack.m21 = prev.m21;
      _stack.m22 = prev.m22;
      _stack.m23 = prev.m23;
      _stack.m31 = prev.m31;
      _stack.m32 = prev.m32;
      _stack.m33 = prev.m33;
    } else {
      ident();
    }
    _stack.prev = prev;
  }

  /// <summary>
  /// Drops the top level; once the stack is empty, points pass through unchanged, and popping an
  /// empty stack does nothing.
  /// </summary>
  public void pop() {
    g2stack prev;
    if (_stack == null) {
      return;
    }
    prev = _stack;
    _stack = prev.prev;
  }

  /// <summary>
  /// Resets only the top level, and does nothing when the stack is empty.
  /// </summary>
  public void ident() {
    g2stack cur;
    if (_stack == null) {
      return;
    }
    cur = _stack;
    cur.m11 = 1.0;
    cur.m12 = 0.0;
    cur.m13 = 0.0;
    cur.m21 = 0.0;
    cur.m22 = 1.0;
    cur.m23 = 0.0;
    cur.m31 = 0.0;
    cur.m32 = 0.0;
    cur.m33 = 1.0;
  }

  /// <summary>
  /// Like trans and rot, this is multiplied in on the right, so the newest transform acts on points
  /// first.
  /// </summary>
  public void scale(double sx, double sy) {
    g2stack cur;
    cur = new g2stack();
    cur.m11 = sx;
    cur.m12 = 0.0;
    cur.m13 = 0.0;
    cur.m21 = 0.0;
    cur.m22 = sy;
    cur.m23 = 0.0;
    cur.m31 = 0.0;
    cur.m32 = 0.0;
    cur.m33 = 1.0;
    catenate(cur);
  }

  public void trans(double dx, double dy) {
    g2stack cur;
    cur = new g2stack();
    cur.m11 = 1.0;
    cur.m12 = 0.0;
    cur.m13 = dx;
    cur.m21 = 0.0;
    cur.m22 = 1.0;
    cur.m23 = dy;
    cur.m31 = 0.0;
    cur.m32 = 0.0;
    cur.m33 = 1.0;
    catenate(cur);
  }

  public void rot(double theta) {
    double c;
    double s;
    g2stack cur = new g2stack();
    // 0.017453 turns degrees into radians; a positive angle turns counterclockwise when y points
    // up.
    c = Math.Cos(0.017453 * theta);
    s = Math.Sin(0.017453 * theta);
    cur.m11 = c;
    cur.m12 = -s;
    cur.m13 = 0.0;
    cur.m21 = s;
    cur.m22 = c;
    cur.m23 = 0.0;
    cur.m31 = 0.0;
    cur.m32 = 0.0;
    cur.m33 = 1.0;
    catenate(cur);
  }

  /// <summary>
  /// top = top × m, creating a level if the stack is empty. After trans(5,0) then scale(2,2), the
  /// point (1,0) becomes (2,0) and then (7,0).
  /// </summary>
  private void catenate(g2stack m) {
    g2stack cur;
    if (_stack == null) {
      push();
    }
    cur = _stack;
    g2stack p = new g2stack();
    p.m11 = cur.m11 * m.m11 + cur.m12 * m.m21 + cur.m13 * m.m31;
    p.m12 = cur.m11 * m.m12 + cur.m12 * m.m22 + cur.m13 * m.m32;
    p.m13 = cur.m11 * m.m13 + cur.m12 * m.m23 + cur.m13 * m.m33;
    p.m21 = cur.m21 * m.m11 + cur.m22 * m.m21 + cur.m23 * m.m31;
    p.m22 = cur.m21 * m.m12 + cur.m22 * m.m22 + cur.m23 * m.m32;
    p.m23 = cur.m21 * m.m13 + cur.m22 * m.m23 + cur.m23 * m.m33;
    p.m31 = cur.m31 * m.m11 + cur.m32 * m.m21 + cur.m33 * m.m31;
    p.m32 = cur.m31 * m.m12 + cur.m32 * m.m22 + cur.m33 * m.m32;
    p.m33 = cur.m31 * m.m13 + cur.m32 * m.m23 + cur.m33 * m.m33;
    cur.m11 = p.m11;
    cur.m12 = p.m12;
    cur.m13 = p.m13;
    cur.m21 = p.m21;
    cur.m22 = p.m22;
    cur.m23 = p.m23;
    cur.m31 = p.m31;
    cur.m32 = p.m32;
    cur.m33 = p.m33;
  }

  /// <summary>
  /// Uses only the first two rows, so the result is an affine transform of the point.
  /// </summary>
  public void transform(ref double x, ref double y) {
    double x_;
    double y_;
    if (_stack == null) {
      return;
    }
    g2stack cur = _stack;
    x_ = cur.m11 * x + cur.m12 * y + cur.m13;
    y_ = cur.m21 * x + cur.m22 * y + cur.m23;
    x = x_;
    y = y_;
  }

  /// <summary>
  /// Undoes transform by removing the translation and then applying the inverse of the 2x2 part.
  /// </summary>
  public void itransform(ref double x, ref double y) {
    double det;
    double x_;
    double y_;
    if (_stack == null) {
      return;
    }
    g2stack cur = _stack;
    det = cur.m11 * cur.m22 - cur.m12 * cur.m21;
    x -= cur.m13;
    y -= cur.m23;
    x_ = (cur.m22 * x - cur.m12 * y) / det;
    y_ = (cur.m11 * y - cur.m21 * x) / det;
    x = x_;
    y = y_;
  }

  /// <summary>
  /// Pixel to model: r is true only when the point lies strictly inside the viewport, and with
  /// pinning on, points outside are clamped to the viewport edge before the window and inverse
  /// transform are applied.
  /// </summary>
  public bool resolve(double viewX, double viewY, out double x, out double y) {
    bool r;
    x = y = 0.0;
    x = (viewX - _viewx) / _viewdx;
    y = (viewY - _viewy) / _viewdy;
    r = x > 0.0 && x < 1.0 && y > 0.0 && y < 1.0;
    if (_pinresolve) {
      if (x < 0.0) {
        x = 0.0;
      } else if (x > 1.0) {
        x = 1.0;
      }
      if (y < 0.0) {
        y = 0.0;
      } else if (y > 1.0) {
        y = 1.0;
      }
    }
    x = _clipxl + x * (_clipxr - _clipxl);
    y = _clipyb + y * (_clipyt - _clipyb);
    itransform(ref x, ref y);
    return r;
  }

  /// <summary>
  /// Signed width; the height below is taken as its absolute value.
  /// </summary>
  public double frame_pixels_x() {
    return _right - _left;
  }

  public double frame_pixels_y() {
    return Math.Abs(_top - _bottom);
  }

  /// <summary>
  /// Returns the model-space length of one pixel along the window's x axis: window 2 wide over 200
  /// pixels gives 0.01 window units, which the inverse transform then rescales.
  /// </summary>
  public double pixel() {
    double x0 = _clipxl + (_clipxr - _clipxl) / _viewdx;
    double y0 = _clipyb;
    itransform(ref x0, ref y0);
    double x1 = _clipxl;
    double y1 = _clipyb;
    itransform(ref x1, ref y1);
    double dx = x1 - x0;
    double dy= y1 - y0;
    return Math.Sqrt(dx*dx+dy*dy);
  }

  /// <summary>
  /// Up = 0 and Down = 1 are relied on by cdo_line, which flips the mode with 1 - mode.
  /// </summary>
  public enum PenState {
    Up,
    Down
  }

  /// <summary>
  /// Idle means no polygon is open; Start runs from poly0 until the first visible segment; Draw
  /// follows; End holds only during poly1's closing draw.
  /// </summary>
  public enum PolyState {
    Idle,
    Start,
    Draw,
    End
  }

  /// <summary>
  /// Lengths alternate drawn and skipped, starting with drawn; the trailing 0 is where cdo_line
  /// wraps back to the first entry.
  /// </summary>
  private static double[] dash1 = new double[] {10.0, 10.0, 0.0};
  private static double[] dash2 = new double[] {30.0, 10.0, 10.0, 10.0, 0.0};	// pixels, as dash1
  private static double[] dash3 = new double[] {30.0, 30.0, 0.0};
  /// <summary>
  /// Pixel point where the next pen-down line starts.
  /// </summary>
  private double lastX;
  private double lastY;
  private float phase;
  /// <summary>
  /// A pen-down call draws from the last point to this one when a Graphics is set; a pen-up call
  /// only records the point.
  /// </summary>
  public void sdraw(double x, double y, PenState m) {
    if (m == PenState.Down) {
      if (_graphics != null) {
        _graphics.DrawLine(_pen, (float)lastX, (float)lastY, (float)x, (float)y);
      }
    } else {
      phase = 0;
    }
    lastX = x;
    lastY = y;
  }
} // public class G2
