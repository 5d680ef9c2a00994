using System;
using System.Reflection.Emit;

internal sealed class ExtensionMethods
{
    private DynamicMethod JITtingMETHOD;

    private Type BURST;

    /// <summary>
    /// Binds the dynamic method to jIT as its first argument, giving a delegate of type BURST.
    /// </summary>
    public Delegate JITs(object jIT)
    {
        Delegate @object = this.JITtingMETHOD.CreateDelegate(this.BURST, jIT);
        return @object;
    }
}
