/*
 * A WinForms OpenGL control that turns raw mouse events into calls on overridable left, right and
 * "other" hooks, chosen by the current mouse mode. InitializeComponent wires MouseDown, MouseMove,
 * MouseUp and MouseWheel to mouseDown, mouseDragged, mouseUp and scrollWheel. These route by the
 * physical button first, and then by whether the mode equals rightMouseMode or otherMouseMode. A
 * temporary mode can stand in for the permanent one until restorePermanentMouseMode is called. The
 * _mouseIsDown flag is set on press and cleared by the base up hooks, and it gates drag dispatch.
 */
using System;
using System.Windows.Forms;
using System.Drawing;        //for colors and drawing
using Tao.OpenGl;            //for OpenGL
using Zenrerix;

public class MouseOpenGLView : Tao.Platform.Windows.SimpleOpenGlControl
{
    /// <summary>
    /// Last value passed to setModifiers. shiftKeyIsDepressed tests for equality, so Shift held
    /// together with another modifier does not count.
    /// </summary>
    Keys _modifiers;
    protected int _mouseMode;
    protected bool _mouseModeIsTemporary;
    /// <summary>
    /// Mode saved when a temporary mode begins, so restorePermanentMouseMode can return to it.
    /// </summary>
    protected int _permanentMouseMode;
    /// <summary>
    /// Mode seen on the previous mouseModeAction call. A match with the current mode means the same
    /// mode was chosen twice.
    /// </summary>
    protected int _mouseModeButton;
    /// <summary>
    /// Set by mouseDown and cleared by the base up hooks. mouseDragged ignores moves while it is
    /// false, so hovering without a press dispatches nothing.
    /// </summary>
    protected bool _mouseIsDown;
    bool _sizeStringVisible;
    /// <summary>
    /// Only mouseDown reads this. The constructor sets it to true.
    /// </summary>
    bool _enabled;

    public MouseOpenGLView()
        : base()
    {
        InitializeComponent ();

        _enabled = true;
    }

    ~MouseOpenGLView()
    {
    }

    public int mouseMode()
    {
        return _mouseMode;
    }

    public virtual void setMouseMode(int newMouseMode)
    {
        _mouseMode = newMouseMode;
        // The cursor is refreshed on every mode change, so an override of cursorForMouseMode takes
        // effect here.
        this.Cursor = cursorForMouseMode(_mouseMode);
    }

    public virtual void setTemporaryMouseMode(int newMouseMode)
    {
        // The permanent mode is saved only on the first temporary change. For example, with
        // permanent 1, then temporary 2, then temporary 3, a restore returns to 1, not 2.
        if (!_mouseModeIsTemporary) {
            _permanentMouseMode = _mouseMode;
        }
        _mouseModeIsTemporary = true;
        setMouseMode(newMouseMode);
    }

    public virtual void restorePermanentMouseMode()
    {
        // When no temporary mode is active, the current mode is left as it is.
        if (_mouseModeIsTemporary) {
            setMouseMode(_permanentMouseMode);
        }
        _mouseModeIsTemporary = false;
    }

    /* mouseModeStress is for the doubleclick situation, if you use it.
     See mouseModeAction
     */
    public virtual void mouseModeStress()
    {
    }

    /* mouseModeAction is for the doubleclick situation.
     It calls mouseModeStress when the same mode is chosen twice.
     */
    public virtual void mouseModeAction(Object sender)
    {

        // Compares before overwriting, so two calls in a row with the same mode trigger
        // mouseModeStress.
        if (_mouseMode == _mouseModeButton) {
            this.mouseModeStress();
        }
        _mouseModeButton = _mouseMode;
    }

    public virtual int rightMouseMode()
    {
        // Returning -1 means the mode checks in the dispatchers match only when _mouseMode is
        // itself -1.
        return -1;
    }

    public virtual int otherMouseMode()
    {
        return -1;
    }

    /* Syncronize cursor of OpenGL View depending upon the mouse mode */
    public virtual void synchronizeCursorWithMouseMode(MouseEventArgs theEvent)
    {
    }

    /* defaultCursor returns current cursor to show */
    public Cursor defaultCursor()
    {
        return Cursors.Arrow;
    }

    /* cursorForMouseMode returns the cursor for a mouse mode */
    public virtual Cursor cursorForMouseMode(int mode)
    {
        return defaultCursor();
    }

    protected bool shiftKeyIsDepressed()
    {
        return (_modifiers == Keys.Shift);
    }

    /**************************************************
        keyboard accelerators for shift key special modes
    **************************************************/

    public virtual void setModifiers(Keys modifiers)
    {
        _modifiers = modifiers;
    }

    public virtual void flagsChanged()
    {
    }

    /***************************************************** 
        mouse handling 
    *****************************************************/

    public virtual void scrollWheel(MouseEventArgs theEvent)
    {

    }

    /* This should always be called upon to filter out the mouse when this view is disabled */
    public void mouseDown(MouseEventArgs theEvent)
    {
        // A disabled view never sets _mouseIsDown, so drags are dropped as well. mouseUp has no
        // such check and still dispatches.
        if (!_enabled) {
            return;
        }
        _mouseIsDown = true;
        // The physical right or middle button wins over the mode. Only a left press is re-routed
        // by the mode checks below.
        if (theEvent.Button == MouseButtons.Right) {
            rightMouseDown(theEvent); return;
        }

        if (theEvent.Button == MouseButtons.Middle) {
            otherMouseDown(theEvent); return;
        }

        if (_mouseMode == rightMouseMode()) {
            rightMouseDown(theEvent); return;
        }

        if (_mouseMode == otherMouseMode()) {
            otherMouseDown(theEvent); return;
        }

        leftMouseDown(theEvent);
    }

    /* This should always be called upon to filter out the mouse when this view is disabled */
    public void mouseUp(MouseEventArgs theEvent)
    {
        if (theEvent.Button == MouseButtons.Right) {
            rightMouseUp(theEvent); return;
        }

        if (theEvent.Button == MouseButtons.Middle) {
            otherMouseUp(theEvent); return;
        }

        if (_mouseMode == rightMouseMode()) {
            rightMouseUp(theEvent); return;
        }

        if (_mouseMode == otherMouseMode()) {
            otherMouseUp(theEvent); return;
        }

        leftMouseUp(theEvent);
    }

    /* This should always be called upon to filter out the mouse when this view is disabled */
    public void mouseDragged(MouseEventArgs theEvent)
    {
        // MouseMove goes through here, so without this check every plain mouse move would reach a
        // drag hook.
        if (!_mouseIsDown) {
            return;
        }

        if (theEvent.Button == MouseButtons.Right) {
            rightMouseDragged(theEvent); return;
        }

        if (theEvent.Button == MouseButtons.Middle) {
            otherMouseDragged(theEvent); return;
        }

        if (_mouseMode == rightMouseMode()) {
            rightMouseDragged(theEvent); return;
        }

        if (_mouseMode == otherMouseMode()) {
            otherMouseDragged(theEvent); return;
        }

        leftMouseDragged(theEvent);
    }

    public virtual void leftMouseDown(MouseEventArgs theEvent)
    {
    }

    public virtual void leftMouseUp(MouseEventArgs theEvent)
    {
        // An override that does not clear _mouseIsDown, directly or through the base, leaves drags
        // dispatching after release.
        _mouseIsDown = false;
        this.flagsChanged();
    }

    public virtual void leftMouseDragged(MouseEventArgs theEvent)
    {
    }

    public virtual void rightMouseDown(MouseEventArgs theEvent)
    {
    }

    public virtual void rightMouseUp(MouseEventArgs theEvent)
    {
        _mouseIsDown = false;
        this.flagsChanged();
    }

    public virtual void rightMouseDragged(MouseEventArgs theEvent)
    {
    }

    public virtual void otherMouseDown(MouseEventArgs theEvent)
    {
    }

    public virtual void otherMouseUp(MouseEventArgs theEvent)
    {
        _mouseIsDown = false;
        this.flagsChanged();
    }

    public virtual void otherMouseDragged(MouseEventArgs theEvent)
    {
    }

    public virtual void setUpTrackingRect()
    {

    }

    public virtual void resetCursorRects()
    {

    }

    public virtual void viewDidMoveToWindow()
    {

    }

    public virtual void frameDidChange(MouseEventArgs notification)
    {
        // A frame change only rebuilds the tracking area, which is empty in the base.
        this.setUpTrackingRect();
    }

    public virtual void viewWillStartLiveResize()
    {
        // The base only records a flag, which sizeStringVisible reports.
        this.setSizeStringVisible(true);
    }

    public virtual void viewDidEndLiveResize()
    {
        this.setSizeStringVisible(false);
    }

    public virtual void setSizeStringVisible(bool f)
    {
        _sizeStringVisible = f;
    }

    public bool sizeStringVisible()
    {
        return _sizeStringVisible;
    }

    public string sizeString()
    {
        // Returns fixed text regardless of the view's size.
        return "sizeString";
    }

    protected void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // MouseOpenGLView
        // 
        this.Name = "MouseOpenGLView";
        this.Size = new System.Drawing.Size(198, 167);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handler_MouseDown);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Handler_MouseMove);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handler_MouseUp);
        this.MouseWheel += new MouseEventHandler(this.Handler_MouseWheel);
        this.ResumeLayout(false);

    }

    void Handler_MouseWheel(object sender, MouseEventArgs e)
    {
        scrollWheel(e);
    }

    void Handler_MouseDown(object sender, MouseEventArgs e)
    {
      mouseDown(e);
    }

    void Handler_MouseMove(object sender, MouseEventArgs e)
    {
        // Every mouse move is treated as a possible drag. mouseDragged decides from _mouseIsDown.
        mouseDragged(e);
    }

    void Handler_MouseUp(object sender, MouseEventArgs e)
    {
        mouseUp(e);
    }
}
