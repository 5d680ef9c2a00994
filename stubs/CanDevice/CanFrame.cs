// A device stand-in: a frame on the simulated CAN bus (stands in for a real CAN bus).
namespace CanDevice
{
    /// <summary>
    /// One CAN frame as it travels on the simulated bus.
    /// </summary>
    public sealed class CanFrame
    {
        public CanFrame(uint id, byte[] data, bool extended, ulong timeStamp)
        {
            Id = id;
            Data = data;
            Extended = extended;
            TimeStamp = timeStamp;
        }

        /// <summary>The identifier (11 bits, or 29 bits when Extended).</summary>
        public uint Id { get; }

        /// <summary>The data bytes (0 to 8).</summary>
        public byte[] Data { get; }

        /// <summary>True for a 29-bit identifier.</summary>
        public bool Extended { get; }

        /// <summary>Microseconds since the bus started, taken when the frame was sent.</summary>
        public ulong TimeStamp { get; }
    }
}
