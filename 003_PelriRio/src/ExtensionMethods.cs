using System;
using System.Reflection.Emit;

internal sealed class ExtensionMethods
{
    private DynamicMethod dynamicMethod;

    private Type delegateType;

    /// <summary>
    /// Binds the dynamic method to target as its first argument, giving a delegate of type delegateType.
    /// </summary>
    public Delegate CreateDelegate(object target)
    {
        return this.dynamicMethod.CreateDelegate(this.delegateType, target);
    }
}
