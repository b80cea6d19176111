using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace Syritia.Graphic
{
    /// <summary>
    /// The <see cref="IIecGraphicDataFactoryService"/> interface is the opposite facade of <see cref="IGraphicDataAccess"/> and
    /// provides methods for creation and serialization of graphical data.
    /// </summary>
    /// <completionlist cref="Syritia.Graphic.IIecGraphicDataFactoryService"/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IIecGraphicDataFactoryService
    {
        /// <summary>
        /// Read and Write handle the native format, and Import and Export handle the PLCopen format
        /// under the given namespace.
        /// </summary>
        IGraphicDataAccess Read(XmlReader reader, string language);

        void Write(IGraphicDataAccess data, XmlWriter writer);

        /// <summary>
        /// Converts a selection of objects to text and back, as for a clipboard.
        /// </summary>
        string Write(IEnumerable<IGraphicObject> graphicObjects);
        IEnumerable<IGraphicObject> Read(string text);

        /// <summary>
        /// Import scales coordinates by scalingX and scalingY while reading.
        /// </summary>
        IGraphicDataAccess Import(XmlReader reader, float scalingX, float scalingY, string language, string plcOpenNamespace);
        void Export(IGraphicDataAccess data, XmlWriter writer, string plcOpenNamespace);
    }
}
