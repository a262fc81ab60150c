/*
 * A fixed-size tabbed dialog for editing one racetrack conductor. It holds inputs for its
 * dimensions, position and Euler angles, current supply, winding, display flags, calculation
 * settings and notes. Every event handler forwards to the RacetrackEditor in _editor, and the
 * public control fields leave the inputs reachable from outside the class. Display checkboxes call
 * the editor as soon as they change. The Calc page's own text tells the user that other edits
 * reach its calculations only after Apply.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BiotSavart.Editor;

namespace BiotSavart
{
  public class RacetrackForm : BiotObjectForm
  {
    /// <summary>
    /// Container that owns the tooltip component, so disposing it also releases toolTip1.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPageLooks;
    private System.Windows.Forms.TabPage tabPagePosn;
    private System.Windows.Forms.TabPage tabPageSupply;
    private System.Windows.Forms.TabPage tabPageNotes;
    private System.Windows.Forms.TabPage tabPageFlux;
    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.Button buttonDone;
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

    public System.Windows.Forms.TextBox wCurrentScale;
    public System.Windows.Forms.TextBox wCurrentSupply;

    public System.Windows.Forms.TextBox textBoxNotes;
    private System.Windows.Forms.TabPage tabPageSpec;
    private System.Windows.Forms.Label label9;
    public System.Windows.Forms.TextBox wLength;

    public System.Windows.Forms.CheckBox cbDrawElements;
    public System.Windows.Forms.CheckBox cbDrawSurface;

    private System.Windows.Forms.StatusStrip statusStrip1;
    public System.Windows.Forms.ToolStripStatusLabel labelType;
    private System.Windows.Forms.Label label10;
    public System.Windows.Forms.TextBox wNTurn;
    private System.Windows.Forms.Label label14;
    public System.Windows.Forms.TextBox wSpan;
    private System.Windows.Forms.Label label13;
    public System.Windows.Forms.TextBox wHeight;
    private System.Windows.Forms.Label label12;
    public System.Windows.Forms.TextBox wWidth;
    public System.Windows.Forms.CheckBox cbDrawMPoints;
    public System.Windows.Forms.CheckBox cbDrawLPoints;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.TextBox textSelfInductance;
    private System.Windows.Forms.Button bSelfInductance;
    private System.Windows.Forms.TextBox textLinkedFlux;
    private System.Windows.Forms.Button bLinkedFlux;
    private System.Windows.Forms.Button bColor;
    public System.Windows.Forms.TextBox wResolution;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Label label19;
    public System.Windows.Forms.TextBox wFluxPathStep;
    public System.Windows.Forms.CheckBox cbSelected;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.TabPage tabPageWinding;
    private System.Windows.Forms.Label label7;
    public System.Windows.Forms.ComboBox comboSpecify;
    private System.Windows.Forms.Label label20;
    public System.Windows.Forms.TextBox wWinding;
    private System.Windows.Forms.Label label21;
    public System.Windows.Forms.TextBox wWireDiameter;
    public System.Windows.Forms.Label noteWireDiameterAuto;
    public System.Windows.Forms.Label noteWindingAuto;
    public System.Windows.Forms.ComboBox comboPacking;
    private System.Windows.Forms.Label label8;
    public System.Windows.Forms.CheckBox cbAutoResolution;
    private System.Windows.Forms.Button buttonRename;
    private Label label23;
    public TextBox wBase;
    private Label label25;
    private Label label24;

    /// <summary>
    /// Must be assigned before the form handles any event, because every handler dereferences it
    /// without a check.
    /// </summary>
    public RacetrackEditor _editor;


    /// <summary>
    /// The component container is released only on explicit disposal, not when disposing is false.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The layout of every control is suspended and then resumed once all properties are set, so
    /// positions are computed a single time. AcceptButton makes Enter act as Apply. CancelButton
    /// makes Escape click Cancel. With ControlBox off, the three top buttons are the only ways to
    /// close the window.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPageSpec = new System.Windows.Forms.TabPage();
      this.label23 = new System.Windows.Forms.Label();
      this.wBase = new System.Windows.Forms.TextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.wNTurn = new System.Windows.Forms.TextBox();
      this.label14 = new System.Windows.Forms.Label();
      this.wSpan = new System.Windows.Forms.TextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.wHeight = new System.Windows.Forms.TextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.wWidth = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.wLength = new System.Windows.Forms.TextBox();
      this.tabPagePosn = new System.Windows.Forms.TabPage();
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
      this.tabPageSupply = new System.Windows.Forms.TabPage();
      this.label11 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.wCurrentScale = new System.Windows.Forms.TextBox();
      this.wCurrentSupply = new System.Windows.Forms.TextBox();
      this.tabPageWinding = new System.Windows.Forms.TabPage();
      this.label8 = new System.Windows.Forms.Label();
      this.comboPacking = new System.Windows.Forms.ComboBox();
      this.noteWindingAuto = new System.Windows.Forms.Label();
      this.noteWireDiameterAuto = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.wWinding = new System.Windows.Forms.TextBox();
      this.label21 = new System.Windows.Forms.Label();
      this.wWireDiameter = new System.Windows.Forms.TextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.comboSpecify = new System.Windows.Forms.ComboBox();
      this.tabPageLooks = new System.Windows.Forms.TabPage();
      this.cbSelected = new System.Windows.Forms.CheckBox();
      this.bColor = new System.Windows.Forms.Button();
      this.cbDrawMPoints = new System.Windows.Forms.CheckBox();
      this.cbDrawLPoints = new System.Windows.Forms.CheckBox();
      this.cbDrawSurface = new System.Windows.Forms.CheckBox();
      this.cbDrawElements = new System.Windows.Forms.CheckBox();
      this.cbFilamentary = new System.Windows.Forms.CheckBox();
      this.cbVisible = new System.Windows.Forms.CheckBox();
      this.tabPageFlux = new System.Windows.Forms.TabPage();
      this.cbAutoResolution = new System.Windows.Forms.CheckBox();
      this.label19 = new System.Windows.Forms.Label();
      this.wFluxPathStep = new System.Windows.Forms.TextBox();
      this.label22 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.wResolution = new System.Windows.Forms.TextBox();
      this.label17 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.textSelfInductance = new System.Windows.Forms.TextBox();
      this.bSelfInductance = new System.Windows.Forms.Button();
      this.textLinkedFlux = new System.Windows.Forms.TextBox();
      this.bLinkedFlux = new System.Windows.Forms.Button();
      this.tabPageNotes = new System.Windows.Forms.TabPage();
      this.textBoxNotes = new System.Windows.Forms.TextBox();
      this.buttonApply = new System.Windows.Forms.Button();
      this.buttonDone = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.labelType = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.buttonRename = new System.Windows.Forms.Button();
      this.label24 = new System.Windows.Forms.Label();
      this.label25 = new System.Windows.Forms.Label();
      this.tabControl1.SuspendLayout();
      this.tabPageSpec.SuspendLayout();
      this.tabPagePosn.SuspendLayout();
      this.tabPageSupply.SuspendLayout();
      this.tabPageWinding.SuspendLayout();
      this.tabPageLooks.SuspendLayout();
      this.tabPageFlux.SuspendLayout();
      this.tabPageNotes.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPageSpec);
      this.tabControl1.Controls.Add(this.tabPagePosn);
      this.tabControl1.Controls.Add(this.tabPageSupply);
      this.tabControl1.Controls.Add(this.tabPageWinding);
      this.tabControl1.Controls.Add(this.tabPageLooks);
      this.tabControl1.Controls.Add(this.tabPageFlux);
      this.tabControl1.Controls.Add(this.tabPageNotes);
      this.tabControl1.Location = new System.Drawing.Point(0, 41);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(313, 264);
      this.tabControl1.TabIndex = 0;
      // 
      // tabPageSpec
      // 
      this.tabPageSpec.Controls.Add(this.label25);
      this.tabPageSpec.Controls.Add(this.label23);
      this.tabPageSpec.Controls.Add(this.wBase);
      this.tabPageSpec.Controls.Add(this.label10);
      this.tabPageSpec.Controls.Add(this.wNTurn);
      this.tabPageSpec.Controls.Add(this.label14);
      this.tabPageSpec.Controls.Add(this.wSpan);
      this.tabPageSpec.Controls.Add(this.label13);
      this.tabPageSpec.Controls.Add(this.wHeight);
      this.tabPageSpec.Controls.Add(this.label12);
      this.tabPageSpec.Controls.Add(this.wWidth);
      this.tabPageSpec.Controls.Add(this.label9);
      this.tabPageSpec.Controls.Add(this.wLength);
      this.tabPageSpec.Location = new System.Drawing.Point(4, 22);
      this.tabPageSpec.Name = "tabPageSpec";
      this.tabPageSpec.Size = new System.Drawing.Size(305, 238);
      this.tabPageSpec.TabIndex = 5;
      this.tabPageSpec.Text = "Spec";
      this.tabPageSpec.UseVisualStyleBackColor = true;
      // 
      // label23
      // 
      this.label23.AutoSize = true;
      this.label23.Location = new System.Drawing.Point(32, 32);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(31, 13);
      this.label23.TabIndex = 21;
      this.label23.Text = "Base";
      this.toolTip1.SetToolTip(this.label23, "Length of horizontal straights (can have units)");
      // 
      // wBase
      // 
      this.wBase.Location = new System.Drawing.Point(107, 29);
      this.wBase.Name = "wBase";
      this.wBase.Size = new System.Drawing.Size(100, 20);
      this.wBase.TabIndex = 20;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(32, 194);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(35, 13);
      this.label10.TabIndex = 19;
      this.label10.Text = "nTurn";
      this.toolTip1.SetToolTip(this.label10, "Number of segments used to make the turn at each end");
      // 
      // wNTurn
      // 
      this.wNTurn.Location = new System.Drawing.Point(107, 191);
      this.wNTurn.Name = "wNTurn";
      this.wNTurn.Size = new System.Drawing.Size(100, 20);
      this.wNTurn.TabIndex = 18;
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(32, 84);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(32, 13);
      this.label14.TabIndex = 17;
      this.label14.Text = "Span";
      this.toolTip1.SetToolTip(this.label14, "Distance between centers of straights (can have units)");
      // 
      // wSpan
      // 
      this.wSpan.Location = new System.Drawing.Point(107, 81);
      this.wSpan.Name = "wSpan";
      this.wSpan.Size = new System.Drawing.Size(100, 20);
      this.wSpan.TabIndex = 16;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(32, 136);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(38, 13);
      this.label13.TabIndex = 15;
      this.label13.Text = "Height";
      this.toolTip1.SetToolTip(this.label13, "Thickness of racetrack out of plane (can have units)");
      // 
      // wHeight
      // 
      this.wHeight.Location = new System.Drawing.Point(107, 133);
      this.wHeight.Name = "wHeight";
      this.wHeight.Size = new System.Drawing.Size(100, 20);
      this.wHeight.TabIndex = 14;
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(32, 110);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(35, 13);
      this.label12.TabIndex = 13;
      this.label12.Text = "Width";
      this.toolTip1.SetToolTip(this.label12, "Thickness of straights in the racetrack plane (can have units)");
      // 
      // wWidth
      // 
      this.wWidth.Location = new System.Drawing.Point(107, 107);
      this.wWidth.Name = "wWidth";
      this.wWidth.Size = new System.Drawing.Size(100, 20);
      this.wWidth.TabIndex = 12;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(32, 58);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(40, 13);
      this.label9.TabIndex = 11;
      this.label9.Text = "Length";
      this.toolTip1.SetToolTip(this.label9, "Length of vertical straights (can have units)");
      // 
      // wLength
      // 
      this.wLength.Location = new System.Drawing.Point(107, 55);
      this.wLength.Name = "wLength";
      this.wLength.Size = new System.Drawing.Size(100, 20);
      this.wLength.TabIndex = 10;
      // 
      // tabPagePosn
      // 
      this.tabPagePosn.Controls.Add(this.label24);
      this.tabPagePosn.Controls.Add(this.label6);
      this.tabPagePosn.Controls.Add(this.wEulerPsi);
      this.tabPagePosn.Controls.Add(this.label5);
      this.tabPagePosn.Controls.Add(this.wEulerTheta);
      this.tabPagePosn.Controls.Add(this.label4);
      this.tabPagePosn.Controls.Add(this.wEulerPhi);
      this.tabPagePosn.Controls.Add(this.label3);
      this.tabPagePosn.Controls.Add(this.wPositionZ);
      this.tabPagePosn.Controls.Add(this.label2);
      this.tabPagePosn.Controls.Add(this.wPositionY);
      this.tabPagePosn.Controls.Add(this.label1);
      this.tabPagePosn.Controls.Add(this.wPositionX);
      this.tabPagePosn.Location = new System.Drawing.Point(4, 22);
      this.tabPagePosn.Name = "tabPagePosn";
      this.tabPagePosn.Padding = new System.Windows.Forms.Padding(3);
      this.tabPagePosn.Size = new System.Drawing.Size(305, 238);
      this.tabPagePosn.TabIndex = 1;
      this.tabPagePosn.Text = "Position";
      this.tabPagePosn.UseVisualStyleBackColor = true;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(40, 194);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(44, 13);
      this.label6.TabIndex = 11;
      this.label6.Text = "eulerPsi";
      // 
      // wEulerPsi
      // 
      this.wEulerPsi.Location = new System.Drawing.Point(115, 191);
      this.wEulerPsi.Name = "wEulerPsi";
      this.wEulerPsi.Size = new System.Drawing.Size(100, 20);
      this.wEulerPsi.TabIndex = 10;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(40, 168);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(58, 13);
      this.label5.TabIndex = 9;
      this.label5.Text = "eulerTheta";
      // 
      // wEulerTheta
      // 
      this.wEulerTheta.Location = new System.Drawing.Point(115, 165);
      this.wEulerTheta.Name = "wEulerTheta";
      this.wEulerTheta.Size = new System.Drawing.Size(100, 20);
      this.wEulerTheta.TabIndex = 8;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(40, 142);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(45, 13);
      this.label4.TabIndex = 7;
      this.label4.Text = "eulerPhi";
      // 
      // wEulerPhi
      // 
      this.wEulerPhi.Location = new System.Drawing.Point(115, 139);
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
      // tabPageSupply
      // 
      this.tabPageSupply.Controls.Add(this.label11);
      this.tabPageSupply.Controls.Add(this.label15);
      this.tabPageSupply.Controls.Add(this.wCurrentScale);
      this.tabPageSupply.Controls.Add(this.wCurrentSupply);
      this.tabPageSupply.Location = new System.Drawing.Point(4, 22);
      this.tabPageSupply.Name = "tabPageSupply";
      this.tabPageSupply.Size = new System.Drawing.Size(305, 238);
      this.tabPageSupply.TabIndex = 2;
      this.tabPageSupply.Text = "Supply";
      this.tabPageSupply.UseVisualStyleBackColor = true;
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(41, 55);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(64, 13);
      this.label11.TabIndex = 29;
      this.label11.Text = "Scale factor";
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
      // tabPageWinding
      // 
      this.tabPageWinding.Controls.Add(this.label8);
      this.tabPageWinding.Controls.Add(this.comboPacking);
      this.tabPageWinding.Controls.Add(this.noteWindingAuto);
      this.tabPageWinding.Controls.Add(this.noteWireDiameterAuto);
      this.tabPageWinding.Controls.Add(this.label20);
      this.tabPageWinding.Controls.Add(this.wWinding);
      this.tabPageWinding.Controls.Add(this.label21);
      this.tabPageWinding.Controls.Add(this.wWireDiameter);
      this.tabPageWinding.Controls.Add(this.label7);
      this.tabPageWinding.Controls.Add(this.comboSpecify);
      this.tabPageWinding.Location = new System.Drawing.Point(4, 22);
      this.tabPageWinding.Name = "tabPageWinding";
      this.tabPageWinding.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageWinding.Size = new System.Drawing.Size(305, 238);
      this.tabPageWinding.TabIndex = 6;
      this.tabPageWinding.Text = "Wnd";
      this.tabPageWinding.UseVisualStyleBackColor = true;
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(13, 159);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(262, 26);
      this.label8.TabIndex = 43;
      this.label8.Text = "Wire packing used to relate wire diameter and winding\r\nwhen only one is specified" +
          ":";
      // 
      // comboPacking
      // 
      this.comboPacking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboPacking.FormattingEnabled = true;
      this.comboPacking.Items.AddRange(new object[] {
            "Square",
            "Hexagonal"});
      this.comboPacking.Location = new System.Drawing.Point(105, 197);
      this.comboPacking.Name = "comboPacking";
      this.comboPacking.Size = new System.Drawing.Size(95, 21);
      this.comboPacking.TabIndex = 42;
      this.comboPacking.SelectedIndexChanged += new System.EventHandler(this.comboPacking_SelectedIndexChanged);
      // 
      // noteWindingAuto
      // 
      this.noteWindingAuto.AutoSize = true;
      this.noteWindingAuto.Location = new System.Drawing.Point(191, 111);
      this.noteWindingAuto.Name = "noteWindingAuto";
      this.noteWindingAuto.Size = new System.Drawing.Size(92, 13);
      this.noteWindingAuto.TabIndex = 41;
      this.noteWindingAuto.Text = "from wire diameter";
      // 
      // noteWireDiameterAuto
      // 
      this.noteWireDiameterAuto.AutoSize = true;
      this.noteWireDiameterAuto.Location = new System.Drawing.Point(192, 86);
      this.noteWireDiameterAuto.Name = "noteWireDiameterAuto";
      this.noteWireDiameterAuto.Size = new System.Drawing.Size(66, 13);
      this.noteWireDiameterAuto.TabIndex = 40;
      this.noteWireDiameterAuto.Text = "from winding";
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Location = new System.Drawing.Point(12, 111);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(46, 13);
      this.label20.TabIndex = 36;
      this.label20.Text = "Winding";
      // 
      // wWinding
      // 
      this.wWinding.Location = new System.Drawing.Point(89, 108);
      this.wWinding.Name = "wWinding";
      this.wWinding.Size = new System.Drawing.Size(100, 20);
      this.wWinding.TabIndex = 35;
      // 
      // label21
      // 
      this.label21.AutoSize = true;
      this.label21.Location = new System.Drawing.Point(12, 85);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(72, 13);
      this.label21.TabIndex = 34;
      this.label21.Text = "Wire diameter";
      // 
      // wWireDiameter
      // 
      this.wWireDiameter.Location = new System.Drawing.Point(89, 82);
      this.wWireDiameter.Name = "wWireDiameter";
      this.wWireDiameter.Size = new System.Drawing.Size(100, 20);
      this.wWireDiameter.TabIndex = 33;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(8, 33);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(45, 13);
      this.label7.TabIndex = 32;
      this.label7.Text = "Specify:";
      // 
      // comboSpecify
      // 
      this.comboSpecify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboSpecify.FormattingEnabled = true;
      this.comboSpecify.Items.AddRange(new object[] {
            "Both wire diameter and winding",
            "Winding",
            "Wire diameter"});
      this.comboSpecify.Location = new System.Drawing.Point(59, 30);
      this.comboSpecify.Name = "comboSpecify";
      this.comboSpecify.Size = new System.Drawing.Size(192, 21);
      this.comboSpecify.TabIndex = 31;
      this.comboSpecify.SelectedIndexChanged += new System.EventHandler(this.comboSpecify_SelectedIndexChanged);
      // 
      // tabPageLooks
      // 
      this.tabPageLooks.Controls.Add(this.cbSelected);
      this.tabPageLooks.Controls.Add(this.bColor);
      this.tabPageLooks.Controls.Add(this.cbDrawMPoints);
      this.tabPageLooks.Controls.Add(this.cbDrawLPoints);
      this.tabPageLooks.Controls.Add(this.cbDrawSurface);
      this.tabPageLooks.Controls.Add(this.cbDrawElements);
      this.tabPageLooks.Controls.Add(this.cbFilamentary);
      this.tabPageLooks.Controls.Add(this.cbVisible);
      this.tabPageLooks.Location = new System.Drawing.Point(4, 22);
      this.tabPageLooks.Name = "tabPageLooks";
      this.tabPageLooks.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageLooks.Size = new System.Drawing.Size(305, 238);
      this.tabPageLooks.TabIndex = 0;
      this.tabPageLooks.Text = "Looks";
      this.tabPageLooks.UseVisualStyleBackColor = true;
      // 
      // cbSelected
      // 
      this.cbSelected.AutoSize = true;
      this.cbSelected.Location = new System.Drawing.Point(130, 20);
      this.cbSelected.Name = "cbSelected";
      this.cbSelected.Size = new System.Drawing.Size(68, 17);
      this.cbSelected.TabIndex = 27;
      this.cbSelected.Text = "Selected";
      this.cbSelected.UseVisualStyleBackColor = true;
      this.cbSelected.CheckedChanged += new System.EventHandler(this.cbSelected_CheckedChanged);
      // 
      // bColor
      // 
      this.bColor.Location = new System.Drawing.Point(20, 43);
      this.bColor.Name = "bColor";
      this.bColor.Size = new System.Drawing.Size(49, 23);
      this.bColor.TabIndex = 25;
      this.bColor.Text = "Color...";
      this.bColor.UseVisualStyleBackColor = true;
      this.bColor.Click += new System.EventHandler(this.bColor_Click);
      // 
      // cbDrawMPoints
      // 
      this.cbDrawMPoints.AutoSize = true;
      this.cbDrawMPoints.Location = new System.Drawing.Point(130, 118);
      this.cbDrawMPoints.Name = "cbDrawMPoints";
      this.cbDrawMPoints.Size = new System.Drawing.Size(66, 17);
      this.cbDrawMPoints.TabIndex = 24;
      this.cbDrawMPoints.Text = "M points";
      this.cbDrawMPoints.UseVisualStyleBackColor = true;
      // 
      // cbDrawLPoints
      // 
      this.cbDrawLPoints.AutoSize = true;
      this.cbDrawLPoints.Location = new System.Drawing.Point(20, 118);
      this.cbDrawLPoints.Name = "cbDrawLPoints";
      this.cbDrawLPoints.Size = new System.Drawing.Size(63, 17);
      this.cbDrawLPoints.TabIndex = 23;
      this.cbDrawLPoints.Text = "L points";
      this.cbDrawLPoints.UseVisualStyleBackColor = true;
      // 
      // cbDrawSurface
      // 
      this.cbDrawSurface.AutoSize = true;
      this.cbDrawSurface.Location = new System.Drawing.Point(20, 72);
      this.cbDrawSurface.Name = "cbDrawSurface";
      this.cbDrawSurface.Size = new System.Drawing.Size(63, 17);
      this.cbDrawSurface.TabIndex = 18;
      this.cbDrawSurface.Text = "Surface";
      this.cbDrawSurface.UseVisualStyleBackColor = true;
      this.cbDrawSurface.CheckedChanged += new System.EventHandler(this.cbDrawSurface_CheckedChanged);
      // 
      // cbDrawElements
      // 
      this.cbDrawElements.AutoSize = true;
      this.cbDrawElements.Location = new System.Drawing.Point(20, 95);
      this.cbDrawElements.Name = "cbDrawElements";
      this.cbDrawElements.Size = new System.Drawing.Size(69, 17);
      this.cbDrawElements.TabIndex = 17;
      this.cbDrawElements.Text = "Elements";
      this.cbDrawElements.UseVisualStyleBackColor = true;
      this.cbDrawElements.CheckedChanged += new System.EventHandler(this.cbDrawElements_CheckedChanged);
      // 
      // cbFilamentary
      // 
      this.cbFilamentary.AutoSize = true;
      this.cbFilamentary.Location = new System.Drawing.Point(130, 95);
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
      // tabPageFlux
      // 
      this.tabPageFlux.Controls.Add(this.cbAutoResolution);
      this.tabPageFlux.Controls.Add(this.label19);
      this.tabPageFlux.Controls.Add(this.wFluxPathStep);
      this.tabPageFlux.Controls.Add(this.label22);
      this.tabPageFlux.Controls.Add(this.label18);
      this.tabPageFlux.Controls.Add(this.wResolution);
      this.tabPageFlux.Controls.Add(this.label17);
      this.tabPageFlux.Controls.Add(this.label16);
      this.tabPageFlux.Controls.Add(this.textSelfInductance);
      this.tabPageFlux.Controls.Add(this.bSelfInductance);
      this.tabPageFlux.Controls.Add(this.textLinkedFlux);
      this.tabPageFlux.Controls.Add(this.bLinkedFlux);
      this.tabPageFlux.Location = new System.Drawing.Point(4, 22);
      this.tabPageFlux.Name = "tabPageFlux";
      this.tabPageFlux.Size = new System.Drawing.Size(305, 238);
      this.tabPageFlux.TabIndex = 4;
      this.tabPageFlux.Text = "Calc";
      this.tabPageFlux.UseVisualStyleBackColor = true;
      // 
      // cbAutoResolution
      // 
      this.cbAutoResolution.AutoSize = true;
      this.cbAutoResolution.Location = new System.Drawing.Point(221, 26);
      this.cbAutoResolution.Name = "cbAutoResolution";
      this.cbAutoResolution.Size = new System.Drawing.Size(48, 17);
      this.cbAutoResolution.TabIndex = 31;
      this.cbAutoResolution.Text = "Auto";
      this.toolTip1.SetToolTip(this.cbAutoResolution, "If checked, use paraxial expressions below the specified radius (can have units)");
      this.cbAutoResolution.UseVisualStyleBackColor = true;
      this.cbAutoResolution.CheckedChanged += new System.EventHandler(this.cbAutoResolution_CheckedChanged);
      // 
      // label19
      // 
      this.label19.AutoSize = true;
      this.label19.Location = new System.Drawing.Point(28, 53);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(73, 13);
      this.label19.TabIndex = 30;
      this.label19.Text = "Flux path step";
      this.toolTip1.SetToolTip(this.label19, "Step size to probe linked flux (can have units)");
      // 
      // wFluxPathStep
      // 
      this.wFluxPathStep.Location = new System.Drawing.Point(115, 50);
      this.wFluxPathStep.Name = "wFluxPathStep";
      this.wFluxPathStep.Size = new System.Drawing.Size(100, 20);
      this.wFluxPathStep.TabIndex = 29;
      // 
      // label22
      // 
      this.label22.AutoSize = true;
      this.label22.Location = new System.Drawing.Point(8, 118);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(255, 39);
      this.label22.TabIndex = 28;
      this.label22.Text = "If you make changes to any parameters you need to \r\npress the Apply button in ord" +
          "er for the changes to be\r\ntaken into acount in the calculations below";
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new System.Drawing.Point(28, 27);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(57, 13);
      this.label18.TabIndex = 19;
      this.label18.Text = "Resolution";
      this.toolTip1.SetToolTip(this.label18, "Length scale for subdivision of bulky conductor (can have units)");
      // 
      // wResolution
      // 
      this.wResolution.Location = new System.Drawing.Point(115, 24);
      this.wResolution.Name = "wResolution";
      this.wResolution.Size = new System.Drawing.Size(100, 20);
      this.wResolution.TabIndex = 18;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(8, 176);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(58, 13);
      this.label17.TabIndex = 17;
      this.label17.Text = "Linked flux";
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(8, 206);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(81, 13);
      this.label16.TabIndex = 16;
      this.label16.Text = "Self-inductance";
      // 
      // textSelfInductance
      // 
      this.textSelfInductance.Location = new System.Drawing.Point(95, 203);
      this.textSelfInductance.Name = "textSelfInductance";
      this.textSelfInductance.ReadOnly = true;
      this.textSelfInductance.Size = new System.Drawing.Size(100, 20);
      this.textSelfInductance.TabIndex = 15;
      this.textSelfInductance.Text = "not implemented";
      // 
      // bSelfInductance
      // 
      this.bSelfInductance.Enabled = false;
      this.bSelfInductance.Location = new System.Drawing.Point(201, 200);
      this.bSelfInductance.Name = "bSelfInductance";
      this.bSelfInductance.Size = new System.Drawing.Size(75, 23);
      this.bSelfInductance.TabIndex = 14;
      this.bSelfInductance.Text = "calculate";
      this.bSelfInductance.UseVisualStyleBackColor = true;
      this.bSelfInductance.Click += new System.EventHandler(this.bSelfInductance_Click);
      // 
      // textLinkedFlux
      // 
      this.textLinkedFlux.Location = new System.Drawing.Point(95, 173);
      this.textLinkedFlux.Name = "textLinkedFlux";
      this.textLinkedFlux.ReadOnly = true;
      this.textLinkedFlux.Size = new System.Drawing.Size(100, 20);
      this.textLinkedFlux.TabIndex = 13;
      this.textLinkedFlux.Text = "not implemented";
      // 
      // bLinkedFlux
      // 
      this.bLinkedFlux.Enabled = false;
      this.bLinkedFlux.Location = new System.Drawing.Point(201, 171);
      this.bLinkedFlux.Name = "bLinkedFlux";
      this.bLinkedFlux.Size = new System.Drawing.Size(75, 23);
      this.bLinkedFlux.TabIndex = 12;
      this.bLinkedFlux.Text = "calculate";
      this.bLinkedFlux.UseVisualStyleBackColor = true;
      this.bLinkedFlux.Click += new System.EventHandler(this.bLinkedFlux_Click);
      // 
      // tabPageNotes
      // 
      this.tabPageNotes.Controls.Add(this.textBoxNotes);
      this.tabPageNotes.Location = new System.Drawing.Point(4, 22);
      this.tabPageNotes.Name = "tabPageNotes";
      this.tabPageNotes.Size = new System.Drawing.Size(305, 238);
      this.tabPageNotes.TabIndex = 3;
      this.tabPageNotes.Text = "Notes";
      this.tabPageNotes.UseVisualStyleBackColor = true;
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
      this.textBoxNotes.Size = new System.Drawing.Size(305, 238);
      this.textBoxNotes.TabIndex = 0;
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
      this.statusStrip1.Size = new System.Drawing.Size(310, 22);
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
      this.buttonRename.Location = new System.Drawing.Point(241, 12);
      this.buttonRename.Name = "buttonRename";
      this.buttonRename.Size = new System.Drawing.Size(57, 23);
      this.buttonRename.TabIndex = 7;
      this.buttonRename.Text = "Rename";
      this.buttonRename.UseVisualStyleBackColor = true;
      this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
      // 
      // label24
      // 
      this.label24.AutoSize = true;
      this.label24.ForeColor = System.Drawing.Color.Maroon;
      this.label24.Location = new System.Drawing.Point(40, 101);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(217, 13);
      this.label24.TabIndex = 55;
      this.label24.Text = "Coordinates may have units. Default: meters.";
      // 
      // label25
      // 
      this.label25.AutoSize = true;
      this.label25.ForeColor = System.Drawing.Color.Maroon;
      this.label25.Location = new System.Drawing.Point(32, 156);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(215, 13);
      this.label25.TabIndex = 56;
      this.label25.Text = "Dimensions may have units. Default: meters.";
      // 
      // RacetrackForm
      // 
      this.AcceptButton = this.buttonApply;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(310, 322);
      this.ControlBox = false;
      this.Controls.Add(this.buttonRename);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonDone);
      this.Controls.Add(this.buttonApply);
      this.Controls.Add(this.tabControl1);
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(350, 356);
      this.MinimumSize = new System.Drawing.Size(300, 356);
      this.Name = "RacetrackForm";
      this.Text = "Racetrack name";
      this.tabControl1.ResumeLayout(false);
      this.tabPageSpec.ResumeLayout(false);
      this.tabPageSpec.PerformLayout();
      this.tabPagePosn.ResumeLayout(false);
      this.tabPagePosn.PerformLayout();
      this.tabPageSupply.ResumeLayout(false);
      this.tabPageSupply.PerformLayout();
      this.tabPageWinding.ResumeLayout(false);
      this.tabPageWinding.PerformLayout();
      this.tabPageLooks.ResumeLayout(false);
      this.tabPageLooks.PerformLayout();
      this.tabPageFlux.ResumeLayout(false);
      this.tabPageFlux.PerformLayout();
      this.tabPageNotes.ResumeLayout(false);
      this.tabPageNotes.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// Hands the base form its editor so shared BiotObjectForm code can work through it.
    /// </summary>
    public override BiotObjectEditor editor() { return _editor; }

    public RacetrackForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Pushes the current field values through the editor without closing the form.
    /// </summary>
    private void buttonApply_Click(object sender, System.EventArgs e)
    {
      _editor.apply();
    }

    private void RacetrackForm_Load(object sender, System.EventArgs e)
    {
    
    }

    private void buttonDone_Click(object sender, System.EventArgs e)
    {
      _editor.done();
    }

    /// <summary>
    /// Reached by a click or by Escape, since this button is the form's CancelButton.
    /// </summary>
    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      _editor.close();
    }

    private void bColor_Click(object sender, System.EventArgs e)
    {
      // Seeded with the editor's current colour so the dialog opens on it.
      ColorDialog cd = new ColorDialog();
      cd.Color = _editor.color();
      cd.ShowDialog();
      _editor.setColor(cd.Color);
    }

    /// <summary>
    /// Display toggles take effect at once through the editor instead of waiting for Apply.
    /// </summary>
    private void cbVisible_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.doImmediateParameterChange();
    }

    private void cbFilamentary_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.doImmediateParameterChange();
    }

    private void cbDrawElements_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.doImmediateParameterChange();
    }

    private void cbDrawSurface_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.doImmediateParameterChange();
    }

    private void bLinkedFlux_Click(object sender, System.EventArgs e)
    {
      // The "E" format gives six decimals and a three-digit exponent, so 0.0012345 shows as
      // "1.234500E-003 Wb".
      textLinkedFlux.Text = _editor.conductor().findLinkedFlux().ToString("E") + " Wb";
    }

    private void bSelfInductance_Click(object sender, System.EventArgs e)
    {
      // Same formatting as linked flux, with henries as the unit.
      textSelfInductance.Text = _editor.conductor().findSelfInductance().ToString("E") + " H";
    }

    private void cbHexPacking_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.recalculateWinding();
    }

    private void cbSelected_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.doImmediateParameterChange();
    }

    /// <summary>
    /// The list order fixes the indices: 0 means both wire diameter and winding, 1 means winding, 2
    /// means wire diameter. Dependents are refreshed first, then the winding is recomputed for the
    /// new choice.
    /// </summary>
    private void comboSpecify_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      _editor.updateWindingTagDependents();
      _editor.recalculateWinding();
    }

    private void comboPacking_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Index 0 is square packing and index 1 is hexagonal, as the item list sets them.
      _editor.recalculateWinding();
    }

    private void cbAutoResolution_CheckedChanged(object sender, System.EventArgs e)
    {
      _editor.doImmediateParameterChange();
      // While Auto is checked the resolution box is read-only, so its typed value cannot be
      // edited.
      wResolution.ReadOnly = cbAutoResolution.Checked;
    }

    private void buttonRename_Click(object sender, EventArgs e)
    {
      _editor.renameObject();
      // Restores Apply as the Enter-key button after the rename step.
      AcceptButton = buttonApply;
      buttonRename.Visible = false; // toggle visibility to fix clicking of
      buttonRename.Visible = true; //repaint problem on Linux
    }
  }
}
