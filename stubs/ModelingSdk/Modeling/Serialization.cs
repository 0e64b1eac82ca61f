// Stand-in for the DSL modeling SDK: XML serialization of domain classes (results, context, serializer directory and bases).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.Modeling
{
	public enum SerializationMessageKind
	{
		Error,
		Warning
	}

	/// <summary>
	/// A problem met while reading or writing a file, and where in the file it was met.
	/// </summary>
	public class SerializationMessage
	{
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
		{
			this.Kind = kind;
			this.Message = message;
			this.Location = location;
			this.Line = line;
			this.Column = column;
		}

		public SerializationMessageKind Kind { get; private set; }

		public string Message { get; private set; }

		public string Location { get; private set; }

		public int Line { get; private set; }

		public int Column { get; private set; }
	}

	/// <summary>
	/// The messages of a load or save; it has failed once an error is among them.
	/// </summary>
	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();

		public bool Failed { get; private set; }

		public void AddMessage(SerializationMessage message)
		{
			this.messages.Add(message);
			if (SerializationMessageKind.Error == message.Kind)
				this.Failed = true;
		}

		public IEnumerator<SerializationMessage> GetEnumerator()
		{
			return this.messages.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class SerializationException : Exception
	{
		public SerializationException(SerializationResult serializationResult)
		{
			this.SerializationResult = serializationResult;
		}

		public SerializationResult SerializationResult { get; private set; }
	}

	/// <summary>
	/// What a load or save of one file works with: the serializers, the file and the result.
	/// </summary>
	public class SerializationContext
	{
		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult result)
		{
			this.Directory = directory;
			this.Location = location;
			this.Result = result;
		}

		public DomainXmlSerializerDirectory Directory { get; private set; }

		public string Location { get; private set; }

		public SerializationResult Result { get; private set; }

		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
	}

	public static class SerializationUtilities
	{
		public static T GetValue<T>(string value)
		{
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
		}

		/// <summary>
		/// Converts the text of an attribute to a value; false when the text is no value of the type.
		/// </summary>
		public static bool TryGetValue<T>(string value, out T result)
		{
			try
			{
				result = GetValue<T>(value);
				return true;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is NotSupportedException)
			{
				result = default(T);
				return false;
			}
		}

		/// <summary>
		/// The text of a value as XML writes it (a Boolean as "true" or "false").
		/// </summary>
		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			if (value is bool)
				return XmlConvert.ToString((bool)(object)value);
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
		}

		/// <summary>
		/// The reader has already replaced the entities of an attribute, so the text is kept as it is.
		/// </summary>
		public static string UnescapeXmlString(string value)
		{
			return value;
		}

		/// <summary>
		/// Moves from an element's start tag to its first child element, or to its end tag when it has none.
		/// </summary>
		public static void SkipToFirstChild(XmlReader reader)
		{
			reader.Read();
			MoveToElementOrEndElement(reader);
		}

		/// <summary>
		/// Moves past the current element with all it holds (or past the current end tag) to the next
		/// element or end tag.
		/// </summary>
		public static void Skip(XmlReader reader)
		{
			reader.Skip();
			MoveToElementOrEndElement(reader);
		}

		private static void MoveToElementOrEndElement(XmlReader reader)
		{
			while (!reader.EOF && XmlNodeType.Element != reader.NodeType && XmlNodeType.EndElement != reader.NodeType)
				reader.Read();
		}

		/// <summary>
		/// A name for the element in messages: its domain class and id.
		/// </summary>
		public static string GetElementName(ModelElement element)
		{
			return null == element ? string.Empty : string.Format(CultureInfo.CurrentCulture, "{0} {1}", element.GetDomainClass().Name, element.Id);
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, Exception exception)
		{
			XmlException xmlException = exception as XmlException;
			serializationContext.Result.AddMessage(new SerializationMessage(kind, exception.Message, serializationContext.Location,
				null == xmlException ? 0 : xmlException.LineNumber, null == xmlException ? 0 : xmlException.LinePosition));
		}

		/// <summary>
		/// Adds a message of a validation run to the result: an error fails it.
		/// </summary>
		public static void AddValidationMessage(SerializationResult serializationResult, ValidationMessage validationMessage)
		{
			SerializationMessageKind kind = ValidationMessageKind.Error == validationMessage.Kind ? SerializationMessageKind.Error : SerializationMessageKind.Warning;
			serializationResult.AddMessage(new SerializationMessage(kind, validationMessage.Description, null, 0, 0));
		}
	}

	public class RootElementSettings
	{
		public string SchemaTargetNamespace { get; set; }

		public Version Version { get; set; }
	}

	public interface ISchemaResolver
	{
		IList<string> ResolveSchema(string targetNamespace);
	}

	/// <summary>
	/// Reads and writes one domain class as XML. The members here are those of a class with no XML
	/// form of its own; each domain class's serializer overrides them.
	/// </summary>
	public abstract class DomainClassXmlSerializer
	{
		protected DomainClassXmlSerializer()
		{
		}

		public virtual string XmlTagName
		{
			get { return string.Empty; }
		}

		public virtual string MonikerTagName
		{
			get { return string.Empty; }
		}

		public virtual string MonikerAttributeName
		{
			get { return string.Empty; }
		}

		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			SerializationUtilities.Skip(reader);
		}

		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
		}

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
		}

		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Write(serializationContext, element, writer, null);
		}

		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		public virtual void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Read(serializationContext, element, reader);
		}

		public virtual void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Write(serializationContext, element, writer, null);
		}
	}

	public class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
	}

	public abstract class DomainXmlSerializationBehavior
	{
		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
	}

	public class DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
		{
			this.DomainClassId = domainClassId;
			this.SerializerType = serializerType;
		}

		public Guid DomainClassId { get; private set; }

		public Type SerializerType { get; private set; }
	}

	/// <summary>
	/// The serializers of the behaviors added to it, by domain class id.
	/// </summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, DomainClassXmlSerializer> serializers = new Dictionary<Guid, DomainClassXmlSerializer>();

		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			foreach (DomainXmlSerializerDirectoryEntry entry in behavior.AllSerializers)
				this.serializers[entry.DomainClassId] = (DomainClassXmlSerializer)Activator.CreateInstance(entry.SerializerType, true);
		}

		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			this.serializers.TryGetValue(domainClassId, out serializer);
			return serializer;
		}

		/// <summary>
		/// The serializers, by the id of the domain class each one is for.
		/// </summary>
		internal IEnumerable<KeyValuePair<Guid, DomainClassXmlSerializer>> Serializers
		{
			get { return this.serializers; }
		}
	}
}
