/*
 * Converts a DeviceDescription to and from a parenthesized text of name := 'value' pairs. Parsing
 * first splits the text into name/value tokens up to the Assemblies name. It then turns each of
 * the seven integer fields into an int, or -1 when the field is absent. Finally it hands
 * everything after Assemblies := to the AssemblyInformationList converter. Writing emits the same
 * seven fields in the same order, with Assemblies last, so the parser's pair loop stops there.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    using Syritia.Compiler;
    using Syritia.Devices;

    /// <summary>
    /// Provides a type conversion for an <see cref="DeviceDescription"/> type.
    /// </summary>
    public class DeviceDescriptionTypeConverter : BaseTypeConverter
    {
        /// <param name="serviceProvider">
        /// An <see cref="IServiceProvider"/> that provides a container for service objects.
        /// </param>
        /// <param name="text">
        /// A <see cref="string"/> to convert.
        /// </param>
        /// <returns>
        /// A <see cref="DeviceDescription"/> instance.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="text"/> parameter is <b>null</b>.
        /// </exception>
        protected override object ConvertFromStringCore(IServiceProvider serviceProvider, string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            DeviceDescription deviceDescription = null;
            Dictionary<string, string> attributeValues = new Dictionary<string, string>();
            // Every delimiter, including quotes and blanks, is dropped, so "( MaxProgramSize :=
            // '100', CpuType := '3', Assemblies := ... )" yields MaxProgramSize, 100, CpuType, 3,
            // Assemblies and so on. A value must therefore be one non-empty token: an empty ''
            // vanishes and shifts every later pair.
            string[] words = text.Split(new string[] { "(", ")", "'", ":=", ",", "\r", "\n", "\t", " " }, StringSplitOptions.RemoveEmptyEntries);
            // Tokens are read two at a time as name and value; in the example i takes 0, 2, then
            // 4, where Assemblies ends the loop. A trailing name with no value makes words[i + 1]
            // throw IndexOutOfRangeException.
            for (int i = 0; i < words.Length; i += 2)
            {
                string id = words[i];
                // Stopping here keeps the assembly list's own tokens out of the attribute map;
                // that part is parsed separately below.
                if (id == "Assemblies")
                {
                    break;
                }
                else
                {
                    // Indexer assignment, so a repeated name keeps its last value instead of
                    // throwing.
                    attributeValues[id] = words[i + 1];
                }
            }

            deviceDescription = new DeviceDescription();

            // All seven fields follow this pattern. Names match case-sensitively and unknown names
            // are ignored. A present value is parsed with the invariant culture, and a missing one
            // is stored as -1, unlike the default of 0 on a directly constructed instance. A
            // non-numeric value throws FormatException, and one outside the int range throws
            // OverflowException.
            if (attributeValues.ContainsKey("MaxProgramSize"))
            {
                deviceDescription.MaxProgramSize = int.Parse(attributeValues["MaxProgramSize"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.MaxProgramSize = -1;
            }

            if (attributeValues.ContainsKey("MaxDataSize"))
            {
                deviceDescription.MaxDataSize = int.Parse(attributeValues["MaxDataSize"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.MaxDataSize = -1;
            }

            if (attributeValues.ContainsKey("MaxRetainDataSize"))
            {
                deviceDescription.MaxRetainDataSize = int.Parse(attributeValues["MaxRetainDataSize"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.MaxRetainDataSize = -1;
            }

            if (attributeValues.ContainsKey("MaxApplicationImageSize"))
            {
                deviceDescription.MaxApplicationImageSize = int.Parse(attributeValues["MaxApplicationImageSize"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.MaxApplicationImageSize = -1;
            }

            if (attributeValues.ContainsKey("MaxApplicationImageAdditionalFilesSize"))
            {
                deviceDescription.MaxApplicationImageAdditionalFilesSize = int.Parse(attributeValues["MaxApplicationImageAdditionalFilesSize"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.MaxApplicationImageAdditionalFilesSize = -1;
            }

            if (attributeValues.ContainsKey("CpuType"))
            {
                deviceDescription.CpuType = int.Parse(attributeValues["CpuType"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.CpuType = -1;
            }

            if (attributeValues.ContainsKey("ProgrammingModel"))
            {
                deviceDescription.ProgrammingModel = int.Parse(attributeValues["ProgrammingModel"], CultureInfo.InvariantCulture);
            }
            else
            {
                deviceDescription.ProgrammingModel = -1;
            }

            // The raw text is searched again because splitting lost the list's layout; the first
            // ordinal occurrence is used. If Assemblies is absent, or has no := after it, the list
            // stays empty.
            int index = text.IndexOf("Assemblies", StringComparison.Ordinal);
            if (index != -1)
            {
                // 10 is the length of Assemblies and 2 the length of :=, so the converter receives
                // the rest of the text, such as " '...' )", including the quote and closing
                // parenthesis.
                string assemblies = text.Substring(index + 10);
                index = assemblies.IndexOf(":=", StringComparison.Ordinal);
                if (index != -1)
                {
                    assemblies = assemblies.Substring(index + 2);
                    TypeConverter assemblyInformationListConverter = TypeDescriptor.GetConverter(typeof(AssemblyInformationList));
                    // The result is appended to the list the new instance already owns.
                    deviceDescription.Assemblies.AddRange((AssemblyInformationList)assemblyInformationListConverter.ConvertFromInvariantString(assemblies));
                }
            }

            return deviceDescription;
        }

        /// <param name="serviceProvider">
        /// An <see cref="IServiceProvider"/> that provides a container for service objects.
        /// </param>
        /// <param name="value">
        /// The <see cref="object"/> instance to convert to a string. The application code is responsible to pass an object of the correct type.
        /// </param>
        /// <returns>
        /// A <see cref="string"/> with a textual representation of the <see cref="DeviceDescription"/> instance.
        /// </returns>
        /// <exception cref="InvalidCastException">
        /// The data type to convert is unknown.
        /// </exception>
        protected override string ConvertToStringCore(IServiceProvider serviceProvider, object value)
        {
            DeviceDescription attributes = (DeviceDescription)value;
            TypeConverter assemblyInformationListConverter = TypeDescriptor.GetConverter(typeof(AssemblyInformationList));
            // The service provider is cast to ITypeDescriptorContext, so callers must pass one or
            // null; any other provider makes the cast throw.
            string assemblies = assemblyInformationListConverter.ConvertToInvariantString((ITypeDescriptorContext)serviceProvider, attributes.Assemblies);
            // The field order matches the parser, with Assemblies last. Fields parsed as absent
            // are written back as '-1'.
            return string.Format(CultureInfo.InvariantCulture, "( MaxProgramSize := '{0}', MaxDataSize := '{1}', MaxRetainDataSize := '{2}', MaxApplicationImageSize := '{3}', MaxApplicationImageAdditionalFilesSize := '{4}', CpuType := '{5}', ProgrammingModel := '{6}', Assemblies := '{7}' )",
                                                                  attributes.MaxProgramSize,
                                                                  attributes.MaxDataSize,
                                                                  attributes.MaxRetainDataSize,
                                                                  attributes.MaxApplicationImageSize,
                                                                  attributes.MaxApplicationImageAdditionalFilesSize,
                                                                  attributes.CpuType,
                                                                  attributes.ProgrammingModel,
                                                                  assemblies);
        }
    }
}
