using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Zenrerix;

namespace BiotSavart
{
	/// <summary>
	/// One open document: its objects (exactly one Current, any number of conductors and probes), their model
	/// text, the partial fields between them, the 3-D model that draws them and the menu that lists them.
	/// </summary>
	public class BiotDoc
	{
		public static bool gDemoMode;

		private List<BiotObject> _objects = new List<BiotObject>();
		private Current _current;
		private PartialFieldMatrix _partialFieldMatrix;
		private BiotModel _biotModel = new BiotModel();
		private MenuTable _menuTable;
		private string _fileName;
		private bool _changed;
		private bool _computed, _computing, _recomputeNeeded;
		private Thread _worker;
		private Exception _failure;
		private System.Windows.Forms.Timer _computeTimer = new System.Windows.Forms.Timer();
		public DocumentChangedDelegate _documentChangedDelegate;
		public SelectionDisplayDelegate _selectionDisplayDelegate;

		public BiotDoc()
		{
			// The matrix is built before the first addObject below, which calls into it through
			// fieldChanged and the connect steps.
			_partialFieldMatrix = new PartialFieldMatrix(this);
			// Poll every 20 ms for the worker's end, so the probes are plotted soon after it
			// finishes.
			_computeTimer.Interval = 20;
			_computeTimer.Tick += new EventHandler(computeTimer_Tick);
			addObject(new Current());
			// The default Current made the document look edited; a new document starts unchanged,
			// and without a notification.
			_changed = false;
		}

		public List<BiotObject> objects() { return _objects; }
		public BiotModel biotModel() { return _biotModel; }
		public Current currentSupplyManager() { return _current; }
		public PartialFieldMatrix partialFieldMatrix() { return _partialFieldMatrix; }
		public string fileName() { return _fileName; }
		public bool changed() { return _changed; }

		private void setChanged(bool f)
		{
			// The delegate fires only when the flag flips, not on every edit.
			if (_changed == f)
				return;
			_changed = f;
			if (_documentChangedDelegate != null)
				_documentChangedDelegate();
		}

		// the menu that lists the objects, grouped by their menu table type
		public void setMenuTable(MenuTable menuTable)
		{
			_menuTable = menuTable;
			foreach (BiotObject o in _objects)
				_menuTable.add(o, o.name(), o.menuTableType());
		}

		// a new Current takes the place of the document's one Current
		public void addObject(BiotObject o)
		{
			// The worker walks the probes, so no object is added while it runs.
			waitForCompute();
			if (o is Current)
			{
				// removeObject runs while _current still points at the old Current; _current is
				// set only afterwards.
				if (_current != null)
					removeObject(_current);
				_current = (Current)o;
			}
			_objects.Add(o);
			o.setBiotDoc(this);
			o._selectionChangedDelegate += selectionChanged;
			if (o is Conductor)
				_partialFieldMatrix.connectConductor((Conductor)o);
			if (o is Probe)
				_partialFieldMatrix.connectProbe((Probe)o, true);
			_biotModel.add(o);
			if (_menuTable != null)
				_menuTable.add(o, o.name(), o.menuTableType());
			setChanged(true);
			fieldChanged();
		}

		public void removeObject(BiotObject o)
		{
			waitForCompute();
			o.setSelected(false);	// the selection shown is the one that remains
			o.closeEditor();
			_objects.Remove(o);
			if (o is Conductor)
				_partialFieldMatrix.disconnectConductor((Conductor)o);
			if (o is Probe)
				_partialFieldMatrix.disconnectProbe((Probe)o);
			_biotModel.remove(o);
			if (_menuTable != null)
				_menuTable.remove(o);
			o._selectionChangedDelegate -= selectionChanged;
			o.setBiotDoc(null);
			setChanged(true);
			fieldChanged();
		}

		public List<BiotObject> selectedObjects()
		{
			return _objects.FindAll(o => o.selected());
		}

		public void deleteSelectedObjects()
		{
			// selectedObjects returns a new list, so removing from _objects inside this loop is
			// allowed.
			foreach (BiotObject o in selectedObjects())
				removeObject(o);
		}

		// Reads model text: "Type { commands }" blocks; unknown types are skipped, and so are probes
		// (and the Current) when only the conductors are imported.
		public void readText(string text, bool excludeProbes)
		{
			RSScanner scanner = new RSScanner(text);
			string statement;
			while (scanner.scanBiotSavartStatementIntoString(out statement))
			{
				RSScanner statementScanner = new RSScanner(statement);
				string type, body;
				if (!statementScanner.scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(), out type))
					continue;
				BiotObject o = ObjectMaker.MakeObject(type, excludeProbes);
				// An import keeps the document's own Current even when the factory makes one.
				if (o == null || (excludeProbes && o is Current))
					continue;
				statementScanner.scanBiotSavartStringIntoString(out body);
				o.eatText(body);
				addObject(o);
			}
		}

		public string text()
		{
			StringBuilder sb = new StringBuilder();
			foreach (BiotObject o in _objects)
			{
				sb.Append(o.objectType() + " {\n");
				o.appendTextToMutableString(sb);
				sb.Append("}\n");
			}
			return sb.ToString();
		}

		public void readFile(string fileName)
		{
			readText(File.ReadAllText(fileName), false);
			_fileName = fileName;
			// Reset only after the read, because each addObject marked the document changed.
			setChanged(false);
		}

		public void importFile(string fileName)
		{
			readText(File.ReadAllText(fileName), true);
		}

		public void writeFile(string fileName)
		{
			File.WriteAllText(fileName, text());
			_fileName = fileName;
			_changed = false;
			if (_documentChangedDelegate != null)
				_documentChangedDelegate();	// also when only the file's name has changed (Save As)
		}

		public List<Probe> probes()
		{
			return _objects.FindAll(o => o is Probe).ConvertAll(o => (Probe)o);
		}

		// Computes every probe in a worker thread and returns: the window stays live for Stop, and the probes are
		// plotted when it ends. (No loop waits here for the worker: Mono's Application.DoEvents drops menu shortcuts.)
		public void compute()
		{
			if (_computing)
				return;
			_computing = true;
			// Changes that arrive while this run is going are not queued again.
			_recomputeNeeded = false;
			_failure = null;
			Abort.CanAbort();
			_worker = new Thread(delegate ()
			{
				try
				{
					foreach (Probe p in probes())
						p.recompute();
				}
				catch (Exception e)
				{
					// The worker only stores the exception; it is reported from the timer on the
					// window's thread.
					_failure = e;
				}
			});
			// A background thread does not keep the process alive if the window closes mid-run.
			_worker.IsBackground = true;
			_worker.Start();
			_computeTimer.Start();
		}

		public bool computing() { return _computing; }

		// A command from the window that touches the conductors or the fields first waits here for a running
		// compute to end, which then plots its probes (nothing when it was stopped). Never called by the worker.
		public void waitForCompute()
		{
			if (!_computing)
				return;
			_worker.Join();
			// The worker has been joined, so IsAlive is false and this call finishes the run at
			// once instead of waiting for the timer.
			computeTimer_Tick(null, null);
		}

		private void computeTimer_Tick(object sender, EventArgs e)
		{
			if (_worker.IsAlive)
				return;
			_computeTimer.Stop();
			// The abort state is read before StopAbort, so a Stop pressed during the run is seen
			// here.
			bool aborted = Abort.CheckAbort();
			Abort.StopAbort();
			_computing = false;
			if (_failure != null)
				MessageBox.Show("The computation failed: " + _failure.Message, "BiotSavart");
			else if (!aborted)
			{
				foreach (Probe p in probes())
					p.recomputeIsComplete();
				// Set only after a run that neither failed nor was stopped, so later changes ask
				// for a recompute only then.
				_computed = true;
			}
		}

		public void stop()
		{
			Abort.ForceAbort();
		}

		// once the fields have been computed, a change that alters them computes them again (at idle time)
		private void fieldChanged()
		{
			// Before the first full compute, edits never start a compute by themselves.
			_recomputeNeeded = _computed;
		}

		public void recomputeIfNeeded()
		{
			if (_recomputeNeeded)
				compute();
		}

		public void objectChanged(BiotObject o, BiotObject.Change reason)
		{
			switch (reason)
			{
				case BiotObject.Change.LooksDifferent:
					_biotModel.objectChanged(o, reason);
					setChanged(true);
					break;
				// Redraws without marking the document as edited.
				case BiotObject.Change.Dynamic:
					_biotModel.objectChanged(o, reason);
					break;
				// Only this kind of change touches the fields, so only it refreshes the partial
				// field matrix and asks for a recompute.
				case BiotObject.Change.FeelsDifferent:
					_partialFieldMatrix.objectFeelsDifferent(o);
					setChanged(true);
					fieldChanged();
					break;
				case BiotObject.Change.SubtleChange:
					setChanged(true);
					if (_menuTable != null)
					{
						// A renamed entry loses its tick in the menu, so a selected object is
						// ticked again.
						_menuTable.changeNameOfObject(o, o.name());
						if (o.selected())
							_menuTable.tick(o, true);
					}
					break;
				case BiotObject.Change.GraphicsSync:
					_biotModel.select((uint)o.uniqueID(), false);
					break;
			}
		}

		private void selectionChanged(SelectableObject sender)
		{
			if (_menuTable != null)
				_menuTable.tick(sender, sender.selected());
			_biotModel.modelChanged();
			if (_selectionDisplayDelegate == null)
				return;
			List<BiotObject> selection = selectedObjects();
			if (selection.Count == 1)
				_selectionDisplayDelegate(selection[0].objectType() + " " + selection[0].name());
			else if (selection.Count > 1)
				_selectionDisplayDelegate(selection.Count + " objects selected");
			else
				_selectionDisplayDelegate("");
		}
	}
}
