using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows.Forms;

using Tao.OpenGl;

using Zenrerix;

namespace BiotSavart
{
    /// <summary>
    /// Conductor whose shape is a Path; the field is summed segment by segment along the parsed
    /// vertex list.
    /// </summary>
    public class Wire : BiotSavart.Conductor
    {
        //----------------- Fields ------------------------//
        private Path _path;
        private Parameter _resolution;
        protected Parameter _fluxPathStep;
        /// <summary>
        /// In a wire, the path is not specified in a BundleFrame, as Bundles require, but rather.
        /// in a pathFrame.  If this is a compatibility style path, then commands that normally
        /// read Bundle commands should be repeated for Wires.
        /// </summary>
        private bool _pathCompatibilityMode = false;
        /// <summary>
        /// sentinal to look for wire changes
        /// </summary>
        PathVertex _oldPathList;
        /// <summary>
        /// for computing integral through wire.
        /// </summary>
        Path _fluxPath = null;
        public Wire()
        {
            setName("a Wire");
            _coaxial = false;
            _resolution = new Parameter(0.0);
            // Default shape is one straight segment from the origin to (1, 0, 0).
            _path = new Path("start 0 0 0\ngoto 1 0 0\n");
            _fluxPathStep = new Parameter(0.1);
        }
        ~Wire()
        {
            // Releases the last snapshot of the vertex list held for change detection.
            _path.freeList(_oldPathList);
        }
        /// <summary>
        /// At what resolution should the path compute
        /// the magnetic flux through the wire.
        /// </summary>
        /// <param name="newFluxPathStep"></param>
        public void setFluxPathStep(Parameter newFluxPathStep)
        {
            // Compared by mks value, so re-entering the same length in other units marks nothing
            // as changed.
            if (_fluxPathStep.mksValue() != newFluxPathStep.mksValue())
            {

                _looksDifferent = true;
                _feelsDifferent = true;
            }
            _fluxPathStep = newFluxPathStep;
        }
        /// <summary>
        /// (mks) resolution used to compute the flux, i.e., when voting for detector or solenoid location, etc.
        /// </summary>
        /// <returns></returns>
        public Parameter fluxPathStep()
        {
            return _fluxPathStep;
        }
        /// <summary>
        /// The definition of the shape of the wire, including resolution and location, is
        /// given in text of this form.
        /// </summary>
        /// <returns></returns>
        public string pathText()
        {
            return _path.text() ;
        }
        /// <summary>
        /// An accessor method to aid in converting version 3.x documents to newer versions.
        /// </summary>
        /// <param name="s"></param>
        public void setPathText(string s)
        {
            _path.eatText(s);
        }
        //// End of   Parameter accessor functions //////////////

        /// <summary>
        /// For compatibility with older documents,
        /// this allows wire tags like those used for bundles to
        /// be defined by text in a BundleFrame.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="scanner"></param>
        /// <returns></returns>
        public override ReadTextResult readCmd(string cmd, RSScanner scanner)
        {
            // First we try compatibility mode.
            if (_pathCompatibilityMode)
            {
                // While in compatibility mode, the path gets the first chance at each command, so
                // bundle-style path commands can sit directly in the wire's text.
                if (_path.readCmd(cmd, scanner) == ReadTextResult.Success)
                {
                    return ReadTextResult.Success;
                }
            }
            //// rest of BundleFrame commands supported.
            if (cmd == "path")
            {
                // An explicit path block ends compatibility mode; later commands go straight to
                // the wire and its base classes.
                _pathCompatibilityMode = false;
                String newText;
                if (!scanner.scanBiotSavartStringIntoString(out newText))
                {
                    return ReadTextResult.Fail;
                }
                else
                {
                    return _path.eatText(newText);
                }
            }
            else if (cmd == "resolution")
            {
                // Read straight into the field without setResolution, so no change flag is raised;
                // endDefinition passes the value to the path.
                if (!scanner.scanParameter(out _resolution))
                {
                    return ReadTextResult.Fail;
                }
                return ReadTextResult.Success;
            }
            else if (cmd == "fluxpathstep")
            {
                Parameter dummy;
                if (!scanner.scanParameter(out dummy))
                {
                    return ReadTextResult.Fail;
                }
                setFluxPathStep(dummy);
                return ReadTextResult.Success;
            }
            // If this line of code is executed, then we haven't
            // handled the currentCommand yet.  Give the superclasses
            // a whack at it.
            return base.readCmd(cmd, scanner);
        }
        public Parameter resolution()
        {
            return _resolution;
        }
        public void setResolution(Parameter newResolution)
        {
            if (_resolution.mksValue() != newResolution.mksValue())
            {
                _feelsDifferent = true;
            }
            _resolution = newResolution;
        }
        /// <summary>
        /// One of the parameters in base classes eatText might
        /// be a text description of the path of the wire; we needa
        /// free the list before using all that.
        /// </summary>
        /// <param name="newText"></param>
        public override ReadTextResult eatText(String newText)
        {
            if (newText != null)
            {
                // The path is given null text before the base class reads newText; a null newText
                // leaves the path as it is.
                _path.eatText(null);
            }
            return base.eatText(newText);
        }

        public override void writeText(StringBuilder theText)
        {
            base.writeText(theText);
            theText.Append("path {");
            theText.Append(packagedVersionOfString(_path.text()) );
            theText.Append("}\n");
            // A zero resolution is not written, so reading the text back keeps the constructor's
            // default of 0.
            if (_resolution.mksValue() != 0.0)
            {
                theText.AppendFormat("resolution {0}\n", _resolution.ToString());
            }
            theText.AppendFormat("fluxPathStep {0}\n", _fluxPathStep.ToString());

        }
        public override void makeEditor()
        {
            _editor = new BiotSavart.Editor.WireEditor(this);
        }

        //////////////////////////////////////////////////////////
        // Section 2-------------Drawing Problems for Wire Object:

        /// <summary>
        /// This guy computes the magnetic vector potential A and the magnetic induction B
        /// at testpoint.  Present implemenation uses existing integral route.
        /// </summary>
        /// <param name="testpoint"></param>
        /// <param name="field"></param>
        public override void objectFrameFindField(XYZ testpoint, ref Field field)
        {
            PathVertex v;
            XYZ A, dA, R, dR;
            dA = new XYZ();
            R = new XYZ();
            XYZTensor C;
            double r = 0.0;
            double s, rp;
            XYZ p = testpoint;
            double d = _wireDiameter.mksValue();
            // rp is the squared wire radius: a 2 mm diameter gives rp = 1e-6 m².
            rp = (d * d / 4);

            field.A.x = field.A.y = field.A.z = 0.0;
            field.B.x = field.B.y = field.B.z = 0.0;
            field.C = new XYZTensor();
            v = _path.getList();
            if (v != null)
            {
                for (; v != null; v = v.next)
                {
                    R.x = v.x.x - p.x;
                    R.y = v.x.y - p.y;
                    R.z = v.x.z - p.z;
                    s = CMath.sqrt(XYZ.Dot(R, R));

                    // Only vertices with grid > 0 close a segment; dA and r then hold R and its
                    // length from the previous vertex, starting as new XYZ() and 0.
                    if (v.grid > 0)
                    {
                        BiotSavart.BField.BWire.b_segment_g(dA, r, R, s, rp, out A, out dR,out C);
                        field.A.x += A.x;
                        field.A.y += A.y;
                        field.A.z += A.z;
                        field.B.x += dR.x;
                        field.B.y += dR.y;
                        field.B.z += dR.z;
                        field.C.xx += C.xx;
                        field.C.xy += C.xy;
                        field.C.xz += C.xz;
                        field.C.yx += C.yx;
                        field.C.yy += C.yy;
                        field.C.yz += C.yz;
                        field.C.zx += C.zx;
                        field.C.zy += C.zy;
                        field.C.zz += C.zz;
                    }
                    dA = R;
                    r = s;
                }
                // A winding of 0 leaves the single-turn sums unscaled, so it acts as one turn
                // here.
                if (_winding != 0.0)
                {
                    field.A.x *= _winding;
                    field.A.y *= _winding;
                    field.A.z *= _winding;
                    field.B.x *= _winding;
                    field.B.y *= _winding;
                    field.B.z *= _winding;
                    field.C.xx *= _winding;
                    field.C.xy *= _winding;
                    field.C.xz *= _winding;
                    field.C.yx *= _winding;
                    field.C.yy *= _winding;
                    field.C.yz *= _winding;
                    field.C.zx *= _winding;
                    field.C.zy *= _winding;
                    field.C.zz *= _winding;
                }
            }
        }

        /// <summary>
        /// Draw the wire as a path of segments.
        /// </summary>
        public override void drawUsingOpenGL()
        {
            base.drawUsingOpenGL();
            double diam = _wireDiameter.mksValue();
            // Filamentary mode or a zero diameter draws a bare line; otherwise a tube of radius
            // diam / 2.
            if( _drawFilamentary || diam == 0.0 )
            {
                _path.draw();
            }
            else
            {
                _path.drawWithWireRadius( diam / 2.0 );
            }

            // Set up the flux path because this is the simplest way to get
            // LPoints and MPoints drawn.
            if (_drawLPoints || _drawMPoints)
            {
                // Self inductance only cares about flux through _path.
                // This means that _fluxPathStep cares about resolution of _path.
                this.createFluxPath();
                // The flux path exists just for this draw; createFluxPath reuses an existing one,
                // and deleteFluxPath below drops it either way.
                _fluxPath.drawPathIntegral();
                this.deleteFluxPath();
            }

        }

        /// <summary>
        /// Prepare to accept texual commands as defined at this level of the
        /// heirarchy; this is where extra commands of derived classes is accepted.
        /// </summary>
        public override void startDefinition()
        {
            base.startDefinition();
            _path.prepareToReadCommands();
            _path.setResolution(_resolution.mksValue());
            // Compatibility mode stays on for the whole definition until a path command turns it
            // off.
            _pathCompatibilityMode = true;
        }

        public override void endDefinition()
        {
            // Resolution is set before parsing so the new value shapes the vertex list compared
            // below.
            _path.setDefaultResolution(_resolution.mksValue());
            _path.parseText();
            // The snapshot is replaced only when the list changed, so the next comparison is
            // against the last accepted shape.
            bool differentPath = _path.differentList(_oldPathList);
            if (differentPath)
            {
                _path.freeList(_oldPathList);
                _oldPathList = _path.getListCopy();
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            base.endDefinition();
        }
        public override void startChange()
        {
            base.startChange();
            // Snapshot of the current vertex list; endChange compares the reparsed list with it.
            _path.freeList(_oldPathList);
            _oldPathList = _path.getListCopy();
        }
        public override void endChange()
        {
            _path.setDefaultResolution(_resolution.mksValue());
            _path.parseText();
            if (_path.differentList(_oldPathList))
            {
                _path.freeList(_oldPathList);
                _oldPathList = _path.getListCopy();
                _feelsDifferent = true;
                _looksDifferent = true;
            }
            base.endChange();
        }
        public override Extents extents()
        {
            return _path.extents();
        }

        public override bool canCalculateFlux()
        {
            return true;
        }

        /// <summary>
        /// Create a self probe for determining the flux linking the wire.
        /// </summary>
        /// <param name="optimizeForSelfInductance"></param>
        public override void createSelfProbeOptimizingForSelfInductance(bool optimizeForSelfInductance)
        {
            // Create flux Path from _path, then set numberOfPoints, and load
            // probe array.
            this.createFluxPath();
            _selfProbe = new Probe();
            // To allow the wire to power the probe with _voltage, set the probe colors to be the same.
            _selfProbe.setColor(_color);
            int n;
            XYZ[] p;
            // Find out how many sample points we need to compute flux, then copy them
            //  into this list.
            _fluxPath.getPathIntegralInformation(out n, out p, out _formPathDensity);
            int i;
            for (i = 0; i < n; i++)
            {
                // Each density vector is scaled by the turn count: with _winding 10, every weight
                // is ten times larger; here a winding of 0 zeroes them.
                _formPathDensity[i].x *= _winding;
                _formPathDensity[i].y *= _winding;
                _formPathDensity[i].z *= _winding;
            }
            // The probe points are the flux path sample points, so the probe computes the field
            // exactly where the weights apply.
            _selfProbe.setNumberOfPoints(n, p);
            this.deleteFluxPath();
        }

        public void createFluxPath()
        {
            // An existing flux path is kept, so a flux step change takes effect only after
            // deleteFluxPath.
            if (_fluxPath != null)
            {
                return;
            }
            _fluxPath = new BiotSavart.Path(null);
            _fluxPath.setDefaultResolution(_fluxPathStep.mksValue());
            // Every segment uses fluxPathStep, whatever resolution the path text gives, since the
            // flux path is rebuilt from _path's text.
            _fluxPath.setUseDefaultResolutionAlways(true);
            _fluxPath.eatText(_path.text());
        }
        public void deleteFluxPath()
        {
            _fluxPath = null;
        }
    }
}
