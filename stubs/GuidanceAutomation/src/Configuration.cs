// Stand-in for the guidance automation framework: the configuration of the running package and recipe.
using System.Xml;

namespace Microsoft.Practices.RecipeFramework.Configuration
{
	public class GuidancePackage
	{
		string _caption;

		public GuidancePackage(string caption)
		{
			_caption = caption;
		}

		public string Caption
		{
			get { return _caption; }
		}
	}

	public class Recipe
	{
		RecipeGatheringServiceData _gatheringServiceData;

		/// <summary>
		/// The data the recipe's wizard gathers arguments with; null makes the wizard show its defaults.
		/// </summary>
		public RecipeGatheringServiceData GatheringServiceData
		{
			get { return _gatheringServiceData; }
			set { _gatheringServiceData = value; }
		}
	}

	public class RecipeGatheringServiceData
	{
		XmlElement _any;

		/// <summary>
		/// The values gathered so far, or null when none are held.
		/// </summary>
		public XmlElement Any
		{
			get { return _any; }
			set { _any = value; }
		}
	}
}
