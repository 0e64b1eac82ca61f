namespace DslEditorPowerToy.Controls.Languages.ToolWindows
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// A container for multiple editor example instances that are activated using a machine. The derivees of this class will house multiple editors (via specification
    /// of an activation machine, and this will provide for rapid experimentation and visualisation of how an editor will behave with the DSL.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class EditorHostContainerBase : ControlHostBase, IEditorHostContainer
    {
        private EditorHostControl _control = null;

        /// <summary>
        /// A container for multiple editor example instances that are activated using a machine. The derivees of this class will house multiple editors (via specification
        /// of an activation machine, and this will provide for rapid experimentation and visualisation of how an editor will behave with the DSL.
        /// </summary>
        /// <param name="serviceProvider">An IServiceProvider instance enabling access to a range of supporting Visual Studio services.</param>
        /// <param name="dslLanguageDocViewType">The Type of ModelingDocView that represents the DSL document view to listen to.</param>
        /// <param name="editorDeclaringAssembly">An Assembly instance which houses the IHostedEditor implementations available for the host's container instance.</param>
        public EditorHostContainerBase(IServiceProvider serviceProvider, Type dslLanguageDocViewType, Assembly editorDeclaringAssembly)
            : base(serviceProvider, dslLanguageDocViewType)
        {
            // The control is created here rather than on window creation, so it already exists
            // when ControlHostBase applies the font and builds the selection broker.
            _control = new EditorHostControl(editorDeclaringAssembly);
            _control.EditorChanged += new System.EventHandler(_control_EditorChanged);
        }

        /// <summary>
        /// Gets the display host for the current editor instance.
        /// </summary>
        public IHostedEditorDefinition CurrentEditor
        {
            get
            {
                return _control.CurrentEditor;
            }
        }

		/// <summary>
		/// An enumerated value used to describe the style of navigation control used in the container.
		/// </summary>
		public NavigationOrientationStyle NavigationStyle
		{
			get
			{
				return _control.NavigationStyle;
			}
			set
			{
				_control.NavigationStyle = value;
			}
		}

        /// <summary>
        /// Activates the editor instance identified by the specified unique identifier.
        /// </summary>
        /// <param name="editorId">An editor identifier.</param>
        public void ActivateEditor(Guid editorId)
        {
            _control.ActivateEditor(editorId);
        }

        /// <summary>
        /// Returns the collection of all IHostedEditorDefinition instances available to the editor container control.
        /// </summary>
        public List<IHostedEditorDefinition> Editors
        {
            get
            {
                return _control.GetEditors();
            }
        }

        /// <summary>
        /// Gets the control implementing the tool window contents.
        /// </summary>
        protected override Control Control
        {
            get { return _control; }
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
                    if (null != _control)
                    {
                        _control.EditorChanged -= new System.EventHandler(_control_EditorChanged);
                        _control.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Provides a centralised location for handling changes to the editor instances.
        /// </summary>
        protected virtual void OnEditorChanged()
        {
            // The title changes on every editor switch, but only under the conditions in
            // ModifyWindowTitle.
            this.ModifyWindowTitle();
        }

        private void _control_EditorChanged(object sender, System.EventArgs e)
        {
            OnEditorChanged();
        }

        private void ModifyWindowTitle()
        {
            // The caption is only extended when there is a choice of editors and the current one
            // has a caption. Otherwise the frame keeps whatever caption it already had.
            if ((null != this.CurrentEditor) &&
                (!String.IsNullOrEmpty(this.CurrentEditor.Caption)) &&
                (this.Editors.Count > 1))
            {
                // WindowTitle is the plain base title, so repeated switches never stack suffixes;
                // with WindowTitle "Editors" and caption "Grid" the frame shows "Editors -
                // [Grid]".
                string title = String.Format("{0} - [{1}]", this.WindowTitle, this.CurrentEditor.Caption);
                SetWindowTitle(title);
            }
        }

        private void SetWindowTitle(string title)
        {
            // Frame is null until Visual Studio has created the window frame, and then the title
            // is silently not set.
            IVsWindowFrame windowFrame = this.Frame;
            if (null != windowFrame)
            {
                // A failed HRESULT is turned into an exception here, not ignored.
                ErrorHandler.ThrowOnFailure(windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, title));
            }
        }
    }
}
