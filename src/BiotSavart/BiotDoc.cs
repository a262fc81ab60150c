namespace BiotSavart
{
	/// <summary>
	/// One open document: its objects, their text, and the field bookkeeping between them.
	/// </summary>
	public class BiotDoc
	{
		public static bool gDemoMode;
	}
}
