// Stand-in for the guidance automation framework: the base of recipe actions and the attributes marking their arguments.
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Microsoft.Practices.RecipeFramework
{
	/// <summary>
	/// A recipe action. The host sites it (Component.Site) with the running recipe's services,
	/// sets its input properties, calls Configure with the attributes of its recipe entry, then Execute.
	/// </summary>
	public abstract class ConfigurableAction : Component
	{
		public abstract void Execute();

		public abstract void Undo();

		/// <summary>
		/// The base keeps none of the attributes.
		/// </summary>
		public virtual void Configure(StringDictionary attributes)
		{
		}

		/// <summary>
		/// A service of the running recipe, or null when the action is not sited.
		/// </summary>
		protected T GetService<T>()
		{
			return (T)GetService(typeof(T));
		}
	}

	/// <summary>
	/// Marks a property the recipe fills from one of its arguments.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InputAttribute : Attribute
	{
		bool _required = true;

		public bool Required
		{
			get { return _required; }
			set { _required = value; }
		}
	}

	/// <summary>
	/// Marks a property whose value the recipe takes back into one of its arguments after Execute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class OutputAttribute : Attribute
	{
	}
}
