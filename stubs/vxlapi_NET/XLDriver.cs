// Stands in for the Vector XL Driver Library .NET wrapper (vxlapi_NET): the XL driver calls the
// PelriRio driver makes. The simulated hardware has one CAN channel (index 0, mask 1); application
// channel 0 is assigned to it. An activated port attaches to the simulated CAN bus
// (stubs/CanDevice): transmitted frames go on the bus, every frame the others send is queued for
// XL_Receive.
using System.Collections.Generic;
using System.Threading;
using CanDevice;

namespace vxlapi_NET
{
    public class XLDriver
    {
        private const uint ExtendedId = 0x80000000;

        private const ulong ChannelMask = 1;

        private static readonly XLClass.xl_channel_config simulatedChannel = new XLClass.xl_channel_config
        {
            name = "CAN Channel 1 (simulated)",
            channelBusCapabilities = XLDefine.XL_BusCapabilities.XL_BUS_ACTIVE_CAP_CAN,
        };

        private readonly Dictionary<int, Port> ports = new Dictionary<int, Port>();
        private int nextPortHandle;

        private sealed class Port
        {
            public ulong AccessMask;
            public CanBusAttachment Bus;
            public EventWaitHandle Notification;
            public int QueueLevel = 1;
        }

        public XLDefine.XL_Status XL_OpenDriver()
        {
            // Always succeeds here with nothing to load, where the real call opens the XL driver
            // and returns an error status when it cannot.
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        public XLDefine.XL_Status XL_CloseDriver()
        {
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        public XLDefine.XL_Status XL_GetDriverConfig(ref XLClass.xl_driver_config driverConfig)
        {
            driverConfig.channelCount = 1;
            driverConfig.channel = new[] { simulatedChannel };
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        public XLDefine.XL_Status XL_GetApplConfig(string appName, uint appChannel, ref XLDefine.XL_HardwareType hwType, ref uint hwIndex, ref uint hwChannel, XLDefine.XL_BusTypes busType)
        {
            // appName is ignored, so any application gets channel 0 on the simulated hardware,
            // where the real call reads the application's channel assignment from the Vector
            // hardware configuration.
            if (appChannel != 0 || busType != XLDefine.XL_BusTypes.XL_BUS_TYPE_CAN)
                return XLDefine.XL_Status.XL_ERROR;
            hwType = XLDefine.XL_HardwareType.XL_HWTYPE_SIMULATED;
            hwIndex = 0;
            hwChannel = 0;
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        public ulong XL_GetChannelMask(XLDefine.XL_HardwareType hwType, int hwIndex, int hwChannel)
        {
            return IsSimulatedChannel(hwType, hwIndex, hwChannel) ? ChannelMask : 0;
        }

        public int XL_GetChannelIndex(XLDefine.XL_HardwareType hwType, int hwIndex, int hwChannel)
        {
            return IsSimulatedChannel(hwType, hwIndex, hwChannel) ? 0 : -1;
        }

        private static bool IsSimulatedChannel(XLDefine.XL_HardwareType hwType, int hwIndex, int hwChannel)
        {
            return hwType == XLDefine.XL_HardwareType.XL_HWTYPE_SIMULATED && hwIndex == 0 && hwChannel == 0;
        }

        /// <summary>Grants the port every channel asked for that exists.</summary>
        public XLDefine.XL_Status XL_OpenPort(ref int portHandle, string userName, ulong accessMask, ref ulong permissionMask, uint rxQueueSize, XLDefine.XL_InterfaceVersion xlInterfaceVersion, XLDefine.XL_BusTypes busType)
        {
            if ((accessMask & ChannelMask) == 0)
                return XLDefine.XL_Status.XL_ERROR;
            lock (ports)
            {
                portHandle = nextPortHandle++;
                ports[portHandle] = new Port { AccessMask = accessMask & ChannelMask };
            }
            // The permissionMask passed in and rxQueueSize are ignored, and access is granted for
            // the one channel on every call; in the real driver the incoming permissionMask names
            // the channels that want init access, which another open port may already hold.
            permissionMask = accessMask & ChannelMask;
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        /// <summary>The simulated bus runs at any bit rate.</summary>
        public XLDefine.XL_Status XL_CanSetChannelBitrate(int portHandle, ulong accessMask, uint bitrate)
        {
            return GetPort(portHandle) != null ? XLDefine.XL_Status.XL_SUCCESS : XLDefine.XL_Status.XL_ERROR;
        }

        public XLDefine.XL_Status XL_ActivateChannel(int portHandle, ulong accessMask, XLDefine.XL_BusTypes busType, XLDefine.XL_AC_Flags flags)
        {
            Port port = GetPort(portHandle);
            if (port == null)
                return XLDefine.XL_Status.XL_ERROR;
            if (port.Bus == null)
            {
                port.Bus = CanBus.Instance.Attach();
                port.Bus.FrameReceived += frame =>
                {
                    if (port.Bus != null && port.Bus.Count >= port.QueueLevel) port.Notification?.Set();
                };
            }
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        /// <summary>Signals eventHandle whenever queueLevel or more events wait in the port's queue.</summary>
        public XLDefine.XL_Status XL_SetNotification(int portHandle, EventWaitHandle eventHandle, int queueLevel)
        {
            Port port = GetPort(portHandle);
            if (port == null)
                return XLDefine.XL_Status.XL_ERROR;
            port.Notification = eventHandle;
            port.QueueLevel = queueLevel;
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        /// <summary>Takes the oldest received frame; a closed port has nothing queued.</summary>
        public XLDefine.XL_Status XL_Receive(int portHandle, ref XLClass.xl_event xlEvent)
        {
            Port port = GetPort(portHandle);
            if (port?.Bus == null || !port.Bus.TryReceive(out CanFrame frame))
                return XLDefine.XL_Status.XL_ERR_QUEUE_IS_EMPTY;
            xlEvent.tag = XLDefine.XL_EventTags.XL_RECEIVE_MSG;
            XLClass.xl_can_msg message = new XLClass.xl_can_msg();
            message.id = frame.Extended ? frame.Id | ExtendedId : frame.Id;
            message.dlc = (ushort)frame.Data.Length;
            frame.Data.CopyTo(message.data, 0);
            xlEvent.tagData.can_Msg = message;
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        public string XL_GetEventString(XLClass.xl_event xlEvent)
        {
            return xlEvent.tag + " " + xlEvent.tagData.can_Msg;
        }

        /// <summary>Frames go on the bus when transmitted, so the transmit queue is always empty.</summary>
        public XLDefine.XL_Status XL_CanFlushTransmitQueue(int portHandle, ulong accessMask)
        {
            return GetPort(portHandle) != null ? XLDefine.XL_Status.XL_SUCCESS : XLDefine.XL_Status.XL_ERROR;
        }

        public XLDefine.XL_Status XL_CanTransmit(int portHandle, ulong accessMask, XLClass.xl_event_collection xlEventCollection)
        {
            Port port = GetPort(portHandle);
            if (port == null)
                return XLDefine.XL_Status.XL_ERROR;
            if (port.Bus == null || (accessMask & port.AccessMask) == 0)
                return XLDefine.XL_Status.XL_ERROR;
            for (int i = 0; i < xlEventCollection.messageCount; i++)
            {
                XLClass.xl_can_msg message = xlEventCollection.xlEvent[i].tagData.can_Msg;
                byte[] data = new byte[message.dlc];
                System.Array.Copy(message.data, data, message.dlc);
                port.Bus.Transmit(message.id & ~ExtendedId, data, (message.id & ExtendedId) != 0);
            }
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        public XLDefine.XL_Status XL_ClosePort(int portHandle)
        {
            Port port;
            lock (ports)
            {
                if (!ports.Remove(portHandle, out port))
                    return XLDefine.XL_Status.XL_ERROR;
            }
            port.Bus?.Dispose();
            port.Bus = null;
            return XLDefine.XL_Status.XL_SUCCESS;
        }

        private Port GetPort(int portHandle)
        {
            lock (ports)
            {
                return ports.TryGetValue(portHandle, out Port port) ? port : null;
            }
        }
    }
}
