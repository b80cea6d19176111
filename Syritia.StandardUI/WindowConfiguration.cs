using System.Xml.Serialization;
using Syritia.Components;

namespace Syritia.StandardUI
{
    /// <summary>
    /// A window of the main window: a control bar by Name (configuration key
    /// "StandardUI.ControlBars") or an editor by DocumentType ("StandardUI.Editors"), whose
    /// control is created from Type; Caption is a resource key.
    /// </summary>
    [XmlRoot("Window")]
    public class WindowConfiguration : SyritiaComponentConfigurationListItem
    {
        [SyritiaConfigurationKey]
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string DocumentType { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Caption { get; set; }
    }
}
