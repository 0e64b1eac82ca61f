using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace DslEditorPowerToy.Languages
{
	public static partial class ModelHelper {
		/// <summary>
		/// Returns the model element that the given diagram shape stands for, or the
		/// given model element itself; null for anything else.
		/// </summary>
		/// <param name="shapeOrElement">the shape or element to process</param>
		/// <returns>the underlying element</returns>
		public static ModelElement GetRepresentedElement( object shapeOrElement ) {
			PresentationElement shape = shapeOrElement as PresentationElement;
			if ( null != shape )
				return shape.Subject;
			return shapeOrElement as ModelElement;
		}
	}
}
