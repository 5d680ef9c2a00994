// Stands in for the serial device of the ModBus and Mantrabus drivers, as a program:
//   dotnet run --project stubs/SerialDevice -- <port> [version] [register=value ...]
// links COM<port> in the working folder to a pseudo-terminal and answers until Ctrl+C.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace SerialDevice
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SerialDevice <port> [version] [register=value ...]  (numbers decimal or 0x hex)");
                return 2;
            }
            using Device device = new Device(port);
            foreach (string arg in args[1..])
            {
                string[] pair = arg.Split('=');
                if (pair.Length == 2)
                    device.Registers[(ushort)Number(pair[0])] = (ushort)Number(pair[1]);
                else
                    device.Version = arg;
            }
            device.Log = text => Console.WriteLine(text);
            Console.WriteLine(device.LinkPath + " -> " + device.PtyPath + ", version " + device.Version + "; Ctrl+C stops");
            foreach (var register in device.Registers)
                Console.WriteLine("  register 0x" + register.Key.ToString("X4") + " = 0x" + register.Value.ToString("X2"));

            // Ctrl+C or SIGTERM ends the wait; the device then removes its link.
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Action<PosixSignalContext> onSignal = context => { context.Cancel = true; stop.Set(); };
            using PosixSignalRegistration sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal);
            using PosixSignalRegistration sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal);
            stop.Wait();
            return 0;
        }

        private static int Number(string text)
        {
            return text.StartsWith("0x") ? int.Parse(text.Substring(2), NumberStyles.HexNumber) : int.Parse(text);
        }
    }
}
