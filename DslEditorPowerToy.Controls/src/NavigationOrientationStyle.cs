using System;

namespace DslEditorPowerToy.Controls
{
	/// <summary>
	/// Specifies the style of the navigation user interface.
	/// </summary>
	[CLSCompliant(true)]

    public enum NavigationOrientationStyle
    {
        /// <summary>
        /// Indicates that scroll buttons will be arranged horizontally.
        /// </summary>
        HorizontalList,
        /// <summary>
        /// A tab like arrangement along the top of the scroll pane.
        /// </summary>
        HorizontalTabsTop,
        /// <summary>
        /// A tab like arrangement along the bottom of the scroll pane.
        /// </summary>
        HorizontalTabsBottom,
        /// <summary>
        /// Indicates that scroll buttons will be arranged vertically.
        /// </summary>
        Vertical
    }
}
