// Stands in for the Vector XL Driver Library .NET wrapper (vxlapi_NET): the XL constants the
// PelriRio driver uses.
namespace vxlapi_NET
{
    public class XLDefine
    {
        public enum XL_Status
        {
            XL_SUCCESS,
            XL_ERR_QUEUE_IS_EMPTY,
            XL_ERROR,
        }

        public enum XL_BusTypes
        {
            XL_BUS_TYPE_CAN,
        }

        /// <summary>The driver tests a channel's capabilities bit by bit.</summary>
        public enum XL_BusCapabilities
        {
            XL_BUS_ACTIVE_CAP_CAN = 1,
        }

        public enum XL_HardwareType
        {
            XL_HWTYPE_NONE,
            XL_HWTYPE_SIMULATED,
        }

        public enum XL_EventTags
        {
            XL_RECEIVE_MSG,
            XL_TRANSMIT_MSG,
        }

        public enum XL_InterfaceVersion
        {
            XL_INTERFACE_VERSION,
        }

        public enum XL_AC_Flags
        {
            XL_ACTIVATE_NONE,
        }
    }
}
