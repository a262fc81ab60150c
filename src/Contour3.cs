/*
 * Draws contour lines of a scalar field sampled on a regular grid spread over a parallelogram in
 * 3D space, using OpenGL line strips. Callers set the corner and edge vectors with SetShape, the
 * grid values with SetData, the level range with SetScale and the level spacing with SetDelta,
 * then call draw. draw splits each grid cell into four triangles around a centre point, and
 * InTriangle draws each level's crossing through a triangle by interpolating along its edges.
 */
using Tao.OpenGl;

class Contour3:CMath
{
	private XYZ probeStart;
	private XYZ probeU;
	private XYZ probeV;
	private int probeNu;
	private int probeNv;
	private double[] phi;
	private double _delta;
	private double _min;
	private double _max;
	/// <summary>
	/// Shared by every instance; draw overwrites it before each use.
	/// </summary>
	private static double delta;

	public Contour3()
	{
		probeNu=0;
		probeNv=0;
		phi=null;
		_delta=0;
		_min=0.0;
		_max=1.0;
	}

	public void SetShape(XYZ start,XYZ u, XYZ v)
	{
		probeStart=start;
		probeU=u;
		probeV=v;
	}

	public void SetData(int nx,int ny, double[] z)
	{
		probeNu=nx;
		probeNv=ny;
		phi=z;
	}

	public void SetScale(double min,double max)
	{
		_min=min;
		_max=max;
	}

	public void SetDelta(double delta)
	{
		_delta=delta;
	}
	
	public void draw()
	{
		int i,j;

		double[]x=new double[3];
		double[]y=new double[3];
		double[]z=new double[3];
		double[]v=new double[3];

		if (phi==null)
			return;
		
		if (probeNu<1 || probeNv<1)
			return;

		// With no positive spacing set, the scale range is split into ten steps, so min 0 and max
		// 1 give levels 0.1 apart.
		if (_delta<=0)
		{
			delta=_max-_min;
			delta=delta/10.0;
		}
		else delta=_delta;

		// One index step along u is probeU divided by probeNu-1, so the last index reaches the far
		// edge.
		XYZ ucell; //i index step
		ucell=probeU;
		if (probeNu>1) 
		{
			ucell.x=ucell.x/(probeNu-1);
			ucell.y=ucell.y/(probeNu-1);
			ucell.z=ucell.z/(probeNu-1);
		}

		XYZ vcell=probeV; //j index step
		if (probeNv>1)	
		{
			vcell.x=vcell.x/(probeNv-1);
			vcell.y=vcell.y/(probeNv-1);
			vcell.z=vcell.z/(probeNv-1);
		}
		
		Gl.glEnable(Gl.GL_LINE_SMOOTH);

		for (i=1; i<probeNu; i++)
		{
			for (j=1; j<probeNv; j++)
			{
				// Smoothing is turned off before an early return so the OpenGL state is left as it
				// was found.
				if (Zenrerix.Abort.CheckAbort()) { Gl.glDisable(Gl.GL_LINE_SMOOTH); return; }
				// The cell centre sits at half-index offsets and takes the average of the four
				// corner values.
				x[0]=probeStart.x+(i-0.5)*ucell.x+(j-0.5)*vcell.x;
				y[0]=probeStart.y+(i-0.5)*ucell.y+(j-0.5)*vcell.y;
				z[0]=probeStart.z+(i-0.5)*ucell.z+(j-0.5)*vcell.z;
				// Values are stored with j varying fastest; with probeNv 4 and i=j=1, the corners
				// are 0, 4, 1 and 5.
				int n1c=(j-1)+probeNv*(i-1);
				int n2c=n1c+probeNv;
				int n3c=n1c+1;
				int n4c=n2c+1;
				v[0]=0.25*(phi[n1c]+phi[n2c]+phi[n3c]+phi[n4c]);

				x[1]=probeStart.x+(i-1)*ucell.x+(j-1)*vcell.x;
				y[1]=probeStart.y+(i-1)*ucell.y+(j-1)*vcell.y;
				z[1]=probeStart.z+(i-1)*ucell.z+(j-1)*vcell.z;
				v[1]=(phi[n1c]);

				x[2]=probeStart.x+i*ucell.x+(j-1)*vcell.x;
				y[2]=probeStart.y+i*ucell.y+(j-1)*vcell.y;
				z[2]=probeStart.z+i*ucell.z+(j-1)*vcell.z;
				v[2]=(phi[n2c]);
				InTriangle(x,y,z,v,delta);


				// Each new triangle reuses the previous outer vertex, walking the corners in a
				// ring back to the first.
				x[1]=x[2];
				y[1]=y[2];
				z[1]=z[2];
				v[1]=v[2];
				x[2]=probeStart.x+i*ucell.x+j*vcell.x;
				y[2]=probeStart.y+i*ucell.y+j*vcell.y;
				z[2]=probeStart.z+i*ucell.z+j*vcell.z;
				v[2]=(phi[n4c]);
				InTriangle(x,y,z,v,delta);

				x[1]=x[2];
				y[1]=y[2];
				z[1]=z[2];
				v[1]=v[2];
				x[2]=probeStart.x+(i-1)*ucell.x+j*vcell.x;
				y[2]=probeStart.y+(i-1)*ucell.y+j*vcell.y;
				z[2]=probeStart.z+(i-1)*ucell.z+j*vcell.z;
				v[2]=(phi[n3c]);
				InTriangle(x,y,z,v,delta);

				x[1]=x[2];
				y[1]=y[2];
				z[1]=z[2];
				v[1]=v[2];
				x[2]=probeStart.x+(i-1)*ucell.x+(j-1)*vcell.x;
				y[2]=probeStart.y+(i-1)*ucell.y+(j-1)*vcell.y;
				z[2]=probeStart.z+(i-1)*ucell.z+(j-1)*vcell.z;
				v[2]=(phi[n1c]);
				
				InTriangle(x,y,z,v,delta);
			}
		}
		Gl.glDisable(Gl.GL_LINE_SMOOTH);
	}

	//	find contours in the triangle, v[] is the scalar field on vertices
	// x[0],x[1] and x[2] are coordinates of the triangle vertices
	public void InTriangle(double[]x,double[]y,double[]z,double[]v,double delta)
	{
		int i,j;
		double avx,avy,avz,avf;
		double tvm,tvp,k,vi,vj,vk;
		int sm, sp;
		int iter=0;
		double phi;
		avf=avx=avy=avz=0;

		// avx ends up holding the smallest vertex value and avf the largest.
		avx=v[0];

		if (v[1]<avx) avx=v[1];
		if (v[2]<avx) avx=v[2];

		avf=v[0];

		if (v[1]>avf) avf=v[1];
		if (v[2]>avf) avf=v[2];

		if (avf<_min || avx>_max) return;

		// Levels step from _min by delta, with at most 100 per triangle; when delta is zero or
		// negative, only the first level is drawn.
		for (phi=_min; phi<=_max;phi+=delta)
		{
			iter++;
			if (iter>100) return;

			if (phi<avx) continue;
			if (phi>avf) return; 
			Gl.glBegin(Gl.GL_LINE_STRIP);
			// Edges are visited as vertex pairs (2,0), (0,1) and (1,2); a value equal to the level
			// counts as above it.
			for (i=0;i<3;i++)
			{
				if (i==0) j=2;
				else j=i-1;

				tvm=v[j]-phi;
				tvp=v[i]-phi;
				if (tvm>=0) sp=1; else sp=-1;
				if (tvp>=0) sm=1; else sm=-1;
				if (sm!=sp)
				{

					// With v[j] 0.2, v[i] 0.6 and level 0.3, k is 0.1/0.4 = 0.25 along the edge.
					k=-tvm/(tvp-tvm);
					vi=x[j]+k*(x[i]-x[j]);
					vj=y[j]+k*(y[i]-y[j]);
					vk=z[j]+k*(z[i]-z[j]);
					Gl.glVertex3d(vi,vj,vk);
				}
			}
			Gl.glEnd();
			if (delta<=0) return;
		}
	}

}
