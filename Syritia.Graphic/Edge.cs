/*
 * Edge detection setting of a contact or parameter: none, rising or falling.
 */
namespace Syritia.Graphic
{
    public enum Edge
    {
        None = 0,
        Rising = 1,
        Falling = 2
    }
}
