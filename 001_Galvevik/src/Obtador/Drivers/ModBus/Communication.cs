using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using Modbus.Device;

namespace Obtador.Drivers.ModBus
{
    /// <summary>
    /// Open and close the serial port, reading and writing to it, and call back a delegate to handle incoming data
    /// </summary>
    public class Communication
    {


        /// <summary>
        /// Delegate for status events
        /// </summary>
        public delegate void StatusChanged(string Status);

        /// <summary>
        /// Delegate for data events
        /// </summary>
        public delegate void DataReceived(string Data);

        /// <summary>
        /// Status message data
        /// </summary>
        internal string lastResponse;

        /// <summary>
        /// Stream cycle time in milliseconds
        /// </summary>
        private float __AverageCycleTime = 0;
  
        /// <summary>
        /// Random number generator
        /// </summary>
        private Random MyRandomNumber;

        /// <summary>
        /// Timeout in milliseconds
        /// </summary>
        private float MyTimeout = 300;

        /// <summary>
        /// Minimum cycle time in milliseconds
        /// </summary>
        private float __MinimumCycleTime = float.MaxValue;

        /// <summary>
        /// Maximum cycle time in milliseconds
        /// </summary>
        private float __MaxCycleTime = float.MinValue;

        private float __LastCycleTime = 0;

        private bool _OutSync;

        private bool _SyncStream;

        private int __DriverTimeout = 300;

        private float __SPUpdateRate;
        private float __LastSPUpdateRate;
        private float __AverageSPUpdateRate;
        private float __MinSPUpdate;
        private float __MaxSPUpdate;

        private int __RemainderBytes;
        private int __BytesPerSecond;

        private bool __Streaming;
        private bool __Disconnect;

        private float __OffsetTime = 0;

        private string __Output;
        private string __Input;

        private string __SerialNumber;
        private string __FullScaleRange;
        private string __ApplicationName;
        private string __FullScaleOutput;
        private string __UnitsOfMeasurement;
        private string __Type;

        private string __Description;
        private string __Decimals;

        private bool _Connected = false;
        public event StatusChanged OnSerialPortStatusChanged;
        public event DataReceived OnSerialPortDataReceived;

        private FrameReceivedHandler _FrameHandler;

        private List<CommandEntry> _Commands;

        /// <summary>
        /// Modbus Master connection
        /// </summary>
        private IModbusSerialMaster master;

        private SerialPort _MyPort;

        internal delegate void FrameReceivedHandler(int station, string command, byte[] data, DateTime TimeStamp, int CycleTime);
        internal void RegisterFrameHandler(FrameReceivedHandler callback)
        {
            // Assignment replaces any handler registered before. Only one frame handler is held at
            // a time.
            _FrameHandler = callback;
        }
        internal void StopStream(FrameReceivedHandler callback)
        {
            _FrameHandler -= callback;
        }

        private void RaiseStatus(string e)
        {
            // CR and LF are stripped so each status reaches the host as one line. e must not be
            // null.
            OnSerialPortStatusChanged?.Invoke(e.Replace("\r", "").Replace("\n", ""));
        }

        private void RaiseData(string e)
        {
            // CR and LF are stripped as for status. ReadCommand passes Result here, so Result must
            // not be null.
            OnSerialPortDataReceived?.Invoke(e.Replace("\r", "").Replace("\n", ""));
        }

        public bool IsConnected()
        {
            return _Connected;
        }

        public void ClearBuffers()
        {
        }

        public float Version()
        {
            return 1.1f;
        }

        /// <summary>
        /// Both timeout fields take the value and the call always returns 0. OpenPort gives it to
        /// the Modbus transport as its ReadTimeout, and waits it for the version reply.
        /// </summary>
        public int SetTimeout(int Timeout)
        {
            MyTimeout = Timeout;

            __DriverTimeout = Timeout;

            return 0;
        }

        public int GetTimeout()
        {
            return (int)MyTimeout;
        }

        public int ExecuteCommand(int Station, string Command)
        {
            MyRandomNumber = new Random();

            RaiseStatus("*EXECUTE " + Command);

            // No cases exist, so every command gets the not-supported text.
            switch (Command)
            {
                
                default:
                    lastResponse = "The command " + Command + "is not supported, sorry.";
                    break;
            }

            RaiseData(lastResponse);

            return 0;
        }

        public int WriteCommand(int Station, string Command, float Value)
        {
            RaiseStatus("*WRITE " + Command + " Float: " + Value.ToString());
            // (int)Value truncates toward zero and its low 16 bits are written to holding register
            // 0x00AA of slave 0x0A (function 06). Example: 300.7 writes 300 = 0x12C.
            ushort Register = (ushort)(int)Value;
            master.WriteSingleRegister(0x0A, 0x00AA, Register);
            RaiseData(Register.ToString());
            return 0;
        }

        public List<string> GetSerialPorts()
        {
            return SerialPort.GetPortNames().ToList();
        }

        public int WriteCommandString(int Station, string Command, string Value)
        {
            RaiseStatus("*WRITE " + Command + " Value: " + Value);

            switch (Command)
            {
                default:
                    lastResponse = "The command " + Command + "is not supported, sorry.";
                    break;
            }

            RaiseData(lastResponse);

            return 0;
        }

        public int ReadCommand(int Station, string Command, ref string Result)
        {
            RaiseStatus("*READ " + Command + "[" + Station + "]");

            // A command with no case leaves Result as the caller passed it, and that value is
            // still reported.
            switch (Command)
            {
                case "WS_Bottom":
                    byte[] Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x02 });
                    // Buf[0] and Buf[1] are the low and high byte of the first register asked for,
                    // 0x030A. Example: {0x34, 0x12} gives 0x1234 = 4660.
                    int Bottom = Buf[0] + (Buf[1] << 8);
                    Result = Bottom.ToString();
                    break;
                case "WS_Top":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x02 });
                    int Top = Buf[0] + (Buf[1] << 8);
                    Result = Top.ToString();
                    break;
                case "WS_TopWeight":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x03 });
                    int Topw = Buf[0] + (Buf[1] << 8);
                    Result = Topw.ToString();
                    break;
                case "WS_Data":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x04 });
                    int Data = Buf[0] + (Buf[1] << 8);
                    Result = Data.ToString();
                    break;
                case "WS_RawData":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x05 });
                    int Raw = Buf[0] + (Buf[1] << 8);
                    Result = Raw.ToString();
                    break;
                case "WS_Status":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x06 });
                    int Status = Buf[0] + (Buf[1] << 8);
                    Result = Status.ToString();
                    break;
                case "WS_FSR":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x07 });
                    int FSR = Buf[0] + (Buf[1] << 8);
                    Result = FSR.ToString();
                    break;
                case "WS_MeasureData":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x08 });
                    int MD = Buf[0] + (Buf[1] << 8);
                    Result = MD.ToString();
                    break;
                case "WS_MeasureRaw":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x09 });
                    int MR = Buf[0] + (Buf[1] << 8);
                    Result = MR.ToString();
                    break;
                case "WS_CMSOutput":
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x0A });
                    int CMSOUT = Buf[0] + (Buf[1] << 8);
                    Result = CMSOUT.ToString();
                    break;
                case "WS_Output":
                    // These two reads use the same requests as WS_FSR and WS_MeasureRaw.
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x07 });
                    int FSRtheoretical = Buf[0] + (Buf[1] << 8);
                    Buf = TransmitByte(new byte[] { 0x11, 0x02, 0x03, 0x0A, 0x00, 0x09 });
                    int CorrectedGrossOutput = Buf[0] + (Buf[1] << 8);
                    // Example: 1000 × 50000 / 0x999999 (10066329) ≈ 4.967, with '.' whatever the
                    // culture, as the host reads it.
                    Result = ((double)FSRtheoretical * CorrectedGrossOutput / 0x999999).ToString(CultureInfo.InvariantCulture);
                    break;
            }

            RaiseData(Result);

            return 0;
        }

        void DumpRegisters()
        {
            // i runs from 0x00 to 0xF8 in steps of 8, giving 32 reads. Only multiples of 0x10 in
            // the first case list get the extra tab.
            for (int i = 0; i < 0x100; i += 0x8)
            {
                string Padding = "";
                switch (i) {
                    case 0x00: case 0x20: case 0x30: case 0x50: case 0x60: case 0x70: case 0x80: case 0xB0: case 0xC0: case 0xD0: case 0xE0: case 0xF0:
                        Padding = "\t";
                        break;
                    case 0x40: case 0x90: case 0xA0:
                        break;
                }
                // (byte)(i + 0xC0) wraps past 0xFF. Example: i = 0x48 gives 0x08.
                byte[] Buf = TransmitByte(new byte[] { 0x0A, 0x03, 0x00, (byte)(i + 0xC0), 0x00, 0x08 });
                Console.WriteLine("0x" + i.ToString("X2") + "\t"+Padding+ "\tBuf:\t" + BytesToHex(Buf));
            }
            byte[] Buf1 = TransmitByte(new byte[] { 0x0A, 0x11, 0x00, 0xE0, 0x25, 0x04 });
            Console.WriteLine("\tBuf1:\t" + BytesToHex(Buf1));
        }

        string BytesToHex(byte[] Bytes)
        {
            string Hex = "";
            foreach (byte Byte in Bytes)
            {
                // Each byte becomes two uppercase hex digits and a trailing space. Example: {10,
                // 255} gives "0A FF ". An empty array gives "".
                Hex += Byte.ToString("X2") + " ";
            }
            return Hex;
        }

        private byte[] TransmitByte(byte[] Input)
        {
            // Input is {slave, function, start high, start low, count high, count low}; the
            // function byte is not used, function 03 is always sent. master must exist, so
            // OpenPort must run first.
            ushort[] NewInput = Array.ConvertAll(Input, z => (ushort)z);

            ushort[] Read = master.ReadHoldingRegisters(Input[0], (ushort)((NewInput[2] << 8) | NewInput[3]), (ushort)((NewInput[4] << 8) | NewInput[5]));

            // Each 16-bit register gives two bytes, low byte first. Example: {0x1234} gives {0x34,
            // 0x12}.
            return Read.SelectMany(z => new[] { (byte)z, (byte)(z >> 8) }).ToArray();
        }

        public int OpenPort(int ComPort, int BaudRate)
        {
            // A second call while connected returns 0 and leaves the open port untouched.
            if (_Connected)
            {
                RaiseStatus("Communication System Already Connected");

                return 0;
            }

            // Example: ComPort 3 opens "COM3". Open throws if the port is missing or already in
            // use.
            SerialPort __MyComPort = new SerialPort("COM" + ComPort.ToString(), BaudRate, Parity.None, 8, StopBits.One);

            __MyComPort.Open();

            // _MyPort must be set before TransmitASCII below, which writes through it.
            _MyPort = __MyComPort;

            master = ModbusSerialMaster.CreateAscii(__MyComPort);

            master.Transport.ReadTimeout = (int)MyTimeout;

            __MyComPort.WriteLine(":2007\r\n");

            System.Threading.Thread.Sleep(1);

            // This drains whatever the first write left buffered. TransmitASCII overwrites Output,
            // so this text is never parsed.
            string Output = __MyComPort.ReadExisting();
            string Input = TransmitASCII(":0007", ref Output);

            // Versions 1 and 2 (0.01 and 0.02) are accepted; a reply that is no number in
            // −32768..32767 is refused as another version is.
            if (Int16.TryParse(Input, out short Reply) && (Reply / 100.0f == 0.01f || Reply / 100.0f == 0.02f))
            {
                _Connected = true;

                RaiseStatus("Connected to the System");

                return 0;
            }
            else
            {
                // The port is released, so that a later OpenPort can open it again.
                ClosePort();

                RaiseStatus("Communication System Error");

                return -1;
            }
        }

        private void OnDataCallback(DateTime TimeStamp, byte[] Current, int CycleTime)
        {
        }

        public int ClosePort()
        {
            // Callable before OpenPort: ?. skips Dispose when no master exists, and _Connected is
            // cleared either way.
            master?.Dispose();

            _Connected = false;

            return 0;
        }

        public void StartAsyncReading()
        {
        }

        public void StopAsyncReading()
        {
        }

        internal bool Get_Streaming()
        {
            return __Streaming;
        }

        internal void Set_Streaming(bool isOut)
        {
            __Streaming = isOut;
        }

        internal int ExecuteCommand(int Station, string Command, string Value)
        {
            MyRandomNumber = new Random();

            RaiseStatus("*EXECUTE " + Command);

            switch (Command)
            {
                
                default:
                    lastResponse = "The command " + Command + "is not supported.";
                    break;
            }

            RaiseData(lastResponse);

            return 0;
        }

        internal int ReadRegister(string Command, ref string Result)
        {
            RaiseStatus("*READ " + Command);

            MyRandomNumber = new Random();

            switch (Command)
            {
                
                default:
                    lastResponse = "The command " + Command + "is not supported.";
                    Result = lastResponse;
                    break;
            }

            RaiseData(lastResponse);

            return 0;
        }

        private string TransmitAscii(string Input)
        {
            string Outputstring = Input;

            // A CR is appended only if absent. ReadLine then waits for the port's NewLine; with
            // the default ReadTimeout it waits indefinitely.
            if (Outputstring.EndsWith("\r") == false)
                Outputstring += "\r";

            _MyPort.Write(Outputstring);

            return ReadLine();
        }

        private string TransmitASCII(string Command, ref string Output)
        {
            _MyPort.Write(Command + "\r");

            // The reply is read until its end marker '-' has come, for at most MyTimeout (300 ms
            // unless SetTimeout changed it); a reply still partial then is parsed as it stands.
            Output = "";
            DateTime Until = DateTime.UtcNow.AddMilliseconds(MyTimeout);
            while (!Output.Contains('-') && DateTime.UtcNow < Until)
            {
                System.Threading.Thread.Sleep(1);
                Output += _MyPort.ReadExisting();
            }

            return ReadInput(ref Output);
        }

        private string ReadLine()
        {
            return _MyPort.ReadLine();
        }

        private int Character2Index(int Stop)
        {
            // The result is the index just before Stop: the last character of ReadInput's text.
            // ReadInput passes the text's length when no '-' follows '>', so never -1.
            if (Stop == -1 || Stop == int.MaxValue)
                return int.MaxValue;

            return Stop - 1;
        }

        private string ReadInput(ref string Output)
        {
            int Start = Output.IndexOf('>');
            int Stop = Output.IndexOf('-', Start + 1);

            // The text between '>' and the first '-' after it, or to the end without such a '-'.
            // Example: "x>12-" gives "12". Without '>', Start is -1 and the text starts at index 0.
            return Output.Substring(Start+1, Character2Index(Stop == -1 ? Output.Length : Stop) - Start);
        }

        private class CommandEntry
        {
            public string Command;
            public int Station;
            public Type DataType;
        }
    }
}
