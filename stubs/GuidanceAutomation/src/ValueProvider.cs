// Stand-in for the guidance automation framework: value providers and the configuration interface they share with converters.
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Microsoft.Practices.Common
{
	/// <summary>
	/// Takes the attributes of the recipe entry that declares the component.
	/// </summary>
	public interface IAttributesConfigurable
	{
		void Configure(StringDictionary attributes);
	}
}

namespace Microsoft.Practices.ComponentModel
{
	/// <summary>
	/// Supplies the value of a recipe argument. The host sites it with the running recipe's services
	/// and asks it at the start of the recipe, whenever another argument changes, and before the actions run;
	/// a true return replaces the argument's value with newValue.
	/// </summary>
	public abstract class ValueProvider : Component
	{
		public abstract bool OnBeginRecipe(object currentValue, out object newValue);

		public abstract bool OnArgumentChanged(string changedArgumentName, object changedArgumentValue, object currentValue, out object newValue);

		public abstract bool OnBeforeActions(object currentValue, out object newValue);

		/// <summary>
		/// A service of the running recipe, or null when the provider is not sited.
		/// </summary>
		protected T GetService<T>()
		{
			return (T)GetService(typeof(T));
		}
	}
}
