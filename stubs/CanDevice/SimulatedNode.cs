// A device stand-in: the one simulated node on the simulated CAN bus (stands in for the embedded
// device the drivers talk to). This piece holds the node's frame handling and its CANopen object
// table and answers CANopen expedited SDO; other pieces of this partial class add their own frame
// handlers in AddHandlers().
using System;
using System.Collections.Generic;

namespace CanDevice
{
    /// <summary>
    /// The simulated node: answers the frames the drivers send and keeps the values written to it.
    /// </summary>
    public partial class SimulatedNode
    {
        private readonly CanBusAttachment port;

        /// <summary>
        /// The frame handlers, asked in order; the first that returns true has taken the frame.
        /// </summary>
        private readonly List<Func<CanFrame, bool>> handlers = new List<Func<CanFrame, bool>>();

        internal SimulatedNode(CanBus bus, byte nodeId)
        {
            NodeId = nodeId;
            // The standard communication objects of CiA 301 (values of at most four bytes).
            Objects = new Dictionary<uint, byte[]>
            {
                [Key(0x1000, 0)] = BitConverter.GetBytes(0u),             // device type
                [Key(0x1001, 0)] = new byte[] { 0 },                      // error register
                [Key(0x1005, 0)] = BitConverter.GetBytes(0x80u),          // COB-ID SYNC
                [Key(0x1006, 0)] = BitConverter.GetBytes(0u),             // communication cycle period
                [Key(0x100C, 0)] = BitConverter.GetBytes((ushort)0),      // guard time
                [Key(0x100D, 0)] = new byte[] { 0 },                      // life time factor
                [Key(0x1010, 1)] = BitConverter.GetBytes(1u),             // store parameters: on command
                [Key(0x1011, 1)] = BitConverter.GetBytes(1u),             // restore default parameters
                [Key(0x1011, 2)] = BitConverter.GetBytes(1u),             // restore communication parameters
                [Key(0x1014, 0)] = BitConverter.GetBytes(0x80u + nodeId), // COB-ID EMCY
                [Key(0x1017, 0)] = BitConverter.GetBytes((ushort)0),      // producer heartbeat time
                [Key(0x1018, 0)] = new byte[] { 4 },                      // identity: number of entries
                [Key(0x1018, 1)] = BitConverter.GetBytes(0u),             // vendor id
                [Key(0x1018, 2)] = BitConverter.GetBytes(0u),             // product code
                [Key(0x1018, 3)] = BitConverter.GetBytes(0u),             // revision number
                [Key(0x1018, 4)] = BitConverter.GetBytes(0u),             // serial number
            };
            handlers.Add(AnswerSdo);
            AddHandlers();
            port = bus.Attach();
            port.FrameReceived += Receive;
        }

        /// <summary>Other pieces of this class add their frame handlers to handlers here.</summary>
        partial void AddHandlers();

        /// <summary>The CANopen node id (1..127) the node answers SDO for.</summary>
        private byte NodeId { get; }

        /// <summary>
        /// The object table: key index &lt;&lt; 8 | subindex (see Key), value the object's bytes,
        /// least significant first.
        /// </summary>
        private Dictionary<uint, byte[]> Objects { get; }

        private static uint Key(ushort index, byte subIndex)
        {
            return (uint)index << 8 | subIndex;
        }

        /// <summary>Sends a frame from the node.</summary>
        protected void Send(uint id, byte[] data, bool extended = false)
        {
            port.Transmit(id, data, extended);
        }

        private void Receive(CanFrame frame)
        {
            foreach (var handler in handlers)
            {
                if (handler(frame)) return;
            }
        }

        /// <summary>
        /// CANopen expedited SDO (CiA 301): request on 0x600 + node id, answer on 0x580 + node id.
        /// Upload (0x40) answers the kept bytes; expedited download (0x2x with e = 1) keeps the
        /// bytes and confirms with 0x60; anything else, or an unknown object on upload, is aborted
        /// (0x80 with the abort code).
        /// </summary>
        private bool AnswerSdo(CanFrame frame)
        {
            if (frame.Extended || frame.Id != 0x600u + NodeId || frame.Data.Length != 8) return false;

            byte[] request = frame.Data;
            ushort index = (ushort)(request[1] | request[2] << 8);
            byte subIndex = request[3];
            uint key = Key(index, subIndex);
            byte[] answer = new byte[8];
            answer[1] = request[1];
            answer[2] = request[2];
            answer[3] = request[3];
            uint abortCode = 0;

            lock (Objects)
            {
                int command = request[0] >> 5;
                if (command == 2) // initiate upload
                {
                    if (Objects.TryGetValue(key, out byte[] value))
                    {
                        answer[0] = (byte)(0x43 | (4 - value.Length) << 2);
                        Array.Copy(value, 0, answer, 4, value.Length);
                    }
                    else abortCode = 0x06020000; // object does not exist
                }
                else if (command == 1 && (request[0] & 0x02) != 0) // initiate download, expedited
                {
                    int length = (request[0] & 0x01) != 0 ? 4 - (request[0] >> 2 & 0x03) : 4;
                    byte[] value = new byte[length];
                    Array.Copy(request, 4, value, 0, length);
                    Objects[key] = value;
                    answer[0] = 0x60;
                }
                else abortCode = 0x05040001; // command specifier not valid or unknown
            }

            if (abortCode != 0)
            {
                answer[0] = 0x80;
                BitConverter.GetBytes(abortCode).CopyTo(answer, 4);
            }
            Send(0x580u + NodeId, answer);
            return true;
        }
    }
}
