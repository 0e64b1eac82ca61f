// Stand-in for the guidance automation framework: the services a running recipe offers its actions, converters and value providers.
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Practices.Common.Services;
using Microsoft.Practices.RecipeFramework.Configuration;

namespace Microsoft.Practices.RecipeFramework.Services
{
	/// <summary>
	/// The package and the recipe that are running.
	/// </summary>
	public interface IConfigurationService
	{
		GuidancePackage CurrentPackage { get; }

		Recipe CurrentRecipe { get; }
	}

	/// <summary>
	/// Resolves types for the package; BasePath is the folder the package is installed in.
	/// </summary>
	public class TypeResolutionService : ITypeResolutionService
	{
		string _basePath;

		public TypeResolutionService(string basePath)
		{
			_basePath = basePath;
		}

		public string BasePath
		{
			get { return _basePath; }
		}

		public Assembly GetAssembly(AssemblyName name) { throw new NotImplementedException(); }
		public Assembly GetAssembly(AssemblyName name, bool throwOnError) { throw new NotImplementedException(); }
		public Type GetType(string name) { throw new NotImplementedException(); }
		public Type GetType(string name, bool throwOnError) { throw new NotImplementedException(); }
		public Type GetType(string name, bool throwOnError, bool ignoreCase) { throw new NotImplementedException(); }
		public void ReferenceAssembly(AssemblyName name) { throw new NotImplementedException(); }
		public string GetPathOfAssembly(AssemblyName name) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// Evaluates an expression against the recipe's arguments: each $(Name) is replaced by the text of
	/// the argument of that name (empty when it has no value).
	/// </summary>
	public class ExpressionEvaluationService
	{
		static readonly Regex Argument = new Regex(@"\$\((\w+)\)");

		public object Evaluate(string expression, ServiceAdapterDictionary arguments)
		{
			return Argument.Replace(expression, delegate(Match match)
			{
				return Convert.ToString(arguments[match.Groups[1].Value]);
			});
		}
	}
}

namespace Microsoft.Practices.Common.Services
{
	/// <summary>
	/// Reads the recipe's arguments, by name, through its dictionary service.
	/// </summary>
	public class ServiceAdapterDictionary
	{
		IDictionaryService _service;

		public ServiceAdapterDictionary(IDictionaryService service)
		{
			_service = service;
		}

		public object this[string key]
		{
			get { return _service.GetValue(key); }
		}
	}
}
