using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using TaliseApiCommands;
using System.Text;
using System.Reflection;
using System.Data;
using System.Linq;
using DorreRex;

namespace Telritix.Views
{
    /// <summary>
    /// TDD/FDD user control.
    /// </summary>
    [Export(typeof(ITransceiverInterface))]
    public partial class TDDSwitching : UserControl, ITransceiverInterface, IViewsInterface
    {
        #region Private members
        /// <summary>
        /// Text for 'Enable' button.
        ///</summary>
        private const String BTN_ENABLE_TEXT = "SetUp TDD Timings";
        /// <summary>
        /// Text for 'Disable' button.
        /// </summary>
        private const String BTN_DISABLE_TEXT = "Disable TDD";
        /// <summary>
        /// Reference to close delegate.
        /// </summary>
        private ClosingView m_closingDelegate = null;
        /// <summary>
        /// Reference to ViewsMEF Handler.
        /// </summary>
        private ViewsMEFHandler m_views = null;
        
        private const string FOREVER = "Forever";
        /// <summary>
        /// Shared settings. This view reads Txch, Obsch, TxSamplingRate, DeviceClock_KHz and
        /// TxDataProgrammed from it and writes TddEnabled.
        /// </summary>
        Telritix.Generic.Variables TaliseVariables = Telritix.Generic.Variables.Instance;

        Api apiCalls = Api.Instance;

        /// <summary>
        /// Filled from the grid only by CopyInitSettingsToClassStructure, which runs from
        /// btnEnable_Click. API_InitTddUs and the log button both use whatever it last held, or
        /// default values if Enable was never pressed.
        /// </summary>
        TddFsmParams_us tddParams_us = new TddFsmParams_us();


        /// <summary>
        /// The view name
        /// </summary>
        public const string m_viewName = "TDD/FDD Switching";

        private double YLabelStart; //Where the y labels WOULD start to display if the labels are 25 px
        private int SeriesNumber; //The series each bar is going into.

        private enum gpioDirection
        {
            output = 0,
            input = 1,
        }
        #endregion

        #region ITransceiverInterface Properties

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public bool IsTddEnabled
        {
            get
            {
                // The on/off state is read from the caption, not from TaliseVariables.TddEnabled.
                // updatebtnEnable keeps the two in step, and editing either caption constant
                // changes what this returns.
                return btnEnable.Text == BTN_DISABLE_TEXT;
            }
        }

        #region Saving Options

        public bool b_RxTxViewInterfaceSaveOption { get { return b_SaveOption; } set { b_SaveOption = value; } }
        bool b_SaveOption = false;

        #endregion

        #region SignalFFT

        public bool b_SignalFFT { get; set; }
        #endregion
        public int PortNum { get { return 0; } }
        /// <summary>
        /// API Controls
        /// </summary>
        public string TCP_Address { get { return ""; } }
        #endregion

        #region IViewsInterface Properties

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public ViewType GetViewType { get { return ViewType.MODE; } }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public string GetName { get { return m_viewName; } }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public bool CanLiveAlone { get { return false; } }

        #endregion


        #region ITransceiverInterface Methods

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void StopPlotting(object obj)
        {

        }

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void LockDisplay(bool screenEnabled)
        {
            // Disabling the tab control locks the grid, the chart and every button together.
            if (screenEnabled == false)
                {
                //disable the button
                tabCtrlTDDSwitching.Enabled = false;
            }
            else
            {
                //enable the button
                tabCtrlTDDSwitching.Enabled = true;
            }
        }

        public void stopTxRx()
        {
        
        }

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void UpdateTrackingCalsCheckBox(int trackingCalToEnable)
        {
            return;
        }

        public void UpdateRadioOnOffButton()
        {
            return;
        }
        
        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void ClementeCalibrationStatusUpdateView(int status)
        {
            return;
        }

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void StopThread()
        {

        }

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void UpdateFrequencyInfo_AllViews()
        {
            // Forcing the disable caption sends btnEnable_Click into its disable branch, so every
            // frequency update turns TDD off. updatebtnEnable then sets the caption back from
            // TaliseVariables.TddEnabled.
            btnEnable.Text = BTN_DISABLE_TEXT;
            btnEnable_Click(null, null);
        }

        public void stopTrackingCals(bool stopCals)
        {
           return;
        }
        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void PausePlotting() { }

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void ResumePlotting() { }

        #region Signal

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void StopSignalPlotting() {}
        #endregion
        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void StartPlotting(double FrameTime, double txLaneRateDiv40_Mhz) { }

        /// <summary>
        /// #ITransceiverInterface#
        /// </summary>
        public void DisconnectClicked() { }

        public void UpdateTrackingCalsCheckBox()
        { }

        public void UpdatePlayEnabled(bool enable) { }

        #endregion

        #region Constructor
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TDDSwitching()
        {

        }

        #endregion

        #region IViewsInterface Methods

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {

            try
            {
                //Call graphical components initialization.
                InitializeComponent();
                //Add current user control to the parent panel.
                panel.Controls.Add(this);
                // btnEnable_Click tests the caption with a case-sensitive Contains against
                // BTN_ENABLE_TEXT. The designer caption differs in letter case, so it must be
                // replaced here before the first click or that click would take the disable
                // branch.
                btnEnable.Text = BTN_ENABLE_TEXT;
                btnEnable.Enabled = true;

                //Setup the TDD Settings
                Init_TDDSwitching();

                btnEnable.Enabled = true;
            }
            catch (Exception ex) //Catch any exception.
            {
                //Show error message.

                apiCalls.API_LogGUIException(ex);

                Telritix.Generic.ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, true);
            }
            // The result is true even when setup threw; failures reach only the log and the error
            // print.
            return true;
        }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public void MoveView(int x, int y)
        {
        }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public bool DestroyView(bool final = false)
        {
         
            return true;
        }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public bool ThreadRunningStatus()
        {
            return true;
        }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public void Update(object obj)
        {
            if (obj == null)
            {
            }
        }
        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public bool Save(string viewname)
        {
            return true;
        }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public ClosingView ClosingDelegate
        {
            get
            {
                return m_closingDelegate;
            }
            set
            {
                m_closingDelegate = value;
            }
        }

        /// <summary>
        /// #IViewsInterface#
        /// </summary>
        public ViewsMEFHandler ViewHandler
        {
            set
            {
                m_views = value;
            }
            get
            {
                return m_views;
            }
        }
        #endregion

        #region MiscMethods
        private void Init_TDDSwitching()
        {
            try
            {
                // Detached so that adding the preset rows does not run validation and drawing
                // against a half-filled grid.
                dgvTDDSettings.CellValueChanged -= new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);
                
                //Parameter Col
                dgvTDDSettings.ColumnCount = 3;
                // This overrides the designer's AllCells setting, so rows keep the RowTemplate
                // height of 18.
                dgvTDDSettings.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                dgvTDDSettings.AllowUserToResizeRows = false;

                dgvTDDSettings.ColumnHeadersVisible = true;

                dgvTDDSettings.Columns[0].Name = "Parameter";
                dgvTDDSettings.Columns[0].HeaderText = "Parameter";
                dgvTDDSettings.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvTDDSettings.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvTDDSettings.Columns[0].ReadOnly = true;

                //START_TIME_COL col
                dgvTDDSettings.Columns[1].Name = "Start Time (us)";
                dgvTDDSettings.Columns[1].HeaderText = "Start Time (us)";
                dgvTDDSettings.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvTDDSettings.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Set before any rows are added, so every cell created in this column afterwards
                // is typed int. The combo cells put into [1,0] and [1,31] later are not.
                dgvTDDSettings.Columns[1].CellTemplate.ValueType = typeof(int);

                //STOP_TIME_COL col
                dgvTDDSettings.Columns[2].Name = "Stop Time (us)";
                dgvTDDSettings.Columns[2].HeaderText = "Stop Time (us)";
                dgvTDDSettings.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvTDDSettings.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvTDDSettings.Columns[2].CellTemplate.ValueType = typeof(int);

                // Rows are added in table order, and every fixed index in this class assumes that
                // order and at least 32 rows.
                DataTable tblPreset = DgvData.getPresetTbl(0);
                //Load the Parameters
                foreach (DataRow r in tblPreset.Rows)
                {
                    dgvTDDSettings.Rows.Add(r.ItemArray);
                }
                 // Grid row map used throughout this class: 0 preset, 1 frame length (us),
                 // 2/7/12/17/26 section headings, 3-6 Tx1, Tx2, 2nd Tx1, 2nd Tx2, 8-11 the same
                 // for Rx, 13-16 for ORx, 18-25 Tx-to-ORx windows, 27-29 Tx, Rx and ORx data-path
                 // delays, 30 external trigger, 31 loop count. A greyed stop cell marks a row that
                 // has only one value.
                 dgvTDDSettings[2, 0].ReadOnly = true; //Stop time -Preset
                 dgvTDDSettings[2, 0].Style.BackColor = Color.LightGray;
                 dgvTDDSettings[2, 1].ReadOnly = true;//Stop time - Frame
                 dgvTDDSettings[2, 1].Style.BackColor = Color.LightGray;
                 dgvTDDSettings[2, 27].ReadOnly = true;//Stop time - Data Path
                 dgvTDDSettings[2, 27].Style.BackColor = Color.LightGray;
                 dgvTDDSettings[1, 27].ReadOnly = true;//Start time - Data Path
                 dgvTDDSettings[1, 27].Style.BackColor = Color.LightGray;
                 dgvTDDSettings[2, 28].ReadOnly = true;//Stop time - Data Path
                 dgvTDDSettings[2, 28].Style.BackColor = Color.LightGray;
                 dgvTDDSettings[2, 29].ReadOnly = true;//Stop time - Data Path
                 dgvTDDSettings[2, 29].Style.BackColor = Color.LightGray;
                 dgvTDDSettings[2, 31].ReadOnly = true;//Stop time - loop timer
                 dgvTDDSettings[2, 31].Style.BackColor = Color.LightGray;
                 //Needs to not select text box
                 dgvTDDSettings.Rows[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Rows 2, 7, 12, 17 and 26 are headings. Both time cells are read-only and
                // CopyInitSettingsToClassStructure never reads them.
                dgvTDDSettings.Rows[2].DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                dgvTDDSettings.Rows[2].DefaultCellStyle.BackColor = Color.LightBlue;
                dgvTDDSettings[1, 2].ReadOnly = true;
                dgvTDDSettings[2, 2].ReadOnly = true;
                 //Needs to not select text box
                 dgvTDDSettings.Rows[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvTDDSettings.Rows[7].DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                dgvTDDSettings.Rows[7].DefaultCellStyle.BackColor = Color.LightBlue;
                dgvTDDSettings[1, 7].ReadOnly = true;
                dgvTDDSettings[2, 7].ReadOnly = true;
                //Needs to not select text box
                dgvTDDSettings.Rows[12].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvTDDSettings.Rows[12].DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                dgvTDDSettings.Rows[12].DefaultCellStyle.BackColor = Color.LightBlue;
                dgvTDDSettings[1, 12].ReadOnly = true;
                dgvTDDSettings[2, 12].ReadOnly = true;
                //Needs to not select text box
                dgvTDDSettings.Rows[17].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvTDDSettings.Rows[17].DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                dgvTDDSettings.Rows[17].DefaultCellStyle.BackColor = Color.LightBlue;
                dgvTDDSettings[1, 17].ReadOnly = true;
                dgvTDDSettings[2, 17].ReadOnly = true;
                //Needs to not select text box
                dgvTDDSettings.Rows[26].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvTDDSettings.Rows[26].DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                dgvTDDSettings.Rows[26].DefaultCellStyle.BackColor = Color.LightBlue;
                dgvTDDSettings[1, 26].ReadOnly = true;
                dgvTDDSettings[2, 26].ReadOnly = true;

                //Load the CellValue Changed. This is so the TDD pges don't load twice.
               dgvTDDSettings.CellValueChanged += new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);
                // CellValueChanged is attached again before these two writes so that they pass
                // through the handler. The preset write takes the row-0 path: the text is reset to
                // 0, then FillDGVValues(0) turns [1,0] and [1,31] into combo cells and writes the
                // preset name back. The FOREVER write then takes the row-31 path, which leaves
                // FOREVER in place.
                dgvTDDSettings[1, 0].Value = DgvData.TDD_PresetProfiles[0];
                 dgvTDDSettings[1, 31].Value = FOREVER;

                #region Sync tabs before editing
                // These lookups run before updateGraph. If either view is missing, the exception
                // is logged by the catch below and the chart is not drawn at startup.
                DataRxPages frmRx = (DataRxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
                DataTxPages frmTx = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
                DataTxResults dataTxResults = frmTx.dataTxResults1;
                DataRxResults dataRxResults = frmRx.dataRxResults1;
                #endregion

                updateGraph();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        /// <summary>
        /// Updates the fields when a new profile is selected from the combo box.
        /// </summary>
        private void SelectedIndexChangedHandler(Object sender, EventArgs e)
        {
            try
            {
                // Only the preset cell reloads values. Other combo boxes, such as the loop count,
                // fall through.
                if (dgvTDDSettings.CurrentCell.ColumnIndex == 1 &&
                            dgvTDDSettings.CurrentCell.RowIndex == 0)
                {
                // Detached so that FillDGVValues and the redraw do not run the grid handler once
                // per cell written.
                dgvTDDSettings.CellValueChanged -= new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);
                int SelectedPreset = Array.IndexOf(DgvData.TDD_PresetProfiles, ((ComboBox)sender).SelectedItem.ToString());

                     //Update the other combo boxes
                    int SelectedTime = 2 * SelectedPreset;
                    int SelectedTimeStop = SelectedTime - 1;

                    if (SelectedPreset != DgvData.TDD_PresetProfiles.Length - 1) // Custom index
                    {
                        FillDGVValues(SelectedPreset);
                        updateGraph();
                    }
                dgvTDDSettings.CellValueChanged += new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);   
                }
               
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        /// <summary>
        /// The caller must detach CellValueChanged first, because each SetValues and combo write
        /// would otherwise run the handler. The loop count always comes back as FOREVER, whatever
        /// the preset table holds for row 31.
        /// </summary>
        private void FillDGVValues(int preset)
        {
            DataTable TimeTable = DgvData.getPresetTbl(preset);

            for (int r = 0; r < TimeTable.Rows.Count; r++)
            {
                dgvTDDSettings.Rows[r].SetValues(TimeTable.Rows[r].ItemArray);
            }

            // Replacing the cell discards the value SetValues just wrote at [1,0], so the preset
            // name is written again after the new cell is in place.
            DataGridViewComboBoxCell cbCell = new DataGridViewComboBoxCell();
            cbCell.Items.AddRange(DgvData.TDD_PresetProfiles);
            cbCell.FlatStyle = FlatStyle.Flat;
            dgvTDDSettings[1, 0] = cbCell;
            dgvTDDSettings[1, 0].Value = DgvData.TDD_PresetProfiles[preset];

            cbCell = new DataGridViewComboBoxCell();
            cbCell.Items.AddRange(DgvData.TDD_LoopTimes);
            cbCell.FlatStyle = FlatStyle.Flat;
            dgvTDDSettings[1, 31] = cbCell;
            // cbCell already sits in the grid at this point, so setting its Value updates cell
            // [1,31].
            cbCell.Value = FOREVER;
        }

        /// <summary>
        /// Prevents specialized entries into this text box.  If it's not a control or a number, it won't input it.
        /// More importantly, it marks it as handled, so it isnt display by the program natively
        /// </summary>
        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control keys such as Backspace always pass. A minus sign is accepted only
            // in the start column of rows 27-29, so only data-path delays can be negative. Pasted
            // text skips this check, and CellValueChanged later turns it into 0 if it does not
            // parse.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                if (dgvTDDSettings.CurrentCell.ColumnIndex == 1)
                {
                    if (dgvTDDSettings.CurrentCell.RowIndex == 27 ||
                        dgvTDDSettings.CurrentCell.RowIndex == 28 ||
                        dgvTDDSettings.CurrentCell.RowIndex == 29)
                    {
                        if (e.KeyChar != '-')
                        {
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        bool updateGraph()
        {
                DrawTDDChart();
            return true;
        }

        private void DrawTDDChart()
        {
            try
            {
               // AxisX is the category axis of the RangeBar bars. Each drawn row adds 1 to
               // Maximum, so after drawing it equals the number of drawn rows, and with the
               // designer Minimum of -1 the axis spans -1 to that count.
               TDDChart.ChartAreas[0].AxisX.Maximum = 0; //Sets the size of the x axis to 0.  This also deletes all additional data.
               // LineLabel runs from position 0 to ToPosition, so its centre is half of
               // ToPosition. The k-th drawn row, counting from 0, gets ToPosition 0.1 + 2k and a
               // centre of 0.05 + k, next to its bar at X = k.
               YLabelStart = 0.1; //This keeps it from going out of parameters.
                SeriesNumber = 0;
                // This also removes the designer's Series1. The eleven series added below are then
                // reached by index 0-10 in the order they are added.
                TDDChart.Series.Clear();

                //Create the initial series
                Series Tx1 = TDDChart.Series.Add("1");
                Series Tx2 = TDDChart.Series.Add("2");
                Series Rx1 = TDDChart.Series.Add("3");
                Series Rx2 = TDDChart.Series.Add("4");
                Series ORx1 = TDDChart.Series.Add("5");
                Series ORx2 = TDDChart.Series.Add("6");
                Series TxOrx1 = TDDChart.Series.Add("7");
                Series TxOrx2 = TDDChart.Series.Add("8");
                Series Tx2Orx1 = TDDChart.Series.Add("9");
                Series Tx2Orx2 = TDDChart.Series.Add("10");
                Series Blank = TDDChart.Series.Add("11"); //Blank series for the start distance between intoduction


                //Set the PixelPointWidth
                TDDChart.Series[0]["PixelPointWidth"] = "200";
                // PixelPointWidth is a chart custom attribute that fixes bar thickness in pixels,
                // so thickness does not change with the number of rows drawn.
                TDDChart.Series[1]["PixelPointWidth"] = "200";
                TDDChart.Series[2]["PixelPointWidth"] = "200";
                TDDChart.Series[3]["PixelPointWidth"] = "200";
                TDDChart.Series[4]["PixelPointWidth"] = "200";
                TDDChart.Series[5]["PixelPointWidth"] = "200";
                TDDChart.Series[6]["PixelPointWidth"] = "200";
                TDDChart.Series[7]["PixelPointWidth"] = "200";
                TDDChart.Series[8]["PixelPointWidth"] = "200";
                TDDChart.Series[9]["PixelPointWidth"] = "200";
                TDDChart.Series[10]["PixelPointWidth"] = "200";

                //Clear the Custom Labels
                TDDChart.ChartAreas[0].AxisX.CustomLabels.Clear();

                //Fill the Chart (Backwards - easier to higlight ones on the top that way)

                //Time from Tx2 to Orx2 on
                AddSingleTimesToChart("Tx2 - Orx2", YLabelStart, SeriesNumber, Tx2Orx2, Color.DarkCyan, 23, true);
                //Time from Tx2 to Orx1 on
                AddSingleTimesToChart("Tx2 - Orx1", YLabelStart, SeriesNumber, Tx2Orx1, Color.PaleGreen, 22, true);
                //Time from Tx1 to Orx2 on
                AddSingleTimesToChart("Tx1 - Orx2", YLabelStart, SeriesNumber, TxOrx2, Color.Salmon, 19, true);
                //Time from Tx1 to Orx1 on
                AddSingleTimesToChart("Tx1 - Orx1", YLabelStart, SeriesNumber, TxOrx1, Color.Gold, 18, true);
               //Timing for Orx2 On and Off
                AddSingleTimesToChart("ORx2", YLabelStart, SeriesNumber, ORx2, Color.Green, 14, true);
                //Timing for Orx1 On and Off
                AddSingleTimesToChart("ORx1", YLabelStart, SeriesNumber, ORx1, Color.Green, 13, true);
                //Timing for Rx2 On and Off
                AddSingleTimesToChart("Rx2", YLabelStart, SeriesNumber, Rx2, Color.Blue, 9, true);
                //Timing for Rx1 On and Off
                AddSingleTimesToChart("Rx1", YLabelStart, SeriesNumber, Rx1, Color.Blue, 8, true);
                //Timing for Tx2 On and Off
                AddSingleTimesToChart("Tx2", YLabelStart, SeriesNumber, Tx2, Color.Red, 4, true);
                //Timing for Tx1 On and Off
                AddSingleTimesToChart("Tx1", YLabelStart, SeriesNumber, Tx1, Color.Red, 3, true);

                //Add the graph mask
                Blank.ChartType = SeriesChartType.RangeBar;
                Blank.Color = Color.Transparent;
                // Transparent points at the two X positions just past the last drawn row. They
                // fill those slots without showing anything.
                Blank.Points.AddXY(SeriesNumber, new object[]{//This starts at the begging of the set, to the end.  
                    6000, 7000}); 
                Blank.Points.AddXY(SeriesNumber +1, new object[]{//This starts at the end of the next set, and extends to the entire graph
                    0, 10000}); 
                TDDChart.Series[SeriesNumber]["PixelPointWidth"] = "200";
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }

        }


        /// <summary>
        /// The cell must hold a boxed int. A string left behind by a file load fails this cast.
        /// </summary>
        private int GetStartTimeDbl(DgvData.dgvRows chnl)
        {
            return (int)dgvTDDSettings[1, (int)chnl].Value;
        }
        private int GetStopTimeDbl(DgvData.dgvRows chnl)
        {
            return (int)dgvTDDSettings[2, (int)chnl].Value;
        }

        /// <summary>
        /// Reads four consecutive rows from Index. Each row's column 1 is an on time and its column
        /// 2 the matching off time. Every value is capped at the frame length, and an off time
        /// before its on time wraps: with a frame of 10000, on 9500 and off 500 draw 9500-10000 and
        /// 0-500.
        /// </summary>
        private void AddDoubleTimesToChart(String YAxisName, double LabelPos, int SeriesNum, Series series, Color ChartColor, ChartHatchStyle hatch, int Index)
        {
            //Start by getting all the numbers and making sure they can TryParse the data. If not, then there's no need to do the rest.
            int pValue;
            // Text that does not parse is treated as "0". A null cell value throws here, before
            // any fallback applies.
            String start =  dgvTDDSettings[1, Index].Value.ToString();
            if (!Int32.TryParse(start, out pValue)) start = "0";
            String stop =  dgvTDDSettings[1, Index + 1].Value.ToString();
            if (!Int32.TryParse(stop, out pValue)) stop = "0";
            String start2 =  dgvTDDSettings[1, Index + 2].Value.ToString();
            if (!Int32.TryParse(start2, out pValue)) start2 = "0";
            String stop2 =  dgvTDDSettings[1, Index + 3].Value.ToString();
            if (!Int32.TryParse(stop2, out pValue)) stop2 = "0";

            String start1f =  dgvTDDSettings[2, Index].Value.ToString();
            if (!Int32.TryParse(start1f, out pValue)) start1f = "0";
            String stop1f =  dgvTDDSettings[2, Index + 1].Value.ToString();
            if (!Int32.TryParse(stop1f, out pValue)) stop1f = "0";
            String start2f =  dgvTDDSettings[2, Index + 2].Value.ToString();
            if (!Int32.TryParse(start2f, out pValue)) start2f = "0";
            String stop2f =  dgvTDDSettings[2, Index + 3].Value.ToString();
            if (!Int32.TryParse(stop2f, out pValue)) stop2f = "0";

            //Gets the upper bound of the Frame.
            String FrameTime =  dgvTDDSettings[1, 1].Value.ToString();


            //Add the Label.  The Label is limited to 100 characters.
            CustomLabel LineLabel = new CustomLabel();

            series.ChartType = SeriesChartType.RangeBar;
            //If there's any time between the two regions set the graph to display.
            if ((start != start1f || stop != stop1f))
            {

                LineLabel.ForeColor = Color.Black;
                LineLabel.Text = YAxisName;
                LineLabel.ToPosition = LabelPos;
                TDDChart.ChartAreas[0].AxisX.CustomLabels.Add(LineLabel);
                TDDChart.ChartAreas[0].AxisX.Maximum++;


                series.Color = ChartColor;
                series.BackHatchStyle = hatch;


                //Data is ready to go into parsing.
                int f = int.Parse(FrameTime);
                int t1 = int.Parse(start); int t2 = int.Parse(stop);
                if (t1 > f) t1 = f; if (t2 > f) t2 = f;       //Ensures that the start time does not go past the max point.

                int t1of = int.Parse(start1f); int t2of = int.Parse(stop1f);
                if (t1of > f) t1of = f; if (t2of > f) t2of = f; //Ensures that the end time does not go past the max point.

                if (t1of >= t1)//if the stop time's less than the start time, that means we have to loop. So instead of starting at 0, we start where the start time is, and extend to the end, then loop back starting at 0, and go until the stop
                {
                    series.Points.AddXY(SeriesNum, new object[]{
                        t1, t1of
                    });//Sets the beginning of the first time
                }
                else
                {
                    series.Points.AddXY(SeriesNum, new object[]{
                        t1, FrameTime
                        });
                    series.Points.AddXY(SeriesNum, new object[]{
                        0, t1of //This will loop back to the beginning of the set, and start at 0.
                        });
                }
                if (t2of >= t2)
                {

                    series.Points.AddXY(SeriesNum, new object[]{
                    t2, t2of
                });//Sets the beginning of the first time
                }
                else
                {
                    series.Points.AddXY(SeriesNum, new object[]{
                        t2, FrameTime
                        });
                    series.Points.AddXY(SeriesNum, new object[]{
                        0, t2of //This will loop back to the beginning of the set, and start at 0.
                        });
                }

                int t3 = int.Parse(start2); int t4 = int.Parse(stop2);
                if (t3 > f) t3 = f; if (t4 > f) t4 = f;       //Ensures that the start time does not go past the max point.

                int t3of = int.Parse(start2f); int t4of = int.Parse(stop2f);
                if (t3of > f) t3of = f; if (t4of > f) t4of = f; //Ensures that the end time does not go past the max point.

                if (t3of >= t3)//if the stop time's less than the start time, that means we have to loop. So instead of starting at 0, we start where the start time is, and extend to the end, then loop back starting at 0, and go until the stop
                {
                    series.Points.AddXY(SeriesNum, new object[]{
                        t3, t3of
                    });//Sets the beginning of the first time
                }
                else
                {
                    series.Points.AddXY(SeriesNum, new object[]{
                        t3, FrameTime
                        });
                    series.Points.AddXY(SeriesNum, new object[]{
                        0, t3of //This will loop back to the beginning of the set, and start at 0.
                        });
                }
                if (t4of >= t4)
                {

                    series.Points.AddXY(SeriesNum, new object[]{
                        t4, t4of
                    });//Sets the beginning of the first time
                }
                else
                {
                    series.Points.AddXY(SeriesNum, new object[]{
                        t4, FrameTime
                        });
                    series.Points.AddXY(SeriesNum, new object[]{
                        0, t4of //This will loop back to the beginning of the set, and start at 0.
                        });
                }

               YLabelStart += 2;
                SeriesNumber++;
            }

        }
        /// <summary>
        /// Draws one grid row at X = SeriesNum, taking start from column 1 and stop from column 2.
        /// With twoLines, row Index+2 adds a second instance on the same bar line: Tx1 at 3 pairs
        /// with 2nd Tx1 at 5, Rx1 at 8 with 10. Values are not capped at the frame length here;
        /// CellValueChanged does that. The YLabelStart and SeriesNumber fields move on only when
        /// the row is drawn.
        /// </summary>
        private void AddSingleTimesToChart(String YAxisName, double LabelPos, int SeriesNum, Series series, Color ChartColor, int Index, bool twoLines)
        {
            //Start by getting all the numbers and making sure they can TryParse the data. If not, then there's no need to do the rest.
            int pValue;
            // A cell that does not parse counts as "0" both for the drawn-or-not test and for the
            // bars.
            String start =  dgvTDDSettings[1, Index].Value.ToString();
            if (!Int32.TryParse(start, out pValue)) start = "0";
            String stop =  dgvTDDSettings[2, Index].Value.ToString();
            if (!Int32.TryParse(stop, out pValue)) stop = "0";

            String start2 = "0"; String stop2 = "0";
            if (twoLines)
            {
                start2 =  dgvTDDSettings[1, Index + 2].Value.ToString();
                if (!Int32.TryParse(start2, out pValue)) start2 = "0";
                stop2 =  dgvTDDSettings[2, Index + 2].Value.ToString();
                if (!Int32.TryParse(stop2, out pValue)) stop2 = "0";
            }

            //Gets the upper bound of the Frame.
            String FrameTime =  dgvTDDSettings[1, 1].Value.ToString();


            //Add the Label.  The Label is limited to 100 characters.
            CustomLabel LineLabel = new CustomLabel();

            series.ChartType = SeriesChartType.RangeBar;
            //If there's any time between the two regions set the graph to display.
            if (start != stop || start2 != stop2)
            {

                // A row is drawn when either instance's start and stop text differ. A row whose
                // times are all equal takes no X slot and no label.
                LineLabel.ForeColor = Color.Black;
                LineLabel.Text = YAxisName;
                LineLabel.ToPosition = LabelPos;
                TDDChart.ChartAreas[0].AxisX.CustomLabels.Add(LineLabel);
                TDDChart.ChartAreas[0].AxisX.Maximum++;


                series.Color = ChartColor;



                //Data is ready to go into parsing.
                int f = int.Parse(FrameTime);
                // t1 holds the stop time and t1of the start time.
                int t1 = int.Parse(stop); int t1of = int.Parse(start);

                int t2 = 0; int t2of = 0;
                if (twoLines)
                {
                     t2 = int.Parse(stop2); t2of = int.Parse(start2);
                }

                if (t1 != t1of)//if the stop time's less than the start time, that means we have to loop. So instead of starting at 0, we start where the start time is, and extend to the end, then loop back starting at 0, and go until the stop
                {
                    if (t1 > t1of)
                    {
                        series.Points.AddXY(SeriesNum, new object[]{
                        t1of, t1
                    });//Sets the beginning of the first time
                    }
                    else
                    {
                        // A stop before the start wraps past the frame end. With a frame of 10000,
                        // start 9000 and stop 1000 draw 9000-10000 and 0-1000.
                        series.Points.AddXY(SeriesNum, new object[]{
                        t1of, f
                        });
                        series.Points.AddXY(SeriesNum, new object[]{
                        0, t1
                        });

                    }
                }
                    if (twoLines) //Now we do the second instance.
                    {
                    // Equal start and stop in the second instance still add a zero-length point at
                    // that time.
                    if (t2of == t2) // If they're the same, we just add one tick.
                    {
                        series.Points.AddXY(SeriesNum, new object[]{
                        t2of, t2
                    });
                    }
                    else if (t2of < t1) //If its before T1 the case of two actions getting too close in time
                    {

                        // When the second start comes before the first stop, the parsed int is
                        // written back into the grid and the span is drawn start-to-stop with no
                        // wrap.
                        dgvTDDSettings[1, Index + 2].Value = t2of;
                        series.Points.AddXY(SeriesNum, new object[]{
                        t2of, t2
                    });
                    }
                    else
                    {
                        if (t2 != t2of)
                        {
                            if (t2 > t2of)
                            {
                                series.Points.AddXY(SeriesNum, new object[]{
                            t2of, t2});
                            }
                            else
                            {
                                // A wrapped second stop that is later than the first start is
                                // written back into the grid as its parsed int.
                                if (t2 > t1of)
                                    dgvTDDSettings[2, Index + 2].Value = t2;
                                series.Points.AddXY(SeriesNum, new object[]{
                            t2of, f
                        });
                                series.Points.AddXY(SeriesNum, new object[]{
                            0, t2});
                            }
                        }
                    }
                    }

               YLabelStart += 2;
                SeriesNumber++;
            }

        }

        private void DgvTDDSettings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every write below would raise this event again, so the handler detaches itself and
            // reattaches at the end. Only edits in the start and stop columns are processed.
            dgvTDDSettings.CellValueChanged -= new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);
            try
            {

            bool frameControlCellsChnaged = false;

            #region TimeControl
            if (e.ColumnIndex == 1 || e.ColumnIndex == 2)
            {
                // For a frame edit this reads the new value. The cast requires [1,1] to hold a
                // boxed int.
                int frameTime = (int)dgvTDDSettings[1, 1].Value;
                string chOffValue = dgvTDDSettings[e.ColumnIndex, e.RowIndex].Value.ToString();

                int pValue;
                // Text that does not parse is replaced by 0 in the cell and pValue is 0, except in
                // the preset row, whose cell keeps its name for the preset lookup below.
                if (!Int32.TryParse(chOffValue, out pValue) && e.RowIndex != 0)
                {
                    dgvTDDSettings[e.ColumnIndex, e.RowIndex].Value = 0;
                }

                if (e.RowIndex == 0) //Preset
                {
                    int SelectedPreset = Array.IndexOf(DgvData.TDD_PresetProfiles, chOffValue);
                    if (SelectedPreset >= 0 && SelectedPreset != DgvData.TDD_PresetProfiles.Length - 1) // Custom index
                    {
                        FillDGVValues(SelectedPreset);
                        // 10000 matches the designer's AxisY.Maximum, so loading a preset undoes
                        // any frame-based axis limit set earlier.
                        TDDChart.ChartAreas[0].AxisY.Maximum = 10000; //resets the ChartArea Size
                    }
                }

                else if (e.RowIndex == 31)
                {
                    // A numeric 0 also becomes FOREVER, and so does text that did not parse.
                    // Positive numbers are kept as typed.
                    if (pValue == 0) //If the value's 0 (meaning its ot a valid input) it sends back the 'Forever' (Default) value. 
                        dgvTDDSettings[e.ColumnIndex, e.RowIndex].Value = FOREVER;
                }


                //Control - FRAME
                else if (e.RowIndex == 1)
                {
                    #region Frame
                    //Retreave the Data Clock 
                    uint podLodKhz = 0, deviceClockKHz = 0, lmkORxKHz = 0, refClkInKhz = 0, faniKHz = 0, lmkRxKHz = 0, ppdCalK1 = 0, ppdCalK2 = 0, vcoOutKhz = 0;
                    apiCalls.API_SetupFpgaMmcm(0, ref podLodKhz, ref deviceClockKHz, ref lmkORxKHz,
                          ref refClkInKhz, ref faniKHz, ref lmkRxKHz, ref ppdCalK1, ref ppdCalK2, ref vcoOutKhz);
                      double dataClkMhz = vcoOutKhz / 1000000.0;
                    double frameCountMax = (long)(Math.Pow(2, 22) / dataClkMhz);

                    // The preset cell is switched to the last TDD_PresetProfiles entry while this
                    // handler is detached. A frame edit therefore does not reload a preset table
                    // over the user's values.
                    dgvTDDSettings[1, 0].Value = DgvData.TDD_PresetProfiles[DgvData.TDD_PresetProfiles.Length - 1];

                    if (frameTime != 0) //Errr, we prevent all this if it's 0.  That would make this a mess.
                    {
                        // MajorGrid.Interval uses integer division, so a frame of 9999 gives an
                        // interval of 999. A frame of 0 skips both the axis change and the
                        // capping.
                        TDDChart.ChartAreas[0].AxisY.Maximum = frameTime; //Chart new max 
                        TDDChart.ChartAreas[0].AxisY.MajorGrid.Interval = frameTime / 10;

                        //If a Frame change occurs, all other setting get bound within this framespace.  regardless of value
                        for (int c = 1; c < dgvTDDSettings.Columns.Count; c++)
                        {
                            // Every numeric cell from row 1 down, in both time columns, is capped
                            // at the new frame length. With a frame cut to 5000, a Tx1 stop of
                            // 6000 becomes 5000. Text cells such as FOREVER are skipped, a numeric
                            // loop count is capped like any time, and negative delays are never
                            // raised.
                            for (int r = 1; r < dgvTDDSettings.Rows.Count; r++)
                            {
                                int p;
                                if (Int32.TryParse(dgvTDDSettings[c, r].Value.ToString(), out p))
                                {
                                    if (p > frameTime)
                                    {
                                        frameControlCellsChnaged = true;
                                        dgvTDDSettings[c, r].Value = frameTime;
                                        p = frameTime;
                                    }
                                }
                            }
                        }
                        if (frameControlCellsChnaged)
                        {
                           System.Windows.Forms.MessageBox.Show("Time Values cannot be larger than Frame length", "Error",
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            dgvTDDSettings[1, 1].Value = frameTime;
                            TDDChart.ChartAreas[0].AxisY.Maximum = frameTime;
                            TDDChart.ChartAreas[0].AxisY.MajorGrid.Interval = frameTime / 10;
                        }
                    }
                    #endregion
                }
                else // Control - Data Path
                {
                    // This branch covers every row except 0, 1 and 31, and the heading rows are
                    // read-only. A positive value at or above the frame length becomes 0, and a
                    // negative value below minus the frame length is raised to it. With a frame of
                    // 10000: 10000 and 12000 become 0, -12000 becomes -10000, and -10000 stays.
                    // Negative values can only be typed into the data-path rows.
                    dgvTDDSettings[1, 0].Value = DgvData.TDD_PresetProfiles[DgvData.TDD_PresetProfiles.Length - 1];

                    if (pValue > 0)
                    {
                        if (pValue >= frameTime)
                        {
                            dgvTDDSettings[e.ColumnIndex, e.RowIndex].Value = 0;
                        }
                    }
                    else
                    {
                        if (pValue < (frameTime * -1))
                        {
                            dgvTDDSettings[e.ColumnIndex, e.RowIndex].Value = (frameTime * -1);
                        }
                    }
                }

               // The chart is redrawn while this handler is still detached. AddSingleTimesToChart
               // can write parsed values back into the grid, and those writes then do not re-enter
               // this handler.
               updateGraph();
            }
            #endregion
            }
            finally
            {
                dgvTDDSettings.CellValueChanged += new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);
            }
        }

        public bool chkIntCalTimingVals()
        {
            return false;
        }

        public void resetIntCalTimingVals()
        {
            return;
        }

        private void dgvTDDSettings_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox)
            {
            }
            if (e.Control is TextBox)
            {
                TextBox tb = e.Control as TextBox;
                // The grid reuses one editing TextBox for every cell. Removing the handler first
                // keeps it from being attached again each time an edit starts.
                tb.KeyPress -= new KeyPressEventHandler(tb_KeyPress);
                if (dgvTDDSettings.CurrentCell.ColumnIndex == 1 )
                {
                    tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
                }
                if(dgvTDDSettings.CurrentCell.ColumnIndex == 2)
                {
                    tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
                }
            }
        }

        /// <summary>
        /// Starts and Stops sending Tx data
        /// </summary>
        private void btnWriteTxData_Click(object sender, EventArgs e)
        {

            // The finally block restores the cursor even if a call throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                btnWriteTxData.Enabled = false;
                btnEnable.Enabled = true;

                // Nothing is sent unless Tx data is already in FPGA memory. The button stays
                // disabled until updatebtnEnable runs again.
                if (TaliseVariables.TxDataProgrammed)
                {
                    // Data is stopped and the paths closed before the trigger and mode change.
                    // Paths reopen and data restarts only after that.
                    apiCalls.API_StopTxData();
                    apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Disable);	/*Disable the paths */
                    apiCalls.API_SetTxTrigger(FpgaTalise.TxTrigger.TddStateMachinePulse); /* Set the trigger 	*/

                    apiCalls.API_SetTxTransmitMode(0x01);/* Using TxDataPlayback Mode*/

                    // A Txch of 1 or 2 selects one channel, and any other value, including 0,
                    // enables both.
                    if (TaliseVariables.Txch == 1)/*enable TX1 transmit. */
                    {
                        apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1); /*Enable TX1.*/
                    }
                    else if (TaliseVariables.Txch == 2) /*enable TX2 transmit. */
                    {

                        apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx2); /*Enable TX2.*/
                    }
                    else /*enable TX1 and TX2 transmit.  */
                    {

                        apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1Tx2); /*Enable TX1 and TX2*/
                    }

                    apiCalls.API_StartTxData(); /*Starts continuous data transmisssion..*/

                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void setIntCalTimes(int newValue, int maxTime, DataGridViewCellEventArgs e)
        {
            int stopTime = 800;
            int startTime2 = (maxTime - stopTime);
            int val1 = (int)dgvTDDSettings[1, e.RowIndex].Value;
            int val2 = (int)dgvTDDSettings[2, e.RowIndex].Value;
        }

        /// <summary>
        /// Copy Init settings to class structres
        /// </summary>
        private void CopyInitSettingsToClassStructure()
        {
            //Frame Time
            tddParams_us.FrameCount_us = (int)dgvTDDSettings[1, 1].Value; 
            //Enable two tx and two rx regions within Frame
            tddParams_us.EnableSecondRegion = 1; 

            //Tx1 On/Off Times (us)
            tddParams_us.FirstTx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 3].Value;
            // Every cell read in this method must hold a boxed int. The direct casts throw
            // InvalidCastException on a string, such as a value a file load could not parse.
            tddParams_us.FirstTx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 3].Value;

            //Tx2 On/Off Times (us)
            tddParams_us.FirstTx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 4].Value;
            tddParams_us.FirstTx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 4].Value;

            //2nd Tx1 On/Off Times (us)
            tddParams_us.SecondTx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 5].Value;
            tddParams_us.SecondTx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 5].Value;

            //2nd Tx2 On/Off Times (us)
            tddParams_us.SecondTx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 6].Value;
            tddParams_us.SecondTx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 6].Value;

            //Rx1 On/Off Times (us)
            tddParams_us.FirstRx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 8].Value;
            tddParams_us.FirstRx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 8].Value;

            //Rx2 On/Off Times (us)
            tddParams_us.FirstRx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 9].Value;
            tddParams_us.FirstRx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 9].Value;

            //2nd Rx1 On/Off Times (us)
            tddParams_us.SecondRx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 10].Value;
            tddParams_us.SecondRx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 10].Value;

            //2nd Rx2 On/Off Times (us)
            tddParams_us.SecondRx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 11].Value;
            tddParams_us.SecondRx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 11].Value;

            //ORx1 On/Off Times (us)
            tddParams_us.FirstOrx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 13].Value;
            tddParams_us.FirstOrx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 13].Value;

            //ORx2 On/Off Times (us)
            tddParams_us.FirstOrx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 14].Value;
            tddParams_us.FirstOrx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 14].Value;

            //2nd ORx1 On/Off Times (us)
            tddParams_us.SecondOrx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 15].Value;
            tddParams_us.SecondOrx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 15].Value;

            //2nd ORx2 On/Off Times (us)
            tddParams_us.SecondOrx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 16].Value;
            tddParams_us.SecondOrx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 16].Value;

            //Tx1 -> ORx1 On/Off Times (us)
            tddParams_us.FirstTx1ToOrx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 18].Value;
            tddParams_us.FirstTx1ToOrx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 18].Value;

            //Tx1 -> ORx2 On/Off Times (us)
            tddParams_us.FirstTx1ToOrx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 19].Value;
            tddParams_us.FirstTx1ToOrx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 19].Value;

            //2nd Tx1 -> ORx1 On/Off Times (us)
            tddParams_us.SecondTx1ToOrx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 20].Value;
            tddParams_us.SecondTx1ToOrx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 20].Value;

            //2nd Tx1 -> ORx2 On/Off Times (us)
            tddParams_us.SecondTx1ToOrx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 21].Value;
            tddParams_us.SecondTx1ToOrx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 21].Value;

            //Tx2 -> ORx1 On/Off Times (us)
            tddParams_us.FirstTx2ToOrx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 22].Value;
            tddParams_us.FirstTx2ToOrx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 22].Value;

            //Tx2 -> ORx2 On/Off Times (us)
            tddParams_us.FirstTx2ToOrx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 23].Value;
            tddParams_us.FirstTx2ToOrx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 23].Value;

            //2nd Tx2 -> ORx1 On/Off Times (us)
            tddParams_us.SecondTx2ToOrx1Timing.OnPtr_us = (int)dgvTDDSettings[1, 24].Value;
            tddParams_us.SecondTx2ToOrx1Timing.OffPtr_us = (int)dgvTDDSettings[2, 24].Value;

            //2nd Tx2 -> ORx2 On/Off Times (us)
            tddParams_us.SecondTx2ToOrx2Timing.OnPtr_us = (int)dgvTDDSettings[1, 25].Value;
            tddParams_us.SecondTx2ToOrx2Timing.OffPtr_us = (int)dgvTDDSettings[2, 25].Value;

            //Data Path Delays (in us)
            tddParams_us.FirstTx1Timing.DataPathDel_us = (int)dgvTDDSettings[1, 27].Value;
            // There is one delay per direction: row 27 feeds all four Tx instances, row 28 all Rx
            // and row 29 all ORx. The stop column of these rows is never read.
            tddParams_us.FirstTx2Timing.DataPathDel_us = (int)dgvTDDSettings[1, 27].Value;
            tddParams_us.SecondTx1Timing.DataPathDel_us = (int)dgvTDDSettings[1, 27].Value;
            tddParams_us.SecondTx2Timing.DataPathDel_us = (int)dgvTDDSettings[1, 27].Value;

            tddParams_us.FirstRx1Timing.DataPathDel_us = (int)dgvTDDSettings[1, 28].Value;
            tddParams_us.FirstRx2Timing.DataPathDel_us = (int)dgvTDDSettings[1, 28].Value;
            tddParams_us.SecondRx1Timing.DataPathDel_us = (int)dgvTDDSettings[1, 28].Value;
            tddParams_us.SecondRx2Timing.DataPathDel_us = (int)dgvTDDSettings[1, 28].Value;

            tddParams_us.FirstOrx1Timing.DataPathDel_us = (int)dgvTDDSettings[1, 29].Value;
            tddParams_us.FirstOrx2Timing.DataPathDel_us = (int)dgvTDDSettings[1, 29].Value;
            tddParams_us.SecondOrx1Timing.DataPathDel_us = (int)dgvTDDSettings[1, 29].Value;
            tddParams_us.SecondOrx2Timing.DataPathDel_us = (int)dgvTDDSettings[1, 29].Value;

            //External Trigger On/Off Times (us)
            tddParams_us.ExtTrig.OnPtr_us = (int)dgvTDDSettings[1, 30].Value;
            tddParams_us.ExtTrig.OffPtr_us = (int)dgvTDDSettings[2, 30].Value;
            
            //Loop Count
            string loopExp = dgvTDDSettings[1, 31].Value.ToString();
            // The loop cell is matched as text against the first TDD_LoopTimes entry, and a match
            // becomes LoopCount 0.
            if (loopExp == DgvData.TDD_LoopTimes[0])
            {
                //Loop forever
                tddParams_us.LoopCount = 0;
            }
            else
            {
                // Any other text must parse as 0-255. A numeric "0" also gives 0, a larger number
                // throws OverflowException, and other text throws FormatException.
                tddParams_us.LoopCount = Convert.ToByte(loopExp);
            }
        }

        /// <summary>
        /// Checks tddParams_us, not the grid, so CopyInitSettingsToClassStructure must run first.
        /// Checks go in order and the first failure shows one message and returns false. All twelve
        /// delays are tested against the same range, which is derived from
        /// TaliseVariables.TxSamplingRate.
        /// </summary>
        private bool verifySettings()
        {
            /* 
            Check if Tx data path delays within range
            Tx path range has to be split due to digital 2's complement value for negative and positive values
            2's comp max value = 32767, get +- max in time (us)            
            The max and min range needed to be calulated as decimal and neeed the be floored and ceiling to stay within the integer limits
            */
            double maxVal = Math.Floor(32767 / ((TaliseVariables.TxSamplingRate * 1) / 4)); // 32767 max integer in register * time for one bit. divide by the tx sample rate over 4    
            // Worked example: with TxSamplingRate 120, 32767 / 30 gives about 1092.2, so max is
            // 1092 and min is -1092.
            double minVal = Math.Ceiling (-32767 / ((TaliseVariables.TxSamplingRate * 1) / 4));
            //Get the frame time
            double frameTime = tddParams_us.FrameCount_us;
            // Tx Data Path (+- max in time)
            if ((tddParams_us.FirstTx1Timing.DataPathDel_us < minVal || tddParams_us.FirstTx1Timing.DataPathDel_us > maxVal))
            {
                // The message shows the rounded bounds moved one step inward. For the example
                // above it reads -1091 and 1091, while -1092 and 1092 still pass.
                System.Windows.Forms.MessageBox.Show("Error Setting Tx1 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.FirstTx2Timing.DataPathDel_us < minVal || tddParams_us.FirstTx2Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting Tx2 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            // Rx Data Path (+- Max time determined in real mV)
            else if (tddParams_us.FirstRx1Timing.DataPathDel_us < minVal || tddParams_us.FirstRx1Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting Rx1 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.FirstRx2Timing.DataPathDel_us < minVal || tddParams_us.FirstRx2Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting Rx2 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            // Observation Data Path (+- Max time determined in real mV)
            else if (tddParams_us.FirstOrx1Timing.DataPathDel_us < minVal || tddParams_us.FirstOrx1Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting ORx1 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.FirstOrx2Timing.DataPathDel_us < minVal || tddParams_us.FirstOrx2Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting ORx2 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.SecondTx1Timing.DataPathDel_us < minVal || tddParams_us.SecondTx1Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting 2nd Tx1 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.SecondTx2Timing.DataPathDel_us < minVal || tddParams_us.SecondTx2Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting 2nd Tx2 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            // Rx Data Path (+- Max time determined in real mV)
            else if (tddParams_us.SecondRx1Timing.DataPathDel_us < minVal || tddParams_us.SecondRx1Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting 2nd Rx1 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.SecondRx2Timing.DataPathDel_us < minVal || tddParams_us.SecondRx2Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting 2nd Rx2 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.SecondOrx1Timing.DataPathDel_us < minVal || tddParams_us.SecondOrx1Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting 2nd ORx1 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else if (tddParams_us.SecondOrx2Timing.DataPathDel_us < minVal || tddParams_us.SecondOrx2Timing.DataPathDel_us > maxVal)
            {
                System.Windows.Forms.MessageBox.Show("Error Setting 2nd ORx2 Data Path Delay. Value must be within " + (Convert.ToInt16(Math.Round(minVal, 0, MidpointRounding.ToEven) + 1)) + " and " + (Convert.ToInt16(Math.Round(maxVal, 0, MidpointRounding.ToEven) - 1)), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            else
            {
                /*Check the observation calibration times*/
                if (TaliseVariables.Obsch == 1)
                {
                    // With ORx1 selected, every Tx-to-ORx2 on and off time must be 0. A single
                    // nonzero value rejects the whole setup.
                    if (tddParams_us.FirstTx1ToOrx2Timing.OnPtr_us != 0 ||
                        tddParams_us.FirstTx1ToOrx2Timing.OffPtr_us != 0 ||
                        tddParams_us.SecondTx1ToOrx2Timing.OnPtr_us != 0 ||
                        tddParams_us.SecondTx1ToOrx2Timing.OffPtr_us != 0 ||
                        tddParams_us.FirstTx2ToOrx2Timing.OnPtr_us != 0 ||
                        tddParams_us.FirstTx2ToOrx2Timing.OffPtr_us != 0 ||
                        tddParams_us.SecondTx2ToOrx2Timing.OnPtr_us != 0 ||
                        tddParams_us.SecondTx2ToOrx2Timing.OffPtr_us != 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Observation Channel ORx1 has been selected. Unable to set times for Orx2.\nPlease set all times for 'Tx to Orx2' to 0 and try again or if you want to use the Orx2 path reconfigure the device and reprogram.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }

                    // All short ORx1 windows are collected first and shown together in one
                    // message.
                    string ORx1Str = string.Empty;
                    ORx1Str += checkCalMinTimes(tddParams_us.FirstTx1ToOrx1Timing.OnPtr_us, tddParams_us.FirstTx1ToOrx1Timing.OffPtr_us, tddParams_us.FrameCount_us, "First Tx1 To Orx1 Time");
                    ORx1Str += checkCalMinTimes(tddParams_us.SecondTx1ToOrx1Timing.OnPtr_us, tddParams_us.SecondTx1ToOrx1Timing.OffPtr_us, tddParams_us.FrameCount_us, "Second Tx1 To Orx1");
                    ORx1Str += checkCalMinTimes(tddParams_us.FirstTx2ToOrx1Timing.OnPtr_us, tddParams_us.FirstTx2ToOrx1Timing.OffPtr_us, tddParams_us.FrameCount_us, "First Tx2 To Orx1");
                    ORx1Str += checkCalMinTimes(tddParams_us.SecondTx2ToOrx1Timing.OnPtr_us, tddParams_us.SecondTx2ToOrx1Timing.OffPtr_us, tddParams_us.FrameCount_us, "Second Tx2 To Orx1");

                    if (ORx1Str != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(ORx1Str, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }
                }
                else if (TaliseVariables.Obsch == 2)
                {
                    if (tddParams_us.FirstTx1ToOrx1Timing.OnPtr_us != 0 ||
                        tddParams_us.FirstTx1ToOrx1Timing.OffPtr_us != 0 ||
                        tddParams_us.SecondTx1ToOrx1Timing.OnPtr_us != 0 ||
                        tddParams_us.SecondTx1ToOrx1Timing.OffPtr_us != 0 ||
                        tddParams_us.FirstTx2ToOrx1Timing.OnPtr_us != 0 ||
                        tddParams_us.FirstTx2ToOrx1Timing.OffPtr_us != 0 ||
                        tddParams_us.SecondTx2ToOrx1Timing.OnPtr_us != 0 ||
                        tddParams_us.SecondTx2ToOrx1Timing.OffPtr_us != 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Observation Channel ORx2 has been selected. Unable to set times for Orx1.\nPlease set all times for 'Tx to Orx1' to 0 and try again or if you want to use the Orx2 path reconfigure the device and reprogram.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }

                    string ORx2Str = string.Empty;
                    ORx2Str += checkCalMinTimes(tddParams_us.FirstTx1ToOrx2Timing.OnPtr_us, tddParams_us.FirstTx1ToOrx2Timing.OffPtr_us, tddParams_us.FrameCount_us, "First Tx1 To Orx2");
                    ORx2Str += checkCalMinTimes(tddParams_us.SecondTx1ToOrx2Timing.OnPtr_us, tddParams_us.SecondTx1ToOrx2Timing.OffPtr_us, tddParams_us.FrameCount_us, "Second Tx1 To Orx2");
                    ORx2Str += checkCalMinTimes(tddParams_us.FirstTx2ToOrx2Timing.OnPtr_us, tddParams_us.FirstTx2ToOrx2Timing.OffPtr_us, tddParams_us.FrameCount_us, "First Tx2 To Orx2");
                    ORx2Str += checkCalMinTimes(tddParams_us.SecondTx2ToOrx2Timing.OnPtr_us, tddParams_us.SecondTx2ToOrx2Timing.OffPtr_us, tddParams_us.FrameCount_us, "Second Tx2 To Orx2");

                    if (ORx2Str != string.Empty)
                    {
                        System.Windows.Forms.MessageBox.Show(ORx2Str, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }
                }
                // An Obsch value other than 1 or 2 skips every observation check.
                return true;
            }
        }

        /// <summary>
        /// Copy cal times and check for internal calibration issues
        /// </summary>
        private string checkCalMinTimes(double offTime, double onTime, double frameTime, string chName)
        {
            // The window runs from the first argument to the second, whatever the parameter names
            // say; callers pass the on time first. If the second value is smaller, one frame is
            // added. With a frame of 10000, on 9800 and off 200 give 10200 - 9800 = 400, below
            // 500, so a message is returned. Equal values mean no window and no message.
            string errStr = string.Empty;

            //Don't process if they are equal
            if (onTime != offTime)
            {
                if (onTime < offTime)
                {
                    //Force rollover
                    onTime += frameTime;
                }

                //check if the difference is less than 500us.
                if ((onTime - offTime) < 500)
                {
                    errStr = chName + " has a calibration time less than 500us. The cals might not complete.\n";
                }
            }
            return errStr;
        }

        /// <summary>
        /// Button to enable or disable TDD
        /// </summary>
        private void btnEnable_Click(object sender, EventArgs e)
        {
            // The caption decides the action, so any caption other than BTN_ENABLE_TEXT disables
            // TDD.
            if (btnEnable.Text.Contains(BTN_ENABLE_TEXT))
            {
                #region Sync tabs before editing
                DataRxPages frmRx = (DataRxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
                DataTxPages frmTx = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
                DataTxResults dataTxResults = frmTx.dataTxResults1;
                DataRxResults dataRxResults = frmRx.dataRxResults1;
                #endregion

                string msgStr = null;
                // Missing Tx data only triggers a warning. Answering Yes goes on without it, and
                // answering No clears the TDD flag and returns.
                if (!TaliseVariables.TxDataProgrammed)
                {
                    msgStr = "TX data not loaded to FPGA RAM. To load data press 'Play' on Tx page";
                }

                if (msgStr != null)
                {
                    msgStr += "\nDo you want to continue?";
                    DialogResult dialogResult = MessageBox.Show(msgStr, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (dialogResult == DialogResult.No)
                    {
                        TaliseVariables.TddEnabled = false;
                        updatebtnEnable();
                        return;
                    }
                }

                // The grid is copied first because verifySettings and EnableTDDFunction both read
                // tddParams_us. A failed check leaves TddEnabled as it was.
                CopyInitSettingsToClassStructure();
                //Validate Data
                if (verifySettings())
                {
                    EnableTDDFunction();
                }
            }
            else
            {
                disableTDDFunction();
            }

            // Runs on every path except the No answer, so the caption always follows
            // TaliseVariables.TddEnabled.
            updatebtnEnable();
        }

        public void updatebtnEnable()
        {
            // The Tx data button is usable only while TDD is enabled.
            if (TaliseVariables.TddEnabled)
            {
                btnEnable.Text = BTN_DISABLE_TEXT;
                btnWriteTxData.Enabled = true;
            }
            else
            {
                btnEnable.Text = BTN_ENABLE_TEXT;
                btnWriteTxData.Enabled = false;
            }
        }

        /// <summary>
        /// Enable TDD Function
        /// </summary>
        public void EnableTDDFunction()
        {
            try
            {
                //Turn off TDD before moving on.
                apiCalls.API_DisableTDD();
                // TDD and the radio are switched off before anything is reprogrammed, and the
                // radio comes back on only after the pin modes and GPIO are set.
                apiCalls.API_RadioOff();

                /*Setup the external GPIO*/
                FpgaTddGpioConfig tddGpio = new FpgaTddGpioConfig();
                // Both ORx enable pins are turned on whatever Obsch is. The TxSel pins are set
                // only for the selected observation channel, and any other Obsch value leaves them
                // at their defaults.
                tddGpio.Orx1EnablePin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_12;
                tddGpio.Orx1EnablePin.Enable = 0x01;

                tddGpio.Orx2EnablePin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_13;
                tddGpio.Orx2EnablePin.Enable = 0x01;

                if (TaliseVariables.Obsch == 1)
                {
                    tddGpio.Orx1TxSel0Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_00;
                    tddGpio.Orx1TxSel0Pin.Enable = 0x01; /*External will be 0 when Tx1 is active*/

                    tddGpio.Orx1TxSel1Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_01;
                    tddGpio.Orx1TxSel1Pin.Enable = 0x01;
                }
                else if (TaliseVariables.Obsch == 2)
                {
                    tddGpio.Orx2TxSel0Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_00;
                    tddGpio.Orx2TxSel0Pin.Enable = 0x01; /*External will be 0 when Tx1 is active*/

                    tddGpio.Orx2TxSel1Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_01;
                    tddGpio.Orx2TxSel1Pin.Enable = 0x01;
                }
                // API_InitTddUs, called next, consumes tddParams_us exactly as
                // CopyInitSettingsToClassStructure last filled it.
                apiCalls.API_SetFpgaTddGpio(tddGpio);
                
                /* The Talise_tdd_fsm_params_us structure contain the fsm timing parameters specified by the system designer.
                Note that these structures have to be populated before calling Talise_init_us*/
                apiCalls.API_InitTddUs(TaliseVariables.DeviceClock_KHz, tddParams_us);

                /*Enable the Tx trigger  Trigger for Tx*/
                apiCalls.API_SetupTxExtTrigPin(
                    FpgaTalise.FpgaTriggerDirection.FgpaInput,
                   FpgaTalise.FpgaExtTriggerSource.TddFsmTrig);

                /*Enable the Rx trigger - Trigger for Rx*/
                apiCalls.API_SetRxTrigger(FpgaTalise.RxTrigger.TddStateMachinePulse);
                apiCalls.API_SetTxTrigger(FpgaTalise.TxTrigger.TddStateMachinePulse);

                /*Setup the ARM GPIO pins for Internal TX selection*/
                TaliseArmGpioConfig gpioCfg = new TaliseArmGpioConfig();

                // This configuration is built now but sent only after API_SetRadioCtlPinMode.
                if (TaliseVariables.Obsch == 1)
                {
                    gpioCfg.orx1TxSel0Pin.GpioPinSel = GpioSel.TAL_GPIO_00;  /*TxSel0 on Zynq MB GPIO 00*/                                                                     
                    gpioCfg.orx1TxSel0Pin.Enable = 0x01;  /*This active high. When Tx1 is ON pin will be made High.---> ORx1 mixer input need to be Tx1(01)*/

                    gpioCfg.orx1TxSel1Pin.GpioPinSel = GpioSel.TAL_GPIO_01;  /*TxSel1 on Zynq MB GPIO 01*/                                                                       
                    gpioCfg.orx1TxSel1Pin.Enable = 0x01;  /*This active high. When Tx2 is ON pin will be made High.---> ORx1 mixer input need to be Tx2 (10)*/
                }
                else if (TaliseVariables.Obsch == 2)
                {
                    gpioCfg.orx2TxSel0Pin.GpioPinSel = GpioSel.TAL_GPIO_00;  /*TxSel0 on Zynq MB GPIO 00*/                                                                     
                    gpioCfg.orx2TxSel0Pin.Enable = 0x01;  /*This active high. When Tx1 is ON pin will be made High.---> ORx1 mixer input need to be Tx1(01)*/

                    gpioCfg.orx2TxSel1Pin.GpioPinSel = GpioSel.TAL_GPIO_01;  /*TxSel1 on Zynq MB GPIO 01*/                                                                       
                    gpioCfg.orx2TxSel1Pin.Enable = 0x01;  /*This active high. When Tx2 is ON pin will be made High.---> ORx1 mixer input need to be Tx2 (10)*/
                }

                /*For TDD functionalilty */
                apiCalls.API_SetRadioCtlPinMode(Talise.RadioCtlCfg1.TalTxRxPinMode | Talise.RadioCtlCfg1.TalOrxPinMode,
                Talise.RadioCtlCfg2.TalOrx1Orx2Pair89Select);
                //Setup the GPIO for TDD observation path selection
                apiCalls.API_SetArmGpioPins(gpioCfg);
                //Turn the radio back on
                apiCalls.API_RadioOn();

                //Enable TDD and TDD interrupt masks
                apiCalls.API_EnableTdd();

                apiCalls.API_FpgaWrite(0x200, 0x90000000);

                // Reached only if every call above returned without throwing.
                TaliseVariables.TddEnabled = true;
            }
            catch (Exception ex)
            {
                // If a step throws, the steps after it do not run, so the radio can be left off.
                // The flag and caption still report TDD as disabled.
                apiCalls.API_LogGUIException(ex);
                TaliseVariables.TddEnabled = false;
                updatebtnEnable();
            }
        }

        /// <summary>
        /// Disable TDD function
        /// </summary>
        public void disableTDDFunction()
        {
            try
            {
                // Every FPGA and ARM TxSel pin for both ORx channels is cleared whatever Obsch is,
                // so this undoes either enable configuration. The triggers go back to pin and SPI
                // control.
                apiCalls.API_DisableTDD();
                apiCalls.API_RadioOff();
                apiCalls.API_StopTxData();

                /*Disable the GPIO*/
                FpgaTddGpioConfig tddGpio = new FpgaTddGpioConfig();
                tddGpio.Orx1EnablePin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_12;
                tddGpio.Orx1EnablePin.Enable = 0x00;
                tddGpio.Orx2EnablePin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_13;
                tddGpio.Orx2EnablePin.Enable = 0x00;

                tddGpio.Orx1TxSel0Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_00;
                tddGpio.Orx1TxSel0Pin.Enable = 0x00; /*External will be 0 when Tx1 is active*/

                tddGpio.Orx1TxSel1Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_01;
                tddGpio.Orx1TxSel1Pin.Enable = 0x00;

                tddGpio.Orx2TxSel0Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_00;
                tddGpio.Orx2TxSel0Pin.Enable = 0x00; /*External will be 0 when Tx1 is active*/

                tddGpio.Orx2TxSel1Pin.GpioPinSel = FpgaGpioSel.FPGA_GPIO_01;
                tddGpio.Orx2TxSel1Pin.Enable = 0x00;

                apiCalls.API_SetFpgaTddGpio(tddGpio);

                /*Disable the Rx Trigger  Trigger for Rx*/
                apiCalls.API_SetRxTrigger(FpgaTalise.RxTrigger.Immediate);
                /*Disable the Tx trigger*/
                apiCalls.API_SetTxTrigger(FpgaTalise.TxTrigger.Immediate);

                /*Reset the ARM GPIO pins*/
                TaliseArmGpioConfig gpioCfg = new TaliseArmGpioConfig();

                gpioCfg.orx1TxSel0Pin.GpioPinSel = GpioSel.TAL_GPIO_08;
                gpioCfg.orx1TxSel0Pin.Enable = 0x00;
                gpioCfg.orx1TxSel1Pin.GpioPinSel = GpioSel.TAL_GPIO_09;
                gpioCfg.orx1TxSel1Pin.Enable = 0x00;

                gpioCfg.orx1TxSel0Pin.GpioPinSel = GpioSel.TAL_GPIO_00;  /*TxSel0 on Zynq MB GPIO 00*/
                gpioCfg.orx1TxSel0Pin.Enable = 0x00;
                gpioCfg.orx1TxSel1Pin.GpioPinSel = GpioSel.TAL_GPIO_01;  /*TxSel1 on Zynq MB GPIO 01*/
                gpioCfg.orx1TxSel1Pin.Enable = 0x00;

                gpioCfg.orx2TxSel0Pin.GpioPinSel = GpioSel.TAL_GPIO_00;  /*TxSel0 on Zynq MB GPIO 00*/
                gpioCfg.orx2TxSel0Pin.Enable = 0x00;  /*This active high. When Tx1 is ON pin will be made High.---> ORx1 mixer input need to be Tx1(01)*/
                gpioCfg.orx2TxSel1Pin.GpioPinSel = GpioSel.TAL_GPIO_01;  /*TxSel1 on Zynq MB GPIO 01*/
                gpioCfg.orx2TxSel1Pin.Enable = 0x00;  /*This active high. When Tx2 is ON pin will be made High.---> ORx1 mixer input need to be Tx2 (10)*/

                /*For TDD functionalilty */
                apiCalls.API_SetRadioCtlPinMode((Talise.RadioCtlCfg1)0,
                Talise.RadioCtlCfg2.TalOrx1Orx2PairNoneSelect);
                //Setup the GPIO for TDD observation path selection
                apiCalls.API_SetArmGpioPins(gpioCfg);
                //Turn the radio back on
                apiCalls.API_RadioOn();

                // The caption is not updated here; btnEnable_Click calls updatebtnEnable
                // afterwards.
                btnWriteTxData.Enabled = false;
                TaliseVariables.TddEnabled = false;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                // The flag is cleared even if some of the disable calls did not run.
                TaliseVariables.TddEnabled = false;
            }
        }
        #endregion MiscMethods

        #region FooterEvents
        /// <summary>
        /// Saves a text file of all the TDD parameters
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // File layout: a header line starting with "TDD", a column-name line, one
            // comma-separated line per grid row, then a footer starting with "TDD". btnLoad_Click
            // depends on all four.
            SaveFileDialog fd = new SaveFileDialog();
            fd.Filter = "Text |*.txt";
            fd.Title = "Save Setup File";

            DialogResult result = fd.ShowDialog(); // Show the dialog.
            if (result == DialogResult.OK) // Test result.
            {

                // The writer is opened before the try so it is closed on both paths. A write
                // failure is only logged; the user sees no message.
                StreamWriter sw = new StreamWriter(fd.FileName);

                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("TDD ConfigFile with " + Telritix.Generic.AutoUpdate.Instance.VersionStmt).AppendLine();
                    sb.Append("Parameter").Append(",").Append("Start Time (us)").Append(",").Append("Stop Time (us)").AppendLine();
                    sw.Write(sb.ToString());

                    foreach (DataGridViewRow row in dgvTDDSettings.Rows)
                    {
                        sb = new StringBuilder();
                        // Only the first three cells are written. The loader fills rows by
                        // position and uses fields 1 and 2 only, so a comma inside a value shifts
                        // them.
                        sb.Append(row.Cells[0].Value).Append(",").Append(row.Cells[1].Value).Append(",").Append(row.Cells[2].Value).AppendLine();
                        sw.Write(sb.ToString());
                    }
                    // The footer has no line break and is checked by the loader as the last line
                    // read.
                    sw.Write("TDD ConfigFile end");
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                sw.Close();
            }
        }

        public event EventHandler TramsmitStopped;

        protected virtual void OnTramsmitStopped(EventArgs e)
        {
            // Copied to a local so an unsubscribe between the null test and the call cannot leave
            // a null delegate.
            EventHandler handler = TramsmitStopped;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Loads a text file of all the TDD parameters
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            string retError = null;
            string txtLine = null;
            string last = null;
            string[] line;
            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "Load Setup File";

            if (fd.ShowDialog() == DialogResult.OK)
            {
                String file = fd.FileName;
                using (StreamReader sr = new StreamReader(file))
                {
                      try
                    {
                        // While detached, loaded values skip preset reloads, frame capping and
                        // per-cell redraws. Values above the frame length load unchanged.
                        dgvTDDSettings.CellValueChanged -= new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);

                        txtLine = sr.ReadLine();
                        // Only the first three characters of the first line are checked.
                        if (txtLine != null && txtLine.Length >= 3 && txtLine.Substring(0, 3).Contains("TDD"))
                        {
                            int row = -1;
                            while ((txtLine = sr.ReadLine()) != null)
                            {
                                try
                                {
                                    line = txtLine.Split(',');
                                    string s = (line[0]);
                                    if (s == "Parameter")//skip the parameter line
                                    {
                                        continue;
                                    }
                                    int p = 0;
                                    // Every line after the header advances the row, including the
                                    // footer, which writes nothing because it has no comma.
                                    row++;

                                    if (line.Length == 0) //Nothing here
                                    { } 
                                    else if (line.Length > 1) //Parameter and Start Time
                                    {
                                       // Text that does not parse, such as a preset name or
                                       // FOREVER, is stored as a string. A string in a time cell
                                       // later breaks the int casts in
                                       // CopyInitSettingsToClassStructure.
                                       if (Int32.TryParse(line[1], out p))
                                            dgvTDDSettings[1, row].Value = p;
                                        else
                                            dgvTDDSettings[1, row].Value = line[1];
                                    }
                                    if (line.Length > 2) //Must contain a Stop time
                                    {
                                        if (Int32.TryParse(line[2], out p))
                                            dgvTDDSettings[2, row].Value = p;
                                        else
                                            dgvTDDSettings[2, row].Value = line[2];
                                    }
                                    // A line shorter than three characters, including a blank
                                    // line, throws here and is reported as corrupt.
                                    last = txtLine.Substring(0, 3);
                                }
                                catch (Exception ex)
                                {
                                    apiCalls.API_LogGUIException(ex);
                                    // Rows written before the bad line keep their new values.
                                    retError = "Invalid data in Setup File. Line" + row + " is Corrupt";
                                    break;                                   
                                }
                            }//Read next line
                            // The last line read must start with "TDD", which the saved footer
                            // does.
                            if (last == null || !last.Contains("TDD"))
                                retError = "Invalid data in Setup File. Last Line is Corrupt";
                        }
                        else
                            retError = "This is not a TDD Setup file.";//not a tdd file

                    }
                    finally { }

                      // The chart is redrawn only after a clean load. After an error the grid can
                      // show partly loaded values against the old chart.
                      if (retError == null)
                      {
                          MessageBox.Show("Setup file Successfully loaded.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                          updateGraph();
                      }
                      else
                          MessageBox.Show(retError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // Reattached on both the success and error paths.
                        dgvTDDSettings.CellValueChanged += new DataGridViewCellEventHandler(DgvTDDSettings_CellValueChanged);
                    
                }
            }
        }

        private void TDD_Enter(object sender, EventArgs e)
        {
        }
        #endregion
        #region dgvEvents
        private void dgvTDDSettings_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Suppressing the exception replaces the grid's default error dialog with a message
            // naming the row's parameter and the column.
            e.ThrowException = false;
            String s = "Error with " + dgvTDDSettings[0, e.RowIndex].FormattedValue + ", " +
                dgvTDDSettings.Columns[e.ColumnIndex].HeaderText + "\n\n" + e.Exception.Message;

            MessageBox.Show(s, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            e.Cancel = false;
        }
        #endregion

        private void btnSaveTimings_Click(object sender, EventArgs e)
        {
                // Logs tddParams_us as of the last Enable attempt, not the current grid contents.
                apiCalls.API_WriteTimesToLogFile(tddParams_us);
        }
    }//close public partial class
}//close Telritix.Views
