namespace BiotSavart.BField
{
	public class BSolenoidAxial : CMath
	{
		const double MU0_OVER_2 = 6.283185307179586e-07;

		// Axial field of a solenoid of inner radius r1, outer radius r2 and length len,
		// centred at the origin, at distance z along the axis
		public static double b_solenoid_axial(double z , double r1 , double r2 , double len)
		{
			double b , c , d , e , f , g , h , i , j , k , m , n , o , p , q , r;

			double z1 = 0.5 * len;
		
			// Uses the same exact-equality dispatch as BParaxial: equal radii mean a loop or
			// shell, and zero length means a flat winding.
			if (r1 == r2) {
                if (len == 0) {
                    // single ring
                    h = r1 * r1;
                    i = h + z * z;
                    // At z = 0 this is MU0_OVER_2 / r1, i.e. mu0/(2 r1) per unit current.
                    return (MU0_OVER_2 * h / ( i * sqrt(i) ) );
                }
                else {
                    // thin cylindrical shell
				    j = r1 * r1;
                    d = z1 + z;
                    e = d * d;
                    f = z - z1;
                    g = f * f;
                    h = d  / sqrt (e + j);
			        i = f  / sqrt (g + j);

				    b = h - i;
                    return (MU0_OVER_2 * b);
                }
			}
			else {
				if (len == 0) {
					// flat disc winding
					j = r1 * r1;
					c = z * z;
					k = r1;
					m = sqrt (k * k + c);
					n = k + m;
					o = r2;
					p = sqrt (o * o + c);
					q = o + p;
					return ( MU0_OVER_2 * (log (q / n) - o / p + k / m));
				}
				else {
					// thick solenoid, constant current density
                    d =  z1 + z;
                    // End distances are scaled by r1, so r1 must be non-zero. At z = 0, e = g =
                    // len/(2 r1).
                    e =  d / r1;
                    f =  z1 - z;
                    g =  f / r1;

                    h = r2 / r1;
                    r = h * h;
                    b = e * log ((h + sqrt (r + e * e)) / (1 + sqrt (1 + e * e)));
                    b = b + g * log ((h + sqrt (r + g * g)) / (1 + sqrt (1 + g * g)));

					return (MU0_OVER_2 * r1 * b);
				}
			}
		}
	
	}
}
