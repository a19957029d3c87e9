namespace Telritix.Views
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using GeneratorParameters = DotNETRoutines.SigGen.GeneratorParameters;

    /// <summary>
    /// The tone table of the Transmit Data view: up to two tones per Tx channel (the number that
    /// DataTxPages.GenerateSignal sums), each with frequency in MHz (offset from the LO, within
    /// ±Fs/2), amplitude in dBFS and phase in degrees. The tables are pushed into the view's
    /// generator parameters through its createGen / updateGen / updateCount calls.
    /// </summary>
    public class ToneParameters : Form
    {
        private enum ToneCols { NAME, ENABLE, FREQ_MHZ, AMP_DBFS, PHASE_DEG }

        private readonly DataTxPages dataTxPages;
        private readonly DataGridView dataGridTones;
        private readonly DataGridView dataGridTonesTx2;
        private readonly TextBox txtFsamp = new TextBox { ReadOnly = true, Width = 100 };
        private readonly ToolStripButton toolStripBtnSaveViewSettings = new ToolStripButton("Submit") { ToolTipText = "Use these tones" };

        public ToneParameters(DataTxPages dataTxPages)
        {
            this.dataTxPages = dataTxPages;
            this.Text = "Tone Parameters";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(480, 330);

            dataGridTones = NewToneGrid("Tx1 Tones", 60);
            dataGridTonesTx2 = NewToneGrid("Tx2 Tones", 190);
            dataGridTones.CellValueChanged += DataGridTones_CellValueChanged;
            dataGridTonesTx2.CellValueChanged += DataGridTonesTx2_CellValueChanged;

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(toolStripBtnSaveViewSettings);
            toolStripBtnSaveViewSettings.Click += (s, e) =>
            {
                DataGridTones_CellValueChanged(null, null);
                DataGridTonesTx2_CellValueChanged(null, null);
                dataTxPages.SubmitClicked = true;
                dataTxPages.toneParameterHelper();
                this.Close();
            };
            this.Controls.Add(new Label { Text = "Fs (MHz)", Location = new Point(10, 33), AutoSize = true });
            txtFsamp.Location = new Point(80, 30);
            this.Controls.Add(txtFsamp);
            this.Controls.Add(toolStrip);
        }

        private DataGridView NewToneGrid(string title, int top)
        {
            DataGridView grid = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                Dock = DockStyle.Fill,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Tone", ReadOnly = true });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Enable" });
            foreach (string header in new[] { "Frequency(MHz)", "Amplitude(dBFS)", "Phase(deg)" })
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, ValueType = typeof(double) });
            }
            grid.Rows.Add("Tone 1", true, 10.0, -6.0, 0.0);
            grid.Rows.Add("Tone 2", false, 20.0, -12.0, 0.0);
            // Check boxes commit at once; text that is not a number stays in the cell until corrected,
            // and an emptied cell counts as 0.
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.CurrentCell is DataGridViewCheckBoxCell)
                {
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            grid.CellContentClick += (s, e) => { if (grid.CurrentCell is DataGridViewCheckBoxCell) grid.EndEdit(); };   // Mono's check box raises no dirty state change
            grid.DataError += (s, e) => { };
            grid.DefaultCellStyle.DataSourceNullValue = 0.0;
            GroupBox box = new GroupBox { Text = title, Location = new Point(10, top), Size = new Size(460, 120) };
            box.Controls.Add(grid);
            this.Controls.Add(box);
            return grid;
        }

        /// <summary>
        /// The enabled tones of a table as { Hz, dBFS, degrees }.
        /// </summary>
        private static double[][] EnabledTones(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>()
                .Where(r => Convert.ToBoolean(r.Cells[(int)ToneCols.ENABLE].Value))
                .Select(r => new[]
                {
                    Convert.ToDouble(r.Cells[(int)ToneCols.FREQ_MHZ].Value) * 1e6,
                    Convert.ToDouble(r.Cells[(int)ToneCols.AMP_DBFS].Value),
                    Convert.ToDouble(r.Cells[(int)ToneCols.PHASE_DEG].Value),
                }).ToArray();
        }

        /// <summary>
        /// Pushes the Tx1 table into the view's Tx1 generator parameters.
        /// </summary>
        public void DataGridTones_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            double[][] tones = EnabledTones(dataGridTones);
            dataTxPages.createGen(tones.Length);
            for (int i = 0; i < tones.Length; i++)
            {
                dataTxPages.updateGen(i, tones[i][0], tones[i][1], tones[i][2]);
            }
            dataTxPages.updateCount(tones.Length);
        }

        /// <summary>
        /// Pushes the Tx2 table into the view's Tx2 generator parameters.
        /// </summary>
        public void DataGridTonesTx2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            double[][] tones = EnabledTones(dataGridTonesTx2);
            dataTxPages.createGen2(tones.Length);
            for (int i = 0; i < tones.Length; i++)
            {
                dataTxPages.updateGen2(i, tones[i][0], tones[i][1], tones[i][2]);
            }
            dataTxPages.updateTx2Count(tones.Length);
        }

        /// <summary>
        /// Checks the generator parameters of the selected channels (bit 0 Tx1, bit 1 Tx2): at least
        /// one tone, each within ±Fs/2, and their amplitudes summing to no more than full scale.
        /// In file mode there are no tones to check. Returns false, with a message, when a channel
        /// is not ready.
        /// </summary>
        public bool ReadParam(byte txchannel, GeneratorParameters[] gen, GeneratorParameters[] genTx2, bool toneGeneration)
        {
            if (!toneGeneration)
            {
                return true;
            }
            double nyquistHz = dataTxPages.getTxSamplingRate() * 1e6 / 2;
            return ((txchannel & 1) == 0 || TonesReady("Tx1", gen, nyquistHz))
                && ((txchannel & 2) == 0 || TonesReady("Tx2", genTx2, nyquistHz));
        }

        private static bool TonesReady(string tx, GeneratorParameters[] tones, double nyquistHz)
        {
            string error = null;
            if (tones == null || tones.Length == 0)
            {
                error = "no tone is enabled.";
            }
            else if (tones.Any(t => Math.Abs(t.freq) > nyquistHz))
            {
                error = "a tone frequency is beyond ±Fs/2.";
            }
            else if (tones.Sum(t => Math.Pow(10, t.fund_db / 20)) > 1)
            {
                error = "the tone amplitudes add up to more than full scale (0 dBFS).";
            }
            if (error != null)
            {
                MessageBox.Show(tx + ": " + error, "Tone Parameters", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return error == null;
        }

        /// <summary>
        /// Enables the Tx1 table when Tx1 is in use and shows its frequency range for the rate in
        /// MHz. Returns whether every enabled tone lies within that range.
        /// </summary>
        public bool UpdateGridView(bool tx1Enable, double txSamplingRate)
        {
            return UpdateGrid(dataGridTones, tx1Enable, txSamplingRate);
        }

        /// <summary>
        /// UpdateGridView for the Tx2 table.
        /// </summary>
        public bool UpdateGridTx2View(bool tx2Enable, double txSamplingRate)
        {
            return UpdateGrid(dataGridTonesTx2, tx2Enable, txSamplingRate);
        }

        private static bool UpdateGrid(DataGridView grid, bool enable, double txSamplingRate)
        {
            grid.Enabled = enable;
            grid.DefaultCellStyle.BackColor = enable ? Color.White : Color.LightGray;
            grid.Columns[(int)ToneCols.FREQ_MHZ].HeaderText = "Frequency(MHz), ±" + (txSamplingRate / 2);
            return EnabledTones(grid).All(t => Math.Abs(t[0]) <= txSamplingRate * 1e6 / 2);
        }

        public void SetToolStripBtnSaveViewSettings(bool enable)
        {
            toolStripBtnSaveViewSettings.Enabled = enable;
        }

        /// <summary>
        /// Shows the Tx sample rate in MHz.
        /// </summary>
        public void UpdateTxtFsamp(string fsamp)
        {
            txtFsamp.Text = fsamp;
        }
    }
}
