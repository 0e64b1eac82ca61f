using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DslEditorPowerToy.Controls.Languages;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VisualStudio.Shell.StandIn;
using Xunit;

namespace DslEditorPowerToy.Controls.Languages.Tests
{
	public class TestDocView : ModelingDocView
	{
		public TestDocView(IServiceProvider serviceProvider) : base(null, serviceProvider) { }
	}

	/// <summary>
	/// A subtype of TestDocView: the first test expects the tool window's View to become null when
	/// the current doc view is of this type, so only the exact type is followed.
	/// </summary>
	public class DerivedDocView : TestDocView
	{
		public DerivedDocView(IServiceProvider serviceProvider) : base(serviceProvider) { }
	}

	public class EditorsToolWindow : ToolWindows.EditorHostContainerBase
	{
		public List<SelectionChangedEventArgs> Received = new List<SelectionChangedEventArgs>();
		/// <summary>
		/// Hosts views of type TestDocView; with the example program's assembly the tests expect
		/// two editors, and captions naming Elements and then Notes once the second is activated.
		/// </summary>
		public EditorsToolWindow(IServiceProvider serviceProvider) : base(serviceProvider, typeof(TestDocView), typeof(ControlsExample.Program).Assembly) { }
		public override string WindowTitle { get { return "Editors"; } }
		public ModelingDocView View { get { return DocView; } }
		public Control Hosted { get { return Control; } }
		/// <summary>
		/// Records each relayed change instead of passing it to the base class, so tests can check
		/// its count, source and selection.
		/// </summary>
		protected override void OnEnvironmentSelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
		{
			Received.Add(new SelectionChangedEventArgs(selectionProvider, source));
		}
	}

	public class EditorsDesigner : Designers.EditorHostContainerBase
	{
		public List<SelectionChangedEventArgs> Received = new List<SelectionChangedEventArgs>();
		public EditorsDesigner(ModelingDocView docView) : base(docView, typeof(ControlsExample.Program).Assembly) { }
		protected override void OnEnvironmentSelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
		{
			Received.Add(new SelectionChangedEventArgs(selectionProvider, source));
		}
	}

	/// <summary>A selection container of the environment that is no selection service.</summary>
	public class Container : ISelectionContainer
	{
		public object[] Selected = new object[0];
		/// <summary>
		/// Returned by both CountObjects and GetObjects; the last test sets it nonzero and expects
		/// the selection service to report an empty selection.
		/// </summary>
		public int Result;
		public int CountObjects(uint dwFlags, out uint pc) { pc = (uint)Selected.Length; return Result; }
		public int GetObjects(uint dwFlags, uint cObjects, object[] apUnkObjects) { Selected.CopyTo(apUnkObjects, 0); return Result; }
		public int SelectObjects(uint cSelect, object[] apUnkSelect, uint dwFlags) { return 0; }
	}

	public class ContainerTests : IDisposable
	{
		private readonly ServiceContainer _services = new ServiceContainer();
		private readonly MonitorSelectionService _monitor = new MonitorSelectionService();
		private readonly TrackSelection _track = new TrackSelection();
		private readonly Form _form = new Form();

		public ContainerTests()
		{
			_services.AddService(typeof(IMonitorSelectionService), _monitor);
			_services.AddService(typeof(IVsTrackSelectionEx), _track);
		}

		/// <summary>
		/// xUnit disposes the class after each test; disposing the form also disposes the controls
		/// a test added to it.
		/// </summary>
		public void Dispose()
		{
			_form.Dispose();
		}

		/// <summary>
		/// Create gets the frame before the hosted control joins the form; the selection tests pass
		/// null as frame.
		/// </summary>
		private EditorsToolWindow CreateToolWindow(WindowFrame frame)
		{
			EditorsToolWindow window = new EditorsToolWindow(_services);
			window.Create(frame);
			_form.Controls.Add(window.Hosted);
			_form.Show();
			return window;
		}

		/// <summary>
		/// Takes the container itself when it is an EditorHostControl, else its first child
		/// control.
		/// </summary>
		private EditorHostControl Host(Control container)
		{
			return (EditorHostControl)(container is EditorHostControl ? container : container.Controls[0]);
		}

		[Fact]
		public void ToolWindowHostsEditorsTakesTheFontFollowsItsViewTypeAndTitlesTheFrame()
		{
			WindowFrame frame = new WindowFrame();
			EditorsToolWindow window = CreateToolWindow(frame);
			Assert.Equal(window.ToolWindowFont, window.Hosted.Font);
			Assert.Equal(2, window.Editors.Count);
			Assert.Equal("Editors - [Elements]", frame.Caption);

			TestDocView view = new TestDocView(_services);
			_monitor.CurrentDocumentView = view;
			Assert.Same(view, window.View);
			_monitor.CurrentDocumentView = new DerivedDocView(_services);
			Assert.Null(window.View);

			window.ActivateEditor(window.Editors[1].Id);
			Assert.Equal("Editors - [Notes]", frame.Caption);
		}

		[Fact]
		public void BrokerMirrorsTheHostedSelectionAndRelaysViewAndEnvironmentChanges()
		{
			EditorsToolWindow window = CreateToolWindow(null);
			EditorHostControl host = Host(window.Hosted);
			// Setting the hosted selection must offer TrackSelection a container that yields
			// exactly that selection.
			host.SetSelectedComponents(new object[] { "Item 2" });
			Assert.Equal(new object[] { "Item 2" }, _track.SelectedObjects());

			// The same selection again is not offered again.
			_track.OnSelectChange(null);
			host.SetSelectedComponents(new object[] { "Item 2" });
			Assert.Null(_track.Container);

			// Of the changes below the test expects three relayed entries: first the doc view's
			// own selection as Diagram, then environment changes, the last carrying the project
			// item.
			TestDocView view = new TestDocView(_services);
			_monitor.CurrentDocumentView = view;
			_monitor.CurrentDocumentView = view;
			_monitor.CurrentDocumentView = null;
			view.SetSelectedComponents(new object[] { "Shape" });
			_monitor.CurrentSelectionContainer = new TestDocView(_services);
			Container container = new Container();
			container.Selected = new object[] { "Project item" };
			_monitor.CurrentSelectionContainer = container;
			_monitor.CurrentSelectionContainer = new object();

			Assert.Equal(3, window.Received.Count);
			Assert.Equal(SelectionChangeSource.Diagram, window.Received[0].Source);
			Assert.Equal("Shape", window.Received[0].SelectionProvider.PrimarySelection);
			Assert.Equal(SelectionChangeSource.Environment, window.Received[1].Source);
			Assert.Equal("Project item", window.Received[2].SelectionProvider.PrimarySelection);
			// The second hosted editor is expected to show the environment selection in its text.
			Assert.StartsWith("Environment selection: Project item", host.GetEditors()[1].Control.Text);
		}

		[Fact]
		public void BrokerCopiesObjectsOnlyIntoAnArrayThatHoldsThemAll()
		{
			EditorsToolWindow window = CreateToolWindow(null);
			Host(window.Hosted).SetSelectedComponents(new object[] { "Item 1" });
			// The broker is the container that the hosted selection offered to TrackSelection.
			ISelectionContainer broker = _track.Container;

			object[] larger = new object[2];
			Assert.Equal(0, broker.GetObjects(2, 2, larger));
			Assert.Equal("Item 1", larger[0]);
			object[] smaller = new object[0];
			// An empty array with a count of 0 still succeeds, and the count reported stays 1 with
			// flag 1 as with 2.
			Assert.Equal(0, broker.GetObjects(2, 0, smaller));
			uint count;
			broker.CountObjects(1, out count);
			Assert.Equal(1u, count);
		}

		[Fact]
		public void DesignerContainerRelaysSelectionOnItsDocView()
		{
			TestDocView view = new TestDocView(_services);
			EditorsDesigner designer = new EditorsDesigner(view);
			_form.Controls.Add(designer);
			_form.Show();
			Assert.Equal(2, designer.Editors.Count);

			// The designer is expected to relay the view's selection as Diagram and the new
			// selection container as Environment, and to offer its own hosted selection to
			// TrackSelection.
			view.SetSelectedComponents(new object[] { "Shape" });
			_monitor.CurrentSelectionContainer = new TestDocView(_services);
			Host(designer).SetSelectedComponents(new object[] { "Item 3" });

			Assert.Equal(new List<SelectionChangeSource> { SelectionChangeSource.Diagram, SelectionChangeSource.Environment }, designer.Received.ConvertAll(e => e.Source));
			Assert.Equal(new object[] { "Item 3" }, _track.SelectedObjects());
		}

		[Fact]
		public void ContainerSelectionServiceTreatsFailureAsNoSelection()
		{
			Container container = new Container();
			container.Selected = new object[] { "A" };
			SelectionContainerSelectionService service = new SelectionContainerSelectionService(container);
			Assert.Equal("A", service.PrimarySelection);
			Assert.True(service.GetComponentSelected("A"));

			// A failing result turns every query of the service into an empty selection rather
			// than an error.
			container.Result = -1;
			Assert.Null(service.GetSelectedComponents());
			Assert.Null(service.PrimarySelection);
			Assert.Equal(0, service.SelectionCount);
			Assert.False(service.GetComponentSelected("A"));
		}
	}
}
