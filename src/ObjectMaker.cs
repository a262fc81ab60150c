using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// A class to generate proper instances of subclasses of BiotObject.
	/// </summary>
	class ObjectMaker
	{
		/// <summary>
		/// Create a new instance of the proper class as a BiotObject for the given type name.
		/// </summary>
		/// <param name="type">The string of the name of the type of object.</param>
		/// <param name="excludeProbes">If true, probe types are not created.</param>
		/// <returns>BiotObject, or null if the type is not recognized.</returns>
		static public BiotObject MakeObject(string type, bool excludeProbes)
		{
			// Matching is exact and case-sensitive; unknown or null names return null.
			if (type == "Current") return new Current();
			
			if (type == "Loop") return new Loop();
			
			if (type == "Racetrack") return new Racetrack();
			
			if (type == "Revolved") return new Revolved();
			if (type == "Rev") return new Revolved();
			
			if (type == "Solenoid") return new Solenoid();
			
			if (type == "Wire") return new Wire();
			
			// All non-probe types must be tested above here; the types below are probes and give
			// null when probes are excluded.
			if (excludeProbes) return null;
			if (type == "Tracer") return new Tracer();
			
			if (type == "Linear") return new Linear();
			// Probe1 and Probe2 are aliases for Linear and Planar.
			if (type == "Probe1") return new Linear();
			
			if (type == "Planar") return new Planar();
			if (type == "Probe2") return new Planar();
			
			if (type == "Volumetric") return new Volumetric();

			return null;
			
		}// end of method MakeObject
		
	}// end of class ObjectMaker
}
