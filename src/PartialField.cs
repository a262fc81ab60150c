/*
 * Caches the field that one conductor produces at one probe's points, and adds it into the
 * caller's arrays scaled by the conductor's current. The stored values act per unit current,
 * because every use multiplies them by the present current. objectFeelsDifferent marks the cache
 * stale and the probe's result as not good, so the next accumulate call recomputes through
 * findFields. One overload adds A, B and the gradient of B, and the other adds only A and B. When
 * caching is off, the buffer is dropped after each call, so every call recomputes.
 */
using Zenrerix;

namespace BiotSavart
{
	public class PartialField
	{
		private Probe _probe;
		private Conductor _conductor;
		private bool _probeChanged, _conductorChanged;
		private int _nField;
		private Field[] _field;
		private bool _cached;

		#region Constructor
		public PartialField(Probe probe, Conductor conductor)
		{
			_probe = probe;
			_conductor = conductor;
			_nField = 0;
			_field = null;
			// Both flags start set so that the first accumulate call computes the fields.
			_conductorChanged = _probeChanged = true;
			_cached = true;
		}
		#endregion

		#region Methods
		public void setCached(bool cached) { _cached = cached; }
		/// <summary>
		/// Uses reference equality, so only these exact two objects count.
		/// </summary>
		public bool belongs(object x) { return (x == _probe || x == _conductor); }
		/// <summary>
		/// Any other object is ignored. Either change invalidates the probe's result.
		/// </summary>
		public void objectFeelsDifferent(object theObject)
		{
			if (theObject == _probe)
			{
				_probeChanged = true;
				_probe.setGoodResult(false);
			}
			else if (theObject == _conductor)
			{
				_conductorChanged = true;
				_probe.setGoodResult(false);
			}
		}
		/// <summary>
		/// Drops the buffer and marks the probe as changed, so the next call reallocates and
		/// recomputes.
		/// </summary>
		public void clear()
		{
			_field = null;
			_nField = 0;
			objectFeelsDifferent(_probe);
		}
		/// <summary>
		/// Replaces the first n entries with fresh Field objects, so partial results from an
		/// aborted run are not kept.
		/// </summary>
		static void clearFields(int n, Field[] fieldArray)
		{
			for (int i = 0; i < n; i++)
				fieldArray[i] = new Field();
		}
		public void accumulateFieldForProbe(Probe probe, double[] Ax, double[] Ay, double[] Az,
			double[] Bx, double[] By, double[] Bz, double[] dBxdx, double[] dBxdy, double[] dBxdz,
			double[] dBydx, double[] dBydy, double[] dBydz, double[] dBzdx, double[] dBzdy, double[] dBzdz)
		{
			// A different probe adds nothing to the arrays.
			if (probe != _probe) return;
			int i, n;
			XYZ[] rPrime;
			_probe.getProbeCoordinates(out n, out rPrime);
			// The buffer is reallocated only when the point count changes. Every output array must
			// hold at least n entries.
			if (n != _nField)
			{
				_field = new Field[n];
				_nField = n;
			}
			if (!_cached || _conductorChanged || _probeChanged)
			{
				_conductor.findFields(n, rPrime, _field);
				// On abort nothing is added and the flags stay set, so the next call computes
				// again.
				if (Abort.CheckAbort())
				{
					clearFields(n, _field);
					return;
				}
				_conductorChanged = _probeChanged = false;
			}
			double current = _conductor.current();
			// With zero current nothing is added, but the computed fields stay cached.
			if (current != 0)
			{
				for (i = 0; i < n; i++)
				{
					// For example, a current of 2 with A.x of 0.5 adds 1.0 to Ax[i].
					Ax[i] += current * _field[i].A.x;
					Ay[i] += current * _field[i].A.y;
					Az[i] += current * _field[i].A.z;
					Bx[i] += current * _field[i].B.x;
					By[i] += current * _field[i].B.y;
					Bz[i] += current * _field[i].B.z;
					dBxdx[i] += current * _field[i].C.xx;
					dBxdy[i] += current * _field[i].C.xy;
					dBxdz[i] += current * _field[i].C.xz;
					dBydx[i] += current * _field[i].C.yx;
					dBydy[i] += current * _field[i].C.yy;
					dBydz[i] += current * _field[i].C.yz;
					dBzdx[i] += current * _field[i].C.zx;
					dBzdy[i] += current * _field[i].C.zy;
					dBzdz[i] += current * _field[i].C.zz;
				}
			}
			// Without caching, the buffer is dropped, which forces a reallocation on the next
			// call.
			if (!_cached)
			{
				_field = null;
				_nField = 0;
			}
		}
		public void accumulateFieldForProbe(Probe probe, double[] Ax, double[] Ay, double[] Az,
			double[] Bx, double[] By, double[] Bz)
		{
			if (probe != _probe) return;
			int i, n;
			XYZ[] rPrime;
			_probe.getProbeCoordinates(out n, out rPrime);
			if (n != _nField)
			{
				_field = new Field[n];
				_nField = n;
			}
			if (!_cached || _conductorChanged || _probeChanged)
			{
				_conductor.findFields(n, rPrime, _field);
				if (Abort.CheckAbort())
				{
					clearFields(n, _field);
					return;
				}
				_conductorChanged = _probeChanged = false;
			}
			double current = _conductor.current();
			if (current != 0)
			{
				for (i = 0; i < n; i++)
				{
					Ax[i] += current * _field[i].A.x;
					Ay[i] += current * _field[i].A.y;
					Az[i] += current * _field[i].A.z;
					Bx[i] += current * _field[i].B.x;
					By[i] += current * _field[i].B.y;
					Bz[i] += current * _field[i].B.z;
				}
			}
			if (!_cached)
			{
				_field = null;
				_nField = 0;
			}
		}
		#endregion
	}
}
