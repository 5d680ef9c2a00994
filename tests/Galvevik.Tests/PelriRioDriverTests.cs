/*
 * Runs the PelriRio driver over IXXAT, Vector and demo connections, checking values, reported
 * frames and filtering. Connect creates the driver, lists the adapters, sets Mode from demo and
 * opens the bus at 500 kbit/s. Parameters go to the node at CanID, and its answers come back on
 * CanID + 1. Tests that write on the bus disconnect in finally, so a failed assertion does not
 * leave the shared bus open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PluginInterface;
using Xunit;

namespace Galvevik.Tests
{
    /// <summary>
    /// The PelriRio CAN driver through IDriverInterface, over the IXXAT and Vector stand-ins on the
    /// simulated CAN bus (whose node answers the parameter frames) and in demo mode.
    /// </summary>
    [Collection("CanBus")]
    public class PelriRioDriverTests
    {
        private const uint CanID = 0x321;

        private static IDriverInterface Connect(string deviceType, bool demo = false)
        {
            IDriverInterface driver = new PelriRio.Main();
            string[] devices = driver.GetCANDevices();
            driver.Mode = demo;
            // The IXXAT adapter is taken as the first listed device and Vector as the second. DEMO
            // takes the first.
            driver.ConnectCanDriver(deviceType, devices[deviceType == "VECTOR" ? 1 : 0], 500000, false);
            return driver;
        }

        [Theory]
        [InlineData("IXXAT", "42")]
        [InlineData("VECTOR", "7")]
        public void WritesAndReadsAParameterOfTheNode(string deviceType, string value)
        {
            // Twice, as a host reconnects: the first connection's receive thread must have ended.
            for (int connection = 0; connection < 2; connection++)
            {
                IDriverInterface driver = Connect(deviceType);
                try
                {
                    // Writes a value, reads the same text back, then executes the same parameter,
                    // all on node CanID.
                    driver.WriteCommand("sys.uptime", value, CanID);
                    Assert.Equal(value, driver.ReadCommand("sys.uptime", CanID));
                    driver.ExecuteCommand("sys.uptime", CanID);
                }
                finally
                {
                    driver.Disconnect();
                }
            }
        }

        [Fact]
        public void DemoReadsItsValuesAndWritesSettings()
        {
            IDriverInterface driver = Connect("DEMO", demo: true);
            var traffic = new List<TrafficEventArgs>();
            driver.OnTrafficReceived += (sender, e) => traffic.Add(e);

            // In demo mode Regulation_Mode reads as 187, and the write below is reported as
            // traffic.
            Assert.Equal("187", driver.ReadCommand("Regulation_Mode", CanID));
            driver.WriteCommand("P1VAL", "2.5", CanID);
            driver.Disconnect();

            // The last traffic entry is the demo write, carrying the command name as text and the
            // value's ASCII text as data.
            TrafficEventArgs written = traffic.Last();
            Assert.Equal("P1VAL", written.Text);
            Assert.Equal("2.5", Encoding.ASCII.GetString(written.Data));
        }

        [Fact]
        public void DemoRejectsAnUnknownCommand()
        {
            IDriverInterface driver = Connect("DEMO", demo: true);
            // An unknown command name throws FormatException in demo mode.
            Assert.Throws<FormatException>(() => driver.ReadCommand("NoSuchCommand", CanID));
            driver.Disconnect();
        }

        [Fact]
        public void StatusReportsTheIxxatChannelAndOtherwiseTheSimulation()
        {
            IDriverInterface driver = Connect("IXXAT");
            // While connected, the status is an XML document with the channel's bus load, 0% here.
            string status = driver.Status();
            driver.Disconnect();

            Assert.StartsWith("<?xml", status);
            Assert.Contains("<Busload>0%</Busload>", status);
            // After Disconnect, Status returns a fixed text instead of the XML.
            Assert.Equal("ホストポートのシミュレーション", driver.Status());
        }

        [Fact]
        public void ReportsTheFramesSentAndReceived()
        {
            IDriverInterface driver = Connect("IXXAT");
            var traffic = new List<TrafficEventArgs>();
            var messages = new List<MessageReceivedEventArgs>();
            driver.OnTrafficReceived += (sender, e) => traffic.Add(e);
            driver.OnMessageReceived += (sender, e) => messages.Add(e);
            try
            {
                driver.WriteCommand("sys.uptime", "1", CanID);
            }
            finally
            {
                driver.Disconnect();
            }

            // The request (1.0f most significant byte first), then the node's answer.
            Assert.Equal(new byte[] { 2, 14, 0x3F, 0x80, 0, 0 }, traffic[0].Data);
            // Content is 1 for the frame sent and 0 for the answer received.
            Assert.Equal(1, traffic[0].Content);
            Assert.Equal(0, traffic[1].Content);
            MessageReceivedEventArgs answer = Assert.Single(messages, message => message.ID == CanID + 1);
            // The answer echoes register 14 and the value. Its first byte, 0x06, marks acceptance,
            // where a parameter the node lacks gets 0x15.
            Assert.Equal(new byte[] { 0x06, 14, 0x3F, 0x80, 0, 0 }, answer.Data);
        }

        [Fact]
        public void ConnectingAgainDeliversEachFrameOnce()
        {
            IDriverInterface driver = Connect("IXXAT");
            var messages = new List<MessageReceivedEventArgs>();
            driver.OnMessageReceived += (sender, e) => messages.Add(e);
            // Again without GetCANDevices, so on the same connection.
            driver.Disconnect();
            // Reconnects by adapter name. A single answer shows the first connection no longer
            // delivers frames alongside the new one.
            driver.ConnectCanDriver("IXXAT", "USB-to-CAN (simulated)", 500000, false);
            try
            {
                driver.WriteCommand("sys.uptime", "1", CanID);
            }
            finally
            {
                driver.Disconnect();
            }

            Assert.Single(messages, message => message.ID == CanID + 1);
        }

        [Fact]
        public void ConnectingToAnAdapterNotThereThrows()
        {
            IDriverInterface driver = new PelriRio.Main();
            driver.GetCANDevices();
            // An adapter name not in the list makes the connect throw, and Disconnect afterwards
            // still runs.
            Assert.ThrowsAny<Exception>(() => driver.ConnectCanDriver("IXXAT", "No such adapter", 500000, false));
            driver.Disconnect();
        }

        [Fact]
        public void NodeRejectsAParameterItDoesNotHave()
        {
            IDriverInterface driver = Connect("IXXAT");
            try
            {
                // Register 128 is past the node's parameters 0 to 127: it answers 0x15.
                Exception error = Assert.ThrowsAny<Exception>(() => driver.WriteCommand("tx.timeWatermark1", "1", CanID));
                Assert.Contains("rejected", error.Message);
            }
            finally
            {
                driver.Disconnect();
            }
        }

        [Fact]
        public void FilterKeepsOtherIdentifiersOut()
        {
            IDriverInterface driver = Connect("IXXAT");
            try
            {
                driver.SetFilter(0x100, true);
                // With only 0x100 let through, the answer on 0x322 is filtered out, so the write
                // fails with "No answer".
                Exception error = Assert.ThrowsAny<Exception>(() => driver.WriteCommand("sys.uptime", "3", CanID));
                Assert.Contains("No answer", error.Message);

                // Once the answer id 0x322 is let through as well, the same write succeeds.
                driver.SetFilter(CanID + 1, true);
                driver.WriteCommand("sys.uptime", "3", CanID);
            }
            finally
            {
                driver.Disconnect();
            }
        }
    }
}
