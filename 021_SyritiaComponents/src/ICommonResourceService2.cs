using System.Globalization;

namespace Syritia.Components
{
    /// <summary>
    /// Texts of the components' string resources, by key.
    /// </summary>
    public interface ICommonResourceService2
    {
        string GetString(string id);

        string GetString(string id, CultureInfo culture);
    }
}
