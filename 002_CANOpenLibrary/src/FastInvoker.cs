using System;
using System.Reflection.Emit;

namespace CANOpenLibrary
{
    /// <summary>
    /// Implements a FastInvoker via create a DynamicMethod to then serve the delegate back to you.
    /// </summary>
    internal sealed class FastInvoker
    {
        DynamicMethod _method;
        Type type;
        public Delegate GetFastInvoker(object target)
        {
            // Binds the dynamic method to the given target object, producing a delegate of the
            // stored type. Throws if _method or type has not been set.
            return _method.CreateDelegate(type, target);
        }
        
        
    }
}
