/*
 * Models a conductor whose cross-sections are parallelograms. Each of the _nSegment+1
 * cross-sections is a center _e with edge vectors _u and _v, and each pair of neighbouring
 * cross-sections bounds one straight segment. makeElements splits every cross-section into a _nu
 * by _nv grid of cell centers, and cell k taken through all cross-sections forms filament k. The
 * field is the sum of one wire contribution per filament, scaled by the current per filament.
 * Filaments are built on the first field query and discarded by killElements, which also zeroes
 * fieldCutoff.
 */
using System.Text;
using Tao.OpenGl;
using Zenrerix;
using BiotSavart.BField;

namespace BiotSavart
{
	public class Busbar : Bundle
	{
		protected int _nSegment;
		/// <summary>
		/// _e, _u and _v hold one entry per cross-section, indices 0 through _nSegment.
		/// </summary>
		protected XYZ[] _e;
		protected XYZ[] _u;
		protected XYZ[] _v;
		/// <summary>
		/// Smallest cutoff over all cross-sections: a quarter of the squared smaller cell step. It
		/// is zero while no elements exist.
		/// </summary>
		protected double fieldCutoff;
		/// <summary>
		/// _wires[k][s] is the center of cell k in cross-section s, with k = inu*_nv + inv.
		/// </summary>
		protected XYZ[][] _wires;
		
		~Busbar()
		{
			killElements();
		}
				
		/// <summary>
		/// Writes only the inherited Bundle part, leaving out the subdivision counts and the
		/// cross-section list that writeText adds.
		/// </summary>
		public void superWriteText(StringBuilder theText)
		{ 
			base.writeText(theText); 
		}
		
		public override void writeText(StringBuilder theText)
		{
			base.writeText(theText);
			theText.AppendFormat("{0}		; u direction subdivisions\n", _nu);
			theText.AppendFormat("{0}		; v direction subdivisions\n", _nv);
			theText.AppendFormat("{0}		; number of segments\n", _nSegment);
			// Each cross-section takes three lines (center, then u, then v), so _nSegment segments
			// write _nSegment+1 entries.
			if (_nSegment > 0) {
				theText.Append("; segment endpoints\n;---\n");
				for (int i = 0; i <= _nSegment; i++)
				{
					theText.AppendFormat("; segment {0}\n", i);
					theText.AppendFormat("	{0} {1} {2}\n", _e[i].x, _e[i].y, _e[i].z);
					theText.AppendFormat("	{0} {1} {2}\n", _u[i].x, _u[i].y, _u[i].z);
					theText.AppendFormat("	{0} {1} {2}\n", _v[i].x, _v[i].y, _v[i].z);
				}
				theText.Append(";---\n");
			}
		}
		
		public override void objectFrameFindField(XYZ testpoint, ref Field field)
		{
			field.A.x = field.A.y = field.A.z = 0.0;
			field.B.x = field.B.y = field.B.z = 0.0;
			// The second test returns the zeroed field if building still left no filaments.
			if (_wires == null) { makeElements(); }
			if (_wires == null) { return; }
			// Every call receives the same field.B and field.A across filaments, which is why both
			// were zeroed first.
			for (int k = _nu*_nv-1; k >= 0; k--) {
				BWire.b_wire_v(_nSegment, _wires[k], testpoint, ref field.B, ref field.A, fieldCutoff);
			}
			// The sums are scaled by _elementCurrent once, after all filaments are done.
			field.A.x *= _elementCurrent;
			field.A.y *= _elementCurrent;
			field.A.z *= _elementCurrent;
			field.B.x *= _elementCurrent;
			field.B.y *= _elementCurrent;
			field.B.z *= _elementCurrent;
		}
		
		protected static void setquad(XYZ[] q, XYZ a, XYZ b, XYZ c, XYZ d)
		{
			q[0] = a;
			q[1] = b;
			q[2] = c;
			q[3] = d;
		}

		public override void drawUsingOpenGL()
		{   
			XYZ[] q = new XYZ[4];
			XYZ v0, v0_left, v0_left_front, v0_right;
			XYZ v0_prev, v0_left_prev, v0_left_front_prev, v0_right_prev;
			v0.x = 0.0; v0.y = 0.0; v0.z = 0.0;
			v0_left.x = 0.0; v0_left.y = 0.0; v0_left.z = 0.0;
			v0_left_front.x = 0.0; v0_left_front.y = 0.0; v0_left_front.z = 0.0;
			v0_right.x = 0.0; v0_right.y = 0.0; v0_right.z = 0.0;
			v0_prev.x = 0.0; v0_prev.y = 0.0; v0_prev.z = 0.0;
			v0_left_prev.x = 0.0; v0_left_prev.y = 0.0; v0_left_prev.z = 0.0;
			v0_left_front_prev.x = 0.0; v0_left_front_prev.y = 0.0; v0_left_front_prev.z = 0.0;
			v0_right_prev.x = 0.0; v0_right_prev.y = 0.0; v0_right_prev.z = 0.0;
			
			base.drawUsingOpenGL();

			if (_drawElements && _wires != null)
			{
				for (int nu_nv = _nu*_nv-1; nu_nv >= 0; nu_nv--) {
					XYZ[] wire_nunv = _wires[nu_nv];
					int j = 0;
					// Filaments are drawn as a line strip through all _nSegment+1 points.
					// Otherwise each segment is drawn with radius sqrt(fieldCutoff), which is half
					// the smaller cell step: a step of 0.005 gives a cutoff of 6.25e-6 and a
					// radius of 0.0025.
					if (fieldCutoff == 0 || _drawFilamentary) {
						Gl.glBegin(Gl.GL_LINE_STRIP);
						Gl.glVertex3d(wire_nunv[j].x, wire_nunv[j].y, wire_nunv[j].z);
						j++;
						for (int iseg = 0; iseg < _nSegment; iseg++) {
							Gl.glVertex3d(wire_nunv[j].x, wire_nunv[j].y, wire_nunv[j].z);
							j++;
						}
						Gl.glEnd();
					}
					else {
						for (int iseg = 0; iseg < _nSegment; iseg++) {
							Path.drawSegmentFrom(wire_nunv[j], wire_nunv[j+1], CMath.sqrt(fieldCutoff));
							j++;
						}
					}
				}
			}
			if (_drawSurface)
			{
				// The corners e ± u/2 ± v/2 go around the cross-section in order. From the second
				// cross-section on, matching corners of this and the previous cross-section form
				// the four side faces of the segment. No end faces are drawn.
				for (int m=0; m<=_nSegment; m++)
				{
					v0.x = _e[m].x - 0.5*_u[m].x - 0.5*_v[m].x;
					v0.y = _e[m].y - 0.5*_u[m].y - 0.5*_v[m].y;
					v0.z = _e[m].z - 0.5*_u[m].z - 0.5*_v[m].z;
					v0_left.x = _e[m].x - 0.5*_u[m].x + 0.5*_v[m].x;
					v0_left.y = _e[m].y - 0.5*_u[m].y + 0.5*_v[m].y;
					v0_left.z = _e[m].z - 0.5*_u[m].z + 0.5*_v[m].z;
					v0_left_front.x = _e[m].x + 0.5*_u[m].x + 0.5*_v[m].x;
					v0_left_front.y = _e[m].y + 0.5*_u[m].y + 0.5*_v[m].y;
					v0_left_front.z = _e[m].z + 0.5*_u[m].z + 0.5*_v[m].z;
					v0_right.x = _e[m].x + 0.5*_u[m].x - 0.5*_v[m].x;
					v0_right.y = _e[m].y + 0.5*_u[m].y - 0.5*_v[m].y;
					v0_right.z = _e[m].z + 0.5*_u[m].z - 0.5*_v[m].z;

					if (m != 0)
					{
						setquad(q, v0, v0_prev, v0_left_prev, v0_left);
						Draw.Polygon.Convex(4, q);
						setquad(q, v0_left, v0_left_prev, v0_left_front_prev, v0_left_front);
						Draw.Polygon.Convex(4, q);
						setquad(q, v0_left_front, v0_left_front_prev, v0_right_prev, v0_right);
						Draw.Polygon.Convex(4, q);
						setquad(q, v0_right, v0_right_prev, v0_prev, v0);
						Draw.Polygon.Convex(4, q);
					}
					v0_prev = v0;
					v0_left_prev = v0_left;
					v0_left_front_prev = v0_left_front;
					v0_right_prev = v0_right;
				}
			}
		}
		
		/// <summary>
		/// Fills column iSegment of theWires with the _nu*_nv cell centers of the parallelogram
		/// centered at p with edges u and v. For example, u = (0.04,0,0) with _nu = 2 gives xstep
		/// 0.02 and a first offset of -(0.04-0.02)/2 = -0.01, so the centers lie at -0.01 and
		/// +0.01.
		/// </summary>
		static private double SubDividePped(
				XYZ p,
				XYZ u,
				XYZ v,
				int _nu,
				int _nv,
				XYZ[][] theWires,
		    	int iSegment)
		{
			XYZ p0, xstep, ystep;
			
			xstep.x = u.x / _nu;
			xstep.y = u.y / _nu;
			xstep.z = u.z / _nu;
			
			// no need to do CMath.sqrt()
			double u2 = XYZ.Dot(xstep, xstep);
			
			ystep.x = v.x / _nv;
			ystep.y = v.y / _nv;
			ystep.z = v.z / _nv;
			double v2 = XYZ.Dot(ystep, ystep);
			
			double cutoff; 
			// The returned cutoff is a quarter of the smaller squared step, which keeps it in
			// squared-length units.
			if (u2 < v2) cutoff = 0.25 * u2;
			else cutoff = 0.25 * v2;
			
			p0.x = p.x - (u.x - xstep.x)/2 - (v.x - ystep.x)/2;
			p0.y = p.y - (u.y - xstep.y)/2 - (v.y - ystep.y)/2;
			p0.z = p.z - (u.z - xstep.z)/2 - (v.z - ystep.z)/2;
			
			XYZ yp;
			int inu, inv, i;
			i = 0;
			for (inu = 0; inu < _nu; inu++)
			{
				yp = p0;
				for (inv = 0; inv < _nv; inv++)
				{
					// i runs inu-major, matching the wire index k = inu*_nv + inv used elsewhere.
					theWires[i][iSegment] = yp;
					i++;
					yp.x += ystep.x;
					yp.y += ystep.y;
					yp.z += ystep.z;
				}
				p0.x += xstep.x;
				p0.y += xstep.y;
				p0.z += xstep.z;
			}

			return cutoff; 
		}
		
		public override void makeElements()
		{
			int iSegment;
			double c;
			int nwires = _nu*_nv;

			_wires = new XYZ[nwires][];
			for (int i=0; i<nwires; ++i) {
				_wires[i] = new XYZ[_nSegment+1];
			}
			// Cross-section 0 seeds fieldCutoff and later cross-sections can only lower it,
			// leaving the minimum over all of them.
			for (iSegment = 0; iSegment <= _nSegment; iSegment++)
			{
				c = SubDividePped(_e[iSegment], _u[iSegment], _v[iSegment], _nu, _nv, _wires, iSegment);
				if (iSegment == 0 || c < fieldCutoff) fieldCutoff = c;
			}
		}

		public override void killElements()
		{
			_wires = null;
			fieldCutoff = 0;
		}
	}
}
