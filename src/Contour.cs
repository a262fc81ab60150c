using System;

/// <summary>
/// The contour lines of a field sampled on a rectangular grid, drawn with G2: the 2-D counterpart of Contour3.
/// Each grid cell is cut into four triangles about its centre, and the levels from the scale minimum by the
/// contour step are traced through each triangle.  zs[ny*i+j] is the value at (xs[i], ys[j]).
/// </summary>
public class Contour
{
	/// <summary>
	/// _zs holds _ny values per x index, so the grid needs _nx*_ny values, with xs and ys ascending
	/// for cellIndex.
	/// </summary>
	private int _nx, _ny;
	private double[] _xs, _ys, _zs;
	private double _min, _max = 1.0, _delta;
	private const int kMaxLevels = 100;

	public void setData(int nx, int ny, double[] xs, double[] ys, double[] zs)
	{
		_nx = nx;
		_ny = ny;
		_xs = xs;
		_ys = ys;
		_zs = zs;
	}

	public void setScale(double min, double max)
	{
		_min = min;
		_max = max;
	}

	public void setDelta(double delta)
	{
		_delta = delta;
	}

	// the step between contour levels: a tenth of the scale when none is set
	private double step()
	{
		return (_delta > 0) ? _delta : (_max - _min) / 10.0;
	}

	private double value(int i, int j)
	{
		return _zs[_ny * i + j];
	}

	public void draw(G2 g2)
	{
		// Fewer than two points a side leave no cell, and a step of zero or less could never
		// advance from one level to the next.
		if (_zs == null || _nx < 2 || _ny < 2 || step() <= 0)
			return;
		double[] x = new double[3], y = new double[3], v = new double[3];
		// The corners in order (i,j), (i+1,j), (i+1,j+1), (i,j+1). Pairing corner k with corner
		// k+1 mod 4 fans four triangles about the centre that cover the cell.
		int[] di = { 0, 1, 1, 0 }, dj = { 0, 0, 1, 1 };
		for (int i = 0; i + 1 < _nx; i++)
		{
			for (int j = 0; j + 1 < _ny; j++)
			{
				x[0] = 0.5 * (_xs[i] + _xs[i + 1]);
				y[0] = 0.5 * (_ys[j] + _ys[j + 1]);
				// The centre takes the mean of the corners, e.g. 0, 2, 4 and 6 give 3.
				v[0] = 0.25 * (value(i, j) + value(i + 1, j) + value(i, j + 1) + value(i + 1, j + 1));
				for (int k = 0; k < 4; k++)
				{
					int a = (k + 1) % 4;
					x[1] = _xs[i + di[k]]; y[1] = _ys[j + dj[k]]; v[1] = value(i + di[k], j + dj[k]);
					x[2] = _xs[i + di[a]]; y[2] = _ys[j + dj[a]]; v[2] = value(i + di[a], j + dj[a]);
					drawTriangle(g2, x, y, v);
				}
			}
		}
	}

	private void drawTriangle(G2 g2, double[] x, double[] y, double[] v)
	{
		double lo = Math.Min(v[0], Math.Min(v[1], v[2])), hi = Math.Max(v[0], Math.Max(v[1], v[2]));
		double delta = step();
		// Starts at the first level at or above the triangle's lowest value, e.g. _min 0, step 10,
		// lo 23 gives n = 3 (level 30). The Max keeps levels below _min out, and n never passes
		// kMaxLevels.
		for (int n = Math.Max(0, (int)Math.Ceiling((lo - _min) / delta)); n <= kMaxLevels; n++)
		{
			double level = _min + n * delta;
			// Levels only rise, so once one is above hi or _max no later one can cross.
			if (level > hi || level > _max)
				return;
			bool first = true;
			for (int a = 0; a < 3; a++)
			{
				int b = (a + 1) % 3;
				// A level equal to a vertex value counts as above, so exactly zero or two edges
				// cross and each level gives one segment. The ends differ here, so t never divides
				// by zero.
				if ((v[a] >= level) == (v[b] >= level))
					continue;
				double t = (level - v[a]) / (v[b] - v[a]);
				double px = x[a] + t * (x[b] - x[a]), py = y[a] + t * (y[b] - y[a]);
				if (first)
					g2.move(px, py);
				else
					g2.draw(px, py);
				first = false;
			}
		}
	}

	public Extents extents()
	{
		Extents e = new Extents();
		if (_zs == null || _nx < 1 || _ny < 1)
			return e;
		for (int i = 0; i < _nx; i++)
			for (int j = 0; j < _ny; j++)
				e.absorb(XYZ.Make(_xs[i], _ys[j], value(i, j)));
		return e;
	}

	// The field at a point of the plane, interpolated between the four grid points around it;
	// selectClosestContour gives the level of the nearest contour instead.
	public double interpolateForPoint(NSPoint p, bool selectClosestContour)
	{
		if (_zs == null || _nx < 1 || _ny < 1)
			return 0.0;
		// Outside the grid the index stops at the edge cells and fraction clamps to 0..1, so the
		// value of the nearest edge is used.
		int i = cellIndex(_xs, _nx, p.x), j = cellIndex(_ys, _ny, p.y);
		double u = fraction(_xs, _nx, i, p.x), w = fraction(_ys, _ny, j, p.y);
		int i1 = Math.Min(i + 1, _nx - 1), j1 = Math.Min(j + 1, _ny - 1);
		double result = (1 - u) * (1 - w) * value(i, j) + u * (1 - w) * value(i1, j)
			+ (1 - u) * w * value(i, j1) + u * w * value(i1, j1);
		if (selectClosestContour && step() > 0)
			result = _min + Math.Round((result - _min) / step()) * step();
		return result;
	}

	private static int cellIndex(double[] s, int n, double x)
	{
		int i = 0;
		// A linear scan from the start that returns 0..n-2.
		while (i + 2 < n && x > s[i + 1])
			i++;
		return i;
	}

	private static double fraction(double[] s, int n, int i, double x)
	{
		if (i + 1 >= n || s[i + 1] == s[i])
			return 0.0;
		return Math.Max(0.0, Math.Min(1.0, (x - s[i]) / (s[i + 1] - s[i])));
	}
}
