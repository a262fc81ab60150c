/*
 * Probe with a single point at its own origin that, when field lines are enabled, traces a field
 * line from that point using classical fourth-order Runge–Kutta steps along the unit field
 * direction. Each field evaluation moves the inherited probe point and calls base.doCalc, and the
 * trace stores points in a linked chain per probe point, newest first. The chains feed OpenGL
 * drawing, the extents and two text reports. Setters and readCmd mark
 * _feelsDifferent/_looksDifferent so endDefinition and endChange rebuild the grid, and writeText
 * saves the same properties.
 */
using System;
using System.Text;
using Tao.OpenGl;
using Zenrerix;
using System.Windows.Forms;

namespace BiotSavart
{
	public class Tracer : Probe
	{
		
		/// <summary>
		/// One chain per probe point; each head is the most recently traced point, so chains run
		/// from the end of the trace back to its start.
		/// </summary>
		private FieldLine[] _fieldLine;

		/// <summary>
		/// Public fields; assigning them directly skips the change flags that the setters raise.
		/// </summary>
		public bool _drawPoint;
		public bool _drawFieldLines;
		public double _stepSize;
		public double _pathLength;

		public Tracer( )
		{
			setName( "a tracer" );
			_drawPoint = true;
			_drawFieldLines = true;
			_fieldLine = null;
			_stepSize = 0.01;
			_pathLength = 1;
			_feelsDifferent = true;
			
			makeGrid();
		}
		
		public override ReadTextResult readCmd( string cmd, RSScanner scanner )
		{
			// A bare command turns the flag on; scanBool's result is ignored, so a missing value
			// leaves it true.
			if ( cmd == "drawpoint" || cmd == "drawpoints" ) {
				_drawPoint = true;
				scanner.scanBool( ref _drawPoint );
			}
			else if ( cmd == "drawfieldlines" ) {
				_drawFieldLines = true;
				scanner.scanBool( ref _drawFieldLines );
			}
			else if ( cmd == "stepsize" ) {
				double x = 0;
				// An unparseable number fails the command; a parsed one goes through the setter so
				// change flags are raised.
				if ( ! scanner.scanDouble( ref x ) ) {
					return ReadTextResult.Fail;
				}
				setStepSize( x );
			}
			else if ( cmd == "pathlength" ) {
				double y = 0;
				if ( ! scanner.scanDouble( ref y ) ) {
					return ReadTextResult.Fail;
				}
				setPathLength( y );
			}
			else {
				return base.readCmd( cmd, scanner );
			}
			return ReadTextResult.Success;
		}
		
		public override void writeText( StringBuilder destination )
		{
			base.writeText( destination );
			destination.AppendFormat( "drawPoint {0}\n", ( _drawPoint ? 1 : 0 ) );
			destination.AppendFormat( "drawFieldLines {0}\n", ( _drawFieldLines ? 1 : 0 ) );
			destination.AppendFormat( "stepSize {0}\n", _stepSize );
			destination.AppendFormat( "pathLength {0}\n", _pathLength );
		}

		public void setStepSize( double h )
		{
			// Flags are raised only on an actual change, so rewriting the same value triggers no
			// recalculation.
			if ( h != _stepSize ) {
				_feelsDifferent = _looksDifferent = true;
			}
			_stepSize = h;
		}
		
		public void setPathLength( double s )
		{
			if ( s != _pathLength ) {
				_feelsDifferent = _looksDifferent = true;
			}
			_pathLength = s;
		}
		
		public void setDrawPoint( bool f )
		{
			// Only the appearance changes, since the point marker takes no part in the trace.
			if ( f != _drawPoint ) {
				_looksDifferent = true;
			}
			_drawPoint = f;
		}

		public void setDrawFieldLines( bool f )
		{
			if ( f != _drawFieldLines ) {
				_feelsDifferent = _looksDifferent = true;
			}
			_drawFieldLines = f;
		}

		/// <summary>
		/// Prepends copies of each node, so a chain C→B→A comes back as A→B→C; the input chain is
		/// left as it was.
		/// </summary>
		static FieldLinePoint reversedCopyOfFieldLineChain( FieldLinePoint p )
		{
			FieldLinePoint q = null;
			while ( p != null ) {
				FieldLinePoint n = new FieldLinePoint();
				n.x = p.x; n.B = p.B;
				n.next = q;
				q = n;
				p = p.next;
			}
			return q;
		}

		
		/// <summary>
		/// Replaces any existing array with one empty FieldLine per probe point.
		/// </summary>
		public void allocateFieldLines()
		{
			if ( null != _fieldLine ) {
				freeFieldLines();
			}
			_fieldLine = new FieldLine[_numberOfPoints];
			for ( int i = 0; i < _numberOfPoints; i++ ) {
				_fieldLine[i] = new FieldLine();
			}
		}
		
		void
			freeFieldLineChain( FieldLinePoint head )
		{
			;
		}
		
		public void freeFieldLines()
		{
			_fieldLine = null;
		}
		
		/// <summary>
		/// Leaves _fieldLine null when there are no probe points or no field matrix, so drawing and
		/// reports show no lines.
		/// </summary>
		public void makeFieldLines()
		{
			if ( null != _fieldLine ) {
				freeFieldLines();
			}
			
			if ( _numberOfPoints <= 0 ) {
				return;
			}

			if ( null == partialFieldMatrix() ) {
				return;
			}

			const int kMaxIterations = 1000000;
			
			double d = 0;
			// h takes the sign of stepSize×pathLength and s is always non-negative; stepSize 0.01
			// with pathLength -1 gives h = -0.01, s = 1, tracing against the field for about 100
			// steps.
			double h = System.Math.Abs( _stepSize );
			double s = System.Math.Abs( _pathLength );
			if ( _stepSize * _pathLength < 0 ) {
				h = -h;
			}
			int i;
			int iiterations = 0;
			bool zeroField = false;

			// Step 0: allocate memory and store initial values
			allocateFieldLines();
			// Start positions are kept so Step 14 can return the probe there after the trace.
			XYZ[] saveStart = new XYZ[_numberOfPoints];
			for ( i = 0; i < _numberOfPoints; i++ ) {
				saveStart[i] = _probePoint[i];
			}
			
			XYZ[] r0 = new XYZ[_numberOfPoints];
			for ( i = 0; i < _numberOfPoints; i++ ) {
				r0[i] = saveStart[i];
			}

			// now for the remainder
			XYZ[] aa = new XYZ[_numberOfPoints];
			XYZ[] bb = new XYZ[_numberOfPoints];
			XYZ[] cc = new XYZ[_numberOfPoints];
			XYZ[] dd = new XYZ[_numberOfPoints];

			for (;;) {
				// Step 1: set probe to r0
				for ( i = 0; i < _numberOfPoints; i++ ) {
					_probePoint[i] = r0[i];
				}
				
				// Step 2: compute field at r0
				_partialFieldMatrix.objectFeelsDifferent( this );
				base.doCalc();

				// Step 3: store point of initial value into chain
				for ( i = 0; i < _numberOfPoints; i++ ) {
					FieldLinePoint newNode = new FieldLinePoint();
					newNode.x = r0[i];
					newNode.B = XYZ.Make( _Bx[i], _By[i], _Bz[i] );
					// Prepending keeps the newest point at the head.
					newNode.next = _fieldLine[i].head;
					_fieldLine[i].head = newNode;
				}

				// Tested after storing, so the point reached at or beyond s is kept; s = 0 stores
				// only the start point. With h = 0, d never grows and only abort or the iteration
				// cap ends the loop.
				if ( d >= s ) {
					break;
				}
				iiterations++;
				if ( Zenrerix.Abort.CheckAbort() ) {
					MessageBox.Show( "Field line trace aborted",
					                "User abort",
					                MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					break;
				}
				if ( iiterations > kMaxIterations ) {
					MessageBox.Show( String.Format( "more than {0} iterations", kMaxIterations ),
					                "Field line trace aborted",
					                MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					break;
				}

				// Step 5: compute the unit tangent vector at point r0
				for ( i = 0; i < _numberOfPoints; i++ ) {
					// A zero magnitude leaves no direction to follow; break leaves only the inner
					// loop, so the flag below ends the whole trace for every point.
					if ( _B[i] == 0 ) {
						zeroField = true;
						break;
					}
					// h times the unit field vector, so each step advances |h| whatever the field
					// strength.
					aa[i].x = h * _Bx[i] / _B[i];
					aa[i].y = h * _By[i] / _B[i];
					aa[i].z = h * _Bz[i] / _B[i];
				}
				if ( zeroField ) {
					break;
				}
				
				// Step 6: move the probe to a new point (1/2)*h along the tangent
				//		vector at point r0
				for ( i = 0; i < _numberOfPoints; i++ ) {
					_probePoint[i].x = r0[i].x + 0.5 * aa[i].x;
					_probePoint[i].y = r0[i].y + 0.5 * aa[i].y;
					_probePoint[i].z = r0[i].z + 0.5 * aa[i].z;
				}

				// Step 7: compute the unit tangent vector at this new point
				_partialFieldMatrix.objectFeelsDifferent( this );
				base.doCalc();
				for ( i = 0; i < _numberOfPoints; i++ ) {
					if ( _B[i] == 0 ) {
						zeroField = true;
						break;
					}
					bb[i].x = h * _Bx[i] / _B[i];
					bb[i].y = h * _By[i] / _B[i];
					bb[i].z = h * _Bz[i] / _B[i];
				}
				if ( zeroField ) {
					break;
				}
				
				// Step 8: move the probe to a new point (1/2)*h along the tangent
				//		vector at the new point
				for ( i = 0; i < _numberOfPoints; i++ ) {
					_probePoint[i].x = r0[i].x + 0.5 * bb[i].x;
					_probePoint[i].y = r0[i].y + 0.5 * bb[i].y;
					_probePoint[i].z = r0[i].z + 0.5 * bb[i].z;
				}

				// Step 9: compute the unit tangent vector at this new point
				_partialFieldMatrix.objectFeelsDifferent( this );
				base.doCalc();
				for ( i = 0; i < _numberOfPoints; i++ ) {
					if ( _B[i] == 0 ) {
						zeroField = true;
						break;
					}
					cc[i].x = h * _Bx[i] / _B[i];
					cc[i].y = h * _By[i] / _B[i];
					cc[i].z = h * _Bz[i] / _B[i];
				}
				if ( zeroField ) {
					break;
				}
				
				// Step 10: move the probe to a new point h along the tangent vector
				//		at the new point
				for ( i = 0; i < _numberOfPoints; i++ ) {
					_probePoint[i].x = r0[i].x + cc[i].x;
					_probePoint[i].y = r0[i].y + cc[i].y;
					_probePoint[i].z = r0[i].z + cc[i].z;
				}

				// Step 11: compute the unit tangent vector at this new point
				_partialFieldMatrix.objectFeelsDifferent( this );
				base.doCalc();
				for ( i = 0; i < _numberOfPoints; i++ ) {
					if ( _B[i] == 0 ) {
						zeroField = true;
						break;
					}
					dd[i].x = h * _Bx[i] / _B[i];
					dd[i].y = h * _By[i] / _B[i];
					dd[i].z = h * _Bz[i] / _B[i];
				}
				if ( zeroField ) {
					break;
				}
				
				// Step 12: move the field line point r0 according to the weighted
				//		average of the four tangent vectors
				for ( i = 0; i < _numberOfPoints; i++ ) {
					// Classical Runge–Kutta weighting of the four slopes: (a + 2b + 2c + d)/6.
					r0[i].x = r0[i].x + 1.0/6.0 * ( aa[i].x + 2 * bb[i].x + 2 * cc[i].x + dd[i].x );
					r0[i].y = r0[i].y + 1.0/6.0 * ( aa[i].y + 2 * bb[i].y + 2 * cc[i].y + dd[i].y );
					r0[i].z = r0[i].z + 1.0/6.0 * ( aa[i].z + 2 * bb[i].z + 2 * cc[i].z + dd[i].z );
				}
				
				// Step 13: increment the traced distance 'd'
				d = d + System.Math.Abs( h );
			} // for (;;)
			
			// Step 14: move the probe back to its starting position
			for ( i = 0; i < _numberOfPoints; i++ ) {
				// Restoring and recomputing leaves the probe's own results at its start position
				// rather than at the last trace point.
				_probePoint[i] = saveStart[i];
			}
			_partialFieldMatrix.objectFeelsDifferent( this );
			base.doCalc();
		}
		
		public override void doCalc()
		{
			// The base calculation runs first; makeFieldLines then calls base.doCalc many more
			// times during the trace.
			base.doCalc();
			if ( _drawFieldLines ) {
				makeFieldLines();
			}
		}

		public override void recomputeIsComplete()
		{
			base.recomputeIsComplete();
			if ( null != _fieldLine ) {
				// Listeners are told of a dynamic change only when field lines exist.
				announce( BiotObject.Change.Dynamic );
			}
		}

		public override void makeEditor()
		{
			_editor = new BiotSavart.Editor.TracerEditor( this );
		}
		
		public override void drawUsingOpenGL()
		{
			superDraw();
			if ( _drawPoint ) {
				Gl.glPointSize( 4 );
				Gl.glBegin( Gl.GL_POINTS );
				Gl.glVertex3d( 0, 0, 0 );
				Gl.glEnd();
			}
			if ( _goodResult && _drawFieldLines && null != _fieldLine ) {
				// Field-line points come from _probePoint after transformPointsToLabFrame, so the
				// object's rotations, in reverse order, and its translation are undone before they
				// are drawn.
				Gl.glRotated( - _eulerPsi, 0.0, 0.0, 1.0 );
				Gl.glRotated( - _eulerTheta, 1.0, 0.0, 0.0 );
				Gl.glRotated( -_eulerPhi, 0.0, 0.0, 1.0 );
				Gl.glTranslated( -_position.x, -_position.y, -_position.z );
					Gl.glNormal3f( 0, 0, 1 );
					Gl.glLineWidth( 0.1f );
					for ( int i= 0; i < _numberOfPoints; i++ ) {
						Gl.glBegin (Gl.GL_LINE_STRIP );
						for ( FieldLinePoint p = _fieldLine[i].head; p != null; p = p.next ) {
							Gl.glVertex3d( p.x.x, p.x.y, p.x.z );
						}
						Gl.glEnd ();
					}
					Gl.glLineWidth( 1 );
			}
			
		}
		
		public override void endDefinition()
		{
			if ( _feelsDifferent ) {
				makeGrid();
			}
			base.endDefinition();
		}
		
		public override void endChange()
		{
			if ( _feelsDifferent ) {
				makeGrid();
			}
			base.endChange();
		}
		
		public void makeGrid()
		{
			// One probe point at the tracer's local origin, moved into the lab frame; field lines
			// start there.
			setNumberOfPoints( 1 );
			XYZ[] pp = _probePoint;
			pp[0].x = 0; pp[0].y = 0; pp[0].z = 0;
			transformPointsToLabFrame();
		}
		
		public override Extents extents()
		{
			
			Extents tryme = new Extents();
			
			// Without traced lines the extents stay as a new Extents object and the trace adds
			// nothing.
			if ( _fieldLine != null ) {
				// loop over lines
				int line;
				Zenrerix.GTransformer T = new GTransformer();
				
				T.euler( _eulerPhi, _eulerTheta, _eulerPsi );
				T.invTranslate( _position );
				
				for ( line = 0; line < _numberOfPoints; line++ ) {
					// loop over points in line
					for ( FieldLinePoint p = _fieldLine[line].head; p != null; p = p.next ) {
						XYZ P = p.x;
						T.transform( ref P );
						tryme.absorb( P );
						if ( P.x < tryme.xMin ) { tryme.xMin = P.x; }
						if ( P.x > tryme.xMax ) { tryme.xMax = P.x; }
						if ( P.y < tryme.yMin ) { tryme.yMin = P.y; }
						if ( P.y > tryme.yMax ) { tryme.yMax = P.y; }
						if ( P.z < tryme.zMin ) { tryme.zMin = P.z; }
						if ( P.z > tryme.zMax ) { tryme.zMax = P.z; }
					}
				}
				
			}
			
			return tryme;
		}
		
		public override string extraResults()
		{
			StringBuilder result = new StringBuilder();
			// Points are listed newest first, from the end of each trace back to its start.
			if ( _fieldLine != null ) {
				result.AppendFormat( "# of field lines: {0}\n", _numberOfPoints );
				for ( int line = 0; line < _numberOfPoints; line++ ) {
					result.AppendFormat( "trajectory for field line {0}\n", line );
					// loop over points in line
					for ( FieldLinePoint p = _fieldLine[line].head; p != null; p = p.next ) {
						result.AppendFormat( "{0,16:f6}\t{1,16:f6}\t{2,16:f6}\n", p.x.x, p.x.y, p.x.z );
					}
				}
			}
			else {
				result.Append("no field line data");
			}
			
			return result.ToString();
		}
		
		public override bool canExportVectorPotential()
		{
			return false;
		}
		
		public override bool canExportGradient()
		{
			return false;
		}

		/// <summary>
		/// Uses only the first field line, reversed so rows start at the tracer; each row is x, y,
		/// z, Bx, By, Bz and |B| in scientific notation, so B = (3, 4, 0) gives a magnitude of
		/// 5.000000e+000.
		/// </summary>
		public override string resultInStringForm()
		{
			StringBuilder result = new StringBuilder();
			if ( _fieldLine != null ) {
				FieldLinePoint r = reversedCopyOfFieldLineChain( _fieldLine[0].head );
				
				for ( FieldLinePoint p = r; p != null; p = p.next ) {
					
					double Bx = p.B.x;
					double By = p.B.y;
					double Bz = p.B.z;
					double B = CMath.sqrt( Bx * Bx + By * By + Bz * Bz );
					result.AppendFormat( "{0:e6}\t{1:e6}\t{2:e6}\t{3:e6}\t{4:e6}\t{5:e6}\t{6:e6}\n", p.x.x, p.x.y, p.x.z,
					                    Bx, By, Bz, B );
					
				}
				// freeFieldLineChain has an empty body; the reversed copy is dropped once no
				// longer referenced.
				freeFieldLineChain( r );
			}
			
			return result.ToString();
		}
	}
}
