using Ixxat.Vci4;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using vxlapi_NET;

namespace PelriRio
{
    public partial class Communication
    {
        #region "Adapters"
        // Vector XL: the driver, the application name its channel is assigned to, the channel found
        // for it and the port opened on it. The receive thread waits on waitHandle.
        private static XLDriver xlDriver = new XLDriver();
        private static string defaultName;
        private static XLClass.xl_driver_config driverConfig;
        private static XLDefine.XL_HardwareType hardwareType;
        private static uint hardwareIndex, hardwareChannel;
        private static int portHandle, txChannelIndex, rxChannelIndex;
        private static ulong txMask, rxMask, accessMask, permissionMask;
        private static EventWaitHandle waitHandle;

        // IXXAT: the device, its bus access layer, the channel, line control, reader and writer of
        // the standard (ICanChannel) or the extended (ICanChannel2) path, and the receive thread.
        private static ICanChannel canChannel;
        private IVciDevice vciDevice;
        private IBalObject busAccessLayer;
        private ICanChannel2 canChannel2;
        private ICanControl canControl;
        private ICanControl2 canControl2;
        private ICanMessageReader canReader;
        private ICanMessageWriter canWriter;
        private AutoResetEvent receiveEvent;
        private Thread receiveThread;
        private CanBitrate canBitrate;
        private CanBitrate2 canBitrate2;

        /// <summary>The adapter in use: 1 IXXAT, 2 Vector, 0 none.</summary>
        private int activeAdapter;

        /// <summary>True for extended (29-bit) identifiers.</summary>
        private bool extendedIds;

        // The parameter handshake: the id and parameter index of the request, the step (2 write,
        // 6 read, 10 execute; the receive thread adds 2 on 0x06 and 3 on 0x15), the value of the
        // reply (bytes 2 to 5 reversed) and the reply's data.
        private uint requestId;
        private byte requestParameter;
        private int handshakeStep;
        private byte[] replyValue;
        private byte[] replyData;

        private List<Registers> statusRegisters = new List<Registers>();
        #endregion

        #region "Simulation"
        // The measurement: the raw value, its scale and offset, those of the scaled value, its highest
        // and lowest scaled reading, the random value and w, and the MSP2 and MSP4 limits.
        private float rawValue, rawScale, rawOffset, scaledFactor, scaledOffset, randomValue, highestScaled,
            lowestScaled, w, msp2Max, msp2Min, msp4Max, msp4Min;
        // The limit flags of the last MSP4 and MSP2 reading.
        private bool msp4AboveMax, msp4BelowMin, msp2AboveMax, msp2BelowMin;
        // The other values the demo reads.
        private float all, start, resultIG3, nextFlag, mainSP, lowCurrent, testInterval, rampCur, rampTimeOut, nextTimedout41,
            protectionType, outputType, safeCurrentFilter, testCurrentFilter, protectionCycle, pmsIG2VolOnset,
            pmsIG2PID, ig2Offset, proCurrent, rOutPMS1, rOutPMS2, rOutPMS3, rOutPMS6, rOutPMS4, rTelFail, rTelEcuFail,
            rTelHwFail, rTelComp0, rTelComp1, rTelExtFlAct1, rTelExtFlAct6, rTelExtFlAct2, rCrCurrDevErr, rTlRxCrcErr,
            rTlRxMissErr, rTxHostB1_7, rMonSvs02V3, rMonVbat1, rMonExc1, rMonChipT3, rMonVbat2, rMonPmSwT4, rPT1State,
            rPT1FaultCause, rTelPmFail, rPM1PostRsp1, rPM1PostRsp2, rPM2SwT2;

        // The simulated frames of channels A, B, C and of SimulateReceive: enable (sent when 1),
        // identifier low and high word, signal code, data type and byte order for EncodeValue, start
        // byte, the eight default bytes and the length.
        private byte fskAEnable, fskASignal, fskADataType, fskAByteOrder, fskAStartByte, fskAByte0, fskAByte1,
            fskAByte2, fskAByte3, fskAByte4, fskAByte5, fskAByte6, fskAByte7, fskALength;
        private ushort fskAIdLow, fskAIdHigh;
        private byte fskBEnable, fskBSignal, fskBDataType, fskBByteOrder, fskBStartByte, fskBByte0, fskBByte1,
            fskBByte2, fskBByte3, fskBByte4, fskBByte5, fskBByte6, fskBByte7, fskBLength;
        private ushort fskBIdLow, fskBIdHigh;
        private byte fskCEnable, fskCSignal, fskCDataType, fskCByteOrder, fskCStartByte, fskCByte0, fskCByte1,
            fskCByte2, fskCByte3, fskCByte4, fskCByte5, fskCByte6, fskCByte7, fskCLength;
        private ushort fskCIdLow, fskCIdHigh;
        private byte simEnable, simSignal, simDataType, simByteOrder, simStartByte, simByte0, simByte1, simByte2,
            simByte3, simByte4, simByte5, simByte6, simByte7, simLength;
        private ushort simIdLow, simIdHigh;

        // The run state, the scale and random source of the measurement, its timer and the frame
        // timers.
        private bool running;
        private float rawRange;
        private Random random;
        private TickTimer measurementTimer = new TickTimer();
        private TickTimer fskATimer, fskBTimer, fskCTimer, simTimer;

        // The settings SetVariable keeps.
        private int callPeriod, timerPeriod, pointTrigger, pointTest, pointHigh, pointLow;
        private float voltsPerDivision, hertzPerDivision, pressurePerDivision, triggerLevel, timePerDivision, timerReset,
            timePointSet, p1Acv, taad, p1Value, timeLimitValue, p2Acv, t34Acv, lowLevel1, highLevel1, pulse, duty, org5T,
            stRb, frequency, center, lowLimit, highLimit;
        private string triggerMode, entry, screenCount, screenSave, screenNumber, p2Format, eventText, canBaud, p1Scale, p2Scale;
        private byte t34Lock, t34Cr, p1Adb, p2Adb, p3Adb, p4Adb, p5Adb, taad1, dcg12, dcg34, dcg56, dcgT1, dcgT2, dcgT3,
            dcgT4, dcgP1, p1LimitMode, p1Org, t2Org, point, tgOrg, p1Set, p2Set, p3Set, p4Set, p5Set, p6Set, p7Set, p8Set,
            t34Set, p1Mode, p2LimitMode, t34Org, p2Org, t34Cu, p2Cu, p2Select, indv1, maxV1, minV1, avgV1, indv2, maxV2,
            minV2, avgV2, indv3, polarity, p2Org1, org1T, p2Org2, org2T, pMote, p1Or1T, p1Or2T, p2HighLiv, p2LowLiv,
            p2Org3, p2Org4, p2Org5, org3T, org4T, p2Send, p1Check, p3Check, p4Check, p5Check, p6Check, p7Check, p8Check,
            p9Check, p1Check1, p2Check1, p1Check2, p2Check2, p2Check3, p3Check1;
        private uint timeValue, timeValue2, timeValue3, timeValue4;
        private TickTimer sampleTimer = new TickTimer(), p1LimitTimer = new TickTimer(), p2LimitTimer = new TickTimer(), polarityTimer = new TickTimer(), p2SendTimer = new TickTimer();
        #endregion

        #region "Events"
        public delegate void MessageEventHandler(int CanID, byte[] Data);

        public delegate void TrafficEventHandler(int CanId, string message, byte[] data, DateTime time_stamp, int duration);

        /// <summary>Raised for every frame received and every simulated frame.</summary>
        public event MessageEventHandler MessageReceived;

        /// <summary>
        /// The traffic handlers: called for each frame sent (last argument 1) and each reply or
        /// demo value (0).
        /// </summary>
        private TrafficEventHandler EvtCall;

        public event TrafficEventHandler OnTraffic
        {
            add { EvtCall += value; }
            remove { EvtCall -= value; }
        }
        #endregion

        /// <summary>
        /// demo starts the simulation at once (see DemoModeSetup).
        /// </summary>
        public Communication(bool demo)
        {
            LoadStatusRegisters();
            DemoModeSetup(demo);
        }

        /// <summary>
        /// The IXXAT devices by description, then the Vector channels by name.
        /// </summary>
        public string[] GetCanDevices()
        {
            List<string> devices = new List<string>();
            foreach (IVciDevice device in VciServer.Instance().DeviceManager.GetDeviceList())
                devices.Add(device.Description);
            if (xlDriver.XL_OpenDriver() == XLDefine.XL_Status.XL_SUCCESS && xlDriver.XL_GetDriverConfig(ref driverConfig) == XLDefine.XL_Status.XL_SUCCESS)
            {
                for (int index = 0; index < driverConfig.channelCount; index++)
                    devices.Add(driverConfig.channel[index].name);
            }
            return devices.ToArray();
        }

        /// <summary>
        /// DeviceType "IXXAT" opens the IXXAT device described DeviceName; "VECTOR" opens the Vector
        /// channel assigned to application channel 0 of defaultName (GetCanDevices reads the
        /// driver configuration first). Any other type connects nothing.
        /// </summary>
        public void ConnectToInterface(string DeviceType, string DeviceName, int Bautrate, bool Extended, uint Mask)
        {
            extendedIds = Extended;
            switch (DeviceType)
            {
                case "IXXAT":
                    activeAdapter = 1;
                    foreach (IVciDevice device in VciServer.Instance().DeviceManager.GetDeviceList())
                    {
                        if (device.Description == DeviceName)
                            vciDevice = device;
                    }
                    InitIxxatChannel(Bautrate, Mask);
                    break;
                case "VECTOR":
                    activeAdapter = 2;
                    if (!IsDetectedCAN(0, ref txMask, ref txChannelIndex))
                        throw new Exception("No Vector CAN channel for " + defaultName);
                    accessMask = txMask;
                    permissionMask = accessMask;
                    xlDriver.XL_OpenPort(ref portHandle, defaultName, accessMask, ref permissionMask, 1024, XLDefine.XL_InterfaceVersion.XL_INTERFACE_VERSION, XLDefine.XL_BusTypes.XL_BUS_TYPE_CAN);
                    xlDriver.XL_CanSetChannelBitrate(portHandle, accessMask, (uint)Bautrate);
                    xlDriver.XL_ActivateChannel(portHandle, accessMask, XLDefine.XL_BusTypes.XL_BUS_TYPE_CAN, XLDefine.XL_AC_Flags.XL_ACTIVATE_NONE);
                    xlDriver.XL_SetNotification(portHandle, waitHandle, 1);
                    receiveThread = new Thread(new ThreadStart(this.RXThread_VECTOR)) { IsBackground = true };
                    receiveThread.Start();
                    break;
            }
        }

        /// <summary>
        /// Starts the simulation (StartCAN) when demo is true, stops it when false.
        /// </summary>
        public void DemoModeSetup(bool demo)
        {
            if (demo != IS_RUNNING())
                StartCAN(demo);
        }

        /// <summary>
        /// Stops the simulation, ends the adapter's receive thread and closes the adapter.
        /// </summary>
        public void Disconnect()
        {
            DemoModeSetup(false);
            int adapter = activeAdapter;
            activeAdapter = 0;
            if (adapter == 1)
            {
                receiveThread?.Join();
                canChannel?.Deactivate();
                canChannel2?.Deactivate();
            }
            if (adapter == 2)
            {
                waitHandle.Set();
                receiveThread?.Join();
                xlDriver.XL_ClosePort(portHandle);
                xlDriver.XL_CloseDriver();
            }
        }

        public List<Registers> GetRegisters()
        {
            return statusRegisters;
        }

        /// <summary>
        /// Reads the parameter whose index is the register number of Command, in the register's
        /// DataType.
        /// </summary>
        public string ReadCommand(uint CanID, string Command)
        {
            Registers register = Request(CanID, Command, 1, 6);
            return Convert.ToString(Convert.ChangeType(BitConverter.ToSingle(replyValue, 0), register.DataType, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        public void ExpertWrite(uint CanID, string Command, string Value)
        {
            Registers register = statusRegisters.First(entry => entry.Command == Command);
            // "true", which Main passes on as it is (false comes as 0), is written as 1.
            SendParameter(CanID, (byte)register.Register, Value == "true" ? 1f : Convert.ToSingle(Value, CultureInfo.InvariantCulture), Command);
        }

        public void AmpBuzzings(uint CanID, string Command)
        {
            Request(CanID, Command, 3, 10);
        }

        /// <summary>
        /// Sends request (1 read, 3 execute) for the parameter of Command and waits for the node's
        /// answer at step + 2, as SendParameter does for a write.
        /// </summary>
        private Registers Request(uint CanID, string Command, byte request, int step)
        {
            Registers register = statusRegisters.First(entry => entry.Command == Command);
            requestId = CanID;
            requestParameter = (byte)register.Register;
            handshakeStep = step;
            byte[] data = new byte[] { request, requestParameter, 0, 0, 0, 0 };
            EvtCall((int)CanID, Command, data, DateTime.Now, 1);
            if (activeAdapter == 1)
            {
                ICanMessage message = (ICanMessage)VciServer.Instance().MsgFactory.CreateMsg(typeof(ICanMessage));
                message.Identifier = CanID;
                message.ExtendedFrameFormat = extendedIds;
                message.FrameType = CanMsgFrameType.Data;
                message.DataLength = (byte)data.Length;
                for (int index = 0; index < data.Length; ++index)
                    message[index] = data[index];
                canWriter.SendMessage(message);
            }
            if (activeAdapter == 2)
            {
                XLClass.xl_event_collection eventCollection = new XLClass.xl_event_collection(1U);
                eventCollection.xlEvent[0].tagData.can_Msg.id = extendedIds ? CanID | 2147483648U : CanID;
                eventCollection.xlEvent[0].tagData.can_Msg.dlc = (ushort)data.Length;
                data.CopyTo(eventCollection.xlEvent[0].tagData.can_Msg.data, 0);
                eventCollection.xlEvent[0].tag = XLDefine.XL_EventTags.XL_TRANSMIT_MSG;
                xlDriver.XL_CanTransmit(portHandle, 1UL, eventCollection);
            }
            WaitForStep(step + 2);
            EvtCall((int)CanID, Command, replyData, DateTime.Now, 0);
            handshakeStep = 0;
            return register;
        }

        /// <summary>
        /// Waits up to one second for the receive thread to move the handshake to step; the node's
        /// rejection (step + 1) and the timeout throw.
        /// </summary>
        private void WaitForStep(int step)
        {
            DateTime timeout = DateTime.Now.AddSeconds(1);
            while (handshakeStep != step)
            {
                if (handshakeStep == step + 1)
                    throw new Exception("Parameter " + requestParameter + " rejected by node 0x" + requestId.ToString("X"));
                if (DateTime.Now > timeout)
                    throw new TimeoutException("No answer from node 0x" + requestId.ToString("X"));
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// IXXAT receive thread: runs while the IXXAT adapter is in use, hands every frame to
        /// MessageReceived, then moves the handshake on like RXThread_VECTOR, the reply being the
        /// frame on the request id + 1.
        /// </summary>
        private void RXThread_IXXAT()
        {
            while (activeAdapter == 1)
            {
                if (!receiveEvent.WaitOne(100))
                    continue;
                canReader.ReadMessages(out ICanMessage[] messages);
                foreach (ICanMessage message in messages)
                {
                    byte[] data = new byte[8];
                    for (int index = 0; index < message.DataLength; ++index)
                        data[index] = message[index];
                    MessageReceived?.Invoke((int)message.Identifier, data.Take(message.DataLength).ToArray());
                    int step = handshakeStep;
                    if (message.Identifier == requestId + 1 && (step == 2 || step == 6 || step == 10))
                    {
                        if (data[0] == 0x15)
                            handshakeStep = step + 3;
                        if (data[0] == 0x06 && (step != 6 || data[1] == requestParameter))
                        {
                            replyValue = new byte[] { data[5], data[4], data[3], data[2] };
                            replyData = data;
                            handshakeStep = step + 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measurement timer tick: a new raw value between 0 and rawRange.
        /// </summary>
        private void MeasurementTimer_Tick(object sender, EventArgs e)
        {
            rawValue = rawRange * (float)random.NextDouble();
        }

        /// <summary>
        /// After an MSP2 or MSP4 reading: nextFlag (NextFlag) is 1 while any limit flag is set.
        /// </summary>
        private void UpdateNextFlag()
        {
            nextFlag = (msp4AboveMax || msp4BelowMin || msp2AboveMax || msp2BelowMin) ? 1 : 0;
        }

        private float NextRandomValue()
        {
            Message_TX_0x98EF8300();
            return randomValue;
        }
    }
}
