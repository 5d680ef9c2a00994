/*
 * Main is a driver plugin that a MEF container can load as IDriverInterface, and it wraps one
 * Communication object in hw. GetCANDevices builds that object and hooks its traffic callback.
 * ConnectCanDriver opens the interface and hooks its message callback. Both callbacks are
 * re-raised through the plugin's two events with Main as sender. Reads and writes go to hw's demo
 * or live calls depending on Mode.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Linq;
using System.IO;
using System.Runtime;
using System.Text;
using System.Xml;
using System.Linq.Expressions;
using System.Reflection.Emit;
using PluginInterface;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using Ixxat.Vci4;

namespace PelriRio
{
    /// <summary>
    /// The Export attribute lets a MEF composition container find this class when it asks for
    /// IDriverInterface parts.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(PluginInterface.IDriverInterface))]
    public class Main : PluginInterface.IDriverInterface
    {
        #region Constructor & variables

        /// <summary>
        /// GetCANDevices replaces this object on every call. ConnectCanDriver must run again
        /// afterwards, because the message handler it attaches lives on the old instance.
        /// </summary>
        private Communication hw;

        private event EventHandler<MessageReceivedEventArgs> _MessageReceived;

        private event EventHandler<PluginInterface.TrafficEventArgs> _TrafficReceived;

        private bool demo;

        /// <summary>
        /// The add accessor is lock-free: it combines the handler with a snapshot and publishes the
        /// result only if the field still holds that snapshot. If another thread swapped A for B in
        /// between, CompareExchange returns B, which is not A, and the loop retries with B.
        /// </summary>
        event EventHandler<MessageReceivedEventArgs> PluginInterface.IDriverInterface.OnMessageReceived
        {
            add
            {
                EventHandler<MessageReceivedEventArgs> _OnMessageReceived = this._MessageReceived;
                EventHandler<MessageReceivedEventArgs> onMessageReceived;
                do
                {
                    onMessageReceived = _OnMessageReceived;
                    EventHandler<MessageReceivedEventArgs> messageReceivedEventArg = (EventHandler<MessageReceivedEventArgs>)Delegate.Combine(onMessageReceived, value);
                    _OnMessageReceived = Interlocked.CompareExchange<EventHandler<MessageReceivedEventArgs>>(ref this._MessageReceived, messageReceivedEventArg, onMessageReceived);
                }
                while (_OnMessageReceived != onMessageReceived);
            }
            // Delegate.Remove removes the last matching entry. Removing a handler that was never
            // added yields the same list, so the exchange still succeeds and the loop ends.
            remove
            {
                EventHandler<MessageReceivedEventArgs> _OnMessageReceived = this._MessageReceived;
                EventHandler<MessageReceivedEventArgs> onMessageReceived;
                do
                {
                    onMessageReceived = _OnMessageReceived;
                    EventHandler<MessageReceivedEventArgs> messageReceivedEventArg = (EventHandler<MessageReceivedEventArgs>)Delegate.Remove(onMessageReceived, value);
                    _OnMessageReceived = Interlocked.CompareExchange<EventHandler<MessageReceivedEventArgs>>(ref this._MessageReceived, messageReceivedEventArg, onMessageReceived);
                }
                while (_OnMessageReceived != onMessageReceived);
            }
        }

        /// <summary>
        /// This event uses the same compare-and-swap loop as OnMessageReceived, on the traffic
        /// field.
        /// </summary>
        event EventHandler<TrafficEventArgs> PluginInterface.IDriverInterface.OnTrafficReceived
        {
            add
            {
                EventHandler<TrafficEventArgs> _OnTrafficReceived = this._TrafficReceived;
                EventHandler<TrafficEventArgs> trafficReceived;
                do
                {
                    trafficReceived = _OnTrafficReceived;
                    EventHandler<TrafficEventArgs> trafficEventArg = (EventHandler<TrafficEventArgs>)Delegate.Combine(trafficReceived, value);
                    _OnTrafficReceived = Interlocked.CompareExchange<EventHandler<TrafficEventArgs>>(ref this._TrafficReceived, trafficEventArg, trafficReceived);
                }
                while (_OnTrafficReceived != trafficReceived);
            }
            remove
            {
                EventHandler<TrafficEventArgs> trafficEventArg;
                EventHandler<TrafficEventArgs> _OnTrafficReceived = this._TrafficReceived;
                EventHandler<TrafficEventArgs> trafficReceived;
                do
                {
                    trafficReceived = _OnTrafficReceived;
                    trafficEventArg = (EventHandler<TrafficEventArgs>)Delegate.Remove(trafficReceived, value);
                    _OnTrafficReceived = Interlocked.CompareExchange<EventHandler<TrafficEventArgs>>(ref this._TrafficReceived, trafficEventArg, trafficReceived);
                }
                while (_OnTrafficReceived != trafficReceived);
            }
        }


        private void Hw_OnTraffic(int CanId, string message, byte[] data, DateTime time_stamp , int duration)
        {
            // Copying the field into a local first means a remove running on another thread cannot
            // null it between the check and the call.
            EventHandler<TrafficEventArgs> trafficReceived = this._TrafficReceived;
            if (trafficReceived == null)
            {
                return;
            }
            trafficReceived(this, new TrafficEventArgs(CanId, message, data, time_stamp , duration));
        }

        /// <summary>
        /// Reads and writes check Mode on each call. ConnectCanDriver passes Mode to DemoModeSetup
        /// only when it runs.
        /// </summary>
        public bool Mode
        {

            get
            {
                return this.demo;
            }
            set
            {
                this.demo = value;
            }
        }
        public Main()
        {
            // Each token byte becomes two uppercase hex digits. The executing and calling
            // assemblies must give the same string, or the process ends.
            string publicKey = string.Join("", Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken().Select(token => token.ToString("X2")));
            string publicKey2 = string.Join("", Assembly.GetCallingAssembly().GetName().GetPublicKeyToken().Select(token => token.ToString("X2")));
            if (!publicKey.Equals(publicKey2))
            {
                // Environment.Exit ends the whole host process with exit code 0, not just this
                // plugin.
                Environment.Exit(0);
            }
            Mode = false;
        }

        #endregion
        #region PluginInterface
        /// <summary>
        /// Must run before any other member that uses hw; it disconnects the previous
        /// Communication, creates a fresh one each call and hooks traffic forwarding on it.
        /// </summary>
        public string[] GetCANDevices()
        {
            // The null-conditional call skips the disconnect on the first call, when hw has not
            // been created yet.
            hw?.Disconnect();
            hw = new Communication(false);
            hw.OnTraffic += Hw_OnTraffic;
            return hw.GetCanDevices();
        }

        public void ClearBuffers()
        {

        }

        public void ConnectSerialPort(int port, int baudrate)
        {
            
        }

        public void Disconnect()
        {
            hw.Disconnect();

        }

        public void ExecuteCommand(string Command, uint CanID)
        {

            // The arguments go in the order CanID then Command, the reverse of this method's
            // parameters.
            hw.AmpBuzzings(CanID, Command);

        }

        public string GetSettings()
        {
            string publicKey = string.Join("", Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken().Select(token => token.ToString("X2")));
            // This repeats the constructor's token comparison. On a mismatch it returns an empty
            // string instead of XML.
            string publicKey2 = string.Join("", Assembly.GetCallingAssembly().GetName().GetPublicKeyToken().Select(token => token.ToString("X2")));
            bool matched = publicKey.Equals(publicKey2);
            if (!matched)
                return "";
            StringBuilder sb = new StringBuilder();
            // XmlWriter.Create on a StringBuilder uses default settings, so an XML declaration
            // comes before the root element.
            XmlWriter xmlWriter = XmlWriter.Create(sb);
            try
            {
            // The result is one ManCan element with fixed child values. Mask 4294967295 equals
            // uint.MaxValue, 0xFFFFFFFF.
            xmlWriter.WriteStartElement("ManCan");
            xmlWriter.WriteElementString("ModuleType", "OldCan");
            xmlWriter.WriteElementString("DeviceName", "");
            xmlWriter.WriteElementString("BaudRate", "1000");
            xmlWriter.WriteElementString("UseExtended", "false");
            xmlWriter.WriteElementString("Mask", "4294967295");
            xmlWriter.WriteElementString("Parameter1", "Value1");
            xmlWriter.WriteElementString("Parameter2", "Value2");
            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
            }
            finally
            {
            if (xmlWriter != null)
                {
                    xmlWriter.Dispose();
                }
            }
            // sb is read only after the writer is flushed and disposed, so all written elements
            // are in it.
            return sb.ToString();
        }

        public bool IsConnected()
        {
            return true;
        }

        public string Name()
        {
            return "Generic";
        }

        public string ReadCommand(string Command, uint CanID)
        {
            if (this.Mode)
            {
                Console.WriteLine("Demo read: " + Command);
                // The demo value is formatted with an empty format and the invariant culture, so
                // the text does not change with the machine's locale.
                return this.hw.ReadCommandDemo(CanID, Command).ToString("", System.Globalization.CultureInfo.InvariantCulture);
            }
            return this.hw.ReadCommand(CanID, Command);
        }

        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void WriteCommand(string Command, string Value, uint CanID)
        {
            // The replace is case-sensitive and hits every occurrence. "false" becomes "0", but
            // "False" and "true" pass through unchanged. Value must not be null.
            Value = Value.Replace("false", "0");
            if (this.Mode)
            {
                Console.WriteLine("Demo write: " + Command);
                // The demo write casts CanID to int. In the default unchecked context an ID above
                // int.MaxValue wraps, for example 0x80000000 becomes -2147483648.
                this.hw.SetVariable((int)CanID, Command, Value);
                return;
            }
            this.hw.ExpertWrite(CanID, Command, Value);
        }

        public void ConnectCanDriver(string DeviceType, string DeviceName, int Bautrate,  bool Extended, uint Mask = 0)
        {
            // The interface is opened before DemoModeSetup and before the handler is attached, so
            // hw is configured before messages are forwarded. Mask is 0 when the caller leaves it
            // out.
            this.hw.ConnectToInterface(DeviceType, DeviceName, Bautrate, Extended, Mask);
            this.hw.DemoModeSetup(this.Mode);
            // The handler is taken off first, so connecting again on the same hw keeps one.
            this.hw.MessageReceived -= new Communication.MessageEventHandler(this.hw_OnReceived);
            this.hw.MessageReceived += new Communication.MessageEventHandler(this.hw_OnReceived);
        }

        public string Status()
        {
            return hw.CanBusStatus();
        }

        /// <summary>
        /// Each message is stamped with DateTime.Now local time when it is forwarded. Traffic
        /// events instead carry the time_stamp that hw supplies.
        /// </summary>
        private void hw_OnReceived(int CanID, byte[] Data)
        {
            EventHandler<MessageReceivedEventArgs> messageReceived = this._MessageReceived;
            if (messageReceived != null)
            {
                messageReceived(this, new MessageReceivedEventArgs(CanID, Data, DateTime.Now));
            }
        }

        public uint ReadCommandInt(string Command, uint CanID = 1)
        {
            return 0;
        }

        public void SetFilter(uint id, bool active)
        {
            // The filter ID and flag pass unchanged to hw.InitCan.
            this.hw.InitCan(id, active);
        }

        public void Reconnect()
        {

        }

        #endregion
        public List<Registers> DeviceRegisters
        {
            // Each read calls hw.GetRegisters again and returns a new list. Callers get a fresh
            // copy every time and do not share it.
            get
            {
                List<PluginInterface.Registers> list = new List<PluginInterface.Registers>();
                foreach (Communication.Registers register in this.hw.GetRegisters())
                {
                    // Four fields are copied from Communication.Registers into
                    // PluginInterface.Registers so callers see only the interface's type.
                    list.Add(new PluginInterface.Registers
                    {
                        DataType = register.DataType,
                        Register = register.Register,
                        Command = register.Command,
                        Description = register.Description
                    });
                }
                return list;
            }
        }
    }
}
