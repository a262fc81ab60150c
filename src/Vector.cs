/// <summary>
/// Holds a three-component double vector with static helpers for building, dot and cross products,
/// exact component-wise equality and in-place normalization; Normalize1 reports the original
/// length, which is zeroed when it falls below 1e-8, and in that case leaves the vector unchanged.
/// </summary>
public struct XYZ {
    public double x, y, z;

    public static XYZ Make(double x, double y, double z) {
        XYZ r;
        r.x = x;
        r.y = y;
        r.z = z;
        return r;
    }

    public static double Dot(XYZ a, XYZ b) {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static bool Normalize(ref XYZ a) {
        double d;
        Normalize1(ref a, out d);
        // Returns true when the vector was too short to normalize, not when normalization
        // succeeded.
        return d == 0.0;
    }
    
    public static void Normalize1(ref XYZ a, out double p) {
        p = System.Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
        if (p < 1e-8) {
            p = 0.0;
            return;
        }
        a.x = a.x / p;
        a.y = a.y / p;
        a.z = a.z / p;
    }

    public static XYZ Cross(XYZ a, XYZ b) {
        XYZ c;
        c.x = a.y * b.z - a.z * b.y;
        c.y = a.z * b.x - a.x * b.z;
        c.z = a.x * b.y - a.y * b.x;
        return c;
    }

    public static bool Equal(XYZ a, XYZ b) {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }
}
