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
            bool result = GenericArgs != null && GenericArgs.Length != 0;
            return result;
        }

        public GenericArgsNode(TypeNode inner) : base(inner)
        {
        }

        public override string Name
        {
            get
            {
                string result = base.Name + this.GetArgsSuffix();
                return result;
            }
        }

        private string GetArgsSuffix()
        {
            if (this.argsSuffix == null)
            {
                string text;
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
            string result = this.argsSuffix;
            return result;
        }
    }
}
