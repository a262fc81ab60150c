/*
 * Editor window for a Current: a grid of supplies on the first tab, three bias field boxes on the
 * second and notes on the third. Apply, Done, Cancel and Rename are wired to the base class
 * handlers. Its controls and _editor are public so that code outside the form can fill and read
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart {
    public class CurrentForm : BiotObjectForm {
        private IContainer components = null;
        private TabPage tab1;
        public DataGridView dataGridView1;
        private Button bAdd;
        private TabPage tab2;
        private Label label1;
        public TextBox wBiasFieldX;
        private Label label2;
        public TextBox wBiasFieldY;
        private Label label3;
        public TextBox wBiasFieldZ;
        private TabPage tab3;
        public TextBox textBoxNotes;
        private Button buttonApply;
        private Button buttonDone;
        private Button buttonCancel;
        private Button buttonRename;
        private TabControl tabControl1;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel labelType;
        public Editor.CurrentEditor _editor;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.bAdd = new System.Windows.Forms.Button();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.wBiasFieldX = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.wBiasFieldY = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.wBiasFieldZ = new System.Windows.Forms.TextBox();
            this.tab3 = new System.Windows.Forms.TabPage();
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
                this.tab3});
            this.tabControl1.Location = new System.Drawing.Point(12, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(318, 250);
            this.tabControl1.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;    // rows come from "+", as on the Loop form: see there
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(0, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 20;
            this.dataGridView1.Size = new System.Drawing.Size(304, 190);
            this.dataGridView1.TabIndex = 1;
            // 
            // bAdd
            // 
            this.bAdd.Location = new System.Drawing.Point(1, 196);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(22, 23);
            this.bAdd.Text = "+";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // tab1
            // 
            this.tab1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.dataGridView1,
                this.bAdd});
            this.tab1.Location = new System.Drawing.Point(4, 22);
            this.tab1.Name = "tab1";
            this.tab1.Padding = new System.Windows.Forms.Padding(3);
            this.tab1.Size = new System.Drawing.Size(310, 224);
            this.tab1.TabIndex = 1;
            this.tab1.Text = "Supplies";
            this.tab1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Text = "bias field x (T)";
            // 
            // wBiasFieldX
            // 
            this.wBiasFieldX.Location = new System.Drawing.Point(130, 10);
            this.wBiasFieldX.Name = "wBiasFieldX";
            this.wBiasFieldX.Size = new System.Drawing.Size(160, 20);
            this.wBiasFieldX.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 39);
            this.label2.Name = "label2";
            this.label2.Text = "bias field y (T)";
            // 
            // wBiasFieldY
            // 
            this.wBiasFieldY.Location = new System.Drawing.Point(130, 36);
            this.wBiasFieldY.Name = "wBiasFieldY";
            this.wBiasFieldY.Size = new System.Drawing.Size(160, 20);
            this.wBiasFieldY.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 65);
            this.label3.Name = "label3";
            this.label3.Text = "bias field z (T)";
            // 
            // wBiasFieldZ
            // 
            this.wBiasFieldZ.Location = new System.Drawing.Point(130, 62);
            this.wBiasFieldZ.Name = "wBiasFieldZ";
            this.wBiasFieldZ.Size = new System.Drawing.Size(160, 20);
            this.wBiasFieldZ.TabIndex = 4;
            // 
            // tab2
            // 
            this.tab2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1,
                this.wBiasFieldX,
                this.label2,
                this.wBiasFieldY,
                this.label3,
                this.wBiasFieldZ});
            this.tab2.Location = new System.Drawing.Point(4, 22);
            this.tab2.Name = "tab2";
            this.tab2.Padding = new System.Windows.Forms.Padding(3);
            this.tab2.Size = new System.Drawing.Size(310, 224);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "Bias";
            this.tab2.UseVisualStyleBackColor = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.TabIndex = 5;
            this.textBoxNotes.WordWrap = false;
            // 
            // tab3
            // 
            this.tab3.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxNotes});
            this.tab3.Location = new System.Drawing.Point(4, 22);
            this.tab3.Name = "tab3";
            this.tab3.Padding = new System.Windows.Forms.Padding(3);
            this.tab3.Size = new System.Drawing.Size(310, 224);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "Notes";
            this.tab3.UseVisualStyleBackColor = true;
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
            // CurrentForm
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
            this.Name = "CurrentForm";
            this.Text = "Current name";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The base handlers reach the editor through this, so _editor must be set before any
        /// button is pressed.
        /// </summary>
        public override Editor.BiotObjectEditor editor() {
            return _editor;
        }

        /// <summary>
        /// Adds a blank row to the grid's bound table; DataSource must already be a DataTable set
        /// from outside, and the grid itself does not let users add rows.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e) {
            ((System.Data.DataTable)dataGridView1.DataSource).Rows.Add();
        }

        public CurrentForm() {
            InitializeComponent();
        }
    }
}
