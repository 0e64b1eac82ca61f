// Stand-in for the guidance automation framework: the bases of recipe and template references.
using System;
using System.Runtime.Serialization;

namespace Microsoft.Practices.RecipeFramework
{
	/// <summary>
	/// A recipe made available to items that are not yet known. No job of this host sites one, so it offers no services.
	/// </summary>
	[Serializable]
	public abstract class UnboundRecipeReference
	{
		string _template;

		protected UnboundRecipeReference(string template)
		{
			_template = template;
		}

		protected UnboundRecipeReference(SerializationInfo info, StreamingContext context)
		{
		}

		protected object GetService(Type serviceType)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Microsoft.Practices.RecipeFramework.VisualStudio.Templates
{
	/// <summary>
	/// A template made available to items that are not yet known. No job of this host sites one, so it offers no services.
	/// </summary>
	[Serializable]
	public abstract class UnboundTemplateReference
	{
		string _template;

		protected UnboundTemplateReference(string template)
		{
			_template = template;
		}

		protected UnboundTemplateReference(SerializationInfo info, StreamingContext context)
		{
		}

		protected object GetService(Type serviceType)
		{
			throw new NotImplementedException();
		}
	}
}
