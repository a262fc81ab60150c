/*
 * Builds the toolbar and status bar shared by probe plot windows and routes their clicks. Select,
 * Zoom and Pan go through setMouseMode to the plot view, while Graphics range and Sync hand this
 * form to the probe's commands. A subclass must set _plotView before a mode button is clicked, and
 * _probe for range and sync to act.
 */
using System;
using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// The base of a probe's plot window: the plot's mouse modes (choosing a mode twice stresses it: zoom to fit,
	/// or clear the point of interest), the probe's graphics range and sync, and the point of interest below.
	/// </summary>
	public class ProbePlotForm : Form
	{
		private ToolStrip toolStrip1;
		private ToolStripButton bSelect;
		private ToolStripButton bZoom;
		private ToolStripButton bPan;
		private ToolStripButton bGraphicsRange;
		private ToolStripButton bSync;
		private StatusStrip statusStrip1;
		protected ToolStripStatusLabel labelPOI;
		protected ZoomPlotView _plotView;
		protected Probe _probe;
		/// <summary>
		/// Starts as zoom, so a first click on Zoom counts as a repeat and stresses the mode.
		/// </summary>
		private int _mouseMode = ZoomView.kMouseModeZoom;

		public ProbePlotForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.bSelect = new System.Windows.Forms.ToolStripButton();
			this.bZoom = new System.Windows.Forms.ToolStripButton();
			this.bPan = new System.Windows.Forms.ToolStripButton();
			this.bGraphicsRange = new System.Windows.Forms.ToolStripButton();
			this.bSync = new System.Windows.Forms.ToolStripButton();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labelPOI = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.bSelect, this.bZoom, this.bPan, this.bGraphicsRange, this.bSync});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// bSelect
			// 
			this.bSelect.Name = "bSelect";
			this.bSelect.Text = "Select";
			this.bSelect.Click += new System.EventHandler(this.bSelect_Click);
			// 
			// bZoom
			// 
			this.bZoom.Name = "bZoom";
			this.bZoom.Text = "Zoom";
			this.bZoom.Click += new System.EventHandler(this.bZoom_Click);
			// 
			// bPan
			// 
			this.bPan.Name = "bPan";
			this.bPan.Text = "Pan";
			this.bPan.Click += new System.EventHandler(this.bPan_Click);
			// 
			// bGraphicsRange
			// 
			this.bGraphicsRange.Name = "bGraphicsRange";
			this.bGraphicsRange.Text = "Graphics range";
			this.bGraphicsRange.Click += new System.EventHandler(this.bGraphicsRange_Click);
			// 
			// bSync
			// 
			this.bSync.Name = "bSync";
			this.bSync.Text = "Sync";
			this.bSync.Click += new System.EventHandler(this.bSync_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.labelPOI});
			this.statusStrip1.Name = "statusStrip1";
			// 
			// labelPOI
			// 
			this.labelPOI.Name = "labelPOI";
			this.labelPOI.Text = "";
			// 
			// ProbePlotForm
			// 
			this.ClientSize = new System.Drawing.Size(440, 320);
			this.ControlBox = false;
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "ProbePlotForm";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void setMouseMode(int mode)
		{
			// The comparison happens before _mouseMode is overwritten, so a repeated choice
			// stresses the mode and then sets that same mode again.
			if (mode == _mouseMode)
				_plotView.mouseModeStress();
			_mouseMode = mode;
			_plotView.setMouseMode(mode);
			_plotView.Invalidate();
		}

		private void bSelect_Click(object sender, EventArgs e)
		{
			setMouseMode(ZoomView.kMouseModeSelect);
		}

		private void bZoom_Click(object sender, EventArgs e)
		{
			setMouseMode(ZoomView.kMouseModeZoom);
		}

		private void bPan_Click(object sender, EventArgs e)
		{
			setMouseMode(ZoomView.kMouseModePan);
		}

		private void bGraphicsRange_Click(object sender, EventArgs e)
		{
			if (_probe != null)
				_probe.cmdGraphicsRange(this);
		}

		private void bSync_Click(object sender, EventArgs e)
		{
			if (_probe != null)
				_probe.cmdSync(this);
		}
	}
}
