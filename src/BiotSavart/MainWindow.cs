using System;
using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// The MDI parent window: the open document's 3-D view beside the editor and plot windows.
	/// </summary>
	public class MainWindow : Form
	{
		public static MainWindow mainWindow;

		private BasicOpenGLView view;
		private Splitter splitter1;
		private BiotDoc _biotDoc;

		public MainWindow()
		{
			mainWindow = this;
			InitializeComponent();
			setDocument(new BiotDoc());
		}

		public MainWindow(string fileName) : this()
		{
			openFile(fileName);
		}

		private void InitializeComponent()
		{
			this.view = new BasicOpenGLView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.Dock = System.Windows.Forms.DockStyle.Left;
			this.view.Name = "view";
			this.view.Size = new System.Drawing.Size(520, 600);
			this.view.Resize += new System.EventHandler(this.view_Resize);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter1.Name = "splitter1";
			// 
			// MainWindow
			// 
			this.ClientSize = new System.Drawing.Size(1000, 640);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.view);
			this.IsMdiContainer = true;
			this.Name = "MainWindow";
			this.Text = "BiotSavart";
			this.Shown += new System.EventHandler(this.MainWindow_Shown);
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (mainWindow == this)
				mainWindow = null;
			base.Dispose(disposing);
		}

		public BiotDoc biotDoc()
		{
			return _biotDoc;
		}

		public BasicOpenGLView openGLView()
		{
			return view;
		}

		private void setDocument(BiotDoc doc)
		{
			_biotDoc = doc;
			view.setModel(_biotDoc.biotModel());
			updateTitle();
		}

		public void openFile(string fileName)
		{
			BiotDoc doc = new BiotDoc();
			doc.readFile(fileName);
			setDocument(doc);
			if (view.IsHandleCreated)
				view.zoomToFit(this);
		}

		private void updateTitle()
		{
			string name = (_biotDoc.fileName() != null) ? System.IO.Path.GetFileName(_biotDoc.fileName()) : "untitled";
			Text = "BiotSavart - " + name + (_biotDoc.changed() ? " *" : "");
		}

		private void MainWindow_Shown(object sender, EventArgs e)
		{
			view.prepareOpenGL();
			view.reshape();
			view.zoomToFit(this);
		}

		private void view_Resize(object sender, EventArgs e)
		{
			if (view.IsHandleCreated)
				view.reshape();
		}
	}
}
