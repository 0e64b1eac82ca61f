using System;
using System.Collections.Generic;
using DslEditorPowerToy.Languages.EditorConfiguration;

namespace TextTemplating
{
	/// <summary>
	/// The editor configuration directive processor as this host registers it, all behaviour from
	/// its base. Mono.TextTemplating's RequiresProvidesDirectiveProcessor reads
	/// requires="Name='value';..." and provides="Name=value" keeping the '=' and the quotes in each
	/// value, then sets the processor's defaults over them, and a value that the host hands in
	/// breaks its loop; so the values are read here and set over the defaults.
	/// </summary>
	public sealed class MonoEditorConfigurationDirectiveProcessor : EditorConfigurationDirectiveProcessorBase
	{
		private readonly Dictionary<string, string> requires = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, string> provides = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public override void ProcessDirective(string directiveName, IDictionary<string, string> arguments)
		{
			Dictionary<string, string> rest = new Dictionary<string, string>(arguments, StringComparer.OrdinalIgnoreCase);
			Read(rest, "requires", this.requires);
			Read(rest, "provides", this.provides);
			base.ProcessDirective(directiveName, rest);
		}

		protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
		{
			base.InitializeRequiresDictionary(directiveName, requiresDictionary);
			Apply(this.requires, requiresDictionary);
		}

		protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			base.InitializeProvidesDictionary(directiveName, providesDictionary);
			Apply(this.provides, providesDictionary);
		}

		/// <summary>
		/// The base adds the assembly of the registered type, which is here this host's, for the
		/// generated code to find the editor configuration types; their assembly is added too.
		/// </summary>
		public override string[] GetReferencesForProcessingRun()
		{
			List<string> references = new List<string>(base.GetReferencesForProcessingRun());
			references.Add(typeof(EditorConfigurationDirectiveProcessorBase).Assembly.Location);
			return references.ToArray();
		}

		/// <summary>
		/// Takes the argument out of the directive's arguments and reads its "Name='value';..." pairs.
		/// </summary>
		static void Read(Dictionary<string, string> arguments, string name, Dictionary<string, string> values)
		{
			values.Clear();
			string text;
			if (!arguments.TryGetValue(name, out text))
				return;
			arguments.Remove(name);
			foreach (string pair in text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int equals = pair.IndexOf('=');
				values[pair.Substring(0, equals).Trim()] = pair.Substring(equals + 1).Trim().Trim('\'');
			}
		}

		/// <summary>
		/// Sets each value the template gave over the processor's default of that name.
		/// </summary>
		static void Apply(Dictionary<string, string> values, IDictionary<string, string> dictionary)
		{
			string value;
			foreach (string key in new List<string>(dictionary.Keys))
			{
				if (values.TryGetValue(key, out value))
					dictionary[key] = value;
			}
		}
	}
}
