using System;
using System.ComponentModel;
using DslEditorPowerToy.VisualStudio;
using EnvDTE;

namespace DslEditorPowerToy.Recipes.Converters
{
    /// <summary>
    /// A <see cref="string"/> specific <see cref="TypeConverter"/>
    /// </summary>
    public class ProjectItemExistsConverter : StringConverterBase
    {
        string _projectArgumentName = string.Empty;
        /// <summary>
        /// Any unless Configure sets ItemType. The attribute is parsed ignoring case, and an
        /// unknown name makes Enum.Parse throw.
        /// </summary>
        DteHelper.ProjectItemType _itemType = DteHelper.ProjectItemType.Any;

        /// <summary>
        /// Initializes a new <see cref="ProjectItemExistsConverter"/> instance.
        /// </summary>
        public ProjectItemExistsConverter()
        {
            // Do nothing
        }

        /// <summary>
        /// Configures a Guidance Automation Menu Command.
        /// </summary>
        /// <param name="attributes">Additional configuration data</param>
        public override void Configure(System.Collections.Specialized.StringDictionary attributes)
        {
            // ProjectArgument is required; a missing one throws ArgumentNullException naming it.
            if (!attributes.ContainsKey("ProjectArgument"))
                throw new ArgumentNullException("ProjectArgument");
            _projectArgumentName = attributes["ProjectArgument"];

            if (attributes.ContainsKey("ItemType"))
                _itemType = (DteHelper.ProjectItemType)Enum.Parse(typeof(DteHelper.ProjectItemType), attributes["ItemType"], true);
        }

        /// <summary>
        /// Verifies that the specified value is valid.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> used to retrieved other values</param>
        /// <param name="value">The value to verify</param>
        /// <returns>True if valid, false otherwise</returns>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            if (value is string)
            {
                // A project argument that is missing or not yet set makes every string invalid.
                Project project = (Project)GetArgumentValue(context, _projectArgumentName);
                if (null == project)
                    return false;

                // The string is valid only if an item with that name and type exists in the
                // project.
                ProjectItem item = DteHelper.FindProjectItemByName(project, (string)value, _itemType);

                return (null != item);
            }
            else
                return base.IsValid(context, value);
        }
    }
}
