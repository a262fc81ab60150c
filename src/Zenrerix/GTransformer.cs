namespace Zenrerix
{
	/// <summary>
	/// An affine transform of points (a rotation and a translation), built up like an OpenGL matrix stack:
	/// each call multiplies the present transform on the right.  euler() turns lab coordinates into those
	/// of an object turned by the Euler angles (degrees) that BiotEntity.orientForDrawing draws with, and
	/// invEuler() turns them back.
	/// </summary>
	public class GTransformer
	{
		private double[,] _r = new double[3, 3];
		private XYZ _t;

		public GTransformer()
		{
			Ident();
		}

		public void Ident()
		{
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					_r[i, j] = (i == j) ? 1.0 : 0.0;
			_t = XYZ.Make(0, 0, 0);
		}

		// this = this * (m, d)
		private void concatenate(double[,] m, XYZ d)
		{
			_t = XYZ.Make(_t.x + _r[0, 0] * d.x + _r[0, 1] * d.y + _r[0, 2] * d.z,
				_t.y + _r[1, 0] * d.x + _r[1, 1] * d.y + _r[1, 2] * d.z,
				_t.z + _r[2, 0] * d.x + _r[2, 1] * d.y + _r[2, 2] * d.z);
			double[,] p = new double[3, 3];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					p[i, j] = _r[i, 0] * m[0, j] + _r[i, 1] * m[1, j] + _r[i, 2] * m[2, j];
			_r = p;
		}

		private void rotate(double degrees, int axis)
		{
			double c = System.Math.Cos(degrees * System.Math.PI / 180.0);
			double s = System.Math.Sin(degrees * System.Math.PI / 180.0);
			int a = (axis + 1) % 3, b = (axis + 2) % 3;
			double[,] m = new double[3, 3];
			m[axis, axis] = 1.0;
			m[a, a] = c; m[a, b] = -s;
			m[b, a] = s; m[b, b] = c;
			concatenate(m, XYZ.Make(0, 0, 0));
		}

		public void translate(XYZ p)
		{
			concatenate(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }, p);
		}

		public void invTranslate(XYZ p)
		{
			translate(XYZ.Make(-p.x, -p.y, -p.z));
		}

		// lab to object: the inverse of invEuler
		public void euler(double phi, double theta, double psi)
		{
			rotate(-psi, 2);
			rotate(-theta, 0);
			rotate(-phi, 2);
		}

		// object to lab: turns as glRotated(phi, z), glRotated(theta, x), glRotated(psi, z)
		public void invEuler(double phi, double theta, double psi)
		{
			rotate(phi, 2);
			rotate(theta, 0);
			rotate(psi, 2);
		}

		public void transform(ref XYZ p)
		{
			p = XYZ.Make(_r[0, 0] * p.x + _r[0, 1] * p.y + _r[0, 2] * p.z + _t.x,
				_r[1, 0] * p.x + _r[1, 1] * p.y + _r[1, 2] * p.z + _t.y,
				_r[2, 0] * p.x + _r[2, 1] * p.y + _r[2, 2] * p.z + _t.z);
		}

		// a gradient tensor turns as R C R^T
		public void transformTensor(ref XYZTensor t)
		{
			double[,] c = { { t.xx, t.xy, t.xz }, { t.yx, t.yy, t.yz }, { t.zx, t.zy, t.zz } };
			double[,] q = new double[3, 3];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					for (int k = 0; k < 3; k++)
						for (int l = 0; l < 3; l++)
							q[i, j] += _r[i, k] * c[k, l] * _r[j, l];
			t.xx = q[0, 0]; t.xy = q[0, 1]; t.xz = q[0, 2];
			t.yx = q[1, 0]; t.yy = q[1, 1]; t.yz = q[1, 2];
			t.zx = q[2, 0]; t.zy = q[2, 1]; t.zz = q[2, 2];
		}
	}
}
