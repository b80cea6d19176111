using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Syritia.Compiler
{
    /// <summary>
    /// The assemblies of a device, by display name; as text they are separated by ';'. A device
    /// description's text hands over its rest from the quoted list on: " 'a;b' )".
    /// </summary>
    [TypeConverter(typeof(AssemblyInformationListConverter))]
    public class AssemblyInformationList : List<string>
    {
    }

    public class AssemblyInformationListConverter : BaseTypeConverter
    {
        protected override object ConvertFromStringCore(IServiceProvider serviceProvider, string text)
        {
            var list = new AssemblyInformationList();
            list.AddRange(text.Trim().TrimEnd(')').Trim().Trim('\'').Split(';').Select(s => s.Trim()).Where(s => s.Length > 0));
            return list;
        }

        protected override string ConvertToStringCore(IServiceProvider serviceProvider, object value)
        {
            return string.Join(";", (AssemblyInformationList)value);
        }
    }
}
