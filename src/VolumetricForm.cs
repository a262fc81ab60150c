/*
 * A tabbed editor window for a volumetric object, with pages for grid, position, looks, arrows,
 * level, macro and notes. The public control fields hold the values, and every event handler
 * forwards to the editor held in _editor. Check boxes, combo boxes and the track bar push changes
 * at once through doImmediateParameterChange or analogLevelChangedTo. The Apply, Done and Cancel
 * buttons call apply, done and close. Two pairs of duplicated check boxes on different tabs are
 * kept in step by their handlers.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using BiotSavart;

namespace BiotSavart
{
	public class VolumetricForm : BiotSavart.BiotObjectForm
	{
		/// <summary>
		/// Every event handler below calls through this field without checking it, so it must be
		/// assigned before the form is shown or any control raises an event.
		/// </summary>
		public BiotSavart.Editor.VolumetricEditor _editor;  // needs to be set by creator

		// overrides the same function in BiotObjectForm:
		public override BiotSavart.Editor.BiotObjectEditor editor()
		{
			// Hands out the typed field through the base class's virtual accessor, upcast to
			// BiotObjectEditor.
			return _editor;
		}


		/// <summary>
		/// Owns toolTip1, which is constructed with this container, and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabLooks;
		private System.Windows.Forms.TabPage tabPosition;
		private System.Windows.Forms.TabPage tabLevel;
		private System.Windows.Forms.TabPage tabNotes;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonDone;
		private System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.CheckBox cbVisible;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.TextBox wEulerPsi;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.TextBox wEulerTheta;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox wEulerPhi;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox wPositionZ;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox wPositionY;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox wPositionX;
		public System.Windows.Forms.TextBox textBoxNotes;

		private System.Windows.Forms.TabPage tabGrid;
		private System.Windows.Forms.StatusStrip statusStrip1;
		public System.Windows.Forms.ToolStripStatusLabel labelType;
		public System.Windows.Forms.ComboBox toPlot;
		private System.Windows.Forms.Button bColor;
		private System.Windows.Forms.TabPage tabMacro;
		public System.Windows.Forms.TextBox textBoxMacro;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox wSizeZ;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.TextBox wSizeY;
		private System.Windows.Forms.Label label9;
		public System.Windows.Forms.TextBox wSizeX;
		public System.Windows.Forms.TextBox wProbeNY;
		public System.Windows.Forms.TextBox wProbeNX;
		public System.Windows.Forms.CheckBox cbDrawFrame;
		public System.Windows.Forms.CheckBox cbDrawGrid;
		public System.Windows.Forms.CheckBox cbDrawLevel;
		private System.Windows.Forms.Label label19;
		public System.Windows.Forms.TextBox wContourMin;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label16;
		public System.Windows.Forms.TextBox wLevelSetValue;
		public System.Windows.Forms.TextBox wContourMax;
		public System.Windows.Forms.CheckBox cbPlotAuto;
		private System.Windows.Forms.ToolTip toolTip1;
		public System.Windows.Forms.CheckBox cbSelected;
		public System.Windows.Forms.TextBox wProbeNZ;
		public System.Windows.Forms.CheckBox cbDrawLevel1;
		private System.Windows.Forms.TabPage tabArrow;
		public System.Windows.Forms.CheckBox cbDrawArrows1;
		private System.Windows.Forms.Label label11;
		public System.Windows.Forms.ComboBox arrowQuantity;
		public System.Windows.Forms.CheckBox cbDrawArrows;
		public System.Windows.Forms.CheckBox cbAutoArrowScale;
		public System.Windows.Forms.TextBox wArrowScale;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label14;
		public System.Windows.Forms.TrackBar levelTrackBar;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Button buttonRename;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label21;

		public VolumetricForm()
		{
			// Until this runs, every control field is null and no handler is wired.
			InitializeComponent();
		}

		// The following causes the editor to update the target BiotVolumetric, but not to leave
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			_editor.apply();
		}

		private void VolumetricForm_Load(object sender, System.EventArgs e)
		{

		}

		private void buttonDone_Click(object sender, System.EventArgs e)
		{
			_editor.done();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// CancelButton points at this button, so Escape also ends up here.
			_editor.close();
		}

		private void cbVisible_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		private void cbSelected_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}
		
		private void bColor_Click(object sender, System.EventArgs e)
		{
			// The dialog starts at the editor's current color. The ShowDialog result is not
			// checked, so on cancel the dialog's Color is still that seeded value and setColor
			// receives it unchanged.
			ColorDialog theDialog = new ColorDialog();
			theDialog.Color = _editor.color();
			theDialog.ShowDialog();
			_editor.setColor(theDialog.Color);
		}

		private void cbDrawGrid_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();		
		}

		private void cbDrawFrame_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();		
		}

		private void cbPlotAuto_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();		
			// Autoscale and manual limits exclude each other: while checked, the minimum and
			// maximum boxes cannot be edited.
			wContourMin.ReadOnly = cbPlotAuto.Checked;
			wContourMax.ReadOnly = cbPlotAuto.Checked;
		}

		private void cbDrawArrows_CheckedChanged(object sender, System.EventArgs e)
		{
			// cbDrawArrows (Looks tab) mirrors cbDrawArrows1 (Arrows tab). Setting the partner
			// raises its handler, which finds the two equal and stops, so there is no endless
			// loop. One user click therefore calls doImmediateParameterChange twice: first from
			// the partner, then here.
			if (cbDrawArrows1.Checked != cbDrawArrows.Checked) {
				cbDrawArrows1.Checked = cbDrawArrows.Checked;
			}
			_editor.doImmediateParameterChange();
		}

		private void cbDrawArrows1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbDrawArrows.Checked != cbDrawArrows1.Checked) {
				cbDrawArrows.Checked = cbDrawArrows1.Checked;
			}
			_editor.doImmediateParameterChange();
		}

		private void cbDrawLevel_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same mirroring as the arrow pair, between cbDrawLevel (Looks) and cbDrawLevel1
			// (Level).
			if (cbDrawLevel1.Checked != cbDrawLevel.Checked) {
				cbDrawLevel1.Checked = cbDrawLevel.Checked;
			}
			_editor.doImmediateParameterChange();
		}

		private void cbDrawLevel1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbDrawLevel.Checked != cbDrawLevel1.Checked) {
				cbDrawLevel.Checked = cbDrawLevel1.Checked;
			}
			_editor.doImmediateParameterChange();
		}

		private void cbAutoArrowScale_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		private void arrowQuantity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		private void levelTrackBar_Scroll(object sender, System.EventArgs e)
		{
			// Passes the raw slider position, 0 to 100 and starting at 50. Scroll is raised by
			// user movement of the slider, not by setting Value in code.
			_editor.analogLevelChangedTo(levelTrackBar.Value);
		}

		private void toPlot_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Items are indexed 0 to 8: Ax, Ay, Az, A, Bx, By, Bz, B, then f, the macro result.
			_editor.doImmediateParameterChange();		
		}

		private void buttonRename_Click(object sender, System.EventArgs e)
		{
			_editor.renameObject();
			// Makes Enter trigger Apply again once the rename has finished.
			this.AcceptButton = buttonApply;
			// awkward way of forcing button focus:
			this.buttonRename.Visible = false;
			this.buttonRename.Visible = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{ 
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is disposed after the components, whether or not disposing is true.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and wires every handler; the text boxes get none, so typing in them
		/// triggers nothing in this class. Layout is suspended until the end, and the track bar's
		/// BeginInit/EndInit brackets Maximum and Value. The size limits allow widths from 270 to
		/// 340 but fix the height at 356. ControlBox is off, so the buttons are the only way to
		/// close the window.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabGrid = new System.Windows.Forms.TabPage();
			this.label21 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.wProbeNZ = new System.Windows.Forms.TextBox();
			this.wProbeNY = new System.Windows.Forms.TextBox();
			this.wProbeNX = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.wSizeZ = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.wSizeY = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.wSizeX = new System.Windows.Forms.TextBox();
			this.tabPosition = new System.Windows.Forms.TabPage();
			this.label24 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.wEulerPsi = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.wEulerTheta = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.wEulerPhi = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.wPositionZ = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.wPositionY = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.wPositionX = new System.Windows.Forms.TextBox();
			this.tabLooks = new System.Windows.Forms.TabPage();
			this.cbDrawArrows = new System.Windows.Forms.CheckBox();
			this.cbSelected = new System.Windows.Forms.CheckBox();
			this.cbDrawFrame = new System.Windows.Forms.CheckBox();
			this.cbDrawGrid = new System.Windows.Forms.CheckBox();
			this.cbDrawLevel = new System.Windows.Forms.CheckBox();
			this.bColor = new System.Windows.Forms.Button();
			this.cbVisible = new System.Windows.Forms.CheckBox();
			this.tabArrow = new System.Windows.Forms.TabPage();
			this.label20 = new System.Windows.Forms.Label();
			this.cbAutoArrowScale = new System.Windows.Forms.CheckBox();
			this.wArrowScale = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.cbDrawArrows1 = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.arrowQuantity = new System.Windows.Forms.ComboBox();
			this.tabLevel = new System.Windows.Forms.TabPage();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.levelTrackBar = new System.Windows.Forms.TrackBar();
			this.cbDrawLevel1 = new System.Windows.Forms.CheckBox();
			this.cbPlotAuto = new System.Windows.Forms.CheckBox();
			this.label19 = new System.Windows.Forms.Label();
			this.wLevelSetValue = new System.Windows.Forms.TextBox();
			this.wContourMax = new System.Windows.Forms.TextBox();
			this.wContourMin = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.toPlot = new System.Windows.Forms.ComboBox();
			this.tabMacro = new System.Windows.Forms.TabPage();
			this.textBoxMacro = new System.Windows.Forms.TextBox();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonDone = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labelType = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonRename = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabGrid.SuspendLayout();
			this.tabPosition.SuspendLayout();
			this.tabLooks.SuspendLayout();
			this.tabArrow.SuspendLayout();
			this.tabLevel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.levelTrackBar)).BeginInit();
			this.tabMacro.SuspendLayout();
			this.tabNotes.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabGrid);
			this.tabControl1.Controls.Add(this.tabPosition);
			this.tabControl1.Controls.Add(this.tabLooks);
			this.tabControl1.Controls.Add(this.tabArrow);
			this.tabControl1.Controls.Add(this.tabLevel);
			this.tabControl1.Controls.Add(this.tabMacro);
			this.tabControl1.Controls.Add(this.tabNotes);
			this.tabControl1.Location = new System.Drawing.Point(0, 41);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(320, 264);
			this.tabControl1.TabIndex = 0;
			// 
			// tabGrid
			// 
            this.tabGrid.Controls.Add(this.label21);
			this.tabGrid.Controls.Add(this.label13);
			this.tabGrid.Controls.Add(this.label10);
			this.tabGrid.Controls.Add(this.wProbeNZ);
			this.tabGrid.Controls.Add(this.wProbeNY);
			this.tabGrid.Controls.Add(this.wProbeNX);
			this.tabGrid.Controls.Add(this.label7);
			this.tabGrid.Controls.Add(this.wSizeZ);
			this.tabGrid.Controls.Add(this.label8);
			this.tabGrid.Controls.Add(this.wSizeY);
			this.tabGrid.Controls.Add(this.label9);
			this.tabGrid.Controls.Add(this.wSizeX);
			this.tabGrid.Location = new System.Drawing.Point(4, 22);
			this.tabGrid.Name = "tabGrid";
			this.tabGrid.Size = new System.Drawing.Size(312, 238);
			this.tabGrid.TabIndex = 5;
			this.tabGrid.Text = "Grid";
			this.tabGrid.UseVisualStyleBackColor = true;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.ForeColor = System.Drawing.Color.Maroon;
			this.label21.Location = new System.Drawing.Point(34, 121);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(186, 13);
			this.label21.TabIndex = 56;
			this.label21.Text = "Sizes may have units. Default: meters.";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(209, 30);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(26, 13);
			this.label13.TabIndex = 30;
			this.label13.Text = "Grid";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(146, 30);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(27, 13);
			this.label10.TabIndex = 29;
			this.label10.Text = "Size";
			// 
			// wProbeNZ
			// 
			this.wProbeNZ.Location = new System.Drawing.Point(186, 98);
			this.wProbeNZ.Name = "wProbeNZ";
			this.wProbeNZ.Size = new System.Drawing.Size(50, 20);
			this.wProbeNZ.TabIndex = 28;
			// 
			// wProbeNY
			// 
			this.wProbeNY.Location = new System.Drawing.Point(186, 72);
			this.wProbeNY.Name = "wProbeNY";
			this.wProbeNY.Size = new System.Drawing.Size(50, 20);
			this.wProbeNY.TabIndex = 26;
			// 
			// wProbeNX
			// 
			this.wProbeNX.Location = new System.Drawing.Point(186, 46);
			this.wProbeNX.Name = "wProbeNX";
			this.wProbeNX.Size = new System.Drawing.Size(50, 20);
			this.wProbeNX.TabIndex = 24;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(34, 101);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(12, 13);
			this.label7.TabIndex = 23;
			this.label7.Text = "z";
			// 
			// wSizeZ
			// 
			this.wSizeZ.Location = new System.Drawing.Point(73, 98);
			this.wSizeZ.Name = "wSizeZ";
			this.wSizeZ.Size = new System.Drawing.Size(100, 20);
			this.wSizeZ.TabIndex = 22;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(34, 75);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(12, 13);
			this.label8.TabIndex = 21;
			this.label8.Text = "y";
			// 
			// wSizeY
			// 
			this.wSizeY.Location = new System.Drawing.Point(73, 72);
			this.wSizeY.Name = "wSizeY";
			this.wSizeY.Size = new System.Drawing.Size(100, 20);
			this.wSizeY.TabIndex = 20;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(34, 49);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(12, 13);
			this.label9.TabIndex = 19;
			this.label9.Text = "x";
			// 
			// wSizeX
			// 
			this.wSizeX.Location = new System.Drawing.Point(73, 46);
			this.wSizeX.Name = "wSizeX";
			this.wSizeX.Size = new System.Drawing.Size(100, 20);
			this.wSizeX.TabIndex = 18;
			// 
			// tabPosition
			// 
			this.tabPosition.Controls.Add(this.label24);
			this.tabPosition.Controls.Add(this.label6);
			this.tabPosition.Controls.Add(this.wEulerPsi);
			this.tabPosition.Controls.Add(this.label5);
			this.tabPosition.Controls.Add(this.wEulerTheta);
			this.tabPosition.Controls.Add(this.label4);
			this.tabPosition.Controls.Add(this.wEulerPhi);
			this.tabPosition.Controls.Add(this.label3);
			this.tabPosition.Controls.Add(this.wPositionZ);
			this.tabPosition.Controls.Add(this.label2);
			this.tabPosition.Controls.Add(this.wPositionY);
			this.tabPosition.Controls.Add(this.label1);
			this.tabPosition.Controls.Add(this.wPositionX);
			this.tabPosition.Location = new System.Drawing.Point(4, 22);
			this.tabPosition.Name = "tabPosition";
			this.tabPosition.Padding = new System.Windows.Forms.Padding(3);
			this.tabPosition.Size = new System.Drawing.Size(312, 238);
			this.tabPosition.TabIndex = 1;
			this.tabPosition.Text = "Position";
			this.tabPosition.UseVisualStyleBackColor = true;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.ForeColor = System.Drawing.Color.Maroon;
			this.label24.Location = new System.Drawing.Point(40, 101);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(217, 13);
			this.label24.TabIndex = 56;
			this.label24.Text = "Coordinates may have units. Default: meters.";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(40, 186);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "eulerPsi";
			// 
			// wEulerPsi
			// 
			this.wEulerPsi.Location = new System.Drawing.Point(115, 183);
			this.wEulerPsi.Name = "wEulerPsi";
			this.wEulerPsi.Size = new System.Drawing.Size(100, 20);
			this.wEulerPsi.TabIndex = 10;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(40, 160);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "eulerTheta";
			// 
			// wEulerTheta
			// 
			this.wEulerTheta.Location = new System.Drawing.Point(115, 157);
			this.wEulerTheta.Name = "wEulerTheta";
			this.wEulerTheta.Size = new System.Drawing.Size(100, 20);
			this.wEulerTheta.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(40, 134);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "eulerPhi";
			// 
			// wEulerPhi
			// 
			this.wEulerPhi.Location = new System.Drawing.Point(115, 131);
			this.wEulerPhi.Name = "wEulerPhi";
			this.wEulerPhi.Size = new System.Drawing.Size(100, 20);
			this.wEulerPhi.TabIndex = 6;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(40, 81);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "positionZ";
			// 
			// wPositionZ
			// 
			this.wPositionZ.Location = new System.Drawing.Point(115, 78);
			this.wPositionZ.Name = "wPositionZ";
			this.wPositionZ.Size = new System.Drawing.Size(100, 20);
			this.wPositionZ.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(40, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "positionY";
			// 
			// wPositionY
			// 
			this.wPositionY.Location = new System.Drawing.Point(115, 52);
			this.wPositionY.Name = "wPositionY";
			this.wPositionY.Size = new System.Drawing.Size(100, 20);
			this.wPositionY.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(40, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "positionX";
			// 
			// wPositionX
			// 
			this.wPositionX.Location = new System.Drawing.Point(115, 26);
			this.wPositionX.Name = "wPositionX";
			this.wPositionX.Size = new System.Drawing.Size(100, 20);
			this.wPositionX.TabIndex = 0;
			// 
			// tabLooks
			// 
			this.tabLooks.Controls.Add(this.cbDrawArrows);
			this.tabLooks.Controls.Add(this.cbSelected);
			this.tabLooks.Controls.Add(this.cbDrawFrame);
			this.tabLooks.Controls.Add(this.cbDrawGrid);
			this.tabLooks.Controls.Add(this.cbDrawLevel);
			this.tabLooks.Controls.Add(this.bColor);
			this.tabLooks.Controls.Add(this.cbVisible);
			this.tabLooks.Location = new System.Drawing.Point(4, 22);
			this.tabLooks.Name = "tabLooks";
			this.tabLooks.Padding = new System.Windows.Forms.Padding(3);
			this.tabLooks.Size = new System.Drawing.Size(312, 238);
			this.tabLooks.TabIndex = 0;
			this.tabLooks.Text = "Looks";
			this.tabLooks.UseVisualStyleBackColor = true;
			// 
			// cbDrawArrows
			// 
			this.cbDrawArrows.AutoSize = true;
			this.cbDrawArrows.Location = new System.Drawing.Point(27, 168);
			this.cbDrawArrows.Name = "cbDrawArrows";
			this.cbDrawArrows.Size = new System.Drawing.Size(85, 17);
			this.cbDrawArrows.TabIndex = 26;
			this.cbDrawArrows.Text = "Draw arrows";
			this.cbDrawArrows.UseVisualStyleBackColor = true;
			this.cbDrawArrows.CheckedChanged += new System.EventHandler(this.cbDrawArrows_CheckedChanged);
			// 
			// cbSelected
			// 
			this.cbSelected.AutoSize = true;
			this.cbSelected.Location = new System.Drawing.Point(137, 24);
			this.cbSelected.Name = "cbSelected";
			this.cbSelected.Size = new System.Drawing.Size(68, 17);
			this.cbSelected.TabIndex = 25;
			this.cbSelected.Text = "Selected";
			this.cbSelected.UseVisualStyleBackColor = true;
			this.cbSelected.CheckedChanged += new System.EventHandler(this.cbSelected_CheckedChanged);
			// 
			// cbDrawFrame
			// 
			this.cbDrawFrame.AutoSize = true;
			this.cbDrawFrame.Location = new System.Drawing.Point(27, 99);
			this.cbDrawFrame.Name = "cbDrawFrame";
			this.cbDrawFrame.Size = new System.Drawing.Size(80, 17);
			this.cbDrawFrame.TabIndex = 24;
			this.cbDrawFrame.Text = "Draw frame";
			this.cbDrawFrame.UseVisualStyleBackColor = true;
			this.cbDrawFrame.CheckedChanged += new System.EventHandler(this.cbDrawFrame_CheckedChanged);
			// 
			// cbDrawGrid
			// 
			this.cbDrawGrid.AutoSize = true;
			this.cbDrawGrid.Location = new System.Drawing.Point(27, 122);
			this.cbDrawGrid.Name = "cbDrawGrid";
			this.cbDrawGrid.Size = new System.Drawing.Size(71, 17);
			this.cbDrawGrid.TabIndex = 23;
			this.cbDrawGrid.Text = "Draw grid";
			this.cbDrawGrid.UseVisualStyleBackColor = true;
			this.cbDrawGrid.CheckedChanged += new System.EventHandler(this.cbDrawGrid_CheckedChanged);
			// 
			// cbDrawLevel
			// 
			this.cbDrawLevel.AutoSize = true;
			this.cbDrawLevel.Location = new System.Drawing.Point(27, 145);
			this.cbDrawLevel.Name = "cbDrawLevel";
			this.cbDrawLevel.Size = new System.Drawing.Size(76, 17);
			this.cbDrawLevel.TabIndex = 22;
			this.cbDrawLevel.Text = "Draw level";
			this.cbDrawLevel.UseVisualStyleBackColor = true;
			this.cbDrawLevel.CheckedChanged += new System.EventHandler(this.cbDrawLevel_CheckedChanged);
			// 
			// bColor
			// 
			this.bColor.Location = new System.Drawing.Point(27, 47);
			this.bColor.Name = "bColor";
			this.bColor.Size = new System.Drawing.Size(49, 23);
			this.bColor.TabIndex = 21;
			this.bColor.Text = "Color...";
			this.bColor.UseVisualStyleBackColor = true;
			this.bColor.Click += new System.EventHandler(this.bColor_Click);
			// 
			// cbVisible
			// 
			this.cbVisible.AutoSize = true;
			this.cbVisible.Location = new System.Drawing.Point(27, 24);
			this.cbVisible.Name = "cbVisible";
			this.cbVisible.Size = new System.Drawing.Size(56, 17);
			this.cbVisible.TabIndex = 0;
			this.cbVisible.Text = "Visible";
			this.cbVisible.UseVisualStyleBackColor = true;
			this.cbVisible.CheckedChanged += new System.EventHandler(this.cbVisible_CheckedChanged);
			// 
			// tabArrow
			// 
			this.tabArrow.Controls.Add(this.label20);
			this.tabArrow.Controls.Add(this.cbAutoArrowScale);
			this.tabArrow.Controls.Add(this.wArrowScale);
			this.tabArrow.Controls.Add(this.label12);
			this.tabArrow.Controls.Add(this.cbDrawArrows1);
			this.tabArrow.Controls.Add(this.label11);
			this.tabArrow.Controls.Add(this.arrowQuantity);
			this.tabArrow.Location = new System.Drawing.Point(4, 22);
			this.tabArrow.Name = "tabArrow";
			this.tabArrow.Padding = new System.Windows.Forms.Padding(3);
			this.tabArrow.Size = new System.Drawing.Size(312, 238);
			this.tabArrow.TabIndex = 7;
			this.tabArrow.Text = "Arrows";
			this.tabArrow.UseVisualStyleBackColor = true;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.ForeColor = System.Drawing.Color.Maroon;
			this.label20.Location = new System.Drawing.Point(46, 136);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(244, 13);
			this.label20.TabIndex = 22;
			this.label20.Text = "Scale (for magnetic flux density: meters per tesla).";
			// 
			// cbAutoArrowScale
			// 
			this.cbAutoArrowScale.AutoSize = true;
			this.cbAutoArrowScale.Location = new System.Drawing.Point(198, 104);
			this.cbAutoArrowScale.Name = "cbAutoArrowScale";
			this.cbAutoArrowScale.Size = new System.Drawing.Size(48, 17);
			this.cbAutoArrowScale.TabIndex = 21;
			this.cbAutoArrowScale.Text = "Auto";
			this.cbAutoArrowScale.UseVisualStyleBackColor = true;
			this.cbAutoArrowScale.CheckedChanged += new System.EventHandler(this.cbAutoArrowScale_CheckedChanged);
			// 
			// wArrowScale
			// 
			this.wArrowScale.Location = new System.Drawing.Point(72, 102);
			this.wArrowScale.Name = "wArrowScale";
			this.wArrowScale.Size = new System.Drawing.Size(100, 20);
			this.wArrowScale.TabIndex = 20;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(20, 105);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(34, 13);
			this.label12.TabIndex = 19;
			this.label12.Text = "Scale";
			// 
			// cbDrawArrows1
			// 
			this.cbDrawArrows1.AutoSize = true;
			this.cbDrawArrows1.Location = new System.Drawing.Point(22, 17);
			this.cbDrawArrows1.Name = "cbDrawArrows1";
			this.cbDrawArrows1.Size = new System.Drawing.Size(85, 17);
			this.cbDrawArrows1.TabIndex = 18;
			this.cbDrawArrows1.Text = "Draw arrows";
			this.cbDrawArrows1.UseVisualStyleBackColor = true;
			this.cbDrawArrows1.CheckedChanged += new System.EventHandler(this.cbDrawArrows1_CheckedChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(20, 51);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(81, 13);
			this.label11.TabIndex = 17;
			this.label11.Text = "Vector quantity:";
			// 
			// arrowQuantity
			// 
			this.arrowQuantity.Items.AddRange(new object[] {
            "A",
            "B"});
			this.arrowQuantity.Location = new System.Drawing.Point(107, 48);
			this.arrowQuantity.Name = "arrowQuantity";
			this.arrowQuantity.Size = new System.Drawing.Size(40, 21);
			this.arrowQuantity.TabIndex = 16;
			this.arrowQuantity.TabStop = false;
			this.arrowQuantity.SelectedIndexChanged += new System.EventHandler(this.arrowQuantity_SelectedIndexChanged);
			// 
			// tabLevel
			// 
			this.tabLevel.Controls.Add(this.label15);
			this.tabLevel.Controls.Add(this.label14);
			this.tabLevel.Controls.Add(this.levelTrackBar);
			this.tabLevel.Controls.Add(this.cbDrawLevel1);
			this.tabLevel.Controls.Add(this.cbPlotAuto);
			this.tabLevel.Controls.Add(this.label19);
			this.tabLevel.Controls.Add(this.wLevelSetValue);
			this.tabLevel.Controls.Add(this.wContourMax);
			this.tabLevel.Controls.Add(this.wContourMin);
			this.tabLevel.Controls.Add(this.label18);
			this.tabLevel.Controls.Add(this.label17);
			this.tabLevel.Controls.Add(this.label16);
			this.tabLevel.Controls.Add(this.toPlot);
			this.tabLevel.Location = new System.Drawing.Point(4, 22);
			this.tabLevel.Name = "tabLevel";
			this.tabLevel.Size = new System.Drawing.Size(312, 238);
			this.tabLevel.TabIndex = 2;
			this.tabLevel.Text = "Level";
			this.tabLevel.UseVisualStyleBackColor = true;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(174, 49);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(113, 13);
			this.label15.TabIndex = 18;
			this.label15.Text = "(Use f for macro result)";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(19, 169);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(119, 13);
			this.label14.TabIndex = 17;
			this.label14.Text = "Analog level adjustment";
			// 
			// levelTrackBar
			// 
			this.levelTrackBar.BackColor = System.Drawing.SystemColors.ControlLight;
			this.levelTrackBar.Location = new System.Drawing.Point(24, 185);
			this.levelTrackBar.Maximum = 100;
			this.levelTrackBar.Name = "levelTrackBar";
			this.levelTrackBar.Size = new System.Drawing.Size(265, 45);
			this.levelTrackBar.TabIndex = 16;
			this.levelTrackBar.TickFrequency = 10;
			this.levelTrackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.levelTrackBar.Value = 50;
			this.levelTrackBar.Scroll += new System.EventHandler(this.levelTrackBar_Scroll);
			// 
			// cbDrawLevel1
			// 
			this.cbDrawLevel1.AutoSize = true;
			this.cbDrawLevel1.Location = new System.Drawing.Point(22, 17);
			this.cbDrawLevel1.Name = "cbDrawLevel1";
			this.cbDrawLevel1.Size = new System.Drawing.Size(76, 17);
			this.cbDrawLevel1.TabIndex = 15;
			this.cbDrawLevel1.Text = "Draw level";
			this.cbDrawLevel1.UseVisualStyleBackColor = true;
			this.cbDrawLevel1.CheckedChanged += new System.EventHandler(this.cbDrawLevel1_CheckedChanged);
			// 
			// cbPlotAuto
			// 
			this.cbPlotAuto.AutoSize = true;
			this.cbPlotAuto.Location = new System.Drawing.Point(216, 99);
			this.cbPlotAuto.Name = "cbPlotAuto";
			this.cbPlotAuto.Size = new System.Drawing.Size(73, 17);
			this.cbPlotAuto.TabIndex = 14;
			this.cbPlotAuto.Text = "Autoscale";
			this.cbPlotAuto.UseVisualStyleBackColor = true;
			this.cbPlotAuto.CheckedChanged += new System.EventHandler(this.cbPlotAuto_CheckedChanged);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(19, 140);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(33, 13);
			this.label19.TabIndex = 13;
			this.label19.Text = "Level";
			// 
			// wLevelSetValue
			// 
			this.wLevelSetValue.Location = new System.Drawing.Point(95, 137);
			this.wLevelSetValue.Name = "wLevelSetValue";
			this.wLevelSetValue.Size = new System.Drawing.Size(100, 20);
			this.wLevelSetValue.TabIndex = 12;
			// 
			// wContourMax
			// 
			this.wContourMax.Location = new System.Drawing.Point(95, 111);
			this.wContourMax.Name = "wContourMax";
			this.wContourMax.Size = new System.Drawing.Size(100, 20);
			this.wContourMax.TabIndex = 11;
			// 
			// wContourMin
			// 
			this.wContourMin.Location = new System.Drawing.Point(95, 83);
			this.wContourMin.Name = "wContourMin";
			this.wContourMin.Size = new System.Drawing.Size(100, 20);
			this.wContourMin.TabIndex = 10;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(19, 114);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(51, 13);
			this.label18.TabIndex = 9;
			this.label18.Text = "Maximum";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(19, 86);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(48, 13);
			this.label17.TabIndex = 8;
			this.label17.Text = "Minimum";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(19, 49);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(48, 13);
			this.label16.TabIndex = 7;
			this.label16.Text = "Function";
			// 
			// toPlot
			// 
			this.toPlot.Items.AddRange(new object[] {
            "Ax",
            "Ay",
            "Az",
            "A",
            "Bx",
            "By",
            "Bz",
            "B",
            "f"});
			this.toPlot.Location = new System.Drawing.Point(95, 46);
			this.toPlot.Name = "toPlot";
			this.toPlot.Size = new System.Drawing.Size(40, 21);
			this.toPlot.TabIndex = 5;
			this.toPlot.TabStop = false;
			this.toPlot.SelectedIndexChanged += new System.EventHandler(this.toPlot_SelectedIndexChanged);
			// 
			// tabMacro
			// 
			this.tabMacro.Controls.Add(this.textBoxMacro);
			this.tabMacro.Location = new System.Drawing.Point(4, 22);
			this.tabMacro.Name = "tabMacro";
			this.tabMacro.Padding = new System.Windows.Forms.Padding(3);
			this.tabMacro.Size = new System.Drawing.Size(312, 238);
			this.tabMacro.TabIndex = 6;
			this.tabMacro.Text = "Macro";
			this.tabMacro.UseVisualStyleBackColor = true;
			// 
			// textBoxMacro
			// 
			this.textBoxMacro.AcceptsReturn = true;
			this.textBoxMacro.AcceptsTab = true;
			this.textBoxMacro.AllowDrop = true;
			this.textBoxMacro.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxMacro.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxMacro.Location = new System.Drawing.Point(3, 3);
			this.textBoxMacro.Multiline = true;
			this.textBoxMacro.Name = "textBoxMacro";
			this.textBoxMacro.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMacro.Size = new System.Drawing.Size(306, 232);
			this.textBoxMacro.TabIndex = 1;
			this.textBoxMacro.WordWrap = false;
			// 
			// tabNotes
			// 
			this.tabNotes.Controls.Add(this.textBoxNotes);
			this.tabNotes.Location = new System.Drawing.Point(4, 22);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Size = new System.Drawing.Size(312, 238);
			this.tabNotes.TabIndex = 3;
			this.tabNotes.Text = "Notes";
			this.tabNotes.UseVisualStyleBackColor = true;
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.AcceptsReturn = true;
			this.textBoxNotes.AcceptsTab = true;
			this.textBoxNotes.AllowDrop = true;
			this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxNotes.Location = new System.Drawing.Point(0, 0);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxNotes.Size = new System.Drawing.Size(312, 238);
			this.textBoxNotes.TabIndex = 0;
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(12, 12);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(57, 23);
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonDone
			// 
			this.buttonDone.Location = new System.Drawing.Point(77, 12);
			this.buttonDone.Name = "buttonDone";
			this.buttonDone.Size = new System.Drawing.Size(57, 23);
			this.buttonDone.TabIndex = 2;
			this.buttonDone.Text = "Done";
			this.buttonDone.UseVisualStyleBackColor = true;
			this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(140, 12);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(57, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelType});
			this.statusStrip1.Location = new System.Drawing.Point(0, 300);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(317, 22);
			this.statusStrip1.TabIndex = 4;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// labelType
			// 
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(64, 17);
			this.labelType.Text = "Object type";
			// 
			// buttonRename
			// 
			this.buttonRename.Location = new System.Drawing.Point(248, 12);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(57, 23);
			this.buttonRename.TabIndex = 7;
			this.buttonRename.Text = "Rename";
			this.buttonRename.UseVisualStyleBackColor = true;
			this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
			// 
			// VolumetricForm
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(317, 322);
			this.ControlBox = false;
			this.Controls.Add(this.buttonRename);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonDone);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.tabControl1);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(340, 356);
			this.MinimumSize = new System.Drawing.Size(270, 356);
			this.Name = "VolumetricForm";
			this.Text = "Volumetric name";
			this.tabControl1.ResumeLayout(false);
			this.tabGrid.ResumeLayout(false);
			this.tabGrid.PerformLayout();
			this.tabPosition.ResumeLayout(false);
			this.tabPosition.PerformLayout();
			this.tabLooks.ResumeLayout(false);
			this.tabLooks.PerformLayout();
			this.tabArrow.ResumeLayout(false);
			this.tabArrow.PerformLayout();
			this.tabLevel.ResumeLayout(false);
			this.tabLevel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.levelTrackBar)).EndInit();
			this.tabMacro.ResumeLayout(false);
			this.tabMacro.PerformLayout();
			this.tabNotes.ResumeLayout(false);
			this.tabNotes.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
