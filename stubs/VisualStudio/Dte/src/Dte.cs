// Stand-in for Visual Studio behind its automation object (DTE): a solution folder on disk, the status bar and the Output window.
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;

namespace VisualStudio.Dte
{
	/// <summary>
	/// The automation object over the solution in a folder (see <see cref="SolutionFolder"/>).
	/// </summary>
	public class Dte : DTE, DTE2
	{
		SolutionFolder _solution;
		StatusBarText _statusBar = new StatusBarText();
		OutputWindowTools _toolWindows = new OutputWindowTools();

		public Dte(string solutionFolder)
		{
			_solution = new SolutionFolder(solutionFolder);
		}

		public Solution Solution { get { return _solution; } }

		public StatusBar StatusBar { get { return _statusBar; } }

		public ToolWindows ToolWindows { get { return _toolWindows; } }

		/// <summary>
		/// The pane of that name, or null.
		/// </summary>
		public OutputPane GetOutputPane(string name)
		{
			return _toolWindows.Panes.Find(name);
		}

		#region Members no job reaches

		/// <summary>
		/// Every member from here to the end of the class throws NotImplementedException, unlike
		/// Visual Studio's DTE, which returns the value or does the action (Quit closes the IDE,
		/// ExecuteCommand runs a command, OpenFile opens a window), so any call that reaches one
		/// fails the run here.
		/// </summary>
		public string Name { get { throw new NotImplementedException(); } }
		public string FileName { get { throw new NotImplementedException(); } }
		public string Version { get { throw new NotImplementedException(); } }
		public object CommandBars { get { throw new NotImplementedException(); } }
		public Windows Windows { get { throw new NotImplementedException(); } }
		public Events Events { get { throw new NotImplementedException(); } }
		public AddIns AddIns { get { throw new NotImplementedException(); } }
		public Window MainWindow { get { throw new NotImplementedException(); } }
		public Window ActiveWindow { get { throw new NotImplementedException(); } }
		public vsDisplay DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Commands Commands { get { throw new NotImplementedException(); } }
		public Properties get_Properties(string Category, string Page) { throw new NotImplementedException(); }
		public SelectedItems SelectedItems { get { throw new NotImplementedException(); } }
		public string CommandLineArguments { get { throw new NotImplementedException(); } }
		public bool get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
		public DTE DTE { get { throw new NotImplementedException(); } }
		public int LocaleID { get { throw new NotImplementedException(); } }
		public WindowConfigurations WindowConfigurations { get { throw new NotImplementedException(); } }
		public Documents Documents { get { throw new NotImplementedException(); } }
		public Document ActiveDocument { get { throw new NotImplementedException(); } }
		public Globals Globals { get { throw new NotImplementedException(); } }
		public string FullName { get { throw new NotImplementedException(); } }
		public bool UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public ObjectExtenders ObjectExtenders { get { throw new NotImplementedException(); } }
		public Find Find { get { throw new NotImplementedException(); } }
		public vsIDEMode Mode { get { throw new NotImplementedException(); } }
		public ItemOperations ItemOperations { get { throw new NotImplementedException(); } }
		public UndoContext UndoContext { get { throw new NotImplementedException(); } }
		public Macros Macros { get { throw new NotImplementedException(); } }
		public object ActiveSolutionProjects { get { throw new NotImplementedException(); } }
		public DTE MacrosIDE { get { throw new NotImplementedException(); } }
		public string RegistryRoot { get { throw new NotImplementedException(); } }
		public DTE Application { get { throw new NotImplementedException(); } }
		public ContextAttributes ContextAttributes { get { throw new NotImplementedException(); } }
		public SourceControl SourceControl { get { throw new NotImplementedException(); } }
		public bool SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Debugger Debugger { get { throw new NotImplementedException(); } }
		public string Edition { get { throw new NotImplementedException(); } }
		public void Quit() { throw new NotImplementedException(); }
		public object GetObject(string Name) { throw new NotImplementedException(); }
		public Window OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
		public void ExecuteCommand(string CommandName, string CommandArgs) { throw new NotImplementedException(); }
		public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
		public string SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
		public uint GetThemeColor(vsThemeColors Element) { throw new NotImplementedException(); }

		#endregion
	}

	/// <summary>
	/// The status bar keeps the last text set.
	/// </summary>
	public class StatusBarText : StatusBar
	{
		string _text = string.Empty;

		public string Text { get { return _text; } set { _text = value; } }

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException here; in Visual Studio, Clear empties the status
		/// bar's text, Progress shows a progress bar with its label and Animate starts or stops an
		/// animation.
		/// </summary>
		public DTE DTE { get { throw new NotImplementedException(); } }
		public DTE Parent { get { throw new NotImplementedException(); } }
		public void Clear() { throw new NotImplementedException(); }
		public void Animate(bool On, object AnimationType) { throw new NotImplementedException(); }
		public void Progress(bool InProgress, string Label, int AmountCompleted, int Total) { throw new NotImplementedException(); }
		public void SetXYWidthHeight(int X, int Y, int Width, int Height) { throw new NotImplementedException(); }
		public void SetLineColumnCharacter(int Line, int Column, int Character) { throw new NotImplementedException(); }
		public void Highlight(bool Highlight) { throw new NotImplementedException(); }
		public bool ShowTextUpdates(bool TextUpdates) { throw new NotImplementedException(); }

		#endregion
	}

	public class OutputWindowTools : ToolWindows, OutputWindow
	{
		internal OutputPanes Panes = new OutputPanes();

		public OutputWindow OutputWindow { get { return this; } }

		public OutputWindowPanes OutputWindowPanes { get { return Panes; } }

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException; the real ToolWindows gives the Toolbox, Command
		/// window, Solution Explorer, Task List and Error List, and the real OutputWindow gives its
		/// active pane through ActivePane.
		/// </summary>
		public ToolBox ToolBox { get { throw new NotImplementedException(); } }
		public CommandWindow CommandWindow { get { throw new NotImplementedException(); } }
		public UIHierarchy SolutionExplorer { get { throw new NotImplementedException(); } }
		public TaskList TaskList { get { throw new NotImplementedException(); } }
		public ErrorList ErrorList { get { throw new NotImplementedException(); } }
		public object GetToolWindow(string Name) { throw new NotImplementedException(); }
		public Window Parent { get { throw new NotImplementedException(); } }
		public OutputWindowPane ActivePane { get { throw new NotImplementedException(); } }
		public DTE DTE { get { throw new NotImplementedException(); } }

		#endregion
	}

	public class OutputPanes : OutputWindowPanes
	{
		List<OutputPane> _panes = new List<OutputPane>();

		public OutputWindowPane Add(string Name)
		{
			OutputPane pane = new OutputPane(Name);
			_panes.Add(pane);
			return pane;
		}

		public IEnumerator GetEnumerator()
		{
			return _panes.GetEnumerator();
		}

		internal OutputPane Find(string name)
		{
			return _panes.Find(delegate(OutputPane pane) { return name == pane.Name; });
		}

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException, so panes can only be added, enumerated or found
		/// through Dte.GetOutputPane; in Visual Studio, Count gives the number of panes and Item
		/// picks one by its 1-based index or its name.
		/// </summary>
		public DTE DTE { get { throw new NotImplementedException(); } }
		public OutputWindow Parent { get { throw new NotImplementedException(); } }
		public int Count { get { throw new NotImplementedException(); } }
		public OutputWindowPane Item(object index) { throw new NotImplementedException(); }

		#endregion
	}

	/// <summary>
	/// An Output window pane keeps all the text written to it.
	/// </summary>
	public class OutputPane : OutputWindowPane
	{
		string _name;
		string _text = string.Empty;

		public OutputPane(string name)
		{
			_name = name;
		}

		public string Name { get { return _name; } }

		public string Text { get { return _text; } }

		public void OutputString(string Text)
		{
			_text += Text;
		}

		#region Members no job reaches

		/// <summary>
		/// These throw NotImplementedException here; in Visual Studio, Clear empties the pane's
		/// text and Activate makes it the pane shown in the Output window.
		/// </summary>
		public DTE DTE { get { throw new NotImplementedException(); } }
		public OutputWindowPanes Collection { get { throw new NotImplementedException(); } }
		public string Guid { get { throw new NotImplementedException(); } }
		public TextDocument TextDocument { get { throw new NotImplementedException(); } }
		public void ForceItemsToTaskList() { throw new NotImplementedException(); }
		public void Activate() { throw new NotImplementedException(); }
		public void Clear() { throw new NotImplementedException(); }
		public void OutputTaskItemString(string Text, vsTaskPriority Priority, string SubCategory, vsTaskIcon Icon, string FileName, int Line, string Description, bool Force) { throw new NotImplementedException(); }

		#endregion
	}
}
