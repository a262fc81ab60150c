/*
 * A Windows Forms dialog for editing one solenoid, with tabs for dimensions, position and Euler
 * angles, current supply, winding, display options, flux and inductance, notes, and force and
 * torque. The form holds almost no logic of its own: nearly every event handler forwards to the
 * SolenoidEditor in _editor. Display toggles call doImmediateParameterChange, and winding inputs
 * call recalculateWinding. Apply, Done, Cancel and Rename call the matching editor methods. The
 * calculate buttons read results from the editor's conductor and print them in scientific
 * notation, and the on-form text says edits must be applied first for those results to reflect
 * them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Tao.OpenGl;
using BiotSavart.Editor;

namespace BiotSavart
{
	/// <summary>
	/// Concrete editor window for a solenoid; the base BiotObjectForm reaches its editor through
	/// the editor() override.
	/// </summary>
	public class SolenoidForm : BiotObjectForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabLooks;
		private System.Windows.Forms.TabPage tabPosn;
		private System.Windows.Forms.TabPage tabSupp;
		private System.Windows.Forms.TabPage tabNotes;
		private System.Windows.Forms.TabPage tabFlux;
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
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox wCurrentScale;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.TextBox wCurrentSupply;
		public System.Windows.Forms.TextBox textBoxNotes;
		private System.Windows.Forms.TabPage tabSpec;
		private System.Windows.Forms.Label label9;
		public System.Windows.Forms.TextBox wLength;
		private System.Windows.Forms.Label label10;
		public System.Windows.Forms.TextBox wOuterRadius;
		private System.Windows.Forms.Label label11;
		public System.Windows.Forms.TextBox wInnerRadius;
		private System.Windows.Forms.Button button1;
		public System.Windows.Forms.NumericUpDown nudNPhi;
		public System.Windows.Forms.NumericUpDown nudPhiMax;
		public System.Windows.Forms.NumericUpDown nudPhiMin;
		public System.Windows.Forms.CheckBox cbDrawElements;
		public System.Windows.Forms.CheckBox cbDrawSurface;
		private System.Windows.Forms.StatusStrip statusStrip1;
		public System.Windows.Forms.ToolStripStatusLabel labelType;
		private System.Windows.Forms.Button bColor;
		public System.Windows.Forms.CheckBox cbDrawMPoints;
		public System.Windows.Forms.CheckBox cbDrawLPoints;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox textSelfInductance;
		private System.Windows.Forms.Button bSelfInductance;
		private System.Windows.Forms.TextBox textLinkedFlux;
		private System.Windows.Forms.Button bLinkedFlux;
		public System.Windows.Forms.TextBox wParaxialR;
		public System.Windows.Forms.CheckBox cbParaxialEnabled;
		public System.Windows.Forms.TextBox wResolution;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label21;
		public System.Windows.Forms.CheckBox cbSelected;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		public System.Windows.Forms.TextBox wFluxPhiSteps;
		private System.Windows.Forms.TabPage tabPageWinding;
		private System.Windows.Forms.Label label22;
		public System.Windows.Forms.ComboBox comboPacking;
		public System.Windows.Forms.Label noteWindingAuto;
		public System.Windows.Forms.Label noteWireDiameterAuto;
		private System.Windows.Forms.Label label23;
		public System.Windows.Forms.TextBox wWinding;
		private System.Windows.Forms.Label label24;
		public System.Windows.Forms.TextBox wWireDiameter;
		private System.Windows.Forms.Label label25;
		public System.Windows.Forms.ComboBox comboSpecify;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.TextBox wTorqueMagnitude;
		private System.Windows.Forms.TextBox wForceMagnitude;
		private System.Windows.Forms.TextBox wTorqueZ;
		private System.Windows.Forms.TextBox wTorqueY;
		private System.Windows.Forms.TextBox wForceZ;
		private System.Windows.Forms.TextBox wTorqueX;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox wForceY;
		private System.Windows.Forms.TextBox wForceX;
		private System.Windows.Forms.Button bForceCalculate;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label29;
		public System.Windows.Forms.CheckBox cbAutoResolution;
		private System.Windows.Forms.Button buttonRename;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label32;

		/// <summary>
		/// Left null by the constructor and not checked by any handler, so it must be assigned
		/// before the user can raise a control event, or the handler throws a
		/// NullReferenceException.
		/// </summary>
		public BiotSavart.Editor.SolenoidEditor _editor;

		/// <summary>
		/// The components container owns toolTip1, so disposing it releases the tooltip; it is
		/// released only on an explicit dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabSpec = new System.Windows.Forms.TabPage();
			this.label33 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.wLength = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.wOuterRadius = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.wInnerRadius = new System.Windows.Forms.TextBox();
			this.tabPosn = new System.Windows.Forms.TabPage();
			this.label32 = new System.Windows.Forms.Label();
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
			this.tabSupp = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			this.wCurrentScale = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.wCurrentSupply = new System.Windows.Forms.TextBox();
			this.tabPageWinding = new System.Windows.Forms.TabPage();
			this.label22 = new System.Windows.Forms.Label();
			this.comboPacking = new System.Windows.Forms.ComboBox();
			this.noteWindingAuto = new System.Windows.Forms.Label();
			this.noteWireDiameterAuto = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.wWinding = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.wWireDiameter = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.comboSpecify = new System.Windows.Forms.ComboBox();
			this.tabLooks = new System.Windows.Forms.TabPage();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.cbSelected = new System.Windows.Forms.CheckBox();
			this.cbDrawMPoints = new System.Windows.Forms.CheckBox();
			this.cbDrawLPoints = new System.Windows.Forms.CheckBox();
			this.bColor = new System.Windows.Forms.Button();
			this.cbDrawSurface = new System.Windows.Forms.CheckBox();
			this.cbDrawElements = new System.Windows.Forms.CheckBox();
			this.nudPhiMax = new System.Windows.Forms.NumericUpDown();
			this.nudPhiMin = new System.Windows.Forms.NumericUpDown();
			this.nudNPhi = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			this.cbFilamentary = new System.Windows.Forms.CheckBox();
			this.cbVisible = new System.Windows.Forms.CheckBox();
			this.tabFlux = new System.Windows.Forms.TabPage();
			this.cbAutoResolution = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.wFluxPhiSteps = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.wParaxialR = new System.Windows.Forms.TextBox();
			this.cbParaxialEnabled = new System.Windows.Forms.CheckBox();
			this.label18 = new System.Windows.Forms.Label();
			this.wResolution = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.textSelfInductance = new System.Windows.Forms.TextBox();
			this.bSelfInductance = new System.Windows.Forms.Button();
			this.textLinkedFlux = new System.Windows.Forms.TextBox();
			this.bLinkedFlux = new System.Windows.Forms.Button();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.label30 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.wTorqueMagnitude = new System.Windows.Forms.TextBox();
			this.wForceMagnitude = new System.Windows.Forms.TextBox();
			this.wTorqueZ = new System.Windows.Forms.TextBox();
			this.wTorqueY = new System.Windows.Forms.TextBox();
			this.wForceZ = new System.Windows.Forms.TextBox();
			this.wTorqueX = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.wForceY = new System.Windows.Forms.TextBox();
			this.wForceX = new System.Windows.Forms.TextBox();
			this.bForceCalculate = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonDone = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labelType = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonRename = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabSpec.SuspendLayout();
			this.tabPosn.SuspendLayout();
			this.tabSupp.SuspendLayout();
			this.tabPageWinding.SuspendLayout();
			this.tabLooks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPhiMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPhiMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudNPhi)).BeginInit();
			this.tabFlux.SuspendLayout();
			this.tabNotes.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabSpec);
			this.tabControl1.Controls.Add(this.tabPosn);
			this.tabControl1.Controls.Add(this.tabSupp);
			this.tabControl1.Controls.Add(this.tabPageWinding);
			this.tabControl1.Controls.Add(this.tabLooks);
			this.tabControl1.Controls.Add(this.tabFlux);
			this.tabControl1.Controls.Add(this.tabNotes);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(0, 41);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(342, 264);
			this.tabControl1.TabIndex = 0;
			// 
			// tabSpec
			// 
			this.tabSpec.Controls.Add(this.label33);
			this.tabSpec.Controls.Add(this.label9);
			this.tabSpec.Controls.Add(this.wLength);
			this.tabSpec.Controls.Add(this.label10);
			this.tabSpec.Controls.Add(this.wOuterRadius);
			this.tabSpec.Controls.Add(this.label11);
			this.tabSpec.Controls.Add(this.wInnerRadius);
			this.tabSpec.Location = new System.Drawing.Point(4, 22);
			this.tabSpec.Name = "tabSpec";
			this.tabSpec.Size = new System.Drawing.Size(334, 238);
			this.tabSpec.TabIndex = 5;
			this.tabSpec.Text = "Spec";
			this.tabSpec.UseVisualStyleBackColor = true;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(40, 81);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 13);
			this.label9.TabIndex = 11;
			this.label9.Text = "Length";
			this.toolTip1.SetToolTip(this.label9, "Length of the solenoid along its axis (can have units)");
			// 
			// wLength
			// 
			this.wLength.Location = new System.Drawing.Point(115, 78);
			this.wLength.Name = "wLength";
			this.wLength.Size = new System.Drawing.Size(100, 20);
			this.wLength.TabIndex = 10;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(40, 55);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 13);
			this.label10.TabIndex = 9;
			this.label10.Text = "Outer radius";
			this.toolTip1.SetToolTip(this.label10, "(can have units)");
			// 
			// wOuterRadius
			// 
			this.wOuterRadius.Location = new System.Drawing.Point(115, 52);
			this.wOuterRadius.Name = "wOuterRadius";
			this.wOuterRadius.Size = new System.Drawing.Size(100, 20);
			this.wOuterRadius.TabIndex = 8;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(40, 29);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(62, 13);
			this.label11.TabIndex = 7;
			this.label11.Text = "Inner radius";
			this.toolTip1.SetToolTip(this.label11, "(can have units)");
			// 
			// wInnerRadius
			// 
			this.wInnerRadius.Location = new System.Drawing.Point(115, 26);
			this.wInnerRadius.Name = "wInnerRadius";
			this.wInnerRadius.Size = new System.Drawing.Size(100, 20);
			this.wInnerRadius.TabIndex = 6;
			// 
			// tabPosn
			// 
			this.tabPosn.Controls.Add(this.label32);
			this.tabPosn.Controls.Add(this.label6);
			this.tabPosn.Controls.Add(this.wEulerPsi);
			this.tabPosn.Controls.Add(this.label5);
			this.tabPosn.Controls.Add(this.wEulerTheta);
			this.tabPosn.Controls.Add(this.label4);
			this.tabPosn.Controls.Add(this.wEulerPhi);
			this.tabPosn.Controls.Add(this.label3);
			this.tabPosn.Controls.Add(this.wPositionZ);
			this.tabPosn.Controls.Add(this.label2);
			this.tabPosn.Controls.Add(this.wPositionY);
			this.tabPosn.Controls.Add(this.label1);
			this.tabPosn.Controls.Add(this.wPositionX);
			this.tabPosn.Location = new System.Drawing.Point(4, 22);
			this.tabPosn.Name = "tabPosn";
			this.tabPosn.Padding = new System.Windows.Forms.Padding(3);
			this.tabPosn.Size = new System.Drawing.Size(334, 238);
			this.tabPosn.TabIndex = 1;
			this.tabPosn.Text = "Position";
			this.tabPosn.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(40, 186);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "eulerPsi";
			// 
			// wEulerPsi
			// 
			this.wEulerPsi.Location = new System.Drawing.Point(115, 183);
			this.wEulerPsi.Name = "wEulerPsi";
			this.wEulerPsi.Size = new System.Drawing.Size(100, 20);
			this.wEulerPsi.TabIndex = 10;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(40, 160);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "eulerTheta";
			// 
			// wEulerTheta
			// 
			this.wEulerTheta.Location = new System.Drawing.Point(115, 157);
			this.wEulerTheta.Name = "wEulerTheta";
			this.wEulerTheta.Size = new System.Drawing.Size(100, 20);
			this.wEulerTheta.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(40, 134);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "eulerPhi";
			// 
			// wEulerPhi
			// 
			this.wEulerPhi.Location = new System.Drawing.Point(115, 131);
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
			// tabSupp
			// 
			this.tabSupp.Controls.Add(this.label7);
			this.tabSupp.Controls.Add(this.wCurrentScale);
			this.tabSupp.Controls.Add(this.label8);
			this.tabSupp.Controls.Add(this.wCurrentSupply);
			this.tabSupp.Location = new System.Drawing.Point(4, 22);
			this.tabSupp.Name = "tabSupp";
			this.tabSupp.Size = new System.Drawing.Size(334, 238);
			this.tabSupp.TabIndex = 2;
			this.tabSupp.Text = "Supply";
			this.tabSupp.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(40, 55);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 13);
			this.label7.TabIndex = 7;
			this.label7.Text = "Scale factor";
			// 
			// wCurrentScale
			// 
			this.wCurrentScale.Location = new System.Drawing.Point(115, 52);
			this.wCurrentScale.Name = "wCurrentScale";
			this.wCurrentScale.Size = new System.Drawing.Size(100, 20);
			this.wCurrentScale.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(40, 31);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(68, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Supply name";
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
			this.tabPageWinding.Controls.Add(this.label22);
			this.tabPageWinding.Controls.Add(this.comboPacking);
			this.tabPageWinding.Controls.Add(this.noteWindingAuto);
			this.tabPageWinding.Controls.Add(this.noteWireDiameterAuto);
			this.tabPageWinding.Controls.Add(this.label23);
			this.tabPageWinding.Controls.Add(this.wWinding);
			this.tabPageWinding.Controls.Add(this.label24);
			this.tabPageWinding.Controls.Add(this.wWireDiameter);
			this.tabPageWinding.Controls.Add(this.label25);
			this.tabPageWinding.Controls.Add(this.comboSpecify);
			this.tabPageWinding.Location = new System.Drawing.Point(4, 22);
			this.tabPageWinding.Name = "tabPageWinding";
			this.tabPageWinding.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageWinding.Size = new System.Drawing.Size(334, 238);
			this.tabPageWinding.TabIndex = 6;
			this.tabPageWinding.Text = "Wnd";
			this.tabPageWinding.UseVisualStyleBackColor = true;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(19, 154);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(262, 26);
			this.label22.TabIndex = 53;
			this.label22.Text = "Wire packing used to relate wire diameter and winding\r\nwhen only one is specified" +
				":";
			// 
			// comboPacking
			// 
			this.comboPacking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboPacking.FormattingEnabled = true;
			this.comboPacking.Items.AddRange(new object[] {
            "Square",
            "Hexagonal"});
			this.comboPacking.Location = new System.Drawing.Point(111, 192);
			this.comboPacking.Name = "comboPacking";
			this.comboPacking.Size = new System.Drawing.Size(95, 21);
			this.comboPacking.TabIndex = 52;
			this.comboPacking.SelectedIndexChanged += new System.EventHandler(this.comboPacking_SelectedIndexChanged);
			// 
			// noteWindingAuto
			// 
			this.noteWindingAuto.AutoSize = true;
			this.noteWindingAuto.Location = new System.Drawing.Point(197, 106);
			this.noteWindingAuto.Name = "noteWindingAuto";
			this.noteWindingAuto.Size = new System.Drawing.Size(92, 13);
			this.noteWindingAuto.TabIndex = 51;
			this.noteWindingAuto.Text = "from wire diameter";
			// 
			// noteWireDiameterAuto
			// 
			this.noteWireDiameterAuto.AutoSize = true;
			this.noteWireDiameterAuto.Location = new System.Drawing.Point(198, 81);
			this.noteWireDiameterAuto.Name = "noteWireDiameterAuto";
			this.noteWireDiameterAuto.Size = new System.Drawing.Size(66, 13);
			this.noteWireDiameterAuto.TabIndex = 50;
			this.noteWireDiameterAuto.Text = "from winding";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(18, 106);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(46, 13);
			this.label23.TabIndex = 49;
			this.label23.Text = "Winding";
			// 
			// wWinding
			// 
			this.wWinding.Location = new System.Drawing.Point(95, 103);
			this.wWinding.Name = "wWinding";
			this.wWinding.Size = new System.Drawing.Size(100, 20);
			this.wWinding.TabIndex = 48;
			this.wWinding.TextChanged += new System.EventHandler(this.wWinding_TextChanged);
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(18, 80);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(72, 13);
			this.label24.TabIndex = 47;
			this.label24.Text = "Wire diameter";
			// 
			// wWireDiameter
			// 
			this.wWireDiameter.Location = new System.Drawing.Point(95, 77);
			this.wWireDiameter.Name = "wWireDiameter";
			this.wWireDiameter.Size = new System.Drawing.Size(100, 20);
			this.wWireDiameter.TabIndex = 46;
			this.wWireDiameter.TextChanged += new System.EventHandler(this.wWireDiameter_TextChanged_1);
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(14, 28);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(45, 13);
			this.label25.TabIndex = 45;
			this.label25.Text = "Specify:";
			// 
			// comboSpecify
			// 
			this.comboSpecify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSpecify.FormattingEnabled = true;
			this.comboSpecify.Items.AddRange(new object[] {
            "Both wire diameter and winding",
            "Winding",
            "Wire diameter"});
			this.comboSpecify.Location = new System.Drawing.Point(65, 25);
			this.comboSpecify.Name = "comboSpecify";
			this.comboSpecify.Size = new System.Drawing.Size(192, 21);
			this.comboSpecify.TabIndex = 44;
			this.comboSpecify.SelectedIndexChanged += new System.EventHandler(this.comboSpecify_SelectedIndexChanged);
			// 
			// tabLooks
			// 
			this.tabLooks.Controls.Add(this.label12);
			this.tabLooks.Controls.Add(this.label13);
			this.tabLooks.Controls.Add(this.label14);
			this.tabLooks.Controls.Add(this.cbSelected);
			this.tabLooks.Controls.Add(this.cbDrawMPoints);
			this.tabLooks.Controls.Add(this.cbDrawLPoints);
			this.tabLooks.Controls.Add(this.bColor);
			this.tabLooks.Controls.Add(this.cbDrawSurface);
			this.tabLooks.Controls.Add(this.cbDrawElements);
			this.tabLooks.Controls.Add(this.nudPhiMax);
			this.tabLooks.Controls.Add(this.nudPhiMin);
			this.tabLooks.Controls.Add(this.nudNPhi);
			this.tabLooks.Controls.Add(this.button1);
			this.tabLooks.Controls.Add(this.cbFilamentary);
			this.tabLooks.Controls.Add(this.cbVisible);
			this.tabLooks.Location = new System.Drawing.Point(4, 22);
			this.tabLooks.Name = "tabLooks";
			this.tabLooks.Padding = new System.Windows.Forms.Padding(3);
			this.tabLooks.Size = new System.Drawing.Size(334, 238);
			this.tabLooks.TabIndex = 0;
			this.tabLooks.Text = "Looks";
			this.tabLooks.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(17, 201);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(116, 13);
			this.label12.TabIndex = 30;
			this.label12.Text = "Ending value (degrees)";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(17, 175);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(119, 13);
			this.label13.TabIndex = 29;
			this.label13.Text = "Starting value (degrees)";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(17, 149);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(101, 13);
			this.label14.TabIndex = 28;
			this.label14.Text = "# of azimuthal steps";
			this.toolTip1.SetToolTip(this.label14, "Number of sides to draw circumference of loop");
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
			// cbDrawMPoints
			// 
			this.cbDrawMPoints.AutoSize = true;
			this.cbDrawMPoints.Location = new System.Drawing.Point(130, 118);
			this.cbDrawMPoints.Name = "cbDrawMPoints";
			this.cbDrawMPoints.Size = new System.Drawing.Size(94, 17);
			this.cbDrawMPoints.TabIndex = 22;
			this.cbDrawMPoints.Text = "Draw M points";
			this.cbDrawMPoints.UseVisualStyleBackColor = true;
			this.cbDrawMPoints.CheckedChanged += new System.EventHandler(this.cbDrawMPoints_CheckedChanged);
			// 
			// cbDrawLPoints
			// 
			this.cbDrawLPoints.AutoSize = true;
			this.cbDrawLPoints.Location = new System.Drawing.Point(20, 118);
			this.cbDrawLPoints.Name = "cbDrawLPoints";
			this.cbDrawLPoints.Size = new System.Drawing.Size(91, 17);
			this.cbDrawLPoints.TabIndex = 21;
			this.cbDrawLPoints.Text = "Draw L points";
			this.cbDrawLPoints.UseVisualStyleBackColor = true;
			this.cbDrawLPoints.CheckedChanged += new System.EventHandler(this.cbDrawLPoints_CheckedChanged);
			// 
			// bColor
			// 
			this.bColor.Location = new System.Drawing.Point(20, 43);
			this.bColor.Name = "bColor";
			this.bColor.Size = new System.Drawing.Size(49, 23);
			this.bColor.TabIndex = 20;
			this.bColor.Text = "Color...";
			this.bColor.UseVisualStyleBackColor = true;
			this.bColor.Click += new System.EventHandler(this.bColor_Click);
			// 
			// cbDrawSurface
			// 
			this.cbDrawSurface.AutoSize = true;
			this.cbDrawSurface.Location = new System.Drawing.Point(20, 72);
			this.cbDrawSurface.Name = "cbDrawSurface";
			this.cbDrawSurface.Size = new System.Drawing.Size(89, 17);
			this.cbDrawSurface.TabIndex = 18;
			this.cbDrawSurface.Text = "Draw surface";
			this.cbDrawSurface.UseVisualStyleBackColor = true;
			this.cbDrawSurface.CheckedChanged += new System.EventHandler(this.cbDrawSurface_CheckedChanged);
			// 
			// cbDrawElements
			// 
			this.cbDrawElements.AutoSize = true;
			this.cbDrawElements.Location = new System.Drawing.Point(20, 95);
			this.cbDrawElements.Name = "cbDrawElements";
			this.cbDrawElements.Size = new System.Drawing.Size(96, 17);
			this.cbDrawElements.TabIndex = 17;
			this.cbDrawElements.Text = "Draw elements";
			this.cbDrawElements.UseVisualStyleBackColor = true;
			this.cbDrawElements.CheckedChanged += new System.EventHandler(this.cbDrawElements_CheckedChanged);
			// 
			// nudPhiMax
			// 
			this.nudPhiMax.Location = new System.Drawing.Point(143, 199);
			this.nudPhiMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.nudPhiMax.Name = "nudPhiMax";
			this.nudPhiMax.Size = new System.Drawing.Size(59, 20);
			this.nudPhiMax.TabIndex = 16;
			this.nudPhiMax.ValueChanged += new System.EventHandler(this.wPhiMax_ValueChanged);
			// 
			// nudPhiMin
			// 
			this.nudPhiMin.Location = new System.Drawing.Point(143, 173);
			this.nudPhiMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.nudPhiMin.Name = "nudPhiMin";
			this.nudPhiMin.Size = new System.Drawing.Size(59, 20);
			this.nudPhiMin.TabIndex = 15;
			this.nudPhiMin.ValueChanged += new System.EventHandler(this.wPhiMin_ValueChanged);
			// 
			// nudNPhi
			// 
			this.nudNPhi.Location = new System.Drawing.Point(143, 147);
			this.nudNPhi.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
			this.nudNPhi.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.nudNPhi.Name = "nudNPhi";
			this.nudNPhi.Size = new System.Drawing.Size(59, 20);
			this.nudNPhi.TabIndex = 14;
			this.nudNPhi.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.nudNPhi.ValueChanged += new System.EventHandler(this.wNPhi_ValueChanged);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(211, 185);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 23);
			this.button1.TabIndex = 12;
			this.button1.Text = "Full circle";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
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
			// tabFlux
			// 
			this.tabFlux.Controls.Add(this.cbAutoResolution);
			this.tabFlux.Controls.Add(this.label15);
			this.tabFlux.Controls.Add(this.wFluxPhiSteps);
			this.tabFlux.Controls.Add(this.label21);
			this.tabFlux.Controls.Add(this.wParaxialR);
			this.tabFlux.Controls.Add(this.cbParaxialEnabled);
			this.tabFlux.Controls.Add(this.label18);
			this.tabFlux.Controls.Add(this.wResolution);
			this.tabFlux.Controls.Add(this.label17);
			this.tabFlux.Controls.Add(this.label16);
			this.tabFlux.Controls.Add(this.textSelfInductance);
			this.tabFlux.Controls.Add(this.bSelfInductance);
			this.tabFlux.Controls.Add(this.textLinkedFlux);
			this.tabFlux.Controls.Add(this.bLinkedFlux);
			this.tabFlux.Location = new System.Drawing.Point(4, 22);
			this.tabFlux.Name = "tabFlux";
			this.tabFlux.Size = new System.Drawing.Size(334, 238);
			this.tabFlux.TabIndex = 4;
			this.tabFlux.Text = "Calc";
			this.tabFlux.UseVisualStyleBackColor = true;
			// 
			// cbAutoResolution
			// 
			this.cbAutoResolution.AutoSize = true;
			this.cbAutoResolution.Location = new System.Drawing.Point(201, 26);
			this.cbAutoResolution.Name = "cbAutoResolution";
			this.cbAutoResolution.Size = new System.Drawing.Size(48, 17);
			this.cbAutoResolution.TabIndex = 30;
			this.cbAutoResolution.Text = "Auto";
			this.toolTip1.SetToolTip(this.cbAutoResolution, "If checked, use paraxial expressions below the specified radius (can have units)");
			this.cbAutoResolution.UseVisualStyleBackColor = true;
			this.cbAutoResolution.CheckedChanged += new System.EventHandler(this.cbAutoResolution_CheckedChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(8, 80);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(71, 13);
			this.label15.TabIndex = 29;
			this.label15.Text = "Flux phi steps";
			this.toolTip1.SetToolTip(this.label15, "Number of steps used for linked flux evaluation");
			// 
			// wFluxPhiSteps
			// 
			this.wFluxPhiSteps.Location = new System.Drawing.Point(95, 77);
			this.wFluxPhiSteps.Name = "wFluxPhiSteps";
			this.wFluxPhiSteps.Size = new System.Drawing.Size(100, 20);
			this.wFluxPhiSteps.TabIndex = 28;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(8, 113);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(255, 39);
			this.label21.TabIndex = 27;
			this.label21.Text = "If you make changes to any parameters you need to \r\npress the Apply button in orde" +
				"r for the changes to be\r\ntaken into account in the calculations below";
			// 
			// wParaxialR
			// 
			this.wParaxialR.Location = new System.Drawing.Point(106, 51);
			this.wParaxialR.Name = "wParaxialR";
			this.wParaxialR.Size = new System.Drawing.Size(100, 20);
			this.wParaxialR.TabIndex = 11;
			// 
			// cbParaxialEnabled
			// 
			this.cbParaxialEnabled.AutoSize = true;
			this.cbParaxialEnabled.Location = new System.Drawing.Point(11, 53);
			this.cbParaxialEnabled.Name = "cbParaxialEnabled";
			this.cbParaxialEnabled.Size = new System.Drawing.Size(93, 17);
			this.cbParaxialEnabled.TabIndex = 10;
			this.cbParaxialEnabled.Text = "Paraxial for r <";
			this.toolTip1.SetToolTip(this.cbParaxialEnabled, "If checked, use paraxial expressions below the specified radius (can have units)");
			this.cbParaxialEnabled.UseVisualStyleBackColor = true;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(8, 27);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(57, 13);
			this.label18.TabIndex = 9;
			this.label18.Text = "Resolution";
			this.toolTip1.SetToolTip(this.label18, "Length scale for subdivision of bulky conductor (can have units)");
			// 
			// wResolution
			// 
			this.wResolution.Location = new System.Drawing.Point(95, 24);
			this.wResolution.Name = "wResolution";
			this.wResolution.Size = new System.Drawing.Size(100, 20);
			this.wResolution.TabIndex = 8;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(8, 173);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(58, 13);
			this.label17.TabIndex = 7;
			this.label17.Text = "Linked flux";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(8, 203);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(81, 13);
			this.label16.TabIndex = 6;
			this.label16.Text = "Self-inductance";
			// 
			// textSelfInductance
			// 
			this.textSelfInductance.Location = new System.Drawing.Point(95, 200);
			this.textSelfInductance.Name = "textSelfInductance";
			this.textSelfInductance.ReadOnly = true;
			this.textSelfInductance.Size = new System.Drawing.Size(100, 20);
			this.textSelfInductance.TabIndex = 5;
			// 
			// bSelfInductance
			// 
			this.bSelfInductance.Location = new System.Drawing.Point(201, 197);
			this.bSelfInductance.Name = "bSelfInductance";
			this.bSelfInductance.Size = new System.Drawing.Size(75, 23);
			this.bSelfInductance.TabIndex = 4;
			this.bSelfInductance.Text = "calculate";
			this.bSelfInductance.UseVisualStyleBackColor = true;
			this.bSelfInductance.Click += new System.EventHandler(this.bSelfInductance_Click);
			// 
			// textLinkedFlux
			// 
			this.textLinkedFlux.Location = new System.Drawing.Point(95, 170);
			this.textLinkedFlux.Name = "textLinkedFlux";
			this.textLinkedFlux.ReadOnly = true;
			this.textLinkedFlux.Size = new System.Drawing.Size(100, 20);
			this.textLinkedFlux.TabIndex = 3;
			// 
			// bLinkedFlux
			// 
			this.bLinkedFlux.Location = new System.Drawing.Point(201, 168);
			this.bLinkedFlux.Name = "bLinkedFlux";
			this.bLinkedFlux.Size = new System.Drawing.Size(75, 23);
			this.bLinkedFlux.TabIndex = 2;
			this.bLinkedFlux.Text = "calculate";
			this.bLinkedFlux.UseVisualStyleBackColor = true;
			this.bLinkedFlux.Click += new System.EventHandler(this.bLinkedFlux_Click);
			// 
			// tabNotes
			// 
			this.tabNotes.Controls.Add(this.textBoxNotes);
			this.tabNotes.Location = new System.Drawing.Point(4, 22);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Size = new System.Drawing.Size(334, 238);
			this.tabNotes.TabIndex = 3;
			this.tabNotes.Text = "Notes";
			this.tabNotes.UseVisualStyleBackColor = true;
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
			this.textBoxNotes.Size = new System.Drawing.Size(334, 238);
			this.textBoxNotes.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label30);
			this.tabPage1.Controls.Add(this.label29);
			this.tabPage1.Controls.Add(this.label28);
			this.tabPage1.Controls.Add(this.label27);
			this.tabPage1.Controls.Add(this.label26);
			this.tabPage1.Controls.Add(this.wTorqueMagnitude);
			this.tabPage1.Controls.Add(this.wForceMagnitude);
			this.tabPage1.Controls.Add(this.wTorqueZ);
			this.tabPage1.Controls.Add(this.wTorqueY);
			this.tabPage1.Controls.Add(this.wForceZ);
			this.tabPage1.Controls.Add(this.wTorqueX);
			this.tabPage1.Controls.Add(this.label19);
			this.tabPage1.Controls.Add(this.label20);
			this.tabPage1.Controls.Add(this.wForceY);
			this.tabPage1.Controls.Add(this.wForceX);
			this.tabPage1.Controls.Add(this.bForceCalculate);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(334, 238);
			this.tabPage1.TabIndex = 7;
			this.tabPage1.Text = "F&N";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(240, 97);
			this.label30.Name = "label30";
			this.label30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label30.Size = new System.Drawing.Size(69, 13);
			this.label30.TabIndex = 44;
			this.label30.Text = "Torque (N m)";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(146, 97);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(51, 13);
			this.label29.TabIndex = 43;
			this.label29.Text = "Force (N)";
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(18, 194);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(56, 13);
			this.label28.TabIndex = 42;
			this.label28.Text = "magnitude";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(18, 168);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(68, 13);
			this.label27.TabIndex = 41;
			this.label27.Text = "z-component";
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(18, 142);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(68, 13);
			this.label26.TabIndex = 40;
			this.label26.Text = "y-component";
			// 
			// wTorqueMagnitude
			// 
			this.wTorqueMagnitude.Location = new System.Drawing.Point(209, 191);
			this.wTorqueMagnitude.Name = "wTorqueMagnitude";
			this.wTorqueMagnitude.ReadOnly = true;
			this.wTorqueMagnitude.Size = new System.Drawing.Size(100, 20);
			this.wTorqueMagnitude.TabIndex = 39;
			// 
			// wForceMagnitude
			// 
			this.wForceMagnitude.Location = new System.Drawing.Point(97, 191);
			this.wForceMagnitude.Name = "wForceMagnitude";
			this.wForceMagnitude.ReadOnly = true;
			this.wForceMagnitude.Size = new System.Drawing.Size(100, 20);
			this.wForceMagnitude.TabIndex = 38;
			// 
			// wTorqueZ
			// 
			this.wTorqueZ.Location = new System.Drawing.Point(209, 165);
			this.wTorqueZ.Name = "wTorqueZ";
			this.wTorqueZ.ReadOnly = true;
			this.wTorqueZ.Size = new System.Drawing.Size(100, 20);
			this.wTorqueZ.TabIndex = 37;
			// 
			// wTorqueY
			// 
			this.wTorqueY.Location = new System.Drawing.Point(209, 139);
			this.wTorqueY.Name = "wTorqueY";
			this.wTorqueY.ReadOnly = true;
			this.wTorqueY.Size = new System.Drawing.Size(100, 20);
			this.wTorqueY.TabIndex = 36;
			// 
			// wForceZ
			// 
			this.wForceZ.Location = new System.Drawing.Point(97, 165);
			this.wForceZ.Name = "wForceZ";
			this.wForceZ.ReadOnly = true;
			this.wForceZ.Size = new System.Drawing.Size(100, 20);
			this.wForceZ.TabIndex = 35;
			// 
			// wTorqueX
			// 
			this.wTorqueX.Location = new System.Drawing.Point(209, 113);
			this.wTorqueX.Name = "wTorqueX";
			this.wTorqueX.ReadOnly = true;
			this.wTorqueX.Size = new System.Drawing.Size(100, 20);
			this.wTorqueX.TabIndex = 34;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(8, 18);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(255, 39);
			this.label19.TabIndex = 33;
			this.label19.Text = "If you make changes to any parameters you need to \r\npress the Apply button in orde" +
				"r for the changes to be\r\ntaken into acount in the calculations below";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(16, 116);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(68, 13);
			this.label20.TabIndex = 32;
			this.label20.Text = "x-component";
			// 
			// wForceY
			// 
			this.wForceY.Location = new System.Drawing.Point(97, 139);
			this.wForceY.Name = "wForceY";
			this.wForceY.ReadOnly = true;
			this.wForceY.Size = new System.Drawing.Size(100, 20);
			this.wForceY.TabIndex = 30;
			// 
			// wForceX
			// 
			this.wForceX.Location = new System.Drawing.Point(97, 113);
			this.wForceX.Name = "wForceX";
			this.wForceX.ReadOnly = true;
			this.wForceX.Size = new System.Drawing.Size(100, 20);
			this.wForceX.TabIndex = 29;
			// 
			// bForceCalculate
			// 
			this.bForceCalculate.Location = new System.Drawing.Point(11, 77);
			this.bForceCalculate.Name = "bForceCalculate";
			this.bForceCalculate.Size = new System.Drawing.Size(75, 23);
			this.bForceCalculate.TabIndex = 28;
			this.bForceCalculate.Text = "calculate";
			this.bForceCalculate.UseVisualStyleBackColor = true;
			this.bForceCalculate.Click += new System.EventHandler(this.bForceCalculate_Click);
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
			this.statusStrip1.Size = new System.Drawing.Size(342, 22);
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
			this.buttonRename.Location = new System.Drawing.Point(273, 12);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(57, 23);
			this.buttonRename.TabIndex = 5;
			this.buttonRename.Text = "Rename";
			this.buttonRename.UseVisualStyleBackColor = true;
			this.buttonRename.Click += new System.EventHandler(this.button2_Click);
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.ForeColor = System.Drawing.Color.Maroon;
			this.label33.Location = new System.Drawing.Point(40, 101);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(215, 13);
			this.label33.TabIndex = 57;
			this.label33.Text = "Dimensions may have units. Default: meters.";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.ForeColor = System.Drawing.Color.Maroon;
			this.label32.Location = new System.Drawing.Point(40, 101);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(217, 13);
			this.label32.TabIndex = 56;
			this.label32.Text = "Coordinates may have units. Default: meters.";
			// 
			// SolenoidForm
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(342, 322);
			this.ControlBox = false;
			this.Controls.Add(this.buttonRename);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonDone);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.tabControl1);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(350, 356);
			this.MinimumSize = new System.Drawing.Size(270, 356);
			this.Name = "SolenoidForm";
			this.Text = "Solenoid name";
			this.Load += new System.EventHandler(this.SolenoidForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabSpec.ResumeLayout(false);
			this.tabSpec.PerformLayout();
			this.tabPosn.ResumeLayout(false);
			this.tabPosn.PerformLayout();
			this.tabSupp.ResumeLayout(false);
			this.tabSupp.PerformLayout();
			this.tabPageWinding.ResumeLayout(false);
			this.tabPageWinding.PerformLayout();
			this.tabLooks.ResumeLayout(false);
			this.tabLooks.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPhiMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPhiMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudNPhi)).EndInit();
			this.tabFlux.ResumeLayout(false);
			this.tabFlux.PerformLayout();
			this.tabNotes.ResumeLayout(false);
			this.tabNotes.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns the same object as _editor, widened to the base editor type so shared form code
		/// can drive it.
		/// </summary>
		public override BiotSavart.Editor.BiotObjectEditor editor()
		{
			return _editor;
		}

		/// <summary>
		/// Builds and wires all controls; nudNPhi gets its initial value of 3 before its
		/// ValueChanged handler is attached, so construction does not reach the still-null _editor.
		/// </summary>
		public SolenoidForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// buttonApply is also the form's AcceptButton, so pressing Enter runs this handler too.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			_editor.apply();
		}

		private void SolenoidForm_Load(object sender, System.EventArgs e)
		{
		}

		private void buttonDone_Click(object sender, System.EventArgs e)
		{
            _editor.done();
		}

		/// <summary>
		/// buttonCancel is the CancelButton and carries DialogResult.Cancel, so Esc also lands here
		/// before the editor closes the window.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			_editor.close();
		}

		/// <summary>
		/// Display options take effect at once through doImmediateParameterChange rather than
		/// waiting for Apply; the handlers below that make the same call follow this rule.
		/// </summary>
		private void cbDrawLPoints_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		private void cbDrawMPoints_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		private void cbVisible_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		/// <summary>
		/// Handler for the "Full circle" button beside the start and end angle boxes.
		/// </summary>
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

		/// <summary>
		/// The dialog result isn't checked; if the user cancels, the dialog's Color still holds the
		/// value preloaded from the editor, so setColor gets the current color back.
		/// </summary>
		private void bColor_Click(object sender, System.EventArgs e)
		{
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = _editor.color();
            colorDialog.ShowDialog();
            _editor.setColor(colorDialog.Color);
            colorDialog.Dispose();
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
			// The "E" format gives six decimals and a three-digit exponent, e.g. 0.00123456
			// becomes "1.234560E-003 Wb".
			textLinkedFlux.Text = _editor.conductor().findLinkedFlux().ToString("E") + " Wb";
		}

		private void bSelfInductance_Click(object sender, System.EventArgs e)
		{
			// Same formatting as the linked flux, with henries as the unit.
			textSelfInductance.Text = _editor.conductor().findSelfInductance().ToString("E") + " H";
		}

		private void wWireDiameter_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void cbSelected_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
		}

		private void comboSpecify_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The Specify choice first refreshes the dependent winding fields, then recomputes; a
			// packing change below only recomputes.
			_editor.updateWindingTagDependents();
			_editor.recalculateWinding();
		}

		private void comboPacking_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_editor.recalculateWinding();
		}

		private void bForceCalculate_Click(object sender, System.EventArgs e)
		{
			Conductor c = _editor.conductor();
			// updateForceAndTorque must run before force() and torque() are read, so the boxes
			// show values for the conductor's current state.
			c.updateForceAndTorque();
			XYZ F = c.force();
			XYZ N = c.torque();
			wForceX.Text = F.x.ToString("E");
			wForceY.Text = F.y.ToString("E");
			wForceZ.Text = F.z.ToString("E");
			// Euclidean norm of the components, e.g. F = (3, 4, 0) gives 5, shown as
			// "5.000000E+000".
			wForceMagnitude.Text = Math.Sqrt(F.x*F.x+F.y*F.y+F.z*F.z).ToString("E");
			wTorqueX.Text = N.x.ToString("E");
			wTorqueY.Text = N.y.ToString("E");
			wTorqueZ.Text = N.z.ToString("E");
			wTorqueMagnitude.Text = Math.Sqrt(N.x*N.x+N.y*N.y+N.z*N.z).ToString("E");
		}

		private void cbAutoResolution_CheckedChanged(object sender, System.EventArgs e)
		{
			_editor.doImmediateParameterChange();
			// When Auto is checked, the resolution box becomes read-only so the user cannot type
			// over it.
			wResolution.ReadOnly = cbAutoResolution.Checked;
		}

		private void wWireDiameter_TextChanged_1(object sender, System.EventArgs e)
		{
			// Fires on every keystroke in the wire diameter box, so the winding is recalculated
			// while the value is typed.
			_editor.recalculateWinding();
		}

		private void wWinding_TextChanged(object sender, System.EventArgs e)
		{
			// Also fires per keystroke, recalculating from the winding text as it changes.
			_editor.recalculateWinding();
		}

		/// <summary>
		/// Wired to buttonRename despite the handler's name.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			_editor.renameObject();
		}
	}
}
