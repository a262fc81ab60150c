// cube with selectable faces

class Cube:GraphicsModel
{
	/// <summary>
	/// Static, so every cube shows the same highlighted face; -1 means none.
	/// </summary>
	protected static int selectedFace = -1;
	/// <summary>
	/// The picked object number is used directly as the face index.
	/// </summary>
	override public void select( uint theObject , bool appending){
		selectedFace = (int)theObject;
	}
	override public void doubleClick( uint theObject){
		selectedFace = -1;
	}	

	override public void drawUsingOpenGL(System.Collections.Hashtable options){
		bool fillPolygons = false;
		// When the option is absent, the cube is drawn unfilled.
		object objFillPolygons = options["fillPolygons"];
		if(objFillPolygons!=null){
			fillPolygons = (bool)objFillPolygons;
		}
		DrawCubeClass.DrawCube( 1.0f, fillPolygons , true, selectedFace );
	}

	override public Extents  extents() {
		return new Extents(1.0);
	}

};
