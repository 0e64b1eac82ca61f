/*
 * Turns the problems the serializers meet into SerializationMessage entries on a
 * SerializationResult. Each public method chooses a resource name, a severity and the format
 * arguments. Problems found while reading use the AddMessage overload that takes its location from
 * the context and its line and column from the reader. Problems found later, when monikers are
 * resolved, use the overload that takes all three from the Moniker. Message text comes from the
 * domain model's resources in the current UI culture and is formatted in the current culture.
 */
namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Globalization;
	using System.Resources;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Logs the problems that the serializers of the EditorConfiguration domain model meet into the serialization result.
	/// A problem that leaves the file readable, the part concerned being skipped, ignored or given a new Id, is a warning;
	/// one that leaves the model wrong or incomplete is an error, and fails the result.
	/// </summary>
	internal static class EditorConfigurationSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// The resources holding the message texts.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			// Each resourceName passed to AddMessage must exist in these resources, because a
			// missing key gives string.Format a null format.
			get { return EditorConfigurationDomainModel.SingletonResourceManager; }
		}

		internal static void UnexpectedXmlElement(SerializationContext serializationContext, XmlReader reader)
		{
			// The serializers log this and then skip the element, so reading continues.
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "UnexpectedXmlElement", reader.Name);
		}

		internal static void IgnoredPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "IgnoredPropertyValue", propertyName, propertyType.Name, value);
		}

		internal static void MissingId(SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			// The generated Guid goes into the text so the user can see which Id replaced the
			// missing one; reading continues with it.
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "MissingId", reader.Name, newId);
		}

		internal static void InvalidPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			// This is an error: for example, CreateInstance reports a malformed Id Guid here and
			// then returns null instead of creating the link.
			AddMessage(serializationContext.Result, SerializationMessageKind.Error, serializationContext.Location, reader, "InvalidPropertyValue", propertyName, propertyType.Name, value);
		}

		internal static void MissingMoniker(SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			// Passes the element name and the name of the attribute that should have held the
			// moniker.
			AddMessage(serializationContext.Result, SerializationMessageKind.Error, serializationContext.Location, reader, "MissingMoniker", reader.Name, monikerAttributeName);
		}

		internal static void ExpectingShortFormRelationship(SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "ExpectingShortFormRelationship", relationshipType.Name);
		}

		internal static void SchemaValidationError(SerializationContext serializationContext, XmlReader reader, string message)
		{
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "SchemaValidationError", message);
		}

		internal static void AmbiguousSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace, string schemaFile)
		{
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "AmbiguousSchema", targetNamespace, schemaFile);
		}

		internal static void NoSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace)
		{
			AddMessage(serializationContext.Result, SerializationMessageKind.Warning, serializationContext.Location, reader, "NoSchema", targetNamespace);
		}

		internal static void VersionMismatch(SerializationContext serializationContext, XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			// Both versions are formatted into the text, expected first and then actual.
			AddMessage(serializationContext.Result, SerializationMessageKind.Error, serializationContext.Location, reader, "VersionMismatch", expectedVersion, actualVersion);
		}

		internal static void CannotMonikerizeElement(SerializationContext serializationContext, string elementName)
		{
			// There is no reader here, so null is passed and the message gets line and column 0.
			AddMessage(serializationContext.Result, SerializationMessageKind.Error, serializationContext.Location, null, "CannotMonikerizeElement", elementName);
		}

		internal static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// The position comes from the moniker, which recorded where it was read.
			AddMessage(serializationResult, SerializationMessageKind.Error, moniker, "UnresolvedMoniker", moniker.Key.MonikerName);
		}

		internal static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			// This is only a warning: the moniker resolved, but to a link that is already present.
			AddMessage(serializationResult, SerializationMessageKind.Warning, moniker, "MonikerResolvedToDuplicateLink", moniker.Key.MonikerName);
		}

		internal static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			// Both clashing elements are named through SerializationUtilities.GetElementName so
			// the user can tell them apart.
			AddMessage(serializationContext.Result, SerializationMessageKind.Error, serializationContext.Location, null, "AmbiguousMoniker", moniker, SerializationUtilities.GetElementName(element1), SerializationUtilities.GetElementName(element2));
		}

		/// <summary>
		/// Adds the message at the reader's line and column, when it gives them.
		/// </summary>
		private static void AddMessage(SerializationResult serializationResult, SerializationMessageKind kind, string location, XmlReader reader, string resourceName, params object[] args)
		{
			// A null reader, or a reader without line information, gives 0 for both line and
			// column.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			// The resource text supplies placeholders such as {0} and {1}, which are filled from
			// args in order.
			serializationResult.AddMessage(new SerializationMessage(kind, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString(resourceName, CultureInfo.CurrentUICulture), args),
				location, null == lineInfo ? 0 : lineInfo.LineNumber, null == lineInfo ? 0 : lineInfo.LinePosition));
		}

		/// <summary>
		/// Adds the message at the place in its file where the moniker was read.
		/// </summary>
		private static void AddMessage(SerializationResult serializationResult, SerializationMessageKind kind, Moniker moniker, string resourceName, params object[] args)
		{
			// Unlike the reader overload, location, line and column all come from the moniker.
			serializationResult.AddMessage(new SerializationMessage(kind, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString(resourceName, CultureInfo.CurrentUICulture), args),
				moniker.Location, moniker.Line, moniker.Column));
		}
	}
}
