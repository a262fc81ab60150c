/*
 * Builds and drives the edit window for a loop conductor. Tabs cover the coil rows, position and
 * Euler angles, drawing options, current supply, flux and inductance, notes, and force and torque.
 * Every event handler hands its work to the LoopEditor held in _editor. Display controls call
 * doImmediateParameterChange as soon as they change, but values typed into the text boxes reach
 * the calculations only after Apply, as the Calc and F&N tabs tell the user. The coil grid is
 * edited through the System.Data.DataTable that its DataSource holds, not through the grid rows
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart {
    /// <summary>
    /// Many widgets are public fields, so code outside the form can read and fill them.
    /// </summary>
    public class LoopForm : BiotObjectForm {
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabLooks;
        public CheckBox cbFilamentary;
        public CheckBox cbVisible;
        private TabPage tabPosn;
        private TabPage tabSupp;
        public TextBox wPositionZ;
        private Label label2;
        public TextBox wPositionY;
        private Label label1;
        public TextBox wPositionX;
        private TabPage tabNotes;
        private TabPage tabFlux;
        public TextBox wEulerPsi;
        private Label label5;
        public TextBox wEulerTheta;
        private Label label4;
        public TextBox wEulerPhi;
        private Label label3;
        private Button buttonApply;
        private Button buttonDone;
        private Button buttonCancel;
        /// <summary>
        /// The constructor leaves this null, and every handler below dereferences it. It must
        /// therefore be assigned before the first event fires, or that handler throws
        /// NullReferenceException.
        /// </summary>
        public Editor.LoopEditor _editor;
        private Label label15;
        private Label label7;
        public TextBox wCurrentScale;
        public TextBox wCurrentSupply;
        private Label label6;
        public TextBox textBoxNotes;
        private TabPage tabSpec;
        private Label label12;
        private Label label13;
        private Label label14;
        private Button button1;
        public NumericUpDown nudNPhi;
        public NumericUpDown nudPhiMax;
        public NumericUpDown nudPhiMin;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel labelType;
        public DataGridView dataGridView1;
        private Button bRemove;
        private Button bAdd;
        private Button bColor;
        public CheckBox cbDrawMPoints;
        public CheckBox cbDrawLPoints;
        private Label label18;
        private Label label17;
        private Label label16;
        private TextBox textSelfInductance;
        private Button bSelfInductance;
        private TextBox textLinkedFlux;
        private Button bLinkedFlux;
        private DataGridViewTextBoxColumn radius;
        private DataGridViewTextBoxColumn altitude;
        private DataGridViewTextBoxColumn winding;
        private Label label9;
        public TextBox wWireDiameter;
        private Label label21;
        private ToolTip toolTip1;
        public CheckBox cbSelected;
        public NumericUpDown wNZeta;
        private Label label10;
        public TextBox wFluxPhiSteps;
        private Label label24;
        public CheckBox cbParaxialEnabled;
        public TextBox wParaxialR;
        private TabPage tabForce;
        private Label label30;
        private Label label29;
        private Label label28;
        private Label label27;
        private Label label26;
        private TextBox wTorqueMagnitude;
        private TextBox wForceMagnitude;
        private TextBox wTorqueZ;
        private TextBox wTorqueY;
        private TextBox wForceZ;
        private TextBox wTorqueX;
        private Label label19;
        private Label label20;
        private TextBox wForceY;
        private TextBox wForceX;
        private Button bForceCalculate;
        private Button buttonRename;
        
        /// <summary>
        /// components owns the ToolTip, so disposing it here releases the tooltip together with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// BeginInit on the NumericUpDown controls delays range checks until EndInit. This lets
        /// Minimum and Value both be set to 3 without the default Minimum of 0 and Value of 0
        /// clashing partway through.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSpec = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.wWireDiameter = new System.Windows.Forms.TextBox();
            this.bRemove = new System.Windows.Forms.Button();
            this.bAdd = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.radius = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.altitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.winding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPosn = new System.Windows.Forms.TabPage();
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
            this.wNZeta = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.cbSelected = new System.Windows.Forms.CheckBox();
            this.cbDrawMPoints = new System.Windows.Forms.CheckBox();
            this.cbDrawLPoints = new System.Windows.Forms.CheckBox();
            this.bColor = new System.Windows.Forms.Button();
            this.nudPhiMax = new System.Windows.Forms.NumericUpDown();
            this.nudPhiMin = new System.Windows.Forms.NumericUpDown();
            this.nudNPhi = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cbFilamentary = new System.Windows.Forms.CheckBox();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.tabSupp = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.wCurrentScale = new System.Windows.Forms.TextBox();
            this.wCurrentSupply = new System.Windows.Forms.TextBox();
            this.tabFlux = new System.Windows.Forms.TabPage();
            this.wParaxialR = new System.Windows.Forms.TextBox();
            this.cbParaxialEnabled = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.wFluxPhiSteps = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.textSelfInductance = new System.Windows.Forms.TextBox();
            this.bSelfInductance = new System.Windows.Forms.Button();
            this.textLinkedFlux = new System.Windows.Forms.TextBox();
            this.bLinkedFlux = new System.Windows.Forms.Button();
            this.tabNotes = new System.Windows.Forms.TabPage();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.tabForce = new System.Windows.Forms.TabPage();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.wTorqueMagnitude = new System.Windows.Forms.TextBox();
            this.wForceMagnitude = new System.Windows.Forms.TextBox();
            this.wTorqueZ = new System.Windows.Forms.TextBox();
            this.wTorqueY = new System.Windows.Forms.TextBox();
            this.wForceZ = new System.Windows.Forms.TextBox();
            this.wTorqueX = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.wForceY = new System.Windows.Forms.TextBox();
            this.wForceX = new System.Windows.Forms.TextBox();
            this.bForceCalculate = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonDone = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labelType = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonRename = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabSpec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabPosn.SuspendLayout();
            this.tabLooks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wNZeta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhiMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhiMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNPhi)).BeginInit();
            this.tabSupp.SuspendLayout();
            this.tabFlux.SuspendLayout();
            this.tabNotes.SuspendLayout();
            this.tabForce.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabSpec);
            this.tabControl1.Controls.Add(this.tabPosn);
            this.tabControl1.Controls.Add(this.tabLooks);
            this.tabControl1.Controls.Add(this.tabSupp);
            this.tabControl1.Controls.Add(this.tabFlux);
            this.tabControl1.Controls.Add(this.tabNotes);
            this.tabControl1.Controls.Add(this.tabForce);
            this.tabControl1.Location = new System.Drawing.Point(0, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(342, 264);
            this.tabControl1.TabIndex = 0;
            // 
            // tabSpec
            // 
            this.tabSpec.Controls.Add(this.label9);
            this.tabSpec.Controls.Add(this.wWireDiameter);
            this.tabSpec.Controls.Add(this.bRemove);
            this.tabSpec.Controls.Add(this.bAdd);
            this.tabSpec.Controls.Add(this.dataGridView1);
            this.tabSpec.Location = new System.Drawing.Point(4, 22);
            this.tabSpec.Name = "tabSpec";
            this.tabSpec.Size = new System.Drawing.Size(334, 238);
            this.tabSpec.TabIndex = 5;
            this.tabSpec.Text = "Spec";
            this.tabSpec.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(105, 215);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "wire diameter";
            // 
            // wWireDiameter
            // 
            this.wWireDiameter.Location = new System.Drawing.Point(180, 212);
            this.wWireDiameter.Name = "wWireDiameter";
            this.wWireDiameter.Size = new System.Drawing.Size(100, 20);
            this.wWireDiameter.TabIndex = 6;
            // 
            // bRemove
            // 
            this.bRemove.Location = new System.Drawing.Point(29, 211);
            this.bRemove.Name = "bRemove";
            this.bRemove.Size = new System.Drawing.Size(22, 23);
            this.bRemove.TabIndex = 2;
            this.bRemove.Text = "-";
            this.toolTip1.SetToolTip(this.bRemove, "Delete selected row(s)");
            this.bRemove.UseVisualStyleBackColor = true;
            this.bRemove.Click += new System.EventHandler(this.bRemove_Click);
            // 
            // bAdd
            // 
            this.bAdd.Location = new System.Drawing.Point(1, 211);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(22, 23);
            this.bAdd.TabIndex = 1;
            this.bAdd.Text = "+";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;    // rows come from "+": Mono's grid ends the program when it commits a row typed into its empty row
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.radius,
            this.altitude,
            this.winding});
            this.dataGridView1.Location = new System.Drawing.Point(0, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(282, 202);
            this.dataGridView1.TabIndex = 0;
            // 
            // radius
            // 
            this.radius.DataPropertyName = "radius";
            dataGridViewCellStyle1.Format = "E2";
            dataGridViewCellStyle1.NullValue = "NULL";
            this.radius.DefaultCellStyle = dataGridViewCellStyle1;
            this.radius.HeaderText = "Radius";
            this.radius.Name = "radius";
            this.radius.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.radius.Width = 88;
            // 
            // altitude
            // 
            this.altitude.DataPropertyName = "altitude";
            this.altitude.HeaderText = "Altitude";
            this.altitude.Name = "altitude";
            this.altitude.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.altitude.Width = 88;
            // 
            // winding
            // 
            this.winding.DataPropertyName = "winding";
            this.winding.HeaderText = "Winding";
            this.winding.Name = "winding";
            this.winding.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.winding.ToolTipText = "Number of windings for this row";
            this.winding.Width = 63;
            // 
            // tabPosn
            // 
            this.tabPosn.Controls.Add(this.label24);
            this.tabPosn.Controls.Add(this.label6);
            this.tabPosn.Controls.Add(this.wEulerPsi);
            this.tabPosn.Controls.Add(this.label5);
            this.tabPosn.Controls.Add(this.wEulerTheta);
            this.tabPosn.Controls.Add(this.label4);
            this.tabPosn.Controls.Add(this.wEulerPhi);
            this.tabPosn.Controls.Add(this.label3);
            this.tabPosn.Controls.Add(this.wPositionZ);
            this.tabPosn.Controls.Add(this.label2);
            this.tabPosn.Controls.Add(this.wPositionY);
            this.tabPosn.Controls.Add(this.label1);
            this.tabPosn.Controls.Add(this.wPositionX);
            this.tabPosn.Location = new System.Drawing.Point(4, 22);
            this.tabPosn.Name = "tabPosn";
            this.tabPosn.Padding = new System.Windows.Forms.Padding(3);
            this.tabPosn.Size = new System.Drawing.Size(334, 238);
            this.tabPosn.TabIndex = 1;
            this.tabPosn.Text = "Position";
            this.tabPosn.UseVisualStyleBackColor = true;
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
            this.tabLooks.Controls.Add(this.wNZeta);
            this.tabLooks.Controls.Add(this.label10);
            this.tabLooks.Controls.Add(this.cbSelected);
            this.tabLooks.Controls.Add(this.cbDrawMPoints);
            this.tabLooks.Controls.Add(this.cbDrawLPoints);
            this.tabLooks.Controls.Add(this.bColor);
            this.tabLooks.Controls.Add(this.nudPhiMax);
            this.tabLooks.Controls.Add(this.nudPhiMin);
            this.tabLooks.Controls.Add(this.nudNPhi);
            this.tabLooks.Controls.Add(this.button1);
            this.tabLooks.Controls.Add(this.label12);
            this.tabLooks.Controls.Add(this.label13);
            this.tabLooks.Controls.Add(this.label14);
            this.tabLooks.Controls.Add(this.cbFilamentary);
            this.tabLooks.Controls.Add(this.cbVisible);
            this.tabLooks.Location = new System.Drawing.Point(4, 22);
            this.tabLooks.Name = "tabLooks";
            this.tabLooks.Padding = new System.Windows.Forms.Padding(3);
            this.tabLooks.Size = new System.Drawing.Size(334, 238);
            this.tabLooks.TabIndex = 0;
            this.tabLooks.Text = "Looks";
            this.tabLooks.UseVisualStyleBackColor = true;
            // 
            // wNZeta
            // 
            this.wNZeta.Location = new System.Drawing.Point(146, 129);
            this.wNZeta.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.wNZeta.Name = "wNZeta";
            this.wNZeta.Size = new System.Drawing.Size(59, 20);
            this.wNZeta.TabIndex = 28;
            this.wNZeta.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.wNZeta.ValueChanged += new System.EventHandler(this.wNZeta_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "# of toroidal steps";
            this.toolTip1.SetToolTip(this.label10, "Number of sides to draw circumference of wire");
            // 
            // cbSelected
            // 
            this.cbSelected.AutoSize = true;
            this.cbSelected.Location = new System.Drawing.Point(130, 20);
            this.cbSelected.Name = "cbSelected";
            this.cbSelected.Size = new System.Drawing.Size(68, 17);
            this.cbSelected.TabIndex = 26;
            this.cbSelected.Text = "Selected";
            this.cbSelected.UseVisualStyleBackColor = true;
            this.cbSelected.CheckedChanged += new System.EventHandler(this.cbSelected_CheckedChanged);
            // 
            // cbDrawMPoints
            // 
            this.cbDrawMPoints.AutoSize = true;
            this.cbDrawMPoints.Location = new System.Drawing.Point(130, 95);
            this.cbDrawMPoints.Name = "cbDrawMPoints";
            this.cbDrawMPoints.Size = new System.Drawing.Size(94, 17);
            this.cbDrawMPoints.TabIndex = 24;
            this.cbDrawMPoints.Text = "Draw M points";
            this.cbDrawMPoints.UseVisualStyleBackColor = true;
            this.cbDrawMPoints.CheckedChanged += new System.EventHandler(this.cbDrawMPoints_CheckedChanged);
            // 
            // cbDrawLPoints
            // 
            this.cbDrawLPoints.AutoSize = true;
            this.cbDrawLPoints.Location = new System.Drawing.Point(20, 95);
            this.cbDrawLPoints.Name = "cbDrawLPoints";
            this.cbDrawLPoints.Size = new System.Drawing.Size(91, 17);
            this.cbDrawLPoints.TabIndex = 23;
            this.cbDrawLPoints.Text = "Draw L points";
            this.cbDrawLPoints.UseVisualStyleBackColor = true;
            this.cbDrawLPoints.CheckedChanged += new System.EventHandler(this.cbDrawLPoints_CheckedChanged);
            // 
            // bColor
            // 
            this.bColor.Location = new System.Drawing.Point(20, 43);
            this.bColor.Name = "bColor";
            this.bColor.Size = new System.Drawing.Size(49, 23);
            this.bColor.TabIndex = 19;
            this.bColor.Text = "Color...";
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new System.EventHandler(this.bColor_Click);
            // 
            // nudPhiMax
            // 
            this.nudPhiMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudPhiMax.Location = new System.Drawing.Point(146, 208);
            this.nudPhiMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudPhiMax.Name = "nudPhiMax";
            this.nudPhiMax.Size = new System.Drawing.Size(59, 20);
            this.nudPhiMax.TabIndex = 16;
            this.nudPhiMax.ValueChanged += new System.EventHandler(this.wPhiMax_ValueChanged);
            // 
            // nudPhiMin
            // 
            this.nudPhiMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudPhiMin.Location = new System.Drawing.Point(146, 182);
            this.nudPhiMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudPhiMin.Name = "nudPhiMin";
            this.nudPhiMin.Size = new System.Drawing.Size(59, 20);
            this.nudPhiMin.TabIndex = 15;
            this.nudPhiMin.ValueChanged += new System.EventHandler(this.wPhiMin_ValueChanged);
            // 
            // nudNPhi
            // 
            this.nudNPhi.Location = new System.Drawing.Point(146, 156);
            this.nudNPhi.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.nudNPhi.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudNPhi.Name = "nudNPhi";
            this.nudNPhi.Size = new System.Drawing.Size(59, 20);
            this.nudNPhi.TabIndex = 14;
            this.nudNPhi.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudNPhi.ValueChanged += new System.EventHandler(this.wNPhi_ValueChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(213, 194);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "Full circle";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(20, 211);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(116, 13);
            this.label12.TabIndex = 11;
            this.label12.Text = "Ending value (degrees)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(20, 185);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(119, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Starting value (degrees)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(20, 159);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(101, 13);
            this.label14.TabIndex = 7;
            this.label14.Text = "# of azimuthal steps";
            this.toolTip1.SetToolTip(this.label14, "Number of sides to draw circumference of loop");
            // 
            // cbFilamentary
            // 
            this.cbFilamentary.AutoSize = true;
            this.cbFilamentary.Location = new System.Drawing.Point(20, 72);
            this.cbFilamentary.Name = "cbFilamentary";
            this.cbFilamentary.Size = new System.Drawing.Size(79, 17);
            this.cbFilamentary.TabIndex = 1;
            this.cbFilamentary.Text = "Filamentary";
            this.cbFilamentary.UseVisualStyleBackColor = true;
            this.cbFilamentary.CheckedChanged += new System.EventHandler(this.cbFilamentary_CheckedChanged);
            // 
            // cbVisible
            // 
            this.cbVisible.AutoSize = true;
            this.cbVisible.Location = new System.Drawing.Point(20, 20);
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.Size = new System.Drawing.Size(56, 17);
            this.cbVisible.TabIndex = 0;
            this.cbVisible.Text = "Visible";
            this.cbVisible.UseVisualStyleBackColor = true;
            this.cbVisible.CheckedChanged += new System.EventHandler(this.cbVisible_CheckedChanged);
            // 
            // tabSupp
            // 
            this.tabSupp.Controls.Add(this.label7);
            this.tabSupp.Controls.Add(this.label15);
            this.tabSupp.Controls.Add(this.wCurrentScale);
            this.tabSupp.Controls.Add(this.wCurrentSupply);
            this.tabSupp.Location = new System.Drawing.Point(4, 22);
            this.tabSupp.Name = "tabSupp";
            this.tabSupp.Size = new System.Drawing.Size(334, 238);
            this.tabSupp.TabIndex = 2;
            this.tabSupp.Text = "Supply";
            this.tabSupp.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(41, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "Scale factor";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(41, 29);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(68, 13);
            this.label15.TabIndex = 28;
            this.label15.Text = "Supply name";
            // 
            // wCurrentScale
            // 
            this.wCurrentScale.Location = new System.Drawing.Point(115, 52);
            this.wCurrentScale.Name = "wCurrentScale";
            this.wCurrentScale.Size = new System.Drawing.Size(100, 20);
            this.wCurrentScale.TabIndex = 6;
            // 
            // wCurrentSupply
            // 
            this.wCurrentSupply.Location = new System.Drawing.Point(115, 26);
            this.wCurrentSupply.Name = "wCurrentSupply";
            this.wCurrentSupply.Size = new System.Drawing.Size(100, 20);
            this.wCurrentSupply.TabIndex = 4;
            // 
            // tabFlux
            // 
            this.tabFlux.Controls.Add(this.wParaxialR);
            this.tabFlux.Controls.Add(this.cbParaxialEnabled);
            this.tabFlux.Controls.Add(this.label21);
            this.tabFlux.Controls.Add(this.label18);
            this.tabFlux.Controls.Add(this.wFluxPhiSteps);
            this.tabFlux.Controls.Add(this.label17);
            this.tabFlux.Controls.Add(this.label16);
            this.tabFlux.Controls.Add(this.textSelfInductance);
            this.tabFlux.Controls.Add(this.bSelfInductance);
            this.tabFlux.Controls.Add(this.textLinkedFlux);
            this.tabFlux.Controls.Add(this.bLinkedFlux);
            this.tabFlux.Location = new System.Drawing.Point(4, 22);
            this.tabFlux.Name = "tabFlux";
            this.tabFlux.Size = new System.Drawing.Size(334, 238);
            this.tabFlux.TabIndex = 4;
            this.tabFlux.Text = "Calc";
            this.tabFlux.UseVisualStyleBackColor = true;
            // 
            // wParaxialR
            // 
            this.wParaxialR.Location = new System.Drawing.Point(115, 19);
            this.wParaxialR.Name = "wParaxialR";
            this.wParaxialR.Size = new System.Drawing.Size(100, 20);
            this.wParaxialR.TabIndex = 30;
            // 
            // cbParaxialEnabled
            // 
            this.cbParaxialEnabled.AutoSize = true;
            this.cbParaxialEnabled.Location = new System.Drawing.Point(20, 21);
            this.cbParaxialEnabled.Name = "cbParaxialEnabled";
            this.cbParaxialEnabled.Size = new System.Drawing.Size(93, 17);
            this.cbParaxialEnabled.TabIndex = 29;
            this.cbParaxialEnabled.Text = "Paraxial for r <";
            this.toolTip1.SetToolTip(this.cbParaxialEnabled, "If checked, use paraxial expressions below the specified radius (can have units)");
            this.cbParaxialEnabled.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 114);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(255, 39);
            this.label21.TabIndex = 28;
            this.label21.Text = "If you make changes to any parameters you need to \r\npress the Apply button in ord" +
    "er for the changes to be\r\ntaken into account in the calculations below";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 82);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(71, 13);
            this.label18.TabIndex = 19;
            this.label18.Text = "Flux phi steps";
            this.toolTip1.SetToolTip(this.label18, "Number of steps used for linked flux evaluation");
            // 
            // wFluxPhiSteps
            // 
            this.wFluxPhiSteps.Location = new System.Drawing.Point(95, 79);
            this.wFluxPhiSteps.Name = "wFluxPhiSteps";
            this.wFluxPhiSteps.Size = new System.Drawing.Size(100, 20);
            this.wFluxPhiSteps.TabIndex = 18;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 174);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(58, 13);
            this.label17.TabIndex = 17;
            this.label17.Text = "Linked flux";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 204);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(81, 13);
            this.label16.TabIndex = 16;
            this.label16.Text = "Self-inductance";
            // 
            // textSelfInductance
            // 
            this.textSelfInductance.Location = new System.Drawing.Point(95, 201);
            this.textSelfInductance.Name = "textSelfInductance";
            this.textSelfInductance.ReadOnly = true;
            this.textSelfInductance.Size = new System.Drawing.Size(100, 20);
            this.textSelfInductance.TabIndex = 15;
            // 
            // bSelfInductance
            // 
            this.bSelfInductance.Location = new System.Drawing.Point(201, 198);
            this.bSelfInductance.Name = "bSelfInductance";
            this.bSelfInductance.Size = new System.Drawing.Size(75, 23);
            this.bSelfInductance.TabIndex = 14;
            this.bSelfInductance.Text = "calculate";
            this.bSelfInductance.UseVisualStyleBackColor = true;
            this.bSelfInductance.Click += new System.EventHandler(this.bSelfInductance_Click);
            // 
            // textLinkedFlux
            // 
            this.textLinkedFlux.Location = new System.Drawing.Point(95, 171);
            this.textLinkedFlux.Name = "textLinkedFlux";
            this.textLinkedFlux.ReadOnly = true;
            this.textLinkedFlux.Size = new System.Drawing.Size(100, 20);
            this.textLinkedFlux.TabIndex = 13;
            // 
            // bLinkedFlux
            // 
            this.bLinkedFlux.Location = new System.Drawing.Point(201, 169);
            this.bLinkedFlux.Name = "bLinkedFlux";
            this.bLinkedFlux.Size = new System.Drawing.Size(75, 23);
            this.bLinkedFlux.TabIndex = 12;
            this.bLinkedFlux.Text = "calculate";
            this.bLinkedFlux.UseVisualStyleBackColor = true;
            this.bLinkedFlux.Click += new System.EventHandler(this.bLinkedFlux_Click);
            // 
            // tabNotes
            // 
            this.tabNotes.Controls.Add(this.textBoxNotes);
            this.tabNotes.Location = new System.Drawing.Point(4, 22);
            this.tabNotes.Name = "tabNotes";
            this.tabNotes.Size = new System.Drawing.Size(334, 238);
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
            this.textBoxNotes.Location = new System.Drawing.Point(0, 0);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxNotes.Size = new System.Drawing.Size(334, 238);
            this.textBoxNotes.TabIndex = 0;
            // 
            // tabForce
            // 
            this.tabForce.Controls.Add(this.label30);
            this.tabForce.Controls.Add(this.label29);
            this.tabForce.Controls.Add(this.label28);
            this.tabForce.Controls.Add(this.label27);
            this.tabForce.Controls.Add(this.label26);
            this.tabForce.Controls.Add(this.wTorqueMagnitude);
            this.tabForce.Controls.Add(this.wForceMagnitude);
            this.tabForce.Controls.Add(this.wTorqueZ);
            this.tabForce.Controls.Add(this.wTorqueY);
            this.tabForce.Controls.Add(this.wForceZ);
            this.tabForce.Controls.Add(this.wTorqueX);
            this.tabForce.Controls.Add(this.label19);
            this.tabForce.Controls.Add(this.label20);
            this.tabForce.Controls.Add(this.wForceY);
            this.tabForce.Controls.Add(this.wForceX);
            this.tabForce.Controls.Add(this.bForceCalculate);
            this.tabForce.Location = new System.Drawing.Point(4, 22);
            this.tabForce.Name = "tabForce";
            this.tabForce.Padding = new System.Windows.Forms.Padding(3);
            this.tabForce.Size = new System.Drawing.Size(334, 238);
            this.tabForce.TabIndex = 6;
            this.tabForce.Text = "F&N";
            this.tabForce.UseVisualStyleBackColor = true;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(240, 99);
            this.label30.Name = "label30";
            this.label30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label30.Size = new System.Drawing.Size(69, 13);
            this.label30.TabIndex = 76;
            this.label30.Text = "Torque (N m)";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(146, 99);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(51, 13);
            this.label29.TabIndex = 75;
            this.label29.Text = "Force (N)";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(18, 196);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(56, 13);
            this.label28.TabIndex = 74;
            this.label28.Text = "magnitude";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(18, 170);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(68, 13);
            this.label27.TabIndex = 73;
            this.label27.Text = "z-component";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(18, 144);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(68, 13);
            this.label26.TabIndex = 72;
            this.label26.Text = "y-component";
            // 
            // wTorqueMagnitude
            // 
            this.wTorqueMagnitude.Location = new System.Drawing.Point(209, 193);
            this.wTorqueMagnitude.Name = "wTorqueMagnitude";
            this.wTorqueMagnitude.ReadOnly = true;
            this.wTorqueMagnitude.Size = new System.Drawing.Size(100, 20);
            this.wTorqueMagnitude.TabIndex = 71;
            // 
            // wForceMagnitude
            // 
            this.wForceMagnitude.Location = new System.Drawing.Point(97, 193);
            this.wForceMagnitude.Name = "wForceMagnitude";
            this.wForceMagnitude.ReadOnly = true;
            this.wForceMagnitude.Size = new System.Drawing.Size(100, 20);
            this.wForceMagnitude.TabIndex = 70;
            // 
            // wTorqueZ
            // 
            this.wTorqueZ.Location = new System.Drawing.Point(209, 167);
            this.wTorqueZ.Name = "wTorqueZ";
            this.wTorqueZ.ReadOnly = true;
            this.wTorqueZ.Size = new System.Drawing.Size(100, 20);
            this.wTorqueZ.TabIndex = 69;
            // 
            // wTorqueY
            // 
            this.wTorqueY.Location = new System.Drawing.Point(209, 141);
            this.wTorqueY.Name = "wTorqueY";
            this.wTorqueY.ReadOnly = true;
            this.wTorqueY.Size = new System.Drawing.Size(100, 20);
            this.wTorqueY.TabIndex = 68;
            // 
            // wForceZ
            // 
            this.wForceZ.Location = new System.Drawing.Point(97, 167);
            this.wForceZ.Name = "wForceZ";
            this.wForceZ.ReadOnly = true;
            this.wForceZ.Size = new System.Drawing.Size(100, 20);
            this.wForceZ.TabIndex = 67;
            // 
            // wTorqueX
            // 
            this.wTorqueX.Location = new System.Drawing.Point(209, 115);
            this.wTorqueX.Name = "wTorqueX";
            this.wTorqueX.ReadOnly = true;
            this.wTorqueX.Size = new System.Drawing.Size(100, 20);
            this.wTorqueX.TabIndex = 66;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(255, 39);
            this.label19.TabIndex = 65;
            this.label19.Text = "If you make changes to any parameters you need to \r\npress the Apply button in ord" +
    "er for the changes to be\r\ntaken into acount in the calculations below";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(16, 118);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(68, 13);
            this.label20.TabIndex = 64;
            this.label20.Text = "x-component";
            // 
            // wForceY
            // 
            this.wForceY.Location = new System.Drawing.Point(97, 141);
            this.wForceY.Name = "wForceY";
            this.wForceY.ReadOnly = true;
            this.wForceY.Size = new System.Drawing.Size(100, 20);
            this.wForceY.TabIndex = 63;
            // 
            // wForceX
            // 
            this.wForceX.Location = new System.Drawing.Point(97, 115);
            this.wForceX.Name = "wForceX";
            this.wForceX.ReadOnly = true;
            this.wForceX.Size = new System.Drawing.Size(100, 20);
            this.wForceX.TabIndex = 62;
            // 
            // bForceCalculate
            // 
            this.bForceCalculate.Location = new System.Drawing.Point(11, 79);
            this.bForceCalculate.Name = "bForceCalculate";
            this.bForceCalculate.Size = new System.Drawing.Size(75, 23);
            this.bForceCalculate.TabIndex = 61;
            this.bForceCalculate.Text = "calculate";
            this.bForceCalculate.UseVisualStyleBackColor = true;
            this.bForceCalculate.Click += new System.EventHandler(this.bForceCalculate_Click);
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
            this.buttonDone.Location = new System.Drawing.Point(75, 12);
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
            this.buttonCancel.Location = new System.Drawing.Point(138, 12);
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
            this.statusStrip1.Size = new System.Drawing.Size(342, 22);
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
            this.buttonRename.Location = new System.Drawing.Point(273, 12);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(57, 23);
            this.buttonRename.TabIndex = 6;
            this.buttonRename.Text = "Rename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // LoopForm
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(342, 322);
            this.ControlBox = false;
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDone);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(350, 356);
            this.MinimumSize = new System.Drawing.Size(270, 356);
            this.Name = "LoopForm";
            this.Text = "Loop name";
            this.tabControl1.ResumeLayout(false);
            this.tabSpec.ResumeLayout(false);
            this.tabSpec.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabPosn.ResumeLayout(false);
            this.tabPosn.PerformLayout();
            this.tabLooks.ResumeLayout(false);
            this.tabLooks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wNZeta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhiMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhiMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNPhi)).EndInit();
            this.tabSupp.ResumeLayout(false);
            this.tabSupp.PerformLayout();
            this.tabFlux.ResumeLayout(false);
            this.tabFlux.PerformLayout();
            this.tabNotes.ResumeLayout(false);
            this.tabNotes.PerformLayout();
            this.tabForce.ResumeLayout(false);
            this.tabForce.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Returns the typed field through the base editor type that BiotObjectForm works with.
        /// </summary>
        public override Editor.BiotObjectEditor editor() {
            return _editor;
        }

        public LoopForm() {
            InitializeComponent();
        }

        /// <summary>
        /// This is the only path that commits the text-box values. Without it, the flux, inductance
        /// and force buttons calculate with the old parameters.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e) {
            _editor.apply();
        }

        private void LoopForm_Load(object sender, EventArgs e) {
        }

        private void buttonDone_Click(object sender, EventArgs e) {
            _editor.done();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            _editor.close();
        }

        /// <summary>
        /// Sends the change through straight away, so the drawing updates without pressing Apply.
        /// The other display checkboxes and spinners below do the same.
        /// </summary>
        private void cbVisible_CheckedChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void button1_Click(object sender, EventArgs e) {
            _editor.fullCircle();
        }

        private void wNPhi_ValueChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void wPhiMin_ValueChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void wPhiMax_ValueChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void cbFilamentary_CheckedChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void cbDrawElements_CheckedChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        /// <summary>
        /// Each selected grid row's DataBoundItem is a DataRowView, and its Row is removed from the
        /// bound table, which also drops it from the grid. With no rows selected, the array is
        /// empty and nothing is removed. For example, with 2 rows selected, the array holds 2 rows
        /// and both are removed.
        /// </summary>
        private void bRemove_Click(object sender, EventArgs e) {
            int x = dataGridView1.SelectedRows.Count;
            DataGridViewRow[] selected = new DataGridViewRow[x];    // Mono's grid empties its selection at the first removal
            dataGridView1.SelectedRows.CopyTo(selected, 0);
            for (int i=0; i<x; i++) {
                ((System.Data.DataTable)dataGridView1.DataSource).Rows.Remove(((System.Data.DataRowView)selected[i].DataBoundItem).Row);
            }
        }

        /// <summary>
        /// Appends an empty DataRow to the bound table, and the grid shows it as a new row. Its
        /// cells are DBNull, so the Radius column shows its NullValue text until the user edits it.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e) {
            ((System.Data.DataTable)dataGridView1.DataSource).Rows.Add();
        }

        /// <summary>
        /// The "E" format gives six decimals in scientific notation, for example 1.234560E-006, and
        /// the unit is added after it.
        /// </summary>
        private void bLinkedFlux_Click(object sender, EventArgs e) {
            textLinkedFlux.Text = _editor.conductor().findLinkedFlux().ToString("E") + " Wb";
        }

        private void bSelfInductance_Click(object sender, EventArgs e) {
            textSelfInductance.Text = _editor.conductor().findSelfInductance().ToString("E") + " H";
        }

        /// <summary>
        /// ShowDialog's result is not checked. A cancelled dialog still holds the colour it started
        /// with, so setColor is then passed the current colour.
        /// </summary>
        private void bColor_Click(object sender, EventArgs e) {
            ColorDialog colorDialog1 = new ColorDialog();
            colorDialog1.Color = _editor.color();
            colorDialog1.ShowDialog();
            _editor.setColor(colorDialog1.Color);
        }

        private void cbSelected_CheckedChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void wNZeta_ValueChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void cbDrawLPoints_CheckedChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        private void cbDrawMPoints_CheckedChanged(object sender, EventArgs e) {
            _editor.doImmediateParameterChange();
        }

        /// <summary>
        /// updateForceAndTorque runs first, so force() and torque() return values for the applied
        /// parameters. Each magnitude is the Euclidean norm: a force of (3, 4, 0) shows
        /// 5.000000E+000.
        /// </summary>
        private void bForceCalculate_Click(object sender, EventArgs e) {
            Conductor cond = _editor.conductor();
            cond.updateForceAndTorque();
            XYZ force = cond.force();
            XYZ torque = cond.torque();
            wForceX.Text = force.x.ToString("E");
            wForceY.Text = force.y.ToString("E");
            wForceZ.Text = force.z.ToString("E");
            wForceMagnitude.Text = Math.Sqrt(force.x * force.x + force.y * force.y
                + force.z * force.z).ToString("E");
            wTorqueX.Text = torque.x.ToString("E");
            wTorqueY.Text = torque.y.ToString("E");
            wTorqueZ.Text = torque.z.ToString("E");
            wTorqueMagnitude.Text = Math.Sqrt(torque.x * torque.x + torque.y * torque.y
                + torque.z * torque.z).ToString("E");
        }

        private void buttonRename_Click(object sender, EventArgs e) {
            _editor.renameObject();
            this.AcceptButton = buttonApply; // otherwise will not work the second time
            buttonRename.Visible = false;
            buttonRename.Visible = true;
        }
    }
}
