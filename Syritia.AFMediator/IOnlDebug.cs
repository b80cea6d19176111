using System;

/// <summary>
/// The engineering program's native online debugger of a view, seen as the table of its entries
/// (addresses of static methods); the debugger fills them when it creates the object it advises to
/// the view's mediator. Mono cannot load function pointer fields, so they are held as IntPtr.
/// </summary>
public unsafe struct IOnlDebug
{
    public IntPtr CreateVariableGroupEntry;

    public IntPtr ReadVariablesEntry;

    public IntPtr WriteVariablesEntry;

    /// <summary>
    /// Makes the named variables the group whose changes the debugger reports to the view.
    /// </summary>
    public void CreateVariableGroup(string[] variables)
    {
        ((delegate*<string[], void>)this.CreateVariableGroupEntry)(variables);
    }

    /// <summary>
    /// The PLC's values of the named variables, null for a variable it does not have.
    /// </summary>
    public object[] ReadVariables(string[] variables)
    {
        return ((delegate*<string[], object[]>)this.ReadVariablesEntry)(variables);
    }

    /// <summary>
    /// Writes each value to the PLC variable of the same index.
    /// </summary>
    public void WriteVariables(string[] variables, object[] values)
    {
        ((delegate*<string[], object[], void>)this.WriteVariablesEntry)(variables, values);
    }
}
