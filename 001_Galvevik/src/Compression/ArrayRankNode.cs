/*
 * Wraps another type node and extends its name with a rank suffix that is built once from
 * looked-up pieces and then cached. Kind 4 and IsBracketed mark the wrapper for callers that
 * branch on node shape.
 */
using System.Linq;
using System.Text;

namespace Compression
{
    internal sealed class ArrayRankNode : DecoratedNode
    {
        /// <summary>
        /// Number of dimensions given at construction. It also decides how many separators the
        /// suffix gets.
        /// </summary>
        private int rank;

        private string rankSuffix;

        public int GetDimensionCount()
        {
            return this.rank;
        }

        public override int Kind
        {
            get
            {
                return 4;
            }
        }

        public override bool IsBracketed
        {
            get
            {
                return true;
            }
        }

        public ArrayRankNode(TypeNode inner, int rank) : base(inner)
        {
            this.rank = rank;
        }

        public override string Name
        {
            get
            {
                return base.Name + this.GetRankSuffix();
            }
        }

        /// <summary>
        /// The suffix is built lazily on first read and reused afterwards. The cache stays valid
        /// because rank is set only in the constructor.
        /// </summary>
        private string GetRankSuffix()
        {
            if (this.rankSuffix == null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(StringLookup.GetString(" Implements ( ", 59550));
                for (int i = 0; i < this.rank; i++)
                {
                    // A separator goes only between dimensions, so rank 3 gives two separators.
                    // Rank 1 or 0 gives none, which leaves just the opening and closing pieces.
                    if (i < this.rank - 1)
                    {
                        stringBuilder.Append(StringLookup.GetString(", ", 58988));
                    }
                }
                stringBuilder.Append(StringLookup.GetString(" )", 57420));
                this.rankSuffix = stringBuilder.ToString();
            }
            return this.rankSuffix;
        }
    }
}
