/*
 * Direction of a function block parameter: none, input, output or in-out.
 */
namespace Syritia.Graphic
{
    public enum IOType
    {
        None = 0,
        Input = 1,
        Output = 2,
        InOut = 3
    }
}
