/*
 * Drives each object's editor form in code. TestForm.edit opens the form for an object, the test
 * sets text boxes, checkboxes and grid rows through the DataTable bound to a grid, and then
 * presses Apply. Results are checked on the object and in doc.text(), the saved model format, so
 * each test shows how a form field maps to a line such as "length 60 cm". Some tests edit the
 * example file, others an object built from one-line text with its default settings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BiotSavart;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// Reads the example model afresh, so every test edits its own document.
	/// </summary>
	static BiotDoc example()
	{
		BiotDoc doc = new BiotDoc();
		doc.readFile(TestModel.examplePath());
		return doc;
	}

	static void apply(Form form)
	{
		TestForm.click(form, "Apply");
	}

	[Fact]
	public void CurrentFormChangesASupplyAndTheFieldOfItsConductors()
	{
		BiotDoc doc = TestModel.document("Current {\nsupply main 2\n}\nLoop {\nname {l}\ncurrentSupply main\nloop 5 cm 0\n}\n" +
			"Linear {\nname {axis}\npath {start 0 0 0\ngoto 0 0 1 cm\n}\n}\n");
		Linear axis = TestModel.find<Linear>(doc, "axis");
		TestModel.compute(doc);
		// This is the field at the axis start before editing, with supply main at 2 A.
		double before = axis.Bz()[0];
		CurrentForm form = TestForm.edit<CurrentForm>(doc.currentSupplyManager());
		DataTable supplies = (DataTable)form.dataGridView1.DataSource;
		Assert.Equal("main", supplies.Rows[0]["name"]);
		supplies.Rows[0]["current"] = "3";
		form.wBiasFieldZ.Text = "0.001";
		TestForm.click(form, "+");		// the way to add a supply: the grid offers no empty row
		supplies.Rows[1]["name"] = "trim";
		supplies.Rows[1]["current"] = "0.5";
		apply(form);
		Assert.Equal(3.0, doc.currentSupplyManager().currentForName("main"));
		// Supplies are written in grid order, so the row added with "+" follows main.
		Assert.Contains("supply main 3\nsupply trim 0.5\n", doc.text());
		Assert.Contains("biasFieldZ 0.001\n", doc.text());
		TestModel.compute(doc);
		// Raising main from 2 to 3 scales the loop's field by 1.5, and the bias Bz of 0.001 is
		// added on top.
		Assert.Equal(before * 1.5 + 0.001, axis.Bz()[0], 12);
	}

	[Fact]
	public void LoopFormAddsAndRemovesLoops()
	{
		BiotDoc doc = example();
		Loop loop = TestModel.find<Loop>(doc, "pickup coil");
		LoopForm form = TestForm.edit<LoopForm>(loop);
		TestForm.click(form, "+");
		DataTable loops = (DataTable)form.dataGridView1.DataSource;
		// "+" appends a row at the end of the grid. The example loop ends with three rows after
		// Apply, so it had two before.
		DataRow row = loops.Rows[loops.Rows.Count - 1];
		row["radius"] = "7 cm";
		row["altitude"] = "2 cm";
		row["winding"] = "5";
		// The CRLF line breaks typed in the notes box are saved as LF inside comment {...}.
		form.textBoxNotes.Text = "three turns\r\nnow";
		// The fractional step count 8.5 is saved as the integer 8.
		form.wFluxPhiSteps.Text = "8.5";
		apply(form);
		Assert.Equal(3, loop.loopInfoidArray().Count);
		Assert.Contains("{{7 cm} {2 cm} {5}}", doc.text());
		Assert.Contains("comment {three turns\nnow}", doc.text());
		Assert.Contains("fluxPhiSteps 8\n", doc.text());

		// "-" removes every selected row, the last one too
		form.dataGridView1.Rows[2].Selected = true;
		// Selecting rows 0 and 2 and pressing "-" leaves row 1 (5 cm radius, 1 cm altitude, 10
		// turns) as the single loop.
		form.dataGridView1.Rows[0].Selected = true;
		TestForm.click(form, "-");
		apply(form);
		Assert.Single(loop.loopInfoidArray());
		Assert.Contains("{{5 cm} {1 cm} {10}}", doc.text());
		Assert.DoesNotContain("{{5 cm} {0 cm} {10}}", doc.text());
		Assert.DoesNotContain("{{7 cm} {2 cm} {5}}", doc.text());
	}

	[Fact]
	public void SolenoidFormChangesTheLength()
	{
		BiotDoc doc = example();
		Solenoid solenoid = TestModel.find<Solenoid>(doc, "main");
		SolenoidForm form = TestForm.edit<SolenoidForm>(solenoid);
		form.wLength.Text = "60 cm";
		form.wWinding.Text = "500";		// the wire diameter follows from the winding and the length typed
		// The wire diameter box is recomputed as soon as winding and length change, before Apply.
		// The expected value is sqrt(0.02 * 0.6 / 500) = sqrt(2.4e-5), about 4.9 mm.
		Assert.Equal(Math.Sqrt(0.02 * 0.6 / 500), new Parameter(form.wWireDiameter.Text).mksValue(), 8);
		form.wFluxPhiSteps.Text = "";		// read as 0, as the other number boxes read an empty box
		apply(form);
		Assert.Equal(0.6, solenoid.length().mksValue(), 12);
		Assert.Contains("length 60 cm\n", doc.text());
	}

	[Fact]
	public void RacetrackFormChangesTheSpan()
	{
		BiotDoc doc = TestModel.document("Racetrack {\nname {r}\n}\n");
		Racetrack racetrack = TestModel.find<Racetrack>(doc, "r");
		RacetrackForm form = TestForm.edit<RacetrackForm>(racetrack);
		// A span typed without a unit is saved as typed, and positionX keeps its unit.
		form.wSpan.Text = "0.3";
		form.wPositionX.Text = "1 cm";
		apply(form);
		Assert.Contains("span 0.3\n", doc.text());
		Assert.Contains("positionX 1 cm\n", doc.text());
	}

	[Fact]
	public void RevolvedFormChangesThePath()
	{
		BiotDoc doc = TestModel.document("Revolved {\nname {r}\n}\n");
		Revolved revolved = TestModel.find<Revolved>(doc, "r");
		RevolvedForm form = TestForm.edit<RevolvedForm>(revolved);
		// The CRLF lines of the path box become LF lines inside path {...}.
		form.textBoxForPath.Text = "start 0.1 0 0\r\ngoto 0.2 0 0\r\n";
		apply(form);
		Assert.Contains("path {start 0.1 0 0\ngoto 0.2 0 0\n}", doc.text());
	}

	[Fact]
	public void WireFormChangesThePathAndTheSupply()
	{
		BiotDoc doc = example();
		Wire wire = TestModel.find<Wire>(doc, "return lead");
		WireForm form = TestForm.edit<WireForm>(wire);
		// The example wire runs from supply main. Switching it to trim gives trim's 0.5 A after
		// Apply.
		Assert.Equal("main", form.wCurrentSupply.Text);
		form.textBoxForPath.Text = "start 0 0 0\r\ngoto 0 0 1\r\n";
		form.wCurrentSupply.Text = "trim";
		apply(form);
		Assert.Equal(0.5, wire.current(), 12);
		Assert.Contains("path {start 0 0 0\ngoto 0 0 1\n}", doc.text());
		// The Visible checkbox acts on the object at once, without Apply, as cbDrawStart does for
		// the tracer below.
		form.cbVisible.Checked = false;
		Assert.False(wire.visible());
	}

	[Fact]
	public void LinearFormPlotsAnotherCurve()
	{
		BiotDoc doc = example();
		Linear axis = TestModel.find<Linear>(doc, "axis");
		LinearForm form = TestForm.edit<LinearForm>(axis);
		DataTable curves = (DataTable)form.dataGridView1.DataSource;
		// Marking Bx as included adds it to the curves, which are written as "B Bx Bz" with s as
		// the x quantity.
		foreach (DataRow row in curves.Rows)
			if ((string)row["name"] == "Bx")
				row["included"] = "True";
		form.versus.Text = "s";
		form.textBoxMacro.Text = "f = Bz * 2";
		apply(form);
		Assert.Contains("plot B Bx Bz vs s\n", doc.text());
		Assert.Contains("script {f = Bz * 2}\n", doc.text());
	}

	[Fact]
	public void PlanarFormChangesTheGrid()
	{
		BiotDoc doc = TestModel.document("Planar {\nname {p}\n}\n");
		Planar planar = TestModel.find<Planar>(doc, "p");
		PlanarForm form = TestForm.edit<PlanarForm>(planar);
		// nu = 7 times the default nv of 10 gives 70 probe points.
		form.wProbeNU.Text = "7";
		form.wProbeVZ.Text = "2 cm";
		apply(form);
		Assert.Equal(7 * 10, planar.numberOfPoints());
		Assert.Contains("grid 7 10\n", doc.text());
		Assert.Contains("vZ 2 cm\n", doc.text());
	}

	[Fact]
	public void VolumetricFormChangesTheBox()
	{
		BiotDoc doc = TestModel.document("Volumetric {\nname {v}\n}\n");
		Volumetric volumetric = TestModel.find<Volumetric>(doc, "v");
		VolumetricForm form = TestForm.edit<VolumetricForm>(volumetric);
		// nx = 3 times the default ny = nz = 5 gives 75 probe points.
		form.wProbeNX.Text = "3";
		form.wSizeX.Text = "4 cm";
		apply(form);
		Assert.Equal(3 * 5 * 5, volumetric.numberOfPoints());
		Assert.Contains("sizeX 4 cm\n", doc.text());
	}

	[Fact]
	public void TracerFormChangesTheStep()
	{
		BiotDoc doc = TestModel.document("Tracer {\nname {t}\n}\n");
		Tracer tracer = TestModel.find<Tracer>(doc, "t");
		TracerForm form = TestForm.edit<TracerForm>(tracer);
		form.wStepSize.Text = "0.02";
		form.cbDrawStart.Checked = false;
		Assert.False(tracer._drawPoint);
		apply(form);
		Assert.Contains("stepSize 0.02\n", doc.text());
		Assert.Contains("drawPoint 0\n", doc.text());
	}
}
