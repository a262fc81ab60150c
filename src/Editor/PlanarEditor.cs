/*
 * Keeps a Planar probe and its PlanarForm window in step: each getter reads a form control and
 * each setter writes one, so the form itself holds the edited values. parametersDownloadToForm
 * copies the object's settings into the controls, and parametersUploadToObject parses them back.
 * immediateParametersUploadToObject pushes the draw flags and contour settings at once. The form
 * is built in the constructor and the control accessors all dereference it, so they throw once
 * close has run.
 */
using System.Windows.Forms;

namespace BiotSavart.Editor
{
	public sealed class PlanarEditor : ProbeEditor
	{
		Planar _planar;
		PlanarForm _form;

		/// <summary>
		/// base(planar) runs before _planar is assigned, and _planar must be set before makeForm,
		/// because makeForm downloads parameters that read it.
		/// </summary>
		public
		PlanarEditor(Planar planar) : base(planar)
		{
			_planar=planar;
			makeForm();
		}

		~PlanarEditor()
		{
			_planar=null;
		}
		
		public override
		void makeForm()
		{
			_form=new PlanarForm();
			_form.MdiParent=MainWindow.mainWindow;
			_form._editor=this;
			_form.Show();
			parametersDownloadToForm();
			_parametersDownloadedToForm=true;
		}
		
		public override
		Form form()
		{
			return _form;
		}
		
		public override
		void showForm()
		{
			_form.Activate();
		}
		
		public override
		void close()
		{
			// The form's back-reference is cleared before Close, and _form is nulled afterwards,
			// so any later accessor call throws NullReferenceException.
			_form._editor=null;
			_form.Close();
			_form=null;
			base.close();
		}
		
		public override
		void parametersDownloadToForm()
		{
			// The base class fills its own fields first; then each of the U and V directions gets
			// a point count and three Parameter components, shown through ToString.
			base.parametersDownloadToForm();

			probeNU(_planar.probeNu);
			probeUX(_planar.probeUX);
			probeUY(_planar.probeUY);
			probeUZ(_planar.probeUZ);

			probeNV(_planar.probeNv);
			probeVX(_planar.probeVX);
			probeVY(_planar.probeVY);
			probeVZ(_planar.probeVZ);
			
			toPlot(_planar.curveToPlot());
			plotAuto(_planar.plotAuto());
			contourMin(_planar.contourMin());
			contourMax(_planar.contourMax());
			contourDelta(_planar.contourDelta());
			
			drawGrid(_planar.drawGrid());
			drawContour(_planar.drawContour());
			drawFrame(_planar.drawFrame());

			apartWindow(_planar.apartWindow());
			
			macro(_planar.macro());
		}
		
		public override
		void parametersUploadToObject()
		{
			base.parametersUploadToObject();
			
			_planar.setMacro(macro());
			// probeNU and probeNV use int.Parse, so non-integer text in either box throws here and
			// the remaining settings are not uploaded.
			_planar.setGrid(probeNU(),probeNV());
			_planar.setProbeU(probeUX(),probeUY(),probeUZ());
			_planar.setProbeV(probeVX(),probeVY(),probeVZ());

			_planar.setApartWindow(apartWindow());
			
			_planar.setCurveToPlot(toPlot());
			_planar.setPlotAuto(plotAuto());
			// Contour limits typed in the form are stored only when automatic plotting is off;
			// with it on, they are ignored and the object keeps its own range. The delta is always
			// stored.
			if(!_planar.plotAuto())
			{
				_planar.setContourMin(contourMin());
				_planar.setContourMax(contourMax());
			}
			_planar.setContourDelta(contourDelta());
		}
		
		public
		void updateRange()
		{
			contourMin(_planar.contourMin());
			contourMax(_planar.contourMax());
		}

		protected override
		void immediateParametersUploadToObject()
		{
			// The auto flag is stored before it is read back to choose the branch. With auto on,
			// plotRange is called and the limits it leaves in the object are copied into the form;
			// with it off, the form's limits go to the object, the opposite direction.
			base.immediateParametersUploadToObject();

			_planar.setDrawContour(drawContour());
			_planar.setDrawFrame(drawFrame());
			_planar.setDrawGrid(drawGrid());
	
			_planar.setCurveToPlot(toPlot());
			_planar.setPlotAuto(plotAuto());
			if(_planar.plotAuto())
			{
				_planar.plotRange();
				contourMin(_planar.contourMin());
				contourMax(_planar.contourMax());
			}
			else
			{
				_planar.setContourMin(contourMin());
				_planar.setContourMax(contourMax());
			}
			_planar.setContourDelta(contourDelta());
		}
		
		public override
		void updateDynamicQuantities()
		{
			// Only in auto mode, so limits typed by hand are not overwritten while manual limits
			// are in use.
			if(_planar.plotAuto())
			{
				contourMin(_planar.contourMin());
				contourMax(_planar.contourMax());
			}
		}
		
		public override
		void objectType(string s)
		{
			_form.labelType.Text=s;
		}
		
		public override
		void objectName(string s)
		{
			_form.Text=s;
		}

		public override
		bool visible()
		{
			return _form.cbVisible.Checked;
		}
		
		public override
		void visible(bool newValue)
		{
			_form.cbVisible.Checked=newValue;
		}

		public override
		bool selected()
		{
			return _form.cbSelected.Checked;
		}

		public override
		void selected(bool newValue)
		{
			_form.cbSelected.Checked=newValue;
		}

		public override
		string positionX()
		{
			return _form.wPositionX.Text;
		}
		
		public override
		void positionX(string newValue)
		{
			_form.wPositionX.Text=newValue;
		}

		public override
		string positionY()
		{
			return _form.wPositionY.Text;
		}
		
		public override
		void positionY(string newValue)
		{
			_form.wPositionY.Text=newValue;
		}

		public override
		string positionZ()
		{
			return _form.wPositionZ.Text;
		}
		
		public override
		void positionZ(string newValue)
		{
			_form.wPositionZ.Text=newValue;
		}

		public override
		double eulerPhi()
		{
			// Angles are parsed by CMath.atof and written with double.ToString, which formats with
			// the current culture.
			return CMath.atof(_form.wEulerPhi.Text);
		}

		public override
		void eulerPhi(double newValue)
		{
			_form.wEulerPhi.Text=newValue.ToString();
		}

		public override
		double eulerTheta()
		{
			return CMath.atof(_form.wEulerTheta.Text);
		}

		public override
		void eulerTheta(double newValue)
		{
			_form.wEulerTheta.Text=newValue.ToString();
		}

		public override
		double eulerPsi()
		{
			return CMath.atof(_form.wEulerPsi.Text);
		}

		public override
		void eulerPsi(double newValue)
		{
			_form.wEulerPsi.Text=newValue.ToString();
		}
		
		public override
		string notes()
		{
			// Line endings are converted by StringUtilities in both directions between the text
			// box and the stored string.
			return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
		}
		
		public override
		void notes(string newValue)
		{
			_form.textBoxNotes.Text=StringUtilities.convertToWindows(newValue);
		}
		
		public
		bool apartWindow()
		{
			return _form.cbApartWindow.Checked;
		}
		
		public
		void apartWindow(bool newValue)
		{
			_form.cbApartWindow.Checked=newValue;
		}

		public
		string macro()
		{
			return StringUtilities.convertToUnix(_form.textBoxMacro.Text);
		}
		
		public
		void macro(string newValue)
		{
			// A null macro is shown as an empty box instead of being passed to the converter.
			if(newValue!=null)
				_form.textBoxMacro.Text=StringUtilities.convertToWindows(newValue);
			else
				_form.textBoxMacro.Text="";
		}

		public
		int probeNU()
		{
			// int.Parse throws FormatException on empty or non-numeric text and OverflowException
			// outside the int range; nothing here catches it.
			return int.Parse(_form.wProbeNU.Text);
		}
		
		public
		void probeNU(int newValue)
		{
			_form.wProbeNU.Text=newValue.ToString();
		}
		
		public
		int probeNV()
		{
			return int.Parse(_form.wProbeNV.Text);
		}
		
		public
		void probeNV(int newValue)
		{
			_form.wProbeNV.Text=newValue.ToString();
		}
		
		public
		Parameter probeUX()
		{
			// Each vector component is rebuilt as a new Parameter from the raw text, whatever its
			// contents; parsing is left to Parameter.
			return new Parameter(_form.wProbeUX.Text);
		}
		
		public
		void probeUX(Parameter newValue)
		{
			_form.wProbeUX.Text=newValue.ToString();
		}
		
		public
		Parameter probeUY()
		{
			return new Parameter(_form.wProbeUY.Text);
		}
		
		public
		void probeUY(Parameter newValue)
		{
			_form.wProbeUY.Text=newValue.ToString();
		}
		
		public
		Parameter probeUZ()
		{
			return new Parameter(_form.wProbeUZ.Text);
		}
		
		public
		void probeUZ(Parameter newValue)
		{
			_form.wProbeUZ.Text=newValue.ToString();
		}
		
		public
		Parameter probeVX()
		{
			return new Parameter(_form.wProbeVX.Text);
		}
		
		public
		void probeVX(Parameter newValue)
		{
			_form.wProbeVX.Text=newValue.ToString();
		}
		
		public
		Parameter probeVY()
		{
			return new Parameter(_form.wProbeVY.Text);
		}
		
		public
		void probeVY(Parameter newValue)
		{
			_form.wProbeVY.Text=newValue.ToString();
		}
		
		public
		Parameter probeVZ()
		{
			return new Parameter(_form.wProbeVZ.Text);
		}
		
		public
		void probeVZ(Parameter newValue)
		{
			_form.wProbeVZ.Text=newValue.ToString();
		}
		
		public
		string toPlot()
		{
			return _form.toPlot.Text;
		}
		
		public
		void toPlot(string newValue)
		{
			_form.toPlot.Text=newValue;
		}
		
		public
		bool drawContour()
		{
			return _form.cbDrawContour.Checked;
		}
		
		public
		void drawContour(bool newValue)
		{
			_form.cbDrawContour.Checked=newValue;
		}
		
		public
		bool drawGrid()
		{
			return _form.cbDrawGrid.Checked;
		}
		
		public
		void drawGrid(bool newValue)
		{
			_form.cbDrawGrid.Checked=newValue;
		}
		
		public
		bool drawFrame()
		{
			return _form.cbDrawFrame.Checked;
		}
		
		public
		void drawFrame(bool newValue)
		{
			_form.cbDrawFrame.Checked=newValue;
		}
		
		public
		bool plotAuto()
		{
			return _form.cbPlotAuto.Checked;
		}
		
		public
		void plotAuto(bool newValue)
		{
			_form.cbPlotAuto.Checked=newValue;
		}
	
		public
		double contourMin()
		{
			return CMath.atof(_form.wContourMin.Text);
		}
	
		public
		void contourMin(double newValue)
		{
			_form.wContourMin.Text=newValue.ToString();
		}
	
		public
		double contourMax()
		{
			return CMath.atof(_form.wContourMax.Text);
		}
	
		public
		void contourMax(double newValue)
		{
			_form.wContourMax.Text=newValue.ToString();
		}
	
		public
		double contourDelta()
		{
			return CMath.atof(_form.wContourDelta.Text);
		}
	
		public
		void contourDelta(double newValue)
		{
			_form.wContourDelta.Text=newValue.ToString();
		}
	}
}
