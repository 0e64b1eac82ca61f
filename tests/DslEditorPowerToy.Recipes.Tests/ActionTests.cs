/*
 * Runs each recipe action through the recipes host on a freshly built solution tree, then checks
 * the files on disk and the Visual Studio objects. RecipeTestBase writes the package and solution
 * files first, then opens the solution through Dte and creates the RecipeRun over the package
 * folder. Each xUnit test gets its own instance and so its own Root. Actions are configured
 * through their properties and run with Recipe.Execute. Values put in with Recipe.SetValue are
 * expanded where an input contains $(Name). Dispose releases the recipe before deleting the folder
 * tree.
 */
using System;
using System.IO;
using System.Xml;
using DslEditorPowerToy.Recipes.Actions;
using DslEditorPowerToy.VisualStudio;
using EnvDTE;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Configuration;
using RecipesHost;
using VisualStudio.Dte;
using Xunit;

namespace DslEditorPowerToy.Recipes.Tests
{
	/// <summary>
	/// A recipe of the host over the Visual Studio stand-in on a fresh solution folder:
	/// Dsl (Dsl.csproj, Models/A.txt, B.txt, Keep.txt, Package.txt) and the web site Web.
	/// </summary>
	public abstract class RecipeTestBase : IDisposable
	{
		/// <summary>
		/// A new GUID folder for each test instance keeps the tests apart on disk.
		/// </summary>
		protected readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		protected readonly Dte Dte;
		protected readonly Project Dsl, Web;
		protected readonly RecipeRun Recipe;

		protected RecipeTestBase()
		{
			// "template" is the text that the add-from-template test expects to find copied into
			// Models.
			Write("Package/Templates/Model.tt", "template");
			// The project references EnvDTE and System.Xml, so the reference removal test can drop
			// one and check that the other survives.
			Write("Solution/Dsl/Dsl.csproj", "<Project><ItemGroup><Reference Include=\"EnvDTE, Version=8.0.0.0\" /><Reference Include=\"System.Xml\" /></ItemGroup></Project>");
			foreach (string name in new string[] { "A.txt", "B.txt", "Keep.txt" })
				Write("Solution/Dsl/Models/" + name, name);
			// Three of the four lines contain "x" and "keep" does not; the line removal cases
			// depend on this exact CRLF content.
			Write("Solution/Dsl/Package.txt", "x1\r\nkeep\r\nx2\r\nx3\r\n");
			// The web site gets the same two references in its web.config, so the removal is
			// checked for both kinds of project.
			Write("Solution/Web/web.config", "<configuration><system.web><compilation><assemblies><add assembly=\"EnvDTE, Version=8.0.0.0\" /><add assembly=\"System.Xml\" /></assemblies></compilation></system.web></configuration>");
			// Dte must be created after the files exist, because it opens the solution from the
			// Solution folder.
			Dte = new Dte(Path.Combine(Root, "Solution"));
			Dsl = ((SolutionFolder)Dte.Solution).GetProject("Dsl");
			Web = ((SolutionFolder)Dte.Solution).GetProject("Web");
			Recipe = new RecipeRun(Dte, new GuidancePackage("Pkg"), Path.Combine(Root, "Package"));
		}

		public void Dispose()
		{
			// The recipe is released before the folder tree it works on is deleted.
			Recipe.Dispose();
			Directory.Delete(Root, true);
		}

		protected string Write(string name, string text)
		{
			string path = Path.Combine(Root, name);
			// Creates any missing parent folders, so a nested name like
			// "Solution/Dsl/bin/Debug/Dsl.dll" can be written directly.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		protected string Read(string name)
		{
			return File.ReadAllText(Path.Combine(Root, name));
		}

		protected ProjectItem Models
		{
			get { return Microsoft.Practices.RecipeFramework.Library.DteHelper.FindItemByName(Dsl.ProjectItems, "Models", false); }
		}

	}

	/// <summary>
	/// Each action run by the host in a recipe.
	/// </summary>
	public class ActionTests : RecipeTestBase
	{
		[Fact]
		public void AddItemFromTemplateCopiesTheTemplateUnderTheItem()
		{
			AddItemFromTemplateToProjectItemAction action = new AddItemFromTemplateToProjectItemAction();
			action.Template = "Model.tt";
			action.InputProjectItem = Models;
			Recipe.Execute(action);
			Assert.Equal("Model.tt", action.NewItem.Name);
			Assert.Equal("template", Read("Solution/Dsl/Models/Model.tt"));
		}

		[Fact]
		public void DeleteProjectItemsDeletesTheListedFilesOfTheFolder()
		{
			Recipe.SetValue("Folder", "Models");
			DeleteProjectItemsAction action = new DeleteProjectItemsAction();
			// The names are separated by semicolons. Missing.txt does not exist and is skipped
			// without failing, and $(Folder) expands to "Models".
			action.FileNames = "A.txt;B.txt;Missing.txt";
			action.FolderPath = "$(Folder)";
			action.ReferringProject = Dsl;
			Recipe.Execute(action);
			Assert.Equal(new string[] { "Keep.txt" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(Root, "Solution/Dsl/Models")), Path.GetFileName));
		}

		[Fact]
		public void DeleteProjectItemsDeletesNothingUnlessThePathIsAFolder()
		{
			DeleteProjectItemsAction action = new DeleteProjectItemsAction();
			action.FileNames = "Package.txt";
			// A path naming a file, and then a missing folder, both make the action delete nothing
			// and raise nothing.
			action.FolderPath = "Package.txt";
			action.ReferringProject = Dsl;
			Recipe.Execute(action);
			action.FolderPath = "Missing";
			Recipe.Execute(action);
			Assert.True(File.Exists(Path.Combine(Root, "Solution/Dsl/Package.txt")));
		}

		[Fact]
		public void RegisterVsPackageProjectRunsTheRegistrationToolOnTheBuiltAssembly()
		{
			string tool = Path.Combine(Root, "RegPkg.exe");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegPkg.exe"), tool);
			// The action finds the registration tool through this environment variable, which
			// points at the copy under Root.
			Environment.SetEnvironmentVariable(ToolsHelper.RegPkgVariable, tool);
			RegisterVsPackageProjectAction action = new RegisterVsPackageProjectAction();
			action.PackageProject = Dsl;
			Recipe.Execute(action);
			// No built assembly exists yet, so the tool never runs and leaves no argument record.
			Assert.False(File.Exists(Path.Combine(Root, "regpkg.args")));

			string assembly = Write("Solution/Dsl/bin/Debug/Dsl.dll", "built");
			Recipe.Execute(action);
			action.Action = RegisterAction.Unregister;
			Recipe.Execute(action);
			// One line is expected per run: /ranu to register and /ranu /unregister afterwards.
			// Removing "\r" makes the line endings irrelevant.
			Assert.Equal(string.Format("/ranu {0}\n/ranu /unregister {0}\n", assembly), Read("regpkg.args").Replace("\r", ""));
		}

		[Fact]
		public void RemoveAssembliesReferenceRemovesTheNamedReferencesOfAProjectAndAWebSite()
		{
			foreach (Project project in new Project[] { Dsl, Web })
			{
				RemoveAssembliesReferenceAction action = new RemoveAssembliesReferenceAction();
				action.FileNames = "envdte;Missing";
				action.ReferringProject = project;
				Recipe.Execute(action);
			}
			Assert.DoesNotContain("EnvDTE", Read("Solution/Dsl/Dsl.csproj"));
			Assert.Contains("System.Xml", Read("Solution/Dsl/Dsl.csproj"));
			Assert.DoesNotContain("EnvDTE", Read("Solution/Web/web.config"));
			Assert.Contains("System.Xml", Read("Solution/Web/web.config"));
		}

		/// <summary>
		/// With the mark "x": First removes only x1, Any removes all three x lines, and Last
		/// removes only x3; "keep" always stays.
		/// </summary>
		[Theory]
		[InlineData(AppendOccurance.First, "keep\r\nx2\r\nx3\r\n")]
		[InlineData(AppendOccurance.Any, "keep\r\n")]
		[InlineData(AppendOccurance.Last, "x1\r\nkeep\r\nx2\r\n")]
		public void RemoveLineFromTextFileRemovesTheMatchingLines(AppendOccurance occurance, string text)
		{
			Recipe.SetValue("Mark", "x");
			RemoveLineFromTextFileAction action = new RemoveLineFromTextFileAction();
			action.Project = Dsl;
			action.TargetFilePath = "Package.txt";
			action.SearchExpression = "$(Mark)";
			action.Occurance = occurance;
			Recipe.Execute(action);
			Assert.Equal(text, Read("Solution/Dsl/Package.txt"));
			// The file is not left open as a document after the edit.
			Assert.Null(Microsoft.Practices.RecipeFramework.Library.DteHelper.FindItemByName(Dsl.ProjectItems, "Package.txt", false).Document);
		}

		[Fact]
		public void RemoveLineFromTextFileLeavesAFileWithoutMatchOrOutsideTheProject()
		{
			RemoveLineFromTextFileAction action = new RemoveLineFromTextFileAction();
			action.Project = Dsl;
			action.TargetFilePath = "Package.txt";
			// A search with no match leaves the file as it is. Missing.txt is not in the project,
			// and the second run neither fails nor touches anything.
			action.SearchExpression = "none";
			Recipe.Execute(action);
			action.TargetFilePath = "Missing.txt";
			Recipe.Execute(action);
			Assert.Equal("x1\r\nkeep\r\nx2\r\nx3\r\n", Read("Solution/Dsl/Package.txt"));
		}

		[Fact]
		public void SetProjectItemCustomToolSetsToolAndNamespaceOfTheChild()
		{
			SetProjectItemCustomToolAction action = new SetProjectItemCustomToolAction();
			action.InputProjectItem = Models;
			action.TargetFileName = "Keep.txt";
			action.CustomTool = "Generator";
			action.CustomToolNamespace = "Dsl.Models";
			Recipe.Execute(action);
			action.CustomTool = "Other";
			// The second run changes the tool, but its null namespace leaves the earlier
			// "Dsl.Models" in place.
			action.CustomToolNamespace = null;
			Recipe.Execute(action);
			Properties properties = Microsoft.Practices.RecipeFramework.Library.DteHelper.FindItemByName(Models.ProjectItems, "Keep.txt", false).Properties;
			Assert.Equal("Other", properties.Item("CustomTool").Value);
			Assert.Equal("Dsl.Models", properties.Item("CustomToolNamespace").Value);
		}

		/// <summary>
		/// The status bar always shows the package name as a prefix. The General pane gets the same
		/// prefix, the package's own "Pkg" pane gets the bare message, and None creates no pane at
		/// all.
		/// </summary>
		[Theory]
		[InlineData(DslEditorPowerToy.Recipes.Actions.OutputWindowPane.General, "General", "Pkg: Hello Models")]
		[InlineData(DslEditorPowerToy.Recipes.Actions.OutputWindowPane.Package, "Pkg", "Hello Models")]
		[InlineData(DslEditorPowerToy.Recipes.Actions.OutputWindowPane.None, "None", null)]
		public void WriteTraceWritesTheStatusBarAndThePane(DslEditorPowerToy.Recipes.Actions.OutputWindowPane pane, string paneName, string paneText)
		{
			Recipe.SetValue("Folder", "Models");
			WriteTraceAction action = new WriteTraceAction();
			action.Message = "Hello $(Folder)";
			action.Pane = pane;
			Recipe.Execute(action);
			Assert.Equal("Pkg: Hello Models", Dte.StatusBar.Text);
			OutputPane output = Dte.GetOutputPane(paneName);
			// A missing pane reads as null. Trim removes the line break that comes after the
			// written text.
			Assert.Equal(paneText, (null == output) ? null : output.Text.Trim());
		}

		[Fact]
		public void ExecuteForgetsTheGatheredDataOnlyWhenNoneIsLeft()
		{
			WriteTraceAction action = new WriteTraceAction();
			action.Message = "m";
			RecipeGatheringServiceData data = new RecipeGatheringServiceData();
			data.Any = new XmlDocument().CreateElement("Arguments");
			Recipe.CurrentRecipe.GatheringServiceData = data;
			// While Any still holds arguments, Execute keeps the gathered data; once Any is null,
			// the next run clears it.
			Recipe.Execute(action);
			Assert.Same(data, Recipe.CurrentRecipe.GatheringServiceData);
			data.Any = null;
			Recipe.Execute(action);
			Assert.Null(Recipe.CurrentRecipe.GatheringServiceData);
		}

		/// <summary>
		/// An unset or empty input raises ArgumentOutOfRangeException and a null one raises
		/// ArgumentNullException, each naming the property. Package.txt stays unchanged, so the
		/// line removal is refused before the file is written.
		/// </summary>
		[Fact]
		public void EachActionRefusesAMissingOrEmptyInput()
		{
			Refused<ArgumentOutOfRangeException>("Template", new AddItemFromTemplateToProjectItemAction());
			AddItemFromTemplateToProjectItemAction add = new AddItemFromTemplateToProjectItemAction();
			add.Template = "Model.tt";
			Refused<ArgumentNullException>("InputProjectItem", add);
			DeleteProjectItemsAction delete = new DeleteProjectItemsAction();
			delete.FileNames = "A.txt";
			Refused<ArgumentOutOfRangeException>("FolderPath", delete);
			delete.FolderPath = "Models";
			Refused<ArgumentNullException>("ReferringProject", delete);
			Refused<ArgumentNullException>("PackageProject", new RegisterVsPackageProjectAction());
			RemoveAssembliesReferenceAction references = new RemoveAssembliesReferenceAction();
			references.FileNames = null;
			Refused<ArgumentNullException>("FileNames", references);
			RemoveLineFromTextFileAction removeLine = new RemoveLineFromTextFileAction();
			removeLine.Project = Dsl;
			removeLine.TargetFilePath = "Package.txt";
			Refused<ArgumentOutOfRangeException>("SearchExpression", removeLine);
			SetProjectItemCustomToolAction customTool = new SetProjectItemCustomToolAction();
			customTool.InputProjectItem = Models;
			customTool.TargetFileName = "Keep.txt";
			Refused<ArgumentOutOfRangeException>("CustomTool", customTool);
			Refused<ArgumentOutOfRangeException>("Message", new WriteTraceAction());
			Assert.Equal("x1\r\nkeep\r\nx2\r\nx3\r\n", Read("Solution/Dsl/Package.txt"));
		}

		void Refused<T>(string input, ConfigurableAction action) where T : ArgumentException
		{
			// Assert.Throws needs exactly type T, not a subclass, and the parameter name must
			// equal the input's property name.
			Assert.Equal(input, Assert.Throws<T>(delegate { Recipe.Execute(action); }).ParamName);
		}
	}
}
