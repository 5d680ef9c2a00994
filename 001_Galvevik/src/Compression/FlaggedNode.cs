/*
 * A named node with a bit field that holds two independent flags, plus arrays of element and bound
 * nodes and a second owner reference. Each setter changes only its own bit and leaves the other
 * bits of flags as they were.
 */
namespace Compression
{
    internal class FlaggedNode : NamedNode
    {
        public int flags;

        public TypeNode[] Elements;

        public TypeNode[] Bounds;

        public TypeNode Owner2;

        public bool HasFlagOne()
        {
            return (this.flags & 1) == 1;
        }

        public void SetFlagOne(bool value)
        {
            if (value)
            {
                this.flags |= 1;
            }
            else
            {
                // -2 has every bit set except bit 0, so this clears only bit 0; for example, flags
                // 3 becomes 2.
                this.flags &= -2;
            }
        }

        public bool HasFlagTwo()
        {
            return (this.flags & 2) == 2;
        }

        public void SetFlagTwo(bool value)
        {
            if (value)
            {
                this.flags |= 2;
            }
            else
            {
                // -3 clears only bit 1; for example, flags 3 becomes 1.
                this.flags &= -3;
            }
        }

        public FlaggedNode(string name) : base(name)
        {
        }
    }
}
