/*
 * A type node that carries an arbitrary value and an integer index alongside its name. Kind 1 and
 * IsLiteral set it apart from other nodes.
 */
using System.Diagnostics;

namespace Compression
{
    internal sealed class ConstantNode : TypeNode
    {
        /// <summary>
        /// Both fields are hidden from the debugger's variable view. They stay null and 0 until the
        /// setters assign them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int index;

        public object GetValue()
        {
            return this.value;
        }

        public void SetValue(object value)
        {
            this.value = value;
        }

        public int GetIndex()
        {
            return this.index;
        }

        public void SetIndex(int index)
        {
            this.index = index;
        }

        public override int Kind
        {
            get
            {
                return 1;
            }
        }

        public override bool IsLiteral
        {
            get
            {
                return true;
            }
        }

        public ConstantNode(string name) : base(name)
        {
        }
    }
}
