/*
 * Checks the design-time layer of the editor configuration model: which properties the property
 * grid lists, what the control and image browser editors return, and two ModelHelper utilities.
 * PropertyGridUser acts as both the type descriptor context and the editor service, so a UI type
 * editor that asks the context for IWindowsFormsEditorService gets this same object back. Its
 * ShowDialog records the offered list and selects Pick, so each test can see the choices and
 * control the outcome. PickingImageBrowserEditor replaces the file dialog in the same way. Stores,
 * domains and transactions come from the ConfigurationTests helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DslEditorPowerToy.ComponentModel.Design;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.DslDefinition;
using Xunit;

namespace DslEditorPowerToy.Languages.Tests
{
	/// <summary>
	/// An empty control in the test assembly, so the control browser has a known type to offer, and
	/// the exclusion attribute can hide it by this assembly's name.
	/// </summary>
	public class SampleEditorControl : UserControl
	{
	}

	/// <summary>
	/// Plays the property grid: the edited property, and a user who picks an entry of the dialog's list.
	/// </summary>
	internal class PropertyGridUser : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		/// <summary>
		/// The control browser test swaps this for a descriptor that carries an assembly exclusion
		/// attribute, and that changes which types are offered.
		/// </summary>
		public PropertyDescriptor PropertyDescriptor { get; set; }
		public string Pick;
		public List<string> Offered;
		public IContainer Container { get { return null; } }
		public object Instance { get { return null; } }
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
		/// <summary>
		/// Only the editor service resolves, to this object, so an editor's dialog call lands in
		/// ShowDialog below; every other service is null.
		/// </summary>
		public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
		public void CloseDropDown() { }
		public void DropDownControl(Control control) { }
		public DialogResult ShowDialog(Form dialog)
		{
			// Single() throws unless the dialog has exactly one ListBox among its direct child
			// controls.
			ListBox list = dialog.Controls.OfType<ListBox>().Single();
			Offered = list.Items.Cast<string>().ToList();
			list.SelectedItem = Pick;
			// A null Pick reports Cancel, which the tests expect to leave the edited value
			// unchanged.
			return null == Pick ? DialogResult.Cancel : DialogResult.OK;
		}
	}

	internal class PickingImageBrowserEditor : ImageBrowserEditor
	{
		public string Pick;
		/// <summary>
		/// Skips showing the file dialog: Pick is put in as the chosen file name, and a null Pick
		/// means the user cancelled.
		/// </summary>
		protected override DialogResult ShowDialog(OpenFileDialog dialog)
		{
			dialog.FileName = Pick;
			return null == Pick ? DialogResult.Cancel : DialogResult.OK;
		}
	}

	public class DesignTests
	{
		/// <summary>
		/// The names are sorted, so the assertions can compare fixed alphabetical arrays whatever
		/// order the descriptors come in.
		/// </summary>
		private static string[] Names(object element)
		{
			return TypeDescriptor.GetProperties(element).Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void PropertyGridShowsToolWindowPropertiesOnlyForToolWindows()
		{
			Store store = ConfigurationTests.NewStore();
			DslDomain domain = ConfigurationTests.NewDomain(store, 1);
			Assert.Equal(new[] { "HostingStyle", "NavigationStyle", "ToolWindowBitmapsFile", "ToolWindowTitle" }, Names(domain));
			Assert.Equal(new[] { "Active", "Caption", "ClassName", "EditorControl", "EditorId", "Icon" }, Names(domain.DslEditors.First()));
			// The store only accepts changes inside a transaction. After the switch to Designer,
			// both tool window properties drop out of the grid.
			ConfigurationTests.InTransaction(store, () => domain.HostingStyle = EditorHostStyle.Designer);
			Assert.Equal(new[] { "HostingStyle", "NavigationStyle" }, Names(domain));
		}

		[Fact]
		public void ControlBrowserReturnsTheChosenControlOutsideExcludedAssemblies()
		{
			Store store = ConfigurationTests.NewStore();
			DslEditor editor = ConfigurationTests.NewDomain(store, 1).DslEditors.First();
			PropertyDescriptor property = TypeDescriptor.GetProperties(editor)["EditorControl"];
			PropertyGridUser user = new PropertyGridUser { PropertyDescriptor = property, Pick = typeof(SampleEditorControl).FullName };
			ControlBrowserEditor browser = (ControlBrowserEditor)property.GetEditor(typeof(System.Drawing.Design.UITypeEditor));

			// EditValue returns the full name of the picked type. Form is not among the offered
			// types, although it is a Control.
			Assert.Equal(typeof(SampleEditorControl).FullName, browser.EditValue(user, user, editor.EditorControl));
			Assert.DoesNotContain(typeof(Form).FullName, user.Offered);
			user.Pick = null;
			Assert.Equal("old", browser.EditValue(user, user, "old"));
			// With a null provider, there is no editor service, so the value passed in comes back
			// as it is.
			Assert.Equal("old", browser.EditValue(user, null, "old"));

			// The exclusion list is separated by semicolons. Here it names an unknown "x" and this
			// test assembly, so SampleEditorControl disappears from the choices.
			user.PropertyDescriptor = TypeDescriptor.CreateProperty(typeof(DslEditor), property, new ClassBrowserAssemblyExclusionAttribute("x;" + typeof(SampleEditorControl).Assembly.GetName().Name));
			browser.EditValue(user, user, "old");
			Assert.DoesNotContain(typeof(SampleEditorControl).FullName, user.Offered);
		}

		[Fact]
		public void ImageBrowserReturnsTheChosenFile()
		{
			Store store = ConfigurationTests.NewStore();
			DslDomain domain = ConfigurationTests.NewDomain(store, 0);
			Assert.IsType<ImageBrowserEditor>(TypeDescriptor.GetProperties(domain)["ToolWindowBitmapsFile"].GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
			PickingImageBrowserEditor browser = new PickingImageBrowserEditor { Pick = "/images/strip.bmp" };
			// The context and provider can be null here, because the overridden ShowDialog needs
			// neither of them.
			Assert.Equal("/images/strip.bmp", browser.EditValue(null, null, "old.bmp"));
			browser.Pick = null;
			Assert.Equal("old.bmp", browser.EditValue(null, null, "old.bmp"));
		}

		[Fact]
		public void ModelHelperFindsRepresentedElementsAndFormatsDslInfo()
		{
			Store store = ConfigurationTests.NewStore();
			// The diagram rules must be on, so that adding the editor gives the diagram a nested
			// shape at index 0.
			EditorConfigurationDomainModel.EnableDiagramRules(store);
			DslDomain domain = ConfigurationTests.NewDomain(store, 0);
			EditorConfigurationDiagram diagram = ConfigurationTests.NewDiagram(store, domain);
			DslEditor editor = ConfigurationTests.InTransaction(store, () => { DslEditor added = new DslEditor(store); domain.DslEditors.Add(added); return added; });

			// The editor's shape maps to the editor, and the diagram maps to the domain. The
			// string and the null are skipped, and a model element passes through as itself.
			Assert.Equal(new ModelElement[] { editor, domain, editor }, ModelHelper.GetRepresentedElements(new object[] { diagram.NestedChildShapes[0], diagram, "text", null, editor }));
			Assert.Empty(ModelHelper.GetRepresentedElements(new object[0]));
			Dsl dsl = new Dsl { Name = "Flow", DisplayName = "Flow Chart" };
			// The placeholders match in any letter case: {dslname} takes Name ("Flow"), and both
			// display name spellings take "Flow Chart".
			Assert.Equal("Flow: Flow Chart, Flow Chart Details", ModelHelper.FormatDslInfo("{dslname}: {DslDisplayName}, {DSLDISPLAYNAME} Details", dsl));
		}
	}
}
