// Stand-in: the engineering program's native utility library (UtlCLib), of which the build task
// of Syritia.SafetyParserImpl reads application properties. The properties are the host's: the appSettings of
// the running program's configuration file, keyed by property number.
using System.Configuration;
using System.Text;

namespace Syritia.UtlCLibServiceProvider
{
    public class UtlCLibService
    {
        public static readonly UtlCLibService Instance = new UtlCLibService();

        /// <summary>
        /// Writes the value of an application property; false when the property is not set.
        /// </summary>
        public bool GetApplicationProperty(uint id, StringBuilder value)
        {
            var text = ConfigurationManager.AppSettings[id.ToString(System.Globalization.CultureInfo.InvariantCulture)];
            if (text == null)
            {
                return false;
            }

            value.Append(text);
            return true;
        }
    }
}
