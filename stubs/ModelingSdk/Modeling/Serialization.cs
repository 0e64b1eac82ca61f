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

		public bool Failed { get; set; }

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

		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
		}

		public static string UnescapeXmlString(string value)
		{
			return value;
		}

		public static void SkipToFirstChild(XmlReader reader)
		{
			throw new NotImplementedException();
		}

		public static void Skip(XmlReader reader)
		{
			throw new NotImplementedException();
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
			serializationContext.Result.AddMessage(new SerializationMessage(kind, exception.Message, serializationContext.Location, 0, 0));
		}

		public static void AddValidationMessage(SerializationResult serializationResult, ValidationMessage validationMessage)
		{
			throw new NotImplementedException();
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
	/// Reads and writes one domain class as XML.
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
			throw new NotImplementedException();
		}

		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotImplementedException();
		}

		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotImplementedException();
		}

		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotImplementedException();
		}

		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotImplementedException();
		}

		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			throw new NotImplementedException();
		}

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotImplementedException();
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
	}
}
