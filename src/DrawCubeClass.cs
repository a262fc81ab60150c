/*
 * Draws an axis-aligned cube centred on the origin with immediate-mode OpenGL calls, using static
 * tables: eight corner positions, six faces that each list four corner indices, and a colour and
 * normal for each face. DrawCube can fill the faces, outline them, or do both. Each filled face
 * gets a selection name equal to its face index. The face chosen by selectedFace keeps its flat
 * face colour, while the other faces blend their per-corner colours.
 */
using Tao.OpenGl;
internal class DrawCubeClass {
	// The points, colors, faces, and normal directions are set up to make the image like a Rubik's Cube
    private const int nVertex = 8;
    private const int nFace = 6;
	/// <summary>
	/// Corners lie at ±1 on each axis, so scaling by fSize gives an edge length of 2*fSize; for
	/// example, fSize 0.5 gives a unit cube.
	/// </summary>
	private static float[,] vertex = new float[,] { 
			{1f, 1f, 1f },
			{1f, (-1f), 1f },
			{(-1f), (-1f), 1f },
			{(-1f), 1f, 1f },
			{1f, 1f, (-1f) },
			{1f, (-1f), (-1f) },
			{(-1f), (-1f), (-1f) },
			{(-1f), 1f, (-1f) }
		};
	private static float[,] vertexColor = new float[,] { 
			{1f, 1f, 1f },
			{1f, 1f, 0f },
			{0f, 1f, 0f },
			{0f, 1f, 1f },
			{1f, 0f, 1f },
			{1f, 0f, 0f },
			{0f, 0f, 0f },
			{0f, 0f, 1f }
		};
	private const int nVertexPerFace = 4;
	/// <summary>
	/// Row i lists the corners of face i and lines up with row i of faceColor and normal. For
	/// example, face 0 uses corners 3, 2, 1, 0, which all have z = 1, matching normal 0 = (0,0,1).
	/// </summary>
	private static int[,] face = new int[,] { 
			{3, 2, 1, 0 },
			{2, 3, 7, 6 },
			{0, 1, 5, 4 },
			{3, 0, 4, 7 },
			{1, 2, 6, 5 },
			{4, 5, 6, 7 }
		};
	private static float[,] faceColor = new float[,] { 
			{0f, 0f, 1f },
			{0f, 1f, 1f },
			{1f, 0f, 0f },
			{0f, 1f, 0f },
			{1f, 0f, 1f },
			{1f, 1f, 0f }
		};
	private static float[,] normal = new float[,] { 
			{0f, 0f, 1f },
			{(-1f), 0f, 0f },
			{1f, 0f, 0f },
			{0f, 1f, 0f },
			{0f, (-1f), 0f },
			{0f, 0f, (-1f) }
		};


public static void DrawCube (float fSize, bool drawFaces, bool drawEdges, int selectedFace) {
	if (drawFaces == true) {
		// Draw the six faces
		int itemp, jtemp;
		for (itemp = 0; itemp < nFace; itemp ++) {
		   Gl.glLoadName (itemp);  // For object selection, see glRenderMode(GL_SELECT)
		   Gl.glBegin (Gl.GL_POLYGON);
		   // The face colour is set before any vertex, so on the selected face, where no corner
		   // colour replaces it, it is the only colour used.
		   Gl.glColor3f(faceColor[itemp,0], faceColor[itemp,1], faceColor[itemp,2]);
		   for (jtemp = 0; jtemp < nVertexPerFace; jtemp ++) {
			   if (Zenrerix.Draw.ReverseNormal) {
			     // For rendering the inside surface of an object
			   	Gl.glNormal3f(-normal[itemp, 0], -normal[itemp, 1], -normal[itemp, 2]);
			   } else {
			   	Gl.glNormal3f(normal[itemp, 0], normal[itemp, 1], normal[itemp, 2]);
			   }
			   // A selectedFace outside 0..5, such as -1, highlights no face, and all six faces
			   // blend their corner colours.
			   if (itemp != selectedFace) {
				   Gl.glColor3f (vertexColor[face[itemp,jtemp], 0], vertexColor[face[itemp,jtemp], 1], vertexColor[face[itemp,jtemp], 2]);
				} // Just let it stay the color of the face
			   Gl.glVertex3f ((float)(vertex[face[itemp, jtemp], 0] * fSize),
				   (float)(vertex[face[itemp, jtemp], 1] * fSize),
				   (float)(vertex[face[itemp, jtemp], 2] * fSize));
		   }
		   Gl.glEnd ();
		}
	}
	if (drawEdges == true) {
		// Draw the twelve edges
		Gl.glColor3d (0, 0, 0);
		int itemp, jtemp;
		// Each of the twelve edges borders two faces, so outlining all six faces as closed loops
		// draws every edge twice.
		for (itemp = 0; itemp < nFace; itemp ++) {
		   Gl.glBegin (Gl.GL_LINE_LOOP);
		   for (jtemp = 0; jtemp < nVertexPerFace; jtemp ++) {
			   Gl.glVertex3f ((float)(vertex[face[itemp, jtemp], 0] * fSize),
				   (float)(vertex[face[itemp, jtemp], 1] * fSize),
				   (float)(vertex[face[itemp, jtemp], 2] * fSize));
		   }
		   Gl.glEnd ();
		}
	}
}
} // class DrawCubeClass
