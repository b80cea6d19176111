using System.Drawing;
using System.Globalization;

namespace Syritia.Components
{
    /// <summary>
    /// Texts, icons and images of the components' resources, by id. An icon or image id may name
    /// its resource: "FunctionIcon@CommonResources.IconsAndImages". Texts without a culture are
    /// those of the current UI culture; icons and images are the same in every culture. Without a
    /// default or throwIfNotFound a missing resource gives null.
    /// </summary>
    public interface ICommonResourceService2
    {
        string GetString(string id);

        string GetString(string id, CultureInfo culture);

        string GetString(string id, string defaultValue);

        string GetString(string id, string defaultValue, CultureInfo culture);

        string GetString(string id, bool throwIfNotFound);

        string GetString(string id, bool throwIfNotFound, CultureInfo culture);

        Icon GetIcon(string id);

        Icon GetIcon(string id, CultureInfo culture);

        Icon GetIcon(string id, bool throwIfNotFound);

        Icon GetIcon(string id, bool throwIfNotFound, CultureInfo culture);

        /// <summary>
        /// The icon's image closest to a size.
        /// </summary>
        Icon GetIcon(string id, int width, int height);

        Icon GetIcon(string id, int width, int height, CultureInfo culture);

        Icon GetIcon(string id, int width, int height, bool throwIfNotFound);

        Icon GetIcon(string id, int width, int height, bool throwIfNotFound, CultureInfo culture);

        Image GetImage(string id);

        Image GetImage(string id, CultureInfo culture);

        Image GetImage(string id, bool throwIfNotFound);

        Image GetImage(string id, bool throwIfNotFound, CultureInfo culture);
    }
}
