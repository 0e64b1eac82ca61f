#pragma warning disable 1591
namespace DslEditorPowerToy.Languages.EditorConfiguration {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Xml;
	using System.Text;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Helper class for serializing EditorConfigurationDomainModel models and diagrams.
	/// </summary>
	public abstract class EditorConfigurationSerializationHelperBase {
		#region Constructors
		/// <summary>
		/// If you call this constructor instead of the singleton Instance property getter,
		/// you must set the Instance property to your singleton instance.
		/// </summary>
		protected EditorConfigurationSerializationHelperBase() {
		}
		#endregion
		
		/// <summary>
		/// Loads a model from the specified file.
		/// </summary>
		public virtual DslDomain LoadModel(Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController) {
			if (store == null) throw new ArgumentNullException("store");
			// Errors go into a result the caller never sees; a non-null return does not mean the
			// load succeeded.
			return LoadModel(new SerializationResult(), store.DefaultPartition, fileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Loads a model from the specified file.
		/// </summary>
		public virtual DslDomain LoadModel(SerializationResult serializationResult, Store store, string fileName, ISchemaResolver schemaResolver, ValidationController validationController) {
			if (store == null) throw new ArgumentNullException("store");
			return LoadModel(serializationResult, store.DefaultPartition, fileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Loads a model from the specified file.
		/// </summary>
		public virtual DslDomain LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISchemaResolver schemaResolver, ValidationController validationController) {
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (partition == null) throw new ArgumentNullException("partition");
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
			// The caller must already hold a transaction on this store; the load transaction
			// opened below nests inside it.
			if (!partition.Store.TransactionActive) {
				throw new InvalidOperationException(EditorConfigurationDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}
			DslDomain modelRoot = null;
			DomainClassXmlSerializer serializer = Directory.GetSerializer(DslDomain.DomainClassId);
			
			Debug.Assert(serializer != null, "Cannot find serializer for DslDomain!");
			if (serializer != null) {
				// A missing model file throws here; only the diagram path falls back when its file
				// does not exist.
				using (FileStream stream = File.OpenRead(fileName)) {
					using (Transaction transaction = partition.Store.TransactionManager.BeginTransaction("Load Model from " + fileName, true)) {
						// The context gets stream.Name, the absolute path, rather than fileName as
						// passed.
						SerializationContext serializationContext = new SerializationContext(Directory, stream.Name, serializationResult);
						SetupMonikerResolver(serializationContext, partition.Store);
						// Files of five bytes or fewer are not parsed at all. With no root read
						// and no failure recorded, the step below creates a fresh empty model, so
						// a blank file loads as an empty model.
						if (stream.Length > 5) {
							XmlReaderSettings settings = new XmlReaderSettings();
							try {
								using (XmlReader reader = XmlReader.Create(stream, settings)) {
									// Move past the XmlDeclaration
									reader.MoveToContent();
									// Create the root element
									modelRoot = serializer.TryCreateInstance(serializationContext, reader, partition) as DslDomain;
									// Read the contents of the root element
									if (modelRoot != null && !serializationResult.Failed) {
										DomainClassXmlSerializer modelRootSerializer = Directory.GetSerializer(modelRoot.GetDomainClass().Id);
										Debug.Assert(modelRootSerializer != null, "Cannot find serializer for " + modelRoot.GetDomainClass().Name + "!");
										modelRootSerializer.ReadRootElement(serializationContext, modelRoot, reader, schemaResolver);
									}
								}
							}
							catch (XmlException e) {
								// Malformed XML is recorded as an error in the result instead of
								// thrown; IO errors still propagate.
								SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, e);
							}
							// A failed read rolls back everything created in this transaction
							// and drops the root, so no half-read model stays in the store.
							if (serializationResult.Failed) {
								modelRoot = null;
								transaction.Rollback();
							}
						}
						// Ensure that deserialization completes with a modelRoot
						if (modelRoot == null && !serializationResult.Failed) {
							modelRoot = CreateModelHelper(partition);
						}
						// After the rollback above the transaction is no longer active, so
						// this guard skips committing it.
						if (transaction.IsActive) transaction.Commit();
					}
					// Only validate the deserialized model if deserialization succeeded
					if (!serializationResult.Failed && validationController != null) {
						// The observer copies each validation message into serializationResult and
						// detaches on dispose, so only messages from this Validate call are
						// captured.
						using (SerializationValidationObserver observer = new SerializationValidationObserver(serializationResult, validationController)) {
							validationController.Validate(partition, ValidationCategories.Load);
						}
					}
				}
			}
			return modelRoot;
		}

		/// <summary>
		/// Serializes a model to the specified file.
		/// </summary>
		public virtual void SaveModel(SerializationResult serializationResult, DslDomain modelRoot, string fileName) {
			// Defaults to UTF-8 and omits optional properties that only hold their default value.
			SaveModel(serializationResult, modelRoot, fileName, Encoding.UTF8, false);
		}
		/// <summary>
		/// Serializes a model to the specified file.
		/// </summary>
		public virtual void SaveModel(SerializationResult serializationResult, DslDomain modelRoot, string fileName, bool writeOptionalPropertiesWithDefaultValue) {
			SaveModel(serializationResult, modelRoot, fileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}
		/// <summary>
		/// Serializes a model to the specified file.
		/// </summary>
		public virtual void SaveModel(SerializationResult serializationResult, DslDomain modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue) {
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
			// A result that has already failed makes this a no-op; nothing is written.
			if (serializationResult.Failed) return;
			using (MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue)) {
				if (!serializationResult.Failed && modelStream != null) {
					// The file is opened only after serialization to memory succeeded, so a failed
					// save leaves any existing file untouched; otherwise FileMode.Create truncates
					// it.
					using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None)) {
						using (BinaryWriter writer = new BinaryWriter(fileStream, encoding)) {
							// The bytes were already encoded by the StreamWriter, and
							// BinaryWriter.Write(byte[]) copies them as they are with no length
							// prefix, so the encoding given here does not change the output.
							writer.Write(modelStream.ToArray());
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a model to a MemoryStream
		/// </summary>
		/// <param name="serializationResult">A SerializationResult that stores errors generated during this operation.</param>
		/// <param name="modelRoot">The root of the model to write.</param>
		/// <param name="fileName">The name of the model file. Also used as an Xml namespace.</param>
		/// <param name="encoding">The Encoding scheme used to write the model, e.g. UTF-8</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If true, write properties whose value equals the default value even if they have not been explicitly set.</param>
		/// <returns></returns>
		protected virtual MemoryStream InternalSaveModel(SerializationResult serializationResult, DslDomain modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue) {
			Debug.Assert(serializationResult != null);
			Debug.Assert(modelRoot != null);
			// Callers must check Failed before calling; both public save paths do.
			Debug.Assert(!serializationResult.Failed);
			MemoryStream modelStream = new MemoryStream();
			DomainClassXmlSerializer modelRootSerializer = Directory.GetSerializer(modelRoot.GetDomainClass().Id);
			Debug.Assert(modelRootSerializer != null, "Cannot find serializer for " + modelRoot.GetDomainClass().Name + "!");
			if (modelRootSerializer != null) {
				// Saving uses fileName as given, whereas loading uses the stream's absolute path.
				SerializationContext serializationContext = new SerializationContext(Directory, fileName, serializationResult);
				serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.Encoding = encoding;
				// Disposing the StreamWriter also closes modelStream. The caller can still call
				// ToArray on the closed MemoryStream, but cannot read or seek it.
				using (StreamWriter streamWriter = new StreamWriter(modelStream, encoding)) {
					// The XmlWriter is disposed inside the StreamWriter scope so its buffered
					// output reaches modelStream before the stream is closed.
					using (XmlWriter xmlWriter = XmlWriter.Create(streamWriter, settings)) {
						modelRootSerializer.WriteRootElement(serializationContext, modelRoot, xmlWriter);
					}
				}
			}
			return modelStream;
		}

		/// <summary>
		/// Creates the model from deserialization when the file does not exist.
		/// </summary>
		/// <param name="modelPartition">Partition that contains the model.</param>
		/// <returns>Model</returns>
		protected internal virtual DslDomain CreateModelHelper(Partition modelPartition) {
			DslDomain result = new DslDomain(modelPartition);
			return result;
		}

		/// <summary>
		/// Loads a domain model and its associated diagram.
		/// </summary>
		/// <param name="store">Store for both partitions</param>
		/// <param name="modelFileName">Model file name</param>
		/// <param name="diagramFileName">Diagram file name</param>
		/// <param name="schemaResolver">ISchemaResolver consumer</param>
		/// <param name="validationController">Controller to use for LoadValidation (if not null)</param>
		/// <returns>DslDomain root element. The same store is used for both diagram and model.</returns>
		public virtual DslDomain LoadModelAndDiagram(Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController) {
			// Messages are collected in a result the caller cannot inspect.
			return LoadModelAndDiagram(new SerializationResult(), store, modelFileName, diagramFileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Loads a domain model and its associated diagram.
		/// </summary>
		/// <param name="serializationResult">FxCopCompliance holder for errors returned during deserialization</param>
		/// <param name="store">Store for both partitions</param>
		/// <param name="modelFileName">Model file name</param>
		/// <param name="diagramFileName">Diagram file name</param>
		/// <param name="schemaResolver">ISchemaResolver consumer</param>
		/// <param name="validationController">Controller to use for LoadValidation (if not null)</param>
		/// <returns>DslDomain root element. The same store is used for both diagram and model.</returns>
		public virtual DslDomain LoadModelAndDiagram(SerializationResult serializationResult, Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController) {
			if (store == null) throw new ArgumentNullException("store");
			// Model and diagram share the store's default partition.
			return LoadModelAndDiagram(serializationResult, store.DefaultPartition, modelFileName, store.DefaultPartition, diagramFileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Loads a model and its associated diagram from files.
		/// </summary>
		/// <param name="serializationResult">FxCopCompliance holder for errors returned during deserialization</param>
		/// <param name="modelPartition">Partition for the model</param>
		/// <param name="modelFileName">Model file name</param>
		/// <param name="diagramPartition">Partition for the diagram</param>
		/// <param name="diagramFileName">Diagram file name</param>
		/// <param name="schemaResolver">ISchemaResolver consumer</param>
		/// <param name="validationController">Controller to use for LoadValidation (if not null)</param>
		/// <returns>DslDomain root element.</returns>
		public virtual DslDomain LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController) {
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelPartition == null) throw new ArgumentNullException("modelPartition");
			if (diagramPartition == null) throw new ArgumentNullException("diagramPartition");
			if (string.IsNullOrEmpty(diagramFileName)) throw new ArgumentNullException("diagramFileName");
			// Only the diagram store's transaction is checked here; LoadModel checks the model
			// partition's store itself, and also rejects an empty modelFileName.
			if (!diagramPartition.Store.TransactionActive) {
				throw new InvalidOperationException(EditorConfigurationDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}
			// Deserialize the model first.
			DslDomain modelRoot = LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController);
			// On a failed model load the diagram file is never opened, and the returned root is
			// null.
			if (serializationResult.Failed) {
				return modelRoot;
			}
			EditorConfigurationDiagram diagram = null;
			DomainClassXmlSerializer diagramSerializer = Directory.GetSerializer(EditorConfigurationDiagram.DomainClassId);
			
			Debug.Assert(diagramSerializer != null, "Cannot find serializer for EditorConfigurationDiagram");
			if (diagramSerializer != null) {
				// A missing diagram file yields a fresh diagram, created outside the inner load
				// transaction, and no load validation runs for it.
				if (!File.Exists(diagramFileName)) {
					diagram = CreateDiagramHelper(diagramPartition, modelRoot);
				}
				else {
					using (FileStream stream = File.OpenRead(diagramFileName)) {
						SerializationContext serializationContext = new SerializationContext(Directory, stream.Name, serializationResult);
						SetupMonikerResolver(serializationContext, diagramPartition.Store);
						using (Transaction transaction = diagramPartition.Store.TransactionManager.BeginTransaction("LoadDiagram", true)) {
							// An existing diagram file of five bytes or fewer is not parsed and is
							// replaced by a fresh diagram below.
							if (stream.Length > 5) {
								XmlReaderSettings settings = new XmlReaderSettings();
								try {
									using (XmlReader reader = XmlReader.Create(stream, settings)) {
										// Move past the XmlDeclaration
										reader.MoveToContent();
										// Create the root element
										diagram = diagramSerializer.TryCreateInstance(serializationContext, reader, diagramPartition) as EditorConfigurationDiagram;
										// Read the contents of the root element
										if (diagram != null) {
											DomainClassXmlSerializer diagramRootSerializer = Directory.GetSerializer(diagram.GetDomainClass().Id);
											Debug.Assert(diagramRootSerializer != null, "Cannot find serializer for " + diagram.GetDomainClass().Name + "!");
											diagramRootSerializer.ReadRootElement(serializationContext, diagram, reader, schemaResolver);
										}
									}
								}
								catch (XmlException e) {
									SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, e);
								}
								// A failed read rolls back everything created in this transaction
								// and drops the diagram, so neither the fallback below nor the
								// binding step acts on a half-read diagram.
								if (serializationResult.Failed) {
									diagram = null;
									transaction.Rollback();
								}
							}
							// Ensure that deserialization completes with a diagram
							if (diagram == null && !serializationResult.Failed) {
								diagram = CreateDiagramHelper(diagramPartition, modelRoot);
							}
							// After the rollback above the transaction is no longer active, so
							// this guard skips committing it.
							if (transaction.IsActive) transaction.Commit();
						}
						// Only validate the deserialized model if deserialization succeeded
						if (!serializationResult.Failed && validationController != null) {
							using (SerializationValidationObserver observer = new SerializationValidationObserver(serializationResult, validationController)) {
								validationController.Validate(diagramPartition, ValidationCategories.Load);
							}
						}
					}
				}
				// Set the modelElement and do postdeserialization fixup
				if (diagram != null) {
					if (!serializationResult.Failed) {
						// Binding happens here, after the load transaction has committed and
						// before post-deserialization fix-up and the orphan check.
						diagram.ModelElement = modelRoot;
						diagram.PostDeserialization(true);
						CheckForOrphanedShapes(diagram, serializationResult);
					}
					else {
						// If we got an error, then set the diagram's model to null
						// so the disposal will be correct.
						diagram.PostDeserialization(false);
					}
				}
			}
			return modelRoot;
		}

		/// <summary>
		/// Default diagram creation callback, used if no there is no output diagram file.
		/// </summary>
		/// <param name="diagramPartition">The partition the diagram will live in.</param>
		/// <param name="modelRoot">The model element that is to be viewed by the diagram.</param>
		/// <returns>EditorConfigurationDiagram</returns>
		protected internal virtual EditorConfigurationDiagram CreateDiagramHelper(Partition diagramPartition, ModelElement modelRoot) {
			// The diagram is not bound to modelRoot here; the caller sets ModelElement after
			// loading.
			EditorConfigurationDiagram result = new EditorConfigurationDiagram(diagramPartition);
			return result;
		}

		/// <summary>
		/// Serializes a model and its associated diagram to two files..
		/// </summary>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, DslDomain modelRoot, string modelFileName, EditorConfigurationDiagram diagram, string diagramFileName)  {
			this.SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, Encoding.UTF8, false);
		}
		/// <summary>
		/// Serializes a model and its associated diagram to two files..
		/// </summary>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, DslDomain modelRoot, string modelFileName, EditorConfigurationDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)  {
			this.SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}
		/// <summary>
		/// Serializes a model and its associated diagram to two files..
		/// </summary>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, DslDomain modelRoot, string modelFileName, EditorConfigurationDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)  {
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (string.IsNullOrEmpty(modelFileName)) throw new ArgumentNullException("modelFileName");
			if (diagram == null) throw new ArgumentNullException("diagram");
			if (string.IsNullOrEmpty(diagramFileName)) throw new ArgumentNullException("diagramFileName");
			if (serializationResult.Failed) return;
			// modelRoot is not null-checked in this overload; a null root reaches
			// InternalSaveModel, which dereferences it.
			using (MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue)) {
				// InternalSaveModel may add errors; stopping here means no file is touched.
				if (serializationResult.Failed) return;
				using (MemoryStream diagramStream = new MemoryStream()) {
					DomainClassXmlSerializer diagramSerializer = Directory.GetSerializer(diagram.GetDomainClass().Id);
					Debug.Assert(diagramSerializer != null, "Cannot find serializer for " + diagram.GetDomainClass().Name + "!");
					if (diagramSerializer != null) {
						SerializationContext serializationContext = new SerializationContext(Directory, diagramFileName, serializationResult);
						serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
						XmlWriterSettings settings = new XmlWriterSettings();
						settings.Indent = true;
						settings.Encoding = encoding;
						using (StreamWriter streamWriter = new StreamWriter(diagramStream, encoding)) {
							using (XmlWriter xmlWriter = XmlWriter.Create(streamWriter, settings)) {
								diagramSerializer.WriteRootElement(serializationContext, diagram, xmlWriter);
							}
						}
					}
					// Neither file is written unless both serialized without failure. The model
					// file is written first, so an IO error on the diagram file leaves a new model
					// file beside the old diagram file.
					if (!serializationResult.Failed) {
						if (modelStream != null) {
							using (FileStream fileStream = new FileStream(modelFileName, FileMode.Create, FileAccess.Write, FileShare.None)) {
								using (BinaryWriter writer = new BinaryWriter(fileStream, encoding)) {
									writer.Write(modelStream.ToArray());
								}
							}
						}
						if (diagramStream != null) {
							using (FileStream fileStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None)) {
								using (BinaryWriter writer = new BinaryWriter(fileStream, encoding)) {
									writer.Write(diagramStream.ToArray());
								}
							}
						}
					}
				}
			}
		}

		#region SerializationValidationObserver class
		/// <summary>
		/// A ValidationMessageObserver for use with Load validation.
		/// </summary>
		private sealed class SerializationValidationObserver : ValidationMessageObserver, IDisposable {
			private SerializationResult serializationResult;
			private ValidationController validationController;

			/// <summary>
			/// Initializes a new instance of the SerializationValidationObserver class
			/// </summary>
			/// <param name="serializationResult">Failure point to transfer errors to</param>
			/// <param name="validationController">Controller to observe</param>
			internal SerializationValidationObserver(SerializationResult serializationResult, ValidationController validationController) {
				Debug.Assert(serializationResult != null);
				Debug.Assert(validationController != null);
				this.serializationResult = serializationResult;
				this.validationController = validationController;
				this.validationController.AddObserver(this);
			}

			protected override void OnValidationMessageAdded(ValidationMessage addedMessage) {
				Debug.Assert(addedMessage != null);
				// serializationResult is null after Dispose, so messages arriving later are
				// dropped.
				if (addedMessage != null && serializationResult != null) {
					SerializationUtilities.AddValidationMessage(serializationResult, addedMessage);
				}
				base.OnValidationMessageAdded (addedMessage);
			}
			/// <summary>
			/// Standard dispose pattern implementation
			/// </summary>
			~SerializationValidationObserver() {
				this.Dispose(false);
			}
		
			#region IDisposable member
			/// <summary>
			/// Dispose call from user. Should not be called on validation thread
			/// </summary>
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
			/// <summary>
			/// Clean up our references. Note - we do not close the failed messages here,
			/// as we are not sure if some other thread might still be writing out data.
			/// </summary>
			/// <param name="disposing">Set to true if called by user code.</param>
			private void Dispose(bool disposing) {
				// On the finalizer path the observer is not removed from the controller; only the
				// result reference is cleared.
				Debug.Assert(disposing, "SerializationValidationObserver finalized without being disposed!");
				if (disposing && validationController != null) {
					validationController.RemoveObserver(this);
					validationController = null;
				}
				this.serializationResult = null;
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Returns the DomainXmlSerializerDirectory for this DSL.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected virtual DomainXmlSerializerDirectory Directory {
			[DebuggerStepThrough]
			get {
				if (this.directory == null) {
					// Always initialize the directory with the default DomainXmlSerialization behavior for
					// each domain model that is supposed to be serialized with this model. Note that the
					// the domain model that DEFINES this serialization helper MUST be the first one on the list
					// This is important because it's behaviors new DomainXmlSerializationBehavior() that initializes
					// ClassIdReader and OtherDomainClassIdReader so that other DomainXmlSerializationBehaviors
					// can use them.
					this.directory = new DomainXmlSerializerDirectory();
					// Include behaviors for all dependent domain models:
					this.directory.AddBehavior(CoreDesignSurfaceSerializationBehavior.Instance);
					// This model comes last, since typically it has semantic linkages to the UI model.
					this.directory.AddBehavior(EditorConfigurationSerializationBehavior.Instance);
				}
				return this.directory;
			}
		}
		private DomainXmlSerializerDirectory directory;
		
		/// <summary>
		/// Returns a set of MonikerResolver instances to use for resolving tokens read from a file.
		/// </summary>
		/// <param name="store">Store</param>
		/// <returns>Array of IMonikerResolver instances</returns>
		protected internal virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Store store) {
			Debug.Assert(store != null);
			if (store == null) throw new ArgumentNullException("store");
			// New resolvers are built on every call, even when the store already holds one for
			// that id.
			Dictionary<Guid, IMonikerResolver> resolvers = new Dictionary<Guid, IMonikerResolver>();
			// Keys are domain model ids; Dictionary.Add throws if an override adds the same id
			// twice.
			resolvers.Add(CoreDesignSurfaceDomainModel.DomainModelId, new CoreDesignSurfaceSerializationBehaviorMonikerResolver(store, Directory));
			resolvers.Add(EditorConfigurationDomainModel.DomainModelId, new EditorConfigurationSerializationBehaviorMonikerResolver(store, Directory));
			return resolvers;
		}
		
		/// <summary>
		/// Initializes the MonikerResolver for deserialization.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="store">Store</param>
		protected virtual void SetupMonikerResolver(SerializationContext serializationContext, Store store) {
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(store != null);
			if (store == null) throw new ArgumentNullException("store");
			IDictionary<Guid, IMonikerResolver> resolvers = GetMonikerResolvers(store);
			foreach(KeyValuePair<Guid, IMonikerResolver> resolver in resolvers) {
				// A resolver is registered on the store only once per domain model id. Later loads
				// reuse it.
				IMonikerResolver currentResolver = store.FindMonikerResolver(resolver.Key);
				if (currentResolver == null) {
					currentResolver = resolver.Value;
					store.AddMonikerResolver(resolver.Key, currentResolver);
				}
				SimpleMonikerResolver simpleResolver = currentResolver as SimpleMonikerResolver;
				// Only a SimpleMonikerResolver is repointed to the current context; resolvers of
				// other types keep whatever context they had.
				if (simpleResolver != null) simpleResolver.SerializationContext = serializationContext;
			}
		}

		/// <summary>
		/// Called after prblem resolution. 
		/// </summary>
		/// <param name="diagram"></param>
		/// <param name="serializationResult"></param>
		protected virtual void CheckForOrphanedShapes(Diagram diagram, SerializationResult serializationResult) {
			// Shapes are gathered first and handled after IterateShapes returns, so OnOrphaned
			// never runs during the iteration.
			List<ShapeElement> orphanedShapes = new List<ShapeElement>();
			diagram.IterateShapes(new OrphanedShapeIterator(orphanedShapes, diagram));
			foreach( ShapeElement shapeElement in orphanedShapes) {
				// Stops at the first failure; shapes after that point are not handled.
				if (serializationResult.Failed){
					break;
				}
				shapeElement.OnOrphaned(serializationResult);
			}
		}

		#region OrphanedShapeIterator class
		private class OrphanedShapeIterator : IShapeIterator {
			private List<ShapeElement> orphanedShapes;
			private Diagram diagram;
			
			internal OrphanedShapeIterator(List<ShapeElement> orphanedShapes, Diagram diagram) {
				Debug.Assert(orphanedShapes != null);
				Debug.Assert(diagram != null);
				this.orphanedShapes = orphanedShapes;
				this.diagram = diagram;
			}

			public void OnShape(ShapeElement shape) {
				if (this.diagram.IsOrphaned(shape)) this.orphanedShapes.Add(shape);
			}
		}
		#endregion
	}
	/// <summary>
	/// Helper class for serializing EditorConfigurationDomainModel models and diagrams.
	/// </summary>
	public sealed class EditorConfigurationSerializationHelper : EditorConfigurationSerializationHelperBase {
		#region Constructors
		/// <summary>
		/// Private constructor for singleton use
		/// </summary>
		private EditorConfigurationSerializationHelper() {
		}
		#endregion

		#region Singleton property
		/// <summary>
		/// Singleton property
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static EditorConfigurationSerializationHelper Instance {
			[DebuggerStepThrough]
			get {
				// Created on first access and then kept in the static field.
				if (instance == null) instance = new EditorConfigurationSerializationHelper();
				return instance;
			}
		}
		private static EditorConfigurationSerializationHelper instance;
		#endregion
	}
}
#pragma warning restore 1591
