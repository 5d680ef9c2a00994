// Stands in for the Vector XL Driver Library .NET wrapper (vxlapi_NET): the XL constants the
// PelriRio driver uses, with the values of the real library.
namespace vxlapi_NET
{
    public class XLDefine
    {
        public enum XL_Status : short
        {
            XL_SUCCESS = 0,
            XL_ERR_QUEUE_IS_EMPTY = 10,
            XL_ERR_WRONG_PARAMETER = 101,
            XL_ERR_INVALID_ACCESS = 112,
            XL_ERROR = 255,
        }

        public enum XL_BusTypes : uint
        {
            XL_BUS_TYPE_CAN = 0x00000001,
        }

        public enum XL_BusCapabilities : uint
        {
            XL_BUS_ACTIVE_CAP_CAN = 0x00010000,
        }

        public enum XL_HardwareType : int
        {
            XL_HWTYPE_NONE = 0,
            XL_HWTYPE_VN1630 = 57,
        }

        public enum XL_EventTags : byte
        {
            XL_RECEIVE_MSG = 1,
            XL_TRANSMIT_MSG = 10,
        }

        public enum XL_InterfaceVersion : uint
        {
            XL_INTERFACE_VERSION = 3,
        }

        public enum XL_AC_Flags : uint
        {
            XL_ACTIVATE_NONE = 0,
        }
    }
}
