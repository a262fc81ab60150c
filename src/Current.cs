/*
 * Holds a document's named supply currents and its bias field. The setters raise _feelsDifferent
 * only when a value changes. readCmd fills the object from model text after startDefinition has
 * cleared it, and writeText writes it back, leaving out bias components that are zero.
 */
using System.Collections.Generic;
using System.Text;

namespace BiotSavart
{
	/// <summary>
	/// The current supplies of a document, that its conductors name, and a uniform bias field (tesla) added to
	/// the field at every probe point.  Text: "supply NAME AMPS" a line, "biasFieldX/Y/Z value".
	/// </summary>
	public class Current : BiotObject
	{
		private List<CurrentSupply> _currentSupplies;
		private double _biasFieldX, _biasFieldY, _biasFieldZ;

		public Current()
		{
			setName("a Current");
			_currentSupplies = new List<CurrentSupply>();
		}

		public double biasFieldX() { return _biasFieldX; }
		public double biasFieldY() { return _biasFieldY; }
		public double biasFieldZ() { return _biasFieldZ; }

		public void setBiasFieldX(double v) { setBiasField(ref _biasFieldX, v); }
		public void setBiasFieldY(double v) { setBiasField(ref _biasFieldY, v); }
		public void setBiasFieldZ(double v) { setBiasField(ref _biasFieldZ, v); }

		/// <summary>
		/// Raises _feelsDifferent only when the value really differs; setting an equal value leaves
		/// the flag as it was.
		/// </summary>
		private void setBiasField(ref double field, double v)
		{
			if (field != v)
				_feelsDifferent = true;
			field = v;
		}

		public List<CurrentSupply> currentSupplies()
		{
			return _currentSupplies;
		}

		/// <summary>
		/// Keeps the given list itself rather than a copy, and marks a change even when its
		/// contents are equal.
		/// </summary>
		public void setCurrentSupplyArray(List<CurrentSupply> a)
		{
			_currentSupplies = a;
			_feelsDifferent = true;
		}

		// the supply "0", that conductors use unless they name another, is 1 A when the list does not name it
		public double currentForName(string name)
		{
			// With duplicate names the first match wins: for supplies (A, 2) and (A, 5),
			// currentForName("A") gives 2.
			foreach (CurrentSupply supply in _currentSupplies)
			{
				if (supply.name() == name)
					return supply.current();
			}
			// For example, an unlisted "B" gives 0, and "0" listed as 3 A gives 3.
			return (name == "0") ? 1.0 : 0.0;
		}

		public override void makeEditor()
		{
			_editor = new Editor.CurrentEditor(this);
		}

		public override void startDefinition()
		{
			base.startDefinition();
			// Clears what an earlier reading left, so a new text replaces the supplies instead of
			// adding to them.
			_currentSupplies = new List<CurrentSupply>();
			_biasFieldX = _biasFieldY = _biasFieldZ = 0.0;
		}

		public override ReadTextResult readCmd(string cmd, RSScanner scanner)
		{
			if (cmd == "supply")
			{
				string name;
				double amps = 0.0;
				// A supply line lacking either a name token or a number fails the command; amps
				// starts at 0 because scanDouble takes it by ref.
				if (!scanner.scanToken(out name) || !scanner.scanDouble(ref amps))
					return ReadTextResult.Fail;
				_currentSupplies.Add(new CurrentSupply(name, amps));
			}
			else if (cmd == "biasfieldx")
				scanner.scanDouble(ref _biasFieldX);
			else if (cmd == "biasfieldy")
				scanner.scanDouble(ref _biasFieldY);
			else if (cmd == "biasfieldz")
				scanner.scanDouble(ref _biasFieldZ);
			else
				return base.readCmd(cmd, scanner);
			return ReadTextResult.Success;
		}

		public override void writeText(StringBuilder destination)
		{
			base.writeText(destination);
			foreach (CurrentSupply supply in _currentSupplies)
				destination.AppendFormat("supply {0} {1}\n", supply.name(), supply.current());
			// Zero components are omitted, which is safe because startDefinition resets them to
			// zero before reading, so the text round-trips.
			if (_biasFieldX != 0.0)
				destination.AppendFormat("biasFieldX {0}\n", _biasFieldX);
			if (_biasFieldY != 0.0)
				destination.AppendFormat("biasFieldY {0}\n", _biasFieldY);
			if (_biasFieldZ != 0.0)
				destination.AppendFormat("biasFieldZ {0}\n", _biasFieldZ);
		}
	}
}
