using Tao.OpenGl;

// a GraphicsModel represents the graphics part of a model.  In this program, models are self-contained
// and have no mutable state besides the time.

public class GraphicsModel
{
	// models don't have to override this method.
	public virtual void setTime(double time)
	{
	}

	public virtual void drawUsingOpenGL(System.Collections.Hashtable options)
	{
	}

	/// <summary>
	/// The base returns inactive extents, so a model that does not override this adds nothing when
	/// its extents are absorbed.
	/// </summary>
	public virtual Extents extents() 
	{
		return new Extents();
	}
	
	public virtual void select(uint theObject, bool appending) 
	{
	}
	
	public virtual void doubleClick(uint theObject){
	}
	

	 public void setModelChangedDelegate(ModelChangedDelegate modelChangedDelegate)
	{
		_modelChangedDelegate = modelChangedDelegate;
	}
	
	 public void setModelRequestsZoomToFitDelegate(ModelRequestsZoomToFitDelegate modelRequestsZoomToFitDelegate)
	{
		_modelRequestsZoomToFitDelegate = modelRequestsZoomToFitDelegate;
	}

     public void modelChanged()
	{
		// Both delegates are optional; with none set, modelChanged and zoomToFit do nothing.
		if (_modelChangedDelegate != null) {
			_modelChangedDelegate();
		}
	}
	
     public void zoomToFit()
     {
 		if (_modelRequestsZoomToFitDelegate != null) {
			// The model passes itself so the receiver knows which model asks.
			_modelRequestsZoomToFitDelegate(this);
		}
     }
     
	public void toggleDrawingMode(object sender)
	{
		// only the way the model is drawn changes here, not the model itself.
		_drawingModeIsCoaxial = !_drawingModeIsCoaxial;
	}

	public void viewChanging()
	{
		// Any view change brings back the non-coaxial drawing mode.
		_drawingModeIsCoaxial = false;
	}
	public bool _drawingModeIsCoaxial = false;
	
	private ModelChangedDelegate _modelChangedDelegate;
	private ModelRequestsZoomToFitDelegate _modelRequestsZoomToFitDelegate;
}
