namespace DslEditorPowerToy.Controls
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
					s_ResourceMan = new global::System.Resources.ResourceManager("DslEditorPowerToy.Controls.Resources", typeof(Resources).Assembly);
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
		///   Looks up a localized string similar to The editor cannot be null.
		/// </summary>
		internal static string EditorNullException => ResourceManager.GetString("EditorNullException", s_ResourceCulture);

		/// <summary>
		///   Looks up a localized string similar to The editor's control cannot be null.
		/// </summary>
		internal static string EditorControlNullException => ResourceManager.GetString("EditorControlNullException", s_ResourceCulture);

		/// <summary>
		///   Looks up a localized string similar to An editor with the same identifier is already hosted.
		/// </summary>
		internal static string DuplicateEditorException => ResourceManager.GetString("DuplicateEditorException", s_ResourceCulture);

		/// <summary>
		///   Looks up a localized string similar to No editor with the specified identifier is hosted.
		/// </summary>
		internal static string EditorNotFoundException => ResourceManager.GetString("EditorNotFoundException", s_ResourceCulture);
	}
}
