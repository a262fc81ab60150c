/*
 * Adds to BiotEntityEditor the live-update step shared by probe editors: a form change is pushed
 * to the Probe and finished with endDefinition.
 */
using System.Windows.Forms;
using Tao.Platform.Windows;

namespace BiotSavart.Editor
{
	public abstract class ProbeEditor : BiotEntityEditor
	{
		Probe _probe;

		public
		ProbeEditor(Probe probe) : base(probe)
		{
			_probe=probe;
		}
		
		public override
		void doImmediateParameterChange()
		{
			// Ignored until the form has been filled.
			if(_parametersDownloadedToForm)
			{
				immediateParametersUploadToObject();
				_probe.endDefinition();
			}
		}
		
		public override
		void parametersDownloadToForm()
		{
			base.parametersDownloadToForm();
		}
		
		public override
		void parametersUploadToObject()
		{
			base.parametersUploadToObject();
		}
		
	}
}
