/*
 * Builds models from model text or the example file, computes their probes and checks fields,
 * currents and file handling against closed-form physics. Most tests parse text with
 * TestModel.document, run TestModel.compute, look up conductors and probes by name with
 * TestModel.find, and then read per-point arrays such as Bz(), which are indexed like
 * probePoint(). The window test also checks that MainWindow shares its model with its OpenGL view.
 * It also checks that opening a file leaves the document unchanged.
 */
using System;
using System.IO;
using BiotSavart;
using Xunit;

public class DocumentTests
{
	const double MU0 = TestModel.MU0;

	[Fact]
	public void MainWindowOpensTheExampleModel()
	{
		MainWindow window = new MainWindow(TestModel.examplePath());
		BiotDoc doc = window.biotDoc();
		Assert.Equal("supplies", doc.currentSupplyManager().name());
		Assert.NotNull(TestModel.find<Solenoid>(doc, "main"));
		Assert.NotNull(TestModel.find<Loop>(doc, "pickup coil"));
		Assert.NotNull(TestModel.find<Wire>(doc, "return lead"));
		// The example file's axis probe is expected to hold 81 points, and other tests index its
		// middle at 40.
		Assert.Equal(81, TestModel.find<Linear>(doc, "axis").numberOfPoints());
		Assert.Same(doc.biotModel(), window.openGLView().model());
		Assert.False(doc.changed());
		window.Dispose();
	}

	[Fact]
	public void LoopOnItsAxis()
	{
		BiotDoc doc = TestModel.document("Loop {\nname {l}\ncurrent 3\nloop 5 cm 0\n}\n" +
			"Linear {\nname {p}\npath {start 0 0 -10 cm\nresolution 1 cm\ngoto 0 0 10 cm\n}\nplot Bz vs z\n}\n");
		TestModel.compute(doc);
		Linear p = TestModel.find<Linear>(doc, "p");
		for (int i = 0; i < p.numberOfPoints(); i++)
		{
			double z = p.probePoint()[i].z, a = 0.05;
			Assert.Equal(MU0 * 3 * a * a / (2 * Math.Pow(a * a + z * z, 1.5)), p.Bz()[i], 9);
			Assert.Equal(0.0, p.Bx()[i], 12);
		}
	}

	[Fact]
	public void CentreOfALongSolenoid()
	{
		// The formula is the centre field of a finite solenoid, with R taken as the mean winding
		// radius of 10.1 cm. With n = 500 turns/m, I = 2 and L = 2, the factor L / sqrt(L^2 +
		// 4R^2) is 2 / 2.0102, about 0.995.
		BiotDoc doc = TestModel.document("Solenoid {\nname {s}\ninnerRadius 10 cm\nouterRadius 10.2 cm\nlength 2 m\nresolution 5 mm\nwinding 1000\ncurrent 2\n}\n" +
			"Linear {\nname {p}\npath {start 0 0 0\ngoto 0 0 1 cm\n}\n}\n");
		TestModel.compute(doc);
		double n = 1000 / 2.0, I = 2, L = 2, R = 0.101;
		Assert.Equal(1.0, TestModel.find<Linear>(doc, "p").Bz()[0] / (MU0 * n * I * L / Math.Sqrt(L * L + 4 * R * R)), 4);
	}

	[Fact]
	public void ModelTextReadsTheSameInACommaCulture()
	{
		// The thread culture is saved here so that the finally block restores it. de-DE writes
		// decimals with a comma, so these checks pass only if the model reader parses numbers
		// independently of that culture.
		System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			CentreOfALongSolenoid();
			BiotDoc doc = TestModel.document("Linear {\nname {p}\npath {start 0 0 0\ngoto 0 0 0.5\n}\nscript {f = z * 0.5}\n}\n");
			TestModel.compute(doc);
			double[] Ax, Ay, Az, A, Bx, By, Bz, B, f;
			TestModel.find<Linear>(doc, "p").getResults(out Ax, out Ay, out Az, out A, out Bx, out By, out Bz, out B, out f);
			// The path has no resolution, so index 1 is the goto point at z = 0.5 and the script
			// gives 0.5 * 0.5 = 0.25.
			Assert.Equal(0.25, f[1], 12);
		}
		finally
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void LongStraightWire()
	{
		// The wire runs from -100 to 100 on z, so at r of 1 to 3 cm it is compared with the
		// infinite-wire field mu0 I / (2 pi r), which is 1e-4 T at 1 cm for I = 5.
		BiotDoc doc = TestModel.document("Wire {\nname {w}\ncurrent 5\npath {start 0 0 -100\ngoto 0 0 100\n}\n}\n" +
			"Linear {\nname {p}\npath {start 1 cm 0 0\ngoto 3 cm 0 0\n}\n}\n");
		TestModel.compute(doc);
		Linear p = TestModel.find<Linear>(doc, "p");
		for (int i = 0; i < p.numberOfPoints(); i++)
		{
			double r = p.probePoint()[i].x;
			// Current along +z gives a field along +y on the +x axis, so By carries the whole
			// field and Bx is zero.
			Assert.Equal(1.0, p.By()[i] / (MU0 * 5 / (2 * Math.PI * r)), 6);
			Assert.Equal(0.0, p.Bx()[i], 12);
		}
	}

	[Fact]
	public void MovedAndTurnedLoopTurnsItsField()
	{
		// object z turned by eulerPhi 30 and eulerTheta 90 points along (sin 30, -cos 30, 0) in the lab
		double a = 0.05, d = 0.03;
		XYZ axis = XYZ.Make(0.5, -Math.Sqrt(3) / 2, 0), centre = XYZ.Make(0.1, 0.2, -0.3);
		BiotDoc doc = TestModel.document("Loop {\nname {l}\nloop 5 cm 0\npositionX 10 cm\npositionY 20 cm\npositionZ -30 cm\n" +
			"eulerPhi 30\neulerTheta 90\n}\n" +
			string.Format(System.Globalization.CultureInfo.CurrentCulture, "Linear {{\nname {{p}}\npath {{start {0} {1} {2}\ngoto {3} {4} {5}\n}}\n}}\n",
				centre.x, centre.y, centre.z, centre.x + d * axis.x, centre.y + d * axis.y, centre.z + d * axis.z));
		TestModel.compute(doc);
		Linear p = TestModel.find<Linear>(doc, "p");
		// The loop has no current line, and these expected magnitudes are for 1 A: mu0/(2a) at the
		// centre and the off-centre axis formula at d = 3 cm. The turned axis lies in the xy
		// plane, so Bz must vanish.
		double[] along = { MU0 / (2 * a), MU0 * a * a / (2 * Math.Pow(a * a + d * d, 1.5)) };
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(along[i] * axis.x, p.Bx()[i], 10);
			Assert.Equal(along[i] * axis.y, p.By()[i], 10);
			Assert.Equal(0.0, p.Bz()[i], 10);
		}
	}

	[Fact]
	public void ConductorsTakeTheCurrentOfTheirSupply()
	{
		BiotDoc doc = TestModel.document("Current {\nsupply main 2.5\n}\n" +
			"Loop {\nname {named}\ncurrentSupply main\ncurrentScale 3\nloop 1 0\n}\n" +
			"Loop {\nname {default}\ncurrent 4\nloop 1 0\n}\n" +
			"Loop {\nname {unknown}\ncurrentSupply spare\nloop 1 0\n}\n");
		// For "named", supply 2.5 times currentScale 3 gives 7.5. "default" has no supply and
		// keeps its own current of 4. "unknown" names a supply absent from the Current block and
		// gets 0.
		Assert.Equal(7.5, TestModel.find<Loop>(doc, "named").current(), 12);
		Assert.Equal(4.0, TestModel.find<Loop>(doc, "default").current(), 12);
		Assert.Equal(0.0, TestModel.find<Loop>(doc, "unknown").current(), 12);
	}

	[Fact]
	public void BiasFieldIsAddedAtEveryProbePoint()
	{
		// There are no conductors, so the probe sees only the bias (1, 0, -2) mT, and |B| = sqrt(1
		// + 4) mT.
		BiotDoc doc = TestModel.document("Current {\nbiasFieldX 0.001\nbiasFieldZ -0.002\n}\n" +
			"Linear {\nname {p}\npath {start 0 0 0\ngoto 1 0 0\n}\n}\n");
		TestModel.compute(doc);
		Linear p = TestModel.find<Linear>(doc, "p");
		Assert.Equal(0.001, p.Bx()[1], 15);
		Assert.Equal(-0.002, p.Bz()[1], 15);
		Assert.Equal(Math.Sqrt(5) * 0.001, p.B()[1], 15);
	}

	[Fact]
	public void SavedDocumentReadsBackToTheSameText()
	{
		BiotDoc doc = new BiotDoc();
		doc.readFile(TestModel.examplePath());
		// Hiding a conductor before saving shows that visibility is written to the file and read
		// back.
		TestModel.find<Loop>(doc, "pickup coil").setVisible(false);
		string file = System.IO.Path.GetTempFileName();
		doc.writeFile(file);
		BiotDoc again = new BiotDoc();
		again.readFile(file);
		// Equal text() for the saved and the reread document shows the write/read round trip loses
		// nothing.
		Assert.Equal(doc.text(), again.text());
		Assert.False(TestModel.find<Loop>(again, "pickup coil").visible());
		File.Delete(file);
	}

	[Fact]
	public void UnknownTypesAndCommentsAreSkipped()
	{
		// The ';' line and the Magnet block add no objects, so the count of 2 is the Loop plus one
		// object the document holds besides it.
		BiotDoc doc = TestModel.document("; a comment\nMagnet {\nname {m}\n}\n\nLoop {\nname {l}\n}\n");
		Assert.Equal(2, doc.objects().Count);
		Assert.NotNull(TestModel.find<Loop>(doc, "l"));
	}
}
