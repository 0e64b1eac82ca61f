using System;
using System.Runtime.Serialization;
using EnvDTE;
using Microsoft.Practices.RecipeFramework.VisualStudio.Templates;

namespace DslEditorPowerToy.Recipes.References
{
    /// <summary>
    /// A base that represents a Visual Studio template.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public abstract class TemplateReferenceBase : UnboundTemplateReference
    {
        /// <summary>
        /// Cached on first access by the DTE property and reused afterwards.
        /// </summary>
        DTE _dte = null;

        /// <summary>
		/// Initializes a new <see cref="TemplateReferenceBase"/> instance.
        /// </summary>
        /// <param name="template">The template file</param>
        public TemplateReferenceBase(string template)
            : base(template)
        {
            // Do nothing
        }

        /// <summary>
        /// Initializes a new <see cref="TemplateReferenceBase"/> instance.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> instance</param>
        /// <param name="context">A <see cref="StreamingContext"/> instance</param>
        protected TemplateReferenceBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Do nothing
        }

        /// <summary>
        /// Returns the Automation object for the host Visual Studio instance.
        /// </summary>
        protected DTE DTE
        {
            get
            {
                // The service is looked up only until a non-null DTE is found; a null result is
                // retried on the next access.
                if (null == _dte)
                {
                    _dte = (DTE) this.GetService(typeof(DTE));
                }
                return _dte;
            }
        }
    }
}
