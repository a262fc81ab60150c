/*
 * Adds the parts shared by every positioned, oriented entity to the object editor: visibility,
 * position, Euler angles and colour. Each download or upload override calls its base first and
 * then moves its own fields, so subclasses extend the same chain, while the abstract accessors at
 * the bottom leave the actual form controls to the concrete editor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart.Editor
{
	public abstract class BiotEntityEditor : BiotObjectEditor
	{
		private BiotEntity _biotEntity;

		public BiotEntityEditor (BiotEntity biotEntity):base (biotEntity)
		{
			_biotEntity = biotEntity;

			// The base constructor subscribes the same handler to the same object; close below
			// removes this subscription, and removing a fresh delegate instance works because
			// delegates compare by target and method.
			_biotEntity._selectionChangedDelegate += new SelectionChangedDelegate(selectionChanged);
		}

		// access
		public BiotEntity biotEntity() { return _biotEntity; }

		public override void close()
		{
			_biotEntity._selectionChangedDelegate -= new SelectionChangedDelegate(selectionChanged);
			base.close();
		}

		// communication with core BiotObject
		public override void parametersDownloadToForm()
		{
			base.parametersDownloadToForm();

			visible(_biotEntity.visible());

			selected(_biotEntity.selected());

			// Positions travel as text; on upload each is wrapped in a new Parameter rather than
			// parsed here.
			positionX(_biotEntity.positionX().ToString());
			positionY(_biotEntity.positionY().ToString());
			positionZ(_biotEntity.positionZ().ToString());

			eulerPhi  (_biotEntity.eulerPhi());
			eulerTheta(_biotEntity.eulerTheta());
			eulerPsi  (_biotEntity.eulerPsi());
		}

		public override void parametersUploadToObject()
		{
			base.parametersUploadToObject();

			_biotEntity.setVisible(visible());

			_biotEntity.setSelected(selected());

			_biotEntity.setPositionX(new Parameter(positionX()));
			_biotEntity.setPositionY(new Parameter(positionY()));
			_biotEntity.setPositionZ(new Parameter(positionZ()));

			_biotEntity.setEulerPhi  (eulerPhi());
			_biotEntity.setEulerTheta(eulerTheta());
			_biotEntity.setEulerPsi  (eulerPsi());
		}

		protected override void immediateParametersUploadToObject()
		{
			base.immediateParametersUploadToObject();

			// Only the visibility and selection flags go out on the immediate path; position and
			// angles wait for save.
			_biotEntity.setVisible(visible());

			_biotEntity.setSelected(selected());
		}

		public System.Drawing.Color color()
		{
			int     red, green, blue;

			RSColor rsColor = _biotEntity.color();

			// Components are scaled by 255 and truncated by the cast: 0.5 gives 127, 1.0 gives
			// 255.
			red   = (int) (rsColor.redComponent()   * 255);
			green = (int) (rsColor.greenComponent() * 255);
			blue  = (int) (rsColor.blueComponent()  * 255);

			return Color.FromArgb(red, green, blue);
		}

		public void setColor(Color newColor)
		{
			_biotEntity.setColor(RSColor.colorWithWindowsColor(newColor));
			// The new colour is broadcast at once, without the startChange and endChange bracket
			// that save uses.
			_biotEntity.broadcastAnnouncements();
		}

		// _attr stubs for subclass
		public abstract bool visible();
		public abstract void visible(bool newValue);

		public abstract string positionX();
		public abstract void   positionX(string newValue);

		public abstract string positionY();
		public abstract void   positionY(string newValue);

		public abstract string positionZ();
		public abstract void   positionZ(string newValue);

		public abstract double eulerPhi();
		public abstract void   eulerPhi(double newValue);

		public abstract double eulerTheta();
		public abstract void   eulerTheta(double newValue);

		public abstract double eulerPsi();
		public abstract void   eulerPsi(double newValue);
	}
}
