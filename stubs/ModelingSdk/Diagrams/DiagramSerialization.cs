// Stand-in for the DSL modeling SDK: XML serialization of diagrams and shapes, and their fix-up after loading.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public abstract partial class ShapeElement
	{
		/// <summary>
		/// Called after loading on a shape that shows no element: it is deleted.
		/// </summary>
		public void OnOrphaned(SerializationResult serializationResult)
		{
			Delete();
		}
	}

	public abstract partial class Diagram
	{
		/// <summary>
		/// After a load, gives each element embedded under the diagram's subject its shape where the
		/// file had none; after a failed load, lets go of the subject.
		/// </summary>
		public void PostDeserialization(bool loadSucceeded)
		{
			if (!loadSucceeded)
				this.ModelElement = null;
			else if (null != this.ModelElement)
				FixUpChildShapes(this.ModelElement);
		}

		private static void FixUpChildShapes(ModelElement parent)
		{
			foreach (ElementLink link in parent.links.ToArray())
			{
				DomainRelationshipInfo relationship = (DomainRelationshipInfo)link.GetDomainClass();
				if (!relationship.IsEmbedding || parent != link.GetRolePlayer(relationship.roles[0].Id))
					continue;
				ModelElement child = link.GetRolePlayer(relationship.roles[1].Id);
				FixUpDiagram(parent, child);
				FixUpChildShapes(child);
			}
		}

		/// <summary>
		/// Visits every shape nested in the diagram, at any depth.
		/// </summary>
		public void IterateShapes(IShapeIterator shapeIterator)
		{
			IterateShapes(this, shapeIterator);
		}

		private static void IterateShapes(ShapeElement parentShape, IShapeIterator shapeIterator)
		{
			foreach (ShapeElement shape in parentShape.NestedChildShapes)
			{
				shapeIterator.OnShape(shape);
				IterateShapes(shape, shapeIterator);
			}
		}

		public bool IsOrphaned(ShapeElement shape)
		{
			return null == shape.ModelElement || shape.ModelElement.IsDeleted;
		}
	}

	/// <summary>
	/// Reads and writes a diagram: the shapes nested in it. Its subject is given after loading, and
	/// it has no properties of its own to keep.
	/// </summary>
	public abstract class DiagramSerializer : DomainClassXmlSerializer
	{
		protected void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		protected void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeXml.ReadElements(serializationContext, (ShapeElement)element, reader, false);
		}

		protected void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		protected void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeXml.WriteNestedChildShapes(serializationContext, (ShapeElement)element, writer);
		}
	}

	/// <summary>
	/// Reads and writes a node shape: its bounds, the moniker of the element it shows and the shapes
	/// nested in it.
	/// </summary>
	public abstract class NodeShapeSerializer : DomainClassXmlSerializer
	{
		protected void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeXml.ReadBounds((ShapeElement)element, reader);
		}

		protected void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeXml.ReadElements(serializationContext, (ShapeElement)element, reader, true);
		}

		protected void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeXml.WriteBounds((ShapeElement)element, writer);
		}

		protected void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeXml.WriteSubjectMoniker(serializationContext, (ShapeElement)element, writer);
			ShapeXml.WriteNestedChildShapes(serializationContext, (ShapeElement)element, writer);
		}
	}

	/// <summary>
	/// The XML of a shape: an "absoluteBounds" attribute ("x, y, width, height"), the moniker of the
	/// element it shows, written by that element's serializer, and a "nestedChildShapes" element
	/// holding the shapes nested in it.
	/// </summary>
	internal static class ShapeXml
	{
		private const string BoundsAttribute = "absoluteBounds";
		private const string NestedChildShapesElement = "nestedChildShapes";

		// The link from a shape to the element it shows is no domain relationship here, and has no XML of its own.
		private static readonly DomainRelationshipXmlSerializer presentationSerializer = new DomainRelationshipXmlSerializer();

		internal static void ReadBounds(ShapeElement shape, XmlReader reader)
		{
			string[] values = (reader.GetAttribute(BoundsAttribute) ?? string.Empty).Split(',');
			double[] bounds = new double[4];
			if (bounds.Length != values.Length)
				return;
			for (int i = 0; i < bounds.Length; i++)
			{
				if (!double.TryParse(values[i], NumberStyles.Float, CultureInfo.InvariantCulture, out bounds[i]))
					return;
			}
			RectangleD absoluteBounds = new RectangleD();
			absoluteBounds.X = bounds[0];
			absoluteBounds.Y = bounds[1];
			absoluteBounds.Width = bounds[2];
			absoluteBounds.Height = bounds[3];
			shape.AbsoluteBounds = absoluteBounds;
		}

		internal static void WriteBounds(ShapeElement shape, XmlWriter writer)
		{
			RectangleD bounds = shape.AbsoluteBounds;
			writer.WriteAttributeString(BoundsAttribute, string.Join(", ", new string[] { XmlConvert.ToString(bounds.X), XmlConvert.ToString(bounds.Y), XmlConvert.ToString(bounds.Width), XmlConvert.ToString(bounds.Height) }));
		}

		/// <summary>
		/// Reads the child elements it knows, and stops at the first it doesn't, for the caller to report.
		/// </summary>
		internal static void ReadElements(SerializationContext serializationContext, ShapeElement shape, XmlReader reader, bool readSubject)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
			{
				if (NestedChildShapesElement == reader.LocalName)
					ReadNestedChildShapes(serializationContext, shape, reader);
				else if (!readSubject || !ReadSubjectMoniker(serializationContext, shape, reader))
					return;
			}
		}

		private static void ReadNestedChildShapes(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			while (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
			{
				ShapeElement childShape = null;
				foreach (KeyValuePair<Guid, DomainClassXmlSerializer> entry in serializationContext.Directory.Serializers)
				{
					if (reader.LocalName == entry.Value.XmlTagName && typeof(ShapeElement).IsAssignableFrom(shape.Partition.DomainDataDirectory.GetDomainClass(entry.Key).ImplementationClass))
					{
						childShape = (ShapeElement)entry.Value.TryCreateInstance(serializationContext, reader, shape.Partition);
						break;
					}
				}
				// A shape of no known class is passed over.
				if (null == childShape)
				{
					SerializationUtilities.Skip(reader);
					continue;
				}
				shape.AddNestedChild(childShape, false);
				serializationContext.Directory.GetSerializer(childShape.GetDomainClass().Id).Read(serializationContext, childShape, reader);
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads a moniker of the element the shape shows, and resolves it through the store's resolver
		/// for the element's domain model; false when no serializer has a moniker of this tag.
		/// </summary>
		private static bool ReadSubjectMoniker(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			foreach (KeyValuePair<Guid, DomainClassXmlSerializer> entry in serializationContext.Directory.Serializers)
			{
				if (reader.LocalName != entry.Value.MonikerTagName)
					continue;
				// The link to the element shown is no domain relationship here, so the moniker names none.
				Moniker moniker = entry.Value.TryCreateMonikerInstance(serializationContext, reader, shape, Guid.Empty, shape.Partition);
				if (null != moniker)
				{
					Guid domainModelId = shape.Partition.DomainDataDirectory.GetDomainClass(moniker.Key.DomainClassId).DomainModel.Id;
					SimpleMonikerResolver resolver = shape.Store.FindMonikerResolver(domainModelId) as SimpleMonikerResolver;
					if (null != resolver)
						shape.ModelElement = resolver.Resolve(moniker);
				}
				SerializationUtilities.Skip(reader);
				return true;
			}
			return false;
		}

		internal static void WriteSubjectMoniker(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer)
		{
			if (null == shape.ModelElement)
				return;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(shape.ModelElement.GetDomainClass().Id);
			if (null != serializer)
				serializer.WriteMoniker(serializationContext, shape.ModelElement, writer, shape, presentationSerializer);
		}

		internal static void WriteNestedChildShapes(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer)
		{
			if (0 == shape.NestedChildShapes.Count)
				return;
			writer.WriteStartElement(NestedChildShapesElement);
			foreach (ShapeElement childShape in shape.NestedChildShapes)
			{
				if (serializationContext.Result.Failed)
					break;
				serializationContext.Directory.GetSerializer(childShape.GetDomainClass().Id).Write(serializationContext, childShape, writer);
			}
			writer.WriteEndElement();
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
