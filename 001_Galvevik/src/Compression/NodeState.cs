/*
 * A plain mutable record of line, positions, depth, length, flags and a parent node. It has no
 * behavior of its own.
 */
using System;

namespace Compression
{
    internal sealed class NodeState
    {
        public int Line;

        public int Start;

        public int End;

        public int Depth;

        public int Length;

        public TypeNode Parent;

        public int Flags;
    }
}
