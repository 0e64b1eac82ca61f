namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.XPath;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Custom serializer for DslDomain
	/// domain class.
	/// </summary>
	public partial class DslDomainSerializer : DomainClassXmlSerializer
	{
		#region Private Fields
		/// <summary>
		/// A mapping from root element name to domain class info
		/// for derived element classes. This allows for generic
		/// serialization of embedded subclasses
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// A mapping from root element name to domain class info
		/// for derived Moniker elements. This allows for generic
		/// serialization of embedded subclasses
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructor
		/// <summary>
		/// Standard DomainClassXmlSerializer constructor
		/// </summary>
		public DslDomainSerializer()
		{
		}
		#endregion

		#region Standard XmlSerializer Instance methods
		/// <summary>
		/// Transforms XML into Domain Mode State.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to read data into.</param>
		/// <param name="reader">The XmlReader to read data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// The attributes are read first, while the reader is still on the start tag, because
			// moving to the first child would lose access to them.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Each pass reads the children it recognises. If the reader is still sitting
					// on an element after that, the element is unknown, so it is reported and
					// skipped, which also stops the loop from spinning on the same node.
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
			}
			// Skip runs on every path, even after a failure or an empty element, so the reader
			// always ends up past this element's end tag and the caller's loop can carry on with
			// the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Customizes reading serialized property values from attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to read data into.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The DslDomain cast is only checked by the assert. In a release build, passing some
			// other element would cause a NullReferenceException when the first attribute is
			// found.
			DslDomain elem = element as DslDomain;
			Debug.Assert(elem != null, "Expecting an instance of DslDomain");

			if (!serializationContext.Result.Failed)
			{
				string toolWindowBitmapsFile;
				toolWindowBitmapsFile = reader.GetAttribute("toolWindowBitmapsFile");
				if (toolWindowBitmapsFile != null)
				{
					string toolWindowBitmapsFileNative;
					// A value that cannot be converted is logged as ignored, and the property
					// keeps its current value. Reading the other attributes continues.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(toolWindowBitmapsFile), out toolWindowBitmapsFileNative))
					{
						elem.ToolWindowBitmapsFile = toolWindowBitmapsFileNative;
					}
					else
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
							serializationContext, reader, "toolWindowBitmapsFile", typeof(System.String), toolWindowBitmapsFile);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string toolWindowTitle;
				toolWindowTitle = reader.GetAttribute("toolWindowTitle");
				if (toolWindowTitle != null)
				{
					string toolWindowTitleNative;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(toolWindowTitle), out toolWindowTitleNative))
					{
						elem.ToolWindowTitle = toolWindowTitleNative;
					}
					else
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
							serializationContext, reader, "toolWindowTitle", typeof(System.String), toolWindowTitle);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string navigationStyle;
				navigationStyle = reader.GetAttribute("navigationStyle");
				if (navigationStyle != null)
				{
					DslEditorPowerToy.Controls.NavigationOrientationStyle navigationStyleNative;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(navigationStyle), out navigationStyleNative))
					{
						elem.NavigationStyle = navigationStyleNative;
					}
					else
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
							serializationContext, reader, "navigationStyle", typeof(DslEditorPowerToy.Controls.NavigationOrientationStyle), navigationStyle);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string hostingStyle;
				hostingStyle = reader.GetAttribute("hostingStyle");
				if (hostingStyle != null)
				{
					EditorHostStyle hostingStyleNative;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(hostingStyle), out hostingStyleNative))
					{
						elem.HostingStyle = hostingStyleNative;
					}
					else
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
							serializationContext, reader, "hostingStyle", typeof(EditorHostStyle), hostingStyle);
					}
				}
			}
		} 

		/// <summary>
		/// Customizes reading serialized child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to read children into.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DslDomain elem = element as DslDomain;
			Debug.Assert(elem != null, "Expecting an instance of DslDomain!");

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) ReadChildElements(serializationContext, elem, reader);
		} 

		/// <summary>
		/// Handles reading serialized child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">DslDomain to read into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		private static void ReadChildElements(SerializationContext serializationContext, DslDomain element, XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The tag match uses CurrentCulture comparison, so "dslEditors" must match in case
				// as written. A child with any other name is left for the loop in Read, which
				// reports it as unexpected.
				if (string.Compare(reader.LocalName, "dslEditors", StringComparison.CurrentCulture) == 0)
				{
					// An empty <dslEditors/> has no children and no end tag, so it is just
					// skipped. Calling SkipToFirstChild on it would move past its siblings.
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
					}
					else
					{
						SerializationUtilities.SkipToFirstChild(reader); 
						ReadDslDomainHasDslEditorsInstances(serializationContext, element, reader); 
						// This consumes the end tag of the dslEditors wrapper after its children
						// have been read.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Read serialized DslDomainHasDslEditors elements
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">DslDomain to read child elements into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		private static void ReadDslDomainHasDslEditorsInstances(SerializationContext serializationContext, DslDomain element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer subclassSerializer;
				// The base DslEditor serializer only picks the instance to create, and it may
				// choose a derived editor class. The actual read is then done by the serializer
				// for the runtime class of that instance.
				subclassSerializer = serializationContext.Directory.GetSerializer(DslEditor.DomainClassId);
				Debug.Assert(subclassSerializer != null, "Cannot find serializer for DslEditor!");
				DslEditor subclassInstance;
				subclassInstance = subclassSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DslEditor;
				if (subclassInstance != null)
				{
					element.DslEditors.Add(subclassInstance);
					ModelElement modelElement;
					modelElement = subclassInstance;
					DomainClassXmlSerializer modelElementSerializer;
					modelElementSerializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
					Debug.Assert(modelElementSerializer != null, "Cannot find serializer for " + modelElement.GetDomainClass().Name + "!");
					modelElementSerializer.Read(serializationContext, modelElement, reader);
				}
				else
				{
					// Finish reading the relationship element
					Type relType = typeof(DslDomainHasDslEditors);
					DomainRelationshipXmlSerializer relTypeSerializer = serializationContext.Directory.GetSerializer(DslDomainHasDslEditors.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relTypeSerializer != null, "Cannot find serializer for DslDomainHasDslEditors!");
					DslDomainHasDslEditors relInstance = relTypeSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DslDomainHasDslEditors;
					if (relInstance != null)
					{
						// A link of exactly the base relationship type was written in full form.
						// It is still read, but a message is logged because such links are
						// normally written in short form as the bare child element.
						if (relInstance.GetType() == relType)
						{
							EditorConfigurationSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DslDomainHasDslEditors));
						}
						// The source role is set to this domain before the relationship serializer
						// reads the link, so the link is attached to this element and not left
						// with no parent.
						DomainRoleInfo.SetRolePlayer(relInstance, DslDomainHasDslEditors.DslDomainDomainRoleId, element);
						ModelElement modelElement;
						modelElement = relInstance;
						DomainClassXmlSerializer modelElementSerializer;
						modelElementSerializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
						Debug.Assert(modelElementSerializer != null, "Cannot find serializer for " + modelElement.GetDomainClass().Name + "!");
						modelElementSerializer.Read(serializationContext, modelElement, reader);
					}
					else
					{
						// A child that is neither an editor nor an editor link is skipped without
						// any message. This keeps the loop moving, because otherwise the reader
						// would stay on the same node and never advance.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Looks at <paramref name="reader"/> and returns an appropriate
		/// instance of DslDomain in <paramref name="partition"/>
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="reader">The XmlReader supplying XML data.</param>
		/// <param name="partition">Partition instance to populate.</param>
		/// <returns>ModelElement instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// If the tag is not this class's own tag, it may belong to a derived class. The
				// lookup table is built once, the first time it is needed, and is cached in the
				// field. An unknown tag returns null and nothing is created.
				if (string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// The base serializer's own tag creates the base class directly. Derived tags
					// are passed to the serializer of that derived class.
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						DslDomainSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DslDomainSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						newElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Creates an instance of DslDomain in <paramref name="partition"/>
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="reader">XmlReader to inspect.</param>
		/// <param name="partition">Partition instance to populate.</param>
		/// <returns>ModelElement instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id;
			id = reader.GetAttribute("Id");
			Guid idNative;
			ModelElement newElement;
			try
			{

				// A missing Id does not fail the read. A new Guid is generated and a message is
				// logged, so the element can still be loaded, but it will get a different Id each
				// time the file is loaded until it is saved again.
				if (id == null)
				{
					idNative = Guid.NewGuid();
					EditorConfigurationSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idNative);
				}
				else
				{
					// A badly formed Id string throws FormatException or OverflowException. The
					// catches below turn these into an InvalidPropertyValue message and a null
					// result, not an exception.
					idNative = new Guid(id);
				}
				newElement = new DslDomain(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idNative));
			}
			catch (System.ArgumentNullException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
				newElement = null;
			}
			catch (System.FormatException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
				newElement = null;
			}
			catch (System.OverflowException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
				newElement = null;
			}
			return newElement;
		}

		/// <summary>
		/// Construct derived class lookup table
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(DslDomain.DomainClassId);
			Debug.Assert(baseDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = baseDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedDomainClasses)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes are left out because they can never appear as elements in
					// the file. Only concrete descendants that have a serializer with a non-empty
					// tag name can be looked up by tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string rootXmlName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(rootXmlName))
							{
								// Two descendants must not share a tag name. In a release build,
								// Add would throw ArgumentException on a duplicate.
								Debug.Assert(!this.derivedClasses.ContainsKey(rootXmlName));
								this.derivedClasses.Add(rootXmlName, derivedClass);
							}
						}
					}
					else
					{
						// The derived class is abstract and can never be serialized
					}
				}
			}
		} 


		/// <summary>
		/// Looks at <paramref name="reader"/> and returns an appropriate
		/// instance of Moniker in <paramref name="partition"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="reader">The XmlReader supplying XML data.</param>
		/// <param name="sourceRolePlayer">The ModelElement serving as source.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship to be created.</param>
		/// <param name="partition">Partition instance to use.</param>
		/// <returns>Moniker instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						DslDomainSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DslDomainSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						newMoniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMoniker;
		}

		/// <summary>
		/// Creates an instance of Moniker in <paramref name="partition"/>
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="reader">XmlReader to inspect.</param>
		/// <param name="sourceRolePlayer">The ModelElement serving as source.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship to be created.</param>
		/// <param name="partition">Partition instance to use.</param>
		/// <returns>Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute is MonikerAttributeName, which is "Id". If the attribute is missing,
			// the moniker is not created and a message is logged.
			string id = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (id == null)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			Moniker newMoniker;
			try
			{    
				Guid idNative;
				idNative = new Guid(id);
				// The Guid is written back out in "D" form, for example 32 hex digits with hyphens
				// in 8-4-4-4-12 groups. This way a moniker written in braces or in another case
				// becomes the same key that CalculateQualifiedName produces, and the two can be
				// matched.
				id = idNative.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				newMoniker = new Moniker(new MonikerKey(id, relDomainClassId, DslDomain.DomainClassId, partition.Store), partition.Store);
				newMoniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo;
				lineInfo = reader as IXmlLineInfo;
				// The line and column are recorded only if the reader supplies line information,
				// so that later messages about resolving the moniker can point back to where it
				// sits in the file.
				if (lineInfo != null)
				{
					newMoniker.Line = lineInfo.LineNumber;
					newMoniker.Column = lineInfo.LinePosition;
				}
				return newMoniker;
			}
			catch (System.FormatException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), id);
				return null;
			}
			catch (System.OverflowException)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), id);
				return null;
			}
		} 

		/// <summary>
		/// Construct derived moniker class lookup table
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(DslDomain.DomainClassId);
			Debug.Assert(baseDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = baseDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedDomainClasses)
				{
					// Unlike the element table, abstract classes are not filtered out here,
					// because a moniker can refer to an element of any descendant class that has a
					// moniker tag.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerXmlName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerXmlName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerXmlName));
							this.derivedClassMonikers.Add(monikerXmlName, derivedClass);
						}
					}
				}
			}
		} 
		#endregion

		#region Properties
		/// <summary>
		/// The xml tag name to use when writing or reading instances of DslDomain.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "dslDomain"; }
		}
		/// <summary>
		/// The xml tag name to use when writing instances of
		/// DslDomain in Monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "dslDomainMoniker"; }
		}
		/// <summary>
		/// The name of the attribute that contains the moniker value.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		} 
		#endregion

		#region Serializer instance methods
		/// <summary>
		/// Given an instance of <paramref name="element"/>, writes a qualified
		/// moniker that identifies <paramref name="sourceRolePlayer"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">Instance of DslDomain to write Moniker from.</param>
		/// <param name="writer">XmlWriter to use.</param>
		/// <param name="sourceRolePlayer">Role player supplying a moniker.</param>
		/// <param name="relSerializer">The XmlSerializer instance of the relationship this moniker serves.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");

			// The moniker is simply the element's Id Guid. This class is the root, so no parent
			// qualifier is added to it.
			string id = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(id));
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, id);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Transforms <paramref name="element"/>, an instance of DslDomain, into XML
		/// onto <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to write to xml. Should be an instance of DslDomain.</param>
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
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace); else writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Id is always written, so that moniker references and the Id read back by
			// CreateInstance stay the same from one save to the next.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				// The children are written only after all the attributes, because XmlWriter cannot
				// add attributes once child content has been started.
				WriteElements(serializationContext, element, writer);
			}			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Customizes writing properties as xml attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to write property values from.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			DslDomain elem = element as DslDomain;
			Debug.Assert(elem != null, "Expecting an instance of DslDomain");

			if (!serializationContext.Result.Failed)
			{
				string toolWindowBitmapsFile = elem.ToolWindowBitmapsFile;
				// The value is left out when it equals the default
				// "DslEditorsToolWindowBitmaps.bmp", unless
				// WriteOptionalPropertiesWithDefaultValue is set. A null value is never written.
				if (!serializationContext.Result.Failed && (toolWindowBitmapsFile != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(toolWindowBitmapsFile, "DslEditorsToolWindowBitmaps.bmp") != 0)))
				{
					writer.WriteAttributeString("toolWindowBitmapsFile", toolWindowBitmapsFile);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string toolWindowTitle = elem.ToolWindowTitle;
				// The default "{DslName} Details" is compared exactly, ordinally. A title that
				// differs only in case is still written out.
				if (!serializationContext.Result.Failed && (toolWindowTitle != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(toolWindowTitle, "{DslName} Details") != 0)))
				{
					writer.WriteAttributeString("toolWindowTitle", toolWindowTitle);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				DslEditorPowerToy.Controls.NavigationOrientationStyle navigationStyleNative = elem.NavigationStyle;
				string navigationStyle = SerializationUtilities.GetString(serializationContext, navigationStyleNative);
				// The enum is turned into a string before it is compared with the default
				// "Vertical". The attribute is omitted when that name matches and optional
				// defaults are not being forced.
				if (!serializationContext.Result.Failed && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(navigationStyle, "Vertical") != 0))
				{
					writer.WriteAttributeString("navigationStyle", navigationStyle);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				EditorHostStyle hostingStyleNative = elem.HostingStyle;
				string hostingStyle = SerializationUtilities.GetString(serializationContext, hostingStyleNative);
				// The attribute is omitted when the value is the default "ToolWindow", unless
				// optional defaults are being written.
				if (!serializationContext.Result.Failed && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(hostingStyle, "ToolWindow") != 0))
				{
					writer.WriteAttributeString("hostingStyle", hostingStyle);
				}
			}
		}

		/// <summary>
		/// Calls custom code if overridden to serialize serialize child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to get child element data from.</param>
		/// <param name="writer">XmlWriter to use.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) 
		{
			DslDomain elem = element as DslDomain;
			Debug.Assert(elem != null, "Expecting an instance of DslDomain!");

			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, elem, writer);
		} 

		/// <summary>
		/// Handles writing serialized child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">DslDomain to write from.</param>
		/// <param name="writer">XmlWriter to use.</param>
		private static void WriteChildElements(SerializationContext serializationContext, DslDomain element, XmlWriter writer)
		{
			ReadOnlyCollection<DslDomainHasDslEditors> childInstances;
			childInstances = DslDomainHasDslEditors.GetLinksToDslEditors(element);
			// When there are no editor links, the dslEditors wrapper is left out entirely, not
			// written as an empty element. The reader accepts both forms.
			if (!serializationContext.Result.Failed && childInstances.Count > 0)
			{
				writer.WriteStartElement("dslEditors");
				Type relType = typeof(DslDomainHasDslEditors);
				foreach (DslDomainHasDslEditors relInstance in childInstances)
				{
					if (serializationContext.Result.Failed) break;
					// A subclass of the relationship is written in full form by its own
					// serializer, so that its extra data and type survive. The base link is
					// written in short form as just the editor element, which is nested directly
					// and has no wrapper for the link.
					if (relInstance.GetType() != relType)
					{
						DomainClassXmlSerializer relInstanceSerializer;
						relInstanceSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						Debug.Assert(relInstanceSerializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						relInstanceSerializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						ModelElement modelElement;
						modelElement = relInstance.DslEditor;
						DomainClassXmlSerializer modelElementSerializer;
						modelElementSerializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
						Debug.Assert(modelElementSerializer != null, "Cannot find serializer for " + modelElement.GetDomainClass().Name + "!");
						modelElementSerializer.Write(serializationContext, modelElement, writer);
					}
				}
				writer.WriteEndElement();
			} 
		} 

		/// <summary>
		/// Calculates a qualified name that will serve as the moniker
		/// for the given <paramref name="element"/>
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory instance.</param>
		/// <param name="element">ModelElement which is to be located by the moniker.</param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			DslDomain monikerInstance;
			monikerInstance = element as DslDomain;
			Debug.Assert(monikerInstance != null, "Expecting an instance of DslDomain!");
			return monikerInstance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Return a string qualifier that the moniker user can use to bracket the moniker 
		/// when qualifying additional child elements that may also need monikers.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">ModelState encapsulating a property (or set of properties).</param>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// DslDomain is the root domain class, so we can always return an empty string.
			return string.Empty;
		} 
		#endregion

		#region Root Element Methods
		/// <summary>
		/// This class exists so the validation handler can hold the serialization context and the
		/// current reader, which the ValidationEventHandler signature does not pass in. Each
		/// failure is logged as a message and does not throw.
		/// </summary>
		private sealed class EditorConfigurationSerializationBehaviorSchemaValidationCallback
		{
			private SerializationContext serializationContext;
			private XmlReader reader;

			/// <summary>
			/// Explicit constructor that defines the SerializationContext to use when validating serialized schema
			/// </summary>
			/// <param name="serializationContext">The SerializationContext to use for validating serialized instance xml.</param>
			internal EditorConfigurationSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				Debug.Assert(serializationContext != null);
				this.serializationContext = serializationContext;
			}

			/// <summary>
			/// Gets the XmlReader that the schema validation callback can use.
			/// </summary>
			internal XmlReader Reader
			{
				[System.Diagnostics.DebuggerStepThrough]
				set
				{
					this.reader = value;
				}
			}
			/// <summary>
			/// Method to be called when the schema validation of some serialized instance xml fails.
			/// It adds a SchemaValidationError to SerializationResult of the serializationContext
			/// specified in the constructor.
			/// </summary>
			/// <param name="sender">The sender.</param>
			/// <param name="e">ValidationEventArgs instance.</param>
			internal void Handler(object sender, ValidationEventArgs e)
			{
				Debug.Assert(this.serializationContext != null);
				if (this.serializationContext != null)
					EditorConfigurationSerializationBehaviorSerializationMessages.SchemaValidationError(this.serializationContext, this.reader, e.Message);
			}
		}


	
		/// <summary>
		/// Deserializes xml into an instance of DslDomain.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement to read data into. Should be an instance of DslDomain.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="schemaResolver">Schema of xml.</param>
		public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			// The version check only logs messages. A version mismatch or a badly formed version
			// does not by itself stop the read, unless the message marks the result as failed.
			CheckVersion(serializationContext, reader);
			if (!serializationContext.Result.Failed)
			{
				if (schemaResolver != null)
				{
					string targetNs;
					targetNs = reader.NamespaceURI;
					if (!string.IsNullOrEmpty(targetNs))
					{
						IList<string> schemas;
						schemas = schemaResolver.ResolveSchema(targetNs);
						if (schemas != null && schemas.Count > 0)
						{
							// When more than one schema matches the namespace, a message is logged
							// and the first one is used anyway.
							if (schemas.Count > 1)
							{
								EditorConfigurationSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, targetNs, schemas[0]);
							}
							XmlSchemaSet schemaSet;
							// The schema set shares the reader's name table, so names can be
							// compared by reference between the two.
							schemaSet = new XmlSchemaSet(reader.NameTable);
							schemaSet.Add(targetNs, schemas[0]); 
							
							XmlReaderSettings settings;
							settings = new XmlReaderSettings();
							// ConformanceLevel.Auto allows the wrapping reader to start in the
							// middle of a document, at the root element where the outer reader is
							// already placed.
							settings.ConformanceLevel = ConformanceLevel.Auto;
							settings.ValidationType = ValidationType.Schema;
							settings.Schemas = schemaSet;
							EditorConfigurationSerializationBehaviorSchemaValidationCallback callback;
							callback = new EditorConfigurationSerializationBehaviorSchemaValidationCallback(serializationContext);
							settings.ValidationEventHandler += new ValidationEventHandler(callback.Handler);
							
							using (XmlReader schemaValidatingReader = XmlReader.Create(reader, settings))
							{
								// The callback is given the validating reader so that validation
								// messages report its position.
								callback.Reader = schemaValidatingReader;
								this.Read(serializationContext, element, schemaValidatingReader);
							}
							// The validating reader has already consumed the element, so return
							// here to avoid reading it a second time through the unvalidated
							// reader below.
							return;
						}
						else
						{
							EditorConfigurationSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, targetNs);
						}
					}
				}
				// This is the path with no schema: no resolver, no namespace, or no schema was
				// found. The element is read without validation.
				this.Read(serializationContext, element, reader);
			}
		}

		/// <summary>
		/// Check version and generate error if version specific logic would be required.
		/// </summary>
		/// <param name="serializationContext">Serialization context instance.</param>
		/// <param name="reader">XmlReader</param>
		private static void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			Version contextVersion;
			// This must match the version written by WriteRootElement. Otherwise every file saved
			// by this serializer would be reported as a version mismatch when it is loaded.
			contextVersion = new Version("1.1.0.0");
			string documentVersionString;
			// A missing dslVersion attribute is accepted without any message, and the file is
			// treated as the current version.
			documentVersionString = reader.GetAttribute("dslVersion");
			if (documentVersionString != null)
			{
				try
				{
					Version documentVersion;
					documentVersion = new Version(documentVersionString);
					if (documentVersion != contextVersion)
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, contextVersion, documentVersion);
					}
				}
				catch (System.ArgumentException)
				{
					EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), documentVersionString);
				}
				catch (System.FormatException)
				{
					EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), documentVersionString);
				}
				catch (System.OverflowException)
				{
					EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), documentVersionString);
				}
			}
		}


		/// <summary>
		/// Serializes <paramref name="element"/>, an instance of DslDomain, to xml
		/// writing to <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">ModelElement instance to write from.</param>
		/// <param name="writer">XmlWriter instance to use.</param>
		public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			RootElementSettings rootElementSettings;
			rootElementSettings = new RootElementSettings();
			// The namespace written here is the one ReadRootElement later passes to the schema
			// resolver to pick a schema for validation.
			rootElementSettings.SchemaTargetNamespace = "http://schemas.microsoft.com/dsltools/EditorConfiguration";
			rootElementSettings.Version = new Version("1.1.0.0");
			this.Write(serializationContext, element, writer, rootElementSettings);
		} 
		#endregion
	}
}
