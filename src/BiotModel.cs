using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BiotSavart
{
    /// <summary>
    /// Holds the objects to be drawn. Every add or remove calls modelChanged, even when remove
    /// finds nothing to take out.
    /// </summary>
    public class BiotModel : GraphicsModel
    {
        ////////////////////////////////////////////////////////
        //                                                   //
        //                 Fields                            //
        //                                                   //
        ///////////////////////////////////////////////////////
        private ArrayList _drawList;

        public BiotModel()
        {
            _drawList = new ArrayList();
        }

        public void add(object theObject)
        {
            _drawList.Add(theObject);
            this.modelChanged();
        }
        public void remove(object theObject)
        {
            _drawList.Remove(theObject);
            this.modelChanged();
        }
        /// <summary>
        /// Override from GraphicsWindow.
        /// </summary>
        /// <param name="objectCode"></param>
        /// <param name="appending"></param>
        public override void select(uint objectCode, bool appending)
        {
            // Without appending, every object is deselected first, so the picked object ends up as
            // the only selection.
            if (!appending)
            {
                foreach (BiotObject x in _drawList )
                {
                    if (x.selected())
                    {
                        x.setSelected(false);
                    }
                }
            }
            // Object code 0 means nothing was picked, so the call only deselects. Object IDs start
            // at 1, so 0 never matches an object.
            if (objectCode != 0)
            {
                foreach(BiotObject x in _drawList)
                {
                    // The object has to accept the selection through select(true) before it is
                    // marked. Every list element is cast to BiotObject, so anything else in the
                    // list throws here.
                    if ((x.uniqueID() == objectCode) && (x.select(true)))
                    {
                        x.setSelected(true);
                    }
                }
            }
            // Notifies the model even when the selection did not change.
            modelChanged();
        }
        /// <summary>
        /// Override from GraphicsWindow.  Open an 
        /// Editor for the given object initially.
        /// </summary>
        /// <param name="objectName"></param>
        public override void doubleClick(uint objectName)
        {
            // nameForOpenGL returns the unique ID, so normally only one object matches. Every
            // match still gets an editor.
            foreach (BiotObject x in _drawList)
            {
                if (x.nameForOpenGL() == objectName)
                {
                    x.edit();
                }
            }
        }

        /// <summary>
        /// Returns the extents of the structure.
        /// </summary>
        /// <returns></returns>
        public override Extents extents()
        {
            Extents x = new Extents();
            foreach( BiotObject y in _drawList )
            {
                // Only entities add to the extents. Other objects in the list are ignored.
                if ( y is BiotEntity )
                {
                    BiotEntity z = (BiotEntity) y;
                    x.absorb(z.labExtents());
                }
            }
            // An empty list, or geometry with no volume, would give the view a zero-sized box. A
            // small box built from 0.01 is absorbed so the view always has some size.
            if (x.isZeroVolume())
            {
                x.absorb(new Extents(0.01));
            }
            return x;
        }
        /// <summary>
        /// Ignore "options".  Draw only those parts of the model that we created.  This is based
        /// on the uniqueID mechanisim that tags our objects sequentially.
        /// </summary>
        /// <param name="options"></param>
        public override void drawUsingOpenGL(Hashtable options)
        {
            foreach (BiotObject x in _drawList)
            {
                if (x is BiotEntity)
                {
                    BiotEntity y = (BiotEntity)x;
                    if (y.visible())
                    {
                        // The matrix is pushed and then popped in finally, so the stack stays
                        // balanced even when a draw throws. A failing entity is skipped and the
                        // rest still draw.
                        Tao.OpenGl.Gl.glPushMatrix();
                        try
                        {
                            // Tags the geometry with the object's ID so an OpenGL pick reports
                            // that ID back to select and doubleClick.
                            Tao.OpenGl.Gl.glLoadName(y.nameForOpenGL());
                            if ( _drawingModeIsCoaxial )
                            {
                                y.coaxialDraw();
                            } 
                            else
                            {
                                y.drawUsingOpenGL();
                            }
                        }
                        catch
                        {
                            ;
                        }
                        finally
                        {
                            Tao.OpenGl.Gl.glPopMatrix();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The idea behind this mechanism is that the _drawList contains objects that notify the model
        /// that the model needs to be changed.  The model will also be changed if the object disappears
        /// from the drawList.
        /// </summary>
        /// <param name="theObject"></param>
        /// <param name="reason"></param>
        public void objectChanged(BiotObject theObject, BiotObject.Change reason)
        {
            // Only LooksDifferent and Dynamic trigger a redraw. Other reasons, and objects not in
            // the list, are ignored. The & operator evaluates Contains in both tests.
            if (_drawList.Contains(theObject) & (reason == BiotObject.Change.LooksDifferent))
            {
                this.modelChanged();
            }
            if (_drawList.Contains(theObject) & (reason == BiotObject.Change.Dynamic))
            {
                this.modelChanged();
            }
        }

    }
    /// <summary>
    /// A class to interface between what the biot model knows about being plotted and what the
    /// plotter wants to see.
    /// </summary>
    public class LinearPlotInterface
    {
        private Linear _probe;
        private Hashtable _plotDictionary;

        public void setPlotDictionary(Hashtable plotDictionary)
        {
            _plotDictionary = plotDictionary;
        }
        public Hashtable plotDictionary()
        {
            // The caller gets a shallow copy, so adding or removing keys does not touch the stored
            // dictionary. The curve list inside is shared.
            return (_plotDictionary == null) ? null : new Hashtable(_plotDictionary);
        }

        public void setProbe(Linear probe)
        {
            _probe = probe;
        }
        /// <summary>
        /// The idea here is to contruct series to plot that represents the data contained in the probe in a form
        /// that the plotter can plot.
        /// </summary>
        public void doPlot()
        {
            Double[] iX;
            Double[] iY;
            int nPoints;
            XYZ[] pp;
            _probe.getProbeCoordinates(out nPoints, out pp);
            _probe.getResults(out iX, out iY, out iX, out iY, out iX, out iY, out iX, out iY, out iY);
            // With no points, the earlier plot dictionary is left in place.
            if (nPoints <= 0)
            {
                return;
            }
            if (pp == null)
            {
             // Probably that not enough memory has been available to store
             // a large set of probe points...this used to crash without the safety.
                return;
            }

            Double[] xSeries=null, ySeries=null;
            String xQuantity ="";
            String yQuantity ="";

            // There is no default case. An unhandled value leaves xSeries null and the x label
            // empty.
            switch (_probe.versus())
            {
                case Linear.Versus.X:
                    xSeries = Probe.VecArrayX(nPoints, pp);
                    xQuantity = "x";
                    break;
                case Linear.Versus.Y:
                    xSeries = Probe.VecArrayY(nPoints, pp);
                    xQuantity = "y";
                    break;
                case Linear.Versus.Z:
                    xSeries = Probe.VecArrayZ(nPoints, pp);
                    xQuantity = "z";
                    break;
                case Linear.Versus.S:
                    xSeries = Probe.VecArrayS(nPoints, pp);
                    xQuantity = "s";
                    break;
            }

            ArrayList yArray = new ArrayList();
            String yName;
            Color   yColor;
            // Every curve refers to the same xSeries array.
            foreach( Hashtable d in _probe.filteredPlotArray() )
            {
                yName = (String) d["name"];
                yColor = (Color) d["color"];
                ySeries = _probe.dataForName(yName);
                Hashtable curve = new Hashtable();
                curve.Add("name", yName);
                curve.Add("xSeries", xSeries);
                curve.Add("ySeries", ySeries);
                curve.Add("color", yColor);
                yArray.Add(curve);
            }
            // The y axis gets a label only when there is exactly one curve. With several curves it
            // stays unlabelled.
            if (yArray.Count == 1)
            {
                Hashtable yd0 = (Hashtable)yArray[0];
                yQuantity = (String) yd0["name"];
            }

            Hashtable plotDictionary = new Hashtable();
            plotDictionary.Add("curves", yArray);
            plotDictionary.Add("xLabel", xQuantity);
            plotDictionary.Add("yLabel", yQuantity);
            // Limit keys are added only when autoscale is off. When the keys are absent, the
            // plotter is left to scale that axis itself.
            if( ! _probe.getXAutoScale() )
            {
                plotDictionary.Add("xMin", _probe.getXMin());
                plotDictionary.Add("xMax", _probe.getXMax());
            }
            if( !_probe.getYAutoScale() )  // as opposed to X
            {
                plotDictionary.Add("yMin", _probe.getYMin());
                plotDictionary.Add("yMax", _probe.getYMax());
            }

            this.setPlotDictionary(plotDictionary);
        }
    }

}
