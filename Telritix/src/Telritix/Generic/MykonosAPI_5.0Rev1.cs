/*
 * Wraps calls to a board link object so that each one takes a shared static lock, goes to the link
 * only when IsBoardConnected is true, and is then logged as a Python-style call line, so the log
 * records the call sequence even with no board attached. MykonosAPI_Logger builds those lines:
 * GenApiLogString turns a method name and its arguments into "name(arg, ...)". For each argument
 * whose assembly-qualified type name contains "DorreRex", it first writes a block of property
 * assignments, and it renders arrays as Array[Type]([...]). The logger also builds banner headers
 * in a hash style and a C comment style, and C structure initializer text. MykonosAPI and HardWare
 * are eagerly created singletons that inherit the logger. HardWare's timeout and sleep use
 * MykonosAPI.apiLock and its connection flag, while Connect, Connected and Disconnect go straight
 * to the link without locking or logging.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Reflection;
using Telritix.LogWindow;

namespace Telritix.Generic
{
    public class MykonosAPI_Logger
    {
        /// <summary>
        /// LogInfoCmd and LogDebugCmd write to "PyLogger" and LogCInfoCmd writes to "CLogger", so
        /// the two outputs can be routed and enabled separately in the log4net configuration.
        /// </summary>
        private static readonly log4net.ILog pylog = log4net.LogManager.GetLogger("PyLogger");
        private static readonly log4net.ILog clog = log4net.LogManager.GetLogger("CLogger");

        /// <summary>
        /// The string is only built when Info is enabled; otherwise an empty string is returned, so
        /// callers cannot use the return value as the formatted call.
        /// </summary>
        public string LogInfoCmd(string func, params object[] param)
        {
            string str = "";
            if (pylog.IsInfoEnabled)
            {
                str = GenApiLogString(func, param);
                pylog.Info(str);
            }
            return str;
        }

        public string LogCInfoCmd(string func, params object[] param)
        {
            string str = "";
            if (clog.IsInfoEnabled)
            {
                str = GenApiLogString(func, param);
                clog.Info(str);
            }
            return str;
        }
        /// <summary>
        /// The read wrappers below log at this level, so reads appear in the log only when Debug is
        /// enabled for PyLogger.
        /// </summary>
        public string LogDebugCmd(string func, params object[] param)
        {
            string str = "";
            if (pylog.IsDebugEnabled)
            {
                str = GenApiLogString(func, param);
                pylog.Debug(str);
            }
            return str;
        }

        /// <summary>
        /// This function takes the method name and the parameters
        /// and converts them into a a string to be logged
        /// </summary>
        /// <param name="func">Method Name to be logged</param>
        /// <param name="param">Parameters of the Method to be logged</param>
        /// <returns>string of the entire Method invocation</returns>
        public string GenApiLogString(string func, params object[] param)
        {
            // preParam collects object set-up lines that have to come before the call line,
            // because the call line refers to those objects only by instance name.
            StringBuilder preParam = new StringBuilder(50);
            StringBuilder sb = new StringBuilder(func, 50);

            // With null or no arguments the name is returned with no parentheses added, which is
            // why callers such as identify pass complete text like "fpgaId = Link.identify()" as
            // func.
            if (param != null && param.Length > 0)
            {
                sb.Append("(");
                for (int i = 0; i < param.Length; i++)
                {
                    // A null argument writes nothing, not even its separator, so the logged list
                    // can be shorter than the argument list.
                    if (param[i] != null)
                    {
                        // The separator depends on the position among all arguments, not among the
                        // non-null ones.
                        string comma = (i == param.Length - 1) ? "" : ", ";
                        if (param[i].GetType().IsArray)
                        {
                            sb.Append(ObjArrToString(param[i]));
                        }
                        else if (param[i].GetType().GetTypeInfo().AssemblyQualifiedName.Contains("DorreRex"))
                        {
                            //Handle Objects here
                            preParam.Append(ObjToString(param[i]));
                            // The call line names the object by its lowered type name (type
                            // "FooBar" gives "fooBar"), matching the "fooBar = FooBar()" line that
                            // ObjToString put into preParam.
                            sb.Append(GetInstanceName(param[i]));
                        }
                        else
                        {
                            // Callers pre-format addresses as "0x..." strings, so spiWrite(0x1A,
                            // 5) logs "Link.spiWrite(0x1A, 5)".
                            sb.Append(param[i].ToString());
                        }
                        sb.Append(comma);
                    }
                }
                sb.Append(")");
            }
            // The set-up block is placed ahead of the call, so the logged text first builds the
            // objects and then calls with them.
            return preParam.Append(sb).ToString();
        }

        /// <summary>
        /// This function looks at the Object and converts it to a
        /// string that matches the python style instantiation of an
        /// Object
        /// </summary>
        /// <param name="obj">Object for string operation</param>
        private string ObjToString(object obj)
        {
            string returnStr = "";
            if (obj != null)
            {
                var type = obj.GetType().GetTypeInfo();
                // Objects from other assemblies are logged as their ToString text only.
                if (type.AssemblyQualifiedName.Contains("DorreRex"))
                {
                    StringBuilder paramListString = new StringBuilder(100);
                    var properties = obj.GetType().GetProperties();
                    string objName = GetInstanceName(obj);
                    // Opens the block with a constructor line, e.g. "fooBar = FooBar()", followed
                    // by one assignment line per property.
                    paramListString.Append(objName).Append(" = ").Append(type.Name).Append("()\n");

                    // Properties whose value is null are left out, so they keep their default
                    // value when the block is replayed.
                    foreach (PropertyInfo prop in properties)
                    {
                        string value = "";
                        var parValue = prop.GetValue(obj, null);
                        if (parValue != null)
                        {
                            // String properties are written in double quotes; their content is not
                            // escaped.
                            if (prop.PropertyType.Equals(typeof(string)))
                            {
                                if (parValue.GetType().IsArray)
                                {
                                    value = ObjArrToString(parValue);
                                }
                                else
                                {
                                    value = parValue.ToString();
                                }
                                paramListString.Append(objName).Append(".").Append(prop.Name).Append(" = \"").Append(value).Append("\"\n");
                            }
                            else if (prop.PropertyType.ToString().Contains("Int") 
                                    | prop.PropertyType.Equals(typeof(double)) 
                                    | prop.PropertyType.Equals(typeof(float)) 
                                    | prop.PropertyType.Equals(typeof(sbyte[]))
                                    | prop.PropertyType.Equals(typeof(byte)))
                            {
                                if (parValue.GetType().IsArray)
                                {
                                    value = ObjArrToString(parValue);
                                }
                                else
                                {
                                    value = parValue.ToString();
                                }
                                paramListString.Append(objName).Append(".").Append(prop.Name).Append(" = ").Append(value).Append("\n");
                            }
                            else
                            {
                                // Every other property type is written as an enum-style path. The
                                // full type name loses everything up to its first '.', and the '+'
                                // of nested types becomes '.'. For example, type "A.B+Mode" with
                                // value X gives "B.Mode.X".
                                value = parValue.ToString();
                                paramListString.Append(objName).Append(".").Append(prop.Name).Append(" = ");
                                string enumName = prop.PropertyType.ToString();
                                enumName = enumName.Substring(enumName.IndexOf('.') + 1);
                                enumName = enumName.Replace('+', '.');
                                paramListString.Append(enumName).Append(".").Append(value).Append("\n");
                            }
                        }
                    }

                    returnStr = paramListString.ToString();
                }
                else
                {
                    returnStr = obj.ToString();
                }
            }
            return returnStr;
        }

        /// <summary>
        /// This function takes the first char of the Object
        /// type and converts it into lower case
        /// </summary>
        /// <param name="obj">Object of type to convert to lower case</param>
        /// <returns>returns a string for the instance name</returns>
        private string GetInstanceName(object obj)
        {
            var type = obj.GetType().GetTypeInfo();
            // Only the first character is lowered: "TxConfig" becomes "txConfig".
            return char.ToLowerInvariant(type.Name[0]) + type.Name.Substring(1);
        }

        /// <summary>
        /// This function looks at the Object array and converts
        /// it to a string that matches the pythong style declaration
        /// of an array
        /// </summary>
        /// <param name="arr">Object array that is to be converted to string</param>
        /// <returns>returns the string equivalent of the Object array</returns>
        private string ObjArrToString(object arr)
        {
            string returnStr = "";
            if (arr.GetType().IsArray)
            {
                // Each element is converted with ToString before formatting.
                var enumerable = (arr as System.Collections.IEnumerable).Cast<object>().Select(x => x.ToString()).ToArray();
                StringBuilder paramListString = null;
                string dataType = arr.GetType().ToString();
                // SByte is tested before Byte because "System.SByte[]" also contains "Byte". Any
                // element type not matched here, such as double[], is labelled Array[Int16].
                if (dataType.Contains("SByte"))
                {
                    paramListString = new StringBuilder("Array[SByte]([" , enumerable.Length);
                }
                else if (dataType.Contains("Byte"))
                {
                    paramListString = new StringBuilder("Array[Byte]([" , enumerable.Length);
                }
                else if (dataType.Contains("UInt32"))
                {
                    paramListString = new StringBuilder("Array[UInt32]([" , enumerable.Length);
                }
                else
                {
                    paramListString = new StringBuilder("Array[Int16]([" , enumerable.Length);
                }
                
                // With zero elements only the prefix such as "Array[Byte]([" is returned, with no
                // closing brackets.
                if (arr != null && enumerable.Length > 0)
                {
                    int i = 0;
                    for (; i < enumerable.Length - 1; i++)
                    {
                        paramListString.Append(enumerable[i]).Append(", ");
                    }
                    // The last element gets the closing "])" instead of a comma, so a byte array
                    // {1, 2, 3} gives "Array[Byte]([1, 2, 3])".
                    paramListString.Append(enumerable[i]).Append("])");
                }
                returnStr = paramListString.ToString();
            }
            return returnStr;
        }

        /// <summary>
        /// This function adds a string block that can be added
        /// at the beginning of a log snippet to help separate
        /// a sequence of calls
        /// </summary>
        /// <param name="headerName">string to be embedded in the header</param>
        public void LogHeader(string headerName)
        {
            // Writes the hash banner to PyLogger and the C comment banner to CLogger; LogCHeader
            // writes only the second one.
            LogInfoCmd(GetHeader(headerName));
            LogCInfoCmd(GetCHeader(headerName));
        }

        public void LogCHeader(string headerName)
        {
            LogCInfoCmd(GetCHeader(headerName));
        }

        /// <summary>
        /// Gets the header information of a method sequence test.
        /// </summary>
        /// <param name="headerName">Name of the method.</param>
        /// <returns>Parsable format of the Header</returns>
        public string GetHeader(string headerName)
        {
            // The banner is 60 characters wide, and names longer than 58 characters are cut to 58.
            int outerLen = 60;
            int spacePadding = 1;
            int headerLen = outerLen - 2 * spacePadding;
            if (headerName.Length > headerLen)
            {
                headerName = headerName.Substring(0, headerLen);
            }
            string twoSpaceHashes = "#".PadRight(outerLen, '#');
            // The name is centred: for "Init", leftPad = (60-4)/2-1 = 27 and rightPad = 60-28-4-1
            // = 27, giving "#", 27 spaces, "Init", 27 spaces, "#", 60 characters in all. For an
            // odd length such as 5, the extra space goes to the right (26 and 27).
            int leftPad = ((outerLen - headerName.Length) / 2) - spacePadding;
            int rightPad = outerLen - (leftPad + 1) - headerName.Length - spacePadding;
            string tripleHash = "#" + " ".PadLeft(leftPad) + headerName + " ".PadRight(rightPad) + "#";
            // The leading newline starts the banner on its own line after the log entry prefix.
            return "\n" + twoSpaceHashes + "\n" + tripleHash + "\n" + twoSpaceHashes;
        }

        /// <summary>
        /// Gets the C Header information of a method sequence test.
        /// </summary>
        /// <param name="headerName">Name of the method.</param>
        /// <returns>Parsable format of the Header</returns>
        public string GetCHeader(string headerName)
        {
            int outerLen = 60;
            int spacePadding = 1;
            int headerLen = outerLen - 2 * spacePadding;
            if (headerName.Length > headerLen)
            {
                headerName = headerName.Substring(0, headerLen);
            }

            // Builds "/", 58 asterisks and "/", so the border line is 60 characters wide.
            string slashSplash = ("/".PadRight(outerLen - 1, '*')) + "/\n";
            int leftPad = ((outerLen - headerName.Length) / 2) - spacePadding;
            int rightPad = outerLen - (leftPad + 1) - headerName.Length - spacePadding;
            string headerLine = "/" + "*".PadRight(leftPad) + headerName + "*".PadLeft(rightPad) + "/\n";
            return (slashSplash + headerLine + slashSplash);
        }

        /// <summary>
        /// This Function converts all information given
        /// about a c Structure to a string format
        /// </summary>
        /// <param name="structureName">Name of the C-structure</param>
        /// <param name="param">Array of elements in a C-Structure</param>
        /// <returns>Returns the string representation of the C-Structure</returns>
        public string CreateCStructureBlock(string structureName, params object[] param)
        {
            // Elements are written two per line: an even index is followed by "," and an odd index
            // by a newline and tab. So ("a","b","c","d") gives "\nstatic
            // name\n{\n\ta,b\n\tc,d\n}\n". With no elements only "\nstatic name" is returned.
            StringBuilder sb = new StringBuilder("\nstatic " + structureName, 50);

            if (param != null && param.Length > 0)
            {
                int i = 0;
                sb.Append("\n{\n\t");

                for (; i < param.Length - 1; i++)
                {
                    sb.Append(param[i].ToString());
                    if ((i % 2) != 0)
                    {
                        sb.Append("\n\t");
                    }
                    else {
                        sb.Append(",");
                    }
                }

                // Only the last element is checked for an array. It supplies the closing brace,
                // either through ConvertArrayToString or directly here.
                if (param[i].GetType().IsArray)
                {
                    sb.Append(ConvertArrayToString(param[i]));
                }
                else
                {
                    sb.Append(param[i].ToString()).Append("\n}\n");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// This function takes an array and parses it into a string format
        /// within the black Closed brace of a C structure
        /// </summary>
        /// <param name="arr">Array to convert to a string of variables</param>
        /// <returns>returns a string variable that is part of a C structure</returns>
        private string ConvertArrayToString(object arr)
        {
            string returnStr = String.Empty;
            if (arr.GetType().IsArray)
            {
                var enumerable = (arr as System.Collections.IEnumerable).Cast<object>().Select(x => x.ToString()).ToArray();
                StringBuilder paramListString = null;
                paramListString = new StringBuilder(enumerable.Length);
                
                // An empty array returns an empty string, so no closing brace is added in that
                // case.
                if (arr != null && enumerable.Length > 0)
                {
                    int i = 0;
                    for (; i < enumerable.Length - 1; i++)
                    {
                        paramListString.Append(enumerable[i]).Append(", ");
                    }
                    paramListString.Append(enumerable[i]).Append("\n}\n");
                }
                returnStr = paramListString.ToString();
            }
            return returnStr;
        }
    }

    public class MykonosAPI : MykonosAPI_Logger
    {
        /// <summary>
        /// This lock is shared by MykonosAPI and HardWare, so every wrapped link call and its log
        /// line are serialized together across threads.
        /// </summary>
        public static Object apiLock = new Object();

        /// <summary>
        /// Created at type initialization; the constructor fetches the other singletons' Instance
        /// properties, so those are initialized first.
        /// </summary>
        private static readonly MykonosAPI _instance = new MykonosAPI();
        private DorreRex.LanlaNex Link;
        public readonly byte write = 0x01;
        /// <summary>
        /// read has no initializer and is not assigned in the constructor, so it stays 0.
        /// </summary>
        public readonly byte read;
        public MykonosFPGA FpgaMykonos;
        public HardWare hw;
        public MYK Mykonos;
        public AD9528API ad9528;

        private Variables MykonosVariables = Variables.Instance;

        protected MykonosAPI()
        {
            Link = DorreRex.LanlaNex.Instance;
            Mykonos = MYK.Instance;
            FpgaMykonos = MykonosFPGA.Instance;
            ad9528 = AD9528API.Instance;
            hw = HardWare.Instance;
            // The static flag is cleared when the instance is built.
            CreateInit_c = false;
        }

        public static MykonosAPI Instance
        {
            get
            {
                return _instance;
            }
        }

        public static bool CreateInit_c
        {
            get;
            set;
        }

        /// <summary>
        /// Tests one bit: IsBitSet(0b1010, 1) is true and IsBitSet(0b1010, 0) is false. C# masks
        /// the shift count of an int to five bits, so pos 33 tests bit 1.
        /// </summary>
        public static bool IsBitSet(uint value, int pos)
        {
            bool bitIsSet = (((value & (1 << pos)) == 0) ? false : true); 
            return bitIsSet;
        }

        /// <summary>
        /// This function writes to a 16-bit SPI address a single byte
        /// </summary>
        /// <param name="addr">SPI Address</param>
        /// <param name="data">SPI Data to write to SPI Address</param>
        public void spiWrite(UInt16 addr, byte data)
        {
            lock (apiLock)
            {
                // The link is called only when connected, but the log line is written either way,
                // so calls are recorded even without a board.
                if (Instance.IsBoardConnected)
                {
                    Link.spiWrite(addr, data);
                }
                LogInfoCmd("Link.spiWrite", "0x" + addr.ToString("X"), data);
            }
        }

        /// <summary>
        /// This function reads a SPI address and and returns a byte from the address
        /// </summary>
        /// <param name="addr">SPI Address</param>
        /// <returns>Returns a 8-bit number</returns>
        public byte spiRead(UInt16 addr)
        {
            // Returns 0 when not connected. The nested lock on the same object does not block,
            // because Monitor locks are re-entrant for the thread that holds them.
            byte value;
            lock (apiLock)
            {
                value = 0;
                lock (apiLock)
                {
                    if (Instance.IsBoardConnected)
                    {
                        value = Link.spiRead(addr);
                    }

                    // Only the address is logged, at Debug level; the value read is not included.
                    LogDebugCmd("Link.spiRead", "0x" + addr.ToString("X"));
                }
            }
            return value;
        }

        public void FlushLog()
        {
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    Link.FlushLog();
                }
                LogInfoCmd("Link.FlushLog()");
            }
        }

        public void SetLogLevel(uint logEnableMask)
        {
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    Link.SetLogLevel(logEnableMask);
                }
                LogInfoCmd("Link.SetLogLevel", logEnableMask);
            }
        }

        /// <summary>
        /// Returns 0 when not connected; the read is logged at Debug level like spiRead.
        /// </summary>
        public uint fpgaRead(UInt32 addr)
        {
            uint result = 0;
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    result = Link.fpgaRead(addr);
                }
                LogDebugCmd("Link.fpgaRead", "0x" + addr.ToString("X"));
            }
            return result;
        }

        public void fpgaWrite(UInt32 addr, UInt32 data)
        {
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    Link.fpgaWrite(addr, data);
                }
                // Address and data are both logged in hex, e.g. "Link.fpgaWrite(0x400, 0x1)".
                LogInfoCmd("Link.fpgaWrite", "0x" + addr.ToString("X"), "0x" + data.ToString("X"));
            }
        }

        public string identify()
        {
            string fpgaId = "";
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    fpgaId = Link.identify();
                }
                // The whole assignment text is passed as the method name with no arguments, so it
                // is logged verbatim.
                LogInfoCmd("fpgaId = Link.identify()");
            }
            return fpgaId;
        }

        public string version()
        {
            string cmdSrvVersion = "";
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    cmdSrvVersion = Link.version();
                }
                LogInfoCmd("cmdSrvVersion = Link.version()");
            }
            return cmdSrvVersion;
        }

        public string getPcbInfo()
        {
            string pcbInfo = "";
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    pcbInfo = Link.getPcbInfo();
                }
                LogInfoCmd("pcbInfo = Link.getPcbInfo()");
            }
            return pcbInfo;
        }

        public string getPcbSerial()
        {
            string pcbSerial = "";
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    pcbSerial = Link.getPcbSerial();
                }
                LogInfoCmd("pcbSerial = Link.getPcbSerial()");
            }
            return pcbSerial;
        }

        /// <summary>
        /// This write is locked but not logged.
        /// </summary>
        public void writeRam(DorreRex.Enums.FPGA_CHANNEL channel, UInt32 sampleOffset, short[] writeData)
        {
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    Link.writeRam(channel, sampleOffset, writeData);
                }
            }
        }

        /// <summary>
        /// Always logs; use the overload with log = false to suppress the line.
        /// </summary>
        public short[] readRam(DorreRex.Enums.FPGA_CHANNEL channel, UInt32 sampleOffset, int numSamples)
        {
            short[] ramData = readRam(true, channel, sampleOffset, numSamples);
            return ramData;
        }

        /// <summary>
        /// Returns null when not connected. The log flag lets callers that read often keep these
        /// lines out of the log.
        /// </summary>
        public short[] readRam(bool log, DorreRex.Enums.FPGA_CHANNEL channel, UInt32 sampleOffset, int numSamples)
        {
            short[] ramData = null;
            lock (apiLock)
            {
                if (Instance.IsBoardConnected)
                {
                    ramData = Link.readRam(channel, sampleOffset, numSamples);
                }
                if (log)
                {
                    // The channel is logged with an "Enums.FPGA_CHANNEL." prefix, so it appears as
                    // an enum path in the call line.
                    LogInfoCmd("ramData = Link.readRam", "Enums.FPGA_CHANNEL." + channel, sampleOffset, numSamples);
                }
            }
            return ramData;
        }

        /// <summary>
        /// No code in these classes sets this flag, and HardWare.Connect does not update it.
        /// </summary>
        public bool IsBoardConnected
        {
            get;
            set;
        }
    }

    public class HardWare : MykonosAPI_Logger
    {
        /// <summary>
        /// The instance is reachable both through this public field and through the Instance
        /// property.
        /// </summary>
        public static readonly HardWare _instance = new HardWare();
        private DorreRex.LanlaNex Link;
        private Log LogErrors = Log.Instance;

        private HardWare()
        {
            Link = DorreRex.LanlaNex.Instance;
        }

        public static HardWare Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Write-only. It is logged as a single string such as "Link.hw.ReceiveTimeout =5000",
        /// without parentheses.
        /// </summary>
        public int ReceiveTimeout
        {
            set
            {
                lock (MykonosAPI.apiLock)
                {
                    if (MykonosAPI.Instance.IsBoardConnected)
                    {
                        Link.hw.ReceiveTimeout = value;
                    }
                    LogInfoCmd("Link.hw.ReceiveTimeout =" + value);
                }
            }
        }

        /// <summary>
        /// The lock is held during the sleep, so other wrapped calls wait until it ends. The delay
        /// is logged in seconds: 500 ms gives "time.sleep (0.5)".
        /// </summary>
        public void Sleep(int millisec)
        {
            lock (MykonosAPI.apiLock)
            {
                if (MykonosAPI.Instance.IsBoardConnected)
                {
                    Thread.Sleep(millisec);
                }
                LogInfoCmd("time.sleep ", ((float)millisec / 1000d));
            }
        }

        /// <summary>
        /// Connect, Connected and Disconnect bypass apiLock and write no log line.
        /// </summary>
        public bool Connect(string ipAddr, int port)
        {
            return Link.hw.Connect(ipAddr, port);
        }

        public bool Connected
        {
            get
            {
                return Link.hw.Connected;
            }
        }

        public void Disconnect()
        {
            Link.hw.Disconnect();
        }
    }

}
