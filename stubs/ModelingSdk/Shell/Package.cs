// Stand-in for the DSL modeling SDK's package and editor factory bases: the host sites the package, reads the editor
// factories and toolbox items it registered, and asks a factory for the document data and view of a file.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public abstract class ModelingPackage : IServiceProvider
	{
		private IServiceProvider _site;
		private readonly List<ModelingEditorFactory> _editorFactories = new List<ModelingEditorFactory>();
		private readonly List<ModelingToolboxItem> _toolboxItems = new List<ModelingToolboxItem>();

		public IList<ModelingEditorFactory> EditorFactories
		{
			get { return _editorFactories.AsReadOnly(); }
		}

		public IList<ModelingToolboxItem> ToolboxItems
		{
			get { return _toolboxItems.AsReadOnly(); }
		}

		/// <summary>
		/// The host loads the package and gives it its services.
		/// </summary>
		public void SetSite(IServiceProvider site)
		{
			_site = site;
			Initialize();
		}

		protected virtual void Initialize()
		{
		}

		protected void RegisterEditorFactory(ModelingEditorFactory factory)
		{
			_editorFactories.Add(factory);
		}

		protected void AddToolboxItem(ModelingToolboxItem item)
		{
			_toolboxItems.Add(item);
		}

		public object GetService(Type serviceType)
		{
			return null == _site ? null : _site.GetService(serviceType);
		}
	}

	public abstract class ModelingEditorFactory
	{
		private readonly IServiceProvider _serviceProvider;

		protected ModelingEditorFactory(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		protected IServiceProvider ServiceProvider
		{
			get { return _serviceProvider; }
		}

		/// <summary>
		/// The host opens a file: its document data is created and loaded (a failed load throws),
		/// then a view on it; null when the view cannot show the document.
		/// </summary>
		public ModelingDocView CreateEditorInstance(string fileName, out ModelingDocData docData)
		{
			docData = CreateDocData(fileName);
			docData.LoadDocData(fileName);
			ModelingDocView view = CreateDocView(docData);
			return view.LoadViewForHost() ? view : null;
		}

		protected abstract ModelingDocData CreateDocData(string fileName);

		protected abstract ModelingDocView CreateDocView(ModelingDocData docData);
	}
}
