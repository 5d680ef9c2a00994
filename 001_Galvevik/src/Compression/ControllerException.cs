/*
 * An ApplicationException subtype carrying only a message, created within this assembly.
 */
using System;

namespace Compression
{
    internal sealed class ControllerException : ApplicationException
    {
        internal ControllerException(string message) : base(message)
        {
        }
    }
}
