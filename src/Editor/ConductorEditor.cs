/*
 * Extends the entity editor with conductor fields: wire diameter, winding, current supply and
 * scale, and the filamentary and point drawing flags. Each download and upload override calls its
 * base first, and control access is left to the abstract accessors.
 */
using System.Windows.Forms;

namespace BiotSavart.Editor
{
	public abstract class ConductorEditor : BiotEntityEditor
	{
		private Conductor _conductor;

		public ConductorEditor(Conductor conductor) : base(conductor)
		{
			_conductor = conductor;
		}

		// access
		public Conductor conductor() { return _conductor; }

		// communication with core BiotObject
		public override void parametersDownloadToForm()
		{
			base.parametersDownloadToForm();

			wireDiameter(_conductor.wireDiameter());
			winding(_conductor.winding());

			drawFilamentary(_conductor.drawFilamentary());

			// The supply is handled as text and the scale as a double, matching the accessor types
			// below.
			currentSupply (_conductor.getCurrentSupply());
			currentScale  (_conductor.getCurrentScale());
		}

		public override void parametersUploadToObject()
		{
			base.parametersUploadToObject();

			_conductor.setWireDiameter(wireDiameter());
			_conductor.setWinding(winding());

			_conductor.setDrawFilamentary(drawFilamentary());

			_conductor.setCurrentSupply(currentSupply());
			_conductor.setCurrentScale (currentScale());
		}

		protected override void immediateParametersUploadToObject()
		{
			base.immediateParametersUploadToObject();

			// The L and M point flags are written only on this immediate path; the full download
			// and upload above do not move them.
			_conductor.setDrawFilamentary (drawFilamentary());

			_conductor.setDrawLPoints (drawLPoints());
			_conductor.setDrawMPoints (drawMPoints());
		}

		// attributes
		public abstract bool drawLPoints();
		public abstract void drawLPoints(bool newValue);

		public abstract bool drawMPoints();
		public abstract void drawMPoints(bool newValue);

		public abstract bool drawFilamentary();
		public abstract void drawFilamentary(bool newValue);

		public abstract Parameter wireDiameter();
		public abstract void      wireDiameter(Parameter newValue);

		public abstract double winding();
		public abstract void   winding(double newValue);

		public abstract bool drawElements();
		public abstract void drawElements(bool newValue);

		public abstract string currentSupply();
		public abstract void   currentSupply(string newValue);

		public abstract double currentScale();
		public abstract void   currentScale(double newValue);
	}
}
