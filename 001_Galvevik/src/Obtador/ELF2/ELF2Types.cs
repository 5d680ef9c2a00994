using System.Windows.Controls;

namespace Obtador.ELF2
{
    /// <summary>
    /// How a device request goes: read the value, write it, or write it and read it back.
    /// </summary>
    internal enum eELF2RW
    {
        Read,
        Write,
        ReadWrite,
    }

    /// <summary>
    /// The factory values the factory view adjusts; each member's name is the device command.
    /// </summary>
    internal enum eFactoryAdjustable
    {
        FactoryGain,
        FactoryOffset,
        SerialNo,
    }

    /// <summary>
    /// The factory calibration points; each member's name is the device command.
    /// </summary>
    internal enum eFactoryCalPoints
    {
        FactoryCalPoint1,
        FactoryCalPoint2,
    }

    /// <summary>
    /// A segment display whose segment sizes the factory view scales with its grid.
    /// </summary>
    public class SegmentDisplay : Control
    {
        public double SegmentGapSize { get; set; }
        public double DotGapWidth { get; set; }
        public double InterstitialSegmentWidth { get; set; }
    }
}
