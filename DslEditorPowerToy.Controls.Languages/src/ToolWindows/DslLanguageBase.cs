namespace DslEditorPowerToy.Controls.Languages.ToolWindows
{
    using System;

    using Microsoft.VisualStudio.Modeling.Shell;

    /// <summary>
    /// A base implementation from which the DSL language tool windows derive. This class provides a link between the
    /// DSL document view (used to access the designer) and the tool window.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class DslLanguageBase : ToolWindow
    {
        /// <summary>
        /// A base implementation from which the DSL language tool windows derive. This class provides a link between the
        /// DSL document view (used to access the designer) and the tool window.
        /// </summary>
        /// <param name="serviceProvider">An IServiceProvider instance enabling access to a range of supporting Visual Studio services.</param>
        /// <param name="dslLanguageDocViewType">The Type of ModelingDocView that represents the DSL document view to listen to.</param>
        public DslLanguageBase(IServiceProvider serviceProvider, Type dslLanguageDocViewType)
            : base(serviceProvider)
        {
            // Only views of exactly this type are tracked; a view of a derived type does not
            // match.
            _docViewType = dslLanguageDocViewType;
        }

        /// <summary>
        /// Gets the current DSL document view.
        /// </summary>
        protected ModelingDocView DocView
        {
            get
            {
                return _docView;
            }
        }

        /// <summary>
        /// Enables or disables the DSL Undo and Redo buttons, specifying whether the designer supports these actions.
        /// </summary>
        protected override bool EnableUndo
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overrides the default document view change handler, providing a link between the DSL document view (which
        /// provides access to the designer) and the tool window implementation.
        /// </summary>
        /// <param name="oldView">The previous document view, which is being replaced. May be null.</param>
        /// <param name="newView">The new document view. May be null.</param>
        protected override void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView)
        {
            base.OnDocumentWindowChanged(oldView, newView);
            // Cleared before the check, so closing the document or switching to a view of another
            // type leaves DocView null rather than pointing at the old view.
            _docView = null;

            if (null != newView)
            {
                // whenever a new view comes online, it replaces the old view, but first we must check if we should 
                // be interested in this new view or not; the new view must match the DSL language document view type
                if (null != _docViewType && newView.GetType() == _docViewType)
                    _docView = newView; // if it matches, we are interested
            }
        }

        private ModelingDocView _docView = null;
        private Type _docViewType = null;
    }
}
