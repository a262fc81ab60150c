/*
 * Holds a named current source: a name, which conductors use to refer to it, and a current in
 * amperes. The default constructor gives name "0" and 1 A.
 */
namespace BiotSavart
{
	#region CurrentSupply
	public class CurrentSupply
	{
		private string _name;  // name is how conductor identifies ref
		private double _current;  // Amp
		public CurrentSupply()
		{
			setName("0");
			setCurrent(1);
		}
		/// <summary>
		/// Both values go through the setters, which store them as given with no checks.
		/// </summary>
		public CurrentSupply(string name, double current)
		{
			setName(name);
			setCurrent(current);
		}
		public string name() { return _name; }
		public void setName(string name) { _name = name; }
		public double current() { return _current; }
		public void setCurrent(double current) { _current = current; }
	}
	#endregion
}
