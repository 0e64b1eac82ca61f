using System;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// Which matching lines a <see cref="RemoveLineFromTextFileAction"/> removes: every one,
    /// the first or the last.
    /// </summary>
    public enum AppendOccurance
    {
        Any,
        First,
        Last
    }
}
