/*
 * XML-serializable configuration entry, with root element LanguageProviderFactory, that maps a
 * document type to the name of a component; both values are written as XML attributes.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Syritia.Components;

namespace Syritia.Graphic
{
    [XmlRoot("LanguageProviderFactory")]
    public class LanguageProviderFactoryConfiguration : SyritiaComponentConfigurationListItem
    {
        public LanguageProviderFactoryConfiguration()
        {
        }

        private string documentType = "";
        [XmlAttribute]
        [Description("The name document type.")]
        public string DocumentType
        {
            get { return documentType; }
            set { documentType = value; }
        }

        /// <summary>
        /// The TypeConverter is named by an assembly-qualified string instead of a type reference,
        /// so this assembly does not reference the design assembly at compile time.
        /// </summary>
        private string componentName = string.Empty;
        [TypeConverter("Syritia.Components.Design.SyritiaComponentNameConverter, Syritia.Components.Design")]
        [XmlAttribute]
        [Description("The name of the component that implements the factory.")]
        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        public override string ToString()
        {
		    // Shows the document type in lists, and falls back to the base text when it is null or
		    // empty.
		    return string.IsNullOrEmpty(documentType) ? base.ToString() : documentType;
        }
    }
}
