/*
 * Emits an OpenGL sphere of radius r centered at the origin as n/2 latitude bands, each a triangle
 * strip of n+1 vertex pairs with unit normals; n below 4 or r not positive draws a single point.
 */
using Tao.OpenGl;

class DrawSphereClass : CMath
{
	public static void DrawSphere(double r, int n)
	{
		if(n<4 || r<=0)
		{
			Gl.glBegin(Gl.GL_POINTS);
			Gl.glVertex3d(0.0,0.0,0.0);
			Gl.glEnd();
			return;
		}
		for(int j=0;j<n/2;j++)
		{
			double th1=j*2*PI/n-PI/2;
			double th2=(j+1)*2*PI/n-PI/2;
			double c1=cos(th1);
			double s1=sin(th1);
			double c2=cos(th2);
			double s2=sin(th2);
			int i;
			Gl.glBegin(Gl.GL_TRIANGLE_STRIP);
			for(i=0;i<=n;i++)
			{
				// i=n repeats the i=0 angle to close the seam.
				double th3=i*2*PI/n;
				double c3=cos(th3);
				double s3=sin(th3);
				double nx=c2*c3;
				double ny=s2;
				double nz=c2*s3;
				double x=r*nx;
				double y=r*ny;
				double z=r*nz;
				Gl.glNormal3d(nx,ny,nz);
				Gl.glVertex3d(x,y,z);
				
				nx=c1*c3;
				ny=s1;
				nz=c1*s3;
				x=r*nx;
				y=r*ny;
				z=r*nz;
				Gl.glNormal3d(nx,ny,nz);
				Gl.glVertex3d(x,y,z);
			}
			Gl.glEnd();
		}
	}
}
