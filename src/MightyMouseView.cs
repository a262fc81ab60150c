/*
 * Turns the control's raw mouse events into left or right press, drag and release calls that
 * subclasses override, plus a scroll-wheel call. The constructor subscribes the four handlers. A
 * press sets _mouseIsDown, which gates every drag call, and the base release methods clear it. A
 * press counts as right when the right button is used or when the current mouse mode equals
 * rightMouseMode(), so one mode can make the left button act as the right.
 */
using System.Windows.Forms;

/// <summary>
/// The base of the 2-D plot views: it takes the mouse events of the control and hands them on by button
/// and mouse mode, as MouseOpenGLView does for the 3-D view.
/// </summary>
public class MightyMouseView : UserControl
{
	Keys _modifiers;
	protected int _mouseMode;
	protected bool _enabled;
	bool _mouseIsDown;

	public MightyMouseView()
	{
		_enabled = true;
		this.MouseDown += new MouseEventHandler(this.Handler_MouseDown);
		this.MouseMove += new MouseEventHandler(this.Handler_MouseMove);
		this.MouseUp += new MouseEventHandler(this.Handler_MouseUp);
		this.MouseWheel += new MouseEventHandler(this.Handler_MouseWheel);
	}

	public virtual void initWithFrame(NSRect frameRect)
	{
		_mouseIsDown = false;
	}

	public virtual void setMouseMode(int newMouseMode)
	{
		_mouseMode = newMouseMode;
		this.Cursor = cursorForMouseMode(_mouseMode);
	}

	public virtual void mouseModeStress()
	{
	}

	public virtual int rightMouseMode()
	{
		// With the default -1, right routing comes only from the right button, unless the mode is
		// set to -1 or a subclass returns a mode it uses.
		return -1;
	}

	public virtual Cursor cursorForMouseMode(int mode)
	{
		return Cursors.Arrow;
	}

	protected bool shiftKeyIsDepressed()
	{
		// Reads the keys stored at the last press or setModifiers call, not the live keyboard
		// state.
		return ((_modifiers & Keys.Shift) == Keys.Shift);
	}

	public virtual void setModifiers(Keys modifiers)
	{
		_modifiers = modifiers;
	}

	public virtual void flagsChanged()
	{
	}

	public virtual void scrollWheel(MouseEventArgs theEvent)
	{
	}

	void Handler_MouseDown(object sender, MouseEventArgs theEvent)
	{
		// A disabled view ignores presses, so _mouseIsDown stays false and later moves are
		// dropped, but releases are still routed.
		if (!_enabled)
			return;
		Focus();
		setModifiers(Control.ModifierKeys);
		_mouseIsDown = true;
		if (theEvent.Button == MouseButtons.Right || _mouseMode == rightMouseMode())
			rightMouseDown(theEvent);
		else
			leftMouseDown(theEvent);
	}

	void Handler_MouseUp(object sender, MouseEventArgs theEvent)
	{
		if (theEvent.Button == MouseButtons.Right || _mouseMode == rightMouseMode())
			rightMouseUp(theEvent);
		else
			leftMouseUp(theEvent);
	}

	void Handler_MouseMove(object sender, MouseEventArgs theEvent)
	{
		if (!_mouseIsDown)
			return;
		if (theEvent.Button == MouseButtons.Right || _mouseMode == rightMouseMode())
			rightMouseDragged(theEvent);
		else
			leftMouseDragged(theEvent);
	}

	void Handler_MouseWheel(object sender, MouseEventArgs theEvent)
	{
		scrollWheel(theEvent);
	}

	public virtual void leftMouseDown(MouseEventArgs theEvent)
	{
	}

	public virtual void leftMouseUp(MouseEventArgs theEvent)
	{
		// Overrides must call this base method, or _mouseIsDown stays set and plain moves keep
		// arriving as left drags.
		_mouseIsDown = false;
		flagsChanged();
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
		flagsChanged();
	}

	public virtual void rightMouseDragged(MouseEventArgs theEvent)
	{
	}
}
