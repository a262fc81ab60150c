using System;

namespace BiotSavart.BField
{
    public class BLoop
    {
        /// <summary>
        /// MU0 equals 4π times MU0_OVER_4PI; the two must stay consistent.
        /// </summary>
        private const double MU0 = 1.2566370614359173e-6;
        private const double MU0_OVER_4PI = 1e-7;

        /**
        @param  a radius of source loop
        @param  r radius desired
        @param  z position desired
        @param  Br, Bz the radial and axial magnetic flux density in Teslas per unit current.
        @param  eps if not zero, the field is scaled down where the squared distance to the loop is below eps.
        */
        public static void b_loop(double a, double r, double z, out double Br, out double Bz, double eps)
        {
            // All results are per unit current; a point exactly on the loop gives zero field
            // instead of the infinite true value.
            double a2 = a * a;
            double r2;
            double z2 = z * z;
            double x, z1, z2a, z1a;

            /*
            off-axis formula leads to bad evaluation near axis
            */

            if (r < smallRadiusThreshold * a)
            {
                z1 = a2 + z2;

                // On-axis field μ0·a²/(2(a²+z²)^1.5); for a = 1 and z = 0 this is μ0/2 ≈ 6.283e-7
                // T.
                Bz = MU0 * a2 / (2.0 * z1 * Math.Sqrt(z1));

                double dBzdz = -3.0 * Bz * z / z1;

                // Zero divergence with Br linear in r near the axis gives 2·dBr/dr = −dBz/dz.
                double dBrdr = -dBzdz / 2.0;

                Br = r * dBrdr;

                return;
            }

            r2 = r * r;

            z1 = (a + r) * (a + r) + z2;
            // From here z2 holds the squared distance to the wire, not z·z, so the formulas below
            // use z * z explicitly.
            z2 = (a - r) * (a - r) + z2;
            // x is k², in [0, 1] for a, r ≥ 0, reaching 1 only on the loop (r = a, z = 0).
            x = 4.0 * a * r / z1;

            /*
            off-axis formula leads to bad evaluation on the loop itself (r=a, z=0)
            */

            if (1.0 - x < 1.0e-12)
            {
                Br = 0.0;
                Bz = 0.0;
                return;
            }

            // z2a receives K and z1a receives E.
            cel(x, out z2a, out z1a);

            double mu = 2.0 * MU0_OVER_4PI / Math.Sqrt(z1);

            // Within sqrt(eps) of the wire the field is scaled linearly with the squared distance,
            // falling to zero on the wire.
            if (eps != 0.0)
            {
                if (z2 < eps)
                    mu *= z2 / eps;
            }

            Br = mu * (z / r) * ((-z2a + (a2 + r2 + z * z) * z1a / z2));
            Bz = mu * (z2a + (a2 - r2 - z * z) * z1a / z2);
        }

        /**
        @param  a radius of source loop in meters.
        @param  r radius in meters.
        @param  z position in meters.
        @param  A, Br, Bz the magnetic vector potential and the radial and axial flux density in Teslas per unit current.
        @param  wireRadiusSquared the squared wire radius; inside the wire a local approximation is used.
        */

        public static void b_loop_v(double a, double r, double z, out double A, out double Br, out double Bz, double wireRadiusSquared)
        {
            double a2 = a * a;
            double r2;
            double z2 = z * z;
            double x, z1, zm, z1a;

            /*
            off-axis formula leads to bad evaluation near axis
            */

            if (r < smallRadiusThreshold * a)
            {
                z1 = a2 + z2;

                Bz = MU0 * a2 / (2.0 * z1 * Math.Sqrt(z1));

                double dBzdz = -3.0 * Bz * z / z1;

                double dBrdr = -dBzdz / 2.0;

                Br = r * dBrdr;

                // Vector potential of a locally uniform field, A = r·Bz/2.
                A = r * Bz / 2.0;

                return;
            }

            r2 = r * r;

            z1 = (a + r) * (a + r) + z2;
            zm = (a - r) * (a - r) + z2;
            x = 4.0 * a * r / z1;

            /*
            if point appears to be inside wire, use dipole approx
            integrating circular filamentary sources around ring
            */

            if (zm < wireRadiusSquared)
            {
                double s = Math.Sqrt(wireRadiusSquared);
                double Bzp, Brp, Ap;
                b_loop_v(a, (a - s), 0.0, out Ap, out Brp, out Bzp, 0.0);
                double Bzm, Brm, Am;
                b_loop_v(a, (a + s), 0.0, out Am, out Brm, out Bzm, 0.0);
                // Bz = B0 + 2·B1·y reproduces Bzp at y = −s and Bzm at y = +s.
                double B0 = (Bzm + Bzp) / 2.0;
                double B1 = (Bzm - Bzp) / (4.0 * s);
                double B2 = B1;
                double dBzdr = (Am - Ap) / (2.0 * s);
                // A0 makes the quadratic equal Am at y = +s and Ap at y = −s.
                double A0 = Am - dBzdr * s - B1 * wireRadiusSquared;
                double y = r - a;
                A = A0 + dBzdr * y + B1 * y * y + B2 * z * z;
                Br = -2.0 * B2 * z;
                Bz = B0 + 2.0 * B1 * y;
                return;
            }

            /*
            off-axis formula leads to bad evaluation on the loop itself (r=a, z=0)
            */

            if (wireRadiusSquared == 0.0 && 1.0 - x < 1.0e-12)
            {
                A = 0.0;
                Br = 0.0;
                Bz = 0.0;
                return;
            }

            // x is negative only when a and r have opposite signs.
            if (x < 0.0)
            {
                Br = 0.0;
                Bz = MU0 * a2 / (2.0 * z1 * Math.Sqrt(z1));
                A = r * Bz / 2.0;
                return;
            }

            double C;
            cel(x, out C, out z1a);

            double d2 = 2.0 * MU0_OVER_4PI / Math.Sqrt(z1);
            A = d2 * (z1 / r) * ((1.0 - x/2.0) * C - z1a);

            Br = d2 * (z / r) * (-C + (a2 + r2 + z2) * z1a / zm);
            Bz = d2 * (C + (a2 - r2 - z2) * z1a / zm);
        }

        /**
        @param  a radius of source loop in meters.
        @param  wireRadiusSquared the squared wire radius; inside the wire a local approximation is used.
        @param  r radius in meters.
        @param  z position in meters.
        @param  A, Br, Bz the magnetic vector potential and the radial and axial flux density in Teslas per unit current.
        @param  dBrdr, dBrdz, dBzdr, dBzdz the gradients of the flux density.
        */

        public static void b_loop_g(double a, double wireRadiusSquared, double r, double z,
            out double A, out double Br, out double Bz,
            out double dBrdr, out double dBrdz, out double dBzdr, out double dBzdz)
        {
            double a2 = a * a;
            double r2;
            double z2 = z * z;
            double x, z1, zm, z1a;

            /*
            off-axis formula leads to bad evaluation near axis
            */

            if (r < smallRadiusThreshold * a)
            {
                z1 = a2 + z2;

                Bz = MU0 * a2 / (2.0 * z1 * Math.Sqrt(z1));

                A = r * Bz / 2.0;

                dBzdz = -3.0 * Bz * z / z1;
                dBrdr = -dBzdz / 2.0;
                // Equals dBzdr because the field is curl-free; both come from −(r/2)·d²Bz/dz².
                dBrdz = -(r / 2.0) * 3.0 * (5.0 * z * z / z1 - 1.0) * Bz / z1;
                dBzdr = -(r / 2.0) * 3.0 * (5.0 * z * z / z1 - 1.0) * Bz / z1;
                Br    = r * dBrdr;

                return;
            }

            r2 = r * r;

            z1 = (a + r) * (a + r) + z2;
            zm = (a - r) * (a - r) + z2;
            x = 4.0 * a * r / z1;

            /*
            if point appears to be inside wire, use dipole approx
            integrating circular filamentary sources around ring
            */

            if (zm < wireRadiusSquared)
            {
                double s = Math.Sqrt(wireRadiusSquared);
                double Bzp, Brp, Ap;
                b_loop_v(a, (a - s), 0.0, out Ap, out Brp, out Bzp, 0.0);
                double Bzm, Brm, Am;
                b_loop_v(a, (a + s), 0.0, out Am, out Brm, out Bzm, 0.0);
                double B0 = (Bzm + Bzp) / 2.0;
                double B1 = (Bzm - Bzp) / (4.0 * s);
                double B2 = B1;
                double dAdr = (Am - Ap) / (2.0 * s);
                double A0 = Am - dAdr * s - B1 * wireRadiusSquared;
                double y = r - a;
                A = A0 + dAdr * y + B1 * y * y + B2 * z * z;
                Br = -2.0 * B2 * z;
                Bz = B0 + 2.0 * B1 * y;
                // These are the exact gradients of the linear model above, so both diagonal terms
                // are zero.
                dBrdr = 0.0;
                dBrdz = -2.0 * B2;
                dBzdr = 2.0 * B1;
                dBzdz = 0.0;
                return;
            }

            /*
            off-axis formula leads to bad evaluation on the loop itself (r=a, z=0)
            */

            if (wireRadiusSquared == 0.0 && 1.0 - x < 1.0e-12)
            {
                // On the filament the potential and gradients are reported as infinite while the
                // field components are zero.
                A     = Double.PositiveInfinity;
                Br    = 0.0;
                Bz    = 0.0;
                dBrdr = Double.PositiveInfinity;
                dBrdz = Double.PositiveInfinity;
                dBzdz = Double.PositiveInfinity;
                dBzdr = Double.PositiveInfinity;
                return;
            }

            double C;
            // The AGM routine is used here, unlike the polynomial fit in the other two methods.
            cel165(x, out C, out z1a);

            double d2 = 2.0 * MU0_OVER_4PI / Math.Sqrt(z1);
            A = d2 * (z1 / r) * ((1.0 - x/2.0) * C - z1a);

            Br = d2 * (z / r) * (-C + (a2 + r2 + z2) * z1a / zm );
            Bz = d2 * ( C + (a2 - r2 - z2) * z1a / zm );

            dBrdz  = d2 / r *
                (C * (z2 * (a2 + r2 + z2) / (z1 * zm) - 1.0)
                            + z1a * ((1.0 - 2.0 * z2 / z1) * (a2 + r2 + z2) / zm + z2 / zm - 4.0 * a * r * z2 / (zm * zm)));

            dBzdz  = d2 * (z / z1) *
                      ( C * ((a2 - r2 - z2) / zm )
                            + z1a * (-3.0 * z1 / zm - 2.0 * (1.0 + z1 / zm) *  (a2 - r2 - z2) / zm));

            // Zero divergence in cylindrical form: dBr/dr + Br/r + dBz/dz = 0.
            dBrdr = - dBzdz - Br/r;
            // Zero curl: dBr/dz = dBz/dr.
            dBzdr =   dBrdz;

            return;
        }

        /**
        complete elliptic integrals by polynomial approximation, with parameter m = k^2.
        @param  m   the parameter of the integrals
        @param  elk K(m), the complete elliptic integral of the first kind
        @param  ele E(m), the complete elliptic integral of the second kind
        */
        private static void cel(double m, out double elk, out double ele)
        {
            // Short series for small m, where the logarithmic fit below loses accuracy.
            if (m < 0.001)
            {
                elk = Math.PI / 2.0 * (1.0 + m * (1.0 / 4.0 + m * (9.0 / 64.0 + m * 25.0 / 256.0)));
                ele = Math.PI / 2.0 * (1.0 - m * (1.0 / 4.0 + m * (3.0 /64.0 + m * 25.0 / 1280.0)));
                return;
            }

            // The fit is in the complementary parameter 1 − m; as m approaches 1 the log term
            // makes K grow without bound.
            double x = 1.0 - m;

            double start = -Math.Log(x);

            double  a0= 1.38629436112;
            double  a1= 0.09666344259;
            double  a2= 0.03590092383;
            double  a3= 0.03742563713;
            double  a4= 0.01451196212;
            double  b0= 0.5;
            double  b1= 0.12498593597;
            double  b2= 0.06880248576;
            double  b3= 0.03328355346;
            double  b4= 0.00441787012;

            elk = (a0 + x * (a1 + x * (a2 + x * (a3 + x * a4)))) + (b0 + x * (b1 + x * (b2 + x * (b3 + x * b4)))) * start;

            double    a0a=1.0;
            double    a1a=0.44325141463;
            double    a2a=0.06260601220;
            double    a3a=0.04757383546;
            double    a4a=0.01736506451;
            double    b0a=0.24998368310;
            double    b1a=0.09200180037;
            double    b2a=0.04069697526;
            double    b3a=0.00526449639;

            ele = (a0a + x * (a1a + x * (a2a + x * (a3a + x * a4a)))) + (x * (b0a + x * (b1a + x * (b2a + x * b3a)))) * start;
            return;
        }  /* cel */

        /**
        complete elliptic integrals by the arithmetic-geometric mean, with parameter m = k^2.
        @param  m   the parameter of the integrals
        @param  K   K(m), the complete elliptic integral of the first kind.
        @param  E   E(m), the complete elliptic integral of the second kind.
        */
        private static void cel165(double m, out double K, out double E)
        {
            double tol = 1e-8;
            double m1 = 1.0 - m;

            // Only 0 ≤ m < 1 is accepted; anything else returns zeros.
            if (m1 > 1.0 || m1 <= 0.0)
            {
                K = 0.0;
                E = 0.0;
                return;
            }

            double a = 1.0;
            double b = Math.Sqrt(m1);
            double c = (a - b) / 2.0;

            double x;
            double sum;

            double twoToTheN = 1.0;
            double glast = m;
            sum = 0.0;

            int maxIter = 20;
            int iter = 0;

            // Stops when the AGM terms agree to a relative 1e-8, or after 20 iterations.
            while ((Math.Abs(c) >= tol * a || glast > tol * sum) && (iter < maxIter))
            {
                iter++;

                sum = sum + glast;
                c = (a - b) / 2.0;
                twoToTheN = twoToTheN + twoToTheN;
                x = (a + b) / 2.0;
                b = Math.Sqrt(a * b);
                a = x;
                // Accumulates 2^n·c_n², starting from c0² = m; this gives E = K(1 − sum/2).
                glast = twoToTheN * c * c;
            }

            sum = sum + glast;
            // π/(a + b) equals π/(2·AGM) once a ≈ b; for m = 0 the loop is skipped and K = E =
            // π/2.
            K = Math.PI / (a + b);
            E = K * (1.0 - sum / 2.0);

            return;
        }  // cel165

        private static double smallRadiusThreshold = 1.0e-4;
    }
}
