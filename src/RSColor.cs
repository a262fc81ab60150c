//  COACoca
//
//  COA = clone of cocoa
//


public struct RSColor
{
	private double r;
	private double g;
	private double b;
	private double a;
	public override string ToString()
	{
		// Prints the four components separated by spaces, in red, green, blue, alpha order.
		return string.Format("{0} {1} {2} {3}", r, g, b, a);
	}
	public double redComponent()
	{
		return r;
	}
	public double greenComponent()
	{
		return g;
	}
	public double blueComponent()
	{
		return b;
	}
	public double alphaComponent()
	{
		return a;
	}

	/// <summary>
	/// Stores the components exactly as given, with no clamping.
	/// </summary>
	public static RSColor colorWithRGBA(double r, double g, double b, double a)
	{
		RSColor x;
		x.r = r;
		x.g = g;
		x.b = b;
		x.a = a;
		return x;
	}
	public static RSColor yellowColor()
	{
		return RSColor.colorWithRGBA(1, 1, 0, 1);
	}
	public static RSColor colorWithWindowsColor(System.Drawing.Color wColor)
	{
		// Maps byte channels onto 0..1, so R=128 gives about 0.502. The Windows alpha is ignored,
		// and alpha is always 1.
		return RSColor.colorWithRGBA(wColor.R / 255.0, wColor.G / 255.0, wColor.B / 255.0, 1);
	}
}
