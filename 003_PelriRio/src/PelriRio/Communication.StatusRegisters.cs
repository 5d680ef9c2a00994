/*
 * Builds the catalog of readable status registers for Communication. LoadStatusRegisters empties
 * the statusRegisters member of the class and then appends one Registers record per status item.
 * Each record pairs a command text with a numeric register index, the .NET type its value is meant
 * to take, and a human-readable description. The method takes no input and returns nothing, so
 * other members of Communication see whatever it last loaded. Entries are appended in strictly
 * ascending register order from 0 to 255, with gaps where no index is listed. Rerunning it
 * reproduces the same list rather than growing it.
 */
using System;
using System.Linq;


namespace PelriRio
{
    public partial class Communication
    {
        /// <summary>
        /// Fills statusRegisters with a fixed table written out as successive Add calls, so the
        /// list order is the order of these calls. Register numbers rise with every call, from 0 up
        /// to 255, and none repeats. Any code that walks the list by position therefore meets the
        /// registers in ascending index order. A new entry placed out of sequence would break that
        /// ordering. DataType is stored as a System.Type object produced by typeof. Nothing in this
        /// method reads, converts or validates a value against it.
        /// </summary>
        private void LoadStatusRegisters()
        {
            // Emptying the collection first makes the load idempotent. Without it, a second call
            // would leave two copies of every record, and each register index would then appear
            // twice in the list.
            statusRegisters.Clear();
            // Register 0 is the first entry, and the next one is register 5, so indices 1 through
            // 4 have no record here. Its description says the alarm is cleared by a separately
            // named command and then watched, so this table only describes the value and does not
            // clear it.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllLockDetectorAlarm",
                Register = 0,
                DataType = typeof(float),
                Description = "PLL Lock Detector Alarm  (set to zero using MM_setPLLLockAlarmClr and monitor status to detect if PLL lost lock)"
            });
            // Registers 5 through 12 are consecutive and share the "GIS.pllr." command prefix,
            // grouping the frequency-synthesizer lock indicators and counters. Most of them are
            // typed float.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllLockStatus",
                Register = 5,
                DataType = typeof(float),
                Description = "PLL Lock status (low = unlocked/alarm)"
            });
            // Register 6 is the one uint in the PLL block. As an unsigned 32-bit type it covers 0
            // to 4294967295 and has no negative values, which matches a count of lock losses.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllLossOfLockCount",
                Register = 6,
                DataType = typeof(uint),
                Description = "Number of times that the frequency synthesizer lost lock."
            });
            // Registers 7 and 8 both count 15-microsecond windows in which a clock input stopped
            // toggling, one for the reference clock and one for the VCO. Both are recorded as
            // float. The type is only stored here and is never applied in this method.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllREFSignalLossCount",
                Register = 7,
                DataType = typeof(float),
                Description = "This is the number of times (since reset) that the ref_clock signal was not toggling for 15 consecutive microseconds."
            });
            // The VCO loss counter sits at register 8, directly after the reference-clock counter
            // at 7, so the two counters of the same kind are adjacent indices.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllVCOSignalLossCount",
                Register = 8,
                DataType = typeof(float),
                Description = "This is the number of times (since reset)  the vco (clock) signal was not toggling for 15 consecutive microseconds"
            });
            // Register 9 is a single-event flag rather than a counter. Its description says it
            // resets only once the VCO toggles again and is detected, not through a clear command.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllVCOSingleEvent",
                Register = 9,
                DataType = typeof(float),
                Description = "the VCO signal has been non-toggling for 15 consecutive micro seconds. VCO has to be toggled and detected to reset."
            });
            // Register 10 is the sticky form of the reference-loss condition. Per its description,
            // it stays latched after the condition passes, unlike the running count at register 7.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllREFSignLossSticky",
                Register = 10,
                DataType = typeof(float),
                Description = "REF Signal Loss Counter_Sticky Alarm"
            });
            // Register 11 is a sticky alarm tied to the lock detector changing behaviour during
            // pull-in. It keeps float typing like most of this block.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllLoLDetGateEvent",
                Register = 11,
                DataType = typeof(float),
                Description = "PLL Lock Detector altered to accelerate pull in phase_Sticky Alarm"
            });
            // Register 12 ends the PLL block. Its description sets the trigger at 3 consecutive
            // missing sync periods, and only after sync had been detected.
            statusRegisters.Add(new Registers
            {
                Command = "GIS.pllr.pllFrameSyncLoss",
                Register = 12,
                DataType = typeof(float),
                Description = "MMI interface sync pulse disappeared for 3 consecutive periods (when sync was deteced)"
            });
            // Registers 13 through 16 switch to the "sys." prefix and carry board-level readings:
            // an FPGA temperature, uptime, a current and an output power.
            statusRegisters.Add(new Registers
            {
                Command = "sys.temperature_0",
                Register = 13,
                DataType = typeof(float),
                Description = "XADC temperature, FPGA"
            });
            // Register 14 is uint, so an hour count since reset can grow to 4294967295 without
            // going negative, unlike the float readings on either side.
            statusRegisters.Add(new Registers
            {
                Command = "sys.uptime",
                Register = 14,
                DataType = typeof(uint),
                Description = "loggeed hours on board since lastreset"
            });
            // Register 15 is the termination channel current monitor, kept as float so fractional
            // amperes can be represented.
            statusRegisters.Add(new Registers
            {
                Command = "sys.txCurrent_A",
                Register = 15,
                DataType = typeof(float),
                Description = "termination channel current monitor"
            });
            // Register 16 is a power level in dBm. dBm values can be negative, so a float type
            // fits where an unsigned type would not.
            statusRegisters.Add(new Registers
            {
                Command = "sys.txPowerVVA",
                Register = 16,
                DataType = typeof(float),
                Description = "dBm VVA O/P power"
            });
            // After register 16 the next index is 22, leaving 17 through 21 unlisted. Registers 22
            // through 26 use the "sap." prefix for sample-path status, starting with a sample
            // count that the description says restarts when a named clear command is sent.
            statusRegisters.Add(new Registers
            {
                Command = "sap.samStatus_samDRDYCounts",
                Register = 22,
                DataType = typeof(float),
                Description = "Number of Samples Received since MM_sampleCountClr was last used."
            });
            // Register 23 is described as a two-state transceiver indicator, 0 for disabled and 1
            // for enabled. It is still recorded as float rather than bool.
            statusRegisters.Add(new Registers
            {
                Command = "sap.samStatus_samTxIdle",
                Register = 23,
                DataType = typeof(float),
                Description = "Tranceivers Status (XCVR Disabled = 0, XCVR Enabled = 1)"
            });
            // Register 24 counts how often the transceiver was enabled. Its description names a
            // separate clear command, so the count accumulates until the host sends that command.
            statusRegisters.Add(new Registers
            {
                Command = "sap.samStatus_samTXOnCnt",
                Register = 24,
                DataType = typeof(float),
                Description = "Number of times the transceiver was enabled. Reset using MM_txOnCntClr"
            });
            // Register 25 counts sample-clock cycles since its own clear command. It uses a
            // different clear command from the sample count at register 22.
            statusRegisters.Add(new Registers
            {
                Command = "sap.samStatus_samSampleClockCnt",
                Register = 25,
                DataType = typeof(float),
                Description = "Number of sample clock cycles since MM_sampleClockCountClr was last sent."
            });
            // Register 26 counts facility-synchronizer starts. It closes the "sap." block before
            // the numbering jumps.
            statusRegisters.Add(new Registers
            {
                Command = "sap.samStatus_samFacilitySync",
                Register = 26,
                DataType = typeof(float),
                Description = "Number of times the facility synchronizer was started."
            });
            // Indices 27 through 29 are unlisted. Register 30 opens the "GPSPPS." group, which
            // runs, with gaps, up to register 51. This first entry is an on/off simulator switch
            // typed float.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.ppsSim",
                Register = 30,
                DataType = typeof(float),
                Description = "GPS Simulator on/off"
            });
            // Register 31's command text contains spaces, unlike the dotted identifiers around it,
            // so any code that matches commands by exact string must use this text as written. It
            // is typed uint.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.Read GPS message on UART0",
                Register = 31,
                DataType = typeof(uint),
                Description = "allows post processed data read out from board through MMI UART for logging to host computer (for post processing only)"
            });
            // Register 32 describes the three programmable messages numbered 0 to 2. Each is
            // capped at 32 bytes including a 2-byte count at the front, so a message holds at most
            // 32 - 2 = 30 bytes of content.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.programmedGPSMmsg",
                Register = 32,
                DataType = typeof(uint),
                Description = "There are three user-programmable messages (0..2) which are updated once per second shortly after the PPS pulse.  The message is sent out the MMI in repeated subsets defined by the offsets programmed below.  Each message is limited to 32-characters in length, including space for the 2 byte count at the beginning of the message."
            });
            // Registers 33 through 38 alternate between an offset and a byte count for messages 0,
            // 1 and 2, in that order. Register 33 is the offset for message 0 and is typed uint,
            // while the rest of the sequence is typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSmOffset_0",
                Register = 33,
                DataType = typeof(uint),
                Description = "There are three user-programmable messages (0..2) which are updated once per second shortly after the PPS pulse.  The message is sent out the MMI in repeated offsets defined by the offsets programmed below.  Each message is limited to 32 bytes in length, including space for the 2 byte count at the beginning of the message."
            });
            // Register 34 is the byte count for message 0. It is typed byte, whose range of 0 to
            // 255 comfortably covers the 32-byte message limit stated at register 32. Its
            // description is empty.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSmBytes_0",
                Register = 34,
                DataType = typeof(byte),
                Description = ""
            });
            // Register 35 is the offset for message 1, typed byte like the remaining entries of
            // the offset/count run, with an empty description.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSmOffset_1",
                Register = 35,
                DataType = typeof(byte),
                Description = ""
            });
            // Register 36 is the byte count for message 1. It repeats the three-message
            // explanation used at registers 33 and 39.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSmBytes_1",
                Register = 36,
                DataType = typeof(byte),
                Description = "There are three user-programmable messages (0..2) which are updated once per second shortly after the PPS pulse.  The message is sent out the MMI in repeated offsets defined by the offsets programmed below.  Each message is limited to 32 bytes in length, including space for the 2 byte count at the beginning of the message."
            });
            // Register 37 is the offset for message 2, with an empty description.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSmOffset_2",
                Register = 37,
                DataType = typeof(byte),
                Description = ""
            });
            // Register 38 is the byte count for message 2. It ends the alternating offset/count
            // run that began at register 33.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSmBytes_2",
                Register = 38,
                DataType = typeof(byte),
                Description = ""
            });
            // Register 39 follows the message layout entries and again carries the shared
            // three-message description, typed float.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.gpsMsgCnt",
                Register = 39,
                DataType = typeof(float),
                Description = "There are three user-programmable messages (0..2) which are updated once per second shortly after the PPS pulse.  The message is sent out the MMI in repeated offsets defined by the offsets programmed below.  Each message is limited to 32 bytes in length, including space for the 2 byte count at the beginning of the message."
            });
            // Register 40's description sets out a host-side watchdog. The board bumps the count
            // with each message. The host resets it each second and checks that a newly received
            // message shows an updated count, which reveals a stalled message stream.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.gpsMsgCnt",
                Register = 40,
                DataType = typeof(float),
                Description = "The board will automatically update the message count with each message. The user can then implement a \"watch dog\" by resetting the message count each second and confirming that a received GPS message still has a count which is updated."
            });
            // Register 41's command text is wrapped in angle brackets, unlike the dotted names
            // elsewhere. Exact-string matching would need the brackets included. Its description
            // lists the selectable lock sources and gives OCXONINT as the default.
            statusRegisters.Add(new Registers
            {
                Command = ">gpsPpsTimeStamp<",
                Register = 41,
                DataType = typeof(float),
                Description = "This is the mantra unit's monitor lock of provided GPS signals.  User-programmable options include: VALID(S-t), GPSACK(S-t), OCXONINT(t), OCXONACK(t), MSGFLAG(S-t), VALIDEDGE(n), ACKEDGE(n), OCXONINTEDGE(n), OCXONACKEDGE(n), MSGFLAGEDGE(n) where t=timer subject to effects of GPS dropout, S=streching of LOCK during loss of VALID and n=edges (both) will cause timer to immediately reset and drive internal lock signal.  Note: MSGFLAGEDGE is not reccommended for use as this condition may cause an unnecessarily erroneous lock (1).  The default is to lock to OCXONINT (1) and not to  enable GPS simulation mode."
            });
            // Indices 42 and 43 are unlisted. Register 44 describes the system's master timing as
            // the PPS signal relative to the FPGA clock.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.GPSOuput",
                Register = 44,
                DataType = typeof(float),
                Description = "The master timing of this system is the GPSPPS lative to the FPGA clock."
            });
            // Register 45 is an error counter on the latched oscillator indicator and acknowledge
            // lines, typed float.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.gpsOcxoONErrCnt",
                Register = 45,
                DataType = typeof(float),
                Description = "These counts are read status on this latched ONINT indicator line and ACK line.  There is a counter for the number of errors (eg. lost of signal)."
            });
            // Registers 46 and 47 carry empty descriptions. They are identified only by command
            // text and index.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.ocxoControl",
                Register = 46,
                DataType = typeof(float),
                Description = ""
            });
            // Register 47 is an oscillator event value, typed float, and directly follows the
            // control entry at 46.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.ocxoEvent",
                Register = 47,
                DataType = typeof(float),
                Description = ""
            });
            // Index 48 is unlisted. Register 49 holds the PPS timing lock status, with an empty
            // description.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.ppsTimingLockStatus",
                Register = 49,
                DataType = typeof(float),
                Description = ""
            });
            // Register 50 is typed byte. Its description marks the value as viewable only.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.ocxoStatus",
                Register = 50,
                DataType = typeof(byte),
                Description = "(viewable only)"
            });
            // Register 51 closes the GPSPPS group. Its description gives a count of frame-sync
            // detections that were later lost, and names a command the host uses to zero it.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.xcvrInfo",
                Register = 51,
                DataType = typeof(float),
                Description = "This count is number of times PLL frame sync was detected but subsequently lost.  The host system can reset the count to zero using MM_setOCXOLockStatusCntClr."
            });
            // Registers 52 through 57, plus 61, share one description covering a set of DVM
            // readings in mixed units. The command suffixes are 0, 2A, 3, 4, 5, 6 and 7, so the
            // suffix, not the description, tells the entries apart.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_0",
                Register = 52,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Register 53 uses suffix 2A rather than 1 or 2, so the suffixes do not form a plain
            // numeric run.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_2A",
                Register = 53,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Register 54 continues the DVM run with suffix 3 and the shared description.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_3",
                Register = 54,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Register 55 is the DVM reading with suffix 4, typed float like the rest of the run.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_4",
                Register = 55,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Register 56 is the DVM reading with suffix 5.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_5",
                Register = 56,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Register 57 is the DVM reading with suffix 6. It is followed by a numbering gap.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_6",
                Register = 57,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Indices 58 through 60 are unlisted, so the DVM entry with suffix 7 lands at register
            // 61 rather than 58.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorIOR2DVM_7",
                Register = 61,
                DataType = typeof(float),
                Description = "Report DVM data from M.38521-03, degF, amps, volts, W (forward),W (reflected), W (reflected), uS"
            });
            // Registers 62 through 67 report terminator-board values with units given in each
            // description: seconds of uptime, degrees Fahrenheit for temperatures, volts and
            // watts.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_CubeDVM_Uptime",
                Register = 62,
                DataType = typeof(float),
                Description = "Report uptime of power dissipation graph head, sec."
            });
            // Register 63 is a case temperature in degF, paired with the uptime value just before
            // it.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_CubeDVM_Temp",
                Register = 63,
                DataType = typeof(float),
                Description = "Report temperature in Case of graph head, degF"
            });
            // Register 64 is the board's absolute temperature sensor in degF. Register 65 is the
            // difference sensor on the same board.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTemp",
                Register = 64,
                DataType = typeof(float),
                Description = "Report temperature on termination board's absolute temperature sensor, degF"
            });
            // Register 65 reports the difference temperature sensor, also in degF.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardDiffTemp",
                Register = 65,
                DataType = typeof(float),
                Description = "Report temperature on termination board's difference temperture sensor, degF"
            });
            // Register 66 is the terminator board supply voltage in volts.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardSupplyVoltage",
                Register = 66,
                DataType = typeof(float),
                Description = "Report on termination board supply voltage, V"
            });
            // Register 67 is the first of two power-dissipation calculations. The second one sits
            // at register 70.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardPwrDiss",
                Register = 67,
                DataType = typeof(float),
                Description = "Report termination board power dissipation, first calculation, W"
            });
            // Indices 68 and 69 are unlisted. Register 70 is the second power-dissipation figure,
            // whose description says it uses an NTC temperature input.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardPwrDiss_2",
                Register = 70,
                DataType = typeof(float),
                Description = "Report termination board power dissipation, second calculation (uses NTC temp), W"
            });
            // Register 71 reports the absolute temperature sensor as raw counts. The same sensor
            // in degC appears at register 74, so one physical sensor has two entries in different
            // units.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTempVoltage",
                Register = 71,
                DataType = typeof(float),
                Description = "Report value of on-board absolute temperature sensor, counts."
            });
            // Indices 72 and 73 are unlisted. Register 74 is the degC form of the sensor read as
            // counts at register 71.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTempCelMeas",
                Register = 74,
                DataType = typeof(float),
                Description = "Report value of on-board absolute temperature sensor, degC"
            });
            // Register 75 is a VVA enable setting, typed float. It is the last entry before
            // another numbering gap.
            statusRegisters.Add(new Registers
            {
                Command = "sys.txVVAEnable",
                Register = 75,
                DataType = typeof(float),
                Description = "GPSPPS? VVA Power Settle MMI Switch"
            });
            // Indices 76 through 80 are unlisted. Register 81 is a diagnostic measuring the
            // effective output frequency. Its description gives a system default together with the
            // IF it assumes.
            statusRegisters.Add(new Registers
            {
                Command = "tx.QMCOutFreqMet",
                Register = 81,
                DataType = typeof(float),
                Description = "This is a diagnostic routine based in measuring effective output frequency (IF output from QMC) which can help diagnose QMC or upconverter problems (on MDS-A). An explicit frequency counter is not required. System default = 200.e6 assuming 120MHz IF from QMC"
            });
            // Register 82 is the board serial number. Its description says it is burned into
            // one-time storage, so a write can happen only once.
            statusRegisters.Add(new Registers
            {
                Command = "sys.serialNo",
                Register = 82,
                DataType = typeof(float),
                Description = "The serial number is stored in an Xilinx eFUSE array. Note that it can only be written once with a MMI command. Once written it is burned into the chip and cannot be erased."
            });
            // Register 83 is the front temperature in degC. Its description says the reading
            // settles toward a target after power-up, so early readings depend on ambient
            // conditions.
            statusRegisters.Add(new Registers
            {
                Command = "temp.Front",
                Register = 83,
                DataType = typeof(float),
                Description = "Temperature sensor for LO/Upconverter returned in deg C.  The temperature is dependent on the initial ambient temperature at power up.  Once filtered by thermal mass of the board, the temperature converges to the target of... 64 deg C."
            });
            // Register 84 is system time, described as maintained by a set_time command on top of
            // the PPS timing.
            statusRegisters.Add(new Registers
            {
                Command = "sys.time",
                Register = 84,
                DataType = typeof(float),
                Description = "The master timing of this system is the GPSPPS setting maintained by set_time command."
            });
            // Register 85 is the rear temperature in degC, with a lower settling target than the
            // front sensor at 83, per the two descriptions.
            statusRegisters.Add(new Registers
            {
                Command = "Temp.Rear",
                Register = 85,
                DataType = typeof(float),
                Description = "Temperature sensor for MDS board electronics returned in deg C.  The temperature is dependent on the initial ambient temperature at power up.  Once filtered by thermal mass of the board, the temperature converges to the target of... 55 deg C unloaded board."
            });
            // Registers 86 through 88 are host-readable copies of the three GPS messages. Per
            // their descriptions, they carry no leading byte count, end with a single LF, and
            // update when the matching GPS message changes.
            statusRegisters.Add(new Registers
            {
                Command = "sys.Messages_0",
                Register = 86,
                DataType = typeof(float),
                Description = "These three messages will be the same as GPS Messages 0..2, with the following exceptions: no byte count at the beginning and termination by a <LF> character (*not* a ;LF>CR> sequence. These messages are updated when corresponding GPS/PPG messages change. They are ASCII messages normally meant for host computers to read and interpret whereas the GPS messages are sent to the in-process GPS to provide it with needed INFO"
            });
            // Register 87 is the copy of message 1, with the same description as register 86.
            statusRegisters.Add(new Registers
            {
                Command = "sys.Messages_1",
                Register = 87,
                DataType = typeof(float),
                Description = "These three messages will be the same as GPS Messages 0..2, with the following exceptions: no byte count at the beginning and termination by a <LF> character (*not* a ;LF>CR> sequence. These messages are updated when corresponding GPS/PPG messages change. They are ASCII messages normally meant for host computers to read and interpret whereas the GPS messages are sent to the in-process GPS to provide it with needed INFO"
            });
            // Register 88 is the copy of message 2. It ends the three-message run.
            statusRegisters.Add(new Registers
            {
                Command = "sys.Messages_2",
                Register = 88,
                DataType = typeof(float),
                Description = "These three messages will be the same as GPS Messages 0..2, with the following exceptions: no byte count at the beginning and termination by a <LF> character (*not* a ;LF>CR> sequence. These messages are updated when corresponding GPS/PPG messages change.  They are ASCII messages normally meant for host computers to read and interpret whereas the GPS messages are sent to the in-process GPS to provide it with needed INFO."
            });
            // Registers 89 through 91 hold the lengths of messages 0 to 2, in the same order as
            // registers 86 through 88. All three have empty descriptions.
            statusRegisters.Add(new Registers
            {
                Command = "sys.MessagesLen_0",
                Register = 89,
                DataType = typeof(float),
                Description = ""
            });
            // Register 90 is the length of message 1.
            statusRegisters.Add(new Registers
            {
                Command = "sys.MessagesLen_1",
                Register = 90,
                DataType = typeof(float),
                Description = ""
            });
            // Register 91 is the length of message 2.
            statusRegisters.Add(new Registers
            {
                Command = "sys.MessagesLen_2",
                Register = 91,
                DataType = typeof(float),
                Description = ""
            });
            // Register 92 is the time at the 1PPS edge in UTC form, typed float.
            statusRegisters.Add(new Registers
            {
                Command = "sys.time_utc",
                Register = 92,
                DataType = typeof(float),
                Description = "GPS/PPS/NMEA Time at 1PPS in UTC format."
            });
            // Register 93 is the user-output switch state. Its command text uses an array index
            // [0].
            statusRegisters.Add(new Registers
            {
                Command = "sys.userOutput[0]",
                Register = 93,
                DataType = typeof(float),
                Description = "User Output (T0L Logic) Switches of which there can be one or two fields."
            });
            // Indices 94 through 99 are unlisted. Register 100 begins the run of entries typed
            // bool, each a single true/false indicator. This one flags whether the oscillator is
            // disciplined to the PPS reference.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.ocxoDisciplined",
                Register = 100,
                DataType = typeof(bool),
                Description = "This flag indicates the the OCXO output is disciplined to the GPSPPS (on the clock reference input)"
            });
            // Indices 101 and 102 are unlisted. Register 103 is a bool GPS lock flag.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.gpsLocked",
                Register = 103,
                DataType = typeof(bool),
                Description = "This flag indicates the GPS is in the lock/mode"
            });
            // Register 104 flags whether the external reference is present. Its description asks
            // hosts to watch for changes to spot reference loss, and names an override command.
            statusRegisters.Add(new Registers
            {
                Command = "sys.ext_Reference",
                Register = 104,
                DataType = typeof(bool),
                Description = "This flag indicates the specified reference (nomially GPSPPS) is present externally to the board. Monitor this register for changes to detect external reference loss. Override using MM_refSourceOverride"
            });
            // Registers 105 through 108 are presence or open/closed indicators, each typed bool.
            statusRegisters.Add(new Registers
            {
                Command = "sys.IHM_Cover_Open",
                Register = 105,
                DataType = typeof(bool),
                Description = "Strips circuit open or closed against main ground"
            });
            // Register 106 indicates whether a controller board is connected.
            statusRegisters.Add(new Registers
            {
                Command = "sys.Controller_Present",
                Register = 106,
                DataType = typeof(bool),
                Description = "Controller board connected"
            });
            // Register 107 indicates whether extended I/O is present.
            statusRegisters.Add(new Registers
            {
                Command = "sys.Extended_IO_Present",
                Register = 107,
                DataType = typeof(bool),
                Description = "Extended I/O present"
            });
            // Register 108 is the last bool entry in the table.
            statusRegisters.Add(new Registers
            {
                Command = "sys.HPA_Present",
                Register = 108,
                DataType = typeof(bool),
                Description = "HPA present"
            });
            // Index 109 is unlisted. Register 110 reports a presence status like the entries
            // before it but is typed byte, so it can hold values beyond true and false, from 0 to
            // 255.
            statusRegisters.Add(new Registers
            {
                Command = "sys.IRIDIUM_Present",
                Register = 110,
                DataType = typeof(byte),
                Description = "Present status"
            });
            // Register 111 is the controller board temperature, typed float.
            statusRegisters.Add(new Registers
            {
                Command = "sys.Tsensor_0",
                Register = 111,
                DataType = typeof(float),
                Description = "Controller board temperature"
            });
            // Registers 112 through 124 give a further set of terminator-board readings. Register
            // 112 uses a channel index [0] in its command. Channels [1] and [3] appear at
            // registers 119 and 120.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTemp[0]Cels",
                Register = 112,
                DataType = typeof(float),
                Description = "Report termination board's absolute temperature sensor. Ch[1] is the hottest on chip."
            });
            // Register 113 is the supply voltage to the terminator board, in volts.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardInputVoltage",
                Register = 113,
                DataType = typeof(float),
                Description = "Report supply voltage to terminator board, V"
            });
            // Registers 114 and 115 describe the PRIMARY board's absolute and difference
            // temperature sensors.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTemp_Cels",
                Register = 114,
                DataType = typeof(float),
                Description = "Report PRIMARY termination board's absolute temperature sensor, degF"
            });
            // Register 115 is the PRIMARY board's difference temperature sensor.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardDiffTemp_Cels",
                Register = 115,
                DataType = typeof(float),
                Description = "Report PRIMARY termination board's difference temperture sensor, degF"
            });
            // Register 116 describes the same uptime reading as register 62, under a separate
            // index.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_CubeDVM_Uptime",
                Register = 116,
                DataType = typeof(float),
                Description = "Report uptime of power dissipation graph head, sec."
            });
            // Register 117 is the case temperature of the same unit whose uptime is at 116.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_CubeDVM_Temp_Cels",
                Register = 117,
                DataType = typeof(float),
                Description = "Report temperature in Case of graph head, degF"
            });
            // Register 118 is the PRIMARY board's first power-dissipation calculation.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardPwrDiss",
                Register = 118,
                DataType = typeof(float),
                Description = "Report PRIMARY termination board power dissipation, first calculation, W"
            });
            // Register 119 is temperature channel [1]. The description calls it the hottest
            // channel on the chip.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTemp[1]Cels",
                Register = 119,
                DataType = typeof(float),
                Description = "Report termination board's absolute temperature sensor. Ch[1] is the hottest on chip."
            });
            // Register 120 is temperature channel [3]. No entry here uses channel [2].
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTemp[3]Cels",
                Register = 120,
                DataType = typeof(float),
                Description = "BABS_SENSOR_CH3 (board)  Ch[1] is the hottest on chip."
            });
            // Registers 121 and 122 are the SECONDARY DVM forward and reflected readings, adjacent
            // in the same order as the forward/reflected wording in the primary DVM descriptions.
            statusRegisters.Add(new Registers
            {
                Command = "sys.txPower_IOR2_SecondaryDVM_DVMFWD",
                Register = 121,
                DataType = typeof(float),
                Description = "Report SECONDARY DVM data from M.38521-03, degF, amps, volts, W (forward)"
            });
            // Register 122 is the SECONDARY reflected reading.
            statusRegisters.Add(new Registers
            {
                Command = "sys.txPower_IOR2_SecondaryDVM_DVMREFLECT",
                Register = 122,
                DataType = typeof(float),
                Description = "Report SECONDARY DVM data from M.38521-03, degF, amps, volts, W (reflected)"
            });
            // Registers 123 and 124 repeat the counts-then-degC pairing used at 71 and 74, this
            // time for the SECONDARY board's sensor.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_BoardAbsTemp_2Voltage",
                Register = 123,
                DataType = typeof(float),
                Description = "Report value of SECONDARY on-board absolute temperature sensor, counts."
            });
            // Register 124 is the SECONDARY sensor in degC, directly after its raw counts at 123.
            statusRegisters.Add(new Registers
            {
                Command = "sys.TerminatorDVM_SecondaryBoardAbsTemp_2",
                Register = 124,
                DataType = typeof(float),
                Description = "Report value of SECONDARY on-board absolute temperature sensor, degC"
            });
            // Registers 125 through 127 are "tx." time offsets. Each description says it carries
            // min/avg/max figures, taken at port configuration, message receipt and transmission
            // respectively.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeOffsetConfigPort",
                Register = 125,
                DataType = typeof(float),
                Description = "Time offset of min/avg/max when communication port setting was configured."
            });
            // Register 126 is the offset measured when a port setting arrives in a message.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeOffsetByMessageRx",
                Register = 126,
                DataType = typeof(float),
                Description = "Time offset of min/avg/max when communication port setting was received in a message."
            });
            // Register 127 is the offset measured when data is transmitted out.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeOffsetForTx",
                Register = 127,
                DataType = typeof(float),
                Description = "Time offset of min/avg/max when data was transmitted out."
            });
            // Registers 128 through 130 are typed uint and hold two watermark timestamps plus a
            // flags word.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeWatermark1",
                Register = 128,
                DataType = typeof(uint),
                Description = "Watermark 1 timestamp"
            });
            // Register 129 is the second watermark timestamp.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeWatermark2",
                Register = 129,
                DataType = typeof(uint),
                Description = "Watermark 2 timestamp"
            });
            // Register 130 is the watermark flags word.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeWatermarkFlags",
                Register = 130,
                DataType = typeof(uint),
                Description = "Watermark flags"
            });
            // Registers 131 through 137 are seven uint configuration-error counters numbered 1 to
            // 7. Each description says it combines Port A and Port B into a single total.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError1Count",
                Register = 131,
                DataType = typeof(uint),
                Description = "Config Error 1 Port A + Port B"
            });
            // Register 132 is configuration error counter 2.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError2Count",
                Register = 132,
                DataType = typeof(uint),
                Description = "Config Error 2 Port A + PortB"
            });
            // Register 133 is configuration error counter 3.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError3Count",
                Register = 133,
                DataType = typeof(uint),
                Description = "Config Error 3 Port A + Port B"
            });
            // Register 134 is configuration error counter 4.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError4Count",
                Register = 134,
                DataType = typeof(uint),
                Description = "Config Error 4 Port A + Port B"
            });
            // Register 135 is configuration error counter 5.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError5Count",
                Register = 135,
                DataType = typeof(uint),
                Description = "Config Error 5 Port A + Port B"
            });
            // Register 136 is configuration error counter 6.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError6Count",
                Register = 136,
                DataType = typeof(uint),
                Description = "Config Error 6 Port A + Port B"
            });
            // Register 137 is configuration error counter 7. It ends the seven-counter run.
            statusRegisters.Add(new Registers
            {
                Command = "tx.inConfigError7Count",
                Register = 137,
                DataType = typeof(uint),
                Description = "Config Error 7 Port A + Port B"
            });
            // Register 138 is a port enable bitmask. Its description says reading it resets it, so
            // each read reflects only changes since the previous read.
            statusRegisters.Add(new Registers
            {
                Command = "tx.in_Port_EN_Status",
                Register = 138,
                DataType = typeof(uint),
                Description = "Bitmask tracking as ports are  disabled/disabled. The variable is reset each time it is read."
            });
            // Index 139 is unlisted. Registers 140 through 142 are Ethernet status for array index
            // [0]: a disabled indicator typed byte, then drop and segment-error counts typed
            // float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[0]_ethDisabled",
                Register = 140,
                DataType = typeof(byte),
                Description = "Ethernet Info Port 1  Disable/Enable"
            });
            // Register 141 is the lost-packet count for Ethernet index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[0]_ethDropCnt",
                Register = 141,
                DataType = typeof(float),
                Description = "Ethernet Info Port 1  Lost packets"
            });
            // Register 142 is the segment-error count for Ethernet index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[0]_ethSegErrorCnt",
                Register = 142,
                DataType = typeof(float),
                Description = "Ethernet Info Port 1  segment errors"
            });
            // Register 143 is the input bit rate for index [0], typed uint.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[0]",
                Register = 143,
                DataType = typeof(uint),
                Description = "DVB Boutique Information (Input Bit Rate Ports A/B)"
            });
            // Registers 144 through 152 are nine status indicators for input index [0], in this
            // order: signal, frame, packet, segment, EOF, EOFV, info, status and oversample. All
            // are typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_Signal_lock",
                Register = 144,
                DataType = typeof(byte),
                Description = "DVB Boutique Information  Signal Lock (indicates pkt received in timeout period)"
            });
            // Register 145 is the frame/sync lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_FrameLock",
                Register = 145,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Frame/Sync Lock"
            });
            // Register 146 is the packet lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_PacketLock",
                Register = 146,
                DataType = typeof(byte),
                Description = "DVB Boutique Information QCH PKT Lock"
            });
            // Register 147 is the segment lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_SegLock",
                Register = 147,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Segment Lock"
            });
            // Register 148 is the EOF lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_EOFLock",
                Register = 148,
                DataType = typeof(byte),
                Description = "DVB Boutique Information  EOF Lock"
            });
            // Register 149 is the EOFV lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_EOFVLock",
                Register = 149,
                DataType = typeof(byte),
                Description = "DVB Boutique Information EOFV Lock"
            });
            // Register 150 is the info lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_InfoLock",
                Register = 150,
                DataType = typeof(byte),
                Description = "DVB Boutique Information  Info Lock"
            });
            // Register 151 is the status lock for index [0].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_StatusLock",
                Register = 151,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Status Lock"
            });
            // Register 152 is the oversample flag for index [0]. It ends the nine-indicator set.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[0]_OverSample",
                Register = 152,
                DataType = typeof(byte),
                Description = "DVB Boutique Information oversample flag"
            });
            // Registers 153 through 155 are frame-error, overrun and buffer-overflow counters for
            // IP input [0], which the descriptions call Port A. They are typed byte, so each can
            // hold only 0 to 255.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[0]_Frame_Error_Cnt",
                Register = 153,
                DataType = typeof(byte),
                Description = "IP Port_A Status , Frame Error Cnt"
            });
            // Register 154 is the Port A overrun error count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[0]_Overrun_Error_Cnt",
                Register = 154,
                DataType = typeof(byte),
                Description = "IP Port_A Status , Overrun Error Cnt"
            });
            // Register 155 is the Port A buffer overflow count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[0]_Buffer_Overflow_Cnt",
                Register = 155,
                DataType = typeof(byte),
                Description = "IP Port_A Status , Buffer Overflow Cnt"
            });
            // Registers 156 and 157 both concern bit rate for index [1]. The second command string
            // contains extra text after the index, so exact-string lookups must use it verbatim.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[1]",
                Register = 156,
                DataType = typeof(float),
                Description = "DVB Boutique Information (Input Bit Rate Ports A/B)"
            });
            // Register 157 is the IP input bit rate, typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[1] = 147947984",
                Register = 157,
                DataType = typeof(float),
                Description = "IP Input Bit Rate"
            });
            // Register 158 is a dropped-packet count for Ethernet index [1], typed uint.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[1]_ethDropCnt",
                Register = 158,
                DataType = typeof(uint),
                Description = "QCHADC 0 dropped packets"
            });
            // Registers 159 through 167 repeat the nine-indicator layout of 144 through 152 for
            // index [1]. Some of these are typed float or uint instead of byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_Signal_lock",
                Register = 159,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Signal Lock (indicates pkt received in timeout period)"
            });
            // Register 160 is the frame/sync lock for index [1].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_FrameLock",
                Register = 160,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Frame/Sync Lock"
            });
            // Register 161 is the packet lock for index [1], typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_PacketLock",
                Register = 161,
                DataType = typeof(float),
                Description = "DVB Boutique Information QCH PKT Lock"
            });
            // Register 162 is the segment lock for index [1], typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_SegLock",
                Register = 162,
                DataType = typeof(float),
                Description = "DVB Boutique Information Segment Lock"
            });
            // Register 163 is the EOF lock for index [1], typed uint.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_EOFLock",
                Register = 163,
                DataType = typeof(uint),
                Description = "DVB Boutique Information EOF Lock"
            });
            // Register 164 is the EOFV lock for index [1], back to byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_EOFVLock",
                Register = 164,
                DataType = typeof(byte),
                Description = "DVB Boutique Information EOFV Lock"
            });
            // Register 165 is the info lock for index [1].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_InfoLock",
                Register = 165,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Info Lock"
            });
            // Register 166 is the status lock for index [1].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_StatusLock",
                Register = 166,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Status Lock"
            });
            // Register 167 is the oversample flag for index [1]. It ends that set.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[1]_OverSample",
                Register = 167,
                DataType = typeof(byte),
                Description = "DVB Boutique Information oversample flag"
            });
            // Registers 168 through 170 are the Port B counterparts of the Port A error counters
            // at 153 through 155, using index [1].
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[1]_Frame_Error_Cnt",
                Register = 168,
                DataType = typeof(byte),
                Description = "IP Port_B Status , Frame Error Cnt"
            });
            // Register 169 is the Port B overrun error count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[1]_Overrun_Error_Cnt",
                Register = 169,
                DataType = typeof(byte),
                Description = "IP Port_B Status , Overrun Error Cnt"
            });
            // Register 170 is the Port B buffer overflow count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[1]_Buffer_Overflow_Cnt",
                Register = 170,
                DataType = typeof(byte),
                Description = "IP Port_B Status , Overrun Buffer Overflow Cnt"
            });
            // Registers 171 through 173 are the index [2] error counters, which the descriptions
            // call Port C.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[2]_Frame_Error_Cnt",
                Register = 171,
                DataType = typeof(byte),
                Description = "IP Port_C Status , Frame Error Cnt"
            });
            // Register 172 is the Port C overrun error count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[2]_Overrun_Error_Cnt",
                Register = 172,
                DataType = typeof(byte),
                Description = "IP Port_C Status , Overrun Error Cnt"
            });
            // Register 173 is the Port C overflow count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[2]_Buffer_Overflow_Cnt",
                Register = 173,
                DataType = typeof(byte),
                Description = "IP Port_C Status , Overrun Overflow Cnt"
            });
            // Registers 174 through 176 cover segment, EOF and info locks for index [2]. The
            // remaining index [2] locks come at 180 through 182.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[2]_SegLock",
                Register = 174,
                DataType = typeof(byte),
                Description = "DVB Boutique C Information Segment Lock"
            });
            // Register 175 is the EOF lock for index [2].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[2]_EOFLock",
                Register = 175,
                DataType = typeof(byte),
                Description = "DVB Boutique C Information EOF Lock"
            });
            // Register 176 is the info lock for index [2], typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[2]_InfoLock",
                Register = 176,
                DataType = typeof(float),
                Description = "DVB Boutique C Information Info Lock"
            });
            // Registers 177 and 178 are bit-rate entries for index [2]. As at 156 and 157, the
            // second command string carries extra text after the index.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[2]",
                Register = 177,
                DataType = typeof(float),
                Description = "DVB Boutique C Information (Input Bit Rate Ports A/B)"
            });
            // Register 178 is typed uint, while its partner at 177 is float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[2] = 147448264",
                Register = 178,
                DataType = typeof(uint),
                Description = "IP Input C Bit Rate"
            });
            // Register 179 is the dropped-packet count for Ethernet index [2], typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[2]_ethDropCnt",
                Register = 179,
                DataType = typeof(byte),
                Description = "QCHADC 2 dropped packets"
            });
            // Registers 180 through 182 are the signal, frame and packet locks for index [2]. They
            // complete the lock set started at 174.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[2]_Signal_lock",
                Register = 180,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Signal Lock (indicates pkt received in timeout period)"
            });
            // Register 181 is the frame/sync lock for index [2].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[2]_FrameLock",
                Register = 181,
                DataType = typeof(float),
                Description = "DVB Boutique Information Frame/Sync Lock"
            });
            // Register 182 is the packet lock for index [2].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[2]_PacketLock",
                Register = 182,
                DataType = typeof(float),
                Description = "DVB Boutique Information QCH PKT Lock"
            });
            // Registers 183 through 185 are the IP error counters that the descriptions call Port
            // D. Register 183's command ends in "Cnt2" rather than the plain "Cnt" used elsewhere.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[2]_Frame_Error_Cnt2",
                Register = 183,
                DataType = typeof(uint),
                Description = "IP Port_D Status , Frame Error Cnt"
            });
            // Register 184 is the Port D overrun error count, under index [3].
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[3]_Overrun_Error_Cnt",
                Register = 184,
                DataType = typeof(byte),
                Description = "IP Port_D Status , Overrun Error Cnt"
            });
            // Register 185 is the Port D overflow count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[3]_Buffer_Overflow_Cnt",
                Register = 185,
                DataType = typeof(byte),
                Description = "IP Port_D Status , Overrun Overflow Cnt"
            });
            // Registers 186 through 188 are the index [4] counters, which the descriptions call
            // Port E. They complete the lettered IP ports A through E.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[4]_Frame_Error_Cnt",
                Register = 186,
                DataType = typeof(byte),
                Description = "IP Port_E Status , Frame Error Cnt"
            });
            // Register 187 is the Port E overrun error count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[4]_Overrun_Error_Cnt",
                Register = 187,
                DataType = typeof(byte),
                Description = "IP Port_E Status , Overrun Error Cnt"
            });
            // Register 188 is the Port E overflow count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.IP_InputStatus[4]_Buffer_Overflow_Cnt",
                Register = 188,
                DataType = typeof(byte),
                Description = "IP Port_E Status , Overrun Overflow Cnt"
            });
            // Registers 189 through 191 are segment, EOF and info locks for index [3], in the same
            // order as 174 through 176.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[3]_SegLock",
                Register = 189,
                DataType = typeof(byte),
                Description = "DVB Boutique D Information Segment Lock"
            });
            // Register 190 is the EOF lock for index [3].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[3]_EOFLock",
                Register = 190,
                DataType = typeof(byte),
                Description = "DVB Boutique D Information EOF Lock"
            });
            // Register 191 is the info lock for index [3].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[3]_InfoLock",
                Register = 191,
                DataType = typeof(byte),
                Description = "DVB Boutique C Information Info Lock"
            });
            // Registers 192 and 193 are bit-rate entries for index [3], both typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[3]",
                Register = 192,
                DataType = typeof(byte),
                Description = "DVB Boutique Information (Input D Bit Rate Ports A/B)"
            });
            // Register 193's command string carries extra text after the index, like the other
            // second bit-rate entries.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[3] = 147448264",
                Register = 193,
                DataType = typeof(byte),
                Description = "IP Input Bit Rate"
            });
            // Register 194 is a segment-error count for Ethernet index [3].
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[3]_ethSegErrorCnt",
                Register = 194,
                DataType = typeof(byte),
                Description = "Ethernet Info Port 1  segment errors"
            });
            // Registers 195 through 197 are the signal, frame and packet locks for index [3].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[3]_Signal_lock",
                Register = 195,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Signal Lock (indicates pkt received in timeout period)"
            });
            // Register 196 is the frame/sync lock for index [3], typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[3]_FrameLock",
                Register = 196,
                DataType = typeof(float),
                Description = "DVB Boutique Information Frame/Sync Lock"
            });
            // Register 197 is the packet lock for index [3], typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[3]_PacketLock",
                Register = 197,
                DataType = typeof(float),
                Description = "DVB Boutique Information QCH PKT Lock"
            });
            // Register 198 is a uint entry whose command refers to the Ethernet index [3] drop
            // count.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[3]_ethDropCnt",
                Register = 198,
                DataType = typeof(uint),
                Description = "GPS Current Lock Status on 1PPS"
            });
            // Registers 199 through 206 are the lock and flag set for index [4]. Ethernet counters
            // at 202 and 203 are interleaved in the middle of the set.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[4]_Signal_lock",
                Register = 199,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Signal Lock (indicates pkt received in timeout period)"
            });
            // Register 200 is the frame/sync lock for index [4].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[4]_FrameLock",
                Register = 200,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Frame/Sync Lock"
            });
            // Register 201 is the packet lock for index [4], typed float.
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[4]_PacketLock",
                Register = 201,
                DataType = typeof(float),
                Description = "DVB Boutique Information QCH PKT Lock"
            });
            // Register 202 is the segment-error count for Ethernet index [4].
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[4]_ethSegErrorCnt",
                Register = 202,
                DataType = typeof(float),
                Description = "Ethernet Info Port 1  segment errors"
            });
            // Register 203 is the dropped-packet count for Ethernet index [4], typed uint.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[4]_ethDropCnt",
                Register = 203,
                DataType = typeof(uint),
                Description = "QCHADC 4 dropped packets"
            });
            // Register 204 is the info lock for index [4].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[4]_InfoLock",
                Register = 204,
                DataType = typeof(byte),
                Description = "DVB Boutique D Information Info Lock"
            });
            // Register 205 is the status lock for index [4].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[4]_StatusLock",
                Register = 205,
                DataType = typeof(byte),
                Description = "DVB Boutique Information Status Lock"
            });
            // Register 206 is the oversample flag for index [4].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[4]_OverSample",
                Register = 206,
                DataType = typeof(byte),
                Description = "DVB Boutique Information oversample flag"
            });
            // Register 207 is the disabled indicator for Ethernet index [4], typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[4]_ethDisabled",
                Register = 207,
                DataType = typeof(byte),
                Description = "IP Port_E Status , ethdisabled"
            });
            // Registers 208 and 209 are the bit-rate pair for index [4]. The second command string
            // again carries extra text after the index.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[4]",
                Register = 208,
                DataType = typeof(float),
                Description = "DVB Boutique Information (Input E Bit Rate)"
            });
            // Register 209 is the IP input bit rate for index [4].
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[4] = 147448264",
                Register = 209,
                DataType = typeof(float),
                Description = "IP Input Bit Rate"
            });
            // Registers 210 through 215 group the index [5] entries: segment errors, drops,
            // oversample, disabled, and a bit-rate pair.
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[5]_ethSegErrorCnt",
                Register = 210,
                DataType = typeof(uint),
                Description = "Ethernet Info Port 1  segment errors"
            });
            // Register 211 is the lost-packet count for Ethernet index [5].
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[5]_ethDropCnt",
                Register = 211,
                DataType = typeof(byte),
                Description = "Ethernet Info Port 1  Lost packets"
            });
            // Register 212 is the oversample flag for index [5].
            statusRegisters.Add(new Registers
            {
                Command = "tx.DVB_InputStatus[5]_OverSample",
                Register = 212,
                DataType = typeof(byte),
                Description = "DVB Boutique Information oversample flag"
            });
            // Register 213 is the disabled indicator for Ethernet index [5].
            statusRegisters.Add(new Registers
            {
                Command = "tx.ethStatus[5]_ethDisabled",
                Register = 213,
                DataType = typeof(byte),
                Description = "IP Port_E Status , ethdisabled"
            });
            // Register 214 is the bit rate for index [5], typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[5]",
                Register = 214,
                DataType = typeof(byte),
                Description = "DVB Boutique Information (Input F Bit Rate)"
            });
            // Register 215 is the second bit-rate entry for index [5].
            statusRegisters.Add(new Registers
            {
                Command = "tx.specBitRate[5] = 147448264",
                Register = 215,
                DataType = typeof(byte),
                Description = "IP Input Bit Rate"
            });
            // Register 216 reuses the port enable bitmask command also listed at 138, here typed
            // float. The description again says the value resets on each read.
            statusRegisters.Add(new Registers
            {
                Command = "tx.in_Port_EN_Status",
                Register = 216,
                DataType = typeof(float),
                Description = "Bitmask tracking as ports are  disabled/disabled. The variable is reset each time it is read."
            });
            // Registers 217 and 218 report packet-flow detection for ports [0] and [1] under the
            // "sap." prefix.
            statusRegisters.Add(new Registers
            {
                Command = "sap.dataStatusPort[0]",
                Register = 217,
                DataType = typeof(float),
                Description = "Indicates detection of a packet flow coming in corresponding port"
            });
            // Register 218 is the flow-detection value for port [1], typed uint.
            statusRegisters.Add(new Registers
            {
                Command = "sap.dataStatusPort[1]",
                Register = 218,
                DataType = typeof(uint),
                Description = "Indicates detection of a packet flow coming in corresponding port"
            });
            // Registers 219 through 221 list the watermark flags and the two watermark timestamps
            // again, in reverse order from 128 through 130 and with different types.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeWatermarkFlags",
                Register = 219,
                DataType = typeof(byte),
                Description = "Watermark flags"
            });
            // Register 220 is watermark 1, typed float here.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeWatermark1",
                Register = 220,
                DataType = typeof(float),
                Description = "Watermark 1 timestamp"
            });
            // Register 221 is watermark 2, typed float here.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeWatermark2",
                Register = 221,
                DataType = typeof(float),
                Description = "Watermark 2 timestamp"
            });
            // Registers 222 through 224 share one command and one description listing timestamps
            // 0, 1 and 2. The register index is what separates the three markers.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker",
                Register = 222,
                DataType = typeof(byte),
                Description = "Report time markers: Timestamp 0 @ FPGA Timestamp,[10PPS?]Timestamp 1 @ value/10MHz, Timestamp 2 @ 1PPS"
            });
            // Register 223 is the second of the three time-marker entries.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker",
                Register = 223,
                DataType = typeof(byte),
                Description = "Report time markers: Timestamp 0 @ FPGA Timestamp,[10PPS?]Timestamp 1 @ value/10MHz, Timestamp 2 @ 1PPS"
            });
            // Register 224 is the third time-marker entry.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker",
                Register = 224,
                DataType = typeof(byte),
                Description = "Report time markers: Timestamp 0 @ FPGA Timestamp,[10PPS?]Timestamp 1 @ value/10MHz, Timestamp 2 @ 1PPS"
            });
            // Registers 225 through 230 are six entries under one control/status command, all
            // described as explaining the marker bits. The last of them is typed float rather than
            // byte.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker_CtrlStatus",
                Register = 225,
                DataType = typeof(byte),
                Description = "Explains time marker bits"
            });
            // Register 226 is the second control/status entry.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker_CtrlStatus",
                Register = 226,
                DataType = typeof(byte),
                Description = "Explains time marker bits"
            });
            // Register 227 is the third control/status entry.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker_CtrlStatus",
                Register = 227,
                DataType = typeof(byte),
                Description = "Explains time marker bits"
            });
            // Register 228 is the fourth control/status entry.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker_CtrlStatus",
                Register = 228,
                DataType = typeof(byte),
                Description = "Explains time marker bits"
            });
            // Register 229 is the fifth control/status entry.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker_CtrlStatus",
                Register = 229,
                DataType = typeof(byte),
                Description = "Explains time marker bits"
            });
            // Register 230 ends the control/status run.
            statusRegisters.Add(new Registers
            {
                Command = "tx.timeTxMarker_CtrlStatus",
                Register = 230,
                DataType = typeof(float),
                Description = "Explains time marker bits"
            });
            // Registers 231 through 233 split system time into parts. By the descriptions, 231 is
            // a normalized 10 MHz time that wraps at about 400 seconds, 232 combines whole seconds
            // with that wrapped count, and 233 counts 160 MHz ticks since the last 1PPS.
            statusRegisters.Add(new Registers
            {
                Command = "sys.time_0",
                Register = 231,
                DataType = typeof(float),
                Description = "Normalized 10 MHz time for CPU.  Wraps at ~400 seconds."
            });
            // Register 232 combines the seconds count with the wrapped 10 MHz count, typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "sys.time_1",
                Register = 232,
                DataType = typeof(byte),
                Description = "This value includes integer seconds count, and 10MHz count wrapped at ~400 seconds"
            });
            // Register 233 counts 160 MHz ticks since 1PPS, typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "sys.time_2",
                Register = 233,
                DataType = typeof(byte),
                Description = "This value includes integer count of 160MHz ticks since 1pps"
            });
            // Register 234 is holdover status under the GPSPPS prefix, typed byte.
            statusRegisters.Add(new Registers
            {
                Command = "GPSPPS.holdover_Status",
                Register = 234,
                DataType = typeof(byte),
                Description = "Holrover Status"
            });
            // Registers 235 through 238 are per-port packet counts at the sample path. Per the
            // description, they include idle and bad packets. The port [0] and [1] commands each
            // appear twice, at separate indices.
            statusRegisters.Add(new Registers
            {
                Command = "sap.dataCntPort[0]",
                Register = 235,
                DataType = typeof(byte),
                Description = "Report of packets received by the tx_sap (pkts from each port, including idle and bad pkts)"
            });
            // Register 236 is the port [1] packet count.
            statusRegisters.Add(new Registers
            {
                Command = "sap.dataCntPort[1]",
                Register = 236,
                DataType = typeof(byte),
                Description = "Report of packets received by the tx_sap (pkts from each port, including idle and bad pkts)"
            });
            // Register 237 is a second port [0] packet-count entry.
            statusRegisters.Add(new Registers
            {
                Command = "sap.dataCntPort[0]",
                Register = 237,
                DataType = typeof(byte),
                Description = "Report of packets received by the tx_sap (pkts from each port, including idle and bad pkts)"
            });
            // Register 238 is a second port [1] packet-count entry.
            statusRegisters.Add(new Registers
            {
                Command = "sap.dataCntPort[1]",
                Register = 238,
                DataType = typeof(byte),
                Description = "Report of packets received by the tx_sap (pkts from each port, including idle and bad pkts)"
            });
            // Register 239 is a network packet rate that its description says is refreshed every
            // 10 seconds, so it moves in steps rather than continuously.
            statusRegisters.Add(new Registers
            {
                Command = "ip.ethStatus[5]_10sec",
                Register = 239,
                DataType = typeof(byte),
                Description = "Network rate in all packets per second updated every 10 seconds."
            });
            // Register 240 is a programmable test control, typed byte. It is followed by the
            // table's largest gap.
            statusRegisters.Add(new Registers
            {
                Command = "tx.in_test_CONTROL",
                Register = 240,
                DataType = typeof(byte),
                Description = "Programable test"
            });
            // Indices 241 through 254 are unlisted. Register 255 is the final and highest entry,
            // an environment-alarm indicator typed byte, so the loaded list ends here.
            statusRegisters.Add(new Registers
            {
                Command = "sys.mdsEnvironmentOk",
                Register = 255,
                DataType = typeof(byte),
                Description = "There are environmental conditions which could affect the operation of the MDS. ENVIRONMENT_ALARM"
            });
        }
    }
}
