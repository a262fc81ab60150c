// Probe.cs

using Zenrerix;
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Tao.OpenGl;

namespace BiotSavart
{

	/**
	 * This class represents a set of points at which the vector potential, the magnetic flux density
	 * and its gradient are sampled.
	 **/
	public class Probe : BiotEntity
	{

		/// <summary>
		/// Holds the accumulator that fills the probe arrays; doCalc dereferences it, so it must be
		/// set before any non-empty calculation.
		/// </summary>
		protected PartialFieldMatrix _partialFieldMatrix;
		protected ProbeDoc _windowController;
		/// <summary>
		/// Script text evaluated by doMacro after each plot request; null means no custom column is
		/// produced.
		/// </summary>
		private string _macro;
		/// <summary>
		/// Size shared by every result array and the point list; changing it through
		/// setNumberOfPoints drops all result arrays.
		/// </summary>
		protected int _numberOfPoints;
		protected XYZ []_probePoint;
		protected Double[] _Ax;
		protected Double[] _Ay;
		protected Double[] _Az;
		protected Double[] _A;
		protected Double[] _Bx;
		protected Double[] _By;
		protected Double[] _Bz;
		protected Double[] _B;
		protected Double[] _Mx;
		protected Double[] _My;
		protected Double[] _Mz;
		protected Double[] _M;
		/// <summary>
		/// Custom column produced by the script, exposed under the name "f"; it is rebuilt or left
		/// null on every doMacro call.
		/// </summary>
		protected Double[] _C;
		protected Double[] _dBxdx;
		protected Double[] _dBxdy;
		protected Double[] _dBxdz;
		protected Double[] _dBydx;
		protected Double[] _dBydy;
		protected Double[] _dBydz;
		protected Double[] _dBzdx;
		protected Double[] _dBzdy;
		protected Double[] _dBzdz;
		/// <summary>
		/// Set when results or the script change, and consumed by recomputeIsComplete, endChange or
		/// endDefinition to trigger one plot.
		/// </summary>
		protected bool _plotDifferent;
		/// <summary>
		/// True once doCalc has finished; doMacro refuses to run the script until then.
		/// </summary>
		protected bool _goodResult;

		public Probe()
		{
			_menuTableType = 3;
			setColor(RSColor.yellowColor());
		}
		/// <summary>
		/// The finalizer closes any open plot window so it does not outlive the probe.
		/// </summary>
		~Probe()
		{
			if (_windowController != null)
			{
				_windowController.close();
				_windowController = null;
			}
		}

		// -- Method --
		private Double[] allocatedVersionOfArray(Double [] t)
		{
			// Allocates lazily with the current point count and returns an existing array
			// untouched. Because setNumberOfPoints clears every array when the count changes, an
			// array returned here is either new or already the right length.
			if (null == t)
			{
				t = new double[_numberOfPoints];
			}
			return t;
		}

		// -- Method --
		public Double[] Ax()
		{
			// Each accessor stores the allocated array back in its field, so later direct reads of
			// the field see the same array.
			_Ax = allocatedVersionOfArray(_Ax);
			return _Ax;
		}


		// -- Method --
		public Double[] Ay()
		{
			_Ay = allocatedVersionOfArray(_Ay);
			return _Ay;
		}

		// -- Method --
		public Double[] Az()
		{
			_Az = allocatedVersionOfArray(_Az);
			return _Az;
		}

		// -- Method --
		public Double[] A()
		{
			_A = allocatedVersionOfArray(_A);
			return _A;
		}

		// -- Method --
		public Double[] Bx()
		{
			_Bx = allocatedVersionOfArray(_Bx);
			return _Bx;
		}


		// -- Method --
		public Double[] By()
		{
			_By = allocatedVersionOfArray(_By);
			return _By;
		}

		// -- Method --
		public Double[] Bz()
		{
			_Bz = allocatedVersionOfArray(_Bz);
			return _Bz;
		}

		// -- Method --
		public Double[] B()
		{
			_B = allocatedVersionOfArray(_B);
			return _B;
		}

		// -- Method --
		public Double[] Mx()
		{
			_Mx = allocatedVersionOfArray(_Mx);
			return _Mx;
		}


		// -- Method --
		public Double[] My()
		{
			_My = allocatedVersionOfArray(_My);
			return _My;
		}

		// -- Method --
		public Double[] Mz()
		{
			_Mz = allocatedVersionOfArray(_Mz);
			return _Mz;
		}

		// -- Method --
		public Double[] M()
		{
			_M = allocatedVersionOfArray(_M);
			return _M;
		}

		/// <summary>
		/// C is the script's output column; calling this before doMacro produces one yields an
		/// all-zero array.
		/// </summary>
		public Double[] C()
		{
			_C = allocatedVersionOfArray(_C);
			return _C;
		}

		// -- Method --
		public Double[] dBxdx()
		{
			_dBxdx = allocatedVersionOfArray(_dBxdx);
			return _dBxdx;
		}

		// -- Method --
		public Double[] dBxdy()
		{
			_dBxdy = allocatedVersionOfArray(_dBxdy);
			return _dBxdy;
		}

		// -- Method --
		public Double[] dBxdz()
		{
			_dBxdz = allocatedVersionOfArray(_dBxdz);
			return _dBxdz;
		}

		// -- Method --
		public Double[] dBydx()
		{
			_dBydx = allocatedVersionOfArray(_dBydx);
			return _dBydx;
		}

		// -- Method --
		public Double[] dBydy()
		{
			_dBydy = allocatedVersionOfArray(_dBydy);
			return _dBydy;
		}

		// -- Method --
		public Double[] dBydz()
		{
			_dBydz = allocatedVersionOfArray(_dBydz);
			return _dBydz;
		}

		// -- Method --
		public Double[] dBzdx()
		{
			_dBzdx = allocatedVersionOfArray(_dBzdx);
			return _dBzdx;
		}

		// -- Method --
		public Double[] dBzdy()
		{
			_dBzdy = allocatedVersionOfArray(_dBzdy);
			return _dBzdy;
		}

		// -- Method --
		public Double[] dBzdz()
		{
			_dBzdz = allocatedVersionOfArray(_dBzdz);
			return _dBzdz;
		}

		// -- Method --
		public Double[] dataForName(string name)
		{
			// Maps a plot or script variable name to its array, allocating it on first use. Note
			// that "f" maps to the custom column C.
			if (name == "Bx")
			{
				return Bx();
			}
			else if (name == "By")
			{
				return By();
			}
			else if (name == "Bz")
			{
				return Bz();
			}
			else if (name == "B")
			{
				return B();
			}
			else if (name == "Ax")
			{
				return Ax();
			}
			else if (name == "Ay")
			{
				return Ay();
			}
			else if (name == "Az")
			{
				return Az();
			}
			else if (name == "A")
			{
				return A();
			}
			else if (name == "f")
			{
				return C();
			}
			else if (name == "dBxdx")
			{
				return dBxdx();
			}
			else if (name == "dBxdy")
			{
				return dBxdy();
			}
			else if (name == "dBxdz")
			{
				return dBxdz();
			}
			else if (name == "dBydx")
			{
				return dBydx();
			}
			else if (name == "dBydy")
			{
				return dBydy();
			}
			else if (name == "dBydz")
			{
				return dBydz();
			}
			else if (name == "dBzdx")
			{
				return dBzdx();
			}
			else if (name == "dBzdy")
			{
				return dBzdy();
			}
			else if (name == "dBzdz")
			{
				return dBzdz();
			}
			else
			{
				// Any other name returns the B field as it stands, without going through the
				// allocating accessor.
				return _B;
			}
		}

		public PartialFieldMatrix partialFieldMatrix()
		{
			return _partialFieldMatrix;
		}

		public void setPartialFieldMatrix(PartialFieldMatrix newPartialFieldMatrix)
		{
			_partialFieldMatrix = newPartialFieldMatrix;
		}

		public void setGoodResult(bool newState)
		{
			_goodResult = newState;
		}
		
		public override void closeEditor()
		{
			base.closeEditor();
			if (_windowController != null)
			{
				_windowController.close();
				_windowController = null;
			}
		}

		public override void setName(string newName)
		{
			base.setName(newName);
			if (_windowController != null)
			{
				_windowController.updateName();
			}
		}

		public void cmdSync(object sender)
		{
			announce(Change.GraphicsSync);
		}

		public void cmdGraphicsRange(object sender)
		{
			edit();
			// _editor is tested after edit() because it can still be null afterwards.
			if (_editor != null)
			{
				_editor.cmdGraphicsRange(this);
			}
		}

		public override ReadTextResult readCmd(string cmd, RSScanner scanner)
		{
			// Reads the script string saved by writeText; the field is reset first so it holds
			// only the scanned value.
			if (cmd == "script")
			{
				_macro = null;
				scanner.scanBiotSavartStringIntoString(out _macro);
			}
			else
			{
				// Every command other than "script" is handled by the base entity, which supplies
				// its own result.
				return base.readCmd(cmd, scanner);
			}
			return ReadTextResult.Success;
		}

		// -- Method --
		public bool hasResults()
		{
			return _goodResult;
		}

		// -- Method --
		public void freeArrays()
		{
			// Dropping the arrays lets the accessors reallocate them at the new point count on
			// next use.
			_Ax = null;
			_Ay = null;
			_Az = null;
			_A = null;
			_Bx = null;
			_By = null;
			_Bz = null;
			_B = null;
			_Mx = null;
			_My = null;
			_Mz = null;
			_M = null;
			_C = null;
			_dBxdx = null;
			_dBxdy = null;
			_dBxdz = null;
			_dBydx = null;
			_dBydy = null;
			_dBydz = null;
			_dBzdx = null;
			_dBzdy = null;
			_dBzdz = null;
		}

		// -- Method --
		public void recompute()
		{
			// The plot is not drawn here; the flag defers it until recomputeIsComplete runs after
			// the whole recompute.
			doCalc();
			_plotDifferent = true;
		}

		// -- Method --
		public override void recomputeIsComplete()
		{
			if (_plotDifferent)
			{
				enqueueDoPlotNotification();
			}
			// The flag is cleared either way so a later call without new results does not plot
			// again.
			_plotDifferent = false;
		}

		public void enqueueDoPlotNotification()
		{
			doPlotAction(this);
		}

		public override void startChange()
		{
			base.startChange();
		}

		public override void endChange()
		{
			base.endChange();
			// Plots triggered by script edits during a change are flushed here once the change
			// ends.
			if (_plotDifferent)
			{
				enqueueDoPlotNotification();
				_plotDifferent = false;
			}
		}
		public override void endDefinition()
		{
			base.endDefinition();
			if (_plotDifferent)
			{
				enqueueDoPlotNotification();
				_plotDifferent = false;
			}
		}

		/// <summary>
		/// Empty in this class, so a plain Probe never gets a window; subclasses override it to
		/// create _windowController.
		/// </summary>
		public virtual void makeWindowController()
		{
		}


		public virtual void plotRange()
		{
		}


		public void doPlotAction(object sender)
		{
			// The script runs before plotting so the custom column reflects the current results,
			// then the range and window are updated, and the window is created only on first need.
			doMacro();
			plotRange();
			if (_windowController == null)
			{
				makeWindowController();
			}
			if (_windowController != null)
			{
				_windowController.doPlot();
			}
			if (_editor != null)
			{
				_editor.updateDynamicQuantities();
			}
		}

		public double []clearArray(double []t)
		{
			// Zeroes only the first _numberOfPoints entries and returns the same array so calls
			// can be chained.
			for (int i=0; i<_numberOfPoints; i++) {
				t[i] = 0;
			}
			return t;
		}
		public virtual void doCalc()
		{
			// With no points the arrays are not touched and _goodResult keeps its previous value.
			if (_numberOfPoints == 0) {
				return;
			}
			// Arrays are zeroed because the partial field matrix adds contributions into them
			// rather than overwriting them.
			clearArray(Ax());
			clearArray(Ay());
			clearArray(Az());
			clearArray(A());
			clearArray(Bx());
			clearArray(By());
			clearArray(Bz());
			clearArray(B());
			clearArray(Mx());
			clearArray(My());
			clearArray(Mz());
			clearArray(M());
			clearArray(dBxdx());
			clearArray(dBxdy());
			clearArray(dBxdz());
			clearArray(dBydx());
			clearArray(dBydy());
			clearArray(dBydz());
			clearArray(dBzdx());
			clearArray(dBzdy());
			clearArray(dBzdz());
			_partialFieldMatrix.accumulateFieldForProbe(this,
				_Ax,
				_Ay,
				_Az,
				_Bx, 
				_By, 
				_Bz, 
				_dBxdx,
				_dBxdy,
				_dBxdz,
				_dBydx,
				_dBydy,
				_dBydz,
				_dBzdx,
				_dBzdy,
				_dBzdz);

			System.Double x, y, z;
			// Magnitudes are derived per point after accumulation, for example Bx = 3e-4, By =
			// 4e-4, Bz = 0 gives B = 5e-4.
			for (int i=0; i<_numberOfPoints; i++) {
				x = _Ax[i];
				y = _Ay[i];
				z = _Az[i];
				_A[i] = CMath.sqrt(x * x + y * y + z * z);
				x = _Bx[i];
				y = _By[i];
				z = _Bz[i];
				_B[i] = CMath.sqrt(x * x + y * y + z * z);
				x = _Mx[i];
				y = _My[i];
				z = _Mz[i];
				_M[i] = CMath.sqrt(x * x + y * y + z * z);
			}
			_goodResult = true;
		}
		public virtual bool canExportVectorPotential()
		{
			return true;
		}
		public virtual bool canExportGradient()
		{
			return true;
		}
		public virtual String resultInStringForm()
		{
			StringBuilder sb = new StringBuilder();
			// Emits one tab-separated line per point: position, then Bx, By, Bz and |B|, each in
			// six-digit exponent form. It reads the fields directly, so doCalc must have run
			// first.
			for (int i=0; i<_numberOfPoints; i++) {
				sb.AppendFormat("{0:e6}\t{1:e6}\t{2:e6}\t{3:e6}\t{4:e6}\t{5:e6}\t{6:e6}\n",
					_probePoint[i].x,
					_probePoint[i].y,
					_probePoint[i].z,
					_Bx[i],
					_By[i],
					_Bz[i],
					_B[i]);
			}
			return sb.ToString();
		}
		public virtual String resultGradientInStringForm()
		{
			StringBuilder sb = new StringBuilder();
			for (int i=0; i<_numberOfPoints; i++) {
				// Each line holds the position followed by the nine gradient terms, row by row for
				// Bx, By and Bz.
				sb.AppendFormat("{0:e6}\t{1:e6}\t{2:e6}\t", _probePoint[i].x, _probePoint[i].y, _probePoint[i].z);
				sb.AppendFormat("{0:e6}\t{1:e6}\t{2:e6}\t", _dBxdx[i], _dBxdy[i], _dBxdz[i]);
				sb.AppendFormat("{0:e6}\t{1:e6}\t{2:e6}\t", _dBydx[i], _dBydy[i], _dBydz[i]);
				sb.AppendFormat("{0:e6}\t{1:e6}\t{2:e6}\n", _dBzdx[i], _dBzdy[i], _dBzdz[i]);
			}
			return sb.ToString();
		}
		public virtual String resultVectorPotentialInStringForm()
		{
			StringBuilder sb = new StringBuilder();
			for (int i=0; i<_numberOfPoints; i++) {
				sb.AppendFormat("{0:e6}\t{1:e6}\t{2:e6}\t{3:e6}\t{4:e6}\t{5:e6}\t{6:e6}\n", 
					_probePoint[i].x, 
					_probePoint[i].y, 
					_probePoint[i].z, 
					_Ax[i], 
					_Ay[i], 
					_Az[i], 
					_A[i]);
			}
			return sb.ToString();
		}
		public virtual String extraResults()
		{
			return "no extra results";
		}
		// -- Method --
		public virtual void getProbeCoordinates(out int n, out XYZ[] p)
		{
			// Hands out the internal point array itself, so changes made by the caller alter the
			// probe.
			n = _numberOfPoints;
			p = _probePoint;
		}
		// -- Method --
		public XYZ[] probePoint()
		{
			return _probePoint;
		}
		// -- Method --
		public int numberOfPoints()
		{
			return _numberOfPoints;
		}
		public void setNumberOfPoints(int n)
		{
			setNumberOfPoints(n, null);
		}
		// -- Method --
		public void setNumberOfPoints(int n, XYZ []p)
		{
			// Arrays survive when the count is unchanged, so earlier results remain readable until
			// the next doCalc.
			if (n != _numberOfPoints) {
				freeArrays();
			}
			_numberOfPoints = n;
				// The given array replaces the current one even when null; a null array with a
				// nonzero count is then replaced by a fresh array of default points.
				_probePoint = p;
			if (_numberOfPoints != 0) {
				if (_probePoint == null) {
					_probePoint = new XYZ[_numberOfPoints];
				}
			}
		}
		// -- Method --
		public void transformPointsToLabFrame()
		{
			// Points are transformed in place, so calling this twice applies the object-to-lab
			// transform twice.
			GTransformer g = new GTransformer();
			setupTransformObjectToLab(g, true);
			transformPoints(g);
		}
		// -- Method --
		public void transformPoints(GTransformer g)
		{
			for (int i=0; i<_numberOfPoints; i++) {
				g.transform(ref _probePoint[i]);
			}
		}
		// -- Method --
		public void getResults(
			out Double[] pAx, 
			out Double[] pAy, 
			out Double[] pAz, 
			out Double[] pA, 
			out Double[] pbx, 
			out Double[] pby,
			out Double[] pbz, 
			out Double[] pb,
			out Double[] pCustom)
		{
			// The caller receives references to the probe's arrays, not copies; any of them may be
			// null if never allocated.
			pAx = _Ax;
			pAy = _Ay;
			pAz = _Az;
			pA = _A;
			pbx = _Bx;
			pby = _By;
			pbz = _Bz;
			pb = _B;
			pCustom = _C;
		}
		// -- Method --
		public void getMagneticVectorPotential(
			out Double[] pAx,
			out Double[] pAy,
			out Double[] pAz)
		{
			pAx = _Ax;
			pAy = _Ay;
			pAz = _Az;
	}
	// -- Method --
		public void getMagneticFluxDensity(
			out Double[] pBx, 
			out Double[] pBy,
			out Double[] pBz)
		{
			pBx = _Bx;
			pBy = _By;
			pBz = _Bz;
		}

		public String macro()
		{
			return _macro;
		}

		public void setMacro(String newMacro)
		{
			// Only a real change marks the probe as modified and requests a replot, so resetting
			// the same script triggers nothing.
			if (!StringUtilities.Equivalent(newMacro, _macro)) {
				_macro = newMacro;
				_subtleChange = true;
				_plotDifferent = true;
			}
		}

		public static double[] VecArrayX(int n, XYZ[] p)
		{
			double[] x = new double[n];
			for (int i=0; i<n; i++) {
				x[i] = p[i].x;
			}
			return x;
		}
		public static double[] VecArrayY(int n, XYZ[] p)
		{
			double[] y = new double[n];
			for (int i=0; i<n; i++) {
				y[i] = p[i].y;
			}
			return y;
		}
		public static double[] VecArrayZ(int n, XYZ[] p)
		{
			double[] z = new double[n];
			for (int i=0; i<n; i++) {
				z[i] = p[i].z;
			}
			return z;
		}
		/// <summary>
		/// Returns the cumulative path length along the points: (0,0,0), (3,4,0), (3,4,12) give 0,
		/// 5 and 18.
		/// </summary>
		public static double[] VecArrayS(int n, XYZ[] p)
		{
			double[] z = new double[n];
			
			z[0] = 0;
			for (int i = 1; i<n; i++) {
				double dx = p[i].x - p[i-1].x;
				double dy = p[i].y - p[i-1].y;
				double dz = p[i].z - p[i-1].z;
				z[i] = z[i-1] + CMath.sqrt(dx*dx + dy*dy + dz*dz);
			}
			return z;
		}


		// -- Method --
		public void doMacro()
		{
			// The custom column is discarded first, so a missing script, missing results or a
			// failed evaluation all leave C null.
			_C = null;
			if (_macro == null) {
				return;
			}
			if (!_goodResult) {
				return;
			}
			Ni.ni_entity e;
			// Coordinates and path length are registered as script variables x, y, z and s, one
			// value per point.
			e = Ni.ni_new_entity_from_array(_numberOfPoints, VecArrayX(_numberOfPoints, _probePoint), false);
			Ni.ni_entity_set_name(e, "x");
			Ni.ni_add_variable(e);
			e = Ni.ni_new_entity_from_array(_numberOfPoints, VecArrayY(_numberOfPoints, _probePoint), false);
			Ni.ni_entity_set_name(e, "y");
			Ni.ni_add_variable(e);
			e = Ni.ni_new_entity_from_array(_numberOfPoints, VecArrayZ(_numberOfPoints, _probePoint), false);
			Ni.ni_entity_set_name(e, "z");
			Ni.ni_add_variable(e);
			e = Ni.ni_new_entity_from_array(_numberOfPoints, VecArrayS(_numberOfPoints, _probePoint), false);
			Ni.ni_entity_set_name(e, "s");
			Ni.ni_add_variable(e);
			List<string> probeNames = new List<string>();
			probeNames.Add("Ax");
			probeNames.Add("Ay");
			probeNames.Add("Az");
			probeNames.Add("A");
			probeNames.Add("Bx");
			probeNames.Add("By");
			probeNames.Add("Bz");
			probeNames.Add("B");
			probeNames.Add("dBxdx");
			probeNames.Add("dBxdy");
			probeNames.Add("dBxdz");
			probeNames.Add("dBydx");
			probeNames.Add("dBydy");
			probeNames.Add("dBydz");
			probeNames.Add("dBzdx");
			probeNames.Add("dBzdy");
			probeNames.Add("dBzdz");
			// Field arrays are registered under the same names dataForName accepts, allocating any
			// that are still null.
			foreach (string name in probeNames) {
				e = Ni.ni_new_entity_from_array(_numberOfPoints, dataForName(name), false);
				Ni.ni_entity_set_name(e, name);
				Ni.ni_add_variable(e);
			}

			bool jump;
			string jumpTarget;
			e = null;
			try {
				// Any exception thrown by evaluation is swallowed, leaving e null so no custom
				// column is built.
				e = Ni.ni_evaluate(_macro, out jump, out jumpTarget);
			} catch {
			}
			if (e != null && e.n > 0) {
				_C = new double[_numberOfPoints];
				for (int i=0; i<_numberOfPoints; i++) {
					// The result is repeated modulo its length, so a one-value result fills every
					// point with that value.
					_C[i] = e.p[i % e.n];
				}
			}
			Ni.ni_release(e);
			// The workspace is cleared so variables from this probe do not carry over into the
			// next evaluation.
			Ni.ni_clear_workspace();
		}
		
		/**
		 * Write out a representation of the object
		 */
		public override void writeText(StringBuilder destination)
		{
			base.writeText(destination);
			if (_macro != null) {
				destination.Append("script {");
				// Stored as a script block that readCmd reads back under the "script" command.
				destination.Append(packagedVersionOfString(_macro));
				destination.Append("}\n");
			}
		}

		public void superDraw()
		{
			// Gives callers the base entity drawing, bypassing the point-cloud override below.
			base.drawUsingOpenGL();
		}

		public override void drawUsingOpenGL()
		{
			this.setupColor();
			Gl.glPointSize(3);
			Gl.glBegin(Gl.GL_POINTS);
			// Each probe point is drawn as a three-pixel dot in the probe's colour.
			for (int i=0; i<_numberOfPoints; i++) {
				Gl.glVertex3d(_probePoint[i].x, _probePoint[i].y, _probePoint[i].z);
			}
			Gl.glEnd();
		}
	}
}
