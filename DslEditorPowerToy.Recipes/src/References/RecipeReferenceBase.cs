using System;
using System.Runtime.Serialization;
using EnvDTE;
using Microsoft.Practices.RecipeFramework;

namespace DslEditorPowerToy.Recipes.References
{
    /// <summary>
    /// A base that represents a recipe.
    /// </summary>
    [Serializable]
    public abstract class RecipeReferenceBase : UnboundRecipeReference
    {
        /// <summary>
        /// Cached on first access by the DTE property.
        /// </summary>
        DTE _dte = null;

        /// <summary>
        /// Initializes a new <see cref="RecipeReferenceBase"/> instance.
        /// </summary>
        /// <param name="template">The template file</param>
        public RecipeReferenceBase(string template)
            : base(template)
        {
            // Do nothing
        }

        /// <summary>
        /// Initializes a new <see cref="RecipeReferenceBase"/> instance.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> instance</param>
        /// <param name="context">A <see cref="StreamingContext"/> instance</param>
        protected RecipeReferenceBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Do nothing
        }

        /// <summary>
        /// Returns the Automation object for the host Visual Studio instance.
        /// </summary>
        [CLSCompliant(false)]
        protected DTE DTE
        {
            get
            {
                // A null service result is not cached and is looked up again on the next access.
                if (null == _dte)
                {
                    _dte = (DTE)this.GetService(typeof(DTE));
                }
                return _dte;
            }
        }
    }
}
