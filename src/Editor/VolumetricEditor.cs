using System.Windows.Forms;
using System.IO;

namespace BiotSavart.Editor
{
	/// <summary>
	/// Editor for a volumetric probe.
	/// </summary>
	public sealed class VolumetricEditor : ProbeEditor
	{
		/// <summary>
		/// Every accessor goes through _form, which close sets to null. After close any getter or
		/// setter throws.
		/// </summary>
		public Volumetric _volumetric;
		public VolumetricForm _form;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="volumetric">The volumetric to edit.</param>
		/// <returns>Constructor</returns>
		public VolumetricEditor(Volumetric volumetric):base(volumetric)
		{
			_volumetric = volumetric;
			// _volumetric must be assigned before makeForm, because makeForm downloads the form
			// fields from it.
			makeForm();
		}



		/// <summary>
		/// Destructor.
		/// </summary>
		/// <b>Side effects:</b>Releases the reference to the volumetric.
		/// <returns>Destructor.</returns>
		~VolumetricEditor()
		{
			_volumetric = null;
		}



		/// <summary>
		/// createForm for Volumetric volumetric.
		/// </summary>
		/// <returns>void</returns>
		public override void makeForm()
		{
			// create the form-window
			_form = new VolumetricForm();

			// enter this class into the form
			_form.MdiParent = MainWindow.mainWindow;
			_form._editor = this;
			_form.Show();

			// download the data
			parametersDownloadToForm();

			// declare that we have a form
			_parametersDownloadedToForm = true;
		}



		/// <summary>
		/// The form that corresponds to this.
		/// </summary>
		/// <returns>Form</returns>
		public override Form form()
		{
			return _form;
		}



		/// <summary>
		/// Activate the form
		/// </summary>
		/// <returns>void</returns>
		public override void showForm()
		{
			this._form.Activate();
		}



		/// <summary>
		/// close the object.
		/// </summary>
		/// <b>Side effects:</b> releases object from memory and closes the form.
		/// <returns>void</returns>
		public override void close()
		{
			// The form's link back to this editor is cut before the form closes. The base cleanup
			// runs last, once the form is gone.
			this._form._editor = null;
			this._form.Close();
			this._form = null;

			// inherit the rest of the cleanup
			base.close();
		}



		/// <summary>
		/// stream data from this object to the form. Inherit and override.
		/// </summary>
		/// <returns>void</returns>
		public override void parametersDownloadToForm()
		{
			// get whatever came from the base class.
			base.parametersDownloadToForm();

			// get specials

			probeNX(_volumetric._probeNX);
			probeNY(_volumetric._probeNY);
			probeNZ(_volumetric._probeNZ);
			sizeX(_volumetric._probeSizeX);
			sizeY(_volumetric._probeSizeY);
			sizeZ(_volumetric._probeSizeZ);
			drawGrid(_volumetric.drawGrid());
			drawFrame(_volumetric.drawFrame());
			drawLevelSet(_volumetric.drawLevelSet());
			contourMin(_volumetric.contourMin());
			contourMax(_volumetric.contourMax());
			levelSetValue(_volumetric.levelSetValue());
			// This must run after contourMin, contourMax and levelSetValue have been filled,
			// because it reads all three from the form fields rather than from the volumetric.
			synchronizeAnalogLevel();
			toPlot(_volumetric.curveToPlot());
			plotAuto(_volumetric.plotAuto());
			macro(_volumetric.macro());

			drawArrows(_volumetric.drawArrows());
			arrowQuantity(_volumetric.arrowQuantity());
			
			arrowScale(_volumetric.metersPerTeslaForArrows());
			autoArrowScale(_volumetric.autoArrowScale());
		}









		/// <summary>
		/// stream data from the form to this object. Inherit and override.
		/// </summary>
		/// <returns>void</returns>
		public override void parametersUploadToObject()
		{
			// put whatever on the form into the base class for probes.
			base.parametersUploadToObject();

			// put the specials from the form into the object.
			_volumetric.setMacro(macro());
			_volumetric.setProbeNX(probeNX());
			_volumetric.setProbeNY(probeNY());
			_volumetric.setProbeNZ(probeNZ());
			_volumetric.setSizeX(sizeX());
			_volumetric.setSizeY(sizeY());
			_volumetric.setSizeZ(sizeZ());
			_volumetric.setCurveToPlot(toPlot());
			_volumetric.setPlotAuto(plotAuto());
			// In auto mode the typed min and max are not stored, so the range the object holds
			// stays in place.
			if (!_volumetric.plotAuto())
			{
				_volumetric.setContourMin(contourMin());
				_volumetric.setContourMax(contourMax());
			}
			_volumetric.setLevelSetValue(levelSetValue());

			_volumetric.setAutoArrowScale(autoArrowScale());
			// The typed scale is stored only when auto scale is off, the same rule as the contour
			// limits above.
			if (!_volumetric.autoArrowScale()) _volumetric.setMetersPerTeslaForArrows(arrowScale());
		}



		/// <summary>
		/// Set the level set value from the position (0 to 100) of the analog track bar,
		/// then do the immediate parameter change.
		/// </summary>
		/// <returns>void</returns>
		public void analogLevelChangedTo(int level)
		{
			// find contourMin contourMax
			double min = contourMin();
			double max = contourMax();

			// calculate the new value
			double value = min + 0.01 * level * (max - min);

			// upload the value
			levelSetValue(value);

			// do the immediate tasks.
			doImmediateParameterChange();
		}



		/// <summary>
		/// Set the analog track bar to the position appropriate for the
		/// current contourMin, contourMax, and levelSet.
		/// </summary>
		/// <returns>void</returns>
		public void synchronizeAnalogLevel()
		{
			// find contourMin contourMax
			double min = contourMin();
			double max = contourMax();

			double level = levelSetValue();

			bool limit = false;
			double value;
			if (max > min)
			{
				// Maps the level set value to a track bar position from 0 to 100. For example, min
				// 2, max 6 and level 3 give 100*(3-2)/(6-2) = 25. When max is not above min the
				// range is empty, so the bar is parked at the middle, 50.
				value = 100.0*(level - min)/(max - min);
			}
			else
			{
				value = 50.0;
			}
			// A level outside the contour range is clamped to the ends of the bar. For example,
			// level 7 with min 2 and max 6 gives 125, which is clamped to 100.
			if (value < 0)
			{
				value = 0;
				limit = true;
			}
			if (value > 100)
			{
				value = 100;
				limit = true;
			}
			
			this._form.levelTrackBar.Value = (int)value;
			// The level is written back only after clamping. Position 100 turns level 7 into 6, so
			// the text field agrees with the bar. Inside the range the field is left alone. The
			// cast truncates, so 37.9 sets the bar to 37 but leaves the typed value unchanged.
			if (limit) analogLevelChangedTo((int)value);
		}
		
		
		
		/// <summary>
		/// Update the range based on the current configuration.
		/// </summary>
		/// <returns>void</returns>
		public void updateRange()
		{
			// recalculate range!
			contourMin(_volumetric.contourMin());
			// Unlike updateDynamicQuantities, this copies the object's range into the form
			// whatever plotAuto says.
			contourMax(_volumetric.contourMax());
			synchronizeAnalogLevel();
		}
		
		
		
		/// <summary>
		/// Stream immediate data from the form to this object. Inherit and override.
		/// </summary>
		/// <returns>void</returns>
		protected override void immediateParametersUploadToObject()
		{
			// Do the base class
			base.immediateParametersUploadToObject();
			
			// put the specials from the form into the object.
			_volumetric.setDrawLevelSet(drawLevelSet());
			_volumetric.setDrawFrame(drawFrame());
			_volumetric.setDrawGrid(drawGrid());
			_volumetric.setDrawArrows(drawArrows());

			_volumetric.setCurveToPlot(toPlot());
			
			_volumetric.setPlotAuto(plotAuto());
			// The flag was just stored, so it is read back from the object. In auto mode the
			// object recomputes its range, the form fields are overwritten with it, and the bar is
			// realigned. That realignment may also rewrite the level set field.
			if (_volumetric.plotAuto())
			{
				_volumetric.plotRange();
				contourMin(_volumetric.contourMin());
				contourMax(_volumetric.contourMax());
				synchronizeAnalogLevel();
			}
			else
			{
				_volumetric.setContourMin(contourMin());
				_volumetric.setContourMax(contourMax());
			}
			
			// This runs after the range block, so a level clamped by synchronizeAnalogLevel is the
			// value that reaches the object.
			_volumetric.setLevelSetValue(levelSetValue());
		
			_volumetric.setArrowQuantity(arrowQuantity());

			_volumetric.setAutoArrowScale(autoArrowScale());
			// In auto mode the scale flows from the object into the form. In manual mode the typed
			// scale is not sent here; it goes only with a full upload.
			if (_volumetric.autoArrowScale())
			{
				_volumetric.updateArrowScale();
				arrowScale(_volumetric.metersPerTeslaForArrows());
			}
		}
		
		
		
		/// <summary>
		/// Call this whenever there is a change that can affect the dynamic quantities.
		/// </summary>
		/// <remarks>
		/// You must call this method manually, since recalculating the dynamic
		/// quantities can take enough time that it should not be done automatically
		/// every time the user enters a character.
		/// </remarks>
		/// <returns>void</returns>
		public override void updateDynamicQuantities()
		{
			// recalculate
			if (_volumetric.plotAuto())
			{
				// The object's range replaces the typed limits only in auto mode. In manual mode
				// the typed limits stay, and the bar is only realigned to them.
				contourMin(_volumetric.contourMin());
				contourMax(_volumetric.contourMax());
			}
			synchronizeAnalogLevel();
		}





		/// <summary>
		/// get the editor to show the type of this object in whatever format is appropriate.
		/// </summary>
		/// <param name="s">The string to show telling the type.</param>
		/// <returns>void</returns>
		public override void objectType(string s)
		{
			_form.labelType.Text = s;
		}




		/// <summary>
		/// get the editor to show the name of this object in whatever format is appropriate.
		/// </summary>
		/// <param name="s">The string to show telling the name.</param>
		/// <returns>void</returns>
		public override void objectName(string s)
		{
			_form.Text = s;
		}



		/// <summary>
		/// get boolean telling whether or not to display the object.
		/// </summary>
		/// <returns>bool</returns>
		public override bool visible()
		{
			return _form.cbVisible.Checked;
		}



		/// <summary>
		/// set boolean telling whether or not to display the object.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public override void visible(bool newValue)
		{
			_form.cbVisible.Checked = newValue;
		}



		/// <summary>
		/// get boolean telling whether or not the object is selected.
		/// </summary>
		/// <returns>bool</returns>
		public override bool selected()
		{
			return _form.cbSelected.Checked;
		}



		/// <summary>
		/// set boolean telling whether or not the object is selected.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public override void selected(bool newValue)
		{
			_form.cbSelected.Checked = newValue;
		}



		/// <summary>
		/// get the X position.
		/// </summary>
		/// <returns>string</returns>
		public override string positionX()
		{
			return _form.wPositionX.Text;
		}



		/// <summary>
		/// set the X position.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public override void positionX(string newValue)
		{
			_form.wPositionX.Text = newValue;
		}



		/// <summary>
		/// get the Y position.
		/// </summary>
		/// <returns>string</returns>
		public override string positionY()
		{
			return _form.wPositionY.Text;
		}



		/// <summary>
		/// set the Y position.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public override void positionY(string newValue)
		{
			_form.wPositionY.Text = newValue;
		}



		/// <summary>
		/// get the Z position.
		/// </summary>
		/// <returns>string</returns>
		public override string positionZ()
		{
			return _form.wPositionZ.Text;
		}



		/// <summary>
		/// set the Z position.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public override void positionZ(string newValue)
		{
			_form.wPositionZ.Text = newValue;
		}



		/// <summary>
		/// get the const rotation about original Z axis. Rotations are
		/// done in order of phi, theta, psi. 
		/// </summary>
		/// <remarks>
		/// Angle in degrees.
		/// </remarks>
		/// <returns>double</returns>
		public override double eulerPhi()
		{
			return CMath.atof(_form.wEulerPhi.Text);
		}



		/// <summary>
		/// set the const rotation about original Z axis. Rotations are
		/// done in order of phi, theta, psi. 
		/// </summary>
		/// <param name="newValue">New value. 
		/// Angle in degrees.
		/// </param>
		/// <returns>void</returns>
		public override void eulerPhi(double newValue)
		{
			_form.wEulerPhi.Text = newValue.ToString();
		}



		/// <summary>
		/// get the const rotation about the new X axis. Rotations are
		/// done in order of phi, theta, psi. 
		/// </summary>
		/// <returns>double</returns>
		public override double eulerTheta()
		{
			return CMath.atof(_form.wEulerTheta.Text);
		}



		/// <summary>
		/// set the const rotation about the new X axis. Rotations are
		/// done in order of phi, theta, psi. 
		/// </summary>
		/// <param name="newValue">New value.</param>
		/// <returns>void</returns>
		public override void eulerTheta(double newValue)
		{
			_form.wEulerTheta.Text = newValue.ToString();
		}



		/// <summary>
		/// get the const rotation about the ending Z axis. Rotations are
		/// done in order of phi, theta, psi. 
		/// </summary>
		/// <returns>double</returns>
		public override double eulerPsi()
		{
			return CMath.atof(_form.wEulerPsi.Text);
		}



		/// <summary>
		/// set the const rotation about the ending Z axis. Rotations are
		/// done in order of phi, theta, psi. 
		/// </summary>
		/// <param name="newValue">New value.</param>
		/// <returns>void</returns>
		public override void eulerPsi(double newValue)
		{
			_form.wEulerPsi.Text = newValue.ToString();
		}



		/// <summary>
		/// get the notes that the user enters.
		/// </summary>
		/// <remarks>
		/// See also the issue of line-feed conventions described for the 
		/// <see langword="set">..[1]</see> operator.
		/// </remarks>
		/// <returns><see langword="string">..[2]</see> </returns>
		public override string notes()
		{
			return (StringUtilities.convertToUnix(_form.textBoxNotes.Text));
		}



		/// <summary>
		/// set the notes that the user enters.
		/// </summary>
		/// <returns>void</returns>
		/// <remarks>
		/// This is line-feed sensitive, since the string may include line-feeds. In order
		/// to make the line-feeds appear properly in the TextBox control, it is necessary
		/// to convert the line-feeds from the <see cref="CMath.fileLineFeed">fileLineFeed</see> 
		/// into the line-feeds 
		/// that the user interface expects. That conversion is done by this method.
		/// 
		/// </remarks>
		public override void notes( string  newValue )
		{
			_form.textBoxNotes.Text = StringUtilities.convertToWindows(newValue);
		}



		/// <summary>
		/// get the macro string.
		/// </summary>
		/// <remarks>
		/// See also the issue of line-feed conventions described for 
		/// the <see langword="set">...</see> operator.
		/// </remarks>
		/// <returns><see langword="string">..[1]</see> </returns>
		public string macro()
		{
			return (StringUtilities.convertToUnix(_form.textBoxMacro.Text));
		}



		/// <summary>
		/// set the macro string.
		/// </summary>
		/// <returns>void</returns>
		/// <remarks>
		/// This is line-feed sensitive, since the string may include line-feeds. In order
		/// to make the line-feeds appear properly in the TextBox control, it is necessary
		/// to convert the line-feeds from the <see cref="CMath.fileLineFeed">fileLineFeed</see>
		/// into the line-feeds 
		/// that the user interface expects. That conversion is done by this method.
		/// </remarks>
		public void macro(string newValue)
		{ 
			// A null macro is shown as an empty box, so convertToWindows is only ever given a real
			// string.
			if (newValue != null)
			{
				_form.textBoxMacro.Text = StringUtilities.convertToWindows(newValue);
			}else
			{
				_form.textBoxMacro.Text = "";
			}
		}



		/// <summary>
		/// get the number of points along the x axis.
		/// </summary>
		/// <returns>int</returns>
		public int probeNX()
		{
			// int.Parse throws FormatException on empty or non-integer text such as 2.5. A bad
			// count therefore stops parametersUploadToObject before the remaining setters run.
			// probeNY and probeNZ behave the same way.
			return int.Parse(_form.wProbeNX.Text);
		}



		/// <summary>
		/// set the number of points along the x axis.
		/// </summary>
		/// <param name="newValue">New value.  </param>
		/// <returns>void</returns>
		public void probeNX(int newValue)
		{
			_form.wProbeNX.Text = newValue.ToString();
		}



		/// <summary>
		/// get the number of points along the y axis.
		/// </summary>
		/// <returns>int</returns>
		public int probeNY()
		{
			return int.Parse(_form.wProbeNY.Text);
		}



		/// <summary>
		/// set the number of points along the y axis.
		/// </summary>
		/// <param name="newValue">New value.  </param>
		/// <returns>void</returns>
		public void probeNY(int newValue)
		{
			_form.wProbeNY.Text = newValue.ToString();
		}



		/// <summary>
		/// get the number of points along the z axis.
		/// </summary>
		/// <returns>int</returns>
		public int probeNZ()
		{
			return int.Parse(_form.wProbeNZ.Text);
		}



		/// <summary>
		/// set the number of points along the z axis.
		/// </summary>
		/// <param name="newValue">New value.  </param>
		/// <returns>void</returns>
		public void probeNZ(int newValue)
		{
			_form.wProbeNZ.Text = newValue.ToString();
		}



		/// <summary>
		/// get the distance along the X axis
		/// </summary>
		/// <returns>Parameter</returns>
		public Parameter sizeX()
		{
			// The size stays as the typed text wrapped in a Parameter; it is not converted to a
			// number here. sizeY and sizeZ do the same.
			return new Parameter(_form.wSizeX.Text);
		}



		/// <summary>
		/// set the distance along the X axis
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void sizeX(Parameter newValue)
		{
			_form.wSizeX.Text = newValue.ToString();
		}



		/// <summary>
		/// get the distance along the Y axis
		/// </summary>
		/// <returns>Parameter</returns>
		public Parameter sizeY()
		{
			return new Parameter(_form.wSizeY.Text);
		}



		/// <summary>
		/// set the distance along the Y axis
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void sizeY(Parameter newValue)
		{
			_form.wSizeY.Text = newValue.ToString();
		}



		/// <summary>
		/// get the distance along the Z axis
		/// </summary>
		/// <returns>Parameter</returns>
		public Parameter sizeZ()
		{
			return new Parameter(_form.wSizeZ.Text);
		}



		/// <summary>
		/// set the distance along the Z axis
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void sizeZ(Parameter newValue)
		{
			_form.wSizeZ.Text = newValue.ToString();
		}



		/// <summary>
		/// get what kind of field to plot: B, H, A, V, S.
		/// </summary>
		/// <returns>string</returns>
		public string toPlot()
		{
			return _form.toPlot.Text;
		}



		/// <summary>
		/// set what kind of field to plot: B, H, A, V, S.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void toPlot(string newValue)
		{
			_form.toPlot.Text = newValue;
		}



		/// <summary>
		/// get whether to draw the level set.
		/// </summary>
		/// <returns>bool</returns>
		public bool drawLevelSet()
		{
			return _form.cbDrawLevel.Checked;
		}



		/// <summary>
		/// set whether to draw the level set.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void drawLevelSet(bool newValue)
		{
			_form.cbDrawLevel.Checked = newValue;
		}



		/// <summary>
		/// get whether to draw the arrows.
		/// </summary>
		/// <returns>bool</returns>
		public bool drawArrows()
		{
			return _form.cbDrawArrows.Checked;
		}



		/// <summary>
		/// set whether to draw the arrows.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void drawArrows(bool newValue)
		{
			_form.cbDrawArrows.Checked = newValue;
		}
		
		
		
		/// <summary>
		/// get whether to draw the grid.
		/// </summary>
		/// <returns>bool</returns>
		public bool drawGrid()
		{
			return _form.cbDrawGrid.Checked;
		}



		/// <summary>
		/// set whether to draw the grid.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void drawGrid(bool newValue)
		{
			_form.cbDrawGrid.Checked = newValue;
		}
		
		
		
		/// <summary>
		/// get whether to draw the frame.
		/// </summary>
		/// <returns>bool</returns>
		public bool drawFrame()
		{
			return _form.cbDrawFrame.Checked;
		}



		/// <summary>
		/// set whether to draw the frame.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void drawFrame(bool newValue)
		{
			_form.cbDrawFrame.Checked = newValue;
		}
		
		
		
		
		/// <summary>
		/// get whether to automatically set the plot range.
		/// </summary>
		/// <returns>bool</returns>
		public bool plotAuto()
		{
			return _form.cbPlotAuto.Checked;
		}



		/// <summary>
		/// set whether to automatically set the plot range.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void plotAuto(bool newValue)
		{
			_form.cbPlotAuto.Checked = newValue;
		}



		/// <summary>
		/// get the color contour minimum limit.
		/// </summary>
		/// <returns>double</returns>
		public double contourMin()
		{
			return CMath.atof(_form.wContourMin.Text);
		}



		/// <summary>
		/// set the color contour minimum.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void contourMin(double newValue)
		{
			// G6 keeps six significant digits, so 1.23456789 shows as 1.23457. Upload reads the
			// field back, so the object receives the rounded value. contourMax and levelSetValue
			// follow the same rule.
			_form.wContourMin.Text = newValue.ToString("G6");
		}



		/// <summary>
		/// get the color contour maximum limit.
		/// </summary>
		/// <returns>double</returns>
		public double contourMax()
		{
			return CMath.atof(_form.wContourMax.Text);
		}



		/// <summary>
		/// set the color contour maximum limit.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void contourMax(double newValue)
		{
			_form.wContourMax.Text = newValue.ToString("G6");
		}



		/// <summary>
		/// get the level set value.
		/// </summary>
		/// <returns>double</returns>
		public double levelSetValue()
		{
			return CMath.atof(_form.wLevelSetValue.Text);
		}



		/// <summary>
		/// set the level set value.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void levelSetValue(double newValue)
		{
			_form.wLevelSetValue.Text = newValue.ToString("G6");
		}



		/// <summary>
		/// get the quantity to plot with arrows.
		/// </summary>
		/// <returns>string</returns>
		public string arrowQuantity()
		{
			return _form.arrowQuantity.Text;
		}



		/// <summary>
		/// set the quantity to plot with arrows.
		/// </summary>
		/// <param name="newValue">New value. </param>
		/// <returns>void</returns>
		public void arrowQuantity(string newValue)
		{
			_form.arrowQuantity.Text = newValue;
		}



		/// <summary>
		/// get the arrow scale in meters per Tesla (or Amp/meter, or Tesla-meter, or Volt, or Amp).
		/// </summary>
		/// <returns>double</returns>
		public double arrowScale()
		{
			return CMath.atof(_form.wArrowScale.Text);
		}



		/// <summary>
		/// set the arrow scale in meters per Tesla (or Amp/meter, or Tesla-meter, or Volt, or Amp).
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public void arrowScale(double newValue)
		{
			_form.wArrowScale.Text = newValue.ToString();
		}
		
		
		
		/// <summary>
		/// Get the flag indicating that the arrow scale is automatically calculated.
		/// </summary>
		/// <returns>bool</returns>
		public bool autoArrowScale()
		{
			return _form.cbAutoArrowScale.Checked;
		}



		/// <summary>
		/// Set the flag indicating that the arrow scale is automatically calculated.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>void</returns>
		public void autoArrowScale(bool newValue)
		{
			_form.cbAutoArrowScale.Checked = newValue;
		}
	}
}
