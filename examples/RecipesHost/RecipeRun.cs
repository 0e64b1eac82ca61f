using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.Practices.Common;
using Microsoft.Practices.ComponentModel;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Configuration;
using Microsoft.Practices.RecipeFramework.Services;

namespace RecipesHost
{
	/// <summary>
	/// A running recipe, as the guidance automation host holds it: its arguments, and the services it
	/// offers the actions, converters and value providers it sites (Visual Studio's DTE, the package
	/// and recipe, the package's type resolution with its folder, and the arguments).
	/// </summary>
	public class RecipeRun : Container, IDictionaryService, IConfigurationService, ITypeDescriptorContext
	{
		ServiceContainer _services = new ServiceContainer();
		Hashtable _arguments = new Hashtable();
		Dictionary<string, ValueProvider> _providers = new Dictionary<string, ValueProvider>();
		GuidancePackage _package;
		Recipe _recipe = new Recipe();

		public RecipeRun(DTE dte, GuidancePackage package, string packageFolder)
		{
			_package = package;
			_services.AddService(typeof(DTE), dte);
			_services.AddService(typeof(IConfigurationService), this);
			_services.AddService(typeof(ITypeResolutionService), new TypeResolutionService(packageFolder));
			_services.AddService(typeof(IDictionaryService), this);
		}

		/// <summary>
		/// Sites the action, configures it with no attributes and executes it.
		/// </summary>
		public void Execute(ConfigurableAction action)
		{
			Add(action);
			action.Configure(new StringDictionary());
			action.Execute();
		}

		/// <summary>
		/// Configures the converter and asks it, in the context of the recipe, whether the value is valid.
		/// </summary>
		public bool IsValid(TypeConverter converter, StringDictionary attributes, object value)
		{
			((IAttributesConfigurable)converter).Configure(attributes);
			return converter.IsValid(this, value);
		}

		/// <summary>
		/// Sites and configures the provider of the argument, which then gives its value at the start
		/// of the recipe and whenever another argument changes.
		/// </summary>
		public void AddProvider(string argument, ValueProvider provider, StringDictionary attributes)
		{
			Add(provider);
			((IAttributesConfigurable)provider).Configure(attributes);
			_providers[argument] = provider;
			object value;
			if (provider.OnBeginRecipe(_arguments[argument], out value))
				_arguments[argument] = value;
		}

		public GuidancePackage CurrentPackage { get { return _package; } }

		public Recipe CurrentRecipe { get { return _recipe; } }

		#region IDictionaryService: the recipe's arguments

		public object GetValue(object key)
		{
			return _arguments[key];
		}

		public void SetValue(object key, object value)
		{
			_arguments[key] = value;
			foreach (KeyValuePair<string, ValueProvider> provider in _providers)
			{
				object newValue;
				if (!key.Equals(provider.Key) && provider.Value.OnArgumentChanged((string)key, value, _arguments[provider.Key], out newValue))
					_arguments[provider.Key] = newValue;
			}
		}

		public object GetKey(object value)
		{
			foreach (DictionaryEntry argument in _arguments)
			{
				if (Equals(value, argument.Value))
					return argument.Key;
			}
			return null;
		}

		public void Remove(object key)
		{
			_arguments.Remove(key);
		}

		#endregion

		#region Services and the type descriptor context converters are asked in

		protected override object GetService(Type service)
		{
			return _services.GetService(service) ?? base.GetService(service);
		}

		object IServiceProvider.GetService(Type service)
		{
			return GetService(service);
		}

		IContainer ITypeDescriptorContext.Container { get { return this; } }

		object ITypeDescriptorContext.Instance { get { return null; } }

		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return null; } }

		bool ITypeDescriptorContext.OnComponentChanging() { return true; }

		void ITypeDescriptorContext.OnComponentChanged() { }

		#endregion
	}
}
