/*
 * ProbeDoc defines empty virtual hooks. LinearDoc and PlanarDoc each build a plot interface and an
 * MDI plot form when constructed, and connect the form's view to the interface's plotDictionary.
 * setProbe casts the probe to the subclass's type, passes it to both the interface and the form,
 * and sets the title to "[name]". doPlot recomputes through the interface and then repaints the
 * view. close unlinks the probe from the form before closing the form.
 */
using System.Windows.Forms;

namespace BiotSavart
{
	#region ProbeDoc and its two subclasses

	public class ProbeDoc
	{
		// virtual functions
		public virtual void doPlot() { }
		public virtual void setProbe(Probe probe) { }
		public virtual void updateName() { }
		public virtual void close() { }
	}

	//********************************************************************
	//*  LinearDoc
	//********************************************************************
	public class LinearDoc : ProbeDoc
	{
		private Linear _probe;
		private LinearPlotInterface _interface;
		private LinearPlotFormPOI _form;

		public LinearDoc() { makeForm(); }

		public override void close()
		{
			// break link
			_form.setProbe(null);
			_form.Close();
			_probe = null;
		}
		public void makeForm()
		{
			_interface = new LinearPlotInterface();
			_form = new LinearPlotFormPOI();
			_form.MdiParent = MainWindow.mainWindow;
			// wire
			_form.view.setPlotDictionaryDelegate(new PlotDictionaryDelegate(_interface.plotDictionary));
			// _probe is still null at construction, so the form has no probe until setProbe is
			// called.
			_form.setProbe(_probe);  // wire
			_form.Show();
		}
		public override void updateName()
		{
			if (_probe != null)
				_form.Text = "[" + _probe.name() + "]";
			else
				_form.Text = "[]";
		}
		public override void setProbe(Probe probe)
		{
			// A probe of any other type throws InvalidCastException, while null passes through and
			// gives the "[]" title.
			_probe = (Linear)probe;
			_interface.setProbe(_probe);
			_form.setProbe(_probe);  // wire
			updateName();
		}
		public override void doPlot()
		{
			_interface.doPlot();
			// Passing true also invalidates the view's child controls.
			_form.view.Invalidate(true);
		}
	}

	//********************************************************************
	//*  PlanarDoc
	//********************************************************************
	public class PlanarDoc : ProbeDoc
	{
		private Planar _planar;
		private PlanarPlotInterface _interface;
		private PlanarPlotForm _form;

		public PlanarDoc() { makeForm(); }

		public void makeForm()
		{
			_interface = new PlanarPlotInterface();
			_form = new PlanarPlotForm();
			_form.MdiParent = MainWindow.mainWindow;
			// wire
			_form.view.setPlotDictionaryDelegate(new PlotDictionaryDelegate(_interface.plotDictionary));
			_form.setProbe(_planar);  // wire
			_form.Show();
		}
		public override void close()
		{
			// break link
			_form.setProbe(null);
			_form.Close();
			_planar = null;
		}
		public override void updateName()
		{
			// Unlike LinearDoc, this has no null check, so a probe must be set before it is
			// called.
			_form.Text = "[" + _planar.name() + "]";
		}
		public override void setProbe(Probe probe)
		{
			_planar = (Planar)probe;
			_interface.setProbe(_planar);
			_form.setProbe(_planar);  // wire
			updateName();
		}
		public override void doPlot()
		{
			_interface.doPlot();
			_form.view.Invalidate(true);
		}
	}

	#endregion

}
