/*
 * Base for TypeConverters between a type and its text. The overrides report string as convertible
 * in both directions and route string conversions to two abstract methods, and any other type
 * falls back to TypeConverter's own handling. Subclasses such as AssemblyInformationListConverter
 * implement only ConvertFromStringCore and ConvertToStringCore.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Syritia.Compiler
{
    /// <summary>
    /// A converter between a type and its text; subclasses convert the text alone.
    /// </summary>
    public abstract class BaseTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            // The as-cast gives null for a non-string and for a null value, so both go to the base
            // ConvertFrom, which throws NotSupportedException for them.
            return text != null ? this.ConvertFromStringCore(context, text) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The ITypeDescriptorContext is handed on as the IServiceProvider it extends; it can
            // be null, for example when the call comes through ConvertToString without a context.
            return destinationType == typeof(string) ? this.ConvertToStringCore(context, value) : base.ConvertTo(context, culture, value, destinationType);
        }

        protected abstract object ConvertFromStringCore(IServiceProvider serviceProvider, string text);

        protected abstract string ConvertToStringCore(IServiceProvider serviceProvider, object value);
    }
}
