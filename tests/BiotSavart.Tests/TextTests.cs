/*
 * Tests text handling: units read into metres and written back, object commands that succeed or
 * fail, a path's vector array, the Ni evaluator's operators and functions, and scanner number
 * reading. Ni statements go through one helper that clears the workspace after each.
 */
using System;
using BiotSavart;
using Xunit;

public class TextTests
{
	[Theory]
	[InlineData("25 mm", 0.025)]
	[InlineData("5cm", 0.05)]
	[InlineData("2 in", 0.0508)]
	[InlineData("3 ft", 0.9144)]
	[InlineData("0.3", 0.3)]
	public void ParameterUnitsGiveMetres(string text, double metres)
	{
		Parameter p = new Parameter(text);
		// Inches scale by 0.0254, so "2 in" gives 0.0508, checked to twelve places.
		Assert.Equal(metres, p.mksValue(), 12);
		// The text comes back exactly as written, with its unit and spacing kept.
		Assert.Equal(text, p.ToString());
	}

	[Fact]
	public void ObjectTextReportsAFailedCommandAndAPathKnowsItsOwnArrays()
	{
		Loop loop = new Loop();
		Assert.Equal(ReadTextResult.Success, loop.eatText("comment {old}\npositionX 1 cm\n"));
		// "ninety" is no number, so the command fails.
		Assert.Equal(ReadTextResult.Fail, loop.eatText("eulerPhi ninety\n"));
		loop.setCommentText(null);
		Assert.Null(loop.commentText());

		Path path = new Path("start 0 0 0\ngoto 1 0 0\ngoto 1 2 0\n");
		int n = 0;
		XYZ[] v = null;
		int[] g = null;
		Assert.True(path.shortVectorArray(ref n, ref v, ref g));
		// A second call with the arrays the first call filled is expected to answer false.
		Assert.False(path.shortVectorArray(ref n, ref v, ref g));
	}

	static double evaluate(string statement)
	{
		bool assigned;
		string error;
		Ni.ni_entity e = Ni.ni_evaluate(statement, out assigned, out error);
		// Clearing here keeps a variable such as "a" from leaking into the next statement.
		Ni.ni_clear_workspace();
		Assert.NotNull(e);
		return e.p[0];
	}

	[Fact]
	public void NiEvaluatesArithmeticAndSpecialFunctions()
	{
		Assert.Equal(14.0, evaluate("2+3*4"), 12);
		Assert.Equal(8.0, evaluate("2^3"), 12);
		Assert.Equal(0.5204998778130465, evaluate("erf(0.5)"), 12);
		Assert.Equal(2.209049699858544e-05, evaluate("erfc(3)"), 15);
		Assert.Equal(0.7651976865579666, evaluate("j0(1)"), 12);
		Assert.Equal(0.1670246643405832, evaluate("j0(20)"), 12);
	}

	[Fact]
	public void NiKnowsItsLongerOperatorsGradesAndSkipsCommentsAndBlankTails()
	{
		Assert.Equal(1.0, evaluate("2 <= 3"), 12);
		Assert.Equal(0.0, evaluate("3 >= 4"), 12);
		Assert.Equal(1.0, evaluate("2 == 2"), 12);
		Assert.Equal(5.0, evaluate("a = 2; a += 3"), 12);
		// The inner product gives 1·4 + 2·5 + 3·6 = 32.
		Assert.Equal(32.0, evaluate("(1 2 3) +.* (4 5 6)"), 12);
		Assert.Equal(1.0, evaluate("grup 3 1 2"), 12);
		Assert.Equal(1.0, evaluate("grdn 1 3 2"), 12);
		Assert.Equal(5.0, evaluate("% a note\n2+3"), 12);
		Assert.Equal(5.0, evaluate("2+3\n\t"), 12);
	}

	[Fact]
	public void ScannerReadsExponentsUnitsAndTheNumberAfterAnAngle()
	{
		double x = 0;
		Assert.True(new RSScanner("1.5d3").scanDouble(ref x));
		// "d" acts as an exponent marker, so 1.5d3 is 1500.
		Assert.Equal(1500.0, x, 12);
		RSScanner angles = new RSScanner("90d 45 2t");
		Assert.True(angles.scanDoubleA(ref x));
		Assert.Equal(90.0, x, 12);
		Assert.True(angles.scanDoubleA(ref x));
		Assert.Equal(45.0, x, 12);
		Assert.True(angles.scanDoubleA(ref x));
		// "2t" reads as 2 × 360 = 720 degrees.
		Assert.Equal(720.0, x, 12);
	}
}
