// Stands in for the IXXAT VCI4 .NET API (Ixxat.Vci4): the VCI server, its device manager, device
// list and message factory. One simulated adapter, attached to the simulated CAN bus
// (stubs/CanDevice).
using System;
using System.Collections;
using System.Collections.Generic;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;

namespace Ixxat.Vci4
{
    public interface IVciServer
    {
        IVciDeviceManager DeviceManager { get; }
        IMessageFactory MsgFactory { get; }
    }

    public interface IVciDeviceManager : IDisposable
    {
        IVciDeviceList GetDeviceList();
    }

    public interface IVciDeviceList : IEnumerable, IDisposable
    {
    }

    public interface IVciDevice : IDisposable
    {
        string Description { get; }
        IBalObject OpenBusAccessLayer();
    }

    public interface IMessageFactory
    {
        object CreateMsg(Type msgType);
    }

    public static class VciServer
    {
        private static readonly Server server = new Server();

        public static IVciServer Instance()
        {
            return server;
        }

        private sealed class Server : IVciServer, IVciDeviceManager, IMessageFactory
        {
            public IVciDeviceManager DeviceManager => this;
            public IMessageFactory MsgFactory => this;

            public IVciDeviceList GetDeviceList()
            {
                // A fixed list of one simulated adapter, whatever is plugged in, unlike the VCI,
                // which lists the adapters it finds.
                return new DeviceList { new VciDevice("USB-to-CAN (simulated)") };
            }

            public object CreateMsg(Type msgType)
            {
                // Only ICanMessage is made here; any other message type throws.
                if (msgType != typeof(ICanMessage)) throw new NotSupportedException(msgType.Name);
                return new CanMessage();
            }

            public void Dispose()
            {
            }
        }

        private sealed class DeviceList : List<IVciDevice>, IVciDeviceList
        {
            public void Dispose()
            {
            }
        }
    }

    internal sealed class VciDevice : IVciDevice
    {
        public VciDevice(string description)
        {
            Description = description;
        }

        public string Description { get; }

        public IBalObject OpenBusAccessLayer()
        {
            return new BalObject();
        }

        public void Dispose()
        {
        }
    }
}
