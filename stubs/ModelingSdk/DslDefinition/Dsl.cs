// Stand-in for the DSL modeling SDK: the definition of a domain-specific language, by its names.
namespace Microsoft.VisualStudio.Modeling.DslDefinition
{
	public class Dsl
	{
		public string Name { get; set; }

		public string DisplayName { get; set; }
	}
}
