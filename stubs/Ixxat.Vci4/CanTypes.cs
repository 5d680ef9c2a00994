// Stands in for the IXXAT VCI4 .NET API (Ixxat.Vci4.Bal.Can): the CAN value types (bit rates,
// operating and filter modes, frame types).
using System;

namespace Ixxat.Vci4.Bal.Can
{
    /// <summary>A bit rate of a classic CAN line (the simulated line runs at any rate).</summary>
    public struct CanBitrate
    {
        public static CanBitrate Cia20KBit => new CanBitrate();
        public static CanBitrate Cia50KBit => new CanBitrate();
        public static CanBitrate _100KBit => new CanBitrate();
        public static CanBitrate Cia125KBit => new CanBitrate();
        public static CanBitrate Cia250KBit => new CanBitrate();
        public static CanBitrate Cia500KBit => new CanBitrate();
        public static CanBitrate Cia800KBit => new CanBitrate();
        public static CanBitrate Cia1000KBit => new CanBitrate();
    }

    /// <summary>A bit rate of a CAN line opened through ICanControl2.</summary>
    public struct CanBitrate2
    {
        public static CanBitrate2 Cia20KBit => new CanBitrate2();
        public static CanBitrate2 Cia50KBit => new CanBitrate2();
        public static CanBitrate2 _100KBit => new CanBitrate2();
        public static CanBitrate2 Cia125KBit => new CanBitrate2();
        public static CanBitrate2 Cia250KBit => new CanBitrate2();
        public static CanBitrate2 Cia500KBit => new CanBitrate2();
        public static CanBitrate2 Cia800KBit => new CanBitrate2();
        public static CanBitrate2 Cia1000KBit => new CanBitrate2();
    }

    [Flags]
    public enum CanOperatingModes : byte
    {
        Standard = 0x01,
        Extended = 0x02,
        ErrFrame = 0x04,
    }

    [Flags]
    public enum CanExtendedOperatingModes : byte
    {
        Undefined = 0x00,
    }

    public enum CanFilterModes : byte
    {
        Pass = 2,
    }

    public enum CanMsgFrameType : byte
    {
        Data = 0,
    }
}
