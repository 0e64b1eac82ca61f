namespace DslEditorPowerToy.Controls.Languages
{
    using System;
    using System.Collections;
    using System.ComponentModel.Design;

    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Provides a wrapper around the ISelectionService implementation, providing a layer of indirection and abstraction over the
    /// underlying selection model employed. The mechanism of passing around implementations of ISelectionProvider enables the
    /// selection model to be radically changed at any time, the only artifact of change being the implementation of the provider;
    /// callers remain untouched by the underlying change. It also enables a custom selection service to allow certain components
    /// to be selected regardless of whether the view to which the selection concerns is really the active view.
    /// </summary>
    public class SelectionProvider : ISelectionProvider
    {
        /// <summary>
        /// Creates a new instance of a selection service wrapper from the VS ISelectionService implementation.
        /// </summary>
        /// <param name="service">An instance of a selection service, covering many aspects of the Visual Studio environment,
        /// including DSL tabbed documents, tool windows, Solution Explorer, etc.</param>
        public SelectionProvider(ISelectionService service)
        {
            _selectionService = service;
        }

        /// <summary>
        /// Creates a new instance of a selection service wrapper from the VS ISelectionContainer implementation.
        /// </summary>
        /// <param name="container">An instance of a selection contain, offering monitored selection services for VSIP environments, but not
        /// forming part of the common .NET shared selection model.</param>
        [CLSCompliant(false)]
        public SelectionProvider(ISelectionContainer container)
        {
            // The container is wrapped so both constructors leave a single ISelectionService
            // behind, and every member below can simply pass through.
            _selectionService = new SelectionContainerSelectionService(container);
        }

        #region ISelectionProvider Members
        /// <summary>
        /// Retrieves a collection of all the currently selected objects.
        /// </summary>
        /// <returns>An ICollection of objects representing the current selection.</returns>
        public ICollection GetSelectedComponents()
        {
            // This passes the result through unchanged; with a wrapped container it may be null
            // when nothing is selected.
            return _selectionService.GetSelectedComponents();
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
                // For a wrapped container this is its first selected object, or null when nothing
                // is selected.
                return _selectionService.PrimarySelection;
            }
        }

        /// <summary>
        /// Gets a count of the number of objects currently selected.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                return _selectionService.SelectionCount;
            }
        }
        #endregion

        private ISelectionService _selectionService = null;
    }
}
