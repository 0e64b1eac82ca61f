using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
    /// <summary>
    /// Serializer for DslEditor elements. Its derived-class lookup tables are filled on first use
    /// and never rebuilt, so an instance assumes the serializer directory and domain model it first
    /// saw stay the same for its lifetime.
    /// </summary>
    public class DslEditorSerializer : Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer
    {
        #region Constructor
        public DslEditorSerializer()
        {
        }
        #endregion
        #region base overrides

        /// <summary>
        /// The xml tag name.
        /// </summary>
        public override String XmlTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "dslEditor"; }
        }

        /// <summary>
        /// The Tag to be written out for the runtime/xml moniker tags.
        /// </summary>
        public override String MonikerTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "dslEditorMoniker"; }
        }

        /// <summary>
        /// The Attribute Name to be written for the runtime/xml moniker
        /// attributes. This is only a tag, the actual attribute name
        /// must be unique.
        /// </summary>
        public override String MonikerAttributeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "Id"; }
        }        
		
        /// <summary>
        /// Reads from the specified reader to set the state of the specified element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element to set the state on.</param>
        /// <param name="reader">XmlReader to read state from.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            // The base DomainClassSerializer automatically handles properties on the element
            // that are serialized as xml Attributes.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            // After a failed attribute read the children are not read, but the skip below still
            // runs so the reader stays in a consistent position.
            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    // Move to next child element, unless we hit failure.
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Reading stops at the first non-element node, such as the parent's end tag,
                    // or as soon as the context records a failure.
                    while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
                    {
                        ReadElements(serializationContext, element, reader);
                        // ReadElements reads nothing here, so any child element still under the
                        // reader is unknown. It is reported and skipped so that the loop keeps
                        // moving; without the skip the loop would see the same element again and
                        // never end.
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            EditorConfigurationSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            // Runs even after a failure or an empty element, so the reader always ends up past
            // this element's end tag and the caller's loop can go on with the next sibling.
            // Removing it would make the caller re-read the same element.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Read the attributes of the specified element and set the known
        /// values on the specified element.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        /// <param name="element">Element to set known values on.</param>
        /// <param name="reader">Xml Reader to look for the element in.</param>
        protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            DslEditor typedElement = element as DslEditor;
            System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of DslEditor");
            // Each attribute is guarded by its own failure check, so after the first hard failure
            // no later attribute is applied. A missing attribute leaves the element's current
            // value unchanged; a value that cannot be converted is reported as ignored and is not
            // treated as a failure.
            if (!serializationContext.Result.Failed)
            {
                String stringValue = reader.GetAttribute("caption");
                if (stringValue != null)
                {
                    System.String caption;
                    if (SerializationUtilities.TryGetValue<System.String>(SerializationUtilities.UnescapeXmlString(stringValue), out caption))
                        typedElement.Caption = caption;
                    else
                        EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "caption", typeof(System.String), stringValue);
                }
            }

            if (!serializationContext.Result.Failed)
            {
                String stringValue = reader.GetAttribute("editorControl");
                if (stringValue != null)
                {
                    System.String editorControl;
                    if (SerializationUtilities.TryGetValue<System.String>(SerializationUtilities.UnescapeXmlString(stringValue), out editorControl))
                        typedElement.EditorControl = editorControl;
                    else
                        EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "editorControl", typeof(System.String), stringValue);
                }
            }

            if (!serializationContext.Result.Failed)
            {
                String stringValue = reader.GetAttribute("icon");
                if (stringValue != null)
                {
                    System.String icon;
                    if (SerializationUtilities.TryGetValue<System.String>(SerializationUtilities.UnescapeXmlString(stringValue), out icon))
                        typedElement.Icon = icon;
                    else
                        EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "icon", typeof(System.String), stringValue);
                }
            }

            if (!serializationContext.Result.Failed)
            {
                // Any value that TryGetValue cannot turn into a Boolean is reported as ignored,
                // and Active keeps its current value.
                String stringValue = reader.GetAttribute("active");
                if (stringValue != null)
                {
                    System.Boolean active;
                    if (SerializationUtilities.TryGetValue<System.Boolean>(SerializationUtilities.UnescapeXmlString(stringValue), out active))
                        typedElement.Active = active;
                    else
                        EditorConfigurationSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "active", typeof(System.Boolean), stringValue);
                }
            }
        }

        /// <summary>
        /// Read the elements of the specified element and set the known
        /// values on the specified element.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        /// <param name="element">Element to set known values on.</param>
        /// <param name="reader">Xml Reader to look for the element in.</param>
        protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
        }


        /// <summary>
        /// Get the Domain Root element from the specified reader.
        /// </summary>
        /// <param name="serializationContext"></param>
        /// <param name="reader"></param>
        /// <param name="partition"></param>
        /// <returns></returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");
            ModelElement root = null;
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
            		{
            			String localName = reader.LocalName;
            			// This is a culture-sensitive comparison, and the tag lookup table below
            			// uses the same comparer, so both paths match tag names by the same rule.
            			if (string.Compare (localName, XmlTagName, System.StringComparison.CurrentCulture) == 0)
            			{	// Root Element is being instantiated
                            root = CreateInstance(serializationContext, reader, partition);
            			}
			            else
            			{
                            // New Xml Tag Name may be instance of derived class. Try to search and find that node and
                            // create instance of that type by finding serializer that supports that XmlTag.
                            if (derivedClasses == null)
                                ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                            System.Diagnostics.Debug.Assert(derivedClasses != null);
                            DomainClassInfo derivedClassInfo = null;
                            // A tag that is neither this class's tag nor a known derived tag gives
                            // a null result, and no error is reported here. The caller decides
                            // what happens to the unrecognized element.
                            if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
                            {
                                // The cast assumes every derived class is serialized by a
                                // DslEditorSerializer subclass. Any other serializer would make
                                // typedSerializer null, and the next line would throw.
                                DslEditorSerializer typedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DslEditorSerializer;
                                System.Diagnostics.Debug.Assert(typedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!" );
                                // Create derived domain class and read properties from attributes and partition support
                                root = typedSerializer.CreateInstance(serializationContext, reader, partition);
                            }
			            }
            		}
            return root;
        }

        /// <summary>
        /// Create an instance of the specified domain class.
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
        {
         	 // The attribute name "Id" is the same one Write emits, and MonikerAttributeName uses
         	 // it too.
         	 String newElementId = reader.GetAttribute("Id");
            Guid newId;
            try
            {
            	// A missing Id does not stop the load. A fresh Guid is generated and a MissingId
            	// message is logged, so references to this element written elsewhere by Id cannot
            	// resolve to it.
            	if (newElementId == null)
            	{
            		newId = Guid.NewGuid();
                    EditorConfigurationSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
            	}
            	else
            	{
            		// The Guid constructor throws FormatException for malformed text such as
            		// "abc". Each handler below turns that into an InvalidPropertyValue message
            		// and returns null rather than throwing.
            		newId = new Guid(newElementId);
            	}
                return new DslEditor(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, newId));
            }
            catch (ArgumentNullException)
            {
                EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), newElementId);
                return null;
            }
            catch (System.FormatException)
            {
                EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), newElementId);
                return null;
            }
            catch (System.OverflowException)
            {
                EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), newElementId);
                return null;
            }
		}

        Dictionary<String, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Construct a quick lookup based on Xml TagName to avoid going over all things.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            System.Diagnostics.Debug.Assert(derivedClasses == null);
            // The comparer must match the one used in TryCreateInstance, or tags that compare
            // equal there would fail to be found here.
            derivedClasses = new Dictionary<String, DomainClassInfo>(System.StringComparer.CurrentCulture);
            // Find all the descendants of the DslEditor class.
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DslEditor.DomainClassId);
            System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
            if (allDerivedClasses != null)
            {
                foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
                {
                    System.Type domainClassType = derivedClassInfo.ImplementationClass;
                    // Abstract classes are left out because no instance of them can be created
                    // from a tag.
                    if (!domainClassType.IsAbstract)
                    {
                        // Find serializer for this derived class
                    	DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
                    		String xmlTag = serializer.XmlTagName;
                    		if (!String.IsNullOrEmpty(xmlTag))
                    		{
                                // Two derived serializers that share a tag would make Add throw in
                                // release builds. The assert only catches this in debug builds.
                                System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTag));	// The tag name must be unique
                                derivedClasses.Add(xmlTag, derivedClassInfo);
                    		}
                    	}
                    }
                }
            }
        }

        Dictionary<String, DomainClassInfo> derivedClassMonikers;
        /// <summary> 
        /// Try to create a runtime Moniker.
        /// </summary>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
            System.Diagnostics.Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");
            Moniker targetElement = null;
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                String localName = reader.LocalName;
                if (string.Compare(localName, MonikerTagName, System.StringComparison.CurrentCulture) == 0)
                {	// Root Element is being instantiated
                    targetElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // New Xml Tag Name may be instance of derived class. Try to search and find that node and
                    // create instance of that type by finding serializer that supports that XmlTag.
                    if (derivedClassMonikers == null)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
                    DomainClassInfo derivedClassInfo = null;
                    if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
                    {
                        DslEditorSerializer typedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DslEditorSerializer;
                        System.Diagnostics.Debug.Assert(typedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
                        // Create derived domain class and read properties from attributes and partition support
                        targetElement = typedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return targetElement;
        }

        /// <summary>
        /// Create a new run time Moniker.
        /// </summary>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // The attribute value is unescaped before the null check. A missing attribute is
            // therefore assumed to come through UnescapeXmlString as null so that MissingMoniker
            // is reported.
            String monikerValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            if (monikerValue == null)
            {
                EditorConfigurationSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            else
            {
                try
                {
                    Guid id = new Guid(monikerValue);
                    // The parsed Guid is rewritten in the "D" form, which matches the
                    // CalculateQualifiedName output. Keys then compare equal however the Guid was
                    // written in the file, for example with braces or in upper case.
                    monikerValue = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
                    // Only a Moniker key is built here. The target DslEditor is resolved later by
                    // this key, which is why the qualifier in GetMonikerQualifier is empty.
                    Moniker targetElement = new Moniker(new MonikerKey(monikerValue, relDomainClassId, DslEditor.DomainClassId, partition.Store), partition.Store);
                    targetElement.Location = serializationContext.Location;
                    // Line and column are copied only when the reader exposes IXmlLineInfo, so
                    // that later messages about an unresolved moniker can point into the file.
                    System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
                    if (lineInfo != null)
                    {
                        targetElement.Line = lineInfo.LineNumber;
                        targetElement.Column = lineInfo.LinePosition;
                    }
                    return targetElement;
                }
                catch (System.FormatException)
                {
                    EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerValue);
                    return null;
                }
                catch (System.OverflowException)
                {
                    EditorConfigurationSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerValue);
                    return null;
                }
            }
        }

        /// <summary>
        /// Construct a quick lookup based on Xml TagName to avoid go over all things.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
            derivedClassMonikers = new Dictionary<String, DomainClassInfo>(System.StringComparer.CurrentCulture);
            // Find all the descendants of the DslEditor class.
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DslEditor.DomainClassId);
            System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
            if (allDerivedClasses != null)
            {
                foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
                {	// Find serializer for this derived class
                    // Unlike the element table, abstract descendants are not filtered out here. A
                    // moniker only names an element that already exists, and does not create one.
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
                    	String xmlTag = serializer.MonikerTagName;
                    	if (!String.IsNullOrEmpty(xmlTag))
                    	{
                            System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTag));	// The tag name must be unique
                            derivedClassMonikers.Add(xmlTag, derivedClassInfo);
                    	}
                    }
                }
            }
        }

        /// <summary>
        /// Write the given moniker to the given writer: a start element named after the moniker tag,
        /// an attribute holding the qualified name of the element, and the end element.
        /// </summary>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(writer != null);
            if (writer == null) throw new ArgumentNullException("writer");
            System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
            System.Diagnostics.Debug.Assert(relSerializer != null);
            if (relSerializer == null) throw new ArgumentNullException("relSerializer");
            // The qualified name is the element's Guid, so a moniker written here is read back by
            // CreateMonikerInstance's Guid parse.
            String qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
            System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(qualifiedName));
            writer.WriteStartElement(MonikerTagName);
            writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
            writer.WriteEndElement();
        }        
		
        /// <summary>
        /// Writes the specified element to the XmlWriter.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element to write.</param>
        /// <param name="writer">XmlWriter to write state to.</param>
        /// <param name="rootElementSettings">Settings for the root element.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
        {
            System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            System.Diagnostics.Debug.Assert(writer != null);
            if (writer == null) throw new ArgumentNullException("writer");
            // The namespace is only set on the root element. A null or empty SchemaTargetNamespace
            // writes the tag with no namespace.
            if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
            else
                writer.WriteStartElement(XmlTagName);
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            // The Id is always written, even when no other attribute is written, so that a reload
            // keeps the same identity and moniker references still resolve.
            writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
            // The base DomainClassSerializer automatically handles properties on the element
            // that are serialized as xml Attributes.
            this.WritePropertiesAsAttributes(serializationContext, element, writer);
            // The end element below is written even after a failure, so the writer's element
            // nesting stays balanced.
            if (!serializationContext.Result.Failed)
            {
                // The base DomainClassSerializer automatically handles properties on the element
                // that are serialized as xml Elements.
                WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write known properties of the specified element as Xml attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        /// <param name="element">The DslEditor element to write.</param>
        /// <param name="writer">The writer to write to.</param>
        protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
        {
            DslEditor typedElement = element as DslEditor;
            System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of DslEditor");
            if (!serializationContext.Result.Failed)
            {
                System.String stringValue = typedElement.Caption;
                if (!serializationContext.Result.Failed)
                {
                    // A Caption equal to its default "My Custom Details" is omitted unless
                    // WriteOptionalPropertiesWithDefaultValue is set. A null Caption is never
                    // written.
                    if (stringValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue  || string.CompareOrdinal(stringValue, "My Custom Details") != 0))
                    {
                        writer.WriteAttributeString("caption", stringValue);
                    }
                }
            }
            if (!serializationContext.Result.Failed)
            {
                System.String stringValue = typedElement.EditorControl;
                if (!serializationContext.Result.Failed)
                {
                    // The default control type name is left out the same way. On load a missing
                    // attribute leaves the element's current EditorControl in place.
                    if (stringValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue  || string.CompareOrdinal(stringValue, "DslEditorPowerToy.Controls.Editors.SelectionTrackerEditor") != 0))
                    {
                        writer.WriteAttributeString("editorControl", stringValue);
                    }
                }
            }
            if (!serializationContext.Result.Failed)
            {
                System.String stringValue = typedElement.Icon;
                if (!serializationContext.Result.Failed)
                {
                    // Icon has no default to compare with. Both null and empty strings are left
                    // out, so an empty icon will not come back as an attribute.
                    if (!String.IsNullOrEmpty(stringValue))
                        writer.WriteAttributeString("icon", stringValue);
                }
            }
            if (!serializationContext.Result.Failed)
            {
                System.Boolean valueToSerialize = typedElement.Active;
                // The string is produced by the serialization helper, and the default check below
                // compares it ordinally with "true". It depends on the helper producing lowercase
                // "true" for true.
                String stringValue = SerializationUtilities.GetString<System.Boolean>(serializationContext, valueToSerialize);
                if (!serializationContext.Result.Failed)
                {
                    // Only false is written unless defaults are forced, so a file with no "active"
                    // attribute means true when the element's default is true.
                    if (serializationContext.WriteOptionalPropertiesWithDefaultValue  || string.CompareOrdinal(stringValue, "true") != 0)
                    {
                        writer.WriteAttributeString("active", stringValue);
                    }
                }
            }
        }

        /// <summary>
        /// Write known elements of the specified element as Xml elements.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        /// <param name="element">The DslEditor element to write.</param>
        /// <param name="writer">The writer to write to.</param>
        protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
        {
        }

        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            DslEditor typedElement = element as DslEditor;
            System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of DslEditor!");
            // The qualified name is the "D" form of the Id, for example
            // 00000000-0000-0000-0000-000000000000 with hyphens and no braces.
            // CreateMonikerInstance normalizes monikers to this same form.
            return typedElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
        }

        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");
            // An empty qualifier means monikers hold only the Guid, with no scoping by a parent
            // element.
            return String.Empty;
        }
#endregion
    }
}
