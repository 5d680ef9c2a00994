/*
 * Base for every node: a name, an owner reference, and one packed integer split into a tag in the
 * top 8 bits and an offset in the low 24 bits. A static table maps codes to fixed slot values.
 */
using System.Diagnostics;

namespace Compression
{
    internal class NamedNode
    {
        private string name;

        public TypeNode Owner;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int packed;

        public int GetPacked()
        {
            return this.packed;
        }

        public void SetPacked(int value)
        {
            this.packed = value;
        }

        /// <summary>
        /// The arithmetic shift keeps the sign, so a packed value with the top bit set gives a
        /// negative tag. For example, 0x05000010 gives tag 5.
        /// </summary>
        public int GetTag()
        {
            return this.GetPacked() >> 24;
        }

        /// <summary>
        /// Masks with 0xFFFFFF to keep the low 24 bits; 0x05000010 gives offset 16.
        /// </summary>
        public int GetOffset()
        {
            return this.GetPacked() & 16777215;
        }

        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Subclasses that reach this constructor, such as GenericParameterNode, start with an
        /// empty name rather than null.
        /// </summary>
        public NamedNode()
        {
            this.name = "";
        }

        public NamedNode(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// A fixed table from code to slot value. Any code not listed returns -1, including the
        /// gaps such as 61, 63 and 65.
        /// </summary>
        internal static int ComputeSlot(int code)
        {
            switch (code)
            {
                case 58:
                    return -122;
                case 59:
                    return -124;
                case 60:
                    return -127;
                case 62:
                    return -121;
                case 64:
                    return -118;
                case 66:
                    return -123;
                case 67:
                    return -128;
                case 68:
                    return -113;
                case 69:
                    return -116;
                case 70:
                    return -119;
                case 73:
                    return -117;
                case 75:
                    return -114;
                case 76:
                    return -7;
                case 78:
                    return -115;
                default:
                    return -1;
            }
        }
    }
}
