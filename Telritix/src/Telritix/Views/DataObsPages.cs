/*
 * Implements the observation-receiver data page, a user control that captures ORx1 and ORx2 I/Q
 * samples from the hardware on a background worker and draws each capture as a spectrum and a
 * time-domain plot. Play configures gains, capture sizes and trigger under obsRxLock and then
 * starts ThreadProc. ThreadProc loops: wait at the pause gate, test for shutdown, capture under
 * Api.rxOrxLock, scale the codes into rx1dataplot and rx2dataplot, switch the data paths off and
 * call RxDataGraphUpdateView. That update path writes any pending save file, runs the
 * sliding-window FFT, thins large buffers into min/max clusters for the time plot and refreshes
 * statistics at most every 100 ms. Stop only raises bstopPlotting; the worker sees it on its next
 * pass and calls stopPlotting, which powers down and signals shutdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;
using Telritix.AxisParam;
using Telritix.Generic;
using TaliseApiCommands;
using Analysis;
using RaldarenMathLibrary;
using static DorreRex.FpgaTalise;
using static DorreRex.Talise;
using DotNETRoutines;
using DotNETRoutines.Constants;

namespace Telritix.Views
{
    /// <summary>
    /// Exported through MEF under the ITransceiverInterface contract, so the view handler finds the
    /// page by that interface and not by its concrete type.
    /// </summary>
    [Export(typeof(ITransceiverInterface))]
    public class DataObsPages : UserControl, ITransceiverInterface, IViewsInterface
    {
        /// <summary>
        /// Reads the same Variables singleton as taliseVariables further down; the class uses both
        /// names interchangeably for channel, rate and sync state.
        /// </summary>
        private Variables TaliseVariables = Variables.Instance;
        /// <summary>
        /// Raised around this page's FFT. The Transmit Data view can read it through
        /// IViewsInterface, and this page reads that view's flag to skip its own FFT while the
        /// other view's FFT runs.
        /// </summary>
        public bool b_SignalFFT { get; set; }

        /// <summary>
        /// Set by the Stop button and cleared by Play. The worker reads it once per pass to choose
        /// between starting a new capture and tearing the capture down.
        /// </summary>
        private bool bstopPlotting = false;
        /// <summary>
        /// Snapshot of ObsSamplingRate taken when Play is pressed. The spectrum code uses this copy
        /// for its FFT and frequency step, while the time plots read ObsSamplingRate directly.
        /// </summary>
        private double obsRxSamplingFreq;
        /// <summary>
        /// Returned by GetName as the view's display name.
        /// </summary>
        private string mViewName = "ObsRx Data";
        /// <summary>
        /// The redraw helpers repaint only while this equals ObsDataPlot. UserCntlRxDataPlotChosen
        /// sets it to null when an unknown tab is chosen, which stops repainting.
        /// </summary>
        private string mCurrentTabName = "ObsDataPlot";
        /// <summary>
        /// Toggled by the Statistics button. While it is true, the worker copies FFT analysis
        /// results into the statistics boxes.
        /// </summary>
        private bool bCalcStat = false;

        /// <summary>
        /// Set through the out parameter of ComplexfftAndScale each time the ORx1 FFT runs, and
        /// read by Calc_StatisticsObsRx. It stays null until that FFT has run once.
        /// </summary>
        private RaldarenMath.FftAnalysis analysisDataRx1 = null;
        /// <summary>
        /// Same role as analysisDataRx1, but filled by the ORx2 FFT and read by
        /// Calc_StatisticsObsRx2.
        /// </summary>
        private RaldarenMath.FftAnalysis analysisDataRx2 = null;

        private ClosingView mClosingDelegate = null;
        private ViewsMEFHandler mViews = null;

        /// <summary>
        /// Shared API singleton. Every hardware call and every logged GUI exception goes through
        /// it.
        /// </summary>
        private Api apiCalls = Api.Instance;
        private bool mFinalDestroy = false;
        /// <summary>
        /// volatile because the UI thread and the worker both read and write it.
        /// </summary>
        volatile bool mStopThread = false;
        /// <summary>
        /// The single capture thread, or null when there is none. Start sets it, ThreadProc clears
        /// it on exit, and DestroyView, StopThread, SaveButton and Play's failure path clear it as
        /// well.
        /// </summary>
        private Thread mWorkerThread = null;
        private ThreadStart mThreadDelegate = null;
        private TrackingCals trackingCals = null;

        /// <summary>
        /// The worker captures and draws only while the state is PLAY. Play, tab selection and
        /// stopPlotting switch it.
        /// </summary>
        public enum STATE
        {
            STOP = 0,
            PAUSE,
            PLAY
        };

        private STATE mState = STATE.STOP;

        /// <summary>
        /// Cleared when ThreadProc starts and set again when it exits or when Play fails.
        /// ThreadRunningStatus reports this value.
        /// </summary>
        private bool bObsThreadNotRunning = true;

        /// <summary>
        /// Same singleton as TaliseVariables. Play writes Obsch through it, and the worker and
        /// redraw code read Obsch back.
        /// </summary>
        private Variables taliseVariables = Variables.Instance;

        /// <summary>
        /// Raw interleaved I/Q codes of the latest ORx1 capture, reallocated on every pass. It is
        /// the source for the FFT window and for saved files.
        /// </summary>
        private int[] obsRxData = null;
        /// <summary>
        /// Raw interleaved codes of the latest ORx2 capture, used the same way as obsRxData.
        /// </summary>
        private int[] obsRxData2 = null;
        /// <summary>
        /// Capture codes scaled by 1/32768 for the time plots. SetGraphProperties sizes it to 2 ×
        /// sampCount, and the worker overwrites it in place.
        /// </summary>
        private double[] rx1dataplot = null;
        private double[] rx2dataplot = null;
        /// <summary>
        /// Window of sampCount points, rebuilt whenever SetGraphProperties runs.
        /// </summary>
        private double[] wndData;

        public enum FileOptionEnum
        {
            AddHeader = 0,
            NoHeader_TabDelimited = 1,
            NoHeader_CommaDelimited = 2
        }

        /// <summary>
        /// Serializes hardware setup and teardown between Play, ResumePlotting, stopPlotting and
        /// StopThread. CreateView also hands it to dataObsResults1.
        /// </summary>
        private object obsRxLock = new object();
        /// <summary>
        /// Format for the next save. It keeps its last value when the dialog reports an unexpected
        /// filter index.
        /// </summary>
        private FileOptionEnum rxFileSaveOpt = FileOptionEnum.AddHeader;
        /// <summary>
        /// Opened by SaveButton, then written and disposed by the worker after exactly one capture.
        /// DestroyView closes it when a save is still pending.
        /// </summary>
        private StreamWriter rx1writer = null;
        private StreamWriter rx2writer = null;
        /// <summary>
        /// Full path of the ORx1 file. When both channels are checked it carries the inserted _Orx1
        /// suffix.
        /// </summary>
        private string rx1SaveDataFile = null;
        private string rx2SaveDataFile = null;
        /// <summary>
        /// Pending-save flag for ORx1. It is set once a writer is open and cleared either after the
        /// worker writes the file or when the save is cancelled.
        /// </summary>
        private bool bRxTxViewInterfaceSaveOptionRx1 = false;
        /// <summary>
        /// Pending-save flag for ORx2, handled like the ORx1 flag.
        /// </summary>
        private bool bRxTxViewInterfaceSaveOptionRx2 = false;
        /// <summary>
        /// Measures time since the last ORx1 statistics update. It is restarted each time it
        /// reaches 100 ms.
        /// </summary>
        Stopwatch fftAnalysisObsRx1 = new Stopwatch();
        Stopwatch fftAnalysisObsRx2 = new Stopwatch();

        /// <summary>
        /// Current axis limits. CreateView loads the dBFS and ADC limits from settings, and zoom
        /// events and axis dialogs update them all; they seed the dialogs and reset unzoomed panes.
        /// </summary>
        decimal dbFsMax = 0;
        decimal dbFsMin = 0;
        decimal freqMax = 0;
        decimal freqMin = 0;
        decimal adcCodeMax = 0;
        decimal adcCodeMin = 0;
        decimal timeMax = 0;
        decimal timeMin = 0;

        /// <summary>
        /// Allowed range of the dBFS axis.
        /// </summary>
        decimal dbFsMinimumValue = new Decimal(-200);
        decimal dbFsMaximumValue = new Decimal(100);

        /// <summary>
        /// Lowest values, in µs, that the time-axis dialog accepts for its Min and its Max.
        /// </summary>
        decimal timeMinMinimumValue = 0;
        decimal timeMaxMinimumValue = 1;

        /// <summary>
        /// Upper bound of the time axis in µs.
        /// </summary>
        decimal timeMaxMaximumValue = new Decimal(100000);
        /// <summary>
        /// Allowed range of the ADC code axis.
        /// </summary>
        decimal adcMinimumValue = new Decimal(-33000);
        decimal adcMaximumValue = new Decimal(33000);

        /// <summary>
        /// Sample count used by the worker's current pass. SetGraphProperties copies it from
        /// sampCount, and ThreadProc clamps its own copy to the same 8192..55,000,000 range.
        /// </summary>
        private int tempSampCount = 0;
        /// <summary>
        /// While this is set, the worker skips the spectrum update. In this class only the axis
        /// dialogs write it, and each of them clears it.
        /// </summary>
        private bool mZoomdragFreq = false;
        /// <summary>
        /// Set on mouse-down on either graph and cleared on mouse-up or after an axis dialog. The
        /// worker skips the time plot while it is set.
        /// </summary>
        private bool mZoomdragTime = false;
        private bool mTimeGraphUpdate = true;

        /// <summary>
        /// Held around the ORx1 sliding-window FFT and the b_SignalFFT flag changes that surround
        /// it.
        /// </summary>
        private object mLock = new object();

        /// <summary>
        /// The pause gate starts open and shutdown starts unset, so a new worker runs at once.
        /// </summary>
        private ManualResetEvent plotPauseEvent = new ManualResetEvent(true);
        private ManualResetEvent plotShutdownEvent = new ManualResetEvent(false);

        /// <summary>
        /// The last zoomed time graph. The worker uses it to redraw only the zoomed range.
        /// </summary>
        private ZedGraph.ZedGraphControl zedGraphZoomEventSenderCommon = null;
        /// <summary>
        /// Running sample index along the time axis. Play and each unzoomed redraw reset it to 0,
        /// and the pair loops advance it once per I/Q pair.
        /// </summary>
        private int timeXRx = 0;
        /// <summary>
        /// Time per interleaved word in µs, recomputed before each unzoomed time redraw. For
        /// example, fs = 100 MHz gives 0.005 µs.
        /// </summary>
        private double ts = 0;
        /// <summary>
        /// The same per-word step as ts, recomputed by the zoomed redraw paths for their own x
        /// positions.
        /// </summary>
        private double tsec = 0;

        /// <summary>
        /// Overwritten with the page's sample count in SetGraphProperties.
        /// </summary>
        private static int zedGraphTxPlotMaxCount = 1048576;
        /// <summary>
        /// Bounds on the sample count per capture, also used to limit saved data.
        /// </summary>
        private static int maxFileSaveSize = 55000000;
        private static int minFileSaveSize = 8192;
        /// <summary>
        /// Full scale for 16-bit codes, used to turn normalized samples back into ADC codes.
        /// </summary>
        private static int rxMaxDataValue = 32768;
        /// <summary>
        /// Font size for the titles and scales of both panes. IsFontsScaled is false, so ZedGraph
        /// keeps this size when a pane is resized.
        /// </summary>
        private static int graphScaleFont = 13;
        /// <summary>
        /// Splitter panel minimum that is restored once a drag ends.
        /// </summary>
        private static int panelMinimumSize = 25;

        /// <summary>
        /// Spectrum pane, fetched again from zedGraphfreq every time SetGraphProperties rebuilds
        /// it.
        /// </summary>
        private GraphPane xyPane;
        /// <summary>
        /// Time-domain pane, fetched again from zedGraphTime every time SetGraphProperties rebuilds
        /// it.
        /// </summary>
        private GraphPane timePane;
        private LineItem xyLine;
        private LineItem timeLine_I;
        private LineItem timeLine_Q;
        private LineItem xy1Line;
        private LineItem timeLine1_I;
        private LineItem timeLine1_Q;
        /// <summary>
        /// Latest FFT magnitudes in dBFS, shared by both channels. Each channel plots the array
        /// right after computing it, and a skipped FFT leaves the previous values to be drawn
        /// again.
        /// </summary>
        private double[] fftMagnitudedBFS;
        /// <summary>
        /// Editable point lists behind the four time curves. They are taken from the curves again
        /// on every redraw.
        /// </summary>
        private IPointListEdit pListTimeRxI;
        private IPointListEdit pListTimeRx2I;
        private IPointListEdit pListTimeRxQ;
        private IPointListEdit pListTimeRx2Q;
        /// <summary>
        /// Aliases of the ORx1 time lists, used by the zoomed short-range redraw.
        /// </summary>
        private IPointListEdit pListTimeIzoom;
        private IPointListEdit pListTimeQzoom;
        /// <summary>
        /// Targets of the min/max thinning routines. Each thinning call sets them to one channel's
        /// time lists just before it draws.
        /// </summary>
        private IPointListEdit pListI;
        private IPointListEdit pListQ;
        /// <summary>
        /// Aliases of the ORx2 time lists, used by the zoomed short-range redraw.
        /// </summary>
        private IPointListEdit pListTimeRx2Izoom;
        private IPointListEdit pListTimeRx2Qzoom;
        /// <summary>
        /// Spectrum point lists for ORx1 and ORx2. They are null until the first checked spectrum
        /// update.
        /// </summary>
        private IPointListEdit pListRx;
        private IPointListEdit pListRx2;

        #region "Delegate Interface"
        /// <summary>
        /// Pausing is refused while stopping or while a save is pending, because the worker writes
        /// the save file on its next pass.
        /// </summary>
        public void PausePlotting()
        {
            // Resetting the gate makes ThreadProc block at the top of its next pass. A pass that
            // is already running still finishes its capture and redraw.
            if (!mStopThread && !bRxTxViewInterfaceSaveOptionRx1 && !bRxTxViewInterfaceSaveOptionRx2)
                plotPauseEvent.Reset();
        }

        /// <summary>
        /// Reopens the pause gate and powers the selected observation channels back up while a
        /// capture runs (Play disabled). Does nothing while the tab is disabled.
        /// </summary>
        public void ResumePlotting()
        {
            byte gainIndex1Obs1 = 0;
            byte gainIndex1Obs2 = 0;
            byte gainIndex2Obs1 = 0;
            byte gainIndex2Obs2 = 0;

            // A disabled tab means the page is locked, so nothing is resumed and the trigger is
            // left as it was.
            if (!tabCntlObsDataPlot.Enabled)
                return;
            // Skipped once a stop has begun (mStopThread is set); in that case StopSignalPlotting
            // is the one that opens the gate.
            if (!mStopThread)
                plotPauseEvent.Set();
            lock (obsRxLock)
            {
                // Start at zero and are overwritten by API_GetEnableRxTx. Only the Tx channel that
                // is read back gets passed on to the power-up call.
                RxOrxChannel rxChannel = 0;
                TxChannel txChannel = 0;
                // Reads the four gain index values back from the API into the locals above.
                apiCalls.API_GetObsRxGainRange(ref gainIndex1Obs1, ref gainIndex1Obs2 ,ref gainIndex2Obs1, ref gainIndex2Obs2);

                // Uses the same ObsChnl_value choice as Play: "1" or "2" selects one channel and
                // any other text selects both. The power-up runs only while Play is disabled, that
                // is, while a capture is running.
                if (dataObsResults1.ObsChnl_value == "1")
                {
                    apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                    if (toolStripPlay.Enabled != true)
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.Orx1, txChannel);
                }
                else if (dataObsResults1.ObsChnl_value == "2")
                {
                    apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                    if (toolStripPlay.Enabled != true)
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.Orx2, txChannel);
                }
                else
                {
                    apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                    if(toolStripPlay.Enabled != true)
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.Orx1Orx2, txChannel);
                }

                // With TDD enabled the capture waits for the TDD state-machine pulse; otherwise it
                // triggers immediately.
                if (TaliseVariables.TddEnabled)          // if tdd frame enabled, set the trigger to fpga trigger        
                {
                    // The trigger text is stored on dataObsResults1. Its ReceiveTriggerType then
                    // turns that text into the RxTrigger passed to API_SetRxTrigger.
                    dataObsResults1.obsTrigger = "TDD_SM_PULSE";
                    RxTrigger Trigger = dataObsResults1.ReceiveTriggerType();
                    apiCalls.API_SetRxTrigger(Trigger);
                }
                else
                {
                    try
                    {
                        // Only this assignment is inside the try, so a failure here is logged and
                        // the trigger is still read and applied.
                        dataObsResults1.obsTrigger = "IMMEDIATE";
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        Console.WriteLine("ObsRx Trigger issue");
                    }
                    RxTrigger Trigger = dataObsResults1.ReceiveTriggerType();
                    apiCalls.API_SetRxTrigger(Trigger);
                }
            }
        }

        /// <summary>
        /// The order matters: shutdown is set before the pause gate opens, so a paused worker wakes
        /// and sees shutdown at once.
        /// </summary>
        public void StopSignalPlotting()
        {
            plotShutdownEvent.Set();
            plotPauseEvent.Set();
        }

        /// <summary>
        /// true enables the tab and false disables it. ResumePlotting returns early while the tab
        /// is disabled.
        /// </summary>
        public void LockDisplay(bool screenEnabled)
        {
            if (!screenEnabled)
                tabCntlObsDataPlot.Enabled = false;
            else
                tabCntlObsDataPlot.Enabled = true;
        }

        /// <summary>
        /// Both arguments are ignored, and the call behaves like pressing Play on the UI.
        /// </summary>
        public void StartPlotting(double frameTime, double txLaneRateDiv40_Mhz)
        {
            toolStripPlay_Click(null, null);
        }

        /// <summary>
        /// Only raises the stop flag. The worker performs the teardown on its next pass, through
        /// stopPlotting.
        /// </summary>
        public void DisconnectClicked()
        {
            toolStripStop_MouseUp(null, null);  
        }

        public void UpdateTrackingCalsCheckBox(int trackingCalToEnable)
        {
        }

        /// <summary>
        /// Note the sense: true here disables the tab, the opposite of LockDisplay.
        /// </summary>
        public void UpdatePlayEnabled(bool enable)
        {
            // Opposite sense to LockDisplay, so callers pass whether Play is active to lock the
            // page.
            if (enable)
                tabCntlObsDataPlot.Enabled = false;
            else
                tabCntlObsDataPlot.Enabled = true;
        }

        public void InitDataGridView()
        {

        }
        

        public ConfigPages ConfigPages { get; set; }

        
        #endregion

        #region "Export"

        public ViewType GetViewType
        {
        get
        {
                return ViewType.ANALYSIS;
        }
        }

        public string GetName
        {
        get
            {
                return this.mViewName;
            }
        }

        public bool CanLiveAlone
        {
            get
            {
                return false;
            }
        }

        public ClosingView ClosingDelegate
        {
            get { return mClosingDelegate; }
            set { mClosingDelegate = value; }
        }

        public ViewsMEFHandler ViewHandler
        {
            get
            {
                return mViews;
            }
            set
            {
                mViews = value;
            }
        }

        #endregion

        #region "Delegate Interface"

        /// <summary>
        /// Builds the controls, connects the tracking-cal control and obsRxLock from the Config
        /// view when that view exists, loads the saved axis limits, attaches the page to the panel
        /// and prepares both graphs. Any exception is logged and true is still returned.
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {
            try
            {
                // Must run first, since everything below touches designer controls.
                InitializeComponent();
                //default view when load objserve page
                ConfigPages ConfigPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                if (ConfigPages != null)  //null when FFF RALDARENEngine
                {
                    // Without a Config view, dataObsResults1 keeps no tracking-cal control and no
                    // lock.
                    trackingCals = ConfigPages.trackingCals1;
                    dataObsResults1.UcTrackingCals = trackingCals;
                    dataObsResults1.localObsRxLock = obsRxLock;
                }

                // Only the dBFS and ADC limits come from settings. The frequency range is derived
                // from the sampling rate and the time range from the sample count.
                dbFsMax = Telritix.DataObsPage.Properties.Settings.Default.dbFs_Max;
                dbFsMin = Telritix.DataObsPage.Properties.Settings.Default.dbFs_Min;
                adcCodeMax = Telritix.DataObsPage.Properties.Settings.Default.ADC_Code_Max;
                adcCodeMin = Telritix.DataObsPage.Properties.Settings.Default.ADC_Code_Min;

                panel.Controls.Add(this);
                InitDataGridView();

                #region "UI controls"
                // Save stays disabled until Play starts a capture, and stopPlotting disables it
                // again.
                SaveOrxData.Enabled = false;

                // SetGraphProperties must run before Update, because Update's axis reset reads
                // xyPane and timePane, which are only set here.
                SetGraphProperties();
                Update(owner);

                #endregion

                #region"Sliding window for fft"

                // Starts with the spectrum and time plots sharing the height equally.
                if (RxsplitPlot.Height > 0)
                    RxsplitPlot.SplitterDistance = RxsplitPlot.Height / 2;


                ConfigPages configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                configPages.ValueChanged += new ConfigPages.ValueChangedEventHandler(configPages_ValueChanged);

                // GraphMarker ties the time graph to the two window-time boxes. The instance is
                // not stored in a field.
                GraphMarker graphMarker = new GraphMarker(zedGraphTime, nudMk1, nudMk2);

                #endregion
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            return true;
        }

        private void configPages_ValueChanged(Object sender, ConfigPages.ValueChangedArgs e)
        {
        }

        /// <summary>
        /// Passes 0 to API_EnableRxDataPaths, the same call that Play and stopPlotting make before
        /// reconfiguring.
        /// </summary>
        public void stopTxRx()
        {
            apiCalls.API_EnableRxDataPaths(0);
        }

        /// <summary>
        /// Signals the worker to stop, returns the buttons to the stopped layout and cancels any
        /// pending save. The final argument is only recorded in mFinalDestroy.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            // Set first, so PausePlotting and ResumePlotting leave the gate alone while shutdown
            // is being signalled.
            mStopThread = true;
            StopSignalPlotting();
            mWorkerThread = null;

            try
            {
                // A disabled Play button means a capture was running, so the stopped button layout
                // is restored.
                if (toolStripPlay.Enabled != true)
                {
                    toolStripPlay.Enabled = true;
                    toolStripStop.Enabled = false;
                    mState = STATE.STOP;
                }

                // A pending save is closed, then SaveButton runs while the flag is still set. That
                // takes its cancel branch, which clears both save flags.
                if (bRxTxViewInterfaceSaveOptionRx1)
                {
                    WriteIQDataFileClose(rx1writer);
                    SaveButton(null,null);
                }
                if (bRxTxViewInterfaceSaveOptionRx2)
                {
                    WriteIQDataFileClose(rx2writer);
                    SaveButton(null, null);
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            if (mWorkerThread != null)
                mWorkerThread.Join();

            mFinalDestroy = final;
            return true;
        }

        /// <summary>
        /// Returns true when no worker is running and false while one is.
        /// </summary>
        public bool ThreadRunningStatus()
        {
            // With no thread reference, the page reports that no worker is running whatever
            // bObsThreadNotRunning holds.
            if (mWorkerThread == null)
                return true;
            if (bObsThreadNotRunning == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A null argument is ignored. Otherwise it refreshes dataObsResults1, unlocks the tab,
        /// syncs the channel checkboxes to Obsch and resets any unzoomed axes.
        /// </summary>
        public void Update(object obj)
        {
            if (obj == null)
                return;

            dataObsResults1.UpdateCtrl();
            if(tabCntlObsDataPlot != null)
                tabCntlObsDataPlot.Enabled = true;
            // Obsch 1 or 2 enables only that channel's checkboxes, and 3 enables and checks both.
            // Any other value leaves the checkboxes as they are.
            if (taliseVariables.Obsch == 3)
            {
                cbOrx1.Enabled = true;
                cbOrx2.Enabled = true;
                cbOrx1.Checked = true;
                cbOrx2.Checked = true;

                cbFreqOrx1.Enabled = true;
                cbFreqOrx2.Enabled = true;
                cbFreqOrx1.Checked = true;
                cbFreqOrx2.Checked = true;
            }
            else if (taliseVariables.Obsch == 1)
            {
                cbOrx2.Enabled = false;
                cbOrx2.Checked = false;
                cbOrx1.Enabled = true;
                cbOrx1.Checked = true;
                cbFreqOrx1.Checked = true;
                cbFreqOrx1.Enabled = true;
                cbFreqOrx2.Checked = false;
                cbFreqOrx2.Enabled = false;
            }
            else if (taliseVariables.Obsch == 2)
            {
                cbOrx1.Enabled = false;
                cbOrx1.Checked = false;
                cbOrx2.Enabled = true;
                cbOrx2.Checked = true;
                cbFreqOrx2.Enabled = true;
                cbFreqOrx2.Checked = true;
                cbFreqOrx1.Enabled = false;
                cbFreqOrx1.Checked = false;
            }
            // Depends on xyPane and timePane, which SetGraphProperties sets during CreateView.
            RxView_XYAxisScalePropertiesUpdate();
        }

        public bool Save(string viewname)
        {
            return true;
        }

        /// <summary>
        /// Stops only if a capture is running, shown by an enabled Stop button. A non-null argument
        /// also locks the tab.
        /// </summary>
        public void StopPlotting(object obj)
        {
            if (toolStripStop.Enabled == true)
                stopPlotting();
            if (obj != null)
                tabCntlObsDataPlot.Enabled = false;
        }

        /// <summary>
        /// Abort raises ThreadAbortException inside the worker, whose catch blocks call ResetAbort.
        /// </summary>
        public void StopThread()
        {
            // Runs under obsRxLock, so Play cannot start a new worker between the abort and
            // clearing the reference.
            if (mWorkerThread != null)
            {
                lock (obsRxLock)
                {
                    mWorkerThread.Abort();
                    mWorkerThread = null;
                    mStopThread = true;
                }
            }
        }

        /// <summary>
        /// The argument is ignored; the call always runs the full stopPlotting teardown.
        /// </summary>
        public void stopTrackingCals(bool stopCals)
        {
            stopPlotting();
        }
        
        /// <summary>
        /// Hides both statistics boxes and turns statistics off, so the next Statistics click shows
        /// them again with fresh values.
        /// </summary>
        public void UpdateFrequencyInfo_AllViews()
        {
            statistics1.Visible = false;
            statistics2.Visible = false;
            dataObsResults1.UpdateCtrl();
            bCalcStat = false;
        }
        #endregion

        #region "UserCntl_RxData UI Ctrl interface"
        public int PortNum
        {
            get { return 0; }
        }

        /// <summary>
        /// TCP/IP network address of machine to connect.
        /// </summary>
        public string TCP_Address
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Play button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread. obsRxLock is also taken by stopPlotting, ResumePlotting and
            // StopThread, so hardware setup and teardown from those paths never interleave.
            lock (obsRxLock)
            {
                // When RxSyncStatus is false, Play ends here without changing state or buttons.
                if (!taliseVariables.RxSyncStatus)
                {
                    MessageBox.Show("The Obs rx Link is not working. Please refer to quick start guide for correct setup.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                try
                {
                    // Convert.ToBoolean is false only when Obsch is 0, meaning no channel is
                    // selected.
                    if (!Convert.ToBoolean(taliseVariables.Obsch))
                    {
                        MessageBox.Show("No Obs Rx channel is selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Zoom is enabled again on every Play; stopPlotting sets the same flags during
                    // teardown.
                    zedGraphTime.IsEnableZoom = true;
                    zedGraphfreq.IsEnableZoom = true;
                    // Clears any earlier Stop request and restarts the time index before the
                    // worker's first pass.
                    bstopPlotting = false;
                    timeXRx = 0;
                    // From STOP the buttons switch to the running layout here. From any other
                    // state they are set the same way just below.
                    if (mState == STATE.STOP)
                    {
                        mState = STATE.PLAY;
                        this.toolStripPlay.Enabled = false;
                        toolStripStop.Enabled = true;
                    }
                    this.toolStripPlay.Enabled = false;
                    // Rebuilds the curves and plot buffers for the current sample count before the
                    // hardware is configured, so the worker's first pass has buffers of the right
                    // size.
                    SetGraphProperties();
                    toolStripStop.Enabled = true;
                    SaveOrxData.Enabled = true;

                    RxOrxChannel rxChannel = 0;
                    TxChannel txChannel = 0;
                    // ObsChnl_value "1" or "2" selects one channel, and any other text (the
                    // designer default is "-") selects both. Each branch records the choice in
                    // Obsch, which the worker and the redraw code use to pick buffers and curves.
                    if (dataObsResults1.ObsChnl_value == "1")
                    {
                        apiCalls.API_SetupObsRxOverSampler(0, 0);
                        taliseVariables.Obsch = 1;
                        obsRxSamplingFreq = taliseVariables.ObsSamplingRate;
                        apiCalls.API_RadioOn();
                        apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.Orx1, txChannel);
                        apiCalls.API_SetObsGain(ObsRxChannel.ObsRx1, (byte)dataObsResults1.Obs1Gain_value);
                    }
                    else if (dataObsResults1.ObsChnl_value == "2")
                    {
                        apiCalls.API_SetupObsRxOverSampler(0, 0);
                        taliseVariables.Obsch = 2;
                        obsRxSamplingFreq = taliseVariables.ObsSamplingRate;
                        apiCalls.API_RadioOn();
                        apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.Orx2, txChannel);
                        apiCalls.API_SetObsGain(ObsRxChannel.ObsRx2, (byte)dataObsResults1.Obs2Gain_value);
                    }
                    else
                    {
                        apiCalls.API_SetupObsRxOverSampler(0, 0);
                        taliseVariables.Obsch = 3;
                        obsRxSamplingFreq = taliseVariables.ObsSamplingRate;
                        apiCalls.API_RadioOn();
                        apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.Orx1Orx2, txChannel);
                        apiCalls.API_SetObsGain(ObsRxChannel.ObsRx1, (byte)dataObsResults1.Obs1Gain_value);
                        apiCalls.API_SetObsGain(ObsRxChannel.ObsRx2, (byte)dataObsResults1.Obs2Gain_value);
                    }

                    // Data paths are switched off while capture sizes and trigger are set, then
                    // enabled for both ORx paths. The worker narrows them again on each pass
                    // according to the spectrum checkboxes.
                    apiCalls.API_EnableRxDataPaths(0);
                    // Both data movers get two words per sample whatever channel is selected. For
                    // example, 8192 samples give 16384.
                    apiCalls.API_SetRxCaptures(RxCapture.ObsRx1DataMover, (uint)(dataObsResults1.sampCount * 2));
                    apiCalls.API_SetRxCaptures(RxCapture.ObsRx2DataMover, (uint)(dataObsResults1.sampCount * 2));

                    // This local ReceiveTriggerType always returns Immediate. Each worker capture
                    // later takes its trigger from dataObsResults1 instead.
                    RxTrigger Trigger = ReceiveTriggerType();
                    apiCalls.API_SetRxTrigger(Trigger);

                    apiCalls.API_EnableRxDataPaths(RxDataPath.ObsRx1 | RxDataPath.ObsRx2);
                    mState = STATE.PLAY;
                    // Cleared before Start, so ResumePlotting, called from the new worker, reopens
                    // the pause gate.
                    mStopThread = false;
                    // Only one worker exists at a time. A thread that is already running is just
                    // put back into PLAY.
                    if (mWorkerThread == null)
                        Start();
                }
                catch (Exception ex)
                {
                    // On any failure the page is returned to the stopped state, so Play can be
                    // pressed again.
                    apiCalls.API_LogGUIException(ex);
                    mState = STATE.STOP;
                    toolStripStop_MouseUp(null, null);
                    fftAnalysisObsRx1.Stop();
                    fftAnalysisObsRx2.Stop();
                    mWorkerThread = null;
                    bObsThreadNotRunning = true;
                }
            }// lock

        }

        private RxTrigger ReceiveTriggerType()
        {
            return RxTrigger.Immediate;
        }

        /// <summary>
        /// Body of the capture worker. It starts the statistics timers, reopens the gate through
        /// ResumePlotting, clears any old shutdown signal and then loops until shutdown: capture,
        /// scale, switch the paths off, redraw.
        /// </summary>
        private void ThreadProc()
        {
            fftAnalysisObsRx1.Reset();
            fftAnalysisObsRx1.Start();
            fftAnalysisObsRx2.Reset();
            fftAnalysisObsRx2.Start();

            bObsThreadNotRunning = false;
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();

            // ResumePlotting waits for obsRxLock, which Play is still holding when it calls Start.
            // It therefore runs after Play's setup has finished.
            ResumePlotting();
            // Reset after ResumePlotting, so a shutdown left set by the previous Stop is cleared.
            // Without this the loop would leave on its first check.
            plotShutdownEvent.Reset();
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "OrxthreadProc";

            while (true)
            {
                // Blocks while paused. Shutdown is tested only after the gate opens, so
                // StopSignalPlotting must set shutdown first and then open the gate. The worker
                // then leaves the loop instead of capturing once more.
                plotPauseEvent.WaitOne(Timeout.Infinite);
                if (plotShutdownEvent.WaitOne(0))
                    break;

                // The capture and the redraw run under the static rxOrxLock of Api, so anything
                // else taking that lock waits for the whole pass.
                lock (TaliseApiCommands.Api.rxOrxLock)
                {
                    // Outside PLAY a pass does nothing, and the loop comes straight back to the
                    // pause gate.
                    if (mState == STATE.PLAY)
                    {
                        try
                        {

                            // The sample count is held to 8192..55,000,000. If the page's count
                            // differs from this pass's count, the graphs and plot buffers are
                            // rebuilt first.
                            if (tempSampCount > maxFileSaveSize)
                                tempSampCount = maxFileSaveSize;
                            if (tempSampCount < minFileSaveSize)
                                tempSampCount = minFileSaveSize;
                            if (dataObsResults1.sampCount != tempSampCount)
                            {
                                SetGraphProperties();
                            }
                            // The buffers below are sized from this pass's count and not from
                            // sampCount, so a count changed mid-pass takes effect only on the next
                            // pass.
                            int sampleCount = tempSampCount;

                            // bstopPlotting is set by the Stop button. When it is set, this pass
                            // tears the capture down instead of starting a new one.
                            if (bstopPlotting == false) //fresh capture or continue capture from last captureBuffer position
                            {
                                // Called before every capture with the same arguments Play uses.
                                apiCalls.API_SetupObsRxOverSampler(0, 0);

                                // The spectrum checkboxes choose which capture data paths are
                                // enabled. With neither checked, the loop waits one second and
                                // tries again without capturing.
                                if (cbFreqOrx1.Checked == true && cbFreqOrx2.Checked == false)
                                {
                                    apiCalls.API_EnableRxDataPaths(RxDataPath.ObsRx1);
                                }
                                else if (cbFreqOrx1.Checked == false && cbFreqOrx2.Checked == true)
                                {
                                    apiCalls.API_EnableRxDataPaths(RxDataPath.ObsRx2);
                                }
                                else if (cbFreqOrx1.Checked == true && cbFreqOrx2.Checked == true)
                                {
                                    apiCalls.API_EnableRxDataPaths(RxDataPath.ObsRx1 | RxDataPath.ObsRx2);
                                }
                                else
                                {
                                    Thread.Sleep(1000);
                                    continue;
                                }

                                try
                                {
                                    // Fresh zeroed buffers of two words per sample are made every
                                    // pass. If the capture throws or returns too few lists, zeros
                                    // are plotted and saved instead of the previous capture.
                                    obsRxData = new int[sampleCount * 2];
                                    obsRxData2 = new int[sampleCount * 2];
                                    List<int[]> rxCmplx;

                                    // test holds the capture source mask passed to
                                    // API_PerformRxCapture. Its three checks follow the same
                                    // checkbox cases as the data-path choice above.
                                    ushort test=0;
                                    if (cbFreqOrx1.Checked == true && cbFreqOrx2.Checked == false)
                                    {
                                        test = (ushort)RxCapture.ObsRx1DataMover;
                                    }
                                    if (cbFreqOrx1.Checked == false && cbFreqOrx2.Checked == true)
                                    {
                                        test = (ushort)RxCapture.ObsRx2DataMover;
                                    }
                                    if (cbFreqOrx1.Checked == true && cbFreqOrx2.Checked == true)
                                    {
                                        test = (ushort)(RxCapture.ObsRx1DataMover | RxCapture.ObsRx2DataMover);
                                    }
                                    RxTrigger Trigger = dataObsResults1.ReceiveTriggerType();    //uses ObsTrigger from data Observe page to get the RxTriggerFrom GUI

                                    // The capture returns one int array per source. Index 4 is
                                    // read as ORx1 and index 5 as ORx2, and the Count checks keep
                                    // the zero buffers when a source is absent.
                                    rxCmplx = apiCalls.API_PerformRxCapture(dataObsResults1.NumSmpls_value, Trigger,test);


                                    // Which result lists are kept follows ObsChnl_value, not the
                                    // checkboxes, so a source that is not selected keeps its zero
                                    // buffer.
                                    if (dataObsResults1.ObsChnl_value == "1")
                                    {
                                        if (rxCmplx.Count > 4)
                                            obsRxData = rxCmplx[4];
                                    }
                                    else if (dataObsResults1.ObsChnl_value == "2")
                                    {
                                        if (rxCmplx.Count > 5)
                                            obsRxData2 = rxCmplx[5];
                                    }
                                    else
                                    {
                                        if (rxCmplx.Count > 4)
                                            obsRxData = rxCmplx[4];
                                        if (rxCmplx.Count > 5)
                                            obsRxData2 = rxCmplx[5];
                                    }

                                }
                                catch (Exception ex)
                                {
                                    apiCalls.API_LogGUIException(ex);
                                    Console.WriteLine(ex.Message.ToString());
                                }
                            }

                            else
                            {
                                // Teardown runs on the worker itself. The rest of this pass still
                                // scales and draws the last buffers, and the shutdown that
                                // stopPlotting signals ends the loop at the next gate check.
                                stopPlotting();
                            }

                            // Scales 16-bit codes to roughly -1..1, e.g. -16384 → -0.5. The time
                            // plots multiply back by rxMaxDataValue (32768) to show ADC codes.
                            // Each loop assumes the capture is no longer than its plot buffer (2 ×
                            // sampCount), which SetGraphProperties allocates.
                            if (taliseVariables.Obsch == 1)
                            {
                                if (cbFreqOrx1.Checked == true)
                                {
                                    for (int i = 0; i < obsRxData.Length; ++i)
                                    {
                                        rx1dataplot[i] = ((double)obsRxData[i] / 32768.0);
                                    }
                                }
                            }
                            else if (taliseVariables.Obsch == 2)
                            {
                                if (cbFreqOrx2.Checked == true)
                                {
                                    for (int i = 0; i < obsRxData2.Length; ++i)
                                    {
                                        rx2dataplot[i] = ((double)obsRxData2[i] / 32768.0);
                                    }
                                }
                                
                            }
                            else if (taliseVariables.Obsch == 3)
                            {
                                if (cbFreqOrx1.Checked == true)
                                {
                                    for (int i = 0; i < obsRxData.Length; ++i)
                                    {
                                        rx1dataplot[i] = ((double)obsRxData[i] / 32768.0);
                                    }
                                }
                                if (cbFreqOrx2.Checked == true)
                                {
                                    for (int i = 0; i < obsRxData2.Length; ++i)
                                    {
                                        rx2dataplot[i] = ((double)obsRxData2[i] / 32768.0);
                                    }
                                }
                              
                            }
                            // Data paths are switched off after every capture and enabled again at
                            // the top of the next pass.
                            apiCalls.API_EnableRxDataPaths(RxDataPath.Disable);
                            // Drawing runs on the worker while it still holds Api.rxOrxLock, so
                            // the redraw counts as part of the locked pass.
                            RxDataGraphUpdateView();

                        }
                        catch (ThreadAbortException ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                            Console.WriteLine("Exception message: {0}", ex.Message);
                            // ResetAbort cancels the abort raised by StopThread, so the exception
                            // is not raised again when this catch block ends.
                            Thread.ResetAbort();
                        }
                        catch (Exception ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                        }
                        sw.Stop();                               
                    }
                }// lock
            }

            // Runs once the loop exits. Clearing mWorkerThread lets the next Play start a new
            // worker and makes ThreadRunningStatus report that none is running.
            fftAnalysisObsRx1.Stop();
            fftAnalysisObsRx2.Stop();
            mWorkerThread = null;
            bObsThreadNotRunning = true;
        }

        //Start the thread = used on play button and vice versa
        private bool Start()
{
            // Writes the type name to the trace listeners, then creates and starts one worker
            // thread running ThreadProc.
            Trace.TraceInformation(this.GetType().Name);
        bool retVal = false;
            try
            {
                mStopThread = false;
                // A new delegate and a new thread are created on every Start; an earlier thread
                // object is never reused.
                mThreadDelegate = new ThreadStart(() => ThreadProc());
                mWorkerThread = new Thread(mThreadDelegate);
                // A background thread does not keep the process alive at exit.
                mWorkerThread.IsBackground = true;
                mWorkerThread.Priority = ThreadPriority.Highest;
                mWorkerThread.Start();//Start the thread
                retVal = true;
            }
            catch (ThreadAbortException ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                Console.WriteLine("Exception message: {0}", ex.Message);
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            // On failure the page is left as if no worker had been started.
            if (retVal == false)
                {
                // Signalling shutdown here means a later worker's ResumePlotting and Reset
                // sequence starts from a known state.
                StopSignalPlotting();
                mWorkerThread = null;
                mStopThread = true;
                    return false;
                }
            return true;
        }


        /// <summary>
        /// Sets the current tab name and plot state from the selected tab.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserCntlRxDataPlotChosen(object sender, EventArgs e)
        {
            // The DPD tab keeps the ObsDataPlot name, so the redraw helpers still paint. Any other
            // tab stops the state, and repainting is skipped.
            if (string.Equals(tabCntlObsDataPlot.TabPages[tabCntlObsDataPlot.SelectedIndex].Text, "ObsDataPlot"))
            {
                // The ObsDataPlot tab re-enters PLAY whenever the control becomes visible or is
                // clicked.
                mCurrentTabName = "ObsDataPlot";
                mState = STATE.PLAY;
            }
            else if (string.Equals(tabCntlObsDataPlot.TabPages[tabCntlObsDataPlot.SelectedIndex].Text, "DPD"))
            {
                mCurrentTabName = "ObsDataPlot";
                mState = STATE.PLAY;
            }
            else
            {
                mCurrentTabName = null;
                mState = STATE.STOP; 
            }
        }

        private void cbIplot_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void cbQplot_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        #endregion

        /// <summary>
        /// The splitter and resize handlers clear the ORx1 spectrum points and invalidate both
        /// graphs, so they repaint at the new size. The next capture refills the points.
        /// </summary>
        private void RxsplitResults_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, the plot side keeps at least half the width. SplitterMoved sets it
            // back to panelMinimumSize.
            RxsplitResults.Panel2MinSize = RxsplitResults.Width / 2;
            if (pListRx != null )
            {
                // Only the ORx1 spectrum points are cleared; the next capture refills them.
                pListRx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();

            }
         
            
        }

        private void RxsplitPlot_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, each plot keeps at least a quarter of the height.
            RxsplitPlot.Panel1MinSize = RxsplitPlot.Height / 4;
            RxsplitPlot.Panel2MinSize = RxsplitPlot.Height / 4;
            if (pListRx != null)
            {
                pListRx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }

        /// <summary>
        /// Ends a drag on the results splitter by restoring the normal panel minimum.
        /// </summary>
        private void RxsplitResults_SplitterMoved(object sender, SplitterEventArgs e)
        {
            RxsplitResults.Panel2MinSize = panelMinimumSize;
            if (pListRx != null)
            {
                pListRx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }

        /// <summary>
        /// Ends a drag on the plot splitter by restoring both panel minimums.
        /// </summary>
        private void RxsplitPlot_SplitterMoved(object sender, SplitterEventArgs e)
        {
            RxsplitPlot.Panel1MinSize = panelMinimumSize;
            RxsplitPlot.Panel2MinSize = panelMinimumSize;

            if (pListRx != null)
            {
                pListRx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }

        /// <summary>
        /// Applies the same clearing as the splitter handlers on every resize of the plot splitter.
        /// </summary>
        private void RxsplitPlot_Resize(object sender, EventArgs e)
        {
            if (pListRx != null)
            {
                pListRx.Clear();
                zedGraphfreq.SuspendLayout();
                zedGraphfreq.Invalidate();
                zedGraphTime.SuspendLayout();
                zedGraphTime.Invalidate();
            }
        }

        private void dgvObsResults_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            
       }

        private void NewSampleTime()
        {
         }

        #region "CAD - dgvObsRxRF"

        private void dgvObsResults_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvObsResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            
        }
        #endregion

        private void CellChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Performs no teardown itself; the worker sees the flag on its next pass and calls
        /// stopPlotting.
        /// </summary>
        private void toolStripStop_MouseUp(object sender, MouseEventArgs e)
        {
            bstopPlotting = true;
        }

        /// <summary>
        /// Also called from the worker thread (ThreadProc), so control-state changes go through
        /// Invoke.
        /// </summary>
        private void stopPlotting()
        {
            lock (obsRxLock)
            {
                // Set first, so the pause and resume paths stop touching the gate during teardown.
                mStopThread = true;
                try
                {
                    zedGraphfreq.Invalidate();
                    zedGraphTime.Invalidate();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                try
                {
                    // The zoom flags are set directly and the buttons through Invoke. Invoke
                    // blocks until the UI thread has run each delegate.
                    this.zedGraphTime.IsEnableZoom = true;
                    this.zedGraphfreq.IsEnableZoom = true;
                    this.Invoke(new MethodInvoker(delegate
                    {
                        toolStripStop.Enabled = false;
                    }));
                    this.Invoke(new MethodInvoker(delegate
                    {
                        toolStripPlay.Enabled = true;
                    }));
                    this.Invoke(new MethodInvoker(delegate
                    {
                        SaveOrxData.Enabled = false;
                    }));


                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }

                try
                {
                    RxOrxChannel rxChannel = 0;
                    TxChannel txChannel = 0;
                    // Data paths go off before the power-down call, the same order Play uses
                    // before reconfiguring.
                    apiCalls.API_EnableRxDataPaths(0);
                    apiCalls.API_GetEnableRxTx(ref rxChannel, ref txChannel);
                    // Passes 0 as the Rx/ORx channel and keeps the Tx channels read back just
                    // before.
                    apiCalls.API_PowerUpRxTx(0, txChannel);
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }

                mState = STATE.STOP;

                // StopSignalPlotting runs unless both save flags are set.
                if (!bRxTxViewInterfaceSaveOptionRx1 || !bRxTxViewInterfaceSaveOptionRx2)
                    StopSignalPlotting();
            }

        }

        #region "The Edit experiment"

        private void dgvObsResults_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }

        

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        #endregion //The Edit experiment


        /// <summary>
        /// Disposes only the designer's component container and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region | Designer generated code |

        /// <summary>
        /// Container for the non-visual designer components, the image list and the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataObsPages));
            this.tabPageObsData = new System.Windows.Forms.TabPage();
            this.RxsplitResults = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.statistics2 = new Analysis.Statistics();
            this.dataObsResults1 = new Telritix.Views.DataObsResults();
            this.statistics1 = new Analysis.Statistics();
            this.RxsplitPlot = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelRxFreq = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbFreqOrx2 = new System.Windows.Forms.CheckBox();
            this.cbFreqOrx1 = new System.Windows.Forms.CheckBox();
            this.zedGraphfreq = new ZedGraph.ZedGraphControl();
            this.tableLayoutPanelRxTime = new System.Windows.Forms.TableLayoutPanel();
            this.zedGraphTime = new ZedGraph.ZedGraphControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbOrx2 = new System.Windows.Forms.CheckBox();
            this.cbOrx1 = new System.Windows.Forms.CheckBox();
            this.lbMarker1 = new System.Windows.Forms.Label();
            this.lbMarker2 = new System.Windows.Forms.Label();
            this.nudMk2 = new System.Windows.Forms.NumericUpDown();
            this.nudMk1 = new System.Windows.Forms.NumericUpDown();
            this.cbQplot = new System.Windows.Forms.CheckBox();
            this.cbIplot = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveOrxData = new System.Windows.Forms.ToolStripButton();
            this.obsRxStats = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabCntlObsDataPlot = new System.Windows.Forms.TabControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabPageObsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).BeginInit();
            this.RxsplitResults.Panel1.SuspendLayout();
            this.RxsplitResults.Panel2.SuspendLayout();
            this.RxsplitResults.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitPlot)).BeginInit();
            this.RxsplitPlot.Panel1.SuspendLayout();
            this.RxsplitPlot.Panel2.SuspendLayout();
            this.RxsplitPlot.SuspendLayout();
            this.tableLayoutPanelRxFreq.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelRxTime.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMk2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMk1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabCntlObsDataPlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageObsData
            // 
            this.tabPageObsData.AutoScroll = true;
            this.tabPageObsData.BackColor = System.Drawing.Color.White;
            this.tabPageObsData.Controls.Add(this.RxsplitResults);
            this.tabPageObsData.Controls.Add(this.toolStrip1);
            this.tabPageObsData.Controls.Add(this.statusStrip1);
            this.tabPageObsData.Location = new System.Drawing.Point(4, 22);
            this.tabPageObsData.Margin = new System.Windows.Forms.Padding(5);
            this.tabPageObsData.Name = "tabPageObsData";
            this.tabPageObsData.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageObsData.Size = new System.Drawing.Size(973, 804);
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
            this.RxsplitResults.Panel1.AutoScroll = true;
            this.RxsplitResults.Panel1.Controls.Add(this.groupBox1);
            this.RxsplitResults.Panel1MinSize = 178;
            // 
            // RxsplitResults.Panel2
            // 
            this.RxsplitResults.Panel2.Controls.Add(this.RxsplitPlot);
            this.RxsplitResults.Size = new System.Drawing.Size(963, 747);
            this.RxsplitResults.SplitterDistance = 195;
            this.RxsplitResults.TabIndex = 200;
            this.RxsplitResults.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.RxsplitResults_SplitterMoving);
            this.RxsplitResults.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.RxsplitResults_SplitterMoved);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.statistics2);
            this.groupBox1.Controls.Add(this.dataObsResults1);
            this.groupBox1.Controls.Add(this.statistics1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 540);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // statistics2
            // 
            this.statistics2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statistics2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statistics2.Location = new System.Drawing.Point(4, 381);
            this.statistics2.Margin = new System.Windows.Forms.Padding(5);
            this.statistics2.Name = "statistics2";
            this.statistics2.Size = new System.Drawing.Size(185, 138);
            this.statistics2.TabIndex = 197;
            this.statistics2.Visible = false;
            // 
            // dataObsResults1
            // 
            this.dataObsResults1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataObsResults1.AutoSize = true;
            this.dataObsResults1.Fs_Mhz_value = 1000D;
            this.dataObsResults1.FsMhz_enable = false;
            this.dataObsResults1.GAIN_enable = true;
            this.dataObsResults1.localObsRxLock = null;
            this.dataObsResults1.Location = new System.Drawing.Point(4, 16);
            this.dataObsResults1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.dataObsResults1.Name = "dataObsResults1";
            this.dataObsResults1.NoSmpls_enable = true;
            this.dataObsResults1.NpValue = 0;
            this.dataObsResults1.NumSmpls_value = 1D;
            this.dataObsResults1.Obs1Gain_value = 255;
            this.dataObsResults1.Obs2Gain_value = 255;
            this.dataObsResults1.ObsChnl_enable = true;
            this.dataObsResults1.ObsChnl_value = "-";
            this.dataObsResults1.obsTrigger = "IMMEDIATE";
            this.dataObsResults1.ORX2GAIN_enable = true;
            this.dataObsResults1.RFLO_enable = true;
            this.dataObsResults1.RFLOHz_value = 0D;
            this.dataObsResults1.RFLOMhz_value = 0D;
            this.dataObsResults1.sampCount = 0;
            this.dataObsResults1.Size = new System.Drawing.Size(186, 218);
            this.dataObsResults1.TabIndex = 196;
            this.dataObsResults1.TrkCalsOrx1QEC_enable = false;
            this.dataObsResults1.TrkCalsOrx1QEC_value = false;
            this.dataObsResults1.TrkCalsOrx2QEC_enable = false;
            this.dataObsResults1.TrkCalsOrx2QEC_value = false;
            this.dataObsResults1.UcTrackingCals = null;
            // 
            // statistics1
            // 
            this.statistics1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statistics1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statistics1.Location = new System.Drawing.Point(4, 238);
            this.statistics1.Margin = new System.Windows.Forms.Padding(5);
            this.statistics1.Name = "statistics1";
            this.statistics1.Size = new System.Drawing.Size(185, 138);
            this.statistics1.TabIndex = 195;
            this.statistics1.Visible = false;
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
            this.RxsplitPlot.Size = new System.Drawing.Size(764, 747);
            this.RxsplitPlot.SplitterDistance = 365;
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
            this.tableLayoutPanelRxFreq.Size = new System.Drawing.Size(760, 361);
            this.tableLayoutPanelRxFreq.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbFreqOrx2);
            this.groupBox2.Controls.Add(this.cbFreqOrx1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(760, 29);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // cbFreqOrx2
            // 
            this.cbFreqOrx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqOrx2.AutoSize = true;
            this.cbFreqOrx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqOrx2.Location = new System.Drawing.Point(683, 9);
            this.cbFreqOrx2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqOrx2.Name = "cbFreqOrx2";
            this.cbFreqOrx2.Size = new System.Drawing.Size(64, 17);
            this.cbFreqOrx2.TabIndex = 8;
            this.cbFreqOrx2.Text = "ObsRx2";
            this.cbFreqOrx2.UseVisualStyleBackColor = true;
            // 
            // cbFreqOrx1
            // 
            this.cbFreqOrx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqOrx1.AutoSize = true;
            this.cbFreqOrx1.Checked = true;
            this.cbFreqOrx1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFreqOrx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqOrx1.Location = new System.Drawing.Point(619, 9);
            this.cbFreqOrx1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqOrx1.Name = "cbFreqOrx1";
            this.cbFreqOrx1.Size = new System.Drawing.Size(64, 17);
            this.cbFreqOrx1.TabIndex = 7;
            this.cbFreqOrx1.Text = "ObsRx1";
            this.cbFreqOrx1.UseVisualStyleBackColor = true;
            // 
            // zedGraphfreq
            // 
            this.zedGraphfreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphfreq.IsZoomOnMouseCenter = true;
            this.zedGraphfreq.Location = new System.Drawing.Point(4, 33);
            this.zedGraphfreq.Margin = new System.Windows.Forms.Padding(4);
            this.zedGraphfreq.Name = "zedGraphfreq";
            this.zedGraphfreq.ScrollGrace = 0D;
            this.zedGraphfreq.ScrollMaxX = 0D;
            this.zedGraphfreq.ScrollMaxY = 0D;
            this.zedGraphfreq.ScrollMaxY2 = 0D;
            this.zedGraphfreq.ScrollMinX = 0D;
            this.zedGraphfreq.ScrollMinY = 0D;
            this.zedGraphfreq.ScrollMinY2 = 0D;
            this.zedGraphfreq.Size = new System.Drawing.Size(752, 324);
            this.zedGraphfreq.TabIndex = 869;
            this.zedGraphfreq.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZedGraphFreqZoomEvent);
            this.zedGraphfreq.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.ZedGraphfreqPointValueEvent);
            this.zedGraphfreq.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTimeMouseDownEvent);
            this.zedGraphfreq.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphfreqXAxisClick);
            this.zedGraphfreq.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphfreqYAxisClick);
            this.zedGraphfreq.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTimeMouseUpEvent);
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
            this.tableLayoutPanelRxTime.Size = new System.Drawing.Size(760, 374);
            this.tableLayoutPanelRxTime.TabIndex = 0;
            // 
            // zedGraphTime
            // 
            this.zedGraphTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphTime.Location = new System.Drawing.Point(4, 33);
            this.zedGraphTime.Margin = new System.Windows.Forms.Padding(4);
            this.zedGraphTime.Name = "zedGraphTime";
            this.zedGraphTime.ScrollGrace = 0D;
            this.zedGraphTime.ScrollMaxX = 0D;
            this.zedGraphTime.ScrollMaxY = 0D;
            this.zedGraphTime.ScrollMaxY2 = 0D;
            this.zedGraphTime.ScrollMinX = 0D;
            this.zedGraphTime.ScrollMinY = 0D;
            this.zedGraphTime.ScrollMinY2 = 0D;
            this.zedGraphTime.Size = new System.Drawing.Size(752, 337);
            this.zedGraphTime.TabIndex = 195;
            this.zedGraphTime.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZedGraphTimeZoomEvent);
            this.zedGraphTime.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.ZedGraphTimePointValueEvent);
            this.zedGraphTime.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTimeMouseDownEvent);
            this.zedGraphTime.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTimeXAxisClick);
            this.zedGraphTime.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTimeYAxisClick);
            this.zedGraphTime.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTimeMouseUpEvent);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbOrx2);
            this.groupBox3.Controls.Add(this.cbOrx1);
            this.groupBox3.Controls.Add(this.lbMarker1);
            this.groupBox3.Controls.Add(this.lbMarker2);
            this.groupBox3.Controls.Add(this.nudMk2);
            this.groupBox3.Controls.Add(this.nudMk1);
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
            // cbOrx2
            // 
            this.cbOrx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOrx2.AutoSize = true;
            this.cbOrx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbOrx2.Location = new System.Drawing.Point(619, 9);
            this.cbOrx2.Name = "cbOrx2";
            this.cbOrx2.Size = new System.Drawing.Size(48, 17);
            this.cbOrx2.TabIndex = 23;
            this.cbOrx2.Text = "Orx2";
            this.cbOrx2.UseVisualStyleBackColor = true;
            // 
            // cbOrx1
            // 
            this.cbOrx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOrx1.AutoSize = true;
            this.cbOrx1.Checked = true;
            this.cbOrx1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOrx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbOrx1.Location = new System.Drawing.Point(566, 9);
            this.cbOrx1.Name = "cbOrx1";
            this.cbOrx1.Size = new System.Drawing.Size(48, 17);
            this.cbOrx1.TabIndex = 22;
            this.cbOrx1.Text = "Orx1";
            this.cbOrx1.UseVisualStyleBackColor = true;
            // 
            // lbMarker1
            // 
            this.lbMarker1.AutoSize = true;
            this.lbMarker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbMarker1.Location = new System.Drawing.Point(4, 10);
            this.lbMarker1.Name = "lbMarker1";
            this.lbMarker1.Size = new System.Drawing.Size(207, 13);
            this.lbMarker1.TabIndex = 21;
            this.lbMarker1.Text = "FFT Sliding Window Start Time (us)";
            // 
            // lbMarker2
            // 
            this.lbMarker2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMarker2.AutoSize = true;
            this.lbMarker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbMarker2.Location = new System.Drawing.Point(277, 10);
            this.lbMarker2.Name = "lbMarker2";
            this.lbMarker2.Size = new System.Drawing.Size(202, 13);
            this.lbMarker2.TabIndex = 20;
            this.lbMarker2.Text = "FFT Sliding Window End Time (us)";
            // 
            // nudMk2
            // 
            this.nudMk2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudMk2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nudMk2.Location = new System.Drawing.Point(503, 8);
            this.nudMk2.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.nudMk2.Name = "nudMk2";
            this.nudMk2.Size = new System.Drawing.Size(50, 20);
            this.nudMk2.TabIndex = 19;
            // 
            // nudMk1
            // 
            this.nudMk1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nudMk1.Location = new System.Drawing.Point(234, 8);
            this.nudMk1.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.nudMk1.Name = "nudMk1";
            this.nudMk1.Size = new System.Drawing.Size(50, 20);
            this.nudMk1.TabIndex = 18;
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
            this.cbQplot.Size = new System.Drawing.Size(34, 17);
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
            this.cbIplot.Location = new System.Drawing.Point(673, 9);
            this.cbIplot.Name = "cbIplot";
            this.cbIplot.Size = new System.Drawing.Size(29, 17);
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
            this.SaveOrxData,
            this.obsRxStats});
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
            // SaveOrxData
            // 
            this.SaveOrxData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveOrxData.Image = ((System.Drawing.Image)(resources.GetObject("SaveOrxData.Image")));
            this.SaveOrxData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveOrxData.Name = "SaveOrxData";
            this.SaveOrxData.Size = new System.Drawing.Size(23, 22);
            this.SaveOrxData.Text = "Save Data";
            this.SaveOrxData.Click += new System.EventHandler(this.SaveButton);
            // 
            // obsRxStats
            // 
            this.obsRxStats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.obsRxStats.Image = global::Telritix.DataObsPage.Properties.Resources.Stats;
            this.obsRxStats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.obsRxStats.Name = "obsRxStats";
            this.obsRxStats.Size = new System.Drawing.Size(23, 22);
            this.obsRxStats.Text = "Statistics";
            this.obsRxStats.Click += new System.EventHandler(this.StartAnalysis);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(5, 777);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(963, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 211;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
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
            this.timer1.Tick += new System.EventHandler(this.Timer1Tick);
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
            this.RxsplitResults.Panel1.PerformLayout();
            this.RxsplitResults.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).EndInit();
            this.RxsplitResults.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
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
            ((System.ComponentModel.ISupportInitialize)(this.nudMk2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMk1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabCntlObsDataPlot.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabPage tabPageObsData;
        /// <summary>
        /// Public, and passed to GraphMarker in CreateView together with the two window-time boxes.
        /// </summary>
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
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        /// <summary>
        /// Interval of 1000 ms. Its tick handler only stops it again.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.SplitContainer RxsplitResults;
        private System.Windows.Forms.SplitContainer RxsplitPlot;
        /// <summary>
        /// Public spectrum graph. Its mouse-down and mouse-up events share the time graph's
        /// handlers.
        /// </summary>
        public ZedGraph.ZedGraphControl zedGraphfreq;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRxFreq;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRxTime;
        private System.Windows.Forms.ToolStripButton obsRxStats;
        private System.Windows.Forms.ToolStripButton SaveOrxData;
        /// <summary>
        /// Window end time in µs. The designer caps it at 20000, and SetGraphProperties later caps
        /// it at the capture length.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudMk2;
        private System.Windows.Forms.Label lbMarker1;
        private System.Windows.Forms.Label lbMarker2;
        /// <summary>
        /// Window start time in µs, capped the same way as nudMk2. SlidingFFTWindow reads both
        /// boxes.
        /// </summary>
        public System.Windows.Forms.NumericUpDown nudMk1;
        private Analysis.Statistics statistics1;
        /// <summary>
        /// Public settings panel. Play and the worker read the channel selection, gains, trigger
        /// and sample count from it.
        /// </summary>
        public DataObsResults dataObsResults1;
        private Analysis.Statistics statistics2;
        /// <summary>
        /// Spectrum checkboxes. They choose which capture data paths are enabled and which spectrum
        /// curves are recomputed on each pass.
        /// </summary>
        private System.Windows.Forms.CheckBox cbFreqOrx1;
        private System.Windows.Forms.CheckBox cbFreqOrx2;
        /// <summary>
        /// Time checkboxes. They choose which time curves are drawn and which channels a save
        /// writes.
        /// </summary>
        private System.Windows.Forms.CheckBox cbOrx1;
        private System.Windows.Forms.CheckBox cbOrx2;

        #endregion


        private enum OrxTableColumns
        {
            HeaderColumn = 0,
            UserColumn = 1
        };
        private enum OrxTableRows
        {
            ORxChannel = 0,
            Frequency = 1,
            ORx_Trigger = 2,
            NumSamples = 3,
            ORx_Gain = 4,
            RFLO = 5,
        };

        #region "Data Graph Update View"
        /// <summary>
        /// Rebuilds both panes. Curve order is relied on by index elsewhere: spectrum curve 0 is
        /// ORx1 and curve 1 is ORx2; time curves 0/1 are ORx1 I/Q and 2/3 are ORx2 I/Q. This is
        /// called from both the UI thread and the worker, hence the Invoke for the marker controls.
        /// </summary>
        private void SetGraphProperties()
        {
            // Read from sampCount before the clamp below. After the clamp it therefore still holds
            // the old count, which drives the zoom rescale.
            int prevSampCount = 0;

            zedGraphfreq.GraphPane.CurveList.Clear();
            xyPane = zedGraphfreq.GraphPane;
            xyPane.Title.Text = "Spectrum";
            xyPane.Title.FontSpec.Size = graphScaleFont;
            xyPane.XAxis.Title.Text = "Frequency (MHz)";
            xyPane.XAxis.Title.IsOmitMag = true;
            xyPane.XAxis.Title.FontSpec.Size = graphScaleFont;
            xyPane.YAxis.Title.FontSpec.Size = graphScaleFont;

            xyPane.XAxis.Title.FontSpec.FontColor = Color.Black;
            xyPane.YAxis.Title.FontSpec.FontColor = Color.Black;
            xyPane.Title.FontSpec.FontColor = Color.Black;
            xyPane.XAxis.Scale.FontSpec.Size = graphScaleFont;
            xyPane.YAxis.Scale.FontSpec.Size = graphScaleFont;
            xyPane.IsFontsScaled = false;
            xyPane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            xyPane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            xyPane.YAxis.Title.Text = "Magnitude (dBFS)";

            // The plot point limit follows the page's sample count.
            zedGraphTxPlotMaxCount = dataObsResults1.sampCount;

            // Curves are added with null point lists, so ZedGraph gives each one an empty editable
            // list. The update methods later cast that list to IPointListEdit.
            xyLine = xyPane.AddCurve(string.Empty, null, System.Drawing.Color.Blue, SymbolType.None);
            
            xy1Line = xyPane.AddCurve(string.Empty, null, System.Drawing.Color.Red, SymbolType.None);

            // make the symbols open (unfilled)
            xyLine.Symbol.Fill = new Fill(Color.White);
            xyLine.Symbol.Size = 9;

            xy1Line.Symbol.Fill = new Fill(Color.White);
            xy1Line.Symbol.Size = 9;

            xyPane.YAxisList[0].MajorTic.IsOpposite = false;
            xyPane.YAxisList[0].MinorTic.IsOpposite = false;
            xyPane.XAxis.MajorTic.IsOpposite = false;
            xyPane.XAxis.MinorTic.IsOpposite = false;

            xyPane.XAxis.MinorTic.IsAllTics = false;
            xyPane.XAxis.MajorTic.IsAllTics = false;
            xyPane.YAxisList[0].MajorTic.IsAllTics = false;
            xyPane.YAxisList[0].MinorTic.IsAllTics = false;
            
            xyPane.XAxis.MajorGrid.IsVisible = true;
            xyPane.YAxis.MajorGrid.IsVisible = true;

            xyPane.XAxis.MinorGrid.IsVisible = true;

            // An active zoom keeps its spectrum range. Only an unzoomed pane gets the saved dBFS
            // limits and ±fs/2.
            if (xyPane.ZoomStack.IsEmpty)
            {

                xyPane.YAxis.Scale.Max = (double)dbFsMax;
                xyPane.YAxis.Scale.Min = (double)dbFsMin;

                // Unless zoomed, the frequency axis spans ±fs/2, e.g. fs = 245.76 MHz gives
                // -122.88..122.88.
                freqMax = (decimal)(this.TaliseVariables.ObsSamplingRate / 2);
                freqMin = (decimal)(-(this.TaliseVariables.ObsSamplingRate / 2));

                xyPane.XAxis.Scale.Min = (double)freqMin;
                xyPane.XAxis.Scale.Max = (double)freqMax;
            }

            // FreqGraphRedraw invalidates only on the ObsDataPlot tab, whereas the AxisChange and
            // Invalidate below always run.
            FreqGraphRedraw();
            zedGraphfreq.AxisChange();
            zedGraphfreq.Invalidate();

            zedGraphTime.GraphPane.CurveList.Clear();
            timePane = zedGraphTime.GraphPane;
            timePane.Title.Text = "Time Domain";
            timePane.Title.FontSpec.Size = graphScaleFont;


            timePane.XAxis.Title.Text = "Time (usec)";
            timePane.XAxis.Title.FontSpec.Size = graphScaleFont;
            timePane.YAxis.Title.FontSpec.Size = graphScaleFont;
            timePane.XAxis.Title.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Title.FontSpec.FontColor = Color.Black;
            timePane.Title.FontSpec.FontColor = Color.Black;


            timePane.XAxis.Scale.FontSpec.Size = graphScaleFont;
            timePane.YAxis.Scale.FontSpec.Size = graphScaleFont;
            timePane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Title.Text = "ADC Code";
            timePane.IsFontsScaled = false;

            timeLine_I = timePane.AddCurve(string.Empty, null, System.Drawing.Color.Blue, SymbolType.None);
            timeLine_Q = timePane.AddCurve(string.Empty, null, System.Drawing.Color.Red, SymbolType.None);
            timeLine1_I = timePane.AddCurve(string.Empty, null, System.Drawing.Color.Green, SymbolType.None);
            timeLine1_Q = timePane.AddCurve(string.Empty, null, System.Drawing.Color.MediumPurple, SymbolType.None);

            timeLine_I.Symbol.Fill = new Fill(Color.White, Color.White, 45F);
            timeLine_I.Symbol.Size = 9;

            timeLine_I.Symbol.FirstSymbolScaleFactor = .5F;

            timePane.YAxisList[0].MajorTic.IsOpposite = false;
            timePane.YAxisList[0].MinorTic.IsOpposite = false;
            timePane.XAxis.MajorTic.IsOpposite = false;
            timePane.XAxis.MinorTic.IsOpposite = false;
            timePane.XAxis.MinorTic.IsAllTics = false;
            timePane.XAxis.MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MinorTic.IsAllTics = false;

            timePane.XAxis.Title.IsOmitMag = true;
            // A magnitude of 0 keeps the time scale labels in plain µs, with no power-of-ten
            // factor.
            timePane.XAxis.Scale.Mag = 0;


            prevSampCount = dataObsResults1.sampCount;

            try
            {
                if (dataObsResults1.sampCount != prevSampCount)
                {
                    zedGraphTime.GraphPane.ZoomStack.Clear();
                }
                // Copied before the clamp below. ThreadProc applies the same clamp to its copy and
                // compares it with sampCount to detect a change.
                tempSampCount = dataObsResults1.sampCount;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                // Fallback when reading the count fails: ObsSamplingRate × 1000, e.g. 245.76 →
                // 245760, before the clamp below.
                dataObsResults1.sampCount = 1;
                dataObsResults1.sampCount = (int)(this.TaliseVariables.ObsSamplingRate * 1000) / dataObsResults1.sampCount;
                tempSampCount = dataObsResults1.sampCount;
            }

            this.Invoke(new MethodInvoker(delegate
            {
                // Marker limits are the capture length in µs, samples / fs (MHz), e.g. 8192 /
                // 245.76 ≈ 33.3 µs.
                nudMk1.Maximum = Convert.ToDecimal(dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate);
            }));

            this.Invoke(new MethodInvoker(delegate
            {
                nudMk2.Maximum = Convert.ToDecimal(dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate);
            }));
                

            // Sample count is held to 8192..55,000,000. The plot buffers below hold two words per
            // sample.
            if (dataObsResults1.sampCount > maxFileSaveSize)
                dataObsResults1.sampCount = maxFileSaveSize;
            if (dataObsResults1.sampCount < minFileSaveSize)
                dataObsResults1.sampCount = minFileSaveSize;


            rx1dataplot = new double[2 * dataObsResults1.sampCount];
            rx2dataplot = new double[2 * dataObsResults1.sampCount];

            wndData = new double[dataObsResults1.sampCount];

            // The variable named rectangular holds the Hamming window constant.
            var rectangular = WindowConstants.HammingWindow;
            wndData = Signal.GetWindowArray(dataObsResults1.sampCount, rectangular);

            if (timePane.ZoomStack.IsEmpty)
            {
                // When unzoomed, the time axis spans the whole capture, samples / fs µs. For
                // example, 16384 / 122.88 ≈ 133.3 µs.
                timePane.XAxis.Scale.Max = dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate;
                timePane.XAxis.Scale.Min = 0;
                timeMax = (decimal)timePane.XAxis.Scale.Max;
                timeMin = (decimal)timePane.XAxis.Scale.Min;

                timePane.YAxis.Scale.Max = (double)adcCodeMax;
                timePane.YAxis.Scale.Min = (double)adcCodeMin;
            }
            else
            {
                // When the pane is zoomed, the visible range scales by the ratio of new to old
                // count. For example, a 0..10 µs view where the clamp raised 4000 samples to 8192
                // becomes 0..20.48 µs.
                timePane.XAxis.Scale.Max = (timePane.XAxis.Scale.Max / prevSampCount) * dataObsResults1.sampCount;
                timePane.XAxis.Scale.Min = (timePane.XAxis.Scale.Min / prevSampCount) * dataObsResults1.sampCount;
            }

            // This redraw still respects the tab and drag checks in TimeGraphRedraw.
            TimeGraphRedraw();
        }


        /// <summary>
        /// Resets axes to their defaults only on panes that are not zoomed.
        /// </summary>
        private void RxView_XYAxisScalePropertiesUpdate()
        {
            if (xyPane.ZoomStack.IsEmpty)
            {
                xyPane.YAxis.Scale.Max = (double)dbFsMax;
                xyPane.YAxis.Scale.Min = (double)dbFsMin;

                // Computed in decimal here and in double in SetGraphProperties; both give ±fs/2.
                freqMax = (decimal)this.TaliseVariables.ObsSamplingRate / 2;
                freqMin = (decimal)(-this.TaliseVariables.ObsSamplingRate) / 2;

                xyPane.XAxis.Scale.Min = (double)freqMin;
                xyPane.XAxis.Scale.Max = (double)freqMax;
            }
            if (timePane.ZoomStack.IsEmpty)
            {
                timePane.YAxis.Scale.Max = (double)adcCodeMax;
                timePane.YAxis.Scale.Min = (double)adcCodeMin;

                timePane.XAxis.Scale.Max = dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate;
                timePane.XAxis.Scale.Min = 0;

                timeMax = (decimal)timePane.XAxis.Scale.Max;
                timeMin = (decimal)timePane.XAxis.Scale.Min;

                timePane.XAxis.Scale.Mag = 0;
            }

            FreqGraphRedraw();
            TimeGraphRedraw();
        }

        #endregion

        #region "Delegate calls to update ZedGraph"
        /// <summary>
        /// Repaints only while the current tab is ObsDataPlot and no drag is in progress on the
        /// spectrum.
        /// </summary>
        private void FreqGraphRedraw()
        {
            if (string.Equals(mCurrentTabName, "ObsDataPlot"))
            {
                if (!mZoomdragFreq)
                {
                    zedGraphfreq.Invalidate();
                }
            }
        }

        /// <summary>
        /// AxisChange recalculates the scales from the current points before the repaint. Any
        /// failure is logged and the repaint is skipped.
        /// </summary>
        private void TimeGraphRedraw()
        {
            if (string.Equals(mCurrentTabName, "ObsDataPlot"))
            {
                try
                {
                    if (!mZoomdragTime)
                    {
                        zedGraphTime.AxisChange();
                        // Checked again after AxisChange because this runs on the worker, and the
                        // mouse handlers on the UI thread can set the flag meanwhile.
                        if (!mZoomdragTime)
                        {
                            zedGraphTime.Invalidate();
                        }
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
        }

        /// <summary>
        /// Runs on the worker. With the spectrum box unchecked it clears curve 0; otherwise it runs
        /// the windowed FFT on obsRxData and rebuilds the ORx1 spectrum points.
        /// </summary>
        private void UpdateRx1GraphView()
        {
            if (cbFreqOrx1.Checked != true)
            {
                zedGraphfreq.GraphPane.CurveList[0].Clear();
                pListRx.Clear();
            }
            else
            {
                try
                {
                    // Local copy of the rate snapshot taken at Play, used for both the FFT and the
                    // frequency step.
                    double localsamplingFreq = obsRxSamplingFreq;

                    xyLine = zedGraphfreq.GraphPane.CurveList[0] as LineItem;
                    xyLine.Line.IsOptimizedDraw = true;

                    if (xyLine == null)
                        return; // Could not locate the curve.

                    pListRx = xyLine.Points as IPointListEdit;
                    // If this is null, it means the reference at curve.Points does not
                    // support IPointListEdit, so there is no way to modify it

                    if (cbFreqOrx1.Checked == true)
                    {
                        try
                        { 
                            // The FFT is skipped while the "Transmit Data" view reports its own
                            // FFT running, and this page raises its b_SignalFFT during its FFT for
                            // the same purpose. When skipped, the previous fftMagnitudedBFS is
                            // drawn again.
                            if (!((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data")).b_SignalFFT)
                            {
                                lock (mLock)
                                {
                                    b_SignalFFT = true;
                                    int[] tempArray;
                                    // The window is cut from the raw codes, not from the scaled
                                    // plot buffer.
                                    SlidingFFTWindow(localsamplingFreq, out tempArray,obsRxData);

                                    // An empty window, with its end at or before its start, skips
                                    // the FFT, and the previous magnitudes are plotted again.
                                    if (tempArray.Length != 0)
                                    {
                                        // the array taken from the sliding window is used to perform the fft
                                        fftMagnitudedBFS = RaldarenMath.ComplexfftAndScale(tempArray, localsamplingFreq, dataObsResults1.NpValue, true, out analysisDataRx1);
                                    }
                                    b_SignalFFT = false;
                                }
                            }
                        }
                        catch (ThreadAbortException ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                            Console.WriteLine("Exception message: {0}", ex.Message);
                            Thread.ResetAbort();
                        }
                        catch (Exception ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            // An FFT failure returns before the points are touched, so the last
                            // spectrum stays on screen.
                            return;
                        }
                        pListRx.Clear();
                        // Bins are plotted centred, with bin i at (i − N/2)·fs/N MHz. Example: N =
                        // 8192 and fs = 245.76 give a 0.03 MHz step, with bin 0 at -122.88 and bin
                        // 4096 at 0. The loop stops one short, so the last bin is not plotted.
                        double freqstep = localsamplingFreq / fftMagnitudedBFS.Length;
                        for (int i = 0; i < fftMagnitudedBFS.Length - 1; ++i)
                        {
                            pListRx.Add((i - fftMagnitudedBFS.Length / 2) * freqstep, fftMagnitudedBFS[i]);
                        }
                    }
                    else
                    {
                        pListRx.Clear();
                    }
                }
                catch (ThreadAbortException ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                    Console.WriteLine("Exception message: {0}", ex.Message);
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }

                // When ORx2 is also shown, its update does the repaint, so both curves appear
                // together.
                if (cbFreqOrx2.Checked != true)
                    FreqGraphRedraw();
            }
        }

        /// <summary>
        /// Same as the ORx1 version for curve 1 and obsRxData2, but without mLock, and it always
        /// ends with a spectrum repaint.
        /// </summary>
        private void UpdateRx2GraphView()
        {
            if (cbFreqOrx2.Checked != true)
            {
                zedGraphfreq.GraphPane.CurveList[1].Clear();
                pListRx2.Clear();
            }
            else
            {
                try
                {
                    double localsamplingFreq = obsRxSamplingFreq;

                    xy1Line = zedGraphfreq.GraphPane.CurveList[1] as LineItem;
                    xy1Line.Line.IsOptimizedDraw = true;
                     if (xy1Line == null)
                         return; // Could not locate the curve.

                     pListRx2 = xy1Line.Points as IPointListEdit;
                     // If this is null, it means the reference at curve.Points does not
                     // support IPointListEdit, so there is no way to modify it

                     if (cbFreqOrx2.Checked == true)
                     {
                         try
                         {
                            if (!((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data")).b_SignalFFT)
                            {
                                b_SignalFFT = true;
                                int[] tempArray;
                                // fftMagnitudedBFS is shared with ORx1, and each channel plots it
                                // right after its own FFT.
                                SlidingFFTWindow(localsamplingFreq, out tempArray,obsRxData2);

                                if (tempArray.Length != 0)
                                {
                                    fftMagnitudedBFS = RaldarenMath.ComplexfftAndScale(tempArray, localsamplingFreq, dataObsResults1.NpValue, true, out analysisDataRx2); 
                                }
                                b_SignalFFT = false;
                            }
                         }
                         catch (ThreadAbortException ex)
                         {
                             apiCalls.API_LogGUIException(ex);
                             Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                             Thread.ResetAbort();
                         }
                         catch (Exception ex)
                         {
                             apiCalls.API_LogGUIException(ex);
                             return;
                         }

                        pListRx2.Clear();
                        double freqstep = localsamplingFreq / fftMagnitudedBFS.Length;
                        for (int i = 0; i < fftMagnitudedBFS.Length - 1; ++i)
                        {
                            pListRx2.Add((i - fftMagnitudedBFS.Length / 2) * freqstep, fftMagnitudedBFS[i]);
                        }
                    }
                    else
                    {
                        pListRx2.Clear();
                    }

                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                FreqGraphRedraw();
            }
        }


        /// <summary>
        /// Cuts the FFT window out of an interleaved I/Q buffer, using the start and end times in
        /// µs from nudMk1 and nudMk2. A time in µs times 2·fs (fs in MHz) gives the interleaved
        /// index. For example, fs = 100 and a window of 0..10 µs give indices 0..2000, which is
        /// 1000 I/Q pairs.
        /// </summary>
        private void SlidingFFTWindow(double samplingFreq ,out int[] newArray, int[] arrayToCopy)
        {

            double maximumSamples = samplingFreq * 2;
            double ObsStart = 0;
            double ObsEnd = 0;

            // Convert.ToInt32 rounds the box value to whole µs before the scaling, so a value of
            // 2.6 µs is used as 3.
            ObsStart = maximumSamples  * Convert.ToInt32(nudMk1.Value);
            ObsEnd = maximumSamples * Convert.ToInt32(nudMk2.Value);

            //sample the even sample for I  sample.
            //sample the odd sample for Q  sample. 

            int from = Convert.ToInt32(ObsStart);
            int to = Convert.ToInt32(ObsEnd);
            int sampleSize = to - from;
            // If the end is at or before the start, the result is an empty array, and callers then
            // skip the FFT.
            if (sampleSize <= 0)
            {
                to = 0;
                from = 0;
                sampleSize = 0;
            }
            // Allocated zero-filled at the window size before any copying.
            newArray = new int[sampleSize];
            int elementIndex = 0;
            // If the source holds fewer values than the window, nothing is copied and the window
            // stays zero-filled at its full length.
            if (arrayToCopy.Length >= sampleSize)
            {
                for (int index = from; index < to; index++)
                {
                    newArray[elementIndex++] = arrayToCopy[index];
                }
            }
        }

        /// <summary>
        /// Rebuilds the ORx1 I/Q time curves 0 and 1 from the scaled buffer. Under 4096 words it
        /// plots every pair, at 4096 and above it thins them, and a zoomed pane redraws only its
        /// visible range.
        /// </summary>
        private void UpdateRx1TimeGraphView(double[] data1_temp)
        {
            if (cbOrx1.Checked)
            {
                timeLine_I = zedGraphTime.GraphPane.CurveList[0] as LineItem;
                timeLine_Q = zedGraphTime.GraphPane.CurveList[1] as LineItem;

                    if (timeLine_Q == null)
                        return; // Could not locate the curve.

                if (timeLine_I == null)
                    return;


                pListTimeRxI = timeLine_I.Points as IPointListEdit;
                pListTimeRxQ = timeLine_Q.Points as IPointListEdit;
                pListTimeRxI.Clear();
                pListTimeRxQ.Clear();
                timeXRx = 0;
                if (pListTimeRxI.Count >= zedGraphTxPlotMaxCount)
                    pListTimeRxI.Clear();
                if (pListTimeRxQ.Count >= zedGraphTxPlotMaxCount)
                    pListTimeRxQ.Clear();
                timeXRx = 0;

                // ts is half a sample period in µs, 1/(2·fs), which is the time step per
                // interleaved word.
                ts = (1 / this.TaliseVariables.ObsSamplingRate / 2);

                if (zedGraphTime.GraphPane.ZoomStack.IsEmpty)
                {
                    // Short buffers plot every pair, and from 4096 words on Zedgraphdraw thins
                    // them. A zoomed pane plots only the visible range.
                    if (data1_temp.Length < 4096)
                    {
                        if (cbIplot.Checked && cbQplot.Checked) 
                        {
                            for (int i = 0; i < data1_temp.Length; i += 2)
                            {
                                pListTimeRxI.Add(timeXRx * ts, data1_temp[i] * rxMaxDataValue);
                                pListTimeRxQ.Add(timeXRx++ * ts, data1_temp[i + 1] * rxMaxDataValue);

                            }
                        }
                        else if (cbIplot.Checked)
                        {
                            for (int i = 0; i < data1_temp.Length; i += 2)
                            {                             
                                pListTimeRxI.Add(timeXRx++ * ts, data1_temp[i] * rxMaxDataValue);                                
                            }
                        }
                        else if (cbQplot.Checked)
                        {
                            for (int i = 1; i <= data1_temp.Length; i += 2)
                            {
                                pListTimeRxQ.Add(timeXRx++ * ts, data1_temp[i] * rxMaxDataValue);
                            }
                        }
                    }
                    else
                    {
                        // timeXRx is 0 here, so the thinned curve starts at time 0.
                        Zedgraphdraw_RxCh1(data1_temp, timeXRx);                        
                    }
                }
                else
                {
                    ZoomEventRx1Common(zedGraphZoomEventSenderCommon, data1_temp);
                }
                // When ORx2 is shown, its update repaints the time graph.
                if (cbOrx2.Checked != true)
                {
                    TimeGraphRedraw();
                }
            }
            else
            {
                pListTimeRxI.Clear();
                pListTimeRxQ.Clear();
            }

            if (cbOrx2.Checked != true)
            {
                TimeGraphRedraw();
            }
        }

        /// <summary>
        /// Same as the ORx1 version for curves 2 and 3 and rx2dataplot, except that exceptions are
        /// caught and logged here.
        /// </summary>
        private void UpdateRx2TimeGraphView(double[] data2_temp)
        {

            try
            {
                if (cbOrx2.Checked)
                {
                    timeLine1_I = zedGraphTime.GraphPane.CurveList[2] as LineItem;
                    timeLine1_Q = zedGraphTime.GraphPane.CurveList[3] as LineItem;

                    if (timeLine1_Q == null)
                        return; // Could not locate the curve.

                    if (timeLine1_I == null)
                        return; // Could not locate the curve.

                    pListTimeRx2I = timeLine1_I.Points as IPointListEdit;
                    pListTimeRx2Q = timeLine1_Q.Points as IPointListEdit;
                    pListTimeRx2I.Clear();
                    pListTimeRx2Q.Clear();
                    timeXRx = 0;
                    if (pListTimeRx2I.Count >= zedGraphTxPlotMaxCount)
                        pListTimeRx2I.Clear();
                    if (pListTimeRx2Q.Count >= zedGraphTxPlotMaxCount)
                        pListTimeRx2Q.Clear();
                    timeXRx = 0;

                    ts = (1 / this.TaliseVariables.ObsSamplingRate / 2);

                    if (zedGraphTime.GraphPane.ZoomStack.IsEmpty)
                    {
                        if (data2_temp.Length < 4096)
                        {
                            if (cbIplot.Checked && cbQplot.Checked)
                            {
                                for (int i = 0; i < data2_temp.Length; i += 2)
                                {
                                    pListTimeRx2I.Add(timeXRx * ts, data2_temp[i] * rxMaxDataValue);
                                    pListTimeRx2Q.Add(timeXRx++ * ts, data2_temp[i + 1] * rxMaxDataValue);
                                }
                            }
                            else if (cbIplot.Checked)
                            {
                                for (int i = 0; i < data2_temp.Length; i += 2)
                                {
                                    pListTimeRx2I.Add(timeXRx++ * ts, data2_temp[i] * rxMaxDataValue);
                                }
                            }
                            else if (cbQplot.Checked)
                            {
                                for (int i = 1; i <= data2_temp.Length; i += 2)
                                {
                                    pListTimeRx2Q.Add(timeXRx++ * ts, data2_temp[i] * rxMaxDataValue);
                                }
                            }
                        }
                        else
                        {
                             Zedgraphdraw_RxCh2(data2_temp, timeXRx);                            
                        }
                    }
                    else
                    {
                        ZoomEventRx2Common(zedGraphZoomEventSenderCommon, data2_temp);
                    }

                    // mTimeGraphUpdate stays true in this class, so ORx2 always repaints here.
                    if (mTimeGraphUpdate) 
                    {
                        TimeGraphRedraw();
                    }
                }
                else
                {
                    pListTimeRx2I.Clear();
                    pListTimeRx2Q.Clear();
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine(ex.Message.ToString());
            }
            if (mTimeGraphUpdate)
            {
                TimeGraphRedraw();
            }
        }

        /// <summary>
        /// Sets the ORx1 time lists as the thinning targets and thins the whole buffer into about
        /// 4096 clusters.
        /// </summary>
        private void Zedgraphdraw_RxCh1(double[] buffer, double timeX)
        {
            double lines = 4096;
            // Example: 32768 interleaved values / 4096 lines give clusters of 8 words (4 I/Q
            // pairs), about 4096 clusters. This path is only taken from 4096 values up, so the
            // cluster is never 0.
            int sampleCluster = (int)(buffer.Length / lines);


            if (cbOrx1.Checked)
            {
                pListI = pListTimeRxI;
                pListQ = pListTimeRxQ;
            }

            Zedgraphdraw(buffer, timeX, sampleCluster);
        }

        private void Zedgraphdraw_RxCh2(double[] buffer, double timeX)
        {
            // ORx2 is thinned to 1500 lines, so 32768 values give clusters of 21 words. Callers
            // pass at least 4096 values, so the cluster is at least 2.
            double lines = 1500;
            int sampleCluster = (int)(buffer.Length / lines);

            if (cbOrx2.Checked)
            {
                pListI = pListTimeRx2I;
                pListQ = pListTimeRx2Q;
            }

            Zedgraphdraw(buffer, timeX, sampleCluster);
        }

        private void Zedgraphdraw(double[] buffer, double timeX, int window)
        {
            for (int count = 0; count < buffer.Length; count += window)
            {
                double min = Double.MaxValue;
                double max = Double.MinValue;
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    for (int i = 0; i < window - 1; i += 2)
                    {
                        int index = count + i;
                        if (index < buffer.Length)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    // X positions are the interleaved index times ts, so index i lands at i/(2·fs)
                    // µs.
                    pListI.Add(timeX * ts, min * rxMaxDataValue);
                    timeX += window;
                    pListI.Add(timeX * ts, max * rxMaxDataValue);
                    timeX -= window;
                    min = Double.MaxValue;
                    max = Double.MinValue;
                    for (int i = 1; i < window; i += 2)
                    {
                        int index = count + i;
                        if (index < buffer.Length)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(timeX * ts, min * rxMaxDataValue);
                    timeX += window;
                    pListQ.Add(timeX * ts, max * rxMaxDataValue);
                }
                else if (cbIplot.Checked)
                {
                    for (int i = 0; i < window - 1; i += 2)
                    {
                        int index = count + i;
                        if (index < buffer.Length)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListI.Add(timeX * ts, min * rxMaxDataValue);
                    timeX += window;
                    pListI.Add(timeX * ts, max * rxMaxDataValue);
                }
                else if (cbQplot.Checked)
                {
                    for (int i = 1; i < window; i += 2)
                    {
                        int index = count + i;
                        if (index < buffer.Length)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(timeX * ts, min * rxMaxDataValue);
                    timeX += window;
                    pListQ.Add(timeX * ts, max * rxMaxDataValue);
                }
            }
        }

        /// <summary>
        /// Called for a zoomed time pane. When the sender allows zoom and has a master pane, it
        /// clears the ORx1 time points and redraws only the visible range.
        /// </summary>
        private void ZoomEventRx1Common(ZedGraph.ZedGraphControl sender, double[] data1_temp)
        {
            double[] rx1dataplot = new double[1];

           

            if ((sender.IsEnableVZoom || sender.IsEnableHZoom) && sender.MasterPane != null)
            {
                if (pListTimeRxI != null && pListTimeRxQ != null)
                {
                    pListTimeRxI.Clear();
                    pListTimeRxQ.Clear();
                }
                if (cbOrx1.Checked)
                {
                    // This local rx1dataplot hides the field of the same name and only refers to
                    // the data passed in.
                    rx1dataplot = data1_temp;
                    pListTimeIzoom = pListTimeRxI;
                    pListTimeQzoom = pListTimeRxQ;
                    ZoomedRx1Data(sender, rx1dataplot);
                }
            }
        }

        private void ZoomEventRx2Common(ZedGraph.ZedGraphControl sender, double[] data1_temp)
        {
            double[] rx2dataplot = new double[1];

            if ((sender.IsEnableVZoom || sender.IsEnableHZoom) && sender.MasterPane != null)
            {
                if (pListTimeRx2I != null && pListTimeRx2Q != null)
                {
                    pListTimeRx2I.Clear();
                    pListTimeRx2Q.Clear();
                }
                if (cbOrx2.Checked)
                {
                    rx2dataplot = data1_temp;
                    pListTimeRx2Izoom = pListTimeRx2I;
                    pListTimeRx2Qzoom = pListTimeRx2Q;
                    ZoomedRx2Data(sender, rx2dataplot);
                }
            }
        }

        /// <summary>
        /// Turns the visible µs range into interleaved indexes, index = t × 2·fs, widened by one
        /// I/Q pair on each side. For example, fs = 100 MHz and 10..20 µs give from = 2000 − 2 =
        /// 1998 and to = 4000 + 2 = 4002.
        /// </summary>
        private void ZoomedRx1Data(ZedGraph.ZedGraphControl sender, double[] rxbuffer)
        {
            double visibleSamples = 0;
            double from = 0;
            double to = 0;


            tsec = (1 / (this.TaliseVariables.ObsSamplingRate* 2));

            from = (sender.GraphPane.XAxis.Scale.Min) * this.TaliseVariables.ObsSamplingRate * 2;
            if (from > 2)
                from -= 2;

            if ((int)from % 2 != 0)
                from++;

            to = (sender.GraphPane.XAxis.Scale.Max) * this.TaliseVariables.ObsSamplingRate * 2;
            if (to < rxbuffer.Length - 2) // 'rxbuffer' is double type -- its calculated from time domain
                to += 2;
            visibleSamples = to - from;

            // Below 4096 visible values every pair is plotted. From 4096 up, the range is thinned
            // into 2048 min/max clusters.
            if (visibleSamples < 4096)
            {
                pListTimeIzoom.Clear();
                pListTimeQzoom.Clear();

                if (cbIplot.Checked && cbQplot.Checked)
                {
                    if (pListTimeIzoom == null || pListTimeQzoom == null)
                        TimeGraphRedraw();
                    else
                    {
                        // from advances with i and gives the x position, so each point lands at
                        // its own time inside the zoom.
                        for (int i = (int)from; (i < to && i < rxbuffer.Length); i += 2, from += 2)
                        {
                            pListTimeIzoom.Add(from * tsec, rxbuffer[i] * rxMaxDataValue);
                            pListTimeQzoom.Add(from * tsec, rxbuffer[i + 1] * rxMaxDataValue);
                        }
                    }
                }
                else if (cbIplot.Checked)
                {
                    for (int i = (int)from; (i < to && i < rxbuffer.Length); i += 2, from += 2)
                    {
                                pListTimeIzoom.Add(from * tsec, rxbuffer[i] * rxMaxDataValue);
                    }
                }
                else if (cbQplot.Checked)
                {
                    for (int i = (int)from + 1; (i < to && i < rxbuffer.Length); i += 2, from += 2)
                    {
                                pListTimeQzoom.Add(from * tsec, rxbuffer[i] * rxMaxDataValue);
                  }
                }
            }
            else
            {
                // The end index is passed before the start index.
                Zedgraphdraw_TimeRx1(rxbuffer, to, from);
            }
        }

        /// <summary>
        /// Same index arithmetic as ZoomedRx1Data for the ORx2 lists. A failure in that arithmetic
        /// is logged and leaves visibleSamples at 0, so the short-range path runs.
        /// </summary>
        private void ZoomedRx2Data(ZedGraph.ZedGraphControl sender, double[] rxBuffer)
        {
            double visibleSamples = 0;
            double from = 0;
            double to = 0;

            try
            {
                tsec = (1 /( this.TaliseVariables.RxSamplingRate * 2));

                from = (sender.GraphPane.XAxis.Scale.Min) * this.TaliseVariables.RxSamplingRate * 2;
                if (from > 2)
                    from -= 2;
                if ((int)from % 2 != 0)
                    from++;
                to = (sender.GraphPane.XAxis.Scale.Max) * this.TaliseVariables.RxSamplingRate * 2;
                if (to < rxBuffer.Length - 2)  // 'rxbuffer' is double type -- its calculated from time domain
                    to += 2;
                visibleSamples = to - from;

            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }

            if (visibleSamples < 4096)
            {
                pListTimeRx2Izoom.Clear();
                pListTimeRx2Qzoom.Clear();

                if (cbIplot.Checked && cbQplot.Checked)
                {
                    if (pListTimeRx2Izoom == null || pListTimeRx2Qzoom == null)
                        TimeGraphRedraw();
                    else
                    {
                        for (int i = (int)from; (i < to && i < rxBuffer.Length); i += 2, from += 2)
                        {
                            pListTimeRx2Izoom.Add(from * tsec, rxBuffer[i] * rxMaxDataValue);
                            pListTimeRx2Qzoom.Add(from * tsec, rxBuffer[i + 1] * rxMaxDataValue);
                        }
                    }
                }
                else if (cbIplot.Checked)
                {
                    for (int i = (int)from; (i < to && i < rxBuffer.Length); i += 2, from += 2)
                    {
                                pListTimeRx2Izoom.Add(from * tsec, rxBuffer[i] * rxMaxDataValue);
                    }
                }
                else if (cbQplot.Checked)
                {
                    for (int i = (int)from + 1; (i < to && i < rxBuffer.Length); i += 2, from += 2)
                    {
                                pListTimeRx2Qzoom.Add(from * tsec, rxBuffer[i] * rxMaxDataValue);
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeRx2(rxBuffer, to, from);
            }
        }

        private void Zedgraphdraw_TimeRx1(double[] buffer, double bufferend, double bufferstart)
        {
            double lines = 2048;
            // Example: 20000 visible values / 2048 give clusters of 9 words. This path starts at
            // 4096 visible values, so the cluster is at least 2.
            int sampleCluster = (int)((bufferend - bufferstart) / lines);

            if (cbOrx1.Checked)
            {
                pListI = pListTimeRxI;
                pListQ = pListTimeRxQ;
            }
            try
            {
                ZedTimegraphdraw(buffer, bufferend, bufferstart, sampleCluster);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        /// <summary>
        /// Same as the ORx1 version with 2048 lines, but without its own try/catch; an exception
        /// reaches UpdateRx2TimeGraphView's handler.
        /// </summary>
        private void Zedgraphdraw_TimeRx2(double[] buffer, double bufferend, double bufferstart)
        {
            double lines = 2048;
            int sampleCluster = (int)((bufferend - bufferstart) / lines);


            if (cbOrx2.Checked)
            {
                pListI = pListTimeRx2I;
                pListQ = pListTimeRx2Q;
            }

            ZedTimegraphdraw(buffer, bufferend, bufferstart, sampleCluster);
        }

        /// <summary>
        /// Uses the same min/max thinning as Zedgraphdraw, but only over
        /// buffer[bufferstart..bufferend). It uses tsec as the time step, so the points fall on the
        /// zoomed axis.
        /// </summary>
        private void ZedTimegraphdraw(double[] buffer, double bufferend, double bufferstart, int window)
        {
            for (int count = (int)bufferstart; count < bufferend; count += window)
            {
                double min = Double.MaxValue;
                double max = Double.MinValue;

                if (cbIplot.Checked && cbQplot.Checked)
                {
                    for (int i = 0; i < window - 1; i += 2)
                    {
                        int index = count + i;
                        if (index < bufferend)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListI.Add(bufferstart * tsec, min * rxMaxDataValue);
                    // bufferstart serves as the x position and moves one window per cluster, in
                    // step with count.
                    bufferstart += window;
                    pListI.Add(bufferstart * tsec, max * rxMaxDataValue);
                    bufferstart -= window;
                    min = Double.MaxValue;
                    max = Double.MinValue;
                    for (int i = 1; i < window; i += 2)
                    {
                        int index = count + i;
                        if (index < bufferend)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }


                    pListQ.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart += window;
                    pListQ.Add(bufferstart * tsec, max * rxMaxDataValue);
                }
                else if (cbIplot.Checked)
                {
                    for (int i = 0; i < window - 1; i += 2)
                    {
                        int index = count + i;
                        if (index < bufferend)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListI.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart += window;
                    pListI.Add(bufferstart * tsec, max * rxMaxDataValue);
                }
                else if (cbQplot.Checked)
                {
                    for (int i = 1; i < window; i += 2)
                    {
                        int index = count + i;
                        if (index < bufferend)
                        {
                            double value = buffer[count + i];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart += window;
                    pListQ.Add(bufferstart * tsec, max * rxMaxDataValue);
                }
            }
        }
        #endregion

        #region Update view from threadProc
        /// <summary>
        /// With Obsch 3, ORx1 is updated before ORx2, and the ORx2 repaint shows both channels.
        /// </summary>
        private void RxDataGraphUpdateView()
        {
            // Obsch was set by Play from ObsChnl_value. Any value other than 1, 2 or 3 draws
            // nothing.
            if (taliseVariables.Obsch == 1)
            {
                Rx1DataGraphUpdateView();
            }
            else if (taliseVariables.Obsch == 2)
            {
                Rx2DataGraphUpdateView();
            }
            else if (taliseVariables.Obsch == 3)
            {
                Rx1DataGraphUpdateView();
                Rx2DataGraphUpdateView();
            }
        }

        /// <summary>
        /// Per-pass ORx1 handler on the worker. It writes a pending save, then in PLAY updates the
        /// spectrum and time graphs unless a drag is in progress, then refreshes statistics when
        /// they are due.
        /// </summary>
        private void Rx1DataGraphUpdateView()
        {
            if (cbOrx1.Checked)
            {
                // A save writes the header and exactly one capture, then clears its flag. The
                // using block disposes the writer, so every save needs a new file choice.
                if (bRxTxViewInterfaceSaveOptionRx1)
                {
                    if (rx1writer != null)
                    {
                        using (rx1writer)
                        {
                            // The save holds the raw codes from obsRxData, not the scaled plot
                            // buffer.
                            WriteIQDataFileOpen(rx1writer, rxFileSaveOpt, this.TaliseVariables.ObsSamplingRate);
                            WriteIQDataFile(rx1writer, rxFileSaveOpt, obsRxData);
                            bRxTxViewInterfaceSaveOptionRx1 = false;
                        }
                    }
                }
            }
            // Drawing happens only in PLAY. A drag in progress skips that graph's update for this
            // pass.
            if (mState == STATE.PLAY)
            {
                if (!mZoomdragFreq)
                    UpdateRx1GraphView();

                if (!mZoomdragTime)
                    UpdateRx1TimeGraphView(rx1dataplot);

                //calculate rx statistics on when fft is performed
                if (fftAnalysisObsRx1.ElapsedMilliseconds >= 100)
                {
                    // Statistics refresh at most once every 100 ms, using the latest FFT analysis.
                    fftAnalysisObsRx1.Reset();
                    Calc_StatisticsObsRx();
                    fftAnalysisObsRx1.Start();
                }
            }
        }

        /// <summary>
        /// Same sequence for ORx2 with rx2writer, obsRxData2 and the ORx2 statistics.
        /// </summary>
        private void Rx2DataGraphUpdateView()
        {
            if (cbOrx2.Checked)
            {
                if (bRxTxViewInterfaceSaveOptionRx2)
                {
                    if (rx2writer != null)
                    {
                        using (rx2writer)
                        {
                            WriteIQDataFileOpen(rx2writer, rxFileSaveOpt, this.TaliseVariables.ObsSamplingRate);
                            WriteIQDataFile(rx2writer, rxFileSaveOpt, obsRxData2);
                            bRxTxViewInterfaceSaveOptionRx2 = false;
                        }
                    }
                }
            }

            if (mState == STATE.PLAY)
            {
                if (!mZoomdragFreq)
                    UpdateRx2GraphView();
                if (!mZoomdragTime)
                    UpdateRx2TimeGraphView(rx2dataplot);

                //calculate rx statistics on when fft is performed and less
                //resource intensive
                if (fftAnalysisObsRx2.ElapsedMilliseconds >= 100)
                {
                    fftAnalysisObsRx2.Reset();
                    Calc_StatisticsObsRx2();
                    fftAnalysisObsRx2.Start();
                }
            }
        }

        #endregion

        #region "GraphEvent"
        /// <summary>
        /// Remembers the sender so the worker keeps drawing the zoomed range, and forbids negative
        /// time. A fully unzoomed axis is refitted to the capture length. The result is clamped to
        /// ±33000 codes and 0..100000 µs and stored for the axis dialogs.
        /// </summary>
        private void ZedGraphTimeZoomEvent(ZedGraph.ZedGraphControl sender, ZedGraph.ZoomState oldState, ZedGraph.ZoomState newState)
        {
            zedGraphZoomEventSenderCommon = sender;
            try
            {
                // Negative time is clamped before the redraw; the other limits are clamped after
                // it.
                if (sender.GraphPane.XAxis.Scale.Min < 0)
                    sender.GraphPane.XAxis.Scale.Min = 0;

                if (timePane.ZoomStack.IsEmpty || (timePane.XAxis.Scale.MinAuto && timePane.XAxis.Scale.MaxAuto))
                {
                    timePane.XAxis.Scale.Max = dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate;
                    timePane.XAxis.Scale.Min = 0;  //fit to central axis 
                    timePane.XAxis.Scale.Mag = 0;
                }
                // Redraws the new range at once instead of waiting for the worker's next pass.
                RxTimeGraphDrawCheck();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }

            // Each Y limit is held within ±33000, and a limit beyond the opposite bound is pulled
            // back to that bound.
            if (timePane.YAxis.Scale.Max >= (double)adcMaximumValue)
            {
                timePane.YAxis.Scale.Max = (double)adcMaximumValue;
            }
            if (timePane.YAxis.Scale.Max <= (double)adcMinimumValue)
            {
                timePane.YAxis.Scale.Max = (double)adcMinimumValue;
            }
            if (timePane.YAxis.Scale.Min <= (double)adcMinimumValue)
            {
                timePane.YAxis.Scale.Min = (double)adcMinimumValue;
            }
            if (timePane.YAxis.Scale.Min >= (double)adcMaximumValue)
            {
                timePane.YAxis.Scale.Min = (double)adcMaximumValue;
            }
            if (timePane.XAxis.Scale.Max >= (double)timeMaxMaximumValue)
            {
                timePane.XAxis.Scale.Max = (double)timeMaxMaximumValue;
            }
            if (timePane.XAxis.Scale.Min <= (double)timeMinMinimumValue)
            {
                timePane.XAxis.Scale.Min = (double)timeMinMinimumValue;
            }
            adcCodeMax = (decimal)timePane.YAxis.Scale.Max;
            adcCodeMin = (decimal)timePane.YAxis.Scale.Min;
            timeMax = (decimal)timePane.XAxis.Scale.Max;
            timeMin = (decimal)timePane.XAxis.Scale.Min;
        }

        /// <summary>
        /// Clears the ORx1 points, then reruns the time update of each checked channel with the
        /// current plot buffers and repaints.
        /// </summary>
        private void RxTimeGraphDrawCheck()
        {
            if (pListTimeRxI != null && pListTimeRxQ != null)
            {
                pListTimeRxI.Clear();
                pListTimeRxQ.Clear();
            }
            if (cbOrx1.Checked)
                UpdateRx1TimeGraphView(rx1dataplot);

            if (cbOrx2.Checked)
                UpdateRx2TimeGraphView(rx2dataplot);

            TimeGraphRedraw();
        }

        /// <summary>
        /// Refits an unzoomed spectrum to ±fs/2. Then holds the axis to ±fs/2 and -200..100 dBFS
        /// and stores the result for the axis dialogs.
        /// </summary>
        private void ZedGraphFreqZoomEvent(ZedGraph.ZedGraphControl sender, ZedGraph.ZoomState oldState, ZedGraph.ZoomState newState)
        {
            try
            {
                // An unzoomed or fully auto-scaled spectrum is refitted to ±fs/2 before the clamps
                // below.
                if (xyPane.ZoomStack.IsEmpty || (xyPane.XAxis.Scale.MinAuto && xyPane.XAxis.Scale.MaxAuto))
                {
                    xyPane.XAxis.Scale.Max = (double)TaliseVariables.ObsSamplingRate / 2;
                    xyPane.XAxis.Scale.Min = -(double)TaliseVariables.ObsSamplingRate / 2;
                    FreqGraphRedraw();
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            if (xyPane.YAxis.Scale.Max >= (double)dbFsMaximumValue)
            {
                xyPane.YAxis.Scale.Max = (double)this.dbFsMaximumValue;
            }
            if (xyPane.YAxis.Scale.Max <= (double)dbFsMinimumValue)
            {
                xyPane.YAxis.Scale.Max = (double)dbFsMinimumValue;
            }
            if (xyPane.YAxis.Scale.Min <= (double)dbFsMinimumValue)
            {
                xyPane.YAxis.Scale.Min = (double)dbFsMinimumValue;
            }
            if (xyPane.YAxis.Scale.Min >= (double)dbFsMaximumValue)
            {
                xyPane.YAxis.Scale.Min = (double)dbFsMaximumValue;
            }
            if (xyPane.XAxis.Scale.Max >= (double)TaliseVariables.ObsSamplingRate / 2)
            {
                xyPane.XAxis.Scale.Max = (double)TaliseVariables.ObsSamplingRate / 2;
            }
            if (xyPane.XAxis.Scale.Min <= -(double)TaliseVariables.ObsSamplingRate / 2)
            {
                xyPane.XAxis.Scale.Min = -(double)TaliseVariables.ObsSamplingRate / 2;
            }
            dbFsMax = (decimal)xyPane.YAxis.Scale.Max;
            dbFsMin = (decimal)xyPane.YAxis.Scale.Min;
            freqMax = (decimal)xyPane.XAxis.Scale.Max;
            freqMin = (decimal)xyPane.XAxis.Scale.Min;
        }

        #region "Basic label formatting callback routine"

        /// <summary>
        /// Stops the timer at its first tick, so it fires at most once per start.
        /// </summary>
        private void Timer1Tick(object sender, EventArgs e)
        {
            timer1.Stop();
        }        

        /// <summary>
        /// The spectrum graph's mouse events also go here, so pressing on either graph pauses
        /// time-graph updates until the button is released.
        /// </summary>
        private bool ZedGraphTimeMouseDownEvent(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            mZoomdragTime = true;
            // Returning false lets ZedGraph go on with its own zoom and pan handling.
            return false;
        }

        private bool ZedGraphTimeMouseUpEvent(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            mZoomdragTime = false;
            return false;
        }

        /// <summary>
        /// Tooltip text for spectrum points, with both coordinates to two decimals, for example
        /// (12.35, -45.20).
        /// </summary>
        string ZedGraphfreqPointValueEvent(ZedGraph.ZedGraphControl sender, ZedGraph.GraphPane pane, ZedGraph.CurveItem curve,
                                    int iPt)
        {
            try
            {
                PointPair pt = curve[iPt];
                string label = string.Format("({0:n2}, {1:n2})", pt.X, pt.Y);
                return label;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                return null;
            }
        }

        /// <summary>
        /// Tooltip text for time points: µs to two decimals and the ADC code as stored, for example
        /// (1.25, -1024).
        /// </summary>
        string ZedGraphTimePointValueEvent(ZedGraph.ZedGraphControl sender, ZedGraph.GraphPane pane, ZedGraph.CurveItem curve,
                                    int iPt)
        {
            try
            {
                PointPair pt = curve[iPt];
                string label = string.Format("({0:n2}, {1})", pt.X , pt.Y);
                return label;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                return null;
            }
         }

        /// <summary>
        /// Opens a modal dialog for the spectrum frequency range, applies the values if the dialog
        /// is confirmed, and assigns them to the settings.
        /// </summary>
        private bool ZedGraphfreqXAxisClick(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm axisFrm = new AxisParamForm();
            axisFrm.Text = "Rx_Frequency_Parameters";
            axisFrm.lblMin.Text = "Freq Min(MHz)";
            axisFrm.lblMax.Text = "Freq Max(MHz)";
            // The dialog limits are ±ObsSamplingRate/2. After the dialog, a Min above
            // +ObsSamplingRate/2 or a Max below -ObsSamplingRate/2 is pulled back to that edge.
            axisFrm.nudMaxMaximum =(decimal) TaliseVariables.ObsSamplingRate / 2;
            axisFrm.nudMaxMinimum = -(decimal)TaliseVariables.ObsSamplingRate / 2;
            axisFrm.nudMinMaximum = (decimal)TaliseVariables.ObsSamplingRate / 2;
            axisFrm.nudMinMinimum = -(decimal)TaliseVariables.ObsSamplingRate / 2;
            axisFrm.nudMaxValue.Value = freqMax;
            axisFrm.nudMinValue.Value = freqMin;
            axisFrm.Location = Control.MousePosition;
            axisFrm.ShowDialog();
            // Both drag flags are cleared after the dialog, so the worker's redraws resume.
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisFrm.Result)
            {
                axisFrm.Result = false;
                try
                {
                    if (axisFrm.MinValue >= (decimal)TaliseVariables.ObsSamplingRate / 2)
                    {
                        axisFrm.MinValue = (decimal)TaliseVariables.ObsSamplingRate / 2;
                    }
                    if (axisFrm.MaxValue <= -(decimal)TaliseVariables.ObsSamplingRate / 2)
                    {
                        axisFrm.MaxValue = -(decimal)TaliseVariables.ObsSamplingRate / 2;
                    }
                    xyPane.XAxis.Scale.Max = (double)axisFrm.MaxValue;
                    xyPane.XAxis.Scale.Min = (double)axisFrm.MinValue;
                    freqMax = axisFrm.MaxValue; //for updating the ZedGraph (delegates)
                    freqMin = axisFrm.MinValue;

                    Telritix.DataObsPage.Properties.Settings.Default.Freq_Max = freqMax;
                    Telritix.DataObsPage.Properties.Settings.Default.Freq_Min = freqMin;
                    FreqGraphRedraw();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow for the dBFS range, stepping by 5 dB, with no clamp beyond the dialog limits.
        /// </summary>
        private bool ZedGraphfreqYAxisClick(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm axisFrm = new AxisParamForm();
            axisFrm.Text = "Rx_DBFS_Parameters";
            axisFrm.lblMin.Text = "dbFs Min";
            axisFrm.lblMax.Text = "dbFs Max";
            axisFrm.nudMaxMaximum = dbFsMaximumValue;
            axisFrm.nudMaxMinimum = dbFsMinimumValue;
            axisFrm.nudMaxValue.Increment = 5;
            axisFrm.nudMinMaximum = dbFsMaximumValue;
            axisFrm.nudMinMinimum = dbFsMinimumValue;
            axisFrm.nudMinValue.Increment = 5;
            axisFrm.nudMaxValue.Value = dbFsMax;
            axisFrm.nudMinValue.Value = dbFsMin;
            axisFrm.Location = Control.MousePosition;
            axisFrm.ShowDialog();
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisFrm.Result)
            {
                axisFrm.Result = false;
                try
                {
                xyPane.YAxis.Scale.Max = (double)axisFrm.MaxValue;
                xyPane.YAxis.Scale.Min = (double)axisFrm.MinValue;
                dbFsMax = axisFrm.MaxValue;
                dbFsMin = axisFrm.MinValue;

                Telritix.DataObsPage.Properties.Settings.Default.dbFs_Max = dbFsMax;
                Telritix.DataObsPage.Properties.Settings.Default.dbFs_Min = dbFsMin;
                FreqGraphRedraw();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Time-range dialog: Min is allowed from 0 and Max from 1 µs, and both up to the capture
        /// length, samples / fs.
        /// </summary>
        private bool ZedGraphTimeXAxisClick(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm axisFrm = new AxisParamForm();
            axisFrm.Text = "Rx_Time_Parameters";
            axisFrm.lblMin.Text = "Time Min(usec)";
            axisFrm.lblMax.Text = "Time Max(usec)";
            axisFrm.nudMaxMaximum = (decimal)(dataObsResults1.sampCount/TaliseVariables.ObsSamplingRate);
            axisFrm.nudMaxMinimum = timeMaxMinimumValue;
            axisFrm.nudMinMaximum = (decimal)(dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate);
            axisFrm.nudMinMinimum = timeMinMinimumValue;
            axisFrm.nudMaxValue.Value = timeMax;
            axisFrm.nudMinValue.Value = timeMin;
            axisFrm.Location = Control.MousePosition;
            axisFrm.ShowDialog();
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisFrm.Result)
            {
                axisFrm.Result = false;

                decimal tempmax = axisFrm.MaxValue;
                decimal tempmin = axisFrm.MinValue;
                try
                {
                    // Max is held to the capture length in µs.
                    if (tempmax >= (decimal)(dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate))
                    {
                        tempmax = (decimal)(dataObsResults1.sampCount / TaliseVariables.ObsSamplingRate);
                    }

                    timePane.XAxis.Scale.Max = (double)tempmax;
                    timePane.XAxis.Scale.Min = (double)tempmin;
                    timeMax = tempmax;
                    timeMin = tempmin;
                    Telritix.DataObsPage.Properties.Settings.Default.Time_Max = timeMax;
                    Telritix.DataObsPage.Properties.Settings.Default.Time_Min = timeMin;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }

                // Repaints even when applying the values failed.
                TimeGraphRedraw();

            }
            return false;
        }

        /// <summary>
        /// ADC code range dialog, limited to ±33000 and stepping by 100.
        /// </summary>
        private bool ZedGraphTimeYAxisClick(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            AxisParamForm axisFrm = new AxisParamForm();
            axisFrm.Text = "Rx_ADC_Code_Parameters";
            axisFrm.lblMin.Text = "ADC Code Min";
            axisFrm.lblMax.Text = "ADC Code Max";
            axisFrm.nudMaxMaximum = adcMaximumValue;
            axisFrm.nudMaxMinimum = adcMinimumValue;
            axisFrm.nudMaxValue.Increment = 100;
            axisFrm.nudMinMaximum = adcMaximumValue;
            axisFrm.nudMinMinimum = adcMinimumValue;
            axisFrm.nudMinValue.Increment = 100;
            axisFrm.nudMaxValue.Value = adcCodeMax;
            axisFrm.nudMinValue.Value = adcCodeMin;
            axisFrm.Location = Control.MousePosition;
            axisFrm.ShowDialog();
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisFrm.Result)
            {
                axisFrm.Result = false;
                try
                {
                    timePane.YAxis.Scale.Max = (double)axisFrm.MaxValue;
                    timePane.YAxis.Scale.Min = (double)axisFrm.MinValue;
                    adcCodeMax = axisFrm.MaxValue;
                    adcCodeMin = axisFrm.MinValue;

                    Telritix.DataObsPage.Properties.Settings.Default.ADC_Code_Max = adcCodeMax;
                    Telritix.DataObsPage.Properties.Settings.Default.ADC_Code_Min = adcCodeMin;
                    
                    TimeGraphRedraw();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }
        #endregion

        #endregion

        #region "Save"

        /// <summary>
        /// Toggles saving. With a save pending, the click cancels it. Otherwise it asks for a file
        /// and opens writers, which the worker fills on its next capture.
        /// </summary>
        private void SaveButton(object sender, EventArgs e)
        {
            if (bRxTxViewInterfaceSaveOptionRx1 == true || bRxTxViewInterfaceSaveOptionRx2 == true) // stop data saving
            {
                SaveOrxData.Enabled = true;

                bRxTxViewInterfaceSaveOptionRx1 = false;
                bRxTxViewInterfaceSaveOptionRx2 = false;
                if (mState == STATE.STOP)
                {
                    // Cancelling a save after capture has stopped also signals the worker to shut
                    // down.
                    mStopThread = true;
                    StopSignalPlotting();
                    mWorkerThread = null;
                }
            }
            else
            {
                // A new dialog is made on every click; it hides the designer field of the same
                // name.
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                // FilterIndex is 1-based: 1 is the VSA header format, 2 is tab-delimited, 3 is
                // comma-delimited.
                saveFileDialog1.Filter = "VSA Format|*.txt|No Header(Tab delimited)|*.txt|No Header(Comma delimited)|*.txt";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Any other FilterIndex keeps the previous format.
                    if (saveFileDialog1.FilterIndex == 1)
                        rxFileSaveOpt = FileOptionEnum.AddHeader;
                    else if (saveFileDialog1.FilterIndex == 2)
                        rxFileSaveOpt = FileOptionEnum.NoHeader_TabDelimited;
                    else if (saveFileDialog1.FilterIndex == 3)
                        rxFileSaveOpt = FileOptionEnum.NoHeader_CommaDelimited;

                    SaveOrxData.Enabled = true;
                    try
                    {

                        if (cbOrx1.Checked && cbOrx2.Checked)
                        {
                            // With both channels selected, "_Orx1" and "_Orx2" are inserted before
                            // ".txt", so cap.txt becomes cap_Orx1.txt and cap_Orx2.txt. A name
                            // without ".txt" makes IndexOf return -1, Insert then throws, and the
                            // exception is logged below.
                            int length = saveFileDialog1.FileName.IndexOf(".txt");
                            if (cbOrx1.Checked)
                            {
                                // A name that already ends in "_Orx1.txt" is kept as chosen.
                                if (!saveFileDialog1.FileName.EndsWith("_Orx1.txt"))
                                    rx1SaveDataFile = saveFileDialog1.FileName.Insert(length, "_Orx1");
                                else
                                    rx1SaveDataFile = saveFileDialog1.FileName;

                                rx1writer = new StreamWriter(rx1SaveDataFile);
                            }
                            if (cbOrx2.Checked)
                            {
                                if (!saveFileDialog1.FileName.EndsWith("_Orx2.txt"))
                                    rx2SaveDataFile = saveFileDialog1.FileName.Insert(length, "_Orx2");
                                else
                                    rx2SaveDataFile = saveFileDialog1.FileName;
                                rx2writer = new StreamWriter(rx2SaveDataFile);
                            }
                            // The flags go up once the writers are open: the capture thread writes
                            // as soon as it sees them, and a closed writer from an earlier save
                            // would leave the new file empty.
                            bRxTxViewInterfaceSaveOptionRx1 = true;
                            bRxTxViewInterfaceSaveOptionRx2 = true;
                        }
                        else
                        {
                            // With one box checked, the chosen name is used as it is. With neither
                            // checked, no writer opens and nothing is saved.
                            if (cbOrx1.Checked)
                            {
                                rx1SaveDataFile = saveFileDialog1.FileName;
                                rx1writer = new StreamWriter(rx1SaveDataFile);
                                bRxTxViewInterfaceSaveOptionRx1 = true;
                            }
                            else if (cbOrx2.Checked)
                            {
                                rx2SaveDataFile = saveFileDialog1.FileName;
                                rx2writer = new StreamWriter(rx2SaveDataFile);
                                bRxTxViewInterfaceSaveOptionRx2 = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        Console.WriteLine(ex.Message.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes a VSA-style text header only for AddHeader; the other formats start directly with
        /// data.
        /// </summary>
        private void WriteIQDataFileOpen(StreamWriter writer, FileOptionEnum fileSaveOption, double obsRxSamplingRate)
        {
            try
            {
                if (fileSaveOption == FileOptionEnum.AddHeader)
                {
                    // Fixed header lines come first, each a key and a value separated by a tab.
                    writer.WriteLine("InputZoom\tTRUE");
                    // TxloFreq is taken as MHz and written in Hz.
                    writer.WriteLine("InputCenter\t{0}", (UInt64)(this.TaliseVariables.TxloFreq * 1e6));
                    writer.WriteLine("InputRange\t1.0");
                    writer.WriteLine("InputRefImped\t50.0");
                    writer.WriteLine("XStart\t0.0");
                    // XDelta is one sample period in seconds, e.g. 245.76 MHz gives about 4.07e-9
                    // s.
                    writer.WriteLine("XDelta\t{0:f20}", 1.0 / (obsRxSamplingRate * 1e6));
                    writer.WriteLine("XDomain\t2");
                    writer.WriteLine("XUnit\tSec");
                    writer.WriteLine("YUnit\tV");
                    // The valid band is the centre ± 0.6 × ObsRxbw.
                    writer.WriteLine("FreqValidMax\t{0}", (UInt64)(this.TaliseVariables.TxloFreq * 1e6 + this.TaliseVariables.ObsRxbw * 1.2 / 2));
                    writer.WriteLine("FreqValidMin\t{0}", (UInt64)(this.TaliseVariables.TxloFreq * 1e6 - this.TaliseVariables.ObsRxbw * 1.2 / 2));
                    // Last header line; the I/Q lines follow it.
                    writer.WriteLine("Y");
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine(ex.Message);
            }
        }

        private void WriteIQDataFile(StreamWriter writer, FileOptionEnum fileSaveOption, int[] dataToSave)
        {

            try
            {
                int length = dataToSave.Length;

                // The limit is maxFileSaveSize pairs, i.e. 110,000,000 ints.
                if (length > maxFileSaveSize * 2) //two numbers form a one sample
                    throw new Exception("Tx/Rx data file has more than 8M samples");

                int i = 0;
                // The do-while writes the first line before the length is tested.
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
                    catch (Exception ex)
                    {
                        // A failed line is logged and skipped. Zeroing dataToSave[i] changes the
                        // caller's array.
                        apiCalls.API_LogGUIException(ex);
                        dataToSave[i] = 0;
                    }
                    i += 2;
                }
                while (i < length);
                // The writer is closed here, after the last pair has been written.
                WriteIQDataFileClose(writer);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// A null writer is ignored. DestroyView uses this method to close the file of a pending
        /// save.
        /// </summary>
        private void WriteIQDataFileClose(StreamWriter writer)
        {
            if (writer != null)
            {
                writer.Close();
            }
        }

        #endregion


        #region "Statistics"
        /// <summary>
        /// Statistics button: the first click shows a box for each selected channel, and the second
        /// click hides both.
        /// </summary>
        private void StartAnalysis(object sender, EventArgs e)
        {
            if (!bCalcStat)
            {
                if (taliseVariables.Obsch == 1 || taliseVariables.Obsch == 3)
                {
                    statistics1.StatsName = "ObsRx1 Stats";
                    statistics1.Visible = true;
                    statistics1.DisplayStatisticsTable();
                }
                if (taliseVariables.Obsch == 2 || taliseVariables.Obsch == 3)
                {
                    // With only ORx2 selected, its box moves into statistics1's slot at (4, 238).
                    if (taliseVariables.Obsch == 2)
                        statistics2.Location = new System.Drawing.Point(4, 238);
                    else
                        statistics2.Location = new System.Drawing.Point(4, 381);

                    statistics2.StatsName = "ObsRx2 Stats";
                    statistics2.Visible = true;
                    statistics2.DisplayStatisticsTable();
                }
                this.bCalcStat = true;
            }
            else
            {
                statistics1.Visible = false;
                statistics2.Visible = false;
                this.bCalcStat = false;
            }
        }

        /// <summary>
        /// Called from the worker, so the display call goes through Invoke. The values come from
        /// the last ORx1 FFT analysis.
        /// </summary>
        private void Calc_StatisticsObsRx()
        {
            if (bCalcStat)
            {
                statistics1.FundFreq = analysisDataRx1.FundamentalFrequencyMHz;
                statistics1.FundPower = analysisDataRx1.FundamentalPowerdBFS;
                statistics1.ImagePowerdBFS = analysisDataRx1.ImagePowerdBFS;
                statistics1.ImagePowerdBc = analysisDataRx1.ImagePowerdBm;
                statistics1.DcOffset = analysisDataRx1.DcOffsetdBFS;
                this.Invoke(new MethodInvoker(delegate
                {
                    statistics1.DisplayStats();
                }));
            }
        }

        /// <summary>
        /// Same as Calc_StatisticsObsRx, using statistics2 and the last ORx2 analysis.
        /// </summary>
        void Calc_StatisticsObsRx2()
        {
            if (bCalcStat)
            {
                statistics2.FundFreq = analysisDataRx2.FundamentalFrequencyMHz;
                statistics2.FundPower = analysisDataRx2.FundamentalPowerdBFS;
                statistics2.ImagePowerdBFS = analysisDataRx2.ImagePowerdBFS;
                statistics2.ImagePowerdBc = analysisDataRx2.ImagePowerdBm;
                statistics2.DcOffset = analysisDataRx2.DcOffsetdBFS;
                this.Invoke(new MethodInvoker(delegate
                {
                    statistics2.DisplayStats();
                }));
            }
        }
        #endregion
    }
}
