/*
 * Opens a copy of Sample.editorconfig through the DesignerHost Host, which returns the document
 * view and hands out the document data through an out parameter. The tests then check the diagram,
 * toolbox drops, menu validation, the error list and save prompts. Each test works on its own copy
 * in a fresh temp folder, so edits and saves leave the sample alone. Dispose disposes the document
 * data if a test opened one, then deletes the folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DesignerHost;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Xunit;

namespace DslEditorPowerToy.Languages.Designer.Tests
{
	/// <summary>
	/// The designer's document data and view as its editor factory creates them for the host.
	/// </summary>
	public class DesignerTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		private readonly string _fileName;
		private readonly Host _host = new Host();
		private ModelingDocData _docData;

		public DesignerTests()
		{
			Directory.CreateDirectory(_folder);
			_fileName = Path.Combine(_folder, "Sample.editorconfig");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.editorconfig"), _fileName);
		}

		public void Dispose()
		{
			if (null != _docData) _docData.Dispose();
			Directory.Delete(_folder, true);
		}

		private SingleDiagramDocView Open()
		{
			return (SingleDiagramDocView)_host.Open(_fileName, out _docData);
		}

		private static string[] Captions(Diagram diagram)
		{
			// Maps each nested shape, in diagram order, to the caption of the DslEditor it
			// presents.
			return Array.ConvertAll(new System.Collections.Generic.List<ShapeElement>(diagram.NestedChildShapes).ToArray(), shape => ((DslEditor)shape.ModelElement).Caption);
		}

		[Fact]
		public void OpensAConfigurationMakingItsDiagram()
		{
			SingleDiagramDocView view = Open();
			Assert.IsType<EditorConfigurationDiagram>(view.Diagram);
			Assert.Same(_docData.RootElement, view.Diagram.ModelElement);
			// The sample holds two editors, Elements and Notes, each with a shape.
			Assert.Equal(new[] { "Elements", "Notes" }, Captions(view.Diagram));
			Assert.Same(_docData.RootElement, view.DocData.RootElement);
		}

		[Fact]
		public void ADamagedFileIsRefusedWithItsMessagesInTheErrorList()
		{
			// Changing the version string makes the file unreadable. Opening then throws with the
			// domain model's CannotOpenDocument text, and the error list names the version that
			// was found.
			File.WriteAllText(_fileName, File.ReadAllText(_fileName).Replace("1.1.0.0", "2.0.0.0"));
			InvalidOperationException refused = Assert.Throws<InvalidOperationException>(() => Open());
			Assert.Equal(EditorConfigurationDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"), refused.Message);
			Assert.Contains(_host.ErrorList.Items, item => item.IsError && item.Text.Contains("2.0.0.0"));
		}

		[Fact]
		public void AnEditorFromTheToolboxGetsItsShape()
		{
			SingleDiagramDocView view = Open();
			DslEditor editor = (DslEditor)_host.DropToolboxItem(_docData);
			Assert.Contains(editor, ((DslDomain)_docData.RootElement).DslEditors);
			Assert.Equal(new[] { "Elements", "Notes", editor.Caption }, Captions(view.Diagram));
		}

		[Fact]
		public void ValidatingFromTheMenuFillsTheErrorList()
		{
			Open();
			// Cleared first so that only this validation's messages are checked.
			_host.ErrorList.Items.Clear();
			// The test expects validation of the sample to fail, with an error naming its tool
			// window bitmaps file.
			Assert.False(_host.ValidateFromMenu(_docData));
			Assert.Contains(_host.ErrorList.Items, item => item.IsError && item.Text.Contains("DslEditorsToolWindowBitmaps.bmp"));
		}

		[Fact]
		public void SavesModelAndDiagramAndOnNoKeepsTheFilesAsTheyWere()
		{
			Open();
			string original = File.ReadAllText(_fileName);
			_host.DropToolboxItem(_docData);

			// Answer is the host's reply to the save prompt. No makes SaveDocData return false,
			// leaves the model file unchanged and writes no diagram file.
			_host.Answer = DialogResult.No;
			Assert.False(_docData.SaveDocData(_fileName));
			Assert.NotNull(_host.Message);
			Assert.Equal(original, File.ReadAllText(_fileName));
			Assert.False(File.Exists(_fileName + ".diagram"));

			_host.Answer = DialogResult.Yes;
			Assert.True(_docData.SaveDocData(_fileName));
			Assert.True(File.Exists(_fileName + ".diagram"));
			// Disposing and reopening in a new Host reads only what reached disk, so three editors
			// and three shapes show that both files were saved.
			_docData.Dispose();
			Host reopened = new Host();
			SingleDiagramDocView view = (SingleDiagramDocView)reopened.Open(_fileName, out _docData);
			Assert.Equal(3, view.Diagram.NestedChildShapes.Count);
			Assert.Equal(3, ((DslDomain)_docData.RootElement).DslEditors.Count);
		}
	}
}
