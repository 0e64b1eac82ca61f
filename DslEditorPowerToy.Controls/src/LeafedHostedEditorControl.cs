/*
 * Shows several editor controls in one panel, only one at a time, with a toolbar of buttons or a
 * drop-down list for switching. AddEditor registers an editor, adds its button and list item, and
 * docks its control hidden in the panel. ActivateEditor moves the selection-event subscriptions to
 * the new editor's control, shows that control, syncs buttons and list, and raises EditorChanged
 * then SelectionChanged. Selection queries are answered by the current control when it implements
 * ISelectionService, otherwise by empty defaults. NavigationStyle decides where the toolbar sits
 * and which switcher is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

namespace DslEditorPowerToy.Controls
{
	partial class LeafedHostedEditorControl : UserControl, IMonitorSelection, ISelectionService
	{
		#region Constants

		/// <summary>
		/// Size in pixels that EnsureIcon gives to generated placeholders and to downscaled images.
		/// </summary>
		public const int EditorImageWidth = 16;
		public const int EditorImageHeight = 16;
		/// <summary>
		/// Outer margin in pixels for each editor button and the combo box.
		/// </summary>
		private const int ControlMarginX = 1;
		private const int ControlMarginY = 2;
		/// <summary>
		/// Inner padding in pixels around each editor button's image and text.
		/// </summary>
		private const int ButtonInnerPaddingX = 3;
		private const int ButtonInnerPaddingY = 2;

		#endregion

		#region Member variables

		/// <summary>
		/// Keyed by editor Id; AddEditor rejects a duplicate Id, so each Id maps to exactly one
		/// editor.
		/// </summary>
		Dictionary<Guid, HostedEditor> _editors = null;
		/// <summary>
		/// Null until the first ActivateEditor; it is then only ever replaced, never cleared.
		/// </summary>
		HostedEditor _currentEditor = null;
		NavigationOrientationStyle _navigationStyle = NavigationOrientationStyle.Vertical;

		#endregion

		#region Constructors

		public LeafedHostedEditorControl()
		{
			_editors = new Dictionary<Guid, HostedEditor>();

			InitializeComponent();

			ProfessionalColorTable colourTable = new ProfessionalColorTable();
			colourTable.UseSystemColors = true;
			this.toolbar.Renderer = new ToolStripProfessionalRenderer(colourTable);

			// Gives the combo box the same margin as the editor buttons.
			toolStripComboBox.Margin = new Padding(ControlMarginX, ControlMarginY, ControlMarginX, ControlMarginY);

			// Starts in the empty state: label shown, panel hidden, toolbar hidden while there are
			// fewer than two editors.
			InitialiseControls();
		}

		#endregion

		#region IMonitorSelection members
		
		/// <summary>
		/// Reaches every registered control that implements IMonitorSelection, whether it is shown
		/// or hidden.
		/// </summary>
		public virtual void NotifySelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
		{
			foreach (KeyValuePair<Guid, HostedEditor> kvp in _editors)
			{
                if (kvp.Value.Control is IMonitorSelection)
                {
                    IMonitorSelection monitor = kvp.Value.Control as IMonitorSelection;
                    monitor.NotifySelectionChanged(selectionProvider, source);
                }
			}
		}

		public bool GetComponentSelected(object component)
		{
			if ((null != _currentEditor) && (_currentEditor.Control is ISelectionService))
			{
				return (_currentEditor.Control as ISelectionService).GetComponentSelected(component);
			}
			return false;
		}

		public ICollection GetSelectedComponents()
		{
			if ((null != _currentEditor) && (_currentEditor.Control is ISelectionService))
			{
				return (_currentEditor.Control as ISelectionService).GetSelectedComponents();
			}
			// Returns null rather than an empty collection when there is no current editor or its
			// control is not a selection service.
			return null;
		}

		public object PrimarySelection
		{
			get
			{
				if ((null != _currentEditor) && (_currentEditor.Control is ISelectionService))
				{
					return (_currentEditor.Control as ISelectionService).PrimarySelection;
				}
				return null;
			}
		}

		public event EventHandler SelectionChanged;

		public event EventHandler SelectionChanging;

		public int SelectionCount
		{
			get
			{
				if ((null != _currentEditor) && (_currentEditor.Control is ISelectionService))
				{
					return (_currentEditor.Control as ISelectionService).SelectionCount;
				}
				return 0;
			}
		}

		public void SetSelectedComponents(ICollection components, System.ComponentModel.Design.SelectionTypes selectionType)
		{
			if ((null != _currentEditor) && (_currentEditor.Control is ISelectionService))
			{
				(_currentEditor.Control as ISelectionService).SetSelectedComponents(components, selectionType);
			}
		}

		public void SetSelectedComponents(ICollection components)
		{
			if ((null != _currentEditor) && (_currentEditor.Control is ISelectionService))
			{
				(_currentEditor.Control as ISelectionService).SetSelectedComponents(components);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// True only with two or more editors; a single editor is shown without a toolbar.
		/// </summary>
		protected bool ShowingToolBar
		{
			get { return 1 < _editors.Count; }
		}

		public NavigationOrientationStyle NavigationStyle
		{
			get { return _navigationStyle; }
			set
			{
				_navigationStyle = value;
				// Applies the new layout at once to the toolbar and every existing button.
				SetToolBarOrientation();
			}
		}

		public HostedEditor CurrentEditor
		{
			get { return _currentEditor; }
		}

		#endregion

		#region Events

		public event EventHandler EditorChanged;

		#endregion

		#region Methods

		/// <summary>
		/// A null editor or control throws ArgumentNullException and a duplicate Id throws
		/// ArgumentOutOfRangeException, before anything is added.
		/// </summary>
		public void AddEditor(HostedEditor editor)
		{
			if (null == editor) throw new ArgumentNullException(Resources.EditorNullException);
			if (null == editor.Control) throw new ArgumentNullException(Resources.EditorControlNullException);
			Debug.Assert(false == _editors.ContainsKey(editor.Id), "Duplicate editor identifiers");
			if (_editors.ContainsKey(editor.Id)) throw new ArgumentOutOfRangeException(Resources.DuplicateEditorException);
			_editors.Add(editor.Id, editor);

			// The count already includes this editor, so the first editor added gets placeholder
			// 1, the third gets 3.
			Bitmap bitmap = EnsureIcon(editor.Image, _editors.Count);
			ToolStripButton toolStripButton = new ToolStripButton(editor.Caption, bitmap, toolbarItem_Click);
			toolStripButton.CheckOnClick = true;
			toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.None;
			toolStripButton.ImageTransparentColor = Color.FromKnownColor(KnownColor.Magenta);
			toolStripButton.Tag = editor;
			toolStripButton.Margin = new Padding(ControlMarginX, ControlMarginY, ControlMarginX, ControlMarginY);
			toolStripButton.Padding = new Padding(ButtonInnerPaddingX, ButtonInnerPaddingY, ButtonInnerPaddingX, ButtonInnerPaddingY);
			// Hidden at first; SetToolBarOrientation below sets the visibility that the navigation
			// style requires.
			toolStripButton.Visible = false;
			toolbar.Items.Add(toolStripButton);

			toolStripComboBox.Items.Add(editor);

			hostPanel.Controls.Add(editor.Control);
			editor.Control.Dock = DockStyle.Fill;
			// Kept hidden until ActivateEditor selects it; adding an editor never changes which
			// one is current.
			editor.Control.Hide();

			// Runs again on each add, so the toolbar shows once a second editor arrives.
			SetToolBarOrientation();
		}

		public void ActivateEditor(Guid editorId)
		{
			Debug.Assert(_editors.ContainsKey(editorId), "Editor with specified identifier not found");
			if (false == _editors.ContainsKey(editorId)) throw new ArgumentOutOfRangeException(Resources.EditorNotFoundException);
			HostedEditor newEdit = _editors[editorId];
			// Compared by reference: activating the current editor again does nothing and raises
			// no events.
			if (_currentEditor != newEdit)
			{
				//Unsubscribe to previous editor
				if (null != _currentEditor)
				{
					// Unsubscribing before the swap means only the current control's selection
					// events are passed on.
					if (_currentEditor.Control is ISelectionService)
					{
						(_currentEditor.Control as ISelectionService).SelectionChanged -= new EventHandler(_editor_SelectionChanged);
						(_currentEditor.Control as ISelectionService).SelectionChanging -= new EventHandler(_editor_SelectionChanging);
					}
				}
				if (newEdit.Control is ISelectionService)
				{
					(newEdit.Control as ISelectionService).SelectionChanged += new EventHandler(_editor_SelectionChanged);
					(newEdit.Control as ISelectionService).SelectionChanging += new EventHandler(_editor_SelectionChanging);
				}
				_currentEditor = newEdit;

				// Shows the controls before the events fire, so handlers already see the new
				// editor displayed.
				SetActiveEditorControls();
				OnEditorChanged();
				OnSelectionChanged();
			}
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

		protected override void OnGotFocus(EventArgs e)
		{
			// Focus goes to whichever of the panel or the empty label is showing.
			if (this.hostPanel.Visible) this.hostPanel.Focus();
			else if (this.emptyLabel.Visible) this.emptyLabel.Focus();
			base.OnGotFocus(e);
		}

		#endregion

		#region Event handlers

		private void toolbarItem_Click(object sender, EventArgs e)
		{
			if (sender is ToolStripButton)
			{
				ToolStripButton tsb = sender as ToolStripButton;
				if (tsb.Tag is HostedEditor) ActivateEditor((tsb.Tag as HostedEditor).Id);
				// CheckOnClick unchecks the active editor's button when it is clicked again, and
				// ActivateEditor then changes nothing, so the buttons are re-checked here.
				SyncEditorControls();
			}
		}

		private void toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			object obj = toolStripComboBox.SelectedItem;
			// Also fires when SyncEditorControls sets SelectedItem; that calls ActivateEditor with
			// the current Id, which then does nothing.
			if ((null != obj) && (obj is HostedEditor)) ActivateEditor((obj as HostedEditor).Id);
		}

		private void _editor_SelectionChanged(object sender, EventArgs e)
		{
			OnSelectionChanged();
		}

		private void _editor_SelectionChanging(object sender, EventArgs e)
		{
			OnSelectionChanging();
		}

		#endregion

		#region Implementation

		private void InitialiseControls()
		{
			emptyLabel.Show();
			hostPanel.Hide();
			SetToolBarOrientation();
		}

		/// <summary>
		/// Vertical docks the toolbar left and shows buttons as images only; HorizontalTabsTop or
		/// HorizontalTabsBottom dock it top or bottom with image and text; HorizontalList hides the
		/// buttons and shows the label and combo box instead. A value not covered by the switch
		/// leaves the toolbar undocked with its buttons hidden.
		/// </summary>
		private void SetToolBarOrientation()
		{
			DockStyle windowDock = DockStyle.None;
			ToolStripLayoutStyle layoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			ToolStripItemDisplayStyle displayStyle = ToolStripItemDisplayStyle.None;
			bool btnVis = false;

			switch (_navigationStyle)
			{
				case NavigationOrientationStyle.HorizontalList:
					windowDock = DockStyle.Top;
					layoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
					displayStyle = ToolStripItemDisplayStyle.None;
					btnVis = false;
					break;
				case NavigationOrientationStyle.HorizontalTabsTop:
					windowDock = DockStyle.Top;
					layoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
					displayStyle = ToolStripItemDisplayStyle.ImageAndText;
					btnVis = true;
					break;
				case NavigationOrientationStyle.HorizontalTabsBottom:
					windowDock = DockStyle.Bottom;
					layoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
					displayStyle = ToolStripItemDisplayStyle.ImageAndText;
					btnVis = true;
					break;
				case NavigationOrientationStyle.Vertical:
					windowDock = DockStyle.Left;
					layoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
					displayStyle = ToolStripItemDisplayStyle.Image;
					btnVis = true;
					break;
			}

			toolbar.Dock = windowDock;
			toolbar.LayoutStyle = layoutStyle;

			foreach (ToolStripButton tsb in GetEditorButtons())
			{
				tsb.DisplayStyle = displayStyle;
				tsb.Visible = btnVis;
			}
			toolStripComboBox.Visible = (NavigationOrientationStyle.HorizontalList == _navigationStyle);
			toolStripLabel.Visible = (NavigationOrientationStyle.HorizontalList == _navigationStyle);
			// The toolbar shows only with two or more editors, whatever the navigation style.
			if (ShowingToolBar)
			{
				toolbar.Show();
				hostPanel.Padding = new Padding(0, 0, 0, 0);
			}
			else
			{
				hostPanel.Padding = new Padding(0, 0, 0, 0);
				toolbar.Hide();
			}
		}
		
		/// <summary>
		/// Swaps the empty label for the panel, hides every editor control, and shows only the
		/// current one.
		/// </summary>
		private void SetActiveEditorControls()
		{
			hostPanel.Show();
			emptyLabel.Hide();
			foreach (KeyValuePair<Guid, HostedEditor> kvp in _editors)
				kvp.Value.Control.Hide();
			if (null != _currentEditor) _currentEditor.Control.Show();
			SyncEditorControls();
		}

		private void SyncEditorControls()
		{
			// Setting the combo box raises SelectedIndexChanged, which ends harmlessly because
			// this editor is already current.
			toolStripComboBox.SelectedItem = _currentEditor;
			foreach (ToolStripButton toolStripButton in GetEditorButtons())
			{
				toolStripButton.Checked = false;
				// Exactly one button, the one tagged with the current editor, stays checked.
				if ((toolStripButton.Tag as HostedEditor) == _currentEditor) toolStripButton.Checked = true;
			}
		}

		/// <summary>
		/// A null image gets a numbered placeholder. A given bitmap is returned as it is, and one
		/// larger than 16x16 is replaced by a copy scaled to 16x16. Any drawing error returns the
		/// input unchanged.
		/// </summary>
		private Bitmap EnsureIcon(Bitmap bitmap, int index)
		{
			try
			{
				Rectangle imageRect = new Rectangle(0, 0, EditorImageWidth, EditorImageHeight);
				RectangleF textRect = new RectangleF(0, 0, imageRect.Width, imageRect.Height);
				using (Font font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
				{
					Brush textBrush = SystemBrushes.WindowText;
					Pen penBorder = SystemPens.WindowText;
					if (null == bitmap)
					{
						Bitmap newBitmap = new Bitmap(imageRect.Width, imageRect.Height);
						using (Graphics graphics = Graphics.FromImage(newBitmap))
						{
							// Draws the index number in bold sans-serif over a 16x16 square with a
							// one-pixel border.
							graphics.DrawString(index.ToString(), font, textBrush, textRect);
							graphics.DrawRectangle(penBorder, 0, 0, imageRect.Width - 1, imageRect.Height - 1);
						}
						return newBitmap;
					}
					else
					{
						// For example, a 32x32 image is redrawn into a new 16x16 bitmap, while a
						// 16x10 image is returned as it is.
						if ((bitmap.Height > imageRect.Height) || (bitmap.Width > imageRect.Width))
						{
							Bitmap newBitmap = new Bitmap(imageRect.Width, imageRect.Height);
							using (Graphics graphics = Graphics.FromImage(newBitmap))
							{
								graphics.DrawImage(bitmap, imageRect);
							}
							return newBitmap;
						}
					}
					return bitmap;
				}
			}
			catch (Exception)
			{
			}
			return bitmap;
		}

		/// <summary>
		/// Only buttons tagged with a HostedEditor count, so the label and combo box are never
		/// included.
		/// </summary>
		private List<ToolStripButton> GetEditorButtons()
		{
			List<ToolStripButton> buttons = new List<ToolStripButton>();
			foreach (ToolStripItem item in toolbar.Items)
			{
				if (item is ToolStripButton)
				{
					if (item.Tag is HostedEditor) buttons.Add(item as ToolStripButton);
				}
			}
			return buttons;
		}

		#endregion
	}
}
