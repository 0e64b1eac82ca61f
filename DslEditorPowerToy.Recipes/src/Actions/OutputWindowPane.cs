using System;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// The Output window pane a <see cref="WriteTraceAction"/> writes to: none, the General pane,
    /// or a pane named after the guidance package.
    /// </summary>
    public enum OutputWindowPane
    {
        None,
        General,
        Package
    }
}
