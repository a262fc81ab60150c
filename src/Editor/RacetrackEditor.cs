/*
 * Binds a Racetrack to its RacetrackForm: the constructor builds and fills the form, and the
 * accessors at the bottom read and write single form controls, converting text to doubles, ints or
 * Parameter objects. Save runs the inherited chain of parametersUploadToObject overrides, each
 * layer writing its own fields after its base. The immediate path writes only the visibility,
 * selection and drawing flags and then broadcasts. The winding combo box decides which of winding
 * and wire diameter the user enters and which generateWinding computes, and recalculateWinding
 * writes the computed values back into the form.
 */
using System.Windows.Forms;

namespace BiotSavart.Editor
{
	public sealed class RacetrackEditor : ConductorEditor
	{
		private Racetrack _racetrack;
		private RacetrackForm _form;

		public RacetrackEditor(Racetrack racetrack) : base(racetrack)
		{
			// Assigned before makeForm, because makeForm downloads the racetrack's values into the
			// new form and reads this field.
			_racetrack = racetrack;

			// make form
			makeForm();
		}

		~RacetrackEditor()
		{
			_racetrack = null;
		}

		public override void makeForm()
		{
			_form = new RacetrackForm();
			_form.MdiParent = MainWindow.mainWindow;  // do this before doing any setting; prevents offending the controls
			_form._editor = this;
			_form.Show();

			parametersDownloadToForm();
			// Set only after the download, so doImmediateParameterChange and recalculateWinding do
			// nothing for calls made while the form is being filled.
			_parametersDownloadedToForm = true;
		}

		public override Form form()   { return _form; }
		public override void showForm() { _form.Activate(); }

		public override void close()
		{
			// The form's back-reference is cleared before it closes; base.close then runs the
			// entity and object editor teardown, which unsubscribes from selection changes and
			// detaches this editor from the object.
			_form._editor = null;
			_form.Close();		// really close the window to avert a snowstorm of windows
			_form = null;

			base.close();
		}

		public override void parametersDownloadToForm()
		{
			base.parametersDownloadToForm();

			drawElements (_racetrack.drawElements());
			drawSurface  (_racetrack.drawSurface());

			baseLength(_racetrack.baseLength());
			length (_racetrack.length());
			width  (_racetrack.width());
			height (_racetrack.height());

			span(_racetrack.span());

			nTurn     (_racetrack.numberOfTurnSegments());
			resolution(_racetrack.resolution());

			autoResolution(_racetrack.autoResolution());

			hexPacking(_racetrack.hexPacking());

			// Maps the two specified flags to the combo index: both set gives 0, winding only 1,
			// diameter only 2, and neither also gives 0, so a racetrack with neither flag reads
			// back from windingSpecified and wireDiameterSpecified as having both.
			if (_racetrack.windingSpecified()) {
				if (_racetrack.wireDiameterSpecified()) {
					windingTag(0);
				}
				else {
					windingTag(1);
				}
			}
			else if (_racetrack.wireDiameterSpecified()) {
				windingTag(2);
			}
			else {
				windingTag(0);
			}

			// Runs after windingTag is set so the read-only states and auto notes match the index
			// just chosen.
			updateWindingTagDependents();
		}

		public override void parametersUploadToObject()
		{
			base.parametersUploadToObject();

			_racetrack.setDrawElements (drawElements());
			_racetrack.setDrawSurface  (drawSurface());

			_racetrack.setBaseLength(baseLength());
			_racetrack.setLength    (length());
			_racetrack.setWidth     (width());
			_racetrack.setHeight    (height());

			_racetrack.setSpan(span());

			_racetrack.setNumberOfTurnSegments(nTurn());
			_racetrack.setResolution          (resolution());

			_racetrack.setAutoResolution(autoResolution());

			// Both flags are derived from the combo index; index 1, for example, uploads winding
			// specified and wire diameter not specified.
			_racetrack.setWindingSpecified    (windingSpecified());
			_racetrack.setWireDiameterSpecified(wireDiameterSpecified());
			_racetrack.setHexPacking          (hexPacking());
		}

		public void recalculateWinding()
		{
			// Does nothing until makeForm has filled the form. Otherwise packing and the specified
			// flags are pushed to the racetrack before generateWinding, so it works from the
			// current combo choices, and the resulting wire diameter and winding are then copied
			// back into their boxes.
			if (_parametersDownloadedToForm) {
				_racetrack.setHexPacking(hexPacking());

				_racetrack.setWindingSpecified    (windingSpecified());
				_racetrack.setWireDiameterSpecified(wireDiameterSpecified());

				_racetrack.generateWinding();

				wireDiameter(_racetrack.wireDiameter());
				winding     (_racetrack.winding());
			}
		}

		protected override void immediateParametersUploadToObject()
		{
			base.immediateParametersUploadToObject();

			_racetrack.setDrawElements (drawElements());
			_racetrack.setDrawSurface  (drawSurface());

			// The drawing flags are announced straight away by this explicit broadcast.
			_racetrack.broadcastAnnouncements();
		}

		// attribute access/mutation
			// object stuff
		public override void objectType(string s) { _form.labelType.Text = s; }
		public override void objectName(string s) { _form.Text = s; }

		public override bool visible() { return _form.cbVisible.Checked; }
		public override void visible(bool newValue) { _form.cbVisible.Checked = newValue; }

		public  override bool selected() { return _form.cbSelected.Checked; }
		public  override void selected(bool newValue) { _form.cbSelected.Checked = newValue; }

		public override string positionX() { return _form.wPositionX.Text; }
		public override void   positionX(string newValue)
		{
			_form.wPositionX.Text = newValue;
		}

		public override string positionY() { return _form.wPositionY.Text; }
		public override void   positionY(string newValue)
		{
			_form.wPositionY.Text = newValue;
		}

		public override string positionZ() { return _form.wPositionZ.Text; }
		public override void   positionZ(string newValue)
		{
			_form.wPositionZ.Text = newValue;
		}

		/// <summary>
		/// atof returns 0 for text that double.Parse rejects, so a box holding abc reads as an
		/// angle of 0; the same holds for the other atof readers below.
		/// </summary>
		public override double eulerPhi() { return atof(_form.wEulerPhi.Text); }
		public override void   eulerPhi(double newValue) { _form.wEulerPhi.Text = newValue.ToString(); }

		public override double eulerTheta() { return atof(_form.wEulerTheta.Text); }
		public override void   eulerTheta(double newValue)
		{
			_form.wEulerTheta.Text = newValue.ToString();
		}

		public override double eulerPsi() { return atof(_form.wEulerPsi.Text); }
		public override void   eulerPsi(double newValue) { _form.wEulerPsi.Text = newValue.ToString(); }

		public override string notes() { return StringUtilities.convertToUnix(_form.textBoxNotes.Text); }
		public override void notes(string newValue) { _form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue); }

			// conductor stuff
		public override bool drawLPoints() { return _form.cbDrawLPoints.Checked; }
		public override void drawLPoints(bool newValue) { _form.cbDrawLPoints.Checked = newValue; }

		public override bool drawMPoints() { return _form.cbDrawMPoints.Checked; }
		public override void drawMPoints(bool newValue) { _form.cbDrawMPoints.Checked = newValue; }

		public override bool drawFilamentary() { return _form.cbFilamentary.Checked; }
		public override void drawFilamentary(bool newValue) { _form.cbFilamentary.Checked = newValue; }

		public override bool drawElements() { return _form.cbDrawElements.Checked; }
		public override void drawElements(bool newValue) { _form.cbDrawElements.Checked = newValue; }

		public override string currentSupply() { return _form.wCurrentSupply.Text; }
		public override void   currentSupply(string newValue) { _form.wCurrentSupply.Text = newValue; }

		public override double currentScale() { return atof(_form.wCurrentScale.Text); }
		public override void   currentScale(double newValue) { _form.wCurrentScale.Text = newValue.ToString(); }

		/// <summary>
		/// Each read builds a new Parameter from the box's text; width, height, base, length, span
		/// and resolution below work the same way.
		/// </summary>
		public override Parameter wireDiameter() { return new Parameter(_form.wWireDiameter.Text); }
		public override void      wireDiameter(Parameter newValue) { _form.wWireDiameter.Text = newValue.ToString(); }

		public override double winding() { return atof(_form.wWinding.Text); }
		public override void   winding(double newValue) { _form.wWinding.Text = newValue.ToString(); }

			// geometric stuff
		public bool drawSurface() { return _form.cbDrawSurface.Checked; }
		public void drawSurface(bool newValue) { _form.cbDrawSurface.Checked = newValue; }

		/// <summary>
		/// Index 1 is the hex packing choice; index 0 or no selection (-1) reads as false, and the
		/// setter only ever writes 0 or 1.
		/// </summary>
		public bool hexPacking() { return _form.comboPacking.SelectedIndex == 1; }
		public void hexPacking(bool newValue)
		{
			_form.comboPacking.SelectedIndex = (newValue) ? 1 : 0;
		}

		public Parameter width() { return new Parameter(_form.wWidth.Text); }
		public void width(Parameter newValue) { _form.wWidth.Text = newValue.ToString(); }

		public Parameter height() { return new Parameter(_form.wHeight.Text); }
		public void height(Parameter newValue) { _form.wHeight.Text = newValue.ToString(); }

		public Parameter baseLength() { return new Parameter(_form.wBase.Text); }
		public void baseLength(Parameter newValue) { _form.wBase.Text = newValue.ToString(); }

		public Parameter length() { return new Parameter(_form.wLength.Text); }
		public void length(Parameter newValue) { _form.wLength.Text = newValue.ToString(); }

		public Parameter span() { return new Parameter(_form.wSpan.Text); }
		public void span(Parameter newValue) { _form.wSpan.Text = newValue.ToString(); }

		/// <summary>
		/// Unlike the atof readers, int.Parse throws FormatException on text such as an empty box
		/// or 2.5 instead of returning 0.
		/// </summary>
		public int nTurn() { return int.Parse(_form.wNTurn.Text); }
		public void nTurn(int newValue) { _form.wNTurn.Text = newValue.ToString(); }

		public Parameter resolution() { return new Parameter(_form.wResolution.Text); }
		public void resolution(Parameter newValue) { _form.wResolution.Text = newValue.ToString(); }

		public bool autoResolution() { return _form.cbAutoResolution.Checked; }
		public void autoResolution(bool newValue) { _form.cbAutoResolution.Checked = newValue; }

		public bool windingSpecified()
		{
			// Tags 0 and 1 mean the user enters the winding; with tag 2 it is computed.
			return windingTag() == 0 || windingTag() == 1;
		}

		public bool wireDiameterSpecified()
		{
			// Tags 0 and 2 mean the user enters the wire diameter; with tag 1 it is computed.
			return windingTag() == 0 || windingTag() == 2;
		}

		public int windingTag() { return _form.comboSpecify.SelectedIndex; }
		public void windingTag(int newValue)
		{
			_form.comboSpecify.SelectedIndex = newValue;
		}

		public void updateWindingTagDependents()
		{
			// Locks each box whose quantity is computed rather than entered and shows its auto
			// note: tag 1 makes the wire diameter read-only, tag 2 the winding, tag 0 neither.
			_form.noteWindingAuto.Visible     = !windingSpecified();
			_form.noteWireDiameterAuto.Visible = !wireDiameterSpecified();
			_form.wWinding.ReadOnly       = !windingSpecified();
			_form.wWireDiameter.ReadOnly = !wireDiameterSpecified();
		}
	}
}
