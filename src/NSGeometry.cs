/*
 * Simple value structs for a 2D point, a size and a rectangle, all with double fields. ToString
 * wraps each one in braces, for example {x=1,y=2}.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

public struct NSPoint
{
	public double x;
	public double y;

	public override string ToString()
	{
		// The doubled braces are escapes that print a single brace.
		return (new StringBuilder()).AppendFormat("{{x={0},y={1}}}", x, y).ToString();
	}
};

public struct NSSize
{
	public double width;
	public double height;

	public override string ToString()
	{
		return (new StringBuilder()).AppendFormat("{{width={0},height={1}}}", width, height).ToString();
	}
};

public struct NSRect
{
	public NSPoint origin;
	public NSSize size;

	public NSRect(double x, double y, double width, double height)
	{
		origin.x = x;
		origin.y = y;
		size.width = width;
		size.height = height;
	}
	public override string ToString()
	{
		return (new StringBuilder()).AppendFormat("{{origin={0},size={1}}}", origin, size).ToString();
	}
	/// <summary>
	/// Each double is cast to int, which truncates toward zero: origin (1.9, -1.9) with size 3.5 by
	/// 2.2 gives Rectangle(1, -1, 3, 2).
	/// </summary>
	public Rectangle Rectangle()
	{
		return new Rectangle((int)origin.x, (int)origin.y, (int)size.width, (int)size.height);
	}

};
