/*
 * An editor window for a Linear probe, whose seven tabs hold its path, the curves to plot, the
 * plot range, a macro, its position and Euler angles, its looks and its notes, in public fields
 * that _editor reads and fills. Choosing versus, ticking either auto-scale box or visible, and
 * changing a grid cell each call _editor.doImmediateParameterChange at once, while the text fields
 * have no change handler of their own. cmdGraphicsRange copies the range shown by this probe's
 * open plot window into the range fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart {
    public class LinearForm : BiotObjectForm {
        private IContainer components = null;
        private TabPage tab1;
        public TextBox textBoxPath;
        private TabPage tab2;
        public DataGridView dataGridView1;
        private DataGridViewTextBoxColumn plotName;
        private DataGridViewComboBoxColumn plotIncluded;
        private TabPage tab3;
        private Label label1;
        public ComboBox versus;
        public CheckBox cbXAutoScale;
        private Label label2;
        public TextBox wXMin;
        private Label label3;
        public TextBox wXMax;
        public CheckBox cbYAutoScale;
        private Label label4;
        public TextBox wYMin;
        private Label label5;
        public TextBox wYMax;
        private TabPage tab4;
        public TextBox textBoxMacro;
        private TabPage tab5;
        private Label label6;
        public TextBox wPositionX;
        private Label label7;
        public TextBox wPositionY;
        private Label label8;
        public TextBox wPositionZ;
        private Label label9;
        public TextBox wEulerPhi;
        private Label label10;
        public TextBox wEulerTheta;
        private Label label11;
        public TextBox wEulerPsi;
        private TabPage tab6;
        public CheckBox cbVisible;
        private Button bColor;
        private TabPage tab7;
        public TextBox textBoxNotes;
        private Button buttonApply;
        private Button buttonDone;
        private Button buttonCancel;
        private Button buttonRename;
        private TabControl tabControl1;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel labelType;
        /// <summary>
        /// Returned by editor() and called by every immediate-change handler, so it has to be set
        /// before the user can touch the grid or the boxes.
        /// </summary>
        public Editor.LinearEditor _editor;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.plotName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.plotIncluded = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tab3 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.versus = new System.Windows.Forms.ComboBox();
            this.cbXAutoScale = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.wXMin = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.wXMax = new System.Windows.Forms.TextBox();
            this.cbYAutoScale = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.wYMin = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.wYMax = new System.Windows.Forms.TextBox();
            this.tab4 = new System.Windows.Forms.TabPage();
            this.textBoxMacro = new System.Windows.Forms.TextBox();
            this.tab5 = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.wPositionX = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.wPositionY = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.wPositionZ = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.wEulerPhi = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.wEulerTheta = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.wEulerPsi = new System.Windows.Forms.TextBox();
            this.tab6 = new System.Windows.Forms.TabPage();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.bColor = new System.Windows.Forms.Button();
            this.tab7 = new System.Windows.Forms.TabPage();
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
                this.tab6,
                this.tab7});
            this.tabControl1.Location = new System.Drawing.Point(12, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(318, 250);
            this.tabControl1.TabIndex = 0;
            // 
            // textBoxPath
            // 
            this.textBoxPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPath.AcceptsReturn = true;
            this.textBoxPath.Multiline = true;
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.WordWrap = false;
            // 
            // tab1
            // 
            this.tab1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxPath});
            this.tab1.Location = new System.Drawing.Point(4, 22);
            this.tab1.Name = "tab1";
            this.tab1.Padding = new System.Windows.Forms.Padding(3);
            this.tab1.Size = new System.Drawing.Size(310, 224);
            this.tab1.TabIndex = 1;
            this.tab1.Text = "Path";
            this.tab1.UseVisualStyleBackColor = true;
            // 
            // plotName
            // 
            this.plotName.DataPropertyName = "name";
            this.plotName.HeaderText = "curve";
            this.plotName.Name = "plotName";
            this.plotName.ReadOnly = true;
            // 
            // plotIncluded
            // 
            this.plotIncluded.DataPropertyName = "included";
            this.plotIncluded.HeaderText = "plot";
            this.plotIncluded.Items.AddRange(new object[] {"True", "False"});
            this.plotIncluded.Name = "plotIncluded";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 20;
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.plotName,
            this.plotIncluded});
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // tab2
            // 
            this.tab2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.dataGridView1});
            this.tab2.Location = new System.Drawing.Point(4, 22);
            this.tab2.Name = "tab2";
            this.tab2.Padding = new System.Windows.Forms.Padding(3);
            this.tab2.Size = new System.Drawing.Size(310, 224);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "Plot";
            this.tab2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Text = "versus";
            // 
            // versus
            // 
            this.versus.FormattingEnabled = true;
            this.versus.Items.AddRange(new object[] {"x", "y", "z", "s"});
            this.versus.Location = new System.Drawing.Point(130, 10);
            this.versus.Name = "versus";
            this.versus.Size = new System.Drawing.Size(100, 21);
            this.versus.TabIndex = 3;
            this.versus.SelectedIndexChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbXAutoScale
            // 
            this.cbXAutoScale.AutoSize = true;
            this.cbXAutoScale.Location = new System.Drawing.Point(10, 36);
            this.cbXAutoScale.Name = "cbXAutoScale";
            this.cbXAutoScale.TabIndex = 4;
            this.cbXAutoScale.Text = "x auto scale";
            this.cbXAutoScale.UseVisualStyleBackColor = true;
            this.cbXAutoScale.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 63);
            this.label2.Name = "label2";
            this.label2.Text = "x min";
            // 
            // wXMin
            // 
            this.wXMin.Location = new System.Drawing.Point(130, 60);
            this.wXMin.Name = "wXMin";
            this.wXMin.Size = new System.Drawing.Size(160, 20);
            this.wXMin.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 89);
            this.label3.Name = "label3";
            this.label3.Text = "x max";
            // 
            // wXMax
            // 
            this.wXMax.Location = new System.Drawing.Point(130, 86);
            this.wXMax.Name = "wXMax";
            this.wXMax.Size = new System.Drawing.Size(160, 20);
            this.wXMax.TabIndex = 6;
            // 
            // cbYAutoScale
            // 
            this.cbYAutoScale.AutoSize = true;
            this.cbYAutoScale.Location = new System.Drawing.Point(10, 112);
            this.cbYAutoScale.Name = "cbYAutoScale";
            this.cbYAutoScale.TabIndex = 7;
            this.cbYAutoScale.Text = "y auto scale";
            this.cbYAutoScale.UseVisualStyleBackColor = true;
            this.cbYAutoScale.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 139);
            this.label4.Name = "label4";
            this.label4.Text = "y min";
            // 
            // wYMin
            // 
            this.wYMin.Location = new System.Drawing.Point(130, 136);
            this.wYMin.Name = "wYMin";
            this.wYMin.Size = new System.Drawing.Size(160, 20);
            this.wYMin.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 165);
            this.label5.Name = "label5";
            this.label5.Text = "y max";
            // 
            // wYMax
            // 
            this.wYMax.Location = new System.Drawing.Point(130, 162);
            this.wYMax.Name = "wYMax";
            this.wYMax.Size = new System.Drawing.Size(160, 20);
            this.wYMax.TabIndex = 9;
            // 
            // tab3
            // 
            this.tab3.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1,
                this.versus,
                this.cbXAutoScale,
                this.label2,
                this.wXMin,
                this.label3,
                this.wXMax,
                this.cbYAutoScale,
                this.label4,
                this.wYMin,
                this.label5,
                this.wYMax});
            this.tab3.Location = new System.Drawing.Point(4, 22);
            this.tab3.Name = "tab3";
            this.tab3.Padding = new System.Windows.Forms.Padding(3);
            this.tab3.Size = new System.Drawing.Size(310, 224);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "Range";
            this.tab3.UseVisualStyleBackColor = true;
            // 
            // textBoxMacro
            // 
            this.textBoxMacro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMacro.AcceptsReturn = true;
            this.textBoxMacro.Multiline = true;
            this.textBoxMacro.Name = "textBoxMacro";
            this.textBoxMacro.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxMacro.TabIndex = 10;
            this.textBoxMacro.WordWrap = false;
            // 
            // tab4
            // 
            this.tab4.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxMacro});
            this.tab4.Location = new System.Drawing.Point(4, 22);
            this.tab4.Name = "tab4";
            this.tab4.Padding = new System.Windows.Forms.Padding(3);
            this.tab4.Size = new System.Drawing.Size(310, 224);
            this.tab4.TabIndex = 4;
            this.tab4.Text = "Macro";
            this.tab4.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 13);
            this.label6.Name = "label6";
            this.label6.Text = "position x";
            // 
            // wPositionX
            // 
            this.wPositionX.Location = new System.Drawing.Point(130, 10);
            this.wPositionX.Name = "wPositionX";
            this.wPositionX.Size = new System.Drawing.Size(160, 20);
            this.wPositionX.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 39);
            this.label7.Name = "label7";
            this.label7.Text = "position y";
            // 
            // wPositionY
            // 
            this.wPositionY.Location = new System.Drawing.Point(130, 36);
            this.wPositionY.Name = "wPositionY";
            this.wPositionY.Size = new System.Drawing.Size(160, 20);
            this.wPositionY.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 65);
            this.label8.Name = "label8";
            this.label8.Text = "position z";
            // 
            // wPositionZ
            // 
            this.wPositionZ.Location = new System.Drawing.Point(130, 62);
            this.wPositionZ.Name = "wPositionZ";
            this.wPositionZ.Size = new System.Drawing.Size(160, 20);
            this.wPositionZ.TabIndex = 13;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 91);
            this.label9.Name = "label9";
            this.label9.Text = "euler phi (deg)";
            // 
            // wEulerPhi
            // 
            this.wEulerPhi.Location = new System.Drawing.Point(130, 88);
            this.wEulerPhi.Name = "wEulerPhi";
            this.wEulerPhi.Size = new System.Drawing.Size(160, 20);
            this.wEulerPhi.TabIndex = 14;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 117);
            this.label10.Name = "label10";
            this.label10.Text = "euler theta (deg)";
            // 
            // wEulerTheta
            // 
            this.wEulerTheta.Location = new System.Drawing.Point(130, 114);
            this.wEulerTheta.Name = "wEulerTheta";
            this.wEulerTheta.Size = new System.Drawing.Size(160, 20);
            this.wEulerTheta.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 143);
            this.label11.Name = "label11";
            this.label11.Text = "euler psi (deg)";
            // 
            // wEulerPsi
            // 
            this.wEulerPsi.Location = new System.Drawing.Point(130, 140);
            this.wEulerPsi.Name = "wEulerPsi";
            this.wEulerPsi.Size = new System.Drawing.Size(160, 20);
            this.wEulerPsi.TabIndex = 16;
            // 
            // tab5
            // 
            this.tab5.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label6,
                this.wPositionX,
                this.label7,
                this.wPositionY,
                this.label8,
                this.wPositionZ,
                this.label9,
                this.wEulerPhi,
                this.label10,
                this.wEulerTheta,
                this.label11,
                this.wEulerPsi});
            this.tab5.Location = new System.Drawing.Point(4, 22);
            this.tab5.Name = "tab5";
            this.tab5.Padding = new System.Windows.Forms.Padding(3);
            this.tab5.Size = new System.Drawing.Size(310, 224);
            this.tab5.TabIndex = 5;
            this.tab5.Text = "Posn";
            this.tab5.UseVisualStyleBackColor = true;
            // 
            // cbVisible
            // 
            this.cbVisible.AutoSize = true;
            this.cbVisible.Location = new System.Drawing.Point(10, 10);
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.TabIndex = 17;
            this.cbVisible.Text = "visible";
            this.cbVisible.UseVisualStyleBackColor = true;
            this.cbVisible.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // bColor
            // 
            this.bColor.Location = new System.Drawing.Point(10, 34);
            this.bColor.Name = "bColor";
            this.bColor.Size = new System.Drawing.Size(75, 23);
            this.bColor.TabIndex = 18;
            this.bColor.Text = "Color";
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new System.EventHandler(this.color_Click);
            // 
            // tab6
            // 
            this.tab6.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cbVisible,
                this.bColor});
            this.tab6.Location = new System.Drawing.Point(4, 22);
            this.tab6.Name = "tab6";
            this.tab6.Padding = new System.Windows.Forms.Padding(3);
            this.tab6.Size = new System.Drawing.Size(310, 224);
            this.tab6.TabIndex = 6;
            this.tab6.Text = "Looks";
            this.tab6.UseVisualStyleBackColor = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.TabIndex = 19;
            this.textBoxNotes.WordWrap = false;
            // 
            // tab7
            // 
            this.tab7.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxNotes});
            this.tab7.Location = new System.Drawing.Point(4, 22);
            this.tab7.Name = "tab7";
            this.tab7.Padding = new System.Windows.Forms.Padding(3);
            this.tab7.Size = new System.Drawing.Size(310, 224);
            this.tab7.TabIndex = 7;
            this.tab7.Text = "Notes";
            this.tab7.UseVisualStyleBackColor = true;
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
            // LinearForm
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
            this.Name = "LinearForm";
            this.Text = "Linear name";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override Editor.BiotObjectEditor editor() {
            return _editor;
        }

        public LinearForm() {
            InitializeComponent();
        }

        /// <summary>
        /// A combo box cell stays dirty until it loses focus, so committing here makes
        /// CellValueChanged fire as soon as a value is picked.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            _editor.doImmediateParameterChange();
        }

        // the range fields take the range that the probe's plot window shows now
        public void cmdGraphicsRange() {
            // Each MDI child is checked; one that is not a LinearPlotFormPOI, shows another probe,
            // or has no feedback range yet is skipped, and if several match, the last one's range
            // is the one left in the fields.
            foreach (Form f in MdiParent.MdiChildren) {
                LinearPlotFormPOI plot = f as LinearPlotFormPOI;
                if (plot == null || plot.probe() != _editor.biotObject() || plot.view.feedbackDictionary() == null)
                    continue;
                System.Collections.Hashtable range = plot.view.feedbackDictionary();
                // Unticking raises CheckedChanged, so immediate_Changed runs here while the old
                // min and max texts are still in place.
                cbXAutoScale.Checked = false;
                cbYAutoScale.Checked = false;
                wXMin.Text = range["xMin"].ToString();
                wXMax.Text = range["xMax"].ToString();
                wYMin.Text = range["yMin"].ToString();
                wYMax.Text = range["yMax"].ToString();
                _editor.doImmediateParameterChange();   // the range, with the boxes unticked
            }
        }
    }
}
