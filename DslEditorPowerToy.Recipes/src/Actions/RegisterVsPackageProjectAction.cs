using System;
using System.IO;
using DslEditorPowerToy.VisualStudio;
using EnvDTE;
using Microsoft.Practices.RecipeFramework;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// A recipe action responsible for registering or
    /// unregistering the Visual Studio package built
    /// by a package project.
    /// </summary>
    public class RegisterVsPackageProjectAction : ActionBase
    {
        /// <summary>
        /// Action defaults to Register.
        /// </summary>
        Project _packageProject = null;
        RegisterAction _action = RegisterAction.Register;

        /// <summary>
        /// Initializes a new <see cref="RegisterVsPackageProjectAction"/> instance.
        /// </summary>
        public RegisterVsPackageProjectAction()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// The package project to (un)register.
        /// </summary >    
        [Input(Required = true)]
        [CLSCompliant(false)]
        public Project PackageProject
        {
            get
            {
                return _packageProject;
            }
            set
            {
                _packageProject = value;
            }
        }

        /// <summary>
        /// The action to perform.
        /// </summary>
        [Input(Required = false)]
        public RegisterAction Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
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

            // The action returns without doing anything when the target path is unknown or the
            // assembly has not been built.
            string assemblyPath = DteHelper.GetProjectTargetPath(_packageProject);
            if (null == assemblyPath)
                return;
            if (!File.Exists(assemblyPath))
                return;

            switch (_action)
            {
                case RegisterAction.Register:
                    // Registers under the current-user configuration hive.
                    ToolsHelper.RegisterPackage(assemblyPath, RegistryHive.CurrentUserConfig);
                    break;
                case RegisterAction.Unregister:
                    ToolsHelper.UnregisterPackage(assemblyPath, RegistryHive.CurrentUserConfig);
                    break;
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
            if (null == _packageProject)
                throw new ArgumentNullException("PackageProject");
        }
    }
}
