namespace DslEditorPowerToy.Controls.Languages.Designers
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using Microsoft.VisualStudio.Modeling.Shell;

    /// <summary>
    /// A container for multiple editor example instances that are activated using a machine. The derivees of this class will house multiple editors (via specification
    /// of an activation machine, and this will provide for rapid experimentation and visualisation of how an editor will behave with the DSL.
    /// </summary>
    public abstract class EditorHostContainerBase : UserControl, IEditorHostContainer
    {
        private ModelingDocView _docView = null;
        private EditorHostControl _editorHostControl = null;

        private ComponentSelectionBroker _selectionBroker = null;

        /// <summary>
        /// Creates a container hosting the editors declared in the specified assembly.
        /// </summary>
        /// <param name="docView">A ModelingDocView instance serving as the context for selection tracking.</param>
        /// <param name="editorDeclaringAssembly">An Assembly instance which houses the editor implementations available to the container.</param>
        [CLSCompliant(false)]
        public EditorHostContainerBase(ModelingDocView docView, Assembly editorDeclaringAssembly)
        {
            // The document view serves both as the service provider for the selection broker and
            // as the view whose selection changes are relayed.
            _docView = docView;
            _editorHostControl = new EditorHostControl(editorDeclaringAssembly);
            // EditorChanged is hooked here, so editor switches are observed from construction
            // onwards, before the control is loaded.
            InitialiseControls();
        }

        public IHostedEditorDefinition CurrentEditor
        {
            get
            {
                return _editorHostControl.CurrentEditor;
            }
        }

		public NavigationOrientationStyle NavigationStyle
		{
			get
			{
				return _editorHostControl.NavigationStyle;
			}
			set
			{
				_editorHostControl.NavigationStyle = value;
			}
		}

		public void ActivateEditor(Guid editorId)
        {
            _editorHostControl.ActivateEditor(editorId);
        }

        public List<IHostedEditorDefinition> Editors
        {
            get
            {
                return _editorHostControl.GetEditors();
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (null != _editorHostControl)
                    {
                        _editorHostControl.EditorChanged -= new EventHandler(editorHostControl_EditorChanged);
                        _editorHostControl.Dispose();
                    }

                    // The broker is only created in OnLoad, so it is null if the control was never
                    // loaded.
                    if (null != _selectionBroker)
                    {
                        _selectionBroker.EnvironmentSelectionChanged -= new SelectionChangedEventHandler(_selectionBroker_EnvironmentSelectionChanged);
                        _selectionBroker.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The broker is created on load rather than in the constructor, so selection tracking
            // starts only once the control is shown. It mirrors the selection of the hosted editor
            // control.
            this._selectionBroker = new ComponentSelectionBroker(this._docView, this._editorHostControl);
            // The view is registered explicitly because the broker constructor only hooks the
            // environment monitor and the component.
            this._selectionBroker.RegisterDocView(_docView);
			_selectionBroker.EnvironmentSelectionChanged += new SelectionChangedEventHandler(_selectionBroker_EnvironmentSelectionChanged);
        }

        protected virtual void OnEditorChanged()
        {
            // do nothing
        }

        /// <summary>
        /// Provides a centralised location for handling changes in the selection via the visual studio environment; how
        /// this is determined is impelemtned using the ISelectionProvider, allowing a custom ISelectionService to be used
        /// by the controls/classes that use it.
        /// </summary>
        protected virtual void OnEnvironmentSelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
        {
            // do nothing
        }

        private void editorHostControl_EditorChanged(object sender, EventArgs e)
        {
            this.OnEditorChanged();
        }

        private void _selectionBroker_EnvironmentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnEnvironmentSelectionChanged(e.SelectionProvider, e.Source);
        }

        private void InitialiseControls()
        {
            this.SuspendLayout();

            // editorHostControl
            this._editorHostControl.Location = new Point(0, 0);
            // Fill docking makes the hosted control track this container's size, so the Location
            // above has no lasting effect.
            this._editorHostControl.Dock = DockStyle.Fill;
            _editorHostControl.EditorChanged += new EventHandler(editorHostControl_EditorChanged);

            // EditorHostContainerBase
            this.Controls.Add(_editorHostControl);
            // Layout is suspended while the child is configured and added, then performed once.
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
