/*
 * Connects one Loop conductor to its own LoopForm window. The constructor creates and shows the
 * form, then fills its controls from the loop. parametersDownloadToForm copies loop values into
 * the controls, and parametersUploadToObject writes the controls back to the loop. The loop's rows
 * of radius, altitude and winding travel through a three-column string DataTable bound to the
 * grid. The paired accessors each read or write a single control, and numeric text boxes are
 * parsed with CMath.atof. close unlinks the form before the base class closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace BiotSavart.Editor
{
	#region LoopInfoidStrings
	/// <summary>
	/// Keeps the three loop row values as text, under the same names as the grid columns.
	/// </summary>
	public class LoopInfoidStrings
	{
		public string radius, altitude, winding;
		public LoopInfoidStrings() { }
	};
	#endregion

	#region LoopEditor
	public sealed class LoopEditor : ConductorEditor
	{
		#region Fields
		private Loop _loop;                          // reference to object
		private LoopForm _form;                               // my form
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// _loop must be set before makeForm runs, because makeForm downloads the loop's values
		/// into the new form.
		/// </summary>
		public LoopEditor(Loop loop) : base(loop)
		{
			_loop = loop;
			makeForm();
		}
		~LoopEditor() { _loop = null; }
		#endregion

		#region Form
		/// <summary>
		/// Makes the form an MDI child of the main window and hands it this editor, so the form can
		/// call back.
		/// </summary>
		public override void makeForm()
		{
			_form = new LoopForm();
			_form.MdiParent = MainWindow.mainWindow;
			// cmd
			_form._editor = this;
			// on-demand
			_form.Show();
			// The download runs after Show, so the controls already exist. The inherited flag then
			// records that the form holds the loop's values.
			parametersDownloadToForm();
			_parametersDownloadedToForm = true;
		}
		public override Form form()
		{
			return _form;
		}
		public override void showForm()
		{
			_form.Activate();
		}
		/// <summary>
		/// Clearing the form's editor link first stops the closing form from calling back into this
		/// editor. After this, _form is null, so any form accessor would throw a
		/// NullReferenceException.
		/// </summary>
		public override void close()
		{
			_form._editor = null;
			_form.Close();
			_form = null;
			base.close();
		}
		#endregion

		#region Using LoopInfoid
		/// <summary>
		/// Builds one row per LoopInfoid, in list order, and stores each value as its ToString
		/// text. The columns are added without a type, so they default to string. An empty list
		/// gives a table with columns and no rows.
		/// </summary>
		public DataTable dataTableForLoopInfoidArray(List<LoopInfoid> loopInfoidArray)
		{
			DataTable table = new DataTable();
			table.Columns.Add("radius");
			table.Columns.Add("altitude");
			table.Columns.Add("winding");
			foreach (LoopInfoid loopInfoid in loopInfoidArray)
			{
				DataRow row = table.NewRow();
				row["radius"] = loopInfoid.radius().ToString();
				row["altitude"] = loopInfoid.altitude().ToString();
				row["winding"] = loopInfoid.winding().ToString();
				table.Rows.Add(row);
			}
			return table;
		}
		/// <summary>
		/// Rebuilds the rows in table order. Radius and altitude are parsed into Parameter objects,
		/// and winding is parsed to a double with CMath.atof.
		/// </summary>
		public List<LoopInfoid> loopInfoidArrayForDataTable(DataTable loopDataTable)
		{
			List<LoopInfoid> loopInfoidArray = new List<LoopInfoid>();
			foreach (DataRow row in loopDataTable.Rows)
			{
				LoopInfoid loopInfoid = new LoopInfoid();
				object O1 = row["radius"], O2 = row["altitude"], O3 = row["winding"];
				// Blank cells hold DBNull rather than a string, so an incomplete row, such as the
				// grid's empty new row, is skipped instead of being added with missing values.
				if ( O1 is string && O2 is string && O3 is string)
				{
					loopInfoid.setRadius(new Parameter((string)row["radius"]));
					loopInfoid.setAltitude(new Parameter((string)row["altitude"]));
					loopInfoid.setWinding(CMath.atof((string)row["winding"]));
					loopInfoidArray.Add(loopInfoid);
				}
			}
			return loopInfoidArray;
		}
		#endregion
		#region Parameters
		/// <summary>
		/// The base class fills the fields common to all conductors first, then the loop-specific
		/// controls are filled.
		/// </summary>
		public override void parametersDownloadToForm()
		{
			base.parametersDownloadToForm();
			nPhi(_loop.nPhi());
			phiMin(_loop.phi0());
			phiMax(_loop.phi1());
			nZeta(_loop.nZeta());
			loopData(dataTableForLoopInfoidArray(_loop.loopInfoidArray()));
			paraxialEnabled(_loop.paraxialEnabled());
			paraxialR(_loop.paraxialR());
			fluxPhiSteps(_loop.fluxPhiSteps());
		}
		/// <summary>
		/// Mirrors the download. The loop's row array is replaced entirely by what the grid now
		/// shows.
		/// </summary>
		public override void parametersUploadToObject()
		{
			base.parametersUploadToObject();
			_loop.setNPhi(nPhi());
			_loop.setPhi0(phiMin());
			_loop.setPhi1(phiMax());
			_loop.setNZeta(nZeta());
			_loop.setLoopInfoidArray(loopInfoidArrayForDataTable(loopData()));
			_loop.setParaxialEnabled(paraxialEnabled());
			_loop.setParaxialR(paraxialR());
			_loop.setFluxPhiSteps(fluxPhiSteps());
		}
		/// <summary>
		/// Pushes only the angular range and the two step counts. The loop table, the paraxial
		/// settings and the flux steps reach the loop only through parametersUploadToObject.
		/// </summary>
		protected override void immediateParametersUploadToObject()
		{
			base.immediateParametersUploadToObject();
			_loop.setNPhi(nPhi());
			_loop.setPhi0(phiMin());
			_loop.setPhi1(phiMax());
			_loop.setNZeta(nZeta());
		}
		#endregion
		#region IBCommand Methods
		/// <summary>
		/// Changes only the form, setting the range from 0 to 360. The loop receives the new range
		/// on the next upload.
		/// </summary>
		public void fullCircle()
		{
			phiMin(0);
			phiMax(360);
		}
		#endregion
		#region Form Accessing Methods
		public override void objectType(string s)
		{
			_form.labelType.Text = s;
		}
		public override void objectName(string s)
		{
			_form.Text = s;
		}
		public override bool visible()
		{
			return _form.cbVisible.Checked;
		}
		public override void visible(bool newValue)
		{
			_form.cbVisible.Checked = newValue;
		}
		public override bool selected()
		{
			return _form.cbSelected.Checked;
		}
		public override void selected(bool newValue)
		{
			_form.cbSelected.Checked = newValue;
		}
		public override string positionX()
		{
			return _form.wPositionX.Text;
		}
		public override void positionX(string newValue)
		{
			_form.wPositionX.Text = newValue;
		}
		public override string positionY()
		{
			return _form.wPositionY.Text;
		}
		public override void positionY(string newValue)
		{
			_form.wPositionY.Text = newValue;
		}
		public override string positionZ()
		{
			return _form.wPositionZ.Text;
		}
		public override void positionZ(string newValue)
		{
			_form.wPositionZ.Text = newValue;
		}
		/// <summary>
		/// The Euler angle accessors parse the text with CMath.atof and write values back with
		/// ToString.
		/// </summary>
		public override double eulerPhi()
		{
			return CMath.atof(_form.wEulerPhi.Text);
		}
		public override void eulerPhi(double newValue)
		{
			_form.wEulerPhi.Text = newValue.ToString();
		}
		public override double eulerTheta()
		{
			return CMath.atof(_form.wEulerTheta.Text);
		}
		public override void eulerTheta(double newValue)
		{
			_form.wEulerTheta.Text = newValue.ToString();
		}
		public override double eulerPsi()
		{
			return CMath.atof(_form.wEulerPsi.Text);
		}
		public override void eulerPsi(double newValue)
		{
			_form.wEulerPsi.Text = newValue.ToString();
		}
		public override string notes()
		{
			// form is in windows mode; convert to unix mode
			return StringUtilities.convertToUnix(_form.textBoxNotes.Text);
		}
		public override void notes(string newValue)
		{
			// form is in windows mode; convert to windows mode
			_form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
		}
		public override bool drawLPoints()
		{
			return _form.cbDrawLPoints.Checked;
		}
		public override void drawLPoints(bool newValue)
		{
			_form.cbDrawLPoints.Checked = newValue;
		}
		public override bool drawMPoints()
		{
			return _form.cbDrawMPoints.Checked;
		}
		public override void drawMPoints(bool newValue)
		{
			_form.cbDrawMPoints.Checked = newValue;
		}
		public override bool drawFilamentary()
		{
			return _form.cbFilamentary.Checked;
		}
		public override void drawFilamentary(bool newValue)
		{
			_form.cbFilamentary.Checked = newValue;
		}
		/// <summary>
		/// No control exists for this setting, so reads always give false and writes are discarded.
		/// </summary>
		public override bool drawElements()
		{
			return false;
		}
		public override void drawElements(bool newValue)
		{
		}
		public override string currentSupply()
		{
			return _form.wCurrentSupply.Text;
		}
		public override void currentSupply(string newValue)
		{
			_form.wCurrentSupply.Text = newValue;
		}
		public override double currentScale()
		{
			return CMath.atof(_form.wCurrentScale.Text);
		}
		public override void currentScale(double newValue)
		{
			_form.wCurrentScale.Text = newValue.ToString();
		}
		/// <summary>
		/// Builds a new Parameter from the text on every read.
		/// </summary>
		public override Parameter wireDiameter()
		{
			return new Parameter(_form.wWireDiameter.Text);
		}
		public override void wireDiameter(Parameter newValue)
		{
			_form.wWireDiameter.Text = newValue.ToString();
		}
		/// <summary>
		/// Winding is stored per row in the loop table, so this single-value pair returns 0 and
		/// ignores any value it is given.
		/// </summary>
		public override double winding()
		{
			return 0; // loop knows however
		}
		public override void winding(double newValue)
		{
			// n/a
		}
		public bool paraxialEnabled()
		{
			return _form.cbParaxialEnabled.Checked;
		}
		public void paraxialEnabled(bool newValue)
		{
			_form.cbParaxialEnabled.Checked = newValue;
		}
		public Parameter paraxialR()
		{
			return new Parameter(_form.wParaxialR.Text);
		}
		public void paraxialR(Parameter newValue)
		{
			_form.wParaxialR.Text = newValue.ToString();
		}
		/// <summary>
		/// Casting the decimal to int truncates it, so 12.7 gives 12. Setting a NumericUpDown value
		/// outside its Minimum..Maximum range throws ArgumentOutOfRangeException, and the same
		/// applies to the phi and nZeta setters.
		/// </summary>
		public int nPhi()
		{
			return (int)(_form.nudNPhi.Value);
		}
		public void nPhi(int newValue)
		{
			_form.nudNPhi.Value = (decimal)newValue;
		}
		public double phiMin()
		{
			return (double)_form.nudPhiMin.Value;
		}
		/// <summary>
		/// Converting the double to decimal throws OverflowException for values outside the decimal
		/// range or for NaN.
		/// </summary>
		public void phiMin(double newValue)
		{
			_form.nudPhiMin.Value = (decimal)newValue;
		}
		public double phiMax()
		{
			return (double)_form.nudPhiMax.Value;
		}
		public void phiMax(double newValue)
		{
			_form.nudPhiMax.Value = (decimal)newValue;
		}
		public int nZeta()
		{
			return (int)_form.wNZeta.Value;
		}
		public void nZeta(int newValue)
		{
			_form.wNZeta.Value = (decimal)newValue;
		}
		/// <summary>
		/// Returns the table the grid shows now, through the inherited shownTable, including any
		/// edits the user has made.
		/// </summary>
		public DataTable loopData()
		{
			return shownTable(_form.dataGridView1);
		}
		/// <summary>
		/// Binding a new table replaces the grid's whole contents.
		/// </summary>
		public void loopData(System.Data.DataTable newValue)
		{
			_form.dataGridView1.DataSource = newValue;
		}
		/// <summary>
		/// The text is parsed as a double and then truncated toward zero, so "7.9" gives 7.
		/// </summary>
		public int fluxPhiSteps()
		{
			return (int)CMath.atof(_form.wFluxPhiSteps.Text);
		}
		public void fluxPhiSteps(int newValue)
		{
			_form.wFluxPhiSteps.Text = newValue.ToString();
		}
		#endregion
	}
	#endregion

}
