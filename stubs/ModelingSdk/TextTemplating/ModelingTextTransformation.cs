// Stand-in for the modeling host's text-transformation base, which templates using a DSL's directive processor inherit.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
	/// <summary>
	/// A text transformation with a store: the processors' pre-initialization code adds the domain
	/// models, Initialize makes the store from them, and the post-initialization code loads into it.
	/// </summary>
	public abstract class ModelingTextTransformation : TextTransformation
	{
		private readonly List<Type> domainModels = new List<Type>();
		private Store store;

		protected Store Store
		{
			get { return this.store; }
		}

		public override void Initialize()
		{
			base.Initialize();
			this.store = new Store(null, this.domainModels.ToArray());
		}

		protected void AddDomainModel(Type domainModelType)
		{
			if (!this.domainModels.Contains(domainModelType))
				this.domainModels.Add(domainModelType);
		}

		/// <summary>
		/// Validates the store in the categories named, separated by '|' (e.g. "Open|Load"), and adds
		/// each message to errors, warnings as warnings.
		/// </summary>
		protected void ValidateStore(string categories, CompilerErrorCollection errors)
		{
			ValidationCategories validationCategories = 0;
			foreach (string category in categories.Split('|'))
				validationCategories |= (ValidationCategories)Enum.Parse(typeof(ValidationCategories), category.Trim(), true);
			ValidationController controller = new ValidationController();
			controller.Validate(this.store, validationCategories);
			foreach (ValidationMessage message in controller.ValidationMessages)
			{
				CompilerError error = new CompilerError(string.Empty, 0, 0, message.Code, message.Description);
				error.IsWarning = ValidationMessageKind.Warning == message.Kind;
				errors.Add(error);
			}
		}

		/// <summary>
		/// Turns a path relative to the model file into one relative to the template file; a rooted
		/// path is returned as it is.
		/// </summary>
		public static string ConvertModelRelativePathToTemplateRelativePath(string modelPath, string templatePath, string path)
		{
			if (Path.IsPathRooted(path))
				return path;
			string fullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(modelPath)), path));
			Uri templateFolder = new Uri(Path.GetDirectoryName(Path.GetFullPath(templatePath)) + Path.DirectorySeparatorChar);
			string relativePath = Uri.UnescapeDataString(templateFolder.MakeRelativeUri(new Uri(fullPath)).ToString());
			return relativePath.Replace('/', Path.DirectorySeparatorChar);
		}
	}
}
