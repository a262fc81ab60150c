namespace BiotSavart.BField
{
/** A class for calculating on-axis and paraxial fields **/
public class BParaxial : CMath
{
    /// <summary>
    /// Equals mu0/2 = 2*pi*1e-7, with mu0 = 4*pi*1e-7.
    /// </summary>
    private const double MU0_OVER_2 = 6.283185307179586e-07;

/*
b_loop3 (a, r1, z, bz)
a   = radius
r1  = field point radius
z   = field point height on axis
bz  = returned field variables
*/
public static void b_loop_paraxial(double a, double r, double z, out double br, out double bz)
{
    double a_squared;
    // Points closer to the axis than 1e-6 of the loop radius count as on axis, so br is exactly 0
    // and bz uses the closed-form loop value. For example, a = 0.1 gives a cut-off of 1e-7.
    if (r < (1e-6*a)) {
        a_squared = a*a;
        double z_squared = z*z;
        double distance_squared = a_squared + z_squared;
        br = 0;
        bz = MU0_OVER_2 * a_squared / (distance_squared * CMath.sqrt(distance_squared));
        return;
    }
    double []bz3 = new double[4];

	double r_squared = r * r;

	// Find B_z to third order: bz3[0] = Bz, zbz3[1] = Bz/dz, bz3[2] = d^2Bz/dz^2, bz3[3] = d^3Bz/dz^3
    loop3(a, z, bz3);

    // This is the third-order paraxial expansion from div B = 0: Br = -r/2 (Bz' - r^2/8 Bz''') and
    // Bz(r) = Bz - r^2/4 Bz''. Accuracy drops as r grows.
    br = -0.5 * r *
	         (bz3[1] - 0.125 * bz3[3] * r_squared);

    bz = bz3[0] - 0.25 * bz3[2] * r_squared;
}

/*
b_solenoid3 (Ri, Ro, L, r1, z, bz)

Ri = inner radius
Ro = outer radius
L  = height of cylindrical solenoid
r1 = off-axis distance for field
z  = height of field calculation point on axis
bz = magnetic field at z
*/
public static void b_solenoid_paraxial(
    double Ri, double Ro, double L,
    double r,
    double z,
    out double br, out double bz)
{
	// Only an exact zero radius takes the axial routine. Its argument order is (z, Ri, Ro, L).
	if (r == 0) {
		br = 0;
        bz = BSolenoidAxial.b_solenoid_axial(z, Ri, Ro, L);
        return;
	}

    double []bz3 = new double[4];

	double r_squared = r * r;

	// Geometry is chosen by exact equality: Ri == Ro means a loop or thin shell, and L == 0 means
	// a flat winding.
	if (Ri == Ro) {
		if (L == 0) {
			// field for single paraxial loop
			loop3(Ri, z, bz3); /* returns bz3[0] = Bz, bz3[1] = Bz/dz, bz3[2] = d^2Bz/dz^2, bz3[3] = d^3Bz/dz^3 */
		} else {
			// A thin shell uses buis3, a flat annulus uses pannekoek3 and a thick winding uses
			// klos3.
			buis3(Ri, L, z, bz3);
		}
	} else {
		if (L == 0) {
			pannekoek3(Ri, Ro, z, bz3);
		} else {
			klos3(Ri, Ro, L, z, bz3);
		}
	}
    br = -0.5 * r *
	         (bz3[1] - 0.125 * bz3[3] * r_squared);

    bz = bz3[0] - 0.25 * bz3[2] * r_squared;
}
/*
loop3 (a, z, bz)

a = loop radius (m)
z = position along the loop axis (distance from center of loop) (m)
bz[0-3] = returned values Bz, dBz/dz, d^2Bz/dz^2, d^3Bz/dz^3
*/
private static void loop3(double a, double z, double []bz)
{
	// r holds the squared distance a^2 + z^2, not a distance. At z = 0 the odd derivatives vanish
	// and bz[2] = -3 Bz / a^2.
	double r = a * a + z * z;

	bz[0] = MU0_OVER_2 * a * a / (r * CMath.sqrt(r));
	bz[1] = - 3.0 * z * bz[0] / r;
	bz[2] = 3.0 * (5.0 * z * z / r - 1.0) * bz[0] / r;
	bz[3] = 15.0 * (3.0 / r - 7.0 * z * z / (r * r)) * z * bz[0] / r;
}
/*
klos3 (Ri, Ro, L, z, bz)

Ri, Ro, L = cylinder dimensions m
z	 = offset along cylinder axis after Klos et al.
bz	 = magnetic field components and derivatives

Found by expanding Korenev's result for a cylinder to obtain the paraxial fields to 3rd order
z is offset along cylinder, where the circle is in the x.y plane

this is MU0/2 * the Cartesian version given by Korenev, but all terms in bz[0..] include a factor of r*r
*/
private static void klos3(double Ri, double Ro, double L, double z, double []bz)
{
	// z is defined from center along z axis
	double z2 = z + 0.5 * L;
	double z1 = z - 0.5 * L;
	double x, y, w, u, log12, log34, x02, x12, x22, x32;

	double z22 = z2 * z2;
	double Ro_squared = Ro * Ro;

    double Ri_squared = Ri * Ri;
    // Ri and Ro must be non-zero, since these ratios divide by their squares.
    x02 = z22/Ro_squared;
    x12 = z22/Ri_squared;

    double z12 = z1 * z1;
    x22 = z12/Ro_squared;
    x32 = z12/Ri_squared;

    x = 1.0/CMath.sqrt(1.0+x02);
    y = 1.0/CMath.sqrt(1.0+x12);
    w = 1.0/CMath.sqrt(1.0+x22);
    u = 1.0/CMath.sqrt(1.0+x32);

    log12 = CMath.log(Ro/Ri*(1.0 + 1.0/x)/(1.0 + 1.0/y));
    log34 = CMath.log(Ro/Ri*(1.0+1.0/w)/(1.0+1.0/u));

    // to avoid repeated calc

    double x2 = x * x;
    double y2 = y * y;
    double w2 = w * w;
    double u2 = u * u;

    double x3 = x2 * x;
    double y3 = y2 * y;
    double w3 = w2 * w;
    double u3 = u2 * u;
    double x5 = x3 * x2;
    double y5 = y3 * y2;
    double w5 = w3 * w2;
    double u5 = u3 * u2;

    bz[0] = MU0_OVER_2 * (z2*log12 - z1*log34);

    bz[1] = MU0_OVER_2 * (log12 - log34 - x + y + w - u);


	// At z = +L/2, z1 is 0, and at z = -L/2, z2 is 0; these branches drop the terms that would
	// divide by them. bz[2] carries MU0_OVER_2 in every branch, while bz[3] gets it once below.
	if (z == 0.5 * L) {
		bz[2] = -MU0_OVER_2 / z2 * (x3 - y3);
		bz[3] = (x3-y3) / z22 + 3.0 / Ro_squared * (x5 - w5) - 3.0 / (2.0 * Ri_squared) + 3.0 / (2 * Ro_squared) + 3.0 / Ri_squared * (u5 - y5);
	} else if (z == -0.5 * L) {
		bz[2] = MU0_OVER_2 / z1 * (w3 - u3);
		bz[3] = 3.0 / (2.0 * Ri_squared) - 3.0 / (2.0 * Ro_squared) + 3.0 / Ro_squared * (x5 - w5) + (u3-w3) / z12 + 3.0 / Ri_squared * (u5 - y5);
	} else {
		bz[2] = MU0_OVER_2 * ((y3 - x3)/z2 + (w3 - u3)/z1);
		bz[3] = (x3-y3) / z22 + 3.0 / Ro_squared * (x5 - w5) + (u3-w3) / z12 + 3.0 / Ri_squared * (u5 - y5);
	}
	bz[3] *= MU0_OVER_2;
}
/*
buis3 (a, len, z, bz)

a = solenoid radius
len = solenoid length
z = position along axis, from center of solenoid
bz = magnetic field components and derivatives

Expansion of Magnetic field due to infinite solenoid

Expanding the integral of Bz in terms of derivatives of a function
using Stokes' law

this is MU0/2 * the Cartesian version given by Korenev, but all terms in bz include a factor of r*r

*/
private static void buis3(double a, double len, double z, double []bz)
{
	double a_squared = a*a;

	// zm and zp are z measured from the ends at +len/2 and -len/2. r1 and rr1 are the cubes of the
	// end distances, and r2 and rr2 their fifth powers.
	double zm = z - 0.5*len;
	double zm2 = zm*zm;
	double r2a = a_squared    + zm2;
	double r = CMath.sqrt(r2a);
	double r1 = r * r2a;
	double r2 = r1 * r2a;

	double zp = z + 0.5*len;
	double zp2 = zp*zp;
	double r2b = a_squared    + zp2;
	double rr = CMath.sqrt(r2b);
	double rr1 = rr * r2b;
	double rr2 = rr1 * r2b;

	// bz[0] is scaled by MU0_OVER_2 alone, and bz[1..3] also by a^2. Example: len = 2a at z = 0
	// gives bz[0] = 2a/(a*sqrt 2) = sqrt 2 before scaling.
	bz[0] = zp/rr - zm/r;
    bz[1] = 1.0 / rr1 - 1.0 / r1;
    bz[2] = -3.0 * (zp / rr2 - zm / r2);
	bz[3] = 3.0 * ((5.0 * zp2 / r2b - 1.0) / rr2 - (5.0 * zm2 / r2a - 1.0) / r2);

    bz[0] *= MU0_OVER_2;
    bz[1] *= a_squared * MU0_OVER_2;
    bz[2] *= a_squared * MU0_OVER_2;
    bz[3] *= a_squared * MU0_OVER_2;
}
/*
pannekoek3 (a_1, a_2, z, bz)

a_1 = inner radius
a_2 = outer radius
z = height above the symmetry plane
bz = returned values bz[0] = Bz, bz[1] = dBz/dz, bz[2] = d2Bz/dz2

Expand Pannekoek ring result for B along z axis if a_1 and a_2 are
both significantly greater than z
*/
private static void pannekoek3(double a_1, double a_2, double z, double []bz)
{
	// Needs a_1 > 0 or z != 0, because p1 = a_1 + r1 feeds a log and denominators.
	double z_squared = z * z;
	double z_cubed = z * z_squared;
	double a1_squared = a_1 * a_1;
	double r1_squared = a1_squared + z_squared;
	double r1 = CMath.sqrt(r1_squared);
	double r1_to_the_3 = r1 * r1_squared;
	double r1_to_the_5 = r1_squared * r1_to_the_3;
	double p1 = a_1 + r1;
	double h1 = 1.0/p1 + a_1/r1_squared;
	double hp1 = 1.0/(p1 * p1) + 2.0 * a_1 / r1_to_the_3;
	double hpp1 = 2.0/(p1 * p1 * p1) + 6.0 * a_1/(r1 * r1_to_the_3);

	double a2_squared = a_2 * a_2;
	double r2_squared = a2_squared + z_squared;
	double r2 = CMath.sqrt(r2_squared);
	double r2_to_the_3 = r2 * r2_squared;
	double r2_to_the_5 = r2_squared * r2_to_the_3;
	double p2 = a_2 + r2;
	double h2 = 1.0/p2 + a_2/r2_squared;
	double hp2 = 1.0/(p2 * p2) + 2.0 * a_2 / r2_to_the_3;
	double hpp2 = 2.0/(p2 * p2 * p2) + 6.0 * a_2/(r2 * r2_to_the_3);

	// At z = 0 this is ln(a_2/a_1) - 1 + 1; for example, a_1 = 1 and a_2 = e give 1 before
	// scaling.
	bz[0] = CMath.log(p2/p1) - a_2 / r2+ a_1 / r1;
	bz[1] = z * (h2 / r2 - h1 / r1);
	bz[2] = (a2_squared * h2 / r2_to_the_3 - z_squared * hp2 / r2_squared)
		-   (a1_squared * h1 / r1_to_the_3 - z_squared * hp1 / r1_squared);

	bz[3] = -3.0 * a2_squared * z * h2 / r2_to_the_5
		+   ((2.0 * z_squared - a2_squared) / r2_squared - 2.0) * z *hp2 / r2_squared
		+   z_cubed / r2_to_the_3 * hpp2;
	bz[3] -= -3.0 * a1_squared * z * h1 / r1_to_the_5
		+    ((2.0 * z_squared - a1_squared)/r1_squared - 2.0) * z * hp1/ r1_squared
		+    z_cubed / r1_to_the_3 * hpp1;

	bz[0] *= MU0_OVER_2;
	bz[1] *= MU0_OVER_2;
	bz[2] *= MU0_OVER_2;
	bz[3] *= MU0_OVER_2;
}
}
}
