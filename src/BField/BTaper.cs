using System;

namespace BiotSavart.BField
{
    public class BTaper
    {
        private static double sqrt(double x)
        {
            return Math.Sqrt(x);
        }

        private static double log(double x)
        {
            return Math.Log(x);
        }

        /**
        Computes three taper factors for a radius varying linearly from a1 at z1 to a2 at z2.
        @param  a1  the initial radius.
        @param  z1  the initial position.
        @param  a2  the final radius.
        @param  z2  the final position
        @param  B0, B1, B2  the three taper factors; all zero when z1 = z2 or a1 = a2 = 0.
        */
        public static void taper2(double a1, double z1, double a2, double z2, out double B0, out double B1, out double B2)
        {
            /*
            bad range indicates that there is no taper
            */
            if (z1 == z2)
            {
                B0 = B1 = B2 = 0.0;
                return;
            }

            double a = a1 * a1;
            double b;                               /* r1   */
            double c = a + z1 * z1;                 /* c    */
            b = sqrt(c);
            double d = b * c;                       /* c3/2 */

            double e = a2 * a2;
            double f;                               /* r2   */
            double g = e + z2 * z2;                 /* c    */
            f = sqrt(g);
            double h = f * g;                       /* c3/2 */

            double i, j, k, m, n, o;

            // With equal radii, p below would be 0, making 1/q infinite and r = 0 * inf = NaN, so
            // this closed form is used instead.
            if (a1 == a2)  /* special case if a1 = a2 */
            {
                if (a1 == 0.0)
                {
                    B0 = B1 = B2 = 0.0;
                    return;
                }

                i = z1 / b;
                m = z2 / f;

                j = a / d;
                n = e / h;

                k = -3.0 * j * i / b;
                o = -3.0 * n * m / f;

                // Example: a1 = a2 = 1, z1 = -1, z2 = 1 gives b = f = sqrt 2 and B0 = -1/sqrt 2.
                B0 = (i - m) / 2.0;

                B1 = (n - j) / 2.0;

                B2 = (k - o) / 2.0;

                return;
            }

            double p = (a2 - a1) / (z2 - z1);
            double q = p * p;
            // p * sqrt(1 + 1/p^2) equals sign(p) * sqrt(1 + p^2), so r keeps the slope's sign. For
            // example, p = 1 gives r = sqrt 2 and s = 1/sqrt 2.
            double r = p * sqrt(1.0 + 1.0 / q);
            double s = q / r;
            double t = z1 + r * b + p * a1;

            double u, v;
            double w = z2 + r * f + p * a2;

            u = 1.0 + r * z1 / b;
            double x = 1.0 + r * z2 / f;

            v = r * a / d;
            double y = r * e / h;

            B0 = z1 / b - z2 / f + p * (a2 / f - a1 / b) + s * log(t / w);

            // Here 2 r^2 = 2 (1 + p^2) for any slope.
            B0 = B0 / (2.0 * r * r);

            double z = a1 * (a1 + p * z1) / d + s * u / t;
            double aa = a2 * (a2 + p * z2) / h + s * x / w;

            B1 = aa - z;

            B1 = B1 / (2.0 * r * r);

            double aq = a1 * (p - 3.0 * (a1 + p * z1) * z1 / c) / d + s * (v - u * u / t) / t;
            double @as = a2 * (p - 3.0 * (a2 + p * z2) * z2 / g) / h + s * (y - x * x / w) / w;

            B2 = aq - @as;

            B2 = B2 / (2.0 * r * r);
        }

    }
}
