/*
 * A WinForms user control for running a receive sweep. The operator sets an interval (500 to 3000
 * ms) and a gain-sweep flag, and one button turns the sweep on and off. The public properties
 * expose these settings, and AddFrequencyToList collects measurement rows grouped by list name.
 * Starting a sweep clears the collected lists. Stopping it writes each list to its own file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RxSweep
{
	public partial class RxSweepDialogBox: UserControl
	{
		/// <summary>
		/// This shared instance is created when the type is first used, and Instance returns it.
		/// The public constructor can still make other instances, and each one has its own lists
		/// and flags.
		/// </summary>
		public static readonly RxSweepDialogBox RxSweepInstance = new RxSweepDialogBox();
		private bool _rxGainSweep = false;
        private int _interruptTime = 500;
        private bool _startSweep = false;
        private List<CreateNewList> frequency = new List<CreateNewList>();

        public RxSweepDialogBox()
		{
			InitializeComponent();
        }

        public static RxSweepDialogBox Instance
        {
            get
            {
                return RxSweepInstance;
            }
        }

        public bool StartSweep
        {
            get
            {
                return _startSweep;
            }
            set
            {
                _startSweep = value;
            }
        }

        public bool RxGainSweep
        {
            get
            {
                return _rxGainSweep;
            }
            set
            {
                _rxGainSweep = value;
            }
        }

        public int InterruptTime
        {
            get
            {
                return _interruptTime;
            }
            set
            {
                _interruptTime = value;
                // Setting nudTime.Value fires nudTime_ValueChanged, which writes the same value
                // back to _interruptTime. A value outside 500 to 3000 makes NumericUpDown throw
                // ArgumentOutOfRangeException after the field has already changed.
                nudTime.Value = _interruptTime;
            }
        }

        public void CreateList(string listName)
        {
            CreateNewList current = new CreateNewList();
            current.ListName = listName;
            frequency.Add(current);
        }

        public void AddFrequencyToList(string listName, double localFundFreq, double localFundPower, double localImagePowerdBFS, double localImagePowerdBc, double localDcOffset)
        {
            bool nameExists = false;
            int i = 0;
            // When the name is not found, SearchForListName leaves i equal to frequency.Count. The
            // list that CreateList then appends lands exactly at index i. For example, with two
            // lists and a new name, i is 2 and the new list is frequency[2].
            nameExists = SearchForListName(listName, out i);

            if (!nameExists)
            {
                CreateList(listName);
            }

            // All five lists grow together, so index n in each one belongs to the same
            // measurement. SaveFrequencyToFile counts rows by FundFreq and depends on this.
            frequency[i].FundFreq.Add(localFundFreq);
            frequency[i].FundPower.Add(localFundPower);
            frequency[i].ImagePowerdBFS.Add(localImagePowerdBFS);
            frequency[i].ImagePowerdBc.Add(localImagePowerdBc);
            frequency[i].DcOffset.Add(localDcOffset);
        }

        private void ClearLists()
        {
            frequency.Clear();
        }

        private bool SaveFrequencyToFile()
        {
            // With nothing collected, no dialog is shown and nothing is written.
            if(frequency.Count == 0)
            {
                return false;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "csv files (*.csv)|*.csv";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string file = string.Empty;
                // Removes the extension from the chosen path to get a base name. For example,
                // C:\data\run.csv becomes C:\data\run.
                file = saveFileDialog.FileName.Substring(0, Path.GetFullPath(saveFileDialog.FileName).Length - Path.GetExtension(saveFileDialog.FileName).Length);

                for (int j = 0; j < frequency.Count; j++)
                    {
                    // Each list gets its own file, named base + "_" + ListName + extension, such
                    // as run_A.csv. An existing file with that name is overwritten.
                    saveFileDialog.FileName = file + "_" + frequency[j].ListName + Path.GetExtension(saveFileDialog.FileName);

                    var builder = new System.Text.StringBuilder();

                    // Columns are separated by tabs and each row ends with "\n".
                    builder.Append("Fund Freq\tFund Power\tImage Power dBFS\tImage Power dBc\tDC Offset" + "\n");

                    for (int i = 0; i < frequency[j].FundFreq.Count; i++)
                    {
                        builder.Append(frequency[j].FundFreq[i]);
                        builder.Append("\t");
                        builder.Append(frequency[j].FundPower[i]);
                        builder.Append("\t");
                        builder.Append(frequency[j].ImagePowerdBFS[i]);
                        builder.Append("\t");
                        builder.Append(frequency[j].ImagePowerdBc[i]);
                        builder.Append("\t");
                        builder.Append(frequency[j].DcOffset[i]);
                        builder.Append("\n");
                    }

                    using (var sw = new StreamWriter(saveFileDialog.FileName))
                        {
                            sw.WriteLine(builder);
                        }
                    }
                }

            // Also returns true when the user cancels the dialog.
            return true;            
        }

        private bool SearchForListName(string listName, out int i)
        {
            
            for (i = 0; i < frequency.Count; i++)
            {
                if (frequency[i].ListName == listName)
                {
                    return true;
                }
            }
            return false;
        }
        private void cbRxGainSweep_CheckedChanged(object sender, EventArgs e)
        {
            _rxGainSweep = cbRxGainSweep.Checked;
        }
        private void nudTime_ValueChanged(object sender, EventArgs e)
        {
            _interruptTime = Convert.ToInt32(nudTime.Value);
        }

        private void btStart_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the sweep state, so changing this text breaks the
            // toggle. Starting clears the earlier data so each sweep begins empty. Stopping saves
            // the data before clearing the flag.
            if (btStart.Text == "Start Rx Sweep")
            {
                btStart.Text = "Stop Rx Sweep";
                ClearLists();
                _startSweep = true;
            }
            else
            {
                btStart.Text = "Start Rx Sweep";
                SaveFrequencyToFile();
                _startSweep = false;
            }
        }
    }
}
