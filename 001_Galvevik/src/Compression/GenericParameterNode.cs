/*
 * A type node that stands for a generic parameter by its position. It takes the parameterless
 * constructor chain, so its name is an empty string. IsGenericParameter is true and Kind stays at
 * the default 0.
 */
using System.Diagnostics;

namespace Compression
{
    internal sealed class GenericParameterNode : TypeNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int position;

        public int GetPosition()
        {
            return this.position;
        }

        public void SetPosition(int position)
        {
            this.position = position;
        }

        public GenericParameterNode(int position)
        {
            this.SetPosition(position);
        }

        public override bool IsGenericParameter
        {
            get
            {
                return true;
            }
        }
    }
}
