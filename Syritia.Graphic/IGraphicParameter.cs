/*
 * A pin of a function block, with its order among the block's parameters, direction, negation,
 * edge and storage modifier.
 */
namespace Syritia.Graphic
{
    public interface IGraphicParameter : IGraphicObject
    {
        int Order { get; }
        bool Negated { get; }
        Edge Edge { get; }
        StorageModifier StorageModifier { get; }
        IOType IOType { get; }
        IGraphicFunctionBlock FunctionBlock { get; }
        bool NameVisible { get; }
    }
}
