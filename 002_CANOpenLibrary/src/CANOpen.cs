using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Ixxat.Vci4;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;
using PluginInterface;

namespace CANOpenLibrary
{
    /// <summary>
    /// The CANopen engine: finds a named object in the object dictionary and reads or writes it on
    /// node CanID by expedited SDO transfer (request on 0x600 + node, answer on 0x580 + node, at
    /// most four data bytes) through an IXXAT VCI adapter. Every frame sent or received goes to
    /// LoopTraffic, every frame received that passes the filters to NotifyMessageReceived.
    /// </summary>
    internal class CANOpen
    {
        public delegate void dlgNotifyMessageReceived(int id, byte[] data);
        public delegate void dlgLoopTraffic(int info, string message, byte[] bData, DateTime vci_time, int length);

        public event dlgNotifyMessageReceived NotifyMessageReceived;
        public event dlgLoopTraffic LoopTraffic;

        /// <summary>
        /// One entry of the object dictionary: object index (dataset), subindex, data type.
        /// </summary>
        public class SDODeviceObjects
        {
            public string name;
            public ushort dataset;
            public byte subindex;
            public Type type;
            public bool readable;
        }

        /// <summary>
        /// The object dictionary: the communication objects of CiA 301.
        /// </summary>
        public readonly List<SDODeviceObjects> DeviceRegisters = new List<SDODeviceObjects>
        {
            new SDODeviceObjects { name = "DeviceType", dataset = 0x1000, subindex = 0, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "ErrorRegister", dataset = 0x1001, subindex = 0, type = typeof(byte), readable = true },
            new SDODeviceObjects { name = "CobIdSync", dataset = 0x1005, subindex = 0, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "CommunicationCyclePeriod", dataset = 0x1006, subindex = 0, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "GuardTime", dataset = 0x100C, subindex = 0, type = typeof(UInt16), readable = true },
            new SDODeviceObjects { name = "LifeTimeFactor", dataset = 0x100D, subindex = 0, type = typeof(byte), readable = true },
            new SDODeviceObjects { name = "StoreParameters", dataset = 0x1010, subindex = 1, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "RestoreDefaultParameters", dataset = 0x1011, subindex = 1, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "RestoreCommunicationParameters", dataset = 0x1011, subindex = 2, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "CobIdEmcy", dataset = 0x1014, subindex = 0, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "ProducerHeartbeatTime", dataset = 0x1017, subindex = 0, type = typeof(UInt16), readable = true },
            new SDODeviceObjects { name = "IdentityEntries", dataset = 0x1018, subindex = 0, type = typeof(byte), readable = true },
            new SDODeviceObjects { name = "VendorId", dataset = 0x1018, subindex = 1, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "ProductCode", dataset = 0x1018, subindex = 2, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "RevisionNumber", dataset = 0x1018, subindex = 3, type = typeof(UInt32), readable = true },
            new SDODeviceObjects { name = "SerialNumber", dataset = 0x1018, subindex = 4, type = typeof(UInt32), readable = true },
        };

        private bool vciMode;
        private uint acceptMask;
        private readonly HashSet<uint> filters = new HashSet<uint>();

        private IVciDevice device;
        private IBalObject bal;
        private IBalResource channel;
        private IBalResource control;
        private ICanMessageReader reader;
        private ICanMessageWriter writer;
        private AutoResetEvent receiveEvent;
        private Thread receiveThread;
        private volatile bool running;

        // The SDO request waiting for its answer, and the answer once it came.
        private uint pendingId;
        private ushort pendingIndex;
        private byte pendingSub;
        private byte[] response;
        private readonly ManualResetEvent responseReceived = new ManualResetEvent(false);

        /// <summary>
        /// vciMode true builds the connection on the VCI's ICanChannel2/ICanControl2, false on
        /// ICanChannel/ICanControl.
        /// </summary>
        public CANOpen(bool vciMode)
        {
            this.vciMode = vciMode;
        }

        public void SetMode(bool vciMode)
        {
            this.vciMode = vciMode;
        }

        public string[] GetDevices()
        {
            using (IVciDeviceList list = VciServer.Instance().DeviceManager.GetDeviceList())
            {
                return list.Cast<IVciDevice>().Select(d => d.Description).ToArray();
            }
        }

        /// <summary>
        /// Opens adapter DeviceName at Bautrate bit/s. The VCI lists IXXAT adapters only, so
        /// DeviceType selects nothing here. Mask gives the identifier bits a filter compares (0:
        /// all).
        /// </summary>
        public void Setup(string DeviceType, string DeviceName, int Bautrate, bool Extended, uint Mask)
        {
            using (IVciDeviceList list = VciServer.Instance().DeviceManager.GetDeviceList())
            {
                device = list.Cast<IVciDevice>().First(d => d.Description == DeviceName);
            }
            acceptMask = Mask == 0 ? uint.MaxValue : Mask;
            CanOperatingModes modes = Extended ? CanOperatingModes.Standard | CanOperatingModes.Extended : CanOperatingModes.Standard;
            bal = device.OpenBusAccessLayer();
            if (vciMode)
            {
                ICanChannel2 channel2 = (ICanChannel2)bal.OpenSocket(0, typeof(ICanChannel2));
                channel2.Initialize(1024, 128, 0, CanFilterModes.Pass, false);
                reader = channel2.GetMessageReader();
                writer = channel2.GetMessageWriter();
                channel2.Activate();
                ICanControl2 control2 = (ICanControl2)bal.OpenSocket(0, typeof(ICanControl2));
                CanBitrate2 bitrate = Bautrate switch
                {
                    20000 => CanBitrate2.Cia20KBit,
                    50000 => CanBitrate2.Cia50KBit,
                    100000 => CanBitrate2._100KBit,
                    125000 => CanBitrate2.Cia125KBit,
                    250000 => CanBitrate2.Cia250KBit,
                    500000 => CanBitrate2.Cia500KBit,
                    800000 => CanBitrate2.Cia800KBit,
                    1000000 => CanBitrate2.Cia1000KBit,
                    _ => throw new ArgumentOutOfRangeException(nameof(Bautrate))
                };
                control2.InitLine(modes, default(CanExtendedOperatingModes), CanFilterModes.Pass, 0, CanFilterModes.Pass, 0, bitrate, bitrate);
                control2.StartLine();
                channel = channel2;
                control = control2;
            }
            else
            {
                ICanChannel channel1 = (ICanChannel)bal.OpenSocket(0, typeof(ICanChannel));
                channel1.Initialize(1024, 128, false);
                reader = channel1.GetMessageReader();
                writer = channel1.GetMessageWriter();
                channel1.Activate();
                ICanControl control1 = (ICanControl)bal.OpenSocket(0, typeof(ICanControl));
                CanBitrate bitrate = Bautrate switch
                {
                    20000 => CanBitrate.Cia20KBit,
                    50000 => CanBitrate.Cia50KBit,
                    100000 => CanBitrate._100KBit,
                    125000 => CanBitrate.Cia125KBit,
                    250000 => CanBitrate.Cia250KBit,
                    500000 => CanBitrate.Cia500KBit,
                    800000 => CanBitrate.Cia800KBit,
                    1000000 => CanBitrate.Cia1000KBit,
                    _ => throw new ArgumentOutOfRangeException(nameof(Bautrate))
                };
                control1.InitLine(modes, bitrate);
                control1.StartLine();
                channel = channel1;
                control = control1;
            }
            receiveEvent = new AutoResetEvent(false);
            reader.Threshold = 1;
            reader.AssignEvent(receiveEvent);
            writer.Threshold = 1;
            running = true;
            receiveThread = new Thread(ReceiveLoop) { IsBackground = true };
            receiveThread.Start();
        }

        public void Disconnect()
        {
            running = false;
            receiveThread?.Join();
            control?.Dispose();
            channel?.Dispose();
            bal?.Dispose();
            device?.Dispose();
        }

        /// <summary>
        /// Frames of an active id are passed to NotifyMessageReceived; with no id active, all are.
        /// </summary>
        public void SetFilter(uint id, bool active)
        {
            lock (filters)
            {
                if (active) filters.Add(id); else filters.Remove(id);
            }
        }

        public string Read(uint CanID, string Command)
        {
            return ReadInt(CanID, Command).ToString(CultureInfo.InvariantCulture);
        }

        public uint ReadInt(uint CanID, string Command)
        {
            Request(CanID, 0x40, Find(Command), 0);
            byte[] answer = WaitForResponse(5, true);
            // Bits 2-3 of an expedited upload answer count the unused data bytes.
            return BitConverter.ToUInt32(answer, 4) & (uint)(0xFFFFFFFFUL >> 8 * (answer[0] >> 2 & 3));
        }

        /// <summary>
        /// Sends the download request; the answer is taken by WaitForResponse.
        /// </summary>
        public void Write(uint CanID, string Command, string Value)
        {
            SDODeviceObjects obj = Find(Command);
            uint value = Convert.ToUInt32(Convert.ChangeType(Value, obj.type, CultureInfo.InvariantCulture));
            int size = typeof(byte) == obj.type ? 1 : typeof(UInt16) == obj.type ? 2 : 4;
            Request(CanID, (byte)(0x23 | (4 - size) << 2), obj, value);
        }

        /// <summary>
        /// The CiA 301 network services the host runs by name: the NMT command specifiers, sent
        /// on COB-ID 0 with the node id, and SYNC (-1), sent on 0x80 with no data.
        /// </summary>
        private static readonly Dictionary<string, int> services = new Dictionary<string, int>
        {
            ["NMT_START"] = 0x01, ["NMT_STOP"] = 0x02, ["NMT_PREOP"] = 0x80,
            ["NMT_RESET_NODE"] = 0x81, ["NMT_RESET_COMMS"] = 0x82, ["SYNC"] = -1,
        };

        /// <summary>
        /// Sends a network service (services), which no node answers; or runs store (0x1010) or
        /// restore (0x1011) by writing its CiA 301 signature, "save" or "load", and waits for the
        /// answer.
        /// </summary>
        public void Execute(uint CanID, string Command)
        {
            if (services.TryGetValue(Command, out int specifier))
            {
                Send(specifier < 0 ? 0x80u : 0u, specifier < 0 ? new byte[0] : new[] { (byte)specifier, (byte)CanID });
                return;
            }
            SDODeviceObjects obj = Find(Command);
            uint signature = obj.dataset == 0x1010 ? 0x65766173u : obj.dataset == 0x1011 ? 0x64616F6Cu
                : throw new ObtadorLibraryException(new ObtadorLibraryExceptionArgs(0x06010002, Command + " cannot be executed"));
            Request(CanID, 0x23, obj, signature);
            WaitForResponse(5, true);
        }

        /// <summary>
        /// Sends an upload request for the device type (0x1000) without waiting; its answer reaches
        /// the host through NotifyMessageReceived.
        /// </summary>
        public void SendSpecialCommand(uint CanID)
        {
            Request(CanID, 0x40, DeviceRegisters[0], 0);
        }

        /// <summary>
        /// Waits up to timeout tenths of a second for the answer to the last request and returns
        /// it (null if none came). With throwOnError, no answer or an SDO abort throws.
        /// </summary>
        public byte[] WaitForResponse(int timeout, bool throwOnError)
        {
            byte[] answer = responseReceived.WaitOne(timeout * 100) ? response : null;
            if (throwOnError && answer == null)
            {
                throw new ObtadorLibraryException(new ObtadorLibraryExceptionArgs(0x05040000, "SDO timeout: node " + (pendingId - 0x580) + " did not answer"));
            }
            if (throwOnError && answer[0] == 0x80)
            {
                throw new ObtadorLibraryException(new ObtadorLibraryExceptionArgs((int)BitConverter.ToUInt32(answer, 4), "SDO abort " + BitConverter.ToUInt32(answer, 4).ToString("X8")));
            }
            return answer;
        }

        public object VciRead(string Command, uint CanID, bool asInt)
        {
            uint value = ReadInt(CanID, Command);
            return asInt ? (object)value : value.ToString(CultureInfo.InvariantCulture);
        }

        public void VciWrite(string Command, string Value, uint CanID)
        {
            Write(CanID, Command, Value);
            WaitForResponse(5, true);
        }

        public void VciExecute(uint CanID, string Command)
        {
            Execute(CanID, Command);
        }

        private SDODeviceObjects Find(string Command)
        {
            SDODeviceObjects obj = DeviceRegisters.FirstOrDefault(_ => _.name == Command);
            if (obj == null) throw new ObtadorLibraryException(new ObtadorLibraryExceptionArgs(0x06020000, "Unknown object " + Command));
            return obj;
        }

        /// <summary>
        /// Sends an SDO request (command byte, index, subindex, four data bytes) to node CanID.
        /// </summary>
        private void Request(uint CanID, byte command, SDODeviceObjects obj, uint value)
        {
            byte[] data = new byte[8];
            data[0] = command;
            data[1] = (byte)obj.dataset;
            data[2] = (byte)(obj.dataset >> 8);
            data[3] = obj.subindex;
            BitConverter.GetBytes(value).CopyTo(data, 4);
            lock (responseReceived)
            {
                pendingId = 0x580 + CanID;
                pendingIndex = obj.dataset;
                pendingSub = obj.subindex;
                response = null;
                responseReceived.Reset();
            }

            Send(0x600 + CanID, data);
        }

        /// <summary>
        /// Sends one frame through the adapter and reports it through LoopTraffic.
        /// </summary>
        private void Send(uint id, byte[] data)
        {
            ICanMessage message = (ICanMessage)VciServer.Instance().MsgFactory.CreateMsg(typeof(ICanMessage));
            message.Identifier = id;
            message.FrameType = CanMsgFrameType.Data;
            message.DataLength = (byte)data.Length;
            for (int i = 0; i < data.Length; i++) message[i] = data[i];
            LoopTraffic?.Invoke((int)message.Identifier, "Tx " + message.Identifier.ToString("X3"), data, DateTime.Now, data.Length);
            writer.SendMessage(message);
        }

        private void ReceiveLoop()
        {
            while (running)
            {
                receiveEvent.WaitOne(100);
                while (running && reader.ReadMessage(out ICanMessage message))
                {
                    byte[] data = new byte[message.DataLength];
                    for (int i = 0; i < data.Length; i++) data[i] = message[i];
                    Received(message.Identifier, data);
                }
            }
        }

        private void Received(uint id, byte[] data)
        {
            LoopTraffic?.Invoke((int)id, "Rx " + id.ToString("X3"), data, DateTime.Now, data.Length);
            bool accepted;
            lock (filters)
            {
                accepted = filters.Count == 0 || filters.Any(f => (f & acceptMask) == (id & acceptMask));
            }
            if (accepted) NotifyMessageReceived?.Invoke((int)id, data);
            lock (responseReceived)
            {
                if (id == pendingId && data.Length == 8 && (data[1] | data[2] << 8) == pendingIndex && data[3] == pendingSub)
                {
                    response = data;
                    responseReceived.Set();
                }
            }
        }
    }
}
