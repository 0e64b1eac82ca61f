using System;
using System.IO;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using EnvDTE;
using Microsoft.Practices.Common;
using Microsoft.Practices.Common.Services;
using Microsoft.Practices.ComponentModel;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Library;
using Microsoft.Practices.RecipeFramework.Services;

namespace DslEditorPowerToy.Recipes.Converters
{
    /// <summary>
    /// A base class for all converters containing helper methods.
    /// </summary>
    public abstract class ConverterBase : TypeConverter, IAttributesConfigurable
    {
        /// <summary>
        /// Cached on first request and reused for the life of this converter, so later calls ignore
        /// the service provider passed in.
        /// </summary>
        DTE _dte = null;
        ExpressionEvaluationService _evaluator = null;

        /// <summary>
        /// Initializes a new <see cref="ConverterBase"/> instance.
        /// </summary>
        protected ConverterBase()
            : base()
        {
            // One evaluator per converter instance; each Evaluate call gets the dictionary fresh
            // from the provider it is given.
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
        /// Returns the <see cref="DTE"/> object
        /// </summary>
        /// <param name="serviceProvider">The service provider to use to get services</param>
        /// <returns>An instance of the <see cref="DTE"/> interface</returns>
        [CLSCompliant(false)]
        protected DTE GetDTE(IServiceProvider serviceProvider)
        {
            // Only the first provider passed in is consulted; a null result is not cached and is
            // looked up again on the next call.
            if (null == _dte)
                _dte = (DTE)serviceProvider.GetService(typeof(DTE));
            return _dte;
        }

        /// <summary>
        /// Returns the folder containing the guidance package.
        /// </summary>
        /// <param name="serviceProvider">The service provider to use to get services</param>
        /// <returns>The guidance package folder path</returns>
        protected string GetPackagePath(IServiceProvider serviceProvider)
        {
            // The cast assumes the registered ITypeResolutionService is the framework's
            // TypeResolutionService; another implementation makes the cast throw.
            TypeResolutionService typeService =
				(TypeResolutionService)serviceProvider.GetService(typeof(ITypeResolutionService));
            return typeService.BasePath;
        }
        
        /// <summary>
        /// Returns the folder path containing the <see cref="GuidancePackage"/> templates.
        /// </summary>
        /// <param name="serviceProvider">The service provider to use to get services</param>
        /// <returns>A recipe folder path where templates are stored.</returns>
        protected string GetPackageTemplatePath(IServiceProvider serviceProvider)
        {
            // For example, a package path of C:\Pkg gives C:\Pkg\Templates.
            return Path.Combine(GetPackagePath(serviceProvider), "Templates");
        }

        /// <summary>
        /// Returns the value of the specified parameter evaluated.
        /// </summary>
        /// <param name="serviceProvider">The service provider to use to get services</param>
        /// <param name="parameter">The value to evaluate</param>
        /// <returns>The evaluated value</returns>
        protected object Evaluate(IServiceProvider serviceProvider, string parameter)
        {
            // Tokens in the parameter are resolved against the recipe arguments currently held by
            // the dictionary service.
            IDictionaryService dictionary = (IDictionaryService)serviceProvider.GetService(typeof(IDictionaryService));
            return _evaluator.Evaluate(parameter,
                new ServiceAdapterDictionary(dictionary));
        }

        /// <summary>
        /// Gets the value of the specified argument name.
        /// </summary>
        /// <param name="serviceProvider">The service provider to use to get services</param>
        /// <param name="argumentName">The argument name</param>
        /// <returns>The argument value</returns>
        protected object GetArgumentValue(IServiceProvider serviceProvider, string argumentName)
        {
            // Reads the raw argument value with no evaluation of tokens, so the caller must cast
            // it to the expected type.
            IDictionaryService dictionary = (IDictionaryService)serviceProvider.GetService(typeof(IDictionaryService));
            return dictionary.GetValue(argumentName);
        }
    }
}
