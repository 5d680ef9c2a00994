/*
 * The base type node. It holds a name, an optional assembly qualifier and child elements, plus a
 * virtual Kind and Is* flags that subclasses override so callers can branch on node shape.
 * FullName joins the name to the qualifier text with a looked-up separator and caches the result.
 * JoinArgs builds the bracketed list that GenericArgsNode appends, and decorated nodes override
 * FullName and Qualifier to defer to their inner node.
 */
using System.Linq;
using System.Text;

namespace Compression
{
    internal class TypeNode : NamedNode
    {
        private AssemblyQualifier qualifier;

        private string fullName;

        public TypeNode[] Elements;

        /// <summary>
        /// 0 for plain nodes and GenericParameterNode. Constant, generic-argument, by-ref,
        /// array-rank and pointer nodes return 1 to 5 in that order.
        /// </summary>
        public virtual int Kind
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// A null array and an empty array both count as having no children.
        /// </summary>
        public bool HasChildren()
        {
            return Elements != null && Elements.Length != 0;
        }

        public virtual bool IsDecorated
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsBracketed
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsGeneric
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsPointer
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsLiteral
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsByRef
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsGenericParameter
        {
            get
            {
                return false;
            }
        }

        public virtual AssemblyQualifier Qualifier
        {
            get
            {
                return this.qualifier;
            }
            set
            {
                this.qualifier = value;
            }
        }

        public override string Name
        {
            get
            {
                return base.Name;
            }
        }

        public virtual string FullName
        {
            get
            {
                // Cached on first read, so later changes to Name or Qualifier are not reflected.
                // It uses NamedNode's name directly, bypassing any Name override; decorated nodes
                // override FullName for that reason.
                if (this.fullName == null)
                {
                    if (this.Qualifier == null)
                    {
                        this.fullName = base.Name;
                    }
                    else
                    {
                        this.fullName = base.Name + StringLookup.GetString(" => ", 57775) + this.Qualifier.GetText();
                    }
                }
                return this.fullName;
            }
        }

        public TypeNode()
        {
        }

        public TypeNode(string name) : base(name)
        {
        }

        /// <summary>
        /// Every argument's full name sits inside its own inner pair, all within an outer pair,
        /// with a separator between entries. Two arguments A and B give outer-open, open, A, close,
        /// separator, open, B, close, outer-close. A null entry leaves an empty inner pair, and an
        /// empty array gives only the outer pair.
        /// </summary>
        protected string JoinArgs(TypeNode[] args)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(StringLookup.GetString(" [ ", 57488));
            for (int i = 0; i < args.Length; i++)
            {
                TypeNode node = args[i];
                if (i > 0)
                {
                    stringBuilder.Append(StringLookup.GetString(", ", 58768));
                }
                stringBuilder.Append(StringLookup.GetString(" [ ", 57488));
                if (node != null)
                {
                    stringBuilder.Append(node.FullName);
                }
                stringBuilder.Append(StringLookup.GetString(" ]", 63167));
            }
            stringBuilder.Append(StringLookup.GetString(" ]", 63167));
            return stringBuilder.ToString();
        }
    }
}
