// Stands in for the IXXAT VCI4 .NET API (Ixxat.Vci4.Bal): the bus access layer of an adapter,
// which opens the CAN sockets (message channels and the line control) of its one CAN line.
using System;
using Ixxat.Vci4.Bal.Can;

namespace Ixxat.Vci4.Bal
{
    public interface IBalResource : IDisposable
    {
    }

    public interface IBalObject : IDisposable
    {
        IBalResource OpenSocket(byte portNo, Type socketType);
    }

    internal sealed class BalObject : IBalObject
    {
        // The adapter's one CAN line: every control socket is this line, every channel reads through it.
        private readonly CanControl line = new CanControl();

        public IBalResource OpenSocket(byte portNo, Type socketType)
        {
            if (socketType == typeof(ICanChannel) || socketType == typeof(ICanChannel2)) return new CanChannel { Line = line };
            if (socketType == typeof(ICanControl) || socketType == typeof(ICanControl2)) return line;
            throw new NotSupportedException(socketType.Name);
        }

        public void Dispose()
        {
        }
    }
}
