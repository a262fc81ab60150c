/*
 * Binds one Linear probe to a LinearForm child window of the main window and copies values between
 * the probe's getters and setters and the form's controls. The constructor builds and shows the
 * form, then fills it from the probe. parametersUploadToObject writes the form back to the probe,
 * immediateParametersUploadToObject pushes a narrower set, and updateDynamicQuantities refreshes
 * the auto-scaled axis limits from the probe. Multi-line text goes through
 * StringUtilities.convertToUnix when read and convertToWindows when written, numeric text is
 * parsed with CMath.atof, and the plot list passes through a two-column DataTable bound to the
 * grid.
 */
namespace BiotSavart.Editor {
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Forms;

    public sealed class LinearEditor: ProbeEditor {

        /// <summary>
        /// The probe being edited; it is read by every download and written by every upload, and
        /// only the finalizer clears it.
        /// </summary>
        Linear _linear;

        /// <summary>
        /// Set by makeForm and nulled by close; every accessor below dereferences it, so none of
        /// them may be called after close.
        /// </summary>
        LinearForm _form;

        public LinearEditor(Linear linear): base(linear) {
            // Must be assigned before makeForm, because makeForm's download reads from _linear.
            _linear = linear;
            makeForm();
        }
        /// <summary>
        /// Clears only the probe reference; the form is released through close, not here.
        /// </summary>
        ~LinearEditor() {
            _linear = null;
        }

        /// <summary>
        /// The form is parented, linked back to this editor and shown before the download fills its
        /// controls. The flag is raised only after the download has finished.
        /// </summary>
        public override void makeForm() {
            _form = new LinearForm();
            _form.MdiParent = MainWindow.mainWindow;
            // The back-link lets the form reach this editor; close clears it again.
            _form._editor = this;
            _form.Show();
            parametersDownloadToForm();
            _parametersDownloadedToForm = true;
        }

        public override Form form() {
            return _form;
        }

        public override void showForm() {
            _form.Activate();
        }

        /// <summary>
        /// Unlinks the form before closing it and drops the field afterwards, then lets the base
        /// class finish its own teardown.
        /// </summary>
        public override void close() {
            _form._editor = null;
            _form.Close();
            _form = null;
            base.close();
        }

        /// <summary>
        /// The base fields are filled first, then the probe's own fields; the plot list is
        /// converted into a DataTable before it is bound to the grid.
        /// </summary>
        public override void parametersDownloadToForm() {
            // Download parameters from object to form, for generation
            // and also for switching from form to form.
            base.parametersDownloadToForm();
            pathText(_linear.pathText());
            plotData(dataTableForPlotArray(_linear.plotArray()));
            versus(_linear.versus());
            macro(_linear.macro());
            xAuto(_linear.getXAutoScale());
            xMin(_linear.getXMin());
            xMax(_linear.getXMax());
            yAuto(_linear.getYAutoScale());
            yMin(_linear.getYMin());
            yMax(_linear.getYMax());
        }

        /// <summary>
        /// Turns each Hashtable into one row holding its "name" and "included" entries, keeping
        /// list order, so an empty list gives a table with columns and no rows. Columns added by
        /// name alone are string-typed, so a bool true is stored as the text "True", which is what
        /// includeArrayForDataTable tests for.
        /// </summary>
        public DataTable dataTableForPlotArray(List<Hashtable> plotArray) {
            DataTable t = new DataTable();
            t.Columns.Add("name");
            t.Columns.Add("included");
            foreach (Hashtable plot in plotArray) {
                DataRow r = t.NewRow();
                r["name"] = plot["name"];
                r["included"] = plot["included"];
                t.Rows.Add(r);
            }
            return t;
        }

        /// <summary>
        /// Returns one bool per row, in row order, so index i refers to the i-th plot. Only the
        /// exact text "True" counts as true, so "true" or "False" give false. Every cell must hold
        /// a string, because a DBNull value fails the cast.
        /// </summary>
        public List<bool> includeArrayForDataTable(DataTable plotDataTable) {
            List<bool> includeArray = new List<bool>();
            foreach (DataRow row in plotDataTable.Rows) {
                includeArray.Add("True" == (string)row["included"]);
            }
            return includeArray;
        }

        /// <summary>
        /// Full upload of the path, macro and axis settings. The plot inclusion list and the versus
        /// choice are not written here; only the immediate upload writes them.
        /// </summary>
        public override void parametersUploadToObject() {
            // Upload parameters from form to parent object.
            base.parametersUploadToObject();
            _linear.setPathText(pathText());
            _linear.setMacro(macro());
            _linear.setXAuto(xAuto());
            _linear.setXMin(xMin());
            _linear.setXMax(xMax());
            _linear.setYAuto(yAuto());
            _linear.setYMin(yMin());
            _linear.setYMax(yMax());
        }

        /// <summary>
        /// Limits are written only for an axis whose auto-scale box is unchecked. For example, with
        /// X auto checked only setXAuto(true) runs, and the xMin/xMax fields, which
        /// updateDynamicQuantities fills from the probe, are not sent back as fixed limits.
        /// </summary>
        protected override void immediateParametersUploadToObject() {
            // Quantities that are safe to upload immediately at any time.
            base.immediateParametersUploadToObject();
            // Inclusion flags are matched to the probe's plots by row position, not by name.
            _linear.updatePlotArrayUsingArray(includeArrayForDataTable(plotData()));
            _linear.setVersus(versus());
            _linear.setXAuto(xAuto());
            if (!xAuto()) {
                _linear.setXMin(xMin());
                _linear.setXMax(xMax());
            }
            _linear.setYAuto(yAuto());
            if (!yAuto()) {
                _linear.setYMin(yMin());
                _linear.setYMax(yMax());
            }
        }

        /// <summary>
        /// Reads the auto-scale flags from the probe rather than from the form. An auto-scaled axis
        /// has its limit fields overwritten with the probe's current values, while a manual axis
        /// keeps the user's text.
        /// </summary>
        public override void updateDynamicQuantities() {
            if (_linear.getXAutoScale()) {
                xMin(_linear.getXMin());
                xMax(_linear.getXMax());
            }
            if (_linear.getYAutoScale()) {
                yMin(_linear.getYMin());
                yMax(_linear.getYMax());
            }
        }

        public override void objectType(string s) { 
            _form.labelType.Text = s;
        }
        
        public override void objectName(string s) { 
            _form.Text = s;
        }

        public override bool visible() {
            return _form.cbVisible.Checked;
        }
        public override void visible(bool newValue) {
            _form.cbVisible.Checked = newValue;
        }

        public override string positionX() {
            return _form.wPositionX.Text;
        }
        public override void positionX(string newValue) {
            _form.wPositionX.Text = newValue;
        }

        public override string positionY() {
            return _form.wPositionY.Text;
        }
        public override void positionY(string newValue) {
            _form.wPositionY.Text = newValue;
        }

        public override string positionZ() {
            return _form.wPositionZ.Text;
        }
        public override void positionZ(string newValue) {
            _form.wPositionZ.Text = newValue;
        }

        public override double eulerPhi() {
            return CMath.atof(_form.wEulerPhi.Text);
        }
        public override void eulerPhi(double newValue) {
            _form.wEulerPhi.Text = newValue.ToString();
        }

        public override double eulerTheta() {
            return CMath.atof(_form.wEulerTheta.Text);
        }
        public override void eulerTheta(double newValue) {
            _form.wEulerTheta.Text = newValue.ToString();
        }
        
        public override double eulerPsi() {
            return CMath.atof(_form.wEulerPsi.Text);
        }
        public override void eulerPsi(double newValue) {
            _form.wEulerPsi.Text = newValue.ToString();
        }
        
        /// <summary>
        /// Each side holds its own form of the text: the probe receives the convertToUnix form and
        /// the text box shows the convertToWindows form.
        /// </summary>
        public override string notes() {
            return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
        }
        public override void notes(string newValue) {
            _form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
        }

        public string macro() {
            return StringUtilities.convertToUnix(_form.textBoxMacro.Text);
        }
        public void macro(string newValue) {
            _form.textBoxMacro.Text = StringUtilities.convertToWindows(newValue);
        }

        public string pathText() {
            return StringUtilities.convertToUnix(_form.textBoxPath.Text);
        }
        public void pathText(string newValue) {
            _form.textBoxPath.Text = StringUtilities.convertToWindows(newValue);
        }

        public ArrayList plotArray() {
            return null;
        }

        public void plotArray(ArrayList newValue) {
        }

        public DataTable plotData() {
            // The grid's DataSource must be a DataTable, as plotData(DataTable) sets it; any other
            // source makes the cast throw.
            return (DataTable)_form.dataGridView1.DataSource;
        }
        public void plotData(DataTable newValue) {
            _form.dataGridView1.DataSource = newValue;
        }

        /// <summary>
        /// Matches exact lowercase text only. Anything else, including "X" or the "unknown" written
        /// by the setter, falls back to S.
        /// </summary>
        public Linear.Versus versus() {
            string s = _form.versus.Text;
            if ("x" == s) { return Linear.Versus.X; }
            if ("y" == s) { return Linear.Versus.Y; }
            if ("z" == s) { return Linear.Versus.Z; }
            if ("s" == s) { return Linear.Versus.S; }
            return Linear.Versus.S; // default to s.
        }
        public void versus(Linear.Versus newValue) {
            // An unlisted enum value shows "unknown", and versus() reads that text back as S.
            switch (newValue) {
            case Linear.Versus.X: _form.versus.Text = "x"; break;
            case Linear.Versus.Y: _form.versus.Text = "y"; break;
            case Linear.Versus.Z: _form.versus.Text = "z"; break;
            case Linear.Versus.S: _form.versus.Text = "s"; break;
            default:              _form.versus.Text = "unknown"; break;
            }
        }

        public bool xAuto() {
            return _form.cbXAutoScale.Checked; 
        }
        
        public void xAuto(bool newValue) {
            _form.cbXAutoScale.Checked = newValue; 
        }

        public bool yAuto() {
            return _form.cbYAutoScale.Checked; 
        }
        
        public void yAuto(bool newValue) {
            _form.cbYAutoScale.Checked = newValue; 
        }
        
        /// <summary>
        /// The axis limits are stored as text in the form and parsed again with CMath.atof on every
        /// read.
        /// </summary>
        public double xMin() {
            return CMath.atof(_form.wXMin.Text);
        }
        
        public void xMin(double newValue) {
            _form.wXMin.Text = newValue.ToString();
        }
        
        public double xMax() {
            return CMath.atof(_form.wXMax.Text);
        }
        
        public void xMax(double newValue) {
            _form.wXMax.Text = newValue.ToString();
        }

        public double yMin() {
            return CMath.atof(_form.wYMin.Text);
        }
        
        public void yMin(double newValue) {
            _form.wYMin.Text = newValue.ToString();
        }
        
        public double yMax() {
            return CMath.atof(_form.wYMax.Text);
        }
        
        public void yMax(double newValue) {
            _form.wYMax.Text = newValue.ToString();
        }

    }

}
