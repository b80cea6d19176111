/// <summary>
/// The kind of a dropped POU.
/// </summary>
internal enum PouType
{
    Undefined,
    Function,
    FunctionBlock
}
