namespace Telritix.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration.Assemblies;
    using System.Drawing;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using static DorreRex.FpgaTalise;
    using static DorreRex.Talise;
    using Telritix.Generic;
    using Telritix.AxisParam;
    using DataGridViewNumericUpDownElements;
    using DotNETRoutines;
    using TaliseApiCommands;
    using ZedGraph;
    using Api = TaliseApiCommands.Api;

    /// <summary>
    /// This is for the rx data results page.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public class DataRxResults : UserControl
    {
        /// <summary>
        /// The talise variables
        /// </summary>
        private readonly Variables TaliseVariables = Variables.Instance;

        /// <summary>
        /// The API calls
        /// </summary>
        private readonly Api apiCalls = Api.Instance;

        /// <summary>
        /// The maximum sample time
        /// </summary>
        private static double maxSampleTime = 20.1;

        /// <summary>
        /// The minimum sample time
        /// </summary>
        private static double minSampleTime = 0.1;

        /// <summary>
        /// The RX1 gain maximum
        /// </summary>
        private byte _rx1GainMax;

        /// <summary>
        /// The RX1 gain minimum
        /// </summary>
        private byte _rx1GainMin;

        /// <summary>
        /// The RX2 gain maximum
        /// </summary>
        private byte _rx2GainMax;
        /// <summary>
        /// The RX2 gain minimum
        /// </summary>
        private byte _rx2GainMin;

        /// <summary>
        /// The data GRIDVIEW RX results
        /// </summary>
        private DataGridView dgvRxResults;

        /// <summary>
        /// The context menu strip
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;

        /// <summary>
        /// The item column
        /// </summary>
        private DataGridViewTextBoxColumn item;

        /// <summary>
        /// The value column
        /// </summary>
        private DataGridViewTextBoxColumn Value;

        /// <summary>
        /// The CMB rx trigger
        /// </summary>
        private DataGridViewComboBoxCell cmbRxTrigger = new DataGridViewComboBoxCell();

        /// <summary>
        /// The nud numbersamples
        /// </summary>
        private DataGridViewNumericUpDownCell nudNsamples = new DataGridViewNumericUpDownCell();

        /// <summary>
        /// The nud receive 1 gain
        /// </summary>
        private DataGridViewNumericUpDownCell nudRx1Gain = new DataGridViewNumericUpDownCell();
        /// <summary>
        /// The nud receive 2 gain
        /// </summary>
        private DataGridViewNumericUpDownCell nudRx2Gain = new DataGridViewNumericUpDownCell();
        /// <summary>
        /// The nud rflo
        /// </summary>
        private DataGridViewNumericUpDownCell nudRFLO = new DataGridViewNumericUpDownCell();

        /// <summary>
        /// The bt receive initialize cal
        /// </summary>
        private DataGridViewDisableButtonCell btRxInitCal = new DataGridViewDisableButtonCell();

        /// <summary>
        /// The cb RX1 QEC
        /// </summary>
        private DataGridViewCheckBoxCell cbRx1QEC = new DataGridViewCheckBoxCell();

        /// <summary>
        /// The cb RX2 QEC
        /// </summary>
        private DataGridViewCheckBoxCell cbRx2QEC = new DataGridViewCheckBoxCell();

        /// <summary>
        /// The cb RX1 hd2
        /// </summary>
        private DataGridViewCheckBoxCell cbRx1Hd2 = new DataGridViewCheckBoxCell();
        /// <summary>
        /// The cb RX2 hd2
        /// </summary>
        private DataGridViewCheckBoxCell cbRx2Hd2 = new DataGridViewCheckBoxCell();
        /// <summary>
        /// The cb hd2 position neg
        /// </summary>
        private DataGridViewCheckBoxCell cbHd2PosNeg = new DataGridViewCheckBoxCell();

        /// <summary>
        /// The parameters loaded
        /// </summary>
        private bool paramsLoaded = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Which row each setting is in
        /// </summary>
        private enum DgvRows
        {
            /// <summary>
            /// The RX ch
            /// </summary>
            Rx_CHL,
            /// <summary>
            /// The fs mhz
            /// </summary>
            Fs_MHZ,
            /// <summary>
            /// The RXT rig
            /// </summary>
            RX_TRIG,
            /// <summary>
            /// The n smpl
            /// </summary>
            NO_SMPL,
            /// <summary>
            /// The RX1 gain
            /// </summary>
            RX1_GAIN,
            /// <summary>
            /// The RX2 gain
            /// </summary>
            RX2_GAIN,
            /// <summary>
            /// The rflo
            /// </summary>
            RFLO,
            /// <summary>
            /// The RX1 QEC trk
            /// </summary>
            RX1_QEC_TRK,
            /// <summary>
            /// The RX2 QEC trk
            /// </summary>
            RX2_QEC_TRK,
            /// <summary>
            /// The RX1 HD2
            /// </summary>
            RX1_HD2,
            /// <summary>
            /// The RX2 HD2
            /// </summary>
            RX2_HD2,
            /// <summary>
            /// The HD2 pos neg
            /// </summary>
            HD2_POS_NEG,
            /// <summary>
            /// The RX init cals
            /// </summary>
            RX_INIT_CALS,
        }


        /// <summary>
        /// Which column the label and values are in
        /// </summary>
        private enum DgvCols
        {
            /// <summary>
            /// The name
            /// </summary>
            NAME,
            /// <summary>
            /// The value
            /// </summary>
            VALUE,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataRxResults" /> class.
        /// </summary>
        public DataRxResults()
        {
            InitializeComponent();
            BuildControls();
        }

        /// <summary>
        /// Builds the controls. Aditionally the initial vaule are set here.
        /// </summary>
        private void BuildControls()
        {
            // InitializeComponent has already attached the three grid handlers. They are removed
            // here so the default values written below do not reach the chip or the shared
            // settings.
            Events_enable(false);

            // build out the grid
            dgvRxResults.RowCount = (int)DgvRows.RX_INIT_CALS + 1;
            dgvRxResults.ColumnCount = 2;

            setName(dgvRxResults.Rows[(int)DgvRows.Rx_CHL], "RxChannel");
            setName(dgvRxResults.Rows[(int)DgvRows.Fs_MHZ], "Fs(MHz)");
            setName(dgvRxResults.Rows[(int)DgvRows.RX_TRIG], "RxTrigger");
            setName(dgvRxResults.Rows[(int)DgvRows.NO_SMPL], "Sample Time(ms)");
            setName(dgvRxResults.Rows[(int)DgvRows.RX1_GAIN], "Rx1 Gain");
            setName(dgvRxResults.Rows[(int)DgvRows.RX2_GAIN], "Rx2 Gain");
            setName(dgvRxResults.Rows[(int)DgvRows.RFLO], "RF LO Frequency(MHz)");
            setName(dgvRxResults.Rows[(int)DgvRows.RX1_QEC_TRK], "Rx1 QEC Tracking");
            setName(dgvRxResults.Rows[(int)DgvRows.RX2_QEC_TRK], "Rx2 QEC Tracking");
            setName(dgvRxResults.Rows[(int)DgvRows.RX1_HD2], "Rx1 HD2 Tracking");
            setName(dgvRxResults.Rows[(int)DgvRows.RX2_HD2], "Rx2 HD2 Tracking");
            setName(dgvRxResults.Rows[(int)DgvRows.HD2_POS_NEG], "HD2 Pos/Neg Select");
            setName(dgvRxResults.Rows[(int)DgvRows.RX_INIT_CALS], "Rx Init Cals");

            // The init cal button starts out reading "Stopped", with the normal control colour.
            btRxInitCal.Value = "Stopped";
            btRxInitCal.Style.BackColor = SystemColors.Control;
            //
            cmbRxTrigger.Items.Add("IMMEDIATE");
            cmbRxTrigger.Items.Add("EXT_SMA");
            cmbRxTrigger.Items.Add("TDD_SM_PULSE");
            cmbRxTrigger.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            // The trigger starts as IMMEDIATE, so RxTrigger_value always has a value to read.
            cmbRxTrigger.Value = "IMMEDIATE";
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX_TRIG] = cmbRxTrigger;
            //
            // Sample time
            nudNsamples.Maximum = Convert.ToDecimal(maxSampleTime);
            nudNsamples.Minimum = Convert.ToDecimal(minSampleTime);
            nudNsamples.Increment = 0.1m;
            nudNsamples.Value = 5;
            nudNsamples.DecimalPlaces = 1;
            this.RxNumSmpls_value = 5;

            // This queries the chip during construction, so the API has to answer before the panel
            // is built. It also sets the gain cells' limits before they are placed in the grid
            // below.
            this.CalculateMaxMinGainIndexes();

            // Six decimals of MHz give 1 Hz resolution. The lower limit is 46,875 Hz and the upper
            // limit 6 GHz.
            nudRFLO.DecimalPlaces = 6;
            nudRFLO.Maximum = 6000;
            nudRFLO.Minimum = 0.046875m;
            nudRFLO.Value = 1800m;
            nudRFLO.Increment = 1.0m;

            //
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.NO_SMPL] = nudNsamples;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX1_GAIN] = nudRx1Gain;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX2_GAIN] = nudRx2Gain;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RFLO] = nudRFLO;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX1_QEC_TRK] = cbRx1QEC;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX2_QEC_TRK] = cbRx2QEC;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX_INIT_CALS] = btRxInitCal;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX1_HD2] = cbRx1Hd2;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.RX2_HD2] = cbRx2Hd2;
            dgvRxResults[(int)DgvCols.VALUE, (int)DgvRows.HD2_POS_NEG] = cbHd2PosNeg;
            dgvRxResults.Columns[(int)DgvCols.VALUE].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            //
            dgvRxResults.Rows[(int)DgvRows.RX1_QEC_TRK].Cells[(int)DgvCols.VALUE].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvRxResults.Rows[(int)DgvRows.RX2_QEC_TRK].Cells[(int)DgvCols.VALUE].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvRxResults.Rows[(int)DgvRows.RX1_HD2].Cells[(int)DgvCols.VALUE].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvRxResults.Rows[(int)DgvRows.RX2_HD2].Cells[(int)DgvCols.VALUE].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvRxResults.Rows[(int)DgvRows.HD2_POS_NEG].Cells[(int)DgvCols.VALUE].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            //
            cbRx1QEC.Value = false;
            cbRx2QEC.Value = false;
            cbRx1Hd2.Value = false;
            cbRx2Hd2.Value = false;
            cbHd2PosNeg.Value = false;
            //
            cbRx1QEC.ReadOnly = false;
            cbRx2QEC.ReadOnly = false;
            cbRx1Hd2.ReadOnly = false;
            cbRx2Hd2.ReadOnly = false;
            cbHd2PosNeg.ReadOnly = false;
            //
            btRxInitCal.Enabled = false;
            // Channel, Fs and Init Cals are display-only rows. The check box rows get their
            // enabled state later from Controls_enable.
            dgvRxResults.Columns[(int)DgvCols.NAME].ReadOnly = true;
            dgvRxResults.Rows[(int)DgvRows.Rx_CHL].ReadOnly = true;
            dgvRxResults.Rows[(int)DgvRows.Fs_MHZ].ReadOnly = true;
            dgvRxResults.Rows[(int)DgvRows.RX_TRIG].ReadOnly = false;
            dgvRxResults.Rows[(int)DgvRows.NO_SMPL].ReadOnly = false;
            dgvRxResults.Rows[(int)DgvRows.RX1_GAIN].ReadOnly = false;
            dgvRxResults.Rows[(int)DgvRows.RX2_GAIN].ReadOnly = false;
            dgvRxResults.Rows[(int)DgvRows.RFLO].ReadOnly = false;
            dgvRxResults.Rows[(int)DgvRows.RX_INIT_CALS].ReadOnly = true;
            //
            Rx_Chanl_enable = false;        // event
            Fs_Mhz_value = 0;               // event
            Fs_Mhz_enable = false;
            //
            this.LoadParams();
            // This puts back the handlers removed at the start, leaving exactly one subscription
            // each. Calls to Events_enable must stay paired, because two enables in a row would
            // subscribe twice and send every change twice.
            Events_enable(true);
        }

        /// <summary>
        /// Calculates the maximum minimum gain indexes.
        /// </summary>
        public void CalculateMaxMinGainIndexes()
        {
            // The chip reports the min and max gain index for each channel. These become the
            // limits of the gain cells and are cached for the Rx*Gain* properties.
            byte gainindexMax1, gainindexMin1, gainindexMax2, gainindexMin2, gainIndex1, gainIndex2;
            gainindexMax1 = 0;
            gainindexMin1 = 0;
            gainindexMax2 = 0;
            gainindexMin2 = 0;
            gainIndex1 = 0;
            gainIndex2 = 0;

            this.apiCalls.API_InitRxGain(ref gainindexMin1, ref gainindexMax1, ref gainindexMin2, ref gainindexMax2);

            // A maximum gain index of 0 means no gain range for that channel. The chip is not read
            // and the value stays 0.
            if ((gainindexMax1 != 0))
            {
                // The value is written again at 363, after the limits are set.
                this.RX1Gain_value = gainIndex1 = this.apiCalls.API_GetRx1Gain();
            }

            if ((gainindexMax2 != 0))
            {
                this.RX2Gain_value = gainIndex2 = this.apiCalls.API_GetRx2Gain();
            }

            // limits for digital inputs
            nudRx1Gain.Maximum = (decimal)(gainindexMax1 & 0xFF);
            nudRx1Gain.Minimum = (decimal)(gainindexMin1 & 0xFF);
            // The limits are assigned before the value, so the value is checked against the range
            // just read from the chip.
            nudRx1Gain.Value = (decimal)(gainIndex1);

            // limits for digital inputs
            nudRx2Gain.Maximum = (decimal)(gainindexMax2 & 0xFF);
            nudRx2Gain.Minimum = (decimal)(gainindexMin2 & 0xFF);
            nudRx2Gain.Value = (decimal)(gainIndex2);

            this._rx1GainMax = (byte)(gainindexMax1 & 0xFF);
            this._rx1GainMin = (byte)(gainindexMin1 & 0xFF);
            this._rx2GainMax = (byte)(gainindexMax2 & 0xFF);
            this._rx2GainMin = (byte)(gainindexMin2 & 0xFF);
        }

        /// <summary>
        /// Updates the controls reading current values in the Talise chip
        /// </summary>
        public void UpdateCtrl()
        {
            // disable events so we can update variables
            Events_enable(false);

            // release the controls
            Controls_enable();

            // Rx_CHL
            string dataChannel1 = "1 & 2";
            // Only Rxch 1 or 2 selects a single channel; any other value shows "1 & 2".
            // RXGain_enable looks for the digits "1" and "2" in this text, so the wording has to
            // keep them.
            if (this.TaliseVariables.Rxch == 2)
            {
                dataChannel1 = "2";
            }
            else if (this.TaliseVariables.Rxch == 1)
            {
                dataChannel1 = "1";
            }

            // NO_SMPL
            this.nudNsamples.Value = this.RxNumSmpls_value;

            // Rx_CHL
            RxChanl_value = dataChannel1;
            RXGain_enable = true;

            // Fs_MHZ
            Fs_Mhz_value = TaliseVariables.RxSamplingRate;

            // Only sampCount is recomputed here, from TaliseVariables.RxSamplingRate. Nothing is
            // written to the capture registers.
            NewSampleTime();

            // RFLO
            this.RFLOMhz_value = TaliseVariables.RxloFreq;

            // If no "Config" view is found, NpValue keeps its previous value.
            ConfigPages configPage1 = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            if (configPage1 != null)
            {
                this.NpValue = configPage1.ucJesdConfig1.NpValue;
            }

            // RX1 Quadrature Error Correction
            TrkCalsRx1QEC_value = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx1QEC_value;

            // RX2 QEC
            TrkCalsRx2QEC_value = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx2QEC_value;

            // RX1 HD2
            TrkCalsRx1Hd2_value = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx1Hd2_value;

            // RX2 HD2
            TrkCalsRx2Hd2_value = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx2Hd2_value;

            // HD2 Pos/Neg
            TrkCalsHd2PosNeg_value = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsHd2PosNeg_value;

            // RX1 Gain
            this.RX1Gain_value = this.TaliseVariables.Rx1Gain;

            // RX2 Gain
            this.RX2Gain_value = this.TaliseVariables.Rx2Gain;

            // enable events again
            Events_enable(true);
        }

        /// <summary>
        /// Helper function to set the RfPLlLVCO frequency in Talise from a UI control value.
        /// </summary>
        private void SetRxPLLFrequency()
        {
            try
            {
                //
                this.apiCalls.API_SetRfPllLoopFilter((ulong)(Convert.ToDouble(nudRFLO.EditedFormattedValue) * 1E6));
                //
                this.apiCalls.API_SetRFPLLFrequencyHelper(PllName.RfPll, (ulong)(Convert.ToDouble(nudRFLO.EditedFormattedValue) * 1E6), true, true);
                // The shared settings and the subscribers hear of the new LO only if both chip
                // calls succeeded. If either throws, this is skipped and the error is only logged.
                TaliseVariables.RxloFreq = TaliseVariables.TxloFreq = Convert.ToDouble(nudRFLO.EditedFormattedValue);
                TalUpdateRFLO(nudRFLO.EditedFormattedValue.ToString());
            }
            catch (Exception ex)
            {
                this.apiCalls.API_LogGUIException(ex);
            }
        }

            /// <summary>
            /// Loads the parameters.
            /// </summary>
            private void LoadParams()
        {
            // Only a flag is set here. Nothing is read.
            if (!this.paramsLoaded)
            {
                this.paramsLoaded = true;
            }
        }

        /// <summary>
        /// Saves the parameters.
        /// </summary>
        public void SaveParams()
        {
        }

        /// <summary>
        /// Controlses the enable.
        /// </summary>
        public void Controls_enable()
        {
            //
            dgvRxResults.Enabled = true;
            // RXGain_enable reads the channel text already in the grid, so the gain rows follow
            // whatever channel is shown at this moment.
            RxTrig_enable = true;
            RxNumSmpls_enable = true;
            RXGain_enable = true;
            RFLOFreq_enable = true;
            // The tracking rows copy the enable state of the TrackingCals control. They stay
            // disabled when that control is not attached.
            TrkCalsRx1QEC_enable = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx1QEC_enable;
            TrkCalsRx2QEC_enable = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx2QEC_enable;
            TrkCalsRx1Hd2_enable = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx1Hd2_enable;
            TrkCalsRx2Hd2_enable = (this.UcTrackingCals != null) && this.UcTrackingCals.TrkCalsRx2Hd2_enable;
            RxInitCals_enable = true;
        }

        /// <summary>
        /// set rx channel enable status
        /// </summary>
        public bool Rx_Chanl_enable
        {
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.Rx_CHL], value);
            }
        }

        /// <summary>
        /// Sets the FS MHZ enable.
        /// </summary>
        public bool Fs_Mhz_enable
        {
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.Fs_MHZ], value);
            }
        }

        /// <summary>
        /// Sets the rx triger enable.
        /// </summary>
        public bool RxTrig_enable
        {
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RX_TRIG], value);
            }
        }

        /// <summary>
        /// Sets the RX no samples enable.
        /// </summary>
        public bool RxNumSmpls_enable
        {
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.NO_SMPL], value);
            }
        }

        /// <summary>
        /// rx gain enable status
        /// this is special because the Rx1 and Rx2 control need to
        /// exist, but be disabled if the channel is not selected.
        /// </summary>
        public bool RXGain_enable
        {
            set
            {
                // A gain row whose channel number does not appear in the channel text is disabled,
                // whatever value is passed in. "1 & 2" enables both rows.
                if (this.RxChanl_value != null)
                {
                    if (this.RxChanl_value.Contains("1"))
                    {
                        RowEnable(dgvRxResults.Rows[(int)DgvRows.RX1_GAIN], value);
                    }
                    else
                    {
                        RowEnable(dgvRxResults.Rows[(int)DgvRows.RX1_GAIN], false);
                    }

                    if (this.RxChanl_value.Contains("2"))
                    {
                        RowEnable(dgvRxResults.Rows[(int)DgvRows.RX2_GAIN], value);
                    }
                    else
                    {
                        RowEnable(dgvRxResults.Rows[(int)DgvRows.RX2_GAIN], false);
                    }
                }
            }
        }

        /// <summary>
        /// set rflo enabled status
        /// </summary>
        public bool RFLOFreq_enable
        {
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RFLO], value);
            }
        }

        /// <summary>
        /// set rx1 quadrature error correction enabled status
        /// </summary>
        public bool TrkCalsRx1QEC_enable
        {
            get
            {
                return IsRowEnabled(dgvRxResults.Rows[(int)DgvRows.RX1_QEC_TRK]);
            }
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RX1_QEC_TRK], value);
            }
        }

        /// <summary>
        /// set rx2 quadrature error correction enabled status
        /// </summary>
        public bool TrkCalsRx2QEC_enable
        {
            get
            {
                return IsRowEnabled(dgvRxResults.Rows[(int)DgvRows.RX2_QEC_TRK]);
            }
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RX2_QEC_TRK], value);
            }
        }

        /// <summary>
        /// set rx1 hd2 control enabled status
        /// </summary>
        public bool TrkCalsRx1Hd2_enable
        {
            get
            {
                return IsRowEnabled(dgvRxResults.Rows[(int)DgvRows.RX1_HD2]);
            }
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RX1_HD2], value);
            }
        }

        /// <summary>
        /// set rx2 hd2 control enabled status
        /// </summary>
        public bool TrkCalsRx2Hd2_enable
        {
            get
            {
                return IsRowEnabled(dgvRxResults.Rows[(int)DgvRows.RX2_HD2]);
            }
            set
            {
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RX2_HD2], value);
            }
        }

        /// <summary>
        /// set rx initial calibration enabled status
        /// This is special, because we want the
        /// control enabled always and disable the button
        /// when we want to disable.
        /// </summary>
        public bool RxInitCals_enable
        {
            get
            {
                return IsRowEnabled(dgvRxResults.Rows[(int)DgvRows.RX_INIT_CALS]);
            }
            set
            {
                // The button is always disabled. value only changes the row's colour and read-only
                // state.
                btRxInitCal.Enabled = false;
                RowEnable(dgvRxResults.Rows[(int)DgvRows.RX_INIT_CALS], value);
            }
        }

        /// <summary>
        /// Enables or disables a row last test to see if its editable
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void RowEnable(DataGridViewRow row, bool enable)
        {
            // Cells 0 and 1 are the NAME and VALUE columns. Only the value cell's ReadOnly flag
            // records whether the row is enabled; the colours are for display.
            if (enable)
            {
                row.Cells[0].Style.BackColor = Color.White;
                row.Cells[1].Style.BackColor = Color.White;
                row.Cells[1].ReadOnly = false;
            }
            else
            {
                row.Cells[0].Style.BackColor = Color.LightGray;
                row.Cells[1].Style.BackColor = Color.LightGray;
                row.Cells[1].ReadOnly = true;
            }

            // This clears the highlight. Setting CurrentCell to null also ends any edit in
            // progress.
            dgvRxResults.ClearSelection();
            dgvRxResults.CurrentCell = null;
        }

        /// <summary>
        /// get enable status of a row
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <returns>true if its enabled</returns>
        private bool IsRowEnabled(DataGridViewRow row)
        {
            // A row counts as enabled exactly when its value cell is editable.
            return !row.Cells[1].ReadOnly;
        }

        /// <summary>
        /// get / set the rx channel value
        /// </summary>
        public string RxChanl_value
        {
            get
            {
                object data = getValue(dgvRxResults.Rows[(int)DgvRows.Rx_CHL]);

                // An empty channel cell is reported as "1&2", so RXGain_enable treats both
                // channels as selected.
                return data == null ? "1&2" : data.ToString();
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.Rx_CHL], value);
            }
        }

        /// <summary>
        /// Gets or sets the current RX Sampling Rate value in Mega Hertz
        /// </summary>
        /// <value>
        /// The FS in Mega Hertz.
        /// </value>
        public double Fs_Mhz_value
        {
            get
            {
                // This throws if the cell is empty. The constructor fills it with 0 for that
                // reason.
                return double.Parse(getValue(dgvRxResults.Rows[(int)DgvRows.Fs_MHZ]).ToString());
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.Fs_MHZ], value);
            }
        }

        /// <summary>
        /// Gets or sets the RX Trigger type indicator.
        /// </summary>
        /// <value>
        /// The receive trigger type value.
        /// </value>
        public string RxTrigger_value
        {
            get
            {
                // This throws if the combo cell holds no value. BuildControls starts it at
                // "IMMEDIATE".
                return cmbRxTrigger.Value.ToString();
            }

            set
            {
                cmbRxTrigger.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the RX number of samples in milli seconds (ms)
        /// </summary>
        /// <value>
        /// The receive number samples in ms.
        /// </value>
        public double RxNumSmpls_value
        {
            get
            {
                // This parses the text being edited, so it can differ from the committed value.
                // Text that is not a number throws FormatException.
                double val = double.Parse(nudNsamples.EditedFormattedValue.ToString());
                if (val == 0)
                {
                    // 0 is returned as 0.1, the same as minSampleTime.
                    return 0.1;     // minimum allowed value
                }
                else
                {
                    return val;
                }
            }

            set
            {
                nudNsamples.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the RX1 gain value in integer
        /// </summary>
        /// <value>
        /// The RX1 Gain value.
        /// </value>
        public int RX1Gain_value
        {
            get
            {
                // This parses the text being edited, not the committed value.
                return int.Parse(nudRx1Gain.EditedFormattedValue.ToString());
            }

            set
            {
                nudRx1Gain.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the RX2 gain value in integer
        /// </summary>
        /// <value>
        /// The RX2 Gain.
        /// </value>
        public int RX2Gain_value
        {
            get
            {
                return int.Parse(nudRx2Gain.EditedFormattedValue.ToString());
            }

            set
            {
                nudRx2Gain.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the rflo frequency in Mega Hertz
        /// </summary>
        /// <value>
        /// The RFLO in Mega Hertz.
        /// </value>
        public double RFLOMhz_value
        {
            get
            {
                return double.Parse(nudRFLO.EditedFormattedValue.ToString());
            }

            set
            {
                nudRFLO.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the rflo frequency in Hertz
        /// </summary>
        /// <value>
        /// The RFLO in Hertz.
        /// </value>
        public double RFLOHz_value
        {
            get
            {
                // 1800 MHz in the cell reads as 1.8E9 Hz.
                return (double.Parse(nudRFLO.EditedFormattedValue.ToString()) * 1E6);
            }

            set
            {
                // Hz is converted to MHz. For example, 2.4E9 becomes 2400.
                nudRFLO.Value = (value / 1E6);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [RX1 quadrature error correction value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive1 qec value]; otherwise, <c>false</c>.
        /// </value>
        public bool TrkCalsRx1QEC_value
        {
            get
            {
                // The check box cell holds a bool, whose text "True" or "False" bool.Parse
                // accepts. An empty cell would throw, so BuildControls sets all these cells to
                // false.
                return bool.Parse(getValue(dgvRxResults.Rows[(int)DgvRows.RX1_QEC_TRK]).ToString());
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.RX1_QEC_TRK], value);
                // This keeps the TrackingCals control in step with this grid when one is attached.
                if (this.UcTrackingCals != null)
                {
                    this.UcTrackingCals.TrkCalsRx1QEC_value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [RX2 quadrature error correction value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive2 qec value]; otherwise, <c>false</c>.
        /// </value>
        public bool TrkCalsRx2QEC_value
        {
            get
            {
                return bool.Parse(getValue(dgvRxResults.Rows[(int)DgvRows.RX2_QEC_TRK]).ToString());
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.RX2_QEC_TRK], value);
                if (this.UcTrackingCals != null)
                {
                    this.UcTrackingCals.TrkCalsRx2QEC_value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [RX1 HD2 value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive1 HD2 value]; otherwise, <c>false</c>.
        /// </value>
        public bool TrkCalsRx1Hd2_value
        {
            get
            {
                return bool.Parse(getValue(dgvRxResults.Rows[(int)DgvRows.RX1_HD2]).ToString());
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.RX1_HD2], value);
                if (this.UcTrackingCals != null)
                {
                    this.UcTrackingCals.TrkCalsRx1Hd2_value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [RX2 HD2 value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [receive2 HD2 value]; otherwise, <c>false</c>.
        /// </value>
        public bool TrkCalsRx2Hd2_value
        {
            get
            {
                return bool.Parse(getValue(dgvRxResults.Rows[(int)DgvRows.RX2_HD2]).ToString());
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.RX2_HD2], value);
                if (this.UcTrackingCals != null)
                {
                    this.UcTrackingCals.TrkCalsRx2Hd2_value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [positive negative value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [positive negative value]; otherwise, <c>false</c>.
        /// </value>
        public bool TrkCalsHd2PosNeg_value
        {
            get
            {
                return bool.Parse(getValue(dgvRxResults.Rows[(int)DgvRows.HD2_POS_NEG]).ToString());
            }

            set
            {
                setValue(dgvRxResults.Rows[(int)DgvRows.HD2_POS_NEG], value);
                if (this.UcTrackingCals != null)
                {
                    this.UcTrackingCals.TrkCalsHd2PosNeg_value = value;
                }
            }
        }

        /// <summary>
        /// GUI Single NPValue
        /// </summary>
        /// <value>Test Number of Lanes</value>
        public byte NpValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the RX1 gain maximum.
        /// maximum value that the NUD control can have
        /// </summary>
        /// <value>
        /// The RX1 gain maximum.
        /// </value>
        public byte Rx1GainMax
        {
            get
            {
                return this._rx1GainMax;
            }
        }

        /// <summary>
        /// Gets the RX1 gain minimum.
        /// minimum value that the NUD control can have
        /// </summary>
        /// <value>
        /// The RX1 gain minimum.
        /// </value>
        public byte Rx1GainMin
        {
            get
            {
                return this._rx1GainMin;
            }
        }

        /// <summary>
        /// Gets the RX2 gain maximum.
        /// maximum value that the NUD control can have
        /// </summary>
        /// <value>
        /// The RX2 gain maximum.
        /// </value>
        public byte Rx2GainMax
        {
            get
            {
                return this._rx2GainMax;
            }
        }

        /// <summary>
        /// Gets the RX2 gain minimum.
        /// minimum value that the NUD control can have
        /// </summary>
        /// <value>
        /// The RX2 gain minimum.
        /// </value>
        public byte Rx2GainMin
        {
            get
            {
                return this._rx2GainMin;
            }
        }

        /// <summary>
        /// Gets or sets the frequency lo.
        /// </summary>
        /// <value>
        /// The frequency lo.
        /// </value>
        public double FreqLo { get; set; }

        /// <summary>
        /// Gets or sets the tracking cals.
        /// </summary>
        /// <value>
        /// The tracking cals.
        /// </value>
        public TrackingCals UcTrackingCals { get; set; }

        /// <summary>
        /// Gets or sets the initialize cals.
        /// </summary>
        /// <value>
        /// The initialize cals.
        /// </value>
        public InitCals UcInitCals { get; set; }

        /// <summary>
        /// Gets or sets the local receive lock.
        /// </summary>
        /// <value>
        /// The local receive lock.
        /// </value>
        public object localRxLock { get; set; }

        /// <summary>
        /// Gets or sets the sample count.
        /// </summary>
        /// <value>
        /// The sample count.
        /// </value>
        public int sampCount { get; set; }

        /// <summary>
        /// Occurs when [update rflo].
        /// </summary>
        public event Action<string> UpdateRFLO;

        /// <summary>
        /// Tals the update rflo.
        /// </summary>
        /// <param name="value">The value.</param>
        public void TalUpdateRFLO(string value)
        {
            // No subscriber means nothing is notified.
            if (this.UpdateRFLO != null)
            {
                this.UpdateRFLO(value);
            }
        }

        /// <summary>
        /// Set the text of a row
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <param name="value">The value.</param>
        private void setName(DataGridViewRow row, string value)
        {
            row.Cells[(int)DgvCols.NAME].Value = value;
            row.Cells[(int)DgvCols.NAME].ToolTipText = value;
        }

        /// <summary>
        /// Sets the value of a row
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <param name="value">The value.</param>
        private void setValue(DataGridViewRow row, bool value)
        {
            row.Cells[(int)DgvCols.VALUE].Value = value;
        }

        /// <summary>
        /// set value of a row
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <param name="value">The value.</param>
        private void setValue(DataGridViewRow row, string value)
        {
            row.Cells[(int)DgvCols.VALUE].Value = value;
        }

        /// <summary>
        /// Sets the value of a row.
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <param name="value">The value.</param>
        private void setValue(DataGridViewRow row, byte value)
        {
            row.Cells[(int)DgvCols.VALUE].Value = value;
        }

        /// <summary>
        /// Sets the value of a row
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <param name="value">The value.</param>
        private void setValue(DataGridViewRow row, double value)
        {
            row.Cells[(int)DgvCols.VALUE].Value = value;
        }

        /// <summary>
        /// get the value of a row
        /// </summary>
        /// <param name="row">The dgview row.</param>
        /// <returns>the row value</returns>
        private object getValue(DataGridViewRow row)
        {
            return row.Cells[(int)DgvCols.VALUE].Value;
        }

        /// <summary>
        /// Callback when user clicks on a cell.  Used for the number UpDown controlls
        /// and the buttons
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DgvRxResults_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Rows made read-only by RowEnable ignore clicks, so a disabled row never sends
            // anything to the chip.
            if (!IsRowEnabled(dgvRxResults.Rows[(int)e.RowIndex]))
            {
                return;
            }

            // see if we click on sample time
            if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.NO_SMPL))
            {
                // A click on these rows sends the value shown, whether or not it changed.
                // CellValueChanged sends it again when an edit commits.
                lock (this.localRxLock)
                {
                    // udpate sample count based on new time value
                    NewSampleTime();

                    // update the capture count
                    this.apiCalls.API_SetRxCaptures(RxCapture.Rx1DataMover, (uint)(sampCount * 2));
                    this.apiCalls.API_SetRxCaptures(RxCapture.Rx2DataMover, (uint)(sampCount * 2));
                }
            }

            // see if we click on RX1 gain
            if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX1_GAIN))
            {
                lock (this.localRxLock)
                {
                    // update the RX1 gain
                    this.apiCalls.API_SetRx1Gain((byte)RX1Gain_value);
                    TaliseVariables.Rx1Gain = (byte)RX1Gain_value;
                }
            }

            // see if we click on RX2 gain
            if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX2_GAIN))
            {
                lock (this.localRxLock)
                {
                    // update the RX2 gain
                    this.apiCalls.API_SetRx2Gain((byte)RX2Gain_value);
                    TaliseVariables.Rx2Gain = (byte)RX2Gain_value;
                }
            }

            // see if we click on RF LO frequency
            if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RFLO))
            {
                lock (this.localRxLock)
                {
                    SetRxPLLFrequency();
                }
            }
        }

        /// <summary>
        /// Callback when user clicks on a Check box.  Used for the trkCals
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DgvRxResults_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView CurrentGrid = (DataGridView)sender;

            // if we are clicked on one of the check boxes, commit imediatly.
            // we are clicked on on a dropdown box, commit the edit.
            if (((CurrentGrid.CurrentRow.Index == (int)DgvRows.RX1_QEC_TRK) ||
                 (CurrentGrid.CurrentRow.Index == (int)DgvRows.RX2_QEC_TRK) ||
                 (CurrentGrid.CurrentRow.Index == (int)DgvRows.RX1_HD2) ||
                 (CurrentGrid.CurrentRow.Index == (int)DgvRows.RX2_HD2) ||
                 (CurrentGrid.CurrentRow.Index == (int)DgvRows.HD2_POS_NEG)) ||
                 (CurrentGrid.CurrentRow.Index == (int)DgvRows.RX_TRIG))
            {
                if (CurrentGrid.IsCurrentCellDirty)
                {
                    // Committing at once makes check box and combo box changes raise
                    // CellValueChanged immediately, not only when the cell loses focus. Without
                    // this, tracking cals and the trigger would only be sent later.
                    CurrentGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        /// Helper function maps text from -> to indexes rxTriggerType
        /// needed for Talise programing
        /// </summary>
        /// <returns>RxTrigger.</returns>
        public RxTrigger ReceiveTriggerType()
        {
            string value = RxTrigger_value;

            RxTrigger index = RxTrigger.Immediate;
            // Any text not listed falls back to IMMEDIATE, and so does "ARM_ACK".
            switch (value)
            {
                case "IMMEDIATE":
                    index = RxTrigger.Immediate;
                    break;
                case "EXT_SMA":
                    index = RxTrigger.ExtSma;
                    break;
                case "TDD_SM_PULSE":
                    index = RxTrigger.TddStateMachinePulse;
                    break;
                case "ARM_ACK":
                    break;
            }

            return index;
        }

        /// <summary>
        /// Handles the CellContentClick event of the dgvRxResults control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DgvRxResults_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's check box cell raises no CurrentCellDirtyStateChanged: ending the edit here
            // commits the click, so CellValueChanged sends the tracking cal at once.
            if (dgvRxResults.CurrentCell is DataGridViewCheckBoxCell) dgvRxResults.EndEdit();
        }

        /// <summary>
        /// Callback when user changes a value in a cell.  Used for the Combo box control.
        /// and the checkboxes
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DgvRxResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Until the owner assigns localRxLock, every value change is ignored. This covers the
            // values written during construction and before the page is wired up.
            if (localRxLock == null)
            {
                return;
            }

            try
            {
                // see if we click on sample time
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.NO_SMPL))
                {
                    // The chip gets the new capture length for the committed sample time.
                    lock (this.localRxLock)
                    {
                        // udpate sample count based on new time value
                        NewSampleTime();

                        // update the capture count
                        this.apiCalls.API_SetRxCaptures(RxCapture.Rx1DataMover, (uint)(sampCount * 2));
                        this.apiCalls.API_SetRxCaptures(RxCapture.Rx2DataMover, (uint)(sampCount * 2));
                    }
                }

                // see if we click on RX1 gain
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX1_GAIN))
                {
                    lock (this.localRxLock)
                    {
                        // update the RX1 gain
                        this.apiCalls.API_SetRx1Gain((byte)RX1Gain_value);
                        TaliseVariables.Rx1Gain = (byte)RX1Gain_value;
                    }
                }

                // see if we click on RX2 gain
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX2_GAIN))
                {
                    lock (this.localRxLock)
                    {
                        // update the RX2 gain
                        this.apiCalls.API_SetRx2Gain((byte)RX2Gain_value);
                        TaliseVariables.Rx2Gain = (byte)RX2Gain_value;
                    }
                }

                // see if we click on RF LO frequency
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RFLO))
                {
                    lock (this.localRxLock)
                    {
                        SetRxPLLFrequency();
                    }
                }

                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX1_QEC_TRK))
                {
                    lock (this.localRxLock)
                    {
                        // The chip call runs under the lock; the TrackingCals control is updated
                        // afterwards.
                        this.apiCalls.API_Tracking(TrkCalsRx1QEC_value, TrackingCalMask.Rx1Qec);
                    }

                    this.UcTrackingCals.TrkCalsRx1QEC_value = this.TrkCalsRx1QEC_value;
                }

                // see if we click on RX2 QEC tracking
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX2_QEC_TRK))
                {
                    lock (this.localRxLock)
                    {
                        this.apiCalls.API_Tracking(TrkCalsRx2QEC_value, TrackingCalMask.Rx2Qec);
                    }

                    this.UcTrackingCals.TrkCalsRx2QEC_value = this.TrkCalsRx2QEC_value;
                }

                // see if we click on RX1 HD2 tracking
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX1_HD2))
                {
                    lock (this.localRxLock)
                    {
                        this.apiCalls.API_Tracking(TrkCalsRx1Hd2_value, TrackingCalMask.Rx1Hd2);
                    }

                    this.UcTrackingCals.TrkCalsRx1Hd2_value = this.TrkCalsRx1Hd2_value;
                }

                // see if we click on RX2 HD2 tracking
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX2_HD2))
                {
                    lock (this.localRxLock)
                    {
                        this.apiCalls.API_Tracking(TrkCalsRx2Hd2_value, TrackingCalMask.Rx2Hd2);
                    }

                    this.UcTrackingCals.TrkCalsRx2Hd2_value = this.TrkCalsRx2Hd2_value;
                }

                // see if we click on HD2 pos/neg select
                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.HD2_POS_NEG))
                {
                    lock (this.localRxLock)
                    {
                        // The radio is switched off for the HD2 pos/neg change and back on
                        // afterwards. If API_HD2PosNeg throws, API_RadioOn is skipped, so the
                        // radio stays off and the outer catch only logs the error.
                        this.apiCalls.API_RadioOff();   // takes the mutex so call directly
                        this.apiCalls.API_HD2PosNeg(TrkCalsHd2PosNeg_value);
                        this.apiCalls.API_RadioOn();
                    }

                    this.UcTrackingCals.TrkCalsHd2PosNeg_value = this.TrkCalsHd2PosNeg_value;
                }

                if ((e.ColumnIndex == (int)DgvCols.VALUE) && (e.RowIndex == (int)DgvRows.RX_TRIG))
                {
                    // The chosen trigger name is mapped to the enum and sent to the chip.
                    RxTrigger indx = this.ReceiveTriggerType();
                    this.apiCalls.API_SetRxTrigger(indx);
                }
            }
            catch (Exception err)
            {
                // Failures are only logged. The grid keeps the new value even when the chip call
                // did not succeed.
                this.apiCalls.API_LogGUIException(err);
            }          
        }

        /// <summary>
        /// Helper fucntion to programn new time value into control
        /// </summary>
        private void NewSampleTime()
        {
            double time = 0;
            try
            {
                try
                {
                    // Text being edited that cannot be converted falls back to the 0.1 ms minimum.
                    time = Convert.ToDouble(nudNsamples.EditedFormattedValue);
                }
                catch (Exception er)
                {
                    this.apiCalls.API_LogGUIException(er);
                    time = minSampleTime;
                }

                // If the committed value is over 20.1 ms, it is clamped and written back into the
                // cell.
                if (Convert.ToDouble(nudNsamples.Value) > maxSampleTime)
                {
                    time = maxSampleTime;
                    nudNsamples.Value = maxSampleTime;
                }
            }
            catch (Exception er)
            {
                // If anything in the clamp step fails, the minimum of 0.1 ms is used.
                this.apiCalls.API_LogGUIException(er);
                // fall back to the minimum in case the value is invalid
                nudNsamples.Value = minSampleTime;
                time = minSampleTime;
            }

            // Sample count is the sampling rate in MHz times 1000 times the time in ms. For
            // example, at 245.76 MHz and 5 ms this gives 245.76 * 1000 * 5 = 1,228,800 samples.
            // The cast to int truncates any fractional sample.
            sampCount = (int)(TaliseVariables.RxSamplingRate * 1000 * time);
        }

        /// <summary>
        /// Suppresses data errors of the grid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewDataErrorEventArgs"/> instance containing the event data.</param>
        private void dgvRxResults_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Events the enable.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void Events_enable(bool enable)
        {
            if (enable)
            {
                // Each enable adds another subscription, so this must only run after a matching
                // disable. Otherwise every grid change is handled, and sent to the chip, more than
                // once.
                this.dgvRxResults.CellClick += new DataGridViewCellEventHandler(this.DgvRxResults_CellClick);
                this.dgvRxResults.CellValueChanged += new DataGridViewCellEventHandler(this.DgvRxResults_CellValueChanged);
                this.dgvRxResults.CurrentCellDirtyStateChanged += new EventHandler(this.DgvRxResults_CurrentCellDirtyStateChanged);
            }
            else
            {
                // Removing with a new delegate of the same method still detaches the existing one.
                // Removing a handler that is not attached does nothing.
                this.dgvRxResults.CellClick -= new DataGridViewCellEventHandler(this.DgvRxResults_CellClick);
                this.dgvRxResults.CellValueChanged -= new DataGridViewCellEventHandler(this.DgvRxResults_CellValueChanged);
                this.dgvRxResults.CurrentCellDirtyStateChanged -= new EventHandler(this.DgvRxResults_CurrentCellDirtyStateChanged);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvRxResults = new System.Windows.Forms.DataGridView();
            this.item = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRxResults)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRxResults
            // 
            this.dgvRxResults.AllowUserToAddRows = false;
            this.dgvRxResults.AllowUserToDeleteRows = false;
            this.dgvRxResults.AllowUserToResizeRows = false;
            this.dgvRxResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRxResults.ColumnHeadersVisible = false;
            this.dgvRxResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.item,
            this.Value});
            this.dgvRxResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRxResults.Location = new System.Drawing.Point(0, 0);
            this.dgvRxResults.MultiSelect = false;
            this.dgvRxResults.Name = "dgvRxResults";
            this.dgvRxResults.RowHeadersVisible = false;
            this.dgvRxResults.RowTemplate.Height = 24;
            this.dgvRxResults.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvRxResults.ShowCellToolTips = false;
            this.dgvRxResults.Size = new System.Drawing.Size(199, 349);
            this.dgvRxResults.TabIndex = 0;
            this.dgvRxResults.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRxResults_CellClick);
            this.dgvRxResults.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRxResults_CellContentClick);
            this.dgvRxResults.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRxResults_CellValueChanged);
            this.dgvRxResults.CurrentCellDirtyStateChanged += new System.EventHandler(this.DgvRxResults_CurrentCellDirtyStateChanged);
            this.dgvRxResults.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvRxResults_DataError);
            // 
            // item
            // 
            this.item.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.item.HeaderText = "item";
            this.item.MinimumWidth = 50;
            this.item.Name = "item";
            // 
            // Value
            // 
            this.Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.Width = 5;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // DataRxResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.dgvRxResults);
            this.Name = "DataRxResults";
            this.Size = new System.Drawing.Size(199, 349);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRxResults)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
