namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;

	/// <summary>
	/// The package of the Editor Configuration designer: it registers the designer's editor
	/// factory and its toolbox items with the host.
	/// </summary>
	public sealed class EditorConfigurationPackage : ModelingPackage
	{
		protected override void Initialize()
		{
			base.Initialize();
			RegisterEditorFactory(new EditorConfigurationEditorFactory(this));
			foreach (ModelingToolboxItem item in new EditorConfigurationToolboxHelper(this).CreateToolboxItems())
				AddToolboxItem(item);
		}
	}

	/// <summary>
	/// Creates the document data and the view of an editor configuration file.
	/// </summary>
	internal sealed class EditorConfigurationEditorFactory : ModelingEditorFactory
	{
		internal static readonly Guid Id = new Guid("5C1A8F2E-7D3B-4E69-9A0C-2B8F4D6E1A37");

		public EditorConfigurationEditorFactory(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		protected override ModelingDocData CreateDocData(string fileName)
		{
			return new EditorConfigurationDocData(ServiceProvider, Id);
		}

		protected override ModelingDocView CreateDocView(ModelingDocData docData)
		{
			return new EditorConfigurationDocView(docData, ServiceProvider);
		}
	}

	/// <summary>
	/// The command identifiers of the designer.
	/// </summary>
	internal static class Constants
	{
		private static readonly Guid CommandSetId = new Guid("8E2D4B61-3F0A-4C7E-B5D9-6A1F3C8E2B04");

		/// <summary>
		/// The context menu of the diagram.
		/// </summary>
		public static readonly CommandID EditorConfigurationDiagramMenu = new CommandID(CommandSetId, 0x10000);
	}

	/// <summary>
	/// The designer's explorer tool window, which the validation controller names as the place
	/// that shows the elements of its messages.
	/// </summary>
	internal sealed class EditorConfigurationExplorerToolWindow
	{
	}
}
