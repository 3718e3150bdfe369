namespace MELSAVIA.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("MELSAVIA.Properties.Resources", typeof(Resources).Assembly);
				resourceMan = resourceManager;
			}
			return resourceMan;
		}
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Globalization.CultureInfo Culture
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

	internal static global::System.Drawing.Bitmap Barcode
	{
		get
		{
			object @object = ResourceManager.GetObject("Barcode", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap Empty
	{
		get
		{
			object @object = ResourceManager.GetObject("Empty", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap qrcode_48x48
	{
		get
		{
			object @object = ResourceManager.GetObject("qrcode_48x48", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap RoiStyle1
	{
		get
		{
			object @object = ResourceManager.GetObject("RoiStyle1", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap RoiStyle2
	{
		get
		{
			object @object = ResourceManager.GetObject("RoiStyle2", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap RoiStyle3
	{
		get
		{
			object @object = ResourceManager.GetObject("RoiStyle3", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap alreno_logo
	{
		get
		{
			object @object = ResourceManager.GetObject("alreno_logo", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap SwitchOff
	{
		get
		{
			object @object = ResourceManager.GetObject("SwitchOff", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap SwitchOn
	{
		get
		{
			object @object = ResourceManager.GetObject("SwitchOn", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_L_both
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_L_both", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_L_cooling
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_L_cooling", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_L_heating
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_L_heating", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_L_idle
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_L_idle", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_M_both
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_M_both", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_M_cooling
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_M_cooling", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_M_heating
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_M_heating", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_M_idle
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_M_idle", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_S_both
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_S_both", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_S_cooling
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_S_cooling", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_S_heating
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_S_heating", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_S_idle
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_S_idle", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_XL_both
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_XL_both", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_XL_cooling
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_XL_cooling", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_XL_heating
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_XL_heating", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TControl_XL_idle
	{
		get
		{
			object @object = ResourceManager.GetObject("TControl_XL_idle", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TestFailedImage
	{
		get
		{
			object @object = ResourceManager.GetObject("TestFailedImage", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TestFailedImage2
	{
		get
		{
			object @object = ResourceManager.GetObject("TestFailedImage2", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TestNotDoneImage
	{
		get
		{
			object @object = ResourceManager.GetObject("TestNotDoneImage", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TestPassedImage
	{
		get
		{
			object @object = ResourceManager.GetObject("TestPassedImage", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal static global::System.Drawing.Bitmap TestPassedImage2
	{
		get
		{
			object @object = ResourceManager.GetObject("TestPassedImage2", resourceCulture);
			return (global::System.Drawing.Bitmap)@object;
		}
	}

	internal Resources()
	{
	}
}
