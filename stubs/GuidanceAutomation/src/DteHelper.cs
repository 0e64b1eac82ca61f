// Stand-in for the guidance automation framework's library helpers over the Visual Studio automation model.
using System;
using EnvDTE;
using EnvDTE80;

namespace Microsoft.Practices.RecipeFramework.Library
{
	/// <summary>
	/// Finds projects and items by their path in the solution: the project's name, then the names of
	/// the folders and the item below it, for example "Dsl\Models\Model.xml".
	/// </summary>
	public static class DteHelper
	{
		/// <summary>
		/// The project's path in the solution.
		/// </summary>
		public static string BuildPath(Project project)
		{
			return project.Name;
		}

		/// <summary>
		/// The item at the given path in the solution, or null.
		/// </summary>
		public static ProjectItem FindItemByPath(Solution solution, string path)
		{
			string[] names = path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (0 == names.Length)
				return null;
			foreach (Project project in solution.Projects)
			{
				if (0 != string.Compare(project.Name, names[0], true))
					continue;
				ProjectItem item = null;
				ProjectItems items = project.ProjectItems;
				for (int i = 1; i < names.Length; i++)
				{
					item = (null == items) ? null : FindItemByName(items, names[i], false);
					if (null == item)
						return null;
					items = item.ProjectItems;
				}
				return item;
			}
			return null;
		}

		/// <summary>
		/// The item of that name (ignoring case) among the items, or with recursive among their descendants too; null if none.
		/// </summary>
		public static ProjectItem FindItemByName(ProjectItems items, string name, bool recursive)
		{
			foreach (ProjectItem item in items)
			{
				if (0 == string.Compare(item.Name, name, true))
					return item;
				if (recursive && null != item.ProjectItems)
				{
					ProjectItem found = FindItemByName(item.ProjectItems, name, true);
					if (null != found)
						return found;
				}
			}
			return null;
		}

		public static bool IsWebProject(Project project)
		{
			return project.Object is VsWebSite.VSWebSite;
		}
	}
}

namespace Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers
{
	public static class DteHelperEx
	{
		/// <summary>
		/// Writes the message as a line of the Output window pane of that name, adding the pane if it is missing.
		/// </summary>
		public static OutputWindowPane ShowMessageInOutputWindow(DTE dte, string message, string paneName)
		{
			OutputWindowPanes panes = ((DTE2)dte).ToolWindows.OutputWindow.OutputWindowPanes;
			OutputWindowPane pane = null;
			foreach (OutputWindowPane candidate in panes)
			{
				if (paneName == candidate.Name)
					pane = candidate;
			}
			if (null == pane)
				pane = panes.Add(paneName);
			pane.OutputString(message + Environment.NewLine);
			return pane;
		}
	}
}
