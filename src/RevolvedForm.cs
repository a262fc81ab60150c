/*
 * Provides a tabbed window for editing a revolved object, with tabs for its path text, position
 * and Euler angles, display options, supply, calculation settings and notes. Every button and most
 * check boxes and spinners forward straight to the shared _editor, which reads and writes the
 * public controls, so the form itself holds no object state. Check box and spinner changes call
 * doImmediateParameterChange, while text-box edits have no change handlers and are taken up only
 * when Apply or Done is pressed. _editor must be assigned before the form is shown, because every
 * handler dereferences it.
 */
using System.Windows.Forms;

namespace BiotSavart
{
public class RevolvedForm : BiotSavart.BiotObjectForm
{
    /// <summary>
    /// Not assigned anywhere in this class; any handler that fires while it is null throws
    /// NullReferenceException.
    /// </summary>
    public BiotSavart.Editor.RevolvedEditor _editor;
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.TabPage tabPage3;
    private System.Windows.Forms.TabPage tabPage4;
    private System.Windows.Forms.TabPage tabPage5;

    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.Button buttonDone;
    /// <summary>
    /// Also the form's CancelButton, so Escape runs its click handler; with ControlBox false there
    /// is no title-bar close, so Done and Cancel are the only ways out.
    /// </summary>
    private System.Windows.Forms.Button buttonCancel;

    public System.Windows.Forms.CheckBox cbFilamentary;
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

    private System.Windows.Forms.Label label7;
    public System.Windows.Forms.TextBox wCurrentScale;
    private System.Windows.Forms.Label label8;
    public System.Windows.Forms.TextBox wCurrentSupply;

    public System.Windows.Forms.TextBox textBoxNotes;

    private System.Windows.Forms.TabPage tabPage6;
    private System.Windows.Forms.Button button1;
    /// <summary>
    /// Limited to 3 through 128 and starts at 3, so the editor never sees fewer than three
    /// azimuthal steps from this control.
    /// </summary>
    public System.Windows.Forms.NumericUpDown nudNPhi;
    /// <summary>
    /// Degrees, 0 to 1000 in steps of 5; nothing here keeps it above nudPhiMin.
    /// </summary>
    public System.Windows.Forms.NumericUpDown nudPhiMax;
    public System.Windows.Forms.NumericUpDown nudPhiMin;
    public System.Windows.Forms.CheckBox cbDrawElements;
    private System.Windows.Forms.StatusStrip statusStrip1;
    public System.Windows.Forms.ToolStripStatusLabel labelType;
    /// <summary>
    /// Path text in the object's x-z plane; multiline, so Enter and Tab go into the text instead of
    /// pressing Apply or moving focus.
    /// </summary>
    public System.Windows.Forms.TextBox textBoxForPath;

    public System.Windows.Forms.CheckBox cbDrawMPoints;
    public System.Windows.Forms.CheckBox cbDrawLPoints;
    private System.Windows.Forms.Button bColor;
    public System.Windows.Forms.TextBox wWireDiameter;
    private System.Windows.Forms.Label label9;
    public System.Windows.Forms.CheckBox cbSelected;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    public System.Windows.Forms.TextBox wWinding;
    private System.Windows.Forms.Label label15;
    public System.Windows.Forms.CheckBox cbUniform;
    public System.Windows.Forms.CheckBox cbReverse;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.Label label17;
    /// <summary>
    /// Tags cbUniform and cbReverse as "[immediate]", since their changes take effect without
    /// Apply.
    /// </summary>
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Button buttonRename;
    private System.Windows.Forms.Label label24;


    /// <summary>
    /// Lets the base form reach the editor without knowing its concrete type.
    /// </summary>
    public override BiotSavart.Editor.BiotObjectEditor editor() { return _editor; }

    public RevolvedForm()
    {
        InitializeComponent();
    }

    private void buttonApply_Click(object sender, System.EventArgs e)
    {
        _editor.apply();
    }

    private void RevolvedForm_Load(object sender, System.EventArgs e)
    {

    }

    private void buttonDone_Click(object sender, System.EventArgs e)
    {
        _editor.done();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
        _editor.close();
    }

    private void cbVisible_CheckedChanged(object sender, System.EventArgs e)
    {
        // Shared by all the check boxes and spinners, so the editor picks up the new state at once
        // instead of waiting for Apply.
        _editor.doImmediateParameterChange();
    }

    private void button1_Click(object sender, System.EventArgs e)
    {
        _editor.fullCircle();
    }

    private void wNPhi_ValueChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void wPhiMin_ValueChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void wPhiMax_ValueChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }

    private void bColor_Click(object sender, System.EventArgs e)
    {
        // The dialog starts on the current color, so if the user cancels, Color still holds that
        // value and setColor writes back the same color.
        ColorDialog colorDialog1 = new ColorDialog();
        colorDialog1.Color = _editor.color();
        colorDialog1.ShowDialog();
        _editor.setColor(colorDialog1.Color);
    }
    private void cbFilamentary_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void cbDrawElements_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void bLinkedFlux_Click(object sender, System.EventArgs e)
    {

    }
    private void bSelfInductance_Click(object sender, System.EventArgs e)
    {

    }


    private void cbSelected_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void cbDrawLPoints_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void cbDrawMPoints_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }

    private void label8_Click(object sender, System.EventArgs e)
    {

    }

    private void cbReverse_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }
    private void cbUniform_CheckedChanged(object sender, System.EventArgs e)
    {
        _editor.doImmediateParameterChange();
    }

    private void buttonRename_Click(object sender, System.EventArgs e)
    {
        _editor.renameObject();
        // Makes Enter press Apply again after the rename.
        AcceptButton = buttonApply;
        buttonRename.Visible = false; // hack to make the window be redrawn in mono
        buttonRename.Visible = true;
    }





    protected override void Dispose(bool disposing)
    {
        // components holds toolTip1; the other controls are children of the form and are released
        // by base.Dispose.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        tabControl1 = new System.Windows.Forms.TabControl();
        tabPage6 = new System.Windows.Forms.TabPage();
        label10 = new System.Windows.Forms.Label();
        textBoxForPath = new System.Windows.Forms.TextBox();
        tabPage2 = new System.Windows.Forms.TabPage();
        label24 = new System.Windows.Forms.Label();
        label6 = new System.Windows.Forms.Label();
        wEulerPsi = new System.Windows.Forms.TextBox();
        label5 = new System.Windows.Forms.Label();
        wEulerTheta = new System.Windows.Forms.TextBox();
        label4 = new System.Windows.Forms.Label();
        wEulerPhi = new System.Windows.Forms.TextBox();
        label3 = new System.Windows.Forms.Label();
        wPositionZ = new System.Windows.Forms.TextBox();
        label2 = new System.Windows.Forms.Label();
        wPositionY = new System.Windows.Forms.TextBox();
        label1 = new System.Windows.Forms.Label();
        wPositionX = new System.Windows.Forms.TextBox();
        tabPage1 = new System.Windows.Forms.TabPage();
        label12 = new System.Windows.Forms.Label();
        label13 = new System.Windows.Forms.Label();
        label14 = new System.Windows.Forms.Label();
        cbSelected = new System.Windows.Forms.CheckBox();
        bColor = new System.Windows.Forms.Button();
        cbDrawMPoints = new System.Windows.Forms.CheckBox();
        cbDrawLPoints = new System.Windows.Forms.CheckBox();
        cbDrawElements = new System.Windows.Forms.CheckBox();
        nudPhiMax = new System.Windows.Forms.NumericUpDown();
        nudPhiMin = new System.Windows.Forms.NumericUpDown();
        nudNPhi = new System.Windows.Forms.NumericUpDown();
        button1 = new System.Windows.Forms.Button();
        cbFilamentary = new System.Windows.Forms.CheckBox();
        cbVisible = new System.Windows.Forms.CheckBox();
        tabPage3 = new System.Windows.Forms.TabPage();
        label17 = new System.Windows.Forms.Label();
        label11 = new System.Windows.Forms.Label();
        wWinding = new System.Windows.Forms.TextBox();
        label7 = new System.Windows.Forms.Label();
        wCurrentScale = new System.Windows.Forms.TextBox();
        label8 = new System.Windows.Forms.Label();
        wCurrentSupply = new System.Windows.Forms.TextBox();
        tabPage5 = new System.Windows.Forms.TabPage();
        label16 = new System.Windows.Forms.Label();
        label15 = new System.Windows.Forms.Label();
        cbUniform = new System.Windows.Forms.CheckBox();
        cbReverse = new System.Windows.Forms.CheckBox();
        label9 = new System.Windows.Forms.Label();
        wWireDiameter = new System.Windows.Forms.TextBox();
        tabPage4 = new System.Windows.Forms.TabPage();
        textBoxNotes = new System.Windows.Forms.TextBox();
        buttonApply = new System.Windows.Forms.Button();
        buttonDone = new System.Windows.Forms.Button();
        buttonCancel = new System.Windows.Forms.Button();
        statusStrip1 = new System.Windows.Forms.StatusStrip();
        labelType = new System.Windows.Forms.ToolStripStatusLabel();
        toolTip1 = new System.Windows.Forms.ToolTip(components);
        buttonRename = new System.Windows.Forms.Button();
        tabControl1.SuspendLayout();
        tabPage6.SuspendLayout();
        tabPage2.SuspendLayout();
        tabPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(nudPhiMax)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(nudPhiMin)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(nudNPhi)).BeginInit();
        tabPage3.SuspendLayout();
        tabPage5.SuspendLayout();
        tabPage4.SuspendLayout();
        statusStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // tabControl1
        // 
        tabControl1.Controls.Add(tabPage6);
        tabControl1.Controls.Add(tabPage2);
        tabControl1.Controls.Add(tabPage1);
        tabControl1.Controls.Add(tabPage3);
        tabControl1.Controls.Add(tabPage5);
        tabControl1.Controls.Add(tabPage4);
        tabControl1.Location = new System.Drawing.Point(0, 41);
        tabControl1.Name = "tabControl1";
        tabControl1.SelectedIndex = 0;
        tabControl1.Size = new System.Drawing.Size(293, 264);
        tabControl1.TabIndex = 0;
        // 
        // tabPage6
        // 
        tabPage6.Controls.Add(label10);
        tabPage6.Controls.Add(textBoxForPath);
        tabPage6.Location = new System.Drawing.Point(4, 22);
        tabPage6.Name = "tabPage6";
        tabPage6.Size = new System.Drawing.Size(285, 238);
        tabPage6.TabIndex = 5;
        tabPage6.Text = "Spec";
        tabPage6.UseVisualStyleBackColor = true;
        // 
        // label10
        // 
        label10.AutoSize = true;
        label10.Dock = System.Windows.Forms.DockStyle.Top;
        label10.ForeColor = System.Drawing.Color.Maroon;
        label10.Location = new System.Drawing.Point(0, 0);
        label10.Name = "label10";
        label10.Size = new System.Drawing.Size(137, 13);
        label10.TabIndex = 2;
        label10.Text = "Path text in object x-z plane";
        // 
        // textBoxForPath
        // 
        textBoxForPath.AcceptsReturn = true;
        textBoxForPath.AcceptsTab = true;
        textBoxForPath.AllowDrop = true;
        textBoxForPath.Dock = System.Windows.Forms.DockStyle.Bottom;
        textBoxForPath.Location = new System.Drawing.Point(0, 20);
        textBoxForPath.Multiline = true;
        textBoxForPath.Name = "textBoxForPath";
        textBoxForPath.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        textBoxForPath.Size = new System.Drawing.Size(285, 218);
        textBoxForPath.TabIndex = 1;
        textBoxForPath.WordWrap = false;
        // 
        // tabPage2
        // 
        tabPage2.Controls.Add(label24);
        tabPage2.Controls.Add(label6);
        tabPage2.Controls.Add(wEulerPsi);
        tabPage2.Controls.Add(label5);
        tabPage2.Controls.Add(wEulerTheta);
        tabPage2.Controls.Add(label4);
        tabPage2.Controls.Add(wEulerPhi);
        tabPage2.Controls.Add(label3);
        tabPage2.Controls.Add(wPositionZ);
        tabPage2.Controls.Add(label2);
        tabPage2.Controls.Add(wPositionY);
        tabPage2.Controls.Add(label1);
        tabPage2.Controls.Add(wPositionX);
        tabPage2.Location = new System.Drawing.Point(4, 22);
        tabPage2.Name = "tabPage2";
        tabPage2.Padding = new System.Windows.Forms.Padding(3);
        tabPage2.Size = new System.Drawing.Size(285, 238);
        tabPage2.TabIndex = 1;
        tabPage2.Text = "Position";
        tabPage2.UseVisualStyleBackColor = true;
        // 
        // label24
        // 
        label24.AutoSize = true;
        label24.ForeColor = System.Drawing.Color.Maroon;
        label24.Location = new System.Drawing.Point(40, 101);
        label24.Name = "label24";
        label24.Size = new System.Drawing.Size(217, 13);
        label24.TabIndex = 56;
        label24.Text = "Coordinates may have units. Default: meters.";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(40, 189);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(44, 13);
        label6.TabIndex = 11;
        label6.Text = "eulerPsi";
        // 
        // wEulerPsi
        // 
        wEulerPsi.Location = new System.Drawing.Point(115, 186);
        wEulerPsi.Name = "wEulerPsi";
        wEulerPsi.Size = new System.Drawing.Size(100, 20);
        wEulerPsi.TabIndex = 10;
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new System.Drawing.Point(40, 163);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(58, 13);
        label5.TabIndex = 9;
        label5.Text = "eulerTheta";
        // 
        // wEulerTheta
        // 
        wEulerTheta.Location = new System.Drawing.Point(115, 160);
        wEulerTheta.Name = "wEulerTheta";
        wEulerTheta.Size = new System.Drawing.Size(100, 20);
        wEulerTheta.TabIndex = 8;
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new System.Drawing.Point(40, 137);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(45, 13);
        label4.TabIndex = 7;
        label4.Text = "eulerPhi";
        // 
        // wEulerPhi
        // 
        wEulerPhi.Location = new System.Drawing.Point(115, 134);
        wEulerPhi.Name = "wEulerPhi";
        wEulerPhi.Size = new System.Drawing.Size(100, 20);
        wEulerPhi.TabIndex = 6;
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new System.Drawing.Point(40, 81);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(50, 13);
        label3.TabIndex = 5;
        label3.Text = "positionZ";
        // 
        // wPositionZ
        // 
        wPositionZ.Location = new System.Drawing.Point(115, 78);
        wPositionZ.Name = "wPositionZ";
        wPositionZ.Size = new System.Drawing.Size(100, 20);
        wPositionZ.TabIndex = 4;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(40, 55);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(50, 13);
        label2.TabIndex = 3;
        label2.Text = "positionY";
        // 
        // wPositionY
        // 
        wPositionY.Location = new System.Drawing.Point(115, 52);
        wPositionY.Name = "wPositionY";
        wPositionY.Size = new System.Drawing.Size(100, 20);
        wPositionY.TabIndex = 2;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(40, 29);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(50, 13);
        label1.TabIndex = 1;
        label1.Text = "positionX";
        // 
        // wPositionX
        // 
        wPositionX.Location = new System.Drawing.Point(115, 26);
        wPositionX.Name = "wPositionX";
        wPositionX.Size = new System.Drawing.Size(100, 20);
        wPositionX.TabIndex = 0;
        // 
        // tabPage1
        // 
        tabPage1.Controls.Add(label12);
        tabPage1.Controls.Add(label13);
        tabPage1.Controls.Add(label14);
        tabPage1.Controls.Add(cbSelected);
        tabPage1.Controls.Add(bColor);
        tabPage1.Controls.Add(cbDrawMPoints);
        tabPage1.Controls.Add(cbDrawLPoints);
        tabPage1.Controls.Add(cbDrawElements);
        tabPage1.Controls.Add(nudPhiMax);
        tabPage1.Controls.Add(nudPhiMin);
        tabPage1.Controls.Add(nudNPhi);
        tabPage1.Controls.Add(button1);
        tabPage1.Controls.Add(cbFilamentary);
        tabPage1.Controls.Add(cbVisible);
        tabPage1.Location = new System.Drawing.Point(4, 22);
        tabPage1.Name = "tabPage1";
        tabPage1.Padding = new System.Windows.Forms.Padding(3);
        tabPage1.Size = new System.Drawing.Size(285, 238);
        tabPage1.TabIndex = 0;
        tabPage1.Text = "Looks";
        tabPage1.UseVisualStyleBackColor = true;
        // 
        // label12
        // 
        label12.AutoSize = true;
        label12.Location = new System.Drawing.Point(17, 192);
        label12.Name = "label12";
        label12.Size = new System.Drawing.Size(116, 13);
        label12.TabIndex = 30;
        label12.Text = "Ending value (degrees)";
        // 
        // label13
        // 
        label13.AutoSize = true;
        label13.Location = new System.Drawing.Point(17, 166);
        label13.Name = "label13";
        label13.Size = new System.Drawing.Size(119, 13);
        label13.TabIndex = 29;
        label13.Text = "Starting value (degrees)";
        // 
        // label14
        // 
        label14.AutoSize = true;
        label14.Location = new System.Drawing.Point(17, 140);
        label14.Name = "label14";
        label14.Size = new System.Drawing.Size(101, 13);
        label14.TabIndex = 28;
        label14.Text = "# of azimuthal steps";
        // 
        // cbSelected
        // 
        cbSelected.AutoSize = true;
        cbSelected.Location = new System.Drawing.Point(130, 20);
        cbSelected.Name = "cbSelected";
        cbSelected.Size = new System.Drawing.Size(68, 17);
        cbSelected.TabIndex = 27;
        cbSelected.Text = "Selected";
        cbSelected.UseVisualStyleBackColor = true;
        cbSelected.CheckedChanged += new System.EventHandler(cbSelected_CheckedChanged);
        // 
        // bColor
        // 
        bColor.Location = new System.Drawing.Point(20, 43);
        bColor.Name = "bColor";
        bColor.Size = new System.Drawing.Size(49, 23);
        bColor.TabIndex = 25;
        bColor.Text = "Color...";
        bColor.UseVisualStyleBackColor = true;
        bColor.Click += new System.EventHandler(bColor_Click);
        // 
        // cbDrawMPoints
        // 
        cbDrawMPoints.AutoSize = true;
        cbDrawMPoints.Location = new System.Drawing.Point(130, 95);
        cbDrawMPoints.Name = "cbDrawMPoints";
        cbDrawMPoints.Size = new System.Drawing.Size(94, 17);
        cbDrawMPoints.TabIndex = 24;
        cbDrawMPoints.Text = "Draw M points";
        cbDrawMPoints.UseVisualStyleBackColor = true;
        cbDrawMPoints.CheckedChanged += new System.EventHandler(cbDrawMPoints_CheckedChanged);
        // 
        // cbDrawLPoints
        // 
        cbDrawLPoints.AutoSize = true;
        cbDrawLPoints.Location = new System.Drawing.Point(20, 95);
        cbDrawLPoints.Name = "cbDrawLPoints";
        cbDrawLPoints.Size = new System.Drawing.Size(91, 17);
        cbDrawLPoints.TabIndex = 23;
        cbDrawLPoints.Text = "Draw L points";
        cbDrawLPoints.UseVisualStyleBackColor = true;
        cbDrawLPoints.CheckedChanged += new System.EventHandler(cbDrawLPoints_CheckedChanged);
        // 
        // cbDrawElements
        // 
        cbDrawElements.AutoSize = true;
        cbDrawElements.Location = new System.Drawing.Point(20, 72);
        cbDrawElements.Name = "cbDrawElements";
        cbDrawElements.Size = new System.Drawing.Size(96, 17);
        cbDrawElements.TabIndex = 17;
        cbDrawElements.Text = "Draw elements";
        cbDrawElements.UseVisualStyleBackColor = true;
        cbDrawElements.CheckedChanged += new System.EventHandler(cbDrawElements_CheckedChanged);
        // 
        // nudPhiMax
        // 
        nudPhiMax.Increment = new decimal(new int[] { 5, 0, 0, 0 });
        nudPhiMax.Location = new System.Drawing.Point(144, 190);
        nudPhiMax.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        nudPhiMax.Name = "nudPhiMax";
        nudPhiMax.Size = new System.Drawing.Size(59, 20);
        nudPhiMax.TabIndex = 16;
        nudPhiMax.ValueChanged += new System.EventHandler(wPhiMax_ValueChanged);
        // 
        // nudPhiMin
        // 
        nudPhiMin.Increment = new decimal(new int[] { 5, 0, 0, 0 });
        nudPhiMin.Location = new System.Drawing.Point(144, 164);
        nudPhiMin.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        nudPhiMin.Name = "nudPhiMin";
        nudPhiMin.Size = new System.Drawing.Size(59, 20);
        nudPhiMin.TabIndex = 15;
        nudPhiMin.ValueChanged += new System.EventHandler(wPhiMin_ValueChanged);
        // 
        // nudNPhi
        // 
        nudNPhi.Location = new System.Drawing.Point(144, 138);
        nudNPhi.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
        nudNPhi.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
        nudNPhi.Name = "nudNPhi";
        nudNPhi.Size = new System.Drawing.Size(59, 20);
        nudNPhi.TabIndex = 14;
        nudNPhi.Value = new decimal(new int[] { 3, 0, 0, 0 });
        nudNPhi.ValueChanged += new System.EventHandler(wNPhi_ValueChanged);
        // 
        // button1
        // 
        button1.Location = new System.Drawing.Point(211, 176);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(64, 23);
        button1.TabIndex = 12;
        button1.Text = "Full circle";
        button1.UseVisualStyleBackColor = true;
        button1.Click += new System.EventHandler(button1_Click);
        // 
        // cbFilamentary
        // 
        cbFilamentary.AutoSize = true;
        cbFilamentary.Location = new System.Drawing.Point(130, 72);
        cbFilamentary.Name = "cbFilamentary";
        cbFilamentary.Size = new System.Drawing.Size(79, 17);
        cbFilamentary.TabIndex = 1;
        cbFilamentary.Text = "Filamentary";
        cbFilamentary.UseVisualStyleBackColor = true;
        cbFilamentary.CheckedChanged += new System.EventHandler(cbFilamentary_CheckedChanged);
        // 
        // cbVisible
        // 
        cbVisible.AutoSize = true;
        cbVisible.Location = new System.Drawing.Point(20, 20);
        cbVisible.Name = "cbVisible";
        cbVisible.Size = new System.Drawing.Size(56, 17);
        cbVisible.TabIndex = 0;
        cbVisible.Text = "Visible";
        cbVisible.UseVisualStyleBackColor = true;
        cbVisible.CheckedChanged += new System.EventHandler(cbVisible_CheckedChanged);
        // 
        // tabPage3
        // 
        tabPage3.Controls.Add(label17);
        tabPage3.Controls.Add(label11);
        tabPage3.Controls.Add(wWinding);
        tabPage3.Controls.Add(label7);
        tabPage3.Controls.Add(wCurrentScale);
        tabPage3.Controls.Add(label8);
        tabPage3.Controls.Add(wCurrentSupply);
        tabPage3.Location = new System.Drawing.Point(4, 22);
        tabPage3.Name = "tabPage3";
        tabPage3.Size = new System.Drawing.Size(285, 238);
        tabPage3.TabIndex = 2;
        tabPage3.Text = "Supply";
        tabPage3.UseVisualStyleBackColor = true;
        // 
        // label17
        // 
        label17.AutoSize = true;
        label17.Location = new System.Drawing.Point(37, 123);
        label17.Name = "label17";
        label17.Size = new System.Drawing.Size(228, 52);
        label17.TabIndex = 28;
        label17.Text = "Note that for a revolved object the total current\r\n(current times scale factor times winding)\r\nmay be interpreted as a magnetization. \r\nSee the calc tab for more details.\r\n";
        // 
        // label11
        // 
        label11.AutoSize = true;
        label11.Location = new System.Drawing.Point(28, 81);
        label11.Name = "label11";
        label11.Size = new System.Drawing.Size(46, 13);
        label11.TabIndex = 27;
        label11.Text = "Winding";
        // 
        // wWinding
        // 
        wWinding.Location = new System.Drawing.Point(115, 78);
        wWinding.Name = "wWinding";
        wWinding.Size = new System.Drawing.Size(100, 20);
        wWinding.TabIndex = 26;
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Location = new System.Drawing.Point(28, 55);
        label7.Name = "label7";
        label7.Size = new System.Drawing.Size(64, 13);
        label7.TabIndex = 7;
        label7.Text = "Scale factor";
        // 
        // wCurrentScale
        // 
        wCurrentScale.Location = new System.Drawing.Point(115, 52);
        wCurrentScale.Name = "wCurrentScale";
        wCurrentScale.Size = new System.Drawing.Size(100, 20);
        wCurrentScale.TabIndex = 6;
        // 
        // label8
        // 
        label8.AutoSize = true;
        label8.Location = new System.Drawing.Point(28, 29);
        label8.Name = "label8";
        label8.Size = new System.Drawing.Size(68, 13);
        label8.TabIndex = 5;
        label8.Text = "Supply name";
        label8.Click += new System.EventHandler(label8_Click);
        // 
        // wCurrentSupply
        // 
        wCurrentSupply.Location = new System.Drawing.Point(115, 26);
        wCurrentSupply.Name = "wCurrentSupply";
        wCurrentSupply.Size = new System.Drawing.Size(100, 20);
        wCurrentSupply.TabIndex = 4;
        // 
        // tabPage5
        // 
        tabPage5.Controls.Add(label16);
        tabPage5.Controls.Add(label15);
        tabPage5.Controls.Add(cbUniform);
        tabPage5.Controls.Add(cbReverse);
        tabPage5.Controls.Add(label9);
        tabPage5.Controls.Add(wWireDiameter);
        tabPage5.Location = new System.Drawing.Point(4, 22);
        tabPage5.Name = "tabPage5";
        tabPage5.Size = new System.Drawing.Size(285, 238);
        tabPage5.TabIndex = 4;
        tabPage5.Text = "Calc";
        tabPage5.UseVisualStyleBackColor = true;
        // 
        // label16
        // 
        label16.AutoSize = true;
        label16.Location = new System.Drawing.Point(8, 154);
        label16.Name = "label16";
        label16.Size = new System.Drawing.Size(224, 52);
        label16.TabIndex = 23;
        label16.Text = "If not checked, the surface current is that of \r\na permanent magnet whose z-magnetization is\r\n 1T multiplied by the current specified on the\r\nSupply tab";
        // 
        // label15
        // 
        label15.AutoSize = true;
        label15.Location = new System.Drawing.Point(8, 130);
        label15.Name = "label15";
        label15.Size = new System.Drawing.Size(221, 13);
        label15.TabIndex = 22;
        label15.Text = "If checked, the current is interpreted in Amps.";
        // 
        // cbUniform
        // 
        cbUniform.AutoSize = true;
        cbUniform.Location = new System.Drawing.Point(11, 110);
        cbUniform.Name = "cbUniform";
        cbUniform.Size = new System.Drawing.Size(172, 17);
        cbUniform.TabIndex = 21;
        cbUniform.Text = "Uniform surface current density";
        toolTip1.SetToolTip(cbUniform, "[immediate]");
        cbUniform.UseVisualStyleBackColor = true;
        cbUniform.CheckedChanged += new System.EventHandler(cbUniform_CheckedChanged);
        // 
        // cbReverse
        // 
        cbReverse.AutoSize = true;
        cbReverse.Location = new System.Drawing.Point(11, 75);
        cbReverse.Name = "cbReverse";
        cbReverse.Size = new System.Drawing.Size(93, 17);
        cbReverse.TabIndex = 20;
        cbReverse.Text = "Reverse order";
        toolTip1.SetToolTip(cbReverse, "[immediate]");
        cbReverse.UseVisualStyleBackColor = true;
        cbReverse.CheckedChanged += new System.EventHandler(cbReverse_CheckedChanged);
        // 
        // label9
        // 
        label9.AutoSize = true;
        label9.Location = new System.Drawing.Point(8, 25);
        label9.Name = "label9";
        label9.Size = new System.Drawing.Size(72, 13);
        label9.TabIndex = 19;
        label9.Text = "Wire diameter";
        // 
        // wWireDiameter
        // 
        wWireDiameter.Location = new System.Drawing.Point(95, 22);
        wWireDiameter.Name = "wWireDiameter";
        wWireDiameter.Size = new System.Drawing.Size(100, 20);
        wWireDiameter.TabIndex = 18;
        // 
        // tabPage4
        // 
        tabPage4.Controls.Add(textBoxNotes);
        tabPage4.Location = new System.Drawing.Point(4, 22);
        tabPage4.Name = "tabPage4";
        tabPage4.Size = new System.Drawing.Size(285, 238);
        tabPage4.TabIndex = 3;
        tabPage4.Text = "Notes";
        tabPage4.UseVisualStyleBackColor = true;
        // 
        // textBoxNotes
        // 
        textBoxNotes.AcceptsReturn = true;
        textBoxNotes.AcceptsTab = true;
        textBoxNotes.AllowDrop = true;
        textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
        textBoxNotes.Location = new System.Drawing.Point(0, 0);
        textBoxNotes.Multiline = true;
        textBoxNotes.Name = "textBoxNotes";
        textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        textBoxNotes.Size = new System.Drawing.Size(285, 238);
        textBoxNotes.TabIndex = 0;
        // 
        // buttonApply
        // 
        buttonApply.Location = new System.Drawing.Point(12, 12);
        buttonApply.Name = "buttonApply";
        buttonApply.Size = new System.Drawing.Size(57, 23);
        buttonApply.TabIndex = 1;
        buttonApply.Text = "Apply";
        buttonApply.UseVisualStyleBackColor = true;
        buttonApply.Click += new System.EventHandler(buttonApply_Click);
        // 
        // buttonDone
        // 
        buttonDone.Location = new System.Drawing.Point(75, 12);
        buttonDone.Name = "buttonDone";
        buttonDone.Size = new System.Drawing.Size(57, 23);
        buttonDone.TabIndex = 2;
        buttonDone.Text = "Done";
        buttonDone.UseVisualStyleBackColor = true;
        buttonDone.Click += new System.EventHandler(buttonDone_Click);
        // 
        // buttonCancel
        // 
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(138, 12);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(57, 23);
        buttonCancel.TabIndex = 3;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
        // 
        // statusStrip1
        // 
        statusStrip1.Items.AddRange(new ToolStripItem[] { labelType });
        statusStrip1.Location = new System.Drawing.Point(0, 300);
        statusStrip1.Name = "statusStrip1";
        statusStrip1.Size = new System.Drawing.Size(292, 22);
        statusStrip1.TabIndex = 4;
        statusStrip1.Text = "statusStrip1";
        // 
        // labelType
        // 
        labelType.Name = "labelType";
        labelType.Size = new System.Drawing.Size(64, 17);
        labelType.Text = "Object type";
        // 
        // buttonRename
        // 
        buttonRename.Location = new System.Drawing.Point(223, 12);
        buttonRename.Name = "buttonRename";
        buttonRename.Size = new System.Drawing.Size(57, 23);
        buttonRename.TabIndex = 7;
        buttonRename.Text = "Rename";
        buttonRename.UseVisualStyleBackColor = true;
        buttonRename.Click += new System.EventHandler(buttonRename_Click);
        // 
        // RevolvedForm
        // 
        AcceptButton = this.buttonApply;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = this.buttonCancel;
        ClientSize = new System.Drawing.Size(292, 322);
        ControlBox = false;
        Controls.Add(buttonRename);
        Controls.Add(statusStrip1);
        Controls.Add(buttonCancel);
        Controls.Add(buttonDone);
        Controls.Add(buttonApply);
        Controls.Add(tabControl1);
        MaximizeBox = false;
        MaximumSize = new System.Drawing.Size(300, 356);
        MinimumSize = new System.Drawing.Size(270, 356);
        Name = "RevolvedForm";
        Text = "Revolved name";
        tabControl1.ResumeLayout(false);
        tabPage6.ResumeLayout(false);
        tabPage6.PerformLayout();
        tabPage2.ResumeLayout(false);
        tabPage2.PerformLayout();
        tabPage1.ResumeLayout(false);
        tabPage1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(nudPhiMax)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(nudPhiMin)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(nudNPhi)).EndInit();
        tabPage3.ResumeLayout(false);
        tabPage3.PerformLayout();
        tabPage5.ResumeLayout(false);
        tabPage5.PerformLayout();
        tabPage4.ResumeLayout(false);
        tabPage4.PerformLayout();
        statusStrip1.ResumeLayout(false);
        statusStrip1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
}
