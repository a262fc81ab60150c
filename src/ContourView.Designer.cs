using System;

public partial class ContourView : ZoomPlotView
{
/// <summary> 
/// Required designer variable.
/// </summary>
private System.ComponentModel.IContainer components;

/// <summary> 
/// Clean up any resources being used.
/// </summary>
protected override void Dispose( bool disposing )
{
    if( disposing && components != null )
        components.Dispose();
    base.Dispose( disposing );
}

/// <summary> 
/// Required method for Designer support - do not modify 
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
    this.SuspendLayout();
    // 
    // ContourView
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Name = "ContourView";
    this.Load += new System.EventHandler(this.ContourView_Load);
    this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ContourView_KeyUp);
    this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ContourView_KeyDown);
    this.ResumeLayout(false);

}
}
