using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using PluginInterface;
using SerialDevice;
using Xunit;

namespace Galvevik.Tests
{
    /// <summary>
    /// The ModBus and Mantrabus drivers (001_Galvevik), created with new and called through
    /// IDriverInterface as the program does, against the serial device stand-in on COM47. The
    /// tests of one class run one after another, so they share the port.
    /// </summary>
    public class ModBusDriverTests : IDisposable
    {
        private const int Port = 47;

        private readonly Device _device = new Device(Port);

        public ModBusDriverTests()
        {
            // The WS_* reads ask from register 0x030A and take its 16-bit value.
            _device.Registers[0x030A] = 0x1234;
        }

        public void Dispose()
        {
            _device.Dispose();
        }

        private static IDriverInterface Create(string name)
        {
            return name == "modbus" ? new Obtador.Drivers.ModBus.Main() : new Obtador.Drivers.Mantrabus.Main();
        }

        [Theory]
        [InlineData("modbus")]
        [InlineData("mantrabus")]
        public void ConnectsAndReadsTheDevicesValues(string name)
        {
            IDriverInterface driver = Create(name);
            var traffic = new List<string>();
            driver.OnTrafficReceived += (sender, e) => traffic.Add(e.Text);

            driver.ConnectSerialPort(Port, 9600);

            Assert.True(driver.IsConnected());
            Assert.Equal(0x1234u, driver.ReadCommandInt("WS_Top", 1));
            Assert.Equal(0x1234u, driver.ReadCommandInt("WS_Bottom", 1));
            Assert.Equal(new[] { "Connected to the System", "*READ WS_Top[1]", "4660", "*READ WS_Bottom[1]", "4660" }, traffic);
            // WS_Output = FSR × corrected gross output / 0x999999, here both 0x1234.
            Assert.Equal((4660.0 * 4660.0 / 0x999999).ToString(), driver.ReadCommand("WS_Output", 1));
            driver.Disconnect();
            Assert.Equal("The driver is disconnected", driver.Status());
        }

        [Theory]
        [InlineData("2", true)]
        [InlineData("3", false)]
        public void ConnectsOnlyToVersionsOneAndTwo(string version, bool connects)
        {
            _device.Version = version;
            IDriverInterface driver = Create("modbus");

            driver.ConnectSerialPort(Port, 9600);

            Assert.Equal(connects, driver.IsConnected());
            driver.Disconnect();
        }

        [Theory]
        [InlineData("modbus")]
        [InlineData("mantrabus")]
        public void CommandWithNoCaseReadsEmpty(string name)
        {
            IDriverInterface driver = Create(name);
            driver.ConnectSerialPort(Port, 9600);

            Assert.Equal("", driver.ReadCommand("WS_Unknown", 1));
            Assert.Equal(0u, driver.ReadCommandInt("WS_Unknown", 1));
            driver.Disconnect();
        }

        [Theory]
        [InlineData("modbus")]
        [InlineData("mantrabus")]
        public void ReadsValuesAsNumbersWhateverTheCulture(string name)
        {
            IDriverInterface driver = Create(name);
            driver.ConnectSerialPort(Port, 9600);
            _device.Registers[0x030A] = 0xABCD;
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // A register above 255 reads whole; WS_Output = 0xABCD² / 0x999999 ≈ 192.2.
                Assert.Equal("43981", driver.ReadCommand("WS_Top", 1));
                Assert.Equal((43981.0 * 43981.0 / 0x999999).ToString(CultureInfo.InvariantCulture), driver.ReadCommand("WS_Output", 1));
                Assert.Equal(192u, driver.ReadCommandInt("WS_Output", 1));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            driver.Disconnect();
        }

        [Theory]
        [InlineData("modbus")]
        [InlineData("mantrabus")]
        public void WritesANumberToTheDevice(string name)
        {
            IDriverInterface driver = Create(name);
            var requests = new List<string>();
            _device.Log = text => { if (text.StartsWith("<- ")) requests.Add(text); };
            driver.ConnectSerialPort(Port, 9600);

            driver.WriteCommand("WS_Top", "300.7", 1);

            // One request after the handshake: function 06, register 0x00AA of slave 0x0A, 300.
            Assert.Equal(new[] { "<- :2007", "<- :0007", "<- :0A0600AA012C19" }, requests);
            Assert.Equal(300, _device.Registers[0x00AA]);
            driver.Disconnect();
        }

        [Fact]
        public void DeviceThatDoesNotAnswer()
        {
            IDriverInterface driver = Create("modbus");
            driver.ConnectSerialPort(Port, 9600);
            _device.Mute = true;

            // The Modbus read times out after the driver's 300 ms.
            Assert.Throws<TimeoutException>(() => driver.ReadCommand("WS_Top", 1));
            driver.Disconnect();

            // No version reply: the connect is refused.
            driver.ConnectSerialPort(Port, 9600);
            Assert.False(driver.IsConnected());
            driver.Disconnect();
        }

        [Fact]
        public void WaitsForASlowDevice()
        {
            // The device answers each request 100 ms late, as at a low baud rate.
            _device.Log = text => { if (text.StartsWith("<- :0007") || text.StartsWith("<- :11")) Thread.Sleep(100); };
            IDriverInterface driver = Create("modbus");

            driver.ConnectSerialPort(Port, 1200);

            Assert.True(driver.IsConnected());
            Assert.Equal("4660", driver.ReadCommand("WS_Top", 1));
            driver.Disconnect();
        }

        [Theory]
        [InlineData("3")]
        [InlineData("x")]
        public void ARefusedConnectReleasesThePort(string version)
        {
            _device.Version = version;
            IDriverInterface driver = Create("modbus");
            // The device keeps the line open itself; the driver's port adds one more. An fd that
            // other tests close meanwhile is skipped.
            Func<string, bool> onTheLine = fd => { try { return new FileInfo(fd).LinkTarget == _device.PtyPath; } catch (IOException) { return false; } };
            Func<int> openOnTheLine = () => Directory.GetFiles("/proc/self/fd").Count(onTheLine);
            int open = openOnTheLine();

            driver.ConnectSerialPort(Port, 9600);

            Assert.False(driver.IsConnected());
            Assert.Equal(open, openOnTheLine());
            _device.Version = "1";
            driver.ConnectSerialPort(Port, 9600);
            Assert.True(driver.IsConnected());
            driver.Disconnect();
        }
    }
}
