using System;
using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// The MDI parent window of the program.
	/// </summary>
	public class MainWindow : Form
	{
		public static MainWindow mainWindow;

		public MainWindow()
		{
			mainWindow = this;
			InitializeComponent();
		}

		public MainWindow(string fileName) : this()
		{
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MainWindow
			// 
			this.ClientSize = new System.Drawing.Size(900, 640);
			this.IsMdiContainer = true;
			this.Name = "MainWindow";
			this.Text = "BiotSavart";
			this.ResumeLayout(false);
		}
	}
}
