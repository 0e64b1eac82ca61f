using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.Practices.Common.Services;
using Microsoft.Practices.ComponentModel;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Configuration;
using Microsoft.Practices.RecipeFramework.Library;
using Microsoft.Practices.RecipeFramework.Services;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// A base class for all recipe actions containing helper methods and properties.
    /// </summary>
    public abstract class ActionBase : ConfigurableAction
    {
        /// <summary>
        /// Cached DTE, arguments evaluator and the attributes passed to Configure; attributes stay
        /// null until Configure runs.
        /// </summary>
        DTE _dte = null;
        ExpressionEvaluationService _evaluator = null;
        StringDictionary _attributes = null;

        /// <summary>
        /// Initializes a new <see cref="ActionBase"/> instance.
        /// </summary>
        protected ActionBase()
            : base()
        {
            _evaluator = new ExpressionEvaluationService();
        }

        /// <summary>
        /// Returns the current <see cref="DTE"/> object.
        /// </summary>
        [CLSCompliant(false)]
        protected DTE DTE
        {
            get
            {
                // Resolved lazily because services are only available once the action is sited.
                if (null == _dte)
                {
                    _dte = (DTE) this.GetService(typeof(DTE));
                }
                return _dte;
            }
        }

        /// <summary>
        /// Returns the currently referenced <see cref="GuidancePackage"/> instance.
        /// </summary>
        protected GuidancePackage Package
        {
            get
            {
                // Read on every access, so this follows whichever package is current at the time.
                IConfigurationService packageService =
                    this.GetService<IConfigurationService>();

                return packageService.CurrentPackage;
            }
        }

        /// <summary>
        /// Returns the folder containing the guidance package.
        /// </summary>
        protected string PackagePath
        {
            get
            {
                // The "as" cast yields null for a different implementation, and reading BasePath
                // then throws a NullReferenceException.
                TypeResolutionService typeService =
                    this.GetService<ITypeResolutionService>() as TypeResolutionService;
                
                return typeService.BasePath;
            }
        }

        /// <summary>
        /// Templates subfolder of the package folder, for example C:\Pkg\Templates.
        /// </summary>
        protected string PackageTemplatePath
        {
            get
            {
                return System.IO.Path.Combine(PackagePath, "Templates");
            }
        }

        /// <summary>
        /// Null until Configure has been called.
        /// </summary>
        protected StringDictionary ConfiguredAttributes
        {
            get
            {
                return _attributes;
            }
        }

        /// <summary>
        /// Builds the full path of a template relative to the package template folder.
        /// </summary>
        /// <param name="relTemplatePath">The relative template path</param>
        /// <returns>The full template path</returns>
        protected string BuildPackageTemplatePath(string relTemplatePath)
        {
            // A rooted relTemplatePath replaces the template folder entirely, because Path.Combine
            // returns the second path when it is rooted.
            return System.IO.Path.Combine(PackageTemplatePath, relTemplatePath);
        }

        /// <summary>
        /// Evaluates the specified parameter value.
        /// </summary>
        /// <param name="parameter">A string containing tokens</param>
        /// <returns>The evaluated string</returns>
        protected object Evaluate(string parameter)
        {
            IDictionaryService dictionary = (IDictionaryService)this.GetService(typeof(IDictionaryService));
            return _evaluator.Evaluate(parameter,
                new ServiceAdapterDictionary(dictionary));
        }

        /// <summary>
        /// Executes this recipe action.
        /// </summary>
        public override void Execute()
        {
            // Derived actions call this before their own work so that the gathering data is
            // cleared once the last action runs.
            IConfigurationService config =
                (IConfigurationService)this.GetService(typeof(IConfigurationService));
            // If no configuration service is present, do nothing
            if (null != config)
            {
                // If no recipe is active, do nothing
                if (null != config.CurrentRecipe)
                {
                    // If the recipe has a RecipeGatheringServiceData reference
                    if (null != config.CurrentRecipe.GatheringServiceData)
                    {
                        // If this is the last action to run
                        if (null == config.CurrentRecipe.GatheringServiceData.Any)
                            // Remove the reference (so the default dictionary
                            // gets displayed if the recipe is run again)
                            config.CurrentRecipe.GatheringServiceData = null;
                    }
                }
            }
        }

        /// <summary>
        /// Configure the Recipe to set values
        /// </summary>
        /// <param name="attributes">Attributes to configure Recipe</param>
        public override void Configure(StringDictionary attributes)
        {
            // The attributes are kept so derived actions can read them through
            // ConfiguredAttributes.
            base.Configure(attributes);
            _attributes = attributes;
        }

        /// <summary>
        /// Validate parameters.
        /// </summary>
        protected abstract void ValidateParameters();
    }
}
