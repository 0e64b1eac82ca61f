// Stand-in for the guidance automation framework's setup installer, which registers a guidance package with the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Xml;

namespace Microsoft.Practices.RecipeFramework
{
	/// <summary>
	/// Registers the guidance packages whose manifests (XML files with a GuidancePackage root) sit beside
	/// the installer's assembly: each is copied, with its folder as BasePath, to Name.xml in the folder
	/// the host reads its packages from. That folder is the PackagesFolder parameter of the install
	/// context, else GuidancePackages under the local application data folder. Uninstall removes them.
	/// </summary>
	[RunInstaller(true)]
	public class ManifestInstaller : Installer
	{
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			string folder = GetPackagesFolder();
			Directory.CreateDirectory(folder);
			foreach (XmlDocument manifest in LoadManifests())
			{
				string registration = GetRegistrationPath(folder, manifest);
				manifest.Save(registration);
				Context.LogMessage("Registered " + registration);
			}
		}

		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);
			string folder = GetPackagesFolder();
			foreach (XmlDocument manifest in LoadManifests())
			{
				string registration = GetRegistrationPath(folder, manifest);
				File.Delete(registration);
				Context.LogMessage("Unregistered " + registration);
			}
		}

		string GetPackagesFolder()
		{
			string folder = Context.Parameters["PackagesFolder"];
			if (string.IsNullOrEmpty(folder))
				folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuidancePackages");
			return folder;
		}

		static string GetRegistrationPath(string folder, XmlDocument manifest)
		{
			return Path.Combine(folder, manifest.DocumentElement.GetAttribute("Name") + ".xml");
		}

		List<XmlDocument> LoadManifests()
		{
			List<XmlDocument> manifests = new List<XmlDocument>();
			string basePath = Path.GetDirectoryName(GetType().Assembly.Location);
			foreach (string file in Directory.GetFiles(basePath, "*.xml"))
			{
				XmlDocument manifest = new XmlDocument();
				manifest.Load(file);
				if ("GuidancePackage" != manifest.DocumentElement.LocalName)
					continue;
				manifest.DocumentElement.SetAttribute("BasePath", basePath);
				manifests.Add(manifest);
			}
			return manifests;
		}
	}
}
