namespace Telritix.Views
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DataGridViewNumericUpDownElements;
    using DorreRex;
    using TaliseApiCommands;
    using Telritix.Generic;

    /// <summary>
    /// Settings grid of the ObsRx Data page, the observation-receiver counterpart of
    /// DataRxResults: channel, sampling rate, capture time, ORx1/ORx2 gain, RF LO and the ORx
    /// QEC tracking cals. Edits go to the chip through Api once the page has set localObsRxLock.
    /// </summary>
    public class DataObsResults : UserControl
    {
        private const int NAME = 0, VALUE = 1;
        private const double minSampleTime = 0.1, maxSampleTime = 20.1;

        private readonly Variables TaliseVariables = Variables.Instance;
        private readonly Api apiCalls = Api.Instance;
        private readonly DataGridView dgvObsResults = new DataGridView();
        private readonly DataGridViewNumericUpDownCell nudNsamples = new DataGridViewNumericUpDownCell();
        private readonly DataGridViewNumericUpDownCell nudOrx1Gain = new DataGridViewNumericUpDownCell();
        private readonly DataGridViewNumericUpDownCell nudOrx2Gain = new DataGridViewNumericUpDownCell();
        private readonly DataGridViewNumericUpDownCell nudRFLO = new DataGridViewNumericUpDownCell();
        private readonly DataGridViewCheckBoxCell cbOrx1QEC = new DataGridViewCheckBoxCell();
        private readonly DataGridViewCheckBoxCell cbOrx2QEC = new DataGridViewCheckBoxCell();

        /// <summary>
        /// True while a property setter writes the grid: only the user's edits reach the chip.
        /// </summary>
        private bool updating;

        private enum DgvRows { ORX_CHL, FS_MHZ, NO_SMPL, ORX1_GAIN, ORX2_GAIN, RFLO, ORX1_QEC_TRK, ORX2_QEC_TRK }

        public DataObsResults()
        {
            dgvObsResults.AllowUserToAddRows = false;
            dgvObsResults.AllowUserToDeleteRows = false;
            dgvObsResults.AllowUserToResizeRows = false;
            dgvObsResults.ColumnHeadersVisible = false;
            dgvObsResults.RowHeadersVisible = false;
            dgvObsResults.MultiSelect = false;
            dgvObsResults.ScrollBars = ScrollBars.None;
            dgvObsResults.Dock = DockStyle.Fill;
            dgvObsResults.ColumnCount = 2;
            dgvObsResults.Columns[NAME].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvObsResults.Columns[NAME].ReadOnly = true;
            dgvObsResults.Columns[VALUE].Width = 90;
            dgvObsResults.RowCount = (int)DgvRows.ORX2_QEC_TRK + 1;
            string[] names = { "ObsRx Channel", "Fs(MHz)", "Sample Time(ms)", "ORx1 Gain", "ORx2 Gain", "RF LO Frequency(MHz)", "ORx1 QEC Tracking", "ORx2 QEC Tracking" };
            for (int r = 0; r < names.Length; r++)
            {
                dgvObsResults[NAME, r].Value = names[r];
            }

            nudNsamples.Minimum = (decimal)minSampleTime;
            nudNsamples.Maximum = (decimal)maxSampleTime;
            nudNsamples.Increment = 0.1m;
            nudNsamples.DecimalPlaces = 1;

            // The gain cells are limited to the gain index range the API reports for each ORx.
            byte orx1Max = 0, orx1Min = 0, orx2Max = 0, orx2Min = 0;
            apiCalls.API_GetObsRxGainRange(ref orx1Max, ref orx1Min, ref orx2Max, ref orx2Min);
            nudOrx1Gain.Maximum = orx1Max;
            nudOrx1Gain.Minimum = orx1Min;
            nudOrx2Gain.Maximum = orx2Max;
            nudOrx2Gain.Minimum = orx2Min;

            // Six decimals of MHz give 1 Hz; 46.875 kHz to 6 GHz.
            nudRFLO.DecimalPlaces = 6;
            nudRFLO.Minimum = 0.046875m;
            nudRFLO.Maximum = 6000;

            dgvObsResults[VALUE, (int)DgvRows.NO_SMPL] = nudNsamples;
            dgvObsResults[VALUE, (int)DgvRows.ORX1_GAIN] = nudOrx1Gain;
            dgvObsResults[VALUE, (int)DgvRows.ORX2_GAIN] = nudOrx2Gain;
            dgvObsResults[VALUE, (int)DgvRows.RFLO] = nudRFLO;
            dgvObsResults[VALUE, (int)DgvRows.ORX1_QEC_TRK] = cbOrx1QEC;
            dgvObsResults[VALUE, (int)DgvRows.ORX2_QEC_TRK] = cbOrx2QEC;
            cbOrx1QEC.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cbOrx2QEC.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            NumSmpls_value = 5;
            Obs1Gain_value = orx1Max;
            Obs2Gain_value = orx2Max;
            RFLOMhz_value = 1800;
            cbOrx1QEC.Value = false;
            cbOrx2QEC.Value = false;
            ObsChnl_value = "1 & 2";
            Fs_Mhz_value = 0;
            obsTrigger = "IMMEDIATE";
            Controls_enable();

            dgvObsResults.CellValueChanged += DgvObsResults_CellValueChanged;
            dgvObsResults.CurrentCellDirtyStateChanged += DgvObsResults_CurrentCellDirtyStateChanged;
            // Mono's check box cell raises no dirty state change: the click's edit ends here instead.
            dgvObsResults.CellContentClick += (sender, e) => { if (dgvObsResults.CurrentCell is DataGridViewCheckBoxCell) dgvObsResults.EndEdit(); };
            dgvObsResults.DataError += (sender, e) => { };
            Controls.Add(dgvObsResults);
            AutoSize = true;
            Size = new Size(186, 218);
        }

        /// <summary>
        /// Gets or sets the tracking cals control the ORx QEC rows follow.
        /// </summary>
        public TrackingCals UcTrackingCals { get; set; }

        /// <summary>
        /// Lock of the ObsRx page; grid edits reach the chip only once it is set.
        /// </summary>
        public object localObsRxLock { get; set; }

        /// <summary>
        /// Samples per capture, from the capture time and the ORx sampling rate.
        /// </summary>
        public int sampCount { get; set; }

        /// <summary>
        /// Np of the ORx data, for full-scale FFT scaling.
        /// </summary>
        public byte NpValue { get; set; }

        /// <summary>
        /// Capture trigger name: "IMMEDIATE", "EXT_SMA" or "TDD_SM_PULSE" (see ReceiveTriggerType).
        /// </summary>
        public string obsTrigger { get; set; }

        /// <summary>
        /// Occurs when the user sets a new RF LO in this grid; the value is in MHz.
        /// </summary>
        public event Action<string> UpdateRFLO;

        /// <summary>
        /// "1", "2" or "1 &amp; 2": the ORx channels captured.
        /// </summary>
        public string ObsChnl_value
        {
            get { return Convert.ToString(dgvObsResults[VALUE, (int)DgvRows.ORX_CHL].Value); }
            set { SetValue(dgvObsResults[VALUE, (int)DgvRows.ORX_CHL], value); }
        }

        public double Fs_Mhz_value
        {
            get { return Convert.ToDouble(dgvObsResults[VALUE, (int)DgvRows.FS_MHZ].Value); }
            set { SetValue(dgvObsResults[VALUE, (int)DgvRows.FS_MHZ], value); }
        }

        /// <summary>
        /// Capture time in ms (0 reads as the 0.1 ms minimum).
        /// </summary>
        public double NumSmpls_value
        {
            get
            {
                double time = Convert.ToDouble(nudNsamples.Value);
                return time == 0 ? minSampleTime : time;
            }

            set { SetValue(nudNsamples, (decimal)value); }
        }

        public int Obs1Gain_value
        {
            get { return Convert.ToInt32(nudOrx1Gain.Value); }
            set { SetValue(nudOrx1Gain, (decimal)value); }
        }

        public int Obs2Gain_value
        {
            get { return Convert.ToInt32(nudOrx2Gain.Value); }
            set { SetValue(nudOrx2Gain, (decimal)value); }
        }

        public double RFLOMhz_value
        {
            get { return Convert.ToDouble(nudRFLO.Value); }
            set { SetValue(nudRFLO, (decimal)value); }
        }

        public double RFLOHz_value
        {
            get { return RFLOMhz_value * 1E6; }
            set { RFLOMhz_value = value / 1E6; }
        }

        public bool TrkCalsOrx1QEC_value
        {
            get { return Convert.ToBoolean(cbOrx1QEC.Value); }
            set
            {
                SetValue(cbOrx1QEC, value);
                if (UcTrackingCals != null)
                {
                    UcTrackingCals.TrkCalsOrx1QEC_value = value;
                }
            }
        }

        public bool TrkCalsOrx2QEC_value
        {
            get { return Convert.ToBoolean(cbOrx2QEC.Value); }
            set
            {
                SetValue(cbOrx2QEC, value);
                if (UcTrackingCals != null)
                {
                    UcTrackingCals.TrkCalsOrx2QEC_value = value;
                }
            }
        }

        public bool ObsChnl_enable { set { RowEnable(DgvRows.ORX_CHL, value); } }

        public bool FsMhz_enable { set { RowEnable(DgvRows.FS_MHZ, value); } }

        public bool NoSmpls_enable { set { RowEnable(DgvRows.NO_SMPL, value); } }

        public bool GAIN_enable { set { RowEnable(DgvRows.ORX1_GAIN, value); } }

        public bool ORX2GAIN_enable { set { RowEnable(DgvRows.ORX2_GAIN, value); } }

        public bool RFLO_enable { set { RowEnable(DgvRows.RFLO, value); } }

        public bool TrkCalsOrx1QEC_enable
        {
            get { return !cbOrx1QEC.ReadOnly; }
            set { RowEnable(DgvRows.ORX1_QEC_TRK, value); }
        }

        public bool TrkCalsOrx2QEC_enable
        {
            get { return !cbOrx2QEC.ReadOnly; }
            set { RowEnable(DgvRows.ORX2_QEC_TRK, value); }
        }

        /// <summary>
        /// Refreshes the grid from the shared settings, the device and the tracking cals control.
        /// </summary>
        public void UpdateCtrl()
        {
            ObsChnl_value = TaliseVariables.Obsch == 1 ? "1" : TaliseVariables.Obsch == 2 ? "2" : "1 & 2";
            Controls_enable();
            Fs_Mhz_value = TaliseVariables.ObsSamplingRate;
            NewSampleTime();
            RFLOMhz_value = TaliseVariables.RxloFreq;
            NpValue = LanlaNex.Instance.Talise.OrxNprime;
            TrkCalsOrx1QEC_value = (UcTrackingCals != null) && UcTrackingCals.TrkCalsOrx1QEC_value;
            TrkCalsOrx2QEC_value = (UcTrackingCals != null) && UcTrackingCals.TrkCalsOrx2QEC_value;
            Obs1Gain_value = TaliseVariables.ObsRx1Gain;
            Obs2Gain_value = TaliseVariables.ObsRx2Gain;
        }

        /// <summary>
        /// Maps obsTrigger to the FPGA capture trigger; any other text gives Immediate.
        /// </summary>
        public FpgaTalise.RxTrigger ReceiveTriggerType()
        {
            switch (obsTrigger)
            {
                case "EXT_SMA":
                    return FpgaTalise.RxTrigger.ExtSma;
                case "TDD_SM_PULSE":
                    return FpgaTalise.RxTrigger.TddStateMachinePulse;
                default:
                    return FpgaTalise.RxTrigger.Immediate;
            }
        }

        /// <summary>
        /// Channel and Fs are display rows; a gain row is open only for a captured channel; the
        /// QEC rows follow the tracking cals control.
        /// </summary>
        private void Controls_enable()
        {
            string channel = ObsChnl_value ?? string.Empty;
            ObsChnl_enable = false;
            FsMhz_enable = false;
            NoSmpls_enable = true;
            GAIN_enable = channel.Contains("1");
            ORX2GAIN_enable = channel.Contains("2");
            RFLO_enable = true;
            TrkCalsOrx1QEC_enable = (UcTrackingCals != null) && UcTrackingCals.TrkCalsOrx1QEC_enable;
            TrkCalsOrx2QEC_enable = (UcTrackingCals != null) && UcTrackingCals.TrkCalsOrx2QEC_enable;
        }

        /// <summary>
        /// Samples = ORx rate (MHz) x 1000 x time (ms), e.g. 491.52 MHz for 5 ms gives 2,457,600.
        /// </summary>
        private void NewSampleTime()
        {
            sampCount = (int)(TaliseVariables.ObsSamplingRate * 1000 * NumSmpls_value);
        }

        private void SetValue(DataGridViewCell cell, object value)
        {
            bool wasUpdating = updating;
            updating = true;
            cell.Value = value;
            updating = wasUpdating;
        }

        private void RowEnable(DgvRows row, bool enable)
        {
            DataGridViewRow gridRow = dgvObsResults.Rows[(int)row];
            gridRow.Cells[NAME].Style.BackColor = enable ? Color.White : Color.LightGray;
            gridRow.Cells[VALUE].Style.BackColor = enable ? Color.White : Color.LightGray;
            gridRow.Cells[VALUE].ReadOnly = !enable;
            dgvObsResults.ClearSelection();
        }

        private void DgvObsResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (localObsRxLock == null || updating || e.ColumnIndex != VALUE)
            {
                return;
            }

            try
            {
                lock (localObsRxLock)
                {
                    switch ((DgvRows)e.RowIndex)
                    {
                        case DgvRows.NO_SMPL:
                            NewSampleTime();
                            break;
                        case DgvRows.ORX1_GAIN:
                            apiCalls.API_SetObsGain(Talise.ObsRxChannel.ObsRx1, (byte)Obs1Gain_value);
                            TaliseVariables.ObsRx1Gain = (byte)Obs1Gain_value;
                            break;
                        case DgvRows.ORX2_GAIN:
                            apiCalls.API_SetObsGain(Talise.ObsRxChannel.ObsRx2, (byte)Obs2Gain_value);
                            TaliseVariables.ObsRx2Gain = (byte)Obs2Gain_value;
                            break;
                        case DgvRows.RFLO:
                            apiCalls.API_SetRfPllLoopFilter((ulong)RFLOHz_value);
                            apiCalls.API_SetRFPLLFrequencyHelper(Talise.PllName.RfPll, (ulong)RFLOHz_value, true, true);
                            TaliseVariables.RxloFreq = TaliseVariables.TxloFreq = RFLOMhz_value;
                            UpdateRFLO?.Invoke(RFLOMhz_value.ToString("F6"));
                            break;
                        case DgvRows.ORX1_QEC_TRK:
                            apiCalls.API_Tracking(TrkCalsOrx1QEC_value, Talise.TrackingCalMask.ORx1Qec);
                            if (UcTrackingCals != null)
                            {
                                UcTrackingCals.TrkCalsOrx1QEC_value = TrkCalsOrx1QEC_value;
                            }

                            break;
                        case DgvRows.ORX2_QEC_TRK:
                            apiCalls.API_Tracking(TrkCalsOrx2QEC_value, Talise.TrackingCalMask.ORx2Qec);
                            if (UcTrackingCals != null)
                            {
                                UcTrackingCals.TrkCalsOrx2QEC_value = TrkCalsOrx2QEC_value;
                            }

                            break;
                    }
                }
            }
            catch (Exception err)
            {
                apiCalls.API_LogGUIException(err);
            }
        }

        /// <summary>
        /// Commits a check box click at once, so the tracking cal is sent without leaving the cell.
        /// </summary>
        private void DgvObsResults_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvObsResults.IsCurrentCellDirty && dgvObsResults.CurrentCell is DataGridViewCheckBoxCell)
            {
                dgvObsResults.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
    }
}
