/*
 * Shows the transmit settings in a two-column grid and sends the user's edits to the chip through
 * Api. UpdateCtrl fills the grid from the shared Variables, the Config view and the chip while the
 * grid handlers are unhooked, so those writes are not sent back. The value-changed and click
 * handlers act only after the view has given LocalTxLock, and they run each chip call under that
 * lock. Controls_enable makes rows editable from the channel text and from whether UcTrackingCals
 * is attached; loFromCode keeps LO values written by code from being programmed again.
 */
namespace Telritix.Views
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DataGridViewNumericUpDownElements;
    using Telritix.Generic;
    using Api = TaliseApiCommands.Api;
    using FpgaTalise = DorreRex.FpgaTalise;
    using Talise = DorreRex.Talise;

    /// <summary>
    /// The settings grid of the Transmit Data view: the Tx counterpart of DataRxResults. Column 0
    /// holds the names, column 1 the values; a row is enabled when its value cell is editable.
    /// </summary>
    public class DataTxResults : UserControl
    {
        /// <summary>
        /// Both are shared singletons, so attenuation and LO values written here are what other
        /// views read.
        /// </summary>
        private readonly Variables TaliseVariables = Variables.Instance;
        private readonly Api apiCalls = Api.Instance;
        private DataGridView dgvTxResults = new DataGridView();
        /// <summary>
        /// Cells whose values the properties read are kept as fields; the check box and Run button
        /// cells are created in the constructor and reached by row index.
        /// </summary>
        private DataGridViewComboBoxCell cmbTxTrigger = new DataGridViewComboBoxCell();
        private DataGridViewNumericUpDownCell nudTx1Atten = new DataGridViewNumericUpDownCell();
        private DataGridViewNumericUpDownCell nudTx2Atten = new DataGridViewNumericUpDownCell();
        private DataGridViewNumericUpDownCell nudRFLO = new DataGridViewNumericUpDownCell();
        private DataGridViewDisableButtonCell btTxInitCal = new DataGridViewDisableButtonCell();

        /// <summary>
        /// True while RFLOHz_value / RFLOMhz_value write the LO cell from code: that value is
        /// already on the chip, so it is neither programmed again nor announced through UpdateRFLO
        /// (the Rx grid and this one announce to each other through the main window).
        /// </summary>
        private bool loFromCode = false;

        /// <summary>
        /// Each member's value is its grid row index, so this order must match the names array and
        /// the per-row cell setup.
        /// </summary>
        private enum DgvRows
        {
            TX_CHL, FS_MHZ, TX_TRIG, TX1_ATTEN, TX2_ATTEN, RFLO, TX1_LOL_TRK, TX2_LOL_TRK,
            TX1_QEC_TRK, TX2_QEC_TRK, TX1_ROUTE_ORX1, TX2_ROUTE_ORX1, TX1_EXT_LO, TX2_EXT_LO, TX_INIT_CALS,
        }

        public DataTxResults()
        {
            // Fifteen names, one for each DgvRows member and in the same order; RowCount is taken
            // from this length.
            string[] names = { "TxChannel", "Fs(MHz)", "TxTrigger", "Tx1 Attenuation(dB)", "Tx2 Attenuation(dB)",
                "RF LO Frequency(MHz)", "Tx1 LOL Tracking", "Tx2 LOL Tracking", "Tx1 QEC Tracking", "Tx2 QEC Tracking",
                "Tx1 Route to ORx1", "Tx2 Route to ORx1", "Tx1 Init Ext LOL", "Tx2 Init Ext LOL", "Tx Init Cals" };
            dgvTxResults.AllowUserToAddRows = false;
            dgvTxResults.AllowUserToDeleteRows = false;
            dgvTxResults.AllowUserToResizeRows = false;
            dgvTxResults.ColumnHeadersVisible = false;
            dgvTxResults.RowHeadersVisible = false;
            dgvTxResults.MultiSelect = false;
            dgvTxResults.Dock = DockStyle.Fill;
            // The template height is set before RowCount so that the created rows get it.
            dgvTxResults.RowTemplate.Height = 20;
            dgvTxResults.ColumnCount = 2;
            dgvTxResults.RowCount = names.Length;
            dgvTxResults.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvTxResults.Columns[0].ReadOnly = true;
            dgvTxResults.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // An empty DataError handler keeps the grid from showing its default error dialog for
            // a value a cell cannot take.
            dgvTxResults.DataError += (s, e) => { };
            dgvTxResults.CellContentClick += (s, e) => { if (dgvTxResults.CurrentCell is DataGridViewCheckBoxCell) dgvTxResults.EndEdit(); };   // Mono's check box raises no dirty state change
            for (int i = 0; i < names.Length; i++)
            {
                dgvTxResults[0, i].Value = names[i];
            }

            // These texts must match the case labels in TransmitTriggerType, which turns the
            // selection into the FPGA trigger.
            cmbTxTrigger.Items.AddRange("IMMEDIATE", "EXT_SMA", "TDD_SM_PULSE");
            cmbTxTrigger.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            cmbTxTrigger.Value = "IMMEDIATE";
            // The attenuation steps are 0.05 dB; RF LO in MHz with 1 Hz resolution, as on the Rx grid.
            foreach (DataGridViewNumericUpDownCell nud in new[] { nudTx1Atten, nudTx2Atten })
            {
                nud.DecimalPlaces = 2;
                nud.Minimum = 0;
                // 0 to 41.95 dB in 0.05 dB steps.
                nud.Maximum = 41.95m;
                nud.Increment = 0.05m;
                nud.Value = 0m;
            }
            nudRFLO.DecimalPlaces = 6;
            // 0.046875 MHz to 6000 MHz, starting at 1800 MHz; the arrows step 1 MHz.
            nudRFLO.Maximum = 6000;
            nudRFLO.Minimum = 0.046875m;
            nudRFLO.Increment = 1.0m;
            nudRFLO.Value = 1800m;
            // The init cal row only shows a state; its button is disabled here and by
            // TxInitCals_enable.
            btTxInitCal.Value = "Stopped";
            btTxInitCal.Enabled = false;
            dgvTxResults[1, (int)DgvRows.TX_TRIG] = cmbTxTrigger;
            dgvTxResults[1, (int)DgvRows.TX1_ATTEN] = nudTx1Atten;
            dgvTxResults[1, (int)DgvRows.TX2_ATTEN] = nudTx2Atten;
            dgvTxResults[1, (int)DgvRows.RFLO] = nudRFLO;
            // This loop relies on the six rows from TX1_LOL_TRK to TX2_ROUTE_ORX1 being
            // consecutive; each gets an unchecked, centred check box.
            for (DgvRows r = DgvRows.TX1_LOL_TRK; r <= DgvRows.TX2_ROUTE_ORX1; r++)
            {
                dgvTxResults[1, (int)r] = new DataGridViewCheckBoxCell { Value = false };
                dgvTxResults[1, (int)r].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
            // Plain button cells; DgvTxResults_CellClick runs the external LO leakage init when
            // one of them is clicked in an enabled row.
            dgvTxResults[1, (int)DgvRows.TX1_EXT_LO] = new DataGridViewButtonCell { Value = "Run" };
            dgvTxResults[1, (int)DgvRows.TX2_EXT_LO] = new DataGridViewButtonCell { Value = "Run" };
            dgvTxResults[1, (int)DgvRows.TX_INIT_CALS] = btTxInitCal;
            // The text has no spaces, and Controls_enable tests it with Contains("1") and
            // Contains("2").
            TxChanl_value = "1&2";
            Fs_Mhz_value = 0;
            // Channel, Fs and Init Cals are display-only rows.
            RowEnable(DgvRows.TX_CHL, false);
            RowEnable(DgvRows.FS_MHZ, false);
            RowEnable(DgvRows.TX_INIT_CALS, false);

            this.AutoSize = true;
            this.Controls.Add(dgvTxResults);
            this.Size = new Size(186, 315);
            // The handlers are hooked last, so none of the constructor's own cell writes reaches
            // them.
            Events_enable(true);
        }

        /// <summary>
        /// Reads the current settings: channels, rate and LO from the shared variables, Np from the
        /// Config view, tracking cals and attenuations from the chip.
        /// </summary>
        public void UpdateCtrl()
        {
            // Unhooked while the grid is filled, because these values come from the shared
            // variables and the chip and must not be written back.
            Events_enable(false);
            // Txch 1 gives "1", 2 gives "2", and any other value gives "1&2".
            TxChanl_value = TaliseVariables.Txch == 1 ? "1" : (TaliseVariables.Txch == 2 ? "2" : "1&2");
            // Controls_enable reads TxChanl_value, so the channel text is set first.
            Controls_enable();
            Fs_Mhz_value = TaliseVariables.TxSamplingRate;
            RFLOMhz_value = TaliseVariables.TxloFreq;
            // If no Config view is found, NpValue keeps its previous value.
            ConfigPages configPage1 = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            if (configPage1 != null)
            {
                this.NpValue = configPage1.ucJesdConfig1.NpValue;
            }
            // Each check box is set from one bit of the tracking cal mask; for example, a mask
            // holding only the Tx1Lol bit checks Tx1 LOL and clears the other three.
            uint mask = apiCalls.API_GetTrackingCals();
            TrkCalsTx1LOL_value = (mask & (uint)Talise.TrackingCalMask.Tx1Lol) != 0;
            TrkCalsTx2LOL_value = (mask & (uint)Talise.TrackingCalMask.Tx2Lol) != 0;
            TrkCalsTx1QEC_value = (mask & (uint)Talise.TrackingCalMask.Tx1Qec) != 0;
            TrkCalsTx2QEC_value = (mask & (uint)Talise.TrackingCalMask.Tx2Qec) != 0;
            // The chained assignment stores the chip's attenuation in both the shared variables
            // and the grid.
            TX1Atten_value = TaliseVariables.Tx1Attenuation = apiCalls.API_GetTx1Attenuation();
            TX2Atten_value = TaliseVariables.Tx2Attenuation = apiCalls.API_GetTx2Attenuation();
            Events_enable(true);
        }

        /// <summary>
        /// Enables the editable rows; the per-channel rows only for the channels in use, the
        /// calibration rows only when the Config view's tracking cals are attached.
        /// </summary>
        private void Controls_enable()
        {
            // "1&2" makes both tx1 and tx2 true; the calibration rows also need UcTrackingCals to
            // be attached.
            bool tx1 = TxChanl_value.Contains("1"), tx2 = TxChanl_value.Contains("2"), cals = UcTrackingCals != null;
            RowEnable(DgvRows.TX_TRIG, true);
            RowEnable(DgvRows.RFLO, true);
            RowEnable(DgvRows.TX1_ATTEN, tx1);
            RowEnable(DgvRows.TX2_ATTEN, tx2);
            // One chained assignment sets all four Tx1 calibration rows; the next line does the
            // same for Tx2.
            TrkCalsTx1LOL_enable = TrkCalsTx1QEC_enable = TrkCalsTx1RouteOrx1_enable = TrkCalsTx1InitExtLO_enable = tx1 && cals;
            TrkCalsTx2LOL_enable = TrkCalsTx2QEC_enable = TrkCalsTx2RouteOrx1_enable = TrkCalsTx2InitExtLO_enable = tx2 && cals;
        }

        public string TxChanl_value
        {
            // A channel cell with no value reads as "1&2".
            get => dgvTxResults[1, (int)DgvRows.TX_CHL].Value?.ToString() ?? "1&2";
            set => dgvTxResults[1, (int)DgvRows.TX_CHL].Value = value;
        }

        public double Fs_Mhz_value
        {
            get => Convert.ToDouble(dgvTxResults[1, (int)DgvRows.FS_MHZ].Value);
            set => dgvTxResults[1, (int)DgvRows.FS_MHZ].Value = value;
        }

        public string TxTrigger_value
        {
            get => cmbTxTrigger.Value.ToString();
            set => cmbTxTrigger.Value = value;
        }

        public double TX1Atten_value
        {
            // The displayed text is parsed, so a number still being typed in the cell counts.
            get => double.Parse(nudTx1Atten.EditedFormattedValue.ToString());
            set => nudTx1Atten.Value = value;
        }

        public double TX2Atten_value
        {
            get => double.Parse(nudTx2Atten.EditedFormattedValue.ToString());
            set => nudTx2Atten.Value = value;
        }

        public double RFLOMhz_value
        {
            get => double.Parse(nudRFLO.EditedFormattedValue.ToString());
            set
            {
                // The flag is up only while this write runs, and DgvTxResults_CellValueChanged
                // checks it before programming the LO.
                loFromCode = true;
                nudRFLO.Value = value;
                loFromCode = false;
            }
        }

        public double RFLOHz_value
        {
            // MHz times 1e6; for example, 1800 MHz gives 1.8e9 Hz.
            get => RFLOMhz_value * 1E6;
            set => RFLOMhz_value = value / 1E6;
        }

        /// <summary>
        /// Convert.ToBoolean reads an empty cell value as false.
        /// </summary>
        public bool TrkCalsTx1LOL_value { get => Flag(DgvRows.TX1_LOL_TRK); set => SetFlag(DgvRows.TX1_LOL_TRK, value); }
        public bool TrkCalsTx2LOL_value { get => Flag(DgvRows.TX2_LOL_TRK); set => SetFlag(DgvRows.TX2_LOL_TRK, value); }
        public bool TrkCalsTx1QEC_value { get => Flag(DgvRows.TX1_QEC_TRK); set => SetFlag(DgvRows.TX1_QEC_TRK, value); }
        public bool TrkCalsTx2QEC_value { get => Flag(DgvRows.TX2_QEC_TRK); set => SetFlag(DgvRows.TX2_QEC_TRK, value); }
        public bool Tx1RouteOrx1_value { get => Flag(DgvRows.TX1_ROUTE_ORX1); set => SetFlag(DgvRows.TX1_ROUTE_ORX1, value); }
        public bool Tx2RouteOrx1_value { get => Flag(DgvRows.TX2_ROUTE_ORX1); set => SetFlag(DgvRows.TX2_ROUTE_ORX1, value); }

        public bool TrkCalsTx1LOL_enable { get => IsRowEnabled(DgvRows.TX1_LOL_TRK); set => RowEnable(DgvRows.TX1_LOL_TRK, value); }
        public bool TrkCalsTx2LOL_enable { get => IsRowEnabled(DgvRows.TX2_LOL_TRK); set => RowEnable(DgvRows.TX2_LOL_TRK, value); }
        public bool TrkCalsTx1QEC_enable { get => IsRowEnabled(DgvRows.TX1_QEC_TRK); set => RowEnable(DgvRows.TX1_QEC_TRK, value); }
        public bool TrkCalsTx2QEC_enable { get => IsRowEnabled(DgvRows.TX2_QEC_TRK); set => RowEnable(DgvRows.TX2_QEC_TRK, value); }
        public bool TrkCalsTx1RouteOrx1_enable { get => IsRowEnabled(DgvRows.TX1_ROUTE_ORX1); set => RowEnable(DgvRows.TX1_ROUTE_ORX1, value); }
        public bool TrkCalsTx2RouteOrx1_enable { get => IsRowEnabled(DgvRows.TX2_ROUTE_ORX1); set => RowEnable(DgvRows.TX2_ROUTE_ORX1, value); }
        public bool TrkCalsTx1InitExtLO_enable { get => IsRowEnabled(DgvRows.TX1_EXT_LO); set => RowEnable(DgvRows.TX1_EXT_LO, value); }
        public bool TrkCalsTx2InitExtLO_enable { get => IsRowEnabled(DgvRows.TX2_EXT_LO); set => RowEnable(DgvRows.TX2_EXT_LO, value); }

        /// <summary>
        /// As on the Rx grid, the init cal button stays disabled; the value only greys the row.
        /// </summary>
        public bool TxInitCals_enable
        {
            get => IsRowEnabled(DgvRows.TX_INIT_CALS);
            set
            {
                // The button is forced off each time; only the row colour and read-only state
                // follow the value.
                btTxInitCal.Enabled = false;
                RowEnable(DgvRows.TX_INIT_CALS, value);
            }
        }

        /// <summary>
        /// JESD Np of the Config view (12 or 16 bits per sample).
        /// </summary>
        public byte NpValue { get; set; }

        public TrackingCals UcTrackingCals { get; set; }

        public InitCals UcInitCals { get; set; }

        /// <summary>
        /// The view's txLock. Until it is set, value changes are not sent to the chip.
        /// </summary>
        public object LocalTxLock { get; set; }

        /// <summary>
        /// Raised with the new RF LO in MHz (as text) after the user has set it on the chip.
        /// </summary>
        public event Action<string> UpdateRFLO;

        /// <summary>
        /// The ORx1 routing check boxes as the mask API_InternalOrxRouting takes: bit 0 Tx1, bit 1 Tx2.
        /// </summary>
        public byte ReadCheckBoxBitMask()
        {
            // Both boxes checked gives 3; only Tx2 checked gives 2.
            return (byte)((Tx1RouteOrx1_value ? 1 : 0) | (Tx2RouteOrx1_value ? 2 : 0));
        }

        /// <summary>
        /// Maps the trigger text to the FPGA trigger; any other text gives Immediate.
        /// </summary>
        public FpgaTalise.TxTrigger TransmitTriggerType()
        {
            switch (TxTrigger_value)
            {
                case "EXT_SMA":
                    return FpgaTalise.TxTrigger.ExtSma;
                case "TDD_SM_PULSE":
                    return FpgaTalise.TxTrigger.TddStateMachinePulse;
                default:
                    return FpgaTalise.TxTrigger.Immediate;
            }
        }

        private bool Flag(DgvRows row) => Convert.ToBoolean(dgvTxResults[1, (int)row].Value);

        private void SetFlag(DgvRows row, bool value) => dgvTxResults[1, (int)row].Value = value;

        /// <summary>
        /// A row counts as enabled when its value cell is not read-only.
        /// </summary>
        private bool IsRowEnabled(DgvRows row) => !dgvTxResults[1, (int)row].ReadOnly;

        /// <summary>
        /// Both cells are greyed or whitened, and clearing the selection and the current cell
        /// leaves no row highlighted after the change.
        /// </summary>
        private void RowEnable(DgvRows row, bool enable)
        {
            dgvTxResults[0, (int)row].Style.BackColor = enable ? Color.White : Color.LightGray;
            dgvTxResults[1, (int)row].Style.BackColor = enable ? Color.White : Color.LightGray;
            dgvTxResults[1, (int)row].ReadOnly = !enable;
            dgvTxResults.ClearSelection();
            dgvTxResults.CurrentCell = null;
        }

        /// <summary>
        /// Removing first means each handler is attached at most once, even when this is called
        /// with true twice.
        /// </summary>
        private void Events_enable(bool enable)
        {
            dgvTxResults.CellValueChanged -= DgvTxResults_CellValueChanged;
            dgvTxResults.CellClick -= DgvTxResults_CellClick;
            dgvTxResults.CurrentCellDirtyStateChanged -= DgvTxResults_CurrentCellDirtyStateChanged;
            if (enable)
            {
                dgvTxResults.CellValueChanged += DgvTxResults_CellValueChanged;
                dgvTxResults.CellClick += DgvTxResults_CellClick;
                dgvTxResults.CurrentCellDirtyStateChanged += DgvTxResults_CurrentCellDirtyStateChanged;
            }
        }

        /// <summary>
        /// Check boxes and the trigger combo commit at once, so their change reaches the chip.
        /// </summary>
        private void DgvTxResults_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Numeric cells are left out so typing does not commit on every keystroke; those
            // commit when editing ends.
            if (dgvTxResults.IsCurrentCellDirty && !(dgvTxResults.CurrentCell is DataGridViewNumericUpDownCell))
            {
                dgvTxResults.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The external LO leakage init buttons.
        /// </summary>
        private void DgvTxResults_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks go through only with a lock, in the value column, below the header and in an
            // enabled row; any other row passes this check and does nothing inside the lock.
            if (LocalTxLock == null || e.ColumnIndex != 1 || e.RowIndex < 0 || !IsRowEnabled((DgvRows)e.RowIndex))
            {
                return;
            }
            try
            {
                lock (LocalTxLock)
                {
                    if (e.RowIndex == (int)DgvRows.TX1_EXT_LO)
                    {
                        apiCalls.API_InitTx1ExternalLoLeakage();
                    }
                    else if (e.RowIndex == (int)DgvRows.TX2_EXT_LO)
                    {
                        apiCalls.API_InitTx2ExternalLoLeakage();
                    }
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        /// <summary>
        /// Sends a changed value to the chip under the view's lock; failures are only logged.
        /// </summary>
        private void DgvTxResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // There is no enabled-row check here, because read-only cells cannot be edited by the
            // user.
            if (LocalTxLock == null || e.ColumnIndex != 1 || e.RowIndex < 0)
            {
                return;
            }
            try
            {
                // Chip calls take the view's lock, so they are serialized with other code that
                // holds the same lock object.
                lock (LocalTxLock)
                {
                    switch ((DgvRows)e.RowIndex)
                    {
                        case DgvRows.TX_TRIG:
                            apiCalls.API_SetTxTrigger(TransmitTriggerType());
                            break;
                        case DgvRows.TX1_ATTEN:
                            // The chip is set first and the shared variable only after; if the
                            // call throws, the variable keeps its old value.
                            apiCalls.API_SetTx1Attenuation(TX1Atten_value);
                            TaliseVariables.Tx1Attenuation = TX1Atten_value;
                            break;
                        case DgvRows.TX2_ATTEN:
                            apiCalls.API_SetTx2Attenuation(TX2Atten_value);
                            TaliseVariables.Tx2Attenuation = TX2Atten_value;
                            break;
                        case DgvRows.RFLO:
                            // A write by RFLOMhz_value is ignored here: it is not programmed and
                            // not announced.
                            if (!loFromCode)
                            {
                                // Rounding rather than truncating keeps a value like
                                // 1799999999.9999998 at 1800000000 Hz.
                                ulong hz = (ulong)Math.Round(RFLOHz_value);
                                // The loop filter is set for the new frequency before the PLL is
                                // tuned to it.
                                apiCalls.API_SetRfPllLoopFilter(hz);
                                apiCalls.API_SetRFPLLFrequencyHelper(Talise.PllName.RfPll, hz, true, true);
                                TaliseVariables.TxloFreq = RFLOMhz_value;
                                // The event carries the cell's displayed text, that is, MHz with
                                // six decimals.
                                UpdateRFLO?.Invoke(nudRFLO.EditedFormattedValue.ToString());
                            }
                            break;
                        case DgvRows.TX1_LOL_TRK:
                            // Each LOL or QEC row turns one tracking cal bit on or off, according
                            // to its check box.
                            apiCalls.API_Tracking(TrkCalsTx1LOL_value, Talise.TrackingCalMask.Tx1Lol);
                            break;
                        case DgvRows.TX2_LOL_TRK:
                            apiCalls.API_Tracking(TrkCalsTx2LOL_value, Talise.TrackingCalMask.Tx2Lol);
                            break;
                        case DgvRows.TX1_QEC_TRK:
                            apiCalls.API_Tracking(TrkCalsTx1QEC_value, Talise.TrackingCalMask.Tx1Qec);
                            break;
                        case DgvRows.TX2_QEC_TRK:
                            apiCalls.API_Tracking(TrkCalsTx2QEC_value, Talise.TrackingCalMask.Tx2Qec);
                            break;
                        // Both route rows send the whole two-bit mask, so the other row's setting
                        // is kept.
                        case DgvRows.TX1_ROUTE_ORX1:
                        case DgvRows.TX2_ROUTE_ORX1:
                            apiCalls.API_InternalOrxRouting(ReadCheckBoxBitMask());
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the grid keeps showing the edited
                // value.
                apiCalls.API_LogGUIException(ex);
            }
        }
    }
}
