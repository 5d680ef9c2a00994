using Obtador.Drivers.ModBus;
using PluginInterface;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Obtador.Drivers.Mantrabus
{
    /// <summary>
    /// IDriverInterface implementation that forwards to Communication and discards its int return
    /// codes.
    /// </summary>
    public class Main : IDriverInterface
    {
        internal const string StationMismatchMessage = "The station number doesn't match";

        private Communication MyCommunication = new Communication();

        private EventHandler<MessageReceivedEventArgs> _MessageReceived;
        private EventHandler<TrafficEventArgs> _TrafficReceived;

        private bool __HasApplicationLoaded;

        private int __DriverTimeout;

        private int __MinimumDriverTimeout;

        public List<Registers> DeviceRegisters
        {
            // Each get returns a new empty list, so items added by a caller are not kept.
            get { return new List<Registers>(); }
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

        /// <summary>
        /// Get the mode of the USB port
        /// </summary>
        public bool Mode { get; set; }

        /// <summary>
        /// Clear the buffers
        /// </summary>
        public void ClearBuffers()
        { }

        /// <summary>
        /// Connect to a CAN Device using the Mantrabus Driver
        /// </summary>
        public void ConnectCanDriver(string DeviceType, string DeviceName, int Bautrate, bool Extended, uint Mask = 0)
        {
        }

        /// <summary>
        /// Connect with an Serial Port
        /// </summary>
        public void ConnectSerialPort(int port, int baudrate)
        {
            // The return code is dropped, so the outcome is visible only through IsConnected.
            // Exceptions from Communication propagate.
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
            return "Mantrabus";
        }

        /// <summary>
        /// Read command
        /// Non-static read command
        /// </summary>
        public string ReadCommand(string Command, uint CanID)
        {
            // Result is whatever Communication assigns to it, "" for a command with no case. The
            // int return code is discarded.
            string Result = string.Empty;
            _ = MyCommunication.ReadCommand((int)CanID, Command, ref Result);

            return Result;
        }

        /// <summary>
        /// Unlike the ModBus driver, CanID has no default value here, so callers must pass it.
        /// </summary>
        public uint ReadCommandInt(string Command, uint CanID)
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

        public Main()
        {
            // Mode is taken from application settings once, at construction. After that only the
            // auto-property setter changes it.
            Mode = Properties.Settings.Default.ModeSwitch;
            // Communication's status and data lines reach the host as traffic.
            MyCommunication.OnSerialPortStatusChanged += RaiseTraffic;
            MyCommunication.OnSerialPortDataReceived += RaiseTraffic;
        }

        private void RaiseTraffic(string Text)
        {
            _TrafficReceived?.Invoke(this, new TrafficEventArgs(0, Text, new byte[0], DateTime.UtcNow, 0));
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
