/*
 * Binds one Revolved conductor to a RevolvedForm child window of the main window and copies values
 * both ways between the conductor and the form's controls. The constructor creates and shows the
 * form and fills it from the conductor, and close unlinks and closes it. parametersUploadToObject
 * writes every revolution setting back, while immediateParametersUploadToObject leaves out the
 * draw-elements flag and the path text. The conductor fields are check boxes and text boxes, with
 * numbers parsed through CMath.atof. The revolution count and angle range come from numeric
 * up-down controls, whose decimal values are converted to and from int and double.
 */
namespace BiotSavart.Editor {
    using System.Windows.Forms;

    public sealed class RevolvedEditor: ConductorEditor {

        /// <summary>
        /// The conductor being edited; only the finalizer clears it.
        /// </summary>
        Revolved _revolved;

        /// <summary>
        /// Set by makeForm and nulled by close; each accessor dereferences it, so none may run
        /// after close.
        /// </summary>
        RevolvedForm _form;

        public RevolvedEditor(Revolved revolved): base(revolved) {
            // Must be assigned before makeForm, because its download reads _revolved.
            _revolved = revolved;
            makeForm();
        }
        ~RevolvedEditor() {
            _revolved = null;
        }

        /// <summary>
        /// Parents, links and shows the form, then fills it; the flag is set only once the download
        /// has completed.
        /// </summary>
        public override void makeForm() {
            _form = new RevolvedForm();
            _form.MdiParent = MainWindow.mainWindow;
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
        /// The back-link is cleared before Close and the field is nulled afterwards, then the base
        /// class finishes closing.
        /// </summary>
        public override void close() {
            _form._editor = null;
            _form.Close();
            _form = null;
            base.close();
        }

        /// <summary>
        /// The conductor's phi0 and phi1 appear in the form as the minimum and maximum angle.
        /// </summary>
        public override void parametersDownloadToForm() {
            // Download parameters from object to form, for generation
            // and also for switching from form to form.
            base.parametersDownloadToForm();
            drawElements(_revolved.drawElements());
            nPhi(_revolved.nPhi());
            phiMin(_revolved.phi0());
            phiMax(_revolved.phi1());
            pathText(_revolved.pathText());
            uniformDensity(_revolved.uniformDensity());
            reverse(_revolved.backwards());
        }

        /// <summary>
        /// Writes every revolution setting, including the draw-elements flag and the path text.
        /// </summary>
        public override void parametersUploadToObject() {
            base.parametersUploadToObject();
            _revolved.setDrawElements(drawElements());
            _revolved.setNPhi(nPhi());
            _revolved.setPhi0(phiMin());
            _revolved.setPhi1(phiMax());
            _revolved.setPathText(pathText());
            _revolved.setUniformDensity(uniformDensity());
            _revolved.setBackwards(reverse());
        }

        /// <summary>
        /// Same as the full upload except that drawElements and pathText are left out, so a path
        /// edit reaches the conductor only through parametersUploadToObject.
        /// </summary>
        protected override void immediateParametersUploadToObject() {
            // Quantities that are safe to upload immediately at any time.
            base.immediateParametersUploadToObject();
            _revolved.setNPhi(nPhi());
            _revolved.setPhi0(phiMin());
            _revolved.setPhi1(phiMax());
            _revolved.setUniformDensity(uniformDensity());
            _revolved.setBackwards(reverse());
        }

        /// <summary>
        /// Sets the range 0 to 360 on the form only; the conductor sees it after the next upload.
        /// </summary>
        public void fullCircle() {
            phiMin(0);
            phiMax(360);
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

        public override bool selected() {
            return _form.cbSelected.Checked;
        }
        public override void selected(bool newValue) {
            _form.cbSelected.Checked = newValue;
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
        
        public override string notes() {
            return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
        }
        public override void notes(string newValue) {
            _form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
        }

        public override bool drawLPoints() {
            return _form.cbDrawLPoints.Checked;
        }
        public override void drawLPoints(bool newValue) {
            _form.cbDrawLPoints.Checked = newValue;
        }

        public override bool drawMPoints() {
            return _form.cbDrawMPoints.Checked;
        }
        public override void drawMPoints(bool newValue) {
            _form.cbDrawMPoints.Checked = newValue;
        }

        public override bool drawFilamentary() {
            return _form.cbFilamentary.Checked;
        }
        public override void drawFilamentary(bool newValue) {
            _form.cbFilamentary.Checked = newValue;
        }

        public override bool drawElements() {
            return _form.cbDrawElements.Checked;
        }
        public override void drawElements(bool newValue) {
            _form.cbDrawElements.Checked = newValue;
        }
        
        public override string currentSupply() {
            return _form.wCurrentSupply.Text;
        }
        public override void currentSupply(string newValue) {
            _form.wCurrentSupply.Text = newValue;
        }

        public override double currentScale() {
            return CMath.atof(_form.wCurrentScale.Text);
        }
        public override void currentScale(double newValue) {
            _form.wCurrentScale.Text = newValue.ToString();
        }

        /// <summary>
        /// Builds a new Parameter from the current text on each call.
        /// </summary>
        public override Parameter wireDiameter() {
            return new Parameter(_form.wWireDiameter.Text);
        }
        public override void wireDiameter(Parameter newValue) {
            _form.wWireDiameter.Text = newValue.ToString();
        }

        public override double winding() {
            return CMath.atof(_form.wWinding.Text);
        }
        public override void winding(double newValue) {
            _form.wWinding.Text = newValue.ToString();
        }

        /// <summary>
        /// The decimal Value is cast to int, which drops any fractional part.
        /// </summary>
        public int nPhi() {
            return (int)_form.nudNPhi.Value;
        }
        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException for a value outside its
        /// Minimum..Maximum, so the conductor's nPhi, phi0 and phi1 must lie within the controls'
        /// ranges.
        /// </summary>
        public void nPhi(int newValue) {
            _form.nudNPhi.Value = newValue;
        }

        public double phiMin() {
            return (double)_form.nudPhiMin.Value;
        }
        public void phiMin(double newValue) {
            // The explicit double-to-decimal cast throws OverflowException for NaN, infinity or a
            // magnitude too large for decimal.
            _form.nudPhiMin.Value = (decimal)newValue;
        }

        public double phiMax() {
            return (double)_form.nudPhiMax.Value;
        }
        public void phiMax(double newValue) {
            _form.nudPhiMax.Value = (decimal)newValue;
        }

        /// <summary>
        /// Reads the revolution path from textBoxForPath, converting it with convertToUnix on read
        /// and convertToWindows on write.
        /// </summary>
        public string pathText() {
            return StringUtilities.convertToUnix(_form.textBoxForPath.Text);
        }
        public void pathText(string newValue) {
            _form.textBoxForPath.Text = StringUtilities.convertToWindows(newValue);
        }

        public bool uniformDensity() {
            return _form.cbUniform.Checked; 
        }
        
        public void uniformDensity(bool newValue) {
            _form.cbUniform.Checked = newValue; 
        }

        public bool reverse() {
            return _form.cbReverse.Checked; 
        }
        
        public void reverse(bool newValue) {
            _form.cbReverse.Checked = newValue; 
        }

    }

}
