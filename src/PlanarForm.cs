/*
 * Editor window for a planar probe grid, with tabs for grid size and axes, plotting and contours,
 * a macro, position and Euler angles, display options and notes. Its controls are public so the
 * editor in _editor can fill and read them. The plot combo box and every check box except
 * cbApartWindow call immediate_Changed when they change, while the text boxes have no change
 * handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart {
    public class PlanarForm : BiotObjectForm {
        private IContainer components = null;
        private TabPage tab1;
        private Label label1;
        public TextBox wProbeNU;
        private Label label2;
        public TextBox wProbeUX;
        private Label label3;
        public TextBox wProbeUY;
        private Label label4;
        public TextBox wProbeUZ;
        private Label label5;
        public TextBox wProbeNV;
        private Label label6;
        public TextBox wProbeVX;
        private Label label7;
        public TextBox wProbeVY;
        private Label label8;
        public TextBox wProbeVZ;
        private TabPage tab2;
        private Label label9;
        public ComboBox toPlot;
        public CheckBox cbPlotAuto;
        private Label label10;
        public TextBox wContourMin;
        private Label label11;
        public TextBox wContourMax;
        private Label label12;
        public TextBox wContourDelta;
        public CheckBox cbDrawContour;
        public CheckBox cbApartWindow;
        private TabPage tab3;
        public TextBox textBoxMacro;
        private TabPage tab4;
        private Label label13;
        public TextBox wPositionX;
        private Label label14;
        public TextBox wPositionY;
        private Label label15;
        public TextBox wPositionZ;
        private Label label16;
        public TextBox wEulerPhi;
        private Label label17;
        public TextBox wEulerTheta;
        private Label label18;
        public TextBox wEulerPsi;
        private TabPage tab5;
        public CheckBox cbVisible;
        public CheckBox cbSelected;
        public CheckBox cbDrawGrid;
        public CheckBox cbDrawFrame;
        private Button bColor;
        private TabPage tab6;
        public TextBox textBoxNotes;
        private Button buttonApply;
        private Button buttonDone;
        private Button buttonCancel;
        private Button buttonRename;
        private TabControl tabControl1;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel labelType;
        /// <summary>
        /// Stays null until assigned from outside, and editor() and cmdGraphicsRange use it with no
        /// check.
        /// </summary>
        public Editor.PlanarEditor _editor;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Apply is the accept button and Cancel the cancel button, so Enter runs apply_Click and
        /// Esc runs cancel_Click, and with ControlBox off the form has no close box.
        /// </summary>
        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.wProbeNU = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.wProbeUX = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.wProbeUY = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.wProbeUZ = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.wProbeNV = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.wProbeVX = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.wProbeVY = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.wProbeVZ = new System.Windows.Forms.TextBox();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.toPlot = new System.Windows.Forms.ComboBox();
            this.cbPlotAuto = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.wContourMin = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.wContourMax = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.wContourDelta = new System.Windows.Forms.TextBox();
            this.cbDrawContour = new System.Windows.Forms.CheckBox();
            this.cbApartWindow = new System.Windows.Forms.CheckBox();
            this.tab3 = new System.Windows.Forms.TabPage();
            this.textBoxMacro = new System.Windows.Forms.TextBox();
            this.tab4 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.wPositionX = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.wPositionY = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.wPositionZ = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.wEulerPhi = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.wEulerTheta = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.wEulerPsi = new System.Windows.Forms.TextBox();
            this.tab5 = new System.Windows.Forms.TabPage();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.cbSelected = new System.Windows.Forms.CheckBox();
            this.cbDrawGrid = new System.Windows.Forms.CheckBox();
            this.cbDrawFrame = new System.Windows.Forms.CheckBox();
            this.bColor = new System.Windows.Forms.Button();
            this.tab6 = new System.Windows.Forms.TabPage();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonDone = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labelType = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.tab1,
                this.tab2,
                this.tab3,
                this.tab4,
                this.tab5,
                this.tab6});
            this.tabControl1.Location = new System.Drawing.Point(12, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(318, 250);
            this.tabControl1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Text = "points along u";
            // 
            // wProbeNU
            // 
            this.wProbeNU.Location = new System.Drawing.Point(130, 10);
            this.wProbeNU.Name = "wProbeNU";
            this.wProbeNU.Size = new System.Drawing.Size(160, 20);
            this.wProbeNU.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 39);
            this.label2.Name = "label2";
            this.label2.Text = "u x";
            // 
            // wProbeUX
            // 
            this.wProbeUX.Location = new System.Drawing.Point(130, 36);
            this.wProbeUX.Name = "wProbeUX";
            this.wProbeUX.Size = new System.Drawing.Size(160, 20);
            this.wProbeUX.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 65);
            this.label3.Name = "label3";
            this.label3.Text = "u y";
            // 
            // wProbeUY
            // 
            this.wProbeUY.Location = new System.Drawing.Point(130, 62);
            this.wProbeUY.Name = "wProbeUY";
            this.wProbeUY.Size = new System.Drawing.Size(160, 20);
            this.wProbeUY.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 91);
            this.label4.Name = "label4";
            this.label4.Text = "u z";
            // 
            // wProbeUZ
            // 
            this.wProbeUZ.Location = new System.Drawing.Point(130, 88);
            this.wProbeUZ.Name = "wProbeUZ";
            this.wProbeUZ.Size = new System.Drawing.Size(160, 20);
            this.wProbeUZ.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 117);
            this.label5.Name = "label5";
            this.label5.Text = "points along v";
            // 
            // wProbeNV
            // 
            this.wProbeNV.Location = new System.Drawing.Point(130, 114);
            this.wProbeNV.Name = "wProbeNV";
            this.wProbeNV.Size = new System.Drawing.Size(160, 20);
            this.wProbeNV.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 143);
            this.label6.Name = "label6";
            this.label6.Text = "v x";
            // 
            // wProbeVX
            // 
            this.wProbeVX.Location = new System.Drawing.Point(130, 140);
            this.wProbeVX.Name = "wProbeVX";
            this.wProbeVX.Size = new System.Drawing.Size(160, 20);
            this.wProbeVX.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 169);
            this.label7.Name = "label7";
            this.label7.Text = "v y";
            // 
            // wProbeVY
            // 
            this.wProbeVY.Location = new System.Drawing.Point(130, 166);
            this.wProbeVY.Name = "wProbeVY";
            this.wProbeVY.Size = new System.Drawing.Size(160, 20);
            this.wProbeVY.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 195);
            this.label8.Name = "label8";
            this.label8.Text = "v z";
            // 
            // wProbeVZ
            // 
            this.wProbeVZ.Location = new System.Drawing.Point(130, 192);
            this.wProbeVZ.Name = "wProbeVZ";
            this.wProbeVZ.Size = new System.Drawing.Size(160, 20);
            this.wProbeVZ.TabIndex = 8;
            // 
            // tab1
            // 
            this.tab1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1,
                this.wProbeNU,
                this.label2,
                this.wProbeUX,
                this.label3,
                this.wProbeUY,
                this.label4,
                this.wProbeUZ,
                this.label5,
                this.wProbeNV,
                this.label6,
                this.wProbeVX,
                this.label7,
                this.wProbeVY,
                this.label8,
                this.wProbeVZ});
            this.tab1.Location = new System.Drawing.Point(4, 22);
            this.tab1.Name = "tab1";
            this.tab1.Padding = new System.Windows.Forms.Padding(3);
            this.tab1.Size = new System.Drawing.Size(310, 224);
            this.tab1.TabIndex = 1;
            this.tab1.Text = "Grid";
            this.tab1.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 13);
            this.label9.Name = "label9";
            this.label9.Text = "plot";
            // 
            // toPlot
            // 
            this.toPlot.FormattingEnabled = true;
            this.toPlot.Items.AddRange(new object[] {"B", "Bx", "By", "Bz", "A", "Ax", "Ay", "Az", "f", "dBxdx", "dBxdy", "dBxdz", "dBydx", "dBydy", "dBydz", "dBzdx", "dBzdy", "dBzdz"});
            this.toPlot.Location = new System.Drawing.Point(130, 10);
            this.toPlot.Name = "toPlot";
            this.toPlot.Size = new System.Drawing.Size(100, 21);
            this.toPlot.TabIndex = 9;
            this.toPlot.SelectedIndexChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbPlotAuto
            // 
            this.cbPlotAuto.AutoSize = true;
            this.cbPlotAuto.Location = new System.Drawing.Point(10, 36);
            this.cbPlotAuto.Name = "cbPlotAuto";
            this.cbPlotAuto.TabIndex = 10;
            this.cbPlotAuto.Text = "automatic range";
            this.cbPlotAuto.UseVisualStyleBackColor = true;
            this.cbPlotAuto.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 63);
            this.label10.Name = "label10";
            this.label10.Text = "contour min";
            // 
            // wContourMin
            // 
            this.wContourMin.Location = new System.Drawing.Point(130, 60);
            this.wContourMin.Name = "wContourMin";
            this.wContourMin.Size = new System.Drawing.Size(160, 20);
            this.wContourMin.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 89);
            this.label11.Name = "label11";
            this.label11.Text = "contour max";
            // 
            // wContourMax
            // 
            this.wContourMax.Location = new System.Drawing.Point(130, 86);
            this.wContourMax.Name = "wContourMax";
            this.wContourMax.Size = new System.Drawing.Size(160, 20);
            this.wContourMax.TabIndex = 12;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 115);
            this.label12.Name = "label12";
            this.label12.Text = "contour step";
            // 
            // wContourDelta
            // 
            this.wContourDelta.Location = new System.Drawing.Point(130, 112);
            this.wContourDelta.Name = "wContourDelta";
            this.wContourDelta.Size = new System.Drawing.Size(160, 20);
            this.wContourDelta.TabIndex = 13;
            // 
            // cbDrawContour
            // 
            this.cbDrawContour.AutoSize = true;
            this.cbDrawContour.Location = new System.Drawing.Point(10, 138);
            this.cbDrawContour.Name = "cbDrawContour";
            this.cbDrawContour.TabIndex = 14;
            this.cbDrawContour.Text = "draw contour";
            this.cbDrawContour.UseVisualStyleBackColor = true;
            this.cbDrawContour.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbApartWindow
            // 
            this.cbApartWindow.AutoSize = true;
            this.cbApartWindow.Location = new System.Drawing.Point(10, 162);
            this.cbApartWindow.Name = "cbApartWindow";
            this.cbApartWindow.TabIndex = 15;
            this.cbApartWindow.Text = "apart window";
            this.cbApartWindow.UseVisualStyleBackColor = true;
            // 
            // tab2
            // 
            this.tab2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label9,
                this.toPlot,
                this.cbPlotAuto,
                this.label10,
                this.wContourMin,
                this.label11,
                this.wContourMax,
                this.label12,
                this.wContourDelta,
                this.cbDrawContour,
                this.cbApartWindow});
            this.tab2.Location = new System.Drawing.Point(4, 22);
            this.tab2.Name = "tab2";
            this.tab2.Padding = new System.Windows.Forms.Padding(3);
            this.tab2.Size = new System.Drawing.Size(310, 224);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "Plot";
            this.tab2.UseVisualStyleBackColor = true;
            // 
            // textBoxMacro
            // 
            this.textBoxMacro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMacro.AcceptsReturn = true;
            this.textBoxMacro.Multiline = true;
            this.textBoxMacro.Name = "textBoxMacro";
            this.textBoxMacro.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxMacro.TabIndex = 16;
            this.textBoxMacro.WordWrap = false;
            // 
            // tab3
            // 
            this.tab3.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxMacro});
            this.tab3.Location = new System.Drawing.Point(4, 22);
            this.tab3.Name = "tab3";
            this.tab3.Padding = new System.Windows.Forms.Padding(3);
            this.tab3.Size = new System.Drawing.Size(310, 224);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "Macro";
            this.tab3.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 13);
            this.label13.Name = "label13";
            this.label13.Text = "position x";
            // 
            // wPositionX
            // 
            this.wPositionX.Location = new System.Drawing.Point(130, 10);
            this.wPositionX.Name = "wPositionX";
            this.wPositionX.Size = new System.Drawing.Size(160, 20);
            this.wPositionX.TabIndex = 17;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 39);
            this.label14.Name = "label14";
            this.label14.Text = "position y";
            // 
            // wPositionY
            // 
            this.wPositionY.Location = new System.Drawing.Point(130, 36);
            this.wPositionY.Name = "wPositionY";
            this.wPositionY.Size = new System.Drawing.Size(160, 20);
            this.wPositionY.TabIndex = 18;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 65);
            this.label15.Name = "label15";
            this.label15.Text = "position z";
            // 
            // wPositionZ
            // 
            this.wPositionZ.Location = new System.Drawing.Point(130, 62);
            this.wPositionZ.Name = "wPositionZ";
            this.wPositionZ.Size = new System.Drawing.Size(160, 20);
            this.wPositionZ.TabIndex = 19;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 91);
            this.label16.Name = "label16";
            this.label16.Text = "euler phi (deg)";
            // 
            // wEulerPhi
            // 
            this.wEulerPhi.Location = new System.Drawing.Point(130, 88);
            this.wEulerPhi.Name = "wEulerPhi";
            this.wEulerPhi.Size = new System.Drawing.Size(160, 20);
            this.wEulerPhi.TabIndex = 20;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 117);
            this.label17.Name = "label17";
            this.label17.Text = "euler theta (deg)";
            // 
            // wEulerTheta
            // 
            this.wEulerTheta.Location = new System.Drawing.Point(130, 114);
            this.wEulerTheta.Name = "wEulerTheta";
            this.wEulerTheta.Size = new System.Drawing.Size(160, 20);
            this.wEulerTheta.TabIndex = 21;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 143);
            this.label18.Name = "label18";
            this.label18.Text = "euler psi (deg)";
            // 
            // wEulerPsi
            // 
            this.wEulerPsi.Location = new System.Drawing.Point(130, 140);
            this.wEulerPsi.Name = "wEulerPsi";
            this.wEulerPsi.Size = new System.Drawing.Size(160, 20);
            this.wEulerPsi.TabIndex = 22;
            // 
            // tab4
            // 
            this.tab4.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label13,
                this.wPositionX,
                this.label14,
                this.wPositionY,
                this.label15,
                this.wPositionZ,
                this.label16,
                this.wEulerPhi,
                this.label17,
                this.wEulerTheta,
                this.label18,
                this.wEulerPsi});
            this.tab4.Location = new System.Drawing.Point(4, 22);
            this.tab4.Name = "tab4";
            this.tab4.Padding = new System.Windows.Forms.Padding(3);
            this.tab4.Size = new System.Drawing.Size(310, 224);
            this.tab4.TabIndex = 4;
            this.tab4.Text = "Posn";
            this.tab4.UseVisualStyleBackColor = true;
            // 
            // cbVisible
            // 
            this.cbVisible.AutoSize = true;
            this.cbVisible.Location = new System.Drawing.Point(10, 10);
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.TabIndex = 23;
            this.cbVisible.Text = "visible";
            this.cbVisible.UseVisualStyleBackColor = true;
            this.cbVisible.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbSelected
            // 
            this.cbSelected.AutoSize = true;
            this.cbSelected.Location = new System.Drawing.Point(10, 34);
            this.cbSelected.Name = "cbSelected";
            this.cbSelected.TabIndex = 24;
            this.cbSelected.Text = "selected";
            this.cbSelected.UseVisualStyleBackColor = true;
            this.cbSelected.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbDrawGrid
            // 
            this.cbDrawGrid.AutoSize = true;
            this.cbDrawGrid.Location = new System.Drawing.Point(10, 58);
            this.cbDrawGrid.Name = "cbDrawGrid";
            this.cbDrawGrid.TabIndex = 25;
            this.cbDrawGrid.Text = "draw grid";
            this.cbDrawGrid.UseVisualStyleBackColor = true;
            this.cbDrawGrid.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbDrawFrame
            // 
            this.cbDrawFrame.AutoSize = true;
            this.cbDrawFrame.Location = new System.Drawing.Point(10, 82);
            this.cbDrawFrame.Name = "cbDrawFrame";
            this.cbDrawFrame.TabIndex = 26;
            this.cbDrawFrame.Text = "draw frame";
            this.cbDrawFrame.UseVisualStyleBackColor = true;
            this.cbDrawFrame.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // bColor
            // 
            this.bColor.Location = new System.Drawing.Point(10, 106);
            this.bColor.Name = "bColor";
            this.bColor.Size = new System.Drawing.Size(75, 23);
            this.bColor.TabIndex = 27;
            this.bColor.Text = "Color";
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new System.EventHandler(this.color_Click);
            // 
            // tab5
            // 
            this.tab5.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cbVisible,
                this.cbSelected,
                this.cbDrawGrid,
                this.cbDrawFrame,
                this.bColor});
            this.tab5.Location = new System.Drawing.Point(4, 22);
            this.tab5.Name = "tab5";
            this.tab5.Padding = new System.Windows.Forms.Padding(3);
            this.tab5.Size = new System.Drawing.Size(310, 224);
            this.tab5.TabIndex = 5;
            this.tab5.Text = "Looks";
            this.tab5.UseVisualStyleBackColor = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.TabIndex = 28;
            this.textBoxNotes.WordWrap = false;
            // 
            // tab6
            // 
            this.tab6.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxNotes});
            this.tab6.Location = new System.Drawing.Point(4, 22);
            this.tab6.Name = "tab6";
            this.tab6.Padding = new System.Windows.Forms.Padding(3);
            this.tab6.Size = new System.Drawing.Size(310, 224);
            this.tab6.TabIndex = 6;
            this.tab6.Text = "Notes";
            this.tab6.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(12, 12);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(57, 23);
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.apply_Click);
            // 
            // buttonDone
            // 
            this.buttonDone.Location = new System.Drawing.Point(75, 12);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(57, 23);
            this.buttonDone.Text = "Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new System.EventHandler(this.done_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(138, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(57, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.Location = new System.Drawing.Point(273, 12);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(57, 23);
            this.buttonRename.Text = "Rename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.rename_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelType});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // labelType
            // 
            this.labelType.Name = "labelType";
            this.labelType.Text = "Object type";
            // 
            // PlanarForm
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(342, 330);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.buttonRename,
                this.statusStrip1,
                this.buttonCancel,
                this.buttonDone,
                this.buttonApply,
                this.tabControl1});
            this.MaximizeBox = false;
            this.Name = "PlanarForm";
            this.Text = "Planar name";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override Editor.BiotObjectEditor editor() {
            return _editor;
        }

        public PlanarForm() {
            InitializeComponent();
        }

        // the contour range fields take the range that the probe plots now
        public void cmdGraphicsRange() {
            // Unchecking raises CheckedChanged and so immediate_Changed before updateRange runs,
            // unless the box was already clear.
            cbPlotAuto.Checked = false;
            _editor.updateRange();
        }
    }
}
