// Stand-in for the DSL modeling SDK's SingleDiagramDocView: a document view showing one diagram.
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>
	/// Holds one settable diagram; toolbox tab, item count and context menu default to null or
	/// zero.
	/// </summary>
	public abstract class SingleDiagramDocView : ModelingDocView
	{
		private Diagram _diagram;

		protected SingleDiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		public Diagram Diagram
		{
			get { return _diagram; }
			set { _diagram = value; }
		}

		public IHelpService SelectionHelpService
		{
			get { return GetService(typeof(IHelpService)) as IHelpService; }
		}

		protected virtual string DefaultToolboxTabName
		{
			get { return null; }
		}

		protected virtual int DefaultToolboxTabToolboxItemsCount
		{
			get { return 0; }
		}

		protected virtual CommandID ContextMenuId
		{
			get { return null; }
		}
	}
}
