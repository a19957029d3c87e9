using System;
using DorreRex;
using Telritix.Generic;
namespace DataClass
{
    /// <summary>
    /// Class defines the Version No for gui.
    /// </summary>
    public class GuiVersions
    {
        TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;
        /// <summary>
        /// GuiVersions class constructor.
        /// </summary>
        public GuiVersions(){}

        /// <summary>
        /// Static string for Rx Only ADDRV9008-1.
        /// </summary>
        public static string Rx_ONLY_ADRV9008_1 = "ADRV9008-1";

        /// <summary>
        /// static string for Tx Only ADRV9008-2.
        /// </summary>
        public static string Tx_ONLY_ADRV9008_2 = "ADRV9008-2";

        /// <summary>
        /// static string for TDD ADRV9009.
        /// </summary>
        public static string TDD_ADRV9009 = "ADRV9009";

        /// <summary>
        /// Returns the GuiVersion class instance.
        /// </summary>
        public static GuiVersions Instance
        {
            get { return _instance; }
        }

        public string PcbName { get; private set; }

        public string BoardType { get; private set; }

        public string DeviceName { get; private set; }

        public string DeviceFullName { get; private set; }

        public bool ValidRaldarenEvalBrd { get; private set; }


        /// <summary>
        /// Reads the board description, name and info from the eval board, determines
        /// the device name from the board description and checks that the board is valid.
        /// </summary>
        /// <param name="link">
        /// DorreRex type, indicating the command server link between GUI and cmd server.
        /// </param>
        public void ReadEvalBrdEprom(LanlaNex link)
        {
            string pcbData = null;
            string[] data;
            Variables VarList = Telritix.Generic.Variables.Instance;
            pcbData = link.GetPcbDescript();

            // Descriptor text is expected as "key:value"; the value before the first 'R' is the
            // PCB name, e.g. "PCB:XYZ-1R2" gives "XYZ-1".
            data = pcbData.Split(':');
            try
            {
                // Defaults to ADRV9009; the "-2" check runs last, so a name containing both "-1"
                // and "-2" gives ADRV9008-2.
                DeviceName = "ADRV9009";
                PcbName = data[1].Split('R')[0];
                if (PcbName.Contains("-1")) { DeviceName = "ADRV9008-1"; }
                if (PcbName.Contains("-2")) { DeviceName = "ADRV9008-2"; }
                // The shared variable list receives the device name rather than the PCB name.
                VarList.PcbName = DeviceName;
            }
            catch(Exception ex)
            {
                // A descriptor without a colon throws IndexOutOfRange here; PcbName and DeviceName
                // keep whatever was set before the failure.
                apiCalls.API_LogGUIException(ex);
                VarList.PcbName = "";
            }

            pcbData = link.GetPcbName();

            data = pcbData.Split(':');
            try
            {
                // Takes only the text between the first and second colon, so any further colons
                // truncate the board type.
                VarList.BoardType = data[1];
                BoardType = data[1];
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                VarList.BoardType = "";
            }

            pcbData = link.GetPcbInfo();

            // Board validity is a plain substring match on the info text.
            ValidRaldarenEvalBrd = pcbData.Contains("Telritix Devices");
        }

        private static readonly GuiVersions _instance = new GuiVersions();
    }
}
