/*
 * Drives the CANopen driver through IDriverInterface against node 1 on the shared bus, checking
 * the values it returns and the frames it reports. Connect creates a driver per test and attaches
 * traffic and message handlers that keep only SDO ids. It then sets Mode, which selects what the
 * tests call the VCI and plain paths, and opens the first listed adapter. The handlers go on
 * before connecting so no reply is missed. The assertions read the queues those handlers filled,
 * and each test ends with Disconnect.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using PluginInterface;
using Xunit;

namespace Galvevik.Tests
{
    /// <summary>
    /// The CANopen driver (002) through IDriverInterface, over the Ixxat.Vci4 stand-in and the
    /// simulated CAN bus with its node (node id 1). Tests on the one simulated bus share the
    /// "CanBus" collection so they do not run at the same time.
    /// </summary>
    [Collection("CanBus")]
    public class CANOpenDriverTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these queues start empty every time. They
        /// are concurrent because the handlers may run on the driver's receive thread.
        /// </summary>
        private readonly ConcurrentQueue<TrafficEventArgs> traffic = new ConcurrentQueue<TrafficEventArgs>();
        private readonly ConcurrentQueue<MessageReceivedEventArgs> messages = new ConcurrentQueue<MessageReceivedEventArgs>();

        private IDriverInterface Connect(bool mode, uint mask = 0)
        {
            IDriverInterface driver = new CANOpenLibrary.Main();
            // Only SDO frames (0x580-0x67F): other drivers' tests may use the bus too.
            driver.OnTrafficReceived += (s, e) => { if (e.DataType >= 0x580 && e.DataType < 0x680) traffic.Enqueue(e); };
            driver.OnMessageReceived += (s, e) => { if (e.ID >= 0x580 && e.ID < 0x680) messages.Enqueue(e); };
            string[] devices = driver.GetCANDevices();
            driver.Mode = mode;
            driver.ConnectCanDriver("IXXAT", devices[0], 500000, false, mask);
            return driver;
        }

        /// <summary>The data of the request frames the driver sent, as text.</summary>
        private string[] Sent() => traffic.Where(t => t.DataType == 0x601).Select(t => BitConverter.ToString(t.Data)).ToArray();

        [Fact]
        public void Driver_WritesAnObjectAndReadsItBackFromTheNode()
        {
            IDriverInterface driver = Connect(false);

            driver.WriteCommand("ProducerHeartbeatTime", "1500", 1);
            Assert.Equal("1500", driver.ReadCommand("ProducerHeartbeatTime", 1));

            // Download request 2B 17 10 00, its confirmation 60, upload request 40, answer 4B.
            Assert.Equal(new[] { 0x2B, 0x60, 0x40, 0x4B }, traffic.Select(t => (int)t.Data[0]));
            // SDO requests to node n go on 0x600 + n and replies come back on 0x580 + n, so node 1
            // gives 0x601 and 0x581. Only the two replies also arrive as messages.
            Assert.Equal(new[] { 0x601, 0x581, 0x601, 0x581 }, traffic.Select(t => t.DataType));
            Assert.Equal(new[] { 0x581, 0x581 }, messages.Select(m => m.ID));
            driver.Disconnect();
        }

        [Fact]
        public void VciPath_WritesReadsAndExecutes()
        {
            IDriverInterface driver = Connect(true);

            driver.WriteCommand("GuardTime", "300", 1);
            Assert.Equal(300u, driver.ReadCommandInt("GuardTime", 1));
            Assert.Equal("300", driver.ReadCommand("GuardTime", 1));
            driver.ExecuteCommand("StoreParameters", 1);
            // Store writes the signature "save" to 0x1010 sub 1; the node confirms it.
            Assert.Contains("23-10-10-01-73-61-76-65", Sent());
            // The special command is an object name like any other on this path.
            Assert.Throws<ObtadorLibraryException>(() => driver.ReadCommand("SpecialReadCommand", 1));
            driver.Disconnect();
        }

        [Fact]
        public void PlainPath_ReadsNumbersAndExecutesStoreOrRestoreOnly()
        {
            IDriverInterface driver = Connect(false);

            Assert.Equal(4u, driver.ReadCommandInt("IdentityEntries", 1));
            driver.ExecuteCommand("RestoreDefaultParameters", 1);
            // This has the same download layout as the store frame, but for index 0x1011 sub 1.
            Assert.Contains("23-11-10-01-6C-6F-61-64", Sent());
            // On the plain path only store or restore objects can be executed, so GuardTime
            // throws.
            Assert.Throws<ObtadorLibraryException>(() => driver.ExecuteCommand("GuardTime", 1));
            driver.Disconnect();
        }

        [Fact]
        public void NetworkServices_GoOutUnansweredOnTheirOwnIds()
        {
            IDriverInterface driver = Connect(false);
            var sent = new ConcurrentQueue<string>();
            // NMT and SYNC use ids below 0x100, outside what Connect's handlers keep, so this
            // extra handler records them as hex id plus data.
            driver.OnTrafficReceived += (s, e) => { if (e.DataType < 0x100) sent.Enqueue(e.DataType.ToString("X") + ":" + BitConverter.ToString(e.Data)); };

            driver.ExecuteCommand("NMT_START", 1);
            driver.ExecuteCommand("SYNC", 1);
            // NMT goes out on id 0 with command 01 and node 01. SYNC goes out on 0x80 with no
            // data, so its entry ends at the colon.
            Assert.Equal(new[] { "0:01-01", "80:" }, sent);
            driver.Disconnect();
        }

        [Fact]
        public void SpecialCommand_SendsDeviceTypeRequestAndReturnsNoValue()
        {
            IDriverInterface driver = Connect(false);

            Assert.Equal(string.Empty, driver.ReadCommand("SpecialReadCommand", 1));
            Assert.Equal(0u, driver.ReadCommandInt("SpecialReadIntCommand", 1));

            // The special commands return at once with no value, so the two replies are awaited
            // here for up to 2 s.
            Assert.True(SpinWait.SpinUntil(() => messages.Count == 2, 2000));
            // 43 00 10 00 is a four-byte upload answer for object 0x1000 sub 0.
            Assert.All(messages, m => Assert.Equal(new byte[] { 0x43, 0x00, 0x10, 0x00 }, m.Data.Take(4)));
            driver.Disconnect();
        }

        [Theory]
        [InlineData(false, "ValueReplaceText")]
        [InlineData(true, "ValueSearchText")]
        public void WriteCommand_ReplacesValueTextOnPlainPathOnly(bool mode, string valueGiven)
        {
            IDriverInterface driver = Connect(mode);

            // With Mode false the error quotes ValueReplaceText, so the plain path swapped the
            // text before parsing. With Mode true it quotes the text as given.
            var error = Assert.Throws<FormatException>(() => driver.WriteCommand("GuardTime", "ValueSearchText", 1));
            Assert.Contains("'" + valueGiven + "'", error.Message);
            driver.Disconnect();
        }

        [Fact]
        public void Filters_PassOnlyActiveIdsUnderTheMask()
        {
            // Under mask 0x780 the reply id 0x581 becomes 0x581 & 0x780 = 0x580. An active 0x700
            // filter therefore blocks it, and an active 0x580 filter passes it.
            IDriverInterface driver = Connect(false, 0x780);

            driver.SetFilter(0x700, true);
            driver.ReadCommand("DeviceType", 1);
            Assert.Empty(messages);
            driver.SetFilter(0x580, true);
            driver.ReadCommand("DeviceType", 1);
            Assert.Single(messages);
            driver.SetFilter(0x580, false);
            driver.ReadCommand("DeviceType", 1);
            Assert.Single(messages);
            // Filtered replies still reach traffic: three request and reply pairs make six frames.
            Assert.Equal(6, traffic.Count);
            driver.Disconnect();
        }

        [Fact]
        public void Disconnect_DropsMessageSubscribersOnly()
        {
            IDriverInterface driver = Connect(false);
            driver.Disconnect();
            driver.ConnectCanDriver("IXXAT", driver.GetCANDevices()[0], 500000, false);

            driver.ReadCommand("DeviceType", 1);
            // Disconnect removed the OnMessageReceived handler but kept OnTrafficReceived, so only
            // traffic fills after reconnecting.
            Assert.Empty(messages);
            Assert.NotEmpty(traffic);
            driver.Disconnect();
        }

        [Fact]
        public void DeviceRegisters_PackIndexSubindexAndWidthIntoTheKey()
        {
            IDriverInterface driver = new CANOpenLibrary.Main();
            driver.GetCANDevices();

            var registers = driver.DeviceRegisters.ToDictionary(r => r.Command, r => r.Register);
            // Each key is index << 16 | subindex << 8 | width. ErrorRegister is 0x1001 sub 0 width
            // 1, and VendorId is 0x1018 sub 1 width 4.
            Assert.Equal(0x10010001, registers["ErrorRegister"]);
            Assert.Equal(0x10170002, registers["ProducerHeartbeatTime"]);
            Assert.Equal(0x10180104, registers["VendorId"]);
        }

        [Fact]
        public void UnknownObjectAndSilentNode_Throw()
        {
            IDriverInterface driver = Connect(false);

            Assert.Throws<ObtadorLibraryException>(() => driver.ReadCommand("NoSuchObject", 1));
            // No node answers on id 5, so reads and writes there fail, and the message names the
            // node.
            var error = Assert.Throws<ObtadorLibraryException>(() => driver.ReadCommand("DeviceType", 5));
            Assert.Contains("node 5", error.Message);
            Assert.Throws<ObtadorLibraryException>(() => driver.WriteCommand("GuardTime", "1", 5));
            driver.Disconnect();
        }
    }
}
