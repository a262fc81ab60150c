/*
 * Routes left-button mouse events to overridable shadow hooks that do nothing here: down and drag
 * go only to the hook, while up runs the hook and then the base class's leftMouseUp.
 */
using System.Windows.Forms;

public class DragoutImageView : MightyMouseView
{
	virtual public void shadowMouseDown    (MouseEventArgs theEvent) {}
	virtual public void shadowMouseUp      (MouseEventArgs theEvent) {}
	virtual public void shadowMouseDragged (MouseEventArgs theEvent) {}

   override public void leftMouseDown (MouseEventArgs theEvent)
   {
      shadowMouseDown(theEvent);
   }

    override public void leftMouseUp (MouseEventArgs theEvent)
   {
		shadowMouseUp(theEvent);
		base.leftMouseUp(theEvent);
   }

	override public void leftMouseDragged (MouseEventArgs theEvent)
	{
		shadowMouseDragged(theEvent);
	}
}
