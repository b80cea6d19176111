/*
 * Connection side codes for text elements; TextObject.Save writes the number.
 */
namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal enum ConnectionType
    {
        None = 0,
        Left = 3,
        Label = 4,
        Right = 5,
        LeftRight = 6
    }
}
