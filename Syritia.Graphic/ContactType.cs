/*
 * Tells whether a graphic contact element acts as a contact or as a coil.
 */
namespace Syritia.Graphic
{
    public enum ContactType
    {
        Contact = 0,
        Coil = 1
    }
}
