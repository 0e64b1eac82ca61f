using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;

namespace DesignerHost
{
	/// <summary>
	/// Plays Visual Studio's part for the Editor Configuration designer: it offers an error list and
	/// answers message boxes, loads the designer's package and opens files through its editor
	/// factory.
	/// </summary>
	public class Host : IUIService
	{
		public readonly ServiceContainer Services = new ServiceContainer();
		public readonly ErrorList ErrorList = new ErrorList();
		public readonly EditorConfigurationPackage Package = new EditorConfigurationPackage();
		/// <summary>The answer to the next message box, and the text it showed.</summary>
		public DialogResult Answer = DialogResult.Yes;
		public string Message;

		public Host()
		{
			Services.AddService(typeof(ErrorList), ErrorList);
			Services.AddService(typeof(IUIService), this);
			Package.SetSite(Services);
		}

		public ModelingDocView Open(string fileName, out ModelingDocData docData)
		{
			return Package.EditorFactories[0].CreateEditorInstance(fileName, out docData);
		}

		/// <summary>
		/// Drops the designer's toolbox item onto the document's root element, as a drag from the
		/// toolbox onto the diagram does.
		/// </summary>
		public ModelElement DropToolboxItem(ModelingDocData docData)
		{
			using (Transaction transaction = docData.Store.TransactionManager.BeginTransaction("Drop"))
			{
				ModelElement element = ElementMerge.Merge(docData.RootElement, Package.ToolboxItems[0].Prototype);
				transaction.Commit();
				return element;
			}
		}

		/// <summary>
		/// The designer's Validate menu command: the document's validation controller run for Menu.
		/// </summary>
		public bool ValidateFromMenu(ModelingDocData docData)
		{
			ValidationController controller = (ValidationController)docData.GetType().GetProperty("ValidationController").GetValue(docData, null);
			return controller.Validate(docData.Store, ValidationCategories.Menu);
		}

		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
		{
			Message = message;
			return Answer;
		}

		public IDictionary Styles { get { throw new NotImplementedException(); } }
		public bool CanShowComponentEditor(object component) { throw new NotImplementedException(); }
		public IWin32Window GetDialogOwnerWindow() { throw new NotImplementedException(); }
		public void SetUIDirty() { throw new NotImplementedException(); }
		public bool ShowComponentEditor(object component, IWin32Window parent) { throw new NotImplementedException(); }
		public DialogResult ShowDialog(Form form) { throw new NotImplementedException(); }
		public void ShowError(string message) { throw new NotImplementedException(); }
		public void ShowError(Exception ex) { throw new NotImplementedException(); }
		public void ShowError(Exception ex, string message) { throw new NotImplementedException(); }
		public void ShowMessage(string message) { throw new NotImplementedException(); }
		public void ShowMessage(string message, string caption) { throw new NotImplementedException(); }
		public bool ShowToolWindow(Guid toolWindow) { throw new NotImplementedException(); }
	}
}
