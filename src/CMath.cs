using System;
using System.Windows.Forms;

	/** CMath
 *  Library math routines in the manner of the C library */

public class CMath
{
	/// <summary>
	/// π/180, used to convert degrees to radians.
	/// </summary>
	protected const double DTR = 0.01745329251994329500;
	protected const double PI = System.Math.PI;

	protected static double fmod(double x, double y)
	{
		return x % y;	// the C library's fmod: the remainder takes the sign of x
	}

	protected static double fabs(double x)
	{
		return (x<0?-x:x);
	}

	protected static double sqrt(double x)
	{
		return System.Math.Sqrt(x);
	}

	protected static double cos(double x)
	{
		return System.Math.Cos(x);
	}

	protected static double sin(double x)
	{
		return System.Math.Sin(x);
	}

	protected static double log(double x)
	{
		return System.Math.Log(x);
	}

	protected static double acos(double x)
	{
		return System.Math.Acos(x);
	}

	protected static double asin(double x)
	{
		return System.Math.Asin(x);
	}

	protected static double atan2(double y, double x)
	{
		return System.Math.Atan2(y,x);
	}

	/// <summary>
	/// Returns 0 when the string is null or does not parse, as C's atof does. Parsing follows the
	/// current culture.
	/// </summary>
	public static double atof (string s)
	{
		double d = 0 ;

		try { d=double.Parse(s) ; }  catch {}

		return d;
	}
}
