/*
 * Marks an inner type node as by-reference with Kind 3 and IsByRef. Its name is the inner name
 * plus a looked-up suffix, rebuilt on every read.
 */
namespace Compression
{
    internal sealed class ByRefNode : DecoratedNode
    {
        public ByRefNode(TypeNode inner) : base(inner)
        {
        }

        public override int Kind
        {
            get
            {
                return 3;
            }
        }

        public override bool IsByRef
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                // With a null inner node, base.Name is null, and the concatenation yields the
                // suffix alone.
                return base.Name + StringLookup.GetString(" Break ", 59917);
            }
        }
    }
}
