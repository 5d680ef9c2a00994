/*
 * Builds simulated CAN frames from stored signal settings, opens an Ixxat CAN channel, reports its
 * bus status as XML, and sends a six-byte parameter frame through either the Ixxat writer or the
 * XL driver. SimulateReceive computes a float from the chosen signal formula, EncodeValue turns it
 * into 2 or 4 bytes in the chosen byte order, and the result is laid into an 8-byte template
 * before MessageReceived gets it. InitIxxatChannel assigns the reader, writer, event, channel and
 * control fields and starts receiveThread, and CanBusStatus and SendParameter read those fields on
 * the Ixxat path. activeAdapter picks the hardware: 1 means Ixxat, and 2 means the XL driver in
 * SendParameter.
 */
using Ixxat.Vci4;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using vxlapi_NET;

namespace PelriRio
{
  public partial class Communication
  {
    private void SimulateReceive(object sender, EventArgs e)
    {
      try
      {
        if (simEnable != 1)
          return;
        this.Log("bWorkerReceive检测中止 E");
        // simIdHigh supplies the upper 16 bits of the identifier. For example, a high part of 1
        // and a low part of 291 give 65536 + 291 = 65827.
        int id = System.Convert.ToInt32(simIdLow) + System.Convert.ToInt32(simIdHigh) * 65536;
        byte[] value = null;
        // The formula depends on the channel type. Types 5, 10, 15 and 23 use
        // (rawValue·rawScale−rawOffset)·scaledFactor−scaledOffset, and type 13 uses
        // rawValue·rawScale−rawOffset. Any other type leaves value null, so the Length check below throws.
        // The empty catch then drops the frame without any notice.
        switch (simSignal)
        {
          case 5:
            // Example: with rawValue 100, rawScale 0.5, rawOffset 10, scaledFactor 2 and
            // scaledOffset 5, this gives (50 − 10) · 2 − 5 = 75.
            value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, simDataType, simByteOrder);
            break;
          case 10:
            value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, simDataType, simByteOrder);
            break;
          // Cases 11, 14, 24 and 25 encode an already stored field as it is, with no scaling.
          case 11:
            value = this.EncodeValue(randomValue, simDataType, simByteOrder);
            break;
          case 13:
            value = this.EncodeValue(rawValue * rawScale - rawOffset, simDataType, simByteOrder);
            break;
          case 14:
            value = this.EncodeValue(w, simDataType, simByteOrder);
            break;
          case 15:
            value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, simDataType, simByteOrder);
            break;
          case 23:
            value = this.EncodeValue((rawValue * rawScale - rawOffset) * scaledFactor - scaledOffset, simDataType, simByteOrder);
            break;
          case 24:
            value = this.EncodeValue(highestScaled, simDataType, simByteOrder);
            break;
          case 25:
            value = this.EncodeValue(lowestScaled, simDataType, simByteOrder);
            break;
        }
        // simStartByte is a 1-based start byte, and 0 or less means the value is not placed. Bytes past the
        // eighth are dropped, so a 4-byte value starting at byte 7 keeps only its first two bytes.
        int index = simStartByte - 1;
        // The eight configured bytes are the template, and the encoded value overwrites bytes
        // starting at index. A start byte of 9 or more gives an index of 8 or more, so data[index]
        // throws and the empty catch drops the frame.
        byte[] data = new byte[8]
        {
          simByte0,
          simByte1,
          simByte2,
          simByte3,
          simByte4,
          simByte5,
          simByte6,
          simByte7
        };
        if (index >= 0)
        {
          // EncodeValue yields only 2 or 4 bytes (or null), so case 1 is not reached with its
          // output. Any other length leaves the template unchanged.
          switch (value.Length)
          {
            case 1:
              data[index] = value[0];
              break;
            case 2:
              data[index] = value[0];
              if (index + 1 < 8)
                data[index + 1] = value[1];
              break;
            case 4:
              data[index] = value[0];
              if (index + 1 < 8)
                data[index + 1] = value[1];
              if (index + 2 < 8)
                data[index + 2] = value[2];
              if (index + 3 < 8)
                data[index + 3] = value[3];
              break;
          }
        }
        // The frame is cut to simLength bytes. A value placed at or after that length is never sent.
        this.MessageReceived(id, data.Take<byte>(simLength).ToArray<byte>());
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// The float is converted to the integer type picked by dataType. Convert rounds to the nearest
    /// value with ties to even, so 2.5 gives 2, and it throws OverflowException for values outside
    /// the type's range. In SimulateReceive the empty catch then drops the frame. On a
    /// little-endian machine BitConverter gives the low byte first, so Reverse yields
    /// most-significant-first order. Types 0 to 3 return before byte-order handling: type 0 is a
    /// big-endian float, and types 1 to 3 are little-endian shorts, so type 1 with 10 gives {10, 0}
    /// and type 3 with −5 gives {251, 255}.
    /// </summary>
    private byte[] EncodeValue(float value, byte dataType, byte byteOrder)
    {
      byte[] bytes = null;
      switch (dataType)
      {
        case 0:
          bytes = BitConverter.GetBytes(value).Reverse<byte>().ToArray<byte>();
          break;
        case 1:
          bytes = BitConverter.GetBytes((short) System.Convert.ToByte(value));
          break;
        case 2:
          // This adds 128 to the byte and keeps the 2 bytes of a short. For example, a value of 10
          // gives 138 in the low byte.
          bytes = BitConverter.GetBytes((short) (System.Convert.ToByte(value) + 128));
          break;
        case 3:
          bytes = BitConverter.GetBytes((short) System.Convert.ToSByte(value));
          break;
        case 4:
          bytes = BitConverter.GetBytes(System.Convert.ToUInt16(value)).Reverse<byte>().ToArray<byte>();
          break;
        case 5:
          bytes = BitConverter.GetBytes(System.Convert.ToInt16(value)).Reverse<byte>().ToArray<byte>();
          break;
        case 6:
          bytes = BitConverter.GetBytes(System.Convert.ToInt16(value)).Reverse<byte>().ToArray<byte>();
          break;
        case 7:
          bytes = BitConverter.GetBytes(System.Convert.ToUInt32(value)).Reverse<byte>().ToArray<byte>();
          break;
        case 8:
          bytes = BitConverter.GetBytes(System.Convert.ToInt32(value)).Reverse<byte>().ToArray<byte>();
          break;
        case 9:
          bytes = BitConverter.GetBytes(System.Convert.ToInt32(value)).Reverse<byte>().ToArray<byte>();
          break;
      }
      if (dataType <= 3)
        return bytes;
      // Types 4 to 6 hold 2 bytes and types 7 to 9 hold 4, both in big-endian order at this point.
      // For 0x01020304, order 1 gives 04 03 02 01, order 2 gives 03 04 01 02 and order 3 gives 02
      // 01 04 03. For 2 bytes, order 2 keeps big-endian and orders 1 and 3 swap the pair. Any
      // other byteOrder returns the big-endian bytes unchanged.
      switch (byteOrder)
      {
        case 1:
          bytes = dataType < 7 ? new byte[2]
          {
            bytes[1],
            bytes[0]
          } : new byte[4]
          {
            bytes[3],
            bytes[2],
            bytes[1],
            bytes[0]
          };
          break;
        case 2:
          if (dataType < 7)
          {
            bytes = new byte[2]
            {
              bytes[0],
              bytes[1]
            };
            break;
          }
          else
          {
            bytes = new byte[4]
            {
              bytes[2],
              bytes[3],
              bytes[0],
              bytes[1]
            };
            break;
          }
        case 3:
          if (dataType < 7)
          {
            bytes = new byte[2]
            {
              bytes[1],
              bytes[0]
            };
            break;
          }
          else
          {
            bytes = new byte[4]
            {
              bytes[1],
              bytes[0],
              bytes[3],
              bytes[2]
            };
            break;
          }
      }
      return bytes;
    }

    /// <summary>
    /// Both bitrate fields default to 500 kbit/s, so any bitrate not listed below, such as 33333,
    /// runs the line at 500 kbit/s.
    /// </summary>
    internal void InitIxxatChannel(int bitrate, uint option)
    {
      this.canBitrate = CanBitrate.Cia500KBit;
      this.canBitrate2 = CanBitrate2.Cia500KBit;
      switch (bitrate)
      {
        case 20000:
          this.canBitrate = CanBitrate.Cia20KBit;
          this.canBitrate2 = CanBitrate2.Cia20KBit;
          break;
        case 50000:
          this.canBitrate = CanBitrate.Cia50KBit;
          this.canBitrate2 = CanBitrate2.Cia50KBit;
          break;
        case 100000:
          this.canBitrate = CanBitrate._100KBit;
          this.canBitrate2 = CanBitrate2._100KBit;
          break;
        case 125000:
          this.canBitrate = CanBitrate.Cia125KBit;
          this.canBitrate2 = CanBitrate2.Cia125KBit;
          break;
        case 250000:
          this.canBitrate = CanBitrate.Cia250KBit;
          this.canBitrate2 = CanBitrate2.Cia250KBit;
          break;
        case 500000:
          this.canBitrate = CanBitrate.Cia500KBit;
          this.canBitrate2 = CanBitrate2.Cia500KBit;
          break;
        case 800000:
          this.canBitrate = CanBitrate.Cia800KBit;
          this.canBitrate2 = CanBitrate2.Cia800KBit;
          break;
        case 1000000:
          this.canBitrate = CanBitrate.Cia1000KBit;
          this.canBitrate2 = CanBitrate2.Cia1000KBit;
          break;
      }
      try
      {
        CanOperatingModes canOperatingModes = CanOperatingModes.Extended;
        CanExtendedOperatingModes extendedOperatingModes = default (CanExtendedOperatingModes);
        // extendedIds picks the ICanChannel2/ICanControl2 path. The same flag marks frames as extended in
        // SendParameter.
        if (this.extendedIds)
        {
          this.busAccessLayer = this.vciDevice.OpenBusAccessLayer();
          this.canChannel2 = (ICanChannel2) this.busAccessLayer.OpenSocket(0, typeof (ICanChannel2));
          this.canChannel2.Initialize(100, 100, 1024U, CanFilterModes.Pass, true);
          this.canReader = this.canChannel2.GetMessageReader();
          // A threshold of 1 makes the reader signal receiveEvent as soon as one message is
          // queued. The event is created signaled, so the first wait on it returns at once.
          this.canReader.Threshold = 1;
          this.receiveEvent = new AutoResetEvent(true);
          this.canReader.AssignEvent(this.receiveEvent);
          this.canWriter = this.canChannel2.GetMessageWriter();
          this.canWriter.Threshold = 1;
          this.canChannel2.Activate();
          this.canControl2 = (ICanControl2) this.busAccessLayer.OpenSocket(0, typeof (ICanControl2));
          // Both timing arguments get the same canBitrate2, and both filters are Pass with value
          // 0.
          this.canControl2.InitLine(canOperatingModes, extendedOperatingModes, CanFilterModes.Pass, 0U, CanFilterModes.Pass, 0U, this.canBitrate2, this.canBitrate2);
          this.canControl2.StartLine();
          // The receive thread is started last, once canReader and receiveEvent are assigned.
          this.receiveThread = new Thread(new ThreadStart(this.RXThread_IXXAT));
          this.receiveThread.Start();
        }
        else
        {
          // This path opens the line for standard and extended identifiers and error frames. The
          // ICanControl2 path sets only Extended.
          canOperatingModes = CanOperatingModes.Standard | CanOperatingModes.ErrFrame | CanOperatingModes.Extended;
          this.busAccessLayer = this.vciDevice.OpenBusAccessLayer();
          canChannel = (ICanChannel) this.busAccessLayer.OpenSocket(0, typeof (ICanChannel));
          canChannel.Initialize(100, 100, false);
          this.canReader = canChannel.GetMessageReader();
          this.canReader.Threshold = 1;
          this.receiveEvent = new AutoResetEvent(true);
          this.canReader.AssignEvent(this.receiveEvent);
          this.canWriter = canChannel.GetMessageWriter();
          this.canWriter.Threshold = 1;
          canChannel.Activate();
          this.canControl = (ICanControl) this.busAccessLayer.OpenSocket(0, typeof (ICanControl));
          this.canControl.InitLine(canOperatingModes, this.canBitrate);
          this.canControl.StartLine();
          this.receiveThread = new Thread(new ThreadStart(this.RXThread_IXXAT));
          this.receiveThread.Start();
        }
      }
      catch (Exception ex)
      {
        // Errors are written to the console and passed on to the caller. Parts opened before the
        // failure stay assigned.
        System.Console.WriteLine(ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Returns an XML string with FIFO loads, bus load and a state text. The counters stay 0 and
    /// the state keeps its default text unless activeAdapter is 1 and extendedIds is false, so the
    /// extended path always reports zeros.
    /// </summary>
    public string CanBusStatus()
    {
      int transmitLoad = 0;
      int receiveLoad = 0;
      int busload = 0;
      string busState = "通常";
      if (activeAdapter != 1)
        return "ホストポートのシミュレーション";
      if (!extendedIds)
      {
        CanChannelStatus channelStatus = canChannel.ChannelStatus;
        receiveLoad = channelStatus.ReceiveFifoLoad;
        transmitLoad = channelStatus.TransmitFifoLoad;
        CanLineStatus lineStatus = canChannel.LineStatus;
        busload = lineStatus.Busload;
        CanCtrlStatus controllerStatus = lineStatus.ControllerStatus;
        // Only the single values 1, 2, 4, 8 and 32 are matched. A combined status such as 3 keeps
        // the default text.
        switch ((uint) controllerStatus)
        {
          case 1:
            busState = "初始化";
            break;
          case 2:
            busState = "接続";
            break;
          case 4:
            busState = "送信エラーの拡大";
            break;
          case 8:
            busState = "オフラインエラー";
            break;
          case 32:
            busState = "不明なエラー";
            break;
        }
      }
      StringBuilder output = new StringBuilder();
      // Because the writer targets a StringBuilder, the output begins with an XML declaration that
      // names utf-16 as the encoding.
      using (XmlWriter xmlWriter = XmlWriter.Create(output))
      {
        xmlWriter.WriteStartElement("キャンバス情報状態");
        xmlWriter.WriteElementString("受信FIFO負荷", receiveLoad.ToString());
        xmlWriter.WriteElementString("送信FIFO負荷", transmitLoad.ToString());
        xmlWriter.WriteElementString("Busload", busload.ToString() + "%");
        xmlWriter.WriteElementString("バスお問い合わせ", busState);
        xmlWriter.WriteEndElement();
        xmlWriter.Flush();
      }
      return output.ToString();
    }

    /// <summary>
    /// Each frame has 6 data bytes: 2, then parameterIndex, then the float in big-endian order on a
    /// little-endian machine. For example, 1.0f gives GetBytes {00, 00, 80, 3F}, so the frame is 02
    /// idx 3F 80 00 00.
    /// </summary>
    internal void SendParameter(uint id, byte parameterIndex, float value, string name)
    {
      try
      {
        this.requestId = id;
        this.requestParameter = parameterIndex;
        byte[] bytes = BitConverter.GetBytes(value);
        if (activeAdapter == 1)
        {
          // handshakeStep is set to 2 while a send is in progress and reset to 0 at the end. It is left at 2
          // if the send throws.
          handshakeStep = 2;
          // If canWriter is null, nothing is sent, but the method still goes on to WaitForStep(4).
          if (canWriter != null)
          {
            ICanMessage message = (ICanMessage) VciServer.Instance().MsgFactory.CreateMsg(typeof (ICanMessage));
            message.TimeStamp = 0U;
            message.Identifier = id;
            message.ExtendedFrameFormat = extendedIds;
            message.FrameType = CanMsgFrameType.Data;
            message.DataLength = 6;
            message.SelfReceptionRequest = false;
            message[0] = 2;
            message[1] = parameterIndex;
            message[2] = bytes[3];
            message[3] = bytes[2];
            message[4] = bytes[1];
            message[5] = bytes[0];
            // The outgoing bytes are reported through EvtCall with a last argument of 1 before
            // SendMessage. The reply is reported later with 0.
            List<byte> byteList = new List<byte>();
            for (int index = 0; index < message.DataLength; ++index)
              byteList.Add(message[index]);
            EvtCall((int) id, name, byteList.ToArray(), DateTime.Now, 1);
            this.Log("消息:" + message.ToString());
            canWriter.SendMessage(message);
          }
        }
        if (activeAdapter == 2)
        {
          handshakeStep = 2;
          // The transmit queue is flushed before the frame is queued. Both calls use the channel
          // mask 1.
          xlDriver.XL_CanFlushTransmitQueue(portHandle, 1UL);
          XLClass.xl_event_collection eventCollection = new XLClass.xl_event_collection(1U);
          if (extendedIds)
            eventCollection.xlEvent[0].tagData.can_Msg.id = id | 2147483648U;
          else
            eventCollection.xlEvent[0].tagData.can_Msg.id = id;
          eventCollection.xlEvent[0].tagData.can_Msg.dlc = 6;
          eventCollection.xlEvent[0].tagData.can_Msg.data[0] = 2;
          eventCollection.xlEvent[0].tagData.can_Msg.data[1] = parameterIndex;
          eventCollection.xlEvent[0].tagData.can_Msg.data[2] = bytes[3];
          eventCollection.xlEvent[0].tagData.can_Msg.data[3] = bytes[2];
          eventCollection.xlEvent[0].tagData.can_Msg.data[4] = bytes[1];
          eventCollection.xlEvent[0].tagData.can_Msg.data[5] = bytes[0];
          eventCollection.xlEvent[0].tag = XLDefine.XL_EventTags.XL_TRANSMIT_MSG;
          XLDefine.XL_Status xlStatus = xlDriver.XL_CanTransmit(portHandle, 1UL, eventCollection);
          // The returned status is only passed to Log, so a failed transmit does not stop the wait
          // that follows.
          this.Log("消息:" + xlStatus.ToString());
        }
        // This step is reached for any activeAdapter value, including values other than 1 and 2
        // where no frame was sent. replyData is passed to EvtCall only after WaitForStep(4)
        // returns.
        this.WaitForStep(4);
        EvtCall((int) id, name, replyData, DateTime.Now, 0);
        handshakeStep = 0;
      }
      catch (Exception ex)
      {
        // Any failure, including one in WaitForStep or EvtCall, is thrown again as a plain
        // Exception. Only the original message text is kept, not the original exception object.
        throw new Exception("CAN离线工作消息发送失败:" + ex.Message);
      }
    }

    private void Log(string message)
    {
    }
  }
}
