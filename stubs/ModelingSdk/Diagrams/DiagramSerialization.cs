// Stand-in for the DSL modeling SDK: XML serialization of diagrams and shapes, and their fix-up after loading.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public abstract partial class ShapeElement
	{
		/// <summary>
		/// Called after loading on a shape whose subject couldn't be found.
		/// </summary>
		public void OnOrphaned(SerializationResult serializationResult)
		{
			throw new NotImplementedException();
		}
	}

	public abstract partial class Diagram
	{
		public void PostDeserialization(bool loadSucceeded)
		{
			throw new NotImplementedException();
		}

		public void IterateShapes(IShapeIterator shapeIterator)
		{
			throw new NotImplementedException();
		}

		public bool IsOrphaned(ShapeElement shape)
		{
			throw new NotImplementedException();
		}
	}

	public abstract class DiagramSerializer : DomainClassXmlSerializer
	{
		protected void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotImplementedException();
		}

		protected void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotImplementedException();
		}

		protected void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			throw new NotImplementedException();
		}

		protected void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}

	public abstract class NodeShapeSerializer : DomainClassXmlSerializer
	{
		protected void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotImplementedException();
		}

		protected void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotImplementedException();
		}

		protected void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			throw new NotImplementedException();
		}

		protected void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// The serializers of the diagram domain model itself: none of its own here.
	/// </summary>
	public sealed class CoreDesignSurfaceSerializationBehavior : DomainXmlSerializationBehavior
	{
		private static readonly CoreDesignSurfaceSerializationBehavior instance = new CoreDesignSurfaceSerializationBehavior();

		private CoreDesignSurfaceSerializationBehavior()
		{
		}

		public static CoreDesignSurfaceSerializationBehavior Instance
		{
			get { return instance; }
		}

		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get { return new List<DomainXmlSerializerDirectoryEntry>().AsReadOnly(); }
		}
	}

	public class CoreDesignSurfaceSerializationBehaviorMonikerResolver : SimpleMonikerResolver
	{
		private readonly DomainXmlSerializerDirectory directory;

		public CoreDesignSurfaceSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory)
			: base(store)
		{
			this.directory = directory;
		}

		protected override string CalculateQualifiedName(ModelElement element)
		{
			return this.directory.GetSerializer(element.GetDomainClass().Id).CalculateQualifiedName(this.directory, element);
		}
	}
}
