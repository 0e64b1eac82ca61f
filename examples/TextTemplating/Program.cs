using System;
using System.CodeDom.Compiler;
using System.IO;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Mono.TextTemplating;

namespace TextTemplating
{
	/// <summary>
	/// Plays the text templating host: runs a template through Mono.TextTemplating with the editor
	/// configuration directive processor registered under its name, and writes the result.
	/// Usage: TextTemplating.exe [template] [output]; by default the shipped Editors.tt, over the
	/// shipped Editors.editorconfig, into Editors.txt beside it. The output is printed too.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string template = 0 < args.Length ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Editors.tt");
			string output = 1 < args.Length ? args[1] : Path.ChangeExtension(template, ".txt");
			TemplateGenerator generator = CreateGenerator();
			bool succeeded = generator.ProcessTemplate(template, output);
			foreach (CompilerError error in generator.Errors)
				Console.Error.WriteLine("{0}({1}): {2} {3}", error.FileName, error.Line, error.IsWarning ? "warning" : "error", error.ErrorText);
			if (!succeeded)
				return 1;
			Console.WriteLine("Wrote {0}:", generator.OutputFile);
			Console.Write(File.ReadAllText(generator.OutputFile));
			return 0;
		}

		/// <summary>
		/// A generator that knows the processor by its name and finds the assemblies beside this program.
		/// </summary>
		public static TemplateGenerator CreateGenerator()
		{
			TemplateGenerator generator = new TemplateGenerator();
			generator.AddDirectiveProcessor(EditorConfigurationDirectiveProcessor.EditorConfigurationDirectiveProcessorName, typeof(MonoEditorConfigurationDirectiveProcessor).FullName, typeof(MonoEditorConfigurationDirectiveProcessor).Assembly.Location);
			generator.ReferencePaths.Add(AppDomain.CurrentDomain.BaseDirectory);
			return generator;
		}
	}
}
