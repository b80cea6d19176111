/// <summary>
/// A function block instance, ordered by its name.
/// </summary>
internal class FunctionBlockInstanceData
{
    public string InstanceName { get; set; }
}
