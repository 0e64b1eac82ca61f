// Stand-in for the DSL modeling SDK's ModelingDocView: a view on document data that is its own selection service and
// hands service requests on to its host.
using System;
using System.Collections;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public abstract class ModelingDocView : IServiceProvider, ISelectionService
	{
		private readonly ModelingDocData _docData;
		private readonly IServiceProvider _serviceProvider;
		private readonly ArrayList _selection = new ArrayList();

		protected ModelingDocView(ModelingDocData docData, IServiceProvider serviceProvider)
		{
			_docData = docData;
			_serviceProvider = serviceProvider;
		}

		public ModelingDocData DocData
		{
			get { return _docData; }
		}

		public event EventHandler SelectionChanged;
		public event EventHandler SelectionChanging;

		public object PrimarySelection
		{
			get { return 0 < _selection.Count ? _selection[0] : null; }
		}

		public int SelectionCount
		{
			get { return _selection.Count; }
		}

		public bool GetComponentSelected(object component)
		{
			return _selection.Contains(component);
		}

		public ICollection GetSelectedComponents()
		{
			return _selection.ToArray();
		}

		public void SetSelectedComponents(ICollection components)
		{
			SetSelectedComponents(components, SelectionTypes.Replace);
		}

		public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
		{
			if (null != SelectionChanging) SelectionChanging(this, EventArgs.Empty);
			_selection.Clear();
			if (null != components) _selection.AddRange(components);
			OnSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Called once the document data has loaded; false keeps the view from being shown.
		/// </summary>
		protected virtual bool LoadView()
		{
			return true;
		}

		internal bool LoadViewForHost()
		{
			return LoadView();
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (null != SelectionChanged) SelectionChanged(this, e);
		}

		public virtual object GetService(Type serviceType)
		{
			return null == _serviceProvider ? null : _serviceProvider.GetService(serviceType);
		}
	}
}
