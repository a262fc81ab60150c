/*
 * Converts line endings between "\n" and "\r\n", passing null through unchanged, and compares two
 * strings so that null and empty count as equal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

// String Utilities

public class StringUtilities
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
		// Null matches only the empty string, in either order; any other pair must be equal by
		// ordinal comparison.
		if (s1 == null && s2 == "") return true;
		if (s1 == "" && s2 == null) return true;
		return false;
	}
}
