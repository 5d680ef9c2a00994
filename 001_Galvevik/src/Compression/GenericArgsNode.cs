/*
 * Decorates an inner type node with generic arguments, whose full names TypeNode.JoinArgs joins
 * into a suffix appended to the inner name. The suffix is cached on the first read of Name, so
 * GenericArgs must be filled before then. Later changes to the array do not show in the name.
 */
namespace Compression
{
    internal sealed class GenericArgsNode : DecoratedNode
    {
        private string argsSuffix;

        public TypeNode[] GenericArgs;

        public override int Kind
        {
            get
            {
                return 2;
            }
        }

        public override bool IsGeneric
        {
            get
            {
                return true;
            }
        }

        public bool HasGenericArgs()
        {
            return GenericArgs != null && GenericArgs.Length != 0;
        }

        public GenericArgsNode(TypeNode inner) : base(inner)
        {
        }

        public override string Name
        {
            get
            {
                return base.Name + this.GetArgsSuffix();
            }
        }

        private string GetArgsSuffix()
        {
            if (this.argsSuffix == null)
            {
                string text;
                // A null or empty argument array yields an empty suffix, and Name then equals the
                // inner name.
                if (this.HasGenericArgs())
                {
                    text = this.JoinArgs(this.GenericArgs);
                }
                else
                {
                    text = "";
                }
                this.argsSuffix = text;
            }
            return this.argsSuffix;
        }
    }
}
