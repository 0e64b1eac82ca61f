namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializer for the DslDomainHasDslEditors relationship.
	/// </summary>
	public partial class DslDomainHasDslEditorsSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Standard DomainRelationshipXmlSerializer constructor
		/// </summary>
		public DslDomainHasDslEditorsSerializer()
		{
		}
	}
}
