namespace BiotSavart
{
	/// <summary>
	/// The apart window of a Planar probe: the contours of its plotted quantity over the plane, with the value
	/// under a click (shift: the nearest contour).
	/// </summary>
	public class PlanarPlotForm : ProbePlotForm
	{
		public ContourView view;

		public PlanarPlotForm()
		{
			InitializeComponent();
			// _plotView is assigned only after InitializeComponent has created view; before that
			// call it would still be null.
			_plotView = view;
		}

		private void InitializeComponent()
		{
			this.view = new ContourView();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.view.Name = "view";
			this.view.setPOIChangedDelegate(new POIChangedDelegate(this.view_POIChanged));
			// 
			// PlanarPlotForm
			// 
			this.Controls.Add(this.view);
			this.Controls.SetChildIndex(this.view, 0);
			this.Name = "PlanarPlotForm";
			this.ResumeLayout(false);
		}

		public void setProbe(Planar probe)
		{
			_probe = probe;
		}

		private void view_POIChanged()
		{
			labelPOI.Text = view.pointOfInterestDescription();
		}
	}
}
