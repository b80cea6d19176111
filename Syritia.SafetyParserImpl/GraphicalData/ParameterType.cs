/*
 * Pin direction; FormalParameterObject.Save writes the number, Input being 0.
 */
namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal enum ParameterType
    {
        Input = 0,
        Output,
        InOut
    }
}
