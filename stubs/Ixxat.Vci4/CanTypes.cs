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

    /// <summary>The drivers combine these modes, so each has a bit of its own.</summary>
    [Flags]
    public enum CanOperatingModes
    {
        Standard = 1,
        Extended = 2,
        ErrFrame = 4,
    }

    /// <summary>The drivers pass only the default.</summary>
    public enum CanExtendedOperatingModes
    {
    }

    public enum CanFilterModes
    {
        Pass,
    }

    public enum CanMsgFrameType
    {
        Data,
    }
}
