/*
 * Extends a zoomable plot view with one selected point of interest, held as a curve index into the
 * plot dictionary's "curves" list plus a point index into that curve's "xSeries"/"ySeries" arrays.
 * A mouse click in select mode picks the nearest data point, and the arrow keys step through
 * points or curves with wraparound. Every setNeedsDisplay(true) rebuilds a text description of the
 * selection and calls the registered delegate. drawGraph draws a small square around the selected
 * point on top of the base plot. Both indices are -1 when nothing is selected, and the stepping
 * methods then do nothing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

public class PlotViewWithPOI : ZoomPlotView {
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Sentinel for "no selection", used for both indices.
	/// </summary>
	private static int NSNotFound = -1;
	/// <summary>
	/// These values equal the Windows Forms key codes for the arrow keys: Left 37, Up 38, Right 39,
	/// Down 40.
	/// </summary>
	private static int RSKeyCodeRightArrow = 39;
	private static int RSKeyCodeLeftArrow = 37;
	private static int RSKeyCodeUpArrow = 38;
	private static int RSKeyCodeDownArrow = 40;
	
	int indexOfCurveOfInterest;
	int indexOfPointOfInterest;
	string _pointOfInterestDescription;
	/// <summary>
	/// Invoked from setPointOfInterestDescription on every description update, including updates to
	/// null.
	/// </summary>
	POIChangedDelegate _POIChangedDelegate;

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

#region Windows Form Designer generated code
	private void InitializeComponent() {
		this.SuspendLayout();
		// 
		// PlotViewWithPOI
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Name = "PlotViewWithPOI";
		this.Enter += new System.EventHandler(this.PlotViewWithPOI_Enter);
		this.PreviewKeyDown+=new System.Windows.Forms.PreviewKeyDownEventHandler(PlotViewWithPOI_PreviewKeyDown);
		this.ResumeLayout(false);
    }
#endregion

	public void setPOIChangedDelegate(POIChangedDelegate newValue) {
		_POIChangedDelegate = newValue;
	}

	public PlotViewWithPOI()	{
		InitializeComponent();
		indexOfCurveOfInterest = NSNotFound;
		indexOfPointOfInterest = NSNotFound;
		_pointOfInterestDescription = "no selection";
	}

	// MARK: ---------------POI POI POI POI POI sets and resets-----------------
	public void resetPOI() {
		resetCurveAndPointOfInterest();
		setNeedsDisplay(true);
	}
	/// <summary>
	/// Recomputing the description here means listeners hear about the selection whenever a redraw
	/// is requested; passing false skips that.
	/// </summary>
	public override void setNeedsDisplay(bool flag) {
		base.setNeedsDisplay (flag);
		if (flag == true) {
			updatePointOfInterestDescription();
		}
	}
	/// <summary>
	/// In select mode, the stress action clears the selection instead of doing the base behaviour.
	/// </summary>
	public override void mouseModeStress() {
		if (_mouseMode == kMouseModeSelect) {
			resetCurveAndPointOfInterest();
			setNeedsDisplay(true);
		} else {
			base.mouseModeStress();
		}
	}
	public string pointOfInterestDescription() {
		return _pointOfInterestDescription;
	}
	/// <summary>
	/// s may be null. The delegate fires even when the text has not changed.
	/// </summary>
	public void setPointOfInterestDescription(string s) {
		_pointOfInterestDescription = s;
		if (_POIChangedDelegate != null) {
			_POIChangedDelegate.Invoke();
		}
	}
	/// <summary>
	/// Only clears the indices; it neither redraws nor refreshes the description.
	/// </summary>
	public void nontrivialize() {
		resetCurveAndPointOfInterest();
	}
	public void resetCurveAndPointOfInterest() {
		indexOfCurveOfInterest = NSNotFound;
		indexOfPointOfInterest = NSNotFound;
	}
	/// <summary>
	/// Every failed check sets the description to null, except a missing plot dictionary, which
	/// returns and leaves the old text. With xLabel "t", x = 2, curve name "v" and y = 0.5, the "E"
	/// format gives "t = 2.000000E+000, v = 5.000000E-001".
	/// </summary>
	public void updatePointOfInterestDescription() {
		if (indexOfCurveOfInterest != NSNotFound) {
			if (indexOfPointOfInterest != NSNotFound) {
				ArrayList curves = null;
				Hashtable plotDictionary = this.plotDictionary();
				if(plotDictionary == null) {
					return;
				}
				if (plotDictionary.ContainsKey("curves")) {
					curves = (ArrayList) plotDictionary["curves"];
				}
				if (curves != null) {
					if (indexOfCurveOfInterest < curves.Count) {
						Hashtable curveDictionary = (Hashtable) curves[indexOfCurveOfInterest];
						string xLabel = (string) plotDictionary["xLabel"];
						string curveName = (string) curveDictionary["name"];
						double[] xSeries = (double[]) curveDictionary["xSeries"];
						double[] ySeries = (double[]) curveDictionary["ySeries"];
						// Only xSeries is bounds-checked, so ySeries must be at least as long as
						// xSeries.
						if (indexOfPointOfInterest < xSeries.Length) {
							double x = xSeries[indexOfPointOfInterest];
							double y = ySeries[indexOfPointOfInterest];
							String s = xLabel + " = " + x.ToString("E") + ", " + curveName + " = " + y.ToString("E");
							setPointOfInterestDescription(s);
						} else {
							setPointOfInterestDescription(null);
						}
					} else {
						setPointOfInterestDescription(null);
					}
				} else {
					setPointOfInterestDescription(null);
				}
			} else {
				setPointOfInterestDescription(null);
			}
		} else {
			setPointOfInterestDescription(null);
		}
	}


	// MARK: ---------------Actuate-----------------
	public override void drawGraph(Hashtable plotDictionary) {
		// The base plot is drawn first so the marker sits on top. The description is updated
		// afterwards because plotPointOfInterestWithCurves may clear out-of-range indices, which
		// makes the description null.
		base.drawGraph(plotDictionary);
		ArrayList curves = (ArrayList) plotDictionary["curves"];
		plotPointOfInterestWithCurves(curves);
		updatePointOfInterestDescription();
	}

	// MARK: ---------------Actuate Responders-----------------
	public override void selectMouseDown(System.Windows.Forms.MouseEventArgs theEvent) {
		// set the POI
		NSPoint p = convertPoint(theEvent.Location);
		// The click is converted to view coordinates and then to data coordinates, because the
		// search compares against raw series values.
		NSPoint q = userPointForViewPoint(p);
		setCurveAndPointOfInterestFromUserPosition(q);
	}

	// MARK: ---------------POI Plot and Point Manipulation -----------------
	public void plotPointOfInterestWithCurves(ArrayList curves) {
		// The data coordinate system is restored so the marker below is drawn in data units.
		_plotter.restoreDataCoordinateSystem();
		if ((indexOfCurveOfInterest != NSNotFound) && (indexOfPointOfInterest != NSNotFound)) {
			// the attribute values we use are presumed to be legal, but checks can be inserted here. 
			if (indexOfCurveOfInterest < curves.Count) {
				Hashtable curveDictionary = (Hashtable) curves[indexOfCurveOfInterest];
				double[] xSeries = (double[]) curveDictionary["xSeries"];
				double[] ySeries = (double[]) curveDictionary["ySeries"];
				if (indexOfPointOfInterest < xSeries.Length) {
					double xVal = xSeries[indexOfPointOfInterest];
					double yVal = ySeries[indexOfPointOfInterest];
					double hResol, vResol;
					_g2.get_metric(out hResol, out vResol);
					const double poiIndicatorHalfSizeInPixels = 3.0;
					// The offset is in data units. The search below scales squared offsets by the
					// same metric, so its square root converts data units to pixels. For example,
					// with hResol = 100 the half-width is 3/10 = 0.3 data units.
					double xOff = poiIndicatorHalfSizeInPixels / Math.Sqrt(hResol);
					double yOff = poiIndicatorHalfSizeInPixels / Math.Sqrt(vResol);
					// One move and four draws trace a closed square around the point.
					_g2.move(xVal - xOff, yVal - yOff);
					_g2.draw(xVal - xOff, yVal + yOff);
					_g2.draw(xVal + xOff, yVal + yOff);
					_g2.draw(xVal + xOff, yVal - yOff);
					_g2.draw(xVal - xOff, yVal - yOff);
				} else {
					// Stale indices are cleared, which disables arrow-key stepping until a new
					// point is picked.
					resetCurveAndPointOfInterest();
				}
			} else {
				resetCurveAndPointOfInterest();
			}
		}
	}
	// MARK: ---------------Function-----------------
	private void PlotViewWithPOI_Enter(object sender, System.EventArgs e) {
		// the cursor does not change when reenter.
		
		this.Cursor = cursorForMouseMode(_mouseMode);
	}
 
	/// <summary>
	/// Keys other than the four arrows are ignored.
	/// </summary>
	public void keyDown(int KeyValue) {
		if (KeyValue == RSKeyCodeRightArrow) {
			incrementPointOfInterest();
		} else if (KeyValue == RSKeyCodeLeftArrow) {
			decrementPointOfInterest();
		} else if (KeyValue == RSKeyCodeUpArrow) {
			incrementCurveOfInterest();
		} else if (KeyValue == RSKeyCodeDownArrow) {
			decrementCurveOfInterest();
		}
	}
	public void incrementCurveOfInterest() {
		Hashtable plotDictionary = this.plotDictionary();
		if ((indexOfCurveOfInterest != NSNotFound) && (indexOfPointOfInterest != NSNotFound)) {
			ArrayList curves = (ArrayList) plotDictionary["curves"];
			// Wraps around: with 3 curves, index 2 goes to 0. The point index is not clamped to
			// the new curve; if it is out of range, the redraw clears the selection.
			if ( indexOfCurveOfInterest < (curves.Count-1) ) {
				indexOfCurveOfInterest++;
			} else {
				indexOfCurveOfInterest = 0;
			}
			setNeedsDisplay(true);
		}
	}
	public void decrementCurveOfInterest() {
		Hashtable plotDictionary = this.plotDictionary();
		if ((indexOfCurveOfInterest != NSNotFound) && (indexOfPointOfInterest != NSNotFound)) {
			ArrayList curves = (ArrayList) plotDictionary["curves"];
			if ( indexOfCurveOfInterest > 0 ) {
				indexOfCurveOfInterest -= 1;
			} else {
				// Index 0 wraps to the last curve.
				indexOfCurveOfInterest = (curves.Count - 1);
			}
			setNeedsDisplay(true);
		}
	}
	public void incrementPointOfInterest() {
		Hashtable plotDictionary = this.plotDictionary();
		if ((indexOfCurveOfInterest != NSNotFound) && (indexOfPointOfInterest != NSNotFound)) {
			ArrayList curves = (ArrayList) plotDictionary["curves"];
			if (indexOfCurveOfInterest < curves.Count) {
				Hashtable curveDictionary = (Hashtable) curves[indexOfCurveOfInterest];
				double[] xSeries = (double[]) curveDictionary["xSeries"];
				// The bound comes from the current curve's xSeries; for example, with 5 points,
				// index 4 wraps to 0.
				if (indexOfPointOfInterest < (xSeries.Length-1) ) {
					indexOfPointOfInterest += 1;
				} else {
					indexOfPointOfInterest = 0;
				}
				setNeedsDisplay(true);
			}
		}
	}
	public void decrementPointOfInterest() {
		Hashtable plotDictionary = this.plotDictionary();
		if ((indexOfCurveOfInterest != NSNotFound) && (indexOfPointOfInterest != NSNotFound)) {
			ArrayList curves = (ArrayList) plotDictionary["curves"];
			if (indexOfCurveOfInterest < curves.Count) {
				Hashtable curveDictionary = (Hashtable) curves[indexOfCurveOfInterest];
				double[] xSeries = (double[]) curveDictionary["xSeries"];
				if ( indexOfPointOfInterest > 0 ) {
					indexOfPointOfInterest -= 1;
				} else {
					// Index 0 wraps to the curve's last point.
					indexOfPointOfInterest = (xSeries.Length - 1);
				}
				setNeedsDisplay(true);
			}
		}
	}
	/// <summary>
	/// Finds the data point nearest to the given data-space position, measured with pixel-weighted
	/// distance. Curves are scanned from last to first, and an earlier curve wins only if it is
	/// strictly closer, so on a tie the higher-indexed curve keeps the selection. Within a curve,
	/// the first of several equally close points wins.
	/// </summary>
	public void setCurveAndPointOfInterestFromUserPosition(NSPoint p) {
		// Clearing the indices first means an empty curves list leaves no selection.
		indexOfCurveOfInterest = NSNotFound;
		indexOfPointOfInterest = NSNotFound;
		_plotter.restoreDataCoordinateSystem();
		double horizontalResolutionInPixelsPerUnit, verticalResolutionInPixelsPerUnit;
		_g2.get_metric(out horizontalResolutionInPixelsPerUnit, out verticalResolutionInPixelsPerUnit);
		Hashtable plotDictionary = this.plotDictionary();
		ArrayList curves = (ArrayList) plotDictionary["curves"];
		int index1, index2;
		int index2Min = NSNotFound;
		bool first = true;
		double xk, yk, dy, dx, dr, rMin=0;
		String nMin=null;
		for ( index1 = curves.Count-1; index1 >= 0; index1-- ) {
			Hashtable curveDictionary = (Hashtable) curves[index1];
			double[] xSeries = (double[]) curveDictionary["xSeries"];
			double[] ySeries = (double[]) curveDictionary["ySeries"];
			bool localFirst = true;
			double rMin2 = Double.PositiveInfinity;
			for ( index2 = 0; index2 < xSeries.Length; index2++ ) {
				xk = xSeries[index2];
				yk = ySeries[index2];
				dx = xk - p.x;
				dy = yk - p.y;
				// Each axis offset is weighted by its metric. For example, dx = 0.1 with a
				// horizontal metric of 400 gives 0.1*400*0.1 = 4, and with dy = 0 that makes dr =
				// 2.
				dr = Math.Sqrt(dx*horizontalResolutionInPixelsPerUnit*dx + dy*verticalResolutionInPixelsPerUnit*dy);
				if ( localFirst || dr < rMin2 ) {
					rMin2 = dr;
					index2Min = index2;
					localFirst = false;
				}
			}
			if ( first ) {
				rMin = rMin2;
				nMin = ((String) curveDictionary["name"]);
				first = false;
				indexOfCurveOfInterest = index1;
				indexOfPointOfInterest = index2Min;
			} else if ( rMin2 < rMin ) {
				rMin = rMin2;
				nMin = ((String) curveDictionary["name"]);
				indexOfCurveOfInterest = index1;
				indexOfPointOfInterest = index2Min;
			}
		}
		// Logs the chosen point indices and curve name to the console.
		Console.WriteLine("closest point is point {0} on curve {1} {2}", indexOfPointOfInterest, indexOfCurveOfInterest, nMin );
		setNeedsDisplay(true);
	}
	/// <summary>
	/// Forwards the raw key value to keyDown, so the arrow keys are handled from PreviewKeyDown.
	/// </summary>
	private void PlotViewWithPOI_PreviewKeyDown(object sender,System.Windows.Forms.PreviewKeyDownEventArgs  e) {
		this.keyDown(e.KeyValue);
	}
}
