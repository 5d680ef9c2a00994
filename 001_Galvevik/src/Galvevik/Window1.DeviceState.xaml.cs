namespace Galvevik
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Idle is zero, so a default-initialised DeviceState reads as Idle.
        /// </summary>
        internal enum DeviceState
        {
            Idle = 0,
            NoPinCode = 1,
            PinCodeLost = 2,
            LostDevice = 3,
            NoAudit = 4,
        }
    }
}
