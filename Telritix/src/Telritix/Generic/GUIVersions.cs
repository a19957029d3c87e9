/*
 * Collects version and board-identity strings and checks them against expected release versions.
 * The constructor reads the expected FPGA, ARM and DLL versions, the silicon list and the device
 * name from the application settings. ReadEvalBrdEprom, ReadCmdSrvVersion and ReadZinqVersion
 * later fill in what the connected hardware reports through DorreRex.LanlaNex.Instance. Setting
 * PcbProductName also updates Device and two static device flags shared by all instances.
 * IsSiliconSupported, IsCEBoard and IsEEBoard test PCB properties that ReadEvalBrdEprom fills in,
 * so it must run first for them to reflect the board.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using Telritix.LogWindow;

namespace Telritix.Generic
{
    public class AutoUpdate
    {
        const string PCB_MISREADING = "";
        //Logger for logging
        private Log LogErrors = Log.Instance;
        string _siliconSupported = "";
        string _releaseVersionFPGA = "unknown";
        string _releaseVersionDLL = "unknown";
        string _releaseVersionCmdSrv = "unknown";
        string _releaseArmVersion = "unknown";
        const string _appVerMajor = "2.0.68";
        const string _appVerBeta = "0";
        const string appVerPreview = "0";
        string _appDllVersion = "";
        string _appCmdServerVersion = "";
        string _appFpgaVersion = "";
        string _appArmVersion = defaultStr;
        const string AD9371 = "AD9371";
        const string AD9375 = "AD9375";
        static bool _isDpdDevice = false;
        static bool _isMykonos = false;
        string _pcbProductName = "";



        /// <summary>
        /// Built during type initialization. The constructor is public, so other instances can
        /// exist, but all of them share the static device flags.
        /// </summary>
        static readonly AutoUpdate _instance = new AutoUpdate();

        const string defaultStr = "No Connection";


        public AutoUpdate()
        {
        
            
            _releaseVersionFPGA = ConfigurationManager.AppSettings["FPGA_Version"];
            _releaseArmVersion = ConfigurationManager.AppSettings["ARM_Version"];
            _releaseVersionDLL = ConfigurationManager.AppSettings["DLL_Version"];
            _siliconSupported = ConfigurationManager.AppSettings["SiliconSupported"];
            // Makes the command-server check in CheckDllVersion use the same expected string as
            // the DLL check.
            _releaseVersionCmdSrv = _releaseVersionDLL;

            PcbDescription = PCB_MISREADING;
            PcbInfo = PCB_MISREADING;
            PcbInternalName= PCB_MISREADING;
            PcbManufacturer= PCB_MISREADING;
            PcbMisreading= PCB_MISREADING;
            // The PcbProductName setter runs here and sets the static flags and Device. The next
            // line then overwrites Device with the first six characters of the setting; for
            // example, "ABCDEFGH" ends as "ABCDEF".
            PcbProductName= ConfigurationManager.AppSettings["Device"]; 
            Device= PcbProductName.Substring(0,6) ;
            PcbRevision= PCB_MISREADING;
            PcbSapPartNumber= PCB_MISREADING;
            PcbSerialNumber= PCB_MISREADING;
        }

        public string VersionStmt
        {
            // AppDllVersion rereads the DLL file on every call, while the FPGA and ARM parts show
            // whatever was last stored.
            get { return "Gui Version:" + AppVerMajor + "\tDLL Version:" + AppDllVersion + "\tFpga Version:" + AppFpgaVersion + " ArmVersion: " + AppArmVersion; }
        }
        public string AppVerMajor
        {
            get { return _appVerMajor; }
        }

        public string AppVerBeta
        {
            get { return _appVerBeta; }
        }

        public string AppVerPreview
        {
            get { return appVerPreview; }
        }


        public string AppDllVersion
        {
            get {
                    return GetDllVersion() ;
            }
        }

        public string ReleaseVersionDLL
        {
            get { return _releaseVersionDLL; }
        }
        public string ReleaseVersionCmdSrv
        {
            get { return _releaseVersionCmdSrv; }
        }
        public string ReleaseVersionFPGA
        {
            get { return _releaseVersionFPGA; }
        }
        public string ReleaseArmVersion
        {
            get { return _releaseArmVersion; }
        }
        /// <summary>
        /// Returns the server's version without storing it in AppCmdSrvVersion, unlike
        /// ReadCmdSrvVersion.
        /// </summary>
        public string GetDllSrvVersion()
        {
                return DorreRex.LanlaNex.Instance.Version();
        }

        /// <summary>
        /// Reads the file version of DorreRex.dll in the folder the executable started from. Any
        /// exception, such as a missing file, leaves "N/A".
        /// </summary>
        private string GetDllVersion()
        {
            string dllPath;
            string retVal = "N/A";
            try
            {
                dllPath = Application.StartupPath + "\\DorreRex.dll";
                retVal = FileVersionInfo.GetVersionInfo(dllPath).FileVersion;
                
            }
            catch
            {
            }
            return retVal;
        }

        public string AppCmdSrvVersion
        {
            get { return _appCmdServerVersion; }
            // A null value is ignored and the old one kept; anything else is trimmed, so " 1.2 "
            // becomes "1.2".
            set 
            {
                if (value != null)
                {
                    _appCmdServerVersion = value.Trim();
                }
            }
        }
        public string AppFpgaVersion
        {
            get { return _appFpgaVersion; }
           set 
            { 
                if(value != null)
                {
                    _appFpgaVersion = value.Trim();
                }
            }
        }

        public bool IsConnected { get; set; }

        public string Device { get; set; }

        public string AppArmVersion
        {
            get{ return _appArmVersion;}
            set{ _appArmVersion = value;}
        }

        /// <summary>
        /// Build type text Api.API_GetArmVersion adds after the ARM version the board reports;
        /// Talise.GetArmVersion() already ends with "Build type = ...", so nothing more is added.
        /// </summary>
        public string getArmVersion()
        {
            return string.Empty;
        }

        /// <summary>
        /// The stream processor image carries no version that the board or DorreRex reports.
        /// </summary>
        public string AppStreamVersion { get; set; } = "Unknown";

        public string getStreamVersion()
        {
            return AppStreamVersion;
        }

        /// <summary>
        /// Opens the product site, where the GUI, FPGA and ARM updates are published.
        /// </summary>
        public void checkForUpdate()
        {
            Process.Start("http://www.vendor.example/radioverse");
        }

        /// <summary>
        /// Builds major.minor.rc from the board, so 1, 2, 3 gives "1.2.3", and all three at zero
        /// reads as "Not Programmed". An exception leaves "No Connection", and when not connected,
        /// getArmVersionFromFile returns that same text.
        /// </summary>
        private string GetARMVersion()
        {
            string retVal = defaultStr;
            if (DorreRex.LanlaNex.Instance.hw.Connected)
            {
                try
                {
                    byte ver1 = 0;
                    byte ver2 = 0; ;
                    byte ver3 = 0;

                    var info = new DorreRex.Talise.TaliseArmVersionInfo();
                    DorreRex.LanlaNex.Instance.Talise.GetArmVersion(ref info);
                    ver1 = info.MajorVer; ver2 = info.MinorVer; ver3 = info.RcVer;
                    retVal = ver1.ToString() + "." + ver2.ToString() + "." + ver3.ToString();
                    if (retVal == "0.0.0")
                    {
                        retVal = "Not Programmed";
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                retVal = getArmVersionFromFile();
            }
            return retVal;
        }

        private string getArmVersionFromFile()
        {
            string retVal = defaultStr;
            return retVal;
        }

        private void setArmVersion1()
        {

        }

        /// <summary>
        /// Splits the SiliconSupported setting on commas and returns true at the first entry found
        /// inside PcbProductName or PcbSapPartNumber; a missing setting gives false. Entries are
        /// not trimmed, so a space after a comma becomes part of the next entry. For example,
        /// "X1,Y2" with product name "AB-Y2" returns true.
        /// </summary>
        public bool IsSiliconSupported()
        {
            bool result = false;

            if (_siliconSupported != null)
            {
                string[] sList = _siliconSupported.Split(',');

                foreach (string s1 in sList)
                {
                    if (PcbProductName.Contains(s1) || PcbSapPartNumber.Contains(s1))
                    {
                        result = true;
                        break;
                    }

                }
            }
            return result;
        }

        public static bool IsDpdDevice
        {
            get {
                return _isDpdDevice;
            }
        }

        public static bool IsMykonosDevice
        {
            get {
                return _isMykonos;
            }
        }

        /// <summary>
        /// Case-sensitive substring tests on names that ReadEvalBrdEprom fills in.
        /// </summary>
        public bool IsCEBoard()
        {
            return PcbInternalName.Contains("CE") || PcbSapPartNumber.Contains("ADRV");
        }

        public bool IsEEBoard()
        {
            return PcbInternalName.Contains("EE");
        }

        /// <summary>
        /// True only when the DEBUG setting is exactly "true"; "True" or a missing setting gives
        /// false.
        /// </summary>
        public static bool IsDebugMode()
        {
            bool result = false;

            string strDbg = ConfigurationManager.AppSettings["DEBUG"];
            if (strDbg != null)
                result = strDbg.Equals("true") ? true : false;

            return result;
        }

        public string PcbMisreading
        {
            get;
            private set;
        }

        public string PcbDescription
        {
            get;
            private set;
        }

        public string PcbInfo
        {
            get;
            private set;
        }

        public string PcbManufacturer
        {
            get;
            private set;
        }

        public string PcbProductName
        {
            get { return _pcbProductName; }
            private set {
                _pcbProductName = value;
                // The non-short-circuit | evaluates every Contains. Both digit strings of the
                // first flag also appear in the second list, so any name that sets the first flag
                // sets the second as well.
                _isDpdDevice = value.Contains("9373") | value.Contains("9375");
                _isMykonos = value.Contains("9370") | value.Contains("9371") | value.Contains("9373") | value.Contains("9375");
                // For example, "1234ABCD" lacks "AD", so Device becomes "AD1234", while a name
                // that already contains "AD" is used whole.
                if (PcbProductName.Contains("AD"))
                {
                    Device = PcbProductName;
                }
                else
                {
                    Device = "AD" + PcbProductName.Substring(0, 4);
                }
            }
        }

        public string PcbSerialNumber
        {
            get;
            private set;
        }

        public string PcbSapPartNumber
        {
            get;
            private set;
        }

        public string PcbRevision
        {
            get;
            private set;
        }

        public string PcbInternalName
        {
            get;
            private set;
        }

        public static AutoUpdate Instance
        {
            get
            {
                return _instance;
            }
        }
    

        /// <summary>
        /// Turns any exception from ReadEvalBrdEprom into false. Properties assigned before the
        /// failure keep their new values.
        /// </summary>
        public bool TryReadEvalBrdEprom()
        {
            bool retVal = true;
            try
            {
                ReadEvalBrdEprom();
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        
        public void ReadEvalBrdEprom()
        {

            // The checks run in order, so a description containing "EEPROM" wins over one naming a
            // part. Otherwise the text between the first and second colons becomes the product
            // name; for example, "Board:XYZ" gives "XYZ".
            string s = DorreRex.LanlaNex.Instance.GetPcbDescript();
            if (s.Contains("EEPROM"))
            {               
                PcbProductName = string.Empty;
            }
            else if (s.Contains(AD9375))
            {
                PcbProductName = AD9375;
            }
            else if (s.Contains("Narrow"))
            {
                PcbProductName = AD9371;
            }
            else
            {
                PcbProductName = s.Split(':')[1];
            }

            try
            {
                string pcbFile = DorreRex.LanlaNex.Instance.GetPcbName();
                PcbInternalName = pcbFile.Split(':')[1];
                // PcbRevision is derived only while it still equals PCB_MISREADING, so the first
                // successful read fixes it for this instance. It takes the three characters before
                // the last one; for example, "abcdefg" gives "def".
                if (PcbRevision == PCB_MISREADING)
                {
                    PcbRevision = PcbInternalName.Substring(PcbInternalName.Length - 4, 3);
                }
            }
            catch (Exception)
            {
            }

            PcbInfo = DorreRex.LanlaNex.Instance.GetPcbInfo();
            try
            {
                // Fields are separated by ';', and each keeps the text after its first colon;
                // field 1 is not used. Each field has its own try, so a missing field leaves only
                // that property unchanged. For example, "M:a;X:b;S:c;P:d" gives manufacturer "a",
                // serial "c" and part number "d".
                string[] tmp = PcbInfo.Split(';');
                try
                {
                    PcbManufacturer = tmp[0].Split(':')[1];
                }
                catch (Exception)
                {
                }

                try
                {
                    PcbSerialNumber = tmp[2].Split(':')[1];
                }
                catch (Exception)
                {
                }

                try
                {
                    PcbSapPartNumber = tmp[3].Split(':')[1];
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
            
        }

        public void ReadZinqVersion()
        {
            // Formats the FPGA version as uppercase hex with no prefix, so 0x1A2B gives "1A2B";
            // the AppFpgaVersion setter then trims it.
            string version = DorreRex.LanlaNex.Instance.FpgaTalise.ReadFpgaVersion().ToString("X");
            AppFpgaVersion = version;
        }

        public string ReadCmdSrvVersion()
        {
            string tmp = DorreRex.LanlaNex.Instance.Version();
            AppCmdSrvVersion = tmp;
            return tmp;
        }

        /// <summary>
        /// Every version must contain its configured release string. An exception is logged,
        /// and retVal becomes false.
        /// </summary>
        public bool CheckDllVersion()
        {
            bool retVal = true;
            string prod = "unknown";
            try
            {
                // These two calls refresh AppCmdSrvVersion and AppFpgaVersion before any
                // comparison, and the command-server version is read again for its own check. Each
                // comparison is guarded by retVal, so checking stops at the first mismatch.
                ReadCmdSrvVersion();

                ReadZinqVersion();


                string dllVer = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\DorreRex.dll").FileVersion.ToString();

                if (retVal)
                    retVal = dllVer.Contains(Instance.ReleaseVersionDLL);

                if (retVal)
                    retVal = ReadCmdSrvVersion().Contains(Instance.ReleaseVersionCmdSrv);
                if (retVal)
                    retVal = AppFpgaVersion.Contains(Instance.ReleaseVersionFPGA);
            }
            catch (Exception ex)
            {
                retVal = false;
                LogErrors.LogErrorMessage(prod + "/n" + ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            return retVal;
        }
    }
}
