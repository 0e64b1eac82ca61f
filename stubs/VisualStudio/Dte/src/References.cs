// Stand-in for Visual Studio's assembly references of a project (VSLangProj) and of a web site (VsWebSite), kept in their files on disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using EnvDTE;
using VSLangProj;

namespace VisualStudio.Dte
{
	/// <summary>
	/// The VSProject of a project file: its references are the project file's Reference elements.
	/// </summary>
	public class LangProject : VSProject, References
	{
		string _fileName;

		public LangProject(string fileName)
		{
			_fileName = fileName;
		}

		public References References { get { return this; } }

		/// <summary>
		/// The reference whose identity, the assembly name before any comma, is the one given (ignoring case), or null.
		/// </summary>
		public Reference Find(string bstrIdentity)
		{
			XmlDocument project = new XmlDocument();
			project.Load(_fileName);
			foreach (XmlElement element in project.GetElementsByTagName("Reference"))
			{
				if (0 == string.Compare(AssemblyReferenceFile.GetName(element, "Include"), bstrIdentity, true))
					return new AssemblyReferenceFile(_fileName, element, "Include");
			}
			return null;
		}

		#region Members no job reaches

		/// <summary>
		/// Every member from here to the end of the region throws NotImplementedException in this
		/// stub, whereas in VSLangProj Count and Item give the project's references, GetEnumerator
		/// lists them and Add adds one.
		/// </summary>
		public BuildManager BuildManager { get { throw new NotImplementedException(); } }
		public Project Project { get { throw new NotImplementedException(); } }
		public ProjectItem WebReferencesFolder { get { throw new NotImplementedException(); } }
		public string TemplatePath { get { throw new NotImplementedException(); } }
		public bool WorkOffline { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Imports Imports { get { throw new NotImplementedException(); } }
		public VSProjectEvents Events { get { throw new NotImplementedException(); } }
		public ProjectItem CreateWebReferencesFolder() { throw new NotImplementedException(); }
		public ProjectItem AddWebReference(string bstrUrl) { throw new NotImplementedException(); }
		public void Refresh() { throw new NotImplementedException(); }
		public void CopyProject(string bstrDestFolder, string bstrDestUNCPath, prjCopyProjectOption copyProjectOption, string bstrUsername, string bstrPassword) { throw new NotImplementedException(); }
		public void Exec(prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) { throw new NotImplementedException(); }
		public void GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile) { throw new NotImplementedException(); }
		public string GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) { throw new NotImplementedException(); }
		public object Parent { get { throw new NotImplementedException(); } }
		public Project ContainingProject { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public Reference Item(object index) { throw new NotImplementedException(); }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
		public Reference Add(string bstrPath) { throw new NotImplementedException(); }
		public Reference AddActiveX(string bstrTypeLibGuid, int lMajorVer, int lMinorVer, int lLocaleId, string bstrWrapperTool) { throw new NotImplementedException(); }
		public Reference AddProject(Project pProject) { throw new NotImplementedException(); }
		public DTE DTE { get { throw new NotImplementedException(); } }

		#endregion
	}

	/// <summary>
	/// The VSWebSite of a web site: its references are the add elements of web.config's compilation assemblies.
	/// </summary>
	public class WebSite : VsWebSite.VSWebSite, VsWebSite.AssemblyReferences
	{
		string _webConfig;

		public WebSite(string webConfig)
		{
			_webConfig = webConfig;
		}

		public VsWebSite.AssemblyReferences References { get { return this; } }

		public IEnumerator GetEnumerator()
		{
			List<AssemblyReferenceFile> references = new List<AssemblyReferenceFile>();
			XmlDocument config = new XmlDocument();
			config.Load(_webConfig);
			foreach (XmlElement element in config.SelectNodes("/configuration/system.web/compilation/assemblies/add"))
				references.Add(new AssemblyReferenceFile(_webConfig, element, "assembly"));
			return references.GetEnumerator();
		}
	}

	/// <summary>
	/// A reference element of a project file or web.config; Remove takes it out of the file.
	/// </summary>
	public class AssemblyReferenceFile : Reference, VsWebSite.AssemblyReference
	{
		string _fileName;
		XmlElement _element;
		string _attribute;

		public AssemblyReferenceFile(string fileName, XmlElement element, string attribute)
		{
			_fileName = fileName;
			_element = element;
			_attribute = attribute;
		}

		internal static string GetName(XmlElement element, string attribute)
		{
			return element.GetAttribute(attribute).Split(',')[0].Trim();
		}

		/// <summary>
		/// The assembly name, without version, culture or key.
		/// </summary>
		public string Name { get { return GetName(_element, _attribute); } }

		public void Remove()
		{
			_element.ParentNode.RemoveChild(_element);
			_element.OwnerDocument.Save(_fileName);
		}

		#region Members no job reaches

		/// <summary>
		/// These throw in this stub, whereas a VSLangProj Reference reports them; Identity, for
		/// one, gives the reference's identity, which Find here matches against the Include name
		/// instead.
		/// </summary>
		public DTE DTE { get { throw new NotImplementedException(); } }
		public References Collection { get { throw new NotImplementedException(); } }
		public Project ContainingProject { get { throw new NotImplementedException(); } }
		public prjReferenceType Type { get { throw new NotImplementedException(); } }
		public string Identity { get { throw new NotImplementedException(); } }
		public string Path { get { throw new NotImplementedException(); } }
		public string Description { get { throw new NotImplementedException(); } }
		public string Culture { get { throw new NotImplementedException(); } }
		public int MajorVersion { get { throw new NotImplementedException(); } }
		public int MinorVersion { get { throw new NotImplementedException(); } }
		public int RevisionNumber { get { throw new NotImplementedException(); } }
		public int BuildNumber { get { throw new NotImplementedException(); } }
		public bool StrongName { get { throw new NotImplementedException(); } }
		public Project SourceProject { get { throw new NotImplementedException(); } }
		public bool CopyLocal { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		public object ExtenderNames { get { throw new NotImplementedException(); } }
		public string ExtenderCATID { get { throw new NotImplementedException(); } }
		public string PublicKeyToken { get { throw new NotImplementedException(); } }
		public string Version { get { throw new NotImplementedException(); } }

		#endregion
	}
}
