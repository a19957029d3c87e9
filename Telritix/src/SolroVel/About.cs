/*
 * Gathers version strings for the GUI assembly, the DorreRex DLL and, through the AutoUpdate
 * singleton, the command server, FPGA, ARM and stream. It formats them as one tab-separated line
 * in SystemVersion or as a multi-line text in TrxGUIInfo. Every getter reads its value again on
 * each call, and nothing is cached.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace SolroVel
{
    public class About
    {
        TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;
        public About() { }

        /// <summary>
        /// Returns the instance.
        /// </summary>
        /// <returns></returns>
        public static About Instance
        {
            get { return aboutInstance; }
        }

        /// <summary>
        /// Returns the combined version information.
        /// </summary>
        /// <returns></returns>
        public string SystemVersion
        {
            get
            {
                // The "DLL Version" label here carries CmdServerVersion, and DllVersion is not
                // part of this line.
                return $"GUI Version: {GuiVersion}\tDLL Version: {CmdServerVersion}\tFPGA Version: {FpgaVersion}\tARM Version: {ArmVersion}\tStream Version: {StreamVersion}";
            }
            
        }

        public string CmdServerVersion
        {
            get
            {
                return Telritix.Generic.AutoUpdate.Instance.AppCmdSrvVersion;
            }
        }

        public string FpgaVersion
        {
            get
            {
                return Telritix.Generic.AutoUpdate.Instance.AppFpgaVersion;
            }
        }

        public string ArmVersion
        {
            get
            {
                return Telritix.Generic.AutoUpdate.Instance.AppArmVersion;
            }
        }
        public string ArmFileVersion
        {
            get
            {
                return "Unknown";
            }

        }

        public string StreamVersion
        {
            get
            {
                string streamFilePath = (System.IO.Path.GetTempPath());
                streamFilePath += "\\TaliseStream.bin";
                return Telritix.Generic.AutoUpdate.Instance.getStreamVersion();
            }
        }


        public string GuiVersion
        {
            get
            {
               // Reads the version from this assembly's metadata and prints it in four-part form,
               // such as 1.2.3.4.
               return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string DllVersion
        {
            get
            {
                try
                {
                    // The bare file name resolves against the process's current directory. A
                    // missing file throws, and the exception is logged and reported as "File Not
                    // Found".
                    return FileVersionInfo.GetVersionInfo("DorreRex.dll").FileVersion;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    return "File Not Found";
                }
            }
        }


        public string TrxGUIInfo()
        {
            string infoStr = string.Empty;

            // Each getter is read in order. If one throws, the catch adds only the closing text to
            // what was built so far, so the earlier lines are kept. DllVersion handles its own
            // errors and never reaches this catch.
            try
            {
               infoStr = "Transceiver Evaluation Software\n\n";
                infoStr += "GUI Version: " + GuiVersion + "\n";
                infoStr += "DLL Version: " + DllVersion + "\n";
                infoStr += "Cmd Server Version: " + CmdServerVersion + "\n";
                infoStr += "Fpga Version: " + FpgaVersion + "\n";
                infoStr += "Arm Version: " + ArmVersion + "\n";
                infoStr += "Stream Version: " + StreamVersion + "\n";
                infoStr += "\nExample Devices Inc.\nCopyright (c) 2019";
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                infoStr += "Example Devices Inc.\nCopyright (c) 2019";
            }
            return infoStr;
        }

      
        /// Aboutclass instance.
        private static readonly About aboutInstance = new About();
    }
}
