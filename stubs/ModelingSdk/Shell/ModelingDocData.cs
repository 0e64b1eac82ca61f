// Stand-in for the DSL modeling SDK's ModelingDocData: document data over a store, loaded and saved through the entry
// points the host calls (LoadDocData, SaveDocData). A file opened on its own has no project hierarchy.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public abstract class ModelingDocData : IDisposable
	{
		private readonly IServiceProvider _serviceProvider;
		private Store _store;
		private ModelElement _rootElement;
		private string _fileName;
		private bool _isLoaded;

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			_serviceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider
		{
			get { return _serviceProvider; }
		}

		public Store Store
		{
			get { return _store; }
		}

		public IVsHierarchy Hierarchy
		{
			get { return null; }
		}

		public uint ItemId
		{
			get { return VSConstants.VSITEMID_NIL; }
		}

		public bool IsLoaded
		{
			get { return _isLoaded; }
		}

		public ModelElement RootElement
		{
			get { return _rootElement; }
		}

		public Encoding Encoding
		{
			get { return Encoding.UTF8; }
		}

		public string FileName
		{
			get { return _fileName; }
		}

		protected virtual string FormatList
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// The host opens the file: a new store of the document's domain models, loaded in a
		/// transaction that is rolled back when Load throws.
		/// </summary>
		public void LoadDocData(string fileName)
		{
			_fileName = fileName;
			_store = new Store(_serviceProvider, new List<Type>(GetDomainModels()).ToArray());
			using (Transaction transaction = _store.TransactionManager.BeginTransaction("Load " + fileName, true))
			{
				Load(fileName, false);
				transaction.Commit();
			}
			_isLoaded = true;
		}

		/// <summary>
		/// The host saves the document; false when CanSave declines.
		/// </summary>
		public bool SaveDocData(string fileName)
		{
			if (!CanSave(true)) return false;
			Save(fileName);
			OnDocumentSaved(EventArgs.Empty);
			return true;
		}

		protected abstract IList<Type> GetDomainModels();

		protected abstract void Load(string fileName, bool isReload);

		protected abstract void Save(string fileName);

		protected virtual bool CanSave(bool allowUserInterface)
		{
			return true;
		}

		protected virtual void OnDocumentSaved(EventArgs e)
		{
		}

		protected virtual void OnFileNameChanged(EventArgs e)
		{
		}

		protected void SetRootElement(ModelElement rootElement)
		{
			_rootElement = rootElement;
		}

		/// <summary>
		/// Items go to the host's error list when it offers one.
		/// </summary>
		protected void AddErrorListItem(ErrorListItem item)
		{
			ErrorList errorList = _serviceProvider.GetService(typeof(ErrorList)) as ErrorList;
			if (null != errorList) errorList.Items.Add(item);
		}

		// The stand-in's error list shows each item as it is added, and it watches no files, so
		// these have nothing to suspend.
		protected void SuspendErrorListRefresh()
		{
		}

		protected void ResumeErrorListRefresh()
		{
		}

		protected void SuspendFileChangeNotification(string fileName)
		{
		}

		protected void ResumeFileChangeNotification(string fileName)
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && null != _store) _store.Dispose();
		}
	}
}
