/*
 * Checks the field formulas in BiotSavart.BField against independent references: the closed-form
 * on-axis field, a direct Biot-Savart sum over loop segments, and cross-checks among BLoop,
 * Jackson and BParaxial. BLoop.b_loop_g returns A, Br, Bz and four first derivatives through out
 * parameters, in SI units for a unit current. The Jackson functions return the same seven
 * quantities in a scale the tests convert with 2e-7 pi, which is mu0/2, before comparing.
 */
using System;
using BiotSavart.BField;
using Xunit;

public class FieldFormulaTests
{
	const double MU0 = 4e-7 * Math.PI;

	[Fact]
	public void LoopOnAxisMatchesTheClosedForm()
	{
		double a = 0.05;
		foreach (double z in new[] { 0.0, 0.02, -0.1 })
		{
			double A, Br, Bz, dBrdr, dBrdz, dBzdr, dBzdz;
			BLoop.b_loop_g(a, 0.0, 0.0, z, out A, out Br, out Bz, out dBrdr, out dBrdz, out dBzdr, out dBzdz);
			// At z = 0 this reduces to mu0/(2a), about 1.26e-5 T for a = 5 cm, and Br vanishes on
			// the axis by symmetry.
			Assert.Equal(MU0 * a * a / (2 * Math.Pow(a * a + z * z, 1.5)), Bz, 12);
			Assert.Equal(0.0, Br, 15);
		}
	}

	// A, Br and Bz of a unit-current loop of radius a in the plane z = 0, summed segment by segment.
	static void biotSavartSum(double a, double r, double z, out double A, out double Br, out double Bz)
	{
		// The sum uses 20000 segments sampled at their midpoint angles. Each segment adds 1e-7 (dl
		// x R)/R^3 to B, where 1e-7 is mu0/4pi, and 1e-7 dl/R to A.
		const int n = 20000;
		A = Br = Bz = 0.0;
		for (int i = 0; i < n; i++)
		{
			double phi = 2 * Math.PI * (i + 0.5) / n, dphi = 2 * Math.PI / n;
			double dlx = -a * Math.Sin(phi) * dphi, dly = a * Math.Cos(phi) * dphi;
			// R runs from the segment at angle phi to the field point (r, 0, z), so the radial and
			// azimuthal directions there are x and y.
			double Rx = r - a * Math.Cos(phi), Ry = -a * Math.Sin(phi), Rz = z;
			double R = Math.Sqrt(Rx * Rx + Ry * Ry + Rz * Rz);
			double k = 1e-7 / (R * R * R);
			// Br is (dl x R)_x = dly Rz - dlz Ry, and dlz is 0 for a flat loop. Bz is (dl x R)_z.
			Br += k * (dly * Rz);
			Bz += k * (dlx * Ry - dly * Rx);
			// A is azimuthal, which is y at the field point, so only dly contributes.
			A += 1e-7 * dly / R;
		}
	}

	[Fact]
	public void LoopOffAxisMatchesANumericalBiotSavartSum()
	{
		double a = 0.05, r = 0.03, z = 0.02;
		double A, Br, Bz, dBrdr, dBrdz, dBzdr, dBzdz, An, Brn, Bzn;
		BLoop.b_loop_g(a, 0.0, r, z, out A, out Br, out Bz, out dBrdr, out dBrdz, out dBzdr, out dBzdz);
		biotSavartSum(a, r, z, out An, out Brn, out Bzn);
		Assert.Equal(1.0, Br / Brn, 6);
		Assert.Equal(1.0, Bz / Bzn, 6);
		Assert.Equal(1.0, A / An, 6);

		// the gradients are the derivatives of the field
		double h = 1e-5, A1, Br1, Bz1, A2, Br2, Bz2;
		biotSavartSum(a, r + h, z, out A1, out Br1, out Bz1);
		biotSavartSum(a, r - h, z, out A2, out Br2, out Bz2);
		// Central differences of the summed field at r +/- 1e-5 check the radial derivatives to 4
		// digits.
		Assert.Equal(1.0, dBzdr / ((Bz1 - Bz2) / (2 * h)), 4);
		Assert.Equal(1.0, dBrdr / ((Br1 - Br2) / (2 * h)), 4);
	}
}

/// <summary>
/// Compares near-axis series from Jackson and BParaxial with BLoop's loop field at points close to
/// the axis, where the series apply.
/// </summary>
public class ParaxialTests
{
	[Fact]
	public void JacksonLoopAgreesWithBLoopNearTheAxis()
	{
		double a = 0.05;
		foreach (double[] p in new[] { new[] { 0.002, 0.01 }, new[] { 0.01, -0.03 } })
		{
			double[] b = new double[7], j = new double[7];
			BLoop.b_loop_g(a, 0.0, p[0], p[1], out b[0], out b[1], out b[2], out b[3], out b[4], out b[5], out b[6]);
			Jackson.jf_loop_g(a, p[0], p[1], out j[0], out j[1], out j[2], out j[3], out j[4], out j[5], out j[6]);
			for (int k = 0; k < 7; k++)
				Assert.Equal(1.0, j[k] * 2e-7 * System.Math.PI / b[k], 6);
		}
	}

	[Fact]
	public void BParaxialRadialFieldAgreesWithJacksonToThirdOrder()
	{
		// a loop, a thin solenoid, a flat ring winding and a thick solenoid
		double a = 0.05, r = 0.0025, z = 0.02, br, bz;
		double[] j = new double[7];
		BParaxial.b_loop_paraxial(a, r, z, out br, out bz);
		Jackson.jf_loop_g(a, r, z, out j[0], out j[1], out j[2], out j[3], out j[4], out j[5], out j[6]);
		// Only the radial field is compared, at r = 2.5 mm, to 5 digits.
		Assert.Equal(1.0, br / (j[1] * 2e-7 * Math.PI), 5);
		// The triples are (inner radius, outer radius, length), in the order jf_solenoid_g takes
		// them: a thin solenoid with equal radii, a flat ring of zero length, and a thick
		// solenoid.
		foreach (double[] g in new[] { new[] { a, a, 0.1 }, new[] { a, 0.07, 0.0 }, new[] { a, 0.07, 0.1 } })
		{
			BParaxial.b_solenoid_paraxial(g[0], g[1], g[2], r, z, out br, out bz);
			Jackson.jf_solenoid_g(g[0], g[1], g[2], r, z, out j[0], out j[1], out j[2], out j[3], out j[4], out j[5], out j[6]);
			Assert.Equal(1.0, br / (j[1] * 2e-7 * Math.PI), 5);
		}
	}

	[Fact]
	public void JacksonSolenoidAgreesWithItsLoopsNearTheAxis()
	{
		// a winding of 20 x 400 loops of equal current, against the paraxial field per unit current density
		double a = 0.1, b = 0.12, L = 0.5, r = 0.01, z = 0.2;
		int nu = 20, nv = 400;
		double[] sum = new double[7], j = new double[7];
		for (int iu = 0; iu < nu; iu++)
			for (int iv = 0; iv < nv; iv++)
			{
				double[] e = new double[7];
				// This is a midpoint sum over 20 radii from a to b and 400 heights from -L/2 to
				// L/2. Each loop is weighted by its area share (b-a) L / (nu nv), so the total is
				// the field per unit current density.
				BLoop.b_loop_g(a + (b - a) * (iu + 0.5) / nu, 0.0, r, z - (-L / 2 + L * (iv + 0.5) / nv),
					out e[0], out e[1], out e[2], out e[3], out e[4], out e[5], out e[6]);
				for (int k = 0; k < 7; k++)
					sum[k] += e[k] * (b - a) * L / (nu * nv);
			}
		Jackson.jf_solenoid_g(a, b, L, r, z, out j[0], out j[1], out j[2], out j[3], out j[4], out j[5], out j[6]);
		for (int k = 0; k < 7; k++)
			Assert.Equal(1.0, j[k] * 2e-7 * System.Math.PI / sum[k], 4);
	}
}
