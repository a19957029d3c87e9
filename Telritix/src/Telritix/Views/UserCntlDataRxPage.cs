/*
 * Captures received I/Q samples from the FPGA RAM and plots them as a spectrum in dBFS and as
 * time-domain ADC codes on two ZedGraph panes, with Play, Stop, Save and statistics controls. Play
 * sets m_state to PLAY, sizes the capture from the sample count and starts a background thread
 * (Start, then ThreadProc). On each pass that thread waits on plotPauseEvent, checks
 * plotShutdownEvent, picks a deframer data path from the channel checkboxes, captures, reads RAM
 * into rxData/rxData2, scales it into Rx1dataplot/Rx2dataplot and calls the per-channel update
 * methods. State shared across threads includes m_state, m_stopThread, the zoom-drag flags that
 * suppress redraws, and MykonosVariables flags such as rxBusyCapture, waitFileLoaded and
 * transceiversRunning. Axis limits live in decimal fields that are loaded from settings, updated
 * by zoom events and axis dialogs, and saved back. The TRACE define keeps the
 * Trace.TraceInformation call in Start compiled in.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using System.Globalization;
using DorreRex.Enums;
using DorreRex;
using DorreRex.FpgaMykonos;
using DorreRex.Mykonos;
using RALDAREN.Signal.Analysis;
using Telritix.Generic;
using Telritix.LogWindow;
using DataRxPage.Properties;
using Telritix.AxisParam;
using ZedGraph;

namespace Telritix.Views
{
    /// <summary>
    /// MEF discovers this control through the export as an IViewsInterface. Other views look it up
    /// by the name returned from GetName, the same way this class looks up "Config", "Transmit
    /// Data" and "ObsRx Sniffer Data" through ViewsMEFHandler.
    /// </summary>
    [Export(typeof(IViewsInterface))]
    public class UserCntlDataRxPage : UserControl, IViewsInterface
    {
        /// <summary>
        /// GetName returns this string, so other views must use it verbatim to find this page
        /// through ViewsMEFHandler.GetViewFromLoadedViews.
        /// </summary>
        public const string m_viewName = "Receive Data";
        private Variables MykonosVariables = Variables.Instance;
        private Log LogErrors = Log.Instance; 
        /// <summary>
        /// Starts at 1M, but SetGraphProperties overwrites it with SampCount. The time update
        /// methods compare point-list counts against it. Being static, every instance of this
        /// control shares one value.
        /// </summary>
        static int ZedGraphTxPlotMaxCount = 1048576;     //This is the capture buffer max count - 1M
        //Decimal Values for all the Rx_data 
        //I and Q are 2's complement signed binary fraction 16.0 bits
        public static int RxMaxDataValue = 32768;

        /// <summary>
        /// Created and shown from the worker thread only while MykonosVariables.waitFileLoaded
        /// equals 1, then closed when that flag returns to 0.
        /// </summary>
        Telritix.Generic.UpdateStatus1 waitForTx;

        public static int GraphScaleFont = 13;
        public static int PanelMinimumSize = 25;
        /// <summary>
        /// ThreadProc clears this flag when it starts and sets it again after its loop exits.
        /// ThreadRunningStatus reads it.
        /// </summary>
        public bool b_RxThreadNotRunning = true;

        // Data range limitation values 
        public decimal Freq_Max, Freq_Min, dbFs_Max, dbFs_Min;
        /// <summary>
        /// These hold the current axis limits. LoadParams fills them from settings, zoom events and
        /// axis dialogs overwrite them, and SaveParams writes them back; the time and ADC values
        /// are in microseconds and raw ADC codes.
        /// </summary>
        public decimal ADC_Code_Max, ADC_Code_Min, Time_Max, Time_Min, Time_Min_MinimumValue;
        public decimal Freq_MinimumValue = -1000;
        public decimal Freq_MaximumValue = 1000;
        /// <summary>
        /// zedGraphFreq_ZoomEvent clamps the spectrum Y range to these dBFS bounds, and
        /// zedGraphfreq_YAxis_Click uses them as the limits of its dialog.
        /// </summary>
        public decimal dbFs_MinimumValue = -200;
        public decimal dbFs_MaximumValue = 100;
        public decimal Time_Min_MaximumValue = (decimal)1e5;
        /// <summary>
        /// Time_Max_MinimumValue is the lower limit for the "Time Max" field in
        /// zedGraphTime_XAxis_Click. Time_Max_MaximumValue caps the time axis maximum in
        /// zedGraphTime_ZoomEvent.
        /// </summary>
        public decimal Time_Max_MinimumValue = (decimal)1e0;
        public decimal Time_Max_MaximumValue = (decimal)1e5;
        /// <summary>
        /// The time pane's Y range is clamped to ±33000 codes in zedGraphTime_ZoomEvent, and the
        /// ADC-code dialog uses the same bounds. That is slightly wider than the ±32768 range a
        /// 16-bit sample can reach.
        /// </summary>
        public decimal ADC_MinimumValue = -33e3M;
        public decimal ADC_MaximumValue = 33e3M;
        /// <summary>
        /// Serializes the FFT sections of UpdateRx1GraphView and UpdateRx2GraphView. Both sections
        /// write the shared fftMagnitude_dBFS array and toggle b_SignalFFT, so only one of them
        /// does this at a time.
        /// </summary>
        private object m_lock = new object();

        private ClosingView m_closingDelegate;
        private ViewsMEFHandler m_views;
        /// <summary>
        /// Wraps b_SaveOption. The save dialog sets it true once the user confirms a file.
        /// </summary>
        public bool b_RxTxViewInterfaceSaveOption
        {
            set { b_SaveOption = value; }
            get { return b_SaveOption; }
        }

        //Create cells for checkbox for Mykonos control tab
        DataGridViewCheckBoxCell cbRx1QEC = new DataGridViewCheckBoxCell();
        DataGridViewCheckBoxCell cbRx2QEC = new DataGridViewCheckBoxCell();

        //Calculate statistics
        bool bCalcStat;
        /// <summary>
        /// Only DestroyView writes this, storing its final argument.
        /// </summary>
        bool m_finalDestroy = false;

        private bool m_TimeGraphUpdate = true; // When set the time grpah will be updated
        /// <summary>
        /// Starts signalled, so the worker runs. PausePlotting resets it, which blocks the worker
        /// at the top of its loop. ResumePlotting and StopSignalPlotting set it again, so a paused
        /// worker can wake and notice a shutdown.
        /// </summary>
        private ManualResetEvent plotPauseEvent = new ManualResetEvent(true); //Signal to pause plotting thread
        /// <summary>
        /// ThreadProc resets this when it starts and polls it with a zero timeout on every pass.
        /// Once it is set, the loop breaks and the thread cleans up.
        /// </summary>
        private ManualResetEvent plotShutdownEvent = new ManualResetEvent(false); //Signal to stop plotting thread
        private GraphPane XYPane;
        private GraphPane timePane;
        private int ITRollingBufferSize;
        // Accessibility modifier defaults to private unless specified
        LineItem xyLine = null;                //Rx data example
        LineItem timeLine_I = null, timeLine_Q = null;        //Rx data example
        LineItem xy1Line = null;                //Rx2 data example
        LineItem timeLine1_I = null, timeLine1_Q = null;        //Rx2 data example

        /// <summary>
        /// FreqGraphRedraw and TimeGraphRedraw repaint only while this equals "RxDataPlot".
        /// UserCntlRxDataPlotChosen sets it to null when another tab is showing.
        /// </summary>
        string m_CurrentTabName = "RxDataPlot";
        /// <summary>
        /// Written from the UI thread and read in handlers while the worker runs, hence volatile.
        /// The checkbox handlers rebuild the time plot from stored data only when this is true,
        /// meaning no capture is active.
        /// </summary>
        volatile bool m_stopThread = false;

        // window for current page enabled ?
        public STATE m_state;
        /// <summary>
        /// The worker captures only while m_state is PLAY. The Stop click and switching away from
        /// the plot tab set it to STOP; while stopped, the loop keeps running but only refreshes
        /// the gain readouts.
        /// </summary>
        public enum STATE
        {
            STOP, PAUSE, PLAY
        }
        //Rx Data Files choice
        public enum FileOptionEnum
        {
            /// <summary>
            /// The order matches the three entries of the save dialog's filter: FilterIndex 1 gives
            /// AddHeader, 2 gives tab-delimited and 3 gives comma-delimited.
            /// </summary>
            AddHeader,
            NoHeader_TabDelimited,
            NoHeader_CommaDelimited
        }

        //Save Rx data
        FileOptionEnum rxFileSaveOpt;

        // Graph update
        int SampCount = 0;
        /// <summary>
        /// SampCount is the clamped sample count that the plot buffers and the time axis are sized
        /// for. tempSampCount is the count last read from ucDataRxResults. The worker clamps
        /// tempSampCount and calls SetGraphProperties whenever the two differ.
        /// </summary>
        int tempSampCount = 0;
        int RxFileWriteCount = 0;           //Number of values to be save to file
        int Rx2FileWriteCount = 0;           //Number of values to be save to file
        /// <summary>
        /// The full paths last chosen in the save dialog. When both channels are saved, these carry
        /// the inserted "_Rx1" and "_Rx2" suffixes.
        /// </summary>
        string Rx1SaveDataFile;             //File to save data
        string Rx2SaveDataFile;             //File to save data
        private System.IO.StreamWriter Rx1writer;
        private System.IO.StreamWriter Rx2writer;

        private bool b_SaveOption;

        /// <summary>
        /// The mouse-down handlers set these and the mouse-up handlers and axis dialogs clear them.
        /// While a flag is set, the worker skips updating that graph, so a zoom drag is not
        /// overwritten by fresh data.
        /// </summary>
        private bool m_ZoomdragFreq; //if this variable is true, update graph is not called
        private bool m_ZoomdragTime; //if this variable is true, update graph is not called

        /// <summary>
        /// Each array holds 2*SampCount doubles of interleaved I (even index) and Q (odd index).
        /// Raw codes are divided by 32768, so -32768 becomes -1.0 and 16384 becomes 0.5; the time
        /// plots multiply by RxMaxDataValue to get codes back.
        /// </summary>
        private double[] Rx1dataplot;
        private double[] Rx2dataplot;
        private double[] wnd_data;

        /// <summary>
        /// Point-index counters for the Rx1 and Rx2 time traces. They are reset to 0 on Play and at
        /// the start of every time update.
        /// </summary>
        int timeX_Rx = 0, timeX1_Rx = 0;
        /// <summary>
        /// ts = 1/rxSamplingRate/2. rxSamplingRate is in MHz (the spectrum axis spans ±rate/2 MHz),
        /// so ts is half a sample period in microseconds. At 100 MHz, ts is 0.005 µs per
        /// interleaved array element.
        /// </summary>
        double ts;
        /// <summary>
        /// Both channels' FFT sections write this one array in turn. Each section plots it right
        /// after computing it, so the Rx1 and Rx2 curves come from separate results.
        /// </summary>
        double[] fftMagnitude_dBFS = null;
        IPointListEdit pList_time_Rx_I;
        IPointListEdit pList_time_Rx2_I;
        IPointListEdit pList_time_Rx_Q;
        IPointListEdit pList_time_Rx2_Q;
        IPointListEdit pList_time_Izoom, pList_time_Qzoom;
        IPointListEdit pList_timeRx2_Izoom, pList_timeRx2_Qzoom;

        IPointListEdit pListI, pListQ;
        IPointListEdit pList_Rx;
        IPointListEdit pListRx2;
        /// <summary>
        /// zedGraphTime_ZoomEvent stores the time control here. The update methods pass it to the
        /// zoom path whenever the time pane's zoom stack is not empty.
        /// </summary>
        ZedGraphControl ZedGraphZoomEventSenderCommon;

        /// <summary>
        /// The same half-sample period as ts, recomputed by the zoom routines for their own
        /// plotting.
        /// </summary>
        double tsec;
        /// <summary>
        /// Raw interleaved I/Q codes returned by readRam, localSampCount*2 shorts per capture. The
        /// FFT and the file save both read them. A channel that was not captured keeps its previous
        /// contents.
        /// </summary>
        private short[] rxData;
        private short[] rxData2;
        bool statsVisible;

        /// <summary>
        /// Filled through the out parameter of complexfftAndScale on each FFT.
        /// Calc_StatisticsRx1/Rx2 read the fundamental, image and DC values from them.
        /// </summary>
        RaldarenMathLibrary.RaldarenMath.FftAnalysis analysisDataRx2;
        RaldarenMathLibrary.RaldarenMath.FftAnalysis analysisDataRx1;
        /// <summary>
        /// Throttle timers. Each channel's statistics grid is refreshed only once 100 ms or more
        /// have passed since its last refresh.
        /// </summary>
        Stopwatch fftAnalysisRx1 = new Stopwatch();
        Stopwatch fftAnalysisRx2 = new Stopwatch();
        /// <summary>
        /// Makes Init_StatScreen set the working directory only on its first call.
        /// </summary>
        bool DoOnce;
        /// <summary>
        /// The save dialog sets both flags on OK. PausePlotting does nothing while either is set,
        /// and DestroyView opens the save dialog again for each flag that is set.
        /// </summary>
        public bool b_RxTxViewInterfaceSaveOptionRx1;
        public bool b_RxTxViewInterfaceSaveOptionRx2;
        public enum Presets
        {
            SingleTone,
            TwoTone,
            DAC,
        }

        /// <summary>
        /// Each value is a distinct power of two, so values combine with bitwise OR. All is
        /// 1+2+4+8+16+32+64 = 127.
        /// </summary>
        [Flags]
        public enum StandardCalculations
        {
            None = 0,
            ABN = 1,
            NPH = 2,
            SNR = 4,
            SNRFS = 8,
            SFDR = 16,
            THD = 32,
            SINAD = 64,
            All = ABN + NPH + SNR + SNRFS + SFDR + THD + SINAD
        }

        public class MSGCreater
        {
            public MSGCreater()
            {
            }
        }

        /// <summary>
        /// Taken from the Config view in CreateView and read in toolStripStop_MouseUp to restore
        /// the QEC enable flags. It stays null if the Config view was not loaded.
        /// </summary>
        private TrackingCals trackingCals;
        #region IViewsInterface Members
        public ViewType GetViewType { get { return ViewType.Data; } }
        public string GetName { get { return m_viewName; } }
        /// <summary>
        /// Returning false tells the views framework this page is not shown on its own.
        /// </summary>
        public bool CanLiveAlone { get { return false; } }
        /// <summary>
        /// Pauses only while a capture is active (m_stopThread false) and no save is pending.
        /// Resetting the event makes the worker block at its next WaitOne.
        /// </summary>
        public void PausePlotting()
        {
            if (!m_stopThread && !b_RxTxViewInterfaceSaveOptionRx1 && !b_RxTxViewInterfaceSaveOptionRx2)
            {
                //Pause Time domain plotting
                plotPauseEvent.Reset();
            }
        }
        /// <summary>
        /// Setting the event releases a worker that is blocked at the top of its loop. Nothing
        /// happens once m_stopThread is true.
        /// </summary>
        public void ResumePlotting()
        {
            if (!m_stopThread)
                //Resume Time domain plotting
                plotPauseEvent.Set();
        }

        /// <summary>
        /// The shutdown event is set before the pause event. A paused worker therefore wakes, sees
        /// shutdown on its zero-timeout check and breaks instead of starting another capture.
        /// </summary>
        public void StopSignalPlotting()
        {
            //Stop Signal processing and Time domain plotting
            plotShutdownEvent.Set();
            plotPauseEvent.Set();
        }

        /// <summary>
        /// Left empty, so this page never starts plotting through this interface call.
        /// </summary>
        public void StartPlotting(double FrameTime, double txLaneRateDiv40_Mhz)
        {
        }

        /// <summary>
        /// Only resets the buttons and sets m_state to STOP. The worker loop keeps running but
        /// skips capture while the state is not PLAY.
        /// </summary>
        public void DisconnectClicked()
        {
            toolStripStop_Click(null, null);
        }
        public void UpdateTrackingCalsCheckBox()
        { }

        public void updatebtnEnable()
        {
        }
        #endregion

        public UserCntlDataRxPage()
        {
        }

        /// <summary>
        /// Maps 0..7 to the names below, and any other value, including negatives, to "NONE". For
        /// example, 6 gives "TX_RX" and 9 gives "NONE".
        /// </summary>
        public string ensmIntToString(int state)
        {
            switch (state)
            {
                default:
                    return "NONE";
                case 0:
                    return "WAIT";
                case 1:
                    return "INIT";
                case 2:
                    return "WAITCALS";
                case 3:
                    return "ALERTCALS";
                case 4:
                    return "ALERTLDS";
                case 5:
                    return "ALERT";
                case 6:
                    return "TX_RX";
                case 7:
                    return "FLUSH";
            }
        }

        public void InitDataGridView()
        {
        }

        #region View Interface routines
        /// <summary>
        /// The order matters: controls must exist before LoadParams pushes values into
        /// ucDataRxResults, and SetGraphProperties must build XYPane and timePane before Update,
        /// which dereferences both. Any exception is printed and logged, and the method still
        /// returns true.
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {
            try
            {
                InitializeComponent();
                panel.Controls.Add(this);
                //Load gui settings saved
                LoadParams();

                //Update the UI with current context
                ucDataRxResults.mykonosAPI = MykonosAPI.Instance;
                // The Config view supplies the calibration and LO controls to the results panel.
                // If that view is not loaded, they stay unset and trackingCals stays null.
                ConfigPages tmp = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config");
                if (tmp != null)
                {
                    ucDataRxResults.UcInitCals = tmp.ucInitCals;
                    trackingCals = tmp.ucTrackingCals;
                    ucDataRxResults.FreqLo = tmp.ucFreqLO;
                    ucDataRxResults.UcTrackingCals = trackingCals;
                }

                SetGraphProperties();
                Update(owner);

                //Splitter resize
                if (RxsplitPlot.Height > 0)
                    RxsplitPlot.SplitterDistance = RxsplitPlot.Height / 2;

                // Publishes the configured sample count through the shared MykonosVariables
                // instance.
                MykonosVariables.rxNumOfSamples = (double)ucDataRxResults.RxNumSmpls_value;
            }
            catch (Exception error)
            {
                Telritix.Generic.ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Failed to get Details from Device", true);
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
            }
            return true;
        }

        /// <summary>
        /// Reloads the saved settings file and copies each stored entry into Settings.Default by
        /// name. The text value is converted to the recorded type name; collection types go through
        /// GetStringCollection. If one entry throws (for example, a type name Type.GetType cannot
        /// resolve), the rest are skipped and the error is logged. LoadParams then pushes the
        /// values into the fields and the results panel.
        /// </summary>
        public void btnLoadSetup_Click(object sender, EventArgs e)
        {
            try
            {
                GuiSettings settings = GuiSettings.Instance;
                //Load gui settings saved on the application
                settings.LoadGuiSettings();

                //Get this page settings
                List<Setting> settingsList = settings.PageSettings.RxSetting;
                //Load each setting properties
                foreach (Setting entry in settingsList)
                {
                    string value = entry.Value;
                    string name = entry.Name;
                    string type = entry.Type;
                    if (type.Contains("Collection")) //Saving Collection types
                        DataRxPage.Properties.Settings.Default[name] = settings.GetStringCollection(value);
                    else
                        DataRxPage.Properties.Settings.Default[name] = Convert.ChangeType(value, Type.GetType(type));
                }
                LoadParams();
                settings.FileLoadedOk = true;
                // The confirmation appears only after every page has reported its file loaded.
                if (settings.IsAllFilesLoaded())
                {
                    MessageBox.Show("Setup file Successfully loaded.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                LogErrors.LogErrorMessage(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        /// <summary>
        /// Copies the persisted axis limits into the working fields, then lets the results panel
        /// load its own values. The graphs pick these up on the next SetGraphProperties or
        /// RxView_XYAxisScalePropertiesUpdate.
        /// </summary>
        public void LoadParams()
        {
            dbFs_Max = DataRxPage.Properties.Settings.Default.dbFs_Max;
            dbFs_Min = DataRxPage.Properties.Settings.Default.dbFs_Min;
            ADC_Code_Max = DataRxPage.Properties.Settings.Default.ADC_Code_Max;
            ADC_Code_Min = DataRxPage.Properties.Settings.Default.ADC_Code_Min;
            Freq_Max = DataRxPage.Properties.Settings.Default.Freq_Max;
            Freq_Min = DataRxPage.Properties.Settings.Default.Freq_Min;
            Time_Max = DataRxPage.Properties.Settings.Default.Time_Max;
            Time_Min = DataRxPage.Properties.Settings.Default.Time_Min;
            ucDataRxResults.LoadParams();
        }

        /// <summary>
        /// Only assigns properties on Settings.Default. btnSaveSetup_Click is what serializes them
        /// into the GUI settings file.
        /// </summary>
        public void SaveParams()
        {
            DataRxPage.Properties.Settings.Default.dbFs_Max = dbFs_Max;
            DataRxPage.Properties.Settings.Default.dbFs_Min = dbFs_Min;
            DataRxPage.Properties.Settings.Default.ADC_Code_Max = ADC_Code_Max;
            DataRxPage.Properties.Settings.Default.ADC_Code_Min = ADC_Code_Min;
            DataRxPage.Properties.Settings.Default.Freq_Max = Freq_Max;
            DataRxPage.Properties.Settings.Default.Freq_Min = Freq_Min;
            DataRxPage.Properties.Settings.Default.Time_Max = Time_Max;
            DataRxPage.Properties.Settings.Default.Time_Min = Time_Min;

            ucDataRxResults.SaveParams();
        }

        /// <summary>
        /// Each non-null setting is recorded as type name, setting name and string value, the shape
        /// btnLoadSetup_Click reads back. LoadGuiSettings runs before RxSetting is replaced, so the
        /// other pages' sections in the file are kept when SaveGuiParams writes.
        /// </summary>
        public void btnSaveSetup_Click(object sender, EventArgs e)
        {
            SaveParams();
            //Save settings file for this windows page
            GuiSettings settings = GuiSettings.Instance;
            var settingsList = new List<Setting>();
            foreach (SettingsProperty item in DataRxPage.Properties.Settings.Default.Properties)
            {
                //Save all current properties
                object prop = DataRxPage.Properties.Settings.Default[item.Name];
                if (prop != null)
                {
                    settingsList.Add(new Setting(prop.GetType().ToString(), item.Name, settings.GetString(prop)));
                }
            }
            //Overwrite page settings with the new ones
            settings.LoadGuiSettings();
            settings.PageSettings.RxSetting = settingsList;
            settings.SaveGuiParams();
        }

        /// <summary>
        /// Moving this view turns off all Rx data paths in the FPGA. Failures are logged and
        /// printed.
        /// </summary>
        public void MoveView(int x, int y)
        {
            try
            {
                MykonosAPI mykInterface = MykonosAPI.Instance;

                //Disable RxDataPath
                mykInterface.FpgaMykonos.enableRxDataPaths(RX_DATAPATH.NONE);

            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
            }
        }

        /// <summary>
        /// Marks the capture stopped and signals the worker to exit. If Play is disabled, meaning a
        /// capture was running, the buttons are reset and the state becomes STOP. Each pending save
        /// flag opens the save dialog, so it appears twice when both are set. Exceptions in that
        /// block are ignored, and the method always returns true.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            m_stopThread = true;
            StopSignalPlotting();
            m_workerThread = null;
            try
            {
                if (!toolStripPlay.Enabled)
                {
                    toolStripPlay.Enabled = true;
                    toolStripStop.Enabled = false;
                    m_state = STATE.STOP;
                }

                //Save capture data if want.
                if (b_RxTxViewInterfaceSaveOptionRx1)
                {
                    toolStripBtnSaveViewSettings_Click(null, null);
                }
                if (b_RxTxViewInterfaceSaveOptionRx2)
                {
                    toolStripBtnSaveViewSettings_Click(null, null);
                }
            }
            catch
            {
                //Do nothing if last state is done or playing state
            }
            if (m_workerThread != null)
            {
                 m_workerThread.Join();
            }
            m_finalDestroy = final;
            
            return true;
        }

        /// <summary>
        /// Returns true when no capture thread is running, judged by the running flag or a missing
        /// thread reference.
        /// </summary>
        public bool ThreadRunningStatus()
        {
            if (b_RxThreadNotRunning || (m_workerThread == null))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Passing true disables the tab control and false enables it.
        /// </summary>
        public void UpdatePlayEnabled(bool enable)
        {
            if (enable)
            {
                tabCntlRxDataPlot.Enabled = false;
            }
            else
            {
                tabCntlRxDataPlot.Enabled = true;
            }
        }

        /// <summary>
        /// Re-enables the plot tab and resets the axis ranges on any pane that is not zoomed.
        /// CreateView calls this after SetGraphProperties, because the call dereferences both
        /// panes.
        /// </summary>
        public void Update(object obj)
        {
            if (tabCntlRxDataPlot != null)
            {
                tabCntlRxDataPlot.Enabled = true;
            }
            RxView_XYAxisScalePropertiesUpdate();
        }

        public bool Save(string viewname)
        {
            return true;
        }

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

        public ViewsMEFHandler ViewHandler
        {
            get
            {
                return m_views;
            }
            set
            {
                m_views = value;
            }
        }
        #endregion

        #region object manipulations
        /// <summary>
        /// Runs the Stop handler only if Stop is enabled, that is, while playing. A non-null
        /// argument also disables the tab control.
        /// </summary>
        public void StopPlotting(object obj)
        {
            if (toolStripStop.Enabled)
                toolStripStop_Click(null, null);  //Stop any capturing

            if (obj != null)
            {
                tabCntlRxDataPlot.Enabled = false;
            }
        }
        #endregion

        #region thread control
        public void UpdateRadioOnOffButton()
        {

        }

        /// <summary>
        /// Spins until rxBusyCapture clears, so a capture or RAM read in progress finishes before
        /// Thread.Abort is called. It then clears bit 0 of transceiversRunning, which
        /// toolStripPlay_Click sets.
        /// </summary>
        public void StopThread()
        {
            if (m_workerThread != null)
            {
                while (MykonosVariables.rxBusyCapture)
                {
                    //Do nothing until complete. The delay's purpose is to get teh last result from transmit. 
                }
                m_workerThread.Abort();
                m_workerThread = null;
                m_stopThread = true;
                //To prevent destroying the thread without stooping properly
                MykonosVariables.transceiversRunning &= ~1;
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
        #endregion

        /// <summary>
        /// Warns when the Rx channel or profile changed on a connected board. It then copies the
        /// enabled channel into the results panel and enables each channel's checkboxes only if the
        /// channel name contains "1" or "2"; a disabled channel's boxes are also unchecked. A
        /// missing Config view throws, and the error is logged.
        /// </summary>
        public void UpdateFrequencyInfo_AllViews()
        {
            try
            {
                ConfigPages tmp = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config");
                if (tmp.RxChannelChanged && MykonosAPI.Instance.IsBoardConnected)
                {
                    string msg = "Part should be programmed after changing the Rx channel configuration";
                    if(!MykonosVariables.deviceProgrammed)
                        msg = "Part should be programmed before Recieving a tone";
                    MessageBox.Show(msg, "Device Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (tmp.ucProfile.RxProfileChanged && MykonosAPI.Instance.IsBoardConnected)
                {
                    string msg = "Part should be programmed after changing the Rx profile configuration";
                    MessageBox.Show(msg, "Device Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                ucDataRxResults.RxChanl_value = tmp.RxEnabledChannel;
                // A name containing both digits, as with RX1_RX2, enables both channels'
                // checkboxes.
                if (ucDataRxResults.RxChanl_name.Contains("1"))
                {
                    cbFreqRx1.Enabled = true;
                    cbRX1.Enabled = true;
                }
                else
                {
                    cbFreqRx1.Enabled = false;
                    cbFreqRx1.Checked = false;
                    cbRX1.Enabled = false;
                    cbRX1.Checked = false;
                }
                if (ucDataRxResults.RxChanl_name.Contains("2"))
                {
                    cbFreqRx2.Enabled = true;
                    cbRX2.Enabled = true;
                }
                else
                {
                    cbFreqRx2.Enabled = false;
                    cbFreqRx2.Checked = false;
                    cbRX2.Enabled = false;
                    cbRX2.Checked = false;
                }

                ucDataRxResults.UpdateCtrl(m_state);

                // While playing, Play stays disabled and Stop enabled. Otherwise, with the radio
                // on, Play is enabled only when rxch is non-zero; with the radio only initialised,
                // both buttons are disabled.
                if (m_state == STATE.PLAY)
                {
                    toolStripPlay.Enabled = false;
                    toolStripStop.Enabled = true;
                }
                else if (MykonosAPI.Instance.Mykonos.GetRadioOn())
                    toolStripPlay.Enabled = Convert.ToBoolean(MykonosVariables.rxch);
                else if (MykonosAPI.Instance.Mykonos.GetRadioInit())
                {
                    toolStripPlay.Enabled = false;
                    toolStripStop.Enabled = false;
                }

                // Saving is disabled here. Only toolStripStop_Click enables it again, so data can
                // be saved after a stop.
                toolStripBtnSaveViewSettings.Enabled = false;
                UpdateAGCMode();

            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
            }
        }


        #region setting controls
        /// <summary>
        /// Reads the current gain mode from the device and shows it in the results panel. The local
        /// values only seed the ref parameters of init_rxGain; only modeRegisterValue is used
        /// afterwards.
        /// </summary>
        public void UpdateAGCMode()
        {


            byte rxChannelMask = 0;
            GAINMODE modeRegisterValue = 0;
            short peak = 255;
            short power = 255;
            short maxGain = 255;
            short gainHigh = 195;
            short gainLow = 255;
            short gainMedium = (195);
            short gainUpperThreshold = 0;
            short gainLowerThreshold = 0;

            MykonosAPI.Instance.Mykonos.init_rxGain(rxChannelMask, ref modeRegisterValue, ref peak, ref power, ref maxGain, ref gainLow, ref gainMedium, ref gainHigh, ref gainLowerThreshold, ref gainUpperThreshold);
            ucDataRxResults.AgcMode = modeRegisterValue.ToString();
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
        #endregion

        #region Control events

        void ConfigPageAccess()
        {
        }

        /// <summary>
        /// Refuses to start while the Rx link is not in sync, then spins until any capture in
        /// progress finishes. It marks the receiver running and asks the Transmit and ObsRx views
        /// to refresh their radio buttons. Finally it rebuilds the graphs, programs the capture
        /// length and starts the worker if none exists.
        /// </summary>
        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            MykonosAPI mykInterface = MykonosAPI.Instance;

            mykInterface.LogHeader("Rx Play");

            if (!MykonosVariables.rxSyncStatus)
            {
                MessageBox.Show("The Rx link is not working. Please refer to quick start guide for correct setup.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            while (MykonosVariables.rxBusyCapture)
            {
                //Do nothing until complete. The delay's purpose is to get teh last result from transmit. 
            }

            // Bit 0 of transceiversRunning marks this receiver as running. StopThread and
            // toolStripStop_MouseUp clear it with &= ~1.
            MykonosVariables.transceiversRunning |= 1;
            ViewsMEFHandler.Instance.GetViewFromLoadedViews("Transmit Data").UpdateRadioOnOffButton();
            ViewsMEFHandler.Instance.GetViewFromLoadedViews("ObsRx Sniffer Data").UpdateRadioOnOffButton();

            if (!Convert.ToBoolean(MykonosVariables.rxch))
            {
                MessageBox.Show("No Rx channel is selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // Restarts both time traces at x = 0 for the new run.
                timeX_Rx = 0;
                timeX1_Rx = 0;
                toolStripBtnSaveViewSettings.Enabled = false;
                ucDataRxResults.Fs_Mhz_value = MykonosVariables.rxSamplingRate;
                if (m_state == STATE.STOP)
                {
                    m_state = STATE.PLAY;
                    toolStripPlay.Enabled = false;
                    toolStripStop.Enabled = true;
                }
                toolStripPlay.Enabled = false;

                // SetGraphProperties re-reads and clamps SampCount and reallocates the plot
                // buffers. It must run before the capture length is programmed below, which uses
                // SampCount.
                SetGraphProperties();
                zedGraphTime.IsEnableZoom = true;
                zedGraphfreq.IsEnableZoom = true;

                zedGraphTime.AxisChange();
                zedGraphTime.RestoreScale(timePane);

                toolStripStop.Enabled = true;
                m_state = STATE.PLAY;
                m_stopThread = false;
                    mykInterface.FpgaMykonos.enableRxDataPaths(RX_DATAPATH.NONE);
                    if (ucDataRxResults.RxChanl_name.Contains("1"))
                        mykInterface.FpgaMykonos.setRxCaptureSamples(RXCAPTURE.RX1_CAPTURE, (uint)(SampCount * 2));
                    if (ucDataRxResults.RxChanl_name.Contains("2"))
                        mykInterface.FpgaMykonos.setRxCaptureSamples(RXCAPTURE.RX2_CAPTURE, (uint)(SampCount * 2));
                    ucDataRxResults.UpdateRxTrigger();
                MykonosVariables.rxNumOfSamples = (double)ucDataRxResults.RxNumSmpls_value;

                // A worker that still exists from an earlier Play is reused rather than a second
                // one being started.
                if (m_workerThread == null)
                {
                    Start();
                }
            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
                m_state = STATE.STOP;
                MykonosVariables.rxBusyCapture = false;
                toolStripStop_Click(null, null);  //Stop any capturing
                toolStripStop.Click += new EventHandler(toolStripStop_Click);
                fftAnalysisRx1.Stop();
                fftAnalysisRx2.Stop();
                m_workerThread = null;
                b_RxThreadNotRunning = true;
            }

            // The results panel enables or disables its inputs to match the final state, whether
            // the start succeeded or failed.
            ucDataRxResults.Controls_enable(m_state);
        }
        #endregion

        /// <summary>
        /// Rebuilds both panes from scratch. The curve lists are cleared and curves re-added in a
        /// fixed order (spectrum Rx1, Rx2; time Rx1 I, Rx1 Q, Rx2 I, Rx2 Q), because the update
        /// methods fetch curves by index. Axis ranges are reset only on panes that are not zoomed.
        /// The sample count is re-read, clamped to 8192..4,000,000, and the plot buffers are
        /// reallocated.
        /// </summary>
        private void SetGraphProperties()
        {
            #region Frequency domain plotting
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

            //plot parameters
            XYPane.YAxis.Title.Text = "Magnitude (dBFS)";

            // These take SampCount as it stood before the re-read further down, so they hold the
            // previous call's count.
            ITRollingBufferSize = SampCount;
            ZedGraphTxPlotMaxCount = SampCount;  //This is the capture buffer max count - 1M


            //plot I and Q plots in different colors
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

            //enable grid lines on X axis
            XYPane.XAxis.MajorGrid.IsVisible = true;
            XYPane.YAxis.MajorGrid.IsVisible = true;
            XYPane.XAxis.MinorGrid.IsVisible = true;

            // dBFS maximum value when graph started
            if (XYPane.ZoomStack.IsEmpty)
            {
                XYPane.YAxis.Scale.Max = (double)dbFs_Max;
                XYPane.YAxis.Scale.Min = (double)dbFs_Min;
                Freq_Max = (decimal)(MykonosVariables.rxSamplingRate / 2);
                Freq_Min = (decimal)(-(MykonosVariables.rxSamplingRate / 2));
                XYPane.XAxis.Scale.Min = (double)Freq_Min;
                XYPane.XAxis.Scale.Max = (double)Freq_Max;
            }

            FreqGraphRedraw();
            zedGraphfreq.AxisChange();
            zedGraphfreq.Invalidate();

            #endregion


            #region Time domain plotting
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

            //plot I and Q plots in different colors
            timeLine_I = timePane.AddCurve("", null, Color.Blue, SymbolType.None);
            timeLine_Q = timePane.AddCurve("", null, Color.Red, SymbolType.None);
            timeLine1_I = timePane.AddCurve("", null, Color.Green, SymbolType.None);
            timeLine1_Q = timePane.AddCurve("", null, Color.MediumPurple, SymbolType.None);
            timeLine_I.Symbol.Fill = new Fill(Color.White, Color.White, 45f);
            timeLine_I.Symbol.Size = 9;
            timeLine_I.Symbol.FirstSymbolScaleFactor = 0.5f;

            timePane.YAxisList[0].MajorTic.IsOpposite = true;
            timePane.YAxisList[0].MinorTic.IsOpposite = true;
            timePane.XAxis.MajorTic.IsOpposite = true;
            timePane.XAxis.MinorTic.IsOpposite = true;

            timePane.XAxis.MinorTic.IsAllTics = true;
            timePane.XAxis.MajorTic.IsAllTics = true;
            timePane.YAxisList[0].MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MinorTic.IsAllTics = false;

            timePane.XAxis.Title.IsOmitMag = true;
            timePane.XAxis.Scale.Mag = 0;

            // ADC Code maximum value when graph started

            int oldSampCount = SampCount;
            try
            {
                // A count that differs from the previous one clears the time zoom stack, because
                // the zoomed range belongs to the old capture length. If parsing fails, the count
                // falls back to 16384.
                SampCount = (int)Convert.ToDouble(ucDataRxResults.RxNumSmpls_value);

                if (SampCount != oldSampCount)
                {
                    timePane.ZoomStack.Clear();
                }
                tempSampCount = SampCount;
            }
            catch
            {
                 SampCount =  16384;
            }

            // For example, 30720 stays 30720, 5000 becomes 8192 and 5,000,000 becomes 4,000,000.
            if (SampCount > 4000000) //4M sample
                SampCount = 4000000;
            if (SampCount < 8192)
                SampCount = 8192;  //according to user guide

            // The buffers hold interleaved I/Q, so each is twice the sample count. The worker
            // writes readRam results of localSampCount*2 shorts into them, so those two counts
            // must match.
            Rx1dataplot = new double[2 * SampCount];
            Rx2dataplot = new double[2 * SampCount];
            wnd_data = new double[SampCount];
            var type = DotNETRoutines.Constants.WindowConstants.Hanning;
            wnd_data = DotNETRoutines.Signal.GetWindowArray(SampCount, type);

            if (timePane.ZoomStack.IsEmpty)
            {
                 // The full time span in microseconds is samples divided by MHz. For example,
                 // 30720 samples at 100 MHz gives 307.2 µs.
                 timePane.XAxis.Scale.Max = SampCount / MykonosVariables.rxSamplingRate;   //comes out as usec
                 timePane.XAxis.Scale.Min = 0;
                 timePane.YAxis.Scale.Max = (double)ADC_Code_Max;
                 timePane.YAxis.Scale.Min = (double)ADC_Code_Min;
                 Time_Max = (decimal)timePane.XAxis.Scale.Max;
                 Time_Min = (decimal)timePane.XAxis.Scale.Min;
            }
            else
            {
                // Rescales the zoomed window by new/old count. For example, 0..100 µs going from
                // 30720 to 16384 samples becomes about 0..53.3 µs. A changed count read from the
                // control has already cleared the zoom stack above, so this mostly matters after
                // the parse-failure fallback.
                timePane.XAxis.Scale.Max = (timePane.XAxis.Scale.Max / oldSampCount)* SampCount;
                timePane.XAxis.Scale.Min = (timePane.XAxis.Scale.Min / oldSampCount) * SampCount;
            }
            TimeGraphRedraw(true);
            #endregion
        }

        /// <summary>
        /// Restores the default spectrum and time ranges on each pane that is not zoomed. It then
        /// rebuilds the time curves from the last plot buffers and queues repaints. Callers must
        /// have run SetGraphProperties first, or XYPane and timePane are null.
        /// </summary>
        private void RxView_XYAxisScalePropertiesUpdate()
        {
            // dBFS maximum value when graph started
            if (XYPane.ZoomStack.IsEmpty)
            {
                XYPane.YAxis.Scale.Max = (double)dbFs_Max;
                XYPane.YAxis.Scale.Min = (double)dbFs_Min;
                Freq_Max = (decimal)(MykonosVariables.rxSamplingRate / 2.0);
                Freq_Min = (decimal)(-(MykonosVariables.rxSamplingRate / 2.0));
                XYPane.XAxis.Scale.Min = (double)Freq_Min;
                XYPane.XAxis.Scale.Max = (double)Freq_Max;
            }


            // ADC Code maximum value when graph started
            if (timePane.ZoomStack.IsEmpty)
            {
                timePane.YAxis.Scale.Max = (double)ADC_Code_Max;
                timePane.YAxis.Scale.Min = (double)ADC_Code_Min;
                timePane.XAxis.Scale.Max = SampCount / MykonosVariables.rxSamplingRate;   //comes out as usec
                timePane.XAxis.Scale.Min = 0;
                Time_Max = (decimal)timePane.XAxis.Scale.Max;
                Time_Min = (decimal)timePane.XAxis.Scale.Min;
                timePane.XAxis.Scale.Mag = 0;
            }
            FreqGraphRedraw();
            RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);
            TimeGraphRedraw(cbxAutoScaleTime.Checked);
        }

        /// <summary>
        /// Invalidate only queues a repaint of the spectrum. It is skipped while the user drags a
        /// zoom or another tab is showing.
        /// </summary>
        private void FreqGraphRedraw()
        {
            if (String.Equals(m_CurrentTabName, "RxDataPlot"))
            {
                if (!m_ZoomdragFreq)
                {
                    //Toggle update to graph when clicking tab
                    zedGraphfreq.Invalidate();      //up to new data
                }
            }
        }

        /// <summary>
        /// With autoScale, AxisChange lets ZedGraph recompute axis ranges from the current points
        /// before the repaint. The drag flag is checked again just before Invalidate, and any
        /// exception is ignored.
        /// </summary>
        private void TimeGraphRedraw(bool autoScale)
        {
            if (String.Equals(m_CurrentTabName, "RxDataPlot"))
            {
                try
                {
                    if (!m_ZoomdragTime)
                    {
                        if (autoScale)
                        {
                            this.zedGraphTime.AxisChange();
                        }
                        if (!m_ZoomdragTime)
                            zedGraphTime.Invalidate();        //up to new data
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only updates the UI: buttons, state, the results panel's inputs, and enabling Save.
        /// Stopping the worker and the data paths happens in toolStripStop_MouseUp, which the same
        /// click also triggers.
        /// </summary>
        private void toolStripStop_Click(object sender, EventArgs e)
        {
            MykonosAPI mykInterface = MykonosAPI.Instance;

            mykInterface.LogHeader("Rx Stop");
            toolStripStop.Enabled = false;
            toolStripPlay.Enabled = true;
            m_state = STATE.STOP;
            ucDataRxResults.Controls_enable(m_state);
            toolStripBtnSaveViewSettings.Enabled = true;
        }

        /// <summary>
        /// Updates the Rx1 frequency domain plot from the captured data.
        /// </summary>
        private void UpdateRx1GraphView()
        {
            //Low level plot for Rx1 data
            if (!cbFreqRx1.Checked)
            {
                // When Rx1 is unchecked the curve is emptied instead of recomputed. The null check
                // covers the case where no spectrum has been plotted yet.
                if (pList_Rx != null) //abnormal terminate if this is null
                {
                    pList_Rx.Clear();
                }

                return;
            }
            double txSamplingRate;

            #region Frequency domain plotting
            try
            {
                try
                {
                    txSamplingRate = MykonosVariables.rxSamplingRate;
                }
                catch
                {
                    // Used only if reading the shared sampling rate throws.
                    txSamplingRate = 48000;
                }
                // Index 0 is the Rx1 spectrum curve added first in SetGraphProperties.
                xyLine = zedGraphfreq.GraphPane.CurveList[0] as LineItem;
                xyLine.Line.IsOptimizedDraw = true;
                if (xyLine == null)
                {
                    return;
                }

                pList_Rx = xyLine.Points as IPointListEdit;
                if (cbFreqRx1.Checked)
                {
                    try
                    {
                        // While the Transmit Data view flags its own FFT as running, this FFT is
                        // skipped. The curve below is then rebuilt from whatever fftMagnitude_dBFS
                        // last held.
                        if (!ViewsMEFHandler.Instance.GetViewFromLoadedViews("Transmit Data").b_SignalFFT)
                        {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(m_lock, ref lockTaken);

                                b_SignalFFT = true;

                                // The result replaces the shared magnitude array, and
                                // analysisDataRx1 receives the measurements the statistics grid
                                // shows. b_SignalFFT is true only for the duration of this call.
                                fftMagnitude_dBFS = RaldarenMathLibrary.RaldarenMath.complexfftAndScale(rxData, txSamplingRate, 0x10, true, out analysisDataRx1);

                                b_SignalFFT = false;
                            }
                            finally
                            {
                                if (lockTaken)
                                {
                                    System.Threading.Monitor.Exit(m_lock);
                                }
                            }
                        }
                    }
                    catch(Exception error)
                    {
                        LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                        Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
                        return;
                    }

                    pList_Rx.Clear();
                    // Bins are spread evenly across the sampling rate and shifted so the middle
                    // bin lands at 0 MHz. With N = 30720 at 100 MHz, the step is about 0.00326
                    // MHz, bin 0 plots at -50 MHz and bin 15360 at 0 MHz. The loop stops one short
                    // of N, so the last bin is not added.
                    double step = txSamplingRate / fftMagnitude_dBFS.Length;
                    for (int i = 0; i < fftMagnitude_dBFS.Length - 1; i++)
                    {
                        pList_Rx.Add((i - fftMagnitude_dBFS.Length / 2) * step, fftMagnitude_dBFS[i]);
                    }
                }
                else
                    pList_Rx.Clear();
            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
            }
#endregion
            // When Rx2 is checked, the repaint is left to UpdateRx2GraphView, which runs after its
            // own curve is filled.
            if (!cbFreqRx2.Checked)
                FreqGraphRedraw();
        }

        private void UpdateRx1TimeGraphView(bool autoScale, double[] data1_temp)
        {
            #region Time domain plotting
            if (cbRX1.Checked)
            {
                timeLine_I = zedGraphTime.GraphPane.CurveList[0] as LineItem;
                timeLine_Q = zedGraphTime.GraphPane.CurveList[1] as LineItem;
                if (timeLine_Q == null)
                {
                    return;
                }
                if (timeLine_I == null)
                {
                    return;
                }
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
                // Half a sample period in microseconds per interleaved element. The decimation and
                // zoom paths advance x in array elements, so they multiply by this value.
                ts = 1 / (double)MykonosVariables.rxSamplingRate / (double)2;

                // Zoom capability update the graph with new zoomed values
                if (zedGraphTime.GraphPane.ZoomStack.IsEmpty)
                {
                    if (data1_temp.Length < 4096)
                    {
                        if (cbIplot.Checked && cbQplot.Checked)
                            for (int i = 0; i < data1_temp.Length; i += 2)
                            {
                                pList_time_Rx_I.Add(timeX_Rx * ts, (data1_temp[i] * RxMaxDataValue));
                                pList_time_Rx_Q.Add(timeX_Rx++ * ts, (data1_temp[i + 1] * RxMaxDataValue));
                            }
                        else if (cbIplot.Checked)
                        {
                            for (int i = 0; i < data1_temp.Length; i += 2)
                                pList_time_Rx_I.Add(timeX_Rx++ * ts, (data1_temp[i] * RxMaxDataValue));
                        }
                        else if (cbQplot.Checked)
                        {
                            for (int i = 1; i <= data1_temp.Length; i += 2)
                                pList_time_Rx_Q.Add(timeX_Rx++ * ts, (data1_temp[i] * RxMaxDataValue));
                        }
                    }
                    else
                    {
                        Zedgraphdraw_RxCh1(data1_temp, timeX_Rx);
                    }
                }
                else
                {
                    // The zoom path needs ZedGraphZoomEventSenderCommon, which exists only after
                    // zedGraphTime_ZoomEvent has fired at least once.
                    zoomEventRx1Common(ZedGraphZoomEventSenderCommon, data1_temp);
                }
            }
            else
            {
                pList_time_Rx_I.Clear();
                pList_time_Rx_Q.Clear();
            }
            #endregion
            // Nothing in the shown code clears this flag, so each time update ends with a redraw
            // request.
            if (m_TimeGraphUpdate)
            {
                TimeGraphRedraw(autoScale);
            }
        }

        /// <summary>
        /// Mirrors UpdateRx1GraphView for Rx2. It uses curve index 1, rxData2 and analysisDataRx2,
        /// and always requests the spectrum repaint at the end, after both channels' curves are
        /// current.
        /// </summary>
        private void UpdateRx2GraphView()
        {
            if (!cbFreqRx2.Checked)
            {
                // Empties the Rx2 curve itself, so a stale trace disappears even when pListRx2 has
                // not been cached yet.
                zedGraphfreq.GraphPane.CurveList[1].Clear();
                if (pListRx2 != null)
                {
                    pListRx2.Clear();
                }
                return;
            }
            double txSamplingRate;

            #region Frequency domain plotting
            try
            {
                try
                {
                    txSamplingRate = MykonosVariables.rxSamplingRate;
                }
                catch
                {
                    txSamplingRate = 48000;
                }
                xy1Line = zedGraphfreq.GraphPane.CurveList[1] as LineItem;
                xy1Line.Line.IsOptimizedDraw = true;
                if (xy1Line == null)
                {
                    return;
                }

                pListRx2 = xy1Line.Points as IPointListEdit;
                if (cbFreqRx2.Checked)
                {
                    try
                    {
                        // The same skip rule as for Rx1 applies. If the Transmit Data view's FFT
                        // is running, the curve is rebuilt from the last magnitude array.
                        if (!ViewsMEFHandler.Instance.GetViewFromLoadedViews("Transmit Data").b_SignalFFT)
                        {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(m_lock, ref lockTaken);

                                b_SignalFFT = true;

                                fftMagnitude_dBFS = RaldarenMathLibrary.RaldarenMath.complexfftAndScale(rxData2, txSamplingRate, 0x10, true, out analysisDataRx2);

                                b_SignalFFT = false;
                            }
                            finally
                            {
                                if (lockTaken)
                                {
                                    System.Threading.Monitor.Exit(m_lock);
                                }
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                        Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
                        return;
                    }

                    pListRx2.Clear();
                    // The same centring as for Rx1: bin i is placed at (i - N/2) * rate/N MHz.
                    double step = txSamplingRate / fftMagnitude_dBFS.Length;
                    for (int i = 0; i < fftMagnitude_dBFS.Length - 1; i++)
                    {
                        pListRx2.Add((i - fftMagnitude_dBFS.Length / 2) * step, fftMagnitude_dBFS[i]);
                    }
                }
                else
                    pListRx2.Clear();
            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                Telritix.Generic.ExceptionPrint.PrintException(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, error.Message, false);
            }

            #endregion

            FreqGraphRedraw();
            
        }

        /// <summary>
        /// Mirrors UpdateRx1TimeGraphView for Rx2. It uses time curves 2 and 3, the timeX1_Rx
        /// counter and zoomEventRx2Common.
        /// </summary>
        private void UpdateRx2TimeGraphView(bool autoScale, double[] data2_temp)
        {
            #region Time domain plotting
            if (cbRX2.Checked)
            {
                timeLine1_I = zedGraphTime.GraphPane.CurveList[2] as LineItem;
                timeLine1_Q = zedGraphTime.GraphPane.CurveList[3] as LineItem;
                if (timeLine1_I == null)
                {
                    return;
                }
                if (timeLine1_Q == null)
                {
                    return;
                }
                pList_time_Rx2_I = timeLine1_I.Points as IPointListEdit;
                pList_time_Rx2_Q = timeLine1_Q.Points as IPointListEdit;
                pList_time_Rx2_I.Clear();
                pList_time_Rx2_Q.Clear();
                timeX1_Rx = 0;
                if (pList_time_Rx2_I.Count >= ZedGraphTxPlotMaxCount)
                {
                    pList_time_Rx2_I.Clear();
                }
                if (pList_time_Rx2_Q.Count >= ZedGraphTxPlotMaxCount)
                {
                    pList_time_Rx2_Q.Clear();
                }
                // The same half-sample period as in the Rx1 path; it is recomputed in case the
                // sampling rate changed.
                ts = 1 / (double)MykonosVariables.rxSamplingRate / (double)2;
                timeX1_Rx = 0;

                // Zoom capability update the graph with new zoomed values
                if (zedGraphTime.GraphPane.ZoomStack.IsEmpty)
                {
                    if (data2_temp.Length < 4096)
                    {
                        if (cbIplot.Checked && cbQplot.Checked)
                            for (int i = 0; i < data2_temp.Length; i += 2)
                            {
                                pList_time_Rx2_I.Add(timeX1_Rx * ts, (data2_temp[i] * RxMaxDataValue));
                                pList_time_Rx2_Q.Add(timeX1_Rx++ * ts, (data2_temp[i + 1] * RxMaxDataValue));
                            }
                        else if (cbIplot.Checked)
                        {
                            for (int i = 0; i < data2_temp.Length; i += 2)
                                pList_time_Rx2_I.Add(timeX1_Rx++ * ts, (data2_temp[i] * RxMaxDataValue));
                        }
                        else if (cbQplot.Checked)
                        {
                            for (int i = 1; i <= data2_temp.Length; i += 2)
                                pList_time_Rx2_Q.Add(timeX1_Rx++ * ts, (data2_temp[i] * RxMaxDataValue));
                        }
                    }
                    else
                    {
                        Zedgraphdraw_RxCh2(data2_temp, timeX1_Rx);
                    }
                }
                else
                {
                    zoomEventRx2Common(ZedGraphZoomEventSenderCommon, data2_temp);
                }
            }
            else
            {
                pList_time_Rx2_I.Clear();
                pList_time_Rx2_Q.Clear();
            }

            if (m_TimeGraphUpdate)
            {
                TimeGraphRedraw(autoScale);
            }
            #endregion
        }

        #region Time domain Min-Max sampling plot routine
        // This Method will take the buffer data and save it in separate I and Q channels
        // This uses minmax sampling from the Pure Data website
        // window is determined by number of equal width divisions of data points
        // these windows are then iterated through to find min and max which are then plotted
        private void Zedgraphdraw_RxCh1(double[] buffer, double timeX)
        {
            // Targets about 1500 windows of interleaved elements, each drawn as a min and a max
            // point per component. For example, 61440 elements give window = 40 and 1536 windows.
            double desiredPoints = 1500;
            int window = (int)(buffer.Length / desiredPoints);
            if (cbRX1.Checked) 
            {
                pListI = pList_time_Rx_I;
                pListQ = pList_time_Rx_Q;
            }
            // pListI and pListQ must point at this channel's lists before the shared routine runs,
            // which is why they are assigned just above.
            Zedgraphdraw(buffer, timeX, window);
        }
        private void Zedgraphdraw_RxCh2(double[] buffer, double timeX)
        {
            double desiredPoints = 1500;
            int window = (int)(buffer.Length / desiredPoints);
            if (cbRX2.Checked)
            {
                pListI = pList_time_Rx2_I;
                pListQ = pList_time_Rx2_Q;
            }
            Zedgraphdraw(buffer, timeX, window);
        }

        private void Zedgraphdraw(double[] buffer, double timeX, int window)
        {
            for (int l = 0; l < buffer.Length; l += window)
            {
                double min = Double.MaxValue;
                double max = Double.MinValue;
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    for (int j = 0; j < window - 1; j += 2)
                    {
                        if (l + j < buffer.Length)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListI.Add(timeX * ts, min * RxMaxDataValue);
                    // timeX is moved forward to place the max point and then moved back, so the Q
                    // pair below uses the same two times. After Q, timeX stays advanced by one
                    // window.
                    timeX = timeX + window;
                    pListI.Add(timeX * ts, max * RxMaxDataValue);
                    timeX = timeX - window;
                    min = Double.MaxValue;
                    max = Double.MinValue;
                    for (int j = 1; j < window; j += 2)
                    {
                        if (l + j < buffer.Length)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListQ.Add(timeX * ts, min * RxMaxDataValue);
                    timeX = timeX + window;
                    pListQ.Add(timeX * ts, max * RxMaxDataValue);
                }
                else if (cbIplot.Checked)
                {
                    for (int j = 0; j < window - 1; j += 2)
                    {
                        if (l + j < buffer.Length)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListI.Add(timeX * ts, min * RxMaxDataValue);
                    timeX = timeX + window;
                    // In the I-only and Q-only branches, timeX advances by exactly one window per
                    // iteration, as in the combined branch.
                    pListI.Add(timeX * ts, max * RxMaxDataValue);
                }
                else if (cbQplot.Checked)
                {
                    for (int j = 1; j < window; j += 2)
                    {
                        if (l + j < buffer.Length)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListQ.Add(timeX * ts, min * RxMaxDataValue);
                    timeX = timeX + window;
                    pListQ.Add(timeX * ts, max * RxMaxDataValue);
                }
            }
        }
        #endregion

        #region Time domain zoom plotting
        // Zoom event
        public void zoomEventRx1Common(ZedGraphControl sender, double[] data1_temp)
        {
            double[] zoomdraw = new double[1];
            if (sender.IsEnableVZoom || sender.IsEnableHZoom)
            {
                // Check we the graph is alive and available for zooming
                if (sender.MasterPane != null)
                {
                    if (pList_time_Rx_I != null && pList_time_Rx_Q != null)
                    {
                        pList_time_Rx_I.Clear();
                        pList_time_Rx_Q.Clear();
                    }
                    if (cbRX1.Checked)
                    {
                        zoomdraw = data1_temp;
                        pList_time_Izoom = pList_time_Rx_I;
                        pList_time_Qzoom = pList_time_Rx_Q;
                        zoomedRx1Data(sender, zoomdraw);
                    }
                }
            }
        }
        /// <summary>
        /// The Rx2 counterpart of zoomEventRx1Common, targeting the Rx2 time lists.
        /// </summary>
        public void zoomEventRx2Common(ZedGraphControl sender, double[] data2_temp)
        {
            double[] zoomdraw = new double[1];
            if (sender.IsEnableVZoom || sender.IsEnableHZoom)
            {
                // Check we the graph is alive and available for zooming
                if (sender.MasterPane != null)
                {
                    if (pList_time_Rx2_I != null && pList_time_Rx2_Q != null)
                    {
                        pList_time_Rx2_I.Clear();
                        pList_time_Rx2_Q.Clear();
                    }
                    if (cbRX2.Checked)
                    {
                        zoomdraw = data2_temp;
                        pList_timeRx2_Izoom = pList_time_Rx2_I;
                        pList_timeRx2_Qzoom = pList_time_Rx2_Q;
                        zoomedRx2Data(sender, zoomdraw);
                    }
                }
            }
        }

        public void zoomedRx1Data(ZedGraphControl sender, double[] Rxbuffer)
        {
            // Time domain plot - physical values
            // Get the range of values from the X axis (axis min & max)
            double FirstCnt = 0;
            double LastCnt = 0;
            double Length = 0;
            tsec = 1 / ((double)MykonosVariables.rxSamplingRate * (double)2);

            FirstCnt = ((sender.GraphPane.XAxis.Scale.Min) * MykonosVariables.rxSamplingRate) * 2;
            if (FirstCnt > 2)
                FirstCnt = FirstCnt - 2;
            if (((int)FirstCnt) % 2 != 0)
                FirstCnt = FirstCnt + 1;
            LastCnt = ((sender.GraphPane.XAxis.Scale.Max) * MykonosVariables.rxSamplingRate) * 2;
            if (LastCnt < Rxbuffer.Length - 2)
                LastCnt = LastCnt + 2;
            Length = LastCnt - FirstCnt;
            // Clear out the old data
            if (Length < 4096)
            {
                pList_time_Izoom.Clear();
                pList_time_Qzoom.Clear();

                if (cbIplot.Checked && cbQplot.Checked)
                {
                    // Plot the values after checking to see if we are within Data Count
                    // Do not exceed the maximum data count
                    if (pList_time_Izoom == null || pList_time_Qzoom == null)
                    {
                        TimeGraphRedraw(cbxAutoScaleTime.Checked);
                        return;
                    }
                    // cnt indexes the buffer while FirstCnt advances with it, so FirstCnt * tsec
                    // gives each point's time. The loop stops at the buffer end even if the axis
                    // extends beyond it.
                    for (int cnt = (int)FirstCnt; cnt < LastCnt; cnt += 2, FirstCnt += 2)
                    {
                        if (cnt < Rxbuffer.Length)
                        {
                            pList_time_Izoom.Add(FirstCnt * tsec, (Rxbuffer[cnt] * RxMaxDataValue));
                            pList_time_Qzoom.Add(FirstCnt * tsec, (Rxbuffer[cnt + 1] * RxMaxDataValue));
                        }
                        else
                            break;
                    }
                }
                else if (cbIplot.Checked)
                {
                    // Plot the values after checking to see if we are within Data Count
                    // Do not exceed the maximum data count
                    for (int cnt = (int)FirstCnt; cnt < LastCnt; cnt += 2, FirstCnt += 2)
                    {
                        if (cnt < Rxbuffer.Length)
                        {
                            pList_time_Izoom.Add(FirstCnt * tsec, (Rxbuffer[cnt] * RxMaxDataValue));
                        }
                        else
                            break;
                    }
                }
                else if (cbQplot.Checked)
                {
                    // Plot the values after checking to see if we are within Data Count
                    // Do not exceed the maximum data count
                    for (int cnt = (int)FirstCnt + 1; cnt < LastCnt; cnt += 2, FirstCnt += 2)
                    {
                        if (cnt < Rxbuffer.Length)
                        {
                            pList_time_Qzoom.Add(FirstCnt * tsec, (Rxbuffer[cnt] * RxMaxDataValue));
                        }
                        else
                            break;
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeRx1(Rxbuffer, LastCnt, FirstCnt);
            }
        }
        /// <summary>
        /// The Rx2 counterpart of zoomedRx1Data. If the index math throws, FirstCnt, LastCnt and
        /// Length stay 0 and the pair-by-pair branch runs on an empty range.
        /// </summary>
        public void zoomedRx2Data(ZedGraphControl sender, double[] Rxbuffer)
        {
            // Time domain plot - physical values
            // Get the range of values from the X axis (axis min & max)
            double FirstCnt = 0;
            double LastCnt = 0;
            double Length = 0;

            try
            {
                tsec = 1 / ((double)MykonosVariables.rxSamplingRate * (double)2);

                FirstCnt = ((sender.GraphPane.XAxis.Scale.Min) * MykonosVariables.rxSamplingRate) * 2;
                if (FirstCnt > 2)
                    FirstCnt = FirstCnt - 2;
                if (((int)FirstCnt) % 2 != 0)
                    FirstCnt = FirstCnt + 1;
                LastCnt = ((sender.GraphPane.XAxis.Scale.Max) * MykonosVariables.rxSamplingRate) * 2;
                if (LastCnt < Rxbuffer.Length - 2)
                    LastCnt = LastCnt + 2;
                Length = LastCnt - FirstCnt;
            }
            catch
            {
            }
            // Clear out the old data
            if (Length < 4096)
            {
                pList_timeRx2_Izoom.Clear();
                pList_timeRx2_Qzoom.Clear();

                if (cbIplot.Checked && cbQplot.Checked)
                {
                    // Plot the values after checking to see if we are within Data Count
                    // Do not exceed the maximum data count
                    if (pList_timeRx2_Izoom == null || pList_timeRx2_Qzoom == null)
                    {
                        TimeGraphRedraw(cbxAutoScaleTime.Checked);
                        return;
                    }
                    for (int cnt = (int)FirstCnt; cnt < LastCnt; cnt += 2, FirstCnt += 2)
                    {
                        if (cnt < Rxbuffer.Length)
                        {
                            pList_timeRx2_Izoom.Add(FirstCnt * tsec, (Rxbuffer[cnt] * RxMaxDataValue));
                            pList_timeRx2_Qzoom.Add(FirstCnt * tsec, (Rxbuffer[cnt + 1] * RxMaxDataValue));
                        }
                        else
                            break;
                    }
                }
                else if (cbIplot.Checked)
                {
                    // Plot the values after checking to see if we are within Data Count
                    // Do not exceed the maximum data count
                    for (int cnt = (int)FirstCnt; cnt < LastCnt; cnt += 2, FirstCnt += 2)
                    {
                        if (cnt < Rxbuffer.Length)
                        {
                            pList_timeRx2_Izoom.Add(FirstCnt * tsec, (Rxbuffer[cnt] * RxMaxDataValue));
                        }
                        else
                            break;
                    }
                }
                else if (cbQplot.Checked)
                {
                    // Plot the values after checking to see if we are within Data Count
                    // Do not exceed the maximum data count
                    for (int cnt = (int)FirstCnt + 1; cnt < LastCnt; cnt += 2, FirstCnt += 2)
                    {
                        if (cnt < Rxbuffer.Length)
                        {
                            pList_timeRx2_Qzoom.Add(FirstCnt * tsec, (Rxbuffer[cnt] * RxMaxDataValue));
                        }
                        else
                            break;
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeRx2(Rxbuffer, LastCnt, FirstCnt);
            }
        }

        /// <summary>
        /// Targets about 2048 min-max windows across the zoomed span and clips the end to the
        /// buffer length. For example, a 20000-element span gives window = 9.
        /// </summary>
        private void Zedgraphdraw_TimeRx1(double[] buffer, double bufferend, double bufferstart)
        {
            double desiredPoints = 2048;
            int window = (int)((bufferend - bufferstart) / desiredPoints);
            if (cbRX1.Checked) {
                pListI = pList_time_Rx_I;
                pListQ = pList_time_Rx_Q;
            }
            if (bufferend > buffer.Length)
            {
                bufferend = buffer.Length;
            }
            ZedTimegraphdraw(buffer, bufferend, bufferstart, window);
        }
        private void Zedgraphdraw_TimeRx2(double[] buffer, double bufferend, double bufferstart)
        {
            double desiredPoints = 2048;
            int window = (int)((bufferend - bufferstart) / desiredPoints);
            if (cbRX2.Checked)
            {
                pListI = pList_time_Rx2_I;
                pListQ = pList_time_Rx2_Q;
            }
            if (bufferend > buffer.Length)
            {
                bufferend = buffer.Length;
            }
            ZedTimegraphdraw(buffer, bufferend, bufferstart, window);
        }

        /// <summary>
        /// The range-limited form of Zedgraphdraw. It scans only [bufferstart, bufferend),
        /// bounds-checks against bufferend, and takes x positions from bufferstart, so the points
        /// line up with the zoomed axis.
        /// </summary>
        private void ZedTimegraphdraw(double[] buffer, double bufferend, double bufferstart, int window)
        {
            for (int l = (int)bufferstart; l < bufferend; l += window)
            {
                double min = Double.MaxValue;
                double max = Double.MinValue;
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    for (int j = 0; j < window - 1; j += 2)
                    {
                        if (l + j < bufferend)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListI.Add(bufferstart * tsec, min * RxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListI.Add(bufferstart * tsec, max * RxMaxDataValue);
                    bufferstart = bufferstart - window;
                    min = Double.MaxValue;
                    max = Double.MinValue;
                    for (int j = 1; j < window; j += 2)
                    {
                        if (l + j < bufferend)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListQ.Add(bufferstart * tsec, min * RxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListQ.Add(bufferstart * tsec, max * RxMaxDataValue);
                }
                else if (cbIplot.Checked)
                {
                    for (int j = 0; j < window - 1; j += 2)
                    {
                        if (l + j < bufferend)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListI.Add(bufferstart * tsec, min * RxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListI.Add(bufferstart * tsec, max * RxMaxDataValue);
                }
                else if (cbQplot.Checked)
                {
                    for (int j = 1; j < window; j += 2)
                    {
                        if (l + j < bufferend)
                        {
                            double temp = buffer[l + j];   //q value
                            if (temp < min)
                            {
                                min = temp;
                            }
                            if (temp > max)
                            {
                                max = temp;
                            }
                        }
                    }
                    pListQ.Add(bufferstart * tsec, min * RxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListQ.Add(bufferstart * tsec, max * RxMaxDataValue);
                }
            }
        }

        #endregion

        #region Threading hints
        // *** THREAD ***
        protected Thread m_workerThread;
        /// <summary>
        /// Keeps the delegate Start wraps around ThreadProc; Start replaces it on every call.
        /// </summary>
        private ThreadStart m_threadDelegate = null;
        /// <summary>
        /// Thread entry point. Captures Rx data while playing and updates the plots.
        /// </summary>
        void ThreadProc()
        {
            Stopwatch tempTimer = new Stopwatch();
            MykonosAPI mykInterface = MykonosAPI.Instance;
            // Both throttle timers restart with the thread, so the first statistics refresh comes
            // at least 100 ms after the thread starts.
            fftAnalysisRx1.Reset();
            fftAnalysisRx1.Start();
            fftAnalysisRx2.Reset();
            fftAnalysisRx2.Start();
            b_RxThreadNotRunning = false;
            // Subscribes the Stop click handler. The loop removes it while a capture is in flight
            // and adds it back afterwards, so a Stop click during a capture does not run
            // toolStripStop_Click.
            toolStripStop.Click += new EventHandler(toolStripStop_Click);
            // Start has already cleared m_stopThread, so this sets the pause event. Resetting the
            // shutdown event discards a signal left over from the previous stop.
            ResumePlotting();
            plotShutdownEvent.Reset();
            // True for the first full pass and false afterwards. It is handed to the FPGA, RAM and
            // gain calls and is also used as the autoScale argument.
            bool enableRxOnce = true;
            while (true)
            {
                tempTimer.Reset();
                tempTimer.Start();
                // Blocks here indefinitely while PausePlotting has reset the event.
                plotPauseEvent.WaitOne(Timeout.Infinite);
                // The checkbox states are read once per pass, so the whole capture and plot use
                // one consistent selection.
                bool isFreqRx1Checked = cbFreqRx1.Checked;
                bool isFreqRx2Checked = cbFreqRx2.Checked;
                bool isPlotRxChecked = cbRX1.Checked;
                bool isPlotRx2Checked = cbRX2.Checked;
                bool plotIChecked = cbIplot.Checked;
                bool plotQChecked = cbQplot.Checked;
                // Check to see if we should kill the thread
                if (plotShutdownEvent.WaitOne(0))
                {
                    break;
                }
                // When not in PLAY, the capture is skipped, but the gain readouts below are still
                // refreshed on every pass.
                if (m_state == STATE.PLAY)
                {
                    try
                    {
                        // A value of 1 shows a "please wait" dialog until the flag returns to 0;
                        // any other non-zero value is waited out without the dialog. The worker
                        // itself sets the flag to 2 around the RAM read and to 0 afterwards.
                        if (MykonosVariables.waitFileLoaded != 0)
                        {
                            if (MykonosVariables.waitFileLoaded == 1)
                            {
                                waitForTx = new Telritix.Generic.UpdateStatus1();
                                waitForTx.label1.Text = "Loading Tx Data File into FPGA RAM";
                                waitForTx.button1.Visible = false;
                                waitForTx.button2.Visible = false;
                                waitForTx.button3.Visible = false;
                                waitForTx.button4.Visible = false;
                                waitForTx.Text = "Please wait";
                                waitForTx.pictureBox1.Image = global::DataRxPage.Properties.Resources.Information;
                                waitForTx.Show();
                                waitForTx.Refresh();
                                waitForTx.Update();
                                while (MykonosVariables.waitFileLoaded != 0) ;
                                waitForTx.Close();
                            }
                            else
                            {
                                while (MykonosVariables.waitFileLoaded != 0) ;
                            }
                        }

                        // A missing spectrum channel, time channel or I/Q selection shows its
                        // warning and restarts the loop. That skips this pass's capture, the gain
                        // refresh and the clearing of enableRxOnce.
                        if (isFreqRx1Checked | isFreqRx2Checked)
                            ShowControlWarning(lblWarningNoRxSelected, false);
                        else
                        {
                            ShowControlWarning(lblWarningNoRxSelected, true);
                            continue;
                        }
                        if (isPlotRxChecked | isPlotRx2Checked)
                            ShowControlWarning(lblWarningNoTimeRxSelected, false);
                        else
                        {
                            ShowControlWarning(lblWarningNoTimeRxSelected, true);
                            continue;
                        }
                        if (plotIChecked | plotQChecked)
                            ShowControlWarning(lblWarningNoTimeIQSelected, false);
                        else
                        {
                            ShowControlWarning(lblWarningNoTimeIQSelected, true);
                            continue;
                        }
                        // The sample count is clamped to the same 8192..4,000,000 range as in
                        // SetGraphProperties. A different clamped value rebuilds the graphs and
                        // buffers before capturing, so the RAM read fits the arrays.
                        if (tempSampCount > 4000000) //4 M samples
                            tempSampCount = 4000000;
                        if (tempSampCount < 8192)
                            tempSampCount = 8192;  //according to user guide
                        if(SampCount != tempSampCount)
                            SetGraphProperties();

                        // Other handlers spin on this flag until the capture and RAM read below
                        // are finished.
                        MykonosVariables.rxBusyCapture = true;
                        toolStripStop.Click -= new EventHandler(toolStripStop_Click);
                        // Fixes the read length for this pass, even if tempSampCount changes
                        // meanwhile.
                        int localSampCount = tempSampCount;
                            MykonosAPI Instance = MykonosAPI.Instance;
                            // All data paths are turned off first, then one group is chosen from
                            // the spectrum checkboxes: Rx1 only gives DEFRAMER_1_GROUP, Rx2 only
                            // gives DEFRAMER_2_GROUP, and both give DEFRAMER_3_GROUP.
                            Instance.FpgaMykonos.enableRxDataPaths(enableRxOnce, RX_DATAPATH.NONE);
                            if (isFreqRx1Checked && !isFreqRx2Checked)
                                Instance.FpgaMykonos.enableRxDataPaths(enableRxOnce, RX_DATAPATH.DEFRAMER_1_GROUP);
                            else if (!isFreqRx1Checked & isFreqRx2Checked != false)
                                Instance.FpgaMykonos.enableRxDataPaths(enableRxOnce, RX_DATAPATH.DEFRAMER_2_GROUP);
                            else if (isFreqRx1Checked & isFreqRx2Checked != false)
                                Instance.FpgaMykonos.enableRxDataPaths(enableRxOnce, RX_DATAPATH.DEFRAMER_3_GROUP);
                            else
                            {
                                Instance.hw.Sleep(1000);
                                continue;
                            }
                            // Starts a capture and waits for it to complete before reading RAM.
                            mykInterface.FpgaMykonos.CaptureRxData(enableRxOnce);
                            mykInterface.FpgaMykonos.waitRxCapture(enableRxOnce, 1000);
                            MykonosVariables.waitFileLoaded = 2;
                            //Get Rx Data only for which ever channel wa enabled
                            try
                            {
                                // Each selected channel is read as localSampCount*2 shorts of
                                // interleaved I/Q. A channel that is not selected keeps its
                                // previous array.
                                if (isFreqRx1Checked)
                                    rxData = Instance.readRam(enableRxOnce, FPGA_CHANNEL.RX_1, 0, localSampCount * 2);
                                if (isFreqRx2Checked)
                                    rxData2 = Instance.readRam(enableRxOnce, FPGA_CHANNEL.RX_2, 0, localSampCount * 2);
                            }
                            catch (Exception ex)
                            {
                                MykonosVariables.rxBusyCapture = false;
                                ExceptionPrint.PrintException(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                            }
                            // The loader flag is returned to 0 and the busy flag cleared before
                            // the Stop handler is re-subscribed and plotting begins.
                            MykonosVariables.waitFileLoaded = 0;
                        MykonosVariables.rxBusyCapture = false;
                        toolStripStop.Click += new EventHandler(toolStripStop_Click);

                        // Each code is converted to a fraction of full scale, for example -32768
                        // to -1.0. The read length equals 2*SampCount for the same count, so the
                        // copy fits the buffer.
                        if (isFreqRx1Checked)
                        {
                            for (int i = 0; i < rxData.Length; i++)
                            {
                                Rx1dataplot[i] = (double)rxData[i] / 32768;
                            }
                        }
                        if (isFreqRx2Checked)
                        {
                            for (int i = 0; i < rxData2.Length; i++)
                            {
                                Rx2dataplot[i] = (double)rxData2[i] / 32768;
                            }
                        }
                        // enableRxOnce is passed as autoScale, so axes auto-scale only on the
                        // first capture of a run.
                        RxDataGraphUpdateView(enableRxOnce);
                        // Time domain plot
                        TimeGraphRedraw(cbxAutoScaleTime.Checked);        //A touch faster than before for spectrum
                        FreqGraphRedraw();
                    }
                    catch (Exception ex)
                    {
                        MykonosVariables.rxBusyCapture = false;
                        LogErrors.LogErrorMessage(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                }
                tempTimer.Stop();

                // Cleared after the first complete pass, so later passes and the gain reads below
                // see false.
                enableRxOnce = false;

                try
                {
                    // Both gain readouts are refreshed on every pass, including passes while
                    // stopped.
                    ucDataRxResults.RX1Gain_value = Convert.ToInt32(MykonosAPI.Instance.Mykonos.getRx1Gain(enableRxOnce));
                    ucDataRxResults.RX2Gain_value = Convert.ToInt32(MykonosAPI.Instance.Mykonos.getRx2Gain(enableRxOnce));
                }
                catch (Exception ex)
                {
                    MykonosVariables.rxBusyCapture = false;
                    LogErrors.LogErrorMessage(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                }
            }
            // Runs only after the shutdown break. It clears the busy flag, re-subscribes Stop,
            // stops the throttle timers and marks the thread as gone.
            MykonosVariables.rxBusyCapture = false;
            toolStripStop.Click += new EventHandler(toolStripStop_Click);
            fftAnalysisRx1.Stop();
            fftAnalysisRx2.Stop();
            m_workerThread = null;
            b_RxThreadNotRunning = true;
        }

        /// <summary>
        /// Called from the worker thread. When the label's thread differs from the caller's, the
        /// call is re-posted through Invoke, which blocks the worker until the UI thread sets
        /// Visible.
        /// </summary>
        private void ShowControlWarning(Control control, bool show)
        {
            if (lblWarningNoRxSelected.InvokeRequired)
            {
                ShowControlCallBack c = new ShowControlCallBack(ShowControlWarning);
                this.Invoke(c, new object[] { control, show });
            }
            else
            {
                control.Visible = show;
            }
        }

        public delegate void ShowControlCallBack(Control sender, bool show);

        /// <summary>
        /// rxch selects which channels are plotted: 1, 2 or 3 for both; any other value plots
        /// nothing. The spectrum checkboxes decide which buffers were refreshed on this pass.
        /// </summary>
        private void RxDataGraphUpdateView(bool autoScale)
        {
            if (MykonosVariables.rxch == 1)
            {
                Rx1DataGraphUpdateView(autoScale);
            }
            else if (MykonosVariables.rxch == 2)
            {
                Rx2DataGraphUpdateView(autoScale);
            }
            else if (MykonosVariables.rxch == 3)
            {
                Rx1DataGraphUpdateView(autoScale);
                Rx2DataGraphUpdateView(autoScale);
            }
        }

        /// <summary>
        /// Acts only while in PLAY. The spectrum and time updates are each skipped while that graph
        /// is being dragged, and the statistics grid is refreshed at most every 100 ms.
        /// </summary>
        private void Rx1DataGraphUpdateView(bool autoScale) 
        {
            if (m_state == STATE.PLAY)
            {
                if (!m_ZoomdragFreq)
                {
                    UpdateRx1GraphView();
                }
                if (!m_ZoomdragTime)
                {
                    UpdateRx1TimeGraphView(autoScale, Rx1dataplot);
                }
                if (fftAnalysisRx1.ElapsedMilliseconds >= 100)
                {
                    fftAnalysisRx1.Reset();
                    Calc_StatisticsRx1();
                    fftAnalysisRx1.Start();
                }
            }
        }
        /// <summary>
        /// The Rx2 counterpart of Rx1DataGraphUpdateView, with its own throttle timer and
        /// statistics grid.
        /// </summary>
        private void Rx2DataGraphUpdateView(bool autoScale)
        {
            if (m_state == STATE.PLAY)
            {
                if (!m_ZoomdragFreq)
                {
                    UpdateRx2GraphView();
                }
                if (!m_ZoomdragTime)
                {
                    UpdateRx2TimeGraphView(autoScale, Rx2dataplot);
                }
                if (fftAnalysisRx2.ElapsedMilliseconds >= 100)
                {
                    fftAnalysisRx2.Reset();
                    Calc_StatisticsRx2();
                    fftAnalysisRx2.Start();
                }
            }
        }

        /// <summary>
        /// Starts ThreadProc on a background thread at highest priority; a background thread does
        /// not keep the process alive. On failure it logs, signals shutdown and returns false.
        /// </summary>
        bool Start()
        {
            Trace.TraceInformation(this.GetType().Name); 
            try
            {
                m_stopThread = false;
                m_threadDelegate = new ThreadStart(() => ThreadProc());
                m_workerThread = new Thread(m_threadDelegate);
                m_workerThread.IsBackground = true;
                m_workerThread.Priority = ThreadPriority.Highest;
                m_workerThread.Start();
                return true;
            }
            catch (Exception e)
            {
                LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
            }
            //error
            m_stopThread = true;
            StopSignalPlotting();
            m_workerThread = null;
            return false;
        }
        #endregion
        #region user control stuff
        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to VisibleChanged and Click. When the selected tab is not "RxDataPlot", redraws
        /// stop and the state becomes STOP, which halts capture on the next pass.
        /// </summary>
        private void UserCntlRxDataPlotChosen(object sender, EventArgs e)
        {
            //test what tab is in use 
            if (String.Equals(tabCntlRxDataPlot.TabPages[tabCntlRxDataPlot.SelectedIndex].Text, "RxDataPlot"))
                m_CurrentTabName = "RxDataPlot";
            else
            {
                m_CurrentTabName = null;
                m_state = STATE.STOP;
            }
        }
        #endregion
        #region gain control stuff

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

        #region Graphing
        /// <summary>
        /// While stopped, toggling a time channel rebuilds the time plot from the stored buffers.
        /// During a capture, the next pass picks up the change.
        /// </summary>
        private void cbRX1_CheckedChanged(object sender, EventArgs e)
        {

            if (m_stopThread)
                RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);
            
        }

        private void cbRX2_CheckedChanged(object sender, EventArgs e)
        {

            if(m_stopThread)
                RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);
        }

        /// <summary>
        /// Spins until any capture in progress has finished before returning.
        /// </summary>
        private void cbFreqRx2_CheckedChanged(object sender, EventArgs e)
        {
            while (MykonosVariables.rxBusyCapture) { } //Wait until everything is done
        }

        private void cbFreqRx1_CheckedChanged(object sender, EventArgs e)
        {
            while (MykonosVariables.rxBusyCapture) { } //Wait until everything is done
        }    

        private void cbIplot_CheckedChanged(object sender, EventArgs e)
        {
            // The same rule as the channel boxes: only while stopped are the stored buffers
            // redrawn with the new I/Q selection.
            if (m_stopThread)
                RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);
        }

        private void cbQplot_CheckedChanged(object sender, EventArgs e)
        {
            if (m_stopThread)
                RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);
        }
        #endregion
        #region File manipulation

        // Saves the captured Rx data to the file selected by the user.
        private void toolStripBtnSaveViewSettings_Click(object sender, EventArgs e)
        {
            // Offers three filters that map in order to the three FileOptionEnum values. Each
            // selected channel's raw rxData or rxData2 is written through the open, write and
            // close helpers.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "VSA Format|*.txt|No Header(Tab delimited)|*.txt|No Header(Comma delimited)|*.txt";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // These flags make PausePlotting refuse to pause and make DestroyView offer the
                // save again.
                b_RxTxViewInterfaceSaveOption = true;
                b_RxTxViewInterfaceSaveOptionRx1 = true;
                b_RxTxViewInterfaceSaveOptionRx2 = true;
                //Select Rx Data File Option
                if (dlg.FilterIndex == 1)
                    rxFileSaveOpt = FileOptionEnum.AddHeader;
                else if (dlg.FilterIndex == 2)
                    rxFileSaveOpt = FileOptionEnum.NoHeader_TabDelimited;
                else if (dlg.FilterIndex == 3)
                    rxFileSaveOpt = FileOptionEnum.NoHeader_CommaDelimited;

                try
                {
                    // With both time channels checked, "_Rx1" and "_Rx2" are inserted before the
                    // first ".txt". For example, "cap.txt" becomes "cap_Rx1.txt" and
                    // "cap_Rx2.txt". A name without ".txt" makes Insert throw, and the empty catch
                    // below ends the save silently.
                    if (cbRX1.Checked && cbRX2.Checked)
                    {
                        var extensionIndex = dlg.FileName.IndexOf(".txt"); //Index to insert string

                        if (cbRX1.Checked == true)
                        {
                            if (!dlg.FileName.EndsWith("_Rx1.txt"))
                            {
                                Rx1SaveDataFile = dlg.FileName.Insert(extensionIndex, "_Rx1");
                            }
                            else
                            {
                                Rx1SaveDataFile = dlg.FileName;
                            }
                            Rx1writer = new System.IO.StreamWriter(Rx1SaveDataFile);
                            WriteIQDataFileOpen(Rx1writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate);
                            WriteIQDataFile(Rx1writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate, rxData, rxData.Length);
                            WriteIQDataFileClose(Rx1writer);
                        }
                        if (cbRX2.Checked == true)
                        {
                            if (!dlg.FileName.EndsWith("_Rx2.txt"))
                            {
                                Rx2SaveDataFile = dlg.FileName.Insert(extensionIndex, "_Rx2");
                            }
                            else
                            {
                                Rx2SaveDataFile = dlg.FileName;
                            }
                            Rx2writer = new System.IO.StreamWriter(Rx2SaveDataFile);
                            WriteIQDataFileOpen(Rx2writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate);
                            WriteIQDataFile(Rx2writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate, rxData2, rxData2.Length);
                            WriteIQDataFileClose(Rx2writer);
                        }
                    }
                    else if (cbRX1.Checked == true)
                    {
                        Rx1SaveDataFile = dlg.FileName;
                        Rx1writer = new System.IO.StreamWriter(Rx1SaveDataFile);
                        WriteIQDataFileOpen(Rx1writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate);
                        WriteIQDataFile(Rx1writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate, rxData, rxData.Length);
                        WriteIQDataFileClose(Rx1writer);
                    }
                    else if (cbRX2.Checked == true)
                    {
                        Rx2SaveDataFile = dlg.FileName;
                        Rx2writer = new System.IO.StreamWriter(Rx2SaveDataFile);
                        WriteIQDataFileOpen(Rx2writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate);
                        WriteIQDataFile(Rx2writer, rxFileSaveOpt, MykonosVariables.rxSamplingRate, rxData2, rxData2.Length);
                        WriteIQDataFileClose(Rx2writer);
                    }
                }
                catch
                {
                    //Do nothing. Error opening file
                }
            }
        }

        // Write the file header for the selected file format
        public void WriteIQDataFileOpen(StreamWriter writer, FileOptionEnum fileSaveOption, double RxSamplingRate)
        {
            try
            {
                if (fileSaveOption == FileOptionEnum.AddHeader)
                {
                    writer.WriteLine("InputZoom\tTRUE");
                    writer.WriteLine("InputCenter\t{0}", (UInt64)(MykonosVariables.rxloFreq * 1e6));
                    writer.WriteLine("InputRange\t1.0");
                    writer.WriteLine("InputRefImped\t50.0");
                    writer.WriteLine("XStart\t0.0");
                    writer.WriteLine("XDelta\t{0:f20}", 1 / (RxSamplingRate * 1e6));
                    writer.WriteLine("XDomain\t2");
                    writer.WriteLine("XUnit\tSec");
                    writer.WriteLine("YUnit\tV");
                    writer.WriteLine("FreqValidMax\t{0}", (UInt64)((MykonosVariables.rxloFreq * 1e6) + (MykonosVariables.bw*1.2 / 2)));
                    writer.WriteLine("FreqValidMin\t{0}", (UInt64)((MykonosVariables.rxloFreq * 1e6) - (MykonosVariables.bw*1.2 / 2)));
                    writer.WriteLine("Y");
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }

        // Write the I/Q data pairs in the selected file format
        public void WriteIQDataFile(StreamWriter writer, FileOptionEnum fileSaveOption, double RxSamplingRate, short[] dataToSave, int FileWriteCount)
        {
            try
            {
                // Check if the max sample count has been exceeded
                // This value max can be changed but its limited to either the sample
                // Max or capture Max internal buffer sizes. The latter is normally too small to be useful.
                int Count = FileWriteCount;
                if (Count > 8388608)
                {
                    throw new Exception("Tx/Rx data file has more than 4M samples");
                }

                int i = 0;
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
                    i += 2;
                }
                while (i < Count);
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }

        // Close the file write
        public void WriteIQDataFileClose(StreamWriter writer)
        {
            if (writer != null)
                writer.Close();
        }
        #endregion

        #region ZedGraphs stuff
        /// <summary>
        /// Stores the sender for the zoom-plot path and keeps the time axis from starting below 0.
        /// An unzoomed or fully auto-scaled pane returns to 0..SampCount/rate µs, and the curves
        /// are rebuilt for the new range. The Y range is then clamped to ±33000 codes and the X
        /// maximum to 1e5 µs, and the resulting ranges are copied into the limit fields.
        /// </summary>
        private void zedGraphTime_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // variable for common zoom event
            this.ZedGraphZoomEventSenderCommon = sender;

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
                if (timePane.ZoomStack.IsEmpty || (timePane.XAxis.Scale.MinAuto && timePane.XAxis.Scale.MaxAuto))
                {
                    timePane.XAxis.Scale.Max = SampCount / MykonosVariables.rxSamplingRate;   //comes out as usec
                    timePane.XAxis.Scale.Min = 0;
                    timePane.XAxis.Scale.Mag = 0;
                }
                RxTimeGraphDrawCheck(cbxAutoScaleTime.Checked);
            }
            catch { }

            if (timePane.YAxis.Scale.Max >= (double)ADC_MaximumValue)
            {
                timePane.YAxis.Scale.Max = (double)ADC_MaximumValue;
            }
            if (timePane.YAxis.Scale.Max <= (double)ADC_MinimumValue)
            {
                timePane.YAxis.Scale.Max = (double)ADC_MinimumValue;
            }
            if (timePane.YAxis.Scale.Min <= (double)ADC_MinimumValue)
            {
                timePane.YAxis.Scale.Min = (double)ADC_MinimumValue;
            }
            if (timePane.YAxis.Scale.Min >= (double)ADC_MaximumValue)
            {
                timePane.YAxis.Scale.Min = (double)ADC_MaximumValue;
            }
            if (timePane.XAxis.Scale.Max >= (double)Time_Max_MaximumValue)
            {
                timePane.XAxis.Scale.Max = (double)Time_Max_MaximumValue;
            }
            if (timePane.XAxis.Scale.Min <= (double)Time_Min_MinimumValue)
            {
                timePane.XAxis.Scale.Min = (double)Time_Min_MinimumValue;
            }
            // A range that cannot convert to decimal throws here. The catch leaves the previous
            // limit fields unchanged.
            try
            {
                ADC_Code_Max = (decimal)timePane.YAxis.Scale.Max;
                ADC_Code_Min = (decimal)timePane.YAxis.Scale.Min;
                Time_Max = (decimal)timePane.XAxis.Scale.Max;
                Time_Min = (decimal)timePane.XAxis.Scale.Min;
            }
            catch { }

        }
        /// <summary>
        /// Clears all four time lists, then refills each checked channel from its stored plot
        /// buffer and queues a repaint. Zoom, checkbox and axis-reset changes go through here, so
        /// no new capture is needed.
        /// </summary>
        private void RxTimeGraphDrawCheck(bool autoScale)
        {
            if (pList_time_Rx_I != null && pList_time_Rx_Q != null)
            {
                pList_time_Rx_I.Clear();
                pList_time_Rx_Q.Clear();
            }
            if (pList_time_Rx2_I != null && pList_time_Rx2_Q != null)
            {
                pList_time_Rx2_I.Clear();
                pList_time_Rx2_Q.Clear();
            }
            if (cbRX1.Checked)
            {
                UpdateRx1TimeGraphView(autoScale, Rx1dataplot);
            }
            if (cbRX2.Checked)
            {
                UpdateRx2TimeGraphView(autoScale, Rx2dataplot);
            }
            TimeGraphRedraw(cbxAutoScaleTime.Checked);
        }
        /// <summary>
        /// An unzoomed or fully auto spectrum returns to ±rate/2 MHz. The Y range is then clamped
        /// to the dBFS bounds and the X range to ±rate/2, and the final ranges are stored into the
        /// limit fields.
        /// </summary>
        private void zedGraphFreq_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            try
            {
                if (XYPane.ZoomStack.IsEmpty || (XYPane.XAxis.Scale.MinAuto && XYPane.XAxis.Scale.MaxAuto))
                {
                    XYPane.XAxis.Scale.Max = MykonosVariables.rxSamplingRate / 2;
                    XYPane.XAxis.Scale.Min = -MykonosVariables.rxSamplingRate / 2;
                    FreqGraphRedraw();
                }
            }
            catch { }


            if (XYPane.YAxis.Scale.Max >= (double)dbFs_MaximumValue)
            {
                XYPane.YAxis.Scale.Max = (double)dbFs_MaximumValue;

            }
            if (XYPane.YAxis.Scale.Max <= (double)dbFs_MinimumValue)
            {
                XYPane.YAxis.Scale.Max = (double)dbFs_MinimumValue;

            }
            if (XYPane.YAxis.Scale.Min <= (double)dbFs_MinimumValue)
            {
                XYPane.YAxis.Scale.Min = (double)dbFs_MinimumValue;

            }
            if (XYPane.YAxis.Scale.Min >= (double)dbFs_MaximumValue)
            {
                XYPane.YAxis.Scale.Min = (double)dbFs_MaximumValue;

            }

            if (XYPane.XAxis.Scale.Max >= (MykonosVariables.rxSamplingRate / 2))
            {
                XYPane.XAxis.Scale.Max = (double)(MykonosVariables.rxSamplingRate / 2);

            }
            if (XYPane.XAxis.Scale.Min <= (-MykonosVariables.rxSamplingRate / 2))
            {
                XYPane.XAxis.Scale.Min = (double)(-(MykonosVariables.rxSamplingRate / 2));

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
        #endregion

        #region aliasing routines
        /// <summary>
        /// AliasComplex and AliasReal differ only in the first argument passed to AliasFrequency.
        /// NCO shifts the input by fnco first, and Dec divides fs by dec_value first.
        /// </summary>
        public static double AliasComplex(double fin, double fs)
        {
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency(1, fin, fs);
        }

        public static double AliasReal(double fin, double fs)
        {
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency(0, fin, fs);
        }

        public static double NCO(double fin, double fnco, double fs)
        {
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency(1, fin - fnco, fs);
        }

        public static double Dec(double fin, double dec_value, double fs)
        {
            return RALDAREN.Signal.Analysis.adianalysis.AliasFrequency(1, fin, fs / dec_value);   //div by real of 3
        }
        #endregion
        #region Statistics view
        /// <summary>
        /// Builds a 5-row, 2-column grid with the labels in column 0. Calc_StatisticsRx1 fills
        /// column 1 in the same row order. bCalcStat is left false here; toolStripBtnStats_Click
        /// sets it after initialising.
        /// </summary>
        private void initStatsRx1()
        {
            bCalcStat = false;
            dgvFftStats.RowCount = 5;
            dgvFftStats.ColumnCount = 2;
            this.dgvFftStats.Rows[0].Cells[0].Value = "Fund Freq (MHz)";
            this.dgvFftStats.Rows[1].Cells[0].Value = "Fund Power (dBFS)";
            this.dgvFftStats.Rows[2].Cells[0].Value = "Image Power (dBFS)";
            this.dgvFftStats.Rows[3].Cells[0].Value = "Image Power (dBc)";
            this.dgvFftStats.Rows[4].Cells[0].Value = "DC Offset (dBFS)";
        }
        private void initStatsRx2()
        {
            bCalcStat = false;
            dgvFftStatsRx2.RowCount = 5;
            dgvFftStatsRx2.ColumnCount = 2;
            this.dgvFftStatsRx2.Rows[0].Cells[0].Value = "Fund Freq (MHz)";
            this.dgvFftStatsRx2.Rows[1].Cells[0].Value = "Fund Power (dBFS)";
            this.dgvFftStatsRx2.Rows[2].Cells[0].Value = "Image Power (dBFS)";
            this.dgvFftStatsRx2.Rows[3].Cells[0].Value = "Image Power (dBc)";
            this.dgvFftStatsRx2.Rows[4].Cells[0].Value = "DC Offset (dBFS)";
        }

        /// <summary>
        /// Toggles the statistics panels. Showing them picks panels by rxch (1, 2 or 3 for both)
        /// and then sets bCalcStat. Hiding clears the rows and bCalcStat. With any other rxch, no
        /// panel appears but bCalcStat still becomes true.
        /// </summary>
        private void toolStripBtnStats_Click(object sender, EventArgs e)
        {
            if (!bCalcStat)//We are not viewing the stats!
            {
                if (MykonosVariables.rxch == 1) 
                {
                    gbRX1DataAnalysis.Visible = true;
                    initStatsRx1();
                }
                if (MykonosVariables.rxch == 2) 
                {
                    gbRX2DataAnalysis.Visible = true;
                    initStatsRx2();
                }
                if (MykonosVariables.rxch == 3) 
                {
                    gbRX1DataAnalysis.Visible = true;
                    gbRX2DataAnalysis.Visible = true;
                    initStatsRx1();
                    initStatsRx2();
                }
                bCalcStat = true;
            }
            else
            {
                gbRX1DataAnalysis.Visible = false;
                gbRX2DataAnalysis.Visible = false; 
                bCalcStat = false;
                dgvFftStats.Rows.Clear();
                dgvFftStatsRx2.Rows.Clear();
            }
        }

        /// <summary>
        /// The first call only sets the process working directory to the application's startup
        /// folder. Every call returns true.
        /// </summary>
        public bool Init_StatScreen()
        {
            if(!DoOnce)
            {
                DoOnce = true;
                //Set directory for file dialogs to default directory (application)
                Environment.CurrentDirectory = Application.StartupPath;
            }
			return true;
        }

        /// <summary>
        /// Formats the last analysis results to four significant digits with invariant culture, so
        /// 12.345678 shows as "12.35 MHz". If the FFT was skipped, the previous results are shown
        /// again.
        /// </summary>
        private void Calc_StatisticsRx1()
        {
            if (bCalcStat)
            {
                dgvFftStats[1, 0].Value = analysisDataRx1.FundamentalFrequency_MHz.ToString("G4", CultureInfo.InvariantCulture) + " MHz";
                dgvFftStats[1, 1].Value = analysisDataRx1.FundamentalPower_dBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
                dgvFftStats[1, 2].Value = analysisDataRx1.ImagePower_dBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
                dgvFftStats[1, 3].Value = analysisDataRx1.ImagePower_dBm.ToString("G4", CultureInfo.InvariantCulture) + " dBc";
                dgvFftStats[1, 4].Value = analysisDataRx1.DcOffset_dBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
            }
        }
        /// <summary>
        /// Fills Rx2's grid from analysisDataRx2, in the same row order as the Rx1 grid.
        /// </summary>
        private void Calc_StatisticsRx2()
        {
            if (bCalcStat)
            {
                dgvFftStatsRx2[1, 0].Value = analysisDataRx2.FundamentalFrequency_MHz.ToString("G4", CultureInfo.InvariantCulture) + " MHz";
                dgvFftStatsRx2[1, 1].Value = analysisDataRx2.FundamentalPower_dBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
                dgvFftStatsRx2[1, 2].Value = analysisDataRx2.ImagePower_dBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
                dgvFftStatsRx2[1, 3].Value = analysisDataRx2.ImagePower_dBm.ToString("G4", CultureInfo.InvariantCulture) + " dBc";
                dgvFftStatsRx2[1, 4].Value = analysisDataRx2.DcOffset_dBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
            }
        }
        #endregion

        /// <summary>
        /// Runs once per start: it stops itself, then calls CleCalibrationRxUpdateTemp.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            CleCalibrationRxUpdateTemp();
        }

        /// <summary>
        /// Returning false lets ZedGraph go on with its own zoom and pan handling; the flag only
        /// pauses live updates of this graph.
        /// </summary>
        private bool zedGraphTime_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_ZoomdragTime = true; //disable graph plot while zooming
            return false;
        }

        private bool zedGraphTime_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_ZoomdragTime = false; //enable graph plot while zooming
            return false;
        }

        private bool zedGraphfreq_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_ZoomdragFreq = false; //enable graph plot while zooming
            return false;
        }

        private bool zedGraphfreq_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            m_ZoomdragFreq = true; //disable graph plot while zooming
            return false;
        }
        /// <summary>
        /// Builds the tooltip text as (x, y) with two decimals. Any failure returns null.
        /// </summary>
        private string zedGraphfreq_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            try
            {
                PointPair point = curve[iPt];
                string result = string.Format("({0:n2}, {1:n2})",point.X,point.Y);
                return result;
            }
            catch { return null; }
        }

        /// <summary>
        /// Same as the spectrum tooltip, but Y is printed with default formatting.
        /// </summary>
        private string zedGraphTime_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            try
            {
                PointPair point = curve[iPt];
                string result = string.Format("({0:n2}, {1})",point.X,point.Y);
                return result;
            }
            catch { return null; }
        }

        private void toolStripCalibrationAbort_Click(object sender, EventArgs e)
        {

        }

        private void zedGraph_ContextMenuCopySaveImage_StopPlotting(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {

        }

        private void zedGraphfreq_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        private void zedGraphfreq_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the axis dialog at the mouse position. On OK, the minimum is capped at +rate/2 and
        /// the maximum floored at -rate/2, then the range goes to the axis, the limit fields and
        /// Settings.Default. Both drag flags are cleared first, so live updates resume after the
        /// modal dialog.
        /// </summary>
        private bool zedGraphfreq_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm frm = new AxisParamForm();
            frm.Text = "Rx_Frequency_Parameters";
            frm.lblMin.Text = "Freq Min(MHz)";
            frm.lblMax.Text = "Freq Max(MHz)";
            frm.nudMax_Maximum = (decimal)(MykonosVariables.txSamplingRate / 2);
            frm.nudMax_Minimum = (decimal)(-(MykonosVariables.txSamplingRate / 2));
            frm.nudMin_Maximum = (decimal)(MykonosVariables.txSamplingRate / 2);
            frm.nudMin_Minimum = (decimal)(-(MykonosVariables.txSamplingRate / 2));
            frm.nudMaxValue.Value = Freq_Max;
            frm.nudMinValue.Value = Freq_Min;
            frm.Location = Control.MousePosition;
            frm.ShowDialog();

            m_ZoomdragFreq = false; //enable graph plot while zooming
            m_ZoomdragTime = false; //enable graph plot while zooming
            if (frm.result)
            {
                frm.result = false;
                try
                {
                    if (frm.MinValue >= (decimal)(MykonosVariables.rxSamplingRate / 2.0))
                    {
                        frm.MinValue = (decimal)(MykonosVariables.rxSamplingRate / 2.0);
                    }
                    if (frm.MaxValue <= (decimal)(-(MykonosVariables.rxSamplingRate / 2.0)))
                    {
                        frm.MaxValue = (decimal)(-(MykonosVariables.rxSamplingRate / 2.0));
                    }

                    XYPane.XAxis.Scale.Max = (double)frm.MaxValue;
                    XYPane.XAxis.Scale.Min = (double)frm.MinValue;
                    Freq_Max = frm.MaxValue;
                    Freq_Min = frm.MinValue;
                    DataRxPage.Properties.Settings.Default.Freq_Max = Freq_Max;
                    DataRxPage.Properties.Settings.Default.Freq_Min = Freq_Min;
                    FreqGraphRedraw();
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Edits the spectrum dBFS range in steps of 5, within the dBFS bounds, and stores the
        /// result in the fields and Settings.Default.
        /// </summary>
        private bool zedGraphfreq_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm frm = new AxisParamForm();
            frm.Text = "Rx_DBFS_Parameters";
            frm.lblMin.Text = "dbFs Min";
            frm.lblMax.Text = "dbFs Max";
            frm.nudMax_Maximum = dbFs_MaximumValue;
            frm.nudMax_Minimum = dbFs_MinimumValue;
            frm.nudMaxValue.Increment = 5;
            frm.nudMin_Maximum = dbFs_MaximumValue;
            frm.nudMin_Minimum = dbFs_MinimumValue;
            frm.nudMinValue.Increment = 5;
            frm.nudMaxValue.Value = dbFs_Max;
            frm.nudMinValue.Value = dbFs_Min;
            frm.Location = Control.MousePosition;
            frm.ShowDialog();

            m_ZoomdragFreq = false; //enable graph plot while zooming
            m_ZoomdragTime = false; //enable graph plot while zooming
            if (frm.result)
            {
                frm.result = false;
                try
                {
                    XYPane.YAxis.Scale.Max = (double)frm.MaxValue;
                    XYPane.YAxis.Scale.Min = (double)frm.MinValue;
                    dbFs_Max = frm.MaxValue;
                    dbFs_Min = frm.MinValue;
                    DataRxPage.Properties.Settings.Default.dbFs_Max = dbFs_Max;
                    DataRxPage.Properties.Settings.Default.dbFs_Min = dbFs_Min;
                    FreqGraphRedraw();
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Edits the time range. On OK the maximum is capped at the full capture span, for example
        /// 30720 / 100 = 307.2 µs at 100 MHz, before it goes to the axis, the fields and
        /// Settings.Default.
        /// </summary>
        private bool zedGraphTime_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm frm = new AxisParamForm();
            frm.Text = "Rx_Time_Parameters";
            frm.lblMin.Text = "Time Min(usec)";
            frm.lblMax.Text = "Time Max(usec)";
            frm.nudMax_Maximum = (decimal)(SampCount / MykonosVariables.rxSamplingRate);
            frm.nudMax_Minimum = Time_Max_MinimumValue;
            frm.nudMin_Maximum = (decimal)(SampCount / MykonosVariables.rxSamplingRate);
            frm.nudMin_Minimum = Time_Min_MinimumValue;
            frm.nudMaxValue.Value = Time_Max;
            frm.nudMinValue.Value = Time_Min;
            frm.Location = Control.MousePosition;
            frm.ShowDialog();

            m_ZoomdragFreq = false; //enable graph plot while zooming
            m_ZoomdragTime = false; //enable graph plot while zooming
            if (frm.result)
            {
                frm.result = false;
                decimal maxval = frm.MaxValue;
                decimal minval = frm.MinValue;
                try
                {
                    if (maxval >= (decimal)(SampCount / MykonosVariables.rxSamplingRate))
                    {
                        maxval = (decimal)(SampCount / MykonosVariables.rxSamplingRate);
                    }

                    timePane.XAxis.Scale.Max = (double)maxval;
                    timePane.XAxis.Scale.Min = (double)minval;
                    Time_Max = maxval;
                    Time_Min = minval;
                    DataRxPage.Properties.Settings.Default.Time_Max = Time_Max;
                    DataRxPage.Properties.Settings.Default.Time_Min = Time_Min;
                }
                catch { }
                TimeGraphRedraw(cbxAutoScaleTime.Checked);
            }
            return false;
        }

        /// <summary>
        /// Edits the ADC-code range in steps of 100, within ±33000, and stores the result in the
        /// fields and Settings.Default.
        /// </summary>
        private bool zedGraphTime_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm frm = new AxisParamForm();
            frm.Text = "Rx_ADC_Code_Parameters";
            frm.lblMin.Text = "ADC Code Min";
            frm.lblMax.Text = "ADC Code Max";
            frm.nudMax_Maximum = ADC_MaximumValue;
            frm.nudMax_Minimum = ADC_MinimumValue;
            frm.nudMaxValue.Increment = 100;
            frm.nudMin_Maximum = ADC_MaximumValue;
            frm.nudMin_Minimum = ADC_MinimumValue;
            frm.nudMinValue.Increment = 100;
            frm.nudMaxValue.Value = ADC_Code_Max;
            frm.nudMinValue.Value = ADC_Code_Min;
            frm.Location = Control.MousePosition;
            frm.ShowDialog();

            m_ZoomdragFreq = false; //enable graph plot while zooming
            m_ZoomdragTime = false; //enable graph plot while zooming
            if (frm.result)
            {
                frm.result = false;
                try
                {
                    timePane.YAxis.Scale.Max = (double)frm.MaxValue;
                    timePane.YAxis.Scale.Min = (double)frm.MinValue;
                    ADC_Code_Max = frm.MaxValue;
                    ADC_Code_Min = frm.MinValue;
                    DataRxPage.Properties.Settings.Default.ADC_Code_Max = ADC_Code_Max;
                    DataRxPage.Properties.Settings.Default.ADC_Code_Min = ADC_Code_Min;
                    TimeGraphRedraw(cbxAutoScaleTime.Checked);
                }
                catch { }
            }
            return false;
        }

        private void RxsplitPlot_Panel2_Resize(object sender, EventArgs e)
        {

        }

        private void RxsplitResults_Panel1_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// While the splitter drags, the plot panel's minimum width is held at half the container.
        /// The spectrum lists are emptied so the repaint is cheap; the spectrum stays blank until
        /// the next capture refills it.
        /// </summary>
        private void RxsplitResults_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            RxsplitResults.Panel2MinSize = RxsplitResults.Width / 2;
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            zedGraphfreq.SuspendLayout();
            zedGraphfreq.Invalidate();

            zedGraphTime.SuspendLayout();
            zedGraphTime.Invalidate();
        }
        /// <summary>
        /// Holds each plot pane at no less than a quarter of the height while dragging, and empties
        /// the spectrum lists as the other splitter does.
        /// </summary>
        private void RxsplitPlot_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            RxsplitPlot.Panel1MinSize = RxsplitPlot.Height/4;
            RxsplitPlot.Panel2MinSize = RxsplitPlot.Height/4;
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            zedGraphfreq.SuspendLayout();
            zedGraphfreq.Invalidate();

            zedGraphTime.SuspendLayout();
            zedGraphTime.Invalidate();
        }

        /// <summary>
        /// After the drag, the plot panel's minimum goes back to PanelMinimumSize (25).
        /// </summary>
        private void RxsplitResults_SplitterMoved(object sender, SplitterEventArgs e)
        {
            RxsplitResults.Panel2MinSize = PanelMinimumSize;
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            zedGraphfreq.SuspendLayout();
            zedGraphfreq.Invalidate();

            zedGraphTime.SuspendLayout();
            zedGraphTime.Invalidate();
        }

        private void RxsplitPlot_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (pList_Rx != null)
            {
                pList_Rx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            zedGraphfreq.SuspendLayout();
            zedGraphfreq.Invalidate();

            zedGraphTime.SuspendLayout();
            zedGraphTime.Invalidate();
        }

        private void dgvRxResults_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            
        }
        private void setMykonosStateTxRx()
        {

        }

        private void RxsplitPlot_Resize(object sender, EventArgs e)
        {

        }

        private void dgvRxResults_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Forwards to CellChanged, which only fetches the API instance.
        /// </summary>
        private void dgvRxResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            CellChanged(e);
        }

        void CellChanged(DataGridViewCellEventArgs e)
        {
            MykonosAPI mykInterface = MykonosAPI.Instance;
        }

        /// <summary>
        /// Does the actual stop work. It waits for an in-flight capture, aborts the worker and
        /// marks the capture stopped. It clears bit 0 of transceiversRunning and asks the Transmit
        /// and ObsRx views to refresh their radio buttons. Then it re-enables the inputs and turns
        /// off the Rx data paths.
        /// </summary>
        private void toolStripStop_MouseUp(object sender, MouseEventArgs e)
        {
            while (MykonosVariables.rxBusyCapture)
            {
                //Do nothing until complete. The delay's purpose is to get teh last result from transmit. 
            }
            if (m_workerThread != null)
            {
                m_workerThread.Abort();
                m_workerThread = null;
            }
            m_stopThread = true;
            MykonosVariables.transceiversRunning &= ~1;
            ViewsMEFHandler.Instance.GetViewFromLoadedViews("Transmit Data").UpdateRadioOnOffButton();
            ViewsMEFHandler.Instance.GetViewFromLoadedViews("ObsRx Sniffer Data").UpdateRadioOnOffButton();
            try
            {
                zedGraphfreq.Invalidate();
                zedGraphTime.Invalidate();
            }
            catch { ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Zed graph clearing failed", false ); }
            try
            {
                zedGraphTime.IsEnableZoom = true;
                zedGraphfreq.IsEnableZoom = true;
                toolStripStop.Enabled = false;
                toolStripPlay.Enabled = true;
                ucDataRxResults.RxTrig_enable = true;
                ucDataRxResults.RxNumSmpls_enable = true;
                ucDataRxResults.RFLOFreq_enable = true;
                // The QEC enable flags are copied from the Config page's tracking-cal control, so
                // this page matches what that page allows.
                ucDataRxResults.TrkCalsRx1QEC_enable = trackingCals.TrkCalsRx1QEC_enable;
                ucDataRxResults.TrkCalsRx2QEC_enable = trackingCals.TrkCalsRx2QEC_enable;
                ucDataRxResults.RXGain_enable = true;
                    MykonosAPI mykInterface = MykonosAPI.Instance;
                    mykInterface.FpgaMykonos.enableRxDataPaths(RX_DATAPATH.NONE);
            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodBase.GetCurrentMethod().Name, error.Message, false);
            }
            // These run after the try block, so they apply even if re-enabling the panel failed.
            cbRx1QEC.ReadOnly = false;
            cbRx2QEC.ReadOnly = false;
            ucDataRxResults.RxInitCals_enable = true;
        }

        #region Window Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabPage tabPageRxData;
        public ZedGraphControl zedGraphTime;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripStop;
        private ToolStripButton toolStripPlay;
        private ToolStripSeparator toolStripSeparator2;
        private TabControl tabCntlRxDataPlot;
        private CheckBox cbQplot;
        private CheckBox cbIplot;
        private SaveFileDialog saveFileDialog1;
        private ImageList imageList1;
        private GroupBox groupBox1;
        private CheckBox cbRX2;
        private CheckBox cbRX1;
        private SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.Timer timer1;
        private SplitContainer RxsplitResults;
        private SplitContainer RxsplitPlot;
        private ToolStripButton toolStripBtnSaveViewSettings;
        private CheckBox cbFreqRx2;
        public ZedGraphControl zedGraphfreq;
        private CheckBox cbFreqRx1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanelRxFreq;
        private TableLayoutPanel tableLayoutPanelRxTime;
        private ToolStripButton toolStripBtnStats;
        private GroupBox gbRX1DataAnalysis;
        private DataGridView dgvFftStats;
        private DataGridView dgvFftStatsRx2;
        private GroupBox gbRX2DataAnalysis;
        private System.Windows.Forms.Label lblWarningNoRxSelected;
        private System.Windows.Forms.Label lblWarningNoTimeRxSelected;
        private System.Windows.Forms.Label lblWarningNoTimeIQSelected;
        /// <summary>
        /// Holds the sample count, channel, trigger, gains and the sampling rate shown to the user;
        /// the capture and plotting code read and write it throughout.
        /// </summary>
        public DataRxResults ucDataRxResults;
        private CheckBox cbxAutoScaleTime;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserCntlDataRxPage));
            this.tabPageRxData = new System.Windows.Forms.TabPage();
            this.RxsplitResults = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbRX2DataAnalysis = new System.Windows.Forms.GroupBox();
            this.dgvFftStatsRx2 = new System.Windows.Forms.DataGridView();
            this.gbRX1DataAnalysis = new System.Windows.Forms.GroupBox();
            this.dgvFftStats = new System.Windows.Forms.DataGridView();
            this.RxsplitPlot = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelRxFreq = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblWarningNoRxSelected = new System.Windows.Forms.Label();
            this.cbFreqRx2 = new System.Windows.Forms.CheckBox();
            this.cbFreqRx1 = new System.Windows.Forms.CheckBox();
            this.zedGraphfreq = new ZedGraph.ZedGraphControl();
            this.tableLayoutPanelRxTime = new System.Windows.Forms.TableLayoutPanel();
            this.zedGraphTime = new ZedGraph.ZedGraphControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbxAutoScaleTime = new System.Windows.Forms.CheckBox();
            this.lblWarningNoTimeIQSelected = new System.Windows.Forms.Label();
            this.lblWarningNoTimeRxSelected = new System.Windows.Forms.Label();
            this.cbRX2 = new System.Windows.Forms.CheckBox();
            this.cbQplot = new System.Windows.Forms.CheckBox();
            this.cbIplot = new System.Windows.Forms.CheckBox();
            this.cbRX1 = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnSaveViewSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStats = new System.Windows.Forms.ToolStripButton();
            this.tabCntlRxDataPlot = new System.Windows.Forms.TabControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer();
            this.ucDataRxResults = new Telritix.Views.DataRxResults();
            this.tabPageRxData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).BeginInit();
            this.RxsplitResults.Panel1.SuspendLayout();
            this.RxsplitResults.Panel2.SuspendLayout();
            this.RxsplitResults.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbRX2DataAnalysis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFftStatsRx2)).BeginInit();
            this.gbRX1DataAnalysis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFftStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitPlot)).BeginInit();
            this.RxsplitPlot.Panel1.SuspendLayout();
            this.RxsplitPlot.Panel2.SuspendLayout();
            this.RxsplitPlot.SuspendLayout();
            this.tableLayoutPanelRxFreq.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelRxTime.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabCntlRxDataPlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageRxData
            // 
            this.tabPageRxData.AutoScroll = true;
            this.tabPageRxData.BackColor = System.Drawing.Color.White;
            this.tabPageRxData.Controls.Add(this.RxsplitResults);
            this.tabPageRxData.Controls.Add(this.toolStrip1);
            this.tabPageRxData.Location = new System.Drawing.Point(4, 25);
            this.tabPageRxData.Margin = new System.Windows.Forms.Padding(5);
            this.tabPageRxData.Name = "tabPageRxData";
            this.tabPageRxData.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageRxData.Size = new System.Drawing.Size(973, 801);
            this.tabPageRxData.TabIndex = 0;
            this.tabPageRxData.Text = "RxDataPlot";
            this.tabPageRxData.UseVisualStyleBackColor = true;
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
            this.RxsplitResults.Panel1.AutoScroll = true;
            this.RxsplitResults.Panel1.Controls.Add(this.groupBox1);
            this.RxsplitResults.Panel1.Resize += new System.EventHandler(this.RxsplitResults_Panel1_Resize);
            this.RxsplitResults.Panel1MinSize = 178;
            // 
            // RxsplitResults.Panel2
            // 
            this.RxsplitResults.Panel2.CausesValidation = false;
            this.RxsplitResults.Panel2.Controls.Add(this.RxsplitPlot);
            this.RxsplitResults.Size = new System.Drawing.Size(963, 766);
            this.RxsplitResults.SplitterDistance = 195;
            this.RxsplitResults.TabIndex = 200;
            this.RxsplitResults.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.RxsplitResults_SplitterMoving);
            this.RxsplitResults.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.RxsplitResults_SplitterMoved);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucDataRxResults);
            this.groupBox1.Controls.Add(this.gbRX2DataAnalysis);
            this.groupBox1.Controls.Add(this.gbRX1DataAnalysis);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 762);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // gbRX2DataAnalysis
            // 
            this.gbRX2DataAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbRX2DataAnalysis.Controls.Add(this.dgvFftStatsRx2);
            this.gbRX2DataAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbRX2DataAnalysis.Location = new System.Drawing.Point(9, 443);
            this.gbRX2DataAnalysis.Name = "gbRX2DataAnalysis";
            this.gbRX2DataAnalysis.Size = new System.Drawing.Size(178, 140);
            this.gbRX2DataAnalysis.TabIndex = 196;
            this.gbRX2DataAnalysis.TabStop = false;
            this.gbRX2DataAnalysis.Text = "RX2 FFT Data Analysis";
            this.gbRX2DataAnalysis.Visible = false;
            // 
            // dgvFftStatsRx2
            // 
            this.dgvFftStatsRx2.AllowUserToAddRows = false;
            this.dgvFftStatsRx2.AllowUserToDeleteRows = false;
            this.dgvFftStatsRx2.AllowUserToResizeRows = false;
            this.dgvFftStatsRx2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFftStatsRx2.BackgroundColor = System.Drawing.Color.White;
            this.dgvFftStatsRx2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFftStatsRx2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFftStatsRx2.ColumnHeadersVisible = false;
            this.dgvFftStatsRx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFftStatsRx2.Location = new System.Drawing.Point(3, 18);
            this.dgvFftStatsRx2.Name = "dgvFftStatsRx2";
            this.dgvFftStatsRx2.ReadOnly = true;
            this.dgvFftStatsRx2.RowHeadersVisible = false;
            this.dgvFftStatsRx2.Size = new System.Drawing.Size(172, 119);
            this.dgvFftStatsRx2.TabIndex = 2;
            // 
            // gbRX1DataAnalysis
            // 
            this.gbRX1DataAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbRX1DataAnalysis.Controls.Add(this.dgvFftStats);
            this.gbRX1DataAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbRX1DataAnalysis.Location = new System.Drawing.Point(6, 297);
            this.gbRX1DataAnalysis.Name = "gbRX1DataAnalysis";
            this.gbRX1DataAnalysis.Size = new System.Drawing.Size(179, 140);
            this.gbRX1DataAnalysis.TabIndex = 195;
            this.gbRX1DataAnalysis.TabStop = false;
            this.gbRX1DataAnalysis.Text = "RX1 FFT Data Analysis";
            this.gbRX1DataAnalysis.Visible = false;
            // 
            // dgvFftStats
            // 
            this.dgvFftStats.AllowUserToAddRows = false;
            this.dgvFftStats.AllowUserToDeleteRows = false;
            this.dgvFftStats.AllowUserToResizeRows = false;
            this.dgvFftStats.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFftStats.BackgroundColor = System.Drawing.Color.White;
            this.dgvFftStats.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFftStats.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFftStats.ColumnHeadersVisible = false;
            this.dgvFftStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFftStats.Location = new System.Drawing.Point(3, 18);
            this.dgvFftStats.Name = "dgvFftStats";
            this.dgvFftStats.ReadOnly = true;
            this.dgvFftStats.RowHeadersVisible = false;
            this.dgvFftStats.Size = new System.Drawing.Size(173, 119);
            this.dgvFftStats.TabIndex = 1;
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
            this.RxsplitPlot.SplitterDistance = 369;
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
            this.tableLayoutPanelRxFreq.Size = new System.Drawing.Size(760, 365);
            this.tableLayoutPanelRxFreq.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblWarningNoRxSelected);
            this.groupBox2.Controls.Add(this.cbFreqRx2);
            this.groupBox2.Controls.Add(this.cbFreqRx1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(760, 29);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // lblWarningNoRxSelected
            // 
            this.lblWarningNoRxSelected.AutoSize = true;
            this.lblWarningNoRxSelected.ForeColor = System.Drawing.Color.Red;
            this.lblWarningNoRxSelected.Location = new System.Drawing.Point(417, 11);
            this.lblWarningNoRxSelected.Name = "lblWarningNoRxSelected";
            this.lblWarningNoRxSelected.Size = new System.Drawing.Size(218, 17);
            this.lblWarningNoRxSelected.TabIndex = 8;
            this.lblWarningNoRxSelected.Text = "Warning No Rx Channel Selected";
            this.lblWarningNoRxSelected.Visible = false;
            // 
            // cbFreqRx2
            // 
            this.cbFreqRx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqRx2.AutoSize = true;
            this.cbFreqRx2.Checked = true;
            this.cbFreqRx2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFreqRx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqRx2.Location = new System.Drawing.Point(699, 9);
            this.cbFreqRx2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqRx2.Name = "cbFreqRx2";
            this.cbFreqRx2.Size = new System.Drawing.Size(51, 19);
            this.cbFreqRx2.TabIndex = 7;
            this.cbFreqRx2.Text = "Rx2";
            this.cbFreqRx2.UseVisualStyleBackColor = true;
            this.cbFreqRx2.CheckedChanged += new System.EventHandler(this.cbFreqRx2_CheckedChanged);
            // 
            // cbFreqRx1
            // 
            this.cbFreqRx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqRx1.AutoSize = true;
            this.cbFreqRx1.Checked = true;
            this.cbFreqRx1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFreqRx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqRx1.Location = new System.Drawing.Point(641, 9);
            this.cbFreqRx1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqRx1.Name = "cbFreqRx1";
            this.cbFreqRx1.Size = new System.Drawing.Size(51, 19);
            this.cbFreqRx1.TabIndex = 6;
            this.cbFreqRx1.Text = "Rx1";
            this.cbFreqRx1.UseVisualStyleBackColor = true;
            this.cbFreqRx1.CheckedChanged += new System.EventHandler(this.cbFreqRx1_CheckedChanged);
            // 
            // zedGraphfreq
            // 
            this.zedGraphfreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphfreq.IsZoomOnMouseCenter = true;
            this.zedGraphfreq.Location = new System.Drawing.Point(4, 33);
            this.zedGraphfreq.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.zedGraphfreq.Name = "zedGraphfreq";
            this.zedGraphfreq.ScrollGrace = 0;
            this.zedGraphfreq.ScrollMaxX = 0;
            this.zedGraphfreq.ScrollMaxY = 0;
            this.zedGraphfreq.ScrollMaxY2 = 0;
            this.zedGraphfreq.ScrollMinX = 0;
            this.zedGraphfreq.ScrollMinY = 0;
            this.zedGraphfreq.ScrollMinY2 = 0;
            this.zedGraphfreq.Size = new System.Drawing.Size(752, 328);
            this.zedGraphfreq.TabIndex = 869;
            this.zedGraphfreq.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.zedGraphfreq_PointValueEvent);
            this.zedGraphfreq.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedGraphFreq_ZoomEvent);
            this.zedGraphfreq.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_MouseDownEvent);
            this.zedGraphfreq.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_XAxis_Click);
            this.zedGraphfreq.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_YAxis_Click);
            this.zedGraphfreq.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_MouseUpEvent);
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
            this.tableLayoutPanelRxTime.Size = new System.Drawing.Size(760, 389);
            this.tableLayoutPanelRxTime.TabIndex = 0;
            // 
            // zedGraphTime
            // 
            this.zedGraphTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphTime.IsZoomOnMouseCenter = true;
            this.zedGraphTime.Location = new System.Drawing.Point(4, 33);
            this.zedGraphTime.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.zedGraphTime.Name = "zedGraphTime";
            this.zedGraphTime.ScrollGrace = 0;
            this.zedGraphTime.ScrollMaxX = 0;
            this.zedGraphTime.ScrollMaxY = 0;
            this.zedGraphTime.ScrollMaxY2 = 0;
            this.zedGraphTime.ScrollMinX = 0;
            this.zedGraphTime.ScrollMinY = 0;
            this.zedGraphTime.ScrollMinY2 = 0;
            this.zedGraphTime.Size = new System.Drawing.Size(752, 352);
            this.zedGraphTime.TabIndex = 195;
            this.zedGraphTime.ContextMenuCopyImage += new ZedGraph.ZedGraphControl.ContextMenuCopyImageEventHandler(this.zedGraph_ContextMenuCopySaveImage_StopPlotting);
            this.zedGraphTime.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.zedGraphTime_PointValueEvent);
            this.zedGraphTime.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedGraphTime_ZoomEvent);
            this.zedGraphTime.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_MouseDownEvent);
            this.zedGraphTime.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_XAxis_Click);
            this.zedGraphTime.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_YAxis_Click);
            this.zedGraphTime.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_MouseUpEvent);
            this.zedGraphTime.ContextMenuSaveImage += new ZedGraph.ZedGraphControl.ContextMenuSaveImageEventHandler(this.zedGraph_ContextMenuCopySaveImage_StopPlotting);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbxAutoScaleTime);
            this.groupBox3.Controls.Add(this.lblWarningNoTimeIQSelected);
            this.groupBox3.Controls.Add(this.lblWarningNoTimeRxSelected);
            this.groupBox3.Controls.Add(this.cbRX2);
            this.groupBox3.Controls.Add(this.cbQplot);
            this.groupBox3.Controls.Add(this.cbIplot);
            this.groupBox3.Controls.Add(this.cbRX1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox3.Size = new System.Drawing.Size(760, 29);
            this.groupBox3.TabIndex = 870;
            this.groupBox3.TabStop = false;
            // 
            // cbxAutoScaleTime
            // 
            this.cbxAutoScaleTime.AutoSize = true;
            this.cbxAutoScaleTime.Location = new System.Drawing.Point(5, 8);
            this.cbxAutoScaleTime.Name = "cbxAutoScaleTime";
            this.cbxAutoScaleTime.Size = new System.Drawing.Size(94, 21);
            this.cbxAutoScaleTime.TabIndex = 19;
            this.cbxAutoScaleTime.Text = "AutoScale";
            this.cbxAutoScaleTime.UseVisualStyleBackColor = true;
            // 
            // lblWarningNoTimeIQSelected
            // 
            this.lblWarningNoTimeIQSelected.AutoSize = true;
            this.lblWarningNoTimeIQSelected.ForeColor = System.Drawing.Color.Red;
            this.lblWarningNoTimeIQSelected.Location = new System.Drawing.Point(309, 9);
            this.lblWarningNoTimeIQSelected.Name = "lblWarningNoTimeIQSelected";
            this.lblWarningNoTimeIQSelected.Size = new System.Drawing.Size(237, 17);
            this.lblWarningNoTimeIQSelected.TabIndex = 18;
            this.lblWarningNoTimeIQSelected.Text = "Warning No I or Q Channel Selected";
            this.lblWarningNoTimeIQSelected.Visible = false;
            // 
            // lblWarningNoTimeRxSelected
            // 
            this.lblWarningNoTimeRxSelected.AutoSize = true;
            this.lblWarningNoTimeRxSelected.ForeColor = System.Drawing.Color.Red;
            this.lblWarningNoTimeRxSelected.Location = new System.Drawing.Point(93, 9);
            this.lblWarningNoTimeRxSelected.Name = "lblWarningNoTimeRxSelected";
            this.lblWarningNoTimeRxSelected.Size = new System.Drawing.Size(218, 17);
            this.lblWarningNoTimeRxSelected.TabIndex = 17;
            this.lblWarningNoTimeRxSelected.Text = "Warning No Rx Channel Selected";
            this.lblWarningNoTimeRxSelected.Visible = false;
            // 
            // cbRX2
            // 
            this.cbRX2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRX2.AutoSize = true;
            this.cbRX2.Checked = true;
            this.cbRX2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRX2.Location = new System.Drawing.Point(612, 9);
            this.cbRX2.Name = "cbRX2";
            this.cbRX2.Size = new System.Drawing.Size(51, 19);
            this.cbRX2.TabIndex = 14;
            this.cbRX2.Text = "Rx2";
            this.cbRX2.UseVisualStyleBackColor = true;
            this.cbRX2.CheckedChanged += new System.EventHandler(this.cbRX2_CheckedChanged);
            // 
            // cbQplot
            // 
            this.cbQplot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbQplot.AutoSize = true;
            this.cbQplot.Checked = true;
            this.cbQplot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbQplot.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbQplot.Location = new System.Drawing.Point(712, 9);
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
            this.cbIplot.Location = new System.Drawing.Point(671, 9);
            this.cbIplot.Name = "cbIplot";
            this.cbIplot.Size = new System.Drawing.Size(32, 19);
            this.cbIplot.TabIndex = 15;
            this.cbIplot.Text = "I";
            this.cbIplot.UseVisualStyleBackColor = true;
            this.cbIplot.CheckedChanged += new System.EventHandler(this.cbIplot_CheckedChanged);
            // 
            // cbRX1
            // 
            this.cbRX1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRX1.AutoSize = true;
            this.cbRX1.Checked = true;
            this.cbRX1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRX1.Location = new System.Drawing.Point(552, 9);
            this.cbRX1.Name = "cbRX1";
            this.cbRX1.Size = new System.Drawing.Size(51, 19);
            this.cbRX1.TabIndex = 13;
            this.cbRX1.Text = "Rx1";
            this.cbRX1.UseVisualStyleBackColor = true;
            this.cbRX1.CheckedChanged += new System.EventHandler(this.cbRX1_CheckedChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStop,
            this.toolStripPlay,
            this.toolStripSeparator2,
            this.toolStripBtnSaveViewSettings,
            this.toolStripBtnStats});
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
            // toolStripBtnSaveViewSettings
            // 
            this.toolStripBtnSaveViewSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSaveViewSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnSaveViewSettings.Image")));
            this.toolStripBtnSaveViewSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnSaveViewSettings.Name = "toolStripBtnSaveViewSettings";
            this.toolStripBtnSaveViewSettings.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnSaveViewSettings.Text = "Save Rx Data";
            this.toolStripBtnSaveViewSettings.Click += new System.EventHandler(this.toolStripBtnSaveViewSettings_Click);
            // 
            // toolStripBtnStats
            // 
            this.toolStripBtnStats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStats.Image = global::DataRxPage.Properties.Resources.Stats;
            this.toolStripBtnStats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStats.Name = "toolStripBtnStats";
            this.toolStripBtnStats.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnStats.Text = "toolStripButton1";
            this.toolStripBtnStats.ToolTipText = "Data Analysis";
            this.toolStripBtnStats.Click += new System.EventHandler(this.toolStripBtnStats_Click);
            // 
            // tabCntlRxDataPlot
            // 
            this.tabCntlRxDataPlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCntlRxDataPlot.Controls.Add(this.tabPageRxData);
            this.tabCntlRxDataPlot.Location = new System.Drawing.Point(2, 2);
            this.tabCntlRxDataPlot.Margin = new System.Windows.Forms.Padding(2);
            this.tabCntlRxDataPlot.Name = "tabCntlRxDataPlot";
            this.tabCntlRxDataPlot.SelectedIndex = 0;
            this.tabCntlRxDataPlot.Size = new System.Drawing.Size(981, 830);
            this.tabCntlRxDataPlot.TabIndex = 0;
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
            // ucDataRxResults
            // 
            this.ucDataRxResults.AgcMode = null;
            this.ucDataRxResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucDataRxResults.AutoSize = true;
            this.ucDataRxResults.FreqLo = null;
            this.ucDataRxResults.Fs_Mhz_value = 0D;
            this.ucDataRxResults.Location = new System.Drawing.Point(10, 9);
            this.ucDataRxResults.mykonosAPI = null;
            this.ucDataRxResults.Name = "ucDataRxResults";
            this.ucDataRxResults.RFLOHz_value = 400000000D;
            this.ucDataRxResults.RFLOMhz_value = 400D;
            this.ucDataRxResults.RX1Gain_value = 200;
            this.ucDataRxResults.RX2Gain_value = 255;
            this.ucDataRxResults.RxChanl_value = DorreRex.Mykonos.RXCHANNEL.RX1_RX2;
            this.ucDataRxResults.RxInitCals_enable = false;
            this.ucDataRxResults.RxNumSmpls_value = 30720;
            this.ucDataRxResults.RxTrigger_value = default(DorreRex.FpgaMykonos.RXTRIGGER);
            this.ucDataRxResults.Size = new System.Drawing.Size(178, 268);
            this.ucDataRxResults.TabIndex = 197;
            this.ucDataRxResults.TrkCalsRx1QEC_enable = true;
            this.ucDataRxResults.TrkCalsRx1QEC_value = false;
            this.ucDataRxResults.TrkCalsRx2QEC_enable = true;
            this.ucDataRxResults.TrkCalsRx2QEC_value = false;
            this.ucDataRxResults.UcInitCals = null;
            this.ucDataRxResults.UcTrackingCals = null;
            // 
            // UserCntlDataRxPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCntlRxDataPlot);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UserCntlDataRxPage";
            this.Size = new System.Drawing.Size(1000, 835);
            this.VisibleChanged += new System.EventHandler(this.UserCntlRxDataPlotChosen);
            this.Click += new System.EventHandler(this.UserCntlRxDataPlotChosen);
            this.tabPageRxData.ResumeLayout(false);
            this.tabPageRxData.PerformLayout();
            this.RxsplitResults.Panel1.ResumeLayout(false);
            this.RxsplitResults.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).EndInit();
            this.RxsplitResults.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbRX2DataAnalysis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFftStatsRx2)).EndInit();
            this.gbRX1DataAnalysis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFftStats)).EndInit();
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
            this.tabCntlRxDataPlot.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #endregion

        /// <summary>
        /// Set true around this page's FFT call. The update methods check the same property on the
        /// Transmit Data view through the interface, and skip their FFT while that view's flag is
        /// true.
        /// </summary>
        public bool b_SignalFFT { get; set; }

        public int PortNum
        {
            get
            {
                return 0;
            }
        }

        public string TCP_Address
        {
            get
            {
                return "";
            }
        }
    }
}
