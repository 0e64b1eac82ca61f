/*
 * Runs the Editors tool window outside Visual Studio. DesignerHost.Host opens a temporary copy of
 * the sample, and the window is created over the host's service container in a WindowFrame, then
 * docked in a plain form. Selection changes reach the window through the MonitorSelectionService
 * registered on that container, and what the window publishes is read back from the TrackSelection
 * object. A timer, started once the form is shown, runs the scripted steps and closes the form;
 * cleanup follows Application.Run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DslEditorPowerToy.Controls;
using DslEditorPowerToy.Controls.Languages.ToolWindows;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VisualStudio.Shell.StandIn;

namespace LanguageToolWindow
{
	/// <summary>
	/// A tool window of the Editor Configuration language, derived as a language's generated code
	/// derives it, hosting the editors of the Controls example.
	/// </summary>
	public class EditorsToolWindow : EditorHostContainerBase
	{
		public EditorsToolWindow(IServiceProvider serviceProvider, Type docViewType)
			: base(serviceProvider, docViewType, typeof(ControlsExample.Program).Assembly)
		{
		}

		public override string WindowTitle
		{
			get { return "Editor Configuration Editors"; }
		}

		/// <summary>
		/// Exposes the base's Control so Program can dock it in the form and cast it to
		/// EditorHostControl.
		/// </summary>
		public Control HostedControl
		{
			get { return Control; }
		}

		/// <summary>
		/// Only logs, so the console shows each change's source and how many objects it holds.
		/// </summary>
		protected override void OnEnvironmentSelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source)
		{
			Console.WriteLine("Tool window received: {0} selection {1} ({2} selected)", source, selectionProvider.PrimarySelection, selectionProvider.SelectionCount);
		}
	}

	/// <summary>
	/// Plays Visual Studio's part: opens the shipped configuration in the Editor Configuration
	/// designer, creates the tool window, and changes the selection in the designer and outside it.
	/// Argument: seconds to show the window before the selections change and it closes (default 1).
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			// The GUID keeps runs apart; the cleanup also deletes the .diagram file of the same
			// name.
			string fileName = Path.Combine(Path.GetTempPath(), "LanguageToolWindow-" + Guid.NewGuid().ToString("N") + ".editorconfig");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.editorconfig"), fileName);
			DesignerHost.Host host = new DesignerHost.Host();
			MonitorSelectionService monitor = new MonitorSelectionService();
			TrackSelection track = new TrackSelection();
			// Both services go on the container before the window is created over it.
			host.Services.AddService(typeof(IMonitorSelectionService), monitor);
			host.Services.AddService(typeof(IVsTrackSelectionEx), track);
			ModelingDocData docData;
			SingleDiagramDocView view = (SingleDiagramDocView)host.Open(fileName, out docData);

			EditorsToolWindow window = new EditorsToolWindow(host.Services, view.GetType());
			WindowFrame frame = new WindowFrame();
			window.Create(frame);
			Form form = new Form();
			form.Size = new Size(480, 320);
			form.Controls.Add(window.HostedControl);
			window.HostedControl.Dock = DockStyle.Fill;
			Timer timer = new Timer();
			// Seconds are parsed as a culture-dependent double: an argument of 0.5 gives 500 ms,
			// and no argument gives 1000 ms.
			timer.Interval = (int)(1000 * (0 < args.Length ? double.Parse(args[0]) : 1));
			timer.Tick += delegate
			{
				// Stopped first so the steps run only once.
				timer.Stop();
				Console.WriteLine("Frame caption: {0}", frame.Caption);
				Console.WriteLine("The designer's view becomes active; a shape is selected in it");
				monitor.CurrentDocumentView = view;
				// Index 0 needs the sample's diagram to hold at least one top-level shape.
				ShapeElement shape = view.Diagram.NestedChildShapes[0];
				view.SetSelectedComponents(new object[] { shape });
				Console.WriteLine("A selection service outside the designer selects an item");
				ControlsExample.SelectionListBox outside = new ControlsExample.SelectionListBox("Solution item");
				outside.SetSelectedComponents(new object[] { "Solution item" });
				monitor.CurrentSelectionContainer = outside;
				Console.WriteLine("The user selects Item 2 in the Elements editor");
				EditorHostControl hostControl = (EditorHostControl)window.HostedControl;
				hostControl.SetSelectedComponents(new object[] { "Item 2" });
				Console.WriteLine("Visual Studio's selection tracking shows: {0}", string.Join(", ", track.SelectedObjects()));
				// Editors[1] is the second editor, so at least two are needed; the caption printed
				// next shows the switch.
				window.ActivateEditor(window.Editors[1].Id);
				Console.WriteLine("Frame caption: {0}", frame.Caption);
				form.Close();
			};
			form.Shown += delegate { timer.Start(); };
			form.Text = frame.Caption;
			// Blocks until the timer handler closes the form.
			Application.Run(form);
			window.Dispose();
			docData.Dispose();
			File.Delete(fileName);
			File.Delete(fileName + ".diagram");
		}
	}
}
