namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Resources;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Logs the problems that the serializers of the EditorConfiguration domain model meet into the serialization result.
	/// </summary>
	internal static class EditorConfigurationSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// The resources holding the message texts.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get { return EditorConfigurationDomainModel.SingletonResourceManager; }
		}

		internal static void UnexpectedXmlElement(SerializationContext serializationContext, XmlReader reader)
		{
			throw new NotImplementedException();
		}

		internal static void IgnoredPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			throw new NotImplementedException();
		}

		internal static void MissingId(SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			throw new NotImplementedException();
		}

		internal static void InvalidPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			throw new NotImplementedException();
		}

		internal static void MissingMoniker(SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			throw new NotImplementedException();
		}

		internal static void ExpectingShortFormRelationship(SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			throw new NotImplementedException();
		}

		internal static void SchemaValidationError(SerializationContext serializationContext, XmlReader reader, string message)
		{
			throw new NotImplementedException();
		}

		internal static void AmbiguousSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace, string schemaFile)
		{
			throw new NotImplementedException();
		}

		internal static void NoSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace)
		{
			throw new NotImplementedException();
		}

		internal static void VersionMismatch(SerializationContext serializationContext, XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			throw new NotImplementedException();
		}

		internal static void CannotMonikerizeElement(SerializationContext serializationContext, string elementName)
		{
			throw new NotImplementedException();
		}

		internal static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			throw new NotImplementedException();
		}

		internal static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			throw new NotImplementedException();
		}

		internal static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			throw new NotImplementedException();
		}
	}
}
