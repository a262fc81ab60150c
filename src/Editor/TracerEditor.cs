/*
 * Binds a Tracer to a TracerForm. Construction builds the form as a child of the main window,
 * shows it, and copies the tracer's settings into its controls. parametersDownloadToForm fills the
 * controls from the tracer, and parametersUploadToObject writes them back through the tracer's
 * setters; each lets the base class handle the shared probe fields first.
 * immediateParametersUploadToObject pushes only the two drawing checkboxes. The glue methods map
 * each property onto one form control. The Euler angles have no control: they read as zero and
 * ignore writes.
 */
using System.Windows.Forms;

namespace BiotSavart.Editor
{
    public sealed class TracerEditor : ProbeEditor
    {
        private Tracer _tracer;
        private TracerForm _form;
        public TracerEditor(Tracer tracer)
            : base(tracer)
        {
            // _tracer must be set before makeForm, because parametersDownloadToForm reads the
            // tracer's fields.
            _tracer = tracer;
            makeForm();
        }
        ~TracerEditor()
        {
            _tracer = null;
        }

        // called by constructor
        public override void makeForm()
        {
            _form = new TracerForm();
            _form.MdiParent = MainWindow.mainWindow;
            // The form keeps a back-reference to this editor; close clears it again.
            _form._editor = this;
            _form.Show();
            parametersDownloadToForm();
            // Marked only after the controls hold the tracer's values.
            _parametersDownloadedToForm = true;
        }
        public override Form form()
        {
            return _form;
        }
        public override void showForm()
        {
            _form.Activate();
        }
        public override void close()
        {
            // The back-reference is cleared before closing, and _form is null afterwards, so glue
            // calls after close would fail.
            _form._editor = null;
            _form.Close();
            _form = null;
            base.close();
        }

        public override void parametersDownloadToForm()
        {
            base.parametersDownloadToForm();
            drawStart(_tracer._drawPoint);
            drawFieldLine(_tracer._drawFieldLines);
            stepSize(_tracer._stepSize);
            pathLength(_tracer._pathLength);
        }
        public override void parametersUploadToObject()
        {
            base.parametersUploadToObject();
            // Step size and path length come from parsing the text boxes; the draw flags come from
            // checkboxes.
            _tracer.setStepSize(stepSize());
            _tracer.setPathLength(pathLength());
            _tracer.setDrawPoint(drawStart());
            _tracer.setDrawFieldLines(drawFieldLine());
        }
        protected override void immediateParametersUploadToObject()
        {
            // Only the checkbox values are pushed here; the text fields wait for a full upload.
            base.immediateParametersUploadToObject();
            _tracer.setDrawPoint(drawStart());
            _tracer.setDrawFieldLines(drawFieldLine());
        }

        // glue functions
        public override void objectType(string s)
        {
            _form.labelType.Text = s;
        }
        public override void objectName(string s)
        {
            _form.Text = s;
        }
        public override bool visible()
        {
            return _form.cbVisible.Checked;
        }
        public override void visible(bool newValue)
        {
            _form.cbVisible.Checked = newValue;
        }
        public override bool selected()
        {
            return _form.cbSelected.Checked;
        }
        public override void selected(bool newValue)
        {
            _form.cbSelected.Checked = newValue;
        }
        public override string positionX()
        {
            return _form.wPositionX.Text;
        }
        public override void positionX(string newValue)
        {
            _form.wPositionX.Text = newValue;
        }
        public override string positionY()
        {
            return _form.wPositionY.Text;
        }
        public override void positionY(string newValue)
        {
            _form.wPositionY.Text = newValue;
        }
        public override string positionZ()
        {
            return _form.wPositionZ.Text;
        }
        public override void positionZ(string newValue)
        {
            _form.wPositionZ.Text = newValue;
        }

        // these don't have corresponding edit fields
        public override double eulerPhi()
        {
            return 0.0f;
        }
        public override void eulerPhi(double newValue)
        {
        }
        public override double eulerTheta()
        {
            return 0.0f;
        }
        public override void eulerTheta(double newValue)
        {
        }
        public override double eulerPsi()
        {
            return 0.0f;
        }
        public override void eulerPsi(double newValue)
        {
        }
        public override string notes()
        {
            // The control holds Windows line endings, while the stored notes use Unix ones;
            // notes(string) converts the other way.
            return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
        }
        public override void notes(string newValue)
        {
            _form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
        }
        public bool drawStart()
        {
            return _form.cbDrawStart.Checked;
        }
        public void drawStart(bool newValue)
        {
            _form.cbDrawStart.Checked = newValue;
        }
        public bool drawFieldLine()
        {
            return _form.cbDrawFieldLine.Checked;
        }
        public void drawFieldLine(bool newValue)
        {
            _form.cbDrawFieldLine.Checked = newValue;
        }
        public double stepSize()
        {
            return CMath.atof(_form.wStepSize.Text);
        }
        public void stepSize(double newValue)
        {
            // Formatted with the default ToString; stepSize() parses it back with CMath.atof.
            _form.wStepSize.Text = newValue.ToString();
        }
        public double pathLength()
        {
            return CMath.atof(_form.wPathLength.Text);
        }
        public void pathLength(double newValue)
        {
            _form.wPathLength.Text = newValue.ToString();
        }
    }
}
