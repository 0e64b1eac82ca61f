using System.Collections;

namespace DslEditorPowerToy.Controls
{
	/// <summary>
	/// Defines an interface to be implemented by selectable items
	/// </summary>
	public interface ISelectionProvider
	{
		/// <summary>
		/// Gets the collection of selected components
		/// </summary>
		/// <returns>Null if only one component is selected</returns>
		ICollection GetSelectedComponents();

		/// <summary>
		/// Gets the first selected component (or the only selected item)
		/// </summary>
		object PrimarySelection{ get;}

		/// <summary>
		/// Gets the count of selected items (none = 0, single =1, multiple>1)
		/// </summary>
		int SelectionCount{ get;}
	}
}
