namespace DslEditorPowerToy.Installers
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager	s_ResourceMan;
		private static global::System.Globalization.CultureInfo	s_ResourceCulture;

		internal Resources()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(s_ResourceMan, null))
				{
					s_ResourceMan = new global::System.Resources.ResourceManager("DslEditorPowerToy.Installers.Resources", typeof(Resources).Assembly);
				}
				return s_ResourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return s_ResourceCulture; }
			set { s_ResourceCulture = value; }
		}

		/// <summary>
		///   Looks up a localized string similar to The DevEnvPath parameter must name the folder that holds devenv.com.
		/// </summary>
		internal static string DevEnvPathInvalid => ResourceManager.GetString("DevEnvPathInvalid", s_ResourceCulture);

		/// <summary>
		///   Looks up a localized string similar to Visual Studio is running. Close every instance of Visual Studio and try again.
		/// </summary>
		internal static string VisualStudioProcessRunning => ResourceManager.GetString("VisualStudioProcessRunning", s_ResourceCulture);
	}
}
