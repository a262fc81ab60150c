/*
 * Builds a fixed-size tabbed editor window for a tracer, with tabs for step size and path length,
 * start position, display options and notes, and Apply, Done, Cancel and Rename buttons above
 * them. Each checkbox calls immediate_Changed on every toggle. The text boxes are public fields
 * with no handlers attached here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart {
    public class TracerForm : BiotObjectForm {
        private IContainer components = null;
        private TabPage tab1;
        private Label label1;
        public TextBox wStepSize;
        private Label label2;
        public TextBox wPathLength;
        public CheckBox cbDrawStart;
        public CheckBox cbDrawFieldLine;
        private TabPage tab2;
        private Label label3;
        public TextBox wPositionX;
        private Label label4;
        public TextBox wPositionY;
        private Label label5;
        public TextBox wPositionZ;
        private TabPage tab3;
        public CheckBox cbVisible;
        public CheckBox cbSelected;
        private Button bColor;
        private TabPage tab4;
        public TextBox textBoxNotes;
        private Button buttonApply;
        private Button buttonDone;
        private Button buttonCancel;
        private Button buttonRename;
        private TabControl tabControl1;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel labelType;
        /// <summary>
        /// Nothing in this class assigns it, so editor() returns null until other code sets it.
        /// </summary>
        public Editor.TracerEditor _editor;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter presses Apply and Escape presses Cancel. With ControlBox off, the title bar shows
        /// no close button.
        /// </summary>
        private void InitializeComponent() {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.wStepSize = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.wPathLength = new System.Windows.Forms.TextBox();
            this.cbDrawStart = new System.Windows.Forms.CheckBox();
            this.cbDrawFieldLine = new System.Windows.Forms.CheckBox();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.wPositionX = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.wPositionY = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.wPositionZ = new System.Windows.Forms.TextBox();
            this.tab3 = new System.Windows.Forms.TabPage();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.cbSelected = new System.Windows.Forms.CheckBox();
            this.bColor = new System.Windows.Forms.Button();
            this.tab4 = new System.Windows.Forms.TabPage();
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
                this.tab4});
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
            this.label1.Text = "step size (m)";
            // 
            // wStepSize
            // 
            this.wStepSize.Location = new System.Drawing.Point(130, 10);
            this.wStepSize.Name = "wStepSize";
            this.wStepSize.Size = new System.Drawing.Size(160, 20);
            this.wStepSize.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 39);
            this.label2.Name = "label2";
            this.label2.Text = "path length (m)";
            // 
            // wPathLength
            // 
            this.wPathLength.Location = new System.Drawing.Point(130, 36);
            this.wPathLength.Name = "wPathLength";
            this.wPathLength.Size = new System.Drawing.Size(160, 20);
            this.wPathLength.TabIndex = 2;
            // 
            // cbDrawStart
            // 
            this.cbDrawStart.AutoSize = true;
            this.cbDrawStart.Location = new System.Drawing.Point(10, 62);
            this.cbDrawStart.Name = "cbDrawStart";
            this.cbDrawStart.TabIndex = 3;
            this.cbDrawStart.Text = "draw start point";
            this.cbDrawStart.UseVisualStyleBackColor = true;
            this.cbDrawStart.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbDrawFieldLine
            // 
            this.cbDrawFieldLine.AutoSize = true;
            this.cbDrawFieldLine.Location = new System.Drawing.Point(10, 86);
            this.cbDrawFieldLine.Name = "cbDrawFieldLine";
            this.cbDrawFieldLine.TabIndex = 4;
            this.cbDrawFieldLine.Text = "draw field line";
            this.cbDrawFieldLine.UseVisualStyleBackColor = true;
            this.cbDrawFieldLine.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // tab1
            // 
            this.tab1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1,
                this.wStepSize,
                this.label2,
                this.wPathLength,
                this.cbDrawStart,
                this.cbDrawFieldLine});
            this.tab1.Location = new System.Drawing.Point(4, 22);
            this.tab1.Name = "tab1";
            this.tab1.Padding = new System.Windows.Forms.Padding(3);
            this.tab1.Size = new System.Drawing.Size(310, 224);
            this.tab1.TabIndex = 1;
            this.tab1.Text = "Trace";
            this.tab1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 13);
            this.label3.Name = "label3";
            this.label3.Text = "position x";
            // 
            // wPositionX
            // 
            this.wPositionX.Location = new System.Drawing.Point(130, 10);
            this.wPositionX.Name = "wPositionX";
            this.wPositionX.Size = new System.Drawing.Size(160, 20);
            this.wPositionX.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 39);
            this.label4.Name = "label4";
            this.label4.Text = "position y";
            // 
            // wPositionY
            // 
            this.wPositionY.Location = new System.Drawing.Point(130, 36);
            this.wPositionY.Name = "wPositionY";
            this.wPositionY.Size = new System.Drawing.Size(160, 20);
            this.wPositionY.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 65);
            this.label5.Name = "label5";
            this.label5.Text = "position z";
            // 
            // wPositionZ
            // 
            this.wPositionZ.Location = new System.Drawing.Point(130, 62);
            this.wPositionZ.Name = "wPositionZ";
            this.wPositionZ.Size = new System.Drawing.Size(160, 20);
            this.wPositionZ.TabIndex = 7;
            // 
            // tab2
            // 
            this.tab2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label3,
                this.wPositionX,
                this.label4,
                this.wPositionY,
                this.label5,
                this.wPositionZ});
            this.tab2.Location = new System.Drawing.Point(4, 22);
            this.tab2.Name = "tab2";
            this.tab2.Padding = new System.Windows.Forms.Padding(3);
            this.tab2.Size = new System.Drawing.Size(310, 224);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "Posn";
            this.tab2.UseVisualStyleBackColor = true;
            // 
            // cbVisible
            // 
            this.cbVisible.AutoSize = true;
            this.cbVisible.Location = new System.Drawing.Point(10, 10);
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.TabIndex = 8;
            this.cbVisible.Text = "visible";
            this.cbVisible.UseVisualStyleBackColor = true;
            this.cbVisible.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // cbSelected
            // 
            this.cbSelected.AutoSize = true;
            this.cbSelected.Location = new System.Drawing.Point(10, 34);
            this.cbSelected.Name = "cbSelected";
            this.cbSelected.TabIndex = 9;
            this.cbSelected.Text = "selected";
            this.cbSelected.UseVisualStyleBackColor = true;
            this.cbSelected.CheckedChanged += new System.EventHandler(this.immediate_Changed);
            // 
            // bColor
            // 
            this.bColor.Location = new System.Drawing.Point(10, 58);
            this.bColor.Name = "bColor";
            this.bColor.Size = new System.Drawing.Size(75, 23);
            this.bColor.TabIndex = 10;
            this.bColor.Text = "Color";
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new System.EventHandler(this.color_Click);
            // 
            // tab3
            // 
            this.tab3.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cbVisible,
                this.cbSelected,
                this.bColor});
            this.tab3.Location = new System.Drawing.Point(4, 22);
            this.tab3.Name = "tab3";
            this.tab3.Padding = new System.Windows.Forms.Padding(3);
            this.tab3.Size = new System.Drawing.Size(310, 224);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "Looks";
            this.tab3.UseVisualStyleBackColor = true;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.TabIndex = 11;
            this.textBoxNotes.WordWrap = false;
            // 
            // tab4
            // 
            this.tab4.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.textBoxNotes});
            this.tab4.Location = new System.Drawing.Point(4, 22);
            this.tab4.Name = "tab4";
            this.tab4.Padding = new System.Windows.Forms.Padding(3);
            this.tab4.Size = new System.Drawing.Size(310, 224);
            this.tab4.TabIndex = 4;
            this.tab4.Text = "Notes";
            this.tab4.UseVisualStyleBackColor = true;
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
            // TracerForm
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
            this.Name = "TracerForm";
            this.Text = "Tracer name";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override Editor.BiotObjectEditor editor() {
            return _editor;
        }

        public TracerForm() {
            InitializeComponent();
        }
    }
}
