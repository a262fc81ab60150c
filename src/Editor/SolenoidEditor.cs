/*
 * Binds one Solenoid model object to a SolenoidForm MDI window. The constructor records the
 * solenoid and builds the form, which is shown and then filled from the model. Edited values live
 * only in the form controls, and every accessor reads or writes a control directly, so the form
 * must exist before any accessor runs and none may run after close. parametersUploadToObject
 * writes the full set back to the solenoid, while immediateParametersUploadToObject pushes only
 * drawing settings. A specify combo chooses which of winding and wire diameter are typed in, and
 * recalculateWinding writes back whatever values the solenoid returns for the rest.
 */
using System.Collections;

namespace BiotSavart.Editor
{
	public sealed class SolenoidEditor : ConductorEditor
	{
		public SolenoidEditor(Solenoid solenoid) : base(solenoid) {
            // The solenoid must be stored before makeForm runs, because makeForm's download reads
            // every value through _solenoid; swapping these two lines would dereference null.
            _solenoid = solenoid;
            makeForm();
		}

        /// <summary>
        /// The finalizer only drops the model reference; the form is not closed here but in
        /// close().
        /// </summary>
        ~SolenoidEditor() {
            _solenoid = null;
        }

        override public void makeForm() {
            // _editor is linked before Show and before the download, so the form can reach this
            // editor while its controls are filled. The flag is raised only after the download, so
            // recalculateWinding ignores any call made during it.
            _form = new SolenoidForm();
			_form.MdiParent = MainWindow.mainWindow;
            _form._editor = this;
			_form.Show();
			parametersDownloadToForm();
            _parametersDownloadedToForm = true;
        }

        override public System.Windows.Forms.Form form() {
            return (_form);
        }

        override public void showForm() {
            _form.Activate();
        }
        
        override public void close() {
            // The form's back reference is cleared before Close, so nothing the form does while
            // closing reaches this editor. Once _form is null, any accessor below throws
            // NullReferenceException.
            _form._editor = null;
            _form.Close();
            _form = null;
            base.close();
        }

        override public void parametersDownloadToForm() {
            // Base fields are filled first, then the solenoid's own values. The two model flags
            // fold into one combo index: both set gives 0, winding only gives 1 and wire diameter
            // only gives 2. Neither set also falls back to 0, which a later upload reports as both
            // specified.
            base.parametersDownloadToForm();
            drawElements(_solenoid.drawElements());
            drawSurface(_solenoid.drawSurface());
            innerRadius(_solenoid.innerRadius());
            outerRadius(_solenoid.outerRadius());
            length(_solenoid.length());
            nPhi(_solenoid.nPhi());
            phiMin(_solenoid.phi0());
            phiMax(_solenoid.phi1());
            paraxialEnabled(_solenoid.paraxialEnabled());
            paraxialR(_solenoid.paraxialR());
            resolution(_solenoid.resolution());
            autoResolution(_solenoid.autoResolution());
            hexPacking(_solenoid.hexPacking());
            if (_solenoid.windingSpecified()) {
                if (_solenoid.wireDiameterSpecified()) {
                    windingTag(0);
                }
                else {
                    windingTag(1);
                }
            }
            else {
                if (_solenoid.wireDiameterSpecified()) {
                    windingTag(2);
                }
                else {
                    windingTag(0);
                }
            }
            // Runs after windingTag is set because it reads the combo to decide which boxes are
            // read-only.
            updateWindingTagDependents();
            fluxPhiSteps(_solenoid.fluxPhiSteps());
        }

        override public void parametersUploadToObject() {
            // Each getter reparses the current control text, so this writes what is on screen. The
            // two specified flags come from the combo index and are not stored separately.
            base.parametersUploadToObject();
            _solenoid.setDrawElements(drawElements());
            _solenoid.setDrawSurface(drawSurface());
            _solenoid.setInnerRadius(innerRadius());
            _solenoid.setOuterRadius(outerRadius());
            _solenoid.setLength(length());
            _solenoid.setNPhi(nPhi());
            _solenoid.setPhi0(phiMin());
            _solenoid.setPhi1(phiMax());
            _solenoid.setParaxialEnabled(paraxialEnabled());
            _solenoid.setParaxialR(paraxialR());
            _solenoid.setResolution(resolution());
            _solenoid.setAutoResolution(autoResolution());
            _solenoid.setWindingSpecified(windingSpecified());
            _solenoid.setWireDiameterSpecified(wireDiameterSpecified());
            _solenoid.setHexPacking(hexPacking());
            _solenoid.setFluxPhiSteps(fluxPhiSteps());
        }
        
        override protected void immediateParametersUploadToObject() {
            // Pushes only display settings: the draw flags, nPhi and the phi range. Radii, length,
            // resolution, packing and winding choices reach the solenoid only through the full
            // upload.
            base.immediateParametersUploadToObject();
            _solenoid.setDrawElements(drawElements());
            _solenoid.setDrawSurface(drawSurface());
            _solenoid.setNPhi(nPhi());
            _solenoid.setPhi0(phiMin());
            _solenoid.setPhi1(phiMax());
        }
        
        public void recalculateWinding() {
            // Does nothing until the first download has finished, so values from half-filled
            // controls are never passed to windingUpdate.
            if (_parametersDownloadedToForm) {
                Hashtable newValues;
                // Only keys present in the returned table are written back. The value under
                // winding must be a boxed double and the value under wireDiameter a Parameter, or
                // the casts throw InvalidCastException.
                newValues = _solenoid.windingUpdate(innerRadius(), outerRadius(), length(), wireDiameter(), winding(), wireDiameterSpecified(), windingSpecified(), hexPacking());
                if (newValues.ContainsKey("winding")) {
                    winding((double)newValues["winding"]);
                }
                if (newValues.ContainsKey("wireDiameter")) {
                    wireDiameter((Parameter)newValues["wireDiameter"]);
                }
            }    
        }

        public void fullCircle() {
            // Sets the range to 0..360 with the minimum written first. A NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside its own limits.
            phiMin(0);
            phiMax(360);
        }

        // calling object can set entire object type (i.e. the string that headers the editor, like "circular loop")
        // also, the editor name (i.e. the name of the object being edited, i.e. "coil 1", this is what shows up in the window titlebar and also in Layout)
        override public void objectType(string s) {
            _form.labelType.Text = s;
        }
        override public void objectName(string s) {
            _form.Text = s;
        }

        // accessors, forwarded to _form
        override public bool visible() {
            return (_form.cbVisible.Checked);
        }

        override public void visible(bool newValue) {
            _form.cbVisible.Checked = newValue;
        }

        override public bool selected() {
            return (_form.cbSelected.Checked);
        }

        override public void selected(bool newValue) {
            _form.cbSelected.Checked = newValue;
        }

        override public string positionX() {
            return (_form.wPositionX.Text);
        }

        override public void positionX(string newValue) {
            _form.wPositionX.Text = newValue;
        }

        override public string positionY() {
            return (_form.wPositionY.Text);
        }

        override public void positionY(string newValue) {
            _form.wPositionY.Text = newValue;
        }

        override public string positionZ() {
            return (_form.wPositionZ.Text);
        }

        override public void positionZ(string newValue) {
            _form.wPositionZ.Text = newValue;
        }

        override public double eulerPhi() {
            // Euler angles are kept as text. The getters parse it with CMath.atof, and the setters
            // write double.ToString(), which uses the current culture.
            return (CMath.atof(_form.wEulerPhi.Text));
        }

        override public void eulerPhi(double newValue) {
            _form.wEulerPhi.Text = newValue.ToString();
        }

        override public double eulerTheta() {
            return (CMath.atof(_form.wEulerTheta.Text));
        }

        override public void eulerTheta(double newValue) {
            _form.wEulerTheta.Text = newValue.ToString();
        }

        override public double eulerPsi() {
            return (CMath.atof(_form.wEulerPsi.Text));
        }

        override public void eulerPsi(double newValue) {
            _form.wEulerPsi.Text = newValue.ToString();
        }

        override public string notes() {
            return (StringUtilities.convertToUnix(_form.textBoxNotes.Text));
        }

        override public void notes(string newValue) {
            _form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
        }

        override public bool drawFilamentary() {
            return (_form.cbFilamentary.Checked);
        }
        override public void drawFilamentary(bool newValue) {
            _form.cbFilamentary.Checked = newValue;
        }

        override public bool drawElements() {
            return (_form.cbDrawElements.Checked);
        }

        override public void drawElements(bool newValue) {
            _form.cbDrawElements.Checked = newValue;
        }

        override public bool drawLPoints() {
            return (_form.cbDrawLPoints.Checked);
        }

        override public void drawLPoints(bool newValue) {
            _form.cbDrawLPoints.Checked = newValue;
        }

        override public bool drawMPoints() {
            return (_form.cbDrawMPoints.Checked);
        }

        override public void drawMPoints(bool newValue) {
            _form.cbDrawMPoints.Checked = newValue;
        }

        override public string currentSupply() {
            return (_form.wCurrentSupply.Text);
        }

        override public void currentSupply(string newValue) {
            _form.wCurrentSupply.Text = newValue;
        }

        override public double currentScale() {
            return (CMath.atof(_form.wCurrentScale.Text));
        }

        override public void currentScale(double newValue) {
            _form.wCurrentScale.Text = newValue.ToString();
        }

        override public Parameter wireDiameter() {
            // Each call builds a new Parameter from the text, which parses number and unit at
            // once. For example, '2 mm' keeps the text '2 mm' and gets an mksValue of 0.002,
            // because the two-letter unit ending in m takes prefix m as 1e-3.
            return (new Parameter(_form.wWireDiameter.Text));
        }

        override public void wireDiameter(Parameter newValue) {
            _form.wWireDiameter.Text = newValue.ToString();
        }

        override public double winding() {
            return (CMath.atof(_form.wWinding.Text));
        }

        override public void winding(double newValue) {
            _form.wWinding.Text = newValue.ToString();
        }

        // Solenoid-specific accessors, forwarded to _form
        public bool drawSurface() {
            return (_form.cbDrawSurface.Checked);
        }

        public void drawSurface(bool newValue) {
            _form.cbDrawSurface.Checked = newValue;
        }

        public bool hexPacking() {
            // Packing is the combo index: 1 means hex. Any other index, including -1 for no
            // selection, reads as not hex; the setter writes only 0 or 1.
            return (_form.comboPacking.SelectedIndex == 1);
        }

        public void hexPacking(bool newValue) {
            _form.comboPacking.SelectedIndex = newValue ? 1 : 0;
        }

        public bool paraxialEnabled() {
            return (_form.cbParaxialEnabled.Checked);
        }

        public void paraxialEnabled(bool newValue) {
            _form.cbParaxialEnabled.Checked = newValue;
        }

        public Parameter paraxialR() {
            return (new Parameter(_form.wParaxialR.Text));
        }

        public void paraxialR(Parameter newValue) {
            _form.wParaxialR.Text = newValue.ToString();
        }

        public Parameter resolution() {
            return (new Parameter(_form.wResolution.Text));
        }

        public void resolution(Parameter newValue) {
            _form.wResolution.Text = newValue.ToString();
        }

        public bool autoResolution() {
            return (_form.cbAutoResolution.Checked);
        }

        public void autoResolution(bool newValue) {
            _form.cbAutoResolution.Checked = newValue;
        }

        public Parameter innerRadius() {
            return (new Parameter(_form.wInnerRadius.Text));
        }

        public void innerRadius(Parameter newValue) {
            _form.wInnerRadius.Text = newValue.ToString();
        }

        public Parameter outerRadius() {
            return (new Parameter(_form.wOuterRadius.Text));
        }

        public void outerRadius(Parameter newValue) {
            _form.wOuterRadius.Text = newValue.ToString();
        }

        public Parameter length() {
            return (new Parameter(_form.wLength.Text));
        }

        public void length(Parameter newValue) {
            _form.wLength.Text = newValue.ToString();
        }

        public int nPhi() {
            // The int cast truncates the decimal toward zero. The setter throws
            // ArgumentOutOfRangeException if the model's count lies outside the control's limits.
            return ((int)(_form.nudNPhi.Value));
        }

        public void nPhi(int newValue) {
            _form.nudNPhi.Value = (decimal)newValue;
        }

        public double phiMin() {
            return ((double)(_form.nudPhiMin.Value));
        }

        public void phiMin(double newValue) {
            _form.nudPhiMin.Value = (decimal)newValue;
        }

        public double phiMax() {
            return ((double)(_form.nudPhiMax.Value));
        }

        public void phiMax(double newValue) {
            _form.nudPhiMax.Value = (decimal)newValue;
        }

        // helpers
        public bool windingSpecified() {
            // Combo index meanings: 0 means both winding and wire diameter are entered, 1 means
            // winding only and 2 means wire diameter only. For index -1 both helpers return false.
            return (windingTag() == 0 || windingTag() == 1);
        }

        public bool wireDiameterSpecified() {
            return (windingTag() == 0 || windingTag() == 2);
        }

        public int windingTag() {
            return (_form.comboSpecify.SelectedIndex);
        }

        public void windingTag(int newValue) {
            _form.comboSpecify.SelectedIndex = newValue;
        }

        public void updateWindingTagDependents() {
            // Whichever value the solenoid computes is shown read-only with its note visible. With
            // tag 1 the wire diameter box is locked and its note shown; with tag 0 both boxes stay
            // editable and both notes are hidden.
            _form.noteWindingAuto.Visible = !windingSpecified();
            _form.noteWireDiameterAuto.Visible = !wireDiameterSpecified();
            _form.wWinding.ReadOnly = !windingSpecified();
            _form.wWireDiameter.ReadOnly = !wireDiameterSpecified();
        }

        public int fluxPhiSteps() {
            // The int cast truncates toward zero whatever CMath.atof returns, so a parsed 12.9
            // becomes 12.
            return (int)CMath.atof(_form.wFluxPhiSteps.Text);
        }

        public void fluxPhiSteps(int newValue) {
            _form.wFluxPhiSteps.Text = newValue.ToString();
        }

        // variables
        private Solenoid _solenoid;
        /// <summary>
        /// Created by makeForm and set to null by close; every accessor dereferences it.
        /// </summary>
        private SolenoidForm _form;
	}
}
