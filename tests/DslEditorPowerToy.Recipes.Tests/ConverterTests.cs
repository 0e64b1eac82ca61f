/*
 * Asks the recipes host to run converters and a value provider, reusing the solution tree of
 * RecipeTestBase. Attributes builds the configuration dictionary from alternating name and value
 * arguments. Recipe.IsValid configures a converter with those attributes and then checks one
 * value. Recipe.AddProvider attaches a value provider to a recipe value that depends on other
 * recipe values.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using DslEditorPowerToy.Recipes.Converters;
using DslEditorPowerToy.Recipes.ValueProviders;
using Xunit;

namespace DslEditorPowerToy.Recipes.Tests
{
	/// <summary>
	/// The converters and the value provider, configured and asked by the host in a recipe.
	/// </summary>
	public class ConverterTests : RecipeTestBase
	{
		static StringDictionary Attributes(params string[] namesAndValues)
		{
			StringDictionary attributes = new StringDictionary();
			// Takes the arguments two at a time: the even positions are names and the following
			// odd positions are values.
			for (int i = 0; i < namesAndValues.Length; i += 2)
				attributes[namesAndValues[i]] = namesAndValues[i + 1];
			return attributes;
		}

		/// <summary>
		/// Relative paths with backslashes are accepted, and so is the empty path. A leading or
		/// trailing backslash, a ".." step and a forward slash are rejected.
		/// </summary>
		[Theory]
		[InlineData("Models", true)]
		[InlineData("Models\\Generated_1", true)]
		[InlineData("", true)]
		[InlineData("\\Models", false)]
		[InlineData("Models\\", false)]
		[InlineData("..\\Models", false)]
		[InlineData("Models/Generated", false)]
		public void RelativeFolderPathConverterTakesRelativeFolderPaths(string path, bool valid)
		{
			Assert.Equal(valid, Recipe.IsValid(new RelativeFolderPathConverter(), Attributes(), path));
		}

		/// <summary>
		/// Without ItemType, both a folder and a file are accepted. "folder" matches whatever its
		/// letter case, Folder rejects a file, and File rejects a name that is not there.
		/// </summary>
		[Theory]
		[InlineData(null, "Models", true)]
		[InlineData(null, "Keep.txt", true)]
		[InlineData("folder", "Models", true)]
		[InlineData("Folder", "Keep.txt", false)]
		[InlineData("File", "Keep.txt", true)]
		[InlineData("File", "Missing.txt", false)]
		public void ProjectItemExistsConverterFindsItemsOfTheType(string itemType, string name, bool valid)
		{
			// ProjectArgument names the recipe value that holds the project to search.
			Recipe.SetValue("Project", Dsl);
			StringDictionary attributes = Attributes("ProjectArgument", "Project");
			if (null != itemType)
				attributes["ItemType"] = itemType;
			Assert.Equal(valid, Recipe.IsValid(new ProjectItemExistsConverter(), attributes, name));
		}

		[Fact]
		public void ProjectItemExistsConverterNeedsTheProject()
		{
			// With no project value set, the item is not found. Leaving out ProjectArgument throws
			// with that parameter name, and an unknown ItemType such as "Class" throws
			// ArgumentException.
			Assert.False(Recipe.IsValid(new ProjectItemExistsConverter(), Attributes("ProjectArgument", "Project"), "Models"));
			Assert.Equal("ProjectArgument", Assert.Throws<ArgumentNullException>(delegate { Recipe.IsValid(new ProjectItemExistsConverter(), Attributes(), "Models"); }).ParamName);
			Assert.Throws<ArgumentException>(delegate { Recipe.IsValid(new ProjectItemExistsConverter(), Attributes("ProjectArgument", "Project", "ItemType", "Class"), "Models"); });
		}

		[Fact]
		public void PhysicalProjectFolderPathFollowsTheProjectAndFolderArguments()
		{
			// The value stays null until the project is known. It then follows the project's
			// folder, and with "Models" set, that subfolder.
			Recipe.AddProvider("Path", new PhysicalProjectFolderPathValueProvider(), Attributes("ProjectArgument", "Project", "FolderArgument", "Folder"));
			Assert.Null(Recipe.GetValue("Path"));
			Recipe.SetValue("Project", Dsl);
			Assert.Equal(Path.Combine(Root, "Solution/Dsl"), Recipe.GetValue("Path"));
			Recipe.SetValue("Folder", "Models");
			Assert.Equal(Path.Combine(Root, "Solution/Dsl/Models"), Recipe.GetValue("Path"));
		}

		[Fact]
		public void PhysicalProjectFolderPathKeepsAValueSetBeforeTheRecipeAndNeedsBothArguments()
		{
			Recipe.SetValue("Project", Dsl);
			Recipe.SetValue("Path", "chosen");
			// The provider is added after "chosen" was set, and it does not overwrite it.
			Recipe.AddProvider("Path", new PhysicalProjectFolderPathValueProvider(), Attributes("ProjectArgument", "Project", "FolderArgument", "Folder"));
			Assert.Equal("chosen", Recipe.GetValue("Path"));
			// Configure also requires FolderArgument; leaving it out throws with that parameter
			// name.
			Assert.Equal("FolderArgument", Assert.Throws<ArgumentNullException>(delegate { new PhysicalProjectFolderPathValueProvider().Configure(Attributes("ProjectArgument", "Project")); }).ParamName);
		}
	}
}
