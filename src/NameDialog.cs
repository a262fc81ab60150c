/*
 * A fixed rename dialog with one text box, where resultOK turns true only through the OK button's
 * click, which Enter also triggers, while Cancel or Esc leave it false.
 */
using System;
using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// The rename dialog of the object editors.
	/// </summary>
	public class NameDialog : Form
	{
		private TextBox wName;
		private Button buttonOK;
		private Button buttonCancel;
		public bool resultOK;

		public NameDialog()
		{
			InitializeComponent();
		}

		public void setNameString(string s)
		{
			wName.Text = s;
		}

		public string nameString()
		{
			return wName.Text;
		}

		private void InitializeComponent()
		{
			this.wName = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// wName
			// 
			this.wName.Location = new System.Drawing.Point(12, 12);
			this.wName.Name = "wName";
			this.wName.Size = new System.Drawing.Size(220, 20);
			this.wName.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(76, 42);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(157, 42);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// NameDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(244, 77);
			this.Controls.Add(this.wName);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NameDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Rename";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			resultOK = true;
		}
	}
}
