/*
 * Shows EditorHostControl at work with two editor definitions from this assembly. Main builds the
 * host and, if a first argument is given, sets its navigation style from it. It logs editor and
 * selection changes to the console. With a second argument, a one-shot timer activates each editor
 * in turn, requests "Item 2" as the selection, and closes the form. The Elements editor's control
 * is an ISelectionService list. The Notes editor's control is a text box that only implements
 * IMonitorSelection and prints what it is told.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DslEditorPowerToy.Controls;

namespace ControlsExample
{
	/// <summary>
	/// Hosts the editors declared in this assembly in an EditorHostControl.
	/// Arguments: [NavigationOrientationStyle] [seconds to show before each editor is activated in turn and the window closes]
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			// The host is given this assembly, which holds the definitions marked with
			// HostedEditorDefinition.
			EditorHostControl host = new EditorHostControl(typeof(Program).Assembly);
			host.Dock = DockStyle.Fill;
			// The parse ignores case, so "horizontal" works for a matching member name; an unknown
			// name throws before the window opens.
			if (0 < args.Length) host.NavigationStyle = (NavigationOrientationStyle)Enum.Parse(typeof(NavigationOrientationStyle), args[0], true);
			host.EditorChanged += delegate { Console.WriteLine("Current editor: {0}", host.CurrentEditor.Caption); };
			host.SelectionChanged += delegate { Console.WriteLine("Selection: {0} ({1} selected)", host.PrimarySelection, host.SelectionCount); };

			Form form = new Form();
			form.Text = "Editor host example";
			form.Size = new Size(480, 320);
			form.Controls.Add(host);
			if (1 < args.Length)
			{
				Timer timer = new Timer();
				// The argument is in seconds, so "1.5" becomes 1500 ms; a value that rounds below
				// 1 ms is rejected by the timer.
				timer.Interval = (int)(double.Parse(args[1]) * 1000);
				timer.Tick += delegate
				{
					// Stopping the timer first makes the tick run only once.
					timer.Stop();
					foreach (IHostedEditorDefinition editor in host.GetEditors())
					{
						host.ActivateEditor(editor.Id);
						// The same selection is requested after each activation, so every editor
						// receives it while it is current.
						host.SetSelectedComponents(new object[] { "Item 2" });
					}
					form.Close();
				};
				timer.Start();
			}
			Application.Run(form);
		}
	}

	/// <summary>
	/// Base of the example's definitions: captions and icons come from EditorResources.resx.
	/// </summary>
	public abstract class ExampleEditorDefinition : HostedEditorDefinitionBase
	{
		private readonly string _name;
		private Control _control;

		protected ExampleEditorDefinition(Guid id, string name) : base(id)
		{
			_name = name;
		}

		/// <summary>
		/// The resource key is the name plus a suffix, for example "Elements" gives
		/// "ElementsCaption" and "ElementsIcon".
		/// </summary>
		public override string Caption { get { return GetStringResource(_name + "Caption"); } }
		public override Bitmap Image { get { return GetIconResource(_name + "Icon"); } }
		/// <summary>
		/// The control is created on first use and cached, so every later call returns the same
		/// instance.
		/// </summary>
		public override Control Control { get { return _control ?? (_control = CreateControl()); } }
		protected override Assembly ResourceAssembly { get { return typeof(Program).Assembly; } }
		protected override string ResourceFileName { get { return "ControlsExample.EditorResources"; } }
		protected abstract Control CreateControl();
	}

	[HostedEditorDefinition]
	public class ElementsEditorDefinition : ExampleEditorDefinition
	{
		public ElementsEditorDefinition() : base(new Guid("6F1B0B0E-2C1D-4C59-9E4B-1F6A1C2F0001"), "Elements") { }
		protected override Control CreateControl() { return new SelectionListBox("Item 1", "Item 2", "Item 3"); }
	}

	[HostedEditorDefinition]
	public class NotesEditorDefinition : ExampleEditorDefinition
	{
		public NotesEditorDefinition() : base(new Guid("6F1B0B0E-2C1D-4C59-9E4B-1F6A1C2F0002"), "Notes") { }
		protected override Control CreateControl() { return new NotesView(); }
	}

	/// <summary>
	/// A view that is no selection service; it shows the selection changes it is told of.
	/// </summary>
	public class NotesView : TextBox, IMonitorSelection
	{
		public NotesView()
		{
			Multiline = true;
			Text = "A view that is not a selection service.";
		}

		public void NotifySelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
		{
			// Shows where the change came from, along with the provider's primary selection and
			// its count.
			Text = string.Format("{0} selection: {1} ({2} selected)", source, selectionProvider.PrimarySelection, selectionProvider.SelectionCount);
			Console.WriteLine("Notes view told: {0}", Text);
		}
	}

	/// <summary>
	/// A list whose selected item is its selection, offered as an ISelectionService.
	/// </summary>
	public class SelectionListBox : ListBox, ISelectionService
	{
		public SelectionListBox(params object[] items)
		{
			Items.AddRange(items);
			// Connects the list's own index change to the SelectionChanged event, so changes made
			// by the user or through SetSelectedComponents are both reported.
			SelectedIndexChanged += delegate { if (null != SelectionChanged) SelectionChanged(this, EventArgs.Empty); };
		}

		public event EventHandler SelectionChanged;
		public event EventHandler SelectionChanging;
		public object PrimarySelection { get { return SelectedItem; } }
		/// <summary>
		/// A single-selection list, so the count is only ever 0 or 1.
		/// </summary>
		public int SelectionCount { get { return null == SelectedItem ? 0 : 1; } }
		public bool GetComponentSelected(object component) { return Equals(component, SelectedItem); }
		public ICollection GetSelectedComponents() { return null == SelectedItem ? new object[0] : new object[] { SelectedItem }; }
		public void SetSelectedComponents(ICollection components) { SetSelectedComponents(components, SelectionTypes.Replace); }

		public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
		{
			if (null != SelectionChanging) SelectionChanging(this, EventArgs.Empty);
			// Items are assigned in turn, so when several are passed, only the last ends up
			// selected.
			foreach (object component in components) SelectedItem = component;
		}
	}
}
