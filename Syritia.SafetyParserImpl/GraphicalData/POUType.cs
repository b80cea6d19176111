/*
 * Kind of called unit; FunctionBlockObject.Save writes it as a number.
 */
namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal enum POUType
    {
        FunctionBlock = 0,
        Function = 1,
    }    
}
