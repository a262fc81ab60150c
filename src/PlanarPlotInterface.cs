/*
 * Builds plot data for a Planar probe's contour. doPlot reads the probe's grid counts and two edge
 * vectors and makes evenly spaced axis coordinates from 0 to each edge's length. It labels each
 * axis by the coordinate axis its edge lies along, then stores a Contour (with scale and step),
 * the labels and a title in a Hashtable. setProbe must be called before doPlot. plotDictionary
 * returns a shallow copy, or null if no plot has been made.
 */
using System;
using System.Collections;

namespace BiotSavart {
/*!
	\brief Utility class for converting a Planar probe's contour plot to a dictionary
*/
public class PlanarPlotInterface
{
	private Planar _probe;
	private System.Collections.Hashtable _plotDictionary;
	private double[] xx1;
	private double[] xx2;
	
	public void setPlotDictionary(System.Collections.Hashtable plotDictionary)
	{
		_plotDictionary = plotDictionary;
	}
	public System.Collections.Hashtable plotDictionary()
	{
		return (_plotDictionary == null) ? null : new System.Collections.Hashtable(_plotDictionary);
		
	}
	public void setProbe(Planar probe)
	{
		_probe = probe;
	}
	public void doPlot()
	{
		System.Collections.Hashtable plotDictionary;
		int n1;
		int n2;
		string xLabel = "";
		string yLabel = "";
		XYZ dr1;
		XYZ dr2;
		int i;

		int pts;
		_probe.describeProbe(out n1, out n2, out dr1, out dr2);
		pts = _probe.numberOfPoints();
		// Early returns leave any earlier dictionary in place.
		if (pts <= 0) return;
		string curve = _probe.curveToPlot();
		var b = _probe.dataForName(curve);
		if (b == null) return;
		string title = string.Format("{0}, min {1:g6} max {2:g6} contour {3:g6}",
			curve, _probe.contourMin(), _probe.contourMax(), _probe.contourDelta());
		
		XYZ v;
		double x0, dx;
		v = dr1;
		// The label names the coordinate axis the edge lies along, or "u" for an oblique edge. A
		// zero vector matches the first test and gets "dx".
		if ((v.y == 0.0) && (v.z == 0.0)) {
			xLabel = "dx";
			x0 = 0.0;
			dx = dr1.x;
		}
		else if ((v.z == 0.0) && (v.x == 0.0)) {
			xLabel = "dy";
			x0 = 0.0;
			dx = dr1.y;
		}
		else if ((v.x == 0.0) && (v.y == 0.0)) {
			xLabel = "dz";
			x0 = 0.0;
			dx = dr1.z;
		}
		else {
			xLabel = "u";
			x0 = 0.0;
			dx = Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		}
		x0 = 0.0;
		dx = Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		// Spacing is the edge length over n1 − 1. Example: dr1 = (0,0,2) and n1 = 5 give label
		// "dz" and coordinates 0, 0.5, 1, 1.5, 2.
		if (n1 > 1) dx /= (n1 - 1);
		xx1 = new double[n1];
		for (i = 0; i < n1; i++) xx1[i] = x0 + i * dx;
		
		double y0, dy;
		v = dr2;
		if ((v.y == 0.0) && (v.z == 0.0)) {
			yLabel = "dx";
			y0 = 0.0;
			dy = dr2.x;
		}
		else if ((v.z == 0.0) && (v.x == 0.0)) {
			yLabel = "dy";
			y0 = 0.0;
			dy = dr2.y;
		}
		else if ((v.x == 0.0) && (v.y == 0.0)) {
			yLabel = "dz";
			y0 = 0.0;
			dy = dr2.z;
		}
		else {
			yLabel = "v";
			y0 = 0.0;
			dy = Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		}
		y0 = 0.0;
		dy = Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		if (n2 > 1) dy /= (n2 - 1);
		xx2 = new double[n2];
		for (i = 0; i < n2; i++) xx2[i] = y0 + i * dy;
		

		Contour robj = new Contour();
		robj.setData(n1, n2, xx1, xx2, b);
		robj.setScale(_probe.contourMin(), _probe.contourMax());
		robj.setDelta(_probe.contourDelta());
		
		plotDictionary = new Hashtable();
		// Keys read by consumers: "contour", "xLabel", "yLabel", "title".
		plotDictionary.Add("contour", robj);
		plotDictionary.Add("xLabel", xLabel);
		plotDictionary.Add("yLabel", yLabel);
		plotDictionary.Add("title", title);
		setPlotDictionary(plotDictionary);
	}
};
}
