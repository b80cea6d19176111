/*
 * Checks several smaller library parts one at a time. These are reading and writing
 * DeviceDescription through its TypeDescriptor converter, the ordering and removal rules of
 * MultiDictionary, and stopping and disposing an Ethernet object that never ran. The last test
 * covers how the variable format attributes combine between a type and its base type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Syritia.Graphic;
using Syritia.ToolMediatorSupport;
using VariableFormatExtensions;
using Xunit;

namespace Syritia.Tests
{
    public class PartsTests
    {
        [Fact]
        public void DeviceDescriptionTextReadsIntoADescriptionAndBack()
        {
            var converter = TypeDescriptor.GetConverter(typeof(DeviceDescription));

            // Fields the text does not name stay -1, as MaxDataSize does here.
            var description = (DeviceDescription)converter.ConvertFromInvariantString("( MaxProgramSize := '1024', CpuType := '3' )");

            Assert.Equal(new[] { 1024, -1, 3 }, new[] { description.MaxProgramSize, description.MaxDataSize, description.CpuType });
            var text = converter.ConvertToInvariantString(description);
            // Writing names all eight fields in a fixed order, whatever order or subset the text
            // had. An empty assembly list is written as ''.
            Assert.Equal(
                "( MaxProgramSize := '1024', MaxDataSize := '-1', MaxRetainDataSize := '-1', MaxApplicationImageSize := '-1', MaxApplicationImageAdditionalFilesSize := '-1', CpuType := '3', ProgrammingModel := '-1', Assemblies := '' )",
                text);
            Assert.Equal(text, converter.ConvertToInvariantString(converter.ConvertFromInvariantString(text)));

            description.Assemblies.AddRange(new[] { "Iec61131Standard", "Iec61131Safety" });
            text = converter.ConvertToInvariantString(description);
            // Both assemblies survive the round trip, in their order.
            Assert.Equal(description.Assemblies, ((DeviceDescription)converter.ConvertFromInvariantString(text)).Assemblies);
            Assert.Equal(text, converter.ConvertToInvariantString(converter.ConvertFromInvariantString(text)));
        }

        [Fact]
        public void MultiDictionaryKeepsValuesInKeyOrderAndDropsEmptyKeys()
        {
            var dictionary = new MultiDictionary<int, string>();
            dictionary.Add(2, "b");
            dictionary.Add(1, "a");
            dictionary.Add(2, "c");
            // SingleValues lists keys in ascending order, and the values of one key in the order
            // they were added. Key 1 gives a, then key 2 gives b and c.
            Assert.Equal(new[] { "a", "b", "c" }, dictionary.SingleValues);

            Assert.True(dictionary.Remove(1, "a"));
            // Removing the last value of a key removes the key, so a second remove returns false.
            Assert.False(dictionary.ContainsKey(1));
            Assert.False(dictionary.Remove(1, "a"));
        }

        [Fact]
        public void EthernetStopsAndDisposesWhenNotRunning()
        {
            // The type is found by name and built through its non-public constructor. The test
            // passes if neither Stop call nor Dispose throws.
            var ethernet = (IDisposable)Activator.CreateInstance(Type.GetType("CEthernet, Syritia"), true);

            ethernet.GetType().GetMethod("Stop").Invoke(ethernet, null);
            ethernet.GetType().GetMethod("Stop").Invoke(ethernet, null);
            ethernet.Dispose();
        }

        [Fact]
        public void VariableFormatAttributesAreReadFromTheTypeAndItsSubtypes()
        {
            // Inherited attributes are included. Each kind appears once, so the derived type's
            // Group and Feedback replace the base's, while GroupName comes from the base.
            var formats = typeof(DerivedFormat).GetCustomAttributes(true);

            Assert.Equal(5, formats.OfType<GroupAttribute>().Single().GroupId);
            Assert.Equal("Pumps", formats.OfType<GroupNameAttribute>().Single().GroupName);
            Assert.True(formats.OfType<SafeAdrAttribute>().Single().IsSafety);
            Assert.False(formats.OfType<FeedbackAttribute>().Single().Feedback);
        }

        [Feedback(true)]
        [Group(3)]
        [GroupName("Pumps")]
        private class BaseFormat
        {
        }

        [Feedback(false)]
        [Group(5)]
        [SafeAdr(true)]
        private class DerivedFormat : BaseFormat
        {
        }
    }
}
