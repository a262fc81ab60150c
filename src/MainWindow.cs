/*
 * The MDI parent holds one BiotDoc at a time, shows its model in the OpenGL view docked on the
 * left, and sends menu commands to the document, the view or a selected probe. setDocument wires a
 * document's object menu, title and selection callbacks and hands its model to the view. New,
 * Open, Close and a recent file each call closeDocument first, which may ask to save and may
 * cancel the whole step. Application.Idle lets the current document recompute when needed, and the
 * MDI client's add and remove events keep the Window menu in step with the child windows.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// The MDI parent window: the open document's 3-D view beside the editor and plot windows, and the menus
	/// that open, save and close the document, add and delete objects, export results, turn the view, compute
	/// and list the windows.
	/// </summary>
	public class MainWindow : Form, MRUSample.IMRUClient
	{
		/// <summary>
		/// Set in the constructor and cleared in Dispose only while it still points to this window,
		/// so disposing an older window cannot clear a newer one.
		/// </summary>
		public static MainWindow mainWindow;

		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileMenu;
		private ToolStripMenuItem newMenuItem;
		private ToolStripMenuItem openMenuItem;
		private ToolStripMenuItem recentMenu;
		private ToolStripMenuItem importMenuItem;
		private ToolStripMenuItem saveMenuItem;
		private ToolStripMenuItem saveAsMenuItem;
		private ToolStripMenuItem exportMenuItem;
		private ToolStripMenuItem savePictureMenuItem;
		private ToolStripMenuItem closeMenuItem;
		private ToolStripSeparator fileSeparator1;
		private ToolStripMenuItem exitMenuItem;
		private ToolStripMenuItem objectsMenu;
		private ToolStripMenuItem newObjectMenu;
		private ToolStripMenuItem deleteMenuItem;
		private ToolStripMenuItem viewMenu;
		private ToolStripMenuItem selectMenuItem;
		private ToolStripMenuItem zoomMenuItem;
		private ToolStripMenuItem rotateMenuItem;
		private ToolStripMenuItem panMenuItem;
		private ToolStripMenuItem lightMenuItem;
		private ToolStripSeparator viewSeparator1;
		private ToolStripMenuItem orientXYMenuItem;
		private ToolStripMenuItem orientYZMenuItem;
		private ToolStripMenuItem orientZXMenuItem;
		private ToolStripMenuItem orientXZMenuItem;
		private ToolStripMenuItem orientZYMenuItem;
		private ToolStripMenuItem orientYXMenuItem;
		private ToolStripMenuItem turnMenuItem;
		private ToolStripSeparator viewSeparator2;
		private ToolStripMenuItem zoomToFitMenuItem;
		private ToolStripMenuItem coaxialMenuItem;
		private ToolStripMenuItem computeMenu;
		private ToolStripMenuItem computeMenuItem;
		private ToolStripMenuItem stopMenuItem;
		private ToolStripMenuItem windowMenu;
		private ToolStripMenuItem helpMenu;
		private ToolStripMenuItem checkForUpdatesMenuItem;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel selectionLabel;
		private BasicOpenGLView view;
		private Splitter splitter1;

		/// <summary>
		/// Never null once the constructor has run, and replaced only through setDocument.
		/// </summary>
		private BiotDoc _biotDoc;
		private MenuTable _objectMenuTable = new MenuTable();
		private MenuTable _windowMenuTable = new MenuTable();
		private MRUSample.MRUManager _mruManager;
		// asks whether to save the changes of the document before it closes: Yes, No or Cancel
		public DocumentSaveDelegate _documentSaveDelegate;

		public MainWindow()
		{
			mainWindow = this;
			InitializeComponent();
			// The item text is what newObject_Click passes to addNewObject, so renaming an entry
			// changes the object type asked for.
			foreach (string type in new string[] { "Current", "Loop", "Solenoid", "Racetrack", "Revolved", "Wire",
				"Linear", "Planar", "Volumetric", "Tracer" })
				newObjectMenu.DropDownItems.Add(type, null, new EventHandler(this.newObject_Click));
			_objectMenuTable.setMenu(objectsMenu);
			_windowMenuTable.setMenu(windowMenu);
			_mruManager = new MRUSample.MRUManager(this, recentMenu, "Software\\Zenrerix\\BiotSavart\\Recent Files");
			// The MdiClient exists only after IsMdiContainer is set in InitializeComponent, so
			// this loop has to come after that call.
			foreach (Control c in Controls)
			{
				if (c is MdiClient)
				{
					c.ControlAdded += new ControlEventHandler(this.mdiClient_ControlAdded);
					c.ControlRemoved += new ControlEventHandler(this.mdiClient_ControlRemoved);
				}
			}
			// closeDocument asks through this field, not through askToSaveChanges directly.
			_documentSaveDelegate = new DocumentSaveDelegate(askToSaveChanges);
			Application.Idle += new EventHandler(this.application_Idle);
			// The view usually has no handle yet, so the zoom to fit inside setDocument is skipped
			// and MainWindow_Shown does it instead.
			setDocument(new BiotDoc());
		}

		/// <summary>
		/// The chained constructor first installs an empty document, which openFile then replaces
		/// without asking.
		/// </summary>
		public MainWindow(string fileName) : this()
		{
			openFile(fileName);
		}

		protected override void Dispose(bool disposing)
		{
			// Application.Idle is a static event, so without this removal it would keep calling a
			// disposed window.
			Application.Idle -= new EventHandler(this.application_Idle);
			if (mainWindow == this)
				mainWindow = null;
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.recentMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.savePictureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.objectsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.newObjectMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.selectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.orientXYMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orientYZMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orientZXMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orientXZMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orientZYMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orientYXMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.turnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.zoomToFitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.coaxialMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.computeMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.computeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.windowMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.checkForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.selectionLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.view = new BasicOpenGLView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileMenu, this.objectsMenu, this.viewMenu, this.computeMenu, this.windowMenu, this.helpMenu});
			this.menuStrip1.Name = "menuStrip1";
			// 
			// fileMenu
			// 
			this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.newMenuItem, this.openMenuItem, this.recentMenu, this.importMenuItem, this.saveMenuItem,
				this.saveAsMenuItem, this.exportMenuItem, this.savePictureMenuItem, this.closeMenuItem,
				this.fileSeparator1, this.exitMenuItem});
			this.fileMenu.Name = "fileMenu";
			this.fileMenu.Text = "&File";
			this.newMenuItem.Name = "newMenuItem";
			this.newMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this.newMenuItem.Text = "&New";
			this.newMenuItem.Click += new System.EventHandler(this.newMenuItem_Click);
			this.openMenuItem.Name = "openMenuItem";
			this.openMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.openMenuItem.Text = "&Open...";
			this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
			this.recentMenu.Name = "recentMenu";
			this.recentMenu.Text = "Open &Recent";
			this.importMenuItem.Name = "importMenuItem";
			this.importMenuItem.Text = "&Import Conductors...";
			this.importMenuItem.Click += new System.EventHandler(this.importMenuItem_Click);
			this.saveMenuItem.Name = "saveMenuItem";
			this.saveMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.saveMenuItem.Text = "&Save";
			this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
			this.saveAsMenuItem.Name = "saveAsMenuItem";
			this.saveAsMenuItem.Text = "Save &As...";
			this.saveAsMenuItem.Click += new System.EventHandler(this.saveAsMenuItem_Click);
			this.exportMenuItem.Name = "exportMenuItem";
			this.exportMenuItem.Text = "&Export Results...";
			this.exportMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
			this.savePictureMenuItem.Name = "savePictureMenuItem";
			this.savePictureMenuItem.Text = "Save &Picture...";
			this.savePictureMenuItem.Click += new System.EventHandler(this.savePictureMenuItem_Click);
			this.closeMenuItem.Name = "closeMenuItem";
			this.closeMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W;
			this.closeMenuItem.Text = "&Close";
			this.closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
			this.exitMenuItem.Name = "exitMenuItem";
			this.exitMenuItem.Text = "E&xit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// objectsMenu
			// 
			this.objectsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.newObjectMenu, this.deleteMenuItem});
			this.objectsMenu.Name = "objectsMenu";
			this.objectsMenu.Text = "&Objects";
			this.newObjectMenu.Name = "newObjectMenu";
			this.newObjectMenu.Text = "&New";
			this.deleteMenuItem.Name = "deleteMenuItem";
			this.deleteMenuItem.Text = "&Delete";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// viewMenu
			// 
			this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.selectMenuItem, this.zoomMenuItem, this.rotateMenuItem, this.panMenuItem, this.lightMenuItem,
				this.viewSeparator1, this.orientXYMenuItem, this.orientYZMenuItem, this.orientZXMenuItem,
				this.orientXZMenuItem, this.orientZYMenuItem, this.orientYXMenuItem, this.turnMenuItem,
				this.viewSeparator2, this.zoomToFitMenuItem, this.coaxialMenuItem});
			this.viewMenu.Name = "viewMenu";
			this.viewMenu.Text = "&View";
			this.viewMenu.DropDownOpening += new System.EventHandler(this.viewMenu_DropDownOpening);
			this.selectMenuItem.Name = "selectMenuItem";
			this.selectMenuItem.Text = "Select";
			this.selectMenuItem.Click += new System.EventHandler(this.selectMenuItem_Click);
			this.zoomMenuItem.Name = "zoomMenuItem";
			this.zoomMenuItem.Text = "Zoom";
			this.zoomMenuItem.Click += new System.EventHandler(this.zoomMenuItem_Click);
			this.rotateMenuItem.Name = "rotateMenuItem";
			this.rotateMenuItem.Text = "Rotate";
			this.rotateMenuItem.Click += new System.EventHandler(this.rotateMenuItem_Click);
			this.panMenuItem.Name = "panMenuItem";
			this.panMenuItem.Text = "Pan";
			this.panMenuItem.Click += new System.EventHandler(this.panMenuItem_Click);
			this.lightMenuItem.Name = "lightMenuItem";
			this.lightMenuItem.Text = "Light";
			this.lightMenuItem.Click += new System.EventHandler(this.lightMenuItem_Click);
			this.orientXYMenuItem.Name = "orientXYMenuItem";
			this.orientXYMenuItem.Text = "XY";
			this.orientXYMenuItem.Click += new System.EventHandler(this.orientXYMenuItem_Click);
			this.orientYZMenuItem.Name = "orientYZMenuItem";
			this.orientYZMenuItem.Text = "YZ";
			this.orientYZMenuItem.Click += new System.EventHandler(this.orientYZMenuItem_Click);
			this.orientZXMenuItem.Name = "orientZXMenuItem";
			this.orientZXMenuItem.Text = "ZX";
			this.orientZXMenuItem.Click += new System.EventHandler(this.orientZXMenuItem_Click);
			this.orientXZMenuItem.Name = "orientXZMenuItem";
			this.orientXZMenuItem.Text = "XZ";
			this.orientXZMenuItem.Click += new System.EventHandler(this.orientXZMenuItem_Click);
			this.orientZYMenuItem.Name = "orientZYMenuItem";
			this.orientZYMenuItem.Text = "ZY";
			this.orientZYMenuItem.Click += new System.EventHandler(this.orientZYMenuItem_Click);
			this.orientYXMenuItem.Name = "orientYXMenuItem";
			this.orientYXMenuItem.Text = "YX";
			this.orientYXMenuItem.Click += new System.EventHandler(this.orientYXMenuItem_Click);
			this.turnMenuItem.Name = "turnMenuItem";
			this.turnMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T;
			this.turnMenuItem.Text = "Turn";
			this.turnMenuItem.Click += new System.EventHandler(this.turnMenuItem_Click);
			this.zoomToFitMenuItem.Name = "zoomToFitMenuItem";
			this.zoomToFitMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
			this.zoomToFitMenuItem.Text = "Zoom to Fit";
			this.zoomToFitMenuItem.Click += new System.EventHandler(this.zoomToFitMenuItem_Click);
			this.coaxialMenuItem.Name = "coaxialMenuItem";
			this.coaxialMenuItem.Text = "Coaxial Drawing";
			this.coaxialMenuItem.Click += new System.EventHandler(this.coaxialMenuItem_Click);
			// 
			// computeMenu
			// 
			this.computeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.computeMenuItem, this.stopMenuItem});
			this.computeMenu.Name = "computeMenu";
			this.computeMenu.Text = "&Compute";
			this.computeMenuItem.Name = "computeMenuItem";
			this.computeMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K;
			this.computeMenuItem.Text = "Compute";
			this.computeMenuItem.Click += new System.EventHandler(this.computeMenuItem_Click);
			this.stopMenuItem.Name = "stopMenuItem";
			this.stopMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.OemPeriod;
			this.stopMenuItem.Text = "Stop";
			this.stopMenuItem.Click += new System.EventHandler(this.stopMenuItem_Click);
			// 
			// windowMenu
			// 
			this.windowMenu.Name = "windowMenu";
			this.windowMenu.Text = "&Window";
			// 
			// helpMenu
			// 
			this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.checkForUpdatesMenuItem});
			this.helpMenu.Name = "helpMenu";
			this.helpMenu.Text = "&Help";
			this.checkForUpdatesMenuItem.Name = "checkForUpdatesMenuItem";
			this.checkForUpdatesMenuItem.Text = "Check for &Updates";
			this.checkForUpdatesMenuItem.Click += new System.EventHandler(this.checkForUpdatesMenuItem_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.selectionLabel});
			this.statusStrip1.Name = "statusStrip1";
			this.selectionLabel.Name = "selectionLabel";
			this.selectionLabel.Text = "No selection";
			// 
			// view
			// 
			this.view.Dock = System.Windows.Forms.DockStyle.Left;
			this.view.Name = "view";
			this.view.Size = new System.Drawing.Size(520, 600);
			this.view.Resize += new System.EventHandler(this.view_Resize);
			this.view.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
			this.view.KeyUp += new System.Windows.Forms.KeyEventHandler(this.view_KeyUp);
			this.view.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view_MouseDown);
			this.view.MouseMove += new System.Windows.Forms.MouseEventHandler(this.view_MouseMove);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter1.Name = "splitter1";
			// 
			// MainWindow
			// 
			this.ClientSize = new System.Drawing.Size(1000, 680);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.view);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainWindow";
			this.Text = "BiotSavart";
			this.Shown += new System.EventHandler(this.MainWindow_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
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
			// The old document's items are cleared before the new document fills the table.
			_objectMenuTable.removeAll();
			_biotDoc.setMenuTable(_objectMenuTable);
			_biotDoc._documentChangedDelegate = new DocumentChangedDelegate(updateTitle);
			_biotDoc._selectionDisplayDelegate = new SelectionDisplayDelegate(showSelection);
			view.setModel(_biotDoc.biotModel());
			// Zooming needs a created handle; before the window is shown, MainWindow_Shown does
			// it.
			if (view.IsHandleCreated)
				view.zoomToFit(this);
			updateTitle();
		}

		public void openFile(string fileName)
		{
			// The file is read into a fresh document before the swap, so if readFile throws, the
			// current document stays and the name is not added to the recent list.
			BiotDoc doc = new BiotDoc();
			doc.readFile(fileName);
			setDocument(doc);
			_mruManager.Add(fileName);
		}

		// a recent file, chosen in the File menu
		public void OpenMRUFile(string fileName)
		{
			if (closeDocument())
				openFile(fileName);
		}

		// Closes the open document, after asking whether to save its changes; false when the user cancels.
		public bool closeDocument()
		{
			if (_biotDoc.changed())
			{
				DialogResult answer = _documentSaveDelegate();
				// Yes saves first, and save returns false when the Save As dialog is cancelled, so
				// that also stops the close; No drops the changes.
				if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !save()))
					return false;
			}
			_biotDoc.stop();	// the document's compute ends with it: nothing of it is plotted
			// Waiting after stop means the compute has ended before the editors close.
			_biotDoc.waitForCompute();
			foreach (BiotObject o in _biotDoc.objects())
				o.closeEditor();
			return true;
		}

		private DialogResult askToSaveChanges()
		{
			return MessageBox.Show("Save the changes to " + documentName() + "?", "BiotSavart",
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		public bool save()
		{
			// A document without a file name is saved through the Save As dialog.
			if (_biotDoc.fileName() == null)
				return saveAs();
			_biotDoc.writeFile(_biotDoc.fileName());
			_mruManager.Add(_biotDoc.fileName());
			return true;
		}

		public bool saveAs()
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "BiotSavart models (*.txt)|*.txt|All files (*.*)|*.*";
			// Starts the dialog with the current name, e.g. "coil.txt" or "untitled".
			dialog.FileName = documentName();
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return false;
			_biotDoc.writeFile(dialog.FileName);
			_mruManager.Add(dialog.FileName);
			return true;
		}

		// a probe's results as text: the field, and the gradient, the vector potential and the extra results it has
		public void exportResults(Probe probe, string fileName)
		{
			StringBuilder text = new StringBuilder();
			// Each section starts with a "#" header line: the field always, then the gradient and
			// the vector potential only when the probe supports them, and last one "#" line of
			// extra results. File.WriteAllText overwrites any existing file.
			text.Append("# x y z Bx By Bz B\n" + probe.resultInStringForm());
			if (probe.canExportGradient())
				text.Append("# x y z dBxdx dBxdy dBxdz dBydx dBydy dBydz dBzdx dBzdy dBzdz\n" + probe.resultGradientInStringForm());
			if (probe.canExportVectorPotential())
				text.Append("# x y z Ax Ay Az A\n" + probe.resultVectorPotentialInStringForm());
			text.Append("# " + probe.extraResults() + "\n");
			File.WriteAllText(fileName, text.ToString());
		}

		// the 3-D view, drawn afresh and read back
		public void savePicture(string fileName)
		{
			// Makes this view's GL context current so the redraw and the screenshot read the
			// view's own frame.
			view.MakeCurrent();
			view.drawRect(view.bounds());
			using (System.Drawing.Bitmap picture = view.GrabScreenshot())
				picture.Save(fileName, ImageFormat.Png);
		}

		public BiotObject addNewObject(string type)
		{
			BiotObject o = ObjectMaker.MakeObject(type, false);
			// The object joins the document before editNew, so its editor opens on an object
			// already in the model.
			_biotDoc.addObject(o);
			o.editNew();
			return o;
		}

		private string documentName()
		{
			// Only the file name part is kept, e.g. "models/coil.txt" gives "coil.txt"; with no
			// file name, "untitled".
			return (_biotDoc.fileName() != null) ? System.IO.Path.GetFileName(_biotDoc.fileName()) : "untitled";
		}

		private void updateTitle()
		{
			// E.g. "BiotSavart - coil.txt *" while there are unsaved changes; this also runs
			// through _documentChangedDelegate.
			Text = "BiotSavart - " + documentName() + (_biotDoc.changed() ? " *" : "");
		}

		private void showSelection(string description)
		{
			// An empty description shows "No selection".
			selectionLabel.Text = (description == "") ? "No selection" : description;
		}

		private void MainWindow_Shown(object sender, EventArgs e)
		{
			// OpenGL is set up here because the view's handle and size are only ready once the
			// window is shown.
			view.prepareOpenGL();
			view.reshape();
			view.zoomToFit(this);
			// BeginInvoke runs the update notice after Shown returns, so the window is drawn
			// first.
			BeginInvoke(new MethodInvoker(Program.notifyOfUpdates));
		}

		private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!closeDocument())
				e.Cancel = true;
		}

		private void application_Idle(object sender, EventArgs e)
		{
			_biotDoc.recomputeIfNeeded();
		}

		private void newMenuItem_Click(object sender, EventArgs e)
		{
			if (closeDocument())
				setDocument(new BiotDoc());
		}

		private void openMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "BiotSavart models (*.txt)|*.txt|All files (*.*)|*.*";
			// The file is chosen before closeDocument, so cancelling the dialog keeps the open
			// document without asking to save.
			if (dialog.ShowDialog(this) == DialogResult.OK && closeDocument())
				openFile(dialog.FileName);
		}

		private void importMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "BiotSavart models (*.txt)|*.txt|All files (*.*)|*.*";
			// Import adds to the current document, so nothing is closed or asked.
			if (dialog.ShowDialog(this) == DialogResult.OK)
				_biotDoc.importFile(dialog.FileName);
		}

		private void saveMenuItem_Click(object sender, EventArgs e)
		{
			save();
		}

		private void saveAsMenuItem_Click(object sender, EventArgs e)
		{
			saveAs();
		}

		private void exportMenuItem_Click(object sender, EventArgs e)
		{
			// The first selected probe is taken; Find returns null when there is none, and the
			// cast keeps it null.
			Probe probe = (Probe)_biotDoc.selectedObjects().Find(o => o is Probe);
			if (probe == null)
			{
				MessageBox.Show("Select the probe whose results to export.", "Export Results");
				return;
			}
			if (!probe.hasResults())
			{
				MessageBox.Show("The probe " + probe.name() + " has no results yet: compute first.", "Export Results");
				return;
			}
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.FileName = probe.name() + ".txt";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				exportResults(probe, dialog.FileName);
		}

		private void savePictureMenuItem_Click(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "PNG pictures (*.png)|*.png";
			// E.g. "coil.txt" gives "coil.png", and "untitled" gives "untitled.png".
			dialog.FileName = System.IO.Path.GetFileNameWithoutExtension(documentName()) + ".png";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				savePicture(dialog.FileName);
		}

		private void closeMenuItem_Click(object sender, EventArgs e)
		{
			if (closeDocument())
				setDocument(new BiotDoc());
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void newObject_Click(object sender, EventArgs e)
		{
			addNewObject(((ToolStripItem)sender).Text);
		}

		private void deleteMenuItem_Click(object sender, EventArgs e)
		{
			_biotDoc.deleteSelectedObjects();
		}

		private void checkForUpdatesMenuItem_Click(object sender, EventArgs e)
		{
			Program.checkForUpdates();
		}

		private void setViewMouseMode(int mode, object sender)
		{
			view.setMouseMode(mode);
			view.mouseModeAction(sender);
		}

		private void selectMenuItem_Click(object sender, EventArgs e)
		{
			setViewMouseMode(BasicOpenGLView.kMouseModeSelect, sender);
		}

		private void zoomMenuItem_Click(object sender, EventArgs e)
		{
			setViewMouseMode(BasicOpenGLView.kMouseModeZoom, sender);
		}

		private void rotateMenuItem_Click(object sender, EventArgs e)
		{
			setViewMouseMode(BasicOpenGLView.kMouseModeRotate, sender);
		}

		private void panMenuItem_Click(object sender, EventArgs e)
		{
			setViewMouseMode(BasicOpenGLView.kMouseModePan, sender);
		}

		private void lightMenuItem_Click(object sender, EventArgs e)
		{
			setViewMouseMode(BasicOpenGLView.kMouseModeLight, sender);
		}

		private void orientXYMenuItem_Click(object sender, EventArgs e)
		{
			view.orientXY(sender);
		}

		private void orientYZMenuItem_Click(object sender, EventArgs e)
		{
			view.orientYZ(sender);
		}

		private void orientZXMenuItem_Click(object sender, EventArgs e)
		{
			view.orientZX(sender);
		}

		private void orientXZMenuItem_Click(object sender, EventArgs e)
		{
			view.orientXZ(sender);
		}

		private void orientZYMenuItem_Click(object sender, EventArgs e)
		{
			view.orientZY(sender);
		}

		private void orientYXMenuItem_Click(object sender, EventArgs e)
		{
			view.orientYX(sender);
		}

		private void turnMenuItem_Click(object sender, EventArgs e)
		{
			view.turnAction(sender);
		}

		private void zoomToFitMenuItem_Click(object sender, EventArgs e)
		{
			view.zoomToFit(sender);
		}

		// an orientation or a rotation of the view turns coaxial drawing off
		private void viewMenu_DropDownOpening(object sender, EventArgs e)
		{
			// The tick is read from the model each time the menu opens, so it follows changes made
			// elsewhere.
			coaxialMenuItem.Checked = view.model()._drawingModeIsCoaxial;
		}

		private void coaxialMenuItem_Click(object sender, EventArgs e)
		{
			view.toggleDrawingMode(sender);
			view.setNeedsDisplay(true);
		}

		private void computeMenuItem_Click(object sender, EventArgs e)
		{
			_biotDoc.compute();
		}

		private void stopMenuItem_Click(object sender, EventArgs e)
		{
			_biotDoc.stop();
		}

		private void view_Resize(object sender, EventArgs e)
		{
			// Resize can fire while the form is still being built, before the view has a handle.
			if (view.IsHandleCreated)
				view.reshape();
		}

		private void view_KeyDown(object sender, KeyEventArgs e)
		{
			// The view's modifier state is updated on key down, key up and mouse move, so it stays
			// current even when a key changes outside the view.
			view.setModifiers(e.Modifiers);
			view.keyDown(e);
			view.setNeedsDisplay(true);
		}

		private void view_KeyUp(object sender, KeyEventArgs e)
		{
			view.setModifiers(e.Modifiers);
		}

		private void view_MouseDown(object sender, MouseEventArgs e)
		{
			// Focus makes the key events that follow go to the view.
			view.Focus();
		}

		private void view_MouseMove(object sender, MouseEventArgs e)
		{
			view.setModifiers(Control.ModifierKeys);
		}

		// the Window menu lists the editor and plot windows
		private void mdiClient_ControlAdded(object sender, ControlEventArgs e)
		{
			Form child = (Form)e.Control;
			// Editor windows go in group 0 and the other children, such as plot windows, in group
			// 1.
			_windowMenuTable.add(child, child.Text, (child is BiotObjectForm) ? 0 : 1);
			child.TextChanged += new EventHandler(this.child_TextChanged);
		}

		private void mdiClient_ControlRemoved(object sender, ControlEventArgs e)
		{
			_windowMenuTable.remove(e.Control);
		}

		private void child_TextChanged(object sender, EventArgs e)
		{
			Form child = (Form)sender;
			_windowMenuTable.changeNameOfObject(child, child.Text);
			child.Width += 1;	// makes Mono draw the new title of an MDI child
			child.Width -= 1;
		}
	}
}
