/*
 * A ladder contact or coil with negation, edge detection and a set/reset storage modifier.
 */
namespace Syritia.Graphic
{
    public interface IGraphicContact : IGraphicObject
    {
        bool Negated { get; }
        Edge Edge { get; }
        StorageModifier StorageModifier { get; }
        ContactType ContactType { get; }
    }
}
