/*
 * Subclasses the Recipe Framework's ManifestInstaller without adding behaviour of its own.
 */
using System.ComponentModel;
using Microsoft.Practices.RecipeFramework;

namespace DslEditorPowerToy.Recipes.Configuration.Installers
{
    /// <summary>
    /// Keeps this component out of designer toolboxes.
    /// </summary>
    [ToolboxItem(false)]
    public class RecipeInstallerClass : ManifestInstaller
    {
        public RecipeInstallerClass()
            : base()
        {
        }


    }
}
