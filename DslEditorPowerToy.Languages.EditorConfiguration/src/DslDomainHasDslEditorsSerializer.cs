namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Diagnostics;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializer for the DslDomainHasDslEditors relationship. A link is written in full form, as an
	/// element holding its DslEditor, only when it is of a class derived from DslDomainHasDslEditors;
	/// otherwise DslDomainSerializer writes the editor alone.
	/// </summary>
	public partial class DslDomainHasDslEditorsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// Standard DomainRelationshipXmlSerializer constructor
		/// </summary>
		public DslDomainHasDslEditorsSerializer()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// The xml tag name to use when writing or reading instances of DslDomainHasDslEditors.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "dslDomainHasDslEditors"; }
		}
		#endregion

		#region Read methods
		/// <summary>
		/// Reads the link's DslEditor, the target of the link, from its children; the source is set
		/// by the caller.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">DslDomainHasDslEditors to read into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the DslEditor that the reader is on as the target of a link that has none yet.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">DslDomainHasDslEditors to read into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DslDomainHasDslEditors link = element as DslDomainHasDslEditors;
			Debug.Assert(link != null, "Expecting an instance of DslDomainHasDslEditors!");
			if (link.DslEditor != null)
			{
				return;
			}
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(DslEditor.DomainClassId);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for DslEditor!");
			DslEditor target = targetSerializer.TryCreateInstance(serializationContext, reader, link.Partition) as DslEditor;
			if (target != null)
			{
				DomainRoleInfo.SetRolePlayer(link, DslDomainHasDslEditors.DslEditorDomainRoleId, target);
				serializationContext.Directory.GetSerializer(target.GetDomainClass().Id).Read(serializationContext, target, reader);
			}
		}

		/// <summary>
		/// Creates a DslDomainHasDslEditors, with no role players yet, when the reader is on its tag.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="reader">The XmlReader supplying XML data.</param>
		/// <param name="partition">Partition instance to populate.</param>
		/// <returns>The new link, or null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && string.Compare(reader.LocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
			{
				return this.CreateInstance(serializationContext, reader, partition);
			}
			return null;
		}

		/// <summary>
		/// Creates an instance of DslDomainHasDslEditors with the Id of the reader's element.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			Guid idNative;
			try
			{
				if (id == null)
				{
					idNative = Guid.NewGuid();
					EditorConfigurationSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idNative);
				}
				else
				{
					idNative = new Guid(id);
				}
			}
			catch (FormatException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
				return null;
			}
			catch (OverflowException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
				return null;
			}
			return new DslDomainHasDslEditors(partition, new RoleAssignment[0], new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, idNative) });
		}
		#endregion

		#region Write methods
		/// <summary>
		/// Writes the link in full form: its Id and, inside, its DslEditor.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">DslDomainHasDslEditors to write.</param>
		/// <param name="writer">XmlWriter to write xml into.</param>
		/// <param name="rootElementSettings">Settings to use when writing a root configuration element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			DslDomainHasDslEditors link = element as DslDomainHasDslEditors;
			Debug.Assert(link != null, "Expecting an instance of DslDomainHasDslEditors!");
			writer.WriteStartElement(this.XmlTagName);
			writer.WriteAttributeString("Id", link.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			if (!serializationContext.Result.Failed && link.DslEditor != null)
			{
				serializationContext.Directory.GetSerializer(link.DslEditor.GetDomainClass().Id).Write(serializationContext, link.DslEditor, writer);
			}
			writer.WriteEndElement();
		}
		#endregion
	}
}
