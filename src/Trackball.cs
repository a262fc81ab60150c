/*
 * Turns mouse drags into rotations with a virtual trackball and composes rotations through
 * quaternions. Rotations are four doubles: an angle in degrees followed by an axis. startTrackball
 * stores the drag start, center and radius in static fields, so it must run before
 * rollToTrackball, which measures the rotation from that start to the current mouse point.
 * addToRotationTrackball converts the stored and incremental rotations to quaternions, multiplies
 * them and converts back. clearRotationTrackball gives the zero angle that rotationToQuaternion
 * reads as no rotation.
 */
using System;

class Trackball
{
    // angle of mouse drag below which we ignore the drag
    private const double kTol = 0.001;
    private const double kRad2Deg = 180.0 / Math.PI;
    private const double kDeg2Rad = Math.PI / 180.0;

    // trackball parameters
    private static double[] gStartPtTrackball = new double[3];			// start rotation
    /// <summary>
    /// The state is static, so only one drag can be tracked at a time.
    /// </summary>
    private static double[] gEndPtTrackball = new double[3];			// end rotation
    private static double gRadiusTrackball = 0.0;				// trackball square size
    private static double gXCenterTrackball = 0.0;			// trackball center X
    private static double gYCenterTrackball = 0.0;			// trackball center Y

    public static void startTrackball(double x, double y, double originX, double originY, double width, double height)
    {
        double z;
        double m;

        m = width;
        z = height;
        // The radius is half the smaller side. Example: width 200 and height 100 at origin (0,0)
        // give radius 50 and center (100,50); a click at the center starts at (0,0,50).
        if (m > z) gRadiusTrackball = z * 0.5f;
        else gRadiusTrackball = m * 0.5f;
        gXCenterTrackball = originX + width * 0.5f;
        gYCenterTrackball = originY + height * 0.5f;

        gStartPtTrackball[0] = x - gXCenterTrackball;
        gStartPtTrackball[1] = y - gYCenterTrackball;

        z = gStartPtTrackball[0] * gStartPtTrackball[0] + gStartPtTrackball[1] * gStartPtTrackball[1];
        // Points inside the circle are lifted onto the sphere; points outside stay at z = 0.
        if (z > gRadiusTrackball * gRadiusTrackball)
            gStartPtTrackball[2] = 0.0f;
        else
            gStartPtTrackball[2] = Math.Sqrt(gRadiusTrackball * gRadiusTrackball - z);
    }

    public static void rollToTrackball(double x, double y, double[] rot)
    {
        double a;		// Temporary val
        double n;		// Temporary val
        double f;		// Temporary val

        gEndPtTrackball[0] = x - gXCenterTrackball;
        gEndPtTrackball[1] = y - gYCenterTrackball;

        // if mouse is too near the start point, ignore this movement
        if (Math.Abs(gEndPtTrackball[0] - gStartPtTrackball[0]) < kTol && Math.Abs(gEndPtTrackball[1] - gStartPtTrackball[1]) < kTol) return;

        a = gEndPtTrackball[0] * gEndPtTrackball[0] + gEndPtTrackball[1] * gEndPtTrackball[1];
        if (a > gRadiusTrackball * gRadiusTrackball)
            gEndPtTrackball[2] = 0.0f;
        else
            gEndPtTrackball[2] = Math.Sqrt(gRadiusTrackball * gRadiusTrackball - a);

        // The axis is start × end. rot must hold at least four values, with the angle in rot[0].
        rot[1] = gStartPtTrackball[1] * gEndPtTrackball[2] - gStartPtTrackball[2] * gEndPtTrackball[1];
        rot[2] = -gStartPtTrackball[0] * gEndPtTrackball[2] + gStartPtTrackball[2] * gEndPtTrackball[0];
        rot[3] = gStartPtTrackball[0] * gEndPtTrackball[1] - gStartPtTrackball[1] * gEndPtTrackball[0];

        a = gStartPtTrackball[0] * gEndPtTrackball[0] + gStartPtTrackball[1] * gEndPtTrackball[1] + gStartPtTrackball[2] * gEndPtTrackball[2];

        n = Math.Sqrt(gStartPtTrackball[0] * gStartPtTrackball[0] + gStartPtTrackball[1] * gStartPtTrackball[1] + gStartPtTrackball[2] * gStartPtTrackball[2]);
        n = 1.0f / n;

        f = Math.Sqrt(gEndPtTrackball[0] * gEndPtTrackball[0] + gEndPtTrackball[1] * gEndPtTrackball[1] + gEndPtTrackball[2] * gEndPtTrackball[2]);
        f = 1.0f / f;

        a *= n * f;
        var n2 = Math.Sqrt(rot[1] * rot[1] + rot[2] * rot[2] + rot[3] * rot[3]);
        n = n2 * n * f;

        // atan2 of the normalized sine and cosine terms gives the angle between the start and end
        // vectors, in degrees.
        rot[0] = (Math.Atan2(n, a) * kRad2Deg);

        // The axis is scaled to unit length by its own magnitude n2.
        f = 1.0f / n2;
        rot[1] *= f;
        rot[2] *= f;
        rot[3] *= f;
    }

    //-----------------------------------------------------------------------------
    // OpenGL format rotation to quaternion
    //-----------------------------------------------------------------------------
    static void rotationToQuaternion(double[] A, double[] q)
    {
        // Defaults to the identity quaternion (w, x, y, z) = (1, 0, 0, 0) for a zero angle or zero
        // axis.
        q[0] = 1.0f;
        q[1] = 0.0f;
        q[2] = 0.0f;
        q[3] = 0.0f;

        if (A[0] != 0.0f)
        {
            double l, a, d;

            l = Math.Sqrt(A[1] * A[1] + A[2] * A[2] + A[3] * A[3]);
            if (l > 0.0f)
            {
                // Half of the angle in radians, as a quaternion needs.
                a = A[0] * kDeg2Rad * 0.5f;
                d = Math.Sin(a);
                q[0] = Math.Cos(a);
                q[1] = A[1] * d / l;
                q[2] = A[2] * d / l;
                q[3] = A[3] * d / l;
            }
        }
    }

    public static void clearRotationTrackball(double[] r)
    {
        r[0] = r[1] = r[2] = r[3] = 0.0f;
    }

    public static void addToRotationTrackball(double[] dA, double[] A)
    {
        double[] q = new double[4];
        double[] dq = new double[4];
        double[] newQ = new double[4];
        double l, a;

        rotationToQuaternion(A, q);
        rotationToQuaternion(dA, dq);

        // The product dq·q applies the increment dA after the existing rotation A.
        newQ[0] = dq[0] * q[0] - dq[1] * q[1] - dq[2] * q[2] - dq[3] * q[3];
        newQ[1] = dq[0] * q[1] + dq[1] * q[0] + dq[2] * q[3] - dq[3] * q[2];
        newQ[2] = dq[0] * q[2] - dq[1] * q[3] + dq[2] * q[0] + dq[3] * q[1];
        newQ[3] = dq[0] * q[3] + dq[1] * q[2] - dq[2] * q[1] + dq[3] * q[0];

        // With w near ±1 the rotation is negligible, and dividing by sin would blow up, so A
        // becomes 0° about the x axis.
        if (Math.Abs(Math.Abs(newQ[0]) - 1.0) < 0.0000001)
        {
            A[0] = 0.0f;
            A[1] = 1.0f;
            A[2] = A[3] = 0.0f;
            return;
        }
        // fix for acos near 0
        l = Math.Acos(newQ[0]);
        a = Math.Sin(l);
        // Converts back: the angle is 2·acos(w) in degrees, and the axis is the vector part
        // divided by sin of the half angle.
        A[0] = l * 2.0f * kRad2Deg;
        A[1] = newQ[1] / a;
        A[2] = newQ[2] / a;
        A[3] = newQ[3] / a;
    }
}
