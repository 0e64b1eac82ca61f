using System;

namespace DslEditorPowerToy.Controls
{
	/// <summary>
	/// Monitors the change on the selection using the nominated source
	/// </summary>
	public interface IMonitorSelection
	{
		/// <summary>
		/// Notifies the monitoring that the selection has change
		/// </summary>
		/// <param name="selectionProvider">The selection provider changed</param>
		/// <param name="source">The cange source (such as Environment or Diagram)</param>
		void NotifySelectionChanged(ISelectionProvider selectionProvider, SelectionChangeSource source);
	}

	/// <summary>
	/// Defines the change source
	/// </summary>
	[Flags]
	public enum SelectionChangeSource
	{
		/// <summary>
		/// Each source takes its own bit so the values can be combined. Callers should test a bit,
		/// not compare for equality, because Any holds both bits.
		/// </summary>
		Diagram		= 0x0001,
		Environment	= 0x0002,
		Any			= Diagram|Environment
	}
}
