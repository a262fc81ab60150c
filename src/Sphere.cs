// simple sphere for use as a stand-in for a complex figure

class Sphere:GraphicsModel
{
	/// <summary>
	/// Options are ignored, so fill settings never affect the sphere.
	/// </summary>
	override public void drawUsingOpenGL(System.Collections.Hashtable options)
	{
		DrawSphereClass.DrawSphere(1.0, 20);
	}

	override public Extents  extents() {
		return new Extents(1.0);
	}

};
