/*
 * Tests drive a MainWindow and its BiotDoc through menu items and public methods, covering recent
 * files, import, delete, export of probe results, saved pictures and the update check. Actions
 * that open a modal message box would block the test, so captionOfTheMessageShownBy polls the open
 * forms on a WinForms timer, records a modal form's caption and closes it, which lets the action
 * return. updateCheckAgainst runs a local python feed server, routes web requests to it through
 * the default proxy, and reports which message checkForUpdates shows.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Path = System.IO.Path;
using System.Net;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using BiotSavart;
using Xunit;

public class CommandTests
{
	[Fact]
	public void OpenedFileComesFirstInTheRecentFilesAndOpensFromThere()
	{
		// The file holds one Loop named recent, so after it is reopened the document can be
		// checked for that loop.
		string file = TestModel.temporaryFile("Loop {\nname {recent}\n}\n");
		using (MainWindow window = new MainWindow())
		{
			window.openFile(file);
			window.openFile(TestModel.examplePath());
			ToolStripMenuItem recent = TestMenu.item(window, "File", "Open Recent");
			// The example was opened last, so it heads the list, shown as its full path.
			Assert.Equal(Path.GetFullPath(TestModel.examplePath()), recent.DropDownItems[0].Text);
			Assert.Equal(file, recent.DropDownItems[1].Text);
			// Opening the second entry moves it back to the top, as the check below shows.
			recent.DropDownItems[1].PerformClick();
			Assert.NotNull(TestModel.find<Loop>(window.biotDoc(), "recent"));
			Assert.Equal(file, recent.DropDownItems[0].Text);
		}
		// A new window rebuilds the list, so the order must outlive the first window.
		using (MainWindow later = new MainWindow())
		{
			ToolStripMenuItem recent = TestMenu.item(later, "File", "Open Recent");
			Assert.Equal(file, recent.DropDownItems[0].Text);

			// a file that is gone is dropped with a message
			File.Delete(file);
			// Clicking a deleted entry shows a Recent Files message and removes that entry, and
			// the open document keeps a single object.
			Assert.Equal("Recent Files", captionOfTheMessageShownBy(recent.DropDownItems[0].PerformClick));
			Assert.NotEqual(file, recent.DropDownItems[0].Text);
			Assert.Single(later.biotDoc().objects());
		}
	}

	[Fact]
	public void ImportAddsTheConductorsOfAnotherFileAndNoneOfItsProbes()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			BiotDoc doc = window.biotDoc();
			// The imported file sets supply main to 99, yet main stays 2.0, so the open document's
			// supply value wins; the Linear and Tracer are not added.
			doc.importFile(TestModel.temporaryFile("Current {\nsupply main 99\n}\nLoop {\nname {imported}\n}\n" +
				"Linear {\nname {imported probe}\n}\nTracer {\nname {imported tracer}\n}\n"));
			Assert.NotNull(TestModel.find<Loop>(doc, "imported"));
			Assert.Null(doc.objects().Find(o => o is Probe && o.name().StartsWith("imported")));
			Assert.Equal(2.0, doc.currentSupplyManager().currentForName("main"));
			Assert.True(TestMenu.has(TestMenu.item(window, "Objects"), "imported"));
		}
	}

	[Fact]
	public void DeleteRemovesTheSelectedObjectEverywhere()
	{
		using (MainWindow window = new MainWindow(TestModel.examplePath()))
		{
			BiotDoc doc = window.biotDoc();
			Loop loop = TestModel.find<Loop>(doc, "pickup coil");
			// The editor is opened before the delete so the test can check that deleting disposes
			// it.
			loop.edit();
			Form editor = loop.editor().form();
			loop.setSelected(true);
			TestMenu.item(window, "Objects", "Delete").PerformClick();
			Assert.Null(TestModel.find<Loop>(doc, "pickup coil"));
			Assert.False(TestMenu.has(TestMenu.item(window, "Objects"), "pickup coil"));
			Assert.DoesNotContain("pickup coil", doc.text());
			Assert.True(editor.IsDisposed);
			Assert.NotNull(TestModel.find<Solenoid>(doc, "main"));
			Assert.Equal("No selection", ((StatusStrip)window.Controls.Find("statusStrip1", true)[0]).Items[0].Text);
		}
	}

	[Fact]
	public void ExportOfALinearWritesALineAPointWithItsField()
	{
		// The appended Volumetric and Planar give two more probes that hold no results yet.
		using (MainWindow window = new MainWindow(TestModel.temporaryFile(File.ReadAllText(TestModel.examplePath()) +
			"Volumetric {\nname {box}\n}\nPlanar {\nname {plane}\n}\n")))
		{
			Linear axis = TestModel.find<Linear>(window.biotDoc(), "axis");
			// before a compute, no probe has results to export, though a Volumetric and a Planar of B hold arrays
			foreach (string name in new string[] { "box", "plane", "axis" })
			{
				BiotObject probe = window.biotDoc().objects().Find(o => o.name() == name);
				probe.setSelected(true);
				Assert.Equal("Export Results", captionOfTheMessageShownBy(TestMenu.item(window, "File", "Export Results...").PerformClick));
				probe.setSelected(false);
			}
			axis.setSelected(true);
			// Results exist only after a compute, so export is tried without messages only now.
			TestMenu.item(window, "Compute", "Compute").PerformClick();
			TestModel.computed(window.biotDoc());
			string file = Path.GetTempFileName();
			window.exportResults(axis, file);
			string[] lines = File.ReadAllLines(file);
			Assert.Equal("# x y z Bx By Bz B", lines[0]);
			for (int i = 0; i < axis.numberOfPoints(); i++)
			{
				// Rows are tab-separated; column 2 is z and column 5 is Bz.
				string[] columns = lines[1 + i].Split('\t');
				Assert.Equal(axis.probePoint()[i].z, double.Parse(columns[2]), 6);
				// Comparing the ratio to 1 makes the precision relative, whatever the size of the
				// field.
				Assert.Equal(1.0, double.Parse(columns[5]) / axis.Bz()[i], 5);
			}
			// After the point rows a second header begins the gradient section.
			Assert.StartsWith("# x y z dBxdx", lines[1 + axis.numberOfPoints()]);
		}
	}

	[Fact]
	public void SavedPictureShowsTheModel()
	{
		using (MainWindow window = TestModel.shownWindow(File.ReadAllText(TestModel.examplePath())))
		{
			string file = Path.GetTempFileName();
			window.savePicture(file);
			using (Bitmap picture = new Bitmap(file))
			{
				Assert.Equal(window.openGLView().ClientSize, picture.Size);
				Color corner = picture.GetPixel(0, 0);
				bool drawn = false;
				// Pixels are sampled every 4 in each direction; any that differs from the corner
				// counts as drawn.
				for (int x = 0; x < picture.Width && !drawn; x += 4)
					for (int y = 0; y < picture.Height && !drawn; y += 4)
						drawn = picture.GetPixel(x, y) != corner;
				Assert.True(drawn);
			}
		}
	}

	// the caption of the message box that an action shows, which is then answered
	static string captionOfTheMessageShownBy(Action action)
	{
		string caption = null;
		// A WinForms timer still ticks while a modal box runs its own message loop.
		Timer answer = new Timer();
		answer.Interval = 100;
		answer.Tick += delegate
		{
			Form message = null;
			foreach (Form f in Application.OpenForms)
				if (f.Modal)
					message = f;
			if (message != null)
			{
				caption = message.Text;
				message.Close();
			}
		};
		answer.Start();
		// The action returns only once the tick has closed its message, so caption stays null if
		// no modal form appears.
		action();
		answer.Stop();
		return caption;
	}

	// the caption of the message that Program.checkForUpdates shows, with the update feed's stand-in as proxy
	static string updateCheckAgainst(string version)
	{
		string appcast = TestModel.temporaryFile("<rss xmlns:sparkle=\"http://www.andymatuschak.org/xml-namespaces/sparkle\">\n" +
			"<enclosure url=\"http://updates.example/BiotSavart.zip\" sparkle:version=\"" + version + "\" />\n</rss>\n");
		string server = Path.Combine(Path.GetDirectoryName(TestModel.examplePath()), "../stubs/updatefeed/server.py");
		ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + server + "\" 0 \"" + appcast + "\"");
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		using (Process feed = Process.Start(start))
		{
			try
			{
				// The server writes its port as its first output line; the proxy sends
				// checkForUpdates' request there.
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + feed.StandardOutput.ReadLine().Trim());
				return captionOfTheMessageShownBy(Program.checkForUpdates);
			}
			finally
			{
				// Killing in finally stops the server even when the check throws.
				feed.Kill();
			}
		}
	}

	// In the test host there is no entry assembly, so the running version is the unknown 0.0.
	[Fact]
	public void UpdateCheckReportsANewerVersionOfTheFeedAndNoneForAnOlderOne()
	{
		Assert.Equal("Newer version available", updateCheckAgainst("999.0.0"));
		// With the running version 0.0, 0.0.1 counts as newer while an equal 0.0 reports the
		// latest.
		Assert.Equal("Newer version available", updateCheckAgainst("0.0.1"));
		Assert.Equal("Running latest version", updateCheckAgainst("0.0"));
	}
}
