// Stand-in for Visual Studio's solution: a folder whose subfolders are its projects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace VisualStudio.Dte
{
	/// <summary>
	/// A solution folder: each subfolder with a .csproj file is a project, each subfolder with a
	/// web.config and no project file is a web site.
	/// </summary>
	public class SolutionFolder : Solution, Projects
	{
		List<Project> _projects = new List<Project>();

		public SolutionFolder(string folder)
		{
			foreach (string projectFolder in Directory.GetDirectories(folder))
			{
				string[] projectFiles = Directory.GetFiles(projectFolder, "*.csproj");
				if (0 != projectFiles.Length)
					_projects.Add(new DiskProject(projectFiles[0], false));
				else if (File.Exists(Path.Combine(projectFolder, "web.config")))
					_projects.Add(new DiskProject(projectFolder + Path.DirectorySeparatorChar, true));
			}
		}

		public Projects Projects { get { return this; } }

		public IEnumerator GetEnumerator()
		{
			return _projects.GetEnumerator();
		}

		/// <summary>
		/// The project of that name, or null.
		/// </summary>
		public DiskProject GetProject(string name)
		{
			return (DiskProject)_projects.Find(delegate(Project project) { return name == project.Name; });
		}

		#region Members no job reaches

		/// <summary>
		/// All members in this region throw in this stub, unlike EnvDTE, where Count and Item give
		/// the number of projects and a project by index or name.
		/// </summary>
		public DTE DTE { get { throw new NotImplementedException(); } }
		public DTE Parent { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public string FileName { get { throw new NotImplementedException(); } }
		public Properties Properties { get { throw new NotImplementedException(); } }
		public bool IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string get_TemplatePath(string ProjectType) { throw new NotImplementedException(); }
		public string FullName { get { throw new NotImplementedException(); } }
		public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Globals Globals { get { throw new NotImplementedException(); } }
		public AddIns AddIns { get { throw new NotImplementedException(); } }
		public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		public object ExtenderNames { get { throw new NotImplementedException(); } }
		public string ExtenderCATID { get { throw new NotImplementedException(); } }
		public bool IsOpen { get { throw new NotImplementedException(); } }
		public SolutionBuild SolutionBuild { get { throw new NotImplementedException(); } }
		public Project Item(object index) { throw new NotImplementedException(); }
		public void SaveAs(string FileName) { throw new NotImplementedException(); }
		public Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive) { throw new NotImplementedException(); }
		public Project AddFromFile(string FileName, bool Exclusive) { throw new NotImplementedException(); }
		public void Open(string FileName) { throw new NotImplementedException(); }
		public void Close(bool SaveFirst) { throw new NotImplementedException(); }
		public void Remove(Project proj) { throw new NotImplementedException(); }
		public void Create(string Destination, string Name) { throw new NotImplementedException(); }
		public ProjectItem FindProjectItem(string FileName) { throw new NotImplementedException(); }
		public string ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
		public string Kind { get { throw new NotImplementedException(); } }

		#endregion
	}
}
