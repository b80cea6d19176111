/*
 * Kinds of text element; TextObject.Save writes each value as a number.
 */
namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal enum TextType
    {
        Variable = 4,
        LoopVariable = 5,
        LoopJump = 8,
        Jump = 9,
        Label = 10,
        Return = 11
    }
}
