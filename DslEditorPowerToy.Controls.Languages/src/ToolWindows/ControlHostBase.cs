namespace DslEditorPowerToy.Controls.Languages.ToolWindows
{
    using System;
    using System.Windows.Forms;

    using Microsoft.VisualStudio.Modeling.Shell;
    using Microsoft.Win32;

    /// <summary>
    /// Provides consolidation of DSL tool window container functionality and DSL document view monitoring.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ControlHostBase : DslLanguageBase
    {
        private ComponentSelectionBroker _selectionBroker = null;

        /// <summary>
        /// Provides consolidation of DSL tool window container functionality and DSL document view monitoring.
        /// </summary>
        /// <param name="serviceProvider">An IServiceProvider instance enabling access to a range of supporting Visual Studio services.</param>
        /// <param name="dslLanguageDocViewType">The Type of ModelingDocView that represents the DSL document view to listen to.</param>
        public ControlHostBase(IServiceProvider serviceProvider, Type dslLanguageDocViewType)
            : base(serviceProvider, dslLanguageDocViewType)
        {
        }

        /// <summary>
        /// Gets the control implementing the tool window contents.
        /// </summary>
        protected abstract Control Control { get; }

        /// <summary>
        /// Gets the title for the tool window. Use this to localize the title for the tool window if you need to.
        /// </summary>
        public abstract override string WindowTitle { get; }

        /// <summary>
        /// When overridden in a derived class, gets an System.Windows.Forms.IWin32Window is returned that represents the window handle.
        /// </summary>
        public override IWin32Window Window
        {
            get
            {
                return this.Control;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the DSL language tool window and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources, False to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // SystemEvents is static and keeps a reference to this handler, so without
                    // this the window would stay reachable after disposal. A new delegate for the
                    // same method and target removes the earlier one.
                    SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
                    // The broker only exists once OnToolWindowCreate has run, so it may still be
                    // null here.
                    if (null != _selectionBroker)
                    {
                        _selectionBroker.EnvironmentSelectionChanged -= new SelectionChangedEventHandler(_selectionBroker_EnvironmentSelectionChanged);
                        _selectionBroker.Dispose();
                    }
                }
            }
            finally
            {
                // The base is disposed even if unhooking throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Override to this specific method to handle when the tool window is created by Visual Studio. This function is
        /// a handler to the T:System.Windows.Forms.Control.Create() method.
        /// </summary>
        protected override void OnToolWindowCreate()
        {
            base.OnToolWindowCreate();
            // The font is applied once on creation and then again on every preference change.
            this.SetControlUserPreferences();
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
            // The window itself serves as the broker's service provider, and the hosted control is
            // the component whose selection is mirrored. The control must therefore already exist
            // at this point.
            _selectionBroker = new ComponentSelectionBroker(this, this.Control);
            _selectionBroker.EnvironmentSelectionChanged += new SelectionChangedEventHandler(_selectionBroker_EnvironmentSelectionChanged);
        }

        /// <summary>
        /// Called by Visual Studio when the active document window is changed, replacement occurs when the DSL Editor is closed,
        /// or maximized/restored, and upon loading/loaded of a DSL Editor instance.
        /// </summary>
        /// <param name="oldView">The previous document.</param>
        /// <param name="newView">The current document.</param>
        protected override void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView)
        {
            base.OnDocumentWindowChanged(oldView, newView);
            // This uses the broker created in OnToolWindowCreate, so it relies on the window
            // having been created before a matching view arrives. A null DocView leaves the broker
            // on the previous view.
            if (null != this.DocView)
                _selectionBroker.RegisterDocView(this.DocView);
        }

        /// <summary>
        /// Provides a centralised and consolidated location for handling changes to the environment selection model.
        /// </summary>
        /// <param name="selectionProvider">An instance of a selection service wrapper, via ISelectionProvider.</param>
        /// <param name="source">A value indicating who generated the event.</param>
        protected virtual void OnEnvironmentSelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
        {
            // base implementation does nothing
        }

        /// <summary>
        /// A handler that is fired when the system color or theme scheme changes. Currently it reinitialises the inner control.
        /// </summary>
        /// <param name="sender">The object that triggered the System.Win32.SystemEvents.UserPreferenceChanged event.</param>
        /// <param name="e">An instance of T:System.Win32.UserPreferenceChangedEventArgs hold extra contextual information about the system
        /// preferences and settings that have been changed.</param>
        protected virtual void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            this.SetControlUserPreferences();
        }

        private void _selectionBroker_EnvironmentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.OnEnvironmentSelectionChanged(e.SelectionProvider, e.Source);
        }

        private void SetControlUserPreferences()
        {
            // Control is abstract and may be null, for example before a derived class builds it.
            if (null != Control) // get/reset user preferences again
                Control.Font = this.ToolWindowFont;
        }
    }
}
