/*
 * Exercises MainWindow through its menus as a user would: TestMenu.item finds an item by its menu
 * path, and PerformClick runs it. The tests follow the document's lifecycle (creating an object,
 * closing with or without saving, retitling after a save, computing and recomputing) and check
 * that the Objects and Window menus track the document's objects. Compute can run in the
 * background, so tests wait with TestModel.computed or give commands while computing() is true.
 * The save prompt is replaced through _documentSaveDelegate, and the animation test shifts the
 * view's private time field by reflection.
 */
using System.Windows.Forms;
using BiotSavart;
using Xunit;

public class MainWindowTests
{
	[Fact]
	public void NewLoopFromTheObjectsMenuJoinsTheDocumentAndTheMenu()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			int before = window.biotDoc().objects().Count;
			TestMenu.item(window, "Objects", "New", "Loop").PerformClick();
			// A new loop gets the name "a Loop" and opens its editor, whose form title is listed
			// in the Window menu.
			Loop loop = (Loop)window.biotDoc().objects().Find(o => o is Loop && o.name() == "a Loop");
			Assert.NotNull(loop);
			Assert.Equal(before + 1, window.biotDoc().objects().Count);
			Assert.True(TestMenu.has(TestMenu.item(window, "Objects"), "a Loop"));
			Assert.NotNull(loop.editor());
			Assert.True(TestMenu.has(TestMenu.item(window, "Window"), loop.editor().form().Text));
			Assert.True(window.biotDoc().changed());
		}
	}

	[Fact]
	public void CloseAsksToSaveAChangedDocument()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			int asked = 0;
			DialogResult answer = DialogResult.Cancel;
			// The delegate counts the prompts and returns the answer the test sets, in place of
			// showing a dialog.
			window._documentSaveDelegate = delegate () { asked++; return answer; };
			TestMenu.item(window, "File", "Close").PerformClick();
			// An unchanged document closes with no prompt and leaves a single object.
			Assert.Equal(0, asked);
			Assert.Single(window.biotDoc().objects());

			window.openFile(TestModel.examplePath());
			// The rename marks the document changed. Answering Cancel keeps the document open with
			// the new name still in the Objects menu.
			TestModel.find<Loop>(window.biotDoc(), "pickup coil").setName("renamed");
			TestMenu.item(window, "File", "Close").PerformClick();
			Assert.Equal(1, asked);
			Assert.NotNull(TestModel.find<Loop>(window.biotDoc(), "renamed"));
			Assert.True(TestMenu.has(TestMenu.item(window, "Objects"), "renamed"));

			// Answering No discards the document, and the renamed entry leaves the Objects menu.
			answer = DialogResult.No;
			TestMenu.item(window, "File", "Close").PerformClick();
			Assert.Equal(2, asked);
			Assert.Null(TestModel.find<Loop>(window.biotDoc(), "renamed"));
			Assert.False(TestMenu.has(TestMenu.item(window, "Objects"), "renamed"));
		}
	}

	[Fact]
	public void TitleNamesTheFileTheDocumentIsSavedTo()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			// The title shows only the file name, and writing to another path retitles the window
			// with that file's name.
			Assert.Equal("BiotSavart - coils.txt", window.Text);
			string copy = System.IO.Path.GetTempFileName();
			window.biotDoc().writeFile(copy);
			Assert.Equal("BiotSavart - " + System.IO.Path.GetFileName(copy), window.Text);
		}
	}

	[Fact]
	public void ComputeFillsTheProbesAndAChangeRecomputesThem()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			Linear axis = TestModel.find<Linear>(window.biotDoc(), "axis");
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			TestModel.computed(window.biotDoc());
			// Index 40 is the middle of the 81-point axis probe. After main's currentScale is
			// doubled, the 1.9 bound leaves room for the other conductors, which keep their
			// current.
			double centre = axis.Bz()[40];
			Assert.True(centre > 1e-3);

			Solenoid main = TestModel.find<Solenoid>(window.biotDoc(), "main");
			main.startChange();
			main.setCurrentScale(2);
			main.endChange();
			// The change is wrapped in startChange and endChange, and recomputeIfNeeded then
			// recomputes the probes without a menu click.
			window.biotDoc().recomputeIfNeeded();
			TestModel.computed(window.biotDoc());
			Assert.True(axis.Bz()[40] > 1.9 * centre);
		}
	}

	[Fact]
	public void LongComputeLeavesTheWindowLiveAndStops()
	{
		// The 30 x 30 x 30 volumetric grid keeps the compute running after the click returns.
		using (MainWindow window = TestModel.shownWindow("Solenoid {\ninnerRadius 10 cm\nouterRadius 12 cm\nlength 50 cm\nresolution 5 mm\n}\n" +
			"Linear {\nname {p}\npath {start 1 0 0 cm\ngoto 3 0 0 cm\n}\n}\nVolumetric {\nname {v}\ngrid 30 30 30\n}\n"))
		{
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			Assert.True(window.biotDoc().computing());
			// Stop ends the compute before any plot window opens, so no MDI child remains.
			TestMenu.item(window, "Compute", "Stop").PerformClick();
			TestModel.computed(window.biotDoc());
			Assert.Empty(window.MdiChildren);
		}
	}

	/// <summary>
	/// A 12 x 12 x 12 grid is still computing right after the click but finishes within a test. The
	/// loop with a wire diameter gives a flux to ask for.
	/// </summary>
	const string computeOfASecond = "Solenoid {\ninnerRadius 10 cm\nouterRadius 12 cm\nlength 50 cm\nresolution 5 mm\n}\n" +
		"Linear {\nname {p}\npath {start 1 0 0 cm\ngoto 3 0 0 cm\n}\n}\nVolumetric {\nname {v}\ngrid 12 12 12\n}\n" +
		"Loop {\nname {l}\nwireDiameter 1 mm\nloop 5 cm 0\n}\n";

	// a command given while a compute runs waits for it: the compute still plots, and the command's result is the same
	[Fact]
	public void LinkedFluxDuringAComputeWaitsForIt()
	{
		using (MainWindow window = TestModel.shownWindow(computeOfASecond))
		{
			Loop loop = TestModel.find<Loop>(window.biotDoc(), "l");
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			Assert.True(window.biotDoc().computing());
			// findLinkedFlux waits for the compute, so afterwards computing() is false and the
			// plot windows have opened. A second call gives the same flux.
			double during = loop.findLinkedFlux();
			Assert.False(window.biotDoc().computing());
			Assert.NotEmpty(window.MdiChildren);
			Assert.Equal(loop.findLinkedFlux(), during);
		}
	}

	[Fact]
	public void NewDocumentStopsTheComputeOfTheDocumentThatCloses()
	{
		using (MainWindow window = TestModel.shownWindow(computeOfASecond))
		{
			BiotDoc closed = window.biotDoc();
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			// File New stops the compute of the document it replaces, and no plot window opens for
			// that document.
			TestMenu.item(window, "File", "New").PerformClick();
			Assert.False(closed.computing());
			Assert.Empty(window.MdiChildren);
		}
	}

	// A pressed after the view has stood still for longer than the animation timer's pause limit (10 s)
	[Fact]
	public void AnimationStartsAfterTheViewHasStoodStill()
	{
		using (MainWindow window = TestModel.shownWindow(System.IO.File.ReadAllText(TestModel.examplePath())))
		{
			BasicOpenGLView view = window.openGLView();
			System.Reflection.FieldInfo time = typeof(BasicOpenGLView).GetField("time",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// Sets the view's clock back 11 s, past the 10 s pause limit, before the A key starts
			// the animation.
			time.SetValue(view, (double)time.GetValue(view) - 11);
			string still = System.IO.Path.GetTempFileName(), animated = System.IO.Path.GetTempFileName();
			window.savePicture(still);
			view.keyDown(new KeyEventArgs(Keys.A));
			// Pumps window messages for one second so the animation timer ticks, and the two saved
			// pictures must then differ.
			System.DateTime end = System.DateTime.Now.AddSeconds(1);
			while (System.DateTime.Now < end)
				Application.DoEvents();
			window.savePicture(animated);
			Assert.NotEqual(System.IO.File.ReadAllBytes(still), System.IO.File.ReadAllBytes(animated));

			// a pause of more than 10 s between two ticks (a window kept busy) does not stop it
			time.SetValue(view, (double)time.GetValue(view) - 11);
			window.savePicture(still);
			end = System.DateTime.Now.AddSeconds(1);
			while (System.DateTime.Now < end)
				Application.DoEvents();
			window.savePicture(animated);
			Assert.NotEqual(System.IO.File.ReadAllBytes(still), System.IO.File.ReadAllBytes(animated));
		}
	}

	// a loop drawn from 270 degrees across 0 to 90 degrees: its right half, the part from 0 to 90 too
	[Fact]
	public void PartialLoopAcrossZeroIsDrawnWhole()
	{
		// "phi 270 90" spans 0 degrees. Every captured vertex must lie at x > -1 mm, and some must
		// reach beyond y = +/-4 cm, the full right half of the 5 cm loop.
		using (MainWindow window = TestModel.shownWindow("Loop {\nname {l}\nloop 5 cm 0\nwireDiameter 1 cm\nphi 270 90\n}\n"))
		{
			System.Collections.Generic.List<XYZ> vertices = ProbeTests.drawnPolygonVertices(window,
				TestModel.find<Loop>(window.biotDoc(), "l"), 0.1);
			Assert.All(vertices, v => Assert.True(v.x > -0.001));
			Assert.Contains(vertices, v => v.y > 0.04);
			Assert.Contains(vertices, v => v.y < -0.04);
		}
	}

	[Fact]
	public void MenuTableKeepsItsItemsBelowTheFixedOnes()
	{
		// The menu starts with one fixed "New" item. MenuTable puts a separator before each type
		// group, lower types first, and sorts names within a group, so "a probe" precedes "b
		// probe".
		ToolStripMenuItem menu = new ToolStripMenuItem("Objects");
		menu.DropDownItems.Add("New");
		MenuTable table = new MenuTable();
		table.setMenu(menu);
		string[] names = { "b probe", "a probe", "coil" };
		int[] types = { 3, 3, 2 };
		for (int i = 0; i < 3; i++)
			table.add(names[i], names[i], types[i]);
		string[] expected = { "New", "", "coil", "", "a probe", "b probe" };
		Assert.Equal(expected.Length, menu.DropDownItems.Count);
		for (int i = 0; i < expected.Length; i++)
			Assert.Equal(expected[i], menu.DropDownItems[i].Text);
		// tick checks an entry by name: coil sits at index 2.
		table.tick("coil", true);
		Assert.True(((ToolStripMenuItem)menu.DropDownItems[2]).Checked);
		// removeAll leaves only the fixed item.
		table.removeAll();
		Assert.Single(menu.DropDownItems);
	}
}
