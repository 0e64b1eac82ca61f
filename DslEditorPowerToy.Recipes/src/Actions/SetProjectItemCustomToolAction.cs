using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Library;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// Responsible for setting a file's custom tool.
    /// </summary>
    public class SetProjectItemCustomToolAction : ActionBase
    {
        /// <summary>
        /// The custom tool is set on a child of InputProjectItem, not on InputProjectItem itself.
        /// </summary>
        ProjectItem _projectItem = null;
        string _targetFileName = string.Empty;
        string _customTool = string.Empty;
        string _customToolNamespace = string.Empty;

        /// <summary>
        /// Initializes a new <see cref="SetProjectItemCustomToolAction"/> instance.
        /// </summary>
        public SetProjectItemCustomToolAction()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// The source project item.
        /// </summary>
        [Input(Required = true)]
        [CLSCompliant(false)]
        public ProjectItem InputProjectItem
        {
            get
            {
                return _projectItem;
            }
            set
            {
                _projectItem = value;
            }
        }

        /// <summary>
        /// The target file name.
        /// </summary>
        [Input(Required = true)]
        public string TargetFileName
        {
            get
            {
                return _targetFileName;
            }
            set
            {
                _targetFileName = value;
            }
        }

        /// <summary>
        /// The fully qualified custom tool assembly class name
        /// (i.e. "DslEditorPowerToy.MyModel, DslEditorPowerToy.VisualStudio.MyModel")
        /// </summary>
        [Input(Required = true)]
        public string CustomTool
        {
            get
            {
                return _customTool;
            }
            set
            {
                _customTool = value;
            }
        }

        /// <summary>
        /// The optional namespace to be used in the generated code.
        /// </summary>
        [Input(Required = false)]
        public string CustomToolNamespace
        {
            get
            {
                return _customToolNamespace;
            }
            set
            {
                _customToolNamespace = value;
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

            // Items without children have nothing to search, so the action returns without doing
            // anything.
            if (null == _projectItem.ProjectItems)
                return;

            // The final argument here is true, while the other actions in this library pass false.
            ProjectItem item = DteHelper.FindItemByName(_projectItem.ProjectItems, _targetFileName, true);
            if (null == item)
                return;

            // Set custom tool for target file
            item.Properties.Item("CustomTool").Value = _customTool;
            // The namespace is written only when one is given, so an existing value is kept
            // otherwise.
            if (!string.IsNullOrEmpty(_customToolNamespace))
                item.Properties.Item("CustomToolNamespace").Value = _customToolNamespace;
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
            if (null == _projectItem)
                throw new ArgumentNullException("InputProjectItem");

            if (null == _targetFileName)
                throw new ArgumentNullException("TargetFileName");
            if (0 == _targetFileName.Length)
                throw new ArgumentOutOfRangeException("TargetFileName");

            if (null == _customTool)
                throw new ArgumentNullException("CustomTool");
            if (0 == _customTool.Length)
                throw new ArgumentOutOfRangeException("CustomTool");
        }
    }
}
