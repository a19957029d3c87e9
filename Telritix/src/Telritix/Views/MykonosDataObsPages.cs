/*
 * Shows captured observation-receiver samples as a spectrum and a time-domain trace, and runs the
 * capture on a background thread. When Play is pressed, the control programs the FPGA capture,
 * then starts a worker loop. The loop triggers a capture, reads interleaved I/Q shorts from RAM,
 * scales them to doubles and passes them to the FFT and time-graph routines. The UI thread and the
 * worker share m_state, SampCount/tempSampCount, Rx1dataplot, obsRxData and the MykonosVariables
 * flags obsRxBusyCapture and waitFileLoaded; Play and Stop spin on obsRxBusyCapture until a
 * capture finishes. Two ManualResetEvents pace the loop, and the axis ranges are kept in decimal
 * fields that move to and from the settings store and are clamped in the zoom and axis-click
 * handlers.
 */
using DorreRex;
using DorreRex.Enums;
using DataClass;
using Telritix.Generic;
using ZedGraph;
using RALDAREN.Signal.Analysis;
using DotNETRoutines.Constants;
using DotNETRoutines;
using PTDDSwitching;
using Telritix.LogWindow;
using System;
using System.Reflection;
using System.Windows.Forms;
using WizardView;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.ComponentModel.Composition;
using System.Windows;
using System.Diagnostics;
using System.IO;

namespace Telritix.Views
{
    /// <summary>
    /// Exported through MEF under IViewsInterface so the host can compose it as one of its views.
    /// The designer controls it owns exist only after CreateView has run InitializeComponent. Any
    /// member that touches a control or a graph pane must therefore come after CreateView.
    /// </summary>
    [Export(typeof(IViewsInterface))]
    public class DataObsPages : UserControl, IViewsInterface
    {
        /// <summary>
        /// Shared error log singleton; each catch block below that logs passes it the message, the
        /// stack trace and the name of the failing method.
        /// </summary>
        private Log LogErrors = Log.Instance;
        /// <summary>
        /// Cleared when ThreadProc starts, and set again when it leaves its loop or when Play
        /// fails. ThreadRunningStatus reads it to report whether the worker is idle.
        /// </summary>
        public bool b_ObsThreadNotRunning = true;
        public const string m_viewName = "ObsRx Sniffer Data";
        /// <summary>
        /// Singleton holding the shared radio state this view reads and writes: sampling rates, the
        /// selected obs channel, trigger mode, LO frequencies and the bit flags that mark running
        /// transceivers and calibrations.
        /// </summary>
        private Variables MykonosVariables = Variables.Instance;
        /// <summary>
        /// Sampling rate in MHz that is latched when Play is pressed, taken from either the obs
        /// rate or the sniffer rate. It sets the FFT bin spacing and the XDelta value in the saved
        /// file header.
        /// </summary>
        private double obsRxSamplingFreq;
        /// <summary>
        /// Static, so every instance shares it. SetGraphProperties overwrites it with SampCount,
        /// and the time-graph update clears a point list once that list reaches this count.
        /// </summary>
        private static int ZedGraphTxPlotMaxCount = 1048576;
        private ClosingView m_closingDelegate;
        private ViewsMEFHandler m_views;
        UpdateStatus1 waitForTx;
        /// <summary>
        /// RxMaxDataValue turns the normalised samples in the range -1..1 back into ADC code units
        /// for plotting; for example 0.5 × 32768 = 16384. GraphScaleFont sets every axis and title
        /// font size. PanelMinimumSize is the splitter minimum restored after a drag.
        /// </summary>
        public static int RxMaxDataValue = 32768, GraphScaleFont = 13, PanelMinimumSize = 25;
        /// <summary>
        /// Output formats for saved I/Q files. The save dialog's FilterIndex values 1, 2 and 3 map
        /// onto these in order. Only AddHeader makes WriteIQDataFileOpen emit header lines.
        /// </summary>
        public enum FileOptionEnum
        {
            AddHeader = 0,
            NoHeader_TabDelimited = 1,
            NoHeader_CommaDelimited = 2
        };

        /// <summary>
        /// Small nested helper whose only method prints a transaction type and a balance to the
        /// console; nothing else in the view depends on it.
        /// </summary>
        public class MSGCreater
        {
            /// <summary>
            /// Writes one formatted line to standard output and has no other effect.
            /// </summary>
            public void SendSMS(string transType, double balance)
            {
                Console.WriteLine("Transaction Type {0} CurrentBalance {1} ", transType, balance);
            }
        }

        /// <summary>
        /// True while the stats panel is shown. Calc_StatisticsObsRx fills the grid only when it is
        /// true, and obsRxStats_Click toggles it.
        /// </summary>
        bool bCalcStat = false;
        /// <summary>
        /// Filled as an out value by each FFT in UpdateRx1GraphView and read by
        /// Calc_StatisticsObsRx. It keeps the last result when an FFT is skipped.
        /// </summary>
        RaldarenMathLibrary.RaldarenMath.FftAnalysis analysisDataRx1;
        public decimal Freq_MinimumValue = -1000; public decimal Freq_MaximumValue = 1000;
        /// <summary>
        /// dBFS limits for the spectrum Y axis. The frequency zoom handler clamps to them and the
        /// Y-axis dialog uses them as its bounds.
        /// </summary>
        public decimal dbFs_MinimumValue = -200; public decimal dbFs_MaximumValue = 100;
        /// <summary>
        /// Time limits for the X axis in microseconds. The time zoom handler clamps the axis
        /// maximum to Time_Max_MaximumValue, and the time dialog uses Time_Max_MinimumValue as its
        /// lower bound.
        /// </summary>
        public decimal Time_Min_MaximumValue = 100000; public decimal Time_Max_MinimumValue = 1;
        public decimal Time_Max_MaximumValue = 100000;
        /// <summary>
        /// ADC code limits for the time graph's Y axis, set slightly wider than the 16-bit range
        /// ±32768 that the scaled samples can reach. Both the zoom clamp and the ADC dialog use
        /// them.
        /// </summary>
        public decimal ADC_MinimumValue = -33000; public decimal ADC_MaximumValue = 33000;
        /// <summary>
        /// Records the final flag passed to DestroyView.
        /// </summary>
        private bool m_finalDestroy;
        /// <summary>
        /// Gates the redraw at the end of UpdateRx1TimeGraphView; it starts true.
        /// </summary>
        private bool m_TimeGraphUpdate = true;
        /// <summary>
        /// Cached panes of the two graph controls, reassigned in SetGraphProperties.
        /// RxView_XYAxisScalePropertiesUpdate and the zoom handlers read them directly, so
        /// SetGraphProperties must run first.
        /// </summary>
        private GraphPane XYPane; GraphPane timePane;
        private int ITRollingBufferSize;
        private LineItem xyLine, timeLine_I, timeLine_Q, xy1Line, timeLine1_I, timeLine1_Q;
        /// <summary>
        /// Serialises the FFT in UpdateRx1GraphView so that two overlapping calls cannot overwrite
        /// fftMagnitude_dBFS and analysisDataRx1 at the same time.
        /// </summary>
        private object m_lock = new object(); // used for sync
        /// <summary>
        /// Pause gate for the worker loop. It starts signalled, so the loop runs; PausePlotting
        /// resets it and the loop then blocks in WaitOne until ResumePlotting or StopSignalPlotting
        /// sets it again.
        /// </summary>
        private ManualResetEvent plotPauseEvent = new ManualResetEvent(true);
        /// <summary>
        /// Shutdown request. It starts unsignalled and StopSignalPlotting sets it. The loop polls
        /// it with a zero timeout right after passing the pause gate, and ThreadProc resets it when
        /// it starts.
        /// </summary>
        private ManualResetEvent plotShutdownEvent = new ManualResetEvent(false);
        /// <summary>
        /// Volatile because the UI thread writes it while other code reads it. While it is set,
        /// PausePlotting and ResumePlotting do nothing.
        /// </summary>
        private volatile bool m_stopThread;
        /// <summary>
        /// Run state of the view. The worker loop captures only in PLAY; in any other state it
        /// returns straight to the pause gate.
        /// </summary>
        public enum STATE { STOP, PAUSE, PLAY };
        public STATE m_state;
        /// <summary>
        /// Chosen save format plus the writer, target path and counter used when the user saves the
        /// last capture to a text file.
        /// </summary>
        private FileOptionEnum rxFileSaveOpt;
        private StreamWriter Rx1writer;
        private int RxFileWriteCount;
        private String Rx1SaveDataFile;
        /// <summary>
        /// Non-null while a worker thread exists. Play starts a new thread only when it is null,
        /// and ThreadProc nulls it on exit, as do Start's failure path, StopThread and the Stop
        /// mouse-up handler.
        /// </summary>
        protected Thread m_workerThread;
        private ThreadStart m_threadDelegate;
        /// <summary>
        /// Measures the time since the last stats refresh. RxDataGraphUpdateView refreshes the grid
        /// once 100 ms have passed, then restarts it.
        /// </summary>
        private Stopwatch fftAnalysisObsRx = new Stopwatch();

        public enum Presets
        {
            SingleTone,
            TwoTone,
            DAC,
        }



        /// <summary>
        /// Name of the active plot tab. Both redraw helpers invalidate the graphs only while it
        /// equals "ObsDataPlot", and UserCntlRxDataPlotChosen sets it to null for any other tab.
        /// </summary>
        private String m_CurrentTabName = "ObsDataPlot";
        /// <summary>
        /// Current axis ranges: dBFS for the spectrum Y axis, MHz for frequency, ADC codes for the
        /// time Y axis and microseconds for time. LoadParams and SaveParams move them to and from
        /// the settings. Time_Min_MinimumValue has no initialiser, so it is 0, which sets the time
        /// X axis floor.
        /// </summary>
        public decimal dbFs_Max, dbFs_Min, Freq_Max, Freq_Min, ADC_Code_Max, ADC_Code_Min, Time_Max, Time_Min,
       Time_Min_MinimumValue;
        // Progress bar values
        int SampCount, tempSampCount;
        /// <summary>
        /// Backing store for b_RxTxViewInterfaceSaveOption. The save button sets it to true.
        /// </summary>
        bool b_SaveOption;
        /// <summary>
        /// Set while the mouse button is held on a graph. While either is true, the matching graph
        /// skips data updates and redraws so that a drag zoom is not disturbed.
        /// </summary>
        bool m_ZoomdragFreq, m_ZoomdragTime;
        /// <summary>
        /// Interleaved I,Q doubles scaled to -1..1. SetGraphProperties allocates it at 2 ×
        /// SampCount entries, and the worker fills it from obsRxData.
        /// </summary>
        double[] Rx1dataplot;
        /// <summary>
        /// Analysis window of SampCount points, replaced by the library's Blackman-Harris array
        /// each time the buffers are rebuilt.
        /// </summary>
        double[] wnd_data;
        public bool b_RxTxViewInterfaceSaveOptionRx1;
        /// <summary>
        /// timeX_Rx counts plotted points in the direct-plot path. ts is microseconds per
        /// interleaved entry, 1/(2 × rate in MHz); for example 100 MHz gives 0.005 µs.
        /// </summary>
        int timeX_Rx; double ts;
        public bool b_RxTxViewInterfaceSaveOption
        {
            get { return this.b_SaveOption; }
            set { this.b_SaveOption = value; }
        }

        /// <summary>
        /// Graph control that raised the last time-axis zoom. UpdateRx1TimeGraphView passes it to
        /// the zoom redraw when the time pane's zoom stack is not empty.
        /// </summary>
        ZedGraphControl ZedGraphZoomEventSenderCommon;

        /// <summary>
        /// Bit flags for FFT metrics, one bit per calculation. All is 0x7F, the OR of the seven
        /// single bits from 0x01 to 0x40.
        /// </summary>
        public enum StandardCalculations
        {
            /// <summary>Do not preform any standard calculations</summary>
            None = 0x00,

            /// <summary>Preform ABN calculations on FFT data</summary>
            ABN = 0x01,

            /// <summary>Preform NPH calculation on FFT data</summary>
            NPH = 0x02,

            /// <summary>Preform SNR calculation on FFT data</summary>
            SNR = 0x04,

            /// <summary>Preform FSNR calculation on FFT data</summary>
            SNRFS = 0x08,

            /// <summary>Preform SFDR calculation on FFT data</summary>
            SFDR = 0x10,

            /// <summary>Preform THD calculation on FFT data</summary>
            THD = 0x20,

            /// <summary>Preform SINAD calculation on FFT data</summary>
            SINAD = 0x40,

            /// <summary>Preform all standard calculations on FFT data</summary>
            All = 0x7F
        };

        /// <summary>
        /// Magnitudes in dBFS from the last FFT that ran, one value per bin; the spectrum curve is
        /// built from it.
        /// </summary>
        double[] fftMagnitude_dBFS;
        /// <summary>
        /// Interface members with fixed values: port 0 and an empty address.
        /// </summary>
        public int PortNum
        {
            get { return 0; } }
        public String TCP_Address
        { get { return ""; } 
        }

        /// <summary>
        /// Designer-created components and controls. InitializeComponent assigns them all, and
        /// components owns the timer and image list that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageObsData;
        public ZedGraph.ZedGraphControl zedGraphTime;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripStop;
        private System.Windows.Forms.ToolStripButton toolStripPlay;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TabControl tabCntlObsDataPlot;
        private System.Windows.Forms.CheckBox cbQplot;
        private System.Windows.Forms.CheckBox cbIplot;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.SplitContainer RxsplitResults;
        private System.Windows.Forms.SplitContainer RxsplitPlot;
        public ZedGraph.ZedGraphControl zedGraphfreq;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRxFreq;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRxTime;
        private System.Windows.Forms.ToolStripButton obsRxStats;
        private System.Windows.Forms.GroupBox gbObsRxStats;
        private System.Windows.Forms.DataGridView dgvObsFftStats;
        private System.Windows.Forms.ToolStripButton toolStripBtnSaveViewSettings;
        private DataObsResults ucDataObsResults;
        private System.Windows.Forms.Label lbl_FreqGraphWarning;
        private System.Windows.Forms.Label lbl_TimeGraphWarning;
        private System.Windows.Forms.CheckBox cbxAutoScaleTime;

        #region IViews Interface
        /// <summary>
        /// Editable point lists behind the time and spectrum curves. The zoom path and the
        /// decimation helpers swap them through pList_time_Izoom/Qzoom and pListI/pListQ, which
        /// point to the same lists.
        /// </summary>
        private IPointListEdit pList_time_Rx_I, pList_time_Rx_Q, pList_time_Izoom, pList_time_Qzoom, pListI,
          pListQ, pList_Rx;
        /// <summary>
        /// Microseconds per interleaved entry in the zoomed time path, computed the same way as ts.
        /// </summary>
        double tsec;
        /// <summary>
        /// Raw 16-bit I/Q values from the last RAM read, interleaved I0,Q0,I1,Q1 and so on. It is
        /// an empty array while the internal path is selected.
        /// </summary>
        private short[] obsRxData;

        /// <summary>
        /// Tells the host this view belongs to the Rx group.
        /// </summary>
        public ViewType GetViewType
        {
            get { return ViewType.Rx; }
        }

        public string GetName
        {
            get { return m_viewName; }
        }

        /// <summary>
        /// The view reports that it cannot exist by itself in the host.
        /// </summary>
        public bool CanLiveAlone
        {
            get { return false; }
        }

        /// <summary>
        /// Interface hook with an empty body here.
        /// </summary>
        public void updatebtnEnable()
        {

        }


        //!---------------------------------------------------------
        //! Function name:	PausePlotting()
        //!
        //! Description:	Pause Plotting
        //!
        //! Inputs:			None
        //!
        //! Outputs:		None
        //---------------------------------------------------------
        public void PausePlotting()
        {
            // A pause is ignored while the thread is stopping or after a save has been requested
            // through the save button, so in those cases the loop keeps capturing.
            if (!m_stopThread && !b_RxTxViewInterfaceSaveOptionRx1)
            {
                plotPauseEvent.Reset();
            }
        }

        //!---------------------------------------------------------
        //! Function name:	ResumePlotting()
        //!
        //! Description:	Resume plotting
        //!
        //! Inputs:			None
        //!
        //! Outputs:		None
        //---------------------------------------------------------
        public void ResumePlotting()
        {
            // Re-opens the pause gate unless the thread has been told to stop.
            if (!m_stopThread)
            {
                plotPauseEvent.Set();
            }
        }

        //!---------------------------------------------------------
        //! Function name:	StopSignalPlotting()	
        //!
        //! Description:	Stop plotting
        //!
        //! Inputs:			None
        //!
        //! Outputs:		None 
        //!---------------------------------------------------------
        public void StopSignalPlotting()
        {
            // Shutdown is set before the pause gate is opened, so a loop blocked on the pause gate
            // wakes up, sees the shutdown at once and leaves rather than running one more capture.
            plotShutdownEvent.Set();
            plotPauseEvent.Set();
        }

        //!---------------------------------------------------------
        //! Function name:	StartPlotting(double FrameTime, double txLaneRateDiv40_Mhz)	
        //!
        //! Description:	Start Plotting
        //!
        //! Inputs:			None
        //!
        //! Outputs:		None 
        //!---------------------------------------------------------
        public void StartPlotting(double FrameTime, double txLaneRateDiv40_Mhz)
        {
            // Maps the shared obs channel index onto the results control's channel value before
            // starting. Any index other than OBS1 or OBS2 leaves the current value as it is.
            switch (MykonosVariables.obsch)
            {
                case ((int)Telritix.Mykonos.Mykonos.m_obsRx.OBS1):
                    this.ucDataObsResults.ObsChnl_value = DorreRex.Mykonos.OBSRXCHANNEL.OBS_RX1_TX_LO;
                    break;
                case ((int)Telritix.Mykonos.Mykonos.m_obsRx.OBS2):
                    this.ucDataObsResults.ObsChnl_value = DorreRex.Mykonos.OBSRXCHANNEL.OBS_RX2_TX_LO;
                    break;
            }
            // Runs the Play button handler directly, with a null sender, so a start from the host
            // follows the same checks and setup as a click.
            toolStripPlay_Click(null, null);
        }

        //!---------------------------------------------------------
        //! Function name:	DisconnectClicked()
        //!
        //! Description:	Stop Plotting
        //!
        //! Inputs:			blank
        //!
        //! Outputs:		blank
        //---------------------------------------------------------
        public void DisconnectClicked()
        {
            // A host disconnect goes through the Stop click handler, which sets STOP and flips the
            // toolbar buttons.
            toolStripStop_Click(null, null);
        }



        public void UpdateTrackingCalsCheckBox()
        {
        }

        public void InitDataGridView()
        {

            // Fetches the API singleton and does nothing else with it.
            MykonosAPI mykAPI = MykonosAPI.Instance;
        }

        /// <summary>
        /// Set true only while this view's FFT runs. Before running its own FFT, this view reads
        /// the same flag on the "Transmit Data" view.
        /// </summary>
        public bool b_SignalFFT { get; set; }

        /// <summary>
        /// DataObsPages Constructor
        /// </summary>
        public DataObsPages()
        {
        }

        //! --------------------------------------------------------------
        //! Function name:	CreateView(Form owner, Panel panel)
        //!
        //! Description:	View creation called when view is instantiated by PTDD
        //!
        //! Inputs:		            owner (main page), panel (view panel)
        //!
        //! Outputs:		        true
        //! ---------------------------------------------------------------
        public bool CreateView(Form owner, Panel panel)
        {
            // Designer controls are built here instead of in the constructor, so the view is only
            // usable after the host calls CreateView. Every failure is logged, and the method
            // still returns true.
            try
            {

                InitializeComponent();
                lbl_FreqGraphWarning.Visible = false;
                lbl_TimeGraphWarning.Visible = false;
                // If no Config view is loaded, the results control keeps the null API and LO
                // references set by the designer.
                ConfigPages m_config = (ConfigPages)(ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config"));
                if (m_config != null)
                {
                    this.ucDataObsResults.mykonosAPI = MykonosAPI.Instance;
                    this.ucDataObsResults.FreqLo = m_config.ucFreqLO;
                }


                // LoadParams also calls into ucDataObsResults, so it must follow
                // InitializeComponent.
                LoadParams();


                // Adds the control to the host panel so it has a real size before the split layout
                // below is computed.
                panel.Controls.Add(this);
                InitDataGridView();
                //!* disable save button untill play and stop have been pressed *!//
                toolStripBtnSaveViewSettings.Enabled = false;

                // Builds both panes before Update runs. Update calls
                // RxView_XYAxisScalePropertiesUpdate, which reads XYPane and timePane and would
                // fail if they were still null.
                SetGraphProperties();
                Update(owner);

                // Splits the two graphs evenly; the guard skips this when the layout has no height
                // yet.
                if (this.RxsplitPlot.Height > 0)
                    this.RxsplitPlot.SplitterDistance = this.RxsplitPlot.Height / 2;
            }
            catch (Exception e1)
            {
                // Reports the failure to the user and then logs it.
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Failed to get Details from device", true);
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);

            }
            return true;
        }

        /// <summary>
        /// Restores the stored page settings by name. Each value string is converted to the type
        /// named in the entry with Convert.ChangeType. The first failure, such as an unknown type
        /// name, ends the loop: earlier entries stay applied, and LoadParams and the success
        /// message are skipped.
        /// </summary>
        private void btnLoadSetup_Click(object sender, EventArgs e)
        {
            try
            {
                GuiSettings GuiParams = GuiSettings.Instance;
                GuiParams.LoadGuiSettings();
                List<Setting> settingList = GuiParams.PageSettings.ObsSetting;
                foreach (Setting ss in settingList)
                {
                    string valueset = ss.Value;
                    string name = ss.Name;
                    string typeset = ss.Type;

                    if (typeset.Contains("Collection"))
                    {
                        // Collection-typed entries are first built from the stored string through
                        // GetStringCollection.
                        DataObsPage.Properties.Settings.Default[name] = GuiParams.GetStringCollection(valueset);
                    }

                    DataObsPage.Properties.Settings.Default[name]
                        = Convert.ChangeType(valueset,
                        Type.GetType(typeset));

                }
                // Copies the freshly loaded settings into the axis fields and the results control.
                LoadParams();
                GuiParams.FileLoadedOk = true;
                // The success box appears only once every page has reported a successful load.
                if (GuiParams.IsAllFilesLoaded())
                    MessageBox.Show("Setup file Successfully loaded.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
            }

        }


        /// <summary>
        /// Copies the persisted axis ranges into the fields. They reach the panes only when
        /// SetGraphProperties or RxView_XYAxisScalePropertiesUpdate runs with an empty zoom stack.
        /// </summary>
        private void LoadParams()
        {
            dbFs_Max = DataObsPage.Properties.Settings.Default.dbFs_Max;
            dbFs_Min = DataObsPage.Properties.Settings.Default.dbFs_Min;
            ADC_Code_Max = DataObsPage.Properties.Settings.Default.ADC_Code_Max;
            ADC_Code_Min = DataObsPage.Properties.Settings.Default.ADC_Code_Min;
            Freq_Max = DataObsPage.Properties.Settings.Default.Freq_Max;
            Freq_Min = DataObsPage.Properties.Settings.Default.Freq_Min;
            Time_Max = DataObsPage.Properties.Settings.Default.Time_Max;
            Time_Min = DataObsPage.Properties.Settings.Default.Time_Min;
            ucDataObsResults.LoadParams();
        }

        /// <summary>
        /// Mirror of LoadParams: pushes the current axis fields, and then the results control's
        /// values, into the settings store.
        /// </summary>
        private void SaveParams()
        {
            DataObsPage.Properties.Settings.Default.dbFs_Max = dbFs_Max;
            DataObsPage.Properties.Settings.Default.dbFs_Min = dbFs_Min;
            DataObsPage.Properties.Settings.Default.ADC_Code_Max = ADC_Code_Max;
            DataObsPage.Properties.Settings.Default.ADC_Code_Min = ADC_Code_Min;
            DataObsPage.Properties.Settings.Default.Freq_Max = Freq_Max;
            DataObsPage.Properties.Settings.Default.Freq_Min = Freq_Min;
            DataObsPage.Properties.Settings.Default.Time_Max = Time_Max;
            DataObsPage.Properties.Settings.Default.Time_Min = Time_Min;
            ucDataObsResults.SaveParams();

        }

        /// <summary>
        /// Calls SaveParams first so the settings store holds the current axis ranges. Then each
        /// non-null setting is serialised as a type name, a name and a string. The GUI settings are
        /// reloaded, only the obs section is replaced, and the result is saved.
        /// </summary>
        private void btnSaveSetup_Click(object sender, EventArgs e)
        {
            SaveParams();
            GuiSettings GuiParams = GuiSettings.Instance;
            List<Setting> settingList = new List<Setting>();

            foreach (System.Configuration.SettingsProperty v in DataObsPage.Properties.Settings.Default.Properties)
            {
                object s = DataObsPage.Properties.Settings.Default[v.Name];
                // Null settings are skipped and are not written at all.
                if (s != null)
                {

                    settingList.Add(new Setting(
                        s.GetType().ToString(),
                        ((System.Configuration.SettingsProperty)(v)).Name,
                        GuiParams.GetString(s)));
                }


            }
            GuiParams.LoadGuiSettings();
            GuiParams.PageSettings.ObsSetting = settingList;
            GuiParams.SaveGuiParams();

        }



        /// <summary>
        /// Whatever the coordinates, this re-selects the RX1 data path on the FPGA; failures are
        /// logged and printed.
        /// </summary>
        public void MoveView(int x, int y)
        {
            try
            {
                MykonosAPI mykAPI = Telritix.Generic.MykonosAPI.Instance;
                mykAPI.FpgaMykonos.enableRxDataPaths(FpgaMykonos.RX_DATAPATH.RX1_DATAPATH);
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);

            }
        }

        /// <summary>
        /// Stops the loop through the events, restores the Play and Stop buttons and, if a save had
        /// been requested, closes the writer and opens the save dialog again. The final flag is
        /// stored for later use.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            // Setting the stop flag first makes PausePlotting and ResumePlotting ignore calls that
            // arrive during teardown.
            m_stopThread = true;
            StopSignalPlotting();
            m_workerThread = null;
            try
            {
                if (toolStripPlay.Enabled == false)
                {
                    toolStripPlay.Enabled = true;
                    toolStripStop.Enabled = false;
                }

                // A pending save closes the current writer before the save handler runs again.
                if (b_RxTxViewInterfaceSaveOptionRx1)
                {
                    WriteIQDataFileClose(Rx1writer);
                    toolStripBtnSaveViewSettings_Click(null, null);
                }

            }
            catch { }
            // Wait for the worker thread to finish
            if (m_workerThread != null)
            {
                m_workerThread.Join();
            }

            m_finalDestroy = final;
            return true;
        }

        /// <summary>
        /// Determine the worker thread is closed or not
        /// </summary>
        /// <returns></returns>
        public bool ThreadRunningStatus()
        {
            // True means no capture thread is active: either none was created or the worker has
            // cleared its running flag.
            if (m_workerThread == null)
            {
                return true;
            }

            if (b_ObsThreadNotRunning)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The argument works inversely: true disables the plot tab control and false enables it.
        /// </summary>
        public void UpdatePlayEnabled(bool enable)
        {
            if (enable)
            {
                this.tabCntlObsDataPlot.Enabled = false;
            }
            else
            {
                this.tabCntlObsDataPlot.Enabled = true;
            }
        }

        /// <summary>
        /// A null argument means nothing is refreshed. Otherwise the tab control is enabled for the
        /// matching device, the shared channel is pushed to the results control and the axes are
        /// rescaled.
        /// </summary>
        public void Update(Object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (GUIVersions.IsMykonosDevice == true)
            {
                if (this.tabCntlObsDataPlot != null)
                {
                    this.tabCntlObsDataPlot.Enabled = true;
                }
            }
            ucDataObsResults.UpdateObsChanl(MykonosVariables.obsch);
            RxView_XYAxisScalePropertiesUpdate();
        }

        public bool Save(string viewname)
        {
            return true;
        }

        public ClosingView ClosingDelegate
        {
            get { return m_closingDelegate; }
            set { m_closingDelegate = value; }
        }
        public ViewsMEFHandler ViewHandler
        {
            get { return m_views; }
            set { m_views = value; }
        }

        /// <summary>
        /// Stops only when the Stop button is enabled, that is, while playing. A non-null argument
        /// also locks the plot tab.
        /// </summary>
        public void StopPlotting(Object obj)
        {

            if (this.toolStripStop.Enabled == true)
            {
                toolStripStop_Click(null, null);
            }
            if (obj != null)
            {
                this.tabCntlObsDataPlot.Enabled = false;

            }
        }
        public void UpdateRadioOnOffButton()
        {

        }

        #endregion

        /// <summary>
        /// Spins until no capture is in flight, aborts the worker, then clears bit 0x04 in
        /// transceiversRunning, which is the bit Play sets for this view.
        /// </summary>
        public void StopThread()
        {
            // Thread running so kill it
            if (m_workerThread != null)
            {
                do
                { }
                while (MykonosVariables.obsRxBusyCapture == true);
                m_workerThread.Abort();
                m_workerThread = null;
                m_stopThread = true;
                MykonosVariables.transceiversRunning &= ~0x04;
            }
        }


        public void ClementeCalibrationStatusUpdateView(int status)
        {

        }
        
        public void CleCalibrationRxUpdateTemp()
        {

        }

        public void stopTrackingCals(bool stopCals)
        {

        }

        /// <summary>
        /// Warns about each kind of configuration change while a board is connected, overrides the
        /// obs channel when TDD is on and then sets the toolbar buttons to match the run state. If
        /// no Config view is loaded, the cast yields null and the exception is logged.
        /// </summary>
        public void UpdateFrequencyInfo_AllViews()
        {
            try
            {
                MykonosAPI mykAPI = MykonosAPI.Instance;
                // Check to see if the Instrument is in TDD Tab
                ConfigPages configPages = (ConfigPages)(ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config"));
                if (configPages.ObsChannelChanged)
                {
                    if (MykonosAPI.Instance.IsBoardConnected == true) // if board is connected to program
                    {
                        string message = "Part should be programmed after changing the ObsRx channel configuration";
                        // The warning text changes to a programming reminder when the device has
                        // not been programmed yet.
                        if (!MykonosVariables.deviceProgrammed)
                        {
                            message = "Part should be programmed before Recieving a tone";
                        }
                        System.Windows.Forms.MessageBox.Show(message, "Device Configuration",
                                           System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                if (configPages.ucProfile.ObsProfileChanged)
                {
                    if (MykonosAPI.Instance.IsBoardConnected == true) // if board is connected to program
                    {
                            System.Windows.Forms.MessageBox.Show("Part should be programmed after changing the ObsRx profile configuration", "Device Configuration",
                                               System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                if (configPages.ucProfile.SnfProfileChanged)
                {
                    if (MykonosAPI.Instance.IsBoardConnected == true) // if board is connected to program
                    {
                            System.Windows.Forms.MessageBox.Show("Part should be programmed after changing the Sniffer profile configuration", "Device Configuration",
                                               System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
                TDDSwitching tddTabData = (TDDSwitching)(ViewsMEFHandler.Instance.GetViewFromLoadedViews("TDD/FDD Switching"));
                // When TDD switching is active, its channel selection replaces the user's choice
                // without raising change events.
                if (tddTabData != null && tddTabData.IsTddEnabled)
                {
                    ucDataObsResults.SetObsChannelSansEvent(tddTabData.GetObsChannelToUse());
                }
                this.ucDataObsResults.FreqLo = configPages.ucFreqLO;
                this.ucDataObsResults.UpdateCtrl(m_state);


                // Button states: while playing, Play is off and Stop is on; with the radio on,
                // Play is on; after init only, both are off. The save button is always disabled
                // afterwards.
                if (m_state == STATE.PLAY)
                {
                    toolStripPlay.Enabled = false;
                    toolStripStop.Enabled = true;
                }
                else if (Telritix.Generic.MykonosAPI.Instance.Mykonos.GetRadioOn())
                {
                    toolStripPlay.Enabled = true;
                }
                else if (Telritix.Generic.MykonosAPI.Instance.Mykonos.GetRadioInit())
                {
                    toolStripPlay.Enabled = false;
                    toolStripStop.Enabled = false;
                }
                this.toolStripBtnSaveViewSettings.Enabled = false;
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
            }

        }

        public void cleAsynENSM(int deviceindex, int data)
        {


        }

        public void cleAsynRSSI(int deviceindex, int rx1RSSIMSB, int rx1RSSILSB, int rx2RSSIMSB, int rx2RSSILSB)
        {

        }

        public void cleAsynGain(int deviceindex, int rx1Gain, int rx2Gain)
        {

        }

        /// <summary>
        /// Access Config Page  variables
        /// </summary>
        private void ConfigPageAccess()
        {
        }


        /// <summary>
        /// Refuses to start unless the ObsRx JESD link is in sync. It then waits for any capture in
        /// progress, marks the view as running, rebuilds the graphs, programs the capture and
        /// starts the worker if none exists.
        /// </summary>
        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            MykonosAPI MykonosAPI = MykonosAPI.Instance;
            if (MykonosVariables.orxSyncStatus == false)
            {
                MessageBox.Show("The JESD \"ObsRx Link\" is not working. Please refer to quick start guide for correct setup.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Busy-waits until the worker finishes its current capture so the FPGA is not
            // reprogrammed in the middle of a capture.
            do { } while (MykonosVariables.obsRxBusyCapture == true);
            // Bit 0x04 marks this view as a running transceiver; StopThread and the Stop mouse-up
            // handler clear it.
            MykonosVariables.transceiversRunning |= 0x04;
            try
            {
                zedGraphTime.IsEnableZoom = true;
                zedGraphfreq.IsEnableZoom = true;
                timeX_Rx = 0;
                if (m_state == STATE.STOP)
                {
                    m_state = STATE.PLAY;
                    toolStripPlay.Enabled = false;
                    toolStripStop.Enabled = true;
                }
                toolStripPlay.Enabled = false;
                // SetGraphProperties re-reads the sample count here, so SampCount is current
                // before it is used for the capture length below.
                SetGraphProperties();
                zedGraphTime.IsEnableZoom = true;
                zedGraphfreq.IsEnableZoom = true;
                zedGraphTime.AxisChange();
                zedGraphTime.RestoreScale(this.timePane);
                toolStripStop.Enabled = true;
                toolStripBtnSaveViewSettings.Enabled = false;
                // Throws OverflowException for gains above 255, which sends control into the catch
                // and stops the view.
                byte g = Convert.ToByte(this.ucDataObsResults.Obs1Gain_value);
                // The selected channel decides which rate drives the frequency axis, the FFT bin
                // width and the displayed Fs.
                if (this.ucDataObsResults.IsOrxChanelSelected())
                {
                    obsRxSamplingFreq = MykonosVariables.obsSamplingRate;
                    this.ucDataObsResults.Fs_Mhz_value = MykonosVariables.obsSamplingRate;
                }
                else
                {
                    obsRxSamplingFreq = MykonosVariables.snifferSamplingRate;
                    this.ucDataObsResults.Fs_Mhz_value = MykonosVariables.snifferSamplingRate;
                }
                
                MykonosAPI.FpgaMykonos.enableRxDataPaths(FpgaMykonos.RX_DATAPATH.RX1_DATAPATH);
                MykonosAPI.FpgaMykonos.setRxCaptureSamples(FpgaMykonos.RXCAPTURE.RX1_OBS, (uint)(SampCount * 2));
                // Trigger modes 0 to 3 map to the four FPGA trigger types. Any other value leaves
                // the FPGA trigger as it was.
                switch (MykonosVariables.rxTrigger)
                {
                    case 0:
                        MykonosAPI.FpgaMykonos.setRxTrigger(FpgaMykonos.RXTRIGGER.NORMAL);
                        break;
                    case 1:
                        MykonosAPI.FpgaMykonos.setRxTrigger(FpgaMykonos.RXTRIGGER.GATED_RISE);
                        break;
                    case 2:
                        MykonosAPI.FpgaMykonos.setRxTrigger(FpgaMykonos.RXTRIGGER.GATED_HIGH);
                        break;
                    case 3:
                        MykonosAPI.FpgaMykonos.setRxTrigger(FpgaMykonos.RXTRIGGER.NORMAL_AVERAGE);
                        break;
                }
                MykonosAPI.FpgaMykonos.enableRxDataPaths(FpgaMykonos.RX_DATAPATH.ORX1_DATAPATH);
                
                MykonosAPI.FpgaMykonos.CaptureRxData(true);

                m_state = STATE.PLAY;
                ucDataObsResults.UpdateCtrl(m_state);
                m_stopThread = false;

                // A second Play while the worker is alive only sets PLAY and does not start
                // another thread.
                if (m_workerThread == null)
                {
                    Start();
                }

            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
                // Failure path: the state is reset, the busy flag cleared, the Stop handler run,
                // and the Stop click handler re-attached, because the worker detaches it during
                // each capture.
                m_state = STATE.STOP;
                //!* Restoring the obscapture to false *!//
                MykonosVariables.obsRxBusyCapture = false;
                toolStripStop_Click(null, null);
                //!* Subscirebing again becasue of the exception in the try block *!//			            
                toolStripStop.Click += new EventHandler(toolStripStop_Click);
                fftAnalysisObsRx.Stop();
                m_workerThread = null;
                b_ObsThreadNotRunning = true;
            }
        }




        /// <summary>
        /// Clears and rebuilds both panes and their curves, re-reads and clamps the sample count,
        /// then reallocates the plot buffers and window. Axis ranges are reset only where the zoom
        /// stack is empty; the time pane's range is otherwise scaled to the new count.
        /// </summary>
        private void SetGraphProperties()
        {
            int oldSampCount = 0;

            zedGraphfreq.GraphPane.CurveList.Clear();
            XYPane = zedGraphfreq.GraphPane;
            XYPane.Title.Text = "Spectrum";
            XYPane.Title.FontSpec.Size = GraphScaleFont;
            XYPane.XAxis.Title.Text = "Frequency (MHz)";
            XYPane.XAxis.Title.IsOmitMag = true;
            XYPane.XAxis.Title.FontSpec.Size = GraphScaleFont;
            XYPane.YAxis.Title.FontSpec.Size = GraphScaleFont;
            XYPane.XAxis.Title.FontSpec.FontColor = Color.Black;
            XYPane.YAxis.Title.FontSpec.FontColor = Color.Black;
            XYPane.Title.FontSpec.FontColor = Color.Black;
            XYPane.XAxis.Scale.FontSpec.Size = GraphScaleFont;
            XYPane.YAxis.Scale.FontSpec.Size = GraphScaleFont;
            XYPane.IsFontsScaled = false;
            XYPane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            XYPane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            XYPane.YAxis.Title.Text = "Magnitude (dBFS)";
            // These take the previous SampCount, since the new count is only read further down.
            ITRollingBufferSize = SampCount;
            ZedGraphTxPlotMaxCount = SampCount;
            // Spectrum curves: index 0 (blue) is the one that UpdateRx1GraphView fetches and
            // fills.
            xyLine = XYPane.AddCurve("", null, Color.Blue, SymbolType.None);
            xy1Line = XYPane.AddCurve("", null, Color.Red, SymbolType.None);
            xyLine.Symbol.Fill = new Fill(Color.White, true);
            xyLine.Symbol.Size = 9;
            xy1Line.Symbol.Fill = new Fill(Color.White, true);
            xy1Line.Symbol.Size = 9;
            XYPane.YAxisList[0].MajorTic.IsOpposite = false;
            XYPane.YAxisList[0].MinorTic.IsOpposite = false;
            XYPane.XAxis.MajorTic.IsOpposite = false;
            XYPane.XAxis.MinorTic.IsOpposite = false;
            XYPane.XAxis.MinorTic.IsAllTics = false;
            XYPane.XAxis.MajorTic.IsAllTics = false;
            XYPane.YAxisList[0].MajorTic.IsAllTics = false;
            XYPane.YAxisList[0].MinorTic.IsAllTics = false;
            XYPane.XAxis.MajorGrid.IsVisible = true;
            XYPane.YAxis.MajorGrid.IsVisible = true;
            XYPane.XAxis.MinorGrid.IsVisible = true;

            // With no zoom active, the spectrum axes go back to the stored dBFS range and ±fs/2;
            // for example, 100 MHz gives −50 to 50 MHz.
            if (XYPane.ZoomStack.IsEmpty == true)
            {
                XYPane.YAxis.Scale.Max = (double)this.dbFs_Max;
                XYPane.YAxis.Scale.Min = (double)this.dbFs_Min;

                if (this.ucDataObsResults.IsOrxChanelSelected())
                {
                    Freq_Max = (decimal)(MykonosVariables.obsSamplingRate / 2);
                    Freq_Min = -(decimal)(MykonosVariables.obsSamplingRate / 2);
                }
                else
                {
                    Freq_Max = (decimal)(MykonosVariables.snifferSamplingRate / 2);
                    Freq_Min = -(decimal)(MykonosVariables.snifferSamplingRate / 2);
                }
                XYPane.XAxis.Scale.Min = (double)this.Freq_Min;
                XYPane.XAxis.Scale.Max = (double)this.Freq_Max;
            }
            FreqGraphRedraw();

            zedGraphfreq.AxisChange();
            zedGraphfreq.Invalidate();
            //!* Time Domain Graph *!// 
            zedGraphTime.GraphPane.CurveList.Clear();
            timePane = zedGraphTime.GraphPane;
            timePane.Title.Text = "Time Domain";
            timePane.Title.FontSpec.Size = GraphScaleFont;
            timePane.XAxis.Title.Text = "Time (usec)";
            timePane.XAxis.Title.FontSpec.Size = GraphScaleFont;
            timePane.YAxis.Title.FontSpec.Size = GraphScaleFont;
            timePane.XAxis.Title.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Title.FontSpec.FontColor = Color.Black;
            timePane.Title.FontSpec.FontColor = Color.Black;
            timePane.XAxis.Scale.FontSpec.Size = GraphScaleFont;
            timePane.YAxis.Scale.FontSpec.Size = GraphScaleFont;
            timePane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Title.Text = "ADC Code";
            timePane.IsFontsScaled = false;
            timeLine_I = timePane.AddCurve("", null, Color.Blue, SymbolType.None);
            timeLine_Q = timePane.AddCurve("", null, Color.Red, SymbolType.None);
            timeLine1_I = timePane.AddCurve("", null, Color.Green, SymbolType.None);
            timeLine1_Q = timePane.AddCurve("", null, Color.MediumPurple, SymbolType.None);
            timeLine_I.Symbol.Fill = new Fill(Color.White, Color.White, 45.0F);
            timeLine_I.Symbol.Size = 9;
            timeLine_I.Symbol.FirstSymbolScaleFactor = 0.5f;
            timePane.YAxisList[0].MajorTic.IsOpposite = false;
            timePane.YAxisList[0].MinorTic.IsOpposite = false;
            timePane.XAxis.MajorTic.IsOpposite = false;
            timePane.XAxis.MinorTic.IsOpposite = false;
            timePane.XAxis.MinorTic.IsAllTics = false;
            timePane.XAxis.MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MinorTic.IsAllTics = false;
            timePane.XAxis.Title.IsOmitMag = true;
            timePane.XAxis.Scale.Mag = 0;
            // The old count is kept so the zoomed time range can be rescaled after the count
            // changes.
            oldSampCount = SampCount;
            try
            {
                // tempSampCount receives the unclamped request. For a request of 1000, SampCount
                // becomes 8192 while tempSampCount stays 1000; the worker later clamps its copy to
                // 8192, finds the two equal and does not rebuild.
                this.SampCount = this.ucDataObsResults.NumSmpls_value;
                if (SampCount != oldSampCount)
                {
                    // A changed count clears the time zoom so the full-range branch below
                    // recomputes the axis.
                    timePane.ZoomStack.Clear();
                }
                tempSampCount = SampCount;
            }
            catch
            {
                // If the count cannot be read, 8192 is used.
                this.SampCount = 8192;
            } //Defalut buffer size
            // Bounds are 8192 to 4,000,000 samples; a request of 5,000,000 is cut to 4,000,000.
            if (SampCount > 4000000)//Maimum number of samples is 4M
                SampCount = 4000000;
            if (SampCount < 8192)//Minimum number of samples is 8192
                SampCount = 8192;
            Rx1dataplot = new double[2 * SampCount];
            wnd_data = new double[SampCount];// Array of window vectors
            WindowConstants analysisWindow = WindowConstants.BlackmanHarris;

            wnd_data = Signal.GetWindowArray(SampCount, analysisWindow);

            // The full time axis spans SampCount divided by the rate in MHz, in microseconds; for
            // example, 8192 samples at 100 MHz give 81.92 µs.
            if (timePane.ZoomStack.IsEmpty == true)
            {
                if (this.ucDataObsResults.IsOrxChanelSelected())
                {
                    timePane.XAxis.Scale.Max = (((double)SampCount) / ((double)MykonosVariables.obsSamplingRate));
                }
                else
                {
                    timePane.XAxis.Scale.Max = (((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate));
                }


                timePane.XAxis.Scale.Min = 0;
                Time_Max = (decimal)timePane.XAxis.Scale.Max;
                Time_Min = (decimal)timePane.XAxis.Scale.Min;
                timePane.YAxis.Scale.Max = (double)this.ADC_Code_Max;
                timePane.YAxis.Scale.Min = (double)this.ADC_Code_Min;
            }
            else
            {
                // Keeps a zoomed view at the same relative position: going from 8192 to 16384
                // samples turns a 10–20 µs view into 20–40 µs.
                timePane.XAxis.Scale.Max = (timePane.XAxis.Scale.Max / oldSampCount) * SampCount;
                timePane.XAxis.Scale.Min = (timePane.XAxis.Scale.Min / oldSampCount) * SampCount;
            }

            TimeGraphRedraw(true);
        }

        /// <summary>
        /// Re-applies the stored ranges to whichever panes are not zoomed, without rebuilding
        /// curves or buffers, then redraws. It depends on SetGraphProperties having assigned both
        /// panes.
        /// </summary>
        private void RxView_XYAxisScalePropertiesUpdate()
        {
            if (XYPane.ZoomStack.IsEmpty == true)
            {
                XYPane.YAxis.Scale.Max = (double)this.dbFs_Max;
                XYPane.YAxis.Scale.Min = (double)this.dbFs_Min;

                if (this.ucDataObsResults.IsOrxChanelSelected())
                {
                    Freq_Max = (decimal)(MykonosVariables.obsSamplingRate / 2);
                    Freq_Min = -(decimal)(MykonosVariables.obsSamplingRate / 2);
                }
                else
                {
                    Freq_Max = (decimal)(MykonosVariables.snifferSamplingRate / 2);
                    Freq_Min = -(decimal)(MykonosVariables.snifferSamplingRate / 2);
                }
                XYPane.XAxis.Scale.Min = (double)this.Freq_Min;
                XYPane.XAxis.Scale.Max = (double)this.Freq_Max;
            }
            if (timePane.ZoomStack.IsEmpty == true)
            {
                timePane.YAxis.Scale.Max = (double)this.ADC_Code_Max;
                timePane.YAxis.Scale.Min = (double)this.ADC_Code_Min;
                if (this.ucDataObsResults.IsOrxChanelSelected())
                {
                    timePane.XAxis.Scale.Max = (((double)SampCount) / ((double)MykonosVariables.obsSamplingRate));
                }
                else
                {
                    timePane.XAxis.Scale.Max = (((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate));
                }
                timePane.XAxis.Scale.Min = 0;
                Time_Max = (decimal)timePane.XAxis.Scale.Max;
                Time_Min = (decimal)timePane.XAxis.Scale.Min;
                timePane.XAxis.Scale.Mag = 0;
            }
            FreqGraphRedraw();
            TimeGraphRedraw(cbxAutoScaleTime.Checked);
        }


        /// <summary>
        /// Invalidates the spectrum only while the plot tab is active and no drag is under way.
        /// </summary>
        private void FreqGraphRedraw()
        {
            if (string.Equals(m_CurrentTabName, "ObsDataPlot"))
                if (m_ZoomdragFreq == false) zedGraphfreq.Invalidate();
        }

        /// <summary>
        /// With autoScale set, AxisChange recomputes the axis ranges from the data before the
        /// repaint. Any exception in the redraw is swallowed, so a bad repaint never reaches the
        /// worker loop.
        /// </summary>
        private void TimeGraphRedraw(bool autoScale)
        {
            if (string.Equals(m_CurrentTabName, "ObsDataPlot"))
            {
                try
                {
                    if (m_ZoomdragTime == false)
                    {
                        if (autoScale == true)
                        {
                            zedGraphTime.AxisChange();
                        }
                        if (m_ZoomdragTime == false) zedGraphTime.Invalidate();
                    }
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Sets STOP, flips the buttons and unlocks the results inputs, except in pin mode. The
        /// worker thread itself is stopped in the mouse-up handler that the designer also wires to
        /// this button.
        /// </summary>
        private void toolStripStop_Click(object sender, EventArgs e)
        {
            MykonosAPI.Instance.LogHeader("Obs Stop");
            toolStripStop.Enabled = false;
            toolStripPlay.Enabled = true;
            m_state = STATE.STOP;
            ucDataObsResults.Controls_enable(m_state, !MykonosAPI.Instance.Mykonos.IsInPinMode);
            toolStripBtnSaveViewSettings.Enabled = true;
        }

        /// <summary>
        /// Runs the complex FFT on obsRxData under m_lock, unless the Transmit view reports an FFT
        /// in progress, and rebuilds the spectrum points. When the FFT is skipped, the previous
        /// magnitudes are plotted again.
        /// </summary>
        private void UpdateRx1GraphView()
        {

            // Plot data
            double rxRate = obsRxSamplingFreq;
            try
            {
                xyLine = zedGraphfreq.GraphPane.CurveList[0] as LineItem;

                xyLine.Line.IsOptimizedDraw = true;
                if (xyLine == null)
                    return;

                // Get the PointPairList
                pList_Rx = xyLine.Points as IPointListEdit;
                // If the Transmit view is not loaded, the lookup fails, the exception is logged
                // and nothing is plotted.
                try
                {
                    if (ViewsMEFHandler.Instance.GetViewFromLoadedViews("Transmit Data").b_SignalFFT == false)
                    {
                        bool gotLock = false;
                        try
                        {
                            // The ref-flag form of Monitor.Enter lets the finally block release
                            // the lock only when it was actually taken.
                            Monitor.Enter(m_lock, ref gotLock);
                            b_SignalFFT = true;
                            fftMagnitude_dBFS = RaldarenMathLibrary.RaldarenMath.complexfftAndScale(obsRxData, rxRate, (byte)DataResolution.BITS_16, true, out analysisDataRx1);
                            b_SignalFFT = false;
                        }
                        finally
                        {
                            if (gotLock) Monitor.Exit(m_lock);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
                    ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                    return;
                }
                pList_Rx.Clear();

                // Bin width is the rate divided by the bin count. Point i sits at (i − N/2) ×
                // width; for example, with N = 8192 and 100 MHz, bin 0 is at −50 MHz and bin 4096
                // at 0. Bins 0 to N−2 are plotted.
                double dfreq_Rx1 = (double)rxRate / fftMagnitude_dBFS.Length;
                for (int i = 0; i < fftMagnitude_dBFS.Length - 1; i++)
                {
                    pList_Rx.Add((double)(((double)i - (fftMagnitude_dBFS.Length / 2)) * dfreq_Rx1), (double)(fftMagnitude_dBFS[i]));
                }
            }
            catch (Exception e)
            {
                LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
            }
            FreqGraphRedraw();
        }


        private void UpdateRx1TimeGraphView(bool autoScale, double[] data1_temp)
        {

            timeLine_I = zedGraphTime.GraphPane.CurveList[0] as LineItem;
            timeLine_Q = zedGraphTime.GraphPane.CurveList[1] as LineItem;
            // Returns without plotting if either curve is not a LineItem, for example before the
            // curves are built.
            if (timeLine_Q == null)
                return;
            if (timeLine_I == null)
                return;
            // Get the PointPairList
            pList_time_Rx_I = timeLine_I.Points as IPointListEdit;
            pList_time_Rx_Q = timeLine_Q.Points as IPointListEdit;
            pList_time_Rx_I.Clear();
            pList_time_Rx_Q.Clear();
            timeX_Rx = 0;
            if (pList_time_Rx_I.Count >= ZedGraphTxPlotMaxCount)
            {
                pList_time_Rx_I.Clear();
            }
            if (pList_time_Rx_Q.Count >= ZedGraphTxPlotMaxCount)
            {
                pList_time_Rx_Q.Clear();
            }
            timeX_Rx = 0;
            if (this.ucDataObsResults.IsOrxChanelSelected())
            {
                // Microseconds per interleaved entry; at 100 MHz it is 1/200 = 0.005 µs.
                ts = 1 / ((double)MykonosVariables.obsSamplingRate * 2);
            }
            else
            {
                ts = 1 / ((double)MykonosVariables.snifferSamplingRate * 2);
            }

            if (zedGraphTime.GraphPane.ZoomStack.IsEmpty == true)
            {
                // Arrays under 4096 entries are plotted point by point. Rx1dataplot holds at least
                // 16384 entries because SampCount is at least 8192, so it goes to the decimating
                // path.
                if (data1_temp.Length < 4096)
                {
                    if (cbIplot.Checked == true && cbQplot.Checked == true)
                    {

                        // Both channels: each I/Q pair shares one time value, and the index
                        // advances once per pair.
                        for (int i = 0; i < data1_temp.Length; i += 2)
                        {
                            pList_time_Rx_I.Add(timeX_Rx * ts, data1_temp[i] * RxMaxDataValue);
                            pList_time_Rx_Q.Add(timeX_Rx++ * ts, data1_temp[i + 1] * RxMaxDataValue);

                        }
                    }
                    else if (cbIplot.Checked == true)
                    {

                        for (int i = 0; i < data1_temp.Length; i += 2)
                        {
                            pList_time_Rx_I.Add(timeX_Rx++ * ts, data1_temp[i] * RxMaxDataValue);
                        }
                    }
                    else if (cbQplot.Checked == true)
                    {
                        for (int i = 1; i <= data1_temp.Length; i += 2)
                        {
                            pList_time_Rx_Q.Add(timeX_Rx++ * ts, data1_temp[i] * RxMaxDataValue);
                        }
                    }

                }

                else
                {
                    // Long buffers are reduced to min/max pairs per bucket so the graph receives
                    // about 4096 buckets whatever the capture length.
                    Zedgraphdraw_RxCh1(data1_temp, timeX_Rx);
                }
            }
            else
            {
                // A zoomed view is redrawn from the same buffer, restricted to the visible time
                // span.
                zoomEventRx1Common(ZedGraphZoomEventSenderCommon, data1_temp);
            }
            if (m_TimeGraphUpdate == true)
            {
                TimeGraphRedraw(autoScale);
            }
        }

        /// <summary>
        /// Bucket width is the buffer length divided by 4096, truncated; for example, 16384 entries
        /// give buckets of 4 entries, that is, 2 I/Q pairs.
        /// </summary>
        private void Zedgraphdraw_RxCh1(double[] buffer, double timeX)
        {
            double sampleCount = 4096;
            int length = (int)(buffer.Length / sampleCount);
            pListI = pList_time_Rx_I;
            pListQ = pList_time_Rx_Q;
            Zedgraphdraw(buffer, timeX, length);
        }


        private void Zedgraphdraw_RxCh2(double[] buffer, double timeX)
        {
        }

        private void Zedgraphdraw(double[] buffer, double timeX, int window)
        {
            for (int i = 0; i < buffer.Length; i = i + window)
            {
                double minvalue = double.MaxValue;
                double maxvalue = double.MinValue;
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    for (int j = 0; j < window - 1; j = j + 2)
                    {
                        int inc = i + j;
                        // Bounds check for the last, partial bucket.
                        if (inc < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListI.Add(timeX * ts, minvalue * RxMaxDataValue);
                    timeX += window;
                    pListI.Add(timeX * ts, maxvalue * RxMaxDataValue); timeX -= window;
                    minvalue = double.MaxValue;
                    maxvalue = double.MinValue;
                    for (int j = 1; j < window; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListQ.Add(timeX * ts, minvalue * RxMaxDataValue);
                    // In the two-channel case, the net advance of timeX per bucket is one bucket
                    // width.
                    timeX += window;
                    pListQ.Add(timeX * ts, maxvalue * RxMaxDataValue);
                }
                else if (cbIplot.Checked == true)
                {
                    for (int j = 0; j < window - 1; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListI.Add(timeX * ts, minvalue * RxMaxDataValue);
                    timeX += window;
                    pListI.Add(timeX * ts, maxvalue * RxMaxDataValue);
                }
                else if (cbQplot.Checked == true)
                {
                    for (int j = 1; j < window; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListQ.Add(timeX * ts, minvalue * RxMaxDataValue);
                    timeX += window;pListQ.Add(timeX * ts, maxvalue * RxMaxDataValue);
                }
            }
        }


        //! --------------------------------------------------------------
        //! Function name:	zoomEventRx1Common()  
        //!
        //! Description:	common buffer for zoomevent rx1	 
        //!
        //! Inputs:		         Nil		       
        //!
        //! Outputs:		         Nil
        //! ---------------------------------------------------------------
        public void zoomEventRx1Common(ZedGraphControl sender, double[] data1_temp)
        {
            // Only acts when zoom is enabled and a master pane exists. It clears the time curves
            // and points the zoom lists at them, then passes the buffer to zoomedRx1Data.
            double[] data1_zoomTemp = new double[1];

            if (sender.IsEnableVZoom == true || sender.IsEnableHZoom == true)
            {
                if (sender.MasterPane != null)
                {
                    if (pList_time_Rx_I != null && pList_time_Rx_Q != null)
                    {
                        pList_time_Rx_I.Clear();
                        pList_time_Rx_Q.Clear();
                    }
                    data1_zoomTemp = data1_temp;
                    pList_time_Izoom = pList_time_Rx_I;
                    pList_time_Qzoom = pList_time_Rx_Q;
                    zoomedRx1Data(sender, data1_zoomTemp);
                }
            }
        }
        public void zoomEventRx2Common(ZedGraphControl sender, double[] data2_temp)
        {
        }
        /// <summary>
        /// Converts the visible time range in microseconds into interleaved indices (time × rate ×
        /// 2), widens it by one I/Q pair on each side and plots the span directly or decimated. For
        /// example, at 100 MHz a 10–20 µs view gives indices 1998 to 4002; 2004 entries is below
        /// 4096, so 1002 pairs are plotted directly.
        /// </summary>
        public void zoomedRx1Data(ZedGraphControl sender, double[] Rxbuffer)
        {
            MykonosAPI MykonosAPI = MykonosAPI.Instance;
            double numofsamples = 0d;
            double bufferstart = 0; double bufferend = 0;
            if (this.ucDataObsResults.IsOrxChanelSelected())
            {
                tsec = ((double)1 / ((double)MykonosVariables.obsSamplingRate *(double)2));//*2 for IQ
                bufferstart = (sender.GraphPane.XAxis.Scale.Min) * (MykonosVariables.obsSamplingRate) * 2;
            }
            else
            {
                tsec = ((double)1 / ((double)MykonosVariables.snifferSamplingRate * (double)2));//*2 for IQ
                bufferstart = (sender.GraphPane.XAxis.Scale.Min) * (MykonosVariables.snifferSamplingRate) * 2;
            }
            // The left edge moves back one pair only when that stays above zero.
            if (bufferstart > 2) bufferstart = bufferstart - 2;
            if ((int)bufferstart % 2 != 0)
            {
                bufferstart = bufferstart + 1;
            }
            if (this.ucDataObsResults.IsOrxChanelSelected())
            {
                bufferend = (sender.GraphPane.XAxis.Scale.Max) * (MykonosVariables.obsSamplingRate) * 2;
            }
            else
            {
                bufferend = (sender.GraphPane.XAxis.Scale.Max) * (MykonosVariables.snifferSamplingRate) * 2;
            }
            // The right edge moves forward one pair only when that stays inside the buffer.
            if (bufferend < Rxbuffer.Length - 2) bufferend = bufferend + 2;
            numofsamples = bufferend - bufferstart;
            if (numofsamples < 4096)
            {
                pList_time_Izoom.Clear();
                pList_time_Qzoom.Clear();
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    if (pList_time_Izoom == null || pList_time_Qzoom == null)
                    {
                        TimeGraphRedraw(cbxAutoScaleTime.Checked);
                        return;
                    }
                    for (int i = (int)bufferstart; i < bufferend; i = i + 2)
                    {
                        if (i >= Rxbuffer.Length) return;
                        // The time value comes from the running index: index 1998 at 100 MHz plots
                        // at 1998 × 0.005 = 9.99 µs.
                        pList_time_Izoom.Add(bufferstart * tsec, (Rxbuffer[i]) * RxMaxDataValue);
                        pList_time_Qzoom.Add(bufferstart * tsec, (Rxbuffer[i + 1]) * RxMaxDataValue);
                        bufferstart = bufferstart + 2;
                    }
                }
                else if (cbIplot.Checked == true)
                {
                    for (int i = (int)bufferstart; i < bufferend; i = i + 2)
                    {
                        if (i >= Rxbuffer.Length) return;
                        pList_time_Izoom.Add(bufferstart * tsec, (Rxbuffer[i]) * RxMaxDataValue);
                        bufferstart = bufferstart + 2;
                    }

                }
                else if (cbQplot.Checked == true)
                {
                    // The Q-only walk starts one entry later, on the Q of the first pair.
                    for (int i = (int)bufferstart + 1; i < bufferend; i = i + 2)
                    {
                        if (i >= Rxbuffer.Length) return;
                        pList_time_Qzoom.Add(bufferstart * tsec, (Rxbuffer[i]) * RxMaxDataValue);
                        bufferstart = bufferstart + 2;
                    }
                }
            }
            else
            {
                // Spans of 4096 entries or more are decimated over the visible range only.
                Zedgraphdraw_TimeRx1(Rxbuffer, bufferend, bufferstart);
            }
        }
    /// <summary>
    /// Bucket width is the span divided by 2048, truncated; for example, a span of 16384 entries
    /// gives 8. Exceptions from the drawing are swallowed.
    /// </summary>
    private void Zedgraphdraw_TimeRx1(double[] buffer, double bufferend, double bufferstart)
        {
            double sampleCount = 2048;
            int length = (int)((bufferend - bufferstart) / sampleCount);
            pListI = pList_time_Rx_I;
            pListQ = pList_time_Rx_Q;
            try
            {
            ZedTimegraphdraw(buffer, bufferend, bufferstart, length);
                
            }
            catch { }
        }
        /// <summary>
        /// Same min/max bucketing as Zedgraphdraw, but restricted to the indices from bufferstart
        /// to bufferend, with times taken from the running bufferstart so the points land where the
        /// zoomed axis expects them.
        /// </summary>
        private void ZedTimegraphdraw(double[] buffer, double bufferend, double bufferstart, int window)
        {

            for (int i = (int)bufferstart; i < bufferend; i = i + window)
            {
                double minvalue = double.MaxValue;
                double maxvalue = double.MinValue;
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    for (int j = 0; j < window - 1; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListI.Add(bufferstart * tsec, minvalue * RxMaxDataValue);
                    bufferstart += window;
                    pListI.Add(bufferstart * tsec, maxvalue * RxMaxDataValue);
                    bufferstart -= window;
                    minvalue = double.MaxValue;
                    maxvalue = double.MinValue;
                    for (int j = 1; j < window; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListQ.Add(bufferstart * tsec, minvalue * RxMaxDataValue);
                    bufferstart += window;
                    pListQ.Add(bufferstart * tsec, maxvalue * RxMaxDataValue);
                }
                else if (cbIplot.Checked == true)
                {
                    for (int j = 0; j < window - 1; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListI.Add(bufferstart * tsec, minvalue * RxMaxDataValue);
                    bufferstart += window;
                    pListI.Add(bufferstart * tsec, maxvalue * RxMaxDataValue);
                }
                else if (cbQplot.Checked == true)
                {
                    for (int j = 1; j < window; j = j + 2)
                    {
                        int inc = i + j;
                        if (inc < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < minvalue) minvalue = value;
                            if (value > maxvalue) maxvalue = value;
                        }
                    }
                    pListQ.Add(bufferstart * tsec, minvalue * RxMaxDataValue);
                    bufferstart += window; pListQ.Add(bufferstart * tsec, maxvalue * RxMaxDataValue);
                }
            }
        }

        /// <summary>
        /// Main processing loop for the ObsRx data capture
        /// </summary>
        private void ThreadProc()
        {
            // Body of the worker thread. It sets up labels and the channel, then loops: wait at
            // the pause gate, exit on shutdown, and in PLAY run one capture-read-plot cycle. On
            // exit it clears the busy flag, re-attaches the Stop handler, nulls the thread field
            // and marks itself not running.
            MykonosAPI MykonosAPI = MykonosAPI.Instance;
            fftAnalysisObsRx.Reset();
            fftAnalysisObsRx.Start();
            b_ObsThreadNotRunning = false;
            Stopwatch GraphStopWatch = new Stopwatch();
            GraphStopWatch.Reset();
            GraphStopWatch.Start();
            // Attached here so that Stop works while the loop runs; each capture detaches it and
            // attaches it again.
            this.toolStripStop.Click += new EventHandler(toolStripStop_Click);
            ResumePlotting();
            // Clears any earlier shutdown signal so the loop does not end on its first pass.
            plotShutdownEvent.Reset();
            // In pin mode or TDD, the channel is controlled by pins, so the user is warned and the
            // software selection is skipped.
            if (Telritix.Generic.MykonosAPI.Instance.Mykonos.IsInPinMode || MykonosVariables.tddEnabled)
                MessageBox.Show("ObsChannels are being controlled in pin Mode.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                this.ucDataObsResults.SetObservationChnl();
            if (this.ucDataObsResults.IsInternalPathSelected())
            {
                // Invoke runs each label change on the UI thread, because this code runs on the
                // worker thread.
                this.Invoke((MethodInvoker)(() => { lbl_FreqGraphWarning.Text = "No Data Available because internalPath Selected"; }));
                this.Invoke((MethodInvoker)(() => { lbl_TimeGraphWarning.Text = "No Data Available because internalPath Selected"; }));
                this.Invoke((MethodInvoker)(() => { lbl_TimeGraphWarning.Visible = true; }));
                this.Invoke((MethodInvoker)(() => { lbl_FreqGraphWarning.Visible = true; }));
            }
            else
            {
                this.Invoke((MethodInvoker)(() => { lbl_TimeGraphWarning.Visible = false; }));
                this.Invoke((MethodInvoker)(() => { lbl_FreqGraphWarning.Visible = false; }));

            }
            // True only for the first capture after start. It is passed to every FPGA call and to
            // the readback, and cleared at the end of the first PLAY pass.
            bool b_obs1_obs2_first_frame_capture = true;
            while (true)
            {
                // Blocks for as long as the view is paused; the shutdown check right after does
                // not wait.
                plotPauseEvent.WaitOne(Timeout.Infinite);
                if (plotShutdownEvent.WaitOne(0))
                {
                    break;
                }
                // for normal play
                if (m_state == STATE.PLAY)
                {
                    try
                    {
                        // Value 1 means a Tx file is being loaded: a wait window is shown while
                        // this thread spins until the value returns to 0. Any other non-zero value
                        // is polled without a window.
                        if (MykonosVariables.waitFileLoaded != 0)
                        {
                            if (MykonosVariables.waitFileLoaded == 1)
                            {
                                waitForTx = new UpdateStatus1();
                                waitForTx.label1.Text = "Loading Tx Data File into FPGA RAM";
                                waitForTx.button1.Visible = false;
                                waitForTx.button2.Visible = false;
                                waitForTx.button3.Visible = false;
                                waitForTx.button4.Visible = false;

                                waitForTx.Text = "Please wait";
                                waitForTx.pictureBox1.Image = DataObsPage.Properties.Resources.Information;
                                waitForTx.Show();
                                waitForTx.Refresh();
                                waitForTx.Update();
                                do
                                { }
                                while (MykonosVariables.waitFileLoaded != 0);
                                waitForTx.Close();
                            }
                            else
                            {
                                do
                                { }
                                while (MykonosVariables.waitFileLoaded != 0);
                            }
                        }
                        // The same clamp as in SetGraphProperties, applied to the requested count.
                        if (tempSampCount > 4000000)//Maimum number of samples is 4M
                            tempSampCount = 4000000;
                        if (tempSampCount < 8192)//Minimum number of samples is 8192
                            tempSampCount = 8192;
                        // A change in the requested count rebuilds the panes and buffers before
                        // capturing with the new size.
                        if (this.SampCount != tempSampCount)
                        {
                            SetGraphProperties();
                        }
                        // Marks the capture as in flight so Play, StopThread and the Stop mouse-up
                        // handler wait for it, and detaches the Stop click handler until the data
                        // is read.
                        MykonosVariables.obsRxBusyCapture = true;
                        this.toolStripStop.Click -= new EventHandler(toolStripStop_Click);
                        int obschannel = tempSampCount;
                        MykonosAPI.FpgaMykonos.enableRxDataPaths(b_obs1_obs2_first_frame_capture, FpgaMykonos.RX_DATAPATH.RX1_DATAPATH);
                        MykonosAPI.FpgaMykonos.enableRxDataPaths(b_obs1_obs2_first_frame_capture, FpgaMykonos.RX_DATAPATH.ORX1_DATAPATH);
                        MykonosAPI.FpgaMykonos.CaptureRxData(b_obs1_obs2_first_frame_capture);
                        // Waits up to 1000 ms for the capture to finish.
                        MykonosAPI.FpgaMykonos.waitRxCapture(b_obs1_obs2_first_frame_capture, 1000);//timeout 1s
                        
                        // Value 2 is held while RAM is being read and is reset to 0 once the read
                        // ends, whether it succeeded or not.
                        MykonosVariables.waitFileLoaded = 2;
                        try
                        {
                            if (!this.ucDataObsResults.IsInternalPathSelected())
                            {
                                // Reads count × 2 shorts from the start of RX1 RAM, for example
                                // 16384 values for 8192 samples.
                                obsRxData = MykonosAPI.readRam(b_obs1_obs2_first_frame_capture, FPGA_CHANNEL.RX1, 0, obschannel * 2);
                            }
                            else
                            {
                                obsRxData = new short[0];
                            }
                        }
                        catch (Exception e)
                        {
                            LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
                            ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                        }

                        MykonosVariables.waitFileLoaded = 0;
                        MykonosVariables.obsRxBusyCapture = false;
                        this.toolStripStop.Click += new EventHandler(toolStripStop_Click);


                        // Scales each 16-bit value into -1..1: −32768 becomes −1.0 and 16384
                        // becomes 0.5.
                        if (!this.ucDataObsResults.IsInternalPathSelected())
                        {
                            for (int i = 0; i < this.obsRxData.Length; i++)
                            {
                                Rx1dataplot[i] = (obsRxData[i]) / 32768.0;
                            }
                        }

                        // The first-frame flag goes in as the autoScale argument, so only the
                        // first frame after start can auto-scale the time axis.
                        RxDataGraphUpdateView(b_obs1_obs2_first_frame_capture);
                        TimeGraphRedraw(cbxAutoScaleTime.Checked);
                        // Outside pin mode, the displayed obs gain is refreshed from the device
                        // after each frame.
                        if (!MykonosAPI.Instance.Mykonos.IsInPinMode)
                            this.ucDataObsResults.Obs1Gain_value = Convert.ToInt32(Telritix.Generic.MykonosAPI.Instance.Mykonos.getObsRxGain(b_obs1_obs2_first_frame_capture));
                    }
                    catch (Exception e)
                    {
                        // Any failure in the cycle clears the busy flag so the UI waits do not
                        // hang, and is logged.
                        MykonosVariables.obsRxBusyCapture = false;
                        LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
                    }
                    GraphStopWatch.Stop();
                    b_obs1_obs2_first_frame_capture = false;
                }
            }
            MykonosVariables.obsRxBusyCapture = false;
            this.toolStripStop.Click += new EventHandler(toolStripStop_Click);
            fftAnalysisObsRx.Stop();
            m_workerThread = null;
            b_ObsThreadNotRunning = true;
        }

        /// <summary>
        /// In PLAY, updates the spectrum and the time trace unless the user is dragging on the
        /// matching graph. The stats grid is refreshed at most once per 100 ms, and the thread then
        /// yields.
        /// </summary>
        private void RxDataGraphUpdateView(bool autoScale)
        {
            if (m_state == STATE.PLAY)
            {
                if (m_ZoomdragFreq == false)
                {
                    UpdateRx1GraphView();
                }
                if (m_ZoomdragTime == false)
                {
                    UpdateRx1TimeGraphView(autoScale, Rx1dataplot);
                }

                if (this.fftAnalysisObsRx.ElapsedMilliseconds >= 100)
                {
                    fftAnalysisObsRx.Reset();
                    Calc_StatisticsObsRx();
                    fftAnalysisObsRx.Start();
                }
                System.Threading.Thread.Yield();
            }
        }

        /// <summary>
        /// Warns when TDD is on but the timing for the selected path is not set, then starts
        /// ThreadProc on a background thread at the highest priority; a background thread does not
        /// keep the process alive. If the thread cannot start, the loop is signalled to stop and
        /// false is returned.
        /// </summary>
        private bool Start()
        {
            TDDSwitching tdd_tabData = (TDDSwitching)(ViewsMEFHandler.Instance.GetViewFromLoadedViews("TDD/FDD Switching"));
            if (tdd_tabData != null && tdd_tabData.IsTddEnabled)
            {
                if (this.ucDataObsResults.IsOrxChanelSelected())
                {
                    if (!tdd_tabData.IsOrxPathTimingSet)
                    {
                        System.Windows.Forms.MessageBox.Show("Warning Orx timings are not set in the TDD tab", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
                else if (this.ucDataObsResults.IsSnfChannelSelected())
                {
                    if (!tdd_tabData.IsSnfPathTimingSet)
                    {
                        System.Windows.Forms.MessageBox.Show("Warning Sniffer timings are not set in the TDD tab", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
            }
            Trace.TraceInformation(GetType().Name);
            try
            {
                m_stopThread = false;
                m_threadDelegate = (() => { ThreadProc(); });
                m_workerThread = new Thread(m_threadDelegate);
                m_workerThread.IsBackground = true;
                m_workerThread.Priority = ThreadPriority.Highest;
                m_workerThread.Start();
                return true;
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
            }

            //!* if any exception happend in the dowrk process then thread is stoped *!//					
            m_stopThread = true;
            StopSignalPlotting();
            m_workerThread = null;
            return false;
        }

        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the selected tab onto the redraw key. "ObsDataPlot" enables redraws; "DPD" enables
        /// them and also forces PLAY; any other tab disables redraws and sets STOP. The designer
        /// wires it to both VisibleChanged and Click.
        /// </summary>
        private void UserCntlRxDataPlotChosen(object sender, EventArgs e)
        {
            if (String.Equals(this.tabCntlObsDataPlot.TabPages[this.tabCntlObsDataPlot.SelectedIndex].Text,
                 "ObsDataPlot"))
            {
                m_CurrentTabName = "ObsDataPlot";
            }
            else if (String.Equals(this.tabCntlObsDataPlot.TabPages[tabCntlObsDataPlot.SelectedIndex].Text,
                     "DPD"))
            {
                m_CurrentTabName = "ObsDataPlot";
                m_state = STATE.PLAY;
            }
            else
            {
                m_CurrentTabName = null;
                m_state = STATE.STOP;
            }
        }


     
        #region Rx_GainControl
        private void trackBarRx1GainIndex_Scroll(object sender, EventArgs e)
        {
        }

        private void trackBarRx2GainIndex_Scroll(object sender, EventArgs e)
        {
        }
        private void toolStripBtnClementeAlert_Click(object sender, EventArgs e)
        {
        }

        private void toolStripBtnClementeTxRx_Click(object sender, EventArgs e)
        {
        }

        private void tbRx1GainReply_TextChanged(object sender, EventArgs e)
        {
        }

        private void tbRx2GainReply_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion

        private void cbRX1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbRX2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbFreqRx2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbFreqRx1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbIplot_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbQplot_CheckedChanged(object sender, EventArgs e)
        {
        }
        #region FileRead_Save
        /// <summary>
        /// Writes the file header
        /// </summary>
        /// <param name="writer">File to be written to</param>
        /// <param name="fileSaveOption">File format</param>
        /// <param name="obsRxSamplingRate">Sampling rate in MHz</param>
        public void WriteIQDataFileOpen(StreamWriter writer, FileOptionEnum fileSaveOption, double obsRxSamplingRate)
        {

            // Writes header lines only for AddHeader. The centre frequency is the LO in MHz times
            // 1e6, truncated through ulong; the Tx LO is used for OBS1 and OBS2 and the sniffer LO
            // otherwise. XDelta is one sample period in seconds: 100 MHz gives 1e-8.
            try
            {
                if (fileSaveOption == FileOptionEnum.AddHeader)
                {
                    double centreFreq_1 = 0;
                    writer.WriteLine("InputZoom\tTRUE");
                    if (MykonosVariables.obsch == (int)Telritix.Mykonos.Mykonos.m_obsRx.OBS1 || MykonosVariables.obsch == (int)Telritix.Mykonos.Mykonos.m_obsRx.OBS2)
                    {
                        centreFreq_1 = ((ulong)(MykonosVariables.txloFreq * (1e6)));
                    }
                    else
                    {
                        centreFreq_1 = ((ulong)(MykonosVariables.snifferloFreq * (1e6)));
                    }
                    writer.WriteLine("InputCenter\t{0}", centreFreq_1);
                    writer.WriteLine("InputRange\t1.0");
                    writer.WriteLine("InputRefImped\t50.0");
                    writer.WriteLine("XStart\t0.0");
                    writer.WriteLine("XDelta\t{0:f20}", 1 / (obsRxSamplingRate * 1e6));
                    writer.WriteLine("XDomain\t2");
                    writer.WriteLine("XUnit\tSec");
                    writer.WriteLine("YUnit\tV");
                    if (MykonosVariables.obsch == (int)Telritix.Mykonos.Mykonos.m_obsRx.OBS1 || MykonosVariables.obsch == (int)Telritix.Mykonos.Mykonos.m_obsRx.OBS2 || MykonosVariables.obsch == (int)Telritix.Mykonos.Mykonos.m_obsRx.DC_CAL || MykonosVariables.obsch == (int)Telritix.Mykonos.Mykonos.m_obsRx.SN_CAL)
                    {
                        // The valid band is the centre ± 1.2 × bandwidth / 2. For example, a
                        // centre of 1,000,000,000 and a bandwidth value of 100,000,000 give
                        // 1,060,000,000 and 940,000,000. The DC and sniffer calibration channels
                        // also use the obs bandwidth.
                        writer.WriteLine("FreqValidMax\t{0}", (ulong)(centreFreq_1 + (MykonosVariables.obsRxbw * 1.2) / 2));
                        writer.WriteLine("FreqValidMin\t{0}", (ulong)(centreFreq_1 - (MykonosVariables.obsRxbw * 1.2) / 2));
                    }
                    else
                    {
                        writer.WriteLine("FreqValidMax\t{0}", (ulong)(centreFreq_1 + (MykonosVariables.snifferbw * 1.2) / 2));
                        writer.WriteLine("FreqValidMin\t{0}", (ulong)(centreFreq_1 - (MykonosVariables.snifferbw * 1.2) / 2));
                    }
                    writer.WriteLine("Y");
                }

            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }
        }
        /// <summary>
        /// Writes data to file
        /// </summary>
        /// <param name="writer">File to be written to</param>
        /// <param name="fileSaveOption">File format</param>
        /// <param name="RxSamplingRate">Sampling rate in MHz</param>
        /// <param name="dataToSave">IQ Data to write to file</param>
        /// <param name="FileWriteCount">The number of values written to the txt file</param>
        public void WriteIQDataFile(StreamWriter writer, FileOptionEnum fileSaveOption, double RxSamplingRate, short[] dataToSave, int FileWriteCount)
        {
            // Writes one I/Q pair per line, tab- or comma-separated according to the format, and
            // stops when i reaches writeCount. Counts above 4194304 (4 × 1024 × 1024) raise an
            // exception that is caught and printed, so nothing is written.
            try
            {
                const uint fpgaTxBuffSize = 4194304; //*Maximum size of the RAM is 4M

                int writeCount = FileWriteCount;
                if (writeCount > fpgaTxBuffSize)
                {
                    throw new System.Exception("Tx/Rx data file has more than 4M samples");
                }
                int i = 0;

                // The do-while writes before testing, so at least one pair is attempted even when
                // the count is 0.
                do
                {
                    try
                    {
                        if (fileSaveOption == FileOptionEnum.AddHeader)
                        {
                            writer.WriteLine("{0:d}\t{1:d}", dataToSave[i], dataToSave[i + 1]);
                        }
                        else if (fileSaveOption == FileOptionEnum.NoHeader_TabDelimited)
                        {
                            writer.WriteLine("{0:d}\t{1:d}", dataToSave[i], dataToSave[i + 1]);
                        }
                        else if (fileSaveOption == FileOptionEnum.NoHeader_CommaDelimited)
                        {
                            writer.WriteLine("{0:d},{1:d}", dataToSave[i], dataToSave[i + 1]);
                        }
                    }
                    catch
                    {
                        dataToSave[i] = 0;
                    }
                    i = i + 2;
                }
                while (i < writeCount);
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }
        }


        //! --------------------------------------------------------------
        //! Function name:	WriteIQDataFileClose(StreamWriter writer)
        //!
        //! Description:	Close the Rx File
        //!
        //! Inputs:		StreamWriter writer	
        //!
        //! Outputs:		
        //! ---------------------------------------------------------------
        public void WriteIQDataFileClose(StreamWriter writer)
        {

            // A null writer is tolerated.
            if (writer != null)
                writer.Close();
        }
        #endregion

        //! --------------------------------------------------------------
        //! Function name:	zedGraphTime_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        //!
        //! Description:	Manual setting of minimum and maximum zoom Events to overwrite events that are automatically dealt with by zedgraphcontrol
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private void zedGraphTime_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // Remembered so UpdateRx1TimeGraphView can redraw a zoomed view on later frames.
            ZedGraphZoomEventSenderCommon = sender;
            try
            {
                if (sender.GraphPane.XAxis.Scale.Min < 0)
                {
                    sender.GraphPane.XAxis.Scale.Min = 0;
                }
            }
            catch { }

            try
            {
                // When the zoom has been fully undone, or both X limits are automatic, the X axis
                // returns to the full capture span, from 0 to SampCount / rate µs.
                if ((timePane.ZoomStack.IsEmpty == true) || (timePane.XAxis.Scale.MinAuto && timePane.XAxis.Scale.MaxAuto))
                {
                    if (this.ucDataObsResults.IsOrxChanelSelected())
                    {
                        timePane.XAxis.Scale.Max = (((double)SampCount) / ((double)MykonosVariables.obsSamplingRate));
                    }
                    else
                    {
                        timePane.XAxis.Scale.Max = (((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate));
                    }
                    timePane.XAxis.Scale.Min = 0;
                    timePane.XAxis.Scale.Mag = 0;
                }


                // Rebuilds the time curves for the new range straight away rather than on the next
                // frame.
                RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);

            }
            catch
            {
            }
            //Y-Axis
            if (timePane.YAxis.Scale.Max >= (double)ADC_MaximumValue) timePane.YAxis.Scale.Max = (double)ADC_MaximumValue;
            // Y limits are clamped into ±33000: a zoom reaching 40000 is cut to 33000, and a
            // maximum below −33000 is raised to it.
            if (timePane.YAxis.Scale.Max <= (double)ADC_MinimumValue) timePane.YAxis.Scale.Max = (double)ADC_MinimumValue;
            if (timePane.YAxis.Scale.Min <= (double)ADC_MinimumValue) timePane.YAxis.Scale.Min = (double)ADC_MinimumValue;
            if (timePane.YAxis.Scale.Min >= (double)ADC_MaximumValue) timePane.YAxis.Scale.Min = (double)ADC_MaximumValue;
            //X-Axis
            if (timePane.XAxis.Scale.Max >= (double)Time_Max_MaximumValue) timePane.XAxis.Scale.Max = (double)Time_Max_MaximumValue;
            // X limits are clamped to 0 and 100000 µs, because the minimum constant defaults to 0.
            if (timePane.XAxis.Scale.Min <= (double)Time_Min_MinimumValue) timePane.XAxis.Scale.Min = (double)Time_Min_MinimumValue;

            try
            {
                // The clamped ranges are stored back so that later axis resets and SaveParams
                // reuse them.
                ADC_Code_Max = (decimal)timePane.YAxis.Scale.Max;
                ADC_Code_Min = (decimal)timePane.YAxis.Scale.Min;
                Time_Max = (decimal)timePane.XAxis.Scale.Max;
                Time_Min = (decimal)timePane.XAxis.Scale.Min;
            }
            catch { }
        }
        //! --------------------------------------------------------------
        //! Function name:	RxTimeGraphDrawCheck(bool timeaxischeck_param)
        //!
        //! Description:	Zoom event
        //!
        //! Inputs:		         autoScale		        
        //!
        //! Outputs:		        
        //! ---------------------------------------------------------------
        private void RxTimeGraphDrawCheck(bool autoScale)
        {
            // Clears both time curves, replots the current buffer through the normal update path
            // and redraws, using the AutoScale checkbox for both calls.
            if (pList_time_Rx_I != null && pList_time_Rx_Q != null)
            {
                pList_time_Rx_I.Clear();
                pList_time_Rx_Q.Clear();
            }

            UpdateRx1TimeGraphView(autoScale, Rx1dataplot);

            TimeGraphRedraw(cbxAutoScaleTime.Checked);

        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphFreq_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        //!
        //! Description:	Graph Control for Frequency Graph
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private void zedGraphFreq_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // Puts the X axis back to ±fs/2 when the zoom is undone or automatic, then clamps Y
            // into the dBFS limits and X into ±fs/2 for the selected channel. The result is copied
            // into the range fields.
            try
            {
                if (XYPane.ZoomStack.IsEmpty == true || (XYPane.XAxis.Scale.MinAuto && XYPane.XAxis.Scale.MaxAuto))
                {
                    if (this.ucDataObsResults.IsOrxChanelSelected())
                    {
                        XYPane.XAxis.Scale.Max = (((double)MykonosVariables.obsSamplingRate) / 2);
                        XYPane.XAxis.Scale.Min = (-(double)MykonosVariables.obsSamplingRate / 2);
                    }
                    else
                    {
                        XYPane.XAxis.Scale.Max = (((double)MykonosVariables.snifferSamplingRate) / 2);
                        XYPane.XAxis.Scale.Min = (-(double)MykonosVariables.snifferSamplingRate / 2);
                    }
                    FreqGraphRedraw();
                }
            }
            catch
            {
            }

            //Y-Axis
            if (XYPane.YAxis.Scale.Max >= (double)dbFs_MaximumValue) XYPane.YAxis.Scale.Max = (double)dbFs_MaximumValue;
            if (XYPane.YAxis.Scale.Max <= (double)dbFs_MinimumValue) XYPane.YAxis.Scale.Max = (double)dbFs_MinimumValue;
            if (XYPane.YAxis.Scale.Min <= (double)dbFs_MinimumValue) XYPane.YAxis.Scale.Min = (double)dbFs_MinimumValue;
            if (XYPane.YAxis.Scale.Min >= (double)dbFs_MaximumValue) XYPane.YAxis.Scale.Min = (double)dbFs_MaximumValue;
            //X-Axis
            if (this.ucDataObsResults.IsOrxChanelSelected())
            {
                // A zoom reaching 60 MHz at a 100 MHz rate is cut back to 50 MHz.
                if (XYPane.XAxis.Scale.Max >= (double)(((double)MykonosVariables.obsSamplingRate) / 2)) XYPane.XAxis.Scale.Max = (double)(((double)MykonosVariables.obsSamplingRate) / 2);
                if (XYPane.XAxis.Scale.Min <= (double)(-((double)MykonosVariables.obsSamplingRate) / 2)) XYPane.XAxis.Scale.Min = (double)(-((double)MykonosVariables.obsSamplingRate) / 2);
            }
            else
            {
                if (XYPane.XAxis.Scale.Max >= (double)(((double)MykonosVariables.snifferSamplingRate) / 2)) XYPane.XAxis.Scale.Max = (double)(((double)MykonosVariables.snifferSamplingRate) / 2);
                if (XYPane.XAxis.Scale.Min <= (double)(-((double)MykonosVariables.snifferSamplingRate) / 2)) XYPane.XAxis.Scale.Min = (double)(-((double)MykonosVariables.snifferSamplingRate) / 2);

            }
            try
            {
                dbFs_Max = (decimal)XYPane.YAxis.Scale.Max;
                dbFs_Min = (decimal)XYPane.YAxis.Scale.Min;
                Freq_Max = (decimal)XYPane.XAxis.Scale.Max;
                Freq_Min = (decimal)XYPane.XAxis.Scale.Min;
            }
            catch { }

        }

        private void RxFreqGraphDrawCheck()
        {

        }
        //! --------------------------------------------------------------
        //! Function name:	AliasComplex(double fin, double fs)
        //!
        //! Description:	Signal.Analysis complex aliasing 
        //!
        //! Inputs:		        fin, fs        
        //!
        //! Outputs:		        
        //! ---------------------------------------------------------------
        public static double AliasComplex(double fin, double fs)
        {
            // Calls the library alias function in the mode selected by 1, which AliasComplex
            // passes and AliasReal replaces with 0.
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency((byte)1, fin, fs);
        }
        //! --------------------------------------------------------------
        //! Function name:	AliasReal(double fin, double fs)
        //!
        //! Description:	RALDAREN Signal.Anaylysis real aliasing
        //!
        //! Inputs:		fin, fs        
        //!
        //! Outputs:		        
        //! ---------------------------------------------------------------
        public static double AliasReal(double fin, double fs)
        {
            // The same library call with mode 0.
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency((byte)0, fin, fs);
        }
        //! --------------------------------------------------------------
        //! Function name:	NCO(double fin, double fnco, double fs)
        //!
        //! Description:	Signal.Analysis NCO
        //!
        //! Inputs:		        fin, fnco, fs        
        //!
        //! Outputs:		        
        //! ---------------------------------------------------------------
        public static double NCO(double fin, double fnco, double fs)
        {
            // Shifts the input by the NCO frequency before aliasing in mode 1; for example, fin 30
            // and fnco 10 alias 20 at fs.
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency((byte)1, (fin - fnco), fs);
        }

        //! --------------------------------------------------------------
        //! Function name:	Dec(double fin, double dec_value, double fs)
        //!
        //! Description:	Signal.Analysis decimation
        //!
        //! Inputs:		        fin, dec_value, fs        
        //!
        //! Outputs:		        
        //! ---------------------------------------------------------------
        public static double Dec(double fin, double dec_value, double fs)
        {
            // Aliases against the decimated rate fs / dec_value; for example, fs 200 and a
            // decimation of 2 use 100.
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency((byte)1, fin, fs / dec_value);
        }

        #region Statistics
        private void toolStripBtnStats_Click(object sender, EventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping inside the tick makes the timer fire once for each Start.
            timer1.Stop();
            CleCalibrationRxUpdateTemp();
        }

        //! --------------------------------------------------------------
        //! Function name:	zedGraphTime_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	Graph Control for Time Graph
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private bool zedGraphTime_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // The designer wires the frequency graph's mouse events to these time handlers as
            // well, so a drag on either graph pauses time-graph updates.
            if (m_ZoomdragTime == false) m_ZoomdragTime = true;
            return false;
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphTime_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	Graph Control for Time Graph
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private bool zedGraphTime_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Releasing the button lets time updates resume on the next frame.
            if (m_ZoomdragTime == true) m_ZoomdragTime = false;
            return false;
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphfreq_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	Graph Control for Frequency Graph
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private bool zedGraphfreq_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Clears the spectrum drag flag, which lets UpdateRx1GraphView run again.
            if (m_ZoomdragFreq == true) m_ZoomdragFreq = false;
            return false;
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphfreq_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	Graph Control for Frequency Graph
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private bool zedGraphfreq_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Sets the spectrum drag flag so RxDataGraphUpdateView skips the FFT plot while it is
            // set.
            if (m_ZoomdragFreq == false) m_ZoomdragFreq = true;
            return false;
        }

        /// <summary>
        /// Tooltip text for a spectrum point, both values with two decimals. A bad index yields
        /// null.
        /// </summary>
        private String zedGraphfreq_PointValueEvent(ZedGraphControl sender, GraphPane pane,
           CurveItem curve, int iPt)
        {
            try
            {
                PointPair currentpoint = curve[iPt];
                string currentMouseValue = string.Format("({0:n2}, {1:n2})",
                    currentpoint.X, currentpoint.Y);
                return currentMouseValue;

            }
            catch
            {
            }
            return null;
        }

        //! --------------------------------------------------------------
        //! Function name:	zedGraphTime_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        //!
        //! Description:	Graph Control for Time Graph
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private String zedGraphTime_PointValueEvent(ZedGraphControl sender, GraphPane pane,
           CurveItem curve, int iPt)
        {

            // The time tooltip formats only X with two decimals and shows the ADC value as it is.
            try
            {
                PointPair currentpoint = curve[iPt];
                string currentMouseValue = string.Format("({0:n2}, {1})",
                    currentpoint.X, currentpoint.Y);
                return currentMouseValue;

            }
            catch
            {
            }
            return null;
        }


        private void toolStripCalibrationAbort_Click(object sender, EventArgs e)
        {
        }
        #endregion Statistics

        //! --------------------------------------------------------------
        //! Function name:	zedGraph_ContextMenuCopySaveImage_StopPlotting(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        //!
        //! Description:	Stop plotting when copy save image
        //!
        //! Inputs:		 Nil		        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        #region Zed Control Context Menu
        private void zedGraph_ContextMenuCopySaveImage_StopPlotting(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
        }
        #endregion

        //! --------------------------------------------------------------
        //! Function name:	zedGraphfreq_MouseDoubleClick(object sender,MouseEventArgs e)
        //!
        //! Description:	Zoom Reset
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        #region RestoreZoom
        private void zedGraphfreq_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphfreq_DoubleClick(object sender, EventArgs e)
        //!
        //! Description:	zedGraphfreq double click
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private void zedGraphfreq_DoubleClick(object sender, EventArgs e)
        {

        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphfreq_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	set freq graph axis
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		bool 
        //! ---------------------------------------------------------------
        private bool zedGraphfreq_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)//to set the xAxis freq range
        {
            // Opens a modal range dialog for the spectrum X axis. Its limits are
            // ±txSamplingRate/2. After OK, the minimum is capped at +fs/2 and the maximum raised
            // to −fs/2 for the selected channel, and the values are applied to the pane, the
            // fields and the settings.
            Telritix.AxisParam.AxisParamForm FreqAxisForm = new Telritix.AxisParam.AxisParamForm();
            FreqAxisForm.Text = "Rx_Frequency_Parameters";
            FreqAxisForm.lblMin.Text = "Freq Min(MHz)";
            FreqAxisForm.lblMax.Text = "Freq Max(MHz)";
            FreqAxisForm.nudMax_Maximum = (decimal)(MykonosVariables.txSamplingRate / 2);
            FreqAxisForm.nudMax_Minimum = -(decimal)(MykonosVariables.txSamplingRate / 2);
            FreqAxisForm.nudMin_Maximum = (decimal)(MykonosVariables.txSamplingRate / 2);
            FreqAxisForm.nudMin_Minimum = -(decimal)(MykonosVariables.txSamplingRate / 2);
            FreqAxisForm.nudMaxValue.Value = this.Freq_Max;
            FreqAxisForm.nudMinValue.Value = this.Freq_Min;
            FreqAxisForm.Location = Control.MousePosition;
            FreqAxisForm.ShowDialog();
            // Both drag flags are cleared after the dialog so updates resume.
            m_ZoomdragFreq = false;
            m_ZoomdragTime = false;
            if (FreqAxisForm.result == true)
            {
                FreqAxisForm.result = false;
                try
                {
                    if (this.ucDataObsResults.IsOrxChanelSelected())
                    {
                        if (FreqAxisForm.MinValue >= (decimal)(MykonosVariables.obsSamplingRate / 2))
                        {
                            FreqAxisForm.MinValue = (decimal)(MykonosVariables.obsSamplingRate / 2);
                        }
                        if (FreqAxisForm.MaxValue <= -(decimal)(MykonosVariables.obsSamplingRate / 2))
                        {
                            FreqAxisForm.MaxValue = -(decimal)(MykonosVariables.obsSamplingRate / 2);
                        }
                    }
                    else
                    {
                        if (FreqAxisForm.MinValue >= (decimal)(MykonosVariables.snifferSamplingRate / 2))
                        {
                            FreqAxisForm.MinValue = (decimal)(MykonosVariables.snifferSamplingRate / 2);
                        }
                        if (FreqAxisForm.MaxValue <= -(decimal)(MykonosVariables.snifferSamplingRate / 2))
                        {
                            FreqAxisForm.MaxValue = -(decimal)(MykonosVariables.snifferSamplingRate / 2);
                        }
                    }
                    XYPane.XAxis.Scale.Max = (double)FreqAxisForm.MaxValue;
                    XYPane.XAxis.Scale.Min = (double)FreqAxisForm.MinValue;
                    this.Freq_Max = FreqAxisForm.MaxValue;
                    this.Freq_Min = FreqAxisForm.MinValue;
                    DataObsPage.Properties.Settings.Default.Freq_Max = this.Freq_Max;
                    DataObsPage.Properties.Settings.Default.Freq_Min = this.Freq_Min;
                    FreqGraphRedraw();
                }
                catch { }
            }
            return false;
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphfreq_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	set frequency graph yaxis range
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		bool 
        //! ---------------------------------------------------------------
        private bool zedGraphfreq_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)//to set the yAxis dBFs range
        {
            // The dBFS range dialog steps by 5 within the dBFS limits. On OK the values go to the
            // pane, the fields and the settings, and the spectrum is redrawn.
            Telritix.AxisParam.AxisParamForm FreqAxisForm = new Telritix.AxisParam.AxisParamForm();
            FreqAxisForm.Text = "Rx_DBFS_Parameters";
            FreqAxisForm.lblMin.Text = "dbFs Min";
            FreqAxisForm.lblMax.Text = "dbFs Max";
            FreqAxisForm.nudMax_Maximum = this.dbFs_MaximumValue;
            FreqAxisForm.nudMax_Minimum = this.dbFs_MinimumValue;
            FreqAxisForm.nudMaxValue.Increment = 5;
            FreqAxisForm.nudMin_Maximum = this.dbFs_MaximumValue;
            FreqAxisForm.nudMin_Minimum = this.dbFs_MinimumValue;
            FreqAxisForm.nudMinValue.Increment = 5;
            FreqAxisForm.nudMaxValue.Value = this.dbFs_Max;
            FreqAxisForm.nudMinValue.Value = this.dbFs_Min;
            FreqAxisForm.Location = Control.MousePosition;
            FreqAxisForm.ShowDialog();
            m_ZoomdragFreq = false;
            m_ZoomdragTime = false;
            if (FreqAxisForm.result == true)
            {
                FreqAxisForm.result = false;
                try
                {
                    XYPane.YAxis.Scale.Max = (double)FreqAxisForm.MaxValue;
                    XYPane.YAxis.Scale.Min = (double)FreqAxisForm.MinValue;
                    this.dbFs_Max = FreqAxisForm.MaxValue;
                    this.dbFs_Min = FreqAxisForm.MinValue;
                    DataObsPage.Properties.Settings.Default.dbFs_Max = this.dbFs_Max;
                    DataObsPage.Properties.Settings.Default.dbFs_Min = this.dbFs_Min;
                    FreqGraphRedraw();
                }
                catch { }
            }
            return false;
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphTime_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	set time graph x axis range
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		bool 
        //! ---------------------------------------------------------------
        private bool zedGraphTime_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)// to set the  xAxis time range
        {
            // The time range dialog's maximum is the full capture span, SampCount / rate µs. After
            // OK, a maximum beyond the span is cut back: 8192 samples at 100 MHz allow at most
            // 81.92 µs.
            Telritix.AxisParam.AxisParamForm TimeAxisForm = new Telritix.AxisParam.AxisParamForm();
            TimeAxisForm.Text = "Rx_Time_Parameters";
            TimeAxisForm.lblMin.Text = "Time Min(usec)";
            TimeAxisForm.lblMax.Text = "Time Max(usec)";
            if (this.ucDataObsResults.IsOrxChanelSelected())
            {
                TimeAxisForm.nudMax_Maximum = (decimal)(((double)SampCount) / ((double)MykonosVariables.obsSamplingRate));
                TimeAxisForm.nudMax_Minimum = Time_Max_MinimumValue;
                TimeAxisForm.nudMin_Maximum = (decimal)(((double)SampCount) / ((double)MykonosVariables.obsSamplingRate));
                TimeAxisForm.nudMin_Minimum = Time_Min_MinimumValue;
            }
            else
            {
                TimeAxisForm.nudMax_Maximum = (decimal)(((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate));
                TimeAxisForm.nudMax_Minimum = Time_Max_MinimumValue;
                TimeAxisForm.nudMin_Maximum = (decimal)(((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate));
                TimeAxisForm.nudMin_Minimum = Time_Min_MinimumValue;
            }
            TimeAxisForm.nudMaxValue.Value = this.Time_Max;
            TimeAxisForm.nudMinValue.Value = this.Time_Min;
            TimeAxisForm.Location = Control.MousePosition;
            TimeAxisForm.ShowDialog();
            m_ZoomdragFreq = false;
            m_ZoomdragTime = false;
            if (TimeAxisForm.result == true)
            {

                TimeAxisForm.result = false;
                decimal maxTemp = TimeAxisForm.MaxValue;
                decimal minTemp = TimeAxisForm.MinValue;
                try
                {
                    if (this.ucDataObsResults.IsOrxChanelSelected())
                    {
                        if (maxTemp >= (decimal)(((double)SampCount) / ((double)MykonosVariables.obsSamplingRate)))
                        {
                            maxTemp = (decimal)(((double)SampCount) / ((double)MykonosVariables.obsSamplingRate));
                        }
                    }
                    else
                    {
                        if (maxTemp >= (decimal)(((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate)))
                        {
                            maxTemp = (decimal)(((double)SampCount) / ((double)MykonosVariables.snifferSamplingRate));
                        }
                    }
                    timePane.XAxis.Scale.Max = (double)maxTemp;
                    timePane.XAxis.Scale.Min = (double)minTemp;
                    this.Time_Max = maxTemp;
                    this.Time_Min = minTemp;
                    DataObsPage.Properties.Settings.Default.Time_Max = this.Time_Max;
                    DataObsPage.Properties.Settings.Default.Time_Min = this.Time_Min;
                }
                catch { }
                TimeGraphRedraw(cbxAutoScaleTime.Checked);
            }
            return false;
        }
        //! --------------------------------------------------------------
        //! Function name:	zedGraphTime_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        //!
        //! Description:	Set time graph y axis range
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		bool 
        //! ---------------------------------------------------------------
        private bool zedGraphTime_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)//to set the yAxis ADC Code range
        {
            // The ADC range dialog steps by 100 within ±33000 and applies the values to the time
            // pane, the fields and the settings.
            Telritix.AxisParam.AxisParamForm TimeAxisForm = new Telritix.AxisParam.AxisParamForm();
            TimeAxisForm.Text = "Rx_ADC_Code_Parameters";
            TimeAxisForm.lblMin.Text = "ADC Code Min";
            TimeAxisForm.lblMax.Text = "ADC Code Max";
            TimeAxisForm.nudMax_Maximum = this.ADC_MaximumValue;
            TimeAxisForm.nudMax_Minimum = this.ADC_MinimumValue;
            TimeAxisForm.nudMaxValue.Increment = 100;
            TimeAxisForm.nudMin_Maximum = this.ADC_MaximumValue;
            TimeAxisForm.nudMin_Minimum = this.ADC_MinimumValue;
            TimeAxisForm.nudMinValue.Increment = 100;
            TimeAxisForm.nudMaxValue.Value = this.ADC_Code_Max;
            TimeAxisForm.nudMinValue.Value = this.ADC_Code_Min;
            TimeAxisForm.Location = Control.MousePosition;
            TimeAxisForm.ShowDialog();
            m_ZoomdragFreq = false;
            m_ZoomdragTime = false;
            if (TimeAxisForm.result == true)
            {
                TimeAxisForm.result = false;
                try
                {
                    timePane.YAxis.Scale.Max = (double)TimeAxisForm.MaxValue;
                    timePane.YAxis.Scale.Min = (double)TimeAxisForm.MinValue;
                    this.ADC_Code_Max = TimeAxisForm.MaxValue;
                    this.ADC_Code_Min = TimeAxisForm.MinValue;
                    DataObsPage.Properties.Settings.Default.ADC_Code_Max = this.ADC_Code_Max;
                    DataObsPage.Properties.Settings.Default.ADC_Code_Min = this.ADC_Code_Min;
                    TimeGraphRedraw(cbxAutoScaleTime.Checked);
                }
                catch { }
            }
            return false;
        }
        #endregion

        #region SplitterMoving
        private void RxsplitPlot_Panel2_Resize(object sender, EventArgs e)
        {

        }

        private void RxsplitResults_Panel1_Resize(object sender, EventArgs e)
        {

        }
        //! --------------------------------------------------------------
        //! Function name:	RxsplitResults_SplitterMoving(object sender, SplitterCancelEventArgs e)
        //!
        //! Description:	Sets the min size of the panel
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		void 
        //! ---------------------------------------------------------------
        private void RxsplitResults_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {

            // While dragging, the plot side is kept at least half the width. The spectrum points
            // are cleared and both graphs invalidated so no stale curve is drawn at the old size.
            RxsplitResults.Panel2MinSize = RxsplitResults.Width / 2;
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }
        //! --------------------------------------------------------------
        //! Function name:	RxsplitPlot_SplitterMoving(object sender, SplitterCancelEventArgs e)
        //!
        //! Description:	Sets the min size of the panel
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		void 
        //! ---------------------------------------------------------------
        private void RxsplitPlot_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, each graph keeps at least a quarter of the height; for example, 800
            // pixels allow no panel under 200.
            RxsplitPlot.Panel1MinSize = RxsplitPlot.Height / 4;
            RxsplitPlot.Panel2MinSize = RxsplitPlot.Height / 4;

            if (pList_Rx != null)
            {
                pList_Rx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }
        //! --------------------------------------------------------------
        //! Function name:	RxsplitResults_SplitterMoved(object sender, SplitterEventArgs e)
        //!
        //! Description:	Sets the min size of the panel
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		void 
        //! ---------------------------------------------------------------
        private void RxsplitResults_SplitterMoved(object sender, SplitterEventArgs e)
        {

            // After the drag, the plot side's minimum drops back to 25 pixels.
            RxsplitResults.Panel2MinSize = PanelMinimumSize;
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }
        //! --------------------------------------------------------------
        //! Function name:	RxsplitPlot_SplitterMoved(object sender, SplitterEventArgs e)
        //!
        //! Description:	Sets the min size of the panel
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		void 
        //! ---------------------------------------------------------------
        private void RxsplitPlot_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Both graph panels return to the 25-pixel minimum after the drag.
            RxsplitPlot.Panel1MinSize = PanelMinimumSize;
            RxsplitPlot.Panel2MinSize = PanelMinimumSize;
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }
        //! --------------------------------------------------------------
        //! Function name:	RxsplitPlot_Resize(object sender, EventArgs e)
        //!
        //! Description:	Resize   
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		void 
        //! ---------------------------------------------------------------
        private void RxsplitPlot_Resize(object sender, EventArgs e)
        {
            // Any resize clears the spectrum points and invalidates both graphs, the same as a
            // splitter move.
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }

        private void dgvObsResults_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
        }


        #endregion


        private void dgvObsResults_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Toggles the stats panel. Showing it builds the rows and then sets the flag that lets
        /// Calc_StatisticsObsRx write values; hiding it clears the flag and every row.
        /// </summary>
        private void obsRxStats_Click(object sender, EventArgs e)
        {
            if (bCalcStat == false)
            {
                this.gbObsRxStats.Visible = true;
                initStatsObsRx1();
                bCalcStat = true;

            }
            else
            {
                this.gbObsRxStats.Visible = false;
                this.bCalcStat = false;
                dgvObsFftStats.Rows.Clear();//Clear all the stats
            }
        }

        private void initStatsObsRx1()
        {
            // Cleared first so no refresh writes into the grid while its rows are being rebuilt.
            bCalcStat = false;//Prevent refreshing gridview
            dgvObsFftStats.RowCount = 5;
            dgvObsFftStats.ColumnCount = 2;
            dgvObsFftStats.Rows[0].Cells[0].Value = "Fund Freq (MHz)";
            dgvObsFftStats.Rows[1].Cells[0].Value = "Fund Power (dBFS)";
            dgvObsFftStats.Rows[2].Cells[0].Value = "Image Power (dBFS)";
            dgvObsFftStats.Rows[3].Cells[0].Value = "Image Power (dBc)";
            dgvObsFftStats.Rows[4].Cells[0].Value = "DC Offset (dBFS)";
        }
        /// <summary>
        /// Updates the ObsRx FFT statistics grid
        /// </summary>
        /// <returns>void</returns>
        private void Calc_StatisticsObsRx()
        {
            // Writes five values from the last FFT analysis, each formatted to four significant
            // digits with the invariant culture, so the decimal point is always a dot.
            if (bCalcStat == true)
            {
                dgvObsFftStats[1, 0].Value = analysisDataRx1.FundamentalFrequency_MHz.ToString("G4", System.Globalization.CultureInfo.InvariantCulture) + " MHz";
                dgvObsFftStats[1, 1].Value = analysisDataRx1.FundamentalPower_dBFS.ToString("G4", System.Globalization.CultureInfo.InvariantCulture) + " dBFS";
                dgvObsFftStats[1, 2].Value = analysisDataRx1.ImagePower_dBFS.ToString("G4", System.Globalization.CultureInfo.InvariantCulture) + " dBFS";
                dgvObsFftStats[1, 3].Value = analysisDataRx1.ImagePower_dBm.ToString("G4", System.Globalization.CultureInfo.InvariantCulture) + " dBc";
                dgvObsFftStats[1, 4].Value = analysisDataRx1.DcOffset_dBFS.ToString("G4", System.Globalization.CultureInfo.InvariantCulture) + " dBFS";
            }
        }

        /// <summary>
        /// Opens the dropdown at once, but only when the view is stopped, the click is on column 1
        /// of row 0 and that cell is a combo box.
        /// </summary>
        private void dgvObsResults_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //!always open in edit mode
            if (m_state == STATE.STOP && e.ColumnIndex == 1 && e.RowIndex == 0)
            {

                bool validClick = (e.RowIndex != -1); // Make sure the clicked row/column is valid.
                var datagridview = sender as DataGridView;
                // Check to make sure the cell clicked is the cell containing the combobox 
                if (datagridview[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    if (validClick)
                    {
                        datagridview.BeginEdit(true);
                        ((ComboBox)datagridview.EditingControl).DroppedDown = true;
                    }
                }
            }
        }

        private void switchTrackingCalRx2()
        {
            // Turns the radio off, waits, sends the ARM command with the given opcode and payload,
            // reads back two bytes and re-enables the tracking cals from them before turning the
            // radio on again. Each failure is logged and printed.
            try
            {//*while disabling tracking cals observation path has to be set*/
                MykonosAPI MykonosAPI = MykonosAPI.Instance;
                MykonosAPI.Mykonos.TurnRadioOff();
                System.Threading.Thread.Sleep(250);
                MykonosAPI.hw.Sleep(250);
                byte[] data = new byte[4];
                int opCode = 8;
                data[0] = 131;
                data[3] = 2;

                MykonosAPI.Mykonos.sendArmCommand((byte)opCode, data, (byte)4);
                byte[] readcode = new byte[2];
                MykonosAPI.Mykonos.readArmMem(0x20000000, 2, (byte)1, ref readcode);
                // The mask is assembled little-endian: bytes 0x34, 0x12 give 0x1234.
                ushort trackingCalMask = (ushort)((readcode[1] << 8) + readcode[0]);

                /// call enable cal
                MykonosAPI.Mykonos.enableTrackingCals(trackingCalMask);
                MykonosAPI.Mykonos.TurnRadioOn();
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
            }
        }
        private void switchTrackingCalRx1()
        {
            // Same sequence as switchTrackingCalRx2, but with only the hardware sleep.
            try
            {
                MykonosAPI MykonosAPI = MykonosAPI.Instance;
                MykonosAPI.Mykonos.TurnRadioOff();
                MykonosAPI.hw.Sleep(250);
                byte[] data = new byte[4];
                int opCode = 8;
                data[0] = 131;
                data[3] = 2;

                MykonosAPI.Mykonos.sendArmCommand((byte)opCode, data, (byte)4);
                byte[] readcode = new byte[2];
                MykonosAPI.Mykonos.readArmMem(0x20000000, 2, (byte)1, ref readcode);
                ushort trackingCalMask = (ushort)((readcode[1] << 8) + readcode[0]);

                /// call enable cal
                MykonosAPI.Mykonos.enableTrackingCals(trackingCalMask);
                MykonosAPI.Mykonos.TurnRadioOn();
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);

            }
        }
        //! --------------------------------------------------------------
        //! Function name:	toolStripBtnSaveViewSettings_Click(object sender, EventArgs e)
        //!
        //! Description:	Save View IQ Data Button
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		Nil 
        //! ---------------------------------------------------------------
        private void toolStripBtnSaveViewSettings_Click(object sender, EventArgs e)
        {
            // Asks for a target file and maps filter entries 1, 2 and 3 to the three formats. It
            // then writes the optional header and every captured value, and closes the file. Any
            // exception, such as from a null capture, is swallowed.
            SaveFileDialog Rx_dlg = new SaveFileDialog();
            Rx_dlg.Filter = "VSA Format|*.txt|" + "No Header(Tab delimited)|*.txt|" +
            "No Header(Comma delimited)|*.txt";
            if (Rx_dlg.ShowDialog() == DialogResult.OK)
            {// Write out file if okay has been pressed. 
                b_SaveOption = true;
                b_RxTxViewInterfaceSaveOptionRx1 = true;
                if (Rx_dlg.FilterIndex == 1)
                {
                    rxFileSaveOpt = FileOptionEnum.AddHeader;
                }
                if (Rx_dlg.FilterIndex == 2)
                {
                    rxFileSaveOpt = FileOptionEnum.NoHeader_TabDelimited;
                }
                if (Rx_dlg.FilterIndex == 3)
                {
                    rxFileSaveOpt = FileOptionEnum.NoHeader_CommaDelimited;
                }
                this.toolStripBtnSaveViewSettings.Enabled = true;
                try
                {
                    Rx1SaveDataFile = Rx_dlg.FileName;
                    Rx1writer = new StreamWriter(Rx1SaveDataFile);
                    // The header uses the rate latched at Play, so its timing matches the capture
                    // even if the shared rate has changed since.
                    WriteIQDataFileOpen(Rx1writer, rxFileSaveOpt, obsRxSamplingFreq);
                    WriteIQDataFile(Rx1writer, rxFileSaveOpt,  MykonosVariables.rxSamplingRate, obsRxData, obsRxData.Length);
                    WriteIQDataFileClose(Rx1writer);
                }
                catch
                {
                    // Swallow the exception.
                }
            }
        }



        private void dgvObsResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks, with row or column index −1, are ignored.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;
            CellChanged(sender, e);
        }

        private void CellChanged(Object sender, DataGridViewCellEventArgs e)
        {

        }

        //!---------------------------------------------------------
        //! Function name:	toolStripStop_MouseUp(object sender, MouseEventArgs e)
        //!
        //! Description:	stopping the plotting
        //!
        //! Inputs:		sender, e        
        //!
        //! Outputs:		null
        //---------------------------------------------------------
        private void toolStripStop_MouseUp(object sender, MouseEventArgs e)
        {

            // Waits for the in-flight capture, aborts the worker and clears the view's running
            // bit. It then refreshes the radio buttons of the other two views, unlocks the inputs
            // and clears bit 0x02 in txCalsRunning before choosing the obs path.
            do{} while (MykonosVariables.obsRxBusyCapture == true); 
            if (m_workerThread != null)
            {
                m_workerThread.Abort();
                m_workerThread = null;
            }
            m_stopThread = true;
            MykonosVariables.transceiversRunning &= ~0x04;
            ViewsMEFHandler.Instance.GetViewFromLoadedViews("Receive Data").UpdateRadioOnOffButton();
            ViewsMEFHandler.Instance.GetViewFromLoadedViews("Transmit Data").UpdateRadioOnOffButton();
            try
            {
                zedGraphfreq.Invalidate();// clear the graph before stop
                zedGraphTime.Invalidate();// clear the graph before stop

            }
            catch
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Zed graph clearing failed", false);
            }
            try
            {
                this.zedGraphTime.IsEnableZoom = true;
                this.zedGraphfreq.IsEnableZoom = true;

                toolStripStop.Enabled = false;
                toolStripPlay.Enabled = true;
                this.ucDataObsResults.ObsChnl_enable = true;
                this.ucDataObsResults.RFLO_enable = true;
                this.ucDataObsResults.NoSmpls_enable = true;
                this.ucDataObsResults.GAIN_enable = true;
            }
            catch (Exception e1)
            {
                LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
            }
            MykonosVariables.txCalsRunning &= ~0x02;

            // With no Tx cals left, RX1 is selected again and, if internal cals are off and the
            // radio is off, the obs channel is switched off.
            if (MykonosVariables.txCalsRunning == 0x00)
            {
                MykonosAPI MykonosAPI = MykonosAPI.Instance;
                try
                {
                    MykonosAPI.FpgaMykonos.enableRxDataPaths(FpgaMykonos.RX_DATAPATH.RX1_DATAPATH);

                    if (!MykonosVariables.internalCals && !MykonosAPI.Mykonos.IsRadioOn)//to set orxEnable instantiously in RFPLL frequency change
                    {
                        this.ucDataObsResults.SetObservationChnl(DorreRex.Mykonos.OBSRXCHANNEL.OBS_OFF);
                    }
                }
                catch (Exception e1)
                {
                    LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                    ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
                }
            }
            else if (MykonosVariables.txCalsRunning == 0x01)
            {
                MykonosAPI MykonosAPI = MykonosAPI.Instance;
                try
                {
                    if (!MykonosVariables.internalCals)//to set orxEnable instantiously in RFPLL frequency change
                    {
                        MykonosAPI.Mykonos.setObsRxPathSource(DorreRex.Mykonos.OBSRXCHANNEL.OBS_RXTXEN_TX_LO);
                        MykonosVariables.obsRxPathSource = ((byte)Telritix.Mykonos.Mykonos.m_RXCorrection.ORX1_TX_ATTEN);
                    }
                }
                catch (Exception e1)
                {
                    LogErrors.LogErrorMessage(e1.Message, e1.StackTrace, e1.TargetSite.Name);
                    ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e1.Message, false);
                }
            }
            // STOP is set last, after the path changes.
            m_state = STATE.STOP;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the container-owned components before the base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The only tab page is named "ObsDataPlot", which matches the redraw key.
        /// Stop is wired to both Click and MouseUp. The frequency graph's mouse events go to the
        /// time drag handlers. The results control starts at 1000 samples, which SetGraphProperties
        /// raises to 8192.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataObsPages));
            this.tabPageObsData = new System.Windows.Forms.TabPage();
            this.RxsplitResults = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucDataObsResults = new DataObsResults();
            this.gbObsRxStats = new System.Windows.Forms.GroupBox();
            this.dgvObsFftStats = new System.Windows.Forms.DataGridView();
            this.RxsplitPlot = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelRxFreq = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbl_FreqGraphWarning = new System.Windows.Forms.Label();
            this.zedGraphfreq = new ZedGraph.ZedGraphControl();
            this.tableLayoutPanelRxTime = new System.Windows.Forms.TableLayoutPanel();
            this.zedGraphTime = new ZedGraph.ZedGraphControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbl_TimeGraphWarning = new System.Windows.Forms.Label();
            this.cbQplot = new System.Windows.Forms.CheckBox();
            this.cbIplot = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.obsRxStats = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSaveViewSettings = new System.Windows.Forms.ToolStripButton();
            this.tabCntlObsDataPlot = new System.Windows.Forms.TabControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cbxAutoScaleTime = new System.Windows.Forms.CheckBox();
            this.tabPageObsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).BeginInit();
            this.RxsplitResults.Panel1.SuspendLayout();
            this.RxsplitResults.Panel2.SuspendLayout();
            this.RxsplitResults.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbObsRxStats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObsFftStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitPlot)).BeginInit();
            this.RxsplitPlot.Panel1.SuspendLayout();
            this.RxsplitPlot.Panel2.SuspendLayout();
            this.RxsplitPlot.SuspendLayout();
            this.tableLayoutPanelRxFreq.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelRxTime.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabCntlObsDataPlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageObsData
            // 
            this.tabPageObsData.AutoScroll = true;
            this.tabPageObsData.BackColor = System.Drawing.Color.White;
            this.tabPageObsData.Controls.Add(this.RxsplitResults);
            this.tabPageObsData.Controls.Add(this.toolStrip1);
            this.tabPageObsData.Location = new System.Drawing.Point(4, 25);
            this.tabPageObsData.Margin = new System.Windows.Forms.Padding(5);
            this.tabPageObsData.Name = "tabPageObsData";
            this.tabPageObsData.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageObsData.Size = new System.Drawing.Size(973, 801);
            this.tabPageObsData.TabIndex = 0;
            this.tabPageObsData.Text = "ObsDataPlot";
            this.tabPageObsData.UseVisualStyleBackColor = true;
            // 
            // RxsplitResults
            // 
            this.RxsplitResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RxsplitResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RxsplitResults.Location = new System.Drawing.Point(5, 30);
            this.RxsplitResults.Name = "RxsplitResults";
            // 
            // RxsplitResults.Panel1
            // 
            this.RxsplitResults.Panel1.Controls.Add(this.groupBox1);
            this.RxsplitResults.Panel1.Resize += new System.EventHandler(this.RxsplitResults_Panel1_Resize);
            this.RxsplitResults.Panel1MinSize = 178;
            // 
            // RxsplitResults.Panel2
            // 
            this.RxsplitResults.Panel2.Controls.Add(this.RxsplitPlot);
            this.RxsplitResults.Size = new System.Drawing.Size(963, 766);
            this.RxsplitResults.SplitterDistance = 195;
            this.RxsplitResults.TabIndex = 200;
            this.RxsplitResults.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.RxsplitResults_SplitterMoving);
            this.RxsplitResults.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.RxsplitResults_SplitterMoved);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucDataObsResults);
            this.groupBox1.Controls.Add(this.gbObsRxStats);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 762);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // ucDataObsResults
            // 
            this.ucDataObsResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucDataObsResults.AutoSize = true;
            this.ucDataObsResults.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucDataObsResults.FreqLo = null;
            this.ucDataObsResults.Fs_Mhz_value = 1000D;
            this.ucDataObsResults.FsMhz_enable = false;
            this.ucDataObsResults.GAIN_enable = true;
            this.ucDataObsResults.Location = new System.Drawing.Point(5, 14);
            this.ucDataObsResults.mykonosAPI = null;
            this.ucDataObsResults.Name = "ucDataObsResults";
            this.ucDataObsResults.NoSmpls_enable = true;
            this.ucDataObsResults.NumSmpls_value = 1000;
            this.ucDataObsResults.Obs1Gain_value = 255;
            this.ucDataObsResults.ObsChnl_enable = false;
            this.ucDataObsResults.ObsChnl_value = DorreRex.Mykonos.OBSRXCHANNEL.OBS_SNIFFER_A;
            this.ucDataObsResults.RFLO_enable = false;
            this.ucDataObsResults.RFLOHz_value = 400000000D;
            this.ucDataObsResults.RFLOMhz_value = 400D;
            this.ucDataObsResults.Size = new System.Drawing.Size(178, 123);
            this.ucDataObsResults.TabIndex = 196;
            // 
            // gbObsRxStats
            // 
            this.gbObsRxStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbObsRxStats.Controls.Add(this.dgvObsFftStats);
            this.gbObsRxStats.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbObsRxStats.Location = new System.Drawing.Point(6, 263);
            this.gbObsRxStats.Name = "gbObsRxStats";
            this.gbObsRxStats.Size = new System.Drawing.Size(178, 140);
            this.gbObsRxStats.TabIndex = 195;
            this.gbObsRxStats.TabStop = false;
            this.gbObsRxStats.Text = "Obs Rx FTT Data Analysis";
            this.gbObsRxStats.Visible = false;
            // 
            // dgvObsFftStats
            // 
            this.dgvObsFftStats.AllowUserToAddRows = false;
            this.dgvObsFftStats.AllowUserToDeleteRows = false;
            this.dgvObsFftStats.AllowUserToResizeRows = false;
            this.dgvObsFftStats.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvObsFftStats.BackgroundColor = System.Drawing.Color.White;
            this.dgvObsFftStats.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvObsFftStats.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvObsFftStats.ColumnHeadersVisible = false;
            this.dgvObsFftStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvObsFftStats.Location = new System.Drawing.Point(3, 18);
            this.dgvObsFftStats.Name = "dgvObsFftStats";
            this.dgvObsFftStats.ReadOnly = true;
            this.dgvObsFftStats.RowHeadersVisible = false;
            this.dgvObsFftStats.Size = new System.Drawing.Size(172, 119);
            this.dgvObsFftStats.TabIndex = 2;
            // 
            // RxsplitPlot
            // 
            this.RxsplitPlot.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.RxsplitPlot.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RxsplitPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RxsplitPlot.Location = new System.Drawing.Point(0, 0);
            this.RxsplitPlot.Name = "RxsplitPlot";
            this.RxsplitPlot.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // RxsplitPlot.Panel1
            // 
            this.RxsplitPlot.Panel1.Controls.Add(this.tableLayoutPanelRxFreq);
            // 
            // RxsplitPlot.Panel2
            // 
            this.RxsplitPlot.Panel2.Controls.Add(this.tableLayoutPanelRxTime);
            this.RxsplitPlot.Panel2.Resize += new System.EventHandler(this.RxsplitPlot_Panel2_Resize);
            this.RxsplitPlot.Size = new System.Drawing.Size(764, 766);
            this.RxsplitPlot.SplitterDistance = 373;
            this.RxsplitPlot.TabIndex = 0;
            this.RxsplitPlot.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.RxsplitPlot_SplitterMoving);
            this.RxsplitPlot.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.RxsplitPlot_SplitterMoved);
            this.RxsplitPlot.Resize += new System.EventHandler(this.RxsplitPlot_Resize);
            // 
            // tableLayoutPanelRxFreq
            // 
            this.tableLayoutPanelRxFreq.ColumnCount = 1;
            this.tableLayoutPanelRxFreq.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRxFreq.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanelRxFreq.Controls.Add(this.zedGraphfreq, 0, 1);
            this.tableLayoutPanelRxFreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelRxFreq.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelRxFreq.Name = "tableLayoutPanelRxFreq";
            this.tableLayoutPanelRxFreq.RowCount = 2;
            this.tableLayoutPanelRxFreq.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanelRxFreq.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRxFreq.Size = new System.Drawing.Size(760, 369);
            this.tableLayoutPanelRxFreq.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbl_FreqGraphWarning);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(760, 29);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // lbl_FreqGraphWarning
            // 
            this.lbl_FreqGraphWarning.AutoSize = true;
            this.lbl_FreqGraphWarning.ForeColor = System.Drawing.Color.Red;
            this.lbl_FreqGraphWarning.Location = new System.Drawing.Point(19, 12);
            this.lbl_FreqGraphWarning.Name = "lbl_FreqGraphWarning";
            this.lbl_FreqGraphWarning.Size = new System.Drawing.Size(61, 17);
            this.lbl_FreqGraphWarning.TabIndex = 0;
            this.lbl_FreqGraphWarning.Text = "Warning";
            // 
            // zedGraphfreq
            // 
            this.zedGraphfreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphfreq.IsZoomOnMouseCenter = true;
            this.zedGraphfreq.Location = new System.Drawing.Point(4, 33);
            this.zedGraphfreq.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.zedGraphfreq.Name = "zedGraphfreq";
            this.zedGraphfreq.ScrollGrace = 0D;
            this.zedGraphfreq.ScrollMaxX = 0D;
            this.zedGraphfreq.ScrollMaxY = 0D;
            this.zedGraphfreq.ScrollMaxY2 = 0D;
            this.zedGraphfreq.ScrollMinX = 0D;
            this.zedGraphfreq.ScrollMinY = 0D;
            this.zedGraphfreq.ScrollMinY2 = 0D;
            this.zedGraphfreq.Size = new System.Drawing.Size(752, 332);
            this.zedGraphfreq.TabIndex = 869;
            this.zedGraphfreq.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedGraphFreq_ZoomEvent);
            this.zedGraphfreq.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.zedGraphfreq_PointValueEvent);
            this.zedGraphfreq.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_MouseDownEvent);
            this.zedGraphfreq.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_XAxis_Click);
            this.zedGraphfreq.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_YAxis_Click);
            this.zedGraphfreq.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_MouseUpEvent);
            // 
            // tableLayoutPanelRxTime
            // 
            this.tableLayoutPanelRxTime.ColumnCount = 1;
            this.tableLayoutPanelRxTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRxTime.Controls.Add(this.zedGraphTime, 0, 1);
            this.tableLayoutPanelRxTime.Controls.Add(this.groupBox3, 0, 0);
            this.tableLayoutPanelRxTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelRxTime.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelRxTime.Name = "tableLayoutPanelRxTime";
            this.tableLayoutPanelRxTime.RowCount = 2;
            this.tableLayoutPanelRxTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanelRxTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRxTime.Size = new System.Drawing.Size(760, 385);
            this.tableLayoutPanelRxTime.TabIndex = 0;
            // 
            // zedGraphTime
            // 
            this.zedGraphTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphTime.IsZoomOnMouseCenter = true;
            this.zedGraphTime.Location = new System.Drawing.Point(4, 33);
            this.zedGraphTime.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.zedGraphTime.Name = "zedGraphTime";
            this.zedGraphTime.ScrollGrace = 0D;
            this.zedGraphTime.ScrollMaxX = 0D;
            this.zedGraphTime.ScrollMaxY = 0D;
            this.zedGraphTime.ScrollMaxY2 = 0D;
            this.zedGraphTime.ScrollMinX = 0D;
            this.zedGraphTime.ScrollMinY = 0D;
            this.zedGraphTime.ScrollMinY2 = 0D;
            this.zedGraphTime.Size = new System.Drawing.Size(752, 348);
            this.zedGraphTime.TabIndex = 195;
            this.zedGraphTime.ContextMenuCopyImage += new ZedGraph.ZedGraphControl.ContextMenuCopyImageEventHandler(this.zedGraph_ContextMenuCopySaveImage_StopPlotting);
            this.zedGraphTime.ContextMenuSaveImage += new ZedGraph.ZedGraphControl.ContextMenuSaveImageEventHandler(this.zedGraph_ContextMenuCopySaveImage_StopPlotting);
            this.zedGraphTime.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedGraphTime_ZoomEvent);
            this.zedGraphTime.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.zedGraphTime_PointValueEvent);
            this.zedGraphTime.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_MouseDownEvent);
            this.zedGraphTime.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_XAxis_Click);
            this.zedGraphTime.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_YAxis_Click);
            this.zedGraphTime.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_MouseUpEvent);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbxAutoScaleTime);
            this.groupBox3.Controls.Add(this.lbl_TimeGraphWarning);
            this.groupBox3.Controls.Add(this.cbQplot);
            this.groupBox3.Controls.Add(this.cbIplot);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox3.Size = new System.Drawing.Size(760, 29);
            this.groupBox3.TabIndex = 870;
            this.groupBox3.TabStop = false;
            // 
            // lbl_TimeGraphWarning
            // 
            this.lbl_TimeGraphWarning.AutoSize = true;
            this.lbl_TimeGraphWarning.ForeColor = System.Drawing.Color.Red;
            this.lbl_TimeGraphWarning.Location = new System.Drawing.Point(110, 9);
            this.lbl_TimeGraphWarning.Name = "lbl_TimeGraphWarning";
            this.lbl_TimeGraphWarning.Size = new System.Drawing.Size(61, 17);
            this.lbl_TimeGraphWarning.TabIndex = 17;
            this.lbl_TimeGraphWarning.Text = "Warning";
            // 
            // cbQplot
            // 
            this.cbQplot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbQplot.AutoSize = true;
            this.cbQplot.Checked = true;
            this.cbQplot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbQplot.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbQplot.Location = new System.Drawing.Point(713, 9);
            this.cbQplot.Name = "cbQplot";
            this.cbQplot.Size = new System.Drawing.Size(38, 19);
            this.cbQplot.TabIndex = 16;
            this.cbQplot.Text = "Q";
            this.cbQplot.UseVisualStyleBackColor = true;
            this.cbQplot.CheckedChanged += new System.EventHandler(this.cbQplot_CheckedChanged);
            // 
            // cbIplot
            // 
            this.cbIplot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbIplot.AutoSize = true;
            this.cbIplot.Checked = true;
            this.cbIplot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIplot.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbIplot.Location = new System.Drawing.Point(674, 9);
            this.cbIplot.Name = "cbIplot";
            this.cbIplot.Size = new System.Drawing.Size(32, 19);
            this.cbIplot.TabIndex = 15;
            this.cbIplot.Text = "I";
            this.cbIplot.UseVisualStyleBackColor = true;
            this.cbIplot.CheckedChanged += new System.EventHandler(this.cbIplot_CheckedChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStop,
            this.toolStripPlay,
            this.toolStripSeparator2,
            this.obsRxStats,
            this.toolStripBtnSaveViewSettings});
            this.toolStrip1.Location = new System.Drawing.Point(5, 5);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(963, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripStop
            // 
            this.toolStripStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStop.Enabled = false;
            this.toolStripStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripStop.Image")));
            this.toolStripStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripStop.Name = "toolStripStop";
            this.toolStripStop.Size = new System.Drawing.Size(23, 22);
            this.toolStripStop.Text = "Stop Data";
            this.toolStripStop.Click += new System.EventHandler(this.toolStripStop_Click);
            this.toolStripStop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripStop_MouseUp);
            // 
            // toolStripPlay
            // 
            this.toolStripPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPlay.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPlay.Image")));
            this.toolStripPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPlay.Name = "toolStripPlay";
            this.toolStripPlay.Size = new System.Drawing.Size(23, 22);
            this.toolStripPlay.Text = "Play";
            this.toolStripPlay.Click += new System.EventHandler(this.toolStripPlay_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // obsRxStats
            // 
            this.obsRxStats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.obsRxStats.Image = DataObsPage.Properties.Resources.Stats;
            this.obsRxStats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.obsRxStats.Name = "obsRxStats";
            this.obsRxStats.Size = new System.Drawing.Size(23, 22);
            this.obsRxStats.Text = "toolStripButton1";
            this.obsRxStats.Click += new System.EventHandler(this.obsRxStats_Click);
            // 
            // toolStripBtnSaveViewSettings
            // 
            this.toolStripBtnSaveViewSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSaveViewSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnSaveViewSettings.Image")));
            this.toolStripBtnSaveViewSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnSaveViewSettings.Name = "toolStripBtnSaveViewSettings";
            this.toolStripBtnSaveViewSettings.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnSaveViewSettings.Text = "Save Data";
            this.toolStripBtnSaveViewSettings.Click += new System.EventHandler(this.toolStripBtnSaveViewSettings_Click);
            // 
            // tabCntlObsDataPlot
            // 
            this.tabCntlObsDataPlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCntlObsDataPlot.Controls.Add(this.tabPageObsData);
            this.tabCntlObsDataPlot.Location = new System.Drawing.Point(2, 2);
            this.tabCntlObsDataPlot.Margin = new System.Windows.Forms.Padding(2);
            this.tabCntlObsDataPlot.Name = "tabCntlObsDataPlot";
            this.tabCntlObsDataPlot.SelectedIndex = 0;
            this.tabCntlObsDataPlot.Size = new System.Drawing.Size(981, 830);
            this.tabCntlObsDataPlot.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cbxAutoScaleTime
            // 
            this.cbxAutoScaleTime.AutoSize = true;
            this.cbxAutoScaleTime.Location = new System.Drawing.Point(3, 9);
            this.cbxAutoScaleTime.Name = "cbxAutoScaleTime";
            this.cbxAutoScaleTime.Size = new System.Drawing.Size(94, 21);
            this.cbxAutoScaleTime.TabIndex = 20;
            this.cbxAutoScaleTime.Text = "AutoScale";
            this.cbxAutoScaleTime.UseVisualStyleBackColor = true;
            // 
            // DataObsPages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCntlObsDataPlot);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DataObsPages";
            this.Size = new System.Drawing.Size(1000, 835);
            this.VisibleChanged += new System.EventHandler(this.UserCntlRxDataPlotChosen);
            this.Click += new System.EventHandler(this.UserCntlRxDataPlotChosen);
            this.tabPageObsData.ResumeLayout(false);
            this.tabPageObsData.PerformLayout();
            this.RxsplitResults.Panel1.ResumeLayout(false);
            this.RxsplitResults.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).EndInit();
            this.RxsplitResults.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbObsRxStats.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvObsFftStats)).EndInit();
            this.RxsplitPlot.Panel1.ResumeLayout(false);
            this.RxsplitPlot.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitPlot)).EndInit();
            this.RxsplitPlot.ResumeLayout(false);
            this.tableLayoutPanelRxFreq.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanelRxTime.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabCntlObsDataPlot.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }

}
