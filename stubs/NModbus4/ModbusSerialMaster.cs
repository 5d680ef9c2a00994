// Stands in for NModbus4's Modbus.Device.ModbusSerialMaster: a Modbus ASCII master, functions 03 and 06.
using System;
using System.IO;
using System.IO.Ports;
using Modbus.IO;

namespace Modbus.Device
{
    /// <summary>
    /// A Modbus master on a serial port.
    /// </summary>
    public class ModbusSerialMaster : IModbusSerialMaster
    {
        private ModbusSerialMaster(ModbusSerialTransport transport)
        {
            Transport = transport;
        }

        public ModbusSerialTransport Transport { get; }

        /// <summary>
        /// A master using Modbus ASCII framing (':' + hex + LRC + CRLF) over the given open port.
        /// </summary>
        public static ModbusSerialMaster CreateAscii(SerialPort serialPort)
        {
            return new ModbusSerialMaster(new ModbusSerialTransport(serialPort));
        }

        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            if (numberOfPoints < 1 || numberOfPoints > 125)
                throw new ArgumentException("numberOfPoints must be 1 to 125, not " + numberOfPoints);

            byte[] response = Transport.UnicastMessage(new byte[] { slaveAddress, 0x03,
                (byte)(startAddress >> 8), (byte)startAddress, (byte)(numberOfPoints >> 8), (byte)numberOfPoints });

            if (response[0] != slaveAddress)
                throw new IOException("Response from slave " + response[0] + ", expected " + slaveAddress);
            // A Modbus exception reply raises an IOException in this stub, where NModbus4 throws a
            // SlaveException carrying the exception code.
            if (response[1] == 0x83)
                throw new IOException("Slave " + slaveAddress + " answered with Modbus exception code " + response[2]);
            if (response[1] != 0x03 || response[2] != numberOfPoints * 2 || response.Length != 3 + response[2])
                throw new IOException("Unexpected response to function 03: " + BitConverter.ToString(response));

            ushort[] registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
                registers[i] = (ushort)((response[3 + 2 * i] << 8) | response[4 + 2 * i]);
            return registers;
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            byte[] request = { slaveAddress, 0x06, (byte)(registerAddress >> 8), (byte)registerAddress, (byte)(value >> 8), (byte)value };
            byte[] response = Transport.UnicastMessage(request);

            if (response[0] != slaveAddress)
                throw new IOException("Response from slave " + response[0] + ", expected " + slaveAddress);
            // As with function 03, an exception reply gives an IOException here rather than
            // NModbus4's SlaveException.
            if (response[1] == 0x86)
                throw new IOException("Slave " + slaveAddress + " answered with Modbus exception code " + response[2]);
            // The slave answers a done write with the request itself.
            if (!response.AsSpan().SequenceEqual(request))
                throw new IOException("Unexpected response to function 06: " + BitConverter.ToString(response));
        }

        public void Dispose()
        {
            Transport.Dispose();
        }
    }
}
