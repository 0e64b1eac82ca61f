using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.IO;
using EnvDTE;
using Microsoft.Practices.Common;
using Microsoft.Practices.Common.Services;
using Microsoft.Practices.ComponentModel;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Configuration;
using Microsoft.Practices.RecipeFramework.Library;
using Microsoft.Practices.RecipeFramework.Services;

namespace DslEditorPowerToy.Recipes.ValueProviders
{
    /// <summary>
    /// A base class for all value provider containing helper methods.
    /// </summary>
    public abstract class ValueProviderBase : ValueProvider, IAttributesConfigurable
    {
        /// <summary>
        /// Cached DTE and a single evaluator per provider instance.
        /// </summary>
        DTE _dte = null;
        ExpressionEvaluationService _evaluator = null;

        /// <summary>
        /// Initializes a new <see cref="ValueProviderBase"/> instance.
        /// </summary>
        protected ValueProviderBase()
            : base()
        {
            _evaluator = new ExpressionEvaluationService();
        }

        /// <summary>
        /// Configures a Guidance Automation Menu Command.
        /// </summary>
        /// <param name="attributes">Additional configuration data</param>
        public virtual void Configure(StringDictionary attributes)
        {
            // Do nothing
        }

        /// <summary>
        /// Returns the current <see cref="DTE"/> object.
        /// </summary>
        [CLSCompliant(false)]
        protected DTE DTE
        {
            get
            {
                // A null service result is not cached, so the lookup is tried again on the next
                // access.
                if (null == _dte)
                    _dte = (DTE)this.GetService(typeof(DTE));
                return _dte;
            }
        }

        /// <summary>
        /// Returns the folder containing the guidance package.
        /// </summary>
        protected string PackagePath
        {
            get
            {
                // The "as" cast gives null for another implementation, and reading BasePath then
                // throws.
                TypeResolutionService typeService =
                    GetService<ITypeResolutionService>() as TypeResolutionService;
                
                return typeService.BasePath;
            }
        }

        /// <summary>
        /// Returns the folder containing the guidance package templates.
        /// </summary>
        protected string PackageTemplatePath
        {
            get
            {
                // For example, a package path of C:\Pkg gives C:\Pkg\Templates.
                return Path.Combine(PackagePath, "Templates");
            }
        }

        /// <summary>
        /// Evaluates the specified parameter value.
        /// </summary>
        /// <param name="parameter">A string containing tokens</param>
        /// <returns>The evaluated string</returns>
        protected object Evaluate(string parameter)
        {
            // Tokens are resolved against the recipe's current argument dictionary.
            IDictionaryService dictionary =
                (IDictionaryService)this.GetService(typeof(IDictionaryService));
            return _evaluator.Evaluate(parameter,
                new ServiceAdapterDictionary(dictionary));
        }

        /// <summary>
        /// Gets the value of the specified argument name.
        /// </summary>
        /// <param name="argumentName">The argument name</param>
        /// <returns>The argument value</returns>
        protected object GetArgumentValue(string argumentName)
        {
            // Returns the raw argument value, or whatever the dictionary service returns for an
            // unknown name.
            IDictionaryService dictionary =
                (IDictionaryService)this.GetService(typeof(IDictionaryService));
            return dictionary.GetValue(argumentName);
        }
    }
}
