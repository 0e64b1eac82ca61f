namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Diagnostics;
	using System.Xml;
	using System.Collections.Generic;
	using System.Resources;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	/// <summary>
	/// Serializer for EditorConfiguration Diagram classes
	/// </summary>
	public class EditorConfigurationDiagramSerializer : EditorConfigurationDiagramSerializerBase
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public EditorConfigurationDiagramSerializer()
		{
		}
	}

	/// <summary>
	/// Base serializer class for EditorConfiguration Diagram class.
	/// </summary>
	public abstract class EditorConfigurationDiagramSerializerBase : DiagramSerializer
	{
		/// <summary>
		/// These lookup tables are built lazily on first use and cached per serializer instance,
		/// mapping XML tag names to domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Default constructor
		/// </summary>
		protected EditorConfigurationDiagramSerializerBase()
		{
		}

		#region Overridden methods
		
		/// <summary>
		/// XML tag name of this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "minimalLanguageDiagram";
			}
		}
		
		/// <summary>
		/// Name of the moniker tag. Default is the same as XmlTagName.
		/// </summary>
		public override string MonikerTagName
		{
		    [DebuggerStepThrough]
		    get
			{
				// An empty moniker tag name means diagrams are never referenced by moniker, and
				// the resolver's CanBeMonikerized returns false for them.
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Name of the Moniker attribute. Returns string value of the current value in the moniker context.
		/// </summary>
		public override string MonikerAttributeName
		{
		    [DebuggerStepThrough]
		    get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Read XML and write as properties to the ModelElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context information.</param>
		/// <param name="element">ModelElement instance to write properties to.</param>
		/// <param name="reader">XmlReader to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Read the attributes from XML and write them to the ModelElement passed in.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Child elements are read only if the attributes were read without failure. Either
			// way, the final Skip moves the reader past this element.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					
					// The loop stops on failure, at the end of input, or at the first node that is
					// not an element, such as this element's end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// If ReadElements consumed nothing while the reader is still on an
						// element, that element is reported and skipped. Without this step the
						// loop would spin on the same node forever.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// If the inner serializers did not read through all the child XML
							// elements, log an warning for each unexpected element in the child list
							EditorConfigurationSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This always runs, even after a failure, so the caller's reader is left positioned
			// after this element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Attempts to create an instance of a subclass of specified type.
		/// </summary>
		/// <param name="serializationContext">Serialization context information</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition to create the ModelElement in.</param>
		/// <returns>ModelElement instance if suitable match created; otherwise, null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
		 	Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			ModelElement modelElement = null;
			
			// Can only create an element if the reader is on an XML start element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				
				// The comparison is culture-sensitive and case-sensitive, so the tag must match
				// "minimalLanguageDiagram" exactly.
				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on first use from the serializer directory in the current
					// context and reused for later calls. A later context with a different
					// directory therefore sees the table from the first one.
					if (derivedClasses == null)
					{
						// Construct the lookup table of derived classes.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClasses != null);
					
					DomainClassInfo derivedClass = null;
					// An unknown tag yields null rather than an error, so the caller decides what
					// to do with unrecognised elements.
					if (derivedClasses.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
					{
						// The cast yields null if a descendant's serializer does not derive from
						// this base. The assert catches that only in debug builds, and the next
						// line would then throw NullReferenceException.
						EditorConfigurationDiagramSerializerBase derivedClassSerializer = 
							serializationContext.Directory.GetSerializer(derivedClass.Id) as EditorConfigurationDiagramSerializerBase;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						
						modelElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}
		
		/// <summary>
		/// Create an instance of the current class, overridden to specify a model element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context information</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition to create the ModelElement in.</param>
		/// <returns>ModelElement instance</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new EditorConfigurationDiagram(partition);
		}

		/// <summary>
		/// Construct a lookup table that maps XML tag names to instances of DomainClassInfo.
		/// </summary>
		///<param name="serializationContext">Serialization context information</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The dictionary uses the same culture-sensitive comparison as the tag check in
			// TryCreateInstance, so lookups behave consistently.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EditorConfigurationDiagramBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			if (domainClassInfo.AllDescendants != null)
			{
				foreach (DomainClassInfo descendant in domainClassInfo.AllDescendants)
				{
					Type domainClassType = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							string xmlTagName = descendantSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two concrete descendants sharing a tag name would make Add throw
								// ArgumentException. The assert reports that earlier in debug
								// builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		#region Monikerizable methods (not supported)
		
		/// <summary>
		/// Attempts to create an instance of a subclass of specified type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Instance of parent model element.</param>
		/// <param name="relDomainClassId">Element domain class Id.</param>
		/// <param name="partition">Partition to create an instance of Moniker's derived classes.</param>
		/// <returns>Moniker if created, otherwise, null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
		 	Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			Moniker moniker = null;
			
			// Can only create an element if the reader is on an XML start element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				// Try to create an instance of the base class Moniker.
				if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						// Construct lookup table of derived classes.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClassMonikers != null);
					
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
					{
						EditorConfigurationDiagramSerializerBase derivedClassSerializer = 
							serializationContext.Directory.GetSerializer(derivedClass.Id) as EditorConfigurationDiagramSerializerBase;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		
		/// <summary>
		/// Monikerize a link to an instance of Moniker, overridden to specify a model element instance, if monikerizable.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Instance of parent model element.</param>
		/// <param name="relDomainClassId">Element domain class Id.</param>
		/// <param name="partition">Partition to create an instance of Moniker's derived classes.</param>
		/// <returns>Moniker if created, otherwise, null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Diagrams have no moniker form, so reaching this method is treated as an unsupported
			// operation.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct lookup table to map XML tag names to instances of DomainClassInfo.
		/// </summary>
		///<param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EditorConfigurationDiagramBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			if (domainClassInfo.AllDescendants != null)
			{
				foreach (DomainClassInfo descendant in domainClassInfo.AllDescendants)
				{
					// Unlike the element table, abstract descendants are not filtered out here,
					// because only a non-empty moniker tag name is needed.
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						string monikerTagName = descendantSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		#endregion

		#endregion

		#region Read methods

        /// <summary>
        /// Write an element as a moniker. This will throw since monikerization is not supported for this element.
        /// </summary>
		/// <param name="serializationContext">Serialization context information.</param>
		/// <param name="element">ModelElement instanc.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">ModelElement that is the source of the relationship connecting this element.</param>
		/// <param name="relSerializer">The serializer for the relationship connecting this element.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written. Only a message is logged to the context, so the output simply
			// lacks this reference.
			EditorConfigurationSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EditorConfigurationDiagram");
		}
		
		/// <summary>
		/// Write ModelElement in an XML element to the XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context information.</param>
		/// <param name="element">ModelElement instanc.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Root element XML settings for this element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			
			// The target namespace is used only when the settings supply a non-empty one.
			// Otherwise the element is written with no namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			  writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
			  writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write element attributes as XML attributes
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Child elements are skipped after an attribute failure, but the end tag is still
			// written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				// Write element child elements
				this.WriteElements(serializationContext, element, writer);
			}
			// Close the element tag
			writer.WriteEndElement();
		}
	
		/// <summary>
		/// Calculate the qualified data name of the specified ModelElement.
		/// </summary>
		/// <param name="directory">Directory of serializers.</param>
		/// <param name="element">ModelElement instance of this DomainClass.</param>
		/// <returns>Qualified data name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			EditorConfigurationDiagram elementInstance = element as EditorConfigurationDiagram;
			Debug.Assert(elementInstance != null, "Expecting an instance of EditorConfigurationDiagram!");
			
			// A diagram has no qualified name of its own, so it takes its parent's. Without an
			// embedding parent the name is empty.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(elementInstance);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				// Calculate the parent's qualified name and return it if it is not null.
				return parentSerializer.CalculateQualifiedName(directory, parent);
			}
			
			// Return empty string since this element is not embedded inside a parent element.
			return string.Empty;
		}

		/// <summary>
		/// Returns the moniker that qualifies the specified element.
		/// </summary>
		/// <param name="directory">Directory of serializers.</param>
		/// <param name="element">Element whose qualifier is to be retrieved.</param>
		/// <returns>Moniker that qualifies the specified element.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			EditorConfigurationDiagram elementInstance = element as EditorConfigurationDiagram;
			Debug.Assert(elementInstance != null, "Expecting an instance of EditorConfigurationDiagram!");
			
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(elementInstance);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				// Calculate the parent's qualified name and return it if it is not null.
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			
			// Return empty string since this element is not embedded inside a parent element.
			return string.Empty;
		}

		#region Root element methods

		/// <summary>
		/// Read root element.  This method ignores the passed in ModelElement and creates a new one.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instanc.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="schemaResolver">Type mapping and schema resolution helper class.</param>
		public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			// The version is checked against the reader positioned on the root element, before any
			// validating reader wraps it.
			this.CheckVersion(serializationContext, reader);
			
			if (!serializationContext.Result.Failed)
			{
				if (schemaResolver != null)
				{
					// Get the namespace the reader is set to.
					string namespaceUri = reader.NamespaceURI;
					if (!string.IsNullOrEmpty(namespaceUri))
					{
						// Only the first schema is used. When several match, a warning is logged
						// and the others are ignored.
						IList<string> schemas = schemaResolver.ResolveSchema(namespaceUri);
						if (schemas != null && schemas.Count > 0)
						{
							if (schemas.Count > 1)
							{
								// If we have more than one schema for this URI, log a warning.
								EditorConfigurationSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, namespaceUri, schemas[0]);
							}
							// Create a schema set containing our one schema.
							System.Xml.Schema.XmlSchemaSet schemaSet = new System.Xml.Schema.XmlSchemaSet(reader.NameTable);
							schemaSet.Add(namespaceUri, schemas[0]);
							XmlReaderSettings settings = new XmlReaderSettings();
							// Auto conformance lets the wrapper validate a reader that is already
							// positioned inside a document, not only one at its start.
							settings.ConformanceLevel = ConformanceLevel.Auto;
							settings.ValidationType = System.Xml.ValidationType.Schema;
							settings.Schemas = schemaSet;
							EditorConfigurationSerializationBehaviorSchemaValidationCallback callback = new EditorConfigurationSerializationBehaviorSchemaValidationCallback(serializationContext);
							settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(callback.Handler);				
							// The validating reader wraps the original one, so reading through
							// newReader also advances the caller's reader.
							using (XmlReader newReader = XmlReader.Create(reader, settings))
							{
								// The reader is set only after creation, because the callback has
								// to exist before the settings that build the reader.
								callback.Reader = newReader;
								this.Read(serializationContext, element, newReader);
							}
							// The early return prevents the element from being read a second time
							// through the unvalidated reader.
							return;
						}
						else
						{
							// A missing schema is logged and loading continues without validation,
							// so the file is still read.
							EditorConfigurationSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, namespaceUri);
						}
					}
				}
				this.Read(serializationContext, element, reader);
			}
		}
		
		/// <summary>
		/// Check version of generated serializer assembly and that of the file being loaded.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			// This must stay equal to the version written by WriteRootElement. Otherwise every
			// file this code saves reports a version mismatch when loaded.
			Version version = new Version("1.1.0.0");
			string dslVersionValue = reader.GetAttribute("dslVersion");
			// Check the version if one is supplied.
			if (dslVersionValue != null)
			{
				try
				{
					Version fileVersion = new Version(dslVersionValue);
					if (fileVersion != version)
					{
						EditorConfigurationSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, version, fileVersion);
					}
				}
				catch(ArgumentException)
				{
					// Each of the three exceptions the Version constructor can throw for a bad
					// string logs the same invalid-value message instead of ending the load.
					EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionValue);
				}
				catch(FormatException)
				{
					EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionValue);
				}
				catch (OverflowException)
				{
					EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionValue);
				}
			}
		}
		
		/// <summary>
		/// Write ModelElement as the root element an XML element to the XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instanc.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			
			RootElementSettings settings = new RootElementSettings();
			// A four-part version is set here so that Write's ToString(4) succeeds and the value
			// matches the one CheckVersion expects.
			settings.Version = new Version("1.1.0.0");
			this.Write(serializationContext, element, writer, settings);
		}

		/// <summary>
		/// Class that handles validation events raised during root element parsing
		/// for serialization instances of EditorConfigurationSerializationBehaviorSerializationMessages class.
		/// </summary>
		private sealed class EditorConfigurationSerializationBehaviorSchemaValidationCallback
		{
			private SerializationContext serializationContext;
			private XmlReader reader;
			
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="serializationContext">Serialization Context</param>
			/// <remarks>This is distinct from the Reader passed in Parsing.  It must be set because the Reader
			/// being validated in Parse does not exist at the time the class is created.</remarks>
			internal EditorConfigurationSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				Debug.Assert(serializationContext != null);
				this.serializationContext = serializationContext;
			}

			/// <summary>
			/// XMLReader reading the element for validation.
			/// </summary>
			/// <value>The reader for the serialization instance.</value>
			/// <remarks>This is distinct from the Reader passed in Parsing.  It must be set because the Reader
			/// being validated in Parse does not exist at the time the class is created.</remarks>
			internal XmlReader Reader
			{
				[DebuggerStepThrough]
				set
				{
					// This setter is write-only. Without it, validation messages would be logged
					// against a null reader.
					this.reader = value;
				}
			}

			/// <summary>
			/// The event handler.
			/// </summary>
			internal void Handler(
				object sender,
				System.Xml.Schema.ValidationEventArgs e)
			{
				Debug.Assert(serializationContext != null);

				// Schema errors and warnings are both logged through the same message, with no
				// distinction by severity.
				if (serializationContext != null)
					EditorConfigurationSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, this.reader, e.Message);
			}
		}
		#endregion //Root element methods.		
		#endregion //Read/Write methods.
	}
}
