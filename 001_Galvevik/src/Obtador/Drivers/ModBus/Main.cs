using PluginInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Management;

namespace Obtador.Drivers.ModBus
{
    /// <summary>
    /// IDriverInterface implementation that forwards to Communication and discards its int return
    /// codes.
    /// </summary>
    public class Main : IDriverInterface
    {
        private EventHandler<MessageReceivedEventArgs> _MessageReceived;
        private EventHandler<TrafficEventArgs> _TrafficReceived;
        internal bool modeEnabled;

        private Communication MyCommunication = new Communication();
        public Main()
        {
            // Mode is taken from application settings once, at construction.
            Mode = Properties.Settings.Default.ModeSwitch;
            // Communication's status and data lines reach the host as traffic.
            MyCommunication.OnSerialPortStatusChanged += RaiseTraffic;
            MyCommunication.OnSerialPortDataReceived += RaiseTraffic;
        }

        private void RaiseTraffic(string Text)
        {
            _TrafficReceived?.Invoke(this, new TrafficEventArgs(0, Text, new byte[0], DateTime.UtcNow, 0));
        }

        event EventHandler<MessageReceivedEventArgs> IDriverInterface.OnMessageReceived
        {
            add { _MessageReceived += value; }
            remove { _MessageReceived -= value; }
        }

        event EventHandler<TrafficEventArgs> IDriverInterface.OnTrafficReceived
        {
            add { _TrafficReceived += value; }
            remove { _TrafficReceived -= value; }
        }

        public List<Registers> DeviceRegisters
        {
            // Each get returns a new empty list, so items added by a caller are not kept.
            get { return new List<Registers>(); }
        }

        /// <summary>
        /// Get the mode of the USB port
        /// </summary>
        public bool Mode
        {
            get { return modeEnabled; }
            set { modeEnabled = value; }
        }

        /// <summary>
        /// Clear the buffers
        /// </summary>
        public void ClearBuffers()
        { }

        /// <summary>
        /// Connect to a CAN Device
        /// </summary>
        public void ConnectCanDriver(string DeviceType, string DeviceName, int Bautrate, bool Extended, uint Mask = 0)
        {
        }

        /// <summary>
        /// Connect with an Serial Port
        /// </summary>
        public void ConnectSerialPort(int port, int baudrate)
        {
            // A -1 from a failed device check is dropped, and exceptions from opening the port
            // propagate. Callers should use IsConnected to learn the outcome.
            _ = MyCommunication.OpenPort(port, baudrate);
        }

        /// <summary>
        /// Disconnect the device
        /// </summary>
        public void Disconnect()
        {
            _ = MyCommunication.ClosePort();
        }

        /// <summary>
        /// Execute a command on the CAN Driver
        /// </summary>
        public void ExecuteCommand(string Command, uint CanID)
        {
            // The uint-to-int cast wraps in an unchecked context. Example: 0x80000000 becomes
            // −2147483648.
            _ = MyCommunication.ExecuteCommand((int)CanID, Command);
        }

        public string[] GetCANDevices()
        {
            // Both elements are null.
            return new string[2];
        }

        public string GetSettings()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns driver is connected
        /// </summary>
        public bool IsConnected()
        {
            return MyCommunication.IsConnected();
        }

        /// <summary>
        /// Name of the driver
        /// </summary>
        public string Name()
        {
            return "ModBus";
        }

        /// <summary>
        /// Read command
        /// Non-static read command
        /// </summary>
        public string ReadCommand(string Command, uint CanID)
        {
            // Starting from string.Empty means an unsupported command returns "" rather than null.
            string Result = string.Empty;
            _ = MyCommunication.ReadCommand((int)CanID, Command, ref Result);

            return Result;
        }

        public uint ReadCommandInt(string Command, uint CanID = 1)
        {
            string Result = ReadCommand(Command, CanID);

            // "" from an unsupported command reads as 0, and fractional text such as WS_Output's
            // "4.967" as its whole part, 4.
            return double.TryParse(Result, NumberStyles.Float, CultureInfo.InvariantCulture, out double Value) ? (uint)Value : 0;
        }

        /// <summary>
        /// Reconnect to the device
        /// </summary>
        public void Reconnect()
        {
        }

        /// <summary>
        /// Set the can mask for the driver
        /// </summary>
        public void SetFilter(uint id, bool active)
        {
        }

        /// <summary>
        /// Get the status of the driver
        /// </summary>
        public string Status()
        {
            return IsConnected() ? "The driver is connected" : "The driver is disconnected";
        }

        /// <summary>
        /// Version of the driver
        /// </summary>
        public string Version()
        {
            return MyCommunication.Version().ToString();
        }

        /// <summary>
        /// Write command for driver
        /// </summary>
        public void WriteCommand(string Command, string Value, uint CanID)
        {
            // A number (as the host writes it, '.' for decimals) goes to the float overload, which
            // writes it; other text to the string overload, which reports the command as not
            // supported.
            if (float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float Number))
                MyCommunication.WriteCommand((int)CanID, Command, Number);
            else
                MyCommunication.WriteCommandString((int)CanID, Command, Value);
        }
    }
}
