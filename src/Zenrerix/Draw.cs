namespace Zenrerix
{
	using System;
	using System.Runtime.InteropServices.ComTypes;

	using Tao.OpenGl;
	using Tao.Platform.Windows;

	//
	//	This class defines functions to draw some common shapes.
	//
	public class Draw : CMath
	{
		
		
		//
		//	This flag determines whether polygons are created as filled polygons
		//	or as lines (wire frame.)
		//
		public static bool FillPolygons = true;

		//
		//	Set this flag to reverse all normals. This can be used, for instance,
		//	to make normals point inwards, or to correct the lighting if it
		//	appears that the shape is inside-out.
		//
		public static bool ReverseNormal = false;

	

		//
		//------------------------------------------------------------------
		//	Cone
		//------------------------------------------------------------------
		//	Draws a cone of height 1 and radius 1 with its base centred at the
		//	origin in the x-y plane and its tip at z = 1.
		//
		//	Parameters:
		//		res:
		//			The cone is drawn as a series of triangles around the perimeter.
		//			The parameter res determines the number of triangles used. The
		//			greater the number, the smoother the cone looks.
		//
		public static void Cone (int res)
		{
			int i;

			//
			//	Calculate the angle between triangles
			//
			double angle = 2.0 * System.Math.PI / res;

			//
			//	Calculate the sin and cos of the angle to make the next
			//	point on the perimeter.
			//
			double c = System.Math.Cos(angle), s = System.Math.Sin(angle);

			//
			//	The base lies in the x-y plane, so all of its triangles
			//	share the same normal.
			//
			Gl.glNormal3d(0, 0, -1);	// outwards: the tip is at z = 1

			//
			//	The following draws the flat base of the cone as a fan of
			//	triangles around the origin.
			//
			Gl.glBegin(Gl.GL_TRIANGLE_FAN);

			Gl.glVertex3d(0, 0, 0);

			double x = 1, y = 0;

			//
			//	The number of triangles is one more than the number of
			//	polygons requested. This allows perfect matching of the
			//	start and end wrapping.
			//
			i = 0;

			while(true)
			{
				// On the last pass the point is reset to exactly (1, 0), so the fan closes without
				// a gap from accumulated rounding.
				if(i == res)
				{
					x = 1;
					y = 0;
				}

				Gl.glVertex3d(x, y, 0);

				if(i != res)
				{					
					// Rotating (x, y) by the step angle about z gives the next perimeter point
					// without calling sin and cos each time.
					double t = c * x - s * y;
					y = s * x + c * y;
					x = t;
				}

				if(++i > res) break;
			}

			x = 1; y = 0;

			Gl.glVertex3d(x, y, 0);

			Gl.glEnd();

			//
			//	Draw the curved surface as a fan of triangles from the tip
			//	at z = 1 down to the perimeter of the base.
			//
			double s0 = System.Math.Sqrt(0.5);

			Gl.glBegin(Gl.GL_TRIANGLE_FAN);

			Gl.glVertex3d(0, 0, 1);

			x = 1; y = 0;

			i = 0;

			while(true)
			{
				if(i == res)
				{
					x = 1;
					y = 0;
				}

				// The side slopes at 45 degrees (height 1, radius 1), so the outward normal is (x,
				// y, 1)/sqrt(2). It is unit length because x*x + y*y = 1.
				Gl.glNormal3d(s0 * x, s0 * y, s0);

				Gl.glVertex3d(x, y, 0);

				if(i != res)
				{
					double t = c * x - s * y;
					y = s * x + c * y;
					x = t;
				}

				if(++i > res) break;
			}

			Gl.glEnd();
		}

		//
		//------------------------------------------------------------------
		//	Revolved
		//------------------------------------------------------------------
		//	Draws a revolved solid of np polygonal segments.
		//
		//	Parameters:
		//		n:
		//			The number of points in the control perimeter.
		//
		//		xz:
		//			An array of XZ that describes the control perimeter or
		//			border. The XZ structure defines points as a pair of values 
		//			x,z. These values are relative to the z-axis (y=0). Any pair
		//			of values in this array creaes one or more polygons as the shape 
		//			is swept around the z-axis in the revolution.
		//
		//		np:
		//			The number of polygonal segments to sweep around the z-axis 
		//			to complete the shape.
		//
		//		order:
		//			Determines which way the outside perimeter is pointing,
		//			given the points are organised in anti-clockwise order.
		//			This setting also may depend on how lighting normals
		//			are calculated.
		//
		public static void Revolved
		(
			int n, XYZ[] xz, int np, Polygon.Order order
		)
		{
			// Fewer than 2 profile points or 3 sweeps draw nothing.
			if(n < 2 || np < 3) return;

			//
			//	The angle between each polygon.
			//
			double angle = 360.0 / np;

			double c = cos(DTR * angle), s = sin(DTR * angle);

			double cx, cy;
			double x = 1, y = 0;

			//
			//	The number of sweeps is one more than the number of
			//	polygons requested. This allows perfect matching of the
			//	start and end wrapping. However, the extra sweep angle
			//	is limited to the requested angle.
			//
			int inp;

			for(inp = np; inp > 0; inp--)
			{
				// The last sweep ends at exactly (1, 0), so rounding from repeated rotation cannot
				// leave a gap where the revolution closes.
				if(inp > 1)
				{
					cx = c * x - s * y;
					cy = s * x + c * y;
				}
				else
				{
					cx = 1; cy = 0;
				}
				
				// No end caps are needed because a full revolution closes on itself.
				Segment(n, xz, x, y, cx, cy, false, false, order);

				x = cx; y = cy;
			}
		}
		//
		//------------------------------------------------------------------
		//	RevolvedPartial
		//------------------------------------------------------------------
		//	Draws a partially revolved solid of np polygonal segments.
		//
		//	Parameters:
		//		n:
		//			The number of points in the control perimeter.
		//
		//		xz:
		//			An array of XZ that describes the control perimeter or
		//			border. The XZ structure defines points as a pair of values 
		//			x,z. These values are relative to the z-axis (y=0). Any pair
		//			of values in this array creaes one or more polygons as the shape 
		//			is swept around the z-axis in the revolution.
		//
		//		np:
		//			The number of polygonal segments to sweep around the z-axis 
		//			to complete the shape.
		//
		//		pa:
		//			Angle in degrees to start sweep starting on X axis.
		//
		//		pb:
		//			Angle in degrees to stop sweep starting on X axis.
		//
		//		order:
		//			Determines which way the outside perimeter is pointing,
		//			given the points are organised in anti-clockwise order.
		//			This setting also may depend on how lighting normals
		//			are calculated.
		//
		public static void RevolvedPartial
		(
			int n, XYZ[] xz, int np,
			double pa, double pb, Polygon.Order order, RevolvedSegments segments
		)
		{
			if(n < 2 || np < 3) return;

			//confine angles to 0 to 360
			pa = fmod(pa, 360.0);
			// Negative remainders move up by 360 so that both angles compare on the same 0 to 360
			// scale as a and b.
			if(pa < 0.0)
				pa += 360;

			pb = fmod(pb, 360.0);
			if(pb < 0)
				pb += 360;

			// Equal angles, such as 0 and 360 after wrapping, mean a full revolution.
			if(pa == pb)
			{
				Revolved(n, xz, np, order);
				return;
			}

			double cpa = cos(DTR*pa), spa = sin(DTR*pa);
			double cpb = cos(DTR*pb), spb = sin(DTR*pb);

			//the number of sweeps is one more than the
			//number of poly. This allows perfect matching
			//of the start and end wrapping. However, the extra sweep
			//angle is limited to the requested angle.
			double sweepAngle = 360.0 / np;			
			double csa = cos(DTR*sweepAngle), ssa = sin(DTR*sweepAngle);
			
			double a=0, b, cx, cy, sx=1, sy=0;
			b = sweepAngle;
			double ui, vi, uip1, vip1;
			int i,inp;

			// In a wrapping range such as pa = 300 and pb = 60, the sweep at 0 is already inside
			// the range. Sweeps from 0 up to pb are drawn first and sweeps from pa up to 360 last.
			bool inPreviousSegment = (pb < pa);

			// i counts the partial end pieces still to draw, and the loop stops once it reaches 0.
			// Starting at 3 when the range wraps means the two pieces alone never end it, so the
			// sweep goes on to 360 and draws the piece after pa.
			for(i = inPreviousSegment ? 3 : 2, inp = np; inp > 0 && i>0; inp--)	// across 0: on to 360 after the start
			{
				if(inp > 1)
				{
					cx = csa*sx - ssa*sy;
					cy = ssa*sx + csa*sy;
				}
				else
				{
					// The last sweep ends exactly at 360 and (1, 0), so rounding from repeated
					// rotation cannot leave a gap at the seam.
					b = 360;
					cx = 1; cy = 0;
				}
				
				//		a        pa
				//		|--------|----------|
				//				 |          |
				//			     |----------|
				// sweep                    pb
				//
				
				//		a            b      pa                   pb
				//		|============|------|--------------------|
				//
				bool startSegment = (pa>=a && pa<=b), stopSegment = (pb>=a && pb<=b);

				if(startSegment && stopSegment)
				{
					
					// ui scales the unit direction at angle pa so the cut lands on the straight
					// chord from (sx, sy) to (cx, cy), not on the unit circle, keeping the cut
					// face flush with the flat facets. Example: the chord from (1, 0) to (0, 1)
					// with pa = 45 gives ui = 1/sqrt(2), so the cut is at (0.5, 0.5), the chord's
					// midpoint.
					ui = (cx*(cy-sy)-cy*(cx-sx))/(cpa*(cy-sy)-spa*(cx-sx));
					// Same as ui, but for the stop angle pb.
					uip1 = (cx*(cy-sy)-cy*(cx-sx))/(cpb*(cy-sy)-spb*(cx-sx));
					
					// With a wrapping range, both cuts in one sweep leave a gap between pb and pa.
					// The piece before pb and the piece after pa are drawn separately.
					if(inPreviousSegment)
					{
						if(a<pb)
						{
							Segment(n, xz, sx, sy, uip1*cpb, uip1*spb, false, true, order);
							i--;
						}

						if(pa<b)
						{
							Segment(n, xz, ui*cpa, ui*spa, cx, cy, true, false, order);
							i--;
						}
					}
					else
					{
						Segment(n, xz, ui*cpa, ui*spa, uip1*cpb, uip1*spb, true, true, order);
						i-=2;
					}
				}
				else if(startSegment)
				{
					ui = (cx*(cy-sy)-cy*(cx-sx))/(cpa*(cy-sy)-spa*(cx-sx));
					// If pa falls exactly on b this piece has zero width. The next sweep, whose a
					// equals pa, matches again and draws it.
					if(pa < b)
					{
						Segment(n, xz, ui*cpa, ui*spa, cx, cy, true, false, order);
						i--;						
					}

					// Sweeps after the start cut are whole until the stop cut clears this flag.
					inPreviousSegment = true;
				}
				else if(stopSegment)
				{
					uip1 = (cx*(cy-sy)-cy*(cx-sx))/(cpb*(cy-sy)-spb*(cx-sx));

					// If pb equals a, the previous sweep, whose b equals pb, already drew the stop
					// piece.
					if(a<pb)
					{
						Segment(n, xz, sx, sy, uip1*cpb, uip1*spb, false, true, order);
						i--;
					}

					inPreviousSegment = false;
				}
				else if(segments == RevolvedSegments.All && inPreviousSegment)
				{
					// Whole sweeps between the cuts are drawn only for RevolvedSegments.All. Any
					// other value draws just the pieces holding pa and pb.
					Segment(n, xz, sx, sy, cx, cy, false, false, order);
				}

				a = b;
				sx=cx; sy=cy;
				b += sweepAngle;
			}
		}

		public static void RevolvedOpen
		(
			int n, XYZ[] xz, int np,
			double p0, double p1, Polygon.Order order
		)
		{
			double a, b, c, d, e, f, x0, z0, x1, z1;
			XYZ[] pm = new XYZ[4];
	
			if(n < 2 || np < 3) return;

			// A profile whose first and last points coincide is closed. The duplicate last point
			// is dropped and Segment joins the ends instead.
			if(xz[0].x == xz[n-1].x && xz[0].z == xz[n-1].z)
			{
				RevolvedPartial(n - 1, xz, np, p0, p1, order, RevolvedSegments.All);
				return;
			}

			p0 = fmod(p0, 360.0);
			p1 = fmod(p1, 360.0);

			// Equal angles after wrapping mean a full turn.
			if(p1 <= p0) p1 += 360.0;

			a = 360.0 / np;

			// np becomes the number of whole steps of the original size that fit the range, at
			// least 1, and a is then widened so the steps fill it exactly. Example: np = 12 (30
			// degree steps) over 0 to 100 gives 3 steps of 33.33 degrees.
			np = (int) ((p1 - p0) / a);
			if(np < 1) np = 1;
			a = (p1 - p0) / np;

			c = cos(DTR*a); d = sin(DTR*a);

			f = cos(DTR*p0);
			e = sin(DTR*p0);

			for(int j = np; j > 0; j--)
			{
				if(j > 0)
				{
					// From here a and b are reused as the cosine and sine of the end of the
					// current step; the step angle lives on only in c and d.
					a = c*f - d*e;
					b = d*f + c*e;
				}
				else
				{
					a = cos(DTR*p0);
					b = sin(DTR*p0);
				}
	
				// Unlike Segment, the profile is open: the last point is not joined to the first,
				// and no end caps are drawn.
				for(int i = 0; i < n - 1; i++)
				{
					int ip1 = i + 1;
	
					x0 = xz[i].x;
					z0 = xz[i].z;
					x1 = xz[ip1].x;
					z1 = xz[ip1].z;
	
					if(x1 == 0.0 && x0 == 0.0) continue;
	
					if(x0 == 0.0)
					{
						pm[0].x = 0;
						pm[0].y = 0;
						pm[0].z = z0;
						
						pm[1].x = f*x1;
						pm[1].y = e*x1;
						pm[1].z = z1;
						
						pm[2].x = a*x1;
						pm[2].y = b*x1;
						pm[2].z = z1;
	
						Polygon.Convex(3, pm, order);
	
						continue;
					}
	
					if(x1 == 0.0)
					{
						pm[0].x = f*x0;
						pm[0].y = e*x0;
						pm[0].z = z0;
						
						pm[1].x = 0;
						pm[1].y = 0;
						pm[1].z = z1;
						
						pm[2].x = a*x0;
						pm[2].y = b*x0;
						pm[2].z = z0;
	
						Polygon.Convex(3, pm, order);
	
						continue;
					}
				
					pm[0].x = f*x0;
					pm[0].y = e*x0;
					pm[0].z = z0;
					
					pm[1].x = f*x1;
					pm[1].y = e*x1;
					pm[1].z = z1;
					
					pm[2].x = a*x1;
					pm[2].y = b*x1;
					pm[2].z = z1;
				
					pm[3].x = a*x0;
					pm[3].y = b*x0;
					pm[3].z = z0;
	
					Polygon.Convex(4, pm, order);
				}
	
				// The end of this step is the start of the next.
				f = a;
				e = b;
			}
		}
	
		public static void RevolvedPerimeter
		(
			XYZ xz, int np, double p0, double p1, Polygon.Order order
		)
		{
			double cp;
			double sp;
			double ca, sa, caf, saf;
	
			int i;
	
			if(np < 3) return;

			p0 = fmod(p0, 360.0);
			p1 = fmod(p1, 360.0);

			if(p1 <= p0) p1 += 360.0;

			double a = 360.0 / (double) np;

			// Same step fitting as RevolvedOpen: whole steps of about 360/np degrees, at least 1,
			// widened to fill p0 to p1 exactly.
			np = (int) ((p1 - p0) / (double) a);
			if(np < 1) np = 1;
			a = (p1 - p0) / (double) np;

			ca = cos(DTR*a); sa = sin(DTR*a);

			caf = cos(DTR*p0);
			saf = sin(DTR*p0);

			//	Draw the perimeter
			Gl.glBegin(Gl.GL_LINES);
	
			for(i = np; i > 0; i--)
			{
				if(i > 0)
				{
					cp = ca*caf - sa*saf;
					sp = sa*caf + ca*saf;
				}
                else
                {
                    cp = cos(DTR * p0);
                    sp = sin(DTR * p0);
                }

                // GL_LINES needs both ends of every step, so each inner point is sent twice.
                Gl.glVertex3d(xz.x * caf, xz.x * saf, xz.z);
                Gl.glVertex3d(xz.x * cp, xz.x * sp, xz.z);

                caf = cp;
                saf = sp;
            }

			Gl.glEnd();
		}

		//
		//------------------------------------------------------------------
		//	Segment
		//------------------------------------------------------------------
		//	Draws a polygonized segment.
		//
		//	Parameters:
		//		n:
		//			The number of points in the control perimeter. The last
		//			point is joined back to the first.
		//
		//		xz:
		//			An array of XZ that describes the control perimeter or
		//			border. The XZ structure defines points as a pair of values 
		//			x,z. These values are relative to the z-axis (y=0). Any pair
		//			of values in this array creates one or more polygons as the shape 
		//			is swept around the z-axis in the revolution. 
		//
		//			The order is important, in that reversing the order of points
		//			in the array reverses the normal for the same shape.
		//
		//		cp0:
		//			The cosine of the start angle of the segment. The start angle
		//			is relative to the x-axis. The cosine of an angle can be calulated
		//			as cos(DTR * angle) where angle is the start angle of the segment
		//			in degrees.
		//
		//		sp0:
		//			See cp0, except the sine of angle is required, instead of the
		//			cosine.
		//
		//		cp1:
		//			The cosine of the end angle of this segment. This will form a
		//			sweep with cp0 and sp0 defining another start of segment
		//			passed to the neighbouring segment.
		//
		//		sp1:
		//			Same as for cp1 except it is the end angle.
		//
		//		end0:
		//			Construct a cap for the first end of the segment.
		//
		//		end1:
		//			Construct a cap for the second end of the segment.
		//
		//	end0 and end1 must be FALSE when the outside shape of the object
		//		described by the perimeter describes a closed loop.
		//
		//		order:
		//			Determines which way the outside perimeter is pointing,
		//			given the points are organised in anti-clockwise order.
		//			This setting also may depend on how lighting normals
		//			are calculated.
		//
		//	If the outer shape of the segment is described as an open line
		//		the end caps are needed, since there is no information
		//		describing how the connection between the open ends are made.
		//		If the end caps are set then the outer shape is closed between
		//		its ends and the end caps are constructed.
		//
		//	The order in which points describe the outside shape is important
		//		since normals are reversed when order is reversed. 
		//	
		//------------------------------------------------------------------
		//	Notes:
		//------------------------------------------------------------------
		//
		//	If the outer shape of the object is described as a closed loop
		//		(i.e. the perimeter) the end caps are not needed.
		//
		//	If the outer shape of the segment is described as an open line
		//		the end caps are needed, since there is no information
		//		describing how the connection between the open ends are made.
		//		If the end caps are set then the outer shape is closed between
		//		its ends and the end caps are constructed.
		//
		//	Polygon mode must be on to avoid wireframes.
		//
		public static void Segment
		(
			int n, XYZ[] xz,
			double cp0, double sp0, double cp1, double sp1, bool end0, bool end1,
			Polygon.Order order
		)
		{
			int i, ii;

			double x0, z0, x1, z1;

			XYZ[] pm = new XYZ[4];

			if(end0)
			{
				// The near cap is the whole profile turned to the start angle.
				Polygon.Concave(n, xz, cp0, sp0, order);
			}

            for (i = 0; i < n; i++)
            {
                ii = i + 1;
                // The profile is closed: the last point joins back to the first.
                if (ii == n) ii = 0;

                x0 = xz[i].x;
                z0 = xz[i].z;
                x1 = xz[ii].x;
                z1 = xz[ii].z;

                if (x1 == 0.0 && x0 == 0.0) continue;

                // A point on the axis (x = 0) is the same point at every angle, so the quad
                // collapses to a triangle. An edge with both ends on the axis has no area and is
                // skipped.
                if (x0 == 0.0)
                {
                    pm[0].x = 0.0;
                    pm[0].y = 0.0;
                    pm[0].z = z0;

                    pm[1].x = cp0 * x1;
                    pm[1].y = sp0 * x1;
                    pm[1].z = z1;

                    pm[2].x = cp1 * x1;
                    pm[2].y = sp1 * x1;
                    pm[2].z = z1;

                    Polygon.Convex(3, pm, order);

                    continue;
                }

                if (x1 == 0.0)
                {
                    pm[0].x = cp0 * x0;
                    pm[0].y = sp0 * x0;
                    pm[0].z = z0;

                    pm[1].x = 0.0;
                    pm[1].y = 0.0;
                    pm[1].z = z1;

                    pm[2].x = cp1 * x0;
                    pm[2].y = sp1 * x0;
                    pm[2].z = z0;

                    Polygon.Convex(3, pm, order);

                    continue;
                }

                // Corners go start-angle x0, start-angle x1, end-angle x1, end-angle x0, so
                // neighbouring quads share edges and the profile's direction decides the facing.
                pm[0].x = cp0 * x0;
                pm[0].y = sp0 * x0;
                pm[0].z = z0;

                pm[1].x = cp0 * x1;
                pm[1].y = sp0 * x1;
                pm[1].z = z1;

                pm[2].x = cp1 * x1;
                pm[2].y = sp1 * x1;
                pm[2].z = z1;

                pm[3].x = cp1 * x0;
                pm[3].y = sp1 * x0;
                pm[3].z = z0;

                Polygon.Convex(4, pm, order);
            }

            if (end1)
            {
                // The far cap uses the same profile order as the near one, so its order is flipped
                // to make its normal face the opposite way.
                Polygon.Concave(n, xz, cp1, sp1, order == Polygon.Order.Normal
                    ? Polygon.Order.Reversed : Polygon.Order.Normal);
            }
        }

		//
		//------------------------------------------------------------------
		//	Torus
		//------------------------------------------------------------------
		//	Draws a torus.
		//
		//	A torus is a revolved segment where the segment is an ellipse.
		//
		//	    np
		//     ______
		//	   | xyz  \  
		//	   |       \ nt
		//	   |_______/  u
		//	r	   v	  Z axis
		//
		//	This function creates a torus. The control perimeter that is
		//	created is an ellipse with radii u and v centred at
		//	r from the origin of the x-z axis. When u and v are equal, the
		//	torus is a true torus. The torus is drawn as np segments of nt
		//	polygons each.
		//
		//	Parameters:
		//		r:	The radius of the center of the control ellipse. This
		//			is also the distance from the centre of the ellipse
		//			to the z-axis. (The z-axis runs vertically through the
		//			centre of the torus.)
		//
		//		u:	The radius along the x-axis of the control ellipse.
		//
		//		v:	The radius along the z-axis of the control ellipse.
		//
		//		np:	The number of polygonalized segments. Each one has
		//			nt polygons.
		//
		//		nt:	The number of polygons in each segment.
		//
		//		p0:
		//			The start angle of the polygons
		//
		//		p1:
		//			The end angle of the polygons. When p0 and p1 are
		//			different the polygons do not describe a closed trip
		//			around the z-axis.
		//
		//		orientation:
		//			Determines where the control ellipse starts. See
		//			TorusOrientation.
		//
		//	See also ThinTorus.
		//
		public static void Torus
		(
			double r, double u, double v, int np, int nt, double p0, double p1,
            TorusOrientation orientation, RevolvedSegments segments
		)
		{
			int i;

			double c, s, cp, sp, a, cf, sf, c0, s0;

			XYZ[] xz;

			if(np < 3 || nt < 3) return;			

			//	Handle special case
			if(u == 0.0 && v == 0.0)
			{
				// Both radii zero leave only the centre circle, drawn as a line.
				ThinTorus(r, np, p0, p1, segments);
				return;
			}

			//	Must draw a torus
			int[] f = new int[1];

			// A zero u or v flattens the profile to a line. Face culling is turned on for the
			// draw, and its previous state, saved in f, is restored afterwards.
			if(u == 0.0 || v == 0.0)
			{
				Gl.glGetIntegerv(Gl.GL_CULL_FACE, f);
				Gl.glEnable(Gl.GL_CULL_FACE);
			}
	
			xz = new XYZ[nt];
	
			//	Create torus ellipse
			a = 360.0 / nt;
			
			c = cos(DTR * a); s = sin(DTR * a);
			
			if(orientation == TorusOrientation.Solenoid)
			{
				// Solenoid starts the ellipse half a step round. With nt = 4, the default gives a
				// diamond with a corner toward the axis, while Solenoid gives a square with a flat
				// face toward it.
				c0 = cos(DTR*a/2.0);
				s0 = sin(DTR*a/2.0);
			}
			else
			{
				c0 = 1.0;
				s0 = 0.0;
			}


			cf = c0;
			sf = s0;

			for(i = 0; i < nt; i++)
			{
				if(i < nt - 1)
				{
					cp = c*cf - s*sf;
					sp = s*cf + c*sf;
				}
				else
				{
					cp = c0;
					sp = s0;
				}
				
				xz[i].x = r + u*cf;
				xz[i].y = 0;
				// The negated sine sets the direction the profile is walked, and with it which way
				// Segment's faces point for Order.Normal.
				xz[i].z = -v*sf;
	
				cf = cp;
				sf = sp;
			}
	
			RevolvedPartial(nt, xz, np, p0, p1, Polygon.Order.Normal, segments);

			if(u == 0.0 || v == 0.0)
			{
				if(f[0] != 0)
				{
					Gl.glEnable(Gl.GL_CULL_FACE);
				}
				else
				{
					Gl.glDisable(Gl.GL_CULL_FACE);
				}
			}
		}
		//
		//------------------------------------------------------------------
		//	ThinTorus
		//------------------------------------------------------------------
		//	Create a thin (i.e. line) torus where the torus consists of
		//		np line segments on a circle of radius r.
		//
		//	Parameters:
		//		r:
		//			The distance from the circle that forms the loop, to the
		//			central z-axis. This defines the radius of the loop, in
		//			effect.
		//
		//		np:
		//			The number of line segments in a full turn.
		//
		//		p0:
		//			Start angle to revolve around the z-axis in degrees
		//
		//		p1:
		//			End angle to revolve around the z-axis in degrees
		//
		//	The torus is drawn as a line strip revolved around the central
		//	z-axis from p0 to p1.
		//
		//	The z-axis runs vertically through the centre of the torus.
		//
		public static void ThinTorus(double r, int np, double p0, double p1, RevolvedSegments segments)
		{
			//ensure p1>p0
			while(p1 <= p0)
				p1+=360;

			int i;
			double c, s, cp, sp, ncp, nsp, pa, x, y, z, dp;

			dp = 360.0 / np;
			c = cos(DTR*dp); s = sin(DTR*dp);
			cp = cos(DTR*p0); sp = sin(DTR*p0);

			x = r * cp; y = r * sp; z = 0;
			
			Gl.glBegin(Gl.GL_LINE_STRIP);

			// The normal points straight out from the z-axis.
			Gl.glNormal3d(x, y, z);
	
			Gl.glVertex3d(x, y, z);

			// pa is the angle of the next vertex; the strip stops before passing p1.
			pa = p0 + dp;

			for(i = np; i > 0; i--)
			{
				if(pa > p1)
					break;

				if(i > 0)
				{
					ncp = c*cp - s*sp; nsp = s*cp + c*sp;
				}
                else
                {
                    ncp = 1.0; nsp = 0.0;
                }

                x = r * ncp; y = r * nsp;

                Gl.glNormal3d(x, y, z);
                Gl.glVertex3d(x, y, z);

                cp = ncp;
                sp = nsp;

                pa += dp;
            }

			// Leaving the loop early (i > 0) means p1 fell between steps, so the strip ends with
			// one more vertex placed exactly at p1.
			if(i > 0)
			{
				cp = cos(DTR*p1);
				sp = sin(DTR*p1);

				x = r*cp; y = r*sp;

				Gl.glVertex3d(x, y, z);
			}           

			Gl.glEnd();
		}


		//
		//	Manages the definition of polygons in a cross-platform neutral way.
		//
		public class Polygon
		{
			//
			//	Indicates the order in which the vertices are given; to be
			//	reversed or not.
			//
			public enum Order { Normal, Reversed };

			//
			//	Draws a convex polygon of await the given plane. n vertices are
			//	expected in the preferred order.
			//
			public static void Convex(int n, XYZ [] p)
			{
				Convex(n, p, Order.Normal);
			}
		
			//
			//	Draws a convex polygon of given plane. n vertices are
			//	expected in the preferred order.
			//
			public static void Convex(int n, XYZ [] p, Order order)
			{
				//
				//	Set the normal
				//
				SetNormal(n, p, order == Order.Reversed);

				//
				//	If not drawing as lines the polygon mode must be enabled.
				//
				if(Draw.FillPolygons)
				{
					Gl.glBegin(Gl.GL_POLYGON);			
				}
				else
				{
					Gl.glBegin(Gl.GL_LINE_LOOP);
				}

				//
				//	Set up the vertices in the correct order.
				//			
				if(order == Order.Reversed)
				{
					// Reversing the vertex order flips the winding to match the reversed normal
					// that SetNormal was given.
					for(int i = n - 1; i >= 0; i--)
					{
						Gl.glVertex3d(p[i].x, p[i].y, p[i].z);
					}
				}
				else
				{
					for(int i=0; i<n; i++)
					{
						Gl.glVertex3d(p[i].x, p[i].y, p[i].z);
					}
				}

				Gl.glEnd();
			}
					
			//
			//	Draws a concave polygon of await the given plane. n vertices are
			//	expected in the preferred order. The points of the polygon are
			//	triangulated for display, which is not necessary if the plane
			//	is convex.
			//
			public static void Concave
			(
				int n, XYZ [] pOriginal, double cp, double sp, Order order
			)
			{
				//
				//	Check, since managing the process requires n > 2
				//
				if(n < 3) return;

				//
				//	If the polygon is not being solid filled, then it is simply drawn
				//	as a convex object.
				//
				if(Draw.FillPolygons == false)
				{
					XYZ [] localPolygon = new XYZ[n];

					for(int i = 0; i < n; i++)
					{
						// Each profile point is turned about the z-axis into the plane at angle
						// (cp, sp): x becomes (x*cp, x*sp) and z is kept.
						localPolygon[i].x = pOriginal[i].x * cp;
						localPolygon[i].y = pOriginal[i].x * sp;
						localPolygon[i].z = pOriginal[i].z;
					}

					Convex(n, localPolygon, order); 
					
					return;
				}

				//
				//	Work out the planes of this polygon and, if the plane is concave,
				//	deal with it appropriately. Note that points are in anti-clockwise
				//	order.
				//
				XYZ	[] p = new XYZ[n];
				
				for(int i = 0; i < n; i++)
				{
					// Points are copied in reverse with z moved into y, so the profile's x-z plane
					// becomes the x-y plane that the area and diagonal tests work in.
					p[i] = pOriginal[n - 1 - i];
					p[i].y = p[i].z;
					p[i].z = 0;
				}

				//
				//	Must reverse the points for the planar calculation.
				//
				bool needXorN = false;
				
				//
				//	Calculate the normal and check the sign
				//
				if(AreaPoly2(n, p) < 0)
				{
					// The ear tests assume anticlockwise points. Area2 of (0,0), (1,0), (0,1) is
					// +1, twice the area. A negative total means the reversed copy runs clockwise,
					// so the original order is used and needXorN remembers the flip for the normal
					// and the winding.
					needXorN = true;

					for(int i = 0; i < n; i++)
					{
						p[i] = pOriginal[i];
						p[i].y = p[i].z;
						p[i].z = 0;
					}
				}

				//
				//	Find the first diagonal and use it to determine the normal. If
				//	no diagonal can be found, then it makes no difference and we 
				//	will go on with using the first three points. OpenGL doesn't
				//	care if the points are collinear or not.
				//
				for(int i = 0; i < n; i++)
				{
					int i1 = (i + 1) % n, i2 = (i + 2) % n;

					// The normal comes from the first ear rather than the first three points,
					// because three points around a reflex corner would give a normal pointing the
					// other way.
					if(Diagonal(i, i2, n, p) == false) continue;

					//
					//	Diagonal found, so develop a normal from this first 
					//	diagonal.
					//
					XYZ [] p3 = new XYZ[3];
					
					p3[0].x = cp * p[i].x;
					p3[0].y = sp * p[i].x;
					p3[0].z = p[i].y;
					
					p3[1].x = cp * p[i1].x;
					p3[1].y =  sp * p[i1].x;
					p3[1].z = p[i1].y;

					p3[2].x = cp * p[i2].x;
					p3[2].y = sp * p[i2].x;
					p3[2].z = p[i2].y;
					
					SetNormal(3, p3, Xor(needXorN, order == Order.Reversed));

					break;
				}

				//
				//	Now triangulate the polygon and load the triangles into it
				//
				Gl.glBegin(Gl.GL_TRIANGLES);
				
				//
				//	Go through the entire polygon, extracting as many triangles
				//	as we can, and consuming edges.
				//
				for(int i = 0; n >= 3 && i < n; )
				{
					// A triangle is accepted when n is 3 or i to i2 is a diagonal; its middle
					// point i1 is then removed and the scan restarts at 0. If no i gives a
					// diagonal, the loop ends with the remaining points undrawn.
					int i1 = (i+1)%n, i2 = (i+2)%n;

					//
					//	Check if this is a diagonal, or if there are only three angles in the
					//	polygon.
					//
					if(n == 3 || Diagonal(i, i2, n, p))
					{
						//
						//	Generate a triangle. Notice the triangle directions.
						//
						if(Xor(order == Order.Reversed, needXorN))
						{
							Gl.glVertex3d(p[i2].x * cp, p[i2].x * sp, p[i2].y);
							Gl.glVertex3d(p[i1].x * cp, p[i1].x * sp, p[i1].y);
							Gl.glVertex3d(p[i].x * cp, p[i].x * sp, p[i].y);
						}
						else
						{
							Gl.glVertex3d(p[i].x * cp, p[i].x * sp, p[i].y);
							Gl.glVertex3d(p[i1].x * cp, p[i1].x * sp, p[i1].y);
							Gl.glVertex3d(p[i2].x * cp, p[i2].x * sp, p[i2].y);
						}

						//
						//	Then remove the points between so we consume the
						//	diagonal. i.e. the polygon grows smaller.
						//
						for(int j = i1; j < n - 1; j++)
						{
							// Only the local array p is shifted; pOriginal keeps all its points.
							p[j] = p[j + 1];
						}
						
						//
						//	And reduce the size of the polygon - no need to test it
						//	again here.
						//
						i = 0; n--;
					}
					else
					{
						//
						//	Try the next one
						//
						i++;

						continue;
					}
				}		
		
				//
				//	Done. Pfffft.
				//
				Gl.glEnd();
			}	
		
			//
			//------------------------------------------------------------------
			//	SetNormal
			//------------------------------------------------------------------
			//	Given three points on a plane, sets the normal of that plane for
			//	lighting purposes. This definition is compatible with the Glu 
			//	normals.
			//
			//	Remarks:
			//
			//	This function presumes that all points forming the polygon are
			//	coplanar (i.e. they all exist in the same plane), as does opengl.
			//	Therefore, just three points are sufficient to determine the 
			//	normal.
			//
			//	Parameters:
			//		n:
			//			Number of points in the polygon. If this is less than 3 then
			//			no normal is set.
			//
			//		p:
			//			List of points forming the plane.
			//
			//		reverseOrder:
			//			If TRUE, the normal points out of the plane instead of into it.
			//
			private static void SetNormal(int n, XYZ [] p, bool reverseOrder)
			{
				double dx1, dy1, dz1;
				double dx2, dy2, dz2;
				double i, j, k;
				
				if(n < 3) return;

				//
				//	Calculate the two vectors forming the plane
				//
				dx1 = p[1].x - p[0].x;
				dy1 = p[1].y - p[0].y;
				dz1 = p[1].z - p[0].z;
				dx2 = p[2].x - p[0].x;
				dy2 = p[2].y - p[0].y;
				dz2 = p[2].z - p[0].z;

				//
				//	Calculate the normal components
				//
				i = dy1 * dz2 - dz1 * dy2;
				// Cross product of (p1 - p0) and (p2 - p0). Example: (0,0,0), (1,0,0), (0,1,0)
				// give (0, 0, 1). The result is not unit length, hence GL_NORMALIZE.
				j = dz1 * dx2 - dx1 * dz2;
				k = dx1 * dy2 - dy1 * dx2;

				// GL_NORMALIZE stays enabled after this call returns.
				Gl.glEnable(Gl.GL_NORMALIZE);
		
				//
				//	Set or reverse the normal for lighting
				//
				if(ReverseNormal)
				{
					// The global ReverseNormal flips every normal set here, on top of the per-call
					// order.
					reverseOrder = !reverseOrder;
				}

				if(reverseOrder)
				{		
					Gl.glNormal3d(-i, -j, -k);
				}
				else
				{
					Gl.glNormal3d(i, j, k);
				}
			}
			
			//
			//	These functions are used to triangulate a polygon. They are not used
			//	where solid filling is not taking place.
			//

			private static double Area2( XYZ a, XYZ b, XYZ c )
			{
				XYZ ba = new XYZ(), ca = new XYZ();
				ba.x = b.x - a.x;
				ba.y = b.y - a.y;
				ca.x = c.x - a.x;
				ca.y = c.y - a.y;
				// Twice the signed area of triangle abc in x-y: positive when c is left of a to b
				// (anticlockwise), zero when collinear.
				return ba.x * ca.y - ba.y * ca.x;
			}

			private static double AreaPoly2(int n, XYZ [] p)
			{
				int i;
				double area = 0.0;
				for(i = 1; i < n - 1; i++)
				{
					area += Area2(p[0], p[i], p[i + 1]);
				}

				return area;
			}

			private static bool Left ( XYZ a, XYZ b, XYZ c )
			{
				return Area2( a,b,c ) > 0;
			}

			private static bool LeftOn ( XYZ a, XYZ b, XYZ c )
			{
				return Area2( a,b,c ) >= 0;
			}

			private static bool Collinear ( XYZ a, XYZ b, XYZ c )
			{
				// The comparison is exact, so nearly collinear points count as not collinear.
				return Area2( a,b,c ) == 0.0;
			}

			private static bool Between ( XYZ a, XYZ b, XYZ c )
			{
				if ( !Collinear(a,b,c) )
				{
					return false;
				}
				// Vertical segments compare y, since x cannot order points along them.
				if ( a.x != b.x )
				{   
					return ((a.x <= c.x) && (c.x <= b.x)) || ((a.x >= c.x) && (c.x >= b.x));
				}
				else
				{   
					return ((a.y <= c.y) && (c.y <= b.y)) || ((a.y >= c.y) && (c.y >= b.y));
				}
			}	

			private static bool InCone(int i, int j, int n, XYZ [] p)
			{
				int i1 = (i + 1) % n;
				int iN = (i + n - 1) % n;

				// At a convex vertex i, j must lie strictly left of both edges at i. At a reflex
				// vertex, j is in the cone unless it lies inside the outer wedge.
				if ( LeftOn(p[iN],p[i],p[i1]))
				{
					return Left(p[i],p[j],p[iN]) && Left(p[j],p[i],p[i1]);
				}

				return !LeftOn(p[i],p[j],p[i1]) || !LeftOn(p[j],p[i],p[iN]);
			}

			private static bool Xor(bool a, bool b)
			{
				// True when exactly one of a and b is true.
				return ((a || b) && (!a || !b));
			}

			private static bool IntersectProp(XYZ a, XYZ b, XYZ c,XYZ d)
			{
				// Only proper crossings count here; touching or collinear cases are left to
				// Between in Intersect.
				if ( Collinear(a,b,c) || Collinear(a,b,d) || Collinear(c,d,a) || Collinear(c,d,b))
				{
					return false;
				}

				return Xor(Left(a,b,c), Left(a,b,d)) && Xor(Left(c,d,a), Left(c,d,b));
			}

			private static bool Intersect(XYZ a, XYZ b, XYZ c, XYZ d)
			{
				if ( IntersectProp(a,b,c,d))
				{
					return true;
				}

				if (Between(a,b,c) || Between(a,b,d)|| Between(c,d,a) || Between(c,d,b))
				{
					return true;
				}

				return false;
			}

			private static bool Diagonalie(int i, int j, int n, XYZ [] p)
			{
				for(int i1=0; i1<n; i1++) 
				{
					int i1p = (i1 + 1) % n;
				
					// Edges touching i or j are skipped, since they meet the candidate at its
					// ends.
					if(i1 != i && i1p != i && i1 != j && i1p != j && Intersect(p[i], p[j], p[i1], p[i1p]))
					{
						return false;
					}
				}

				return true;
			}

			private static bool Diagonal(int i, int j, int n, XYZ [] p)
			{
				return InCone(i, j, n, p) && Diagonalie(i, j, n, p);
			}
		};
	};
}
