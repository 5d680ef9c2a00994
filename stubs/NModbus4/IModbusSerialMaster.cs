// Stands in for NModbus4's Modbus.Device.IModbusSerialMaster: only the members the ModBus driver calls.
using System;
using Modbus.IO;

namespace Modbus.Device
{
    /// <summary>
    /// A Modbus master on a serial line.
    /// </summary>
    public interface IModbusSerialMaster : IDisposable
    {
        /// <summary>
        /// The transport the master talks through.
        /// </summary>
        ModbusSerialTransport Transport { get; }

        /// <summary>
        /// Reads contiguous holding registers (function 03).
        /// </summary>
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        /// <summary>
        /// Writes one holding register (function 06).
        /// </summary>
        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);
    }
}
