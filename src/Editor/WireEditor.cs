/*
 * Connects a Wire object to an MDI child form so its settings can be edited. The constructor
 * creates and shows the form, then fills it from the wire. parametersUploadToObject later reads
 * the controls back into the wire, wrapping the wire-specific text fields in Parameter objects.
 * Every accessor reads or writes a form control directly, so they are meant for use between
 * makeForm and close.
 */
#region UsingDirectives

using System;
using System.Windows.Forms;

#endregion

namespace BiotSavart.Editor
{
	public sealed class WireEditor : ConductorEditor
	{
		#region  Fields

		/// <summary>
		/// Created and shown by makeForm, and set to null again by close.
		/// </summary>
		WireForm _form = null;

		/// <summary>
		/// Kept as the concrete Wire type so the path text, resolution and flux path step members
		/// can be reached.
		/// </summary>
		Wire _wire = null;

		#endregion


		#region  Constructor

		public WireEditor(Wire wire) : base(wire)
		{
			_wire = wire;
			// Must run after _wire is assigned, because makeForm downloads the wire's parameters
			// into the new form.
			makeForm();
		}
		/// <summary>
		/// The finalizer only logs its run and drops the wire reference.
		/// </summary>
		~WireEditor()
		{
			Console.WriteLine("~WireEditor");
			_wire = null;
		}

		#endregion

		public override void makeForm()
		{
			_form = new WireForm();
			// The parent window and the back-link are set before Show, and the controls are filled
			// only after the form exists; the flag records that the download has happened.
			_form.MdiParent = MainWindow.mainWindow;
			_form._editor = this;
			_form.Show();
			parametersDownloadToForm();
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
			// The form's link to this editor is cleared before the form closes, and base cleanup
			// runs last.
			_form._editor = null;
			_form.Close();
			_form = null;
			base.close();
		}

		public override void parametersDownloadToForm()
		{
			// Base fields are filled first, then the wire-specific ones; numbers become text
			// through ToString.
			base.parametersDownloadToForm();
			pathText(_wire.pathText());
			resolution(_wire.resolution().ToString());
			fluxPathStep(_wire.fluxPathStep().ToString());
		}

		public override void parametersUploadToObject()
		{
			base.parametersUploadToObject();
			// Resolution and flux path step travel as raw text and are parsed only here, when
			// wrapped in a new Parameter.
			_wire.setResolution(new Parameter(resolution()));
			_wire.setFluxPathStep(new Parameter(fluxPathStep()));
			_wire.setPathText(pathText());
		}

		//SETTERS AND GETTERS

		public void immediateDrawSurfaceChange()
		{
			// Passes straight to the wire's broadcastAnnouncements, without an upload first.
			_wire.broadcastAnnouncements();
		}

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

		public override double eulerPhi()
		{
			return CMath.atof(_form.wEulerPhi.Text);
		}

		public override void eulerPhi(double newValue)
		{
			_form.wEulerPhi.Text = newValue.ToString();
		}

		public override double eulerTheta()
		{
			return CMath.atof(_form.wEulerTheta.Text);
		}

		public override void eulerTheta(double newValue)
		{
			_form.wEulerTheta.Text = newValue.ToString();
		}

		public override double eulerPsi()
		{
			return CMath.atof(_form.wEulerPsi.Text);
		}

		public override void eulerPsi(double newValue)
		{
			_form.wEulerPsi.Text = newValue.ToString();
		}

		public override string notes()
		{
			// Text is passed through convertToWindows for display and through convertToUnix when
			// read back, so stored notes and the text box use different conversions.
			return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
		}

		public override void notes(string newValue)
		{
			_form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
		}

		public override bool drawLPoints()
		{
			return _form.cbDrawLPoints.Checked;
		}

		public override void drawLPoints(bool newValue)
		{
			_form.cbDrawLPoints.Checked = newValue;
		}

		public override bool drawMPoints()
		{
			return _form.cbDrawMPoints.Checked;
		}

		public override void drawMPoints(bool newValue)
		{
			_form.cbDrawMPoints.Checked = newValue;
		}

		public override bool drawFilamentary()
		{
			return _form.cbFilamentary.Checked;
		}

		public override void drawFilamentary(bool newValue)
		{
			_form.cbFilamentary.Checked = newValue;
		}

		/// <summary>
		/// The form has no control for this setting, so the getter always returns false and the
		/// setter ignores its value.
		/// </summary>
		public override bool drawElements()
		{
			return false;
		}

		public override void drawElements(bool newValue)
		{
		}

		public override string currentSupply()
		{
			return _form.wCurrentSupply.Text;
		}

		public override void currentSupply(string newValue)
		{
			_form.wCurrentSupply.Text = newValue;
		}

		public override double currentScale()
		{
			return CMath.atof(_form.wCurrentScale.Text);
		}

		public override void currentScale(double newValue)
		{
			_form.wCurrentScale.Text = newValue.ToString();
		}

		public override Parameter wireDiameter()
		{
			// A new Parameter is built from the raw text on each call.
			return new Parameter(_form.wWireDiameter.Text);
		}

		public override void wireDiameter(Parameter newValue)
		{
			_form.wWireDiameter.Text = newValue.ToString();
		}

		public override double winding()
		{
			return CMath.atof(_form.wWinding.Text);
		}

		public override void winding(double newValue)
		{
			_form.wWinding.Text = newValue.ToString();
		}

		public string pathText()
		{
			// Uses the same text conversion pair as notes.
			return StringUtilities.convertToUnix(_form.textBoxForPath.Text);
		}

		public void pathText(string newValue)
		{
			_form.textBoxForPath.Text = StringUtilities.convertToWindows(newValue);
		}

		public string fluxPathStep()
		{
			return _form.wFluxPathStep.Text;
		}

		public void fluxPathStep(string newValue)
		{
			_form.wFluxPathStep.Text = newValue;
		}

		public string resolution()
		{
			return _form.wResolution.Text;
		}

		public void resolution(string newValue)
		{
			_form.wResolution.Text = newValue;
		}
	}
}
