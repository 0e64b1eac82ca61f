/*
 * Runs the recipes library outside the guidance automation host. Run writes a package folder, a
 * solution with Dsl and Web projects and a copy of the registration tool under a temporary root,
 * opens the solution through Dte, and passes each action, converter and value provider through one
 * RecipeRun. The arguments in that RecipeRun are shared, so each step builds on earlier ones:
 * ModelFolder feeds the $(ModelFolder) texts, and the Model.tt added by one action is the next
 * one's target. Main deletes the root even when Run throws.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using DslEditorPowerToy.Recipes.Actions;
using DslEditorPowerToy.Recipes.Converters;
using DslEditorPowerToy.Recipes.ValueProviders;
using DslEditorPowerToy.VisualStudio;
using EnvDTE;
using Microsoft.Practices.RecipeFramework.Configuration;
using VisualStudio.Dte;

namespace RecipesHost
{
	/// <summary>
	/// Plays the guidance automation host: makes a guidance package folder and a small solution folder
	/// in a temporary folder, builds the Visual Studio stand-in over the solution, then runs each action,
	/// converter and value provider of the recipes library in a recipe and prints what changed.
	/// Usage: RecipesHost.exe
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string root = Path.Combine(Path.GetTempPath(), "RecipesHost-" + Guid.NewGuid().ToString("N"));
			try
			{
				Run(root);
			}
			finally
			{
				Directory.Delete(root, true);
			}
			return 0;
		}

		static void Run(string root)
		{
			// Write returns the full path, root/Package/Templates/Model.tt; two GetDirectoryName
			// calls later turn it into root/Package, the folder RecipeRun gives its
			// TypeResolutionService.
			string package = Write(root, "Package/Templates/Model.tt", "<#@ template language=\"C#\" #>\n");
			string solution = Path.Combine(root, "Solution");
			// Dsl.csproj holds two Reference elements and web.config two add elements, and one of
			// each names System.Web.Extensions, so the counts printed after
			// RemoveAssembliesReference start from 2 and 2.
			Write(solution, "Dsl/Dsl.csproj", "<Project>\n  <ItemGroup>\n    <Reference Include=\"System.Web.Extensions, Version=3.5.0.0\" />\n    <Reference Include=\"System.Xml\" />\n  </ItemGroup>\n</Project>\n");
			// Old1 and Old2 are the delete targets; Keep.txt is kept for the Folder converter
			// check on a non-folder.
			Write(solution, "Dsl/Models/Old1.txt", "old");
			Write(solution, "Dsl/Models/Old2.txt", "old");
			Write(solution, "Dsl/Models/Keep.txt", "keep");
			// Two of the four lines contain Obsolete, the search expression used below.
			Write(solution, "Dsl/Package.txt", "Line A\nObsolete B\nLine C\nObsolete D\n");
			Write(solution, "Dsl/bin/Debug/Dsl.dll", "built");
			Write(solution, "Web/web.config", "<configuration><system.web><compilation><assemblies>\n<add assembly=\"System.Web.Extensions, Version=3.5.0.0\" />\n<add assembly=\"System.Design\" />\n</assemblies></compilation></system.web></configuration>\n");
			string tools = Path.Combine(root, "Tools");
			Directory.CreateDirectory(tools);
			// The tool is found through the environment variable named by
			// ToolsHelper.RegPkgVariable; regpkg.args is later read from this same Tools folder.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegPkg.exe"), Path.Combine(tools, "RegPkg.exe"));
			Environment.SetEnvironmentVariable(ToolsHelper.RegPkgVariable, Path.Combine(tools, "RegPkg.exe"));

			Dte dte = new Dte(solution);
			Project dsl = ((SolutionFolder)dte.Solution).GetProject("Dsl");
			Project web = ((SolutionFolder)dte.Solution).GetProject("Web");
			// Item returns null when nothing matches, so a missing Models folder would fail at the
			// first use of models.
			ProjectItem models = Item(dsl.ProjectItems, "Models");
			RecipeRun recipe = new RecipeRun(dte, new GuidancePackage("DSL Editor PowerToy"), Path.GetDirectoryName(Path.GetDirectoryName(package)));
			// Set before any action runs, since the trace message and the delete folder path refer
			// to $(ModelFolder).
			recipe.SetValue("ModelFolder", "Models");
			Console.WriteLine("Solution folder {0}: projects Dsl and Web", solution);

			WriteTraceAction trace = new WriteTraceAction();
			trace.Message = "Unfolding $(ModelFolder)";
			trace.Pane = DslEditorPowerToy.Recipes.Actions.OutputWindowPane.Package;
			recipe.Execute(trace);
			Console.WriteLine("WriteTrace: status bar \"{0}\", pane \"{1}\": {2}", dte.StatusBar.Text, "DSL Editor PowerToy", dte.GetOutputPane("DSL Editor PowerToy").Text.Trim());

			AddItemFromTemplateToProjectItemAction add = new AddItemFromTemplateToProjectItemAction();
			add.Template = "Model.tt";
			add.InputProjectItem = models;
			recipe.Execute(add);
			Console.WriteLine("AddItemFromTemplateToProjectItem: NewItem {0}; Models holds {1}", add.NewItem.Name, Names(models.ProjectItems));

			SetProjectItemCustomToolAction customTool = new SetProjectItemCustomToolAction();
			customTool.InputProjectItem = models;
			customTool.TargetFileName = "Model.tt";
			customTool.CustomTool = "TextTemplatingFileGenerator";
			customTool.CustomToolNamespace = "Dsl.Models";
			recipe.Execute(customTool);
			// Looks up Model.tt, the item the add step created, to read back the two properties
			// just set.
			Properties properties = Item(models.ProjectItems, "Model.tt").Properties;
			Console.WriteLine("SetProjectItemCustomTool: Model.tt CustomTool {0}, CustomToolNamespace {1}", properties.Item("CustomTool").Value, properties.Item("CustomToolNamespace").Value);

			DeleteProjectItemsAction delete = new DeleteProjectItemsAction();
			delete.FileNames = "Old1.txt;Old2.txt";
			delete.FolderPath = "$(ModelFolder)";
			delete.ReferringProject = dsl;
			recipe.Execute(delete);
			Console.WriteLine("DeleteProjectItems: Models holds {0}", Names(models.ProjectItems));

			RemoveLineFromTextFileAction removeLine = new RemoveLineFromTextFileAction();
			removeLine.Project = dsl;
			removeLine.TargetFilePath = "Package.txt";
			removeLine.SearchExpression = "Obsolete";
			recipe.Execute(removeLine);
			// Newlines are printed as | so the file shows on one line.
			Console.WriteLine("RemoveLineFromTextFile (Any): Package.txt now \"{0}\"", File.ReadAllText(Path.Combine(solution, "Dsl/Package.txt")).Replace("\n", "|"));

			foreach (Project project in new Project[] { dsl, web })
			{
				// A new action for each project, since Dsl keeps the reference in its project file
				// and Web in web.config.
				RemoveAssembliesReferenceAction references = new RemoveAssembliesReferenceAction();
				references.FileNames = "System.Web.Extensions";
				references.ReferringProject = project;
				recipe.Execute(references);
			}
			Console.WriteLine("RemoveAssembliesReference: Dsl.csproj references {0}; web.config assemblies {1}",
				Count(Path.Combine(solution, "Dsl/Dsl.csproj"), "<Reference "), Count(Path.Combine(solution, "Web/web.config"), "<add "));

			// Register, then Unregister, each through a new action on the same project.
			foreach (RegisterAction action in new RegisterAction[] { RegisterAction.Register, RegisterAction.Unregister })
			{
				RegisterVsPackageProjectAction register = new RegisterVsPackageProjectAction();
				register.PackageProject = dsl;
				register.Action = action;
				recipe.Execute(register);
			}
			Console.WriteLine("RegisterVsPackageProject: the registration tool was run with\n  {0}", File.ReadAllText(Path.Combine(tools, "regpkg.args")).Trim().Replace("\n", "\n  "));

			RelativeFolderPathConverter relative = new RelativeFolderPathConverter();
			Console.WriteLine("RelativeFolderPathConverter: Models\\Generated {0}, ..\\Models {1}",
				recipe.IsValid(relative, new StringDictionary(), "Models\\Generated"), recipe.IsValid(relative, new StringDictionary(), "..\\Models"));

			StringDictionary attributes = new StringDictionary();
			// The attributes name the arguments to read: ProjectArgument points at Project and
			// FolderArgument at ModelFolder. The same dictionary, with ItemType still in it, is
			// later handed to the provider.
			attributes["ProjectArgument"] = "Project";
			attributes["FolderArgument"] = "ModelFolder";
			recipe.SetValue("Project", dsl);
			attributes["ItemType"] = "Folder";
			ProjectItemExistsConverter exists = new ProjectItemExistsConverter();
			Console.WriteLine("ProjectItemExistsConverter (Folder): Models {0}, Keep.txt {1}",
				recipe.IsValid(exists, attributes, "Models"), recipe.IsValid(exists, attributes, "Keep.txt"));

			// ModelFolder is removed first so the provider starts with no folder; the later
			// SetValue passes the change to the provider's OnArgumentChanged, which may update
			// ModelPath.
			recipe.Remove("ModelFolder");
			recipe.AddProvider("ModelPath", new PhysicalProjectFolderPathValueProvider(), attributes);
			Console.WriteLine("PhysicalProjectFolderPathValueProvider: with no ModelFolder, ModelPath {0}", recipe.GetValue("ModelPath"));
			recipe.SetValue("ModelFolder", "Generated");
			Console.WriteLine("  after ModelFolder = Generated: ModelPath {0}", recipe.GetValue("ModelPath"));
		}

		static string Write(string folder, string name, string text)
		{
			string path = Path.Combine(folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		static ProjectItem Item(ProjectItems items, string name)
		{
			// Returns the first item whose name matches exactly, case included, or null when none
			// does.
			foreach (ProjectItem item in items)
			{
				if (name == item.Name)
					return item;
			}
			return null;
		}

		static string Names(ProjectItems items)
		{
			// Names are separated by spaces; the result is empty when there are no items.
			string names = string.Empty;
			foreach (ProjectItem item in items)
				names += " " + item.Name;
			return names.Trim();
		}

		static int Count(string file, string text)
		{
			// Splitting on the text yields one piece more than its occurrences: a file with two
			// "<add " splits into 3 pieces, giving 2, and a file without it gives 0.
			return File.ReadAllText(file).Split(new string[] { text }, StringSplitOptions.None).Length - 1;
		}
	}
}
