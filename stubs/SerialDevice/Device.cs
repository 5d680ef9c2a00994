// Stands in for the serial device that the ModBus and Mantrabus drivers (001_Galvevik) talk to:
// a pseudo-terminal linked as COM<n> in the working folder, so that .NET's SerialPort("COM<n>")
// on Linux opens it. It swallows ":2007", answers the version request ":0007" with
// ">{Version}-" and answers Modbus ASCII functions 03 (read) and 06 (write) on the register
// table it holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SerialDevice
{
    public sealed class Device : IDisposable
    {
        /// <summary>
        /// The text between '>' and '-' of the version reply.
        /// </summary>
        public string Version = "1";

        /// <summary>
        /// While true the device reads and answers nothing.
        /// </summary>
        public bool Mute;

        /// <summary>
        /// The holding registers, by address. Reads and writes of an address not held get
        /// exception code 02.
        /// </summary>
        public readonly Dictionary<ushort, ushort> Registers = new Dictionary<ushort, ushort>();

        /// <summary>
        /// Called with each request and reply, for the console program.
        /// </summary>
        public Action<string> Log = delegate { };

        /// <summary>
        /// The link "COM{n}" in the working folder.
        /// </summary>
        public readonly string LinkPath;

        /// <summary>
        /// The pseudo-terminal the link points at.
        /// </summary>
        public readonly string PtyPath;

        private readonly int _master;
        private readonly int _slave;
        private readonly Thread _reader;
        private volatile bool _stop;

        public Device(int comPort)
        {
            // Registers 0x030A..0x0313: the ten the WS_* reads of the drivers ask for; 0x00AA: the
            // one the ModBus driver's write sets.
            for (ushort address = 0x030A; address <= 0x0313; address++)
                Registers[address] = 0;
            Registers[0x00AA] = 0;

            _master = posix_openpt(O_RDWR | O_NOCTTY);
            if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
                throw new IOException("No pseudo-terminal: errno " + Marshal.GetLastPInvokeError());
            PtyPath = Marshal.PtrToStringAnsi(ptsname(_master));

            // The device keeps the slave open itself, in raw mode, so the line stays up while no
            // driver has the port open.
            _slave = open(PtyPath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(_slave, termios);
            cfmakeraw(termios);
            tcsetattr(_slave, 0, termios);

            LinkPath = Path.Combine(Environment.CurrentDirectory, "COM" + comPort);
            File.Delete(LinkPath);
            File.CreateSymbolicLink(LinkPath, PtyPath);

            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "SerialDevice COM" + comPort };
            _reader.Start();
        }

        private void ReadLoop()
        {
            byte[] buffer = new byte[256];
            StringBuilder line = new StringBuilder();
            PollFd pollFd = new PollFd { fd = _master, events = POLLIN };
            while (!_stop)
            {
                if (poll(ref pollFd, 1, 50) <= 0)
                    continue;
                int count = (int)read(_master, buffer, buffer.Length);
                if (count <= 0 || Mute)
                {
                    Thread.Sleep(10);
                    continue;
                }
                for (int i = 0; i < count; i++)
                {
                    char c = (char)buffer[i];
                    if (c != '\r' && c != '\n')
                    {
                        line.Append(c);
                    }
                    else if (line.Length > 0)
                    {
                        Answer(line.ToString());
                        line.Clear();
                    }
                }
            }
        }

        private void Answer(string request)
        {
            Log("<- " + request);
            if (request == ":2007")
                return;
            if (request == ":0007")
            {
                Send(">" + Version + "-");
                return;
            }

            byte[] frame;
            try
            {
                frame = Convert.FromHexString(request.Substring(1));
            }
            catch (FormatException)
            {
                return;
            }
            // A frame that is too short or fails its LRC is ignored, as a device on the line does.
            if (!request.StartsWith(":") || frame.Length < 3 || Lrc(frame, frame.Length - 1) != frame[frame.Length - 1])
                return;

            byte slave = frame[0];
            // Function 06 writes a held register and answers with the request itself.
            if (frame[1] == 0x06 && frame.Length == 7)
            {
                ushort address = (ushort)((frame[2] << 8) | frame[3]);
                if (!Registers.ContainsKey(address))
                {
                    SendFrame(new byte[] { slave, 0x86, 0x02 });
                    return;
                }
                Registers[address] = (ushort)((frame[4] << 8) | frame[5]);
                SendFrame(frame[..6]);
                return;
            }
            if (frame[1] != 0x03 || frame.Length != 7)
            {
                SendFrame(new byte[] { slave, (byte)(frame[1] | 0x80), 0x01 });
                return;
            }
            int start = (frame[2] << 8) | frame[3];
            int points = (frame[4] << 8) | frame[5];
            if (points < 1 || points > 125)
            {
                SendFrame(new byte[] { slave, 0x83, 0x03 });
                return;
            }
            byte[] reply = new byte[3 + 2 * points];
            reply[0] = slave;
            reply[1] = 0x03;
            reply[2] = (byte)(2 * points);
            for (int i = 0; i < points; i++)
            {
                if (!Registers.TryGetValue((ushort)(start + i), out ushort value))
                {
                    SendFrame(new byte[] { slave, 0x83, 0x02 });
                    return;
                }
                reply[3 + 2 * i] = (byte)(value >> 8);
                reply[4 + 2 * i] = (byte)value;
            }
            SendFrame(reply);
        }

        private void SendFrame(byte[] data)
        {
            Send(":" + Convert.ToHexString(data) + Lrc(data, data.Length).ToString("X2") + "\r\n");
        }

        private void Send(string text)
        {
            Log("-> " + text.TrimEnd());
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            write(_master, bytes, bytes.Length);
        }

        private static byte Lrc(byte[] data, int length)
        {
            byte sum = 0;
            for (int i = 0; i < length; i++)
                sum += data[i];
            return (byte)-sum;
        }

        public void Dispose()
        {
            _stop = true;
            _reader.Join();
            File.Delete(LinkPath);
            close(_slave);
            close(_master);
        }

        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int optionalActions, byte[] termios);
        [DllImport("libc")] private static extern int poll(ref PollFd fds, ulong count, int timeout);
        [DllImport("libc")] private static extern nint read(int fd, byte[] buffer, nint count);
        [DllImport("libc")] private static extern nint write(int fd, byte[] buffer, nint count);
    }
}
