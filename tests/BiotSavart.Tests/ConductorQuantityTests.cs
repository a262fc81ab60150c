using System;
using BiotSavart;
using BiotSavart.BField;
using Xunit;

public class ConductorQuantityTests
{
	const double MU0 = TestModel.MU0;
	// L = mu0 R (ln(8R/a) - 2 + Y/2): Y is 0 for a surface current and 1/2 for a uniform one.  The loop's
	// self-probe takes A at the centre of the wire, where BLoop's inside-wire model of a uniform current
	// puts it (Y = 1), so the value lies just above the energy value of a uniform current.
	[Fact]
	public void SelfInductanceOfAThinLoop()
	{
		double R = 0.1, a = 0.0005;
		BiotDoc doc = TestModel.document("Loop {\nname {l}\nwireDiameter 1 mm\nloop 10 cm 0\n}\n");
		double L = TestModel.find<Loop>(doc, "l").findSelfInductance();
		// For R = 0.1 m and a = 0.5 mm: ln 1600 = 7.378, and minus 1.5 gives 5.878. So L is about
		// 7.39e-7 H.
		Assert.Equal(1.0, L / (MU0 * R * (Math.Log(8 * R / a) - 2 + 1.0 / 2)), 3);
	}

	static double mutualInductance(double a, double b, double d)
	{
		double A, Br, Bz, dBrdr, dBrdz, dBzdr, dBzdz;
		BLoop.b_loop_g(a, 0.0, b, d, out A, out Br, out Bz, out dBrdr, out dBrdz, out dBzdr, out dBzdz);
		// This is the flux of loop a at unit current through loop b: A times b's circumference.
		return 2 * Math.PI * b * A;
	}

	[Fact]
	public void ForceBetweenTwoCoaxialLoops()
	{
		double a = 0.1, b = 0.08, d = 0.05, h = 1e-5;
		BiotDoc doc = TestModel.document("Current {\nsupply one 2\nsupply two 3\n}\n" +
			"Loop {\nname {a}\ncurrentSupply one\nwireDiameter 1 mm\nloop 10 cm 0\n}\n" +
			"Loop {\nname {b}\ncurrentSupply two\nwireDiameter 1 mm\nloop 8 cm 5 cm\n}\n");
		Loop upper = TestModel.find<Loop>(doc, "b");
		upper.updateForceAndTorque();
		// Fz = I1 I2 dM/dd, taken by a central difference of step h, with currents 2 and 3.
		double expected = 2 * 3 * (mutualInductance(a, b, d + h) - mutualInductance(a, b, d - h)) / (2 * h);
		Assert.Equal(1.0, upper.force().z / expected, 6);
		Assert.Equal(0.0, upper.force().x, 15);
		Assert.Equal(0.0, upper.torque().z, 15);
		// the flux through the upper loop: its own and the lower loop's
		Assert.Equal(1.0, upper.findLinkedFlux() / (2 * mutualInductance(a, b, d) + 3 * upper.findSelfInductance()), 6);
	}
}
