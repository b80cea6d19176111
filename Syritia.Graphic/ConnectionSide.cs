/*
 * Names the side of a connection: none, the incoming side or the outgoing side.
 */
namespace Syritia.Graphic
{
    public enum ConnectionSide
    {
        None = 0,
        In = 1,
        Out = 2
    }
}
