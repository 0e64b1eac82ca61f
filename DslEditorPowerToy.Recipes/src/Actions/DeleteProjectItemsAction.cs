using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Library;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// A recipe action responsible for deleting
    /// project items of a project.
    /// </summary>
    public class DeleteProjectItemsAction : ActionBase
    {
        string _fileNames = string.Empty;
        string _folderPath = string.Empty;
        Project _referringProject = null;

        /// <summary>
        /// Initializes a new <see cref="DeleteProjectItemsAction"/> instance.
        /// </summary>
        public DeleteProjectItemsAction()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// A string containing file names to delete.
        /// </summary>
        [Input(Required = true)]
        public string FileNames
        {
            get
            {
                return _fileNames;
            }
            set
            {
                _fileNames = value;
            }
        }

        /// <summary>
        /// Relative to the project folder and evaluated for tokens before use.
        /// </summary>
        [Input(Required = true)]
        public string FolderPath
        {
            get
            {
                return _folderPath;
            }
            set
            {
                _folderPath = value;
            }
        }

        [Input(Required = true)]
        [CLSCompliant(false)]
        public Project ReferringProject
        {
            get
            {
                return _referringProject;
            }
            set
            {
                _referringProject = value;
            }
        }

        /// <summary>
        /// Executes this recipe action.
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            // Validate parameters
            ValidateParameters();

            // Build file names list
            List<string> fileNames = BuildFilesNameList();

            // Path.Combine with a rooted evaluated folder drops the project path.
            string path = System.IO.Path.Combine(DteHelper.BuildPath(_referringProject),
                (string)Evaluate(_folderPath));

            ProjectItem folder = DteHelper.FindItemByPath(DTE.Solution, path);

            // Nothing is deleted unless the path resolves to a physical folder.
            if (null == folder || folder.Kind != EnvDTE.Constants.vsProjectItemKindPhysicalFolder)
                return;

            foreach (string fileName in fileNames)
            {
                // Searches only the items directly inside the folder, and names that are not found
                // are skipped.
                ProjectItem item = DteHelper.FindItemByName(folder.ProjectItems, fileName, false);
                if (null != item)
                    item.Delete();
            }
        }

        /// <summary>
        /// Undo this recipe action.
        /// </summary>
        public override void Undo()
        {
        }

        /// <summary>
        /// Validate parameters.
        /// </summary>
        protected override void ValidateParameters()
        {
            if (null == _fileNames)
                throw new ArgumentNullException("FileNames");
            if (0 == _fileNames.Length)
                throw new ArgumentOutOfRangeException("FileNames");

            if (null == _folderPath)
                throw new ArgumentNullException("FolderPath");
            if (0 == _folderPath.Length)
                throw new ArgumentOutOfRangeException("FolderPath");

            if (null == _referringProject)
                throw new ArgumentNullException("ReferringProject");
        }

        /// <summary>
        /// Builds a list of file names using the FileNames property
        /// containing a semicolon separated list of file names.
        /// </summary>
        /// <returns>A list of file names</returns>
        private List<string> BuildFilesNameList()
        {
            // Get list of file names
            List<string> fileNames = new List<string>();
            // Entries are not trimmed, so a trailing ";" adds an empty name, which finds no item.
            fileNames.AddRange(_fileNames.Split(';'));
            return fileNames;
        }
    }
}
