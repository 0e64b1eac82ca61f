/*
 * Exercises EditorHostControl inside a shown form, building each host from an assembly: the
 * example program's, this test assembly, or none. The host scans the assembly for definitions,
 * lists them through GetEditors and makes one current. It arranges a toolbar whose list (item 1)
 * and buttons (item 2) switch editors. Selection calls go to the current editor's control, and
 * notifications go to each monitor view. The definitions marked HostedEditorDefinition here give
 * the scan a control-less entry and two monitors, and MonitorView records each notification it
 * gets. The helpers walk the control tree to find the toolbar or a label, and reflection reaches
 * the inner host's argument checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DslEditorPowerToy.Controls.Tests
{
	// Definitions found by the host when it is given this test assembly; the first has no control.
	[HostedEditorDefinition]
	public class NoControlDefinition : TestDefinition
	{
		/// <summary>
		/// The host still lists this definition, which gives three editors, but it is passed over
		/// when the current editor is chosen and left out of the notification check.
		/// </summary>
		public NoControlDefinition() : base(null) { }
	}

	[HostedEditorDefinition]
	public class FirstMonitorDefinition : TestDefinition
	{
		public FirstMonitorDefinition() : base(new MonitorView()) { }
	}

	[HostedEditorDefinition]
	public class SecondMonitorDefinition : TestDefinition
	{
		/// <summary>
		/// A second monitor that is not current lets the notification test show that views other
		/// than the current one are told too.
		/// </summary>
		public SecondMonitorDefinition() : base(new MonitorView()) { }
	}

	public class TestDefinition : HostedEditorDefinitionBase
	{
		private readonly Control _control;
		/// <summary>
		/// Each instance takes a new Guid, so two constructions of one class never share an id.
		/// </summary>
		public TestDefinition(Control control) : base(Guid.NewGuid()) { _control = control; }
		/// <summary>
		/// The caption is the runtime class name, such as FirstMonitorDefinition.
		/// </summary>
		public override string Caption { get { return GetType().Name; } }
		/// <summary>
		/// Returning no image leaves the button image to the host; the vertical-style test still
		/// expects every button image to be 16 by 16.
		/// </summary>
		public override Bitmap Image { get { return null; } }
		public override Control Control { get { return _control; } }
		/// <summary>
		/// Makes the protected GetIconResource callable from the crop test.
		/// </summary>
		public Bitmap Icon(string name) { return GetIconResource(name); }
		/// <summary>
		/// These two overrides name the assembly and the resource base name that the icon lookups
		/// read, where the crop test finds Large, Wide and Small but not Missing.
		/// </summary>
		protected override Assembly ResourceAssembly { get { return typeof(TestDefinition).Assembly; } }
		protected override string ResourceFileName { get { return "DslEditorPowerToy.Controls.Tests.Icons"; } }
	}

	public class MonitorView : Panel, IMonitorSelection
	{
		/// <summary>
		/// Holds every source passed in, in call order; the notification test expects exactly one
		/// entry per view.
		/// </summary>
		public List<SelectionChangeSource> Notified = new List<SelectionChangeSource>();
		public void NotifySelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source) { Notified.Add(source); }
	}

	public class EditorHostTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance of the class for each test, so every test gets its own form,
		/// which is disposed in Dispose together with the hosts added to it.
		/// </summary>
		private readonly Form _form = new Form();

		public void Dispose()
		{
			_form.Dispose();
		}

		/// <summary>
		/// Adds the host to the form and shows the form before returning, so the control is created
		/// and laid out when a test checks visibility or bounds; a null assembly yields a host
		/// without editors.
		/// </summary>
		private EditorHostControl Show(Assembly assembly)
		{
			EditorHostControl host = new EditorHostControl(assembly);
			_form.Controls.Add(host);
			_form.Show();
			return host;
		}

		/// <summary>
		/// Pre-order and depth-first: each child is yielded before its own descendants, through any
		/// depth of nesting.
		/// </summary>
		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in All(child)) yield return grandChild;
			}
		}

		private static ToolStrip Toolbar(EditorHostControl host)
		{
			// The first ToolStrip found in that order serves as the navigation toolbar; the result
			// is null when there is none.
			foreach (Control control in All(host)) if (control is ToolStrip) return (ToolStrip)control;
			return null;
		}

		[Fact]
		public void HostsTheExampleEditorsAndSwitchesWithButtonsAndList()
		{
			EditorHostControl host = Show(typeof(ControlsExample.Program).Assembly);
			int changes = 0;
			// Counts every EditorChanged event; the test expects three by its end.
			host.EditorChanged += delegate { changes++; };
			// Tab styles show the buttons and hide the list, as the layout theory below also
			// expects.
			host.NavigationStyle = NavigationOrientationStyle.HorizontalTabsTop;

			List<IHostedEditorDefinition> editors = host.GetEditors();
			Assert.Equal(2, editors.Count);
			Assert.Equal(new Size(16, 16), editors[0].Image.Size);
			Assert.Same(editors[0], host.CurrentEditor);
			// Right after construction, the first listed editor is current and its control is
			// shown.
			Assert.True(editors[0].Control.Visible);

			ToolStrip toolbar = Toolbar(host);
			foreach (ToolStripItem item in toolbar.Items)
				if (item is ToolStripButton && "Notes" == item.Text) item.PerformClick();
			Assert.Equal("Notes", host.CurrentEditor.Caption);
			// Switching hides the control of the editor that was left.
			Assert.False(editors[0].Control.Visible);

			((ToolStripComboBox)toolbar.Items[1]).SelectedIndex = 0;
			// Item 1 is the list; setting its index works even though this style hides it, and it
			// switches back to the first editor.
			Assert.Equal("Elements", host.CurrentEditor.Caption);
			host.ActivateEditor(editors[1].Id);
			// The outer host ignores an unknown id, raising no exception and no event, while the
			// inner host throws ArgumentOutOfRangeException for one.
			host.ActivateEditor(Guid.NewGuid());
			Assert.Same(editors[1], host.CurrentEditor);
			// Three changes: the button click, the list selection and the activation by a known
			// id.
			Assert.Equal(3, changes);
		}

		/// <summary>
		/// Each row gives a style, the dock it gives the toolbar, and whether the buttons (item 2)
		/// and the list (item 1) show. For example, HorizontalList docks at the top with only the
		/// list, and Vertical docks at the left with only the buttons.
		/// </summary>
		[Theory]
		[InlineData(NavigationOrientationStyle.HorizontalList, DockStyle.Top, false, true)]
		[InlineData(NavigationOrientationStyle.HorizontalTabsTop, DockStyle.Top, true, false)]
		[InlineData(NavigationOrientationStyle.HorizontalTabsBottom, DockStyle.Bottom, true, false)]
		[InlineData(NavigationOrientationStyle.Vertical, DockStyle.Left, true, false)]
		public void NavigationStyleArrangesTheToolbar(NavigationOrientationStyle style, DockStyle dock, bool buttons, bool list)
		{
			EditorHostControl host = Show(typeof(ControlsExample.Program).Assembly);
			host.NavigationStyle = style;
			ToolStrip toolbar = Toolbar(host);
			Assert.Equal(dock, toolbar.Dock);
			Assert.True(toolbar.Visible);
			Assert.Equal(list, toolbar.Items[1].Visible);
			Assert.Equal(buttons, toolbar.Items[2].Visible);
			Control view = host.CurrentEditor.Control;
			// Both rectangles pass through screen coordinates into the host's client coordinates,
			// because the view and the toolbar can sit in different parents; the view must not
			// overlap the toolbar in any style.
			Rectangle viewBounds = host.RectangleToClient(view.RectangleToScreen(view.ClientRectangle));
			Assert.False(viewBounds.IntersectsWith(host.RectangleToClient(toolbar.RectangleToScreen(toolbar.ClientRectangle))));
		}

		[Fact]
		public void SelectionPassesThroughToTheActiveSelectionService()
		{
			EditorHostControl host = Show(typeof(ControlsExample.Program).Assembly);
			int changing = 0, changed = 0;
			host.SelectionChanging += delegate { changing++; };
			host.SelectionChanged += delegate { changed++; };

			// The first example editor takes the selection, so one SetSelectedComponents call
			// raises exactly one SelectionChanging and one SelectionChanged.
			host.SetSelectedComponents(new object[] { "Item 2" });
			Assert.Equal("Item 2", host.PrimarySelection);
			Assert.Equal(1, host.SelectionCount);
			Assert.True(host.GetComponentSelected("Item 2"));
			Assert.Equal(new object[] { "Item 2" }, host.GetSelectedComponents());
			Assert.Equal(1, changing);
			Assert.Equal(1, changed);

			// The notes view is no selection service: queries answer empty.
			host.ActivateEditor(host.GetEditors()[1].Id);
			// The call is accepted without error but selects nothing.
			host.SetSelectedComponents(new object[] { "Item 3" }, SelectionTypes.Replace);
			Assert.Null(host.PrimarySelection);
			Assert.Equal(0, host.SelectionCount);
			Assert.False(host.GetComponentSelected("Item 2"));
			// An empty answer here is null, not an empty collection.
			Assert.Null(host.GetSelectedComponents());
		}

		[Fact]
		public void SkipsAnEditorWithoutControlNumbersMissingIconsAndNotifiesEveryMonitor()
		{
			EditorHostControl host = Show(typeof(EditorHostTests).Assembly);
			Assert.Equal(3, host.GetEditors().Count);
			// The control-less definition is not made current; the first monitor is.
			Assert.IsType<FirstMonitorDefinition>(host.CurrentEditor);

			host.NavigationStyle = NavigationOrientationStyle.Vertical;
			// Vertical style shows the buttons, so each button image can be checked, including
			// those of definitions whose Image is null.
			foreach (ToolStripItem item in Toolbar(host).Items)
				if (item is ToolStripButton) Assert.Equal(new Size(16, 16), item.Image.Size);

			// A null provider is accepted; only the source is recorded.
			host.NotifySelectionChanged(null, SelectionChangeSource.Environment);
			// Definitions without a control are skipped, since they have no view to inspect.
			foreach (IHostedEditorDefinition editor in host.GetEditors())
				if (null != editor.Control) Assert.Equal(SelectionChangeSource.Environment, Assert.Single(((MonitorView)editor.Control).Notified));
		}

		[Fact]
		public void WithoutEditorsShowsTheEmptyLabel()
		{
			// With no assembly there are no editors: nothing is current, the empty label shows and
			// selection queries answer null.
			EditorHostControl host = Show(null);
			Assert.Null(host.CurrentEditor);
			Assert.Contains(All(host), c => c is Label && c.Visible && "No editors to display" == c.Text);
			Assert.Null(host.PrimarySelection);
		}

		[Fact]
		public void InnerHostRefusesUnknownIdsDuplicatesAndNullEditors()
		{
			EditorHostControl host = Show(typeof(ControlsExample.Program).Assembly);
			// Controls[0] is the host's inner control. Its AddEditor and ActivateEditor are found
			// by reflection on its runtime type, so each exception arrives wrapped in
			// TargetInvocationException and is checked through InnerException.
			Control inner = host.Controls[0];
			MethodInfo add = inner.GetType().GetMethod("AddEditor");
			MethodInfo activate = inner.GetType().GetMethod("ActivateEditor");
			Guid existing = host.GetEditors()[0].Id;

			Exception unknown = Assert.Throws<TargetInvocationException>(() => activate.Invoke(inner, new object[] { Guid.NewGuid() }));
			Assert.IsType<ArgumentOutOfRangeException>(unknown.InnerException);
			Exception duplicate = Assert.Throws<TargetInvocationException>(() => add.Invoke(inner, new object[] { new HostedEditor(existing, new Panel(), "Again", null) }));
			Assert.IsType<ArgumentOutOfRangeException>(duplicate.InnerException);
			Exception noControl = Assert.Throws<TargetInvocationException>(() => add.Invoke(inner, new object[] { new HostedEditor(Guid.NewGuid(), null, "None", null) }));
			Assert.IsType<ArgumentNullException>(noControl.InnerException);
			// None of the refused calls changed the list of two editors.
			Assert.Equal(2, host.GetEditors().Count);
		}

		[Fact]
		public void IconsAreCroppedTo16WhenBothSidesReachIt()
		{
			// No control is needed to read icons.
			TestDefinition definition = new TestDefinition(null);
			// Large comes back 16 by 16. Wide keeps 32 by 8 because its height never reaches 16,
			// and Small, at 8 by 8, is below 16 on both sides. A name with no resource gives null.
			Assert.Equal(new Size(16, 16), definition.Icon("Large").Size);
			Assert.Equal(new Size(32, 8), definition.Icon("Wide").Size);
			Assert.Equal(new Size(8, 8), definition.Icon("Small").Size);
			Assert.Null(definition.Icon("Missing"));
		}
	}
}
