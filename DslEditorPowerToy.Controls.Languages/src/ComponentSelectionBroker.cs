namespace DslEditorPowerToy.Controls.Languages
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Runtime.CompilerServices;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Modeling.Shell;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Keeps a local copy of the hosted component's selection and offers it to Visual Studio as an
    /// ISelectionContainer. It also relays selection changes from a registered document view and
    /// from the environment through EnvironmentSelectionChanged.
    /// </summary>
    internal class ComponentSelectionBroker : IDisposable, ISelectionService, ISelectionContainer
    {
        // ISelectionContainer flags requesting all objects or the selected objects only
        private const uint AllObjectsFlag = 1;
        private const uint SelectedObjectsFlag = 2;

        private IServiceProvider _serviceProvider = null;
        private Component _component = null;
        private ModelingDocView _docView = null;

        private ArrayList _selectedItems = null;

        private IHelpService _selectionHelpService = null;
        private object _primarySelection = null;

        public ComponentSelectionBroker(IServiceProvider serviceProvider, Component component)
        {
            // The list must exist before Initialise hooks events, since handlers read and replace
            // it.
            _selectedItems = new ArrayList();
            _serviceProvider = serviceProvider;
            _component = component;
            this.Initialise();
        }

        ~ComponentSelectionBroker()
        {
            // With disposing false nothing is unhooked; the finalizer path does no work of its
            // own.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region ISelectionContainer members
        public int CountObjects(uint flags, out uint count)
        {
            count = 0;
            // Only selected objects are held, so asking for all objects or for the selected ones
            // gives the same count.
            if (((flags & AllObjectsFlag) == AllObjectsFlag) ||
                ((flags & SelectedObjectsFlag) == SelectedObjectsFlag))
            {
                count = (uint)_selectedItems.Count;
            }
            return VSConstants.S_OK;
        }

        public int GetObjects(uint flags, uint count, object[] objects)
        {
            if (((flags & AllObjectsFlag) == AllObjectsFlag) ||
                ((flags & SelectedObjectsFlag) == SelectedObjectsFlag))
            {
                // The whole list is copied from index 0, and only when the caller's array can hold
                // every stored entry.
                if (count >= _selectedItems.Count)
                    _selectedItems.CopyTo(objects, 0);
            }
            return VSConstants.S_OK;
        }

        public int SelectObjects(uint cSelect, object[] apUnkSelect, uint dwFlags)
        {
            // do nothing
            return VSConstants.S_OK;
        }
        #endregion

        public bool GetComponentSelected(object component)
        {
            // iterate through the local store
            for (int i = 0; i < _selectedItems.Count; i++)
            {
                if (component == _selectedItems[i])
                    return true;
            }
            return false;
        }


        public ICollection GetSelectedComponents()
        {
            // This is a read-only view over the live list, not a snapshot, so later selection
            // changes show through it.
            return ArrayList.ReadOnly(_selectedItems);
        }
        public object PrimarySelection
        {
            get
            {
                // An explicitly set primary wins until a selection update drops it from the list.
                if (null != _primarySelection)
                    return _primarySelection;
                else if (_selectedItems.Count > 0)
                    return _selectedItems[0]; // presume first item in the collection is the primary selection
                else
                    return null; // there is no primary selection as nothing is selected
            }
            set
            {
                // although we cannot control (not using the same selection model as the design surface "PrimarySelectionService"),
                // we can dampen the amount of non-sync calls to GetService and reverse mapping.
                _primarySelection = value;
            }
        }

        /// <summary>
        /// Used to notify any external listeners implementing ISelectionService of the
        /// fact that the current selection has changed. The object that caused the event
        /// to fire should not be null. This event will cause the commmand UI to update.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _selectionChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _selectionChanged -= value; }
        }
        /// <summary>
        /// Used to notify any external listeners implementing ISelectionService
        /// of the fact that the current selection is changing. The object that caused
        /// the event to fire should not be null.
        /// </summary>
        public event EventHandler SelectionChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _selectionChanging += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _selectionChanging -= value; }
        }

        public int SelectionCount
        {
            get { return _selectedItems.Count; }
        }


        /// <summary>
        /// Sets the currently selected component to the collection of components specified.
        /// </summary>
        /// <param name="components">A collection of objects to select.</param>
        /// <param name="selectionType">Describes how to handle the current selection and the new selection.</param>
        public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
        {
            throw new NotSupportedException();
        }

        public void SetSelectedComponents(ICollection components)
        {
            SetSelectedComponentsInternal(components);
        }

        #region error handling

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // terminate connections
                if (disposing)
                {
                    // These removals mirror the subscriptions made in Initialise and
                    // RegisterDocView, so the broker stops receiving events from longer-lived
                    // sources.
                    if (null != _component && _component is ISelectionService)
                        ((ISelectionService)_component).SelectionChanged -= new EventHandler(Control_SelectionChanged);
                    if (null != _docView)
                        _docView.SelectionChanged -= new EventHandler(OnDocViewSelectionChanged);

                    if (null != _serviceProvider)
                    {
                        IMonitorSelectionService monitorSelectionService = _serviceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService;
                        if (null != monitorSelectionService)
                            monitorSelectionService.SelectionChanged -= new EventHandler<MonitorSelectionEventArgs>(OnMonitorSelectionServiceSelectionChanged);
                    }
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Notifies listeners that the current selection has changed.
        /// </summary>
        protected void OnSelectionChanged()
        {
            if (null != _selectionChanged)
                _selectionChanged(this, new EventArgs());
        }
        /// <summary>
        /// Notifies listeners that the current selection is changing.
        /// </summary>
        protected void OnSelectionChanging()
        {
            if (null != _selectionChanging)
                _selectionChanging(this, new EventArgs());
        }
        #endregion

        private void OnSelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
        {
            // notify any clients of the selection change status; do not notify that selection is changing
            if (null != _environSelChanged)
                _environSelChanged(this, new SelectionChangedEventArgs(selectionProvider, source));

            // some components may wish to receive the notification event and for a callback to be triggered
            if (null != _component)
            {
                // The component is also called back directly when it implements IMonitorSelection,
                // in addition to any EnvironmentSelectionChanged subscribers.
                if (_component is IMonitorSelection)
                {
                    ((IMonitorSelection)_component).NotifySelectionChanged(selectionProvider, source);
                }
            }
        }

        public event SelectionChangedEventHandler EnvironmentSelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _environSelChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _environSelChanged -= value; }
        }

        public void RegisterDocView(ModelingDocView docView)
        {
            // A null view is ignored, and the previously registered view stays hooked.
            if (null == docView)
                return;

            // The old view is unhooked first, so only one view raises notifications. Registering
            // the same view twice still leaves a single subscription.
            if (null != this._docView)
                _docView.SelectionChanged -= new EventHandler(this.OnDocViewSelectionChanged);

            this._docView = docView;
            docView.SelectionChanged += new EventHandler(this.OnDocViewSelectionChanged);
        }

        private void Control_SelectionChanged(object sender, EventArgs e)
        {
            // connect to the Control within and refresh our local selection collection; modeled controls should publish changes only as below
            ISelectionService selectionService;
            if (null != _component && _component is ISelectionService)
            {
                selectionService = _component as ISelectionService;
                // This copies the component's current selection into the local list and offers it
                // to Visual Studio.
                this.SetSelectedComponentsInternal(selectionService.GetSelectedComponents());
            }
        }

        private void Initialise()
        {
            if (null != _serviceProvider)
            {
                IMonitorSelectionService monitorSelectionService = _serviceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService;
                if (null != monitorSelectionService)
                    monitorSelectionService.SelectionChanged += new EventHandler<MonitorSelectionEventArgs>(OnMonitorSelectionServiceSelectionChanged);
            }

            if (null != _component && _component is ISelectionService)
                ((ISelectionService)_component).SelectionChanged += new EventHandler(Control_SelectionChanged);
        }

        private void OnDocViewSelectionChanged(object sender, EventArgs e)
        {
            // The document view is itself the selection service, so changes from it are reported
            // as Diagram.
            ISelectionService selectionService = _docView;
            if (null != selectionService)
                this.OnSelectionChanged(new SelectionProvider(selectionService), SelectionChangeSource.Diagram);
        }

        private void OnMonitorSelectionServiceSelectionChanged(object sender, MonitorSelectionEventArgs e)
        {
            // check if new value implements selection service
            ISelectionService selectionService = e.NewValue as ISelectionService;
            // An ISelectionService is preferred; an ISelectionContainer is wrapped only when the
            // service is absent. If neither is present, no notification is raised.
            if (null != selectionService)
                this.OnSelectionChanged(new SelectionProvider(selectionService), SelectionChangeSource.Environment);
            else
            {
                ISelectionContainer selectionContainer = e.NewValue as ISelectionContainer;
                if (null != selectionContainer)
                    this.OnSelectionChanged(new SelectionProvider(selectionContainer), SelectionChangeSource.Environment);
            }
        }

        private void SetSelectedComponentsInternal(ICollection selectedComponents)
        {
            // Nothing is raised or pushed to the shell when the new selection matches the cached
            // one.
            if (!this.IsSameAsCache(selectedComponents))
            {
                this.OnSelectionChanging();
                // overwrite the local selet collection with the supplied collection
                this._selectedItems.Clear();
                // A null collection leaves the selection empty.
                if (null != selectedComponents)
                {
                    foreach (object item in selectedComponents)
                        this._selectedItems.Add(item);
                }

                // clear the primary selection if required to do so
                if (null != _primarySelection && !_selectedItems.Contains(_primarySelection))
                    _primarySelection = null;

                // track the selection
                IVsTrackSelectionEx trackSelection = (IVsTrackSelectionEx)_serviceProvider.GetService(typeof(IVsTrackSelectionEx));
                if (null != trackSelection)
                    ErrorHandler.ThrowOnFailure(trackSelection.OnSelectChange(this));

                if (null != GetSelectionHelpService())
                    this._selectionHelpService.ClearContextAttributes();
                this.OnSelectionChanged();
            }
        }

        private bool IsSameAsCache(ICollection selectedComponents)
        {
            int count = null != selectedComponents ? selectedComponents.Count : 0;
            // A different count is already a difference.
            bool isDifferent = this._selectedItems.Count != count;
            if (!isDifferent && null != selectedComponents)
            {
                foreach (object item in selectedComponents)
                {
                    // Membership is checked one way and order is ignored. With {A, B} cached, {B,
                    // A} counts as the same, and so does {A, A}, because the counts match and
                    // every item is contained.
                    isDifferent = !this._selectedItems.Contains(item);
                    if (isDifferent)
                        break;
                }
            }
            return !isDifferent;
        }

        private IHelpService GetSelectionHelpService()
        {
            if (null == _selectionHelpService)
            {
                IHelpService helpService = (IHelpService)this._serviceProvider.GetService(typeof(IHelpService));
                if (null != helpService)
                {
                    _selectionHelpService = helpService.CreateLocalContext(HelpContextType.Selection);
                }
            }
            return _selectionHelpService;
        }

        #region events

        private EventHandler _selectionChanged;
        private EventHandler _selectionChanging;

        private SelectionChangedEventHandler _environSelChanged;
        #endregion
    }

    /// <summary>
    /// A delegate defining an event handler with event arguments for a selection change event.
    /// </summary>
    /// <param name="sender">An object that triggered the selection change event.</param>
    /// <param name="e">A SelectionChangedEventArgs instance containing details about the selection change event.</param>
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>
    /// Event arguments for a selection changed event.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates new event arguments representing a selection change.
        /// </summary>
        /// <param name="provider">A selection service provider instance.</param>
        /// <param name="source">A value indicating who generated the event.</param>
        public SelectionChangedEventArgs(ISelectionProvider provider, SelectionChangeSource source)
        {
            _provider = provider;
            _source = source;
        }

        /// <summary>
        /// Gets the current selection provider.
        /// </summary>
        public ISelectionProvider SelectionProvider { get { return _provider; } }

        /// <summary>
        /// Gets the selection change source.
        /// </summary>
        public SelectionChangeSource Source { get { return _source; } }

        private ISelectionProvider _provider = null;
        private SelectionChangeSource _source;
    }
}
