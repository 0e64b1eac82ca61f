namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell.Interop;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// The <see cref="EditorConfigurationDocData"/> class implements the Document Data for the
	/// Editor Configuration designer. If you need to augment the serialization or commands,
	/// the recommmended technique is to derive from this class in your custome domain folder.
	/// At minimum you will need to update the GetDomainModels method.
	/// </summary>
	internal abstract class EditorConfigurationDocDataBase : ModelingDocData, IVsRunningDocTableEvents
	{
		const string DefaultDiagramExtension = ".diagram";

		#region Member variables

		private VsValidationController validationController;
		private ErrorListObserver errorListObserver;

		private SubordinateDocumentLockHolder diagramDocumentLockHolder;
		private uint eventsCookie;
		private bool restoreSubordinateFile;

		#endregion

		/// <summary>
		/// Default constructor for DocData
		/// </summary>
		/// <param name="serviceProvider">VSPackage to associate with the new document</param>
		/// <param name="editorFactoryId">GUID of the editor factory</param>
		protected EditorConfigurationDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}

		/// <summary>
		/// The string to use as a format list for streaming.
		/// </summary>
		protected override string FormatList
		{
			get
			{
				return EditorConfigurationDomainModel.SingletonResourceManager.GetString("FormatList");
			}
		}

		#region Validation Controller

		/// <summary>
		/// This the validation controller for this document. The <see cref="VsValidationController"/>
		/// knows how to interfact with the Visual Studio Package for doing
		/// saves + validates, and errors lists.
		/// </summary>
		public VsValidationController ValidationController
		{
			get
			{
				// Created lazily, and the error list observer is attached only once, together with
				// the controller.
				if (validationController == null)
				{
					validationController = CreateValidationController();

					errorListObserver = new ErrorListObserver(ServiceProvider);
					validationController.AddObserver(errorListObserver);
				}
				return validationController;
			}
		}

		/// <summary>
		/// Creates a VS validation controller. This may be overriden
		/// if you need to use a diferent VS validation controller.
		/// </summary>
		/// <returns></returns>
		protected virtual VsValidationController CreateValidationController()
		{
			return new VsValidationController(ServiceProvider, typeof(EditorConfigurationExplorerToolWindow));
		}
		#endregion

		#region Dispose
		/// <summary>
		/// If the file is reloaded, then clean up state from the previous load.
		/// </summary>
		/// <param name="disposing"><c>true</c> if this is called from <see cref="IDisposable"/>,
		/// <c>false</c> if <c>Object.Finalise</c> or an error handler.</param>
		protected override void Dispose(bool disposing)
		{
			// Each resource is nulled after release so a second Dispose, or a reload, does nothing
			// with stale objects; base.Dispose runs even if a release throws.
			try
			{
				if (validationController != null)
				{
					validationController.ClearMessages();
					validationController.RemoveObserver(errorListObserver);
					validationController = null;
					if (errorListObserver != null)
					{
						errorListObserver.Dispose();
						errorListObserver = null;
					}
				}

				if (diagramDocumentLockHolder != null)
				{
					diagramDocumentLockHolder.Dispose();
					diagramDocumentLockHolder = null;
				}

				if (eventsCookie != 0)
				{
					SubordinateFileHelper.UnadviseRunningDocumentTableEvents(ServiceProvider, eventsCookie);
					eventsCookie = 0;
				}
			}
			finally
			{

				base.Dispose(disposing);
			}
		}
		#endregion

		/// <summary>
		/// Returns the domain models that are used by this document.
		/// </summary>
		/// <returns>IList of <see cref="Type"/>that specify the domain models.</returns>
		protected override IList<Type> GetDomainModels()
		{
			return new Type[]{
				typeof(CoreDesignSurfaceDomainModel),
				typeof(EditorConfigurationDomainModel),
			};
		}

		/// <summary>
		/// Load the document and its diagram from file, locking the
		/// subordinate diagram document around the store load.</summary>
		/// <param name="fileName">Path of the model file</param>
		/// <param name="isReload">Is this reloading the document?</param>
		protected override void Load(string fileName, bool isReload)
		{
			SerializationResult serializationResult = new SerializationResult();
			DslDomain dslDiagramRoot = null;
			ISchemaResolver schemaResolver = new ModelingSchemaResolver(ServiceProvider);

			EditorConfigurationDomainModel.EnableDiagramRules(Store);

			// The diagram always sits beside the model under the model's full name plus the
			// extension, e.g. "a.editorconfig" gives "a.editorconfig.diagram".
			string diagramFileName = fileName + DiagramExtension;
			if (Hierarchy != null)
			{
				uint childDiagramId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
				if (childDiagramId != VSConstants.VSITEMID_NIL)
				{
					// Locking happens before the store load, so this path assumes a first load; a
					// second lock would be taken over one still held.
					Debug.Assert(!IsLoaded);
					SubordinateFileHelper.EnsureChildFileName(ServiceProvider, Hierarchy, childDiagramId, diagramFileName);
					// The lock keeps the diagram file registered as a subordinate of this
					// document, so the shell saves and reloads the two together.
					this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, diagramFileName, childDiagramId);
					if (this.diagramDocumentLockHolder == null)
					{
						throw new InvalidOperationException(EditorConfigurationDomainModel.SingletonResourceManager.GetString("CannotOpenDocument")); // Cannot load document
					}
				}
			}
			try
			{
				dslDiagramRoot = EditorConfigurationSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, Store, fileName, diagramFileName, schemaResolver, null);
			}
			finally
			{
				// Only release the diagram lock when the load did not produce a usable root; on
				// success the lock is kept for the life of the document and released in Dispose.
				if (this.diagramDocumentLockHolder != null && (dslDiagramRoot == null || serializationResult.Failed))
				{
					this.diagramDocumentLockHolder.UnregisterSubordinateDocument();
					this.diagramDocumentLockHolder = null;
				}
			}
			// Suspending the refresh adds all messages in one batch; the finally resumes it even
			// if adding an item throws.
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage message in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}
			// Messages are posted before this throw so the user can see why the load failed.
			if (serializationResult.Failed)
			{
				throw new InvalidOperationException(EditorConfigurationDomainModel.SingletonResourceManager.GetString("CannotOpenDocument")); // Cannot load document
			}
			SetRootElement(dslDiagramRoot);

			// Only mark child as dependent
			// after fully loaded and deserialized.
			if (Hierarchy != null && File.Exists(diagramFileName))
			{
				SubordinateFileHelper.EnsureChildProjectItem(Hierarchy, ItemId, diagramFileName);
				// Covers a diagram that was not yet a child item when the load began, for example
				// one created by the load itself.
				if (this.diagramDocumentLockHolder == null)
				{
					uint childDiagramId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
					this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, diagramFileName, childDiagramId);
					if (this.diagramDocumentLockHolder == null)
					{
						throw new InvalidOperationException(EditorConfigurationDomainModel.SingletonResourceManager.GetString("CannotOpenDocument")); // Cannot load document
					}
				}
				// The cookie is needed to unadvise in Dispose; zero means nothing was advised.
				this.eventsCookie = SubordinateFileHelper.AdviseRunningDocumentTableEvents(ServiceProvider, this);
			}
		}

		/// <summary>
		/// Validate the model before save.
		/// </summary>
		/// <param name="allowUserInterface"></param>
		/// <returns><c>true</c> if the document can be saved.</returns>
		protected override bool CanSave(bool allowUserInterface)
		{
			DialogResult userReply = DialogResult.Yes;

			if (allowUserInterface)
			{
				bool validationFailedWithErrors = false;
				// Verify serialization constraints first and show errors.
				if (!ValidationController.Validate(this.Store, ValidationCategories.Load)
					&& ValidationController.ErrorMessages.Count > 0)
				{
					validationFailedWithErrors = true;
				}

				// Check save constraints next.
				if ((!ValidationController.Validate(this.Store, ValidationCategories.Save) && ValidationController.ErrorMessages.Count > 0)
					|| validationFailedWithErrors)
				{
					// The message says whether the saved file could not be reloaded or only breaks
					// save rules.
					string messageId = validationFailedWithErrors ? "UnloadableSaveValidationFailed" : "SaveValidationFailed";
					// The default button is No, so pressing Enter cancels the save.
					userReply = PackageUtility.ShowMessageBox(ServiceProvider, EditorConfigurationDomainModel.SingletonResourceManager.GetString(messageId), OLEMSGBUTTON.OLEMSGBUTTON_YESNO, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_SECOND, OLEMSGICON.OLEMSGICON_WARNING);
				}
			}
			// With no user interface, validation is skipped and saving always goes ahead.
			return userReply == DialogResult.Yes;
		}

		/// <summary>
		/// Notifies the running document table that the
		/// subordinate diagram document was saved as well.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnDocumentSaved(EventArgs e)
		{
			base.OnDocumentSaved(e);
			if (this.ServiceProvider != null)
			{
				IVsRunningDocumentTable rdt = (IVsRunningDocumentTable)this.ServiceProvider.GetService(typeof(IVsRunningDocumentTable));

				if (rdt != null && this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
				{
					// Tells the running document table the diagram was saved with the model, so it
					// is not left marked dirty.
					ErrorHandler.ThrowOnFailure(rdt.NotifyOnAfterSave(this.diagramDocumentLockHolder.SubordinateDocData.Cookie));
				}
			}
		}

		/// <summary>
		/// Save the model data to the given path.
		/// </summary>
		/// <param name="fileName">Path for file.</param>
		protected override void Save(string fileName)
		{
			SerializationResult serializationResult = new SerializationResult();
			DslDomain dslDiagramRoot = (DslDomain)this.RootElement;
			IList<PresentationElement> views = PresentationViewsSubject.GetPresentation(this.RootElement);
			if (views.Count > 0)
			{
				EditorConfigurationDiagram dslDiagram = views[0] as EditorConfigurationDiagram;
				if (dslDiagram != null)
				{
					string diagramFileName = fileName + DiagramExtension;
					try
					{
						// File change notifications are suspended so the shell does not report the
						// diagram write as an outside change; the finally resumes them even if
						// saving fails.
						SuspendFileChangeNotification(diagramFileName);
						EditorConfigurationSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, dslDiagramRoot, fileName, dslDiagram, diagramFileName, this.Encoding, false);
						if (!serializationResult.Failed)
						{
							// The diagram becomes a child item only for a plain save to the
							// current file, not for Save As to another path.
							if (StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) == 0 && File.Exists(diagramFileName))
							{
								SubordinateFileHelper.EnsureChildProjectItem(Hierarchy, ItemId, diagramFileName);
							}
						}
					}
					finally
					{
						ResumeFileChangeNotification(diagramFileName);
					}
				}
			}
			// Runs also when there is no diagram view, so the model is saved without its diagram.
			if (!serializationResult.Failed)
			{
				EditorConfigurationSerializationHelper.Instance.SaveModel(serializationResult, dslDiagramRoot, fileName, this.Encoding, false);
			}
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage message in serializationResult)
				{
					AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}
			if (serializationResult.Failed)
			{
				throw new InvalidOperationException(EditorConfigurationDomainModel.SingletonResourceManager.GetString("CannotSaveDocument")); // Cannot save document
			}
		}

		/// <summary>
		/// Name of the diagram file. By default .diagram is used
		/// but one can use a custom extension.
		/// </summary>
		protected virtual string DiagramExtension
		{
			get { return DefaultDiagramExtension; }
		}

		/// <summary>
		/// Intercept file name changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFileNameChanged(EventArgs e)
		{
			base.OnFileNameChanged(e);
		
			// Unregister and re-register the subordinate diagram file
			if (IsLoaded && this.Hierarchy != null)
			{
				uint childDiagramId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
				if (childDiagramId != VSConstants.VSITEMID_NIL)
				{
					// This assumes the lock holder is set whenever a child diagram item exists.
					this.diagramDocumentLockHolder.UnregisterSubordinateDocument();
					this.diagramDocumentLockHolder = null;
					SubordinateFileHelper.EnsureChildFileName(ServiceProvider, Hierarchy, childDiagramId, FileName + DiagramExtension); // Add the subitem to new hierarchy
					// The new diagram cannot be locked until the renamed model is saved; the next
					// save or attribute change event does this.
					this.restoreSubordinateFile = true; // Wait until the file is saved
				}
			}
		}

		/// <summary>
		/// Unregister and re-register the subordinate diagram file
		/// </summary>
		private void RestoreSubordinateFile()
		{
			// Runs at most once per rename because the flag is cleared after the new lock is
			// taken.
			if (restoreSubordinateFile == true)
			{
				SubordinateFileHelper.EnsureChildProjectItem(Hierarchy, ItemId, FileName + DiagramExtension); // Add the subitem to new hierarchy
				uint childDiagramId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
				this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, childDiagramId);
				this.restoreSubordinateFile = false;
			}
		}

		#region IVsRunningDocTableEvents
		/// <summary>
		///  This event is triggered after a document is saved or its properties changed
		///  E.g.: Go to the FileSystem, rename the file, back to VS and immediately select
		///  save-all option. This causes the designer file to be saved with the original
		///  name since there wasn't a change notification. 
		/// </summary>
		public int OnAfterAttributeChange(uint docCookie, uint grfAttribs)
		{
			// Also handles a rename done outside the shell and followed by save-all, when no file
			// name change event arrives.
			RestoreSubordinateFile();
			return VSConstants.S_OK;
		}

		/// <summary>
		///  This event is triggered after a document is saved
		/// </summary>
		public int OnAfterSave(uint docCookie)
		{
			RestoreSubordinateFile();
			return VSConstants.S_OK;
		}

		/// <summary>
		/// The following events aren't implemented.
		/// </summary>
		public int OnAfterDocumentWindowHide(uint docCookie, IVsWindowFrame pFrame)
		{
			return VSConstants.S_OK;
		}
		public int OnAfterFirstDocumentLock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
		{
			return VSConstants.S_OK;
		}
		public int OnBeforeDocumentWindowShow(uint docCookie, int fFirstShow, IVsWindowFrame pFrame)
		{
			return VSConstants.S_OK;
		}
		public int OnBeforeLastDocumentUnlock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
		{
			return VSConstants.S_OK;
		}
		#endregion
	}

	/// <summary>
	/// Define this class to allow customization while preseving the DslDesigner.
	/// </summary>
	internal class EditorConfigurationDocData : EditorConfigurationDocDataBase
	{
		public EditorConfigurationDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}
	}
}
