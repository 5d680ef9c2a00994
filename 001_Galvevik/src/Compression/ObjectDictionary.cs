/*
 * Holds data about device objects. ObjectEntry is a mutable record for one object, and
 * ObjectDictionary collects name constants, eighteen shared integer slots, a shared text slot and
 * a search for duplicated entry names. ObjectRecord is a plain record of key, index, description,
 * address and multiplier. RecordLoader fills ObjectRecord lists either from a fixed table written
 * in code (GetRecords, formatted for display by GetNames) or from a Units.csv file beside the
 * program. The loaders share no state, and each call builds a new list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Compression
{
    internal static partial class ObjectDictionary
    {
        /// <summary>
        /// Mutable holder for one object's state. Each getter returns its field as stored and each
        /// setter overwrites it with no checks, so a new entry starts with null strings, zeros and
        /// false flags until the caller fills it in.
        /// </summary>
        internal class ObjectEntry
        {
            private string text;

            private string name;

            private int length;

            private long value;

            private bool isActive;

            private double scale;

            private bool isSigned;

            private bool isStandard;

            /// <summary>
            /// Only SetChanged moves this flag; SetValue, SetText and the other setters leave it
            /// alone, so a caller that changes a value must also mark the entry itself.
            /// </summary>
            private bool isChanged;

            /// <summary>
            /// index and nodeId are plain ints with no range rule here; the entry checks them
            /// against nothing.
            /// </summary>
            private int index;

            private int nodeId;

            private string comment;

            private string description;

            /// <summary>
            /// Name is the key GetObjectNames groups on.
            /// </summary>
            internal string Name
            {
                get { return name; }
                set { name = value; }
            }

            internal string GetText()
            {
                return text;
            }

            internal void SetText(string newText)
            {
                text = newText;
            }

            internal int GetLength()
            {
                return length;
            }

            internal void SetLength(int newLength)
            {
                length = newLength;
            }

            internal long GetValue()
            {
                return value;
            }

            internal void SetValue(long newValue)
            {
                value = newValue;
            }

            internal bool IsActive()
            {
                return isActive;
            }

            internal void SetActive(bool active)
            {
                isActive = active;
            }

            internal double GetScale()
            {
                return scale;
            }

            internal void SetScale(double newScale)
            {
                scale = newScale;
            }

            internal bool IsChanged()
            {
                return isChanged;
            }

            internal void SetChanged(bool changed)
            {
                isChanged = changed;
            }

            internal bool IsStandard()
            {
                return isStandard;
            }

            internal void SetStandard(bool standard)
            {
                isStandard = standard;
            }

            internal bool IsSigned()
            {
                return isSigned;
            }

            internal void SetSigned(bool signed)
            {
                isSigned = signed;
            }

            internal int GetIndex()
            {
                return index;
            }

            internal void SetIndex(int newIndex)
            {
                index = newIndex;
            }

            internal int GetNodeId()
            {
                return nodeId;
            }

            internal void SetNodeId(int newNodeId)
            {
                nodeId = newNodeId;
            }

            internal string GetComment()
            {
                return comment;
            }

            internal void SetComment(string newComment)
            {
                comment = newComment;
            }

            internal string Description
            {
                get { return description; }
                set { description = value; }
            }
        }

        private const string CalibrationSminField = "pageCal_txtSMIN";

        private const string InfoPage = "pageInfo";

        /// <summary>
        /// Each internal constant below names one object by an upper-case string. The C# name
        /// mostly mirrors the string in Pascal case, but OdProductCode, OdRevision and OdVendorId
        /// map to values with an OD_ prefix and underscores.
        /// </summary>
        internal const string Baud = "BAUD";

        internal const string Bps = "BPS";

        internal const string CanRxErr = "CANRXERR";

        internal const string CanTxErr = "CANTXERR";

        internal const string Cell = "CELL";

        internal const string Cfct = "CFCT";

        internal const string Cgai = "CGAI";

        /// <summary>
        /// Clk1 to Clk7 and Clx1 to Clx7 form two parallel seven-member series.
        /// </summary>
        internal const string Clk1 = "CLK1";

        internal const string Clk2 = "CLK2";

        internal const string Clk3 = "CLK3";

        internal const string Clk4 = "CLK4";

        internal const string Clk5 = "CLK5";

        internal const string Clk6 = "CLK6";

        internal const string Clk7 = "CLK7";

        internal const string Cln = "CLN";

        internal const string Clx1 = "CLX1";

        internal const string Clx2 = "CLX2";

        internal const string Clx3 = "CLX3";

        internal const string Clx4 = "CLX4";

        internal const string Clx5 = "CLX5";

        internal const string Clx6 = "CLX6";

        internal const string Clx7 = "CLX7";

        internal const string Cmax = "CMAX";

        internal const string Cmin = "CMIN";

        internal const string Cmvv = "CMVV";

        internal const string Cofs = "COFS";

        internal const string Craw = "CRAW";

        internal const string Crowor = "CROWOR";

        internal const string Cromur = "CROMUR";

        /// <summary>
        /// Ct1 to Ct5, Ctg1 to Ctg5 and Cto1 to Cto5 form three parallel five-member series.
        /// </summary>
        internal const string Ct1 = "CT1";

        internal const string Ct2 = "CT2";

        internal const string Ct3 = "CT3";

        internal const string Ct4 = "CT4";

        internal const string Ct5 = "CT5";

        internal const string Ctg1 = "CTG1";

        internal const string Ctg2 = "CTG2";

        internal const string Ctg3 = "CTG3";

        internal const string Ctg4 = "CTG4";

        internal const string Ctg5 = "CTG5";

        internal const string Ctn = "CTN";

        internal const string Cto1 = "CTO1";

        internal const string Cto2 = "CTO2";

        internal const string Cto3 = "CTO3";

        internal const string Cto4 = "CTO4";

        internal const string Cto5 = "CTO5";

        internal const string Dcrawor = "DCRAWOR";

        internal const string Dcrawur = "DCRAWUR";

        internal const string Decomor = "DECOMOR";

        internal const string Decomur = "DECOMUR";

        internal const string Dinput = "DINPUT";

        internal const string Doldval = "DOLDVAL";

        internal const string Doutput = "DOUTPUT";

        internal const string Dp = "DP";

        internal const string Dpb = "DPB";

        internal const string Dscalon = "DSCALON";

        internal const string Dsginteg = "DSGINTEG";

        internal const string Dsysor = "DSYSOR";

        internal const string Dsysur = "DSYSUR";

        internal const string Dtempor = "DTEMPOR";

        internal const string Dtempur = "DTEMPUR";

        internal const string Ecomor = "ECOMOR";

        internal const string Ecomur = "ECOMUR";

        internal const string Elec = "ELEC";

        internal const string Fflv = "FFLV";

        internal const string Ffst = "FFST";

        internal const string Flag = "FLAG";

        internal const string Fmvg = "FMVG";

        internal const string Fmvo = "FMVO";

        internal const string Fsnh = "FSNH";

        internal const string Fsnl = "FSNL";

        internal const string Heartbeat = "HEARTBEAT";

        internal const string Iact = "IACT";

        internal const string IdSize = "IDSIZE";

        internal const string Mvv = "MVV";

        internal const string Nmvv = "NMVV";

        /// <summary>
        /// NodeIdH and NodeIdL differ only in their last letter, as do Serh and Serl and Fsnh and
        /// Fsnl.
        /// </summary>
        internal const string NodeIdH = "NODEIDH";

        internal const string NodeIdL = "NODEIDL";

        internal const string Opcl = "OPCL";

        internal const string Peak = "PEAK";

        internal const string OdProductCode = "OD_PRODUCT_CODE";

        internal const string Rate = "RATE";

        internal const string Reboot = "REBOOT";

        internal const string OdRevision = "OD_REVISION";

        internal const string Rmvv = "RMVV";

        internal const string Rst = "RST";

        internal const string Scof = "SCOF";

        internal const string Scon = "SCON";

        internal const string Serh = "SERH";

        internal const string Serl = "SERL";

        internal const string Sgai = "SGAI";

        internal const string Sginteg = "SGINTEG";

        internal const string Smax = "SMAX";

        internal const string Smin = "SMIN";

        internal const string Sofs = "SOFS";

        internal const string Sout = "SOUT";

        internal const string Sphy = "SPHY";

        internal const string Splt = "SPLT";

        internal const string Splv = "SPLV";

        internal const string Sraw = "SRAW";

        internal const string Stat = "STAT";

        internal const string Stn = "STN";

        internal const string Strmtype = "STRMTYPE";

        internal const string Sys = "SYS";

        internal const string Sysn = "SYSN";

        internal const string Sysor = "SYSOR";

        internal const string Sysur = "SYSUR";

        internal const string Sz = "SZ";

        internal const string Temp = "TEMP";

        internal const string Tempor = "TEMPOR";

        internal const string Tempur = "TEMPUR";

        internal const string Trof = "TROF";

        /// <summary>
        /// Usr1 to Usr9 run from 1 to 9.
        /// </summary>
        internal const string Usr1 = "USR1";

        internal const string Usr2 = "USR2";

        internal const string Usr3 = "USR3";

        internal const string Usr4 = "USR4";

        internal const string Usr5 = "USR5";

        internal const string Usr6 = "USR6";

        internal const string Usr7 = "USR7";

        internal const string Usr8 = "USR8";

        internal const string Usr9 = "USR9";

        internal const string OdVendorId = "OD_VENDOR_ID";

        internal const string Ver = "VER";

        internal const string Wdrst = "WDRST";

        /// <summary>
        /// The Cro series starts at 0 and runs to 9, while Stor1 to Stor9 below start at 1. CRO0 to
        /// CRO9 are separate names from Crowor and Cromur, which share the CRO prefix.
        /// </summary>
        internal const string Cro0 = "CRO0";

        internal const string Cro1 = "CRO1";

        internal const string Cro2 = "CRO2";

        internal const string Cro3 = "CRO3";

        internal const string Cro4 = "CRO4";

        internal const string Cro5 = "CRO5";

        internal const string Cro6 = "CRO6";

        internal const string Cro7 = "CRO7";

        internal const string Cro8 = "CRO8";

        internal const string Cro9 = "CRO9";

        internal const string Stor1 = "STOR1";

        internal const string Stor2 = "STOR2";

        internal const string Stor3 = "STOR3";

        internal const string Stor4 = "STOR4";

        internal const string Stor5 = "STOR5";

        internal const string Stor6 = "STOR6";

        internal const string Stor7 = "STOR7";

        internal const string Stor8 = "STOR8";

        internal const string Stor9 = "STOR9";

        internal const string Vers = "VERS";

        internal const string B485 = "B485";

        internal const string Busb = "BUSB";

        internal const string Nosv = "NOSV";

        /// <summary>
        /// Ist1 to Ist8 stop at 8.
        /// </summary>
        internal const string Ist1 = "IST1";

        internal const string Ist2 = "IST2";

        internal const string Ist3 = "IST3";

        internal const string Ist4 = "IST4";

        internal const string Ist5 = "IST5";

        internal const string Ist6 = "IST6";

        internal const string Ist7 = "IST7";

        internal const string Ist8 = "IST8";

        internal const string Rs = "RS";

        internal const string Intv = "INTV";

        internal const string Func = "FUNC";

        internal const string Rssf = "RSSF";

        internal const string Resu = "RESU";

        internal const string Ress = "RESS";

        internal const string Sadr = "SADR";

        internal const string Scmd = "SCMD";

        internal const string K1op = "K1OP";

        internal const string K2op = "K2OP";

        internal const string K3op = "K3OP";

        internal const string K4op = "K4OP";

        internal const string K4to = "K4TO";

        internal const string St1f = "ST1F";

        internal const string St2f = "ST2F";

        internal const string Resf = "RESF";

        internal const string Set1 = "SET1";

        internal const string Set2 = "SET2";

        internal const string Sres = "SRES";

        internal const string Dozr = "DOZR";

        internal const string Remz = "REMZ";

        /// <summary>
        /// Value01 to Value18 and TextValue are static and mutable: one copy for the whole process,
        /// writable by any code in the assembly, with no locking here. The ints start at 0.
        /// </summary>
        internal static int Value01;

        internal static int Value02;

        internal static int Value03;

        internal static int Value04;

        internal static int Value05;

        internal static int Value06;

        internal static int Value07;

        internal static int Value08;

        internal static int Value09;

        internal static int Value10;

        internal static int Value11;

        internal static int Value12;

        internal static int Value13;

        internal static int Value14;

        internal static int Value15;

        internal static int Value16;

        internal static int Value17;

        internal static int Value18;

        /// <summary>
        /// Null until some code assigns it.
        /// </summary>
        internal static string TextValue;

        /// <summary>
        /// Groups the entries by Name and keeps only keys seen more than once, each returned once,
        /// in the order its first occurrence appears. Example: names A, B, A, C, A give [A], and a
        /// list without repeats or an empty list gives an empty result. Entries whose Name is null
        /// form a group of their own, so two of them add a null element.
        /// </summary>
        internal static List<string> GetObjectNames(List<ObjectEntry> entries)
        {
            return entries.GroupBy(x => x.Name).Where(x => x.Count() > 1).Select(x => x.Key).ToList();
        }
    }
    /// <summary>
    /// Fields are public and writable after construction; nothing enforces a unique Key or Index.
    /// </summary>
    internal sealed class ObjectRecord
    {
        /// <summary>
        /// GetNames shows the key first; in GetRecords some keys are the same text as their
        /// address.
        /// </summary>
        internal string Key;

        /// <summary>
        /// Stored as given. GetRecords writes the values by hand and leaves out 27, so from the
        /// 27th record on Index is one more than the 1-based list position; ReadUnitsFile gives
        /// consecutive values from 1.
        /// </summary>
        internal int Index;

        internal string Description;

        /// <summary>
        /// Address text such as "2110-10-00-0132"; ReadUnitsFile leaves it empty.
        /// </summary>
        internal string Address;

        /// <summary>
        /// Every record built in this file uses 1.0.
        /// </summary>
        internal double Multiplier;

        /// <summary>
        /// Set only for the records of the units file.
        /// </summary>
        internal string Name;

        /// <summary>
        /// Only ReadUnitsFile sets it; other records keep 0.
        /// </summary>
        internal int UnitId;

        /// <summary>
        /// Name and UnitId are not parameters. Callers set them with an object initializer, as
        /// ReadUnitsFile does, or they stay null and 0.
        /// </summary>
        internal ObjectRecord(string key, int index, string desc, string addr, double multiplier)
        {
            Key = key;
            this.Address = addr;
            Description = desc;
            this.Index = index;
            this.Multiplier = multiplier;
        }
    }
    internal static class RecordLoader
    {
        /// <summary>
        /// Reads Units.csv beside the program, one unit a line as "UnitId;Name;Description;Key",
        /// in the file's order. Lines with fewer than four fields are skipped; a missing file gives
        /// an empty list.
        /// </summary>
        internal static List<ObjectRecord> ReadUnitsFile()
        {
            List<ObjectRecord> list = new List<ObjectRecord>();
            // The path comes from the application's base directory, not the working directory, so
            // the result does not depend on where the program was started from.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Units.csv");
            if (!File.Exists(path))
            {
                return list;
            }
            // The whole file is read at once. A blank line splits into a single field and is
            // dropped by the count check.
            foreach (string line in File.ReadAllLines(path))
            {
                // A plain split with no quoting: a ';' inside a field shifts the later fields, and
                // fields past the fourth are ignored.
                string[] fields = line.Split(';');
                if (fields.Length < 4)
                {
                    continue;
                }
                // Index is list.Count + 1, so it counts accepted lines only: lines that are valid,
                // too short, then valid get indexes 1 and 2. The key comes from the fourth field
                // and the description from the third. int.Parse throws FormatException on a
                // non-numeric first field, such as a header line, and that stops the whole read.
                list.Add(new ObjectRecord(fields[3], list.Count + 1, fields[2], "", 1.0)
                {
                    Name = fields[1],
                    UnitId = int.Parse(fields[0], CultureInfo.InvariantCulture)
                });
            }
            return list;
        }

        internal static List<string> GetNames(string filter = "")
        {
            // One display string per GetRecords record, in table order: key, a space, address, a
            // carriage return alone (no line feed), then the description. For the first record
            // that is "SN 1018-02-00-0000\r" followed by its description, and a record with an
            // empty description ends at the "\r".
            return (from x in RecordLoader.GetRecords()
                    select x.Key + " " + x.Address + "\r" + x.Description + "").ToList();
        }

        internal static List<ObjectRecord> GetRecords()
        {
            // A new list on every call, so callers may sort or change it without affecting one
            // another.
            List<ObjectRecord> list = new List<ObjectRecord>();
            // Records 1 to 7 carry addresses beginning 2110, 8 to 20 beginning 2120, and 21 and 22
            // beginning 2130.
            list.Add(new ObjectRecord("SN", 1, "보드 제조번호", "1018-02-00-0000", 1.0));
            list.Add(new ObjectRecord("가열/냉각입구온도", 2, "가열/냉각수 입구의 온도", "2110-10-00-0132", 1.0));
            list.Add(new ObjectRecord("가열/냉각출구온도", 3, "가열/냉각수 출구의 온도", "2110-10-00-0133", 1.0));
            list.Add(new ObjectRecord("측정온도적용값", 4, "측정온도 적용값", "2110-10-00-0121", 1.0));
            list.Add(new ObjectRecord("펌프가동시간", 5, "펌프가 동작된 누적시간", "2110-10-00-0122", 1.0));
            list.Add(new ObjectRecord("유량밸브가동시간", 6, "유량밸브가 동작된 누적시간", "2110-10-00-0123", 1.0));
            list.Add(new ObjectRecord("파워인버터가동시간", 7, "전원보드가 동작된 누적시간", "2110-10-00-0117", 1.0));
            // Records 8 to 13 have empty descriptions, so GetNames shows nothing after their
            // carriage return.
            list.Add(new ObjectRecord("부하누설 전류값", 8, "", "2120-10-00-0111", 1.0));
            list.Add(new ObjectRecord("외부 직류전압값", 9, "", "2120-10-00-0112", 1.0));
            list.Add(new ObjectRecord("내부 직류전압값", 10, "", "2120-10-00-0113", 1.0));
            list.Add(new ObjectRecord("외부 입력전력", 11, "", "2120-10-00-0114", 1.0));
            list.Add(new ObjectRecord("내부 입력전력", 12, "", "2120-10-00-0115", 1.0));
            list.Add(new ObjectRecord("전원부 온도센서값", 13, "", "2120-10-00-0116", 1.0));
            // Records 14 to 20 use their address as the key too, so GetNames shows the same text
            // twice before the carriage return.
            list.Add(new ObjectRecord("2120-10-00-0117", 14, "부하의 상태", "2120-10-00-0117", 1.0));
            list.Add(new ObjectRecord("2120-10-00-0118", 15, "부하 설정 상태", "2120-10-00-0118", 1.0));
            list.Add(new ObjectRecord("2120-10-00-0121", 16, "고전압전원 설정 전압값", "2120-10-00-0121", 1.0));
            list.Add(new ObjectRecord("2120-10-00-0122", 17, "전자식 안정기의 각도 제한 설정 값", "2120-10-00-0122", 1.0));
            list.Add(new ObjectRecord("2120-10-00-0123", 18, "전자식 안정기의 각도 전압의 피크 설정 값", "2120-10-00-0123", 1.0));
            list.Add(new ObjectRecord("2120-10-00-0124", 19, "장치가동 누적시간", "2120-10-00-0124", 1.0));
            list.Add(new ObjectRecord("2120-10-00-0125", 20, "SMPS동작시간", "2120-10-00-0125", 1.0));
            list.Add(new ObjectRecord("피크출력전력", 21, "", "2130-10-00-0111", 1.0));
            // This description packs status codes 0 to 8 and their meanings into one string.
            list.Add(new ObjectRecord("레이저STATUS", 22, "0 : No error 1 : Interlock(emergency button or safety PCB) 2 : Initialize parameter(Memory fail) 3 : Cooling system(Temperature) 4 : Cooling system(Flow rate) 5 : Laser module(Over Power) 6 : Laser module(Temperature) 7 : Laser module(Power supply) 8 : Driver", "2130-10-00-0112", 1.0));

            // Records 23 to 32 carry addresses beginning 3100.
            list.Add(new ObjectRecord("L출력권고", 23, "LEVEL Max", "3100-10-00-0130", 1.0));
            list.Add(new ObjectRecord("O출력권고", 24, "OPA MIN", "3100-10-00-0131", 1.0));
            list.Add(new ObjectRecord("R1출력권고 ", 25, "OPC", "3100-10-00-0132", 1.0));
            list.Add(new ObjectRecord("R2출력권고 ", 26, "LOW류", "3100-10-00-0133", 1.0));
            list.Add(new ObjectRecord("냉각수 시작온도", 28, "냉각수의 온도가 설정 온도에 도달 시작(충분히 온도가 상승한 상태)", "3100-10-00-0142", 1.0));
            list.Add(new ObjectRecord("냉각수 완료온도", 29, "냉각수 온도가 설정 온도에 도달하지 못했을 때 경보가 발생되는 시간", "3100-10-00-0143", 1.0));
            list.Add(new ObjectRecord("냉각수 유량밸브가동시간", 30, "냉각수에 들어가는 유량밸브의 동작시간", "3100-10-00-0144", 1.0));
            list.Add(new ObjectRecord("지연완료", 31, "냉각수가 지연완료 상태에 진입하는 시간", "3100-10-00-0145", 1.0));
            list.Add(new ObjectRecord("0-255 단계 조정(밝기값)", 32, "", "3100-10-00-0111", 1.0));

            // Records 33 to 37 carry addresses beginning 3110, and their descriptions give the
            // meaning of each state value in the form "1 : ... 0 : ...".
            list.Add(new ObjectRecord("Interlock 입력", 33, "1 : 연결 0 : 단락 ", "3110-10-00-0111", 1.0));
            list.Add(new ObjectRecord("Danger LASER 빔 방사 상태", 34, "1 : 방사중 0 : 중지", "3110-10-00-0112", 1.0));
            list.Add(new ObjectRecord("Shter 경보해제", 35, "1 : 외부해제 O : 내부경보해제", "3110-10-00-0113", 1.0));
            list.Add(new ObjectRecord("Shter open/close", 36, "1 : 외부입력 O : 내부입력", "3110-10-00-0114", 1.0));
            list.Add(new ObjectRecord("강제로 출력 N Shteropen", 37, "1 : 사용 0 : 사용안함", "3110-10-00-0121", 1.0));

            return list;
        }
    }
}
