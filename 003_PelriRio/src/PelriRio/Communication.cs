/*
 * Handles the Vector XL side of CAN communication and a set of timer-driven frame generators.
 * IsDetectedCAN turns the application's channel configuration into a driver mask and channel
 * index, then checks that channel for CAN capability. RXThread_VECTOR waits on a notification
 * handle and drains received frames. It moves the shared handshakeStep field from the waiting
 * steps 2, 6 and 10 to an accept or reject step, and on the data step it stores the reply payload.
 * StartCAN starts or stops a measurement timer and four TickTimers: three build frames from the
 * current raw, scaled, random or extreme values and pass them to MessageReceived, and the fourth
 * runs SimulateReceive.
 */
using System;
using System.Linq;
using System.Threading;
using Ixxat.Vci4.Bal.Can;
using Ixxat.Vci4;
using vxlapi_NET;

namespace PelriRio
{
    public partial class Communication
    {
        /// <summary>
        /// Reports whether the channel configured for application defaultName and hardware type
        /// selectHWType is CAN-capable; driverMask and channelIndex are written even when the
        /// result is false, so callers must not assume they are valid on a false return.
        /// </summary>
        static bool IsDetectedCAN(UInt32 selectHWType, ref UInt64 driverMask, ref int channelIndex)
        {
            // A failed lookup is only logged; execution continues and the mask and index below are
            // derived from whatever hardwareType, hardwareIndex and hardwareChannel hold.
            var st = xlDriver.XL_GetApplConfig(defaultName, selectHWType, ref hardwareType, ref hardwareIndex, ref hardwareChannel, XLDefine.XL_BusTypes.XL_BUS_TYPE_CAN);
            if (st != XLDefine.XL_Status.XL_SUCCESS)
                Console.WriteLine(defaultName + " = " + st.ToString());
            driverMask = xlDriver.XL_GetChannelMask(hardwareType, (int)hardwareIndex, (int)hardwareChannel);
            channelIndex = xlDriver.XL_GetChannelIndex(hardwareType, (int)hardwareIndex, (int)hardwareChannel);
            // The index is range-checked before it is used on driverConfig.channel, so a negative
            // index, or one at or past channelCount, returns false without reading the channel
            // array.
            if ((channelIndex < driverConfig.channelCount) && (channelIndex >= 0))
            {
                // Only the CAN-active capability bit is tested, with a mask-and-compare, so other
                // capability bits on the channel do not affect the result.
                return (driverConfig.channel[channelIndex].channelBusCapabilities & XLDefine.XL_BusCapabilities.XL_BUS_ACTIVE_CAP_CAN) == XLDefine.XL_BusCapabilities.XL_BUS_ACTIVE_CAP_CAN;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// CAN thread Logic
        /// </summary>
        public void RXThread_VECTOR()
        {
            // RxDATA and step are declared outside the loops and are overwritten for each received
            // frame, so no value carries meaning between frames.
            byte[] RxDATA;
            Int32 step;
            try
            {
                // A single event object is reused for every XL_Receive call, and each call
                // overwrites it.
                XLClass.xl_event xlEvent = new XLClass.xl_event();

                XLDefine.XL_Status xlStatus = XLDefine.XL_Status.XL_SUCCESS;

                while (activeAdapter == 2)
                {
                    // The one-second timeout lets the loop wake periodically; a timeout simply
                    // waits again without reading the queue. The loop ends when the Vector
                    // adapter is no longer in use (Disconnect).
                    bool wait = waitHandle.WaitOne(1000);

                    // A timeout skips the drain loop, so XL_Receive is called only after the
                    // handle has been signalled.
                    if (!wait)
                        continue;

                    // After a signal the queue is drained until the driver reports it empty (or
                    // an error), so frames that arrived together are all processed before waiting
                    // again.
                    do
                    {

                        // Any status other than XL_SUCCESS ends the drain loop, including the
                        // status returned once the queue is empty.
                        xlStatus = xlDriver.XL_Receive(portHandle, ref xlEvent);
                        // Events that are not received CAN messages are skipped, but draining
                        // continues because the loop condition depends only on xlStatus.
                        if ((xlStatus == XLDefine.XL_Status.XL_SUCCESS) && (xlEvent.tag == XLDefine.XL_EventTags.XL_RECEIVE_MSG))
                        {
                            this.Log("CAN Rx Msg : " + xlDriver.XL_GetEventString(xlEvent));
                            RxDATA = xlEvent.tagData.can_Msg.data;
                            // The step is read once into a local so that a step changed by one branch
                            // is not re-evaluated by a later branch for the same frame.
                            step = handshakeStep;

                            // Only steps 2, 6 and 10 react to frames; in any other step a received
                            // frame is logged and otherwise ignored.
                            if (step == 2)
                            {
                                this.Log("LDS TX Step : " + xlEvent.tagData.can_Msg.ToString());
                                // The expected reply id is the configured id plus one; when extendedIds is
                                // set, bit 31 is set first (for example 0x18DA0000 becomes
                                // 0x98DA0000, so the reply is 0x98DA0001). Byte 0x15 moves to one
                                // step and 0x06 to another.
                                if ((xlEvent.tagData.can_Msg.id == ((extendedIds == true) ? requestId | 0x80000000 : requestId) + 1) && (RxDATA[0] == 0x15))
                                    handshakeStep = 5;
                                // Both tests run for every frame, but byte 0 cannot be both 0x15
                                // and 0x06, so at most one of them changes the step.
                                if ((xlEvent.tagData.can_Msg.id == ((extendedIds == true) ? requestId | 0x80000000 : requestId) + 1) && (RxDATA[0] == 0x06))
                                    handshakeStep = 4;
                            }
                            else if (step == 6)
                            {
                                this.Log("LDS DATA Step : " + xlEvent.tagData.can_Msg.ToString());
                                // A 0x15 reply in the data step moves to step 9 whatever byte 1
                                // holds, while acceptance also requires byte 1 to match the
                                // parameter.
                                if ((xlEvent.tagData.can_Msg.id == ((extendedIds == true) ? requestId | 0x80000000 : requestId) + 1) && (RxDATA[0] == 0x15))
                                    handshakeStep = 9;

                                // Besides 0x06, byte 1 must equal requestParameter before the payload is
                                // accepted.
                                if ((xlEvent.tagData.can_Msg.id == ((extendedIds == true) ? requestId | 0x80000000 : requestId) + 1) && (RxDATA[0] == 0x06) && (RxDATA[1] == requestParameter))
                                {
                                    // Bytes 2 to 5 are stored in reverse order: data 06 P 11 22 33
                                    // 44 gives replyValue 44 33 22 11.
                                    replyValue = new byte[] { RxDATA[5], RxDATA[4], RxDATA[3], RxDATA[2] };
                                    // replyData keeps the whole data array of the frame next to
                                    // the four selected bytes.
                                    replyData = RxDATA;
                                    // handshakeStep is set last, after replyValue and replyData
                                    // have been assigned.
                                    handshakeStep = 8;
                                }
                            }
                            else if (step == 10)
                            {
                                this.Log("LDS RX Step : " + xlEvent.tagData.can_Msg.ToString());
                                // The receive step follows the same pattern as step 2: a 0x15
                                // reply moves to step 13 and a 0x06 reply moves to step 12, and
                                // both need the reply id.
                                if ((xlEvent.tagData.can_Msg.id == ((extendedIds == true) ? requestId | 0x80000000 : requestId) + 1) && (RxDATA[0] == 0x15))
                                    handshakeStep = 13;
                                if ((xlEvent.tagData.can_Msg.id == ((extendedIds == true) ? requestId | 0x80000000 : requestId) + 1) && (RxDATA[0] == 0x06))
                                    handshakeStep = 12;
                            }
                        }

                    } while (xlStatus == XLDefine.XL_Status.XL_SUCCESS);

                }

            }
            catch (Exception)
            {
            }
        } //CAN Thread





        /// <summary>
        /// Returns the flag last written by StartCAN.
        /// </summary>
        internal bool IS_RUNNING()
        {
            return running;
        }

        /// <summary>
        /// Passing true resets rawRange, reseeds random, starts the measurement timer, and creates
        /// and starts the four TickTimers. Passing false stops all five timers.
        /// </summary>
        internal void StartCAN(bool IS_RUN)
        {
            running = IS_RUN;

            if (IS_RUN)
            {
                rawRange = 1f;
                // The seed is the current tick count cast to int.
                random = new Random((int)DateTime.Now.Ticks);
                // The measurement timer gets interval 50 and drives MeasurementTimer_Tick.
                measurementTimer.SetInterval(50);
                measurementTimer.Start();
                measurementTimer.Tick += new EventHandler(this.MeasurementTimer_Tick);

                // Each call with true creates new TickTimer instances, and these replace whatever
                // the fields held before.
                fskATimer = new TickTimer();
                fskBTimer = new TickTimer();
                fskCTimer = new TickTimer();
                simTimer = new TickTimer();

                fskATimer.Tick += new EventHandler(this.FSK_A_Timer_Tick);
                fskATimer.Start();
                fskBTimer.Tick += new EventHandler(this.FSK_B_Timer_Tick);
                fskBTimer.Start();
                fskCTimer.Tick += new EventHandler(this.FSK_C_Timer_Tick);
                fskCTimer.Start();
                // simTimer is the one TickTimer that is not a frame generator; it calls
                // SimulateReceive.
                simTimer.Tick += new EventHandler(this.SimulateReceive);
                simTimer.Start();
            }
            else
            {
                // Stopping does not detach the Tick handlers and does not clear the timer fields.
                measurementTimer.Stop();
                fskATimer.Stop();
                fskBTimer.Stop();
                fskCTimer.Stop();
                simTimer.Stop();
            }

        }




        /// <summary>
        /// Sets randomValue from a freshly seeded generator and sends nothing itself; the FSK
        /// generators read randomValue when their signal code is 11.
        /// </summary>
        private void Message_TX_0x98EF8300()
        {
            var now = DateTime.Now;
            // The seed is the product of the current second and minute, so every call made within
            // the same second produces the same value.
            var rd = new Random(now.Second * now.Minute);
            // Next(200, 1000) returns 200..999, so randomValue lies in 20.0..99.9 in steps of 0.1.
            randomValue = Convert.ToSingle(rd.Next(200, 1000) / 10.0f);
        }

        /// <summary>
        /// On each tick, and only while fskAEnable is 1, builds a frame from the eight configured
        /// FSK A bytes and overlays one encoded value at the configured start byte. It then raises
        /// MessageReceived with the assembled id and the frame trimmed to fskALength. Any exception
        /// is caught, and no frame is sent for that tick.
        /// </summary>
        private void FSK_A_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (fskAEnable != 1)
                    return;

                this.Log("FSK A Timer Tick");
                // The id is assembled from two 16-bit halves as low + high * 65536; for example,
                // high 2 and low 5 give 131077.
                int canId = Convert.ToInt32(fskAIdLow) + Convert.ToInt32(fskAIdHigh) * 65536;
                byte[] value = null;
                // The signal code picks which shared value is encoded with the FSK A data type and
                // byte order; a code outside the listed cases leaves value null.
                switch (fskASignal)
                {
                    case 5:
                    case 10:
                    case 15:
                    case 23:
                        // Codes 5, 10, 15 and 23 share one scaled and offset form of the
                        // rawValue*rawScale-rawOffset value; code 13 sends it unscaled.
                        value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, fskADataType, fskAByteOrder);
                        break;
                    case 11:
                        value = this.EncodeValue(randomValue, fskADataType, fskAByteOrder);
                        break;
                    case 13:
                        value = this.EncodeValue(rawValue * rawScale - rawOffset, fskADataType, fskAByteOrder);
                        break;
                    case 14:
                        value = this.EncodeValue(w, fskADataType, fskAByteOrder);
                        break;
                    case 24:
                        value = this.EncodeValue(highestScaled, fskADataType, fskAByteOrder);
                        break;
                    case 25:
                        value = this.EncodeValue(lowestScaled, fskADataType, fskAByteOrder);
                        break;
                }

                // fskAStartByte is one-based: 1 writes at frame index 0, and a start byte of 0 or
                // less sends the configured bytes unchanged.
                int pos = fskAStartByte - 1;
                // The frame always starts as the eight configured bytes, so any bytes the value
                // does not cover keep their configured contents.
                byte[] frame = new byte[] { fskAByte0, fskAByte1, fskAByte2, fskAByte3, fskAByte4, fskAByte5, fskAByte6, fskAByte7 };
                if (pos >= 0)
                {
                    // Only encoded lengths of 1, 2 and 4 bytes are placed into the frame; any
                    // other length leaves the frame as configured.
                    switch (value.Length)
                    {
                        case 1:
                            frame[pos] = value[0];
                            break;
                        case 2:
                            frame[pos] = value[0];
                            if (pos + 1 < 8)
                                frame[pos + 1] = value[1];
                            break;
                        case 4:
                            frame[pos] = value[0];
                            // Bytes that would fall past index 7 are dropped: start byte 7 (pos 6)
                            // with a 4-byte value writes only value[0] and value[1] into indexes 6
                            // and 7.
                            if (pos + 1 < 8)
                                frame[pos + 1] = value[1];
                            if (pos + 2 < 8)
                                frame[pos + 2] = value[2];
                            if (pos + 3 < 8)
                                frame[pos + 3] = value[3];
                            break;
                    }
                }

                // Only the first fskALength bytes are passed on, so the configured length trims the
                // 8-byte frame; a length above 8 still yields 8.
                MessageReceived.Invoke(canId, frame.Take(fskALength).ToArray());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works the same way as the FSK A generator but reads only the fskB settings (enable, id
        /// halves, signal, data type, byte order, start byte, frame bytes and length), so the three
        /// generators can send different frames from the same shared values.
        /// </summary>
        private void FSK_B_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (fskBEnable != 1)
                    return;

                this.Log("FSK B Timer Tick");
                // The id is again built as low + high * 65536 from the FSK B halves.
                int canId = Convert.ToInt32(fskBIdLow) + Convert.ToInt32(fskBIdHigh) * 65536;
                byte[] value = null;
                switch (fskBSignal)
                {
                    case 5:
                    case 10:
                    case 15:
                    case 23:
                        value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, fskBDataType, fskBByteOrder);
                        break;
                    case 11:
                        value = this.EncodeValue(randomValue, fskBDataType, fskBByteOrder);
                        break;
                    case 13:
                        value = this.EncodeValue(rawValue * rawScale - rawOffset, fskBDataType, fskBByteOrder);
                        break;
                    case 14:
                        value = this.EncodeValue(w, fskBDataType, fskBByteOrder);
                        break;
                    case 24:
                        value = this.EncodeValue(highestScaled, fskBDataType, fskBByteOrder);
                        break;
                    case 25:
                        value = this.EncodeValue(lowestScaled, fskBDataType, fskBByteOrder);
                        break;
                }

                // A start byte of 0 or less leaves the configured FSK B bytes unchanged.
                int pos = fskBStartByte - 1;
                byte[] frame = new byte[] { fskBByte0, fskBByte1, fskBByte2, fskBByte3, fskBByte4, fskBByte5, fskBByte6, fskBByte7 };
                if (pos >= 0)
                {
                    switch (value.Length)
                    {
                        case 1:
                            frame[pos] = value[0];
                            break;
                        case 2:
                            frame[pos] = value[0];
                            if (pos + 1 < 8)
                                frame[pos + 1] = value[1];
                            break;
                        // A 4-byte value is clipped at the frame end exactly as in the FSK A
                        // generator.
                        case 4:
                            frame[pos] = value[0];
                            if (pos + 1 < 8)
                                frame[pos + 1] = value[1];
                            if (pos + 2 < 8)
                                frame[pos + 2] = value[2];
                            if (pos + 3 < 8)
                                frame[pos + 3] = value[3];
                            break;
                    }
                }

                // Take with fskBLength trims the frame; a length of 0 or less sends an empty
                // array, and a length above 8 still sends 8 bytes.
                MessageReceived.Invoke(canId, frame.Take(fskBLength).ToArray());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The third generator applies the same enable check, value selection, placement and
        /// trimming to the fskC settings, and like the others it swallows any exception for that
        /// tick.
        /// </summary>
        private void FSK_C_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (fskCEnable != 1)
                    return;

                this.Log("FSK C Timer Tick");
                // The FSK C id is built as low + high * 65536.
                int canId = Convert.ToInt32(fskCIdLow) + Convert.ToInt32(fskCIdHigh) * 65536;
                byte[] value = null;
                // Codes 5, 10, 15 and 23 encode the scaled value, 13 the unscaled value, 11
                // randomValue, 14 w, 24 highestScaled and 25 lowestScaled.
                switch (fskCSignal)
                {
                    case 5:
                    case 10:
                    case 15:
                    case 23:
                        value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, fskCDataType, fskCByteOrder);
                        break;
                    case 11:
                        value = this.EncodeValue(randomValue, fskCDataType, fskCByteOrder);
                        break;
                    case 13:
                        value = this.EncodeValue(rawValue * rawScale - rawOffset, fskCDataType, fskCByteOrder);
                        break;
                    case 14:
                        value = this.EncodeValue(w, fskCDataType, fskCByteOrder);
                        break;
                    case 24:
                        value = this.EncodeValue(highestScaled, fskCDataType, fskCByteOrder);
                        break;
                    case 25:
                        value = this.EncodeValue(lowestScaled, fskCDataType, fskCByteOrder);
                        break;
                }

                // fskCStartByte is one-based, like the start bytes of the other two generators.
                int pos = fskCStartByte - 1;
                byte[] frame = new byte[] { fskCByte0, fskCByte1, fskCByte2, fskCByte3, fskCByte4, fskCByte5, fskCByte6, fskCByte7 };
                if (pos >= 0)
                {
                    switch (value.Length)
                    {
                        case 1:
                            frame[pos] = value[0];
                            break;
                        case 2:
                            frame[pos] = value[0];
                            if (pos + 1 < 8)
                                frame[pos + 1] = value[1];
                            break;
                        case 4:
                            frame[pos] = value[0];
                            if (pos + 1 < 8)
                                frame[pos + 1] = value[1];
                            if (pos + 2 < 8)
                                frame[pos + 2] = value[2];
                            if (pos + 3 < 8)
                                frame[pos + 3] = value[3];
                            break;
                    }
                }

                // The trimmed FSK C frame is passed to MessageReceived with the assembled id, the
                // same way as the other two generators.
                MessageReceived.Invoke(canId, frame.Take(fskCLength).ToArray());
            }
            catch (Exception)
            {
            }
        }
    }
}
