namespace DslEditorPowerToy.Controls.Languages
{
    using System;
    using System.Collections;
    using System.ComponentModel.Design;
    using System.Runtime.CompilerServices;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Wrapper for ISelectionContainer that implements ISelectionService.
    /// </summary>
    public class SelectionContainerSelectionService : ISelectionService
    {
        // ISelectionContainer flag requesting the selected objects only
        private const uint SelectedObjectsFlag = 2;

        private ISelectionContainer _selectionContainer = null;

        /// <summary>
        /// Creates a new selection service that wraps the ISelectionContainer provided.
        /// </summary>
        [CLSCompliant(false)]
        public SelectionContainerSelectionService(ISelectionContainer container)
        {
            // The container is held as given and queried again on every call, so results always
            // reflect its state at that moment and nothing is cached here.
            _selectionContainer = container;
        }

        /// <summary>
        /// Determines if the component is currently selected.
        /// </summary>
        /// <param name="component">The component to test.</param>
        /// <returns>true if the component is currently selected, otherwise false.</returns>
        public bool GetComponentSelected(object component)
        {
            // get selected components
            ICollection selection = this.GetSelectedComponents();
            // GetSelectedComponents returns null when the container reports failure or an empty
            // selection, so null means nothing is selected.
            if (null != selection)
            {
                ArrayList list = new ArrayList(selection);
                foreach (object item in list)
                {
                    // This compares references, so an equal but distinct object does not count as
                    // selected.
                    if (component == item)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Retrieves a collection of all the currently selected objects.
        /// </summary>
        /// <returns>An ICollection of objects representing the current selection.</returns>
        public ICollection GetSelectedComponents()
        {
            uint count = 0;
            // Any result other than S_OK is treated as no selection rather than raised as an error.
            if (VSConstants.S_OK == _selectionContainer.CountObjects(SelectedObjectsFlag, out count))
            {
                if (count > 0)
                {
                    // The array is sized from the count just read, so a selection that changes
                    // between the two container calls can make GetObjects fail, and null is
                    // returned.
                    object[] objects = new object[count];
                    if (VSConstants.S_OK == _selectionContainer.GetObjects(SelectedObjectsFlag, count, objects))
                    {
                        if (null != objects)
                        {
                            // return them as a collection
                            return new System.Collections.Generic.List<object>(objects);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the primary selected component. This is not always the first item in the SelectedComponents collection, or the item last added to the collection.
        /// Primary selection can also have no relation to the order of items added to the SelectedComponents collection. The primary selection usually
        /// has some UI indication that it is selected, such as having visible grab handles. This might help to determine the primary selection.
        /// </summary>
        public object PrimarySelection
        {
            get
            {
                ICollection collection = this.GetSelectedComponents();
                if (null != collection)
                {
                    if (collection.Count > 0)
                    {
                        // The primary selection is taken as the first object the container
                        // returns; the container gives no separate primary.
                        return (new ArrayList(collection))[0];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Use this event to notify listeners when the selected item has changed.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            // Synchronized accessors lock on this instance, so concurrent subscribers cannot lose
            // each other's handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _selectionChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _selectionChanged -= value; }
        }

        /// <summary>
        /// Use this event to notify listeners when the selected item is changing.
        /// </summary>
        public event EventHandler SelectionChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _selectionChanging += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _selectionChanging -= value; }
        }

        /// <summary>
        /// Gets a count of the number of objects currently selected.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                uint count = 0;
                // A failed count reports zero selected objects, matching GetSelectedComponents
                // returning null in the same case.
                if (VSConstants.S_OK == _selectionContainer.CountObjects(SelectedObjectsFlag, out count))
                    return (int)count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Sets the currently selected component to the collection of components specified.
        /// </summary>
        /// <param name="selectedComponents">A collection of objects to select.</param>
        /// <param name="selectionType">Describes how to handle the current selection and the new selection.</param>
        public void SetSelectedComponents(ICollection selectedComponents, SelectionTypes selectionType)
        {
            // Only the single-argument overload can be called without an exception.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sets the currently selected component to the collection of components specified.
        /// </summary>
        /// <param name="selectedComponents">A collection of objects to select.</param>
        public void SetSelectedComponents(ICollection selectedComponents)
        {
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

        private EventHandler _selectionChanged;
        private EventHandler _selectionChanging;
    }
}
