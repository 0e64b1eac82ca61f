// Stand-in for Visual Studio's projects: a project file's folder, or a web site's folder, on disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace VisualStudio.Dte
{
	/// <summary>
	/// A project over its folder: its items are the files and folders there (see <see cref="FolderItems"/>),
	/// its Object the VSProject of the project file's references, or for a web site the VSWebSite of
	/// its web.config. It builds, like a new class library, Name.dll into bin/Debug.
	/// </summary>
	public class DiskProject : Project
	{
		string _fileName;
		bool _webSite;
		PropertyBag _properties;
		ProjectConfiguration _configuration;
		Dictionary<string, PropertyBag> _itemProperties = new Dictionary<string, PropertyBag>();
		Dictionary<string, OpenDocument> _documents = new Dictionary<string, OpenDocument>();

		/// <param name="fileName">The project file, or for a web site its folder ending with a separator</param>
		public DiskProject(string fileName, bool webSite)
		{
			_fileName = fileName;
			_webSite = webSite;
			// OutputFileName is always the project's name plus .dll here, whereas Visual Studio
			// takes it from the project's assembly name and output type.
			_properties = new PropertyBag().Add("FullPath", Folder + Path.DirectorySeparatorChar).Add("OutputFileName", Name + ".dll");
			if (!webSite)
				_configuration = new ProjectConfiguration(new PropertyBag().Add("OutputPath", Path.Combine("bin", "Debug") + Path.DirectorySeparatorChar));
		}

		internal string Folder
		{
			get { return Path.GetDirectoryName(_fileName); }
		}

		public string Name
		{
			get { return _webSite ? Path.GetFileName(Folder) : Path.GetFileNameWithoutExtension(_fileName); }
			// Renaming throws NotImplementedException here, while Visual Studio's Project renames
			// the project.
			set { throw new NotImplementedException(); }
		}

		public string FileName { get { return _fileName; } }

		public ProjectItems ProjectItems { get { return new FolderItems(this, Folder); } }

		public object Object
		{
			get
			{
				if (_webSite)
					return new WebSite(Path.Combine(Folder, "web.config"));
				return new LangProject(_fileName);
			}
		}

		public Properties Properties { get { return _properties; } }

		/// <summary>
		/// A web site has no configurations.
		/// </summary>
		public ConfigurationManager ConfigurationManager { get { return _configuration; } }

		/// <summary>
		/// The properties of the item at the path: FullPath, and for a file CustomTool and CustomToolNamespace.
		/// </summary>
		internal PropertyBag GetItemProperties(string path, bool folder)
		{
			PropertyBag properties;
			if (!_itemProperties.TryGetValue(path, out properties))
			{
				properties = new PropertyBag().Add("FullPath", path);
				if (!folder)
					properties.Add("CustomTool", string.Empty).Add("CustomToolNamespace", string.Empty);
				_itemProperties[path] = properties;
			}
			return properties;
		}

		internal void OpenDocument(string path)
		{
			if (!_documents.ContainsKey(path))
				_documents[path] = new OpenDocument(this, path);
		}

		/// <summary>
		/// The open document of the file at the path, or null.
		/// </summary>
		internal OpenDocument GetDocument(string path)
		{
			OpenDocument document;
			_documents.TryGetValue(path, out document);
			return document;
		}

		internal void CloseDocument(string path)
		{
			_documents.Remove(path);
		}

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException, where Visual Studio's Project returns the value or
		/// acts, so saving, deleting or reading the project's code model fails here.
		/// </summary>
		public bool IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Projects Collection { get { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public string Kind { get { throw new NotImplementedException(); } }
		public string UniqueName { get { throw new NotImplementedException(); } }
		public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		public object ExtenderNames { get { throw new NotImplementedException(); } }
		public string ExtenderCATID { get { throw new NotImplementedException(); } }
		public string FullName { get { throw new NotImplementedException(); } }
		public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Globals Globals { get { throw new NotImplementedException(); } }
		public ProjectItem ParentProjectItem { get { throw new NotImplementedException(); } }
		public CodeModel CodeModel { get { throw new NotImplementedException(); } }
		public void SaveAs(string NewFileName) { throw new NotImplementedException(); }
		public void Save(string FileName) { throw new NotImplementedException(); }
		public void Delete() { throw new NotImplementedException(); }

		#endregion
	}

	/// <summary>
	/// The configuration manager of a project, which holds the one active configuration.
	/// </summary>
	public class ProjectConfiguration : ConfigurationManager, Configuration
	{
		PropertyBag _properties;

		public ProjectConfiguration(PropertyBag properties)
		{
			_properties = properties;
		}

		public Configuration ActiveConfiguration { get { return this; } }

		public Properties Properties { get { return _properties; } }

		#region Members no job reaches

		/// <summary>
		/// These throw, so only the active configuration can be reached; in Visual Studio,
		/// ConfigurationName and PlatformName name it and Item picks one configuration.
		/// </summary>
		public object Parent { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public object ConfigurationRowNames { get { throw new NotImplementedException(); } }
		public object PlatformNames { get { throw new NotImplementedException(); } }
		public object SupportedPlatforms { get { throw new NotImplementedException(); } }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
		public Configuration Item(object index, string Platform) { throw new NotImplementedException(); }
		public Configurations ConfigurationRow(string Name) { throw new NotImplementedException(); }
		public Configurations AddConfigurationRow(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
		public void DeleteConfigurationRow(string Name) { throw new NotImplementedException(); }
		public Configurations Platform(string Name) { throw new NotImplementedException(); }
		public Configurations AddPlatform(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
		public void DeletePlatform(string Name) { throw new NotImplementedException(); }
		public ConfigurationManager Collection { get { throw new NotImplementedException(); } }
		public string ConfigurationName { get { throw new NotImplementedException(); } }
		public string PlatformName { get { throw new NotImplementedException(); } }
		public vsConfigurationType Type { get { throw new NotImplementedException(); } }
		public object Owner { get { throw new NotImplementedException(); } }
		public bool IsBuildable { get { throw new NotImplementedException(); } }
		public bool IsRunable { get { throw new NotImplementedException(); } }
		public bool IsDeployable { get { throw new NotImplementedException(); } }
		public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		public object ExtenderNames { get { throw new NotImplementedException(); } }
		public string ExtenderCATID { get { throw new NotImplementedException(); } }
		public OutputGroups OutputGroups { get { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public object Object { get { throw new NotImplementedException(); } }

		#endregion
	}
}
