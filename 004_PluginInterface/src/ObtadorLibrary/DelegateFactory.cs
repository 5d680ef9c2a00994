/*
 * Binds the stored dynamic method to a target object and returns it as a delegate of the stored
 * type.
 */
using System;
using System.Reflection.Emit;

namespace ObtadorLibrary
{
    sealed class DelegateFactory
    {
        DynamicMethod _dynamicMethod;
        Type _delegateType;

        public Delegate CreateDelegate(object target)
        {
            return _dynamicMethod.CreateDelegate(_delegateType, target);
        }
    }
}
