using System.Collections.Generic;

namespace BiotSavart
{
	/// <summary>
	/// The partial fields of a document: one PartialField for each (probe, conductor) pair, so that a change
	/// recomputes only the pairs it affects.  The document's bias field is added to every probe's field.
	/// </summary>
	public class PartialFieldMatrix
	{
		private List<Conductor> _conductors = new List<Conductor>();
		private List<Probe> _probes = new List<Probe>();
		private List<PartialField> _partialFields = new List<PartialField>();
		private BiotDoc _biotDoc;

		public PartialFieldMatrix()
		{
		}

		public PartialFieldMatrix(BiotDoc biotDoc)
		{
			_biotDoc = biotDoc;
		}

		public void connectConductor(Conductor c)
		{
			_conductors.Add(c);
			// The new conductor gets one cell for every probe already connected.
			foreach (Probe p in _probes)
				_partialFields.Add(new PartialField(p, c));
		}

		public void connectProbe(Probe p, bool cached)
		{
			connectProbe(p, cached, null);
		}

		// a probe that excludes a conductor does not feel it: a conductor's own self-probe, for its force
		public void connectProbe(Probe p, bool cached, Conductor exclude)
		{
			// The probe is linked to this matrix before its cells are created.
			p.setPartialFieldMatrix(this);
			_probes.Add(p);
			foreach (Conductor c in _conductors)
			{
				if (c == exclude)
					continue;
				PartialField f = new PartialField(p, c);
				f.setCached(cached);
				_partialFields.Add(f);
			}
		}

		public void disconnectProbe(Probe p)
		{
			_probes.Remove(p);
			_partialFields.RemoveAll(f => f.belongs(p));
		}

		public void disconnectConductor(Conductor c)
		{
			_conductors.Remove(c);
			_partialFields.RemoveAll(f => f.belongs(c));
			// Removing a conductor changes every probe's sum, so all results become stale.
			// Removing a probe affects no other probe.
			foreach (Probe p in _probes)
				p.setGoodResult(false);
		}

		public void objectFeelsDifferent(object o)
		{
			if (o is Probe)
				((Probe)o).setGoodResult(false);	// also a probe that no conductor gives a cell
			foreach (PartialField f in _partialFields)
				f.objectFeelsDifferent(o);
		}

		public void accumulateFieldForProbe(Probe probe, double[] Ax, double[] Ay, double[] Az,
			double[] Bx, double[] By, double[] Bz, double[] dBxdx, double[] dBxdy, double[] dBxdz,
			double[] dBydx, double[] dBydy, double[] dBydz, double[] dBzdx, double[] dBzdy, double[] dBzdz)
		{
			foreach (PartialField f in _partialFields)
				f.accumulateFieldForProbe(probe, Ax, Ay, Az, Bx, By, Bz, dBxdx, dBxdy, dBxdz,
					dBydx, dBydy, dBydz, dBzdx, dBzdy, dBzdz);
			// The arrays are added to, not overwritten. The bias goes only into B, after all
			// cells, and only when there is a document whose supply manager is non-null.
			Current bias = (_biotDoc != null) ? _biotDoc.currentSupplyManager() : null;
			if (bias == null)
				return;
			for (int i = 0; i < probe.numberOfPoints(); i++)
			{
				Bx[i] += bias.biasFieldX();
				By[i] += bias.biasFieldY();
				Bz[i] += bias.biasFieldZ();
			}
		}
	}
}
