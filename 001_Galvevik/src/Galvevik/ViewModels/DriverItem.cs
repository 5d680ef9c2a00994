using System;
using System.Collections.Generic;
using PluginInterface;

namespace Galvevik.ViewModels
{
    /// <summary>
    /// One entry of the driver list (DRIVERS): the name the user picks, whether the driver talks
    /// over a serial port or a CAN adapter, and how it is created. Drivers are created with new,
    /// not loaded through MEF, because 002 and 003 end the process when their caller is not this
    /// program.
    /// </summary>
    public class DriverItem
    {
        public string Name { get; set; }

        internal bool Serial { get; set; }

        internal Func<IDriverInterface> Create { get; set; }

        /// <summary>
        /// Look-up id (ResourceLoader) of the protocol the driver stands for, as the parameter
        /// export (Window1.ParameterExport) compares it.
        /// </summary>
        internal int ProtocolId { get; set; }

        /// <summary>
        /// True where the driver's Mode switches it to its demo paths (PelriRio). CANopen's Mode
        /// selects its Vci paths, and nothing reads the serial drivers' Mode.
        /// </summary>
        internal bool DemoMode { get; set; }

        /// <summary>
        /// The four drivers the program brings.
        /// </summary>
        internal static readonly IList<DriverItem> Drivers = new List<DriverItem>
        {
            new DriverItem { Name = "ModBus", Serial = true, ProtocolId = 10225, Create = () => new Obtador.Drivers.ModBus.Main() },
            new DriverItem { Name = "Mantrabus", Serial = true, ProtocolId = 8572, Create = () => new Obtador.Drivers.Mantrabus.Main() },
            new DriverItem { Name = "CANopen", Serial = false, ProtocolId = 8458, Create = () => new CANOpenLibrary.Main() },
            new DriverItem { Name = "PelriRio", Serial = false, ProtocolId = 8460, DemoMode = true, Create = () => new PelriRio.Main() },
        };
    }
}
