/*
 * Runs one designer session through Host on a private copy of an editor configuration file: it
 * opens the file, drops a toolbox item, validates from the menu and saves twice, printing the
 * shapes, the error list and the files between steps. Host's Answer field decides each save's
 * message box and its Message field keeps the question, so Answer is set before each save.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace DesignerHost
{
	/// <summary>
	/// Opens a copy of an editor configuration file (the shipped Sample.editorconfig by default)
	/// in the Editor Configuration designer, adds an editor from its toolbox, validates, saves
	/// with the answer No and then Yes to the validation question, and prints what it sees.
	/// Usage: DesignerHost.exe [file.editorconfig]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// A new GUID gives each run its own folder, which the final recursive delete removes
			// along with everything the saves wrote.
			string folder = Path.Combine(Path.GetTempPath(), "DesignerHost-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string fileName = Path.Combine(folder, "Sample.editorconfig");
			// With no argument the Sample.editorconfig beside the executable is copied; in both
			// cases the copy is named Sample.editorconfig.
			File.Copy(0 < args.Length ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.editorconfig"), fileName);
			Host host = new Host();
			Console.WriteLine("Package registered {0} editor factory and toolbox items: {1}", host.Package.EditorFactories.Count, string.Join(", ", host.Package.ToolboxItems));

			ModelingDocData docData = null;
			SingleDiagramDocView view;
			try
			{
				// A refused file throws InvalidOperationException, and the error list is printed
				// then to show what was reported.
				view = (SingleDiagramDocView)host.Open(fileName, out docData);
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine("Open refused: {0}", e.Message);
				PrintErrorList(host);
				return 1;
			}
			if (null == view)
			{
				Console.WriteLine("The view cannot show {0}", fileName);
				return 1;
			}
			Console.WriteLine("Opened {0}", fileName);
			PrintShapes(view.Diagram);
			PrintErrorList(host);

			host.DropToolboxItem(docData);
			Console.WriteLine("Added an editor from the toolbox");
			PrintShapes(view.Diagram);

			// Cleared so the next printed list holds only this validation's items.
			host.ErrorList.Items.Clear();
			Console.WriteLine("Validate: {0}", host.ValidateFromMenu(docData) ? "passed" : "failed");
			PrintErrorList(host);

			// If this save shows no message box, Message keeps its earlier value.
			host.Answer = DialogResult.No;
			Console.WriteLine("Save, answering No: {0}", docData.SaveDocData(fileName) ? "saved" : "not saved");
			Console.WriteLine("  The question was: {0}", host.Message);
			PrintFiles(folder);

			host.Answer = DialogResult.Yes;
			Console.WriteLine("Save, answering Yes: {0}", docData.SaveDocData(fileName) ? "saved" : "not saved");
			PrintFiles(folder);
			// The document is disposed before its folder is deleted.
			docData.Dispose();
			Directory.Delete(folder, true);
			return 0;
		}

		private static void PrintShapes(Diagram diagram)
		{
			Console.WriteLine("  Diagram {0}:", diagram.GetType().Name);
			// Only top-level shapes are listed; one whose element is not a DslEditor prints an
			// empty caption.
			foreach (ShapeElement shape in diagram.NestedChildShapes)
			{
				DslEditor editor = shape.ModelElement as DslEditor;
				RectangleD bounds = shape.AbsoluteBounds;
				Console.WriteLine("    {0} for \"{1}\" at ({2}, {3}) size {4} x {5}", shape.GetType().Name, null == editor ? null : editor.Caption, bounds.X, bounds.Y, bounds.Width, bounds.Height);
			}
		}

		private static void PrintErrorList(Host host)
		{
			Console.WriteLine("  Error list: {0} item(s)", host.ErrorList.Items.Count);
			foreach (ErrorListItem item in host.ErrorList.Items)
				Console.WriteLine("    {0}", item);
		}

		private static void PrintFiles(string folder)
		{
			// The milliseconds tell apart two saves made within the same second.
			foreach (string file in Directory.GetFiles(folder))
				Console.WriteLine("  {0}: {1} bytes, written {2:HH:mm:ss.fff}", Path.GetFileName(file), new FileInfo(file).Length, File.GetLastWriteTime(file));
		}
	}
}
