/*
 * Base form whose button handlers pass each command to the editor a subclass returns from
 * editor(). The handlers are protected so that a subclass's layout code can wire its buttons to
 * them.
 */
using System;
using System.Windows.Forms;
using BiotSavart.Editor;

namespace BiotSavart
{
	/// <summary>
	/// The base of the object editor forms, which hand their commands to their editor.
	/// </summary>
	public class BiotObjectForm : Form
	{
		public virtual BiotObjectEditor editor()
		{
			// Subclasses override this, because every handler below calls a method on the result.
			return null;
		}

		protected void apply_Click(object sender, EventArgs e)
		{
			editor().apply();
		}

		protected void done_Click(object sender, EventArgs e)
		{
			editor().done();
		}

		protected void cancel_Click(object sender, EventArgs e)
		{
			editor().close();
		}

		protected void rename_Click(object sender, EventArgs e)
		{
			editor().renameObject();
		}

		protected void immediate_Changed(object sender, EventArgs e)
		{
			editor().doImmediateParameterChange();
		}

		protected void color_Click(object sender, EventArgs e)
		{
			// Only a form whose editor is a BiotEntityEditor may wire this handler, since the cast
			// requires it; the dialog opens on the object's present colour.
			BiotEntityEditor entityEditor = (BiotEntityEditor)editor();
			ColorDialog colorDialog1 = new ColorDialog();
			colorDialog1.Color = entityEditor.color();
			colorDialog1.ShowDialog();
			entityEditor.setColor(colorDialog1.Color);
		}
	}
}
