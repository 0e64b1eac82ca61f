// Stand-in for Visual Studio's project items: the files and folders of a project folder on disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace VisualStudio.Dte
{
	/// <summary>
	/// The items of a folder: its subfolders and files, by name, except the project file and the build
	/// folders bin and obj, as read from disk each time.
	/// </summary>
	public class FolderItems : ProjectItems
	{
		DiskProject _project;
		string _folder;

		public FolderItems(DiskProject project, string folder)
		{
			_project = project;
			_folder = folder;
		}

		public IEnumerator GetEnumerator()
		{
			List<ProjectItem> items = new List<ProjectItem>();
			// Unlike Visual Studio, which lists the items the project file includes, this lists
			// whatever is on disk at each enumeration, sorted ordinally by name; bin and obj are
			// left out only in the project's own folder, so a subfolder named bin deeper down is
			// listed.
			foreach (string folder in Directory.GetDirectories(_folder))
			{
				if (_project.Folder != _folder || ("bin" != Path.GetFileName(folder) && "obj" != Path.GetFileName(folder)))
					items.Add(new DiskItem(_project, folder, true));
			}
			foreach (string file in Directory.GetFiles(_folder))
			{
				if (file != _project.FileName)
					items.Add(new DiskItem(_project, file, false));
			}
			items.Sort(delegate(ProjectItem x, ProjectItem y) { return string.CompareOrdinal(x.Name, y.Name); });
			return items.GetEnumerator();
		}

		/// <summary>
		/// Copies the file into the folder; an existing file of that name is an error.
		/// </summary>
		public ProjectItem AddFromFileCopy(string FilePath)
		{
			string path = Path.Combine(_folder, Path.GetFileName(FilePath));
			File.Copy(FilePath, path);
			return new DiskItem(_project, path, false);
		}

		#region Members no job reaches

		public object Parent { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public string Kind { get { throw new NotImplementedException(); } }
		public Project ContainingProject { get { throw new NotImplementedException(); } }
		public ProjectItem Item(object index) { throw new NotImplementedException(); }
		public ProjectItem AddFromFile(string FileName) { throw new NotImplementedException(); }
		public ProjectItem AddFromTemplate(string FileName, string Name) { throw new NotImplementedException(); }
		public ProjectItem AddFromDirectory(string Directory) { throw new NotImplementedException(); }
		public ProjectItem AddFolder(string Name, string Kind) { throw new NotImplementedException(); }

		#endregion
	}

	public class DiskItem : ProjectItem
	{
		DiskProject _project;
		string _path;
		bool _folder;

		public DiskItem(DiskProject project, string path, bool folder)
		{
			_project = project;
			_path = path;
			_folder = folder;
		}

		public string Name
		{
			get { return Path.GetFileName(_path); }
			// Renaming throws NotImplementedException here, while Visual Studio renames the item.
			set { throw new NotImplementedException(); }
		}

		public string Kind
		{
			get { return _folder ? Constants.vsProjectItemKindPhysicalFolder : Constants.vsProjectItemKindPhysicalFile; }
		}

		/// <summary>
		/// A folder's items; a file has none.
		/// </summary>
		public ProjectItems ProjectItems
		{
			get { return _folder ? new FolderItems(_project, _path) : null; }
		}

		public Properties Properties { get { return _project.GetItemProperties(_path, _folder); } }

		/// <summary>
		/// The document of the file while it is open, else null.
		/// </summary>
		public Document Document { get { return _project.GetDocument(_path); } }

		/// <summary>
		/// Opens the file's document; the stand-in has no windows, so none is returned.
		/// </summary>
		public Window Open(string ViewKind)
		{
			_project.OpenDocument(_path);
			return null;
		}

		/// <summary>
		/// Deletes the file, or the folder with all it holds, from disk.
		/// </summary>
		public void Delete()
		{
			if (_folder)
				Directory.Delete(_path, true);
			else
				File.Delete(_path);
		}

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException; in Visual Studio, FileCount and get_FileNames give
		/// the item's files, ContainingProject its project, Remove takes it out of the project
		/// without deleting it, and Save writes it.
		/// </summary>
		public bool IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string get_FileNames(short index) { throw new NotImplementedException(); }
		public short FileCount { get { throw new NotImplementedException(); } }
		public ProjectItems Collection { get { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public bool get_IsOpen(string ViewKind) { throw new NotImplementedException(); }
		public object Object { get { throw new NotImplementedException(); } }
		public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		public object ExtenderNames { get { throw new NotImplementedException(); } }
		public string ExtenderCATID { get { throw new NotImplementedException(); } }
		public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public ConfigurationManager ConfigurationManager { get { throw new NotImplementedException(); } }
		public FileCodeModel FileCodeModel { get { throw new NotImplementedException(); } }
		public Project SubProject { get { throw new NotImplementedException(); } }
		public Project ContainingProject { get { throw new NotImplementedException(); } }
		public bool SaveAs(string NewFileName) { throw new NotImplementedException(); }
		public void Remove() { throw new NotImplementedException(); }
		public void ExpandView() { throw new NotImplementedException(); }
		public void Save(string FileName) { throw new NotImplementedException(); }

		#endregion
	}

	/// <summary>
	/// Named properties; asking for a name it does not hold is an error.
	/// </summary>
	public class PropertyBag : Properties
	{
		Dictionary<string, Property> _properties = new Dictionary<string, Property>();

		public PropertyBag Add(string name, object value)
		{
			_properties[name] = new NamedProperty(name, value);
			return this;
		}

		public Property Item(object index)
		{
			Property property;
			// The index is cast to string, so an integer index throws InvalidCastException here,
			// whereas Visual Studio's Properties.Item also accepts a 1-based index.
			if (!_properties.TryGetValue((string)index, out property))
				throw new ArgumentException("No property " + index, "index");
			return property;
		}

		#region Members no job reaches

		/// <summary>
		/// Count and GetEnumerator throw here, so the properties can't be counted or listed as they
		/// can in Visual Studio.
		/// </summary>
		public object Application { get { throw new NotImplementedException(); } }
		public object Parent { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }

		#endregion
	}

	public class NamedProperty : Property
	{
		string _name;
		object _value;

		public NamedProperty(string name, object value)
		{
			_name = name;
			_value = value;
		}

		public string Name { get { return _name; } }

		public object Value { get { return _value; } set { _value = value; } }

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException, so reading and setting Value is all that works; in
		/// Visual Studio, Parent and Collection give the Properties holding the property.
		/// </summary>
		public object get_IndexedValue(object Index1, object Index2, object Index3, object Index4) { throw new NotImplementedException(); }
		public void set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object value) { throw new NotImplementedException(); }
		public short NumIndices { get { throw new NotImplementedException(); } }
		public object Application { get { throw new NotImplementedException(); } }
		public Properties Parent { get { throw new NotImplementedException(); } }
		public Properties Collection { get { throw new NotImplementedException(); } }
		public object Object { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public void let_Value(object lppvReturn) { throw new NotImplementedException(); }

		#endregion
	}
}
