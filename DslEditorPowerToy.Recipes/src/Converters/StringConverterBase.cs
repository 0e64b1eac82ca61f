using System;
using System.ComponentModel;
using System.Globalization;

namespace DslEditorPowerToy.Recipes.Converters
{
    /// <summary>
    /// A base class for all string specific converters.
    /// </summary>
    public abstract class StringConverterBase : ConverterBase
    {
        /// <summary>
        /// String conversion is delegated to a StringConverter, so derived classes only add
        /// validation through IsValid.
        /// </summary>
        StringConverter _converter = null;

        /// <summary>
        /// Initializes a new <see cref="StringConverterBase"/> instance.
        /// </summary>
        protected StringConverterBase()
            : base()
        {
            _converter = new StringConverter();
        }

        /// <summary>
        /// Gets a value indicating whether this converter can
        /// convert an object in the given source type to a string using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context</param>
        /// <param name="sourceType">A <see cref="Type"/> that represents the type you want to convert from</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Follows StringConverter, which accepts only string as a source type.
            return _converter.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context</param>
        /// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="Object"/> to convert</param>
        /// <returns>An <see cref="Object"/> that represents the converted value</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Passes the value through StringConverter; derived converters validate it in IsValid,
            // not here.
            return _converter.ConvertFrom(context, culture, value);
        }
    }
}
