namespace BiotSavart.BField
{
	/// <summary>
	/// Paraxial (near-axis) fields of a loop and of a thick solenoid, from the derivatives of the field on the axis
	/// (Jackson, Classical Electrodynamics, the expansion of an axially symmetric field about its axis):
	///   Bz = sum (-1)^n (r/2)^2n / (n!)^2 b(2n),  A = sum (-1)^n (r/2)^(2n+1) / (n!(n+1)!) b(2n),  Br = -dA/dz.
	/// The outputs are those of BLoop.b_loop_g (A, Br, Bz, dBr/dr, dBr/dz, dBz/dr, dBz/dz) divided by mu0/2,
	/// which the callers apply.
	/// </summary>
	public class Jackson
	{
		const int kTerms = 6;					// terms of the series in r^2
		/// <summary>
		/// paraxialField reads b up to index 2*kTerms, and b holds kOrder+1 entries.
		/// </summary>
		const int kOrder = 2 * kTerms + 2;		// highest derivative on the axis that the series uses
		const int kRadialSteps = 64;			// Simpson steps across the winding of a solenoid

		// d[k+1] = k-th derivative at u of the on-axis field of a loop of radius a, a^2/(a^2+u^2)^(3/2),
		// and d[0] its integral u/sqrt(a^2+u^2).
		static double[] loopAxialDerivatives(double a, double u)
		{
			double[] d = new double[kOrder + 2];
			double s = a * a + u * u;
			d[0] = u / System.Math.Sqrt(s);
			d[1] = a * a / (s * System.Math.Sqrt(s));
			for (int n = 0; n < kOrder; n++)
				d[n + 2] = -((2 * n + 3) * u * d[n + 1] + n * (n + 2) * d[n]) / s;
			return d;
		}

		static void paraxialField(double[] b, double r,
			out double A, out double Br, out double Bz,
			out double dBrdr, out double dBrdz, out double dBzdr, out double dBzdz)
		{
			A = Br = Bz = dBrdr = dBrdz = dBzdr = dBzdz = 0.0;
			double c = 1.0;		// (-1)^n (r/2)^2n / (n!)^2
			for (int n = 0; n < kTerms; n++)
			{
				double e = c * (r / 2.0) / (n + 1);		// (-1)^n (r/2)^(2n+1) / (n!(n+1)!)
				Bz += c * b[2 * n];
				dBzdz += c * b[2 * n + 1];
				if (r > 0.0)
					dBzdr += c * 2 * n / r * b[2 * n];
				A += e * b[2 * n];
				Br -= e * b[2 * n + 1];
				dBrdz -= e * b[2 * n + 2];
				// d/dr of e is (2n+1) e / r = c (2n+1) / (2(n+1)), written without dividing by r
				// so it holds on the axis.
				dBrdr -= c * (2 * n + 1) / (2.0 * (n + 1)) * b[2 * n + 1];
				c *= -(r / 2.0) * (r / 2.0) / ((n + 1) * (n + 1));
			}
		}

		public static void jf_loop_g(double a, double r, double z,
			out double A, out double Br, out double Bz,
			out double dBrdr, out double dBrdz, out double dBzdr, out double dBzdz)
		{
			double[] d = loopAxialDerivatives(a, z);
			double[] b = new double[kOrder + 1];
			System.Array.Copy(d, 1, b, 0, kOrder + 1);
			paraxialField(b, r, out A, out Br, out Bz, out dBrdr, out dBrdz, out dBzdr, out dBzdz);
		}

		// A solenoid of inner radius a, outer radius b and length L, centred at the origin, per unit current
		// density: its axial field is the sum of its loops over the winding.
		public static void jf_solenoid_g(double a, double b, double L, double rho, double z,
			out double A, out double Br, out double Bz,
			out double dBrdr, out double dBrdz, out double dBzdr, out double dBzdz)
		{
			double[] axial = new double[kOrder + 1];
			int steps = (b > a) ? kRadialSteps : 0;
			for (int i = 0; i <= steps; i++)
			{
				// Simpson weights are h/3 times 1,4,2,...,4,1 with h = (b-a)/64, and Simpson needs
				// an even step count. With b <= a there is one loop of radius a, weight 1.
				double weight = (steps == 0) ? 1.0 : (b - a) / (3.0 * steps) * ((i == 0 || i == steps) ? 1 : (i % 2 == 1) ? 4 : 2);
				double radius = a + (b - a) * i / System.Math.Max(steps, 1);
				double[] up = loopAxialDerivatives(radius, z + L / 2.0);
				double[] down = loopAxialDerivatives(radius, z - L / 2.0);
				for (int k = 0; k <= kOrder; k++)
					axial[k] += weight * ((L > 0.0) ? up[k] - down[k] : up[k + 1]);
			}
			paraxialField(axial, rho, out A, out Br, out Bz, out dBrdr, out dBrdz, out dBzdr, out dBzdz);
		}
	}
}
