/*
 * Computes the Biot–Savart magnetic field at a test point for a wire given as a polyline of
 * straight segments. Two variants also compute a tangent-directed term and a field-gradient
 * tensor. Each b_wire* method walks the vertices once. It forms the vectors from the test point to
 * both ends of every segment, passes them and their lengths to the matching b_segment* method, and
 * sums the per-segment results. Results carry no current factor and are scaled by MU0_OVER_4PI. A
 * nonzero wireRadiusSquared replaces the formulas wherever the test point lies within that radius
 * of a segment, so values stay finite on or near the wire.
 */
using System;

namespace BiotSavart.BField
{
    public class BWire
    {
        /// <summary>
        /// Scale factor applied to every per-segment result just before it is returned.
        /// </summary>
        const double MU0_OVER_4PI = 0.0000001;

        // I need "cheap fabs" that won't call an external library function
        protected static double fabs(double x)
        {
            return (x < 0.0f) ? -x : x;
        }

        // Library<double> abstraction functions to make porting to other languages easier

        protected static double sqrt(double x)
        {
            return Math.Sqrt(x);
        }

        protected static double cos(double x)
        {
            return Math.Cos(x);
        }

        protected static double sin(double x)
        {
            return Math.Sin(x);
        }

        protected static double log(double x)
        {
            return Math.Log(x);
        }

        protected static double asin(double x)
        {
            return Math.Asin(x);
        }

        //**************************************
        // NAME:	b_wire
        //**************************************
        public static void b_wire(int n, XYZ[] segment, XYZ testpoint, ref XYZ field, double wireRadiusSquared)
        {
            // n is the segment count, so segment must hold at least n+1 points. Results are added
            // to field, never reset, so the caller must zero it or may sum several wires into it.
            // If n <= 0, field is left unchanged.
            if (n <= 0) return;

            XYZ b_s, R0, R1;
            // R0 and R1 point from the test point to the segment's start and end vertices.
            R0.x = segment[0].x - testpoint.x;
            R0.y = segment[0].y - testpoint.y;
            R0.z = segment[0].z - testpoint.z;
            double rr0, rr1;
            rr0 = sqrt(XYZ.Dot(R0, R0));
            for (int s = 0; s < n; s++)
            {
                R1.x = segment[s + 1].x - testpoint.x;
                R1.y = segment[s + 1].y - testpoint.y;
                R1.z = segment[s + 1].z - testpoint.z;
                rr1 = sqrt(XYZ.Dot(R1, R1));
                b_segment(R0, rr0, R1, rr1, out b_s, wireRadiusSquared);
                field.x += b_s.x;
                field.y += b_s.y;
                field.z += b_s.z;
                // The end vector becomes the next segment's start, so each vertex's offset and
                // distance are computed only once.
                R0 = R1;
                rr0 = rr1;
            }
        }

        //**************************************
        // NAME:	b_segment
        //**************************************
        public static void b_segment(XYZ vr0, double r0, XYZ vr1, double r1, out XYZ pb, double wireRadiusSquared)
        {
            // Evaluates c·(r0 × r1) with c = (r0+r1)/(r0·r1·(r0·r1 + d)), which is the closed-form
            // field of a straight segment seen from the origin of vr0 and vr1.
            double k, c, f;
            double d = XYZ.Dot(vr0, vr1);

            f = r0 * r1;
            k = f * (f + d);
            // k is zero when the test point sits on an endpoint (f = 0) or on the segment between
            // its ends (d = −r0·r1); the field is zeroed rather than dividing by zero.
            if (k == 0.0f)
            {
                pb.x = pb.y = pb.z = 0.0f;
                return;
            }

            c = MU0_OVER_4PI * (r0 + r1) / k;

            double L2;
            double alpha2;
            double rperp2;
            double r02 = r0 * r0;
            double r12 = r1 * r1;

            // L2 is the squared segment length, |vr1 − vr0|², expanded using d.
            L2 = r02 + r12 - 2.0f * d;
            // When L2 ≤ 0.001·r0², the segment is short compared with its distance, and the else
            // branch uses c = 1/r0³, the limit of the exact c as vr1 approaches vr0.
            if (L2 > 0.001 * r02)
            {
                // alpha2 is the fraction along the segment of the foot of the perpendicular;
                // outside 0..1 the nearest point is an endpoint. Example: ends (0,0,0) and
                // (1,0,0), test point (0.5,1,0): r0² = r1² = 1.25, d = 0.75, L2 = 1, alpha2 = 0.5,
                // rperp2 = 1.25 − 0.25 = 1.
                alpha2 = 0.5f * (L2 + r02 - r12) / L2;
                if (alpha2 < 0.0f)
                    rperp2 = r02;
                else if (alpha2 > 1.0f)
                    rperp2 = r12;
                else
                    rperp2 = r02 - alpha2 * alpha2 * L2;

                // Inside the wire radius, the field is scaled down linearly with rperp2 so it goes
                // to zero on the axis instead of diverging.
                if (rperp2 < wireRadiusSquared)
                    c *= rperp2 / wireRadiusSquared;
            }
            else c = MU0_OVER_4PI / (r02 * r0);

            // Cross product vr0 × vr1, which is perpendicular to both the segment and the offset
            // to it.
            pb.x = c * (vr0.y * vr1.z - vr0.z * vr1.y);
            pb.y = c * (vr0.z * vr1.x - vr0.x * vr1.z);
            pb.z = c * (vr0.x * vr1.y - vr0.y * vr1.x);
        }

        #region Integration Utilities

        /// <summary>
        /// Same vertex walk as b_wire, but accumulates both the field and the tangent-directed
        /// result A; both are added to, not reset.
        /// </summary>
        public static void b_wire_v(int n, XYZ[] segment, XYZ testpoint, ref XYZ field, ref XYZ A, double wireRadiusSquared)
        {
            if (n <= 0) return;

            XYZ b_s, a_s;
            XYZ R0, R1;
            R0.x = segment[0].x - testpoint.x;
            R0.y = segment[0].y - testpoint.y;
            R0.z = segment[0].z - testpoint.z;
            double rr0, rr1;
            rr0 = sqrt(XYZ.Dot(R0, R0));
            for (int s = 0; s < n; s++)
            {
                R1.x = segment[s + 1].x - testpoint.x;
                R1.y = segment[s + 1].y - testpoint.y;
                R1.z = segment[s + 1].z - testpoint.z;
                rr1 = sqrt(XYZ.Dot(R1, R1));
                b_segment_v(R0, rr0, R1, rr1, out b_s, out a_s, wireRadiusSquared);
                field.x += b_s.x;
                field.y += b_s.y;
                field.z += b_s.z;
                A.x += a_s.x;
                A.y += a_s.y;
                A.z += a_s.z;
                R0 = R1;
                rr0 = rr1;
            }
        }

        /// <summary>
        /// Works in a frame along the segment. It integrates 1/r (result pA, along the tangent) and
        /// the perpendicular field (result pB) over the along-wire coordinate p, from parallel0 to
        /// parallel1, at perpendicular distance rPerp.
        /// </summary>
        public static void b_segment_v(XYZ vr0, double r0, XYZ vr1, double r1, out XYZ pB, out XYZ pA, double wireRadiusSquared)
        {
            XYZ wireUnitTangent;

            double iaParallelBar;
            double ibParallelBar;
            double rPerpSq;
            double rPerp;
            XYZ wireUnitRPerp;

            wireUnitTangent.x = vr1.x - vr0.x;
            wireUnitTangent.y = vr1.y - vr0.y;
            wireUnitTangent.z = vr1.z - vr0.z;
            // A zero-length segment cannot be normalized; a true result is treated as that
            // degenerate case, and both outputs are zeroed.
            if (XYZ.Normalize(ref wireUnitTangent))
            {
                pA.x = pA.y = pA.z = 0.0f;
                pB.x = pB.y = pB.z = 0.0f;
                return;
            }

            // Along-wire coordinates of the two endpoints, measured from the foot of the
            // perpendicular from the test point.
            double parallel0 = XYZ.Dot(vr0, wireUnitTangent);
            double parallel1 = XYZ.Dot(vr1, wireUnitTangent);
            double tmp;

            if (parallel0 > parallel1)
            { // Assume parallel0 <= parallel1, swap = wire reversal
                tmp = parallel0;
                parallel0 = parallel1;
                parallel1 = tmp;
                wireUnitTangent.x *= -1;
                wireUnitTangent.y *= -1;
                wireUnitTangent.z *= -1;
            }

            // Removing the tangent part of vr1 leaves the perpendicular offset from the test point
            // to the wire's line.
            XYZ wrPerp = vr1;
            wrPerp.x -= parallel1 * wireUnitTangent.x;
            wrPerp.y -= parallel1 * wireUnitTangent.y;
            wrPerp.z -= parallel1 * wireUnitTangent.z;
            rPerpSq = XYZ.Dot(wrPerp, wrPerp);
            rPerp = sqrt(rPerpSq);

            // wrPerp × tangent gives the field direction. It is zeroed when the test point lies on
            // the line.
            wireUnitRPerp.x = wireUnitTangent.z * wrPerp.y - wireUnitTangent.y * wrPerp.z;
            wireUnitRPerp.y = wireUnitTangent.x * wrPerp.z - wireUnitTangent.z * wrPerp.x;
            wireUnitRPerp.z = wireUnitTangent.y * wrPerp.x - wireUnitTangent.x * wrPerp.y;
            if (XYZ.Normalize(ref wireUnitRPerp))
            {
                wireUnitRPerp.x = wireUnitRPerp.y = wireUnitRPerp.z = 0.0f;
            }

            double absP1, absP0;

            // A zero-radius filament with the test point on its line contributes nothing.
            if ((wireRadiusSquared == 0.0f) && (rPerp <= 0.0f))
            {
                iaParallelBar = 0.0f;
                ibParallelBar = 0.0f;
            }
            else if (rPerpSq < wireRadiusSquared)
            {
                double wireRadiusCubed;	// Temporary val
                double p0p, p1p;		// -+sqrt( wirerad^2 - rperp^2 )
                double r0p, r1p;		// distances at those limits
                double ib_pplus, ia_pplus;
                double sp0, sp1;

                // Inside the radius, the part of the line within the wire spans p in
                // [−√(a²−rPerp²), +√(a²−rPerp²)].
                p1p = sqrt(wireRadiusSquared - rPerpSq);		// +sqrt( wirerad^2 - rperp^2 )
                p0p = -p1p;		// = -sqrt( wirerad^2 - rperp^2 )
                r1p = sqrt(wireRadiusSquared);
                r0p = r1p;
                // The clipping steps below pull [p0p, p1p] into [parallel0, parallel1]. They set
                // r0p and r1p to the endpoint distance wherever a limit moved onto an endpoint.
                wireRadiusCubed = Math.Sqrt(wireRadiusSquared) * wireRadiusSquared;

                // Clipped values
                if (p0p < parallel0)
                {
                    p0p = parallel0;
                    r0p = r0;
                }
                if (p1p < parallel0)
                {
                    p1p = parallel0;
                    r1p = r0;
                }

                if (p0p > parallel1)
                {
                    p0p = parallel1;
                    r0p = r1;
                }
                if (p1p > parallel1)
                {
                    p1p = parallel1;
                    r1p = r1;
                }

                iaParallelBar = 0.0f;
                ibParallelBar = 0.0f;

                // Outer piece from the segment start up to the interior interval, using the same
                // log and 1/r terms as the normal branch.
                if (parallel0 < p0p)
                {
                    ib_pplus = fabs(p0p) + r0p;
                    ia_pplus = fabs(parallel0) + r0;
                    sp1 = (p0p < 0.0) ? -1.0 : 1.0;
                    sp0 = (parallel0 < 0.0) ? -1.0 : 1.0;

                    // With rPerp zero, the division by rPerp is dropped and ibParallelBar gets no
                    // contribution from this piece.
                    if (rPerp != 0.0f)
                    {
                        iaParallelBar += sp1 * log(ib_pplus / rPerp) - sp0 * log(ia_pplus / rPerp);
                        ibParallelBar += sp0 * (rPerp / (r0 * ia_pplus) - 1.0f / rPerp) - sp1 * (rPerp / (r0p * ib_pplus) - 1.0f / rPerp);
                    }
                    else
                    {
                        iaParallelBar += sp1 * log(ib_pplus) - sp0 * log(ia_pplus);
                    }
                }

                // Interior piece: integrates (3a² − rPerp² − p²)/(2a³) and rPerp/a³, which equal
                // 1/r and rPerp/r³ at r = a, so the interior joins the outer formulas
                // continuously.
                if (p0p < p1p)
                {
                    iaParallelBar += ((3.0f * wireRadiusSquared - rPerpSq) * (p1p - p0p)
                        - p1p * p1p * p1p / 3.0f + p0p * p0p * p0p / 3.0f) / (2.0f * wireRadiusCubed);
                    ibParallelBar += rPerp * (p1p - p0p) / wireRadiusCubed;
                }

                // Outer piece from the interior interval to the segment end.
                if (p1p < parallel1)
                {
                    absP1 = fabs(parallel1) + r1;
                    absP0 = fabs(p1p) + r1p;
                    sp1 = (parallel1 < 0.0) ? -1.0 : 1.0;
                    sp0 = (p1p < 0.0) ? -1.0 : 1.0;

                    if (rPerp != 0.0f)
                    {
                        iaParallelBar += sp1 * log(absP1 / rPerp) - sp0 * log(absP0 / rPerp);
                        ibParallelBar += sp0 * (rPerp / (r1p * absP0) - 1.0f / rPerp) - sp1 * (rPerp / (r1 * absP1) - 1.0f / rPerp);
                    }
                    else
                    {
                        iaParallelBar += sp1 * log(absP1) - sp0 * log(absP0);
                    }
                }
            }
            else
            {
                // Using |p| + r with a sign factor avoids the cancellation that p + r suffers when
                // p is large and negative.
                absP1 = fabs(parallel1) + r1;
                absP0 = fabs(parallel0) + r0;
                double sp0, sp1;
                // Normal
                sp0 = (parallel0 < 0.0) ? -1.0 : 1.0;
                sp1 = (parallel1 < 0.0) ? -1.0 : 1.0;
                // Algebraically asinh(parallel1/rPerp) − asinh(parallel0/rPerp), the integral of
                // 1/r over p.
                iaParallelBar = sp1 * log(absP1 / rPerp)
                    - sp0 * log(absP0 / rPerp);
                // Each bracket reduces to −p/(rPerp·r), so this equals parallel1/(rPerp·r1) −
                // parallel0/(rPerp·r0).
                ibParallelBar = sp0 * (rPerp / (r0 * absP0) - 1.0f / rPerp)
                    - sp1 * (rPerp / (r1 * absP1) - 1.0f / rPerp);
            }

            iaParallelBar *= MU0_OVER_4PI;		// First do the multiplies, 
            ibParallelBar *= MU0_OVER_4PI;		// then the dot products and scales.

            // The integrated 1/r term points along the wire tangent.
            pA.x = iaParallelBar * wireUnitTangent.x;
            pA.y = iaParallelBar * wireUnitTangent.y;
            pA.z = iaParallelBar * wireUnitTangent.z;

            // The field magnitude is applied along the direction from the wrPerp × tangent cross
            // product.
            pB.x = ibParallelBar * wireUnitRPerp.x;
            pB.y = ibParallelBar * wireUnitRPerp.y;
            pB.z = ibParallelBar * wireUnitRPerp.z;
        }
        #endregion

        #region Gradient Things
        //**************************************
        // NAME:	b_wire_g
        //**************************************
        public static void b_wire_g(int n, XYZ[] segment, double wireRadiusSquared, XYZ testpoint, out XYZ A, out XYZ B, out XYZTensor gradB)
        {

            // Unlike b_wire, the outputs are set to zero here rather than accumulated into caller
            // values, so n <= 0 returns all zeros.
            A = XYZ.Make(0.0, 0.0, 0.0);
            B = XYZ.Make(0.0, 0.0, 0.0);
            gradB = new XYZTensor();

            if (n <= 0) return;

            XYZ R0, R1;
            R0.x = segment[0].x - testpoint.x;
            R0.y = segment[0].y - testpoint.y;
            R0.z = segment[0].z - testpoint.z;

            XYZ A_s, B_s;
            XYZTensor gradB_s;

            double rr0, rr1;
            rr0 = sqrt(XYZ.Dot(R0, R0));
            for (int s = 0; s < n; s++)
            {
                R1.x = segment[s + 1].x - testpoint.x;
                R1.y = segment[s + 1].y - testpoint.y;
                R1.z = segment[s + 1].z - testpoint.z;
                rr1 = sqrt(XYZ.Dot(R1, R1));
                b_segment_g(R0, rr0, R1, rr1, wireRadiusSquared, out A_s, out B_s, out gradB_s);
                A.x += A_s.x;
                A.y += A_s.y;
                A.z += A_s.z;
                B.x += B_s.x;
                B.y += B_s.y;
                B.z += B_s.z;
                // The tensor is summed component by component, like the vectors.
                gradB.xx += gradB_s.xx;
                gradB.xy += gradB_s.xy;
                gradB.xz += gradB_s.xz;
                gradB.yx += gradB_s.yx;
                gradB.yy += gradB_s.yy;
                gradB.yz += gradB_s.yz;
                gradB.zx += gradB_s.zx;
                gradB.zy += gradB_s.zy;
                gradB.zz += gradB_s.zz;
                R0 = R1;
                rr0 = rr1;
            }
        }

        //**************************************
        // NAME:	b_segment_uvw
        //**************************************
        private static void b_segment_uvw(double s0, double r0, double s1, double r1, double a,
            out double A, out double B, out double Cuv, out double Cvu, out double Cvw)
        {
            // s0 and s1 are along-wire coordinates of the segment ends, r0 and r1 their distances,
            // and a the perpendicular distance.
            double sp1 = fabs(s1) + r1;
            double sp0 = fabs(s0) + r0;
            double ss1 = (s1 < 0.0) ? -1.0 : 1.0;
            double ss0 = (s0 < 0.0) ? -1.0 : 1.0;

            // make sure we never divide by zero (assumes positive wire radii)
            bool zeroFlag = false;
            // Flags a test point that is nearly on the line's extension beyond the segment,
            // meaning the whole segment is on one side with a tiny next to |s|. Example: s0 = 1,
            // s1 = 2, a = 1e-5 gives a < 1e-4·s0, so the series branch is used.
            if (s1 < 0.0f && a < 0.0001 * -s1)
                zeroFlag = true;
            else if (s0 > 0.0f && a < 0.0001 * s0)
                zeroFlag = true;

            if (!zeroFlag)
            {
                // A is asinh(s1/a) − asinh(s0/a), written in the sign-and-|s| form.
                A = ss1 * log(sp1 / a) - ss0 * log(sp0 / a);
                B = ss0 * (a / (r0 * sp0) - 1.0f / a) - ss1 * (a / (r1 * sp1) - 1.0f / a);
                // B is s1/(a·r1) − s0/(a·r0). Example: s0 = −1, s1 = 1, a = 1, r0 = r1 = √2 gives
                // B = √2 and A = 2·ln(1+√2) ≈ 1.763.
                B = s1 / (a * r1) - s0 / (a * r0);
                // Cuv, Cvu and Cvw are the gradient coefficients combined with the u/v/s frame in
                // b_segment_g.
                Cuv = -B / a;
                Cvu = s0 * (1.0f / (a * a) + 1.0f / (r0 * r0)) / r0 - s1 * (1.0f / (a * a) + 1.0f / (r1 * r1)) / r1;
                Cvw = a * (1.0f / (r0 * r0 * r0) - 1.0f / (r1 * r1 * r1));
            }
            else
            {
                // singularity approx, hopefully we're not too close to it
                double s0sq = s0 * s0;
                // The branch uses expansions in powers of a/s, so no term divides by a. Cvw is set
                // to zero.
                double s0quad = s0sq * s0sq;
                double s1sq = s1 * s1;
                double s1quad = s1sq * s1sq;

                A = (ss1 * log(sp1)) - (ss0 * log(sp0));
                B = (ss0 * (a / (2.0f * s0sq) - 3.0f * a * a * a / (8.0f * s0quad)))
                    - (ss1 * (a / (2.0f * s1sq) - 3.0f * a * a * a / (8.0f * s1quad)));
                Cuv = -(ss0 * (1.0f / (2.0f * s0sq) - 3.0f * a * a / (8.0f * s0quad)))
                    + (ss1 * (1.0f / (2.0f * s1sq) - 3.0f * a * a / (8.0f * s1quad)));
                Cvu = (ss0 * (1.0f / (2.0f * s0sq) - 9.0f * a * a / (8.0f * s0quad)))
                    - (ss1 * (1.0f / (2.0f * s1sq) - 9.0f * a * a / (8.0f * s1quad)));
                Cvw = 0.0f;		// hopefully we're not too close to this singularity
            }
        }

        //**************************************
        // NAME:	b_segment_g
        //**************************************
        public static void b_segment_g(XYZ vr0, double r0, XYZ vr1, double r1, double wireRadiusSquared,
            out XYZ vA, out XYZ vB, out XYZTensor gradB)
        {
            XYZ vs, vu, vv;

            // vs is the unit tangent, and s0, s1 are endpoint coordinates along it.
            vs.x = vr1.x - vr0.x;
            vs.y = vr1.y - vr0.y;
            vs.z = vr1.z - vr0.z;
            if (XYZ.Normalize(ref vs))
            {
                vA.x = vA.y = vA.z = 0.0f;
                vB.x = vB.y = vB.z = 0.0f;
                gradB = new XYZTensor();
                return;
            }

            double s0, s1;

            s0 = XYZ.Dot(vr0, vs);
            s1 = XYZ.Dot(vr1, vs);

            // antiparallel component
            vu.x = s1 * vs.x - vr1.x;
            vu.y = s1 * vs.y - vr1.y;
            vu.z = s1 * vs.z - vr1.z;
            // The length is taken before normalizing, so uLen is the perpendicular distance from
            // the test point to the line.
            double uLenSq = XYZ.Dot(vu, vu);
            double uLen = sqrt(uLenSq);

            // When the test point is on the line, vu has no direction, so a coordinate axis is
            // picked from the tangent's components and made perpendicular to vs.
            if (XYZ.Normalize(ref vu))
            {
                vu.x = vu.y = vu.z = 0.0f;

                if (fabs(vs.y) < fabs(vs.x))
                {
                    if (fabs(vs.z) < fabs(vs.x))
                        vu.z = 1.0f;
                    else
                        vu.y = 1.0f;
                }
                else
                {
                    if (fabs(vs.z) < fabs(vs.x))
                        vu.z = 1.0f;
                    else
                        vu.x = 1.0f;
                }

                // Gram-Schmidt orthonormalization
                double wuDotWs = vu.x * vs.x + vu.y * vs.y + vu.z * vs.z;
                vu.x -= wuDotWs * vs.x;
                vu.y -= wuDotWs * vs.y;
                vu.z -= wuDotWs * vs.z;
                XYZ.Normalize(ref vu);
            }

            // vv = vs × vu completes a right-handed orthonormal frame (vs, vu, vv).
            vv.x = vs.y * vu.z - vs.z * vu.y;
            vv.y = vs.z * vu.x - vs.x * vu.z;
            vv.z = vs.x * vu.y - vs.y * vu.x;
            if (XYZ.Normalize(ref vv))
            {
                vv.x = vv.y = vv.z = 0.0f;
            }

            // x is the wire radius.
            double x = sqrt(wireRadiusSquared);
            double A, B, Cuv, Cvu, Cvw;

            // The interior path runs only when the test point is within the radius of the line and
            // the segment's s range overlaps [−radius, radius].
            if (uLenSq < wireRadiusSquared && s0 < x && s1 > -x)
            {				// only when internal to wire

                double s0p, s1p, a0p, a1p;

                // Interior interval on s, later clipped to [s0, s1] like the one in b_segment_v.
                s0p = -sqrt(wireRadiusSquared - uLenSq);
                s1p = -s0p;
                a0p = sqrt(wireRadiusSquared);
                a1p = a0p;

                // Clipped values
                if (s0p < s0)
                {
                    s0p = s0;
                    a1p = r0;
                }
                if (s1p < s0)
                {
                    s1p = s0;
                    a0p = r0;
                }
                if (s0p > s1)
                {
                    s0p = s1;
                    a1p = r1;
                }
                if (s1p > s1)
                {
                    s1p = s1;
                    a0p = r1;
                }

                double A_s, B_s, Cuv_s, Cvu_s, Cvw_s;

                A = 0.0f;
                B = 0.0f;
                Cuv = 0.0f;
                Cvu = 0.0f;
                Cvw = 0.0f;

                // Outer pieces before and after the interior interval reuse b_segment_uvw with
                // uLen as the perpendicular distance.
                if (s0 < s0p)
                {
                    b_segment_uvw(s0, r0, s0p, a1p, uLen, out A_s, out B_s, out Cuv_s, out Cvu_s, out Cvw_s);
                    A += A_s;
                    B += B_s;
                    Cuv += Cuv_s;
                    Cvu += Cvu_s;
                    Cvw += Cvw_s;
                }

                // over this region, r_perp is constant, varying s
                if (s0p < s1p)
                {
                    // Inside the wire, B grows linearly with uLen, Cuv and Cvu change by ±(s1p −
                    // s0p)/a³, and Cvw receives nothing.
                    double alpha = sqrt(wireRadiusSquared) * wireRadiusSquared; // Temporary	
                    A += ((3.0f * wireRadiusSquared - uLenSq) * (s1p - s0p) - s1p * s1p * s1p / 3.0f + s0p * s0p * s0p / 3.0f) / (2.0f * alpha);
                    double gamma = (s1p - s0p) / alpha; // Temporary
                    B += uLen * gamma;
                    Cuv -= gamma;
                    Cvu += gamma;
                }

                if (s1p < s1)
                {
                    b_segment_uvw(s1p, a0p, s1, r1, uLen, out A_s, out B_s, out Cuv_s, out Cvu_s, out Cvw_s);
                    A += A_s;
                    B += B_s;
                    Cuv += Cuv_s;
                    Cvu += Cvu_s;
                    Cvw += Cvw_s;
                }
            }
            else
            {				// rperp > wireRadius, or we're above or below the wire's extent (fast path)

                // No overlap with the wire interior, so the whole segment uses the closed forms.
                b_segment_uvw(s0, r0, s1, r1, uLen, out A, out B, out Cuv, out Cvu, out Cvw);

            }

            // multiply by scaling factor
            #region scale
            A *= MU0_OVER_4PI;
            B *= MU0_OVER_4PI;
            Cuv *= MU0_OVER_4PI;
            Cvu *= MU0_OVER_4PI;
            Cvw *= MU0_OVER_4PI;
            #endregion

            #region Fields
            // A lies along the tangent, and B along vv.
            vA.x = A * vs.x;
            vA.y = A * vs.y;
            vA.z = A * vs.z;

            vB.x = B * vv.x;
            vB.y = B * vv.y;
            vB.z = B * vv.z;

            // gradB[i][j] = Cuv·u_i·v_j + Cvu·v_i·u_j + Cvw·v_i·s_j, the sum of three outer
            // products in the segment frame, with the row index from the first letter.
            gradB.xx = vu.x * vv.x * Cuv + vv.x * (vu.x * Cvu + vs.x * Cvw);
            gradB.xy = vu.x * vv.y * Cuv + vv.x * (vu.y * Cvu + vs.y * Cvw);
            gradB.xz = vu.x * vv.z * Cuv + vv.x * (vu.z * Cvu + vs.z * Cvw);
            gradB.yx = vu.y * vv.x * Cuv + vv.y * (vu.x * Cvu + vs.x * Cvw);
            gradB.yy = vu.y * vv.y * Cuv + vv.y * (vu.y * Cvu + vs.y * Cvw);
            gradB.yz = vu.y * vv.z * Cuv + vv.y * (vu.z * Cvu + vs.z * Cvw);
            gradB.zx = vu.z * vv.x * Cuv + vv.z * (vu.x * Cvu + vs.x * Cvw);
            gradB.zy = vu.z * vv.y * Cuv + vv.z * (vu.y * Cvu + vs.y * Cvw);
            gradB.zz = vu.z * vv.z * Cuv + vv.z * (vu.z * Cvu + vs.z * Cvw);
            #endregion
        }
        #endregion
    }
}
