/*
 * Marks an inner type node as a pointer with Kind 5 and IsPointer. Its name is the inner name plus
 * a looked-up suffix, rebuilt on each read without caching.
 */
namespace Compression
{
    internal sealed class PointerNode : DecoratedNode
    {
        public override int Kind
        {
            get
            {
                return 5;
            }
        }

        public override bool IsPointer
        {
            get
            {
                return true;
            }
        }

        public PointerNode(TypeNode inner) : base(inner)
        {
        }

        public override string Name
        {
            get
            {
                return base.Name + StringLookup.GetString(" Try ", 58897);
            }
        }
    }
}
