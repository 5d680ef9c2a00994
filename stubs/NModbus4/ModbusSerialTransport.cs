// Stands in for NModbus4's Modbus.IO.ModbusSerialTransport: Modbus ASCII frames over a SerialPort.
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;

namespace Modbus.IO
{
    /// <summary>
    /// Sends a request and reads the reply in Modbus ASCII framing: ':', the bytes as hex, the
    /// LRC as hex, CR LF.
    /// </summary>
    public class ModbusSerialTransport : IDisposable
    {
        private readonly SerialPort _serialPort;

        internal ModbusSerialTransport(SerialPort serialPort)
        {
            _serialPort = serialPort;
        }

        /// <summary>
        /// Milliseconds to wait for a reply; the port's ReadTimeout. A reply that does not come in
        /// time gives a TimeoutException.
        /// </summary>
        public int ReadTimeout
        {
            set { _serialPort.ReadTimeout = value; }
        }

        internal byte[] UnicastMessage(byte[] request)
        {
            _serialPort.Write(":" + Convert.ToHexString(request) + Lrc(request).ToString("X2") + "\r\n");

            string line = _serialPort.ReadTo("\r\n");
            if (!line.StartsWith(":") || line.Length % 2 == 0 || line.Length < 9)
                throw new IOException("Not a Modbus ASCII frame: " + line);

            byte[] frame = Convert.FromHexString(line.Substring(1));
            byte[] response = frame.Take(frame.Length - 1).ToArray();
            if (Lrc(response) != frame[frame.Length - 1])
                throw new IOException("Checksum (LRC) failed: " + line);
            return response;
        }

        /// <summary>
        /// Longitudinal redundancy check: the two's complement of the byte sum.
        /// </summary>
        private static byte Lrc(byte[] data)
        {
            byte sum = 0;
            foreach (byte b in data)
                sum += b;
            return (byte)-sum;
        }

        public void Dispose()
        {
            _serialPort.Dispose();
        }
    }
}
