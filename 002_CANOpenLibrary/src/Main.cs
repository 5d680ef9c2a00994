/*
 * Adapts a CANOpen instance to the IDriverInterface plugin contract and is exported for MEF
 * discovery. GetCANDevices creates the CANOpen object, and ConnectCanDriver configures it and
 * hooks its callbacks to this class's two interface events, so devices must be listed before
 * anything else. The Mode property then picks, per call, between CANOpen's plain
 * Read/Write/Execute methods and their Vci counterparts. The constructor and GetSettings both
 * compare the public key token of this assembly with that of its caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using PluginInterface;

namespace CANOpenLibrary
{
    [Export(typeof(IDriverInterface))]
    public class Main : IDriverInterface
    {
        /// <summary>
        /// Null until GetCANDevices runs; every other member that uses it throws
        /// NullReferenceException before then.
        /// </summary>
        private CANOpen canOpen;

        /// <summary>
        /// Both tokens are turned into lowercase hex strings and compared; if the calling
        /// assembly's token differs, the process ends with exit code 0. Mode starts false, so the
        /// plain CANOpen paths are used until it is set.
        /// </summary>
        public Main()
        {
            // extend Safety
            if (Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken().Select(r => r.ToString("x2")).Aggregate(string.Empty, (current, os) => current + os) != Assembly.GetCallingAssembly().GetName().GetPublicKeyToken().Select(e => e.ToString("x2")).Aggregate(string.Empty, (current, os) => current + os))
            {
                Environment.Exit(0);
            }

            Mode = false;
        }

        /// <summary>
        /// The Action to execute on Message received
        /// </summary>
        private EventHandler<MessageReceivedEventArgs> OnMessageReceivedAction;

        /// <summary>
        /// The Action to execute on traffic
        /// </summary>
        private EventHandler<TrafficEventArgs> OnTrafficReceivedAction;

        /// <summary>
        /// Event to be raised when a Object is received by the bus
        /// </summary>
        event EventHandler<MessageReceivedEventArgs> IDriverInterface.OnMessageReceived
        {
            // Delegate.Combine returns a new delegate rather than changing the old one, so the
            // lock keeps two concurrent add or remove calls from overwriting each other's result.
            add { lock (this) OnMessageReceivedAction = (EventHandler<MessageReceivedEventArgs>)Delegate.Combine(OnMessageReceivedAction, value); }
            remove { lock (this) OnMessageReceivedAction = (EventHandler<MessageReceivedEventArgs>)Delegate.Remove(OnMessageReceivedAction, value); }
        }

        /// <summary>
        /// Event to be raised when traffic is seen on the bus
        /// </summary>
        event EventHandler<TrafficEventArgs> IDriverInterface.OnTrafficReceived
        {
            add { lock (this) OnTrafficReceivedAction = (EventHandler<TrafficEventArgs>)Delegate.Combine(OnTrafficReceivedAction, value); }
            remove { lock (this) OnTrafficReceivedAction = (EventHandler<TrafficEventArgs>)Delegate.Remove(OnTrafficReceivedAction, value); }
        }

        private void LoopTraffic(int info, string message, byte[] bData, DateTime vci_time, int length)
        {
            // The field is copied to a local first, so a handler removed on another thread between
            // the null check and the call cannot make the call hit null.
            var callback = OnTrafficReceivedAction;
            if (callback == null) return;

            callback(this, new TrafficEventArgs(info, message, bData, vci_time, length));
        }

        private void NotifyMessageReceived(int id, byte[] data)
        {
            var callback = OnMessageReceivedAction;
            if (callback == null) return;

            // The timestamp is taken when the message is forwarded here, whereas traffic events
            // carry the time passed in from CANOpen.
            callback(this, new MessageReceivedEventArgs(id, data, DateTime.Now));
        }

        public void ClearBuffers()
        {
        }

        /// <summary>
        /// canOpen is only created by GetCANDevices, so that must run first or this throws
        /// NullReferenceException. SetMode goes before Setup so the connection is built for the
        /// chosen mode.
        /// </summary>
        public void ConnectCanDriver(string DeviceType, string DeviceName, int Bautrate, bool Extended, uint Mask = 0)
        {
            canOpen.SetMode(Mode);
            canOpen.Setup(DeviceType, DeviceName, Bautrate, Extended, Mask);
            // The handler pair is taken off first, so connecting again without a new CANOpen keeps
            // one pair.
            canOpen.NotifyMessageReceived -= new CANOpen.dlgNotifyMessageReceived(NotifyMessageReceived);
            // Delegates built from the same method and target compare equal, so these removals
            // drop a pair added by an earlier connect; removing one that was never added does
            // nothing.
            canOpen.LoopTraffic -= new CANOpen.dlgLoopTraffic(LoopTraffic);
            canOpen.NotifyMessageReceived += new CANOpen.dlgNotifyMessageReceived(NotifyMessageReceived);
            canOpen.LoopTraffic += new CANOpen.dlgLoopTraffic(LoopTraffic);
        }

        public void ConnectSerialPort(int port, int baudrate) { } //no need

        public void Disconnect()
        {
            canOpen.Disconnect();
            // Only message subscribers are cleared here; traffic subscribers stay attached.
            OnMessageReceivedAction = null;
        }

        public void ExecuteCommand(string Command, uint CanID)
        {

            // Mode false goes to Execute and true to VciExecute, both with the CAN ID first.
            if (!Mode) canOpen.Execute(CanID, Command); else canOpen.VciExecute(CanID, Command);
        }

        public String[] GetCANDevices()
        {
            // Every call disconnects and replaces the CANOpen instance, dropping any previous
            // connection's handlers and filters with it.
            canOpen?.Disconnect();
            canOpen = new CANOpen(false);
            return canOpen.GetDevices();
        }

        public String GetSettings()
        {
            // Same token comparison as the constructor, but a mismatch returns an empty string
            // instead of ending the process.
            if (Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken().Select(r => r.ToString("x2")).Aggregate(string.Empty, (current, os) => current + os) != Assembly.GetCallingAssembly().GetName().GetPublicKeyToken().Select(e => e.ToString("x2")).Aggregate(string.Empty, (current, os) => current + os))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // The writer fills the StringBuilder; the using block disposes it so all output is
            // written before sb is read. The result is one root element holding seven child
            // elements, the second always empty.
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                writer.WriteStartElement(LocalizedString.SettingsRoot);
                writer.WriteElementString(LocalizedString.SettingName1, LocalizedString.SettingValue1);
                writer.WriteElementString(LocalizedString.SettingName2, string.Empty);
                writer.WriteElementString(LocalizedString.SettingName3, LocalizedString.SettingValue3);
                writer.WriteElementString(LocalizedString.SettingName4, LocalizedString.SettingValue4);
                writer.WriteElementString(LocalizedString.SettingName5, LocalizedString.SettingValue5);
                writer.WriteElementString(LocalizedString.SettingName6, LocalizedString.SettingValue6);
                writer.WriteElementString(LocalizedString.SettingName7, LocalizedString.SettingValue7);
                writer.WriteEndElement();
                writer.Flush();
            }
            return sb.ToString();
        }

        public bool IsConnected()
        {
            // Returns true whether or not ConnectCanDriver has run.
            return true; //Always connected
        }


        public String Name()
        {
            return LocalizedString.DriverName;
        }

        public string ReadCommand(string Command, uint CanID)
        {
            if (!Mode)
            {
                // In plain mode the special read command is not read at all: it sends the special
                // command and returns an empty string. In Vci mode the same text is passed
                // straight to VciRead.
                if (Command.Equals(LocalizedString.SpecialReadCommand))
                {
                    canOpen.SendSpecialCommand(CanID);
                    return string.Empty;
                }
                return canOpen.Read(CanID, Command);
            }
            else
            {
                // The cast throws InvalidCastException if VciRead returns anything other than a
                // string or null.
                return (string)canOpen.VciRead(Command, CanID, false);
            }
        }

        public uint ReadCommandInt(string Command, uint CanID)
        {
            if (!Mode)
            {
                if (Command.Equals(LocalizedString.SpecialReadIntCommand))
                {
                    canOpen.SendSpecialCommand(CanID);
                    return 0;
                }
                return canOpen.ReadInt(CanID, Command);
            }
            else
            {
                // This unboxes, so VciRead must return a boxed uint exactly; a boxed int, for
                // example, throws InvalidCastException.
                return (uint)canOpen.VciRead(Command, CanID, true);
            }
        }
        public void Reconnect()
        {
        }

        public void SetFilter(uint id, bool active)
        {
            canOpen.SetFilter(id, active);
        }

        public String Status() { return string.Empty; }

        public String Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void WriteCommand(string Command, string Value, uint CanID)
        {
            if (!Mode)
            {
                if (Value.Contains(LocalizedString.ValueSearchText))
                {
                    // Every occurrence of the search text is replaced before the value is written
                    // and logged.
                    Value = Value.Replace(LocalizedString.ValueSearchText, LocalizedString.ValueReplaceText);
                }
                canOpen.Write(CanID, Command, Value);
                Console.WriteLine(LocalizedString.WriteLogPrefix + Command + LocalizedString.WriteLogSeparator + Value);
                // Only the plain path waits for a response; the Vci path returns right after
                // VciWrite.
                canOpen.WaitForResponse(5, true);
            }
            else canOpen.VciWrite(Command, Value, CanID);
        }

        public List<Registers> DeviceRegisters
        {
            get
            {
                Registers myLocalRegister;
                List<Registers> myRegs = new List<Registers>();

                // Objects not marked readable are left out of the list.
                foreach (CANOpen.SDODeviceObjects obj in canOpen.DeviceRegisters.Where(_ => _.readable == true))
                {
                    myLocalRegister = new Registers();
                    myLocalRegister.SubIndex = obj.subindex;
                    myLocalRegister.DataType = obj.type;
                    myLocalRegister.Command = obj.name;
                    // Packs dataset into bits 16 and up, subindex into bits 8 to 15 and a size
                    // code into the low bits: 1 for byte, 2 for UInt16, 4 for anything else.
                    // Example: dataset 0x1018, subindex 2, UInt32 gives 0x10180000 + 0x200 + 4 =
                    // 0x10180204.
                    myLocalRegister.Register = (obj.dataset << 16) + (obj.subindex << 8) + (typeof(byte) == obj.type ? 1 : typeof(UInt16) == obj.type ? 2 : 4); //hint to avoid key duplicates

                    myRegs.Add(myLocalRegister);
                }
                return myRegs;
            }
        }

        /// <summary>
        /// False selects CANOpen's plain methods and true its Vci methods. ConnectCanDriver hands
        /// the value to SetMode, so a change made after connecting alters only this class's
        /// dispatch until the next connect.
        /// </summary>
        public bool Mode { get; set; }

    }
}
