using System;
using System.IO;
using EnvDTE;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Library;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// A recipe action responsible for adding a file
    /// contained in the package template folder to an
    /// existing project item.
    /// </summary>
    public class AddItemFromTemplateToProjectItemAction : ActionBase
    {
        string _template = string.Empty;
        ProjectItem _inputProjectItem = null;
        bool _open = false;
        ProjectItem _newItem = null;

        /// <summary>
        /// Initializes a new <see cref="AddItemFromTemplateToProjectItemAction"/> instance.
        /// </summary>
        public AddItemFromTemplateToProjectItemAction()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// The template file to use.
        /// </summary >    
        [Input(Required = true)]
        public string Template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
            }
        }

        /// <summary>
        /// The targeted project item.
        /// </summary >    
        [Input(Required = true)]
        [CLSCompliant(false)]
        public ProjectItem InputProjectItem
        {
            get
            {
                return _inputProjectItem;
            }
            set
            {
                _inputProjectItem = value;
            }
        }

        /// <summary>
        /// Indicates if the new item should be opened.
        /// </summary>
        [Input(Required = false)]
        public bool Open
        {
            get
            {
                return _open;
            }
            set
            {
                _open = value;
            }
        }

        /// <summary>
        /// The output output item.
        /// </summary>
        [Output]
        [CLSCompliant(false)]
        public ProjectItem NewItem
        {
            get
            {
                return _newItem;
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

            // DirectoryInfo turns the template folder into a full path before the template name is
            // appended.
            string fileName = Path.Combine(new DirectoryInfo(PackageTemplatePath).FullName,
                _template);
            // The file is copied into the item's children, and the new item is exposed through
            // NewItem for later actions.
            _newItem = _inputProjectItem.ProjectItems.AddFromFileCopy(fileName);
            if (_open)
                _newItem.Open(Constants.vsViewKindPrimary);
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
            if (null == _template)
                throw new ArgumentNullException("Template");
            if (0 == _template.Length)
                throw new ArgumentOutOfRangeException("Template");

            if (null == _inputProjectItem)
                throw new ArgumentNullException("InputProjectItem");
        }
    }
}
