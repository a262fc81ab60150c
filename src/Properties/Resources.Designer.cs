namespace BiotSavart.Properties
{
	#region Resources
	using System.Diagnostics;
	using System.Resources;
	using System.Globalization;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.CodeDom.Compiler;

	[DebuggerNonUserCodeAttribute()]
	[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	class Resources
	{

		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BiotSavart.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		internal static System.Drawing.Bitmap Broom
		{
			get
			{
				object obj = ResourceManager.GetObject("Broom", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap Play
		{
			get
			{
				object obj = ResourceManager.GetObject("Play", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap Preferences
		{
			get
			{
				object obj = ResourceManager.GetObject("Preferences", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap Stop
		{
			get
			{
				object obj = ResourceManager.GetObject("Stop", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
	#endregion
}
