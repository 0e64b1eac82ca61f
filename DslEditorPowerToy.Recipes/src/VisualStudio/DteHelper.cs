using System;
using System.IO;
using EnvDTE;

namespace DslEditorPowerToy.VisualStudio
{
    /// <summary>
    /// Helper methods over the projects of the Visual Studio automation model.
    /// </summary>
    public static class DteHelper
    {
        /// <summary>
        /// The kind of item searched for; Any matches files and folders alike.
        /// </summary>
        public enum ProjectItemType
        {
            Any = 0,
            File,
            Folder
        }

        /// <summary>
        /// Returns the path of the assembly the project builds: the output path of its active
        /// configuration, under the project folder, and its output file name.
        /// </summary>
        /// <param name="project">The project</param>
        /// <returns>The assembly path, or null when the project has no configurations</returns>
        public static string GetProjectTargetPath(Project project)
        {
            if (null == project.ConfigurationManager)
                return null;

            string outputPath = (string)project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
            string outputFileName = (string)project.Properties.Item("OutputFileName").Value;
            return Path.Combine(Path.Combine(Path.GetDirectoryName(project.FileName), outputPath), outputFileName);
        }

        /// <summary>
        /// Returns the first item of the project, at any depth, that has the name (ignoring case)
        /// and is of the item type.
        /// </summary>
        /// <param name="project">The project to search</param>
        /// <param name="name">The item name</param>
        /// <param name="itemType">The kind of item</param>
        /// <returns>The item, or null if none is found</returns>
        public static ProjectItem FindProjectItemByName(Project project, string name, ProjectItemType itemType)
        {
            return FindProjectItemByName(project.ProjectItems, name, itemType);
        }

        static ProjectItem FindProjectItemByName(ProjectItems items, string name, ProjectItemType itemType)
        {
            if (null == items)
                return null;
            foreach (ProjectItem item in items)
            {
                if ((0 == string.Compare(item.Name, name, true)) && IsOfType(item, itemType))
                    return item;
                ProjectItem found = FindProjectItemByName(item.ProjectItems, name, itemType);
                if (null != found)
                    return found;
            }
            return null;
        }

        static bool IsOfType(ProjectItem item, ProjectItemType itemType)
        {
            switch (itemType)
            {
                case ProjectItemType.File:
                    return (EnvDTE.Constants.vsProjectItemKindPhysicalFile == item.Kind);
                case ProjectItemType.Folder:
                    return (EnvDTE.Constants.vsProjectItemKindPhysicalFolder == item.Kind);
                default:
                    return true;
            }
        }
    }
}
