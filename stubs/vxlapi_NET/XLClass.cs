// Stands in for the Vector XL Driver Library .NET wrapper (vxlapi_NET): the XL structures the
// PelriRio driver uses (driver and channel configuration, events, CAN messages).
namespace vxlapi_NET
{
    public class XLClass
    {
        public class xl_driver_config
        {
            public uint channelCount;
            public xl_channel_config[] channel = new xl_channel_config[0];
        }

        public class xl_channel_config
        {
            public string name;
            public XLDefine.XL_BusCapabilities channelBusCapabilities;
        }

        public class xl_can_msg
        {
            /// <summary>The identifier; bit 31 set marks an extended (29-bit) identifier.</summary>
            public uint id;
            public ushort dlc;
            public byte[] data = new byte[8];

            public override string ToString()
            {
                return "id=" + id.ToString("X8") + " dlc=" + dlc + " data=" + System.BitConverter.ToString(data, 0, dlc);
            }
        }

        public class xl_tag_data
        {
            public xl_can_msg can_Msg = new xl_can_msg();
        }

        public class xl_event
        {
            public XLDefine.XL_EventTags tag;
            public xl_tag_data tagData = new xl_tag_data();
        }

        public class xl_event_collection
        {
            public uint messageCount;
            public xl_event[] xlEvent;

            public xl_event_collection(uint count)
            {
                messageCount = count;
                xlEvent = new xl_event[count];
                for (int i = 0; i < count; i++) xlEvent[i] = new xl_event();
            }
        }
    }
}
