namespace Telritix.Views
{
    using System.Data;

    /// <summary>
    /// Timing presets of the TDD/FDD Switching grid. A preset table has one row per grid row
    /// (dgvRows order) with the columns Parameter, Start Time (us) and Stop Time (us); times are
    /// ints, heading and unused cells empty strings. Each frame has its windows ordered inside it,
    /// so it passes TDDSwitching's checks for any ORx channel and TddFsmParams_us.ToBytes.
    /// </summary>
    public static class DgvData
    {
        /// <summary>
        /// Preset names; the last, "custom", is shown once a time is edited by hand.
        /// </summary>
        public static readonly string[] TDD_PresetProfiles = { "10ms Frame", "5ms LTE-like", "10ms Tx/Rx half frame", "custom" };

        /// <summary>
        /// Loop count choices; the first means loop forever (LoopCount 0).
        /// </summary>
        public static readonly string[] TDD_LoopTimes = { "Forever", "1", "10", "100", "255" };

        /// <summary>
        /// Per preset: frame, Tx on/off, 2nd Tx on/off, Rx on/off, 2nd Rx on/off, ORx on/off,
        /// 2nd ORx on/off, external trigger on/off (us). Tx1/Tx2, Rx1/Rx2 and ORx1/ORx2 share a
        /// window; Tx-to-ORx windows and data-path delays are 0. The first is TddFsmParameters_us's
        /// default frame; "custom" starts from it.
        /// </summary>
        private static readonly int[][] presets =
        {
            new[] { 10000, 0, 1500, 0, 0, 2000, 5000, 0, 0, 0, 0, 0, 0, 0, 100 },
            new[] { 5000, 0, 1500, 4000, 4900, 1600, 3900, 0, 0, 0, 1500, 4000, 4900, 0, 100 },
            new[] { 10000, 0, 4900, 0, 0, 5000, 9900, 0, 0, 0, 4900, 0, 0, 0, 100 },
        };

        /// <summary>
        /// Rows of the TDD grid.
        /// </summary>
        public enum dgvRows
        {
            Preset, Frame, TxHeading, Tx1, Tx2, Tx1Second, Tx2Second, RxHeading, Rx1, Rx2, Rx1Second, Rx2Second,
            OrxHeading, Orx1, Orx2, Orx1Second, Orx2Second, TxToOrxHeading, Tx1ToOrx1, Tx1ToOrx2, Tx1ToOrx1Second,
            Tx1ToOrx2Second, Tx2ToOrx1, Tx2ToOrx2, Tx2ToOrx1Second, Tx2ToOrx2Second, DataPathHeading, TxDataPath,
            RxDataPath, OrxDataPath, ExtTrigger, LoopCount,
        }

        /// <summary>
        /// Returns the timing table of a preset (an index of TDD_PresetProfiles).
        /// </summary>
        public static DataTable getPresetTbl(int preset)
        {
            int[] t = presets[preset < presets.Length ? preset : 0];
            DataTable table = new DataTable("TDD");
            table.Columns.Add("Parameter", typeof(string));
            table.Columns.Add("Start Time (us)", typeof(object));
            table.Columns.Add("Stop Time (us)", typeof(object));
            table.Rows.Add("Preset", TDD_PresetProfiles[preset], "");
            table.Rows.Add("Frame Length", t[0], "");
            table.Rows.Add("Tx", "", "");
            table.Rows.Add("Tx1", t[1], t[2]);
            table.Rows.Add("Tx2", t[1], t[2]);
            table.Rows.Add("2nd Tx1", t[3], t[4]);
            table.Rows.Add("2nd Tx2", t[3], t[4]);
            table.Rows.Add("Rx", "", "");
            table.Rows.Add("Rx1", t[5], t[6]);
            table.Rows.Add("Rx2", t[5], t[6]);
            table.Rows.Add("2nd Rx1", t[7], t[8]);
            table.Rows.Add("2nd Rx2", t[7], t[8]);
            table.Rows.Add("ORx", "", "");
            table.Rows.Add("ORx1", t[9], t[10]);
            table.Rows.Add("ORx2", t[9], t[10]);
            table.Rows.Add("2nd ORx1", t[11], t[12]);
            table.Rows.Add("2nd ORx2", t[11], t[12]);
            table.Rows.Add("Tx to ORx", "", "");
            foreach (string name in new[] { "Tx1 to ORx1", "Tx1 to ORx2", "2nd Tx1 to ORx1", "2nd Tx1 to ORx2", "Tx2 to ORx1", "Tx2 to ORx2", "2nd Tx2 to ORx1", "2nd Tx2 to ORx2" })
            {
                table.Rows.Add(name, 0, 0);
            }

            table.Rows.Add("Data Path Delay", "", "");
            table.Rows.Add("Tx Data Path", 0, "");
            table.Rows.Add("Rx Data Path", 0, "");
            table.Rows.Add("ORx Data Path", 0, "");
            table.Rows.Add("External Trigger", t[13], t[14]);
            table.Rows.Add("Loop Count", TDD_LoopTimes[0], "");
            return table;
        }
    }
}
