// Stands in for the IXXAT VCI4 .NET API (Ixxat.Vci4.Bal.Can): a CAN message as the message
// factory creates it and the reader returns it.
namespace Ixxat.Vci4.Bal.Can
{
    public interface ICanMessage
    {
        uint TimeStamp { get; set; }
        uint Identifier { get; set; }
        bool ExtendedFrameFormat { get; set; }
        CanMsgFrameType FrameType { get; set; }
        byte DataLength { get; set; }
        bool SelfReceptionRequest { get; set; }
        byte this[int index] { get; set; }
    }

    internal sealed class CanMessage : ICanMessage
    {
        internal readonly byte[] Data = new byte[8];

        public uint TimeStamp { get; set; }
        public uint Identifier { get; set; }
        public bool ExtendedFrameFormat { get; set; }
        public CanMsgFrameType FrameType { get; set; }
        public byte DataLength { get; set; }
        public bool SelfReceptionRequest { get; set; }

        public byte this[int index]
        {
            get => Data[index];
            set => Data[index] = value;
        }
    }
}
