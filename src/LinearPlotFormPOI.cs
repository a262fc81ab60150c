namespace BiotSavart
{
	/// <summary>
	/// The plot window of a Linear probe: its curves versus x, y, z or s, with a point of interest.
	/// </summary>
	public class LinearPlotFormPOI : ProbePlotForm
	{
		public PlotViewWithPOI view;

		public LinearPlotFormPOI()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates view; the base class draws through
			// _plotView.
			_plotView = view;
		}

		private void InitializeComponent()
		{
			this.view = new PlotViewWithPOI();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.view.Name = "view";
			this.view.setPOIChangedDelegate(new POIChangedDelegate(this.view_POIChanged));
			// 
			// LinearPlotFormPOI
			// 
			this.Controls.Add(this.view);
			this.Controls.SetChildIndex(this.view, 0);
			this.Name = "LinearPlotFormPOI";
			this.ResumeLayout(false);
		}

		public Linear probe()
		{
			return (Linear)_probe;
		}

		public void setProbe(Linear probe)
		{
			_probe = probe;
			// A null probe clears the plot-done callback.
			view.setPlotDoneDelegate((probe != null) ? new PlotDoneDelegate(probe.plotDone) : null);
		}

		private void view_POIChanged()
		{
			labelPOI.Text = view.pointOfInterestDescription();
		}
	}
}
