namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using System.ComponentModel.Design;
    using System.Diagnostics;
	
	/// <summary>
	/// The <see cref="EditorConfigurationDocView"/> class implements the Document View for the
	/// Editor Configuration designer. If you need to augment the commands,
	/// the recommmended technique is to derive from this class in your custome domain folder.
	/// </summary>
	internal abstract class EditorConfigurationDocViewBase : SingleDiagramDocView
	{
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="docData">Associated document data</param>
		/// <param name="serviceProvider">VSPackage 
		/// to associate with the new document.</param>
		protected EditorConfigurationDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		/// <summary>
		/// Load the docview.
		/// </summary>
		/// <returns>True if the load is successful.</returns>
		protected override bool LoadView()
		{
			base.LoadView();
			// if the root is null at this point then that means that there was an error
			// on load (e.g. the model didn't load). VS will report errors through its own
			// UI, and returning false makes sure the view is not shown.

			Debug.Assert(DocData.RootElement != null);
            
            // A null root means the load failed; returning false stops the view from being shown.
            if(DocData.RootElement == null)
            {
                return false;
            }

			System.Collections.ObjectModel.ReadOnlyCollection<EditorConfigurationDiagram> diagrams = DocData.Store.ElementDirectory.FindElements<EditorConfigurationDiagram>();
			if (diagrams.Count > 0)
			{
				// More than one diagram is tolerated in release builds; the first one found is
				// used.
				Debug.Assert(diagrams.Count == 1, "Found more than one diagram, using the first one found.");

				// Get the diagram
				this.Diagram = diagrams[0];
			}
            else
            {
                // A model with no diagram cannot be shown in this single-diagram view.
                return false;
            }

            return true;

		}

	
		/// <summary>
		/// Toolbox Helper DefaultToolboxTabName
		/// </summary>
		protected override string DefaultToolboxTabName
		{
			get
			{
				return EditorConfigurationToolboxHelperBase.DefaultToolboxTabName;
			}
		}


		/// <summary>
		/// The default number of items to add toolbox helper
		/// </summary>
		protected override int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
				return EditorConfigurationToolboxHelperBase.DefaultToolboxTabToolboxItemsCount;
			}
		}

		/// <summary>
		/// The context menu id to be shown
		/// </summary>
		protected override CommandID ContextMenuId
		{
			get { return Constants.EditorConfigurationDiagramMenu; }
		}

		#region Help

		/// <summary>
		/// Implements help keyword generation.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);

			if (EditorConfigurationHelpKeywordHelper.Instance != null)
			{
				// A selected shape can be both a model element and a presentation element, so both
				// keywords are collected.
				ModelElement modelElement = this.PrimarySelection as ModelElement;
				if (modelElement != null)
				{
					string helpKeyword = EditorConfigurationHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);

					// Try to handle the case when a presentation element is selected,
					// but it isn't linked with the model element.
					PresentationElement shape = this.PrimarySelection as PresentationElement;
					if (shape != null)
					{
						modelElement = shape.ModelElement;
						if(modelElement != null)
						{
							string elementHelpKeyword = EditorConfigurationHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
							// The shape's own keyword wins as the F1 keyword; the keyword of the
							// underlying element is added only as a general keyword.
							if(string.IsNullOrEmpty(helpKeyword))
							{
								helpKeyword = elementHelpKeyword;
							}
							else if(!string.IsNullOrEmpty(elementHelpKeyword) && this.SelectionHelpService != null)
							{
								this.SelectionHelpService.AddContextAttribute(string.Empty, elementHelpKeyword, HelpKeywordType.GeneralKeyword);
							}
						}
					}

					// An empty keyword is never added to the help context.
					if(!string.IsNullOrEmpty(helpKeyword) && this.SelectionHelpService != null)
					{
						this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, HelpKeywordType.F1Keyword);
					}
				}

			}
		}

		#endregion

	}

	/// <summary>
	/// This is the concrete type that can have user customizations.
	/// </summary>
	internal class EditorConfigurationDocView : EditorConfigurationDocViewBase
	{
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="docData">Associated document data</param>
		/// <param name="serviceProvider">VSPackage 
		/// to associate with the new document.</param>
		public EditorConfigurationDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}
	}
}
