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
			window._documentSaveDelegate = delegate () { asked++; return answer; };
			TestMenu.item(window, "File", "Close").PerformClick();
			Assert.Equal(0, asked);
			Assert.Single(window.biotDoc().objects());

			window.openFile(TestModel.examplePath());
			TestModel.find<Loop>(window.biotDoc(), "pickup coil").setName("renamed");
			TestMenu.item(window, "File", "Close").PerformClick();
			Assert.Equal(1, asked);
			Assert.NotNull(TestModel.find<Loop>(window.biotDoc(), "renamed"));
			Assert.True(TestMenu.has(TestMenu.item(window, "Objects"), "renamed"));

			answer = DialogResult.No;
			TestMenu.item(window, "File", "Close").PerformClick();
			Assert.Equal(2, asked);
			Assert.Null(TestModel.find<Loop>(window.biotDoc(), "renamed"));
			Assert.False(TestMenu.has(TestMenu.item(window, "Objects"), "renamed"));
		}
	}

	[Fact]
	public void ComputeFillsTheProbesAndAChangeRecomputesThem()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			Linear axis = TestModel.find<Linear>(window.biotDoc(), "axis");
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			double centre = axis.Bz()[40];
			Assert.True(centre > 1e-3);

			Solenoid main = TestModel.find<Solenoid>(window.biotDoc(), "main");
			main.startChange();
			main.setCurrentScale(2);
			main.endChange();
			window.biotDoc().recomputeIfNeeded();
			Assert.True(axis.Bz()[40] > 1.9 * centre);
		}
	}

	[Fact]
	public void MenuTableKeepsItsItemsBelowTheFixedOnes()
	{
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
		table.tick("coil", true);
		Assert.True(((ToolStripMenuItem)menu.DropDownItems[2]).Checked);
		table.removeAll();
		Assert.Single(menu.DropDownItems);
	}
}
