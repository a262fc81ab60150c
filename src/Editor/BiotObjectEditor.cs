using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart.Editor
{
	public abstract class BiotObjectEditor : CMath
	{
		private BiotObject _biotObject;
		protected bool     _parametersDownloadedToForm;  // used in case some one modifies a parameter at startup; we don't want to create objects until we save a legal file

		public BiotObjectEditor (BiotObject biotObject)
		{
			_biotObject = biotObject;
			_biotObject._selectionChangedDelegate += new SelectionChangedDelegate(selectionChanged);
		}

		// access
		public BiotObject biotObject() { return _biotObject; }
		public virtual Form form() { return null; }

		// communication with core BiotObject
		public virtual void close()
		{
			_biotObject._selectionChangedDelegate -= new SelectionChangedDelegate(selectionChanged);
			// The object stops referring to this editor. After _biotObject is nulled below, no
			// method of this editor that touches the object may run.
			_biotObject.setEditor(null);
			_biotObject = null;
		}

		// communication with Form
		public virtual void parametersDownloadToForm()
		{
			objectType(_biotObject.objectType());
			objectName(_biotObject.name());

			selected(_biotObject.selected());

			notes(_biotObject.commentText());
		}

		public virtual void updateDynamicQuantities() {}

		public virtual void parametersUploadToObject()
		{
			_biotObject.setSelected(selected());

			_biotObject.setCommentText(notes());
		}

		protected virtual void immediateParametersUploadToObject()
		{
			_biotObject.setSelected(selected());
		}

		// the table of a grid as the grid shows it: under Mono, a row typed from the keyboard (Tab, Return) stays
		// pending in the grid's binding or leaves a blank row in its table, so the rows are read from the grid
		protected static System.Data.DataTable shownTable(DataGridView grid)
		{
			// Commits the cell being edited, so its typed value is in cell.Value before the rows
			// are copied.
			grid.EndEdit();
			// Clone copies only the columns, so the returned table holds exactly the rows read
			// from the grid.
			System.Data.DataTable table = ((System.Data.DataTable)grid.DataSource).Clone();
			foreach (DataGridViewRow row in grid.Rows)
			{
				// Skips the empty placeholder row at the bottom of the grid.
				if (row.IsNewRow)
					continue;
				System.Data.DataRow shown = table.Rows.Add();
				foreach (DataGridViewCell cell in row.Cells)
					shown[cell.OwningColumn.DataPropertyName] = cell.Value ?? DBNull.Value;
			}
			return table;
		}

		public void save()
		{
			// Upload is bracketed by startChange/endChange. The form is then refilled, so it shows
			// the values as the object now holds them.
			_biotObject.startChange();
			parametersUploadToObject();
			_biotObject.endChange();

			parametersDownloadToForm();
		}

		public void apply()
		{
			save();
		}

		public void done()
		{
			apply();
			// close runs last because it nulls the object reference that apply needs.
			close();
		}

		// this is the response to a parameter change that should take effect immediately
		public virtual void doImmediateParameterChange()
		{
			// Controls raise change events while parametersDownloadToForm fills them. The flag is
			// set only after that first download, so those events are ignored.
			if (_parametersDownloadedToForm) {
				_biotObject.startChange();
				immediateParametersUploadToObject();
				_biotObject.endChange();
			}
			else
				System.Console.WriteLine("premature doImmediate...");
		}

		// selection change
		public void selectionChanged (SelectableObject sender)
		{
			// One handler may hear from other objects, so only changes to this editor's own object
			// are shown.
			if (sender == _biotObject)  selected(_biotObject.selected());
		}

		public void renameObject()
		{
			NameDialog  renameDialog = new NameDialog();
			Point       menuPoint = new Point();

			Form objectForm = form();
			if (objectForm != null) {
				// Requires the form to have an MdiParent; objectForm.Location is relative to it,
				// so the parent's location is added.
				Form biotWindow = objectForm.MdiParent;

				Point formPosition = objectForm.Location;
				menuPoint.X = formPosition.X + biotWindow.Location.X + 6;
				menuPoint.Y = formPosition.Y + biotWindow.Location.Y + 59 + 23;
				renameDialog.Location = menuPoint;
			}

			renameDialog.setNameString(_biotObject.name());
			renameDialog.ShowDialog();
			if (renameDialog.resultOK) {
				_biotObject.setName(renameDialog.nameString());
				objectName(_biotObject.name());
			}
		}

			// _attr stubs for subclass
		public virtual bool selected() { return false; }
		public virtual void selected(bool newValue) {}

		public abstract void makeForm();
		public abstract void showForm();

		public abstract void objectType(string s);
		public abstract void objectName(string s);

		public abstract string notes();
		public abstract void notes(string newValue);

		internal void cmdGraphicsRange(Probe probe)
		{
			Form objectForm = form();
			if (objectForm is LinearForm) {
				((LinearForm) objectForm).cmdGraphicsRange();
			}
			else if (objectForm is PlanarForm) {
				((PlanarForm) objectForm).cmdGraphicsRange();
			}
		}
	}
}
