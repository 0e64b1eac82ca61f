// Stand-in for the DSL modeling SDK's shell helpers that the Editor Configuration document data calls. With no project hierarchy (a file
// opened on its own) the subordinate-file calls do nothing; a message box is answered by the host's IUIService.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public static class PackageUtility
	{
		public static DialogResult ShowMessageBox(IServiceProvider serviceProvider, string message, OLEMSGBUTTON buttons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON icon)
		{
			IUIService uiService = (IUIService)serviceProvider.GetService(typeof(IUIService));
			return uiService.ShowMessage(message, string.Empty, OLEMSGBUTTON.OLEMSGBUTTON_YESNO == buttons ? MessageBoxButtons.YesNo : MessageBoxButtons.OK);
		}
	}

	/// <summary>
	/// Finds no schema: documents are read without schema validation.
	/// </summary>
	public class ModelingSchemaResolver : ISchemaResolver
	{
		public ModelingSchemaResolver(IServiceProvider serviceProvider)
		{
		}

		public IList<string> ResolveSchema(string targetNamespace)
		{
			return new List<string>();
		}
	}

	public static class SubordinateFileHelper
	{
		public static uint GetChildProjectItemId(IVsHierarchy hierarchy, uint itemId, string extension)
		{
			return VSConstants.VSITEMID_NIL;
		}

		public static void EnsureChildFileName(IServiceProvider serviceProvider, IVsHierarchy hierarchy, uint childItemId, string childFileName)
		{
		}

		public static void EnsureChildProjectItem(IVsHierarchy hierarchy, uint itemId, string childFileName)
		{
		}

		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, ModelingDocData docData, string fileName, uint itemId)
		{
			return null;
		}

		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, ModelingDocData docData, uint itemId)
		{
			return null;
		}

		public static uint AdviseRunningDocumentTableEvents(IServiceProvider serviceProvider, IVsRunningDocTableEvents events)
		{
			return 0;
		}

		public static void UnadviseRunningDocumentTableEvents(IServiceProvider serviceProvider, uint cookie)
		{
		}
	}

	public class SubordinateDocumentLockHolder : IDisposable
	{
		public SubordinateDocData SubordinateDocData
		{
			get { return null; }
		}

		public void UnregisterSubordinateDocument()
		{
		}

		public void Dispose()
		{
		}
	}

	public class SubordinateDocData
	{
		public uint Cookie
		{
			get { return 0; }
		}
	}
}
