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
                string result = base.Name + StringLookup.cmx(" Try ", 58897);
                return result;
            }
        }
    }
}
