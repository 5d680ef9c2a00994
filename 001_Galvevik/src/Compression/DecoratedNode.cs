/*
 * Base for nodes that wrap one inner TypeNode and take their name and qualifier from it;
 * subclasses append their own suffix to base.Name. The qualifier is not stored here: reads and
 * writes pass through to the inner node, so every wrapper around the same inner node sees the same
 * qualifier.
 */
using System.Diagnostics;

namespace Compression
{
    internal abstract class DecoratedNode : TypeNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TypeNode inner;

        public TypeNode GetInner()
        {
            return this.inner;
        }

        public void SetInner(TypeNode inner)
        {
            this.inner = inner;
        }

        public override string Name
        {
            get
            {
                // The null-conditional gives a null name for a null inner node instead of
                // throwing.
                return this.GetInner()?.Name;
            }
        }

        public override bool IsDecorated
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Unlike TypeNode.FullName, this is recomputed on every read. It therefore reflects later
        /// changes to the inner node or its qualifier.
        /// </summary>
        public override string FullName
        {
            get
            {
                string result;
                if (this.Qualifier != null)
                {
                    result = this.Name + StringLookup.GetString(" => ", 63734) + this.Qualifier.GetText();
                }
                else
                {
                    result = this.Name;
                }
                return result;
            }
        }

        public override AssemblyQualifier Qualifier
        {
            get
            {
                return this.GetInner()?.Qualifier;
            }
            set
            {
                // Unlike the getter, this dereferences the inner node directly, so it throws
                // NullReferenceException when the inner node is null.
                this.GetInner().Qualifier = value;
            }
        }

        internal DecoratedNode(TypeNode inner)
        {
            this.SetInner(inner);
        }
    }
}
