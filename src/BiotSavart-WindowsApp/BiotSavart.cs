using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

// String Utilities

public class FenriDex
{
	public static string convertToWindows(string unixString)
	{
		if (unixString != null)
			return unixString.Replace("\n", "\r\n");
		return null;
	}
	public static string convertToUnix(string windowsString)
	{
		if (windowsString != null)
			return windowsString.Replace("\r\n", "\n");
		return null;
	}
	public static bool Equivalent(string s1, string s2)
	{
		if (s1 == s2) return true; // both null, or equal
		if (s1 == null && s2 == "") return true;
		if (s1 == "" && s2 == null) return true;
		return false;
	}
}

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
		return RSColor.colorWithRGBA(wColor.R / 255.0, wColor.G / 255.0, wColor.B / 255.0, 1);
	}
}
