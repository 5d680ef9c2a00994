/*
 * Holds the static defaults and the runtime settings of the Communication class, which talks to
 * CAN hardware through the Ixxat VCI and Vector XL libraries. SetVariable is the one entry point
 * that turns a named setting and its string value into a typed field. For a few names it also
 * starts, stops or re-times one of the periodic timers, and each call that gets past conversion
 * then reports the name and value through EvtCall. InitCan resets and restarts the Ixxat CAN line
 * with an optional standard-ID acceptance filter. It paces itself with Delay, which can either
 * block the caller or return a task that a one-shot timer completes.
 */
using Ixxat.Vci4;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Threading;
using System.Globalization;
using vxlapi_NET;
using System.IO.Ports;

//此PLUGIN為支援Mantra CAN 訊號顯示的格式處理
namespace PelriRio
{
    public partial class Communication
    {

        #region "Common Vars Data"
        /// <summary>
        /// Plain data holder that pairs a command string and a register number with the type and
        /// description of the value kept there.
        /// </summary>
        public class Registers
        {
            public string Command;
            public int Register;
            public Type DataType;
            public string Description;
        }

        private sealed partial class CapturedText
        {
            /// <summary>
            /// This is the only member in this part of the class; because the class is partial, its
            /// other parts can add more.
            /// </summary>
            public string Text;
        }

        /// <summary>
        /// Runs once, before the first use of Communication, and sets the shared hardware state to
        /// an idle baseline: all masks at zero, the port handle and both channel indexes at -1
        /// (outside any valid index), no CAN channel and hardware type XL_HWTYPE_NONE.
        /// </summary>
        static Communication()
        {
            defaultName = "UNREADABLE";
            txMask = 0ul;
            hardwareIndex = 0u;
            portHandle = -1;
            rxMask = 0ul;
            txChannelIndex = -1;
            accessMask = 0ul;
            permissionMask = 0ul;
            rxChannelIndex = -1;
            // Auto-reset and created unsignaled: each Set releases one waiting thread, and the
            // handle then returns to unsignaled by itself.
            waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, null);
            hardwareChannel = 0u;
            driverConfig = new XLClass.xl_driver_config();
            canChannel = null;
            hardwareType = XLDefine.XL_HardwareType.XL_HWTYPE_NONE;
        }
        #endregion
        #region "Get & Set Variable"
        /// <summary>
        /// Matches the setting by its exact, case-sensitive name and converts the string into the
        /// field's type. A name with no case stores nothing but still reaches EvtCall. If a value
        /// fails to convert, Convert throws before EvtCall, so the change is neither stored nor
        /// reported. Examples are "abc" for CALL_P, or "300" for a byte field such as T34LK. When
        /// the method does return, the result is always 0.
        /// </summary>
        internal int SetVariable(int index, string name, string value)
        {

            switch (name)
            {
                // Integer and byte cases parse with the current culture, and a null value converts
                // to 0 here.
                case "CALL_P": callPeriod = Convert.ToInt32(value); break;
                case "TIMER_P": timerPeriod = Convert.ToInt32(value); break;
                // Decimal values are read with the invariant culture, as in the cases below.
                case "V_DIV": voltsPerDivision = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "HZDIV": hertzPerDivision = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "PTTRG": pointTrigger = Convert.ToInt32(value); break;
                case "P_DIV": pressurePerDivision = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "PTTST": pointTest = Convert.ToInt32(value); break;
                case "PT_HI": pointHigh = Convert.ToInt32(value); break;
                case "PT_LOW": pointLow = Convert.ToInt32(value); break;
                case "TRGLV": triggerLevel = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "T_DIV": timePerDivision = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "TMRST": timerReset = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "TPSET": timePointSet = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                // The raw string is kept as given, and its integer value picks the sampling
                // interval in milliseconds. Code 0 gives 1000, and each higher code gives a
                // shorter period, down to 5 for code 8. A code outside 0 to 8 leaves the interval
                // as it was. A non-numeric string throws after triggerMode has already been
                // assigned.
                case "TRGMD":
                    triggerMode = value;
                    switch (Convert.ToInt32(triggerMode))
                    {
                        case 0:
                            sampleTimer.SetInterval(1000); break;
                        case 1:
                            sampleTimer.SetInterval(500); break;
                        case 2:
                            sampleTimer.SetInterval(200); break;
                        case 3:
                            sampleTimer.SetInterval(100); break;
                        case 4:
                            sampleTimer.SetInterval(50); break;
                        case 5:
                            sampleTimer.SetInterval(20); break;
                        case 6:
                            sampleTimer.SetInterval(18); break;
                        case 7:
                            sampleTimer.SetInterval(10); break;
                        case 8:
                            sampleTimer.SetInterval(5); break;
                    }

                    break;
                case "ENTRY": entry = value; break;
                case "SCRNT": screenCount = value; break;
                case "SSAVE": screenSave = value; break;
                case "SNUM": screenNumber = value; break;
                case "P2FMT": p2Format = value; break;
                case "EVENT": eventText = value; break;
                case "CANBD": canBaud = value; break;
                case "P1SCL": p1Scale = value; break;
                case "P2SCL": p2Scale = value; break;
                case "T34LK": t34Lock = Convert.ToByte(value); break;
                case "T34CR": t34Cr = Convert.ToByte(value); break;
                case "P1ADB": p1Adb = Convert.ToByte(value); break;
                case "P2ADB": p2Adb = Convert.ToByte(value); break;
                case "P3ADB": p3Adb = Convert.ToByte(value); break;
                case "P4ADB": p4Adb = Convert.ToByte(value); break;
                case "P5ADB": p5Adb = Convert.ToByte(value); break;
                case "TAAD1": taad1 = Convert.ToByte(value); break;
                case "DCG12": dcg12 = Convert.ToByte(value); break;
                case "DCG34": dcg34 = Convert.ToByte(value); break;
                case "DCG56": dcg56 = Convert.ToByte(value); break;
                case "DCGT1": dcgT1 = Convert.ToByte(value); break;
                case "DCGT2": dcgT2 = Convert.ToByte(value); break;
                case "DCGT3": dcgT3 = Convert.ToByte(value); break;
                case "DCGT4": dcgT4 = Convert.ToByte(value); break;
                case "DCGP1": dcgP1 = Convert.ToByte(value); break;
                // Mode 1 starts the P1 limit timer and then applies the period last set by TIMEV;
                // any other byte value stops the timer.
                case "P1LMD":
                    p1LimitMode = Convert.ToByte(value);
                    if (p1LimitMode == 1)
                    {
                        p1LimitTimer.Start();
                        p1LimitTimer.SetInterval((int)timeValue);
                    }
                    else
                    {
                        p1LimitTimer.Stop();
                    }
                    break;
                // Parsed with the current culture, unlike the invariant-culture cases, so which
                // decimal separator is accepted depends on the machine's settings. The same holds
                // for TAAD, P2ACV, T34ACV, PULSE, DUTY, FREQU and CENTR.
                case "P1ACV": p1Acv = Convert.ToSingle(value); break;
                case "TAAD": taad = Convert.ToSingle(value); break;
                case "P1ORG": p1Org = Convert.ToByte(value); break;
                case "T2ORG": t2Org = Convert.ToByte(value); break;
                case "POINT": point = Convert.ToByte(value); break;
                case "TGORG": tgOrg = Convert.ToByte(value); break;
                case "P1SET": p1Set = Convert.ToByte(value); break;
                case "P2SET": p2Set = Convert.ToByte(value); break;
                case "P3SET": p3Set = Convert.ToByte(value); break;
                case "P4SET": p4Set = Convert.ToByte(value); break;
                case "P5SET": p5Set = Convert.ToByte(value); break;
                case "P6SET": p6Set = Convert.ToByte(value); break;
                case "P7SET": p7Set = Convert.ToByte(value); break;
                case "P8SET": p8Set = Convert.ToByte(value); break;
                case "T34SE": t34Set = Convert.ToByte(value); break;
                case "P1MOD": p1Mode = Convert.ToByte(value); break;
                case "P1VAL":
                    p1Value = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    break;
                case "TLMV":
                    timeLimitValue = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    break;
                // Changes the P1 limit period even while that timer is stopped, so sending TIMEV
                // before P1LMD sets the period the timer starts with.
                case "TIMEV":
                    timeValue = Convert.ToUInt32(value);
                    p1LimitTimer.SetInterval((int)timeValue);
                    break;
                // Same start-or-stop pattern as P1LMD, using the period from TIMEV2.
                case "P2LMD":
                    p2LimitMode = Convert.ToByte(value);
                    if (p2LimitMode == 1)
                    {
                        p2LimitTimer.Start();
                        p2LimitTimer.SetInterval((int)timeValue2);
                    }
                    else
                    {
                        p2LimitTimer.Stop();
                    }
                    break;
                case "P2ACV": p2Acv = Convert.ToSingle(value); break;
                case "T34ACV": t34Acv = Convert.ToSingle(value); break;
                case "T34ORG": t34Org = Convert.ToByte(value); break;
                case "P2ORG": p2Org = Convert.ToByte(value); break;
                case "T34CU": t34Cu = Convert.ToByte(value); break;
                case "P2CU": p2Cu = Convert.ToByte(value); break;
                case "P2SEL": p2Select = Convert.ToByte(value); break;
                case "INDV1": indv1 = Convert.ToByte(value); break;
                case "MAXV1": maxV1 = Convert.ToByte(value); break;
                case "MINV1": minV1 = Convert.ToByte(value); break;
                case "AVGV1": avgV1 = Convert.ToByte(value); break;
                case "INDV2": indv2 = Convert.ToByte(value); break;
                case "MAXV2": maxV2 = Convert.ToByte(value); break;
                case "MINV2": minV2 = Convert.ToByte(value); break;
                case "AVGV2": avgV2 = Convert.ToByte(value); break;
                case "INDV3": indv3 = Convert.ToByte(value); break;
                case "LOLV1": lowLevel1 = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "HILV1": highLevel1 = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                // Re-times the P2 limit timer whether or not P2LMD has started it.
                case "TIMEV2":
                    timeValue2 = Convert.ToUInt32(value);
                    p2LimitTimer.SetInterval((int)timeValue2);
                    break;
                // Same start-or-stop pattern as P1LMD, applied to the polarity timer with the
                // period from TIMEV3.
                case "POLAR":
                    polarity = Convert.ToByte(value);
                    if (polarity == 1)
                    {
                        polarityTimer.Start();
                        polarityTimer.SetInterval((int)timeValue3);
                    }
                    else
                    {
                        polarityTimer.Stop();
                    }
                    break;
                case "PULSE": pulse = Convert.ToSingle(value); break;
                case "DUTY": duty = Convert.ToSingle(value); break;
                case "P2ORG1": p2Org1 = Convert.ToByte(value); break;
                case "ORG1T": org1T = Convert.ToByte(value); break;
                case "P2ORG2": p2Org2 = Convert.ToByte(value); break;
                case "ORG2T": org2T = Convert.ToByte(value); break;
                case "PMOTE": pMote = Convert.ToByte(value); break;
                case "P1OR1T": p1Or1T = Convert.ToByte(value); break;
                case "P1OR2T": p1Or2T = Convert.ToByte(value); break;
                case "P2HLIV": p2HighLiv = Convert.ToByte(value); break;
                case "P2LLIV": p2LowLiv = Convert.ToByte(value); break;
                case "P2ORG3": p2Org3 = Convert.ToByte(value); break;
                case "P2ORG4": p2Org4 = Convert.ToByte(value); break;
                case "P2ORG5": p2Org5 = Convert.ToByte(value); break;
                case "ORG3T": org3T = Convert.ToByte(value); break;
                case "ORG4T": org4T = Convert.ToByte(value); break;
                case "ORG5T": org5T = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                case "ST_RB": stRb = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
                // Re-times the polarity timer whether or not POLAR has started it.
                case "TIMEV3":
                    timeValue3 = Convert.ToUInt32(value);
                    polarityTimer.SetInterval((int)timeValue3);
                    break;
                // Same start-or-stop pattern as P1LMD, applied to the P2 send timer with the
                // period from TIMEV4.
                case "P2SND":
                    p2Send = Convert.ToByte(value);
                    if (p2Send == 1)
                    {
                        p2SendTimer.Start();
                        p2SendTimer.SetInterval((int)timeValue4);
                    }
                    else
                    {
                        p2SendTimer.Stop();
                    }
                    break;
                case "FREQU": frequency = Convert.ToSingle(value); break;
                case "CENTR": center = Convert.ToSingle(value); break;
                case "P1CHK": p1Check = Convert.ToByte(value); break;
                case "P3CHK": p3Check = Convert.ToByte(value); break;
                case "P4CHK": p4Check = Convert.ToByte(value); break;
                case "P5CHK": p5Check = Convert.ToByte(value); break;
                case "P6CHK": p6Check = Convert.ToByte(value); break;
                case "P7CHK": p7Check = Convert.ToByte(value); break;
                case "P8CHK": p8Check = Convert.ToByte(value); break;
                case "P9CHK": p9Check = Convert.ToByte(value); break;
                case "P1CK1": p1Check1 = Convert.ToByte(value); break;
                case "P2CK1": p2Check1 = Convert.ToByte(value); break;
                case "P1CK2": p1Check2 = Convert.ToByte(value); break;
                case "P2CK2": p2Check2 = Convert.ToByte(value); break;
                case "P2CK3": p2Check3 = Convert.ToByte(value); break;
                case "P3CK1": p3Check1 = Convert.ToByte(value); break;
                case "LWLMT":
                    lowLimit = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    break;
                case "HIGMT":
                    highLimit = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    break;
                // Re-times the P2 send timer whether or not P2SND has started it.
                case "TIMEV4":
                    timeValue4 = Convert.ToUInt32(value);
                    p2SendTimer.SetInterval((int)timeValue4);
                    break;
            }
            // Runs for every name, matched or not, passing the value as ASCII bytes together with
            // the current local time; characters outside ASCII are encoded as '?'. A null value
            // throws here, even for names whose conversion accepted it as 0.
            EvtCall(1, name, Encoding.ASCII.GetBytes(value), DateTime.Now, 1);
            return 0;

        }
        #endregion
        /// <summary>
        /// Does nothing when no Ixxat control object is present. Otherwise it waits 100 ms and
        /// resets the line. It then initialises the line at canBitrate in standard mode with error
        /// frames reported, sets the acceptance filter, reads the reader, starts the line and waits
        /// another 100 ms. Both waits block the calling thread.
        /// </summary>
        internal void InitCan(uint canId, bool useFilter)
        {
            if (canControl != null)
            {
                Delay(100, true);
                canControl.ResetLine();//重置CAN卡

                canControl.InitLine(CanOperatingModes.Standard | CanOperatingModes.ErrFrame, canBitrate);//初始化CAN卡
                if (useFilter)
                {
                    // The code canId and the mask 0xFFF together decide which standard frames are
                    // accepted; extended frames are not covered by this filter.
                    canControl.SetAccFilter(CanFilter.Std, canId, 0xFFF);//設置過濾範圍
                }
                else
                {
                    // A mask of 0 compares no identifier bits, so every standard frame is
                    // accepted.
                    canControl.SetAccFilter(CanFilter.Std, 0, 0);
                }
                // Reads whatever the reader already holds and discards the array before the line
                // starts, so frames buffered before the restart are not handed to later reads.
                canReader.ReadMessages(out ICanMessage[] messages);//讀取CAN卡數值
                canControl.StartLine(); //啟用CAN卡
                Delay(100, true);
            }
        }
        /// <summary>
        /// When blocking is true, the calling thread sleeps for the full time and returns the task
        /// completed. When it is false, the method returns at once and the task completes on a
        /// timer thread after the interval.
        /// </summary>
        internal Task Delay(int milliseconds, bool blocking = true)
        {
            // On the blocking path the task is already complete when it is returned, so awaiting
            // it adds no further wait.
            var completion = new TaskCompletionSource<bool>();
            if (blocking)
            {
                Thread.Sleep(milliseconds);
                completion.SetResult(true);
            }
            else
            {
                // The non-blocking path uses its own new completion source; the Elapsed handler
                // captures it and the method returns its task.
                completion = new TaskCompletionSource<bool>();
                var timer = new System.Timers.Timer();
                timer.Elapsed += (sender, e) => {
                    completion.SetResult(true);
                };
                // Timer.Interval must be greater than zero, so a zero or negative value throws
                // here. On the blocking path the value goes to Thread.Sleep instead, where -1
                // waits forever.
                timer.Interval = milliseconds;
                // AutoReset set to false makes Elapsed fire only once, so SetResult runs a single
                // time; a second call would throw because the task is already complete.
                timer.AutoReset = false;
                timer.Start();
            }
            return completion.Task;
        }

    }
}
