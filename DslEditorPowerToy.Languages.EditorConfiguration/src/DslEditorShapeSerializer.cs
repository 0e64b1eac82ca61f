namespace DslEditorPowerToy.Languages.EditorConfiguration {

	#region Type constructors and exported types

	// Exported types
	public abstract class DslEditorShapeSerializerBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShapeSerializer {

		#region Constructors, Destructor, and Finalizers

		/// <summary>Initializes a new instance of the DslEditorShapeSerializerBase class.</summary>
		protected DslEditorShapeSerializerBase () {
		}
		#endregion

		#region Properties

		/// <summary>
		/// An XML tag name for this ModelElement.
		/// </summary>
		public override string XmlTagName {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return @"dslEditorShape";
			}
		}

		/// <summary>
		/// An XML tag name for this ModelElement Moniker.
		/// </summary>
		public override string MonikerTagName {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return @"dslEditorShapeMoniker";
			}
		}

		/// <summary>
		/// Name of the XML attribute that stores the Moniker information.
		/// </summary>
		public override string MonikerAttributeName {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return @"Id";
			}
		}
		#endregion

		#region Methods, Operators, and Events

		/// <summary>Reads data from the specified reader.</summary>
		/// <param name="serializationContext">The serialization context that contains errors that occur during serialization.</param>
		/// <param name="element">The model element that was created from the information in the XML.</param>
		/// <param name="reader">An <see cref="global::System.Xml.XmlReader"/> that contains the XML to deserialize.</param>
		/// <exception cref="global::System.ArgumentNullException">An argument is <see langword="null"/>.</exception>
		public override void Read (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader) {
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) {
				throw new global::System.ArgumentNullException(@"serializationContext");
			}
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) {
				throw new global::System.ArgumentNullException(@"element");
			}
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) {
				throw new global::System.ArgumentNullException(@"reader");
			}
			// Attributes come first because the reader can only move forward; once it steps into
			// the children the attributes of this element can no longer be read.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed) {
				// An empty element such as <dslEditorShape Id="..."/> has no children, so
				// descending into it would consume the following sibling.
				if (!reader.IsEmptyElement) {
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// Each pass lets ReadElements consume the children it knows. If the reader
					// still sits on an element afterwards, that child was not recognised, so it is
					// reported and skipped to keep the loop moving.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
							global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs on every path, including failure and empty elements, so the reader always ends
			// past this shape's element and the caller's sibling loop stays in step.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Create an instance of a ModelElement from information in the reader. The instance does
		/// not need to be fully deserialized, it just needs to be the correct elements to pass to
		/// Read above.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) {
				throw new global::System.ArgumentNullException(@"serializationContext");
			}
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) {
				throw new global::System.ArgumentNullException(@"reader");
			}
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) {
				throw new global::System.ArgumentNullException(@"partition");
			}
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
				string localName = reader.LocalName;
				// A tag equal to this serializer's own tag creates the base shape. Any other tag
				// is treated as a possible derived kind and looked up by its tag name; an unknown
				// tag yields null and no error is reported here.
				if (0 == string.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture)) {
					element = this.CreateInstance(serializationContext, reader, partition);
				} else {
					// The table is built on first use and cached for the life of this serializer
					// instance, so domain classes registered after that first lookup are not seen.
					if (this.derivedClasses == null) {
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null) {
						// The cast assumes every derived shape serializer inherits from this
						// class; a serializer registered for a descendant that does not would
						// throw InvalidCastException here.
						global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeSerializerBase derivedClassSerializer = (global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeSerializerBase)serializationContext.Directory.GetSerializer(derivedClass.Id);
						global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>Creates a new instance of a model element in the specified partition.</summary>
		/// <param name="serializationContext">Context in which all XML deserialization is occurring.</param>
		/// <param name="reader">An accessor to the XML element for the element being deserialized.</param>
		/// <param name="partition">The partition into which the element is loaded.</param>
		/// <returns>A newly-initialized instance of the model element, or <see langword="null"/> if the Id is invalid.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			string xmlId = reader.GetAttribute(@"Id");
			global::System.Guid elementId;
			global::Microsoft.VisualStudio.Modeling.ModelElement element;
			try {
				// A missing Id is not fatal: a fresh Guid is generated and a warning is logged, so
				// the shape loads but gets a new identity on every load until the file is saved.
				if (xmlId == null) {
					elementId = global::System.Guid.NewGuid();
					global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				} else {
					// Guid parsing throws FormatException or OverflowException for malformed text;
					// each is reported as an invalid Id value and the method returns null instead
					// of propagating.
					elementId = new global::System.Guid(xmlId);
				}
				element = new global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, elementId));
			} catch (global::System.ArgumentNullException) {
				global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(global::System.Guid), xmlId);
				return null;
			} catch (global::System.FormatException) {
				global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(global::System.Guid), xmlId);
				return null;
			} catch (global::System.OverflowException) {
				global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(global::System.Guid), xmlId);
				return null;
			}
			return element;
		}

		/// <summary>This method tries to create an in-place reference to an element
		/// which may or may not exist.</summary>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) {
				throw new global::System.ArgumentNullException(@"serializationContext");
			}
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) {
				throw new global::System.ArgumentNullException(@"reader");
			}
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) {
				throw new global::System.ArgumentNullException(@"sourceRolePlayer");
			}
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) {
				throw new global::System.ArgumentNullException(@"partition");
			}
			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
				string localName = reader.LocalName;
				// Same dispatch as TryCreateInstance but keyed on moniker tag names, so a
				// reference written by a derived shape's serializer is resolved through that
				// serializer.
				if (0 == string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture)) {
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				} else {
					// Built separately from derivedClasses because it is keyed on moniker tag
					// names rather than element tag names, and like that table it is cached after
					// the first use.
					if (this.derivedClassMonikers == null) {
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null) {
						global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeSerializerBase derivedClassSerializer = (global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeSerializerBase)serializationContext.Directory.GetSerializer(derivedClass.Id);
						global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>Creates a new instance of a moniker in the specified partition.</summary>
		/// <param name="serializationContext">Context in which all XML deserialization is occurring.</param>
		/// <param name="reader">An accessor to the XML element for the element being deserialized.</param>
		/// <param name="sourceRolePlayer">A <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> participating on one side of the relationship in a pointing role.</param>
		/// <param name="relDomainClassId">The domain class identifier of the relationship that is actively being deseralized.</param>
		/// <param name="partition">The partition into which the element is loaded.</param>
		/// <returns>A newly-initialized moniker, or <see langword="null"/> if the moniker attribute is missing or invalid.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			// Unlike CreateInstance, a missing Id on a reference is an error and no Guid is
			// generated, because a reference with a new identity could never resolve to an
			// existing shape.
			string xmlId = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (xmlId == null) {
				global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try {
				global::System.Guid elementId = new global::System.Guid(xmlId);
				// The parsed Guid is rewritten in "D" form, for example
				// 0f8fad5b-d9cb-469f-a165-70867728950e, so the key matches the text
				// CalculateQualifiedName writes whatever form the file used.
				xmlId = elementId.ToString(@"D", global::System.Globalization.CultureInfo.CurrentCulture);
				// The moniker only records the key; the referenced shape may not be loaded yet, so
				// resolution to an element happens later through the store.
				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(xmlId, relDomainClassId, global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeBase.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks positions, so later
				// errors for an unresolved reference can point back to the source location.
				global::System.Xml.IXmlLineInfo xmlLineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (xmlLineInfo != null) {
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			} catch (global::System.FormatException) {
				global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), xmlId);
				return null;
			} catch (global::System.OverflowException) {
				global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), xmlId);
				return null;
			}
		}

		/// <summary>Writes a moniker for the specified element.</summary>
		/// <param name="serializationContext">The serialization context that contains errors that occur during serialization.</param>
		/// <param name="element">The model element being written.</param>
		/// <param name="writer">An <see cref="global::System.Xml.XmlWriter"/> that contains the XML.</param>
		/// <param name="sourceRolePlayer">A <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> participating on one side of the relationship in a pointing role.</param>
		/// <param name="relSerializer">A <see cref="global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer"/> serializer defining this moniker.</param>
		/// <exception cref="global::System.ArgumentNullException">An argument is <see langword="null"/>.</exception>
		public override void WriteMoniker (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer) {
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) {
				throw new global::System.ArgumentNullException(@"serializationContext");
			}
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) {
				throw new global::System.ArgumentNullException(@"element");
			}
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) {
				throw new global::System.ArgumentNullException(@"writer");
			}
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) {
				throw new global::System.ArgumentNullException(@"sourceRolePlayer");
			}
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) {
				throw new global::System.ArgumentNullException(@"relSerializer");
			}
			// The written Id is the "D" form of the element's Guid, which CreateMonikerInstance
			// parses back into the same key.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			// A moniker is written as an empty element carrying only the Id attribute, such as
			// <dslEditorShapeMoniker Id="..."/>, never the shape's properties.
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>Writes data to the specified writer.</summary>
		/// <param name="serializationContext">The serialization context that contains errors that occur during serialization.</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">An <see cref="global::System.Xml.XmlWriter"/> that receives the XML.</param>
		/// <param name="rootElementSettings">The settings that apply to this root element. Can be <see langword="null"/>.</param>
		/// <exception cref="global::System.ArgumentNullException">An argument is <see langword="null"/>.</exception>
		public override void Write (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings) {
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) {
				throw new global::System.ArgumentNullException(@"serializationContext");
			}
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) {
				throw new global::System.ArgumentNullException(@"element");
			}
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) {
				throw new global::System.ArgumentNullException(@"writer");
			}
			// The namespace is applied only when this shape is written as a root element with a
			// target namespace; nested shapes inherit the namespace in scope.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			} else {
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) requires all four components to be defined and throws
			// ArgumentException otherwise, so a version such as 1.0 would fail here.
			if (rootElementSettings != null && rootElementSettings.Version != null) {
				writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Id is written before the other attributes and is always present, so a file saved by
			// this serializer never takes the missing-Id path on reload.
			writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", global::System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped after a failure, but the end element is still written
			// below so the surrounding XML stays well-formed.
			if (!serializationContext.Result.Failed) {
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// This method returns the qualified name for this element, which is its Id.
		/// </summary>
		/// <param name="directory">Directory which holds pointers to the serializers.</param>
		/// <param name="element">Element to build the qualified name for.</param>
		/// <returns>Calculated qualified string name for element.</returns>
		/// <exception cref="global::System.ArgumentNullException">An argument is <see langword="null"/>.</exception>
		public override string CalculateQualifiedName (global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element) {
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) {
				throw new global::System.ArgumentNullException(@"directory");
			}
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) {
				throw new global::System.ArgumentNullException(@"element");
			}
			global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape dslEditorShape = element as global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape;
			// Passing an element that is not a DslEditorShape would fail this assert in debug
			// builds and throw NullReferenceException on the next line.
			global::System.Diagnostics.Debug.Assert(dslEditorShape != null, "Expecting an instance of DslEditorShape!");
			return dslEditorShape.Id.ToString(@"D", global::System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the moniker qualifier, which is always an empty string.
		/// </summary>
		/// <param name="directory">A <see cref="global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory"/> that contains a store of serializers registered for domain models associated with the store.</param>
		/// <param name="element">A <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> containing a domain data directory for the store.</param>
		/// <exception cref="global::System.ArgumentNullException">An argument is <see langword="null"/>.</exception>
		public override string GetMonikerQualifier (global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element) {
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) {
				throw new global::System.ArgumentNullException(@"directory");
			}
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) {
				throw new global::System.ArgumentNullException(@"element");
			}
			// An empty qualifier means monikers are keyed on the Guid alone, with no enclosing
			// scope.
			return string.Empty;
		}

		/// <summary>Constructs derived classes lookup table.</summary>
		private void ConstructDerivedClassesLookupTable (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Tag names are compared with the current culture, matching the string.Compare call in
			// TryCreateInstance.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			// AllDescendants is taken from DslEditorShapeBase's domain class, so every concrete
			// subclass in the loaded domain models is registered by its element tag.
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null) {
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants) {
					global::System.Type implementationClass = descendant.ImplementationClass;
					// Abstract descendants are left out because no element of that exact class can
					// be created from XML; the moniker table below keeps them, since a reference
					// may be keyed on any class.
					if (!implementationClass.IsAbstract) {
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null) {
							string descendantXmlTagName = descendantSerializer.XmlTagName;
							// Descendants whose serializer has no tag name cannot appear as
							// elements, so they are not registered.
							if (!string.IsNullOrEmpty(descendantXmlTagName)) {
								// Two descendants with the same tag would make lookup ambiguous;
								// in release builds Add then throws ArgumentException.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(descendantXmlTagName));
								this.derivedClasses.Add(descendantXmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>Constructs derived class monikers lookup table.</summary>
		private void ConstructDerivedClassMonikersLookupTable (global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null) {
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants) {
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null) {
						string descendantMonikerXmlTagName = descendantSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(descendantMonikerXmlTagName)) {
							// Duplicate moniker tags are assumed impossible; in release builds Add
							// throws ArgumentException if one occurs.
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(descendantMonikerXmlTagName));
							this.derivedClassMonikers.Add(descendantMonikerXmlTagName, descendant);
						}
					}
				}
			}
		}
		#endregion

		#region Fields, Constants, and Enums

		/// <summary>Derived classes.</summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>Derived class monikers.</summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
	}

	/// <summary>
	/// Concrete serializer for DslEditorShape; all behavior comes from the base class, which leaves
	/// room for overrides in a derived layer.
	/// </summary>
	public class DslEditorShapeSerializer : global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeSerializerBase {

		#region Constructors, Destructor, and Finalizers

		/// <summary>Initializes a new instance of the DslEditorShapeSerializer class.</summary>
		public DslEditorShapeSerializer () {
		}
		#endregion
	}
	#endregion
}
