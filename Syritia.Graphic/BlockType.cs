/*
 * Lists the two kinds a graphic function block reports through its BlockType property.
 */
namespace Syritia.Graphic
{
    public enum BlockType
    {
        FunctionBlock = 0,
        Function = 1
    }
}
