using System;

namespace PluginInterface
{
    /// <summary>
    /// Describes a register
    /// </summary>
    public class Registers
    {
        /// <summary>
        /// The command name
        /// </summary>
        public string Command;
        /// <summary>
        /// The register number
        /// </summary>
        public int Register;
        /// <summary>
        /// The data type of the register.
        /// </summary>
        public Type DataType;
        /// <summary>
        /// A description of the register.
        /// </summary>
        public string Description;
        /// <summary>
        /// The sub-index
        /// </summary>
        public int SubIndex;
        /// <summary>
        /// True if the register can be mapped to the process data.
        /// </summary>
        public bool AllowMapping;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Registers() { AllowMapping = false; }
    }
}
