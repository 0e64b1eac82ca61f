/*
 * Runs T4 templates through the generator built by TextTemplating.Program.CreateGenerator,
 * checking generated text, reported errors and output encoding. Each test gets its own temporary
 * folder with a Models subfolder, created in the constructor and removed in Dispose. Run puts the
 * Directives header in front of the template body, writes it as Test.tt and processes it into
 * Test.txt. Model is a format string whose {0} takes the attributes of the single dslEditor
 * element. Errors flattens the generator's compiler errors into one string, used both as the
 * assertion message and for substring matches.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Text;
using Mono.TextTemplating;
using Xunit;

namespace DslEditorPowerToy.Languages.TextTemplating.Tests
{
	/// <summary>
	/// Runs templates with the editor configuration directive through the example's T4 host.
	/// </summary>
	public class TextTemplatingTests : IDisposable
	{
		/// <summary>
		/// The header makes every test template inherit the modeling transformation base class and
		/// load its assembly.
		/// </summary>
		private const string Directives = "<#@ template inherits=\"Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation\" #>\n<#@ assembly name=\"Microsoft.VisualStudio.TextTemplating.Modeling.dll\" #>\n";
		/// <summary>
		/// The XML declares utf-16, so the tests write it with Encoding.Unicode. {0} takes the
		/// editor's attributes, or broken XML in one theory case.
		/// </summary>
		private const string Model = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\n<dslDomain dslVersion=\"1.1.0.0\" Id=\"5d0c2a8e-3f41-4b6a-9e27-1c8d4f6b0a31\" hostingStyle=\"Designer\" xmlns=\"http://schemas.microsoft.com/dsltools/EditorConfiguration\">\n  <dslEditors>\n    <dslEditor Id=\"a1f3c5e7-0b2d-4f68-8a9c-e1d3b5f70921\" {0} />\n  </dslEditors>\n</dslDomain>\n";
		/// <summary>
		/// xUnit creates a new instance for each test, so the GUID in "N" format gives each test a
		/// fresh folder.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public TextTemplatingTests()
		{
			Directory.CreateDirectory(Path.Combine(this.folder, "Models"));
		}

		public void Dispose()
		{
			Directory.Delete(this.folder, true);
		}

		private static string Errors(TemplateGenerator generator)
		{
			// The warning or error prefix is kept, because one theory case matches the text
			// "error: ..." literally.
			return string.Join("\n", generator.Errors.Cast<CompilerError>().Select(e => (e.IsWarning ? "warning: " : "error: ") + e.ErrorText));
		}

		/// <summary>
		/// Writes the template into the test folder and runs it; the output file is returned.
		/// </summary>
		private string Run(TemplateGenerator generator, string template)
		{
			string templateFile = Path.Combine(this.folder, "Test.tt");
			string outputFile = Path.Combine(this.folder, "Test.txt");
			File.WriteAllText(templateFile, Directives + template);
			// Failures do not surface as exceptions here; callers read them from generator.Errors
			// afterwards.
			generator.ProcessTemplate(templateFile, outputFile);
			return outputFile;
		}

		[Fact]
		public void PrintsEachEditorOfTheShippedConfiguration()
		{
			// Editors.tt is the template copied next to the test binaries, and it reads the
			// configuration shipped with it.
			TemplateGenerator generator = global::TextTemplating.Program.CreateGenerator();
			string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Editors.tt");
			string output;
			string outputFile = Path.Combine(this.folder, "Editors.txt");

			// This overload takes the template content and returns the generated text in output.
			// The boolean result reports success, and the error list is the failure message.
			Assert.True(generator.ProcessTemplate(template, File.ReadAllText(template), ref outputFile, out output), Errors(generator));
			// Blank lines are dropped by the split, so only the printed lines are compared, in
			// order.
			Assert.Equal(new[]
			{
				"Tool window: Shape Editors",
				"Bitmaps file: Editors.bmp",
				"Navigation style: HorizontalTabsTop",
				"Hosting style: ToolWindow",
				"Editor Properties",
				"    EditorControl: Shapes.PropertiesEditor",
				"    ClassName: Editor_c4bd38b4a06342d3a8581fd273b47ffc",
				"    EditorId: c4bd38b4-a063-42d3-a858-1fd273b47ffc",
				"Editor Layout",
				"    EditorControl: Shapes.LayoutEditor",
				"    ClassName: Editor_f6b217ad496e4eee92903c170a253ac0",
				"    EditorId: f6b217ad-496e-4eee-9290-3c170a253ac0",
			}, output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>
		/// Cases: no model file gives "Could not find"; the stray "&lt;" gives a
		/// SerializationException; an empty caption passes when validation is off; the same caption
		/// fails once validation runs on Open and Load.
		/// </summary>
		[Theory]
		[InlineData(null, "", "Could not find")]
		[InlineData("caption=\"Grid\" <", "", "SerializationException")]
		[InlineData("caption=\"\"", "", null)]
		[InlineData("caption=\"\"", ";Validation='Open|Load'", "error: This editor does not have a caption.")]
		public void ReportsWhatFailsThroughTheTemplateErrors(string editor, string validation, string error)
		{
			// The null case deliberately leaves Models empty.
			if (null != editor)
				File.WriteAllText(Path.Combine(this.folder, "Models", "Test.editorconfig"), string.Format(Model, editor), Encoding.Unicode);
			TemplateGenerator generator = global::TextTemplating.Program.CreateGenerator();

			// FileName is resolved against the template's folder. The validation text is appended
			// after a semicolon as another requires entry, and the template prints the editor
			// count ("1" on success).
			string outputFile = Run(generator, "<#@ EditorConfiguration processor=\"EditorConfigurationDirectiveProcessor\" requires=\"FileName='Models/Test.editorconfig'" + validation + "\" #>\n<#= this.DslDomain.DslEditors.Count #>");

			if (null == error)
			{
				Assert.False(generator.Errors.HasErrors, Errors(generator));
				Assert.Equal("1", File.ReadAllText(outputFile));
			}
			else
				Assert.True(Errors(generator).Contains(error), Errors(generator));
		}

		[Fact]
		public void WritesInTheModelsEncodingAndConvertsItsRelativePaths()
		{
			File.WriteAllText(Path.Combine(this.folder, "Models", "Test.editorconfig"), string.Format(Model, "caption=\"Grid\""), Encoding.Unicode);
			TemplateGenerator generator = global::TextTemplating.Program.CreateGenerator();

			string outputFile = Run(generator, "<#@ EditorConfiguration processor=\"EditorConfigurationDirectiveProcessor\" requires=\"FileName='Models/Test.editorconfig'\" #>\n<#= this.ConvertDslDomainRelativePathToTemplateRelativePath(\"Icons/Grid.ico\") #>");

			Assert.False(generator.Errors.HasErrors, Errors(generator));
			// The output starts with the UTF-16 little-endian byte order mark FF FE, matching the
			// model's encoding rather than a default.
			Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(outputFile).Take(2));
			// "Icons/Grid.ico" is relative to the model in Models, so relative to the template it
			// becomes Models/Icons/Grid.ico, joined with the platform separator.
			Assert.Equal(Path.Combine("Models", "Icons", "Grid.ico"), File.ReadAllText(outputFile));
		}
	}
}
