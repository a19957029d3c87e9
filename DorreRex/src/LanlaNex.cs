/*
 * Exposes one shared link object that turns method calls into text commands sent over the
 * connection held in hw, checks each reply and returns parsed results. Most device methods first
 * consult dllScriptAction, which decides whether the call is logged as a script line, stops there,
 * or goes on to be sent. Register, FPGA and log-file commands share one request/reply shape. RAM
 * reads and writes add a binary payload and a trailing status line, all under the connection's
 * exchange lock. PerformRxCapture drives the FPGA and transceiver helpers through a fixed
 * configure, capture, wait and read sequence, and ScaleRxCaptureData turns the captured integer
 * words into doubles according to the transceiver's current data format.
 */
using System;
using System.Net.Sockets;
using System.Security;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Collections.Generic;

namespace DorreRex
{
    /// <summary>
    /// Sealed, with only private constructors, so callers reach it through the static Instance; the
    /// helper fields are public and can be read or reassigned from outside.
    /// </summary>
    public sealed class LanlaNex
    {
        /// <summary>
        /// Selects what each logged device method does. LogOnly records the call with
        /// Logging.LogApi and returns a placeholder result without touching hw. LogExecute records
        /// the call and then sends it. ExecuteOnly sends it without API logging and also skips
        /// Logging.LogError on a bad reply.
        /// </summary>
        public enum DllScriptActions
        {
            LogOnly,
            LogExecute,
            ExecuteOnly,
        }

        // Enumerations used by the API functions
        public enum LogLevel
        {
            /// <summary>
            /// Members are single bits (1, 2, 4, 8), so they can be ORed into one mask; LogAll is
            /// 0xF, the OR of all four, and LogNone is 0. The Description attributes attach a text
            /// name to each member through System.ComponentModel.
            /// </summary>
            [Description("ADIHAL_LOG_NONE")]
            LogNone = 0x0,
            [Description("ADIHAL_LOG_MSG")]
            LogMessage = 0x1,
            [Description("ADIHAL_LOG_WARN")]
            LogWarning = 0x2,
            [Description("ADIHAL_LOG_ERR")]
            LogError = 0x4,
            [Description("ADIHAL_LOG_SPI")]
            LogSpi = 0x8,
            [Description("ADIHAL_LOG_ALL")]
            LogAll = 0xF,
        }
        
        /// <summary>
        /// The connection used by every device command. Methods check hw.Connected before sending
        /// and route text through hw.Query, and they compare replies against "OK\n", so a reply is
        /// expected to keep its line ending.
        /// </summary>
        public Zc706TcpipClient hw;

        /// <summary>
        /// The other helpers come from their own static Instance properties, but Ad9528 is
        /// constructed around hw, so each LanlaNex constructor builds a new one.
        /// </summary>
        public Ad9528 Ad9528;
        public Talise Talise;
        public FpgaTalise FpgaTalise;
        public Mykonos Mykonos;

        /// <summary>
        /// Backing store for the script mode. Methods in this class read this field directly, while
        /// the property setter also copies the value into the helpers.
        /// </summary>
        private DllScriptActions dllScriptAction;
        public DllScriptActions DllScriptAction
        {
            get { return dllScriptAction; }
            // Pushes the new mode to Talise, FpgaTalise and Ad9528 so their calls log or execute
            // the same way; Mykonos is not updated here. Because Talise and FpgaTalise come from
            // shared instances, the change also reaches any other holder of those objects.
            set
            {
                dllScriptAction = value;
                Talise.dllScriptAction = dllScriptAction;
                FpgaTalise.dllScriptAction = dllScriptAction;
                Ad9528.dllScriptAction = dllScriptAction;
            }
        }

        // Provides access to LanlaNex class instance (Singleton)
        private static readonly LanlaNex _instance = new LanlaNex();

        /// <summary>
        /// Returns the single object built by the static initializer with the parameterless
        /// constructor, so no connection is opened here and hw is whatever the shared client
        /// instance was at that time.
        /// </summary>
        public static LanlaNex Instance
        {
            get
            {                
                return _instance;
            }
        }

        // Default Constructor
        private LanlaNex()
        {
            // Uses the shared client without connecting, so hw must be connected before device
            // methods run, or most of them throw InvalidOperationException. The three helper
            // assignments plus the field assignment start every part at LogExecute.
            hw = Zc706TcpipClient.Instance;
            Ad9528 = new Ad9528(hw);
            Talise = Talise.Instance;
            FpgaTalise = FpgaTalise.Instance;
            Mykonos = Mykonos.Instance;

            Talise.dllScriptAction = DllScriptActions.LogExecute;
            FpgaTalise.dllScriptAction = DllScriptActions.LogExecute;
            Ad9528.dllScriptAction = DllScriptActions.LogExecute;
            dllScriptAction = DllScriptActions.LogExecute;

        }
        // Constructor with configuration for direct to hardware connection
        private LanlaNex(String ipAddress, int port)
        {
            // connect to device, ip addr/port number
            hw = Zc706TcpipClient.Instance;
            // Same wiring as the parameterless constructor, but it connects to the given address
            // and port first; if Connect throws, construction stops before any helper is assigned.
            hw.Connect(ipAddress, port);
            Ad9528 = new Ad9528(hw);
            Talise = Talise.Instance;
            FpgaTalise = FpgaTalise.Instance;
            Mykonos = Mykonos.Instance;
          
            Talise.dllScriptAction = DllScriptActions.LogExecute;
            FpgaTalise.dllScriptAction = DllScriptActions.LogExecute;
            Ad9528.dllScriptAction = DllScriptActions.LogExecute;
            dllScriptAction = DllScriptActions.LogExecute;
        }
        // Constructor that accepts Zc706TcpipClient object from another instance of this class
        private LanlaNex(Zc706TcpipClient hwInterface)
        {
            // Reuses a client object passed in instead of the shared one, so objects built this
            // way send over that same connection.
            hw = hwInterface;
            Ad9528 = new Ad9528(hw);
            Talise = Talise.Instance;
            FpgaTalise = FpgaTalise.Instance;
            Mykonos = Mykonos.Instance;

            Talise.dllScriptAction = DllScriptActions.LogExecute;
            FpgaTalise.dllScriptAction = DllScriptActions.LogExecute;
            Ad9528.dllScriptAction = DllScriptActions.LogExecute;
            dllScriptAction = DllScriptActions.LogExecute;
        }
        // Destructor
        ~LanlaNex()
        {
            // release socket and memory resources
            hw.Disconnect();
        }

        /// <summary>
        /// Checks the link before closing and throws when there is nothing to close; the finalizer
        /// below calls hw.Disconnect without this check.
        /// </summary>
        public void Disconnect()
        {
            if (hw.Connected) 
            {
                hw.Disconnect();
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the standard SCPI identification query and returns the raw reply. Without a
        /// connection it returns an empty string instead of throwing, and it ignores
        /// dllScriptAction, so it is sent even in LogOnly mode.
        /// </summary>
        public string Identify()
        {
            string idRetVal = "";
            if (hw.Connected) 
            {
                idRetVal = hw.Query("*IDN?");
            }

            return idRetVal;
        }

        /// <summary>
        /// Same pattern as Identify: the reply is returned raw, an empty string is returned when
        /// disconnected, and the script mode is not consulted.
        /// </summary>
        public string Version()
        {        
            string verRetVal = "";   
            if (hw.Connected) 
            {
                verRetVal = hw.Query("Version");
            }

            return verRetVal;
        }

        public void SetSpiChannel(byte chipSelectIndex)
        {
            // Every mode except ExecuteOnly logs the call under its Link.* name, and LogOnly
            // returns right after logging, so in script-only mode nothing reaches hw and no
            // connection is needed.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.SetSpiChannel", chipSelectIndex);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string retCmdStr = "";
                // The chip-select index is sent in decimal, so index 3 gives "SetSpiChannel 3".
                string cmdStr = "SetSpiChannel " + chipSelectIndex.ToString();
                retCmdStr = hw.Query(cmdStr);
                // Any reply other than exactly "OK\n" counts as failure. The text is logged
                // (unless the mode is ExecuteOnly) and wrapped in InvalidRespException, so the
                // caller sees the device's message.
                if (retCmdStr != "OK\n")
                {
                    string errString = "ERROR during SetSpiChannel: " + retCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void SetSpiClock(byte chipSelectIndex, uint spiClockFreq_Hz)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.SetSpiClock", chipSelectIndex, spiClockFreq_Hz);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string retSetSpiClockCmdStr = "";
                // Both values go out in decimal, joined by a comma: chip select 1 at 25000000 Hz
                // gives "setspiclock 1,25000000".
                string setSpiClockCmdStr = "setspiclock " + chipSelectIndex.ToString() + "," + spiClockFreq_Hz.ToString();
                retSetSpiClockCmdStr = hw.Query(setSpiClockCmdStr);
                if (retSetSpiClockCmdStr != "OK\n")
                {
                    string errString = "ERROR during setspiclock: " + retSetSpiClockCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }


        public void SpiWrite(UInt16 addr, byte data)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The log shows hex with a 0x prefix, while the wire command below omits the
                // prefix.
                Logging.LogApi("Link.SpiWrite", "0x" + addr.ToString("X"), "0x" + data.ToString("X"));
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string retSpiWrCmdStr = "";
                // ToString("X") gives uppercase hex with no padding, so addr 0x01A3 with data 0x05
                // becomes "SpiWrite 1A3,5".
                string spiWrCmdStr = "SpiWrite " + addr.ToString("X") + "," + data.ToString("X");
                retSpiWrCmdStr = hw.Query(spiWrCmdStr);
                if (retSpiWrCmdStr != "OK\n")
                {
                    string errString = "ERROR during SpiWrite: " + retSpiWrCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }
        /// <summary>
        /// Writes the pairs in index order through the single-register overload, so each pair is
        /// logged and checked on its own. A failure part-way throws after the earlier writes have
        /// already been sent.
        /// </summary>
        public void SpiWrite(UInt16[] addr, byte[] data)
        {
            int N = 0;
            // The shorter array sets the count and extra entries are ignored: 5 addresses with 3
            // data bytes give 3 writes. Two empty arrays give zero writes and no error.
            if (addr.Length > data.Length)
            {
                N = data.Length;
            }
            else
            {
                N = addr.Length;
            }
            if (N > 0)
            {
                for (int i = 0; i < N; i++)
                {
                    SpiWrite(addr[i], data[i]);
                }
            }
        }
        public byte SpiRead(UInt16 addr)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.SpiRead", "0x" + addr.ToString("X"));
                // LogOnly returns 0, so in a script-only run a real zero cannot be told apart from
                // a skipped read.
                if (dllScriptAction == DllScriptActions.LogOnly) return 0x00;
            }
            if (hw.Connected)
            {
                string retRdNoAccessCmdStr = hw.Query("SpiRead " + addr.ToString("X"));

                // The reply is parsed as hex. HexNumber allows leading and trailing white space,
                // so a trailing newline is accepted. In the default unchecked context the byte
                // cast keeps only the low 8 bits, so "1A3" gives 0xA3. A reply that is not hex
                // makes int.Parse throw FormatException.
                return (byte)int.Parse(retRdNoAccessCmdStr, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public byte SpiReadField(UInt16 addr, byte mask, byte startbit)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.SpiReadField", "0x" + addr.ToString("X"), "0x" + mask.ToString("X"), "0x" + startbit.ToString("X"));
                if (dllScriptAction == DllScriptActions.LogOnly) return 0x00;
            }

            if (hw.Connected)
            {
                // Mask and start bit are sent as unpadded hex: addr 0x20, mask 0x30 and start bit
                // 4 give "SpiReadField 20,30,4". No masking or shifting is done locally; only the
                // hex reply is parsed.
                string retRdNoAccessCmdStr = hw.Query("SpiReadField " + addr.ToString("X") + "," + mask.ToString("X") + "," + startbit.ToString("X"));
               
                return (byte)int.Parse(retRdNoAccessCmdStr, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void SpiWriteField(ushort addr, byte fieldval, byte mask, byte startbit)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.SpiWriteField", "0x" + addr.ToString("X"), "0x" + fieldval.ToString("X"), "0x" + mask.ToString("X"), "0x" + startbit.ToString("X"));
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string retSpiWrCmdStr = "";
                // All four values go out as unpadded hex, so field value 2 with mask 0x30 at start
                // bit 4 of addr 0x20 gives "SpiWriteField 20,2,30,4". No local read-modify-write
                // is done.
                string spiWrCmdStr = "SpiWriteField " + addr.ToString("X") + "," + fieldval.ToString("X") + "," + mask.ToString("X") + "," + startbit.ToString("X");
                retSpiWrCmdStr = hw.Query(spiWrCmdStr);
                if (retSpiWrCmdStr != "OK\n")
                {
                    string errString = "ERROR during SpiWrite: " + retSpiWrCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }
        /// <summary>
        /// Reads the addresses in order through the single-register overload. The result has the
        /// same length as the input, and an empty array returns an empty result without touching
        /// hw.
        /// </summary>
        public byte[] SpiRead(UInt16[] addr)
        {
            int N = addr.Length;
            byte[] retBytes = new byte[N];
            if (N > 0)
            {
                for (int i = 0; i < N; i++)
                {
                    retBytes[i] = SpiRead(addr[i]);
                }
            }
            return retBytes;
        }

        /// <summary>
        /// Unlike the register methods, the GetPcb* queries return an empty string when
        /// disconnected instead of throwing. An empty result can therefore mean LogOnly mode, no
        /// connection, or an empty reply.
        /// </summary>
        public string GetPcbInfo()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.GetPcbInfo");
                if (dllScriptAction == DllScriptActions.LogOnly) return string.Empty;
            }

            if (hw.Connected)
            {
                string retCmdStr = hw.Query("GetPcbInfo");

                return retCmdStr;
            }
            else
            {
                return string.Empty;
            }
        }
        public string GetPcbDescript()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.GetPcbDescript");
                if (dllScriptAction == DllScriptActions.LogOnly) return string.Empty;
            }

            if (hw.Connected)
            {
                // The wire command is "GetPcbDescription", while the method and its log entry use
                // the shorter Descript spelling.
                string retCmdStr = hw.Query("GetPcbDescription");

                return retCmdStr;
            }
            else
            {
                return string.Empty;
            }
        }
        public string GetPcbName()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.GetPcbName");
                if (dllScriptAction == DllScriptActions.LogOnly) return "";
            }
            if (hw.Connected)
            {
                string retCmdStr = hw.Query("GetPcbName");
                return retCmdStr;
            }
            else
            {
                return "";
            }
        }
        public string GetPcbSerial()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.GetPcbSerial");
                if (dllScriptAction == DllScriptActions.LogOnly) return string.Empty;
            }

            if (hw.Connected)
            {
                string retCmdStr = hw.Query("GetPcbSerial");

                return retCmdStr;
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Sends the delay in decimal, so 250 ms gives "Wait 250", and returns only after the reply
        /// arrives. A bad reply throws here without going through Logging.LogError.
        /// </summary>
        public void Wait(uint timeMs)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            { 
                Logging.LogApi("Link.Wait", timeMs);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string retWaitCmdStr = "";
                string waitCmdStr = "Wait " + timeMs.ToString();
                retWaitCmdStr = hw.Query(waitCmdStr);
                if (retWaitCmdStr != "OK\n")
                {
                    throw new InvalidRespException("ERROR during Wait: " + retWaitCmdStr);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Asks the remote side to flush its data log. A non-OK reply throws with a fixed message
        /// that does not include the reply text.
        /// </summary>
        public void FlushLog()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.FlushLog");
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string flushRetStr = hw.Query("FlushLog");
                if (flushRetStr != "OK\n")
                {
                    string errString = "ERROR during flushing Datalog file";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        //Create Script operations
        public void StartCreateScript()
        {
            //Cleaning the existing script before starting a new script.
            ClearScript("script.log");
            Logging.TurnOnLogging("DEBUG");
        }

        public void ClearScript(string scriptName)
        {
            // Only the three fixed names pass, compared exactly and case-sensitively. "Script.log"
            // or a path such as "logs/script.log" throws InvalidOperationException before Logging
            // is called.
            if (scriptName == "script.log" || scriptName == "errorLogs.log" || scriptName == "apiLogs.log")
            {
                Logging.ClearScript(scriptName);
            }
            else
            {
                throw new InvalidOperationException("Log file name is not valid");
            }
        }

        public void StopCreateScript()
        {
            // Sets logging back to INFO, ending the DEBUG level set by StartCreateScript; the
            // script file is neither cleared nor closed here.
            Logging.TurnOnLogging("INFO");
        }

        /// <summary>
        /// AddHeader, AddString, AddError and GetLogPath act on the local Logging class only. They
        /// ignore dllScriptAction, so they work in every mode and never use hw.
        /// </summary>
        public void AddHeader(string header)
        {
            Logging.AddHeader(header);
        }

        public void AddString(string stringToAdd)
        {
            Logging.AddString(stringToAdd);
        }

        public void AddError(string errorToLog)
        {
            Logging.LogError(errorToLog);
        }

        public string GetLogPath()
        {
            return Logging.LogPath;
        }

        /// <summary>
        /// Closes the remote log file. On failure the reply text is appended to the message with no
        /// separator.
        /// </summary>
        public void CloseLog()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.CloseLog");
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string closelogRetStr = hw.Query("closelog");
                if (closelogRetStr != "OK\n")
                {
                    string errString = "ERROR during closing the log file" + closelogRetStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void OpenLog(string fileName)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.OpenLog", fileName);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                // Names longer than 64 characters are rejected with OverflowException before any
                // command is sent, and a 64-character name passes. The check runs only when
                // connected, so LogOnly and disconnected calls never reach it.
                if (fileName.Length > 64)
                {
                    string errString = "Provided filename can at most be 64 characters.";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new OverflowException(errString);
                }

                // The name is sent unquoted after one space, so "run1.txt" gives "openlog
                // run1.txt".
                string openlogRetStr = hw.Query("openlog " + fileName);
                if (openlogRetStr != "OK\n")
                {
                    string errString = "ERROR during opening the log file" + openlogRetStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// The mask goes out in decimal, so LogLevel bits combined as LogWarning | LogError = 0x6
        /// give "setloglevel 6".
        /// </summary>
        public void SetLogLevel(uint logEnableMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.SetLogLevel", logEnableMask);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
                string setLogLevelRetStr = hw.Query("setloglevel " + logEnableMask.ToString());
                if (setLogLevelRetStr != "OK\n")
                {
                    string errString = "ERROR during closing the log file" + setLogLevelRetStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public UInt32 FpgaRead(UInt32 addr)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.FpgaRead", "0x" + addr.ToString("X"));
                if (dllScriptAction == DllScriptActions.LogOnly) return 0x00;
            }
            if (hw.Connected)
            {
                string retRdCmdStr = "";
                string rdCmdStr = "FpgaRead " + addr.ToString("X");

                retRdCmdStr = hw.Query(rdCmdStr);

                // Parsed as an unsigned 32-bit hex value, so a reply "1F\n" gives 31. A value
                // above 0xFFFFFFFF throws OverflowException rather than being cut down the way the
                // byte cast in SpiRead does.
                return UInt32.Parse(retRdCmdStr, System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        /// <summary>
        /// Same pattern as the array SpiRead: results come back in input order, and empty input
        /// gives empty output.
        /// </summary>
        public UInt32[] FpgaRead(UInt32[] addr)
        {
            int N = addr.Length;
            UInt32[] retBytes = new UInt32[N];
            if (N > 0)
            {
                for (int i = 0; i < N; i++)
                {
                    retBytes[i] = FpgaRead(addr[i]);
                }
            }
            return retBytes;
        }
        public void FpgaWrite(UInt32 addr, UInt32 data)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.FpgaWrite", "0x" + addr.ToString("X"), "0x" + data.ToString("X"));
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            if (hw.Connected)
            {
               // Address and data are both unpadded hex, so 0x100 with data 0xA gives "FpgaWrite
               // 100,A".
               string cmdStr = "FpgaWrite " + addr.ToString("X") + "," + data.ToString("X");

                string retWrCmdStr = hw.Query(cmdStr);
                if (retWrCmdStr != "OK\n")
                {
                    string errString = "ERROR during FpgaWrite: " + retWrCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        /// <summary>
        /// As in the SPI array write, only the first min(addr.Length, data.Length) pairs are
        /// written, each with its own command and reply check.
        /// </summary>
        public void FpgaWrite(UInt32[] addr, UInt32[] data)
        {
            int N = 0;
            if (addr.Length > data.Length)
            {
                N = data.Length;
            }
            else
            {
                N = addr.Length;
            }
            if (N > 0)
            {
                for (int i = 0; i < N; i++)
                {
                    FpgaWrite(addr[i], data[i]);
                }
            }
        }

        /// <summary>
        /// Reads num16bitSamples signed 16-bit words from a channel's capture RAM, starting at
        /// byteOffset. The exchange has three steps: a text command, a raw binary block of exactly
        /// 2 × num16bitSamples bytes, then a text status line.
        /// </summary>
        public Int16[] ReadRam(FpgaTalise.FpgaChannel channel, UInt32 byteOffset, int num16bitSamples)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.ReadRam", "FpgaTalise.FpgaChannel." + channel, byteOffset, num16bitSamples);
                if (dllScriptAction == DllScriptActions.LogOnly) return new Int16[1] { 0x0000 };
            }
            // The lock's body is the whole if statement, so the command, the binary block and the
            // closing status are read without another exchange on hw slipping in between.
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {

                int num8bitSamples = num16bitSamples * 2;

                // The RAM window is 2^27 = 134217728 bytes. With byteOffset 134217000 at most 728
                // bytes (364 samples) fit, so 365 samples throws ArgumentOutOfRangeException
                // before anything is sent.
                UInt32 maxReadBufferSize = (UInt32)Math.Pow(2, 27);
                if (num8bitSamples > (maxReadBufferSize - byteOffset))
                {
                    string errString = "ERROR: ReadRam configured to access RAM outside the RAM buffer due to specified data size and offsetBytes parameters";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new ArgumentOutOfRangeException(errString);
                }
                string retRdCmdStr = "";
                string rdCmdStr = "readram " + (UInt32)channel + "," + byteOffset.ToString() + "," + num8bitSamples.ToString();

                retRdCmdStr = hw.Query(rdCmdStr);
                // The first reply only has to avoid containing "ERROR", because it comes before
                // the binary data rather than ending the exchange; the exact "OK\n" check comes
                // after the payload.
                if (retRdCmdStr.Contains("ERROR"))
                {
                    string errString = "ERROR in ReadRam: " + retRdCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }

                byte[] retData8bit = null;
                retData8bit = hw.ReadBinary(num8bitSamples);

                // This read is needed even though the data is already in hand: the status line
                // follows the binary block on the connection, and skipping it would leave that
                // line unread there.
                retRdCmdStr = hw.Read();
                if (retRdCmdStr != "OK\n")
                {
                    string errString = "ERROR in ReadRam: " + retRdCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }

                Int16[] retData16bit = new Int16[num16bitSamples];

                // Copies raw bytes, so each byte pair becomes one Int16 in the host's byte order.
                // On a little-endian host the bytes 0x34, 0x12 give 0x1234.
                Buffer.BlockCopy(retData8bit, 0, retData16bit, 0, retData8bit.Length);

                return retData16bit;
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void ReadRam(FpgaTalise.FpgaChannel channel, UInt32 byteOffset, byte nPrime, ref byte[] dataBytes)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.ReadRam", "FpgaTalise.FpgaChannel." + channel, byteOffset, nPrime, dataBytes);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                int numBytedsToRead = dataBytes.Length;

                UInt32 maxReadBufferSize = (UInt32)Math.Pow(2, 27);
                if (numBytedsToRead > (maxReadBufferSize - byteOffset))
                {
                    string errString = "ERROR: ReadRam configured to access RAM outside the RAM buffer due to specified data size and offsetBytes parameters";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new ArgumentOutOfRangeException(errString);
                }
                string retRdCmdStr = "";
                string rdCmdStr = "readram " + (UInt32)channel + "," + byteOffset.ToString() + "," + numBytedsToRead.ToString();

                retRdCmdStr = hw.Query(rdCmdStr);
                if (retRdCmdStr.Contains("ERROR"))
                {
                    string errString = "ERROR in ReadRam: " + retRdCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }

                // The binary read goes straight into dataBytes, so the buffer the caller passed
                // holds the result and no new array is returned.
                hw.ReadBinary(numBytedsToRead, ref dataBytes);

                retRdCmdStr = hw.Read();
                if (retRdCmdStr != "OK\n")
                {
                    string errString = "ERROR in ReadRam: " + retRdCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }

                // data may require byte order remapping and sign extension in different cases
                if ((nPrime > 0) && (nPrime == 24))
                {
                    // do byte ordering remap only, no sign extension required for 24-bit data
                    byte[] tempSwapBytes = new byte[2];
                    // Works on 8-byte groups of two 32-bit words and exchanges the middle byte
                    // pairs, so [b0 b1 b2 b3 b4 b5 b6 b7] becomes [b0 b1 b4 b5 b2 b3 b6 b7]. The
                    // buffer length must be a multiple of 8, as the 8-bytes-per-sample sizing in
                    // PerformRxCapture provides.
                    for (int i = 0; i < dataBytes.Length; i = i + 8)
                    {
                        tempSwapBytes[0] = dataBytes[i + 2];
                        tempSwapBytes[1] = dataBytes[i + 3];
                        dataBytes[i + 2] = dataBytes[i + 4];
                        dataBytes[i + 3] = dataBytes[i + 5];
                        dataBytes[i + 4] = tempSwapBytes[0];
                        dataBytes[i + 5] = tempSwapBytes[1];
                    }
                }
                else
                {
                    // do byte ordering remap and sign extension                     
                    // initialize search pointers for treating the data as 1 sample per 32-bits,
                    // endieness reversal is performed in the same loop

                    int j = dataBytes.Length - 1;
                    // Only the first half of the buffer is treated as data here, as packed 16-bit
                    // samples. The loop widens each sample into a 32-bit word across the whole
                    // buffer, working backwards so no sample is overwritten before it moves. With
                    // a 16-byte buffer, bytes 6-7 go to 12-13, 4-5 go to 8-9, 2-3 go to 4-5, and
                    // 0-1 stay in place.
                    for (int i = (dataBytes.Length / 2) - 1; i > 0; i -= 2)
                    {
                        dataBytes[j - 2] = dataBytes[i];
                        dataBytes[j - 3] = dataBytes[i - 1];
                        // Byte j-2 is the high byte of the little-endian sample, so its top bit is
                        // the sign. Bytes 01 80 (0x8001) become 01 80 FF FF, which reads as -32767
                        // as an Int32, while 01 70 becomes 01 70 00 00.
                        if ((dataBytes[j - 2] & 0x80) > 0) // check msb of sample for sign
                        {
                            dataBytes[j - 1] = 0xFF; // Negative values
                            dataBytes[j] = 0xFF;
                        }
                        else
                        {
                            dataBytes[j - 1] = 0x00; // Positive values
                            dataBytes[j] = 0x00;
                        }

                        j -= 4; // decrement by 4 bytes for next iteration
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends writeData as raw bytes into a channel's RAM at byteOffset, using the same
        /// three-step exchange as ReadRam with the binary block going out instead of coming in:
        /// command, payload, then a status line that must read "OK\n".
        /// </summary>
        public void WriteRam(FpgaTalise.FpgaChannel channel, UInt32 byteOffset, Int16[] writeData)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.WriteRam", "FpgaTalise.FpgaChannel." + channel, byteOffset, writeData);
                if (dllScriptAction == DllScriptActions.LogOnly) return;
            }
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                string cmdStr = "";
                string retCmdStr = "";

                // The length is in bytes, two per sample: 1000 samples give 2000 bytes, and with
                // byteOffset 0 up to 67108864 samples (2^27 bytes) fit.
                UInt32 writeLen = (UInt32)writeData.Length * 2;
                UInt32 maxWriteBufferSize = (UInt32)Math.Pow(2, 27);
                if (writeLen > (maxWriteBufferSize - byteOffset))
                {
                    string errString = "Exceeded cmd_server max buffer size for single WriteRam call (128M bytes)";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new ArgumentOutOfRangeException(errString);
                }

                cmdStr = "writeram " + (UInt32)channel + "," + byteOffset.ToString() + "," + writeLen.ToString();
                retCmdStr = hw.Query(cmdStr);
                if (retCmdStr.Contains("ERROR"))
                {
                    string errString = "ERROR in writeRam: " + retCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }

                var byteArray = new byte[writeLen];
                // BlockCopy lays each Int16 out in the host's byte order, so on a little-endian
                // host -2 (0xFFFE) is sent as FE FF.
                Buffer.BlockCopy(writeData, 0, byteArray, 0, byteArray.Length);
                hw.WriteBinary(byteArray);

                retCmdStr = hw.Read();
                if (retCmdStr != "OK\n")
                {
                    string errString = "ERROR in writeRam: " + retCmdStr;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errString);
                    throw new InvalidRespException(errString);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Runs one receive capture. It fetches capture settings from Talise if the cached ones are
        /// not valid, disables all FPGA receive paths, sets the oversampler for ObsRx, the trigger
        /// and per-channel lengths, enables the paths, starts the capture, waits up to timeout_ms,
        /// then reads each channel's RAM. On a normal return the list has six entries in the order
        /// Rx1, Rx2, Rx3, Rx4, ObsRx, ObsRx2; LogOnly returns an empty list.
        /// </summary>
        public List<int[]> PerformRxCapture(UInt16 captureChannelMask, FpgaTalise.RxTrigger triggerSource, double captureTime_ms, UInt32 timeout_ms)
        {
            List<int[]> retVal = new List<int[]>();
            UInt32 numSamples16BitRx = 0;
            UInt32 numSamples16BitOrx = 0;
            UInt32 totalNumSamples16Bit = 0;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.PerformRxCapture", captureChannelMask, "FpgaTalise.RxTrigger." + triggerSource, captureTime_ms, timeout_ms);
                if (dllScriptAction == DllScriptActions.LogOnly) return retVal;
            }
            if (hw.Connected)
            {
                // The integer timeout is compared with the fractional capture time, so timeout 10
                // with capture 10.5 throws, while equal values pass. The check runs after logging
                // but before anything is sent.
                if (timeout_ms < captureTime_ms)
                {
                    throw new ArgumentOutOfRangeException("timeout_ms parameter must be larger than captureTime_ms parameter.");
                }

                // Read ObsRx capture configuration settings
                if ((captureChannelMask & (int)FpgaTalise.RxCapture.ObsRxDataMover) > 0 ||
                    (captureChannelMask & (int)FpgaTalise.RxCapture.ObsRx2DataMover) > 0)
                {
                    // Settings are fetched from the device only when the cached copy is marked
                    // invalid. The rates, nPrime values and configured channels read further down
                    // come from that cache.
                    if (!Talise.OrxCaptureSettingsValid)
                    {
                        Talise.GetOrxCaptureSettings();
                    }
                }

                // Read Rx capture configuration settings
                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx1DataMover) > 0 ||
                    (captureChannelMask & (int)FpgaTalise.RxCapture.Rx2DataMover) > 0 ||
                    (captureChannelMask & (int)FpgaTalise.RxCapture.Rx12Data) > 0 ||
                    (captureChannelMask & (int)FpgaTalise.RxCapture.Rx3DataMover) > 0 ||
                    (captureChannelMask & (int)FpgaTalise.RxCapture.Rx4DataMover) > 0)
                {
                    if (!Talise.RxCaptureSettingsValid)
                    {
                        Talise.GetRxCaptureSettings();
                    }
                }

                // Ensure capture paths are disabled before proceeding with capture configuration
                UInt16 enableMask = 0;
                // All paths are disabled with a zero mask before any trigger or length changes.
                // The requested mask is applied only after every length has been set.
                FpgaTalise.EnableRxDataPaths(enableMask);

                // If ObsRx captures are enabled, setup Jesd204b Oversampler to select ObsRx data
                if ((captureChannelMask & (int)FpgaTalise.RxCapture.ObsRxDataMover) > 0 || 
                    (captureChannelMask & (int)FpgaTalise.RxCapture.ObsRx2DataMover) > 0)
                {
                    // Deframer B with no decimation is selected only when an ObsRx channel is
                    // requested; for Rx-only captures the oversampler keeps its previous setting.
                    FpgaTalise.SetupJesd204bOversampler(FpgaTalise.FpgaDeframerSelect.DeframerB, FpgaTalise.FpgaSampleDecimation.DecimateBy1);
                }

                // Configure FPGA capture trigger source
                FpgaTalise.SetRxTrigger(triggerSource);

                // For each requested capture, setup the FPGA capture length, and nPrime configuration
                if ((captureChannelMask & (int)FpgaTalise.RxCapture.ObsRxDataMover) > 0)
                {
                    // A requested ObsRx1 bit is kept only if the device has ObsRx1 or ObsRx1Rx2
                    // configured. Otherwise the bit is cleared, so the channel is neither enabled
                    // nor read back, and its slot in the result stays empty.
                    if ((Talise.OrxChannelsConfigured != Talise.ObsRxChannel.ObsRx1) &&
                        (Talise.OrxChannelsConfigured != Talise.ObsRxChannel.ObsRx1Rx2))
                    {
                        // Remove this channel from bit mask. It is not configured to capture.
                        UInt16 tempVal = (UInt16)FpgaTalise.RxCapture.ObsRxDataMover;
                        captureChannelMask &= (ushort)~tempVal; // Remove this channel from bit mask.
                    }
                    else
                    {
                        numSamples16BitOrx = (UInt32)Math.Round(Talise.OrxOutputRate_kHz * captureTime_ms);
                        totalNumSamples16Bit = numSamples16BitOrx * 2; // I and Q Samples
                        FpgaTalise.SetRxCaptureSamples(FpgaTalise.RxCapture.ObsRxDataMover, totalNumSamples16Bit, (byte)Talise.OrxNprime);
                    }
                }

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.ObsRx2DataMover) > 0)
                {
                    if ((Talise.OrxChannelsConfigured != Talise.ObsRxChannel.ObsRx2) &&
                        (Talise.OrxChannelsConfigured != Talise.ObsRxChannel.ObsRx1Rx2))
                    {
                        // Remove this channel from bit mask. It is not configured to capture.
                        UInt16 tempVal = (UInt16)FpgaTalise.RxCapture.ObsRx2DataMover;
                        captureChannelMask &= (ushort)~tempVal; // Remove this channel from bit mask.
                    }
                    else
                    {
                        numSamples16BitOrx = (UInt32)Math.Round(Talise.OrxOutputRate_kHz * captureTime_ms);
                        totalNumSamples16Bit = numSamples16BitOrx * 2; // I and Q Samples
                        FpgaTalise.SetRxCaptureSamples(FpgaTalise.RxCapture.ObsRx2DataMover, totalNumSamples16Bit, (byte)Talise.OrxNprime);
                    }
                }

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx1DataMover) > 0)
                {
                    if ((Talise.RxChannelsConfigured != Talise.RxChannel.Rx1) &&
                        (Talise.RxChannelsConfigured != Talise.RxChannel.Rx1Rx2))
                    {
                        // Remove this channel from bit mask. It is not configured to capture.
                        UInt16 tempVal = (UInt16)FpgaTalise.RxCapture.Rx1DataMover;
                        captureChannelMask &= (ushort)~tempVal; // Remove this channel from bit mask.
                    }
                    else
                    {
                        // numSamples16BitRx is shared by Rx1 to Rx4; all of them use the same rate
                        // and capture time, so every requested Rx channel gets the same count.
                        numSamples16BitRx = (UInt32)Math.Round(Talise.RxOutputRate_kHz * captureTime_ms);
                        totalNumSamples16Bit = numSamples16BitRx * 2; // I and Q Samples
                        FpgaTalise.SetRxCaptureSamples(FpgaTalise.RxCapture.Rx1DataMover, totalNumSamples16Bit, (byte)Talise.RxNprime);
                    }
                }

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx2DataMover) > 0)
                {
                    if ((Talise.RxChannelsConfigured != Talise.RxChannel.Rx2) &&
                        (Talise.RxChannelsConfigured != Talise.RxChannel.Rx1Rx2))
                    {
                        // Remove this channel from bit mask. It is not configured to capture.
                        UInt16 tempVal = (UInt16)FpgaTalise.RxCapture.Rx2DataMover;
                        captureChannelMask &= (ushort)~tempVal; // Remove this channel from bit mask.
                    }
                    else
                    {
                        numSamples16BitRx = (UInt32)Math.Round(Talise.RxOutputRate_kHz * captureTime_ms);
                        totalNumSamples16Bit = numSamples16BitRx * 2; // I and Q Samples
                        FpgaTalise.SetRxCaptureSamples(FpgaTalise.RxCapture.Rx2DataMover, totalNumSamples16Bit, (byte)Talise.RxNprime);
                    }
                }

                // Rx3 and Rx4 are not checked against RxChannelsConfigured, so a requested bit
                // stays set and the channel is captured with the Rx rate and RxNprime.
                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx3DataMover) > 0)
                {
                    numSamples16BitRx = (UInt32)Math.Round(Talise.RxOutputRate_kHz * captureTime_ms);
                    totalNumSamples16Bit = numSamples16BitRx * 2; // I and Q Samples
                    FpgaTalise.SetRxCaptureSamples(FpgaTalise.RxCapture.Rx3DataMover, totalNumSamples16Bit, (byte)Talise.RxNprime);
                }

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx4DataMover) > 0)
                {
                    numSamples16BitRx = (UInt32)Math.Round(Talise.RxOutputRate_kHz * captureTime_ms);
                    totalNumSamples16Bit = numSamples16BitRx * 2; // I and Q Samples
                    FpgaTalise.SetRxCaptureSamples(FpgaTalise.RxCapture.Rx4DataMover, totalNumSamples16Bit, (byte)Talise.RxNprime);
                }

                // Enable capture paths for requested Rx/ObsRx channels
                FpgaTalise.EnableRxDataPaths(captureChannelMask);

                // Begin capture 
                FpgaTalise.CaptureRxData();

                // Wait for capture to complete 
                FpgaTalise.WaitRxCapture(timeout_ms);

                // read rx and obsrx ram data
                int dataIndex = 0;
                // dataIndex tracks the entry just appended, so each BlockCopy targets that array.
                // It advances after every channel, whether or not data was read.
                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx1DataMover) > 0)
                {
                    byte[] rxDataBytes = new byte[numSamples16BitRx * 8]; // 2x to account for NPrime=24
                    ReadRam(FpgaTalise.FpgaChannel.Rx1, 0, (byte)Talise.RxNprime, ref rxDataBytes);

                    retVal.Add(new int[numSamples16BitRx * 2]); // num samples = numSamples8Bit (I and Q are combined)
                    // The int array has 2 × samples entries, exactly as many bytes as rxDataBytes,
                    // so BlockCopy fills it completely with one value per 32-bit slot in host byte
                    // order.
                    Buffer.BlockCopy(rxDataBytes, 0, retVal[dataIndex], 0, rxDataBytes.Length);
                }
                else
                {
                    // A channel that was not requested, or was removed from the mask, still gets
                    // an empty array so the list positions stay fixed.
                    retVal.Add(new int[0]);
                }
                dataIndex++;

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx2DataMover) > 0)
                {
                    byte[] rxDataBytes = new byte[numSamples16BitRx * 8];
                    ReadRam(FpgaTalise.FpgaChannel.Rx2, 0, (byte)Talise.RxNprime, ref rxDataBytes);

                    retVal.Add(new int[numSamples16BitRx * 2]); // num samples = numSamples8Bit (I and Q are combined)
                    Buffer.BlockCopy(rxDataBytes, 0, retVal[dataIndex], 0, rxDataBytes.Length);
                }
                else
                {
                    retVal.Add(new int[0]);
                }
                dataIndex++;

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx3DataMover) > 0)
                {
                    byte[] rxDataBytes = new byte[numSamples16BitRx * 8];
                    ReadRam(FpgaTalise.FpgaChannel.Rx3, 0, (byte)Talise.RxNprime, ref rxDataBytes);

                    retVal.Add(new int[numSamples16BitRx * 2]); // num samples = numSamples8Bit (I and Q are combined)
                    Buffer.BlockCopy(rxDataBytes, 0, retVal[dataIndex], 0, rxDataBytes.Length);
                }
                else
                {
                    retVal.Add(new int[0]);
                }
                dataIndex++;

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.Rx4DataMover) > 0)
                {
                    byte[] rxDataBytes = new byte[numSamples16BitRx * 8];
                    ReadRam(FpgaTalise.FpgaChannel.Rx4, 0, (byte)Talise.RxNprime, ref rxDataBytes);

                    retVal.Add(new int[numSamples16BitRx * 2]); // num samples = numSamples8Bit (I and Q are combined)
                    Buffer.BlockCopy(rxDataBytes, 0, retVal[dataIndex], 0, rxDataBytes.Length);
                }
                else
                {
                    retVal.Add(new int[0]);
                }
                dataIndex++;

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.ObsRxDataMover) > 0)
                {
                    // ObsRx buffers are sized from numSamples16BitOrx and reshaped with OrxNprime,
                    // not the Rx values.
                    byte[] rxDataBytes = new byte[numSamples16BitOrx * 8]; // 2x to account for NPrime = 24
                    ReadRam(FpgaTalise.FpgaChannel.ObsRx, 0, (byte)Talise.OrxNprime, ref rxDataBytes);

                    retVal.Add(new int[numSamples16BitOrx * 2]); // num samples = numSamples8Bit (I and Q are combined)
                    Buffer.BlockCopy(rxDataBytes, 0, retVal[dataIndex], 0, rxDataBytes.Length);
                }
                else
                {
                    retVal.Add(new int[0]);
                }
                dataIndex++;

                if ((captureChannelMask & (int)FpgaTalise.RxCapture.ObsRx2DataMover) > 0)
                {
                    byte[] rxDataBytes = new byte[numSamples16BitOrx * 8];
                    ReadRam(FpgaTalise.FpgaChannel.ObsRx2, 0, (byte)Talise.OrxNprime, ref rxDataBytes);

                    retVal.Add(new int[numSamples16BitOrx * 2]); // num samples = numSamples8Bit (I and Q are combined)
                    Buffer.BlockCopy(rxDataBytes, 0, retVal[dataIndex], 0, rxDataBytes.Length);
                }
                else
                {
                    retVal.Add(new int[0]);
                }

                // reduce List size to minimum (remove unused capacity) 
                retVal.TrimExcess();

            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

            return retVal;
        }

        /// <summary>
        /// Converts each captured channel array into a double array of the same length. The formula
        /// is chosen from the transceiver's current Rx data format: floating-point decoding,
        /// integer with embedded slicer bits, or division by a power of two. One output array is
        /// added per input array, in the same order, so empty inputs give empty outputs.
        /// </summary>
        public List<double[]> ScaleRxCaptureData(List<int[]> YData)
        {
            List<double[]> retVal = new List<double[]>();

            double[] dataOut;

            // remove extra bits for embedded float-16 or int-16
            int numBitsToDiscard = 1;
            double normalizationValue = 1;
            TaliseRxDataFormat dataFormat = new TaliseRxDataFormat();

            int numChannels = YData.Count;
            uint maskMsb = 0;
            uint maskSign = 0;
            uint maskSlicer = 0;
            uint maskData = 0;
            int exponentGain = 0;
            uint expBits = 0;
            uint qPowerOil = 0;
            uint dataSample = 0;
            int iMagnitude = 0;
            int qMagnitude = 0;
            int msbHidden = 0;
            uint slicerSample = 0;
            int outputMultiplier = 0;
            uint embeddedQBits = 0;
            uint embeddedSlicerQBits = 0;
            uint expBits2 = 0;
            uint embeddedBits = 0;
            uint shiftBits = 0;
            uint dataShiftBits = 0;
            // The format is fetched by ref into a new object. Every later branch and mask depends
            // on it and on Talise.RxNprime, never on anything inside YData.
            Talise.GetRxDataFormat(ref dataFormat);
            if (dataFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.GainWithFloatingPoint)
            {
                normalizationValue = 1;

                // Floating-point decoding assumes 16-bit words, so a value other than 16 in either
                // nPrime throws, even when YData holds only Rx channels.
                if ((Talise.RxNprime != 16) || (Talise.OrxNprime != 16))
                {
                    throw new InvalidOperationException("Integer Scaling Nprime Value Not 16 for Floating Point Scaling");
                }
                else
                { 
                    // Each mode places the exponent field just below bit 15 with the mantissa
                    // under it. When FpNumExpBits is 0 there are 2 exponent bits at 13-14;
                    // otherwise 3 bits at 12-14, 4 at 11-14, or 5 at 10-14. exponentGain is the
                    // bias 2^(n-1) - 1 (1, 3, 7 or 15), and qPowerOil starts as the mantissa
                    // width.
                    if (dataFormat.FpNumExpBits == 0)
                    {
                        maskMsb = 24576; // 0b0110 0000 0000 0000;
                        maskData = 0x1FFF; // 0b0001 1111 1111 1111;
                        exponentGain = 1;
                        shiftBits = 13;
                        qPowerOil = 13;
                    }
                    else if (dataFormat.FpNumExpBits == TaliseRxDataFormat.FpExponentModes.ThreeExponentBits)
                    {
                        maskMsb = 28672; // 0b0111 0000 0000 0000;
                        maskData = 0x0FFF; // 0b0000 1111 1111 1111;
                        exponentGain = 3;
                        shiftBits = 12;
                        qPowerOil = 12;
                    }
                    else if (dataFormat.FpNumExpBits == TaliseRxDataFormat.FpExponentModes.FourExponentBits)
                    {
                        maskMsb = 30720; // 0b0111 1000 0000 0000
                        maskData = 0x07FF; // 0b0000 0111 1111 1111
                        exponentGain = 7;
                        shiftBits = 11;
                        qPowerOil = 11;
                    }
                    else
                    {
                        maskMsb = 31744; // 0b0111 1100 0000 0000;
                        maskData = 0x03FF; // 0b0000 0011 1111 1111;
                        exponentGain = 15;
                        shiftBits = 10;
                        qPowerOil = 10;
                    }

                    // With a hidden leading one, the mantissa weight gains one bit and msbHidden
                    // adds an implicit 1 to normal values; in the 3-exponent-bit mode qPowerOil
                    // becomes 13.
                    if (dataFormat.FpHideLeadingOne == 1)
                    {
                        qPowerOil = qPowerOil + 1;
                        msbHidden = 1;
                    }
                    else
                    {
                        msbHidden = 0;
                    }

                    foreach (int[] sampleArr in YData)
                    {
                        dataOut = new double[sampleArr.Length];
                        for (int i = 0; i < sampleArr.Length; i++)
                        {
                            // The sign comes from the sign of the whole int. Bit 15 lies outside
                            // every maskMsb and maskData, so only the exponent and mantissa fields
                            // are decoded below.
                            if (sampleArr[i] < 0)
                            {
                                outputMultiplier = -1;
                            }
                            else
                            {
                                outputMultiplier = 1;
                            }
                            dataSample = (uint)sampleArr[i];
                            expBits = (dataSample & maskMsb) >> (int)shiftBits;
                            dataSample = ((dataSample & maskData));

                            if (expBits == 0)
                            {
                                // A zero exponent is decoded with no implicit one and exponent 1 -
                                // bias. expBits is uint, but subtracting the int bias promotes to
                                // long, so negative powers work. In 3-bit mode without a hidden
                                // one, mantissa 2048 gives 2^(0-3+1) × 2^(1-12) × 2048 = 0.25.
                                dataOut[i] = Math.Pow(2, (expBits - exponentGain + 1)) * Math.Pow(2, (1 - qPowerOil)) * dataSample;
                            }
                            else
                            {
                                // Normal values compute (hidden one + mantissa × 2^(1-q)) ×
                                // 2^(exp-bias). In 3-bit mode without a hidden one, word 0x2800
                                // has exponent 2 and mantissa 2048, giving 2^(2-3) × 1 = 0.5.
                                dataOut[i] = Math.Pow(2, (expBits - exponentGain)) * (msbHidden + Math.Pow(2, (1 - qPowerOil)) * dataSample);
                            }

                            dataOut[i] = dataOut[i] * (outputMultiplier); // retains sign from data word
                        }
                        retVal.Add(dataOut);
                    }
                }
            }
            else if ((dataFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.GainWithIntSlicer) ||
                (dataFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.GainWithIntSlicerNoGpio))
            {
                // Here a word carries a sign bit at nPrime - 1, one or two slicer bits either just
                // below the sign or at the bottom, and the sample in the remaining bits. The masks
                // below cover 12-bit and 16-bit words.
                if (Talise.RxNprime <= 16)
                {

                    if (Talise.RxNprime == 12)
                    {
                        // maskSign 2048 is bit 11, the top bit of a 12-bit word. maskSlicer sets
                        // every bit from the top of the data field upward, so a negative two's
                        // complement field can be sign-extended to a full int.
                        maskSign = 2048;
                        if (dataFormat.IntEmbeddedBits == TaliseRxDataFormat.EmbeddedBits.Embed1SlicerBitAtMsb)
                        {
                            maskMsb = (1 << 10);
                            maskData = 0x3FF;
                            shiftBits = 10;
                            dataShiftBits = 0;
                            maskSlicer = 0xFFFFFC00;
                            numBitsToDiscard = Talise.RxNprime - 1;
                        }
                        else if (dataFormat.IntEmbeddedBits == TaliseRxDataFormat.EmbeddedBits.Embed2SlicerBitsAtMsb)
                        {
                            maskMsb = ((1 << 10) | (1 << 9));
                            maskData = 0x1FF;
                            shiftBits = 9;
                            dataShiftBits = 0;
                            maskSlicer = 0xFFFFFE00;
                            numBitsToDiscard = Talise.RxNprime - 2;
                        }
                        else if (dataFormat.IntEmbeddedBits == TaliseRxDataFormat.EmbeddedBits.Embed1SlicerBitAtLsb)
                        {
                            // With the slicer bits at the bottom, maskData takes the bits above
                            // them and dataShiftBits moves the field down to bit 0. The data then
                            // lines up as in the MSB cases, and the same maskSlicer width applies.
                            maskMsb = (1 << 0);
                            maskData = 0x7FE;
                            shiftBits = 0;
                            dataShiftBits = 1;
                            maskSlicer = 0xFFFFFC00;
                            numBitsToDiscard = Talise.RxNprime - 1;
                        }
                        else
                        {
                            maskMsb = ((1 << 1) | (1 << 0));
                            maskData = 0x7FC;
                            shiftBits = 0;
                            dataShiftBits = 2;
                            maskSlicer = 0xFFFFFE00;
                            numBitsToDiscard = Talise.RxNprime - 2;
                        }
                    }
                    else if (Talise.RxNprime == 16)
                    {
                        // The same layout for 16-bit words: the sign is at bit 15, and the slicer
                        // bits are at 14, at 13-14, at 0, or at 0-1.
                        maskSign = 32768;
                        if (dataFormat.IntEmbeddedBits == TaliseRxDataFormat.EmbeddedBits.Embed1SlicerBitAtMsb)
                        {
                            maskMsb = (1 << 14);
                            maskData = 0x3FFF;
                            shiftBits = 14;
                            dataShiftBits = 0;
                            maskSlicer = 0xFFFFC000;
                            numBitsToDiscard = Talise.RxNprime - 1;
                        }
                        else if (dataFormat.IntEmbeddedBits == TaliseRxDataFormat.EmbeddedBits.Embed2SlicerBitsAtMsb)
                        {
                            maskMsb = ((1 << 14) | (1 << 13));
                            maskData = 0x1FFF;
                            shiftBits = 13;
                            dataShiftBits = 0;
                            maskSlicer = 0xFFFFE000;
                            numBitsToDiscard = Talise.RxNprime - 2;
                        }
                        else if (dataFormat.IntEmbeddedBits == TaliseRxDataFormat.EmbeddedBits.Embed1SlicerBitAtLsb)
                        {
                            maskMsb = (1 << 0);
                            maskData = 0x7FFE;
                            shiftBits = 0;
                            dataShiftBits = 1;
                            maskSlicer = 0xFFFFC000;
                            numBitsToDiscard = Talise.RxNprime - 1;
                        }
                        else
                        {
                            maskMsb = ((1 << 1) | (1 << 0));
                            maskData = 0x7FFC;
                            shiftBits = 0;
                            dataShiftBits = 2;
                            maskSlicer = 0xFFFFE000;
                            numBitsToDiscard = Talise.RxNprime - 2;
                        }
                    }

                    normalizationValue = Math.Pow(2, (numBitsToDiscard - 1));

                    foreach (int[] sampleArr in YData)
                    {
                        dataOut = new double[sampleArr.Length];
                        for (int i = 0; i < sampleArr.Length; i = i + 2)
                        {
                            embeddedQBits = (((uint)sampleArr[i] & maskSign));
                            expBits = ((uint)sampleArr[i] & maskMsb) >> (int)shiftBits;
                            dataSample = ((uint)sampleArr[i] & maskData) >> (int)dataShiftBits;

                            embeddedSlicerQBits = (((uint)sampleArr[i + 1] & maskSign));
                            expBits2 = ((uint)sampleArr[i + 1] & maskMsb) >> (int)shiftBits;
                            slicerSample = ((uint)sampleArr[i + 1] & maskData) >> (int)dataShiftBits;

                            // msbHidden is 0 on this path, so the shift is by zero and the two
                            // slicer fields are ORed into one exponent.
                            embeddedBits = (((expBits2) << (int)msbHidden) | expBits);


                            if ((dataFormat.IntSampleResolution == TaliseRxDataFormat.IntSampleRes.Integer12Bit2sComp) ||
                                (dataFormat.IntSampleResolution == TaliseRxDataFormat.IntSampleRes.Integer16Bit2sComp) ||
                                (dataFormat.IntSampleResolution == TaliseRxDataFormat.IntSampleRes.Integer24Bit2sComp))
                            {
                                if (embeddedQBits > 0)
                                {
                                    // For a negative two's complement field, OR-ing maskSlicer
                                    // sign-extends it, ~x + 1 gives the magnitude, and * -1
                                    // restores the sign. In 16-bit mode with one MSB slicer bit,
                                    // word 0xFFFF gives dataSample 0x3FFF, which becomes -1 as an
                                    // int; ~(-1) + 1 = 1, so iMagnitude is -1.
                                    iMagnitude = (((~(int)(dataSample | maskSlicer) + 1) * -1));
                                }
                                else
                                {
                                    iMagnitude = (int)dataSample;
                                }

                                if (embeddedSlicerQBits > 0)
                                {
                                    qMagnitude = (((~(int)(slicerSample | maskSlicer) + 1) * -1));
                                }
                                else
                                {
                                    qMagnitude = (int)slicerSample;
                                }
                            }
                            else
                            {
                                // Other resolutions are decoded as sign-magnitude, where the sign
                                // bit only negates the masked field. A 16-bit word 0x8005 with one
                                // MSB slicer bit gives -5.
                                if (embeddedQBits > 0)
                                {
                                    iMagnitude = (int)dataSample * -1;
                                }
                                else
                                {
                                    iMagnitude = (int)dataSample;
                                }

                                if (embeddedSlicerQBits > 0)
                                {
                                    qMagnitude = (int)slicerSample * -1;
                                }
                                else
                                {
                                    qMagnitude = (int)slicerSample;
                                }
                            }

                            // Both values are scaled by 2 to the power of the slicer exponent, so
                            // a slicer value of 2 multiplies the magnitude by 4.
                            dataOut[i] = Math.Pow(2, embeddedBits) * iMagnitude; // retains sign from data word
                            dataOut[i + 1] = Math.Pow(2, embeddedBits) * qMagnitude; // retains sign from data word
                        }
                        retVal.Add(dataOut);
                    }
                }
                else
                {
                    // Above 16 bits no slicer decoding is done, and because normalizationValue is
                    // 1 the samples are copied into doubles unchanged.
                    if (Talise.RxNprime == 24)
                    {
                        numBitsToDiscard = 17;
                    }
                    else
                    {
                        numBitsToDiscard = Talise.RxNprime;
                    }
                    normalizationValue = 1;

                    foreach (int[] sampleArr in YData)
                    {
                        dataOut = new double[sampleArr.Length];
                        for (int i = 0; i < sampleArr.Length; i = i + 1)
                        {
                            dataOut[i] = sampleArr[i] / (normalizationValue);
                        }
                        retVal.Add(dataOut);
                    }
                }

            }
            else
            {
                // ducc combining modes
                if (Talise.RxNprime == 24)
                {
                    // For the remaining formats the divisor is 2^(bits - 1), with 24-bit data
                    // treated as 17 bits. With nPrime 16 the divisor is 32768, so -16384 gives
                    // -0.5; with nPrime 24 it is 65536.
                    numBitsToDiscard = 17;
                }
                else
                {
                    numBitsToDiscard = Talise.RxNprime;
                }
                normalizationValue = Math.Pow(2, (numBitsToDiscard - 1));

                foreach (int[] sampleArr in YData)
                {
                    dataOut = new double[sampleArr.Length];
                    for (int i = 0; i < sampleArr.Length; i = i + 1)
                    {
                        dataOut[i] = sampleArr[i] / (normalizationValue);
                    }
                    retVal.Add(dataOut);
                }

            }
            return retVal;
        }
    }
}
