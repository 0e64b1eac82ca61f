/*
 * Runs the recipe installer through the install host's Main against a fresh temporary folder,
 * checks the registration file it writes, then uninstalls and checks that no files remain; Dispose
 * deletes the folder afterwards.
 */
using System;
using System.IO;
using System.Xml;
using DslEditorPowerToy.Recipes.Configuration.Installers;
using Xunit;

namespace DslEditorPowerToy.Recipes.Tests
{
	/// <summary>
	/// RecipeInstallerClass run by the install host example, as a setup would run it.
	/// </summary>
	public class InstallerTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own unique folder.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(_folder))
				Directory.Delete(_folder, true);
		}

		[Fact]
		public void RecipeInstallerRegistersThePackageAndUninstallRemovesIt()
		{
			string assembly = typeof(RecipeInstallerClass).Assembly.Location;
			// Exit code 0 means success, and PackagesFolder sets where the registration file is
			// written.
			Assert.Equal(0, InstallHost.Program.Main(new string[] { assembly, "PackagesFolder=" + _folder }));
			XmlDocument registration = new XmlDocument();
			registration.Load(Path.Combine(_folder, "DslEditorPowerToy.Recipes.xml"));
			Assert.Equal("DSL Editor PowerToy", registration.DocumentElement.GetAttribute("Caption"));
			// BasePath must be the directory that holds the installer assembly.
			Assert.Equal(Path.GetDirectoryName(assembly), registration.DocumentElement.GetAttribute("BasePath"));

			// The uninstall uses the same folder, which must still exist, because GetFiles throws
			// on a missing directory.
			Assert.Equal(0, InstallHost.Program.Main(new string[] { assembly, "/u", "PackagesFolder=" + _folder }));
			Assert.Empty(Directory.GetFiles(_folder));
		}
	}
}
