/*
 * Answers a named read request from values held in fields of the Communication class. A string
 * command picks one case of a single switch, and the chosen value is boxed, parsed to float and
 * returned. MSP4 and MSP2 compute readings from rawValue, rawScale and rawOffset, set their
 * above-max and below-min flags against stored limits, then call UpdateNextFlag; MSP4 also widens
 * the highestScaled and lowestScaled range. Most other commands return a field or a fixed number
 * as it stands, and rPM2PostTest draws a new value from NextRandomValue. After parsing, two
 * EvtCall events are raised, both carrying the command name, first with the command text and then
 * with the value text.
 */
using Ixxat.Vci4;
using Ixxat.Vci4.Bal.Can;
using System;
using System.Text;
using Ixxat.Vci4.Bal;
using PelriRio;
using vxlapi_NET;

namespace PelriRio
{
    public partial class Communication
    {
        /// <param name="Station"> CAN의 station number </param>
        /// <param name="Command"> 수행하고자 하는 읽기 항목들, 주로 데이터 값</param>
        /// <returns> {Command}에 대한 실제 systen에 변수의 반환</returns>
        public float ReadCommandDemo(uint Station, string Command)
        {
            // Held as object so each case can store a field of any type or a string; every case,
            // default included, assigns it, so it is never null when it reaches the parse step.
            Object retValue = null;

            // Matching is exact and case-sensitive, so "msp4" or a name with extra spaces is not
            // matched here and falls to the default case.
            switch (Command)
            {
                case "MSP4":
                    // Scaled value, e.g. rawValue=2, rawScale=3, rawOffset=1, scaledFactor=2,
                    // scaledOffset=0.5 gives ((6 - 1) * 2) - 0.5 = 9.5. It shares (rawValue * rawScale) -
                    // rawOffset with MSP2, so a change to that base term changes both commands.
                    retValue = (((rawValue * rawScale) - rawOffset) * scaledFactor) - scaledOffset;

                    // Both limit flags are recomputed on every MSP4 read, so they describe only
                    // the latest value; a reading exactly equal to msp4Max or msp4Min sets neither
                    // flag. The limit checks compare in double, while the range tracking below
                    // compares in float.
                    msp4AboveMax = (Convert.ToDouble(retValue) > msp4Max);      //측정 최대값 체크
                    msp4BelowMin = (Convert.ToDouble(retValue) < msp4Min);      //측정 최소값 체크

                    // highestScaled only ever grows across calls, so it holds the highest MSP4 reading since
                    // it was last set elsewhere.
                    if (Convert.ToSingle(retValue) > highestScaled)         // Read시 측정값의 최대치를 해당 변수에 Setting
                        highestScaled = Convert.ToSingle(retValue);

                    // lowestScaled only ever shrinks across calls; if it starts at zero, only readings below
                    // zero replace it.
                    if (lowestScaled > Convert.ToSingle(retValue))          // Read시 측정값의 최소치를 해당 변수에 Setting
                        lowestScaled = Convert.ToSingle(retValue);

                    // UpdateNextFlag runs only after msp4AboveMax and msp4BelowMin have been set,
                    // so whatever it reads of those flags is the result of this read, not the
                    // previous one.
                    this.UpdateNextFlag();
                    break;

                case "MSP2":
                    // MSP2 is the MSP4 base term without the scaledFactor scale and scaledOffset offset; it
                    // does not update highestScaled or lowestScaled.
                    retValue = (rawValue * rawScale) - rawOffset;

                    // msp2Max and msp2Min are the MSP2 limits; StartCur and StartTime return these same
                    // fields, so changing either changes both meanings.
                    msp2AboveMax = (Convert.ToDouble(retValue) > msp2Max);      //측정 최대값 체크
                    msp2BelowMin = (Convert.ToDouble(retValue) < msp2Min);      //측정 최소값 체크

                    // Called after msp2AboveMax and msp2BelowMin are set, as in MSP4.
                    this.UpdateNextFlag();
                    break;

                case "MSP3":
                    // Returns rawValue unscaled, unlike MSP2 and MSP4 which build on it.
                    retValue = rawValue;
                    break;

                // From here on, most cases copy a field into retValue with no side effect; the
                // value is converted only at the parse step after the switch.
                case "ALL":
                    retValue = all;
                    break;
                
                case "Start":
                    retValue = start;
                    break;

                case "ResultIG3":
                    retValue = resultIG3;
                    break;

                case "NextFlag":
                    retValue = nextFlag;
                    break;
                
                case "MainSP":
                    retValue = mainSP;
                    break;

                case "LowCurrent":
                    retValue = lowCurrent;
                    break;

                case "TestInterval":
                    retValue = testInterval;
                    break;

                case "StartTime":
                    retValue = msp2Min;
                    break;

                case "StartCur":
                    retValue = msp2Max;
                    break;

                // StartTimeOut and RampTime return msp4Min and msp4Max, the limits MSP4 compares
                // against, so a change to either limit also changes what these two commands
                // report.
                case "StartTimeOut":
                    retValue = msp4Min;
                    break;

                case "RampTime":
                    retValue = msp4Max;
                    break;

                case "RampCur":
                    retValue = rampCur;
                    break;

                case "RampTimeOut":
                    retValue = rampTimeOut;
                    break;

                case "NextTimedout41":
                    retValue = nextTimedout41;
                    break;

                case "Protection_Type":
                    retValue = protectionType;
                    break;

                case "Output_Type":
                    retValue = this.outputType;
                    break;

                case "Safe_Current_Filter":
                    retValue = this.safeCurrentFilter;
                    break;

                case "Test_Current_Filter":
                    retValue = this.testCurrentFilter;
                    break;

                case "Protection_Cycle":
                    retValue = this.protectionCycle;
                    break;

                case "PMS_IG2_Vol_Onset":
                    retValue = this.pmsIG2VolOnset;
                    break;

                // Regulation_Mode and PMS_IG2_Mode return fixed integers rather than a field, so
                // they report the same number on every call whatever state the object is in.
                case "Regulation_Mode":
                    retValue = 187;
                    break;

                case "PMS_IG2_Mode":
                    retValue = 266;
                    break;

                case "PMS_IG2_PID":
                    retValue = this.pmsIG2PID;
                    break;

                case "IG2_Offset":
                    retValue = this.ig2Offset;
                    break;

                case "Pro_Current":
                    retValue = this.proCurrent;
                    break;

                case "rOutPMS1":
                    retValue = this.rOutPMS1;
                    break;

                case "rOutPMS2":
                    retValue = this.rOutPMS2;
                    break;

                case "rOutPMS3":
                    retValue = this.rOutPMS3;
                    break;

                case "rOutPMS6":
                    retValue = this.rOutPMS6;
                    break;

                case "rOutPMS4":
                    retValue = this.rOutPMS4;
                    break;

                case "rTelFail":
                    retValue = this.rTelFail;
                    break;

                case "rTelEcuFail":
                    retValue = this.rTelEcuFail;
                    break;

                case "rTelHwFail":
                    retValue = this.rTelHwFail;
                    break;

                case "rTelComp0":
                    retValue = this.rTelComp0;
                    break;

                case "rTelComp1":
                    retValue = this.rTelComp1;
                    break;

                case "rTelExtFlAct1":
                    retValue = this.rTelExtFlAct1;
                    break;

                case "rTelExtFlAct6":
                    retValue = this.rTelExtFlAct6;
                    break;

                case "rTelExtFlAct2":
                    retValue = rTelExtFlAct2;
                    break;

                // From here many command names differ from the field they return; rTelExtFlAct5
                // reads fskAIdLow, for example. A command's name says nothing about its field, so
                // to move a value to another command, edit the case rather than the field.
                case "rTelExtFlAct5":
                    retValue = fskAIdLow;
                    break;

                case "rTelExtFlAct4":
                    retValue = fskAIdHigh;
                    break;

                case "rTelExtFlAct3":
                    retValue = fskAByte0;
                    break;

                case "rTelExtFlAct8":
                    retValue = fskAByte1;
                    break;

                case "rTelExtFlAct7":
                    retValue = fskAByte2;
                    break;

                case "rTestIMS":
                    retValue = fskAByte3;
                    break;

                case "rTelBus2GND":
                    retValue = fskAByte4;
                    break;
                    
                case "rCrCurrGndErr":
                    retValue = fskAByte5;
                    break;

                case "rCrCurrGndErr2":
                    retValue = fskAByte6;
                    break;

                case "rCrCurrHighErr":
                    retValue = fskAByte7;
                    break;

                case "rCrPwmHighErr":
                    retValue = fskAEnable;
                    break;

                case "rCrCurrVout":
                    retValue = fskASignal;
                    break;

                case "rCrCurrDevErr":
                    retValue = rCrCurrDevErr;
                    break;

                case "rCrAvrCurr":
                    retValue = fskAByteOrder;
                    break;

                case "rCrLimitPwm":
                    retValue = fskADataType;
                    break;

                case "rCrLimitCurr":
                    retValue = fskALength;
                    break;

                case "rCrFbDutyCnt":
                    retValue = fskAStartByte;
                    break;

                case "rTlRxCrcErr":
                    retValue = rTlRxCrcErr;
                    break;

                case "rTlRxMissErr":
                    retValue = rTlRxMissErr;
                    break;

                case "rTxHostB1_7":
                    retValue = rTxHostB1_7;
                    break;

                // rTxHostB2_6 through rMonChipT4 read the fskB fields in the same order the fskA
                // group used above: IdLow, IdHigh, Byte0 to Byte7, Enable, Signal, then ByteOrder,
                // DataType, Length and StartByte, with rMonSvs02V3 returning its own field between
                // Signal and ByteOrder.
                case "rTxHostB2_6":
                    retValue = fskBIdLow;
                    break;

                case "rTlRxHostErr":
                    retValue = fskBIdHigh;
                    break;

                case "rTlTxMissErr":
                    retValue = fskBByte0;
                    break;

                case "rTlRxMiss5":
                    retValue = fskBByte1;
                    break;

                case "rMonPwSwT":
                    retValue = fskBByte2;
                    break;

                case "rMonPmSwT":
                    retValue = fskBByte3;
                    break;

                case "rMonPmVolt1":
                    retValue = fskBByte4;
                    break;

                case "rMonPmSwT3":
                    retValue = fskBByte5;
                    break;

                case "rMonIdd":
                    retValue = fskBByte6;
                    break;

                case "rMonChipT1":
                    retValue = fskBByte7;
                    break;

                case "rMonSvs01V3":
                    retValue = fskBEnable;
                    break;

                case "rMonSvs11V8":
                    retValue = fskBSignal;
                    break;

                case "rMonSvs02V3":
                    retValue = rMonSvs02V3;
                    break;

                case "rMonSvs12V8":
                    retValue = fskBByteOrder;
                    break;

                case "rMonSvs03V3":
                    retValue = fskBDataType;
                    break;

                case "rMonSvs13V8":
                    retValue = fskBLength;
                    break;

                case "rMonChipT4":
                    retValue = fskBStartByte;
                    break;

                case "rMonVbat1":
                    retValue = rMonVbat1;
                    break;

                case "rMonExc1":
                    retValue = rMonExc1;
                    break;

                case "rMonChipT3":
                    retValue = rMonChipT3;
                    break;

                // The fskC group follows the same sixteen-field order, with rMonVbat2 taking the
                // slot between fskCSignal and fskCByteOrder that returns its own field.
                case "rActControl":
                    retValue = fskCIdLow;
                    break;

                case "rActFault":
                    retValue = fskCIdHigh;
                    break;

                case "rActSafetyFault":
                    retValue = fskCByte0;
                    break;

                case "rMonPwT":
                    retValue = fskCByte1;
                    break;

                case "rMonPmT":
                    retValue = fskCByte2;
                    break;

                case "rMonPmVolt2":
                    retValue = fskCByte3;
                    break;
                
                case "rMonPmSwT2":
                    retValue = fskCByte4;
                    break;

                case "rMonIdd2":
                    retValue = fskCByte5;
                    break;

                case "rMonIdd3":
                    retValue = fskCByte6;
                    break;

                case "rMonIdd4":
                    retValue = fskCByte7;
                    break;

                case "rMonIdd5":
                    retValue = fskCEnable;
                    break;

                case "rMonChipT2":
                    retValue = fskCSignal;
                    break;

                case "rMonVbat2":
                    retValue = rMonVbat2;
                    break;

                case "rMonExc2":
                    retValue = fskCByteOrder;
                    break;

                case "rMonPmVolt3":
                    retValue = fskCDataType;
                    break;

                case "rMonPmVolt4":
                    retValue = fskCLength;
                    break;

                case "rMonPmVolt5":
                    retValue = fskCStartByte;
                    break;

                case "rMonPmSwT4":
                    retValue = rMonPmSwT4;
                    break;

                case "rPT1State":
                    retValue = rPT1State;
                    break;

                case "rPT1FaultCause":
                    retValue = rPT1FaultCause;
                    break;

                // The sim group repeats the pattern once more, from simIdLow to simStartByte, with
                // rTelPmFail placed between simSignal and simByteOrder.
                case "rPT1OutVol":
                    retValue = simIdLow;
                    break;

                case "rPT1OutCurr":
                    retValue = simIdHigh;
                    break;

                case "rPT2OutVol":
                    retValue = simByte0;
                    break;

                case "rPT2OutCurr":
                    retValue = simByte1;
                    break;

                case "rPT3State":
                    retValue = simByte2;
                    break;

                case "rPT3FaultCause":
                    retValue = simByte3;
                    break;

                case "rPT3OutVol":
                    retValue = simByte4;
                    break;

                case "rPT3OutCurr":
                    retValue = simByte5;
                    break;

                case "rPT6State":
                    retValue = simByte6;
                    break;

                case "rPT6FaultCause":
                    retValue = simByte7;
                    break;

                case "rPT6OutVol":
                    retValue = simEnable;
                    break;

                case "rPT6OutCurr":
                    retValue = simSignal;
                    break;
                                
                case "rTelPmFail":
                    retValue = rTelPmFail;
                    break;

                case "rPM63NDO4":
                    retValue = simByteOrder;
                    break;

                case "rPM64NDO4":
                    retValue = simDataType;
                    break;

                case "rPM1SwT2":
                    retValue = simLength;
                    break;

                case "rPM1PostTest":
                    retValue = simStartByte;
                    break;

                case "rPM1PostRsp1":
                    retValue = rPM1PostRsp1;
                    break;

                case "rPM1PostRsp2":
                    retValue = rPM1PostRsp2;
                    break;

                case "rPM2SwT2":
                    retValue = rPM2SwT2;
                    break;

                case "rPM2PostTest":
                    // The only command that calls out for its value; randomValue keeps the last result after
                    // the call.
                    randomValue = this.NextRandomValue();
                    retValue = randomValue;
                    break;

                // An unknown command stores the text "Err", which float.Parse cannot read, so the
                // parse below throws FormatException and neither event is raised for that command.
                default:
                    retValue = "Err";
                    break;
            }

            // Every value, whatever its type, goes through ToString and then float.Parse, both
            // under the current culture. A double such as 9.5 comes back unchanged, while one like
            // 0.1 becomes the nearest float. Any value whose text is not a number throws here,
            // before either event.
            float result = float.Parse(retValue.ToString());

            // EvtCall is invoked without a null check, so it must be assigned before any read.
            // This first call passes 1 in both flag positions with the command text plus a
            // looked-up suffix, and it is raised before the value event so listeners see the
            // command before its value.
            EvtCall.Invoke(1, Command, Encoding.ASCII.GetBytes(Command + global::HiddenStrings.Lookup(29153)), DateTime.Now, 1);
            // The second call passes 0 in both flag positions with the value text, not the parsed
            // float. Each call takes its own DateTime.Now, so the two timestamps can differ
            // slightly.
            EvtCall.Invoke(0, Command, Encoding.ASCII.GetBytes(retValue?.ToString() + global::HiddenStrings.Lookup(29163)), DateTime.Now, 0);

            // The caller gets the parsed float, which for MSP4 is the same value that has just
            // updated highestScaled, lowestScaled and the two limit flags.
            return result;
        }
    }
}
