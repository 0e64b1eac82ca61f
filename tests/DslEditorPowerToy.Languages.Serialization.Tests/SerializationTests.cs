/*
 * Round-trips editor configuration files through EditorConfigurationSerializationHelper against a
 * store holding the core design surface and editor configuration domain models. The save test
 * builds a domain, a diagram and editors in separate transactions, then compares every written
 * element and attribute. Load tests write a model file, and optionally a .diagram file beside it,
 * into a per-test temp folder. They read both back in one transaction with the diagram rules on.
 * SerializationResult gathers the messages: damaged values and unknown elements only warn, while
 * unreadable models and shapes naming missing editors fail with located errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DslEditorPowerToy.Controls;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;

namespace DslEditorPowerToy.Languages.Serialization.Tests
{
	public class SerializationTests : IDisposable
	{
		/// <summary>
		/// Fixed editor ids: the loading test expects the sample's two editors to carry them, and
		/// the damaged-input tests reuse them as well-formed ids.
		/// </summary>
		private const string GridId = "a1f3c5e7-0b2d-4f68-8a9c-e1d3b5f70921";
		private const string ListId = "b2e4d6f8-1c3e-4a79-9bad-f2e4c6a81a32";
		private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Each test gets its own store, since xUnit constructs the class anew for each test.
		/// </summary>
		private readonly Store store = new Store(null, typeof(CoreDesignSurfaceDomainModel), typeof(EditorConfigurationDomainModel));

		public SerializationTests()
		{
			Directory.CreateDirectory(this.folder);
		}

		public void Dispose()
		{
			Directory.Delete(this.folder, true);
		}

		private static EditorConfigurationSerializationHelper Helper
		{
			get { return EditorConfigurationSerializationHelper.Instance; }
		}

		/// <summary>
		/// Store changes need an open transaction; committing before returning keeps the change and
		/// hands back whatever the lambda made.
		/// </summary>
		private T InTransaction<T>(Func<T> change)
		{
			using (Transaction transaction = this.store.TransactionManager.BeginTransaction("test"))
			{
				T result = change();
				transaction.Commit();
				return result;
			}
		}

		/// <summary>
		/// Writes a model file (and its diagram, when given) into the test folder; the sample's by default.
		/// </summary>
		private string WriteFile(string model = null, string diagram = null)
		{
			// The name is fixed, so each call overwrites the previous model file.
			string fileName = Path.Combine(this.folder, "Test.editorconfig");
			string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Sample.editorconfig");
			// A null model writes the sample file's text.
			File.WriteAllText(fileName, model ?? File.ReadAllText(sample));
			if (null != diagram)
				File.WriteAllText(fileName + ".diagram", diagram);
			return fileName;
		}

		/// <summary>
		/// Loads the model and its diagram the way the designer does: with the diagram rules on, in its transaction.
		/// </summary>
		private DslDomain Load(SerializationResult result, string fileName, ValidationController controller = null)
		{
			// Diagram rules go on before loading, so editors without a shape in the diagram file
			// get one, as the missing-diagram and orphan-shape tests expect. The diagram path is
			// passed even when that file does not exist.
			EditorConfigurationDomainModel.EnableDiagramRules(this.store);
			return InTransaction(() => Helper.LoadModelAndDiagram(result, this.store, fileName, fileName + ".diagram", null, controller));
		}

		private static string Messages(SerializationResult result)
		{
			// For example "Warning: ...|Error: ...", one entry per message; an empty result gives
			// "".
			return string.Join("|", result.Select(m => m.Kind + ": " + m.Message));
		}

		private static string Bounds(ShapeElement shape)
		{
			RectangleD bounds = shape.AbsoluteBounds;
			// For example "0.25, 0.25, 2.5, 0.75" for X, Y, width and height.
			return string.Join(", ", bounds.X, bounds.Y, bounds.Width, bounds.Height);
		}

		/// <summary>
		/// Each element of the file with its attributes, as "name(attribute=value ...)".
		/// </summary>
		private static string[] Describe(string fileName)
		{
			// DescendantsAndSelf lists the root first and the rest in document order; namespace
			// declarations are dropped so only data attributes appear.
			return XElement.Load(fileName).DescendantsAndSelf().Select(e => e.Name.LocalName + "(" + string.Join(" ", e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => a.Name + "=" + a.Value)) + ")").ToArray();
		}

		[Fact]
		public void SavesAConfigurationAndItsDiagram()
		{
			EditorConfigurationDomainModel.EnableDiagramRules(this.store);
			DslDomain domain = InTransaction(() => new DslDomain(this.store) { ToolWindowTitle = "Shapes", NavigationStyle = NavigationOrientationStyle.HorizontalTabsTop });
			EditorConfigurationDiagram diagram = InTransaction(() => new EditorConfigurationDiagram(this.store) { ModelElement = domain });
			// The rules are on and the diagram exists before these editors are added, so each one
			// gets a shape, which is what shapes then holds.
			DslEditor[] editors = InTransaction(() =>
			{
				domain.DslEditors.Add(new DslEditor(this.store) { Caption = "Grid", EditorControl = "Shapes.GridEditor" });
				domain.DslEditors.Add(new DslEditor(this.store) { Caption = "List", Icon = "list.ico", Active = false });
				return domain.DslEditors.ToArray();
			});
			ShapeElement[] shapes = diagram.NestedChildShapes.ToArray();
			string fileName = Path.Combine(this.folder, "Saved.editorconfig");

			SerializationResult result = new SerializationResult();
			Helper.SaveModelAndDiagram(result, domain, fileName, diagram, fileName + ".diagram");

			Assert.False(result.Failed, Messages(result));
			// Only values set away from their defaults are written, so hostingStyle,
			// toolWindowBitmapsFile, Grid's active and icon, and List's editorControl do not
			// appear.
			Assert.Equal(new[]
			{
				"dslDomain(dslVersion=1.1.0.0 Id=" + domain.Id + " toolWindowTitle=Shapes navigationStyle=HorizontalTabsTop)",
				"dslEditors()",
				"dslEditor(Id=" + editors[0].Id + " caption=Grid editorControl=Shapes.GridEditor)",
				"dslEditor(Id=" + editors[1].Id + " caption=List icon=list.ico active=false)",
			}, Describe(fileName));
			// The diagram file's root is minimalLanguageDiagram; each shape stores its bounds and
			// a moniker that names its editor by Id.
			Assert.Equal(new[]
			{
				"minimalLanguageDiagram(dslVersion=1.1.0.0)",
				"nestedChildShapes()",
				"dslEditorShape(Id=" + shapes[0].Id + " absoluteBounds=" + Bounds(shapes[0]) + ")",
				"dslEditorMoniker(Id=" + editors[0].Id + ")",
				"dslEditorShape(Id=" + shapes[1].Id + " absoluteBounds=" + Bounds(shapes[1]) + ")",
				"dslEditorMoniker(Id=" + editors[1].Id + ")",
			}, Describe(fileName + ".diagram"));
		}

		[Fact]
		public void LoadsAConfigurationAndItsDiagram()
		{
			string diagramFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Sample.editorconfig.diagram");
			SerializationResult result = new SerializationResult();
			DslDomain domain = Load(result, WriteFile(diagram: File.ReadAllText(diagramFile)));

			// "" means no message of any kind.
			Assert.Equal("", Messages(result));
			Assert.Equal(new object[] { "Shapes", "DslEditorsToolWindowBitmaps.bmp", NavigationOrientationStyle.HorizontalTabsTop, EditorHostStyle.ToolWindow },
				new object[] { domain.ToolWindowTitle, domain.ToolWindowBitmapsFile, domain.NavigationStyle, domain.HostingStyle });
			// The double space is Grid's empty icon.
			Assert.Equal(new[] { "Grid Shapes.GridEditor  True", "List DslEditorPowerToy.Controls.Editors.SelectionTrackerEditor list.ico False" },
				domain.DslEditors.Select(e => string.Join(" ", e.Caption, e.EditorControl, e.Icon, e.Active)));
			Assert.Equal(new[] { GridId, ListId }, domain.DslEditors.Select(e => e.EditorId));
			// ClassName is "Editor_" followed by the id as 32 hex digits without hyphens.
			Assert.Equal("Editor_" + new Guid(GridId).ToString("N"), domain.DslEditors.First().ClassName);
			Assert.All(domain.DslEditors, e => Assert.Same(domain, e.DslDomain));

			EditorConfigurationDiagram diagram = this.store.ElementDirectory.FindElements<EditorConfigurationDiagram>().Single();
			Assert.Same(domain, diagram.ModelElement);
			Assert.Equal(domain.DslEditors, diagram.NestedChildShapes.Select(s => s.ModelElement));
			// Bounds come from the diagram file: both shapes are 2.5 by 0.75, and the second sits
			// at x = 3.
			Assert.Equal(new[] { "0.25, 0.25, 2.5, 0.75", "3, 0.25, 2.5, 0.75" }, diagram.NestedChildShapes.Select(Bounds));
		}

		[Fact]
		public void LoadsAModelWithoutItsDiagramOntoANewDiagram()
		{
			SerializationResult result = new SerializationResult();
			string fileName = WriteFile();
			DslDomain domain = Load(result, fileName);

			Assert.False(result.Failed, Messages(result));
			EditorConfigurationDiagram diagram = this.store.ElementDirectory.FindElements<EditorConfigurationDiagram>().Single();
			Assert.Same(domain, diagram.ModelElement);
			Assert.Equal(domain.DslEditors, diagram.NestedChildShapes.Select(s => s.ModelElement));
			// Loading does not write the missing diagram file.
			Assert.False(File.Exists(fileName + ".diagram"));
		}

		[Fact]
		public void DamagedPartsOfAModelAreSkippedWithWarnings()
		{
			SerializationResult result = new SerializationResult();
			// The model has an unknown navigation style, a non-Boolean active value, an unknown
			// child element, an editor without an Id and an unknown toolbox element.
			DslDomain domain = Load(result, WriteFile(
				"<dslDomain dslVersion='1.1.0.0' Id='" + Guid.NewGuid() + "' navigationStyle='Diagonal'><dslEditors>"
				+ "<dslEditor Id='" + GridId + "' active='maybe'><notes /></dslEditor><dslEditor caption='List' /></dslEditors><toolbox /></dslDomain>"));

			Assert.False(result.Failed);
			string messages = Messages(result);
			// Warnings come in document order; each bad value is ignored, each unknown element is
			// skipped, and loading goes on.
			Assert.StartsWith("Warning: The value 'Diagonal' of 'navigationStyle' is no valid NavigationOrientationStyle; it is ignored."
				+ "|Warning: The value 'maybe' of 'active' is no valid Boolean; it is ignored."
				+ "|Warning: The element 'notes' is not expected here; it is skipped."
				+ "|Warning: The element 'dslEditor' has no Id; it is given the Id ", messages);
			Assert.EndsWith("|Warning: The element 'toolbox' is not expected here; it is skipped.", messages);
			// The Grid editor had no caption and an ignored active value, so it keeps the defaults
			// My Custom Details and true.
			Assert.Equal(new[] { "My Custom Details True", "List True" }, domain.DslEditors.Select(e => e.Caption + " " + e.Active));
			// The Id generated for the editor without one is named in its warning.
			Assert.Contains(domain.DslEditors.Last().Id.ToString(), messages);
			// The ignored style leaves the default, Vertical.
			Assert.Equal(NavigationOrientationStyle.Vertical, domain.NavigationStyle);
		}

		/// <summary>
		/// The rows are an older version, a version that does not parse, an Id that is not a Guid,
		/// and XML whose dslEditors element is never closed, where the reader's error names the
		/// dslDomain end tag.
		/// </summary>
		[Theory]
		[InlineData("<dslDomain dslVersion='1.0.0.0' Id='" + ListId + "' />", "The file is of version 1.0.0.0; version 1.1.0.0 is expected.")]
		[InlineData("<dslDomain dslVersion='one' Id='" + ListId + "' />", "The value 'one' of 'dslVersion' is no valid Version.")]
		[InlineData("<dslDomain Id='" + ListId + "'><dslEditors><dslEditor Id='42' /></dslEditors></dslDomain>", "The value '42' of 'Id' is no valid Guid.")]
		[InlineData("<dslDomain Id='" + ListId + "'><dslEditors></dslDomain>", "'dslDomain'")]
		public void AModelThatCannotBeReadFailsTheLoad(string model, string message)
		{
			SerializationResult result = new SerializationResult();
			// A readable diagram file is supplied, so the only failure comes from the model.
			string fileName = WriteFile(model, "<minimalLanguageDiagram />");
			Assert.Null(Load(result, fileName));

			Assert.True(result.Failed);
			SerializationMessage error = Assert.Single(result);
			Assert.Equal(SerializationMessageKind.Error, error.Kind);
			Assert.Contains(message, error.Message);
			Assert.Equal(new[] { fileName, "1" }, new[] { error.Location, error.Line.ToString() });
			// A failed model load leaves neither a domain nor a diagram in the store.
			Assert.Empty(this.store.ElementDirectory.FindElements<EditorConfigurationDiagram>());
			Assert.Empty(this.store.ElementDirectory.FindElements<DslDomain>());
		}

		[Fact]
		public void AShapeOfAMissingEditorFailsTheDiagram()
		{
			SerializationResult result = new SerializationResult();
			string missing = Guid.NewGuid().ToString();
			string fileName = WriteFile(diagram: "<minimalLanguageDiagram>\n<nestedChildShapes>\n<dslEditorShape Id='" + Guid.NewGuid() + "'>\n"
				+ "<dslEditorMoniker Id='" + missing + "' /></dslEditorShape></nestedChildShapes></minimalLanguageDiagram>");
			DslDomain domain = Load(result, fileName);

			Assert.Equal("Error: The moniker '" + missing + "' names no element.", Messages(result));
			SerializationMessage error = result.Single();
			Assert.Equal(new object[] { fileName + ".diagram", 4, 2 }, new object[] { error.Location, error.Line, error.Column });
			// The model itself loads with its two editors, but no shape of any kind stays in the
			// store.
			Assert.Equal(2, domain.DslEditors.Count);
			Assert.Empty(this.store.ElementDirectory.FindElements<ShapeElement>());
		}

		[Fact]
		public void LoadDropsOrphanShapesAndRunsOnlyTheLoadRules()
		{
			SerializationResult result = new SerializationResult();
			ValidationController controller = new ValidationController();
			string orphan = Guid.NewGuid().ToString();
			// The orphan shape has no moniker, and the editor's empty caption breaks an Open
			// validation rule.
			DslDomain domain = Load(result, WriteFile("<dslDomain Id='" + ListId + "'><dslEditors><dslEditor Id='" + GridId + "' caption='' /></dslEditors></dslDomain>",
				"<minimalLanguageDiagram><nestedChildShapes><dslEditorShape Id='" + orphan + "' /></nestedChildShapes></minimalLanguageDiagram>"), controller);

			// Neither the load nor the controller, which runs the Load rules during it, reports
			// anything.
			Assert.Equal("", Messages(result));
			Assert.Empty(controller.ValidationMessages);
			ShapeElement shape = this.store.ElementDirectory.FindElements<DslEditorShape>().Single();
			Assert.Same(domain.DslEditors.Single(), shape.ModelElement);
			// The orphan is dropped, and the editor gets a new shape with a different id.
			Assert.NotEqual(new Guid(orphan), shape.Id);
			// The empty caption is reported only once the Open category is validated.
			Assert.False(controller.Validate(domain.Partition, ValidationCategories.Open));
			Assert.Contains(controller.ValidationMessages, m => m.Description.StartsWith("This editor does not have a caption."));
		}
	}
}
