/*
 * Computes probes in a shown MainWindow and checks what their plot windows and 3-D drawings show
 * against the field of a straight wire carrying 10 A along z. Linear and planar plots are read
 * through their views' point of interest and feedback dictionary. Volumetric level sets are
 * captured with OpenGL feedback mode by drawnPolygonVertices, which MainWindowTests also uses for
 * a loop. Two tests need no window: one follows a field line around the wire, and one checks
 * Linear macros whose result f is read with getResults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BiotSavart;
using Tao.OpenGl;
using Xunit;

public class ProbeTests
{
	const double MU0 = TestModel.MU0;
	/// <summary>
	/// The wire runs from -2 to 2 on z with 10 A, so near its middle B = 2e-6 / r, which is 1e-4 T
	/// at 2 cm.
	/// </summary>
	const string wire = "Wire {\nname {w}\ncurrent 10\npath {start 0 0 -2\ngoto 0 0 2\n}\n}\n";

	/// <summary>
	/// Returns the first MDI child of type T, or null when the compute opened none.
	/// </summary>
	static T plotWindow<T>(MainWindow window) where T : Form
	{
		foreach (Form f in window.MdiChildren)
			if (f is T)
				return (T)f;
		return null;
	}

	[Fact]
	public void LinearPlotShowsTheComputedCurvesWithAPointOfInterest()
	{
		using (MainWindow window = TestModel.shownWindow(wire +
			"Linear {\nname {p}\npath {start 2 0 -5 cm\nresolution 1 cm\ngoto 2 0 5 cm\n}\nplot By B vs z\n}\n"))
		{
			Linear p = TestModel.find<Linear>(window.biotDoc(), "p");
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			TestModel.computed(window.biotDoc());
			LinearPlotFormPOI plot = plotWindow<LinearPlotFormPOI>(window);
			Assert.Equal("[p]", plot.Text);
			plot.view.Refresh();
			Application.DoEvents();

			// the plotted range covers the probe, and a click finds the curve and its point
			Assert.True((double)plot.view.feedbackDictionary()["xMin"] <= -0.05);
			Assert.True((double)plot.view.feedbackDictionary()["xMax"] >= 0.05);
			// A left click at pixel (2, 2) and key code 39 (Keys.Right) move the point of interest
			// onto a curve. Its description starts "z = <z>," and ends with the value, both in E
			// format.
			plot.view.selectMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			plot.view.keyDown(39);
			string poi = plot.view.pointOfInterestDescription();
			Assert.StartsWith("z = ", poi);
			// Finds the probe point whose z, formatted the same way, opens the description, so the
			// value can be checked against By or B at that index.
			int i = Array.IndexOf(p.probePoint(), Array.Find(p.probePoint(), q => poi.StartsWith("z = " + q.z.ToString("E") + ",")));
			Assert.True(i > 0);
			Assert.True(poi.EndsWith(p.By()[i].ToString("E")) || poi.EndsWith(p.B()[i].ToString("E")));
			// The unit in "start 2 0 -5 cm" applies to all three coordinates, so the probe runs at
			// x = 2 cm, where B = 1e-4 T.
			Assert.Equal(MU0 * 10 / (2 * Math.PI * 0.02), p.B()[i], 7);

			// the probe's graphics range: its editor takes the plot's range, and the plot keeps it, also after Cancel
			plot.view.setMouseMode(ZoomView.kMouseModeZoom);
			ToolStrip tools = (ToolStrip)plot.Controls.Find("toolStrip1", true)[0];
			double shownMax = (double)plot.view.feedbackDictionary()["yMax"];
			tools.Items["bGraphicsRange"].PerformClick();
			LinearForm form = (LinearForm)p.editor().form();
			Assert.False(form.cbXAutoScale.Checked);
			Assert.Equal(plot.view.feedbackDictionary()["xMax"].ToString(), form.wXMax.Text);
			TestForm.click(form, "Cancel");
			plot.view.Refresh();
			Application.DoEvents();
			Assert.Equal(shownMax, (double)plot.view.feedbackDictionary()["yMax"], 12);
			Assert.Equal(shownMax, p.getYMax(), 12);
			p.edit();

			// sync: the probe is selected in the 3-D view
			tools.Items["bSync"].PerformClick();
			Assert.True(p.selected());
		}
	}

	[Fact]
	public void PlanarWindowGivesTheFieldBetweenGridNodes()
	{
		using (MainWindow window = TestModel.shownWindow(wire +
			"Planar {\nname {p}\nstart 1 0 -1 cm\nu 4 0 0 cm\nv 0 0 2 cm\ngrid 41 5\nplot B\napartWindow 1\ncontour 0.00001\n}\n"))
		{
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			TestModel.computed(window.biotDoc());
			PlanarPlotForm plot = plotWindow<PlanarPlotForm>(window);
			Assert.Equal("[p]", plot.Text);
			plot.view.Refresh();
			Application.DoEvents();
			NSPoint p;
			p.x = 0.01234;		// between the nodes at 1 mm steps: r = 1 cm + u
			p.y = 0.0067;
			plot.view.updatePointOfInterestFromUserPosition(p, false);
			// The field value follows the third '=' of the description. At u = 1.234 cm the
			// distance from the wire is 2.234 cm.
			double b = double.Parse(plot.view.pointOfInterestDescription().Split('=')[3]);
			Assert.Equal(1.0, b / (MU0 * 10 / (2 * Math.PI * 0.02234)), 3);
			// Passing true snaps to the nearest contour level, a multiple of 1e-5 above contourMin
			// that lies within half a step of b.
			plot.view.updatePointOfInterestFromUserPosition(p, true);
			string nearest = plot.view.pointOfInterestDescription();
			double level = double.Parse(nearest.Split('=')[3].Replace("(nearest)", ""));
			Planar planar = TestModel.find<Planar>(window.biotDoc(), "p");
			Assert.Equal(0.0, Math.IEEERemainder(level - planar.contourMin(), 0.00001), 9);
			Assert.True(Math.Abs(level - b) <= 0.000005);
		}
	}

	// the vertices of the polygons that an entity draws, in lab coordinates, read back through OpenGL's feedback
	internal static List<XYZ> drawnPolygonVertices(MainWindow window, BiotEntity entity, double halfSize)
	{
		window.openGLView().MakeCurrent();
		float[] buffer = new float[1 << 22];
		// Feedback mode records transformed vertices instead of drawing them. The buffer stays
		// pinned so OpenGL can write into it until glRenderMode returns the number of floats used.
		GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
		Gl.glFeedbackBuffer(buffer.Length, Gl.GL_3D, pin.AddrOfPinnedObject());
		Gl.glRenderMode(Gl.GL_FEEDBACK);
		// A 1000-pixel viewport with an orthographic cube of +/-halfSize maps x to (x/halfSize +
		// 1) * 500, which the loop below inverts. Depth maps to [0, 1] with z reversed.
		Gl.glViewport(0, 0, 1000, 1000);
		Gl.glMatrixMode(Gl.GL_PROJECTION);
		Gl.glLoadIdentity();
		Gl.glOrtho(-halfSize, halfSize, -halfSize, halfSize, -halfSize, halfSize);
		Gl.glMatrixMode(Gl.GL_MODELVIEW);
		Gl.glLoadIdentity();
		entity.drawUsingOpenGL();
		int n = Gl.glRenderMode(Gl.GL_RENDER);
		pin.Free();
		List<XYZ> vertices = new List<XYZ>();
		for (int i = 0; i < n; )
		{
			// Every record opens with a token. A polygon token is followed by its vertex count, a
			// pass-through carries one value, a point has one vertex, and other tokens are read as
			// two. GL_3D vertices take three floats, and only polygon vertices are kept.
			int token = (int)buffer[i++];
			int count = (token == Gl.GL_POLYGON_TOKEN) ? (int)buffer[i++] : (token == Gl.GL_PASS_THROUGH_TOKEN) ? 0 :
				(token == Gl.GL_POINT_TOKEN) ? 1 : 2;
			if (token == Gl.GL_PASS_THROUGH_TOKEN)
				i++;
			for (int k = 0; k < count; k++, i += 3)
				if (token == Gl.GL_POLYGON_TOKEN)
					vertices.Add(XYZ.Make((buffer[i] / 500.0 - 1) * halfSize, (buffer[i + 1] / 500.0 - 1) * halfSize,
						-(2 * buffer[i + 2] - 1) * halfSize));
		}
		return vertices;
	}

	[Fact]
	public void LevelSurfaceOfBAroundAWireLiesWhereBHasItsValue()
	{
		// The level set sits where B takes its value at r0 = 3 cm, 2e-7 * 10 / 0.03, about 6.67e-5
		// T, so its vertices must lie about 3 cm from the wire.
		double r0 = 0.03, level = MU0 * 10 / (2 * Math.PI * r0);
		using (MainWindow window = TestModel.shownWindow(wire + "Volumetric {\nname {v}\ngrid 31 31 3\nsizeX 10 cm\nsizeY 10 cm\n" +
			"sizeZ 1 cm\ndrawGrid 0\ndrawFrame 0\ndrawLevelSet\nplot B\nlevelSetValue " + level.ToString("R") + "\n}\n"))
		{
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			TestModel.computed(window.biotDoc());
			List<XYZ> vertices = drawnPolygonVertices(window, TestModel.find<Volumetric>(window.biotDoc(), "v"), 0.1);
			Assert.True(vertices.Count > 100);
			foreach (XYZ v in vertices)
				Assert.Equal(1.0, Math.Sqrt(v.x * v.x + v.y * v.y) / r0, 1);

			// the box, 10 cm wide in a view 20 cm and 1000 pixels wide, spans the middle half of the window
			Extents e = TestModel.find<Volumetric>(window.biotDoc(), "v").windowExtents();
			// The box edge at -5 cm maps to (-0.05/0.1 + 1) * 500 = 250, and the edge at +5 cm
			// maps to 750.
			Assert.Equal(250.0, e.xMin, 6);
			Assert.Equal(750.0, e.yMax, 6);
		}
	}

	[Fact]
	public void FieldLineAroundAWireKeepsItsDistance()
	{
		// Starting at x = 2 cm with 2 mm steps over a 0.1 m path gives 50 steps plus the start, 51
		// points, each on the 2 cm circle in z = 0.
		BiotDoc doc = TestModel.document(wire + "Tracer {\nname {t}\npositionX 2 cm\nstepSize 0.002\npathLength 0.1\n}\n");
		TestModel.compute(doc);
		string[] lines = TestModel.find<Tracer>(doc, "t").extraResults().Split('\n');
		Assert.Equal("trajectory for field line 0", lines[1]);
		int points = 0;
		for (int i = 2; i < lines.Length && lines[i].Trim() != ""; i++, points++)
		{
			string[] xyz = lines[i].Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			double x = double.Parse(xyz[0]), y = double.Parse(xyz[1]), z = double.Parse(xyz[2]);
			Assert.Equal(0.02, Math.Sqrt(x * x + y * y), 5);
			Assert.Equal(0.0, z, 6);
		}
		Assert.Equal(51, points);
	}

	[Fact]
	public void MacroWithBlanksComputesFAndABadMacroGivesNone()
	{
		BiotDoc doc = TestModel.document("Loop {\nname {l}\nloop 5 cm 0\n}\n" +
			"Linear {\nname {p}\npath {start 0 0 1 cm\ngoto 0 0 3 cm\n}\nplot f\nscript {f = Bz * 2}\n}\n");
		Linear p = TestModel.find<Linear>(doc, "p");
		TestModel.compute(doc);
		double[] Ax, Ay, Az, A, Bx, By, Bz, B, f;
		p.getResults(out Ax, out Ay, out Az, out A, out Bx, out By, out Bz, out B, out f);
		Assert.Equal(2 * Bz[0], f[0], 15);
		Assert.Equal(2 * Bz[1], f[1], 15);

		// an error leaves f empty: not the last variable of the workspace (dBzdz)
		p.setMacro("f = Bz * )");
		// doPlotAction reruns the macro on the computed results. The syntax error leaves f all
		// zeros, while dBzdz keeps its values.
		p.doPlotAction(this);
		p.getResults(out Ax, out Ay, out Az, out A, out Bx, out By, out Bz, out B, out f);
		Assert.NotEqual(0.0, p.dBzdz()[1]);
		Assert.All(f, v => Assert.Equal(0.0, v));
	}

	[Fact]
	public void MacroSubscriptsPickPointsOfAQuantity()
	{
		// The points run from z = 100 to 119 in steps of 1, 20 points, so z[9] = 109 and (z*2)[9]
		// = 218.
		BiotDoc doc = TestModel.document("Linear {\nname {p}\npath {start 0 0 100\nresolution 1\ngoto 0 0 119\n}\nplot f\n}\n");
		Linear p = TestModel.find<Linear>(doc, "p");
		TestModel.compute(doc);
		string[] macros = { "f = z[9]", "f = z[0 9 19]", "f = (z*2)[9]" };
		double[][] expected = { new double[] { 109 }, new double[] { 100, 109, 119 }, new double[] { 218 } };
		for (int m = 0; m < macros.Length; m++)
		{
			p.setMacro(macros[m]);
			p.doPlotAction(this);
			double[] Ax, Ay, Az, A, Bx, By, Bz, B, f;
			p.getResults(out Ax, out Ay, out Az, out A, out Bx, out By, out Bz, out B, out f);
			// A subscripted result shorter than the probe repeats across its 20 points, f[i] =
			// expected[i mod length]: for three picks, f[3] is 100 again.
			Assert.Equal(20, f.Length);
			for (int i = 0; i < f.Length; i++)
				Assert.Equal(expected[m][i % expected[m].Length], f[i], 12);
		}

		// a path emptied in the editor leaves no points and no result for the macro
		LinearForm form = TestForm.edit<LinearForm>(p);
		form.textBoxPath.Text = "";
		TestForm.click(form, "Apply");
		TestModel.compute(doc);
		Assert.Equal(0, p.numberOfPoints());
		Assert.False(p.hasResults());
	}
}
