//
// This structure is a rank two tensor in 3D space, the indices
// x, y and z refer to labels that the usual vector directions.
// 
public struct XYZTensor {

    public double xx; public double xy; public double xz;
    public double yx; public double yy; public double yz;
    public double zx; public double zy; public double zz;

    /// <summary>
    /// Reads u as four rows of four and keeps the upper-left 3x3 block, so indices 3, 7 and 11
    /// onward are ignored; u needs at least eleven entries.
    /// </summary>
    public static XYZTensor MakeXYZTensorFromSixteenDoubles(double[] u) {
	XYZTensor t;
	t.xx = u[0]; t.xy = u[1]; t.xz = u[2];
	t.yx = u[4]; t.yy = u[5]; t.yz = u[6];
	t.zx = u[8]; t.zy = u[9]; t.zz = u[10];
	return t;
    }

    /// <summary>
    /// Matrix product a·b, rows of a against columns of b; swapping the arguments generally gives a
    /// different tensor.
    /// </summary>
    public static XYZTensor ProductOfXYZTensors(XYZTensor a, XYZTensor b) {
	XYZTensor t;
	t.xx = a.xx*b.xx + a.xy*b.yx + a.xz*b.zx;
	t.xy = a.xx*b.xy + a.xy*b.yy + a.xz*b.zy;
	t.xz = a.xx*b.xz + a.xy*b.yz + a.xz*b.zz;
	t.yx = a.yx*b.xx + a.yy*b.yx + a.yz*b.zx;
	t.yy = a.yx*b.xy + a.yy*b.yy + a.yz*b.zy;
	t.yz = a.yx*b.xz + a.yy*b.yz + a.yz*b.zz;
	t.zx = a.zx*b.xx + a.zy*b.yx + a.zz*b.zx;
	t.zy = a.zx*b.xy + a.zy*b.yy + a.zz*b.zy;
	t.zz = a.zx*b.xz + a.zy*b.yz + a.zz*b.zz;
	return t;
    }

    public static XYZTensor TransposeOfXYZTensor(XYZTensor a) {
	XYZTensor t;
	t.xx = a.xx; t.xy = a.yx;  t.xz = a.zx;
	t.yx = a.xy; t.yy = a.yy; t.yz = a.zy;
	t.zx = a.xz; t.zy = a.yz; t.zz = a.zz;
	return t;
    }

}
