/*
 * Holds a device's seven integer limits and type codes plus its assembly list. The TypeConverter
 * attribute sends text conversion through DeviceDescriptionTypeConverter.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.ComponentModel;

    using Syritia.Compiler;

    [TypeConverter(typeof(DeviceDescriptionTypeConverter))]
    public class DeviceDescription
    {
        private AssemblyInformationList assemblies = new AssemblyInformationList();

        public int MaxProgramSize { get; set; }

        public int MaxDataSize { get; set; }

        public int MaxRetainDataSize { get; set; }

        public int MaxApplicationImageSize { get; set; }

        public int MaxApplicationImageAdditionalFilesSize { get; set; }

        public int CpuType { get; set; }

        public int ProgrammingModel { get; set; }

        /// <summary>
        /// There is no setter: the list is created with the instance, and callers fill it in place,
        /// as the converter does with AddRange.
        /// </summary>
        public AssemblyInformationList Assemblies
        {
            get
            {
                return assemblies;
            }
        }
    }
}
