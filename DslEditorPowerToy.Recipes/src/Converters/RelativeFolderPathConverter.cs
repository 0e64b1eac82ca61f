using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DslEditorPowerToy.Recipes.Converters
{
    /// <summary>
    /// A <see cref="string"/> <see cref="TypeConverter"/> to be used on 
    /// properties which must have a relative path form.
    /// </summary>
    public class RelativeFolderPathConverter : StringConverterBase
    {
        /// <summary>
        /// One or more segments of letters, digits or underscores joined by single backslashes. For
        /// example "Models\Generated" matches, while "\Models", "Models\" and "..\Models" do not.
        /// </summary>
        Regex _expression = new Regex(@"^([a-zA-Z0-9_]+)(\\[a-zA-Z0-9_]+)*$");

        /// <summary>
        /// Initializes a new <see cref="RelativeFolderPathConverter"/> instance.
        /// </summary>
        public RelativeFolderPathConverter()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// Checks if the proper value is provided.
        /// </summary>
        /// <param name="context">Type decriptor</param>
        /// <param name="value">Value instance</param>
        /// <returns>True if the string is valid, False otherwise</returns>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // The value has to be a string and not null
            if (value is string)
            {
                // Return true if empty
                if (0 == ((string)value).Length)
                    return true;

                // Apply regular expression
                return _expression.IsMatch((string)value);
            }
            else
            {
                // Values that are not strings, including null, fall back to the default
                // TypeConverter validation.
                return base.IsValid(context, value);
            }
        }
    }
}
