using System;
using System.Globalization;

namespace Syritia.Online
{
    /// <summary>
    /// The online context of an editor; it tells the editor's values apart by instance path.
    /// </summary>
    public interface IOnlineContext
    {
    }

    /// <summary>
    /// What is known of an online item: its IEC data type, e.g. "SAFEBOOL".
    /// </summary>
    public class OnlineItemDescriptor
    {
        public string DataType { get; set; }
    }

    /// <summary>
    /// Converts online values to and from text.
    /// </summary>
    public interface IValueConversionService
    {
        object FromEUString(string value, OnlineItemDescriptor onlineItemDescriptor);

        object FromString(string value, OnlineItemDescriptor onlineItemDescriptor);

        string ToEUString(object value, OnlineItemDescriptor onlineItemDescriptor);

        string ToString(object value, OnlineItemDescriptor onlineItemDescriptor);
    }

    /// <summary>
    /// IEC literals of the elementary types: "TRUE", "5", "1.5", typed as "SAFEBOOL#TRUE". Safe
    /// types convert as their plain type; edit texts of safe types are typed literals.
    /// </summary>
    public class ValueConversionService : IValueConversionService
    {
        public object FromEUString(string value, OnlineItemDescriptor onlineItemDescriptor)
        {
            return this.FromString(value, onlineItemDescriptor);
        }

        /// <exception cref="NotSupportedException">The text is no literal of the type.</exception>
        public object FromString(string value, OnlineItemDescriptor onlineItemDescriptor)
        {
            var text = value.Substring(value.IndexOf('#') + 1).Trim();
            var type = onlineItemDescriptor.DataType.Replace("SAFE", string.Empty);
            if (type == "BOOL" && (text == "TRUE" || text == "1" || text == "FALSE" || text == "0"))
            {
                return text == "TRUE" || text == "1";
            }

            long integer;
            if (type.EndsWith("INT", StringComparison.Ordinal) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
            {
                return integer;
            }

            double real;
            if (type.EndsWith("REAL", StringComparison.Ordinal) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            {
                return real;
            }

            throw new NotSupportedException("'" + value + "' is no literal of " + onlineItemDescriptor.DataType + ".");
        }

        public string ToEUString(object value, OnlineItemDescriptor onlineItemDescriptor)
        {
            return value is bool ? ((bool)value ? "TRUE" : "FALSE") : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public string ToString(object value, OnlineItemDescriptor onlineItemDescriptor)
        {
            var text = this.ToEUString(value, onlineItemDescriptor);
            return onlineItemDescriptor.DataType.Contains("SAFE") ? onlineItemDescriptor.DataType + "#" + text : text;
        }
    }
}
