using System;

/// <summary>
/// Special functions for Ni's expression evaluator: Bessel J0, the error function and its complement.
/// </summary>
public static class SpecialFunction
{
	// Bessel function of the first kind of order zero: power series near the origin,
	// Hankel's asymptotic expansion further out.
	public static double j0(double x)
	{
		x = Math.Abs(x);
		if (x < 12.0)
		{
			double term = 1.0, sum = 1.0;
			for (int k = 1; k < 60; k++)
			{
				term *= -x * x / (4.0 * k * k);
				sum += term;
			}
			return sum;
		}
		double a = 1.0, p = 1.0, q = 0.0;
		for (int k = 1; k <= 20; k++)
		{
			a *= (2 * k - 1) * (2 * k - 1) / (8.0 * x * k);
			double signed = (k % 4 == 1 || k % 4 == 2) ? -a : a;
			if (k % 2 == 1)
				q += signed;
			else
				p += signed;
		}
		double chi = x - Math.PI / 4.0;
		return Math.Sqrt(2.0 / (Math.PI * x)) * (p * Math.Cos(chi) - q * Math.Sin(chi));
	}

	// erf by its Taylor series for small arguments, otherwise from erfc
	public static double erf(double x)
	{
		if (Math.Abs(x) > 2.5)
			return x > 0 ? 1.0 - erfc(x) : erfc(-x) - 1.0;
		double term = x, sum = x, x2 = x * x;
		for (int n = 1; n < 100 && Math.Abs(term) > 1e-17 * Math.Abs(sum); n++)
		{
			term *= -x2 / n;
			sum += term / (2 * n + 1);
		}
		return 2.0 / Math.Sqrt(Math.PI) * sum;
	}

	// erfc by the continued fraction of Laplace for large arguments
	public static double erfc(double x)
	{
		if (x < 2.5)
			return 1.0 - erf(x);
		double f = x;
		for (int k = 60; k >= 1; k--)
			f = x + k / (2.0 * f);
		return Math.Exp(-x * x) / (Math.Sqrt(Math.PI) * f);
	}
}
