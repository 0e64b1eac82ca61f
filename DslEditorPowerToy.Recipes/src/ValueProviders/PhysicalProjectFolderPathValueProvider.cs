using System;
using System.Collections.Specialized;
using System.IO;
using EnvDTE;

namespace DslEditorPowerToy.Recipes.ValueProviders
{
    /// <summary>
    /// A <see cref="ValueProviderBase"/> implementation that provides the full path
    /// to the subfolder represented by the provided arguments.
    /// </summary>
    public class PhysicalProjectFolderPathValueProvider : ValueProviderBase
    {
        /// <summary>
        /// Names of the recipe arguments holding the folder and the project. Both are required by
        /// Configure.
        /// </summary>
        string _folderArgumentName = string.Empty;
        string _projectArgumentName = string.Empty;

        /// <summary>
        /// Initializes a new <see cref="PhysicalProjectFolderPathValueProvider"/> instance.
        /// </summary>
        public PhysicalProjectFolderPathValueProvider()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// Configures a Guidance Automation Menu Command.
        /// </summary>
        /// <param name="attributes">Additional configuration data</param>
        public override void Configure(StringDictionary attributes)
        {
            // Both attributes are mandatory; a missing one throws ArgumentNullException naming
            // that attribute.
            if (!attributes.ContainsKey("ProjectArgument"))
                throw new ArgumentNullException("ProjectArgument");
            _projectArgumentName = attributes["ProjectArgument"];

            if (!attributes.ContainsKey("FolderArgument"))
                throw new ArgumentNullException("FolderArgument");
            _folderArgumentName = attributes["FolderArgument"];
        }

        /// <summary>
        /// Called whenever an argument changes its value.
        /// </summary>
        /// <param name="changedArgumentName">The name of the argument that changed</param>
        /// <param name="changedArgumentValue">The new value of the argument that changed</param>
        /// <param name="currentValue">The current value of this provider</param>
        /// <param name="newValue">The new value that the provider suggests for itself</param>
        /// <returns>True if the value of the provider should be replaced by newValue, false if it should be left unchanged</returns>
        public override bool OnArgumentChanged(string changedArgumentName, object changedArgumentValue, object currentValue, out object newValue)
        {
            // Return provider value.
            newValue = GetValue();
            // Always replaces its value, whichever argument changed, so the path follows edits to
            // the project or folder arguments.
            return true;
        }

        /// <summary>
        /// Called when a recipe is about to begin its execution.
        /// </summary>
        /// <param name="currentValue">The current value of this provider</param>
        /// <param name="newValue">The new value that the provider suggests for itself</param>
        /// <returns>True if the value of the provider should be replaced by newValue, false if it should be left unchanged</returns>
        public override bool OnBeginRecipe(object currentValue, out object newValue)
        {
            // A value that is already set, whether typed by the user or computed earlier, is kept.
            if (currentValue != null)
            {
                newValue = null;
                return false;
            }
            // Return provider value.
            newValue = GetValue();
            return true;
        }

        /// <summary>
        /// Called just before the actions are executed
        /// </summary>
        /// <param name="currentValue">The current value of the Provider</param>
        /// <param name="newValue">The new value that the Provider suggests for itself</param>
        /// <returns>True if the value for the provider should be replaced by the new value, false if it should be left unchanged</returns>
        public override bool OnBeforeActions(object currentValue, out object newValue)
        {
            // Call same as 'OnBeginRecipe'.
            return OnBeginRecipe(currentValue, out newValue);
        }

        /// <summary>
        /// Returns null when there is no project or the project has no file name, for example
        /// before it is saved.
        /// </summary>
        private string GetValue()
        {
            Project project = (Project)GetArgumentValue(_projectArgumentName);
            if (null == project)
                return null;
            if (string.IsNullOrEmpty(project.FileName))
                return null;
            
            string projectPath = Path.GetDirectoryName(project.FileName);
            // A null or empty folder leaves the project directory, and a rooted folder replaces it
            // entirely. For example, C:\Proj\A.csproj with the folder "Gen" gives C:\Proj\Gen.
            string folderPath = (string)GetArgumentValue(_folderArgumentName);

            return Path.Combine(projectPath, folderPath ?? string.Empty);
        }
    }
}
