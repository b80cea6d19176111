/*
 * Storage behaviour of a contact or parameter: none, set or reset.
 */
namespace Syritia.Graphic
{
    public enum StorageModifier
    {
        None = 0,
        Set = 1,
        Reset = 2
    }
}
