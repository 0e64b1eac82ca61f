/*
 * Discovers hosted editor definitions by reflection over a supplied assembly and shows them
 * through an inner LeafedHostedEditorControl. Discovery runs on Load: LoadEditors fills _editors,
 * then InitialiseEditorUI wraps each definition that has a control in a HostedEditor, adds it and
 * activates the first one. Selection-service and selection-monitor calls are passed straight to
 * the inner control. Its editor and selection events are raised again here with this control as
 * sender. Before Load, the editor list is empty, CurrentEditor is null and ActivateEditor does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace DslEditorPowerToy.Controls
{
	public partial class EditorHostControl : UserControl, IMonitorSelection, System.ComponentModel.Design.ISelectionService
	{
		#region Member variables
		
		/// <summary>
		/// Definitions keyed by their Id; filled only by LoadEditors and read to map the inner
		/// control's current editor back to its definition.
		/// </summary>
		Dictionary<Guid, IHostedEditorDefinition> _editors = null;
		/// <summary>
		/// Scanned on Load; when null, no editors are discovered and the inner control keeps
		/// showing its empty label.
		/// </summary>
		Assembly _editorDeclaringAssembly = null;

		#endregion

        public EditorHostControl(Assembly editorDeclaringAssembly)
		{
			InitializeComponent();
			_editors = new Dictionary<Guid, IHostedEditorDefinition>();
			_editorDeclaringAssembly = editorDeclaringAssembly;
		}

		#region IMonitorSelection members

		/// <summary>
		/// Passed on to the inner control, which notifies every hosted editor control that monitors
		/// selection, not only the current one.
		/// </summary>
		public void NotifySelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
		{
			leafedEditorHost.NotifySelectionChanged(selectionProvider, source);
		}

		public bool GetComponentSelected(object component)
		{
			return leafedEditorHost.GetComponentSelected(component);
		}

		public ICollection GetSelectedComponents()
		{
			return leafedEditorHost.GetSelectedComponents();
		}

		public object PrimarySelection
		{
			get { return leafedEditorHost.PrimarySelection; }
		}

		/// <summary>
		/// Raised from the inner control's event, so subscribers see this control as sender.
		/// </summary>
		public event EventHandler SelectionChanged;

		public event EventHandler SelectionChanging;

		public int SelectionCount
		{
			get { return leafedEditorHost.SelectionCount; }
		}

		public void SetSelectedComponents(ICollection components, System.ComponentModel.Design.SelectionTypes selectionType)
		{
			leafedEditorHost.SetSelectedComponents(components, selectionType);
		}

		public void SetSelectedComponents(ICollection components)
		{
			leafedEditorHost.SetSelectedComponents(components);
		}

		#endregion

		#region Properties

		protected Dictionary<Guid, IHostedEditorDefinition> Editors
		{
			get { return _editors; }
		}

		/// <summary>
		/// Maps the inner control's current HostedEditor back to its definition by Id, and returns
		/// null when nothing is active or the Id was not discovered here.
		/// </summary>
		public IHostedEditorDefinition CurrentEditor
		{
			get
			{
				HostedEditor currentEditor = leafedEditorHost.CurrentEditor;
				if (null == currentEditor) return null;
				if (false == _editors.ContainsKey(currentEditor.Id)) return null;
				return _editors[currentEditor.Id];
			}
		}

		public NavigationOrientationStyle NavigationStyle
		{
			get { return leafedEditorHost.NavigationStyle; }
			set { leafedEditorHost.NavigationStyle = value; }
		}

		#endregion

		#region Events

		public event EventHandler EditorChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Ids not discovered by LoadEditors are ignored here, so the inner control's out-of-range
		/// exception is never reached through this method.
		/// </summary>
		public void ActivateEditor(Guid editorId)
		{
			if (_editors.ContainsKey(editorId)) leafedEditorHost.ActivateEditor(editorId);
		}

		/// <summary>
		/// Returns a new list, so changing it does not change the registered definitions; the order
		/// follows the dictionary's enumeration.
		/// </summary>
		public List<IHostedEditorDefinition> GetEditors()
		{
			List<IHostedEditorDefinition> editors = new List<IHostedEditorDefinition>();
			foreach (KeyValuePair<Guid, IHostedEditorDefinition> kvp in _editors)
				editors.Add(kvp.Value);
			return editors;
		}

		#endregion

		#region Event handlers

		private void MultiEditorHost_Load(object sender, EventArgs e)
		{
			// LoadEditors must run first, because InitialiseEditorUI builds the UI only from what
			// is already in _editors.
			LoadEditors();
			InitialiseEditorUI();
		}

		private void leafedEditorHost_EditorChanged(object sender, EventArgs e)
		{
			OnEditorChanged();
		}

		private void leafedEditorHost_SelectionChanged(object sender, EventArgs e)
		{
			OnSelectionChanged();
		}

		private void leafedEditorHost_SelectionChanging(object sender, EventArgs e)
		{
			OnSelectionChanging();
		}

		#endregion

		#region Protected overridables

		protected void OnEditorChanged()
		{
			if (null != this.EditorChanged) this.EditorChanged(this, new EventArgs());
		}

		protected void OnSelectionChanged()
		{
			if (null != this.SelectionChanged) this.SelectionChanged(this, new EventArgs());
		}

		protected void OnSelectionChanging()
		{
			if (null != this.SelectionChanging) this.SelectionChanging(this, new EventArgs());
		}

		/// <summary>
		/// Passes focus on to the inner control, which moves it again to its visible panel or
		/// label.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			this.leafedEditorHost.Focus();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Tab moves among tab-stop controls, including nested ones, and wraps from the last back
		/// to the first.
		/// </summary>
		protected override bool ProcessTabKey(bool forward)
		{
			return this.SelectNextControl(this.ActiveControl, forward, true, true, true);
		}

		#endregion

		#region Implementation

		private void LoadEditors()
		{
			if (null == _editorDeclaringAssembly) return;
			// Every type in the assembly is checked; a type qualifies only if it has the attribute
			// itself, not inherited, and implements the definition interface.
			Type[] types = _editorDeclaringAssembly.GetTypes();
			foreach (Type type in types)
			{
				object[] attributes = type.GetCustomAttributes(typeof(HostedEditorDefinitionAttribute), false);
				if (null != attributes && 0 < attributes.GetLength(0))
				{
					// Matches the interface by its simple name, not by its full name.
					if (null != type.GetInterface(typeof(global::DslEditorPowerToy.Controls.IHostedEditorDefinition).Name))
					{
						object obj = CreateInstance(type);
						if (null != obj)
						{
							IHostedEditorDefinition definition = obj as IHostedEditorDefinition;
							// The Id the instance reports becomes the key; a second definition
							// with the same Id makes Dictionary.Add throw.
							_editors.Add(definition.Id, definition);
						}
					}
				}
			}
		}

		/// <summary>
		/// The first definition (in dictionary order) that has a control becomes active. Enumeration order of a
		/// Dictionary is not guaranteed to match discovery order.
		/// </summary>
		private void InitialiseEditorUI()
		{
			// Definitions without a control are skipped and cannot become the first, active
			// editor.
			bool makeCurrent = true;
			foreach (KeyValuePair<Guid, IHostedEditorDefinition> kvp in _editors)
			{
				if (null != kvp.Value.Control)
				{
					HostedEditor hostedEditor = new HostedEditor(kvp.Value.Id, kvp.Value.Control, kvp.Value.Caption, kvp.Value.Image);
					leafedEditorHost.AddEditor(hostedEditor);
					if (makeCurrent)
					{
						leafedEditorHost.ActivateEditor(kvp.Value.Id);
						makeCurrent = false;
					}
				}
			}
		}

		/// <summary>
		/// Any exception from the constructor, including a missing parameterless constructor,
		/// yields null, and LoadEditors then skips that type.
		/// </summary>
		private object CreateInstance(Type type)
		{
			object obj = null;
			try{obj = Activator.CreateInstance(type);}
			catch (Exception){ }
			return obj;
		}

		#endregion
	}
}
