/*
 * Fixed dialog asking for an access code in the public wAccessCode box; Enter means OK, Escape
 * means Cancel.
 */
using System;
using System.Windows.Forms;

namespace BiotSavart
{
	public class AccessCode : Form
	{
		private Label label1;
		public TextBox wAccessCode;
		private Button buttonOK;
		private Button buttonCancel;

		public AccessCode()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.wAccessCode = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Access code:";
			// 
			// wAccessCode
			// 
			this.wAccessCode.Location = new System.Drawing.Point(100, 12);
			this.wAccessCode.Name = "wAccessCode";
			this.wAccessCode.Size = new System.Drawing.Size(160, 20);
			this.wAccessCode.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(104, 44);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(185, 44);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// AccessCode
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(272, 79);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.wAccessCode);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AccessCode";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BiotSavart access code";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
