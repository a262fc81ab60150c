/*
 * Binds a Current object to a CurrentForm MDI child window so its bias field components and its
 * list of current supplies can be edited. The constructor builds and shows the form, then copies
 * the object's values into the widgets, and parametersUploadToObject reads them back. Supplies
 * pass through a DataTable of text columns "name" and "current". The form and the editor hold
 * references to each other until close breaks the link.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace BiotSavart.Editor
{
    public sealed class CurrentEditor : BiotObjectEditor
    {
        // private data
        private Current _current;
        private CurrentForm _form;

        // constructor
        public CurrentEditor(Current current) : base(current)
        {
            _current = current;
            // makeForm runs inside the constructor, so _form exists before any accessor below is
            // used; every accessor uses _form without a null check.
            makeForm();
        }

        // destructor
        ~CurrentEditor()
        {
            _current = null;
        }

        // makeForm
        public override void makeForm()
        {
            _form = new CurrentForm();
            _form.MdiParent = MainWindow.mainWindow;
            _form._editor = this;
            _form.Show();
            parametersDownloadToForm();
            // This flag is inherited from BiotObjectEditor; it is set only after the widgets hold
            // the object's values.
            _parametersDownloadedToForm = true;
        }

        // form
        public override Form form()
        {
            return _form;
        }

        // showForm
        public override void showForm()
        {
            _form.Activate();
        }

        // close
        public override void close()
        {
            // Clears the form's back reference first, then closes the form and drops it. After
            // close, any accessor on this editor would fail because _form is null.
            _form._editor = null;
            _form.Close();
            _form = null;
            base.close();
        }

        /// <summary>
        /// Each supply becomes one row, and its current is stored as ToString text, so the grid
        /// shows and edits plain strings.
        /// </summary>
        public DataTable dataTableForCurrentSupplyArray(List<CurrentSupply> currentSupplyArray)
        {
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add("name");
            dataTable.Columns.Add("current");

            foreach (CurrentSupply cs in currentSupplyArray)
            {
                DataRow row = dataTable.NewRow();
                row["name"]    = cs.name();
                row["current"] = cs.current().ToString();
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        public List<CurrentSupply> currentSupplyArrayForDataTable(DataTable dataTable)
        {
            List<CurrentSupply> array = new List<CurrentSupply>();

            foreach (DataRow row in dataTable.Rows)
            {
                // A name cell that is not a string, such as DBNull in a row left empty, makes the
                // whole row be skipped, so a supply without a name is dropped.
                if (!(row["name"] is string))    // a blank row
                    continue;
                CurrentSupply cs = new CurrentSupply();
                cs.setName((string)row["name"]);
                // If the current cell cannot be cast to string or parsed, the supply keeps its
                // name and gets 0.0, and the rest of the upload goes on.
                try
                {
                    cs.setCurrent(CMath.atof((string)row["current"]));
                }
                catch
                {
                    cs.setCurrent(0.0);
                }
                array.Add(cs);
            }

            return array;
        }

        // parametersDownloadToForm
        public override void parametersDownloadToForm()
        {
            base.parametersDownloadToForm();
            biasFieldX(_current.biasFieldX());
            biasFieldY(_current.biasFieldY());
            biasFieldZ(_current.biasFieldZ());
            // Setting DataSource rebinds the grid to a new table on each download, which discards
            // any edits in the grid that were not uploaded.
            dataTable(dataTableForCurrentSupplyArray(_current.currentSupplies()));
        }

        // parametersUploadToObject
        public override void parametersUploadToObject()
        {
            base.parametersUploadToObject();
            _current.setBiasFieldX(biasFieldX());
            _current.setBiasFieldY(biasFieldY());
            _current.setBiasFieldZ(biasFieldZ());
            // The supply list is rebuilt from the grid on every upload, so it follows the grid's
            // row order and leaves out skipped rows.
            _current.setCurrentSupplyArray(currentSupplyArrayForDataTable(dataTable()));
        }

        // type
        public override void objectType(string s)
        {
            _form.labelType.Text = s;
        }

        // name
        public override void objectName(string s)
        {
            _form.Text = s;
        }

        // notes
        public override string notes()
        {
            return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
        }

        // notes
        public override void notes(string newValue)
        {
            _form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
        }

        // biasFieldX
        public double biasFieldX()
        {
            // The text box is read on each call with nothing cached, so the result is whatever is
            // typed at that moment.
            return CMath.atof(_form.wBiasFieldX.Text);
        }

        // biasFieldX
        public void biasFieldX(double newValue)
        {
            _form.wBiasFieldX.Text = newValue.ToString();
        }

        // biasFieldY
        public double biasFieldY()
        {
            return CMath.atof(_form.wBiasFieldY.Text);
        }

        // biasFieldY
        public void biasFieldY(double newValue)
        {
            _form.wBiasFieldY.Text = newValue.ToString();
        }

        // biasFieldZ
        public double biasFieldZ()
        {
            return CMath.atof(_form.wBiasFieldZ.Text);
        }

        // biasFieldZ
        public void biasFieldZ(double newValue)
        {
            _form.wBiasFieldZ.Text = newValue.ToString();
        }

        // dataTable
        public DataTable dataTable()
        {
            return shownTable(_form.dataGridView1);
        }

        // dataTable
        public void dataTable(DataTable newValue)
        {
            _form.dataGridView1.DataSource = newValue;
        }
    }  // CurrentEditor
}
