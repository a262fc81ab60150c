/*
 * Builds a fixed-size tabbed editor window for a wire. Its tabs hold a multiline path text box,
 * the resolution, diameter, winding and flux path step fields, position and Euler angles, display
 * options, supply fields and notes, under Apply, Done, Cancel and Rename buttons. Only the
 * checkboxes and buttons have handlers attached here; the text boxes are public and unhandled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart {
    public class WireForm : BiotObjectForm {
        private IContainer components = null;
        private TabPage tab1;
        /// <summary>
        /// AcceptsReturn makes Enter add a new line in this box instead of pressing the form's
        /// Apply accept button. Word wrap is off, so each path line stays on one row.
        /// </summary>
        public TextBox textBoxForPath;
        private TabPage tab2;
        private Label label1;
        public TextBox wResolution;
        private Label label2;
        public TextBox wWireDiameter;
        private Label label3;
        public TextBox wWinding;
        private Label label4;
        public TextBox wFluxPathStep;
        private TabPage tab3;
        private Label label5;
        public TextBox wPositionX;
        private Label label6;
        public TextBox wPositionY;
        private Label label7;
        public TextBox wPositionZ;
        private Label label8;
        public TextBox wEulerPhi;
        private Label label9;
        public TextBox wEulerTheta;
        private Label label10;
        public TextBox wEulerPsi;
        private TabPage tab4;
        public CheckBox cbVisible;
        public CheckBox cbSelected;
        public CheckBox cbFilamentary;
        public CheckBox cbDrawLPoints;
        public CheckBox cbDrawMPoints;
        private Button bColor;
        private TabPage tab5;
        private Label label11;
        public TextBox wCurrentSupply;
        private Label label12;
        public TextBox wCurrentScale;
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
        /// Nothing in this class assigns it, so editor() returns null until other code sets it; it
        /// is returned as the base editor type.
        /// </summary>
        public Editor.WireEditor _editor;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.textBoxForPath = new System.Windows.Forms.TextBox();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.wResolution = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.wWireDiameter = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.wWinding = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.wFluxPathStep = new System.Windows.Forms.TextBox();
            this.tab3 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.wPositionX = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.wPositionY = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.wPositionZ = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.wEulerPhi = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.wEulerTheta = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.wEulerPsi = new System.Windows.Forms.TextBox();
            this.tab4 = new System.Windows.Forms.TabPage();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.cbSelected = new System.Windows.Forms.CheckBox();
            this.cbFilamentary = new System.Windows.Forms.CheckBox();
            this.cbDrawLPoints = new System.Windows.Forms.CheckBox();
            this.cbDrawMPoints = new System.Windows.Forms.CheckBox();
            this.bColor = new System.Windows.Forms.Button();
            this.tab5 = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.wCurrentSupply = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.wCurrentScale = new System.Windows.Forms.TextBox();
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
            // textBoxForPath
            // 
            this.textBoxForPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxForPath.AcceptsReturn = true;
            this.textBoxForPath.Multiline = true;
            this.textBoxForPath.Name = "textBoxForPath";
            this.textBoxForPath.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxForPath.TabIndex = 1;
            this.textBoxForPath.WordWrap = false;
            // 
            // tab1
            // 
            this.tab1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxForPath});
            this.tab1.Location = new System.Drawing.Point(4, 22);
            this.tab1.Name = "tab1";
            this.tab1.Padding = new System.Windows.Forms.Padding(3);
            this.tab1.Size = new System.Drawing.Size(310, 224);
            this.tab1.TabIndex = 1;
            this.tab1.Text = "Path";
            this.tab1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Text = "resolution";
            // 
            // wResolution
            // 
            this.wResolution.Location = new System.Drawing.Point(130, 10);
            this.wResolution.Name = "wResolution";
            this.wResolution.Size = new System.Drawing.Size(160, 20);
            this.wResolution.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 39);
            this.label2.Name = "label2";
            this.label2.Text = "wire diameter";
            // 
            // wWireDiameter
            // 
            this.wWireDiameter.Location = new System.Drawing.Point(130, 36);
            this.wWireDiameter.Name = "wWireDiameter";
            this.wWireDiameter.Size = new System.Drawing.Size(160, 20);
            this.wWireDiameter.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 65);
            this.label3.Name = "label3";
            this.label3.Text = "winding";
            // 
            // wWinding
            // 
            this.wWinding.Location = new System.Drawing.Point(130, 62);
            this.wWinding.Name = "wWinding";
            this.wWinding.Size = new System.Drawing.Size(160, 20);
            this.wWinding.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 91);
            this.label4.Name = "label4";
            this.label4.Text = "flux path step";
            // 
            // wFluxPathStep
            // 
            this.wFluxPathStep.Location = new System.Drawing.Point(130, 88);
            this.wFluxPathStep.Name = "wFluxPathStep";
            this.wFluxPathStep.Size = new System.Drawing.Size(160, 20);
            this.wFluxPathStep.TabIndex = 5;
            // 
            // tab2
            // 
            this.tab2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1,
                this.wResolution,
                this.label2,
                this.wWireDiameter,
                this.label3,
                this.wWinding,
                this.label4,
                this.wFluxPathStep});
            this.tab2.Location = new System.Drawing.Point(4, 22);
            this.tab2.Name = "tab2";
            this.tab2.Padding = new System.Windows.Forms.Padding(3);
            this.tab2.Size = new System.Drawing.Size(310, 224);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "Spec";
            this.tab2.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 13);
            this.label5.Name = "label5";
            this.label5.Text = "position x";
            // 
            // wPositionX
            // 
            this.wPositionX.Location = new System.Drawing.Point(130, 10);
            this.wPositionX.Name = "wPositionX";
            this.wPositionX.Size = new System.Drawing.Size(160, 20);
            this.wPositionX.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 39);
            this.label6.Name = "label6";
            this.label6.Text = "position y";
            // 
            // wPositionY
            // 
            this.wPositionY.Location = new System.Drawing.Point(130, 36);
            this.wPositionY.Name = "wPositionY";
            this.wPositionY.Size = new System.Drawing.Size(160, 20);
            this.wPositionY.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 65);
            this.label7.Name = "label7";
            this.label7.Text = "position z";
            // 
            // wPositionZ
            // 
            this.wPositionZ.Location = new System.Drawing.Point(130, 62);
            this.wPositionZ.Name = "wPositionZ";
            this.wPositionZ.Size = new System.Drawing.Size(160, 20);
            this.wPositionZ.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 91);
            this.label8.Name = "label8";
            this.label8.Text = "euler phi (deg)";
            // 
            // wEulerPhi
            // 
            this.wEulerPhi.Location = new System.Drawing.Point(130, 88);
            this.wEulerPhi.Name = "wEulerPhi";
            this.wEulerPhi.Size = new System.Drawing.Size(160, 20);
            this.wEulerPhi.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 117);
            this.label9.Name = "label9";
            this.label9.Text = "euler theta (deg)";
            // 
            // wEulerTheta
            // 
            this.wEulerTheta.Location = new System.Drawing.Point(130, 114);
            this.wEulerTheta.Name = "wEulerTheta";
            this.wEulerTheta.Size = new System.Drawing.Size(160, 20);
            this.wEulerTheta.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 143);
            this.label10.Name = "label10";
            this.label10.Text = "euler psi (deg)";
            // 
            // wEulerPsi
            // 
            this.wEulerPsi.Location = new System.Drawing.Point(130, 140);
            this.wEulerPsi.Name = "wEulerPsi";
            this.wEulerPsi.Size = new System.Drawing.Size(160, 20);
            this.wEulerPsi.TabIndex = 11;
            // 
            // tab3
            // 
            this.tab3.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label5,
                this.wPositionX,
                this.label6,
                this.wPositionY,
                this.label7,
                this.wPositionZ,
                this.label8,
                this.wEulerPhi,
                this.label9,
                this.wEulerTheta,
                this.label10,
                this.wEulerPsi});
            this.tab3.Location = new System.Drawing.Point(4, 22);
            this.tab3.Name = "tab3";
            this.tab3.Padding = new System.Windows.Forms.Padding(3);
            this.tab3.Size = new System.Drawing.Size(310, 224);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "Posn";
            this.tab3.UseVisualStyleBackColor = true;
            // 
            // cbVisible
            // 
            this.cbVisible.AutoSize = true;
            this.cbVisible.Location = new System.Drawing.Point(10, 10);
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.TabIndex = 12;
            this.cbVisible.Text = "visible";
            this.cbVisible.UseVisualStyleBackColor = true;
            this.cbVisible.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbSelected
            // 
            this.cbSelected.AutoSize = true;
            this.cbSelected.Location = new System.Drawing.Point(10, 34);
            this.cbSelected.Name = "cbSelected";
            this.cbSelected.TabIndex = 13;
            this.cbSelected.Text = "selected";
            this.cbSelected.UseVisualStyleBackColor = true;
            this.cbSelected.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbFilamentary
            // 
            this.cbFilamentary.AutoSize = true;
            this.cbFilamentary.Location = new System.Drawing.Point(10, 58);
            this.cbFilamentary.Name = "cbFilamentary";
            this.cbFilamentary.TabIndex = 14;
            this.cbFilamentary.Text = "draw filamentary";
            this.cbFilamentary.UseVisualStyleBackColor = true;
            this.cbFilamentary.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbDrawLPoints
            // 
            this.cbDrawLPoints.AutoSize = true;
            this.cbDrawLPoints.Location = new System.Drawing.Point(10, 82);
            this.cbDrawLPoints.Name = "cbDrawLPoints";
            this.cbDrawLPoints.TabIndex = 15;
            this.cbDrawLPoints.Text = "draw L points";
            this.cbDrawLPoints.UseVisualStyleBackColor = true;
            this.cbDrawLPoints.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbDrawMPoints
            // 
            this.cbDrawMPoints.AutoSize = true;
            this.cbDrawMPoints.Location = new System.Drawing.Point(10, 106);
            this.cbDrawMPoints.Name = "cbDrawMPoints";
            this.cbDrawMPoints.TabIndex = 16;
            this.cbDrawMPoints.Text = "draw M points";
            this.cbDrawMPoints.UseVisualStyleBackColor = true;
            this.cbDrawMPoints.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // bColor
            // 
            this.bColor.Location = new System.Drawing.Point(10, 130);
            this.bColor.Name = "bColor";
            this.bColor.Size = new System.Drawing.Size(75, 23);
            this.bColor.TabIndex = 17;
            this.bColor.Text = "Color";
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new System.EventHandler(this.color_Click);
            // 
            // tab4
            // 
            this.tab4.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cbVisible,
                this.cbSelected,
                this.cbFilamentary,
                this.cbDrawLPoints,
                this.cbDrawMPoints,
                this.bColor});
            this.tab4.Location = new System.Drawing.Point(4, 22);
            this.tab4.Name = "tab4";
            this.tab4.Padding = new System.Windows.Forms.Padding(3);
            this.tab4.Size = new System.Drawing.Size(310, 224);
            this.tab4.TabIndex = 4;
            this.tab4.Text = "Looks";
            this.tab4.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 13);
            this.label11.Name = "label11";
            this.label11.Text = "current supply";
            // 
            // wCurrentSupply
            // 
            this.wCurrentSupply.Location = new System.Drawing.Point(130, 10);
            this.wCurrentSupply.Name = "wCurrentSupply";
            this.wCurrentSupply.Size = new System.Drawing.Size(160, 20);
            this.wCurrentSupply.TabIndex = 18;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 39);
            this.label12.Name = "label12";
            this.label12.Text = "current scale";
            // 
            // wCurrentScale
            // 
            this.wCurrentScale.Location = new System.Drawing.Point(130, 36);
            this.wCurrentScale.Name = "wCurrentScale";
            this.wCurrentScale.Size = new System.Drawing.Size(160, 20);
            this.wCurrentScale.TabIndex = 19;
            // 
            // tab5
            // 
            this.tab5.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label11,
                this.wCurrentSupply,
                this.label12,
                this.wCurrentScale});
            this.tab5.Location = new System.Drawing.Point(4, 22);
            this.tab5.Name = "tab5";
            this.tab5.Padding = new System.Windows.Forms.Padding(3);
            this.tab5.Size = new System.Drawing.Size(310, 224);
            this.tab5.TabIndex = 5;
            this.tab5.Text = "Supply";
            this.tab5.UseVisualStyleBackColor = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.TabIndex = 20;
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
            // WireForm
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
            this.Name = "WireForm";
            this.Text = "Wire name";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override Editor.BiotObjectEditor editor() {
            return _editor;
        }

        public WireForm() {
            InitializeComponent();
        }
    }
}
