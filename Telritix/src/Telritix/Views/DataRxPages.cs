using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;

using Telritix.Generic;

using ZedGraph;
using DorreRex;
using TaliseApiCommands;
using RaldarenMathLibrary;
using DotNETRoutines;
using RxSweep;
using Analysis;

using DataRxPage.Properties;
using System.ComponentModel.Composition;


namespace Telritix.Views
{
    /// <summary>
    /// Exported through MEF under the ITransceiverInterface contract, so a composition container
    /// can create the page; it also implements IViewsInterface, whose members are the entry points
    /// the host calls. The constructor does nothing, so every member that touches a control depends
    /// on CreateView having run InitializeComponent first.
    /// </summary>
    [Export (typeof(ITransceiverInterface))]    
    public class DataRxPages : UserControl, ITransceiverInterface, IViewsInterface
    {
        // Variable declarations
        private static int maxFileSaveSize = 5500000;   // The max size of the Rx type data files that can be saved is 5.5M).
        /// <summary>
        /// Also a sample-count limit: ThreadProc clamps tempSampCount and SetGraphProperties clamps
        /// dataRxResults1.sampCount into minFileSaveSize..maxFileSaveSize, so a requested 4000
        /// samples becomes 8192 and 6000000 becomes 5500000. WriteIQDataFile uses twice
        /// maxFileSaveSize as its limit on interleaved values.
        /// </summary>
        private static int minFileSaveSize = 8192;      // The min size of the Rx type data files that can be saved is 8192).
        /// <summary>
        /// SetGraphProperties overwrites this with dataRxResults1.sampCount, and the time-graph
        /// update methods compare point-list counts against it.
        /// </summary>
        private static int zedGraphTxPlotMaxCount = 1048576;    // The max defualt number of plotting points on the Graph is 1048576
        /// <summary>
        /// The time plots multiply each stored value by this, undoing the divide by 32768 in
        /// ThreadProc: a raw code of 16384 is stored as 0.5 and drawn at 16384 again. The zoomed
        /// and decimated draws use the same factor.
        /// </summary>
        private static int rxMaxDataValue = 32768;              // The defualt number of the full scale data value for Rx is 32768
        /// <summary>
        /// Panel2MinSize that RxsplitResults_SplitterMoved restores after a drag, replacing the
        /// half-width minimum that applies while the splitter moves.
        /// </summary>
        private static int panelMinimumSize = 25;               // The defualt number of the Minimum panel length
        /// <summary>
        /// Font size for titles and axis scales of both panes; SetGraphProperties turns
        /// IsFontsScaled off so this size does not change with the size of the graph.
        /// </summary>
        private static int graphScaleFont = 13;                 // The defualt number of the the labels font size on the graphs
        /// <summary>
        /// Same singleton as taliseVariables below; ResumePlotting and the spinner limits in
        /// SetGraphProperties read through this name, the rest of the class through the other.
        /// </summary>
        private Telritix.Generic.Variables TaliseVariables = Telritix.Generic.Variables.Instance;
        /// <summary>
        /// Set by the Stop button's MouseUp handler; ThreadProc checks it on each pass and calls
        /// stopPlotting from the capture thread instead of capturing. toolStripPlay_Click clears
        /// it.
        /// </summary>
        private bool bstopPlotting = false;             // This is a boolean variable to check whether the plotting has to be stopped or not
        /// <summary>
        /// Toggled by StartAnalysis; Calc_StatisticsRx1 and Calc_StatisticsRx2 push results only
        /// while it is true, and UpdateFrequencyInfo_AllViews clears it and hides both panels.
        /// </summary>
        private bool bCalcStat;                         // This is a boolean variable to check whether the statistics screen is displayed or not

        // threading variables

        private volatile bool mStopThread;              // this is a boolean variable for stopping the transmission thread
        /// <summary>
        /// Shared with dataRxResults1 through localRxLock in CreateView; toolStripPlay_Click and
        /// ResumePlotting hold it while they change capture settings and channel power. ThreadProc
        /// locks TaliseApiCommands.Api.rxOrxLock rather than this object.
        /// </summary>
        public object rxLock = new object();            // this is the common rx lock
        private string mViewName = "Receive Data";      // name of the present view
        /// <summary>
        /// FreqGraphRedraw and TimeGraphRedraw repaint only while this equals "RxDataPlot";
        /// UserCntlRxDataPlotChosen sets it from the selected tab's text.
        /// </summary>
        private string mCurrentTabName = "RxDataPlot";  // name of the current Tab
        private ClosingView mClosingDelegate = null;    // Closing delegate for the singleton closing view
        private ViewsMEFHandler mViews = null;          // An instance of the ViewsMEFHandelr
        private Telritix.Generic.Variables taliseVariables = Telritix.Generic.Variables.Instance;      // instance of the talise varibles class
        /// <summary>
        /// Singleton whose StartSweep, RxGainSweep and InterruptTime settings drive the sweep
        /// worker, and whose list receives each sweep result.
        /// </summary>
        private RxSweepDialogBox rxSweepDialogBox = RxSweepDialogBox.Instance;      // instance of the rxsweepdialogbox
        /// <summary>
        /// Taken from the Config view's trackingCals1 in CreateView and handed to dataRxResults1;
        /// stays null when that view is not found.
        /// </summary>
        private TrackingCals trackingCals = null;                                   // instance of the datagridviewinitialcalibrations class
        /// <summary>
        /// Records the final argument of DestroyView.
        /// </summary>
        private bool mFinalDestroy = false;                                         // used to check whether the final screen is destroyed or not
        /// <summary>
        /// Member order matches the save dialog filter: FilterIndex 1, 2 and 3 map to AddHeader,
        /// NoHeader_TabDelimited and NoHeader_CommaDelimited in SaveButton.
        /// </summary>
        private enum FileOptionEnum { AddHeader, NoHeader_TabDelimited, NoHeader_CommaDelimited }; // enum for the diferenet headers of the data save file
        private enum RxTableColumns { HeaderColumn, UserColumn };
        private enum RxTableRows { RxChannel, Frequency, Rx_Trigger, NumSamples, Rx1_Gain, Rx2_Gain, RFLO, Rx1_QEC, Rx2_QEC, RX_InitCals };
        public enum STATE { STOP, PAUSE, PLAY };    // enum for the different states of the data
        /// <summary>
        /// PLAY lets ThreadProc capture and lets the per-channel update methods draw.
        /// toolStripPlay_Click sets it, and so does UserCntlRxDataPlotChosen when the RxDataPlot
        /// tab is shown; stopPlotting, DestroyView and a tab change away reset it to STOP.
        /// </summary>
        private STATE mState = STATE.STOP;          // variable to the check the state of the data
        /// <summary>
        /// Cleared when ThreadProc starts and set again when it leaves its loop or when starting
        /// fails; ThreadRunningStatus reports from it.
        /// </summary>
        private bool bRxThreadNotRunning = true;    // defult boolean to check fi the Rx data thread is not running
        /// <summary>
        /// Singleton through which every hardware call, capture and exception log in this class
        /// goes.
        /// </summary>
        TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;    // instance of the Api class of the MFE

        /// <summary>
        /// dbFsMax/dbFsMin hold the current spectrum Y limits: seeded from settings in CreateView,
        /// applied when the spectrum is not zoomed, and rewritten after each zoom and each accepted
        /// Y-axis dialog.
        /// </summary>
        private decimal dbFsMax = 0;                    // variable for dbFsMax
        private decimal dbFsMin = 0;                    // variable for dbFsMin
        /// <summary>
        /// freqMax/freqMin hold the current spectrum X limits, by default from
        /// configView.graphMinValue up to half the Rx sampling rate.
        /// </summary>
        private decimal freqMax = 0;                    // variable for freqMax
        private decimal freqMin = 0;                    // variable for freqMin
        /// <summary>
        /// adcCodeMax/adcCodeMin hold the time-graph Y limits in ADC codes, seeded from settings in
        /// CreateView and rewritten by zooms and the Y-axis dialog.
        /// </summary>
        private decimal adcCodeMax = 0;                 // variable for adcCodeMax
        private decimal adcCodeMin = 0;                 // variable for adcCodeMin
        /// <summary>
        /// timeMax/timeMin hold the time-graph X limits in microseconds, reset to 0 and sampCount /
        /// RxSamplingRate whenever the time graph is not zoomed.
        /// </summary>
        private decimal timeMax = 0;                    // variable for timeMax
        private decimal timeMin = 0;                    // variable for timeMin
        /// <summary>
        /// dbFsMinimumValue/dbFsMaximumValue bound the spectrum Y axis: ZedGraphFreq_ZoomEvent
        /// clamps into -200..100 and the Y-axis dialog uses them as its spinner limits.
        /// </summary>
        private decimal dbFsMinimumValue = -200;        // variable for dbFsMinimumValue
        private decimal dbFsMaximumValue = 100;         // variable for dbFsMaximumValue
        /// <summary>
        /// Lower limit for the time X axis, used by the zoom clamp and as the X-axis dialog's
        /// minimum.
        /// </summary>
        private decimal timeMinMinimumValue = 0;        // variable for timeMinMinimumValue
        private decimal timeMaxMinimumValue = 1;        // variable for timeMaxMinimumValue
        /// <summary>
        /// Upper limit for the time X axis in ZedGraphTime_ZoomEvent; a zoom-out to 150000 is cut
        /// back to 100000.
        /// </summary>
        private decimal timeMaxMaximumValue = 100000;   // variable for timeMaxMaximumValue
        /// <summary>
        /// Bounds for the ADC-code Y axis: a zoom outside -33000..33000 is clamped back, and the
        /// Y-axis dialog offers only this range.
        /// </summary>
        private decimal adcMinimumValue = -33000;       // variable for adcMinimumValue
        private decimal adcMaximumValue = 33000;        // variable for adcMaximumValue

        // Rx data
        private double[] rx1dataplot;                   // Rx1 data array
        /// <summary>
        /// rx1dataplot/rx2dataplot hold the scaled interleaved I/Q values that the time graph
        /// draws; SetGraphProperties allocates them at 2 * sampCount and ThreadProc fills them on
        /// each pass.
        /// </summary>
        private double[] rx2dataplot;                   // Rx2 data array
        /// <summary>
        /// Window array of sampCount points built in SetGraphProperties by Signal.GetWindowArray.
        /// </summary>
        private double[] wnddata;                       // wndata array
        /// <summary>
        /// Spectrum values from the last FFT, shared by both channels; UpdateRx1GraphView and
        /// UpdateRx2GraphView each overwrite it before plotting, and it keeps its previous content
        /// when the window chosen by the spinners is empty.
        /// </summary>
        private double[] fftMagnitude;                  // fft magnitude array
        private double[] rxData;                        // captured Rx1 data
        private double[] rxData2;                       // captured Rx2 data
        /// <summary>
        /// Filled through the out argument of ComplexfftAndScale; read by Calc_StatisticsRx1 and by
        /// the sweep worker.
        /// </summary>
        private RaldarenMathLibrary.RaldarenMath.FftAnalysis analysisDataRx1;    // fft analysis results for rx1
        private RaldarenMathLibrary.RaldarenMath.FftAnalysis analysisDataRx2;    // fft analysis results for rx2
        /// <summary>
        /// Set by SaveButton once a writer is open; the next capture pass writes that channel and
        /// clears the flag, and PausePlotting refuses to pause while either flag is set so that
        /// pass still happens.
        /// </summary>
        private bool bRxTxViewInterfaceSaveOptionRx1;   // rx1 data is to be saved to a file
        private bool bRxTxViewInterfaceSaveOptionRx2;   // rx2 data is to be saved to a file
        /// <summary>
        /// BackgroundWorker created by RxSweepThread; stopPlotting cancels it while a sweep is
        /// running.
        /// </summary>
        private System.ComponentModel.BackgroundWorker rxThread;    // the rx sweep worker
        private FileOptionEnum rxFileSaveOpt = FileOptionEnum.AddHeader;        // defualt file wite option
        /// <summary>
        /// Sample count the capture loop works with; SetGraphProperties copies sampCount into it
        /// and ThreadProc clamps it to the save-size range.
        /// </summary>
        private int tempSampCount = 0;                  // temp variable for the number of samples
        private string rx1SaveDataFile = null;          // filename for Rx1 data
        private string rx2SaveDataFile = null;          // filename for rx2 data
        /// <summary>
        /// rx1writer/rx2writer are opened by SaveButton and used for one write: the using block in
        /// the graph update method disposes the writer after the data is written.
        /// </summary>
        private StreamWriter rx1writer = null;          // variable for stream writer for rx1
        private StreamWriter rx2writer = null;          // variable for stream writer for rx2
        /// <summary>
        /// mZoomdragFreq/mZoomdragTime are set while a mouse button is down on the spectrum or time
        /// graph; the update and redraw methods skip that graph so the plot does not change under a
        /// drag.
        /// </summary>
        private bool mZoomdragFreq = false;             // bool variable for checking the zoom and drag of the frequency throughtout the view
        private bool mZoomdragTime = false;             // bool variable for checking the zoom and drag of the time throughtout the view
        private bool mTimeGraphUpdate = true;
        /// <summary>
        /// Starts signalled so the capture loop runs; PausePlotting resets it to block the loop,
        /// ResumePlotting and StopSignalPlotting set it again.
        /// </summary>
        private ManualResetEvent plotPauseEvent = new ManualResetEvent(true);   // manual reset event for resuming or pausing
        /// <summary>
        /// Starts unsignalled; StopSignalPlotting sets it, the capture loop exits when it sees it,
        /// and ThreadProc resets it on entry.
        /// </summary>
        private ManualResetEvent plotShutdownEvent = new ManualResetEvent(false);// manual reset event for shutting the plotting
        /// <summary>
        /// fftAnalysisRx1/fftAnalysisRx2 throttle the statistics: the update methods refresh a
        /// panel only after at least 100 ms have passed, then restart the watch.
        /// </summary>
        private Stopwatch fftAnalysisRx1 = new Stopwatch();     // stop watch variable for rx1
        private Stopwatch fftAnalysisRx2 = new Stopwatch();     // stop watch variable for rx2
        /// <summary>
        /// Non-null while a capture thread started by Start is expected to run; stopPlotting,
        /// DestroyView and SaveButton drop the reference after signalling a stop, and ThreadProc
        /// clears it on exit.
        /// </summary>
        private Thread mWorkerThread = null;            // the tx/rx worker thread
        private ThreadStart mThreadDelegate = null;     // the thread delegate for rx/tx

        // defining the decleration of the elements in the view which are used in the code
        private byte gainValue = 255;
        private IContainer components = null;
        private TabPage tabPageRxData;
        public ZedGraph.ZedGraphControl zedGraphTime;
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
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.Timer timer1;
        private SplitContainer RxsplitResults;
        private SplitContainer RxsplitPlot;
        /// <summary>
        /// Last graph control that raised a time zoom event; the time update methods pass it to the
        /// zoom redraw whenever the time zoom stack is not empty.
        /// </summary>
        private ZedGraphControl zedGraphZoomEventSenderCommon = null;
        private ToolStripButton SaveRxData;
        private CheckBox cbFreqRx2;
        public ZedGraph.ZedGraphControl zedGraphfreq;
        private CheckBox cbFreqRx1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanelRxFreq;
        private TableLayoutPanel tableLayoutPanelRxTime;
        private ToolStripButton toolStripBtnStats;
        private Analysis.Statistics statistics1;
        private Analysis.Statistics statistics2;
        private ZedGraph.LineItem xyLine;
        private ZedGraph.LineItem timeLine_I;
        private ZedGraph.LineItem timeLine_Q;
        private ZedGraph.LineItem xy1Line;
        private ZedGraph.LineItem timeLine1_I;
        private ZedGraph.LineItem timeLine1_Q;
        public DataRxResults dataRxResults1;
        private ZedGraph.GraphPane xyPane;
        private ZedGraph.GraphPane timePane;
        private NumericUpDown nudMk1;
        private NumericUpDown nudMk2;
        private System.Windows.Forms.Label lbMarker1;
        private System.Windows.Forms.Label lbMarker2;
        private CheckBox cbRawData;
        /// <summary>
        /// pListRx/pListRx2 are the point lists of spectrum curves 0 (Rx1) and 1 (Rx2), fetched
        /// again on each FFT update and cleared whenever a splitter moves.
        /// </summary>
        private IPointListEdit pListRx = null;
        private IPointListEdit pListRx2 = null;
        private IPointListEdit pListTimeRxI;            // point list for the rx1 I time curve
        private IPointListEdit pListTimeRxQ;            // point list for the rx1 Q time curve
        private IPointListEdit pListTimeRx2I;           // point list for the rx2 I time curve
        private IPointListEdit pListTimeRx2Q;           // point list for the rx2 Q time curve
        private IPointListEdit pListTimeIZoom;          // point list for the zoomed rx1 I time curve
        private IPointListEdit pListTimeQZoom;          // point list for the zoomed rx1 Q time curve
        private IPointListEdit pListTimeRx2IZoom;       // point list for the zoomed rx2 I time curve
        private IPointListEdit pListTimeRx2QZoom;       // point list for the zoomed rx2 Q time curve
        /// <summary>
        /// pListI/pListQ are the targets of the decimating draw methods; Zedgraphdraw_RxCh1,
        /// Zedgraphdraw_RxCh2 and the zoomed variants point them at one channel's lists before
        /// drawing.
        /// </summary>
        private IPointListEdit pListI;                  // I point list currently drawn
        private IPointListEdit pListQ;                  // Q point list currently drawn
        /// <summary>
        /// rxTimeX/rxTimeX1 count I/Q pairs while the point-per-sample paths add Rx1 and Rx2
        /// points.
        /// </summary>
        private int rxTimeX = 0;                // x variable for Rx
        private int rxTimeX1 = 0;               // x1 variable for Rx
        /// <summary>
        /// Time per interleaved buffer index, 1 / RxSamplingRate / 2: at a rate of 100 each index
        /// is 0.005 and each I/Q pair 0.01 on the microsecond axis.
        /// </summary>
        private double ts = 0;                  // time varibale
        /// <summary>
        /// Same value as ts, recomputed by the zoomed draw methods.
        /// </summary>
        private double tsec = 0;                // time sec varibale 

        //----------------------------------------------------------------------------------
        // Constructor
        //----------------------------------------------------------------------------------
        public DataRxPages()
        {
        }

        public void UpdateTrackingCalsCheckBox(int trackingCalToEnable)
        {
        }

        //----------------------------------------------------------------------------------
        // Receive View updates and access methods
        // and the ViewsInterface methods
        //----------------------------------------------------------------------------------

        public ClosingView ClosingDelegate
        {
            get
            {
                return mClosingDelegate;
            }

            set
            {
                mClosingDelegate = value;
            }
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

        /// <summary>
        /// The setter always unchecks cbRawData and uses the value as its Enabled state, so
        /// assigning false leaves raw-data mode off and locked; Update assigns false when the
        /// Config view's mode is GainWithNoCompensation.
        /// </summary>
        public bool DisableRawData
        {
            set
            {
                this.cbRawData.Checked = false;
                this.cbRawData.Enabled = value;
            }
        }

        //----------------------------------------------------------------
        // Property for tracking fft of Rx signals
        public bool b_SignalFFT
        {
            // Raised while UpdateRx1GraphView or UpdateRx2GraphView computes an FFT; those methods
            // check the same flag on the "Transmit Data" view before starting their own, and
            // stopPlotting clears it.
            get;
            set;
        }

        public int PortNum
        {
            get
            {
                return 0;
            }
        }

        public string TCP_Address
        {
            get { return string.Empty; }
        }

        //----------------------------------------------------------------
        // This is the View Interface implementation

        public Telritix.Views.ViewType GetViewType
        {
            get { return ViewType.ANALYSIS; }
        }

        public string GetName
        {
            get { return mViewName; }
        }

        public bool CanLiveAlone
        {
            get
            {
                return false;
            }
        }


        //---------------------------------------------------------------
        // Pausing the capturing of the data
        public void PausePlotting()
        {
            // Pauses only while the loop is meant to run and no save is pending: a pending save is
            // written from inside the capture loop, so it must keep passing until the file is
            // written.
            if (mStopThread == false && bRxTxViewInterfaceSaveOptionRx1 == false && bRxTxViewInterfaceSaveOptionRx2 == false)
            {
                plotPauseEvent.Reset();
            }
        }

        //---------------------------------------------------------------
        // Resuming the capturing of the data
        public void ResumePlotting()
        {
            // A locked display (tab disabled) leaves pause state, channel power and trigger as
            // they are.
            if (tabCntlRxDataPlot.Enabled == false)
            {
                return;
            }
            // Releases a paused loop unless a stop has been requested.
            if (mStopThread == false)
            {
                plotPauseEvent.Set();
            }
            lock (rxLock)
            {
                // Set the Rx capture samples
                dataRxResults1.CalculateMaxMinGainIndexes();
                // The current enable state is read only for its Tx channel, which each power-up
                // call below passes back unchanged so only the Rx side changes.
                DorreRex.Talise.RxOrxChannel rxOrxChanel = default(DorreRex.Talise.RxOrxChannel);
                DorreRex.Talise.TxChannel txChannel = default(DorreRex.Talise.TxChannel);
                apiCalls.API_GetEnableRxTx(ref rxOrxChanel, ref txChannel);
                // A disabled Play button means capture is running, so the channel named by
                // RxChanl_value ("1", "2" or "1 & 2") is powered up; any other text, or a page
                // that is not running, powers Rx off.
                if (this.toolStripPlay.Enabled == false)
                {
                    if (dataRxResults1.RxChanl_value == "1")
                    {
                        apiCalls.API_PowerUpRxTx(DorreRex.Talise.RxOrxChannel.Rx1, txChannel);
                    }
                    else if (dataRxResults1.RxChanl_value == "2")
                    {
                        apiCalls.API_PowerUpRxTx(DorreRex.Talise.RxOrxChannel.Rx2, txChannel);
                    }
                    else if (dataRxResults1.RxChanl_value == "1 & 2")
                    {
                        apiCalls.API_PowerUpRxTx(DorreRex.Talise.RxOrxChannel.Rx1Rx2, txChannel);
                    }
                    else
                    {
                        apiCalls.API_PowerUpRxTx(DorreRex.Talise.RxOrxChannel.RxOff, txChannel);
                    }
                }
                else
                {
                    apiCalls.API_PowerUpRxTx(DorreRex.Talise.RxOrxChannel.RxOff, txChannel);
                }
                // In TDD mode the trigger text becomes TDD_SM_PULSE, otherwise IMMEDIATE; in both
                // cases dataRxResults1.ReceiveTriggerType turns the text into the FPGA trigger
                // that is sent.
                if (TaliseVariables.TddEnabled == true)
                {
                    dataRxResults1.RxTrigger_value = "TDD_SM_PULSE";
                    FpgaTalise.RxTrigger rxTriggerType = dataRxResults1.ReceiveTriggerType();
                    apiCalls.API_SetRxTrigger(rxTriggerType);
                }
                else
                {
                    FpgaTalise.RxTrigger rxTriggerType;
                    // A failure assigning the trigger text is logged, and whatever trigger text is
                    // current is still converted and sent.
                    try
                    {
                        dataRxResults1.RxTrigger_value = "IMMEDIATE";
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Rx Trigger issue");
                        apiCalls.API_LogGUIException(ex);
                    }
                    rxTriggerType = dataRxResults1.ReceiveTriggerType();
                    apiCalls.API_SetRxTrigger(rxTriggerType);
                }
            }
        }

        //---------------------------------------------------------------
        // Stopping the capturing of the data
        public void StopSignalPlotting()
        {
            // Shutdown is signalled before the pause event is set, so a loop blocked on
            // plotPauseEvent wakes, sees plotShutdownEvent and breaks instead of capturing once
            // more.
            plotShutdownEvent.Set();
            plotPauseEvent.Set();
        }

        //---------------------------------------------------------------
        // Lock the display
        public void LockDisplay(bool screenEnabled)
        {
            if (screenEnabled == false)
            {
                tabCntlRxDataPlot.Enabled = false;
            }
            else
            {
                tabCntlRxDataPlot.Enabled = true;   // Enable the MainPanel                
            }
        }

        /// <summary>
        /// Stops any capture when the host reports a disconnect.
        /// </summary>
        public void DisconnectClicked()
        {
            stopPlotting();
        }

        //---------------------------------------------------------------
        // This is equivalent to creating and initializinf a new transmit
        // View.  This View has to be created inside the pannel that is passed
        // to it.
        public bool CreateView(Form owner, Panel panel)
        {
            try
            {
                // Controls are built here rather than in the empty constructor, so nothing that
                // touches a control can be used before this call.
                InitializeComponent();
                // Get the Config View from the MFE view
                ConfigPages configView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                // Without the Config view the tracking calibrations, the shared lock and NpValue
                // are not passed to dataRxResults1.
                if (configView != null)
                {
                    trackingCals = configView.trackingCals1;
                    dataRxResults1.UcTrackingCals = trackingCals; // pass the variables into the dataRxResults view
                    // dataRxResults1 gets the same lock object that this page holds around capture
                    // setup.
                    dataRxResults1.localRxLock = rxLock;
                    dataRxResults1.NpValue = configView.ucJesdConfig1.NpValue;
                }
                // Graphing plot ranges from the setting files
                dbFsMax = DataRxPage.Properties.Settings.Default.dbFs_Max;
                dbFsMin = DataRxPage.Properties.Settings.Default.dbFs_Min;
                // Spectrum dB and ADC-code limits come from saved settings; frequency and time
                // limits are derived from the sampling rate in SetGraphProperties.
                adcCodeMax = DataRxPage.Properties.Settings.Default.ADC_Code_Max;
                adcCodeMin = DataRxPage.Properties.Settings.Default.ADC_Code_Min;
                // The page joins the host panel before any layout work, so RxsplitPlot has a real
                // height when its divider is placed.
                panel.Controls.Add(this);
                this.SaveRxData.Enabled = false;
                SetGraphProperties();
                Update(owner);
                // The divider goes to half the height, e.g. 372 for a 744-pixel splitter; a zero
                // height leaves the default.
                if (RxsplitPlot.Height > 0)
                {
                    RxsplitPlot.SplitterDistance = (RxsplitPlot.Height) / 2;
                }
                // Passes the time graph and the two window spinners to GraphMarker; the instance
                // is not kept in a field.
                GraphMarker marker1 = new GraphMarker(this.zedGraphTime, this.nudMk1, this.nudMk2);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            // Returns true even when an exception was logged during creation.
            return true;
        }


        /// <summary>
        /// Disables all Rx data paths without changing any page state.
        /// </summary>
        public void stopTxRx()
        {
            apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Disable);
        }
        //---------------------------------------------------------------

        // This method destroys the view
        public bool DestroyView(bool final = false)
        {
            // Stop the thread first
            mStopThread = true;
            // Signals the loop, then drops the thread reference; the button reset and writer
            // cleanup below run on the calling thread.
            StopSignalPlotting();
            mWorkerThread = null;

            try
            {
                // If capture was running, the buttons return to idle and the state to STOP.
                if (this.toolStripPlay.Enabled == false)
                {
                    this.toolStripPlay.Enabled = true;
                    this.toolStripStop.Enabled = false;
                    mState = STATE.STOP;
                }

                // A pending save's writer is closed and SaveButton is called with null arguments,
                // which with a flag still set clears both save flags instead of opening a dialog.
                if (bRxTxViewInterfaceSaveOptionRx1 == true)
                {
                    WriteIQDataFileClose(rx1writer);
                    this.SaveButton(null, null);
                }
                if (bRxTxViewInterfaceSaveOptionRx2 == true)
                {
                    WriteIQDataFileClose(rx2writer);
                    this.SaveButton(null, null);
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            if (mWorkerThread != null)
            mWorkerThread.Join();
            // Records whether this was the final destroy; returns true in every case.
            mFinalDestroy = final;
            return true;
        }

        public bool ThreadRunningStatus()
        {
            // Reports not running when no worker is recorded or when ThreadProc has flagged itself
            // finished; false only when a worker reference exists and its loop is active.
            if (mWorkerThread == null)
            return true;
            if (bRxThreadNotRunning == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //---------------------------------------------------------------
        // Enable or disable the view depending on the play state
        public void UpdatePlayEnabled(bool enable)
        {
            // true disables the tab control and false enables it.
            if (enable == true)
            {
                tabCntlRxDataPlot.Enabled = false;
            }
            else
            {
                tabCntlRxDataPlot.Enabled = true;
            }
        }

        //---------------------------------------------------------------
        // update the rxView
        public void Update(object obj)
        {
            // enable the play button
            if (tabCntlRxDataPlot != null)
                tabCntlRxDataPlot.Enabled = true;
            // Rxch selects which channel boxes are usable: 3 enables and ticks both channels on
            // both graphs, 1 only Rx1, 2 only Rx2; other values leave the boxes as they are.
            if (taliseVariables.Rxch == 3)
            {
                cbRX1.Enabled = true;
                cbRX2.Enabled = true;
                cbRX1.Checked = true;
                cbRX2.Checked = true;
                cbFreqRx1.Enabled = true;
                cbFreqRx2.Enabled = true;
                cbFreqRx1.Checked = true;
                cbFreqRx2.Checked = true;
            }
            else if (taliseVariables.Rxch == 1)
            {
                cbRX2.Enabled = false;
                cbRX2.Checked = false;
                cbRX1.Enabled = true;
                cbRX1.Checked = true;
                cbFreqRx1.Checked = true;
                cbFreqRx1.Enabled = true;
                cbFreqRx2.Checked = false;
                cbFreqRx2.Enabled = false;
            }
            else if (taliseVariables.Rxch == 2)
            {
                cbRX1.Enabled = false;
                cbRX1.Checked = false;
                cbRX2.Enabled = true;
                cbRX2.Checked = true;
                cbFreqRx2.Enabled = true;
                cbFreqRx2.Checked = true;
                cbFreqRx1.Enabled = false;
                cbFreqRx1.Checked = false;
            }
            // Then refreshes the results panel, resets unzoomed axes for the current rate and
            // sample count, and sets the raw-data box from the Config view mode.
            dataRxResults1.UpdateCtrl();
            RxView_XYAxisScalePropertiesUpdate();
            ConfigPages configView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            if (configView != null)
            {
                // Raw data is switched off and disabled in GainWithNoCompensation mode and enabled
                // otherwise; both assignments uncheck it.
                if (configView.floatingPoint1.cbMode.SelectedItem.ToString() == "GainWithNoCompensation")
                    DisableRawData = false;
                else
                    DisableRawData = true;
            }
        }

        public void StopPlotting(object obj)
        {
            // An enabled Stop button means capture is running, and only then is it stopped; any
            // non-null argument also disables the tab.
            if (toolStripStop.Enabled == true)
            {
                stopPlotting();
            }
            if (obj != null)
            {
                tabCntlRxDataPlot.Enabled = false;
            }
        }

        public void StopThread()
        {
            // Aborts the worker outright instead of using the shutdown event, then clears the
            // reference and sets mStopThread.
            if (mWorkerThread != null)
            {
                mWorkerThread.Abort();
                mWorkerThread = null;
                mStopThread = true;
            }
        }

        public void stopTrackingCals(bool stopCals)
        {
            stopPlotting();
        }

        //---------------------------------------------------------------
        // This method is used to udpate the frequency info of all views
        public void UpdateFrequencyInfo_AllViews()
        {
            // Refreshes dataRxResults1 and closes the statistics panels, clearing bCalcStat so the
            // next StartAnalysis click opens them again.
            dataRxResults1.UpdateCtrl();
            bCalcStat = false;
            statistics1.Visible = false;
            statistics2.Visible = false;
        }

        public void RxSweepThread()
        {
            // Creates a new cancellable worker on each call and resets gainValue to 255 so a gain
            // sweep starts from the top; stopPlotting ends it through CancelAsync.
            rxThread = new System.ComponentModel.BackgroundWorker();
            rxThread.WorkerReportsProgress = false;
            rxThread.WorkerSupportsCancellation = true;
            rxThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RxThread_DoWork);
            gainValue = 255;
            rxThread.RunWorkerAsync();
        }

        //-----------------------------------------------------------------
        // Method to start the thread and capture the data to plot in the graph
        // Accessed through play button click in the UI
        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            // rxLock is held for the whole start sequence, so ResumePlotting, which the new
            // capture thread calls first, waits until the setup below is finished.
            lock (rxLock)
            {
                // The sweep worker starts before the link and channel checks, so it is running
                // even when those checks return early.
                if (rxSweepDialogBox.StartSweep == true)
                {
                    RxSweepThread();
                }
                // Without Rx link sync an error is shown and the page stays idle.
                if (taliseVariables.RxSyncStatus == false)
                {
                    MessageBox.Show("The Rx Link is not working. Please refer to quick start guide for correct setup.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Rxch 0 converts to false, meaning no channel selected; any non-zero value
                // passes.
                if (Convert.ToBoolean(taliseVariables.Rxch) == false)
                {
                    MessageBox.Show("No Rx channel is selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                try
                {
                    // Zoom is turned back on and the trace counters reset so the first pass draws
                    // from time zero.
                    zedGraphTime.IsEnableZoom = true;
                    zedGraphfreq.IsEnableZoom = true;
                    bstopPlotting = false;      // set the boolean to false to start new capture
                    rxTimeX = 0;
                    rxTimeX1 = 0;
                    this.SaveRxData.Enabled = true;

                    // Buttons switch to the running layout and the state becomes PLAY;
                    // SetGraphProperties rebuilds curves, axes and plot arrays for the current
                    // sample count in between.
                    if (mState == DataRxPages.STATE.STOP)
                    {
                        mState = DataRxPages.STATE.PLAY;
                        this.toolStripPlay.Enabled = false;
                        this.toolStripStop.Enabled = true;
                    }
                    this.toolStripPlay.Enabled = false;
                    SetGraphProperties();
                    this.toolStripStop.Enabled = true;
                    mState = DataRxPages.STATE.PLAY;

                    // mStopThread false marks capture as active, which also keeps the checkbox
                    // handlers from redrawing stored data on their own.
                    mStopThread = false;
                    apiCalls.API_RadioOn();
                    // Hardware setup order: radio on, data paths off while both data movers get a
                    // capture length of twice the sample count, then an immediate trigger, the Rx1
                    // path on and one capture; ThreadProc reconfigures the paths on every pass.
                    apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Disable);
                    apiCalls.API_SetRxCaptures(FpgaTalise.RxCapture.Rx1DataMover, (uint)(dataRxResults1.sampCount * 2));
                    apiCalls.API_SetRxCaptures(FpgaTalise.RxCapture.Rx2DataMover, (uint)(dataRxResults1.sampCount * 2));
                    FpgaTalise.RxTrigger rxTriggerType1 = ReceiveTriggerType();
                    apiCalls.API_SetRxTrigger(rxTriggerType1);

                    apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Rx1);
                    apiCalls.API_CaptureRxData();
                    // A second Play while a worker reference exists reuses it rather than starting
                    // another thread.
                    if (mWorkerThread == null)
                        Start();
                }
                catch (Exception ex)
                {
                    // If there is some error, stop plotting
                    apiCalls.API_LogGUIException(ex);
                    // On any setup failure the page is stopped and the thread markers reset so
                    // Play can be tried again.
                    stopPlotting();
                    fftAnalysisRx1.Stop();
                    fftAnalysisRx2.Stop();
                    mWorkerThread = null;
                    bRxThreadNotRunning = true;
                }
            }
        }

        // Trigger type 
        private FpgaTalise.RxTrigger ReceiveTriggerType()
        {
            // Always returns Immediate; toolStripPlay_Click uses this for the first capture, while
            // the loop asks dataRxResults1 for the configured trigger.
            FpgaTalise.RxTrigger newTrigger = FpgaTalise.RxTrigger.Immediate;
            return newTrigger;
        }

        //-----------------------------------------------------------------
        // Method to perform all capture and preprocessing (starts a background thread)
        // This method updates all the global data, sets the Graph settings, calculates the data and data prepared for plotting, 
        // plots the frequency domain spectra and the time domain graph for the sender
        private void ThreadProc()
        {
            // The stopwatches restart so the first statistics refresh comes about 100 ms into the
            // run.
            fftAnalysisRx1.Reset();
            fftAnalysisRx1.Start();
            fftAnalysisRx2.Reset();
            fftAnalysisRx2.Start();
            bRxThreadNotRunning = false;
            // Powers up the selected channels and sets the trigger before looping; this blocks
            // until toolStripPlay_Click releases rxLock.
            ResumePlotting();
            // Clears a shutdown left by an earlier stop so the new loop does not exit on its first
            // check.
            plotShutdownEvent.Reset();
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "RxthreadProc";
            while (true)
            {
                // Each pass waits while paused, then leaves if shutdown was signalled;
                // StopSignalPlotting sets both events, so a stop also wakes a paused loop.
                plotPauseEvent.WaitOne(Timeout.Infinite);
                if (plotShutdownEvent.WaitOne(0))
                {
                    break;
                }
                // Api.rxOrxLock is held for the whole capture and graph update; other code taking
                // that lock waits until the pass ends.
                lock (TaliseApiCommands.Api.rxOrxLock)
                {
                    // Outside PLAY nothing is captured, but the gain values are still read back
                    // below on every pass.
                    if (mState == STATE.PLAY)
                    {
                        try
                        {
                            // Example: a stored count of 4000 becomes 8192; when the clamped count
                            // differs from sampCount, SetGraphProperties rebuilds arrays and axes
                            // for the new size.
                            if (tempSampCount > maxFileSaveSize)
                                tempSampCount = maxFileSaveSize;
                            if (tempSampCount < minFileSaveSize)
                                tempSampCount = minFileSaveSize;
                            if (dataRxResults1.sampCount != tempSampCount)
                            {
                                SetGraphProperties();
                            }
                            
                            int numToCapture = tempSampCount;
                            int floatOffsetVal;

                            TaliseRxDataFormat readRxDataFormat;
                            
                            // After a Stop click (bstopPlotting) the pass skips capture and calls
                            // stopPlotting; the rest of the pass still scales and draws the
                            // previous data.
                            if (bstopPlotting == false)
                            {
                                // Data paths are turned off and re-enabled from the spectrum
                                // checkboxes on every pass, so ticking or clearing
                                // cbFreqRx1/cbFreqRx2 takes effect at the next capture.
                                apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Disable);

                                
                                if (cbFreqRx1.Checked == true && cbFreqRx2.Checked == false)
                                {
                                    apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Rx1);
                                }
                                else if (cbFreqRx1.Checked == false && cbFreqRx2.Checked == true)
                                {
                                    apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Rx2);
                                }
                                else if (cbFreqRx1.Checked == true && cbFreqRx2.Checked == true)
                                {
                                    apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Rx1Rx2);
                                }
                                else
                                {
                                    // With neither spectrum channel ticked the pass sleeps one
                                    // second and starts over without capturing.
                                    Thread.Sleep(1000);
                                    continue;
                                }


                                // Menu variable selection for each channel
                                UInt16 rxDataPathOptions = 0;
                                // Fresh buffers of numToCapture * 2 values each pass; the capture
                                // result then replaces them for the channel or channels in use.
                                List<int[]> rx1Rx2DataList = new List<int[]>();
                                List<double[]> convertedRx1Rx2DataList = new List<double[]>();
                                this.rxData = new double[numToCapture * 2];
                                this.rxData2 = new double[numToCapture * 2];

                                try
                                {
                                    // The capture selection mirrors the path choice: the Rx1
                                    // mover, the Rx2 mover or both, captured with the trigger and
                                    // sample count from dataRxResults1.
                                    if (cbFreqRx1.Checked == true && cbFreqRx2.Checked == false)
                                    {
                                        rxDataPathOptions = (UInt16)FpgaTalise.RxCapture.Rx1DataMover;
                                    }
                                    if (cbFreqRx1.Checked == false && cbFreqRx2.Checked == true)
                                    {
                                        rxDataPathOptions = (UInt16)FpgaTalise.RxCapture.Rx2DataMover;
                                    }
                                    if (cbFreqRx1.Checked == true && cbFreqRx2.Checked == true)
                                    {
                                        rxDataPathOptions = (UInt16)FpgaTalise.RxCapture.Rx12Data;
                                    }

                                    // Set the trigger
                                    FpgaTalise.RxTrigger rxTrigger = dataRxResults1.ReceiveTriggerType();

                                    // Capture the data
                                    rx1Rx2DataList = apiCalls.API_PerformRxCapture(dataRxResults1.RxNumSmpls_value, rxTrigger, rxDataPathOptions);
                                    // Signed scaling turns the integer capture into doubles; with
                                    // RawData ticked the integer codes are copied over the scaled
                                    // values instead.
                                    convertedRx1Rx2DataList = apiCalls.API_ScaleRxCaptureData(rx1Rx2DataList);  // signed scaling

                                    if (cbRawData.Checked == true)
                                    {
                                        for (int j = 0; j < rx1Rx2DataList.Count; ++j)
                                        {
                                            for (int k = 0; k < rx1Rx2DataList[j].Length; ++k)
                                                convertedRx1Rx2DataList[j][k] = Convert.ToDouble(rx1Rx2DataList[j][k]);
                                        }
                                    }
                                    // RxChanl_value picks which list entries are kept: index 0 is
                                    // Rx1 and index 1 is Rx2, and any value other than "1" or "2"
                                    // takes both.
                                    if (dataRxResults1.RxChanl_value == "1")
                                    {
                                        rxData = convertedRx1Rx2DataList[0];
                                    }
                                    else if (dataRxResults1.RxChanl_value == "2")
                                    {
                                        rxData2 = convertedRx1Rx2DataList[1];
                                    }
                                    else
                                    {
                                        rxData = convertedRx1Rx2DataList[0];
                                        rxData2 = convertedRx1Rx2DataList[1];
                                    }
                                }
                                catch (ThreadAbortException ex)
                                {
                                    // An abort during capture is logged and cancelled with
                                    // ResetAbort, so the loop keeps running.
                                    apiCalls.API_LogGUIException(ex);
                                    Thread.ResetAbort();
                                }
                                catch (Exception ex)
                                {
                                    apiCalls.API_LogGUIException(ex);
                                }
                            }
                            else
                            {
                                stopPlotting();
                            }

                            // Scaling with respect to the data format
                            floatOffsetVal = 32768;

                            // Divisor for the plotted values is 32768 by default and 1 when the
                            // device reports GainCompensationDisabled and RawData is off. Example
                            // in the default case: a raw code of -8192 is stored as -0.25 and
                            // drawn by the time graph as -8192.
                            readRxDataFormat = new TaliseRxDataFormat();
                            readRxDataFormat = apiCalls.API_GetRxDataFormat();
                            if (readRxDataFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.GainCompensationDisabled && cbRawData.Checked == false)
                                floatOffsetVal = 1;

                            // Only the channels allowed by Rxch and ticked on the spectrum graph
                            // are copied into rx1dataplot/rx2dataplot; the others keep their last
                            // content.
                            if (taliseVariables.Rxch == 1)
                            {
                                if (cbFreqRx1.Checked == true)
                                {
                                    for (int i = 0; i < rxData.Length; ++i)
                                    {
                                        rx1dataplot[i] = (rxData[i]) / floatOffsetVal;
                                    }
                                }
                            }
                            else if (taliseVariables.Rxch == 2)
                            {
                                if (cbFreqRx2.Checked == true)
                                {
                                    for (int i = 0; i < rxData2.Length; ++i)
                                    {
                                        rx2dataplot[i] = (rxData2[i]) / floatOffsetVal;
                                    }
                                }
                            }
                            else if (taliseVariables.Rxch == 3)
                            {
                                if (cbFreqRx1.Checked == true)
                                {
                                    for (int i = 0; i < rxData.Length; ++i)
                                    {
                                        rx1dataplot[i] = (rxData[i]) / floatOffsetVal;
                                    }
                                }
                                if (cbFreqRx2.Checked == true)
                                {
                                    for (int i = 0; i < rxData2.Length; ++i)
                                    {
                                        rx2dataplot[i] = (rxData2[i]) / floatOffsetVal;
                                    }
                                }
                            }
                            // Hands the pass to the per-channel update methods that Rxch selects.
                            RxDataGraphUpdateView();
                        }
                        catch (System.Threading.ThreadAbortException ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                            Console.WriteLine("Exception message: {0}", ex.Message);
                            Thread.ResetAbort();
                        }
                        catch (System.Exception ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            Console.WriteLine("Exception message: {0}", ex.Message);
                        }
                    }
                    //----------------------
                    // Get the Gain Values in case they have changed
                    try
                    {
                        // Gain is read back from the device on every pass so the results panel
                        // follows changes made elsewhere.
                        dataRxResults1.RX1Gain_value = Convert.ToInt32(apiCalls.API_GetRx1Gain());
                        dataRxResults1.RX2Gain_value = Convert.ToInt32(apiCalls.API_GetRx2Gain());
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        Console.WriteLine("Exception message: {0}", ex.Message);
                    }
                }
            }
            // On exit the worker marks itself finished: stopwatches stop, the thread reference is
            // dropped and bRxThreadNotRunning is set for ThreadRunningStatus.
            fftAnalysisRx1.Stop();
            fftAnalysisRx2.Stop();
            mWorkerThread = null;
            bRxThreadNotRunning = true;
        }

        /// <summary>
        /// Rxch 1 updates Rx1, 2 updates Rx2, 3 updates both with Rx1 first; other values draw
        /// nothing.
        /// </summary>
        private void RxDataGraphUpdateView()
        {
            if (taliseVariables.Rxch == 1)
            {
                Rx1DataGraphUpdateView();
            }
            else if (taliseVariables.Rxch == 2)
            {
                Rx2DataGraphUpdateView();
            }
            else if (taliseVariables.Rxch == 3)
            {
                Rx1DataGraphUpdateView();
                Rx2DataGraphUpdateView();
            }            
        }

        //----------------------------------------------------------------------------------
        // These method is to update the graph for receiver 1        
        private void Rx1DataGraphUpdateView()
        {
            // A pending Rx1 save is written only while the Rx1 time box is ticked: header, then
            // the unscaled rxData, after which the flag drops so the file is written once.
            if (cbRX1.Checked == true)
            {
                if (bRxTxViewInterfaceSaveOptionRx1 == true)
                {
                    if (rx1writer != null)
                    {
                        using (rx1writer)//Using statement ensures rx1writer is closed even if the code throws an exception.
                        {
                            WriteIQDataFileOpen(rx1writer, rxFileSaveOpt, taliseVariables.RxSamplingRate);
                            WriteIQDataFile(rx1writer, rxFileSaveOpt, rxData);
                            bRxTxViewInterfaceSaveOptionRx1 = false;
                        }
                    }
                }
            }
            // Graphs are drawn only in PLAY, and each graph is skipped while the mouse is held on
            // it.
            if (mState == STATE.PLAY)
            {
                if (mZoomdragFreq == false)
                {
                    UpdateRx1GraphView();
                }
                if (mZoomdragTime == false)
                {
                    UpdateRx1TimeGraphView(rx1dataplot);
                }
                // Statistics refresh at most once per 100 ms of stopwatch time rather than once
                // per capture.
                if (fftAnalysisRx1.ElapsedMilliseconds >= 100)
                {
                    fftAnalysisRx1.Reset();
                    Calc_StatisticsRx1();
                    fftAnalysisRx1.Start();
                }
            }
        }

        /// <summary>
        /// Adds the channel's latest FFT results to the sweep dialog's list; with gain sweeping on,
        /// it steps gainValue down by one and writes it to that channel. Below the channel's
        /// minimum it wraps to the maximum: with a range of 195..255, 195 steps to 194 and is reset
        /// to 255. gainValue is shared, so with both channels enabled each call takes the next
        /// value.
        /// </summary>
        private void PerformSweep(string receiveName, RaldarenMathLibrary.RaldarenMath.FftAnalysis rxData, byte MinGain, byte MaxGain)
        {
            // Add it to the Sweep List
            rxSweepDialogBox.AddFrequencyToList(receiveName, rxData.FundamentalFrequencyMHz, rxData.FundamentalPowerdBFS,
                rxData.ImagePowerdBFS, rxData.ImagePowerdBm, rxData.DcOffsetdBFS);
            // If users chooses to sweep gain then change the gain
            if (rxSweepDialogBox.RxGainSweep == true)
            {
                gainValue -= 1;
                if (receiveName == "Rx1")
                {
                    if (gainValue < dataRxResults1.Rx1GainMin)
                        gainValue = dataRxResults1.Rx1GainMax;
                    apiCalls.API_SetRx1Gain(gainValue);
                }
                else
                {
                    if (gainValue < dataRxResults1.Rx2GainMin)
                        gainValue = dataRxResults1.Rx2GainMax;
                    apiCalls.API_SetRx2Gain(gainValue);
                }
                
            }
        }

        //----------------------------------------------------------------------------------
        // These method is to update the graph for receiver 2
        private void Rx2DataGraphUpdateView()
        {
            // Rx2 counterpart of Rx1DataGraphUpdateView, using rxData2, rx2writer, fftAnalysisRx2
            // and the Rx2 curves of both graphs.
            if (cbRX2.Checked == true)
            {
                if (bRxTxViewInterfaceSaveOptionRx2 == true)
                {
                    if (rx2writer != null)
                    {
                        using (rx2writer)//Using statement ensures rx2writer is closed even if the code throws an exception.
                        {
                            WriteIQDataFileOpen(rx2writer, rxFileSaveOpt, taliseVariables.RxSamplingRate);
                            WriteIQDataFile(rx2writer, rxFileSaveOpt, rxData2);
                            bRxTxViewInterfaceSaveOptionRx2 = false;
                        }
                    }
                }
            }
            if (mState == STATE.PLAY)
            {
                if (mZoomdragFreq == false)
                {
                    UpdateRx2GraphView();
                }
                if (mZoomdragTime == false)
                {
                    UpdateRx2TimeGraphView(rx2dataplot);
                }
                if (fftAnalysisRx2.ElapsedMilliseconds >= 100)
                {
                    fftAnalysisRx2.Reset();
                    Calc_StatisticsRx2();
                    fftAnalysisRx2.Start();
                }
            }
        }

        //----------------------------------------------------------------------------------
        // Starting thread and updating threadDelegate
        private bool Start()
        {
            // Logs the type name as a trace entry, then runs ThreadProc on a new background thread
            // at highest priority; a background thread does not keep the process alive when the
            // application exits.
            Trace.TraceInformation(this.GetType().Name);
            try
            {
                mStopThread = false;
                mThreadDelegate = (() => ThreadProc());
                mWorkerThread = new Thread(mThreadDelegate);
                mWorkerThread.IsBackground = true;
                mWorkerThread.Priority = ThreadPriority.Highest;
                mWorkerThread.Start();
                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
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
            // Reached only on failure: marks the loop stopped, signals both events and returns
            // false.
            mStopThread = true;
            StopSignalPlotting();
            mWorkerThread = null;
            return false;
        }

        //----------------------------------------------------------------
        // This method to check tab control is selected 
        private void UserCntlRxDataPlotChosen(object sender, EventArgs e)
        {
            // Called on VisibleChanged and Click; the only tab page is titled RxDataPlot, so
            // whenever it is selected the state becomes PLAY and redraws are allowed, otherwise
            // STOP with redraws off.
            if (string.Equals(tabCntlRxDataPlot.TabPages[tabCntlRxDataPlot.SelectedIndex].Text, "RxDataPlot"))
            {
                mCurrentTabName = "RxDataPlot";
                mState = STATE.PLAY;
            }
            else
            {
                mCurrentTabName = null;
                mState = STATE.STOP;
            }
        }

        //----------------------------------------------------------------
        // This method is to set the Time graph properties when rx1 and rx2 checkboxes are selected
        private void cbRX1_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws from stored data only once capture has been stopped (mStopThread set); while
            // running, the loop redraws on its next pass, and before the first start nothing is
            // drawn.
            if (mStopThread == true)
            {
                RxTimeGraphDrawCheck();
            }
        }                

        private void cbRX2_CheckedChanged(object sender, EventArgs e)
        {
            if (mStopThread == true)
            {
                RxTimeGraphDrawCheck();
            }
        }

        private void cbFreqRx2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbFreqRx1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbIplot_CheckedChanged(object sender, EventArgs e)
        {
            if (mStopThread == true)
            {
                RxTimeGraphDrawCheck();
            }
        }

        private void cbQplot_CheckedChanged(object sender, EventArgs e)
        {
            if (mStopThread == true)
            {
                RxTimeGraphDrawCheck();
            }
        }

        /// <summary>
        /// The timer stops on its first tick and does nothing else.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
        }

        private void RxsplitResults_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, the right panel must keep half the width (963 pixels gives 481); the
            // spectrum point lists are cleared and both graphs suspended and invalidated.
            RxsplitResults.Panel2MinSize = RxsplitResults.Width / 2;
            if (pListRx != null)
            {
                pListRx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            this.zedGraphfreq.SuspendLayout();
            this.zedGraphfreq.Invalidate();
            this.zedGraphTime.SuspendLayout();
            this.zedGraphTime.Invalidate();
        }

        private void RxsplitPlot_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, each graph panel keeps at least a quarter of the height: 744 pixels
            // gives 186 for each.
            RxsplitPlot.Panel1MinSize = RxsplitPlot.Height/ 4;
            RxsplitPlot.Panel2MinSize = RxsplitPlot.Height  /4;
            if (pListRx != null)
            {
                pListRx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            this.zedGraphfreq.SuspendLayout();
            this.zedGraphfreq.Invalidate();
            this.zedGraphTime.SuspendLayout();
            this.zedGraphTime.Invalidate();
        }

        
        /// <summary>
        /// After the drag the right panel's minimum falls back to panelMinimumSize.
        /// </summary>
        private void RxsplitResults_SplitterMoved(object sender, SplitterEventArgs e)
        {
            RxsplitResults.Panel2MinSize = panelMinimumSize;
            if (pListRx != null)
            {
                pListRx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            this.zedGraphfreq.SuspendLayout();
            this.zedGraphfreq.Invalidate();
            this.zedGraphTime.SuspendLayout();
            this.zedGraphTime.Invalidate();
        }

        /// <summary>
        /// Clears the spectrum lists and repaints both graphs; the next capture pass refills them.
        /// </summary>
        private void RxsplitPlot_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (pListRx != null)
            {
                pListRx.Clear();
            }
            if (pListRx2 != null)
            {
                pListRx2.Clear();
            }
            this.zedGraphfreq.SuspendLayout();
            this.zedGraphfreq.Invalidate();
            this.zedGraphTime.SuspendLayout();
            this.zedGraphTime.Invalidate();
        }
        /// <summary>
        /// Stop acts only through this flag: the Stop button has no Click handler, and the capture
        /// loop calls stopPlotting when it sees the flag.
        /// </summary>
        private void toolStripStop_MouseUp(object sender, MouseEventArgs e)
        {
            bstopPlotting = true;
        }

        //------------------------------------------------------------------
        // Method to stop plotting and clearing the graphs
        private void stopPlotting()
        {
            // Stops the sweep worker and the capture loop and marks the page stopped. It powers
            // the Rx channels down and disables the data paths. The button changes go through
            // Invoke because the capture thread also calls this method.
            if (rxSweepDialogBox.StartSweep == true)
            {
                // The sweep worker is cancelled only while a sweep is active.
                if (rxThread != null)
                {
                    rxThread.CancelAsync();
                }
            }
            // Signals the capture loop and drops its reference; the loop resets the rest of its
            // state when it exits.
            if (mWorkerThread != null)
            {
                StopSignalPlotting();
                mWorkerThread = null;
            }
            mStopThread = true;
            mState = STATE.STOP;
            try
            {
                // Invalidate failures are logged so the remaining cleanup still runs.
                this.zedGraphfreq.Invalidate();
                this.zedGraphTime.Invalidate();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            try
            {
                zedGraphTime.IsEnableZoom = true;
                zedGraphfreq.IsEnableZoom = true;
                this.Invoke((MethodInvoker)delegate()
                {
                    this.toolStripStop.Enabled = false;
                });
                this.Invoke((MethodInvoker)delegate()
                {
                    this.toolStripPlay.Enabled = true;
                });
                this.Invoke((MethodInvoker)delegate()
                {
                    this.SaveRxData.Enabled = false;
                });
                // Clears this view's FFT-busy flag in case the stop arrived while a spectrum was
                // being computed.
                b_SignalFFT = false;
                DorreRex.Talise.RxOrxChannel rxOrxChanel = default(DorreRex.Talise.RxOrxChannel);
                DorreRex.Talise.TxChannel txChannel = default(DorreRex.Talise.TxChannel);
                // Reads the enable state to keep the current Tx channel, so the power-down call
                // turns off only Rx.
                apiCalls.API_GetEnableRxTx(ref rxOrxChanel, ref txChannel);
                apiCalls.API_PowerUpRxTx(DorreRex.Talise.RxOrxChannel.RxOff, txChannel);
                apiCalls.API_EnableRxDataPaths(FpgaTalise.RxDataPath.Disable);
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
            // Ends the capture loop, and closes both writers unless saves are pending on both
            // channels.
            StopSignalPlotting();
            if (bRxTxViewInterfaceSaveOptionRx1 == false || bRxTxViewInterfaceSaveOptionRx2 == false)
            {
                WriteIQDataFileClose(rx1writer);
                WriteIQDataFileClose(rx2writer);
            }
        }

        //----------------------------------------------------------------
        // This method runs the rx sweep until the worker is cancelled
        private void RxThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Instructing the thread to continues to run until it is cancelled.
            while (!rxThread.CancellationPending == true)
            {
                // Each pass while StartSweep is set sweeps the channels Rxch selects (1 or 3 for
                // Rx1, 2 or 3 for Rx2), then sleeps InterruptTime milliseconds; it reads
                // analysisDataRx1/analysisDataRx2, which the capture thread keeps replacing.
                if (rxSweepDialogBox.StartSweep == true)
                {
                    if (taliseVariables.Rxch == 1 | taliseVariables.Rxch == 3)
                    {
                        PerformSweep("Rx1", analysisDataRx1, (byte)dataRxResults1.Rx1GainMin, (byte)dataRxResults1.Rx1GainMax);
                    }
                    if (taliseVariables.Rxch == 2 | taliseVariables.Rxch == 3)
                    {
                        PerformSweep("Rx2", analysisDataRx2, (byte)dataRxResults1.Rx2GainMin, (byte)dataRxResults1.Rx2GainMax);
                    }
                    System.Threading.Thread.Sleep(rxSweepDialogBox.InterruptTime);
                }
            }
        }

        /// <summary>
        /// Disposes the component container, which holds the timer and image list, before the base
        /// control.
        /// </summary>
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
        /// Builds the control tree and wires events: Play click starts capture, Stop reacts only on
        /// MouseUp, the save and statistics buttons call SaveButton and StartAnalysis, both graphs
        /// route zoom, drag, hover and axis clicks to this class, and the page's VisibleChanged and
        /// Click go to UserCntlRxDataPlotChosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataRxPages));
            this.tabPageRxData = new System.Windows.Forms.TabPage();
            this.RxsplitResults = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataRxResults1 = new DataRxResults();
            this.statistics2 = new Analysis.Statistics();
            this.statistics1 = new Analysis.Statistics();
            this.RxsplitPlot = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelRxFreq = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbFreqRx2 = new System.Windows.Forms.CheckBox();
            this.cbFreqRx1 = new System.Windows.Forms.CheckBox();
            this.zedGraphfreq = new ZedGraph.ZedGraphControl();
            this.tableLayoutPanelRxTime = new System.Windows.Forms.TableLayoutPanel();
            this.zedGraphTime = new ZedGraph.ZedGraphControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbMarker2 = new System.Windows.Forms.Label();
            this.lbMarker1 = new System.Windows.Forms.Label();
            this.nudMk2 = new System.Windows.Forms.NumericUpDown();
            this.nudMk1 = new System.Windows.Forms.NumericUpDown();
            this.cbRX2 = new System.Windows.Forms.CheckBox();
            this.cbQplot = new System.Windows.Forms.CheckBox();
            this.cbIplot = new System.Windows.Forms.CheckBox();
            this.cbRX1 = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveRxData = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStats = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabCntlRxDataPlot = new System.Windows.Forms.TabControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cbRawData = new System.Windows.Forms.CheckBox();
            this.tabPageRxData.SuspendLayout();
            this.RxsplitResults.Panel1.SuspendLayout();
            this.RxsplitResults.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitResults)).BeginInit();
            this.RxsplitResults.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.RxsplitPlot.Panel1.SuspendLayout();
            this.RxsplitPlot.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxsplitPlot)).BeginInit();
            this.RxsplitPlot.SuspendLayout();
            this.tableLayoutPanelRxFreq.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelRxTime.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMk2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMk1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabCntlRxDataPlot.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageRxData
            // 
            this.tabPageRxData.AutoScroll = true;
            this.tabPageRxData.BackColor = System.Drawing.Color.White;
            this.tabPageRxData.Controls.Add(this.RxsplitResults);
            this.tabPageRxData.Controls.Add(this.toolStrip1);
            this.tabPageRxData.Controls.Add(this.statusStrip1);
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
            this.RxsplitResults.Panel1MinSize = 178;
            // 
            // RxsplitResults.Panel2
            // 
            this.RxsplitResults.Panel2.CausesValidation = false;
            this.RxsplitResults.Panel2.Controls.Add(this.RxsplitPlot);
            this.RxsplitResults.Size = new System.Drawing.Size(963, 744);
            this.RxsplitResults.SplitterDistance = 195;
            this.RxsplitResults.TabIndex = 200;
            this.RxsplitResults.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.RxsplitResults_SplitterMoved);
            this.RxsplitResults.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.RxsplitResults_SplitterMoving);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.dataRxResults1);
            this.groupBox1.Controls.Add(this.statistics2);
            this.groupBox1.Controls.Add(this.statistics1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 633);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // dataRxResults1
            // 
            this.dataRxResults1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataRxResults1.AutoSize = true;
            this.dataRxResults1.FreqLo = 0D;
            this.dataRxResults1.Fs_Mhz_value = 0D;
            this.dataRxResults1.localRxLock = null;
            this.dataRxResults1.Location = new System.Drawing.Point(4, 16);
            this.dataRxResults1.Margin = new System.Windows.Forms.Padding(2);
            this.dataRxResults1.Name = "dataRxResults1";
            this.dataRxResults1.NpValue = 0;
            this.dataRxResults1.RFLOHz_value = 1.8E+09D;
            this.dataRxResults1.RFLOMhz_value = 1800D;
            this.dataRxResults1.RX1Gain_value = 255;
            this.dataRxResults1.RX2Gain_value = 255;
            this.dataRxResults1.RxChanl_value = "1&2";
            this.dataRxResults1.RxInitCals_enable = false;
            this.dataRxResults1.RxNumSmpls_value = 1D;
            this.dataRxResults1.RxTrigger_value = "IMMEDIATE";
            this.dataRxResults1.sampCount = 0;
            this.dataRxResults1.Size = new System.Drawing.Size(186, 314);
            this.dataRxResults1.TabIndex = 199;
            this.dataRxResults1.TrkCalsHd2PosNeg_value = false;
            this.dataRxResults1.TrkCalsRx1Hd2_enable = true;
            this.dataRxResults1.TrkCalsRx1Hd2_value = false;
            this.dataRxResults1.TrkCalsRx1QEC_enable = true;
            this.dataRxResults1.TrkCalsRx1QEC_value = false;
            this.dataRxResults1.TrkCalsRx2Hd2_enable = true;
            this.dataRxResults1.TrkCalsRx2Hd2_value = false;
            this.dataRxResults1.TrkCalsRx2QEC_enable = true;
            this.dataRxResults1.TrkCalsRx2QEC_value = false;
            this.dataRxResults1.UcInitCals = null;
            this.dataRxResults1.UcTrackingCals = null;
            // 
            // statistics2
            // 
            this.statistics2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statistics2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statistics2.Location = new System.Drawing.Point(9, 478);
            this.statistics2.Margin = new System.Windows.Forms.Padding(5);
            this.statistics2.Name = "statistics2";
            this.statistics2.Size = new System.Drawing.Size(176, 134);
            this.statistics2.TabIndex = 198;
            this.statistics2.Visible = false;
            // 
            // statistics1
            // 
            this.statistics1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statistics1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statistics1.Location = new System.Drawing.Point(9, 335);
            this.statistics1.Margin = new System.Windows.Forms.Padding(5);
            this.statistics1.Name = "statistics1";
            this.statistics1.Size = new System.Drawing.Size(176, 134);
            this.statistics1.TabIndex = 197;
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
            this.RxsplitPlot.Size = new System.Drawing.Size(764, 744);
            this.RxsplitPlot.SplitterDistance = 359;
            this.RxsplitPlot.TabIndex = 0;
            this.RxsplitPlot.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.RxsplitPlot_SplitterMoved);
            this.RxsplitPlot.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.RxsplitPlot_SplitterMoving);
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
            this.tableLayoutPanelRxFreq.Size = new System.Drawing.Size(760, 355);
            this.tableLayoutPanelRxFreq.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbRawData);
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
            // cbFreqRx2
            // 
            this.cbFreqRx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqRx2.AutoSize = true;
            this.cbFreqRx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqRx2.Location = new System.Drawing.Point(705, 9);
            this.cbFreqRx2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqRx2.Name = "cbFreqRx2";
            this.cbFreqRx2.Size = new System.Drawing.Size(45, 17);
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
            this.cbFreqRx1.Location = new System.Drawing.Point(647, 9);
            this.cbFreqRx1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqRx1.Name = "cbFreqRx1";
            this.cbFreqRx1.Size = new System.Drawing.Size(45, 17);
            this.cbFreqRx1.TabIndex = 6;
            this.cbFreqRx1.Text = "Rx1";
            this.cbFreqRx1.UseVisualStyleBackColor = true;
            this.cbFreqRx1.CheckedChanged += new System.EventHandler(this.cbFreqRx1_CheckedChanged);
            // 
            // zedGraphfreq
            // 
            this.zedGraphfreq.Dock = System.Windows.Forms.DockStyle.Fill;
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
            this.zedGraphfreq.Size = new System.Drawing.Size(752, 318);
            this.zedGraphfreq.TabIndex = 869;
            this.zedGraphfreq.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZedGraphFreq_ZoomEvent);
            this.zedGraphfreq.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.ZedGraphfreq_PointValueEvent);
            this.zedGraphfreq.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphfreq_MouseDownEvent);
            this.zedGraphfreq.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphfreq_XAxis_Click);
            this.zedGraphfreq.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphfreq_YAxis_Click);
            this.zedGraphfreq.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphfreq_MouseUpEvent);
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
            this.tableLayoutPanelRxTime.Size = new System.Drawing.Size(760, 377);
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
            this.zedGraphTime.Size = new System.Drawing.Size(752, 340);
            this.zedGraphTime.TabIndex = 195;
            this.zedGraphTime.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.ZedGraphTime_ZoomEvent);
            this.zedGraphTime.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.ZedGraphTime_PointValueEvent);
            this.zedGraphTime.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTime_MouseDownEvent);
            this.zedGraphTime.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTime_XAxis_Click);
            this.zedGraphTime.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTime_YAxis_Click);
            this.zedGraphTime.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.ZedGraphTime_MouseUpEvent);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lbMarker2);
            this.groupBox3.Controls.Add(this.lbMarker1);
            this.groupBox3.Controls.Add(this.nudMk2);
            this.groupBox3.Controls.Add(this.nudMk1);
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
            // lbMarker2
            // 
            this.lbMarker2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMarker2.AutoSize = true;
            this.lbMarker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbMarker2.Location = new System.Drawing.Point(280, 12);
            this.lbMarker2.Name = "lbMarker2";
            this.lbMarker2.Size = new System.Drawing.Size(202, 13);
            this.lbMarker2.TabIndex = 23;
            this.lbMarker2.Text = "FFT Sliding Window End Time (us)";
            // 
            // lbMarker1
            // 
            this.lbMarker1.AutoSize = true;
            this.lbMarker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbMarker1.Location = new System.Drawing.Point(8, 12);
            this.lbMarker1.Name = "lbMarker1";
            this.lbMarker1.Size = new System.Drawing.Size(207, 13);
            this.lbMarker1.TabIndex = 22;
            this.lbMarker1.Text = "FFT Sliding Window Start Time (us)";
            // 
            // nudMk2
            // 
            this.nudMk2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudMk2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nudMk2.Location = new System.Drawing.Point(506, 9);
            this.nudMk2.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.nudMk2.Name = "nudMk2";
            this.nudMk2.Size = new System.Drawing.Size(50, 20);
            this.nudMk2.TabIndex = 17;
            // 
            // nudMk1
            // 
            this.nudMk1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nudMk1.Location = new System.Drawing.Point(237, 9);
            this.nudMk1.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.nudMk1.Name = "nudMk1";
            this.nudMk1.Size = new System.Drawing.Size(50, 20);
            this.nudMk1.TabIndex = 17;
            // 
            // cbRX2
            // 
            this.cbRX2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRX2.AutoSize = true;
            this.cbRX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRX2.Location = new System.Drawing.Point(618, 9);
            this.cbRX2.Name = "cbRX2";
            this.cbRX2.Size = new System.Drawing.Size(45, 17);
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
            this.cbQplot.Location = new System.Drawing.Point(720, 9);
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
            this.cbIplot.Location = new System.Drawing.Point(678, 9);
            this.cbIplot.Name = "cbIplot";
            this.cbIplot.Size = new System.Drawing.Size(29, 17);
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
            this.cbRX1.Location = new System.Drawing.Point(562, 9);
            this.cbRX1.Name = "cbRX1";
            this.cbRX1.Size = new System.Drawing.Size(45, 17);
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
            this.SaveRxData,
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
            // SaveRxData
            // 
            this.SaveRxData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveRxData.Image = ((System.Drawing.Image)(resources.GetObject("SaveRxData.Image")));
            this.SaveRxData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveRxData.Name = "SaveRxData";
            this.SaveRxData.Size = new System.Drawing.Size(23, 22);
            this.SaveRxData.Text = "Save Rx Data";
            this.SaveRxData.Click += new System.EventHandler(this.SaveButton);
            // 
            // toolStripBtnStats
            // 
            this.toolStripBtnStats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStats.Image = global::DataRxPage.Properties.Resources.Stats;
            this.toolStripBtnStats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStats.Name = "toolStripBtnStats";
            this.toolStripBtnStats.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnStats.Text = "Statistics";
            this.toolStripBtnStats.ToolTipText = "Data Analysis";
            this.toolStripBtnStats.Click += new System.EventHandler(this.StartAnalysis);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(5, 774);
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
            // cbRawData
            // 
            this.cbRawData.AutoSize = true;
            this.cbRawData.Location = new System.Drawing.Point(4, 9);
            this.cbRawData.Name = "cbRawData";
            this.cbRawData.Size = new System.Drawing.Size(83, 20);
            this.cbRawData.TabIndex = 8;
            this.cbRawData.Text = "RawData";
            this.cbRawData.UseVisualStyleBackColor = true;
            // 
            // DataRxPages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCntlRxDataPlot);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DataRxPages";
            this.Size = new System.Drawing.Size(1000, 835);
            this.VisibleChanged += new System.EventHandler(this.UserCntlRxDataPlotChosen);
            this.Click += new System.EventHandler(this.UserCntlRxDataPlotChosen);
            this.tabPageRxData.ResumeLayout(false);
            this.tabPageRxData.PerformLayout();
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
            this.tabCntlRxDataPlot.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        //----------------------------------------------------------------
        //      GRAPH FUNCTIONS
        //----------------------------------------------------------------
        // This method sets the settings for the Top graph and adds curves to the graph
        private void SetGraphProperties()
        {
            // Rebuilds both graphs: clears curves, restyles the panes, adds spectrum curves 0
            // (Rx1, blue) and 1 (Rx2, red) and time curves 0–1 (Rx1 I/Q) and 2–3 (Rx2 I/Q), then
            // sizes the plot arrays for sampCount. The update methods fetch curves by these
            // indexes, so the order here is fixed. It runs from Play and CreateView and also from
            // ThreadProc when the sample count changes, which is why the spinner limits go through
            // Invoke.
            try
            {
                int lastSize = 0;
                // Clearing the curve lists drops the old point lists, which is why the update
                // methods fetch their curves by index on every call.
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

                // The plot-count limit follows the current sample count.
                zedGraphTxPlotMaxCount = dataRxResults1.sampCount;
                xyLine = xyPane.AddCurve(string.Empty, null, Color.Blue, SymbolType.None);
                xy1Line = xyPane.AddCurve(string.Empty, null, Color.Red, SymbolType.None);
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

                // Only an unzoomed spectrum gets its limits reset: Y from dbFsMax/dbFsMin, X from
                // configView.graphMinValue up to half the sampling rate (a rate of 100 gives 50).
                if (xyPane.ZoomStack.IsEmpty == true)
                {
                    // Have the Top graph converted to Rx sampling frequency
                    xyPane.YAxis.Scale.Max = (double)dbFsMax;
                    xyPane.YAxis.Scale.Min = (double)dbFsMin;
                    freqMax = (decimal)(taliseVariables.RxSamplingRate / 2.00);
                    ConfigPages configView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                    // If the Config view is missing this throws, and the outer catch logs it with
                    // the rest of the rebuild left undone.
                    freqMin = configView.graphMinValue;
                    xyPane.XAxis.Scale.Min = (double)freqMin;
                    xyPane.XAxis.Scale.Max = (double)freqMax;
                }
                FreqGraphRedraw();
                zedGraphfreq.AxisChange();
                zedGraphfreq.Invalidate();
                //-------------- Time Sender Properties ------------------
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
                // Added in the order the time update methods index them: 0 Rx1 I, 1 Rx1 Q, 2 Rx2
                // I, 3 Rx2 Q.
                timeLine_I = timePane.AddCurve(string.Empty, null, Color.Blue, SymbolType.None);
                timeLine_Q = timePane.AddCurve(string.Empty, null, Color.Red, SymbolType.None);
                timeLine1_I = timePane.AddCurve(string.Empty, null, Color.Green, SymbolType.None);
                timeLine1_Q = timePane.AddCurve(string.Empty, null, Color.MediumPurple, SymbolType.None);
                timeLine_I.Symbol.Fill = new Fill(Color.White, Color.White, 45.0F);
                timeLine_I.Symbol.Size = 9;
                timeLine_I.Symbol.FirstSymbolScaleFactor = 0.5F;
                timePane.YAxisList[0].MajorTic.IsOpposite = false;
                timePane.YAxisList[0].MinorTic.IsOpposite = false;
                timePane.XAxis.MajorTic.IsOpposite = false;
                timePane.XAxis.MinorTic.IsOpposite = false;
                timePane.XAxis.MinorTic.IsAllTics = false;
                timePane.XAxis.MajorTic.IsAllTics = false;
                timePane.YAxisList[0].MajorTic.IsAllTics = false;
                timePane.YAxisList[0].MinorTic.IsAllTics = false;

                // IsOmitMag and Mag = 0 keep the microsecond labels free of a power-of-ten
                // multiplier.
                timePane.XAxis.Title.IsOmitMag = true;
                timePane.XAxis.Scale.Mag = 0;
                // Count before clamping, used below to rescale a zoomed axis.
                lastSize = dataRxResults1.sampCount;
                try
                {
                    // Clearing the time zoom stack sends the code below down the unzoomed branch
                    // unless the clear itself fails.
                    timePane.ZoomStack.Clear();
                    tempSampCount = dataRxResults1.sampCount;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    // If clearing failed, sampCount falls back to RxSamplingRate * 1000 (a rate of
                    // 100 gives 100000) and tempSampCount follows it.
                    dataRxResults1.sampCount = 1;
                    dataRxResults1.sampCount = (int)(taliseVariables.RxSamplingRate * 1000) / dataRxResults1.sampCount;
                    tempSampCount = dataRxResults1.sampCount;
                }
                // Spinner limits are set through Invoke because this method also runs on the
                // capture thread; with 8192 samples at a rate of 100 both window spinners top out
                // at 81.92.
                this.Invoke((MethodInvoker)delegate()
                {
                    this.nudMk1.Maximum = Convert.ToDecimal((double)this.dataRxResults1.sampCount / TaliseVariables.RxSamplingRate);
                });
                this.Invoke((MethodInvoker)delegate()
                {
                    this.nudMk2.Maximum = Convert.ToDecimal((double)this.dataRxResults1.sampCount / TaliseVariables.RxSamplingRate);
                });
                // If the samples is larger than the gains

                if (dataRxResults1.sampCount > maxFileSaveSize)
                    dataRxResults1.sampCount = maxFileSaveSize;    // Max sample for file save is 5.5M.
                if (dataRxResults1.sampCount < minFileSaveSize)
                    dataRxResults1.sampCount = minFileSaveSize;

                // Plot arrays hold interleaved I/Q, so 2 * sampCount values; the window array
                // holds sampCount points of the SingleUpDown window.
                rx1dataplot = new double[2 * dataRxResults1.sampCount];
                rx2dataplot = new double[2 * dataRxResults1.sampCount];
                wnddata = new double[dataRxResults1.sampCount];
                DotNETRoutines.Constants.WindowConstants winConstant = DotNETRoutines.Constants.WindowConstants.SingleUpDown;
                wnddata = Signal.GetWindowArray(dataRxResults1.sampCount, winConstant);
                if (timePane.ZoomStack.IsEmpty == true)
                {
                    // Unzoomed, the time axis spans 0 to sampCount / RxSamplingRate (8192 / 100 =
                    // 81.92) and the Y axis uses the stored ADC limits.
                    timePane.XAxis.Scale.Max = dataRxResults1.sampCount / taliseVariables.RxSamplingRate;
                    timePane.XAxis.Scale.Min = 0;
                    timeMax = (decimal)timePane.XAxis.Scale.Max;
                    timeMin = (decimal)timePane.XAxis.Scale.Min;
                    timePane.YAxis.Scale.Max = (double)adcCodeMax;
                    timePane.YAxis.Scale.Min = (double)adcCodeMin;
                }
                else
                {
                    // Zoomed, the window keeps its place relative to the capture length: 5..20
                    // with lastSize 4000 and a clamped count of 8192 becomes 10.24..40.96.
                    timePane.XAxis.Scale.Max = (timePane.XAxis.Scale.Max / lastSize) * dataRxResults1.sampCount;
                    timePane.XAxis.Scale.Min = (timePane.XAxis.Scale.Min / lastSize) * dataRxResults1.sampCount;
                }
                TimeGraphRedraw();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        //----------------------------------------------------------------------------------
        // This method refreshes the view when new configuration is changed based on new parameters for our plot
        private void RxView_XYAxisScalePropertiesUpdate()
        {
            try
            {
                    // Resets each graph's axes to defaults only when that graph is not zoomed, so
                    // a change of rate or sample count leaves a user's zoom in place.
                    if (xyPane.ZoomStack.IsEmpty == true)
                    {
                        //Top graph Max and Min are Y axis values
                        // Have the Top graph converted to Rx sampling frequency
                        xyPane.YAxis.Scale.Max = (double)dbFsMax;
                        xyPane.YAxis.Scale.Min = (double)dbFsMin;
                        freqMax = (decimal)(taliseVariables.RxSamplingRate / 2.00);
                        ConfigPages configView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                        freqMin = configView.graphMinValue;
                        xyPane.XAxis.Scale.Min = (double)freqMin;
                        xyPane.XAxis.Scale.Max = (double)freqMax;
                    }
                    if (timePane.ZoomStack.IsEmpty == true)
                    {
                        //bottome graph Min and Max are Y axis values
                        timePane.YAxis.Scale.Max = (double)adcCodeMax;
                        timePane.YAxis.Scale.Min = (double)adcCodeMin;
                        timePane.XAxis.Scale.Max = dataRxResults1.sampCount / taliseVariables.RxSamplingRate;
                        timePane.XAxis.Scale.Min = 0;
                        timeMax = (decimal)timePane.XAxis.Scale.Max;
                        timeMin = (decimal)timePane.XAxis.Scale.Min;
                        timePane.XAxis.Scale.Mag = 0;
                    }
                    FreqGraphRedraw();
                    TimeGraphRedraw();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        //----------------------------------------------------------------------------------
        // This method updates the view of the graph when new configuration is changed based on new parameters
        // for Top graph of frequency spectrum
        private void FreqGraphRedraw()
        {
            try
            {
                // Repaints only while the RxDataPlot tab is current and the spectrum is not being
                // dragged; exceptions are logged.
                if (string.Equals(mCurrentTabName, "RxDataPlot") == true)
                {
                    if (mZoomdragFreq == false)
                    {
                        this.zedGraphfreq.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        //----------------------------------------------------------------------------------
        // This method updates the view of the graph when new configuration is changed based on new parameters
        // for Bottom graph of timedomain
        private void TimeGraphRedraw()
        {
            if (string.Equals(mCurrentTabName, "RxDataPlot") == true)
            {
                try
                {
                    // AxisChange recalculates the scale from the current limits before the
                    // invalidate.
                    if (mZoomdragTime == false)
                    {
                        this.zedGraphTime.AxisChange();
                        if (mZoomdragTime == false)
                            this.zedGraphTime.Invalidate();
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
        }
        //----------------------------------------------------------------------------------
        // This method plots the sender frequency- this method is for plotting the Rx1 data in the top graph for frequency domain
        private void UpdateRx1GraphView()
        {
            try
            {
                // With the Rx1 spectrum box clear, curve 0 and its list are emptied and nothing is
                // computed.
                if (cbFreqRx1.Checked == false)
                {
                    zedGraphfreq.GraphPane.CurveList[0].Clear();
                    pListRx.Clear();
                    return;
                }
                try
                {
                    // Building fft spectrum based on filter frequency                    
                    double rxSamplingFreqMhz = 491.52;
                    // Fixed fallback rates are used if reading the sampling rate throws.
                    try
                    {
                        rxSamplingFreqMhz = taliseVariables.RxSamplingRate;
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        rxSamplingFreqMhz = 48000;
                    }
                    // Curve 0 is Rx1 by the order in which SetGraphProperties adds curves.
                    xyLine = zedGraphfreq.GraphPane.CurveList[0] as LineItem;
                    xyLine.Line.IsOptimizedDraw = true;
                    
                    if (xyLine == null)
                        return;
                    pListRx = xyLine.Points as IPointListEdit;
                    if (cbFreqRx1.Checked == true)
                    {
                        try
                        {
                            // The FFT runs only when the "Transmit Data" view is not in the middle
                            // of its own; this view raises b_SignalFFT for the duration, so the
                            // two views take turns, and a skipped turn plots the previous
                            // fftMagnitude again.
                            if (((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data")).b_SignalFFT == false)
                            {
                                b_SignalFFT = true;
                                int[] newArray;
                                // Takes the window chosen by the two spinners out of rxData; an
                                // empty window skips the FFT.
                                SlidingFFTWindow(rxSamplingFreqMhz, out newArray, rxData);
                                if (newArray.Length != 0)
                                {
                                    fftMagnitude = RaldarenMathLibrary.RaldarenMath.ComplexfftAndScale(newArray, rxSamplingFreqMhz, dataRxResults1.NpValue, true, out analysisDataRx1);
                                }
                                b_SignalFFT = false;
                            }
                        }
                        catch (System.Threading.ThreadAbortException ex)
                        {
                            Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                            Console.WriteLine("Exception message: {0}", ex.Message);
                            apiCalls.API_LogGUIException(ex);
                            Thread.ResetAbort();
                        }
                        catch (Exception ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            Console.WriteLine("Exception message: {0}", ex.Message);
                            return;
                        }
                        // Bins are centred on zero: x = (i - N/2) * rate / N. With N = 1024 and a
                        // rate of 100, bin 0 sits at -50, bin 512 at 0 and the last plotted bin,
                        // 1022, at about 49.80.
                        pListRx.Clear();
                        double rxFreqPoints = rxSamplingFreqMhz / fftMagnitude.Length;
                        for (int i = 0; i < fftMagnitude.Length - 1; i++)
                        {
                            pListRx.Add(((i) - fftMagnitude.Length / 2) * rxFreqPoints, fftMagnitude[i]);
                        }
                    }
                    else
                    {
                        pListRx.Clear();
                    }
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    Console.WriteLine("Thread - caught ThreadAbortException - resetting.");
                    Console.WriteLine("Exception message: {0}", ex.Message);
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                // Rx1 repaints only when Rx2's spectrum is off; otherwise the repaint is left to
                // UpdateRx2GraphView, which in the both-channels case runs next and always
                // repaints.
                if (cbFreqRx2.Checked == false)
                {
                    FreqGraphRedraw();
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        //----------------------------------------------------------------------------------
        // ************* Using X and Y Values of the Points Currently Chosen for plotting *************
        private void SlidingFFTWindow(double samplingFreq, out int[] newArray, double[] arrayToCopy)
        {
            double tempFreq = samplingFreq * 2;
            double tempCount1 = 0.0, tempCount2 = 0.0;
            // Spinner values are rounded to whole numbers by Convert.ToInt32 before scaling.
            tempCount1 = tempFreq * Convert.ToInt32(nudMk1.Value);//right-left
            tempCount2 = tempFreq * Convert.ToInt32(nudMk2.Value);

            int sampCount1 = Convert.ToInt32(tempCount1);
            int sampCount2 = Convert.ToInt32(tempCount2);

            // An end at or before the start gives an empty array, which the callers treat as no
            // FFT.
            int array_length = (sampCount2 - sampCount1);
            if (array_length <= 0)
            {
                sampCount2 = 0;
                sampCount1 = 0;
                array_length = 0;
            }
            newArray = new int[array_length];
            // Copying is skipped when the source is shorter than the window length, leaving the
            // array at zeros.
            if (arrayToCopy.Length >= array_length)
            {
                int floatOffsetVal = 1;
                TaliseRxDataFormat readRxDataFormat = new TaliseRxDataFormat();
                readRxDataFormat = apiCalls.API_GetRxDataFormat();
                // In GainCompensationDisabled mode the values are multiplied by 32768 to give
                // integer codes (0.25 becomes 8192); otherwise they are rounded as they are.
                if (readRxDataFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.GainCompensationDisabled)
                    floatOffsetVal = 32768;
                int j = 0;
                for (var i = sampCount1; i < sampCount2; i++)
                {
                    newArray[j++] = Convert.ToInt32(arrayToCopy[i] * floatOffsetVal);
                }
            }
        }

        //----------------------------------------------------------------------------------
        // Time domain plotting- x and y values settings are taken care of in another function- this function is for plotting the Rx1 data to the bottom graph for time domain
        private void UpdateRx1TimeGraphView(double[] data1_temp)
        {
            try
            {
                if (cbRX1.Checked == true)
                {
                    timeLine_I = zedGraphTime.GraphPane.CurveList[0] as LineItem;
                    timeLine_Q = zedGraphTime.GraphPane.CurveList[1] as LineItem;
                    if (timeLine_Q == null)
                        return;
                    if (timeLine_I == null)
                        return;
                    pListTimeRxI = timeLine_I.Points as IPointListEdit;
                    pListTimeRxQ = timeLine_Q.Points as IPointListEdit;

                    // Both lists are emptied on every call, so each update redraws the whole trace
                    // rather than appending.
                    pListTimeRxI.Clear();
                    pListTimeRxQ.Clear();
                    rxTimeX = 0;
                    if (((IPointList)pListTimeRxI).Count >= zedGraphTxPlotMaxCount)
                    {
                        pListTimeRxI.Clear();
                    }
                    if (((IPointList)pListTimeRxQ).Count >= zedGraphTxPlotMaxCount)
                    {
                        pListTimeRxQ.Clear();
                    }
                    rxTimeX = 0;
                    ts = 1.0 / taliseVariables.RxSamplingRate  / 2.00;
                    // Three draw modes: unzoomed with fewer than 4096 values draws every sample,
                    // unzoomed with more decimates, and a zoomed graph redraws only the visible
                    // span.
                    if (zedGraphTime.GraphPane.ZoomStack.IsEmpty == true)
                    {
                        // Optimization for the increasing samples- This is useful for continuous capture also
                        if (data1_temp.Length < 4096)
                        {
                            if (cbIplot.Checked == true && cbQplot.Checked == true)
                            {
                                for (int i = 0; i < data1_temp.Length; i=i+2)
                                {
                                    pListTimeRxI.Add(rxTimeX * ts, data1_temp[i] * rxMaxDataValue);
                                    pListTimeRxQ.Add(rxTimeX++ * ts, data1_temp[i + 1] * rxMaxDataValue);
                                }
                            }
                            else if (cbIplot.Checked == true)
                            {
                                for (int i = 0; i < data1_temp.Length; i = i + 2)
                                {
                                    pListTimeRxI.Add(rxTimeX++ * ts, data1_temp[i] * rxMaxDataValue);
                                }
                            }
                            else if (cbQplot.Checked == true)
                            {
                                // Q-only starts at index 1 and takes every odd index.
                                for (int i = 1; i <= data1_temp.Length; i = i + 2)
                                {
                                    pListTimeRxQ.Add(rxTimeX++ * ts, data1_temp[i] * rxMaxDataValue);
                                }
                            }
                        }
                        else
                        {
                            this.Zedgraphdraw_RxCh1(data1_temp, rxTimeX);
                        }
                    }
                    else
                    {
                        // Uses the control that last raised a time zoom event.
                        ZoomEventRx1Common(zedGraphZoomEventSenderCommon, data1_temp);
                    }
                }
                else
                {
                    pListTimeRxI.Clear();
                    pListTimeRxQ.Clear();
                }
                if (mTimeGraphUpdate == true)
                {
                    TimeGraphRedraw();
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown in a message box with the stack trace rather than logged.
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
            }
        }

        //----------------------------------------------------------------------------------
        // This method plots the sender frequency- this method is for plotting the Rx2 data in the top graph for frequency domain
        private void UpdateRx2GraphView()
        {
            // Rx2 counterpart of UpdateRx1GraphView on curve 1 with rxData2 and analysisDataRx2;
            // it always ends with a spectrum repaint, and most errors are also shown in a message
            // box.
            if (cbFreqRx2.Checked == false)
            {
                zedGraphfreq.GraphPane.CurveList[1].Clear();
                pListRx2.Clear();
                return;
            }
            try
            {
                try
                {
                    // Building fft spectrum based on filter frequency                    
                    double rxSamplingFreqMhz = 491.52;
                    try
                    {
                        rxSamplingFreqMhz = taliseVariables.RxSamplingRate;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                        apiCalls.API_LogGUIException(ex);
                        rxSamplingFreqMhz = 48000;
                    }
                    xy1Line = zedGraphfreq.GraphPane.CurveList[1] as LineItem;
                    xy1Line.Line.IsOptimizedDraw = true;
                    if (xy1Line == null)
                        return;
                    pListRx2 = xy1Line.Points as IPointListEdit;
                    if (cbFreqRx2.Checked == true)
                    {
                        try
                        {
                            if (((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data")).b_SignalFFT == false)
                            {
                                b_SignalFFT = true;
                                int[] newArray;
                                SlidingFFTWindow(rxSamplingFreqMhz, out newArray, rxData2);
                                if (newArray.Length != 0)
                                {
                                    fftMagnitude = RaldarenMathLibrary.RaldarenMath.ComplexfftAndScale(newArray, rxSamplingFreqMhz, dataRxResults1.NpValue, true, out analysisDataRx2);
                                }
                                b_SignalFFT = false;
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
                            MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                            apiCalls.API_LogGUIException(ex);
                            return;
                        }
                        pListRx2.Clear();
                        double rxFreqPoints = rxSamplingFreqMhz / fftMagnitude.Length;
                        for (int i = 0; i < fftMagnitude.Length - 1; i++)
                        {
                            pListRx2.Add(((i) - fftMagnitude.Length / 2) * rxFreqPoints, fftMagnitude[i]);
                        }
                    }
                    else
                    {
                        pListRx2.Clear();
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                    apiCalls.API_LogGUIException(ex);
                }
                FreqGraphRedraw();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        //----------------------------------------------------------------------------------
        // Time domain plotting- x and y values settings are taken care of in another function- this function is for plotting the Rx2 data to the bottom graph for time domain
        private void UpdateRx2TimeGraphView(double[] data2_temp)
        {
            if (cbRX2.Checked == true)
            {
                // Rx2 counterpart of UpdateRx1TimeGraphView on curves 2 and 3, counting pairs in
                // rxTimeX1.
                timeLine1_I = zedGraphTime.GraphPane.CurveList[2] as LineItem;
                timeLine1_Q = zedGraphTime.GraphPane.CurveList[3] as LineItem;
                if (timeLine1_I == null)
                    return;
                if (timeLine1_Q == null)
                    return;
                pListTimeRx2I = timeLine1_I.Points as IPointListEdit;
                pListTimeRx2Q = timeLine1_Q.Points as IPointListEdit;

                pListTimeRx2I.Clear();
                pListTimeRx2Q.Clear();
                rxTimeX1 = 0;
                if (((IPointList)pListTimeRx2I).Count >= zedGraphTxPlotMaxCount)
                {
                    pListTimeRx2I.Clear();
                }
                if (((IPointList)pListTimeRx2Q).Count >= zedGraphTxPlotMaxCount)
                {
                    pListTimeRx2Q.Clear();
                }
                ts = 1.0 / taliseVariables.RxSamplingRate / 2.00;
                rxTimeX1 = 0;
                if (zedGraphTime.GraphPane.ZoomStack.IsEmpty == true)
                {
                    // Optimization for the increasing samples- This is useful for continuous capture also
                    if (data2_temp.Length < 4096)
                    {
                        if (cbIplot.Checked == true && cbQplot.Checked == true)
                        {
                            for (int i = 0; i < data2_temp.Length; i = i + 2)
                            {
                                pListTimeRx2I.Add(rxTimeX1 * ts, data2_temp[i] * rxMaxDataValue);
                                pListTimeRx2Q.Add(rxTimeX1++ * ts, data2_temp[i + 1] * rxMaxDataValue);
                            }
                        }
                        else if (cbIplot.Checked == true)
                        {
                            for (int i = 0; i < data2_temp.Length; i = i + 2)
                            {
                                pListTimeRx2I.Add(rxTimeX1++ * ts, data2_temp[i] * rxMaxDataValue);
                            }
                        }
                        else if (cbQplot.Checked == true)
                        {
                            for (int i = 1; i <= data2_temp.Length; i = i + 2)
                            {
                                pListTimeRx2Q.Add(rxTimeX1++ * ts, data2_temp[i] * rxMaxDataValue);
                            }
                        }
                    }
                    else
                    {
                        this.Zedgraphdraw_RxCh2(data2_temp, rxTimeX1);
                    }
                }
                else
                {
                    ZoomEventRx2Common(zedGraphZoomEventSenderCommon, data2_temp);
                }
            }
            else
            {
                pListTimeRx2I.Clear();
                pListTimeRx2Q.Clear();
            }
            if (mTimeGraphUpdate == true)
            {
                TimeGraphRedraw();
            }
        }

        //----------------------------------------------------------------------------------
        // ************* Method to Plot the Time Sender Graph for different samples *************
        private void Zedgraphdraw_RxCh1(double[] buffer, double timeX)
        {
            // Picks a window so about 1500 min/max steps span the buffer: 16384 values give a
            // window of 10.
            double windowPoints = 1500.0;   // number of windows on the x-axis
            int window = (int)(buffer.Length / windowPoints);
            if (cbRX1.Checked == true)
            {
                pListI = pListTimeRxI;
                pListQ = pListTimeRxQ;
            }
            Zedgraphdraw(buffer, timeX, window);
        }
        private void Zedgraphdraw_RxCh2(double[] buffer, double timeX)
        {
            double windowPoints = 1500.0;   // number of windows on the x-axis
            int window = (int)(buffer.Length / windowPoints);
            if (cbRX2.Checked == true)
            {
                pListI = pListTimeRx2I;
                pListQ = pListTimeRx2Q;
            }
            Zedgraphdraw(buffer, timeX, window);
        }
        private void Zedgraphdraw(double[] buffer, double timeX, int window)
        {
            // i, q should in one sample window
            for (int i = 0; i < buffer.Length; i = i + window)
            {
                double min = double.MaxValue;
                double max = double.MinValue;
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    for (int j = 0; j < (window - 1); j = j + 2)
                    {
                        int temp = i + j;
                        if (temp < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    // x positions are buffer indexes times ts; timeX moves forward a window for
                    // the maximum and back again so Q starts from the same place.
                    pListI.Add(timeX * ts, min * rxMaxDataValue);
                    timeX = timeX + window;
                    pListI.Add(timeX * ts, max * rxMaxDataValue);
                    timeX = timeX - window;
                    min = double.MaxValue;
                    max = double.MinValue;

                    for (int j = 1; j < window; j = j + 2)
                    {
                        int temp = i + j;
                        if (temp < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(timeX * ts, min * rxMaxDataValue);
                    timeX = timeX + window;
                    pListQ.Add(timeX * ts, max * rxMaxDataValue);
                }
                else if (cbIplot.Checked == true)
                {
                    for (int j = 0; j < (window - 1); j = j + 2)
                    {
                        int temp = i + j;
                        if (temp < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListI.Add(timeX * ts, min * rxMaxDataValue);
                    timeX = timeX + window;
                    pListI.Add(timeX * ts, max * rxMaxDataValue);
                }
                else if (cbQplot.Checked == true)
                {
                    for (int j = 1; j < window; j = j + 2)
                    {
                        //we only read data in boundary when the data is less than window
                        int temp = i + j;
                        if (temp < buffer.Length)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(timeX * ts, min * rxMaxDataValue);
                    timeX = timeX + window;
                    pListQ.Add(timeX * ts, max * rxMaxDataValue);
                }
            }
        }
        //----------------------------------------------------------------------------------
        // These methods redraw the time graph data when the graph is zoomed
        private void ZoomEventRx1Common(ZedGraphControl sender, double[] data1_temp)
        {
            double[] data1_1 = new double[1];
            // Acts only when the sender allows zooming in either direction and has a master pane;
            // Play and stopPlotting turn zoom on.
            if (sender.IsEnableVZoom == true || sender.IsEnableHZoom == true)
            {
                if (sender.MasterPane != null)
                {
                    if (pListTimeRxI != null && pListTimeRxQ != null)
                    {
                        pListTimeRxI.Clear();
                        pListTimeRxQ.Clear();
                    }
                    if (cbRX1.Checked == true)
                    {
                        data1_1 = data1_temp;
                        // The zoom lists are the regular Rx1 lists, so the zoomed points land in
                        // curves 0 and 1.
                        pListTimeIZoom = pListTimeRxI;
                        pListTimeQZoom = pListTimeRxQ;
                        ZoomedRx1Data(sender, data1_1);
                    }
                }
            }
        }
        private void ZoomEventRx2Common(ZedGraphControl sender, double[] data2_temp)
        {
            double[] data2_1 = new double[1];
            if (sender.IsEnableVZoom == true || sender.IsEnableHZoom == true)
            {
                if (sender.MasterPane != null)
                {
                    if (pListTimeRx2I != null && pListTimeRx2Q != null)
                    {
                        pListTimeRx2I.Clear();
                        pListTimeRx2Q.Clear();
                    }
                    if (cbRX2.Checked == true)
                    {
                        data2_1 = data2_temp;
                        pListTimeRx2IZoom = pListTimeRx2I;
                        pListTimeRx2QZoom = pListTimeRx2Q;
                        ZoomedRx2Data(sender, data2_1);
                    }
                }
            }
        }

        // This method is for plotting the Rx1 data for the Bottom graph when Zoomed in for frequency time domain
        private void ZoomedRx1Data(ZedGraphControl sender, double[] rxBuffer)
        {
            double zoomDis = 0.0;
            double zoomStart = 0.0, zoomEnd = 0.0;
            tsec = 1.0 / (taliseVariables.RxSamplingRate * 2.00);
            // zoomstart can be negative
            zoomStart = ((Axis)sender.GraphPane.XAxis).Scale.Min * taliseVariables.RxSamplingRate * 2.00;
            // Example at a rate of 100 with the axis at 10..30: start 2000 becomes 1998 and end
            // 6000 becomes 6002 when the buffer is long enough, a span of 4004. An odd start such
            // as 2001 - 2 = 1999 is raised to 2000.
            if (zoomStart > 2)
                zoomStart -= 2;
            if (((int)zoomStart % 2) != 0)
                zoomStart += 1;
            // to let extend the buffer length
            zoomEnd = ((Axis)sender.GraphPane.XAxis).Scale.Max * taliseVariables.RxSamplingRate * 2.00; 
            if (zoomEnd < rxBuffer.Length - 2)
                zoomEnd += 2;
            //Considers the negative scale
            zoomDis = (zoomEnd - zoomStart); 
            //set the zoom in data points to maximum 4096 points
            if (zoomDis < 4096)
            {
                // Spans under 4096 values draw every sample in range with x = index * tsec, so the
                // first point of the example sits at 9.99; wider spans go to the decimating draw.
                pListTimeIZoom.Clear();
                pListTimeQZoom.Clear();
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    if (pListTimeIZoom == null || pListTimeQZoom == null)
                    {
                        this.TimeGraphRedraw();
                    }
                    else
                    {
                        for (int i = (int)zoomStart; i < zoomEnd && i < rxBuffer.Length; i = i + 2, zoomStart = zoomStart + 2)
                        {
                            pListTimeIZoom.Add(zoomStart * tsec, rxBuffer[i] * rxMaxDataValue);
                            pListTimeQZoom.Add(zoomStart * tsec, rxBuffer[i + 1] * rxMaxDataValue);
                        }
                    }
                }
                else if (cbIplot.Checked == true)
                {
                    for (int i = (int)zoomStart; i < zoomEnd && i < rxBuffer.Length; i = i + 2, zoomStart = zoomStart + 2)
                    {
                        pListTimeIZoom.Add(zoomStart * tsec, rxBuffer[i] * rxMaxDataValue);
                    }
                }
                else if (cbQplot.Checked == true)
                {
                    for (int i = ((int)zoomStart + 1); i < zoomEnd && i < rxBuffer.Length; i = i + 2, zoomStart = zoomStart + 2)
                    {
                        pListTimeQZoom.Add(zoomStart * tsec, rxBuffer[i] * rxMaxDataValue);
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeRx1(rxBuffer, zoomEnd, zoomStart);
            }
        }
        /// <summary>
        /// Rx2 counterpart of ZoomedRx1Data; a conversion error is logged and leaves zoomDis at 0,
        /// which takes the per-sample path.
        /// </summary>
        private void ZoomedRx2Data(ZedGraphControl sender, double[] rxBuffer)
        {
            double zoomStart = 0.0, zoomEnd = 0.0,zoomDis = 0.0;
            try
            {
                tsec = 1.0 / (taliseVariables.RxSamplingRate * 2.00);
                zoomStart = ((Axis)sender.GraphPane.XAxis).Scale.Min * taliseVariables.RxSamplingRate  * 2.00;
                if (zoomStart > 2)
                    zoomStart -= 2;
                if (((int)zoomStart % 2) != 0)
                    zoomStart += 1;
                zoomEnd = ((Axis)sender.GraphPane.XAxis).Scale.Max * taliseVariables.RxSamplingRate  * 2.00;
                if (zoomEnd < rxBuffer.Length - 2)
                    zoomEnd += 2;
                zoomDis = (zoomEnd - zoomStart);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            if (zoomDis < 4096)
            {
                pListTimeRx2IZoom.Clear();
                pListTimeRx2QZoom.Clear();
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    if (pListTimeRx2IZoom == null || pListTimeRx2QZoom == null)
                    {
                        this.TimeGraphRedraw();
                    }
                    else
                    {
                        for (int i = (int)zoomStart; i < zoomEnd && i < rxBuffer.Length; i = i + 2, zoomStart = zoomStart + 2)
                        {
                            pListTimeRx2IZoom.Add(zoomStart * tsec, rxBuffer[i] * rxMaxDataValue);
                            pListTimeRx2QZoom.Add(zoomStart * tsec, rxBuffer[i + 1] * rxMaxDataValue);
                        }
                    }
                }
                else if (cbIplot.Checked == true)
                {
                    for (int i = ((int)zoomStart); i < zoomEnd && i < rxBuffer.Length; i = i + 2, zoomStart = zoomStart + 2)
                    {
                        pListTimeRx2IZoom.Add(zoomStart * tsec, rxBuffer[i] * rxMaxDataValue);
                    }
                }
                else if (cbQplot.Checked == true)
                {
                    for (int i = ((int)zoomStart + 1); i < zoomEnd && i < rxBuffer.Length; i = i + 2, zoomStart = zoomStart + 2)
                    {
                        pListTimeRx2QZoom.Add(zoomStart * tsec, rxBuffer[i] * rxMaxDataValue);
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeRx2(rxBuffer, zoomEnd, zoomStart);
            }
        }

        //----------------------------------------------------------------------------------
        // ************* Method to Plot the Time Sender Graph for different samples *************
        private void Zedgraphdraw_TimeRx1(double[] buffer, double bufferend, double bufferstart)
        {
            // Picks a window so about 2048 steps cover the zoomed span; it is reached only for
            // spans of 4096 or more, so the window is at least 2.
            double windowPoints = 2048.0;   // number of windows on the x-axis
            int window = (int)((bufferend - bufferstart) / windowPoints);
            if (cbRX1.Checked == true)
            {
                pListI = pListTimeRxI;
                pListQ = pListTimeRxQ;
            }
            ZedTimegraphdraw(buffer, bufferend, bufferstart, window);
        }
        private void Zedgraphdraw_TimeRx2(double[] buffer, double bufferend, double bufferstart)
        {
            double windowPoints = 2048.0;   // number of windows on the x-axis
            int window = (int)((bufferend - bufferstart) / windowPoints);
            if (cbRX2.Checked == true)
            {
                pListI = pListTimeRx2I;
                pListQ = pListTimeRx2Q;
            }
            ZedTimegraphdraw(buffer, bufferend, bufferstart, window);
        }
        /// <summary>
        /// Same min/max decimation as Zedgraphdraw, but over indexes bufferstart..bufferend of the
        /// whole buffer, with x starting at bufferstart * tsec so the trace lines up with the
        /// zoomed axis.
        /// </summary>
        private void ZedTimegraphdraw(double[] buffer, double bufferend, double bufferstart, int window)
        {
            // i, q should in one sample window
            for (int i = (int)bufferstart; i < bufferend; i = i + window)
            {
                double min = double.MaxValue;
                double max = double.MinValue;
                if (cbIplot.Checked == true && cbQplot.Checked == true)
                {
                    for (int j = 0; j < (window - 1); j = j + 2)
                    {
                        int temp = i + j;
                        // Samples at or past bufferend are skipped within a step.
                        if (temp < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListI.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListI.Add(bufferstart * tsec, max * rxMaxDataValue);
                    bufferstart = bufferstart - window;
                    min = double.MaxValue;
                    max = double.MinValue;

                    for (int j = 1; j < window; j = j + 2)
                    {
                        int temp = i + j;
                        if (temp < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListQ.Add(bufferstart * tsec, max * rxMaxDataValue);
                }
                else if (cbIplot.Checked == true)
                {
                    for (int j = 0; j < (window - 1); j = j + 2)
                    {
                        int temp = i + j;
                        if (temp < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListI.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListI.Add(bufferstart * tsec, max * rxMaxDataValue);
                }
                else if (cbQplot.Checked == true)
                {
                    for (int j = 1; j < window; j = j + 2)
                    {
                        int temp = i + j;
                        if (temp < bufferend)
                        {
                            double value = buffer[i + j];
                            if (value < min)
                                min = value;
                            if (value > max)
                                max = value;
                        }
                    }
                    pListQ.Add(bufferstart * tsec, min * rxMaxDataValue);
                    bufferstart = bufferstart + window;
                    pListQ.Add(bufferstart * tsec, max * rxMaxDataValue);
                }
            }
        }

        //----------------------------------------------------------------------------------
        // The times graph zoom event handler for the rx data
        private void ZedGraphTime_ZoomEvent(ZedGraphControl sender, ZedGraph.ZoomState oldState, ZedGraph.ZoomState newState)
        {
            // Stores the sender for the time update methods, keeps the X axis from going below
            // zero, and resets the X axis to the full capture once the zoom stack is empty or both
            // X limits are automatic.
            zedGraphZoomEventSenderCommon = sender;
            try
            {
                try
                {
                    if (sender.GraphPane.XAxis.Scale.Min < 0)
                    {
                        sender.GraphPane.XAxis.Scale.Min = 0;
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                if (timePane.ZoomStack.IsEmpty == true || (timePane.XAxis.Scale.MinAuto && timePane.XAxis.Scale.MaxAuto))
                {
                    // Have the Bottom graph converted to Rx sampling frequency
                    timePane.XAxis.Scale.Max = dataRxResults1.sampCount / taliseVariables.RxSamplingRate;
                    timePane.XAxis.Scale.Min = 0;
                    timePane.XAxis.Scale.Mag = 0;
                }
                // Redraws the traces for the new range from the stored plot arrays.
                RxTimeGraphDrawCheck();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            // Then clamps Y into -33000..33000 (a zoom to 40000 is cut to 33000), X max to 100000
            // and X min to 0, and stores the result as the limits the axis dialogs start from.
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

        // The graph zoom event handler for the Time graph
        private void RxTimeGraphDrawCheck()
        {
            // Empties all four time lists and redraws each ticked channel from
            // rx1dataplot/rx2dataplot, so a checkbox or zoom change shows without a new capture.
            if (pListTimeRxI != null && pListTimeRxQ != null)
            {
                pListTimeRxI.Clear();
                pListTimeRxQ.Clear();
            }
            if (pListTimeRx2I != null && pListTimeRx2Q != null)
            {
                pListTimeRx2I.Clear();
                pListTimeRx2Q.Clear();
            }
            if (cbRX1.Checked == true)
            {
                UpdateRx1TimeGraphView(rx1dataplot);
            }
            if (cbRX2.Checked == true)
            {
                UpdateRx2TimeGraphView(rx2dataplot);
            }
            TimeGraphRedraw();
        }

        // The graph zoom event handler for the frequency DFT graph
        private void ZedGraphFreq_ZoomEvent(ZedGraphControl sender, ZedGraph.ZoomState oldState, ZedGraph.ZoomState newState)
        {
            // An empty zoom stack or fully automatic X axis resets the spectrum X range to
            // -rate/2..rate/2, e.g. -50..50 at a rate of 100.
            try
            {
                if ((xyPane.ZoomStack.IsEmpty == true) || ((xyPane.XAxis.Scale.MinAuto == true) && (xyPane.XAxis.Scale.MaxAuto == true)))
                {
                    // Have the Top graph converted to Rx sampling frequency
                    xyPane.XAxis.Scale.Max = taliseVariables.RxSamplingRate / 2.00;
                    xyPane.XAxis.Scale.Min = -taliseVariables.RxSamplingRate / 2.00;
                    FreqGraphRedraw();
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            // Then clamps Y into -200..100 and X max to rate/2; an X min at or below -rate/2 is
            // replaced by the Config view's graphMinValue. The final limits are stored for the
            // axis dialogs.
            if (xyPane.YAxis.Scale.Max >= (double)dbFsMaximumValue)
            {
                xyPane.YAxis.Scale.Max = (double)dbFsMaximumValue;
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
            if (xyPane.XAxis.Scale.Max >= taliseVariables.RxSamplingRate / 2.00)
            {
                xyPane.XAxis.Scale.Max = taliseVariables.RxSamplingRate / 2.00;
            }
            if (xyPane.XAxis.Scale.Min <= -(taliseVariables.RxSamplingRate / 2.00))
            {
                ConfigPages configView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                xyPane.XAxis.Scale.Min = Convert.ToDouble(configView.graphMinValue);
            }
            dbFsMax = (decimal)xyPane.YAxis.Scale.Max;
            dbFsMin = (decimal)xyPane.YAxis.Scale.Min;
            freqMax = (decimal)xyPane.XAxis.Scale.Max;
            freqMin = (decimal)xyPane.XAxis.Scale.Min;
        }
        //----------------------------------------------------------------------------------
        // Mouse Down Event - Mouse Dragging
        private bool ZedGraphTime_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Returning false lets the graph control carry on with its own mouse handling; the
            // flag only holds back updates while the button is down.
            mZoomdragTime = true;
            return false;
        }
        // Mouse Up Event - Mouse Dragging
        private bool ZedGraphTime_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            mZoomdragTime = false;
            return false;
        }
        // Mouse Up Event - Mouse Dragging
        private bool ZedGraphfreq_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Releases the spectrum for updates on the next pass.
            mZoomdragFreq = false;
            return false;
        }
        // Mouse Down Event - Mouse Dragging
        private bool ZedGraphfreq_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            mZoomdragFreq = true;
            return false;
        }

        // This is the event handler that displays the x and y co-ordinates wherever one hovers the mouse in the frequency graph (Top graph)
        private string ZedGraphfreq_PointValueEvent(ZedGraphControl sender,
                                        GraphPane pane,
                                        CurveItem curve,
                                        int iPt)
        {
            try
            {
                // Hover text shows both values with two decimals, e.g. (12.3456, -40.1) as (12.35,
                // -40.10); an error gives null.
                PointPair pt = curve[iPt];
                var tempLocalVal = string.Format("({0:n2}, {1:n2})",
                           pt.X,
                           pt.Y);
                return tempLocalVal;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            return null;
        }

        // This is the event handler that displays the x and y co-ordinates wherever one hovers the mouse in the time graph (Bottom graph)
        private string ZedGraphTime_PointValueEvent(ZedGraphControl sender,
                                        GraphPane pane,
                                        CurveItem curve,
                                        int iPt)
        {
            try
            {
                PointPair pt = curve[iPt];
                // Time-graph hover shows X with two decimals and the ADC value unformatted.
                var tempLocalVal = string.Format("({0:n2}, {1})",
                           pt.X,
                           pt.Y);
                return tempLocalVal;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            return null;
        }

        //----------------------------------------------------------------------------------
        // ************* Parameters *************
        // The X- axis  click event handler for the FFT Graph (Top graph)
        private bool ZedGraphfreq_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // Opens the parameter dialog at the cursor; its spinner bounds come from
            // TxSamplingRate / 2, while the accepted minimum is then checked against
            // RxSamplingRate / 2.
            AxisParam.AxisParamForm axisParamForm = new AxisParam.AxisParamForm();
            axisParamForm.Text = "Rx_Frequency_Parameters";
            axisParamForm.lblMin.Text = "Freq Min(MHz)";
            axisParamForm.lblMax.Text = "Freq Max(MHz)";
            axisParamForm.nudMaxMaximum = (decimal)(taliseVariables.TxSamplingRate / 2);
            axisParamForm.nudMaxMinimum = (decimal)(-(taliseVariables.TxSamplingRate / 2));
            axisParamForm.nudMinMaximum = (decimal)(taliseVariables.TxSamplingRate / 2);
            axisParamForm.nudMinMinimum = (decimal)(-(taliseVariables.TxSamplingRate / 2));
            axisParamForm.nudMaxValue.Value = freqMax;
            axisParamForm.nudMinValue.Value = freqMin;
            axisParamForm.Location = Cursor.Position;
            axisParamForm.ShowDialog();
            // Both drag flags are cleared once the modal dialog closes, so both graphs resume
            // updating.
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisParamForm.Result == true)
            {
                axisParamForm.Result = false;
                try
                {
                    // A minimum at or above rate/2 is lowered to rate/2 before being applied.
                    if (axisParamForm.MinValue >= (decimal)(taliseVariables.RxSamplingRate / 2))
                        axisParamForm.MinValue = (decimal)(taliseVariables.RxSamplingRate / 2);
                    if (axisParamForm.MaxValue <= (decimal)(-(taliseVariables.RxSamplingRate / 2)))
                    {
                        ConfigPages configView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                        freqMin = configView.graphMinValue;
                    }
                    // Accepted limits go to the axis, the stored limits and the settings object,
                    // then the spectrum repaints.
                    xyPane.XAxis.Scale.Max = (double)axisParamForm.MaxValue;
                    xyPane.XAxis.Scale.Min = (double)axisParamForm.MinValue;
                    freqMax = axisParamForm.MaxValue;
                    freqMin = axisParamForm.MinValue;
                    DataRxPage.Properties.Settings.Default.Freq_Max = freqMax;
                    DataRxPage.Properties.Settings.Default.Freq_Min = freqMin;
                    FreqGraphRedraw();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        //The Y- axis click event handler for the DFT graph (Top graph)
        private bool ZedGraphfreq_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // Y-axis dialog for the spectrum in steps of 5 within -200..100; accepted limits are
            // applied, stored and written to the settings object.
            AxisParam.AxisParamForm axisParamForm = new AxisParam.AxisParamForm();
            axisParamForm.Text = "Rx_DBFS_Parameters";
            axisParamForm.lblMin.Text = "dbFs Min";
            axisParamForm.lblMax.Text = "dbFs Max";
            axisParamForm.nudMaxMaximum = dbFsMaximumValue;
            axisParamForm.nudMaxMinimum = dbFsMinimumValue;
            axisParamForm.nudMaxValue.Increment = 5;
            axisParamForm.nudMinMaximum = dbFsMaximumValue;
            axisParamForm.nudMinMinimum = dbFsMinimumValue;
            axisParamForm.nudMinValue.Increment = 5;
            axisParamForm.nudMaxValue.Value = dbFsMax;
            axisParamForm.nudMinValue.Value = dbFsMin;
            axisParamForm.Location = Cursor.Position;
            axisParamForm.ShowDialog();
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisParamForm.Result == true)
            {
                axisParamForm.Result = false;
                try
                {
                    xyPane.YAxis.Scale.Max = (double)axisParamForm.MaxValue;
                    xyPane.YAxis.Scale.Min = (double)axisParamForm.MinValue;
                    dbFsMax = axisParamForm.MaxValue;
                    dbFsMin = axisParamForm.MinValue;
                    DataRxPage.Properties.Settings.Default.dbFs_Max = dbFsMax;
                    DataRxPage.Properties.Settings.Default.dbFs_Min = dbFsMin;
                    FreqGraphRedraw();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        //The X- axis click event handler for the time domain graph (Bottom graph)
        private bool ZedGraphTime_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // Time X-axis dialog: both spinners range from their minimums up to sampCount /
            // RxSamplingRate.
            AxisParam.AxisParamForm axisParamForm = new AxisParam.AxisParamForm();
            axisParamForm.Text = "Rx_Time_Parameters";
            axisParamForm.lblMin.Text = "Time Min(usec)";
            axisParamForm.lblMax.Text = "Time Max(usec)";
            axisParamForm.nudMaxMaximum = (decimal)(dataRxResults1.sampCount / taliseVariables.RxSamplingRate);
            axisParamForm.nudMaxMinimum = timeMaxMinimumValue;
            axisParamForm.nudMinMaximum = (decimal)(dataRxResults1.sampCount / taliseVariables.RxSamplingRate);
            axisParamForm.nudMinMinimum = timeMinMinimumValue;
            axisParamForm.nudMaxValue.Value = timeMax;
            axisParamForm.nudMinValue.Value = timeMin;
            axisParamForm.Location = Cursor.Position;
            axisParamForm.ShowDialog();
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisParamForm.Result == true)
            {
                axisParamForm.Result = false;
                decimal tempMax = axisParamForm.MaxValue;
                decimal tempMin = axisParamForm.MinValue;
                try
                {
                    // A maximum past the capture length is cut to it: with 8192 samples at a rate
                    // of 100, 90 becomes 81.92.
                    if (tempMax >= (decimal)(dataRxResults1.sampCount / taliseVariables.RxSamplingRate))
                        tempMax = (decimal)(dataRxResults1.sampCount / taliseVariables.RxSamplingRate);
                    timePane.XAxis.Scale.Max = (double)tempMax;
                    timePane.XAxis.Scale.Min = (double)tempMin;
                    timeMax = tempMax;
                    timeMin = tempMin;
                    DataRxPage.Properties.Settings.Default.Time_Max = timeMax;
                    DataRxPage.Properties.Settings.Default.Time_Min = timeMin;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                TimeGraphRedraw();
            }
            return false;
        }

        //The Y- axis click event handler for the time domain graph (Bottom graph)
        private bool ZedGraphTime_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // ADC-code Y-axis dialog in steps of 100 within -33000..33000; accepted limits are
            // applied, stored, written to settings and repainted.
            AxisParam.AxisParamForm axisParamForm = new AxisParam.AxisParamForm();
            axisParamForm.Text = "Rx_ADC_Code_Parameters";
            axisParamForm.lblMin.Text = "ADC Code Min";
            axisParamForm.lblMax.Text = "ADC Code Max";
            axisParamForm.nudMaxMaximum = adcMaximumValue;
            axisParamForm.nudMaxMinimum = adcMinimumValue;
            axisParamForm.nudMaxValue.Increment = 100;
            axisParamForm.nudMinMaximum = adcMaximumValue;
            axisParamForm.nudMinMinimum = adcMinimumValue;
            axisParamForm.nudMinValue.Increment = 100;
            axisParamForm.nudMaxValue.Value = adcCodeMax;
            axisParamForm.nudMinValue.Value = adcCodeMin;
            axisParamForm.Location = Cursor.Position;
            axisParamForm.ShowDialog();
            mZoomdragFreq = false;
            mZoomdragTime = false;
            if (axisParamForm.Result == true)
            {
                axisParamForm.Result = false;
                try
                {
                    timePane.YAxis.Scale.Max = (double)axisParamForm.MaxValue;
                    timePane.YAxis.Scale.Min = (double)axisParamForm.MinValue;
                    adcCodeMax = axisParamForm.MaxValue;
                    adcCodeMin = axisParamForm.MinValue;
                    DataRxPage.Properties.Settings.Default.ADC_Code_Max = adcCodeMax;
                    DataRxPage.Properties.Settings.Default.ADC_Code_Min = adcCodeMin;
                    TimeGraphRedraw();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        //----------------------------------------------------------------
        //      SAVE DATA METHODS
        //----------------------------------------------------------------
        // This button click saves the Rx data to a file
        private void SaveButton(object sender, EventArgs e)
        {
            // Works as a toggle: with a save still pending, a click cancels it by clearing both
            // flags, and when capture is stopped it also signals the capture loop to end.
            if ((bRxTxViewInterfaceSaveOptionRx1 == true) || (bRxTxViewInterfaceSaveOptionRx2 == true))
            {
                SaveRxData.Enabled = true;
                bRxTxViewInterfaceSaveOptionRx1 = false;
                bRxTxViewInterfaceSaveOptionRx2 = false;
                if (mState == STATE.STOP)
                {
                    mStopThread = true;
                    StopSignalPlotting();
                    mWorkerThread = null;
                }
            }
            else
            {
                // Otherwise asks for a file; the 1-based filter index selects the format.
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "VSA Format|*.txt|No Header(Tab delimited)|*.txt|No Header(Comma delimited)|*.txt";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if (saveFileDialog1.FilterIndex == 1)
                    {
                        rxFileSaveOpt = FileOptionEnum.AddHeader;
                    }
                    else if (saveFileDialog1.FilterIndex == 2)
                    {
                        rxFileSaveOpt = FileOptionEnum.NoHeader_TabDelimited;
                    }
                    else if (saveFileDialog1.FilterIndex == 3)
                    {
                        rxFileSaveOpt = FileOptionEnum.NoHeader_CommaDelimited;
                    }
                    SaveRxData.Enabled = true;
                    try
                    {
                        // Open a file
                        if ((cbRX1.Checked == true) && (cbRX2.Checked == true))
                        {
                            // Both channels: each name gets a suffix inserted before the first
                            // ".txt", so capture.txt gives capture_Rx1.txt and capture_Rx2.txt,
                            // and a name already ending in the channel's suffix is used as is. A
                            // name without ".txt" makes Insert throw, which the catch logs before
                            // any flag is set.
                            int i = saveFileDialog1.FileName.IndexOf(".txt");
                            if (cbRX1.Checked == true)
                            {
                                if (saveFileDialog1.FileName.EndsWith("_Rx1.txt") == false)
                                    rx1SaveDataFile = saveFileDialog1.FileName.Insert(i, "_Rx1");
                                else
                                    rx1SaveDataFile = saveFileDialog1.FileName;
                                rx1writer = new StreamWriter((rx1SaveDataFile));
                            }
                            if (cbRX2.Checked == true)
                            {
                                if (saveFileDialog1.FileName.EndsWith("_Rx2.txt") == false)
                                    rx2SaveDataFile = saveFileDialog1.FileName.Insert(i, "_Rx2");
                                else
                                    rx2SaveDataFile = saveFileDialog1.FileName;
                                rx2writer = new StreamWriter((rx2SaveDataFile));
                            }
                            // The flags go up once the writers are open: the capture thread writes
                            // as soon as it sees them, and a closed writer from an earlier save
                            // would leave the new file empty.
                            bRxTxViewInterfaceSaveOptionRx1 = true;
                            bRxTxViewInterfaceSaveOptionRx2 = true;
                        }
                        else
                        {
                            // One channel: only the ticked channel's writer is opened with the
                            // chosen name; with neither ticked nothing is opened.
                            if (cbRX1.Checked == true)
                            {
                                rx1SaveDataFile = saveFileDialog1.FileName;
                                rx1writer = new StreamWriter((rx1SaveDataFile));
                                bRxTxViewInterfaceSaveOptionRx1 = true;
                            }
                            else if (cbRX2.Checked == true)
                            {
                                rx2SaveDataFile = saveFileDialog1.FileName;
                                rx2writer = new StreamWriter((rx2SaveDataFile));
                                bRxTxViewInterfaceSaveOptionRx2 = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                    }
                }
            }
        }

        //----------------------------------------------------------------
        // Methods for writing the Rx data to a file
        //----------------------------------------------------------------
        // This method writes the Rx data file header
        private void WriteIQDataFileOpen(StreamWriter writer, FileOptionEnum fileSaveOption, double rxSamplingRate)
        {
            // A text header is written only for AddHeader; the other formats start straight with
            // data.
            if (fileSaveOption == FileOptionEnum.AddHeader)
            {
                try
                {
                    writer.WriteLine("InputZoom\tTRUE");
                    // Centre frequency is RxloFreq * 1000000 cast to ulong, e.g. 2400.5 gives
                    // 2400500000.
                    writer.WriteLine("InputCenter\t{0}", (ulong)(taliseVariables.RxloFreq * 1000000));
                    writer.WriteLine("InputRange\t1.0");
                    writer.WriteLine("InputRefImped\t50.0");
                    writer.WriteLine("XStart\t0.0");
                    // Sample spacing 1 / (rate * 1000000) with 20 decimals: a rate of 100 gives
                    // 0.00000001000000000000.
                    writer.WriteLine("XDelta\t{0:f20}", 1 / (rxSamplingRate * 1000000));
                    writer.WriteLine("XDomain\t2");
                    writer.WriteLine("XUnit\tSec");
                    writer.WriteLine("YUnit\tV");
                    // The valid range is the centre plus and minus Bw * 0.6 (1.2 / 2), each cast
                    // to ulong.
                    writer.WriteLine("FreqValidMax\t{0}", (ulong)((taliseVariables.RxloFreq * 1000000) + (taliseVariables.Bw * 1.2 / 2)));
                    writer.WriteLine("FreqValidMin\t{0}", (ulong)((taliseVariables.RxloFreq * 1000000) - (taliseVariables.Bw * 1.2 / 2)));
                    writer.WriteLine("Y");
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
        }

        // This method saves the Rx data to a file
        private void WriteIQDataFile(StreamWriter writer, FileOptionEnum fileSaveOption, double[] dataToSave)
        {
            int numDataToWrite;
            //_rxData scaling

            int floatOffsetVal = 1;
            // Converts to integers: values are multiplied by 32768 in GainCompensationDisabled
            // mode with RawData off and by 1 otherwise, then rounded by Convert.ToInt32 (0.25
            // becomes 8192).
            int[] dataToSave_temp = new int[dataToSave.Length];
            TaliseRxDataFormat readRxDataFormat = new TaliseRxDataFormat();
            readRxDataFormat = apiCalls.API_GetRxDataFormat();
            if (readRxDataFormat.FormatSelect == TaliseRxDataFormat.RxDataFormatModes.GainCompensationDisabled && cbRawData.Checked == false)
                floatOffsetVal = 32768;
            for (int i = 0; i < dataToSave_temp.Length; i++)
            {
                dataToSave_temp[i] = Convert.ToInt32(dataToSave[i] * floatOffsetVal);
            }
            numDataToWrite = dataToSave.Length;
            // Buffers of more than twice maxFileSaveSize values (11000000) throw after conversion
            // and before anything is written.
            if (numDataToWrite > maxFileSaveSize * 2)
            {
                throw new Exception("Tx/Rx data file has more than 8M samples");
            }
            // Write I followed by Q followed by I.....
            int i1 = 0;
            // One I/Q pair per line: tab-separated for the header and tab formats, comma-separated
            // for the comma format; a failing line is logged and the loop moves to the next pair.
            do
            {
                try
                {
                    if (fileSaveOption == FileOptionEnum.AddHeader)
                    {
                        writer.WriteLine(String.Format("{0:d}\t{1:d}", dataToSave_temp[i1], dataToSave_temp[i1 + 1]));
                    }
                    else if (fileSaveOption == FileOptionEnum.NoHeader_TabDelimited)
                    {
                        writer.WriteLine(String.Format("{0:d}\t{1:d}", dataToSave_temp[i1], dataToSave_temp[i1 + 1]));
                    }
                    else if (fileSaveOption == FileOptionEnum.NoHeader_CommaDelimited)
                    {
                        writer.WriteLine(String.Format("{0:d},{1:d}", dataToSave_temp[i1], dataToSave_temp[i1 + 1]));
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    dataToSave[i1] = 0;
                }
                i1 = i1 + 2;
            } while (i1 < numDataToWrite);
            // Closes the writer once all pairs are written.
            WriteIQDataFileClose(writer);
        }

        // This method closes the Rx data file
        private void WriteIQDataFileClose(StreamWriter writer)
        {
            // Null-safe close for writers that were never opened.
            if (writer != null)
            {
                writer.Close();
            }
        }


        //----------------------------------------------------------------
        // This method is for starting the analysis of the Rx data
        private void StartAnalysis(object sender, EventArgs e)
        {
            // Toggles the statistics panels: the first click shows a panel for each channel Rxch
            // selects, the next hides both.
            if (bCalcStat == false)
            {
                if (taliseVariables.Rxch == 1 || taliseVariables.Rxch == 3)
                {
                    if (taliseVariables.Rxch == 3)
                    {
                        statistics2.Location = new System.Drawing.Point(9, 478);
                    }
                    statistics1.StatsName = "Rx1 Stats";
                    statistics1.Visible = true;
                    statistics1.DisplayStatisticsTable();
                }
                if (taliseVariables.Rxch == 2 || taliseVariables.Rxch == 3)
                {
                    // Rx1 always takes the upper slot (y 335); Rx2 takes the upper slot when shown
                    // alone and the lower one (y 478) when both are shown.
                    if (taliseVariables.Rxch == 2)
                    {
                        statistics2.Location = new System.Drawing.Point(9, 335);
                    }
                    else
                    {
                        statistics2.Location = new System.Drawing.Point(9, 478);
                    }
                    statistics2.StatsName = "Rx2 Stats";
                    statistics2.Visible = true;
                    statistics2.DisplayStatisticsTable();
                }
                bCalcStat = true;
            }
            else
            {
                statistics1.Visible = false;
                statistics2.Visible = false;
                bCalcStat = false;
            }
        }

        // This method is for calculating the statistics of the Rx1 data
        private void Calc_StatisticsRx1()
        {
            // Copies the latest Rx1 FFT results into the panel and shows them through Invoke,
            // since this is called from the capture thread.
            if (bCalcStat == true)
            {
                statistics1.FundFreq = analysisDataRx1.FundamentalFrequencyMHz;
                statistics1.FundPower = analysisDataRx1.FundamentalPowerdBFS;
                statistics1.ImagePowerdBFS = analysisDataRx1.ImagePowerdBFS;
                statistics1.ImagePowerdBc = analysisDataRx1.ImagePowerdBm;
                statistics1.DcOffset = analysisDataRx1.DcOffsetdBFS;
                this.Invoke((MethodInvoker)delegate()
                {
                    statistics1.DisplayStats();
                });
            }
        }

        // This method is for calculating the statistics of the Rx2 data
        private void Calc_StatisticsRx2()
        {
            // Rx2 counterpart, using analysisDataRx2 and statistics2.
            if (bCalcStat == true)
            {
                statistics2.FundFreq = analysisDataRx2.FundamentalFrequencyMHz;
                statistics2.FundPower = analysisDataRx2.FundamentalPowerdBFS;
                statistics2.ImagePowerdBFS = analysisDataRx2.ImagePowerdBFS;
                statistics2.ImagePowerdBc = analysisDataRx2.ImagePowerdBm;
                statistics2.DcOffset = analysisDataRx2.DcOffsetdBFS;
                this.Invoke((MethodInvoker)delegate()
                {
                    statistics2.DisplayStats();
                });
            }
        }
    }
}
