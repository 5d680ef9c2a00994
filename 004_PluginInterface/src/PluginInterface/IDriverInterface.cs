using System;
using System.Collections.Generic;

namespace PluginInterface
{
    /// <summary>
    /// The contract of a driver plug-in: the host creates a driver, subscribes to its events and
    /// reads, writes and executes the device's commands through it.
    /// </summary>
    public interface IDriverInterface
    {
        /// <summary>
        /// Raised when a message is received from the bus.
        /// </summary>
        event EventHandler<MessageReceivedEventArgs> OnMessageReceived;

        /// <summary>
        /// Raised when traffic is seen on the bus.
        /// </summary>
        event EventHandler<TrafficEventArgs> OnTrafficReceived;

        /// <summary>
        /// The registers (object dictionary) of the device.
        /// </summary>
        List<Registers> DeviceRegisters { get; }

        /// <summary>
        /// The driver's mode: false for the device, true for the alternative (demo or Vci) path.
        /// </summary>
        bool Mode { get; set; }

        /// <summary>
        /// Clears the receive buffers.
        /// </summary>
        void ClearBuffers();

        /// <summary>
        /// Connect to a CAN device.
        /// </summary>
        /// <param name="DeviceType">The adapter type</param>
        /// <param name="DeviceName">The adapter name</param>
        /// <param name="Bautrate">The bit rate</param>
        /// <param name="Extended">True for extended (29-bit) identifiers</param>
        /// <param name="Mask">The acceptance mask</param>
        void ConnectCanDriver(string DeviceType, string DeviceName, int Bautrate, bool Extended, uint Mask = 0);

        /// <summary>
        /// Connect to a device on a serial port.
        /// </summary>
        /// <param name="port">The COM port number</param>
        /// <param name="baudrate">The baud rate</param>
        void ConnectSerialPort(int port, int baudrate);

        /// <summary>
        /// Disconnect from the device.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Execute a command on the device.
        /// </summary>
        /// <param name="Command">The command name</param>
        /// <param name="CanID">The node ID</param>
        void ExecuteCommand(string Command, uint CanID);

        /// <summary>
        /// List the available CAN adapters.
        /// </summary>
        string[] GetCANDevices();

        /// <summary>
        /// The driver's default settings.
        /// </summary>
        string GetSettings();

        /// <summary>
        /// True while connected.
        /// </summary>
        bool IsConnected();

        /// <summary>
        /// The driver's name.
        /// </summary>
        string Name();

        /// <summary>
        /// Read a command's value as text.
        /// </summary>
        /// <param name="Command">The command name</param>
        /// <param name="CanID">The node ID</param>
        string ReadCommand(string Command, uint CanID);

        /// <summary>
        /// Read a command's value as a number.
        /// </summary>
        /// <param name="Command">The command name</param>
        /// <param name="CanID">The node ID</param>
        uint ReadCommandInt(string Command, uint CanID);

        /// <summary>
        /// Reconnect to the device.
        /// </summary>
        void Reconnect();

        /// <summary>
        /// Set an acceptance filter.
        /// </summary>
        /// <param name="id">The message ID</param>
        /// <param name="active">True to accept the ID</param>
        void SetFilter(uint id, bool active);

        /// <summary>
        /// The connection status.
        /// </summary>
        string Status();

        /// <summary>
        /// The device's version.
        /// </summary>
        string Version();

        /// <summary>
        /// Write a command's value.
        /// </summary>
        /// <param name="Command">The command name</param>
        /// <param name="Value">The value</param>
        /// <param name="CanID">The node ID</param>
        void WriteCommand(string Command, string Value, uint CanID);
    }
}
