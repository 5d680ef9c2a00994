using System;
using System.Collections.Generic;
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
            // The WS_* reads ask from register 0x030A; one byte per register, low byte first.
            _device.Registers[0x030A] = 0x34;
            _device.Registers[0x030B] = 0x12;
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
            Assert.Throws<FormatException>(() => driver.ReadCommandInt("WS_Unknown", 1));
            driver.Disconnect();
        }

        [Fact]
        public void DeviceThatDoesNotAnswer()
        {
            IDriverInterface driver = Create("modbus");
            driver.ConnectSerialPort(Port, 9600);
            _device.Mute = true;

            // The Modbus read times out after the transport's 50 ms.
            Assert.Throws<TimeoutException>(() => driver.ReadCommand("WS_Top", 1));
            driver.Disconnect();

            // No version reply: no '-' is found and the Substring of ReadInput throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => driver.ConnectSerialPort(Port, 9600));
            Assert.False(driver.IsConnected());
            driver.Disconnect();
        }
    }
}
