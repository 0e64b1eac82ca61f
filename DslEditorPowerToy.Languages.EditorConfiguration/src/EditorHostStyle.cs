/*
 * Enumerates the two editor hosting styles: a tool window or a designer.
 */
using Microsoft.VisualStudio.Modeling;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	public enum EditorHostStyle
	{
		ToolWindow,
		Designer
	}
}
