using System.IO;
using BiotSavart;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Documents made from model text, as the program reads them, and the example model file.
static class TestModel
{
	/// <summary>
	/// mu0 = 4 pi x 10^-7 H/m.
	/// </summary>
	public const double MU0 = 4e-7 * System.Math.PI;

	public static string examplePath()
	{
		string dir = System.AppDomain.CurrentDomain.BaseDirectory;
		// Walks up from the build output to the first ancestor that holds the example. If there is
		// none, the walk reaches a null directory and Path.Combine throws.
		while (!File.Exists(System.IO.Path.Combine(dir, "examples/coils.txt")))
			dir = System.IO.Path.GetDirectoryName(dir);
		return System.IO.Path.Combine(dir, "examples/coils.txt");
	}

	public static BiotDoc document(string text)
	{
		BiotDoc doc = new BiotDoc();
		doc.readText(text, false);
		return doc;
	}

	// the document's compute, waited for with the window live until it has plotted its probes
	public static void compute(BiotDoc doc)
	{
		doc.compute();
		computed(doc);
	}

	public static void computed(BiotDoc doc)
	{
		// There is no timeout, so a compute that never ends hangs the test.
		while (doc.computing())
			System.Windows.Forms.Application.DoEvents();
	}

	public static T find<T>(BiotDoc doc, string name) where T : BiotObject
	{
		return (T)doc.objects().Find(o => o is T && o.name() == name);
	}

	// a main window on the screen; its update check goes to a port where nothing answers
	public static MainWindow shownWindow(string text)
	{
		// The default proxy is process-wide, one reason the assembly runs its tests one at a time.
		// It is set before the window is made.
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
		MainWindow window = new MainWindow(temporaryFile(text));
		window.Show();
		System.Windows.Forms.Application.DoEvents();
		return window;
	}

	public static string temporaryFile(string text)
	{
		// GetTempFileName creates the file, and these files are not deleted.
		string file = System.IO.Path.GetTempFileName();
		File.WriteAllText(file, text);
		return file;
	}
}

static class TestMenu
{
	// the menu item at the end of a path of menu texts, as the user finds it
	public static System.Windows.Forms.ToolStripMenuItem item(System.Windows.Forms.Form window, params string[] path)
	{
		System.Windows.Forms.ToolStripItemCollection items = window.MainMenuStrip.Items;
		System.Windows.Forms.ToolStripMenuItem found = null;
		foreach (string text in path)
		{
			found = null;
			foreach (System.Windows.Forms.ToolStripItem i in items)
				if (i is System.Windows.Forms.ToolStripMenuItem && i.Text.Replace("&", "") == text)
					found = (System.Windows.Forms.ToolStripMenuItem)i;
			Assert.NotNull(found);
			items = found.DropDownItems;
		}
		return found;
	}

	public static bool has(System.Windows.Forms.ToolStripMenuItem menu, string text)
	{
		foreach (System.Windows.Forms.ToolStripItem i in menu.DropDownItems)
			if (i.Text == text)
				return true;
		return false;
	}
}

static class TestForm
{
	/// <summary>
	/// Searches depth first and returns the first control with that text, nested or not, or null.
	/// </summary>
	public static System.Windows.Forms.Control find(System.Windows.Forms.Control root, string text)
	{
		foreach (System.Windows.Forms.Control c in root.Controls)
		{
			if (c.Text == text)
				return c;
			System.Windows.Forms.Control found = find(c, text);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void click(System.Windows.Forms.Control root, string text)
	{
		((System.Windows.Forms.Button)find(root, text)).PerformClick();
	}

	// opens the object's editor as the program does, and answers its form
	public static T edit<T>(BiotObject o) where T : System.Windows.Forms.Form
	{
		o.edit();
		return (T)o.editor().form();
	}
}
