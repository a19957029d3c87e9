/*
 * Drives the board's transmit side from a WinForms view. It either builds one or two tones per
 * channel or reads I/Q text files, turns them into interleaved 16-bit DAC codes, writes them into
 * FPGA RAM through the Api singleton and starts transmission. It then plots the signal's spectrum
 * and time trace with ZedGraph. A Play click runs under txLock: it checks the Tx link and channel
 * mask, stops any transmission, reads tone settings and launches ThreadProc on a background
 * thread, which loads the RAM, draws once and then waits on two ManualResetEvents for redraw
 * requests raised by the checkbox handlers through *Temp flags and ResumePlotting. Tone settings
 * must be in gen/genTx2 before Play, since GenerateSignal indexes their first entries. Stop aborts
 * that thread, powers Tx down and disables the data paths, while a separate BackgroundWorker steps
 * a tone or the LO across a range and reads levels from a spectrum analyser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;
using TaliseApiCommands;
using Telritix.Generic;
using System.ComponentModel.Composition;

using Telritix.AxisParam;
using TxSweep;
using DataGridViewNumericUpDownElements;
using ZedGraph;
using FpgaTalise = DorreRex.FpgaTalise;
using RxOrxChannel = DorreRex.Talise.RxOrxChannel;
using TxChannel = DorreRex.Talise.TxChannel;
using PllName = DorreRex.Talise.PllName;


namespace Telritix.Views
{
    /// <summary>
    /// Exported to a MEF container under ITransceiverInterface. The class also implements
    /// IViewsInterface, and the spectrum methods read the b_SignalFFT flag of the "Receive Data"
    /// view through that interface before running their own FFT.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ITransceiverInterface))]
    public class DataTxPages : UserControl, ITransceiverInterface, IViewsInterface
    {
        #region VARIABLE INITIALIZATION

        /// <summary>
        /// Last FFT result, read as real/imaginary pairs. The Tx1 and Tx2 spectrum methods both
        /// write it under mLock and then read it, so each overwrites the other's result.
        /// </summary>
        private double[] fftdata;
        

        /// <summary>
        /// Point size applied to every title and scale label of both panes. SetGraphProperties also
        /// clears IsFontsScaled, so the size stays fixed when the control is resized.
        /// </summary>
        private static int graphScaleFont = 13;
        /// <summary>
        /// Minimum panel size, in pixels, that the splitter handlers restore once a drag ends;
        /// larger minimums apply while a drag is in progress.
        /// </summary>
        private static int ganelMinimumSize = 25;

      
        /// <summary>
        /// File layout for saved I/Q data. SaveTxButton maps the save dialog's filter indexes 1, 2
        /// and 3 onto these values in order, and WriteIQDataFileOpen writes header lines only for
        /// AddHeader.
        /// </summary>
        public enum FileOptionEnum
        {
            AddHeader = 0,
            NoHeader_TabDelimited,
            NoHeader_CommaDelimited
        }
        /// <summary>
        /// Format used by the next save; it stays AddHeader until the user picks another filter in
        /// SaveTxButton.
        /// </summary>
        private FileOptionEnum txFileSaveOpt = FileOptionEnum.AddHeader;
        /// <summary>
        /// Volatile because the worker thread and the UI thread both read and write it. While it is
        /// true, the checkbox handlers redraw the graphs themselves on the UI thread instead of
        /// leaving that to the worker loop.
        /// </summary>
        private volatile bool mStopThread = false;
        private bool mFinalDestroy = false;
        /// <summary>
        /// Selects the signal source: true builds tones from gen/genTx2, false plays the loaded
        /// files. A file load clears it and the undo button sets it again. It also picks the
        /// time-axis length (maxFrameSize or timeSize) and the multiplier the time plots apply.
        /// </summary>
        private bool bToneGeneration = true;
        /// <summary>
        /// Read by TxDataGraphUpdateView: when set, the spectrum is recomputed and the flag
        /// cleared. SetGraphProperties and the restart helpers force it true, so the first pass
        /// after a reset always redraws.
        /// </summary>
        private bool bTxFreqPlotChOptionChanged = true;
        /// <summary>
        /// Same role as the spectrum flag, for the time-domain trace.
        /// </summary>
        private bool bTxchIQdataOptionChanged = false;
        /// <summary>
        /// Written by the UI checkbox handlers in place of the flags above. Each worker loop pass
        /// copies both Temp flags into the real flags under mLock and clears them, so a change made
        /// between passes is acted on once, in the next pass.
        /// </summary>
        private bool bTxFreqPlotChOptionChangedTemp = true;
        private bool bTxchIQdataOptionChangedTemp = false;
        /// <summary>
        /// Result of the last ReadAndRemoveHeader call. ReadTxDataVector uses it to decide whether
        /// to skip past the "Y" line before reading samples.
        /// </summary>
        private bool bHeaderAvailable = false;
        /// <summary>
        /// Cleared at the start of ThreadProc and set again as its last step. ThreadRunningStatus
        /// reports idle when this is true or when no worker thread exists.
        /// </summary>
        private bool bTxThreadNotRunning = true;
        private ClosingView mClosingDelegate = null;
        private ViewsMEFHandler mViews = null;
        private string mViewName = "Transmit Data";
        /// <summary>
        /// The redraw helpers call AxisChange and Invalidate only while this names the plot tab, so
        /// no repaint work is done while the tone tab is shown.
        /// </summary>
        private string mCurrentTabName = "TxDataPlot";
        /// <summary>
        /// Threshold on the time-axis span. Below 10 axis units the time plot switches from min/max
        /// decimation to drawing every sample through zedgraphTimeGraphViewExpansion.
        /// </summary>
        private const double timepaneScaleMin = 10;
        /// <summary>
        /// Shared command channel to the hardware; every RAM write, trigger, power and data-path
        /// call in this view goes through this instance.
        /// </summary>
        private TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;
        private Telritix.Generic.UpdateStatus1 loadingData = null;
        /// <summary>
        /// This field and taliseVariables hold the same Variables.Instance, so either name reads
        /// the same sampling rate, channel mask (Txch) and link status.
        /// </summary>
        private static Variables TaliseVariables = Variables.Instance;
        private static Variables taliseVariables = Variables.Instance;
        /// <summary>
        /// Shared sweep dialog. Its StartSweep flag makes Play launch the analyser sweep and makes
        /// ThreadProc skip loading any data.
        /// </summary>
        private static TxSweepDialogBox txSweepDialogBox1 = TxSweepDialogBox.Instance;
        private TrackingCals trackingCals = null;

        /// <summary>
        /// Serialises the Play and Stop handlers, ResumePlotting, the RAM-write sequences in
        /// ThreadProc and file saves. CreateView also hands it to dataTxResults1 as LocalTxLock, so
        /// that control takes the same lock.
        /// </summary>
        private object txLock = new object();

        /// <summary>
        /// Set by StartPlotting and cleared by the undo button. While true, file playback sizes
        /// both channels' buffers to maxFrameSize instead of the file's line count, and
        /// ReadTxDataVector uses maxFrameSize for the time-axis length.
        /// </summary>
        private bool loadDifferentFileSize = false;

        private Thread mWorkerThread;
        private ThreadStart mThreadDelegate;
        /// <summary>
        /// PLAY lets the worker loop redraw. STOP can be set by Stop, by the tab switch or by the
        /// loop itself, and makes each pass skip drawing.
        /// </summary>
        public enum STATE { STOP, PAUSE, PLAY };
        private STATE mState = STATE.STOP;
        /// <summary>
        /// Mirrors the "Normalize Data To 14 Bits" checkbox cell. When true, ReadTxDataVector sets
        /// the file multiplier to 32767 instead of the file's own peak.
        /// </summary>
        private bool txScaling = false;
        /// <summary>
        /// Longest sample count loaded since the last Play, which resets it to 0. In file mode the
        /// time axis ends at timeSize / TxSamplingRate.
        /// </summary>
        private int timeSize = 0;
        /// <summary>
        /// Sample count declared for Tx1 when both channels transmit tones. GenerateSignal and
        /// CalculateSamples always set it to maxFrameSize.
        /// </summary>
        private int numSamplesTx1 = 0;

        /// <summary>
        /// Current axis limits of both graphs, kept so the axis dialogs open pre-filled. The zoom
        /// handlers and the dialogs write them back after every change.
        /// </summary>
        decimal dbFsMax = 0, dbFsMin = 0, freqMax = 0, freqMin = 0, dacCodeMax = 0, dacCodeMin = 0, timeMax = 0, timeMin = 0;
        /// <summary>
        /// Fixed clamp limits: dBFS between -200 and 100 for the spectrum, time between 0 and
        /// 100000, DAC codes between -100000 and 100000. The zoom handlers pull any axis end
        /// outside these back to the limit.
        /// </summary>
        decimal dbFsMinimumValue = -200;
        decimal dbFsMaximumValue = 100;
        decimal timeMinMinimumValue = 0;
        decimal timeMaxMinimumValue = 1;
        decimal timeMaxMaximumValue = 100000;
        decimal dacMinimumValue = -100000;
        decimal dacMaximumValue = 100000;

        double[] tx1iData;
        double[] tx1qData;
        double[] tx2iData;
        double[] tx2qData;
        /// <summary>
        /// Per-channel 16-bit DAC codes, the values actually sent to RAM; they are zeroed in place
        /// when the worker loop ends normally.
        /// </summary>
        short[] cifrTx1iData;
        short[] cifrTx1qData;
        short[] cifrTx2iData;
        short[] cifrTx2qData;
        /// <summary>
        /// Linear gain from the scaling cells, 10^(dB/20). The cells span -100 to 0 dB, so -6 dB
        /// gives about 0.501 and -20 dB gives 0.1. Only ThreadProc's file branch sets these.
        /// </summary>
        double logTx1;
        double logTx2;

        enum TxScalingRows
        {
            ScalingRequired,
            Tx1_LoadedFileAmplitude,
            Tx2_LoadedFileAmplitude
        }

        enum TxTableColumns
        {
            HeaderColumn,
            UserColumn
        }

        /// <summary>
        /// Samples per tone frame, 100 times the selected rate in MHz. Every tone buffer, the RAM
        /// sample count in tone mode and the GetNumSamples target range are based on it.
        /// </summary>
        int maxFrameSize = 0;
        /// <summary>
        /// Length of the tone-mode arrays that ThreadProc allocates. Play and the undo button set
        /// it to maxFrameSize, and ReadTxDataVector sets it to the loaded length.
        /// </summary>
        int cifrTxBufferSize = 0;
        /// <summary>
        /// Sample lines in each loaded file after header lines are subtracted; 0 for a channel with
        /// no file or one that is not selected.
        /// </summary>
        int tx1DataCount = 0;
        int tx2DataCount = 0;
        /// <summary>
        /// Interleaved I,Q codes written to RAM in tone mode. Play clears them, and GenerateSignal
        /// appends 2 × maxFrameSize entries per channel, padding the unselected channel with the
        /// same number of zeros.
        /// </summary>
        List<short> tx1Data = new List<short>();
        List<short> tx2Data = new List<short>();
        /// <summary>
        /// Tx2 samples as interleaved normalised I,Q doubles. GenerateSignal fills it in tone mode,
        /// and Tx2UpdateGraphFreqView rebuilds it from tx2iData/tx2qData in file mode.
        /// </summary>
        double[] tx2ComplexData = null;
        /// <summary>
        /// Tx1 counterpart of tx2ComplexData; the time plots and zoom routines read both through
        /// these two fields.
        /// </summary>
        double[] txComplexData = null;

        /// <summary>
        /// Tone settings dialog. CreateView creates it, and btToneParams_Click builds a new one
        /// whenever the previous instance has been disposed.
        /// </summary>
        ToneParameters toneParameters1 = null;
        /// <summary>
        /// Editor cells that InitScalingDataGridView installs into the scaling grid. They are kept
        /// as fields so ThreadProc and the click handler read the same cell objects the grid shows.
        /// </summary>
        DataGridViewCheckBoxCell cbScalingRequired;
        DataGridViewNumericUpDownCell nudTx1Amplitude;
        DataGridViewNumericUpDownCell nudTx2Amplitude;
        /// <summary>
        /// Tone count per channel, set through updateCount/updateTx2Count. GenerateSignal adds a
        /// second tone only when the count exceeds 1. With both channels selected, a channel whose
        /// count is 0 gets no new FFT length and no plot.
        /// </summary>
        int tx1Count = 0;
        int tx2Count = 0;
        /// <summary>
        /// Complex sample count fed to the FFT for each channel; the spectrum methods cap it at
        /// 8192 before windowing.
        /// </summary>
        int primeNumberofSamplesTx1 = 0;
        int primeNumberofSamplesTx2 = 0;
        /// <summary>
        /// Multiplier that turns normalised file samples back into DAC codes; it stays 29000 until
        /// ReadTxDataVector sets it from a file.
        /// </summary>
        int maxDigitalScaling = 29000;
        /// <summary>
        /// Paths of the files loaded for each channel. Null means no file, and ThreadProc then
        /// reads nothing for that channel.
        /// </summary>
        string tx1DataFilename = null;
        string tx2DataFilename = null;
        /// <summary>
        /// Paths the next save writes to, chosen in SaveTxButton.
        /// </summary>
        string tx1SaveDataFile = null;
        string tx2SaveDataFile = null;
        /// <summary>
        /// True when both ends of the time axis were automatic at the last zoomEventCommon call.
        /// The time-plot methods then redraw the full default range even if the zoom stack is not
        /// empty.
        /// </summary>
        bool setScaleToDefault = false;
        /// <summary>
        /// Tone parameters per channel. createGen/createGen2 size the arrays and
        /// updateGen/updateGen2 fill them. Only entries 0 and 1 are read, and entry 0 must exist
        /// for every selected channel before Play.
        /// </summary>
        DotNETRoutines.SigGen.GeneratorParameters[] gen;
        DotNETRoutines.SigGen.GeneratorParameters[] genTx2;

        private Mutex txMut = new Mutex();

        /// <summary>
        /// Runs TxThread_DoWork for the analyser sweep; Stop cancels it through CancelAsync.
        /// </summary>
        BackgroundWorker txThread;
        /// <summary>
        /// Save request raised by SaveTxButton. TxDataGraphUpdateView clears it at the end of every
        /// pass, so one request saves only the data of the next graph update.
        /// </summary>
        bool bSaveOption = false;
        TxFileSaveOption txFileSaveOption1 = null;
        System.IO.StreamWriter tx1Writer = null;
        System.IO.StreamWriter tx2Writer = null;
        /// <summary>
        /// Multiplier the time plots apply in tone mode. The undo button resets it to 32768, and
        /// ReadTxDataVector overwrites it with maxFrameSize.
        /// </summary>
        private int txMaxDataValue = 32768;
        private int tempPrimeNumberofSamplesCh1 = 0;
        private int tempPrimeNumberofSamplesCh2 = 0;
        /// <summary>
        /// Guards the swap of the Temp flags into the real flags and the FFT calls, so a swap and
        /// an FFT in this view cannot interleave with another one.
        /// </summary>
        private readonly object mLock = new object();

        /// <summary>
        /// ManualResetEvent object instantiated to control the pausing of plotting thread
        /// </summary>
        private readonly ManualResetEvent plotPauseEvent = new ManualResetEvent(true);

        /// <summary>
        /// ManualResetEvent object instantiated to control the shut down of plotting thread
        /// </summary>
        private readonly ManualResetEvent plotShutdownEvent = new ManualResetEvent(false);

        //Tx sweep state
        private double currentFreq = 0;
        /// <summary>
        /// True for the first DoWork pass after TxSweepThread, which configures the analyser
        /// instead of measuring; later passes restart data and read levels.
        /// </summary>
        private bool configJustOnce = true;
        /// <summary>
        /// Current RF LO in Hz for the sweep. The first DoWork pass replaces it with the frequency
        /// the analyser marker actually finds.
        /// </summary>
        private long loFreq = 0;
        /// <summary>
        /// Fixed 98304-entry RAM image for the sweep. DoWork copies the generated tone into it and
        /// always declares 98304 samples, so the tone data must fit within it.
        /// </summary>
        private short[] myTxTempData = new short[98304];

        //Graph state
        private GraphPane xyPane;
        /// <summary>
        /// Time pane. Like xyPane it is fetched again from its control by SetGraphProperties, so
        /// the zoom and axis code always works on the current pane.
        /// </summary>
        private GraphPane timePane;
        private LineItem xyLine;
        private LineItem timeLine_I;
        private LineItem timeLine_Q;
        private LineItem xy1Line;
        private LineItem time1Line_I;
        private LineItem time1Line_Q;
        /// <summary>
        /// Start index on the interleaved buffer for decimated drawing; reset to 0 before each
        /// full-range draw.
        /// </summary>
        private int timeXTx;
        private int timeXTx2;
        /// <summary>
        /// Editable point lists behind the four time curves; the update methods fetch them from the
        /// curves again each time.
        /// </summary>
        private IPointListEdit pListTimeI;
        private IPointListEdit pListTimeTx2I;
        private IPointListEdit pListI;
        /// <summary>
        /// Lists that the zoom and expansion routines write to; each is set to the matching time
        /// list just before such a call.
        /// </summary>
        private IPointListEdit pList_time_Izoom;
        private IPointListEdit pList_timeTx2_Izoom;
        private IPointListEdit pListTimeQ;
        private IPointListEdit pListTimeTx2Q;
        private IPointListEdit pListQ;
        private IPointListEdit pList_time_Qzoom;
        private IPointListEdit pList_timeTx2_Qzoom;
        /// <summary>
        /// Point lists behind the two spectrum curves.
        /// </summary>
        private IPointListEdit pList = null;
        private IPointListEdit pListTx2 = null;
        /// <summary>
        /// Control that raised the last time-graph zoom. The checkbox handlers reuse it to redraw
        /// the zoomed range; it is null until a zoom has happened.
        /// </summary>
        private ZedGraphControl zedGraphZoomEventSenderCommon = null;
        private double ts = 0;

        #endregion VARIABLE INITIALIZATION

        #region PROPERTIES

        /// <summary>
        /// Wraps bSaveOption; SaveTxButton sets it and TxDataGraphUpdateView clears it after one
        /// pass.
        /// </summary>
        public bool RxTxViewInterfaceSaveOption
        {
            set
            {

                bSaveOption = value;
            }
            get
            {

                return bSaveOption;
            }
        }

        /// <summary>
        /// Flag exposed to the tone dialog; btToneParams_Click resets it to false before the dialog
        /// opens.
        /// </summary>
        public bool SubmitClicked
        {
            get
            {
                return privateSubmitClicked;
            }
            set
            {
                privateSubmitClicked = value;
            }
        }
        bool privateSubmitClicked = false;
        /// <summary>
        /// View manager set by the host. This view looks up other views through
        /// ViewsMEFHandler.Instance, not through this property.
        /// </summary>
        public ViewsMEFHandler ViewHandler
        {
            get { return mViews; }
            set
            {
                mViews = value;
            }
        }

        /// <summary>
        /// To indicate that the FFT from Signal  is being executed under locked condition
        /// </summary>
        public bool b_SignalFFT
        {
            set;
            get;
        }

        /// <summary>
        /// Fixed at 0; this view uses no port or TCP address of its own.
        /// </summary>
        public int PortNum
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Delegate the host supplies; stored and returned as given.
        /// </summary>
        public ClosingView ClosingDelegate
        {
            get { return mClosingDelegate; }
            set { mClosingDelegate = value; }
        }

        public string TCP_Address
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reports this view to the host as an analysis view.
        /// </summary>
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
                return mViewName;
            }
        }

        /// <summary>
        /// False: this view is not meant to be hosted on its own.
        /// </summary>
        public bool CanLiveAlone
        {
            get
            {
                return false;
            }
        }


        #endregion

        #region IMPLEMENTATIONS

        /// <summary>
        /// Stop GUI plotting
        /// </summary>
        public void StopPlotting(object obj)
        {
            // Stop is enabled only after the worker has loaded a run, so a Stop click is simulated
            // only then. A non-null argument also disables the whole tab control.
            if (toolStripStop.Enabled)
                toolStripStop_Click(null, null);
            if (obj != null)
            {
                tabTxDataControl.Enabled = false;
            }
        }

        /// <summary>
        /// Pause GUI plotting
        /// </summary>
        public void PausePlotting()
        {
            // Resetting the event makes the worker loop block at its next wait until
            // ResumePlotting or StopSignalPlotting sets it again.
            plotPauseEvent.Reset();
        }
        /// <summary>
        /// To Lock Screen - QA purpose
        /// </summary>
        /// <param name="screenEnabled"></param>
        public void LockDisplay(bool screenEnabled)
        {
            // Enables or disables the whole tab control. A disabled tab also makes ResumePlotting
            // return without touching the hardware.
            if (!screenEnabled)
            {
                tabTxDataControl.Enabled = false;
            }
            else
            {
                tabTxDataControl.Enabled = true;
            }
        }

        /// <summary>
        /// Resume GUI plotting
        /// </summary>
        public void ResumePlotting()
        {
            // A disabled tab means the display is locked, so neither the Tx power state nor the
            // worker loop is touched.
            if (!tabTxDataControl.Enabled)
            {
                return;
            }
            byte txChannelMask = dataTxResults1.ReadCheckBoxBitMask();
            lock (txLock)
            {
                // Play disabled means a run is active. The selected channels are powered up with
                // Rx off: "1" or "2" powers one channel, and any other value, such as the designer
                // default "1&2", powers both.
                if (!(toolStripPlay.Enabled))//if start button pressed
                {
                    if (dataTxResults1.TxChanl_value.Equals("1"))//if only Tx channel 1 is selected
                    {
                        apiCalls.API_PowerUpRxTx(RxOrxChannel.RxOff, TxChannel.Tx1);
                    }
                    else
                        if (dataTxResults1.TxChanl_value.Equals("2"))//if only Tx channel 2 is selected
                        {
                            apiCalls.API_PowerUpRxTx(RxOrxChannel.RxOff, TxChannel.Tx2);
                        }
                        else
                        {
                            apiCalls.API_PowerUpRxTx(RxOrxChannel.RxOff, TxChannel.Tx1Tx2);
                        }//if both channels selected
                }
                else
                {
                    // Play enabled means nothing is running, so both Tx channels are powered down
                    // and Rx stays off.
                    apiCalls.API_PowerUpRxTx(RxOrxChannel.RxOff, TxChannel.TxOff);//if stop button is pressed, power down both channels
                }
                //To set Up TxTriggerOptions
                if (TaliseVariables.TddEnabled)
                {
                    // With TDD enabled the trigger is the TDD state-machine pulse, otherwise it is
                    // immediate. Either way the string is set on dataTxResults1 first, and its
                    // TransmitTriggerType result is what goes to the hardware.
                    dataTxResults1.TxTrigger_value = "TDD_SM_PULSE";
                    FpgaTalise.TxTrigger txTriggerOption = dataTxResults1.TransmitTriggerType();
                    apiCalls.API_SetTxTrigger(txTriggerOption);
                }
                else
                {
                    try
                    {
                        dataTxResults1.TxTrigger_value = "IMMEDIATE";
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        Console.WriteLine("Tx Trigger issue");
                    }
                    FpgaTalise.TxTrigger txTriggerOption = dataTxResults1.TransmitTriggerType();
                    apiCalls.API_SetTxTrigger(txTriggerOption);
                }
            }
            // Lets the worker loop run one pass. The pass ends with PausePlotting, so each call
            // yields at most one redraw.
            plotPauseEvent.Set();
        }

        /// <summary>
        /// Stop Signal plotting
        /// </summary>
        public void StopSignalPlotting()
        {
            //Inform the thread, it can end properly now
            plotShutdownEvent.Set();
            //Signal all plotters to resume, ending should happen correctly
            plotPauseEvent.Set();
        }


        /// <summary>
        /// To Stop TRACKING CALS
        /// </summary>
        /// <param name="stopCals"></param>
        public void stopTrackingCals(bool stopCals)
        {
            // Only a true argument stops the tracking calibrations.
            if (stopCals)
            {
                apiCalls.API_StopTrackingCals();
            }
        }


        /// <summary>
        /// Update Frequency related information for all the views
        /// </summary> 
        public void UpdateFrequencyInfo_AllViews()
        {

            //Setting up the sampling frequency to toneParameters screen
            string FsampstrTrk = Convert.ToString(taliseVariables.TxSamplingRate);
            // Pushes the new rate to the tone dialog as text.
            toneParameters1.UpdateTxtFsamp(FsampstrTrk);

            //Resetting tone amplitude to zero for both the digital paths
            nudTx1Amplitude.Value = 0;
            // Both file scaling cells go back to 0 dB.
            nudTx2Amplitude.Value = 0;

            //Updating Loading files menu according to TxChannel selection
            if (taliseVariables.Txch == (ushort)1)
            {
                // Txch is a channel mask (1 = Tx1, 2 = Tx2, 3 = both, 0 = none); each load button
                // is enabled only for a selected channel.
                toolStripBtnLoadSignalSettingsTx1.Enabled = true;
                toolStripBtnLoadSignalSettingsTx2.Enabled = false;
            }
            else
                if (taliseVariables.Txch == (ushort)2)
                {
                    toolStripBtnLoadSignalSettingsTx1.Enabled = false;
                    toolStripBtnLoadSignalSettingsTx2.Enabled = true;
                }
                else
                    if (taliseVariables.Txch == (ushort)3)
                    {
                        toolStripBtnLoadSignalSettingsTx1.Enabled = true;
                        toolStripBtnLoadSignalSettingsTx2.Enabled = true;
                    }
                    else
                        if (taliseVariables.Txch == (ushort)0)
                        {
                            toolStripBtnLoadSignalSettingsTx1.Enabled = false;
                            toolStripBtnLoadSignalSettingsTx2.Enabled = false;
                        }

            //returning to the tone generation view
            toolStripButtonUndo_Click(null, null);


            //Data file names are being set to null so that new file can be loaded
            tx1DataFilename = null;
            // Clearing the names means the next Play reads no file until a new one is loaded.
            tx2DataFilename = null;

            // STOP keeps the worker loop from redrawing until the next Play; UpdateCtrl then
            // refreshes the settings panel.
            mState = STATE.STOP;
            dataTxResults1.UpdateCtrl();
        }

        /// <summary>
        /// Reads one channel's file of "I,Q" or tab-separated lines into txDataI/txDataQ,
        /// normalises the values and chooses maxDigitalScaling. The caller sizes both arrays from
        /// numLines. A read failure shows a message and returns false, and the caller then treats
        /// the file as corrupt.
        /// </summary>
        public bool ReadTxDataVector(string txDataFile, int numLines, double[] txDataI, double[] txDataQ)
        {
            // Opened before the try so the finally can close whichever reader is current.
            StreamReader reader = new StreamReader(txDataFile);
            string line;
            string[] labels;
            int count = 0;
            int n;
            double maxScale = 0;
            double maxI = 0;
            double maxQ = 0;

            try// to read files
            {
                // Count starts as the total line count, and ReadAndRemoveHeader subtracts each
                // header line: a saved file of 10013 lines with its 13-line header leaves 10000
                // samples.
                count = File.ReadAllLines(txDataFile).Count();//to calculate the length of file
                bHeaderAvailable = ReadAndRemoveHeader(txDataFile, ref count);
                // Without a header the samples start on the first line, so reading restarts from
                // the beginning.
                if (!bHeaderAvailable)
                {
                    reader.Close();
                    reader = new StreamReader(txDataFile);
                }
                else
                {
                    // The samples start after the header's "Y" line.
                    while (reader.ReadLine().Split('\t', ',')[0] != "Y") { }
                }

                // Files of more than 0x800000 (8,388,608) samples are refused before any sample is
                // read.
                if (numLines > 0x800000)//if file size is large
                {
                    MessageBox.Show("Tx data file has more than 4M samples.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                for (n = 0; n < (count); n++)
                {
                    line = reader.ReadLine();
                    labels = line.Split('\t', ',');
                    try
                    {
                        txDataI[n] = Convert.ToDouble(labels[0]);//separate the data for I
                        txDataQ[n] = Convert.ToDouble(labels[1]);//separate the data for Q
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        n = 0;
                    }
                }

                // Outside StartPlotting the time axis grows to the longest file loaded since Play;
                // after StartPlotting it uses maxFrameSize.
                if (!loadDifferentFileSize)
                {
                    timeSize = Math.Max(timeSize, numLines);
                    cifrTxBufferSize = numLines;//preserve max length of file to prevent shrink and enlarge of time graph
                }
                else
                {
                    timeSize = Math.Max(timeSize, maxFrameSize);
                    cifrTxBufferSize = maxFrameSize;
                }


                // Rebuilds the graph curves and axes now that timeSize is known, and marks both
                // graphs for redraw.
                SetGraphProperties();
                maxI = txDataI.Max();
                double tempmaxI = Math.Abs(txDataI.Min());
                if (tempmaxI > maxI)
                {
                    maxI = tempmaxI;
                }
                maxQ = txDataQ.Max();
                double tempmaxQ = Math.Abs(txDataQ.Min());
                if (tempmaxQ > maxQ)
                {
                    maxQ = tempmaxQ;
                }

                // One shared peak for both arrays keeps the I/Q amplitude ratio intact when
                // dividing.
                if (maxI > maxQ)
                {
                    maxScale = maxI;
                }
                else
                {
                    maxScale = maxQ;
                }

                // maxDigitalScaling is the multiplier later applied by
                // TxDataConvertToOriginalData. The file peak restores the file's own amplitude;
                // 32767, chosen by the normalise box or for a file already within ±1, puts the
                // peak at full scale.
                if (!txScaling && maxScale > 1)
                {
                    // The cast truncates: a peak of 1500.7 gives 1500.
                    maxDigitalScaling = (int)(maxScale);
                }
                else
                {
                    maxDigitalScaling = 32767;//if scaling is enabled, maximum value is 32767
                }
                // Only a peak above 1 triggers division, so a file already within ±1 is used as
                // stored. With maxScale 1500, samples 1500 and -300 become 1.0 and -0.2.
                if (maxI > 1)//if data is not yet normalised
                {
                    for (n = 0; n < numLines; n++)
                    {
                        txDataI[n] = txDataI[n] / (double)maxScale;
                    }
                    txMaxDataValue = maxFrameSize;
                }
                else
                {
                    //to avoid garbage values while plotting the graph
                    txMaxDataValue = maxFrameSize;
                }

                if (maxQ > 1)//if data is not yet normalised
                {
                    for (n = 0; n < numLines; n++)
                    {
                        txDataQ[n] = txDataQ[n] / (double)maxScale;
                    }
                    txMaxDataValue = maxFrameSize;
                }
                else
                {
                    txMaxDataValue = maxFrameSize;
                }//to avoid garbage values while plotting the graph
            }
            catch (Exception ex)
            {
                // Any exception, including a missing file, ends here: it is logged and reported,
                // and false is returned. The finally still closes the reader.
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show("ReadTxDataFile: file could not be read.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                reader.Close();
            }
            return true;
        }

        /// <summary>
        /// Get Tx sampling rate
        /// </summary>
        /// <returns></returns>
        public double getTxSamplingRate()
        {
            return taliseVariables.TxSamplingRate;
        }
        /// <summary>
        /// Get Tx-Channel Value
        /// </summary>
        /// <returns></returns>
        public byte getTxch()
        {
            // Txch narrowed to a byte; the mask values 0 to 3 fit.
            return (byte)taliseVariables.Txch;
        }

        /// <summary>
        /// Restarts a run so new settings take effect. When Play is disabled (a run is active), it
        /// stops, marks both graphs for redraw and plays again; when idle it does nothing.
        /// </summary>
        public void stopHelper()
        {
            if (!toolStripPlay.Enabled)
            {
                toolStripStop_Click(null, null);
                mStopThread = true;
                bTxFreqPlotChOptionChanged = true;
                bTxchIQdataOptionChanged = true;
                toolStripPlay_Click(null, null);
            }
        }

        /// <summary>
        /// Same restart sequence as stopHelper, for changes made in the tone dialog.
        /// </summary>
        public void toneParameterHelper()
        {
            if (!toolStripPlay.Enabled)
            {
                toolStripStop_Click(null, null);
                mStopThread = true;
                bTxFreqPlotChOptionChanged = true;
                bTxchIQdataOptionChanged = true;
                toolStripPlay_Click(null, null);
            }
        }

        /// <summary>
        /// To check which Tx Channels are selected, return the bit value
        /// </summary>
        /// <returns></returns>
        private byte checkTrasmitters()
        {
            // Maps the channel selection to a bit mask: "1" gives 1 (Tx1), "2" gives 2 (Tx2), and
            // any other value gives 3 (both).
            if (dataTxResults1.TxChanl_value == "1")//only Tx1 is selected
            {
                return (byte)1;
            }
            else if (dataTxResults1.TxChanl_value == "2")//only Tx2 is selected
            {
                return (byte)2;
            }
            else//both Tx1 and Tx2 is selected
            {
                return (byte)3;
            }
        }

        /// <summary>
        /// To read Tone Parameters based on Tx channels selected
        /// </summary>
        /// <returns>true if signal "ready", false if not</returns>
        public bool ReadParamWrapper()
        {
            // The mask tells the dialog which of gen/genTx2 to fill. Its result is returned
            // unchanged, and Play aborts when it is false.
            byte txchannel = checkTrasmitters();

            // Read tone parameters
            return toneParameters1.ReadParam(txchannel, gen, genTx2, bToneGeneration);
        }

        /// <summary>
        /// To initialize Tx1 Tone Generation variable
        /// </summary>
        /// <param name="c"></param>
        public void createGen(int c)
        {
            // Replaces the Tx1 array with c empty entries. updateGen must then fill index 0, and
            // index 1 for a second tone, before Play.
            gen = new DotNETRoutines.SigGen.GeneratorParameters[c];
        }

        /// <summary>
        /// To initialize Tx2 Tone Generation variable
        /// </summary>
        /// <param name="c"></param>
        public void createGen2(int c)
        {
            // Tx2 counterpart of createGen.
            genTx2 = new DotNETRoutines.SigGen.GeneratorParameters[c];
        }

        /// <summary>
        /// To update value of Tx1 Tone Generation Variable (based on user input)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="freq"></param>
        /// <param name="amp"></param>
        /// <param name="phase"></param>
        public void updateGen(int index, double freq, double amp, double phase)
        {
            // An index outside the array created by createGen throws IndexOutOfRangeException.
            gen[index] = new DotNETRoutines.SigGen.GeneratorParameters(freq, amp, phase);
        }

        /// <summary>
        /// To update value of Tx2 Tone Generation Variable (based on user input)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="freq"></param>
        /// <param name="amp"></param>
        /// <param name="phase"></param>
        public void updateGen2(int index, double freq, double amp, double phase)
        {
            genTx2[index] = new DotNETRoutines.SigGen.GeneratorParameters(freq, amp, phase);
        }

        /// <summary>
        /// To get the number of tones on Tx1 Path
        /// </summary>
        /// <param name="c"></param>
        public void updateCount(int c)
        {
            // Tx1 tone count; GenerateSignal and TxDataGraphUpdateView read it.
            tx1Count = c;
        }

        /// <summary>
        /// Tx2 tone count, read the same way as tx1Count.
        /// </summary>
        public void updateTx2Count(int c)
        {
            tx2Count = c;
        }

        /// <summary>
        /// To determine LCM of 2 numbers
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public int determineLCM(int a, int b)
        {
            // Returns the least common multiple by trying multiples of the larger value. For a=4,
            // b=6: big is 6, small is 4; p=1 leaves remainder 2 and p=2 gives 12. For a positive
            // small value p=small always succeeds, so the final return is reached only when small
            // is 0 or negative, and it returns that value.
            int big, small;
            if (a > b)
            {
                big = a;
                small = b;
            }
            else
            {
                big = b;
                small = a;
            }
            for (int p = 1; p <= small; p++)
            {
                // big*p is int arithmetic, so very large inputs can overflow before the modulo.
                if ((big * p % small) == 0)
                {
                    return p * big;
                }
            }
            return small;
        }

        /// <summary>
        /// To update Data Grid View of Tone View for Tx1 based on Transmitters selected
        /// </summary>
        /// <returns></returns>
        public bool UpdateGridViewWrapper()
        {
            // Bit 0 of the mask decides whether the Tx1 tone grid is enabled; the current rate is
            // passed along to the dialog.
            byte txchannel = checkTrasmitters();
            bool tx1Enable = (txchannel & 1) > 0;
            return toneParameters1.UpdateGridView(tx1Enable, taliseVariables.TxSamplingRate);
        }

        /// <summary>
        /// To update Data Grid View of Tone View for Tx2 based on Transmitters selected
        /// </summary>
        /// <returns></returns>
        public bool UpdateGridTx2ViewWrapper()
        {
            // Bit 1 of the mask decides whether the Tx2 tone grid is enabled.
            byte txchannel = checkTrasmitters();
            bool tx2Enable = (txchannel & 2) > 0;
            return toneParameters1.UpdateGridTx2View(tx2Enable, taliseVariables.TxSamplingRate);
        }

        /// <summary>
        /// To stop any running thread.
        /// </summary>
        public void StopThread()
        {
            // Aborts the plotting thread and drops the reference. Setting mStopThread makes the
            // checkbox handlers redraw on the UI thread from then on.
            if (mWorkerThread != null)
            {
                mWorkerThread.Abort();
                mWorkerThread = null;
                mStopThread = true;
            }
        }

        /// <summary>
        /// to start the plotting of graph on start click
        /// </summary>
        public void StartPlotting(double frameTime, double txLaneRateDiv40_Mhz)
        {
            // File playback after this call uses frame-sized buffers (see loadDifferentFileSize).
            // The sequence stops any run, resets the buffer size, refreshes the Tx1 time plot and
            // then plays again.
            loadDifferentFileSize = true;
            toolStripStop_Click(null, null);//To stop any running thread.
            //To get the values of all variable before starting writing into memory.
            cifrTxBufferSize = maxFrameSize;

            zoomEventTx1Common(null);

            toolStripPlay_Click(null, null);
        }

        /// <summary>
        /// To dicsonnect completely
        /// </summary>
        public void DisconnectClicked()
        {
            // Disconnect simply runs the Stop sequence.
            toolStripStop_Click(null, null);
        }

        /// <summary>
        /// update tracking cals status
        /// </summary>
        /// <param name="trackingCalToEnable"></param>
        public void UpdateTrackingCalsCheckBox(int trackingCalToEnable)
        {
        }

        public void InitScalingDataGridView()
        {
            // Builds the three-row scaling grid: row 0 holds the normalise checkbox, rows 1 and 2
            // the Tx1/Tx2 gain in dBFS. Column 0 holds labels and column 1 the editors.
            cbScalingRequired = new DataGridViewCheckBoxCell();
            nudTx1Amplitude = new DataGridViewNumericUpDownCell();
            nudTx2Amplitude = new DataGridViewNumericUpDownCell();

            //Number of rows and columns
            dgvScaling.RowCount = 3;
            dgvScaling.ColumnCount = 2;

            //Update Graphics Upd Cell content
            nudTx1Amplitude.DecimalPlaces = 0;
            // The gain editors accept whole dB from -100 to 0; ThreadProc turns the value into
            // 10^(dB/20).
            nudTx1Amplitude.Minimum = -100;
            nudTx1Amplitude.Maximum = 0;
            nudTx1Amplitude.Increment = 1;

            nudTx2Amplitude.DecimalPlaces = 0;
            nudTx2Amplitude.Minimum = -100;
            nudTx2Amplitude.Maximum = 0;
            nudTx2Amplitude.Increment = 1;
            cbScalingRequired.Value = false;

            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.HeaderColumn].Value = "Normalize Data To 14 Bits";
            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.HeaderColumn].Value = "Tx1 Scaling (dBFS)";
            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.HeaderColumn].Value = "Tx2 Scaling (dBFS)";

            //Disable the header column
            dgvScaling.Columns[(int)TxTableColumns.HeaderColumn].ReadOnly = true;
            // Everything starts read-only and light grey. Loading a file makes the normalise cell
            // and that channel's gain cell editable and white.
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].ReadOnly = true;
            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].ReadOnly = true;
            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].ReadOnly = true;

            //Align center
            dgvScaling.Columns[(int)TxTableColumns.UserColumn].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)(TxTableColumns.UserColumn)].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            //Set back colour as Light Gray to enable row
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)(TxTableColumns.UserColumn)].Style.BackColor = Color.LightGray;
            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)(TxTableColumns.UserColumn)].Style.BackColor = Color.LightGray;
            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)(TxTableColumns.UserColumn)].Style.BackColor = Color.LightGray;

            // The field cells replace the grid's default cells, so later reads of
            // nudTx1Amplitude.Value or cbScalingRequired see what the user edited.
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)(TxTableColumns.UserColumn)] = cbScalingRequired;
            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)(TxTableColumns.UserColumn)] = nudTx1Amplitude;
            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)(TxTableColumns.UserColumn)] = nudTx2Amplitude;

        }


        /// <summary>
        /// Host entry point that builds the view. It always returns true; any exception while
        /// building is only logged.
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {
            try
            {
                // Controls must exist before anything below touches them.
                InitializeComponent();
                // Borrows the tracking-cal control from the Config view when that view exists, and
                // shares txLock with the settings panel so both serialise hardware calls.
                ConfigPages theConfigPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                if (theConfigPage != null)
                {
                    trackingCals = theConfigPage.trackingCals1;
                    dataTxResults1.UcTrackingCals = trackingCals;
                    dataTxResults1.LocalTxLock = txLock;
                }
                panel.Controls.Add(this);
                toneParameters1 = new ToneParameters(this);
                InitScalingDataGridView();
                btToneParams.Enabled = true;

                // The dBFS range comes from saved settings, but the DAC code range is overwritten
                // with ±35000 on every start, so the time plot always opens at ±35000.
                dbFsMax = DataTxPage.Properties.Settings.Default.dbFs_Max;
                dbFsMin = DataTxPage.Properties.Settings.Default.dbFs_Min;
                DataTxPage.Properties.Settings.Default.DAC_Code_Max = 35000;
                DataTxPage.Properties.Settings.Default.DAC_Code_Min = -35000;
                dacCodeMax = DataTxPage.Properties.Settings.Default.DAC_Code_Max;
                dacCodeMin = DataTxPage.Properties.Settings.Default.DAC_Code_Min;
                SetGraphProperties();
                // Applies board- and channel-dependent control states now that the controls exist.
                Update(owner);
                if (TxsplitPlot.Height > 0)
                {
                    // Splits the two graphs evenly once the container has a height.
                    TxsplitPlot.SplitterDistance = TxsplitPlot.Height / 2;
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            return true;
        }

        /// <summary>
        /// To stop Tx Data
        /// </summary>
        public void stopTxRx()
        {
            // Stops only the Tx data stream; channel power and data paths are left as they are.
            apiCalls.API_StopTxData();
        }
        /// <summary>
        /// Ends plotting for the host and waits for the worker thread to finish before recording
        /// whether this is the final destroy; always returns true.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            // Shutdown is signalled before the join so the worker loop can leave its wait and end.
            mStopThread = true;
            StopSignalPlotting();
            try
            {
                // A running view has its buttons and state reset to stopped.
                if (!toolStripPlay.Enabled)
                {
                    toolStripPlay.Enabled = true;
                    toolStripStop.Enabled = false;
                    mState = STATE.STOP;
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            if (mWorkerThread != null)
            {
                mWorkerThread.Join();
            }
            mFinalDestroy = final;
            return true;
        }

        /// <summary>
        /// To get the status of threads
        /// </summary>
        /// <returns></returns>
        public bool ThreadRunningStatus()
        {
            // True means idle: either there is no worker thread or it has passed its final step.
            if (mWorkerThread == null)
            {
                return true;
            }
            if (bTxThreadNotRunning)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// to update the GUI based on different options 
        /// </summary>
        /// <param name="obj"></param>
        public void Update(object obj)
        {
            // A null owner leaves the controls untouched.
            if (obj == null)
            {
                return;
            }

            try
            {
                // The tab is enabled only for board names containing one of the three tested
                // substrings; any other name leaves its state as it is.
                if ((TaliseVariables.PcbName.Contains("-1") || TaliseVariables.PcbName.Contains("-2")) || TaliseVariables.PcbName.Contains("9379"))
                {
                    if (this.tabTxDataControl != null)
                    {
                        this.tabTxDataControl.Enabled = true;
                    }
                }
                
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }


            //deregister events
            cbFreqTx1.CheckedChanged -= new EventHandler(cbFreqTx1_CheckedChanged);
            // Handlers are detached while the code below sets Checked, because each handler calls
            // ResumePlotting, which would power channels up and wake the worker loop.
            cbFreqTx2.CheckedChanged -= new EventHandler(cbFreqTx2_CheckedChanged);
            cbTX2.CheckedChanged -= new EventHandler(cbTX2_CheckedChanged);
            cbTX1.CheckedChanged -= new EventHandler(cbTX1_CheckedChanged);

            //update checkbox according to the number of Tx-channel
            if (taliseVariables.Txch == 3)//enable both Tx channels
            {
                // Each channel's spectrum and time checkboxes follow the Txch mask: a selected
                // channel's boxes are enabled and ticked, an unselected channel's boxes are
                // disabled and cleared.
                cbFreqTx1.Enabled = true;
                cbFreqTx1.Checked = true;
                cbFreqTx2.Enabled = true;
                cbFreqTx2.Checked = true;
                cbTX1.Enabled = true;
                cbTX1.Checked = true;
                cbTX2.Enabled = true;
                cbTX2.Checked = true;
            }
            else if (taliseVariables.Txch == 1)//enable Tx channel 1 only
            {
                cbFreqTx1.Enabled = true;
                cbFreqTx1.Checked = true;
                cbFreqTx2.Enabled = false;
                cbFreqTx2.Checked = false;
                cbTX1.Enabled = true;
                cbTX1.Checked = true;
                cbTX2.Enabled = false;
                cbTX2.Checked = false;
            }
            else if (taliseVariables.Txch == 2)//enable Tx channel 2 only
            {
                cbFreqTx2.Enabled = true;
                cbFreqTx2.Checked = true;
                cbFreqTx1.Enabled = false;
                cbFreqTx1.Checked = false;
                cbTX2.Enabled = true;
                cbTX2.Checked = true;
                cbTX1.Enabled = false;
                cbTX1.Checked = false;
            }
            else if (taliseVariables.Txch == 0)//disable both Tx path
            {
                cbFreqTx2.Enabled = false;
                cbFreqTx2.Checked = false;
                cbFreqTx1.Enabled = false;
                cbFreqTx1.Checked = false;
                cbTX2.Enabled = false;
                cbTX2.Checked = false;
                cbTX1.Enabled = false;
                cbTX1.Checked = false;
            }
            // Refreshes the settings panel, then resets unzoomed axes to the current rate.
            dataTxResults1.UpdateCtrl();

            TxView_XYAxisScalePropertiesUpdate();
            btToneParams.Enabled = true;

            //register back the events
            cbFreqTx1.CheckedChanged += new EventHandler(cbFreqTx1_CheckedChanged);
            cbFreqTx2.CheckedChanged += new EventHandler(cbFreqTx2_CheckedChanged);
            cbTX2.CheckedChanged += new EventHandler(cbTX2_CheckedChanged);
            cbTX1.CheckedChanged += new EventHandler(cbTX1_CheckedChanged);
        }

        /// <summary>
        /// To save the View setting through Settings.cs file
        /// </summary>
        /// <param name="viewname"></param>
        /// <returns></returns>
        public bool Save(string viewname)
        {
            // Nothing is persisted here; the call always reports success.
            return true;
        }

        #endregion

        #region EVENTS

        private void tabTxDataPlotControl_SelectedTabIndexChanged(object sender, EventArgs e)
        {
            // The tab is identified by its caption. Returning to the plot tab sets PLAY only while
            // a run is active; switching to the tone tab sets STOP, so the worker loop skips
            // drawing.
            if (string.Equals(tabTxDataControl.TabPages[tabTxDataControl.SelectedIndex].Text, "TxDataPlot"))
            {
                mCurrentTabName = "TxDataPlot";
                if (!toolStripPlay.Enabled)
                {
                    mState = STATE.PLAY;
                }
            }
            else
                if (string.Equals(tabTxDataControl.TabPages[tabTxDataControl.SelectedIndex].Text, "Tone Parameters"))
                {
                    mCurrentTabName = "Tone Parameters";
                    mState = STATE.STOP;
                }
        }


        /// <summary>
        /// main function to trigger tone generation and send data to the FPGA, then plot graph 
        /// </summary>
        /// <param name="sender"></param>

        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            // The whole start sequence holds txLock, so Stop, ResumePlotting and the worker's RAM
            // writes cannot interleave with it.
            lock (txLock)
            {
                // Sweep mode also starts the analyser worker; the normal start sequence below
                // still runs.
                if (txSweepDialogBox1.StartSweep)
                {
                    TxSweepThread();
                }
                //Update Gridview first

                UpdateGridViewWrapper();
                // Refreshes both tone grids and re-runs their change handlers so the dialog holds
                // current values before they are read.
                UpdateGridTx2ViewWrapper();
                toneParameters1.DataGridTones_CellValueChanged(null, null);
                toneParameters1.DataGridTonesTx2_CellValueChanged(null, null);
                // This value increments based on the sampling rate selected
                maxFrameSize = (int)(100 * Convert.ToDouble(dataTxResults1.Fs_Mhz_value));
                cifrTxBufferSize = maxFrameSize;
                
                // A broken Tx link aborts the sequence before any state or button changes.
                if (!taliseVariables.TxSyncStatus) // Check if Tx Datapath is setup correctly first
                {
                    MessageBox.Show("The Tx Link is not working. Please refer to quick start guide for correct setup.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The start sequence runs only while mState is not PLAY.
                if (mState != STATE.PLAY)
                {
                    try
                    {
                        // With no channel selected, both Play and Stop are disabled until another
                        // selection enables them again.
                        if (taliseVariables.Txch == 0)
                        {
                            MessageBox.Show("No Tx channel is selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            toolStripPlay.Enabled = false;
                            toolStripStop.Enabled = false;
                            return;
                        }

                        // GenerateSignal appends to these lists, so they must start empty on every
                        // Play.
                        tx1Data.Clear();
                        tx2Data.Clear();
                        zedGraphTime.IsEnableZoom = true;
                        zedGraphfreq.IsEnableZoom = true;
                        timeXTx = 0;
                        timeXTx2 = 0;

                        // In file mode the scaling cells are locked for the run; Stop unlocks them
                        // again.
                        if (!bToneGeneration)
                        {
                            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.LightGray;
                            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].ReadOnly = true;

                            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.LightGray;
                            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = true;

                            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.LightGray;
                            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = true;

                            toolStripButtonUndo.Enabled = false;
                        }
                        btToneParams.Enabled = false;
                        // timeSize is rebuilt from the files read during this run.
                        timeSize = 0;

                        //Retrieve tx trigger options
                        FpgaTalise.TxTrigger txTriggerOption = dataTxResults1.TransmitTriggerType();
                        //Stop Tx Data
                        apiCalls.API_StopTxData();
                        // Transmission is stopped and the data paths disabled before the trigger
                        // is set and before ThreadProc writes new RAM content and enables the
                        // paths again.
                        apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Disable);
                        //Update tx triggers
                        apiCalls.API_SetTxTrigger(txTriggerOption);
                        // Rebuilds curves and default axes for the new run.
                        SetGraphProperties();
                        //Tone generation is called when tx is in Tone generation mode
                        if (bToneGeneration)
                        {
                            //From the files, number of Tx Channels and Tones are determined
                            //From the number of Tx and Tones, Numer of Samples is calculated
                            //SigGen then creates a wave based on parameters provided and sampling rate
                            if (!ReadParamWrapper())
                            {
                                // A false result from the tone dialog leaves mState and the worker
                                // untouched and restores the idle buttons.
                                toolStripPlay.Enabled = true;
                                toolStripStop.Enabled = false;
                                btToneParams.Enabled = true;
                                return;
                            }
                        }

                        if (mState == STATE.STOP)
                        {
                            mState = STATE.PLAY;
                        }
                        // Stop stays disabled until the worker loop has loaded the RAM and enables
                        // it through Invoke; the load buttons stay disabled for the run.
                        toolStripPlay.Enabled = false;
                        toolStripStop.Enabled = false;
                        toolStripBtnLoadSignalSettingsTx1.Enabled = false;
                        toolStripBtnLoadSignalSettingsTx2.Enabled = false;
                        toneParameters1.SetToolStripBtnSaveViewSettings(true);
                        mState = STATE.PLAY;
                        // Start clears mStopThread again and launches ThreadProc.
                        mStopThread = false;
                        Start();
                    }
                    catch (Exception ex)
                    {
                        // A failure in the sequence runs the Stop path so the hardware and buttons
                        // return to idle.
                        apiCalls.API_LogGUIException(ex);
                        //#5236 and #5237 error handling
                        mState = STATE.STOP;
                        toolStripStop_Click(null, null);//To Stop the App
                        toolStripStop.Click += new EventHandler(toolStripStop_Click);
                        mWorkerThread = null;
                        bTxThreadNotRunning = true;
                    }

                }

            }

        }

        /// <summary>
        /// Sequence to stop the graphs and re-enable to play button, as well as turn off Tx Path.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripStop_Click(object sender, EventArgs e)
        {
            // Stop holds txLock for its whole sequence, the same lock that Play and the worker's
            // RAM writes use.
            lock (txLock)
            {
                //stop sweep
                if (txSweepDialogBox1.StartSweep)
                {
                    // A running sweep is asked to cancel; its loop checks CancellationPending on
                    // each pass.
                    if (txThread != null)
                    {
                        txThread.CancelAsync();
                    }
                }
                //stop tx loop
                if (mWorkerThread != null)
                {
                    // Abort ends the worker wherever it is, so its end-of-loop steps (zeroing the
                    // code arrays and setting bTxThreadNotRunning) do not run. ThreadRunningStatus
                    // then relies on the reference being cleared.
                    mWorkerThread.Abort();
                    mWorkerThread = null;
                }
                mStopThread = true;

                try
                {
                    // Repaints both graphs; a failure here is only logged so the rest of the stop
                    // still runs.
                    zedGraphfreq.Invalidate();
                    zedGraphTime.Invalidate();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                
                try
                {
                    //update state
                    mState = STATE.STOP;

                    zedGraphTime.IsEnableZoom = true;
                    zedGraphfreq.IsEnableZoom = true;
                    toolStripStop.Enabled = false;
                    toolStripPlay.Enabled = true;
                    toneParameters1.SetToolStripBtnSaveViewSettings(true);
                    // In file mode the normalise cell and the gain cell of each selected channel
                    // become editable again, and undo is allowed.
                    if (!bToneGeneration)
                    {
                        dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;
                        dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;

                        if ((taliseVariables.Txch == 1) | ((taliseVariables.Txch) == 3))
                        {
                            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;
                            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;
                        }

                        if ((taliseVariables.Txch == 2) | ((taliseVariables.Txch) == 3))
                        {
                            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;
                            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;
                        }

                        toolStripButtonUndo.Enabled = true;
                    }
                    btToneParams.Enabled = true;


                    // The data stream stops first. The current Rx/Tx enables are then read, so Rx
                    // is powered up exactly as it was while Tx goes off.
                    apiCalls.API_StopTxData();

                    //Check which Rx and Tx Channels are selected
                    RxOrxChannel rxChnl = RxOrxChannel.RxOff;
                    TxChannel txChnl = TxChannel.TxOff;
                    apiCalls.API_GetEnableRxTx(ref rxChnl, ref txChnl);
                    apiCalls.API_PowerUpRxTx(rxChnl, TxChannel.TxOff);
                    // The load buttons return only for channels set in the Txch mask.
                    if ((taliseVariables.Txch & 1) == 1)
                    {
                        toolStripBtnLoadSignalSettingsTx1.Enabled = true;
                    }
                    if ((taliseVariables.Txch & 2) == 2)
                    {
                        toolStripBtnLoadSignalSettingsTx2.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    // Any failure in the sequence above is reported as a synchronisation error.
                    MessageBox.Show("Synchronisation Error. Please power cycle GUI and Zynq Platform", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // Set again here so the state is stopped even if the try block failed early.
                mState = STATE.STOP;
                mStopThread = true;
                // Disabling the data paths has its own try, so it runs even when the power-down
                // failed.
                try
                {
               
                    apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Disable);
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                // Signalling shutdown and pause lets any worker loop still waiting fall through
                // and end.
                StopSignalPlotting();
            }

        }

        /// <summary>
        /// Main function that updates Tone Generation, processes scaling functions, saves data to file and updates graphs
        /// </summary>
        private void ThreadProc()
        {
            //registering to its own thread
            bTxThreadNotRunning = false;
            // Worker body. It loads one signal into FPGA RAM, starts transmission and draws the
            // graphs once, then waits in a loop for redraw requests until shutdown is signalled,
            // and finally zeroes the code arrays. In sweep mode, or with the Tx link down, it
            // loads nothing and goes straight to the loop.
            int n;
            ulong length, i;
            // The sweep worker writes its own RAM data, so nothing is loaded here.
            if (txSweepDialogBox1.StartSweep)
            {

            }
            else
            {
                byte txValue = checkTrasmitters();

                if (taliseVariables.TxSyncStatus)
                {
                    if (bToneGeneration)
                    {
                        // Tone mode sizes the arrays to cifrTxBufferSize, which Play set to
                        // maxFrameSize, the length GenerateSignal writes.
                        tx1iData = new double[cifrTxBufferSize];
                        tx1qData = new double[cifrTxBufferSize];
                        tx2iData = new double[cifrTxBufferSize];
                        tx2qData = new double[cifrTxBufferSize];
                        cifrTx1iData = new short[cifrTxBufferSize];//allocate length of array
                        cifrTx1qData = new short[cifrTxBufferSize];//allocate length of array
                        cifrTx2iData = new short[cifrTxBufferSize];//allocate length of array
                        cifrTx2qData = new short[cifrTxBufferSize];//allocate length of array
                        GenerateSignal();
                        if (txValue == (byte)1)//only Tx1 path selected
                        {
                            // FFT length for Tx1 from the first tone: 10 × rate × frequency in
                            // MHz, brought into range by GetNumSamples. A rate of 100 and a 1 MHz
                            // tone give 1000, which GetNumSamples with maxFrameSize 10000 doubles
                            // to 8000.
                            tempPrimeNumberofSamplesCh1 = (int)(10 * taliseVariables.TxSamplingRate * (gen[0].freq / 1e6));
                            primeNumberofSamplesTx1 = GetNumSamples(tempPrimeNumberofSamplesCh1);
                            short[] txarray = tx1Data.ToArray();
                            lock (txLock)
                            {
                                // RAM gets the interleaved I,Q codes. The count passed is
                                // maxFrameSize × 2, the number of 16-bit entries: 20000 for a
                                // 10000-sample frame.
                                apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx1, txarray);
                                apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx1DataMover, maxFrameSize * 2);
                                apiCalls.API_SetTxTransmitMode(1);
                                apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1    );
                            }
                        }
                        else
                            if (txValue == (byte)2)//only Tx2 path selected
                            {
                                // Tx2 counterpart of the Tx1 sequence above, using the first entry
                                // of genTx2.
                                tempPrimeNumberofSamplesCh2 = (int)(10 * taliseVariables.TxSamplingRate * (genTx2[0].freq / 1e6));
                                primeNumberofSamplesTx2 = GetNumSamples(tempPrimeNumberofSamplesCh2);
                                short[] txarray = tx2Data.ToArray();
                                lock (txLock)
                                {
                                    apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx2, txarray);
                                    apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx2DataMover, maxFrameSize * 2);
                                    apiCalls.API_SetTxTransmitMode(1);
                                    apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx2    );
                                }
                            }
                            else
                                if (txValue == (byte)3)//both Tx paths selected
                                {
                                    // A channel with no tones keeps its previous FFT length, and
                                    // its first tone entry is not read.
                                    if (tx1Count > 0)
                                    {
                                        tempPrimeNumberofSamplesCh1 = ((int)(10 * taliseVariables.TxSamplingRate * (gen[0].freq / 1e6)));
                                        primeNumberofSamplesTx1 = GetNumSamples(tempPrimeNumberofSamplesCh1);
                                    }

                                    if (tx2Count > 0)
                                    {
                                        tempPrimeNumberofSamplesCh2 = (int)(10 * taliseVariables.TxSamplingRate * (genTx2[0].freq / 1e6));
                                        primeNumberofSamplesTx2 = GetNumSamples(tempPrimeNumberofSamplesCh2);
                                    }

                                    // Both RAM images are written under one lock hold.
                                    // numSamplesTx1 equals maxFrameSize after GenerateSignal, so
                                    // both data movers get the same count.
                                    short[] dataArray1 = tx1Data.ToArray();
                                    short[] dataArray2 = tx2Data.ToArray();
                                    lock (txLock)
                                    {
                                        apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx1, dataArray1);
                                        apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx2, dataArray2);
                                        apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx1DataMover, numSamplesTx1 * 2);
                                        apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx2DataMover, maxFrameSize * 2);
                                        apiCalls.API_SetTxTransmitMode(1);
                                        apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1Tx2);
                                    }
                                }
                        // Starts the stream and radio, then draws once from this thread.
                        apiCalls.API_StartTxData();
                        apiCalls.API_RadioOn();

                        TxDataGraphUpdateView();
                    }//Tone Generation
                    else //load data file to generate signal
                    {
                        try
                        {
                            // File mode counts a channel's length only when it has a file and is
                            // selected; header lines are subtracted as in ReadTxDataVector.
                            if (tx1DataFilename != null)//file is loaded
                            {
                                if ((txValue & 1) == 1)
                                {
                                    tx1DataCount = File.ReadAllLines(tx1DataFilename).Count();//read file length
                                    bHeaderAvailable = ReadAndRemoveHeader(tx1DataFilename, ref tx1DataCount);//calculate length of data in file
                                }
                                else
                                {
                                    tx1DataCount = 0;
                                }
                            }
                            else
                            {
                                tx1DataCount = 0;
                            }
                            if (tx2DataFilename != null)//file is loaded
                            {
                                if ((txValue & 2) == 2)
                                {
                                    tx2DataCount = File.ReadAllLines(tx2DataFilename).Count();//read file length
                                    bHeaderAvailable = ReadAndRemoveHeader(tx2DataFilename, ref tx2DataCount);
                                }
                                else
                                {
                                    tx2DataCount = 0;
                                }
                            }
                            else
                            {
                                tx2DataCount = 0;
                            }
                            // After StartPlotting both channels use the frame length instead of
                            // their file lengths.
                            if (loadDifferentFileSize)//when file length is larger than maxFrameSize
                            {
                                tx1DataCount = maxFrameSize;
                                tx2DataCount = maxFrameSize;
                            }
                            // A channel with a count of 0 gets empty arrays.
                            tx1iData = new double[tx1DataCount];
                            tx1qData = new double[tx1DataCount];
                            tx2iData = new double[tx2DataCount];
                            tx2qData = new double[tx2DataCount];
                            cifrTx1iData = new short[tx1DataCount];//allocate length of array
                            cifrTx1qData = new short[tx1DataCount];//allocate length of array
                            cifrTx2iData = new short[tx2DataCount];//allocate length of array
                            cifrTx2qData = new short[tx2DataCount];//allocate length of array                

                            if (txValue == (byte)1)//only Tx1 path selected
                            {
                                // The gain cell value becomes a linear factor, applied on top of
                                // maxDigitalScaling when the normalised samples are turned back
                                // into codes.
                                logTx1 = Math.Pow(10, Convert.ToDouble(nudTx1Amplitude.Value) / 20);
                                // The file length doubles as the FFT length; the spectrum method
                                // caps it at 8192.
                                primeNumberofSamplesTx1 = tx1DataCount;
                                bool isTxFormatValid = ReadTxDataVector(tx1DataFilename, primeNumberofSamplesTx1, tx1iData, tx1qData);
                                if (isTxFormatValid)
                                {
                                    cifrTx1iData = TxDataConvertToOriginalData(tx1iData, (maxDigitalScaling * logTx1));
                                    cifrTx1qData = TxDataConvertToOriginalData(tx1qData, (maxDigitalScaling * logTx1));
                                }
                                else
                                {
                                    // A bad file resets the buttons through CorruptTextFile and
                                    // ends the thread before ResumePlotting, so no wait loop runs.
                                    CorruptTextFile();
                                    return;
                                }
                                short[] txarray = new short[cifrTx1iData.Length * 2];
                                for (n = 0; n < cifrTx1iData.Length; n++)
                                {
                                    txarray[2 * n] = cifrTx1iData[n];
                                    txarray[2 * n + 1] = cifrTx1qData[n];
                                }
                                lock (txLock)//thread
                                {
                                    apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx1, txarray);
                                    apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx1DataMover, txarray.Length);
                                    apiCalls.API_SetTxTransmitMode(1);
                                    apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1    );
                                }
                            }
                            else
                                if (txValue == (byte)2)//only Tx2 path selected
                                {
                                    // Tx2 counterpart of the single-channel Tx1 path above.
                                    logTx2 = Math.Pow(10, Convert.ToDouble(nudTx2Amplitude.Value) / 20);
                                    primeNumberofSamplesTx2 = tx2DataCount;
                                    bool isTxFormatValid = ReadTxDataVector(tx2DataFilename, primeNumberofSamplesTx2, tx2iData, tx2qData);
                                    if (isTxFormatValid)
                                    {
                                        cifrTx2iData = TxDataConvertToOriginalData(tx2iData, (maxDigitalScaling * logTx2));
                                        cifrTx2qData = TxDataConvertToOriginalData(tx2qData, (maxDigitalScaling * logTx2));
                                    }
                                    else
                                    {
                                        CorruptTextFile();
                                        return;
                                    }
                                    short[] txarray = new short[cifrTx2iData.Length * 2];
                                    for (n = 0; n < cifrTx2iData.Length; n++)
                                    {
                                        txarray[2 * n] = cifrTx2iData[n];
                                        txarray[2 * n + 1] = cifrTx2qData[n];
                                    }
                                    lock (txLock)//thread
                                    {
                                        apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx2, txarray);
                                        apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx2DataMover, txarray.Length);
                                        apiCalls.API_SetTxTransmitMode(1);
                                        apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx2    );
                                    }
                                }
                                else
                                    if (txValue == (byte)3)//both Tx paths selected
                                    {
                                        // With both channels, each channel that has a file is read
                                        // and converted; a channel without one keeps the empty
                                        // arrays allocated above.
                                        logTx1 = Math.Pow(10, Convert.ToDouble(nudTx1Amplitude.Value) / 20);
                                        logTx2 = Math.Pow(10, Convert.ToDouble(nudTx2Amplitude.Value) / 20);
                                        if (tx1DataFilename != null)//file is loaded
                                        {
                                            primeNumberofSamplesTx1 = tx1DataCount;
                                            bool isTxFormatValid = ReadTxDataVector(tx1DataFilename, primeNumberofSamplesTx1, tx1iData, tx1qData);
                                            if (isTxFormatValid)
                                            {
                                                cifrTx1iData = TxDataConvertToOriginalData(tx1iData, (maxDigitalScaling * logTx1));//post-normalisation, convert back to original data
                                                cifrTx1qData = TxDataConvertToOriginalData(tx1qData, (maxDigitalScaling * logTx1));//post-normalisation, convert back to original data
                                            }
                                            else
                                            {
                                                CorruptTextFile();
                                                return;
                                            }
                                        }

                                        if (tx2DataFilename != null)//file is loaded
                                        {
                                            primeNumberofSamplesTx2 = tx2DataCount;
                                            bool isTxFormatValid = ReadTxDataVector(tx2DataFilename, primeNumberofSamplesTx2, tx2iData, tx2qData);
                                            if (isTxFormatValid)
                                            {
                                                cifrTx2iData = TxDataConvertToOriginalData(tx2iData, (maxDigitalScaling * logTx2));//post-normalisation, convert back to original data
                                                cifrTx2qData = TxDataConvertToOriginalData(tx2qData, (maxDigitalScaling * logTx2));//post-normalisation, convert back to original data
                                            }
                                            else
                                            {
                                                CorruptTextFile();
                                                return;
                                            }
                                        }

                                        short[] txarray1 = new short[cifrTx1iData.Length * 2];
                                        short[] txarray2 = new short[cifrTx2iData.Length * 2];
                                        for (n = 0; n < cifrTx1iData.Length; n++)
                                        {
                                            txarray1[2 * n] = cifrTx1iData[n];
                                            txarray1[2 * n + 1] = cifrTx1qData[n];
                                        }
                                        for (n = 0; n < cifrTx2iData.Length; n++)
                                        {
                                            txarray2[2 * n] = cifrTx2iData[n];
                                            txarray2[2 * n + 1] = cifrTx2qData[n];
                                        }
                                        lock (txLock)//thread
                                        {
                                            // A channel without a file still gets a 10-entry zero
                                            // image, so both data movers hold data when Tx1Tx2 is
                                            // enabled.
                                            if (tx1DataFilename == null)//to load fake array
                                            {
                                                short[] fakearray = new short[10];
                                                apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx1, fakearray);
                                                apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx1DataMover, fakearray.Length);
                                            }
                                            else
                                            {
                                                apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx1, txarray1);
                                                apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx1DataMover, txarray1.Length);
                                            }
                                            if (tx2DataFilename == null)//to load fake array
                                            {
                                                short[] fakearray = new short[10];
                                                apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx2, fakearray);
                                                apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx2DataMover, fakearray.Length);
                                            }
                                            else
                                            {
                                                apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx2, txarray2);
                                                apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx2DataMover, txarray2.Length);
                                            }
                                            apiCalls.API_SetTxTransmitMode(1);
                                            apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1Tx2);
                                        }
                                    }
                            // Starts transmission once both RAM images and the paths are set, then
                            // draws once.
                            apiCalls.API_StartTxData();
                            apiCalls.API_RadioOn();

                            TxDataGraphUpdateView();
                            bToneGeneration = false;
                        }
                        catch (OutOfMemoryException ex)
                        {
                            // Running out of memory while building or plotting is reported, but
                            // unlike other failures the thread continues into the wait loop.
                            apiCalls.API_LogGUIException(ex);
                            MessageBox.Show("Files loaded are too large to graph. Both graphs will remain blank", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        catch (Exception ex)
                        {
                            // A loaded file that is gone or unreadable, or a channel with no file.
                            apiCalls.API_LogGUIException(ex);
                            CorruptTextFile();
                            return;
                        }
                    }
                }

            }

            //signaling to the thread that the thread is starting to run
            ResumePlotting();
            // Set shutdown event as reset, unless DestroyView has stopped the view while the
            // buffers loaded
            if (!mStopThread)
            {
                plotShutdownEvent.Reset();
            }

            //Wait until the shutdown event is set
            while (true)
            {
                // ResumePlotting above sets plotPauseEvent, and the shutdown event is reset only
                // after it, and only when no stop was made since Start. The StopSignalPlotting
                // of such a stop therefore ends this loop. Each pass blocks here until
                // ResumePlotting or StopSignalPlotting sets the pause event.
                plotPauseEvent.WaitOne(-1);

                // Polls the shutdown event without blocking; a set event ends the loop before any
                // more drawing.
                if (plotShutdownEvent.WaitOne(0))
                {
                    break;
                }

                // Drawing happens only in PLAY; in STOP a pass just re-arms the pause.
                if (mState == STATE.PLAY)
                {
                    try
                    {
                            // Takes the handler requests and clears them in one step under mLock,
                            // so a request set during the swap is neither lost nor applied twice.
                            lock (mLock)
                            {
                                bTxFreqPlotChOptionChanged = bTxFreqPlotChOptionChangedTemp;
                                bTxchIQdataOptionChanged = bTxchIQdataOptionChangedTemp;
                                bTxFreqPlotChOptionChangedTemp = false;
                                bTxchIQdataOptionChangedTemp = false;
                            }
                         
                        // While a run is active (Play disabled), the first pass hands redraws back
                        // to the UI thread: through Invoke it marks the state stopped, enables
                        // Stop, sets mStopThread and signals shutdown. This pass still draws
                        // below. PausePlotting then re-arms the wait, and the next ResumePlotting
                        // wakes the loop only to find shutdown set. Later redraws come from the
                        // checkbox handlers, which test mStopThread.
                        if (!toolStripPlay.Enabled)
                        {
                            // Trasfer task to UI thread
                            this.Invoke((MethodInvoker)delegate
                            {
                                mState = STATE.STOP;
                                toolStripStop.Enabled = true;
                                mStopThread = true;
                                StopSignalPlotting();
                            });
                        }
                        // Redraws whichever graphs the copied flags ask for; exceptions are logged
                        // and the loop continues.
                        TxDataGraphUpdateView();
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                    }
                }
                // Re-arms the wait, so the next pass needs another ResumePlotting or
                // StopSignalPlotting.
                PausePlotting();
            }
            
            // After the loop the code arrays are zeroed; if no data was ever loaded they are
            // allocated first.
            if (cifrTx1iData == null)
            {
                cifrTx1iData = new short[cifrTxBufferSize];
                cifrTx1qData = new short[cifrTxBufferSize];
                cifrTx2iData = new short[cifrTxBufferSize];
                cifrTx2qData = new short[cifrTxBufferSize];
            }
            // Each array is zeroed only when its length equals Tx1's, so arrays of other lengths,
            // such as an empty Tx2 array in file mode, are skipped rather than indexed past their
            // end.
            length = (ulong)cifrTx1iData.Length;
            for (i = 0; i < length; i++)
            {
                if (cifrTx1iData.Length == (long)length)
                {
                    cifrTx1iData[i] = 0;
                }
                if (cifrTx1qData.Length == (long)length)
                {
                    cifrTx1qData[i] = 0;
                }
                if (cifrTx2iData.Length == (long)length)
                {
                    cifrTx2iData[i] = 0;
                }
                if (cifrTx2qData.Length == (long)length)
                {
                    cifrTx2qData[i] = 0;
                }
            }
            // Marks the thread idle for ThreadRunningStatus as its last step.
            bTxThreadNotRunning = true; //thread will end once status is changed.
        }

        /// <summary>
        /// Error Handling
        /// </summary>
        private void CorruptTextFile()
        {
            // Called from the worker, so the button and state changes run on the UI thread through
            // Invoke. Stop stays disabled as Play left it, and shutdown is signalled.
            this.Invoke((MethodInvoker)delegate
            {
                mState = STATE.STOP;
                toolStripPlay.Enabled = true;
                toolStripButtonUndo.Enabled = true;
                if ((taliseVariables.Txch & 1) == 1)
                {
                    toolStripBtnLoadSignalSettingsTx1.Enabled = true;
                }
                if ((taliseVariables.Txch & 2) == 2)
                {
                    toolStripBtnLoadSignalSettingsTx2.Enabled = true;
                }
              
                mStopThread = true;
                StopSignalPlotting();
            });
        }
        /// <summary>
        /// to narrow down the number of samples into the range of half to one frame
        /// </summary>
        /// <param name="tempNumSamples"></param>
        /// <returns></returns>
        private int GetNumSamples(int tempNumSamples)
        {
            // Brings a sample count into the range maxFrameSize/2 to maxFrameSize by halving or
            // doubling. With maxFrameSize 10000, 30000 halves to 15000 and then 7500, and 1000
            // doubles to 2000, 4000 and 8000. A zero count starts from 8192, and a maxFrameSize of
            // 0 halves any count down to 0.
            double roundOff = maxFrameSize;
            // A tone below the LO gives a negative count; its period is that of the positive one.
            tempNumSamples = Math.Abs(tempNumSamples);
            if (tempNumSamples == 0)
            {
                tempNumSamples = 8192;
            }
            while (tempNumSamples > roundOff)
            {
                tempNumSamples /= 2;
            }

            if (tempNumSamples < roundOff / 2)
            {
                while (tempNumSamples < roundOff / 2)
                {
                    tempNumSamples *= 2;
                }
            }

            return tempNumSamples;
        }

        /// <summary>
        /// to start the graph plotting thread
        /// </summary>
        /// <returns></returns>
        private bool Start()
        {
            //Default to return status
            bool ret = false;

            // Logs the class name to the trace listeners before starting.
            Trace.TraceInformation(GetType().Name);

            try
            {
                //Clear the stop flag
                mStopThread = false;

                //Setup objects to call the asynchronous method
                mThreadDelegate = ThreadProc;
                // A background thread does not keep the process alive at exit; the raised priority
                // favours the loading and drawing work.
                mWorkerThread = new Thread(mThreadDelegate);

                // Run the thread as background thread
                mWorkerThread.IsBackground = true;

                mWorkerThread.Priority = ThreadPriority.AboveNormal;

                // Start the thread
                mWorkerThread.Start();
                ret = true;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }

            // If the thread could not start, the state is put back to stopped so no handler waits
            // on it.
            if (!ret)
            {
                //Thread is not running
                StopSignalPlotting();
                mStopThread = true;
                mWorkerThread = null;
            }
            return ret;
        }

        /// <summary>
        /// Determine Number of samples required to generate tone
        /// </summary>
        /// <param name="freq"></param>
        /// <param name="db"></param>
        /// <param name="fullScale"></param>
        /// <param name="phaseStep"></param>
        private void CalculateSamples(double freq, double db, ref double fullScale, ref double phaseStep)
        {
            // Gives the tone amplitude in fullScale and the per-sample phase step in phaseStep.
            // GenerateSignal passes buff1 for the first and fullScalepcnt for the second. The
            // amplitude is 32764 × 10^(db/20), so -6 dB gives about 16421.
            double samplesPerSecond = 0;
            double primeNumberTx1 = 0;

            //Maximum the amplitude can go up to
            int maxDbFs = 32764;

            //Factor the dbFs
            //fullScale is the scale factor of the waveform ie how much do we have to multiply a sine wvae to make it the desired amplitude
            fullScale = maxDbFs * Math.Pow(10, db / 20);

            //Number of samples per second
            samplesPerSecond = taliseVariables.TxSamplingRate / (freq / 1e6);



            // Rounds the tone to a whole number of cycles per frame. A rate of 100 and a 1 MHz
            // tone give 100 samples per cycle, 10000/100 = 100 cycles and a phase step of
            // 2π×100/10000 ≈ 0.0628 rad. A negative frequency gives a negative step, and a 0 Hz
            // tone gives step 0, a constant output.
            primeNumberTx1 = Math.Round(maxFrameSize / samplesPerSecond, 0);

            //Apply
            phaseStep = 2 * Math.PI * (primeNumberTx1) / maxFrameSize;
            // Every tone frame is maxFrameSize long, whatever the tone.
            numSamplesTx1 = maxFrameSize;
        }

        /// <summary>
        /// To generate Tx1  and Tx2 Tone
        /// </summary>
        private void GenerateSignal()
        {
            // Fills the code arrays, the normalised arrays and tx1Data/tx2Data for the selected
            // channels from gen[0]/genTx2[0], adding gen[1]/genTx2[1] when the count exceeds 1. It
            // needs the arrays sized to at least maxFrameSize and the lists empty.
            double freq = 0, buff1 = 0;
            double fullScalepcnt = 0;
            double ch1I = 0, ch1Q = 0, ch2I = 0, ch2Q = 0;
            short iData = 0, qData = 0;
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            int idxTemp = 0;
            byte txValue = checkTrasmitters();

            // Runs when Tx1 is selected, alone or together with Tx2.
            if (txValue == (byte)1 || txValue == (byte)3)//if Tx1 path is selected
            {
                txComplexData = new double[maxFrameSize * 2];
                numSamplesTx1 = maxFrameSize;
                // buff1 receives the amplitude in codes and fullScalepcnt the phase step per
                // sample.
                CalculateSamples(gen[0].freq, gen[0].fund_db, ref buff1, ref fullScalepcnt);
                for (int i = 0; i < maxFrameSize; i++)
                {
                    freq = fullScalepcnt * i;
                    ch1I = Math.Sin(freq) * buff1;
                    ch1Q = Math.Cos(freq + Math.PI) * buff1;
                    // Rounds to a multiple of 4, clearing the two low bits: 16420.9 gives
                    // round(4105.2) × 4 = 16420.
                    iData = (short)(Math.Round(ch1I / 4, 0) * 4);
                    qData = (short)(Math.Round(ch1Q / 4, 0) * 4);
                    cifrTx1iData[i] = iData;
                    cifrTx1qData[i] = qData;
                    // With NpValue 12 the code is divided by 16 to fit 12 bits, so 16420 becomes
                    // 1026 by integer division. The normalised copy below still uses the undivided
                    // code.
                    if (dataTxResults1.NpValue == 12)
                    {
                        cifrTx1iData[i] = (short)(cifrTx1iData[i] / 16);
                        cifrTx1qData[i] = (short)(cifrTx1qData[i] / 16);
                    }
                    // Normalised copy for plotting and the FFT, code / 32767: 16420 gives about
                    // 0.501.
                    txComplexData[idxTemp++] = iData / 32767.0;
                    txComplexData[idxTemp++] = qData / 32767.0;
                }
                // The second tone is added sample by sample. The sum is cast back to short, which
                // is exact only while the combined amplitude stays within ±32767.
                if (tx1Count > 1)
                {
                    idxTemp = 0;
                    CalculateSamples(gen[1].freq, gen[1].fund_db, ref buff1, ref fullScalepcnt);
                    for (int i = 0; i < maxFrameSize; i++)
                    {
                        freq = fullScalepcnt * i;
                        ch1I = Math.Sin(freq) * buff1;
                        ch1Q = Math.Cos(freq + Math.PI) * buff1;
                        iData = (short)(Math.Round(ch1I / 4, 0) * 4);
                        qData = (short)(Math.Round(ch1Q / 4, 0) * 4);
                        cifrTx1iData[i] += (short)(dataTxResults1.NpValue == 12 ? iData / 16 : iData);
                        cifrTx1qData[i] += (short)(dataTxResults1.NpValue == 12 ? qData / 16 : qData);
                        txComplexData[idxTemp++] += iData / 32767.0;
                        txComplexData[idxTemp++] += qData / 32767.0;
                    }
                }
                for (int i = 0; i < txComplexData.Length; i += 2)
                {
                    tx1iData[i / 2] = txComplexData[i];
                    tx1qData[i / 2] = txComplexData[i + 1];
                }
                // Appends this frame to the RAM list as I,Q pairs, 2 × maxFrameSize entries.
                for (int i = 0; i < maxFrameSize; i++)
                {
                    tx1Data.Add(cifrTx1iData[i]);
                    tx1Data.Add(cifrTx1qData[i]);
                }
                // With Tx1 alone, Tx2's list gets the same number of zeros so both lists stay the
                // same length.
                if (txValue == (byte)1)
                {
                    for (int i = 0; i < maxFrameSize; i++)
                    {
                        tx2Data.Add(0);
                        tx2Data.Add(0);
                    }
                }

            }

            // Runs when Tx2 is selected, alone or with Tx1. It follows the same steps as the Tx1
            // block, using genTx2 and the Tx2 arrays.
            if (txValue == (byte)2 || txValue == (byte)3)//if Tx2 path is selected
            {
                tx2ComplexData = new double[maxFrameSize * 2];
                // The Tx2 block also sets numSamplesTx1, to the same frame length.
                numSamplesTx1 = maxFrameSize;
                idxTemp = 0;
                CalculateSamples(genTx2[0].freq, genTx2[0].fund_db, ref buff1, ref fullScalepcnt);
                for (int i = 0; i < maxFrameSize; i++)
                {
                    freq = fullScalepcnt * i;
                    ch2I = Math.Sin(freq) * buff1;
                    ch2Q = Math.Cos(freq + Math.PI) * buff1;
                    iData = (short)(Math.Round(ch2I / 4, 0) * 4);
                    qData = (short)(Math.Round(ch2Q / 4, 0) * 4);
                    cifrTx2iData[i] = iData;
                    cifrTx2qData[i] = qData;
                    if (dataTxResults1.NpValue == 12)
                    {
                        cifrTx2iData[i] = (short)(cifrTx2iData[i] / 16);
                        cifrTx2qData[i] = (short)(cifrTx2qData[i] / 16);
                    }
                    tx2ComplexData[idxTemp++] = iData / 32767.0;
                    tx2ComplexData[idxTemp++] = qData / 32767.0;
                }
                if (tx2Count > 1)
                {
                    idxTemp = 0;
                    CalculateSamples(genTx2[1].freq, genTx2[1].fund_db, ref buff1, ref fullScalepcnt);
                    for (int i = 0; i < maxFrameSize; i++)
                    {
                        freq = fullScalepcnt * i;
                        ch2I = Math.Sin(freq) * buff1;
                        ch2Q = Math.Cos(freq + Math.PI) * buff1;
                        iData = (short)(Math.Round(ch2I / 4, 0) * 4);
                        qData = (short)(Math.Round(ch2Q / 4, 0) * 4);
                        cifrTx2iData[i] += (short)(dataTxResults1.NpValue == 12 ? iData / 16 : iData);
                        cifrTx2qData[i] += (short)(dataTxResults1.NpValue == 12 ? qData / 16 : qData);
                        tx2ComplexData[idxTemp++] += iData / 32767.0;
                        tx2ComplexData[idxTemp++] += qData / 32767.0;
                    }
                }
                for (int i = 0; i < tx2ComplexData.Length; i += 2)
                {
                    tx2iData[i / 2] = tx2ComplexData[i];
                    tx2qData[i / 2] = tx2ComplexData[i + 1];
                }
                for (int i = 0; i < maxFrameSize; i++)
                {
                    tx2Data.Add(cifrTx2iData[i]);
                    tx2Data.Add(cifrTx2qData[i]);
                }
                // With Tx2 alone, Tx1's list is padded with zeros to match.
                if (txValue == (byte)2)
                {
                    for (int i = 0; i < maxFrameSize; i++)
                    {
                        tx1Data.Add(0);
                        tx1Data.Add(0);
                    }
                }
            }
        }
        
        /// <summary>
        /// To convert I and Q data, normalised to 14 bits, to appropriate tx_channel, into seperate HALF arrays
        /// </summary>
        /// <param name="complexdata"></param>
        /// <param name="txchannelnum"></param>
        /// <returns></returns>
        private void TxInterleavedDatatoRealandImaginaryConversion(double[] complexdata, byte txchannelnum)
        {
            // Splits an interleaved buffer into the half arrays of channel 1, channel 2 or both
            // (mask 3). The half arrays must hold at least half the buffer's length.
            if ((txchannelnum == (byte)1) | (txchannelnum == (byte)3))
            {
                for (int i = 0; i < complexdata.Length; i += 2)
                {
                    tx1iData[i / 2] = complexdata[i];
                    tx1qData[i / 2] = complexdata[i + 1];
                }
            }
            if ((txchannelnum == (byte)2) | (txchannelnum == (byte)3))
            {
                for (int i = 0; i < complexdata.Length; i += 2)
                {
                    tx2iData[i / 2] = complexdata[i];
                    tx2qData[i / 2] = complexdata[i + 1];
                }
            }
        }

        /// <summary>
        /// Normalise to 14 bits
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private short[] TxDataDoubletoShortConversion(double[] data)
        {
            // Scales normalised samples by 2^15 − 100 = 32668, so 1.0 gives 32668 and 0.5 gives
            // 16334.
            short[] cifrData = new short[data.Length];
            for (int n = 0; n < data.Length; n++)
            {
                cifrData[n] = (short)((data[n] * (Math.Pow(2, 15) - 100)));//avoid clipping but could be (Math.Pow(2, 14)) in reality
                if (cifrData[n] > 32767)
                { cifrData[n] = 32767; }//avoid clipping but could be (Math.Pow(2, 14) -1) in reality
                if (cifrData[n] < -32767)
                { cifrData[n] = (-32767); }//avoid clipping but could be -((Math.Pow(2, 14) )-1) in reality
            }
            return cifrData;
        }

        /// <summary>
        /// Multiple normalised I and Q data with appropriate scale to transmit files in original file amplitude
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private short[] TxDataConvertToOriginalData(double[] data, double maxScale)
        {
            // Turns normalised samples into codes: each is multiplied by the floored scale and
            // rounded to a multiple of 4. maxDigitalScaling 1500 at −6 dB gives 751.78, floored to
            // 751, and a sample of 1.0 gives round(187.75) × 4 = 752. An exception is logged and
            // reported, and the partly filled array is still returned.
            short[] cifrData = new short[data.Length];
            double temp = 0;

            try
            {
                for (int n = 0; n < data.Length; n++)
                {
                    temp = Math.Round(data[n] * Math.Floor(maxScale) / 4);
                    temp = temp * 4;
                    cifrData[n] = (short)temp;
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show("Overrun", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return cifrData;
        }

        /// <summary>
        /// To Convert I and Q data, normalised to 14 bits, into 16 bits. Currently not utilised.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private short[] TxDataDoubletoShortConversion16bit(double[] data)
        {
            // Multiplies by 2^17 = 131072, so 0.1 becomes 13107 after the cast.
            short[] cifrData = new short[data.Length];
            for (int n = 0; n < data.Length; n++)
            {
                cifrData[n] = (short)((data[n] * (Math.Pow(2, 17))));
            }
            return cifrData;
        }

        /// <summary>
        /// TO convert data, in the form of 2 Halves arrays of I and Q, to an interleaved double array
        /// </summary>
        /// <param name="txIdata"></param>
        /// <param name="txQdata"></param>
        /// <returns></returns>
        private double[] TxDataShortToDoubleConversion(double[] txIdata, double[] txQdata)
        {
            double[] tempData = new double[(txIdata.Length) * 2];
            for (int i = 0; i < txIdata.Length; i++)
            {
                tempData[2 * i] = txIdata[i];
                tempData[2 * i + 1] = txQdata[i];
            }
            return tempData;
        }

        /// <summary>
        /// To load files from RX/TX stream
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtnLoadSignalSettings_Click(object sender, EventArgs e)
        {
            // Handles both load buttons, using the sender's text ("Load Tx1", otherwise Tx2) to
            // pick the channel. Only the path and a line count are taken here; ThreadProc reads
            // the samples on the next Play.
            StreamReader streamReader = null;
            OpenFileDialog browseForTxDataFile = new OpenFileDialog();
            browseForTxDataFile.FileName = "signal.txt";
            browseForTxDataFile.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            browseForTxDataFile.DefaultExt = ".txt";
            if (browseForTxDataFile.ShowDialog() == DialogResult.OK)
            {
                // A ToolStripItem's ToString returns its Text, so the button caption identifies
                // the channel.
                if (sender.ToString() == "Load Tx1")
                {
                    tx1DataFilename = browseForTxDataFile.FileName;
                }
                else
                {
                    tx2DataFilename = browseForTxDataFile.FileName;
                }
                bool ZedGraphUpdated = false;
                try
                {
                    // A wait window without buttons is shown while the file is counted; it is
                    // closed on success and on failure.
                    loadingData = new UpdateStatus1();
                    loadingData.label1.Text = "Loading data from file.\n\nPlease wait...";
                    loadingData.button1.Visible = false;
                    loadingData.button2.Visible = false;
                    loadingData.button3.Visible = false;
                    loadingData.button4.Visible = false;
                    this.loadingData.Text = "Please wait";
                    loadingData.pictureBox1.Image = System.Drawing.SystemIcons.Exclamation.ToBitmap();
                    this.loadingData.Show();
                    this.loadingData.Refresh();
                    this.loadingData.Update();

                    using (streamReader = new StreamReader(browseForTxDataFile.FileName))
                    {
                        if (sender.ToString() == "Load Tx1")
                        {
                            // The 13 subtracted are the header lines this view writes, twelve keys
                            // plus "Y". ThreadProc counts again with ReadAndRemoveHeader before
                            // reading.
                            tx1DataCount = File.ReadAllLines(tx1DataFilename).Count() - 13;
                        }
                        else
                        {
                            tx2DataCount = File.ReadAllLines(tx2DataFilename).Count() - 13;
                        }
                        streamReader.Close();
                    }
                    // The scaling group appears once a file has been accepted.
                    gbScaling.Visible = true;
                }
                catch (Exception ex)
                {
                    // A file that cannot be opened shows a warning and leaves tone or file mode as
                    // it was.
                    apiCalls.API_LogGUIException(ex);
                    loadingData.Close();
                    MessageBox.Show("File not Found.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Switches to file mode and idle: Play is enabled, Stop disabled and undo allowed,
                // the time zoom is cleared and the worker loop is signalled to end.
                toolStripButtonUndo.Enabled = true;//enable after start button has pressed once to allow even enabling of button after files are loaded
                toolStripStop.Enabled = false;//disable stop if it is there during read of new file
                toolStripPlay.Enabled = true;
                bToneGeneration = false;
                zedGraphTime.ZoomOutAll(timePane);
                mStopThread = true;
                mState = STATE.STOP;
                StopSignalPlotting();
                // Unlocks the normalise cell and the gain cell of the loaded channel only.
                if (sender.ToString() == "Load Tx1")
                {
                    dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;
                    dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;

                    dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;
                    dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;
                }
                else
                {
                    dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;
                    dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;

                    dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = false;
                    dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.White;
                }
                ZedGraphUpdated = true;
                if (ZedGraphUpdated)
                {
                    this.loadingData.Close();
                }
            }
        }

        /// <summary>
        /// to plot Tx over Time/Frequency when I is checked, and update tone generation pipeline
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbIplot_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the time trace for redraw and wakes the worker loop. When no run is live and
            // data exists, the time plot is redrawn here on the UI thread at the current zoom.
            bTxchIQdataOptionChangedTemp = true;
            ResumePlotting();

            if (mStopThread && (cifrTx1iData != null))
            {
                zoomEventCommon(zedGraphZoomEventSenderCommon);
                TimeGraphRedraw();
            }
        }

        /// <summary>
        /// to plot Tx over Time/Frequency when Q is checked, and update tone generation pipeline
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbQplot_CheckedChanged(object sender, EventArgs e)
        {
            bTxchIQdataOptionChangedTemp = true;
            ResumePlotting();

            if (mStopThread &&  (cifrTx1iData != null))
            {
                zoomEventCommon(zedGraphZoomEventSenderCommon);
                TimeGraphRedraw();
            }
        }

        /// <summary>
        /// to cancel file loading and plot graphs based on tone
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            // Returns to tone generation. Both file names are dropped, the normalise option is
            // cleared, all scaling cells are locked grey, the buffer size and time-plot multiplier
            // are reset and the scaling group is hidden.
            loadDifferentFileSize = false;//to ensure read of different file length in subsequent loading
            toolStripButtonUndo.Enabled = false;
            toolStripStop.Enabled = false;
            toolStripPlay.Enabled = true;
            bToneGeneration = true;
            zedGraphTime.ZoomOutAll(timePane);
            mStopThread = true;
            cifrTxBufferSize = maxFrameSize;//to reset size
            // 2^15 = 32768, the value the field starts with.
            txMaxDataValue = (int)(Math.Pow(2, 15));//to reset size
            StopSignalPlotting();
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].Value = false;
            txScaling = false;
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].ReadOnly = true;
            dgvScaling.Rows[(int)TxScalingRows.ScalingRequired].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.LightGray;

            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = true;
            dgvScaling.Rows[(int)TxScalingRows.Tx1_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.LightGray;

            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].ReadOnly = true;
            dgvScaling.Rows[(int)TxScalingRows.Tx2_LoadedFileAmplitude].Cells[(int)TxTableColumns.UserColumn].Style.BackColor = Color.LightGray;


            tx1DataFilename = null;
            tx2DataFilename = null;
            gbScaling.Visible = false;

        }

        /// <summary>
        /// Wired to the lower panel's Resize event; takes no action.
        /// </summary>
        private void TxsplitPlot_Panel2_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// To set minimum distance of splitter to either left bottom screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxsplitResults_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Restores the small right-panel minimum once the drag ends.
            TxsplitResults.Panel2MinSize = ganelMinimumSize;
        }

        /// <summary>
        /// To set minimum distance of splitter to either left bottom screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxsplitResults_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, the right panel must keep half the width, which caps how far the
            // left panel can grow.
            TxsplitResults.Panel2MinSize = TxsplitResults.Width / 2;
        }

        /// <summary>
        /// To refine the maximum and minimimum value of slicer in real time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxsplitPlot_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // While dragging, each graph keeps at least a quarter of the height: 186 pixels each
            // for a height of 747.
            TxsplitPlot.Panel1MinSize = TxsplitPlot.Height / 4;
            TxsplitPlot.Panel2MinSize = TxsplitPlot.Height / 4;
        }

        /// <summary>
        /// To reset the maximum and minimum value of slicer and prevent it from shutting down alll four pane of TxView completely
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxsplitPlot_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // After the drag both panels return to the small minimum, so resizing the window is
            // not blocked.
            TxsplitPlot.Panel1MinSize = ganelMinimumSize;
            TxsplitPlot.Panel2MinSize = ganelMinimumSize;
        }

        /// <summary>
        /// To create tone parameter panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btToneParams_Click(object sender, EventArgs e)
        {
            // Refreshes both tone grids before the dialog opens so it shows the current channel
            // selection.
            SubmitClicked = false;
            UpdateGridViewWrapper();
            UpdateGridTx2ViewWrapper();
            // A closed dialog has been disposed, so a new one is built and given the current rate.
            if (toneParameters1.IsDisposed)
            {
                toneParameters1 = new ToneParameters(this);
                //Setting up the sampling frequency to toneParameters screen
                string FsampstrTrk = Convert.ToString(taliseVariables.TxSamplingRate);
                toneParameters1.UpdateTxtFsamp(FsampstrTrk);
            }
            try
            {
                // Modal: this handler waits until the dialog closes.
                toneParameters1.ShowDialog();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }

        }

        /// <summary>
        /// To update tone generation pipeline according to selected tone amplitude scaling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvScaling_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only row 0 matters, and only while its checkbox is editable. EditedFormattedValue
            // gives the state being edited, since the cell value is committed only after this
            // click event.
            if ((e.RowIndex == (int)TxScalingRows.ScalingRequired) && (!cbScalingRequired.ReadOnly))//option for loaded file normalisation to 14 bits
            {

                if ((bool)cbScalingRequired.EditedFormattedValue)
                {
                    // ReadTxDataVector reads this on the next Play.
                    txScaling = true;
                }
                else
                {
                    txScaling = false;
                }
            }
        }

        /// <summary>
        /// update spectrum analyser readings when Tx sweep is in place
        /// </summary>
        public void TxSweepThread()
        {
            // The worker supports cancellation and reports no progress.
            txThread = new BackgroundWorker();
            txThread.WorkerReportsProgress = false;
            txThread.WorkerSupportsCancellation = true;
            txThread.DoWork += new DoWorkEventHandler(TxThread_DoWork);
            txThread.RunWorkerAsync();

            if (txSweepDialogBox1.LoSweep)//Lo is being swept
            {

                // LO sweep: the Tx LO starts at FrequencyStart (MHz × 1e6 gives Hz), and
                // currentFreq is the fixed tone frequency minus the start frequency, in Hz.
                currentFreq = (txSweepDialogBox1.FrequencyStatic - Convert.ToDouble(txSweepDialogBox1.FrequencyStart)) * 1e6;//currentFreq is just the existing frequency - initial start frequency
                loFreq = Convert.ToInt64(txSweepDialogBox1.FrequencyStart) * 1000000;//convert to Hz
                // The PLL is moved to the start frequency before the first measurement. A static
                // tone of 1810 MHz with start 1800 MHz gives currentFreq 10e6 and loFreq
                // 1800000000.
                apiCalls.API_SetRFPLLFrequencyHelper(PllName.RfPll, (ulong)loFreq, true, false);

            }
            else//RF is being swept
            {
                // RF sweep: the LO is fixed and the tone is set as an offset from it, so start
                // 1810 MHz with an LO of 1800e6 Hz gives 10e6 Hz.
                currentFreq = (txSweepDialogBox1.FrequencyStart) * 1e6 - Convert.ToDouble(dataTxResults1.RFLOHz_value);//currentFrequency + Converted DNUD input frequency - Rx/Tx LO Frequency
                loFreq = Convert.ToInt64(dataTxResults1.RFLOHz_value);
            }
            // Clears earlier results and makes the next DoWork pass configure the analyser first.
            txSweepDialogBox1.ClearSpectrumAnalyserList();
            configJustOnce = true;
        }

        /// <summary>
        /// do Tx sweep on another thread to avoid rendering of main GUI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sweep loop on the BackgroundWorker thread. Every pass rebuilds the tone at
            // currentFreq and writes it to Tx1 RAM. Except on the configuring first pass, it then
            // restarts data and measures three levels before stepping the frequency. It runs until
            // cancelled by completion, by Stop or by a failed connection.
            bool success = false;
            success = txSweepDialogBox1.SpectrumCommands.SpecAnSetupConnection();
            if (!success)
            {
                MessageBox.Show("There was a problem communicating with the Spectrum Analyser. Please ensure that it is connected and the IP settings are correct", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txThread.CancelAsync();
            }
            // While StartSweep is false the loop keeps checking without doing work.
            while (!txThread.CancellationPending)
            {
                if (txSweepDialogBox1.StartSweep)
                {

                    string s_level = string.Empty;
                    string s_level2 = string.Empty;
                    string s_level3 = string.Empty;
                    Int64 iRx1LoFreq = 0;
                    double fRx1Level = 0;
                    Int64 iRx2LoFreq = 0;
                    double fRx2Level = 0;
                    Int64 iRx3LoFreq = 0;
                    double fRx3Level = 0;
                    int i = 0;
                    decimal d_lo = default(decimal);
                    // currentFreq is the tone offset from the LO in Hz; the dialog builds the tone
                    // data from it.
                    txSweepDialogBox1.GenerateSignal(currentFreq, txSweepDialogBox1.Amplitude);
                    i = 0;
                    // Copies the tone into the fixed 98304-entry buffer; the tone data must not be
                    // longer.
                    for (i = 0; i < txSweepDialogBox1.ToneData[0].Tx1Data.Count; i++)
                    {
                        myTxTempData[i] = txSweepDialogBox1.ToneData[0].Tx1Data[i];
                    }
                    apiCalls.API_WriteRAM(FpgaTalise.FpgaChannel.Tx1, myTxTempData);
                    apiCalls.API_SetTxSamples(FpgaTalise.TxBuffer.Tx1DataMover, 98304);
                    apiCalls.API_EnableTxDataPaths(FpgaTalise.TxDataPath.Tx1);
                    apiCalls.API_SetTxTransmitMode(1);
                    // After the first pass, data is restarted on every pass so the new tone is
                    // sent.
                    if (!configJustOnce)
                    {
                        apiCalls.API_StartTxData();
                        i = 0;
                    }
                    // First pass: centre the analyser on the LO with a 1 MHz span, wait 2 s, put a
                    // marker on the peak and take its frequency as the true LO; an unparsable
                    // reply gives 0. Resolution bandwidth, reference level 0 and a range of 120
                    // are then set. No measurement is made, so the next pass measures at the start
                    // frequency.
                    if (configJustOnce)
                    {
                        txSweepDialogBox1.SpectrumCommands.SpecAnMarker(1, "Off");
                        configJustOnce = false;
                        txSweepDialogBox1.SpectrumCommands.SpecAnFreqCentre(loFreq);
                        txSweepDialogBox1.SpectrumCommands.SpecAnFreqSpan(1000000);    // Span is 1MHz
                        System.Threading.Thread.Sleep(2000);    // Allow time for sweeps to appear on screen

                        // Marker creation, peak value at centre frequency will be LO frequency
                        txSweepDialogBox1.SpectrumCommands.SpecAnMarker(1, "On");
                        txSweepDialogBox1.SpectrumCommands.SpecAnMarkPeak(1);
                        s_level = txSweepDialogBox1.SpectrumCommands.SpecAnMarkQueryX(1);
                        try
                        {
                            d_lo = decimal.Parse(s_level, System.Globalization.NumberStyles.Float);
                        }
                        catch (Exception ex)
                        {
                            apiCalls.API_LogGUIException(ex);
                            d_lo = 0;
                        }
                        loFreq = (Int64)d_lo;

                        txSweepDialogBox1.SpectrumCommands.SpecAnBWResOff();
                        txSweepDialogBox1.SpectrumCommands.SpecAnBWRes(txSweepDialogBox1.SpectrumCommands.BW);
                        txSweepDialogBox1.SpectrumCommands.SpecAnAmplitudeReference(0);
                        txSweepDialogBox1.SpectrumCommands.SpecAnAmplitudeRange(120);
                    }
                    else
                    {
                        // RF sweep: level 1 is the tone at LO + offset, level 2 the peak near the
                        // LO, and level 3 the peak at the LO mirrored by level 2's measured
                        // deviation. Levels 2 and 3 are stored as differences from level 1. An LO
                        // of 1800 MHz with the peak found at 1800.001 MHz reads level 3 at
                        // 1799.999 MHz.
                        if (!txSweepDialogBox1.LoSweep)//RF LO is not being swept
                        {
                            ReadFrequencyFromSA(ref fRx1Level, ref iRx1LoFreq, loFreq + (Int64)currentFreq);
                            ReadFrequencyFromSA(ref fRx2Level, ref iRx2LoFreq, loFreq);
                            fRx2Level = fRx2Level - fRx1Level;

                            Int64 tempRx2 = iRx2LoFreq - loFreq;
                            Int64 tempRx3 = loFreq - tempRx2;

                            ReadFrequencyFromSA(ref fRx3Level, ref iRx3LoFreq, tempRx3);
                            fRx3Level = fRx3Level - fRx1Level;

                            txSweepDialogBox1.AddSpectrumAnalyserToList(iRx1LoFreq, fRx1Level, iRx2LoFreq, fRx2Level, iRx3LoFreq, fRx3Level);    // Adding data to a set of lists contained inside TxSweep.txSweepDialogBox1
                            // Completion is tested by equality. With start 1810, stop 1830,
                            // increment 10 and an LO of 1800 MHz, the offsets 10, 20 and 30 MHz
                            // are measured, and the pass at 30 MHz cancels.
                            if (currentFreq == (txSweepDialogBox1.FrequencyStop * 1e6 - dataTxResults1.RFLOHz_value))//Check if Tx frequency has swept to the last RF LO frequency
                            {
                                txThread.CancelAsync();
                                MessageBox.Show("Tx Sweep has been completed", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Steps the offset in Hz after each measurement.
                            currentFreq += txSweepDialogBox1.Increment * 1000000;   // increment frequency
                        }
                        else if (txSweepDialogBox1.LoSweep)//LO is being swept
                        {

                            // LO sweep: level 1 is read at the fixed tone frequency, level 2 at
                            // the LO and level 3 at 2 × LO minus the tone. The LO then moves up
                            // one increment and the offset moves down by the same amount, so the
                            // tone stays at FrequencyStatic: tone 1810 with LO 1800 gives a 10 MHz
                            // offset, and LO 1805 gives 5 MHz.
                            ReadFrequencyFromSA(ref fRx1Level, ref iRx1LoFreq, (long)(txSweepDialogBox1.FrequencyStatic * 1e6));
                            ReadFrequencyFromSA(ref fRx2Level, ref iRx2LoFreq, loFreq);
                            fRx2Level = fRx2Level - fRx1Level;

                            Int64 tempRx2 = iRx2LoFreq - loFreq;
                            Int64 tempRx3 = loFreq - tempRx2;

                            ReadFrequencyFromSA(ref fRx3Level, ref iRx3LoFreq, (loFreq + (loFreq - (Int64)(txSweepDialogBox1.FrequencyStatic * 1e6))));
                            fRx3Level = fRx3Level - fRx1Level;

                            txSweepDialogBox1.AddSpectrumAnalyserToList(iRx1LoFreq, fRx1Level, iRx2LoFreq, fRx2Level, iRx3LoFreq, fRx3Level);
                            loFreq += (txSweepDialogBox1.Increment * 1000000);
                            apiCalls.API_SetRFPLLFrequencyHelper(PllName.RfPll, (ulong)loFreq, true, false);
                            currentFreq -= txSweepDialogBox1.Increment * 1000000;
                            // The loop ends once the PLL has been moved to the stop frequency,
                            // before a pass measures there.
                            if (loFreq == (txSweepDialogBox1.FrequencyStop * 1e6))
                            {
                                txThread.CancelAsync();//DNUD function closes itself upon completion of sweep
                                MessageBox.Show("Tx Sweep has been completed", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// to read Tx sweep port after contacting spectrum analyser and set frequency
        /// </summary>
        /// <param name="level"></param>
        /// <param name="freq"></param>
        /// <param name="centreFreq"></param>
        private void ReadFrequencyFromSA(ref double level, ref Int64 freq, Int64 centreFreq)
        {
            // Centres the analyser on centreFreq, waits InterruptTime ms, puts marker 1 on the
            // peak, waits again, then reads the marker's level and frequency. Float parsing
            // accepts exponent forms such as "1.8E+09". An unparsable reply yields 0, and the
            // frequency is truncated to whole Hz.
            string s_level = string.Empty;
            decimal d_freq = default(decimal);
            txSweepDialogBox1.SpectrumCommands.SpecAnFreqCentre(centreFreq);
            System.Threading.Thread.Sleep(txSweepDialogBox1.InterruptTime);

            txSweepDialogBox1.SpectrumCommands.SpecAnMarkPeak(1);
            System.Threading.Thread.Sleep(txSweepDialogBox1.InterruptTime);
            s_level = txSweepDialogBox1.SpectrumCommands.SpecAnMarkQuery(1);
            try
            {
                level = double.Parse(s_level, System.Globalization.NumberStyles.Float);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                level = 0;   // To be safe, ensure no crazy values get through
            }
            s_level = txSweepDialogBox1.SpectrumCommands.SpecAnMarkQueryX(1);
            try
            {
                d_freq = decimal.Parse(s_level, System.Globalization.NumberStyles.Float);
            }
            catch (Exception ex)
            {

                apiCalls.API_LogGUIException(ex);
                d_freq = 0;
            }
            freq = (Int64)d_freq;
        }
        #endregion

        #region GRAPHS

        /// <summary>
        /// To set up the spectrum and time domain graphs
        /// </summary>
        private void SetGraphProperties()
        {
            // Rebuilds both graphs from scratch: the curves are cleared and added again in the
            // fixed index order, styles are applied, and default axis ranges are set only where no
            // zoom is stacked. Both redraw flags are forced on so the next pass fills the new
            // curves.
            bTxchIQdataOptionChanged = true;
            bTxFreqPlotChOptionChanged = true;

            //Spectrum graph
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
            xyPane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            xyPane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            xyPane.YAxis.Title.Text = "Magnitude (dBFS)";
            xyPane.IsFontsScaled = false;
            // The spectrum curves are added with null point lists, so ZedGraph gives each an empty
            // list that the update methods fill.
            xyLine = xyPane.AddCurve(string.Empty, (IPointList)null, Color.Blue, SymbolType.None);
            xy1Line = xyPane.AddCurve(string.Empty, (IPointList)null, Color.Red, SymbolType.None);
            xyLine.Symbol.Fill = new Fill(Color.White);
            xyLine.Symbol.Size = 9f;
            xy1Line.Symbol.Fill = new Fill(Color.White);
            xy1Line.Symbol.Size = 9f;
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
            if (xyPane.ZoomStack.IsEmpty)
            {
                xyPane.YAxis.Scale.Max = (double)dbFsMax;
                xyPane.YAxis.Scale.Min = (double)dbFsMin;
                // Frequency spans ±rate/2, so a rate of 100 gives −50 to 50.
                freqMax = (decimal)(taliseVariables.TxSamplingRate / 2.0);
                freqMin = (decimal)(-(taliseVariables.TxSamplingRate / 2.0));
                xyPane.XAxis.Scale.Min = (double)freqMin;
                xyPane.XAxis.Scale.Max = (double)freqMax;
            }
            xyPane.Chart.Fill = new Fill(Color.White, Color.White, 50f);
            xyPane.Fill = new Fill(Color.White, Color.White, 45f);
            zedGraphfreq.AxisChange();
            zedGraphfreq.Invalidate();

            //Time domain graph
            zedGraphTime.GraphPane.CurveList.Clear();
            timePane = zedGraphTime.GraphPane;
            timePane.Title.Text = "Time Domain";
            timePane.Title.FontSpec.Size = graphScaleFont;
            timePane.XAxis.Title.Text = "Time (usec)";
            timePane.XAxis.Title.IsOmitMag = true;
            timePane.XAxis.Title.FontSpec.Size = graphScaleFont;
            timePane.YAxis.Title.FontSpec.Size = graphScaleFont;
            timePane.XAxis.Title.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Title.FontSpec.FontColor = Color.Black;
            timePane.Title.FontSpec.FontColor = Color.Black;
            timePane.XAxis.Scale.FontSpec.Size = graphScaleFont;
            timePane.YAxis.Scale.FontSpec.Size = graphScaleFont;
            timePane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            timePane.YAxis.Title.Text = "DAC Code";
            timePane.IsFontsScaled = false;
            timeLine_I = timePane.AddCurve(string.Empty, (IPointList)null, Color.Blue, SymbolType.None);
            timeLine_Q = timePane.AddCurve(string.Empty, (IPointList)null, Color.Red, SymbolType.None);
            time1Line_I = timePane.AddCurve(string.Empty, (IPointList)null, Color.Green, SymbolType.None);
            time1Line_Q = timePane.AddCurve(string.Empty, (IPointList)null, Color.MediumPurple, SymbolType.None);
            timePane.YAxisList[0].MajorTic.IsOpposite = false;
            timePane.YAxisList[0].MinorTic.IsOpposite = false;
            timePane.XAxis.MajorTic.IsOpposite = false;
            timePane.XAxis.MinorTic.IsOpposite = false;
            timePane.XAxis.MinorTic.IsAllTics = false;
            timePane.XAxis.MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MajorTic.IsAllTics = false;
            timePane.YAxisList[0].MinorTic.IsAllTics = false;
            // Fixing the magnitude at 0 keeps the time labels from being scaled by a power of ten.
            timePane.XAxis.Scale.Mag = 0;
            if (timePane.ZoomStack.IsEmpty)
            {
                // The time axis ends at the frame or file duration, e.g. 10000 / 100 = 100.
                if (bToneGeneration)
                {
                    timePane.XAxis.Scale.Max = maxFrameSize / taliseVariables.TxSamplingRate;
                }
                else
                {
                    timePane.XAxis.Scale.Max = timeSize / taliseVariables.TxSamplingRate;
                }
                timePane.XAxis.Scale.Min = 0;
                // Stores the default limits so the time-axis dialog opens with them.
                timeMax = (decimal)timePane.XAxis.Scale.Max;
                timeMin = (decimal)timePane.XAxis.Scale.Min;
                timePane.YAxis.Scale.Max = (double)dacCodeMax;
                timePane.YAxis.Scale.Min = (double)dacCodeMin;
            }
            zedGraphTime.AxisChange();
            zedGraphTime.Invalidate();
        }

        /// <summary>
        /// To reset the axes of both graphs when they are not zoomed
        /// </summary>
        private void TxView_XYAxisScalePropertiesUpdate()
        {
            // Resets only unzoomed axes to the current rate, frame or file length and DAC range,
            // then redraws both graphs; the curves are kept.
            if (xyPane.ZoomStack.IsEmpty)
            {
                xyPane.YAxis.Scale.Max = (double)dbFsMax;
                xyPane.YAxis.Scale.Min = (double)dbFsMin;
                freqMax = (decimal)(taliseVariables.TxSamplingRate / 2.0);
                freqMin = (decimal)(-(taliseVariables.TxSamplingRate / 2.0));
                xyPane.XAxis.Scale.Min = (double)freqMin;
                xyPane.XAxis.Scale.Max = (double)freqMax;
            }
            if (timePane.ZoomStack.IsEmpty)
            {
                if (bToneGeneration)
                {
                    timePane.XAxis.Scale.Max = maxFrameSize / taliseVariables.TxSamplingRate;
                }
                else
                {
                    timePane.XAxis.Scale.Max = timeSize / taliseVariables.TxSamplingRate;
                }
                timeMax = (decimal)timePane.XAxis.Scale.Max;
                timeMin = (decimal)timePane.XAxis.Scale.Min;
                timePane.XAxis.Scale.Min = 0;
                timePane.XAxis.Scale.Mag = 0;
                timePane.YAxis.Scale.Max = (double)dacCodeMax;
                timePane.YAxis.Scale.Min = (double)dacCodeMin;
            }
            FreqGraphRedraw();
            TimeGraphRedraw();
        }

        /// <summary>
        /// Recalculates and repaints only while the plot tab is shown.
        /// </summary>
        private void FreqGraphRedraw()
        {
            if (string.Equals(mCurrentTabName, "TxDataPlot"))
            {
                zedGraphfreq.AxisChange();
                zedGraphfreq.Invalidate();
            }
        }

        /// <summary>
        /// Same as FreqGraphRedraw, for the time graph, with failures logged.
        /// </summary>
        private void TimeGraphRedraw()
        {
            if (string.Equals(mCurrentTabName, "TxDataPlot"))
            {
                try
                {
                    zedGraphTime.AxisChange();
                    zedGraphTime.Invalidate();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
        }

        /// <summary>
        /// To refresh the graphs of the selected Tx channels when their options changed
        /// </summary>
        private void TxDataGraphUpdateView()
        {
            // For each selected channel, redraws what the flags request and clears each flag after
            // use; with both channels, a channel with no tones is skipped. Exceptions are logged
            // and rethrown to the caller.
            byte txValue = checkTrasmitters();
            try
            {
                if (txValue == 1)
                {
                    if (bTxFreqPlotChOptionChanged)
                    {
                        TxUpdateGraphFreqView();
                        bTxFreqPlotChOptionChanged = false;
                    }
                    if (bTxchIQdataOptionChanged)
                    {
                        TxUpdateGraphTimeView();
                        bTxchIQdataOptionChanged = false;
                    }
                }
                if (txValue == 2)
                {
                    if (bTxFreqPlotChOptionChanged)
                    {
                        Tx2UpdateGraphFreqView();
                        bTxFreqPlotChOptionChanged = false;
                    }
                    if (bTxchIQdataOptionChanged)
                    {
                        Tx2UpdateGraphTimeView();
                        bTxchIQdataOptionChanged = false;
                    }
                }
                if (txValue == 3)
                {
                    if (bTxFreqPlotChOptionChanged)
                    {
                        if (tx1Count > 0)
                        {
                            TxUpdateGraphFreqView();
                        }
                        if (tx2Count > 0)
                        {
                            Tx2UpdateGraphFreqView();
                        }
                        bTxFreqPlotChOptionChanged = false;
                    }
                    if (bTxchIQdataOptionChanged)
                    {
                        if (tx1Count > 0)
                        {
                            TxUpdateGraphTimeView();
                        }
                        if (tx2Count > 0)
                        {
                            Tx2UpdateGraphTimeView();
                        }
                        bTxchIQdataOptionChanged = false;
                    }
                }
                // Ends any save request after one pass, whether or not it was written.
                RxTxViewInterfaceSaveOption = false;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                throw;
            }
        }

        /// <summary>
        /// To plot the spectrum of Tx1
        /// </summary>
        private void TxUpdateGraphFreqView()
        {
            // Computes and plots the Tx1 spectrum. Up to 8192 complex samples are Blackman-Harris
            // windowed, rounded to half precision and transformed, and each bin's magnitude is
            // plotted in dB from −rate/2 to +rate/2.
            if (primeNumberofSamplesTx1 > 8192)
            {
                primeNumberofSamplesTx1 = 8192;
            }
            double[] windowedData = new double[2 * primeNumberofSamplesTx1];
            try
            {
                double samplingRate;
                try
                {
                    samplingRate = taliseVariables.TxSamplingRate;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    // If the rate cannot be read, 48000 is used for the frequency axis.
                    samplingRate = 48000;
                }
                xyLine = zedGraphfreq.GraphPane.CurveList[0] as LineItem;
                xyLine.Line.IsOptimizedDraw = true;
                if (xyLine == null)
                {
                    return;
                }
                pList = xyLine.Points as IPointListEdit;
                if (cbFreqTx1.Checked)
                {
                    double[] windowArray = DotNETRoutines.Signal.GetWindowArray(primeNumberofSamplesTx1, DotNETRoutines.Constants.WindowConstants.BlackmanHarris);
                    // File mode rebuilds the interleaved buffer from the half arrays. Tone mode
                    // uses the buffer GenerateSignal filled and takes its first samples.
                    if (!bToneGeneration)
                    {
                        txComplexData = TxDataShortToDoubleConversion(tx1iData, tx1qData);
                        if (txComplexData.Length == 0)
                        {
                            return;
                        }
                    }
                    for (int k = 0; k < 2 * primeNumberofSamplesTx1; k++)
                    {
                        // Rounds each windowed value to half precision (11 significant bits)
                        // before widening it back to double.
                        float windowedSample = (float)(txComplexData[k] * windowArray[k / 2]);
                        windowedData[k] = (double)(Half)windowedSample;
                    }
                    //wait until the receive view is not running its FFT
                    while (true)
                    {
                        // Busy-waits until the Receive Data view is not running its own FFT, then
                        // raises this view's flag for the duration of the FFT.
                        if (!((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data")).b_SignalFFT)
                        {
                            lock (mLock)
                            {
                                b_SignalFFT = true;
                                fftdata = DotNETRoutines.Signal.ComplexFFT(windowedData);
                                b_SignalFFT = false;
                            }
                            break;
                        }
                    }
                    pList.Clear();
                    // Adding 1e-7 keeps log10 defined for an empty bin and sets a floor of −140
                    // dB.
                    double epsilon = 1e-7;
                    // binWidth divides the rate by fftdata's length, which counts real and
                    // imaginary parts, while k steps by 2. With an output of 2N values, k maps to
                    // (k/2) × rate / N: for N 8192 at a rate of 100, k=2 lands at 100/8192 ≈
                    // 0.0122.
                    double binWidth = samplingRate / fftdata.Length;
                    try
                    {
                        //negative frequencies
                        for (int k = fftdata.Length / 2; k < fftdata.Length - 1; k += 2)
                        {
                            // Negative frequencies come from the upper half of the output and are
                            // plotted first so x rises; k = L/2 gives −rate/2. Each point is
                            // 20·log10 of the bin magnitude √(re² + im²).
                            pList.Add((k - fftdata.Length) * binWidth, 20 * Math.Log10(epsilon + Math.Sqrt(Math.Pow(fftdata[k], 2) + Math.Pow(fftdata[k + 1], 2))));
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                    }
                    try
                    {
                        //positive frequencies
                        for (int k = 0; k < fftdata.Length / 2; k += 2)
                        {
                            // Positive frequencies from the lower half, from 0 up to just below
                            // rate/2.
                            pList.Add(k * binWidth, 20 * Math.Log10(epsilon + Math.Sqrt(Math.Pow(fftdata[k], 2) + Math.Pow(fftdata[k + 1], 2))));
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                    }
                }
                else
                {
                    pList.Clear();
                }
                FreqGraphRedraw();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                throw;
            }
        }

        /// <summary>
        /// To plot Tx1 over time and save its data if requested
        /// </summary>
        private void TxUpdateGraphTimeView()
        {
            // Draws the Tx1 time trace. When a save was requested with Tx1 ticked, it first writes
            // the normalised Tx1 samples to tx1SaveDataFile. Unzoomed, it draws the full buffer
            // (every sample if the axis span is under 10); zoomed, it redraws the visible range.
            int sampleCount = 0;
            ts = 1 / (2 * taliseVariables.TxSamplingRate);
            if (cbTX1.Checked)
            {
                if (RxTxViewInterfaceSaveOption && txFileSaveOption1.cbSaveTx1DataFile.Checked)
                {
                    lock (txLock)
                    {
                        // The save runs under txLock; the using block disposes the writer after
                        // WriteIQDataFileClose has closed it.
                        using (tx1Writer = new StreamWriter(tx1SaveDataFile))
                        {
                            sampleCount = cifrTx1iData.Length;
                            WriteIQDataFileOpen(tx1Writer, txFileSaveOpt, taliseVariables.TxSamplingRate);
                            WriteIQDataFile(tx1Writer, txFileSaveOpt, tx1iData, tx1qData, sampleCount);
                            WriteIQDataFileClose(tx1Writer);
                        }
                    }
                }
                timeLine_I = zedGraphTime.GraphPane.CurveList[0] as LineItem;
                timeLine_Q = zedGraphTime.GraphPane.CurveList[1] as LineItem;
                if (timeLine_I == null)
                {
                    return;
                }
                if (timeLine_Q == null)
                {
                    return;
                }
                pListTimeI = timeLine_I.Points as IPointListEdit;
                pListTimeQ = timeLine_Q.Points as IPointListEdit;
                pListTimeI.Clear();
                pListTimeQ.Clear();
                // With no zoom, or with the axes back on auto, drawing starts from index 0 at full
                // range.
                if (zedGraphTime.GraphPane.ZoomStack.IsEmpty || setScaleToDefault)
                {
                    timeXTx = 0;
                    // A span under 10 axis units switches to every-sample drawing; otherwise the
                    // decimated envelope of txComplexData is drawn when that buffer exists.
                    if (timePane.XAxis.Scale.Max - timePane.XAxis.Scale.Min < timepaneScaleMin)
                    {
                        zedgraphTimeGraphViewExpansion(timePane);
                    }
                    else if (txComplexData != null)
                    {
                        Zedgraphdraw_TxCh1(txComplexData, timeXTx);
                    }
                }
                else
                {
                    // A zoomed view is redrawn only for its visible range. zoomEventTx1Common does
                    // not call back here while zoomed, so the two methods cannot recurse.
                    zoomEventTx1Common(zedGraphZoomEventSenderCommon);
                }
            }
            else
            {
                pListTimeI.Clear();
                pListTimeQ.Clear();
            }
            TimeGraphRedraw();
        }

        /// <summary>
        /// To plot the spectrum of Tx2
        /// </summary>
        private void Tx2UpdateGraphFreqView()
        {
            // Tx2 counterpart of TxUpdateGraphFreqView, using curve 1, tx2ComplexData and
            // primeNumberofSamplesTx2, and sharing fftdata and mLock with it.
            if (primeNumberofSamplesTx2 > 8192)
            {
                primeNumberofSamplesTx2 = 8192;
            }
            double[] windowedData = new double[2 * primeNumberofSamplesTx2];
            try
            {
                double samplingRate;
                try
                {
                    samplingRate = taliseVariables.TxSamplingRate;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    samplingRate = 48000;
                }
                xy1Line = zedGraphfreq.GraphPane.CurveList[1] as LineItem;
                xy1Line.Line.IsOptimizedDraw = true;
                if (xy1Line == null)
                {
                    return;
                }
                pListTx2 = xy1Line.Points as IPointListEdit;
                if (cbFreqTx2.Checked)
                {
                    double[] windowArray = DotNETRoutines.Signal.GetWindowArray(primeNumberofSamplesTx2, DotNETRoutines.Constants.WindowConstants.BlackmanHarris);
                    if (!bToneGeneration)
                    {
                        tx2ComplexData = TxDataShortToDoubleConversion(tx2iData, tx2qData);
                        if (tx2ComplexData.Length == 0)
                        {
                            return;
                        }
                    }
                    for (int k = 0; k < 2 * primeNumberofSamplesTx2; k++)
                    {
                        float windowedSample = (float)(tx2ComplexData[k] * windowArray[k / 2]);
                        windowedData[k] = (double)(Half)windowedSample;
                    }
                    //wait until the receive view is not running its FFT
                    while (true)
                    {
                        if (!((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data")).b_SignalFFT)
                        {
                            lock (mLock)
                            {
                                b_SignalFFT = true;
                                fftdata = DotNETRoutines.Signal.ComplexFFT(windowedData);
                                b_SignalFFT = false;
                            }
                            break;
                        }
                    }
                    pListTx2.Clear();
                    double epsilon = 1e-7;
                    double binWidth = samplingRate / fftdata.Length;
                    try
                    {
                        //negative frequencies
                        for (int k = fftdata.Length / 2; k < fftdata.Length - 1; k += 2)
                        {
                            pListTx2.Add((k - fftdata.Length) * binWidth, 20 * Math.Log10(epsilon + Math.Sqrt(Math.Pow(fftdata[k], 2) + Math.Pow(fftdata[k + 1], 2))));
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                    }
                    try
                    {
                        //positive frequencies
                        for (int k = 0; k < fftdata.Length / 2; k += 2)
                        {
                            pListTx2.Add(k * binWidth, 20 * Math.Log10(epsilon + Math.Sqrt(Math.Pow(fftdata[k], 2) + Math.Pow(fftdata[k + 1], 2))));
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                    }
                }
                else
                {
                    pListTx2.Clear();
                }
                FreqGraphRedraw();
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                throw;
            }
        }

        /// <summary>
        /// To plot Tx2 over time and save its data if requested
        /// </summary>
        private void Tx2UpdateGraphTimeView()
        {
            // Tx2 counterpart of TxUpdateGraphTimeView, using curves 2 and 3 and tx2SaveDataFile.
            int sampleCount = 0;
            ts = 1 / (2 * taliseVariables.TxSamplingRate);
            if (cbTX2.Checked)
            {
                if (RxTxViewInterfaceSaveOption && txFileSaveOption1.cbSaveTx2DataFile.Checked)
                {
                    lock (txLock)
                    {
                        using (tx2Writer = new StreamWriter(tx2SaveDataFile))
                        {
                            sampleCount = cifrTx2iData.Length;
                            WriteIQDataFileOpen(tx2Writer, txFileSaveOpt, taliseVariables.TxSamplingRate);
                            WriteIQDataFile(tx2Writer, txFileSaveOpt, tx2iData, tx2qData, sampleCount);
                            WriteIQDataFileClose(tx2Writer);
                        }
                    }
                }
                time1Line_I = zedGraphTime.GraphPane.CurveList[2] as LineItem;
                time1Line_Q = zedGraphTime.GraphPane.CurveList[3] as LineItem;
                if (time1Line_I == null)
                {
                    return;
                }
                if (time1Line_Q == null)
                {
                    return;
                }
                pListTimeTx2I = time1Line_I.Points as IPointListEdit;
                pListTimeTx2Q = time1Line_Q.Points as IPointListEdit;
                pListTimeTx2I.Clear();
                pListTimeTx2Q.Clear();
                if (zedGraphTime.GraphPane.ZoomStack.IsEmpty || setScaleToDefault)
                {
                    timeXTx2 = 0;
                    if (timePane.XAxis.Scale.Max - timePane.XAxis.Scale.Min < timepaneScaleMin)
                    {
                        zedgraphTimeGraphViewExpansion(timePane);
                    }
                    else
                    {
                        Zedgraphdraw_TxCh2(tx2ComplexData, timeXTx2);
                    }
                }
                else
                {
                    zoomEventTx2Common(zedGraphZoomEventSenderCommon);
                }
            }
            else
            {
                pListTimeTx2I.Clear();
                pListTimeTx2Q.Clear();
            }
            TimeGraphRedraw();
        }

        private void Zedgraphdraw_TxCh1(double[] buffer, double timeX)
        {
            // The window is length / 2048 entries, at least 1: 20000 entries give window 9 and
            // about 2223 windows.
            double maxPlotPoints = 2048;
            int window = (int)(buffer.Length / maxPlotPoints);
            if (window == 0)
            {
                window = 1;
            }
            // Points the shared lists at Tx1's time curves before drawing.
            if (cbTX1.Checked)
            {
                pListI = pListTimeI;
                pListQ = pListTimeQ;
            }
            // Tone mode scales by txMaxDataValue; file mode scales by maxDigitalScaling × logTx1,
            // so the trace shows the codes that were sent.
            if (bToneGeneration)
            {
                Zedgraphdraw(buffer, timeX, window, txMaxDataValue);
            }
            else
            {
                Zedgraphdraw(buffer, timeX, window, maxDigitalScaling * logTx1);
            }
        }

        private void Zedgraphdraw_TxCh2(double[] buffer, double timeX)
        {
            double maxPlotPoints = 2048;
            int window = (int)(buffer.Length / maxPlotPoints);
            if (window == 0)
            {
                window = 1;
            }
            if (cbTX2.Checked)
            {
                pListI = pListTimeTx2I;
                pListQ = pListTimeTx2Q;
            }
            if (bToneGeneration)
            {
                Zedgraphdraw(buffer, timeX, window, txMaxDataValue);
            }
            else
            {
                Zedgraphdraw(buffer, timeX, window, maxDigitalScaling * logTx2);
            }
        }

        /// <summary>
        /// To plot the minimum and maximum of each window of the interleaved I/Q buffer
        /// </summary>
        private void Zedgraphdraw(double[] buffer, double timeX, int window, double txMaxValue)
        {
            for (int start = 0; start < buffer.Length; start += window)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    for (int offset = 0; offset < window - 1; offset += 2)
                    {
                        if (start + offset < buffer.Length)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    // x is the buffer index times ts, so at a rate of 100 a window of 10 spans
                    // 0.05 on the axis.
                    pListI.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, minValue * txMaxValue)));
                    timeX += window;
                    pListI.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, maxValue * txMaxValue)));
                    // timeX is put back so Q's pair uses the same x values; Q's pass then advances
                    // it for the next window.
                    timeX -= window;

                    minValue = double.MaxValue;
                    maxValue = double.MinValue;
                    for (int offset = 1; offset < window; offset += 2)
                    {
                        if (start + offset < buffer.Length)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListQ.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, minValue * txMaxValue)));
                    timeX += window;
                    pListQ.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, maxValue * txMaxValue)));
                }
                else if (cbIplot.Checked)
                {
                    for (int offset = 0; offset < window - 1; offset += 2)
                    {
                        if (start + offset < buffer.Length)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListI.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, minValue * txMaxValue)));
                    timeX += window;
                    pListI.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, maxValue * txMaxValue)));
                }
                else if (cbQplot.Checked)
                {
                    for (int offset = 1; offset < window; offset += 2)
                    {
                        if (start + offset < buffer.Length)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListQ.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, minValue * txMaxValue)));
                    timeX += window;
                    pListQ.Add(timeX * ts, Math.Max(-32768, Math.Min(32768, maxValue * txMaxValue)));
                }
            }
        }

        private void Zedgraphdraw_TimeTx1(double[] buffer, double bufferend, double bufferstart)
        {
            // Zoomed version of Zedgraphdraw_TxCh1 over the range bufferstart to bufferend.
            // Callers use it only for spans of 4096 or more, so window is at least 2.
            double maxPlotPoints = 2048;
            int window = (int)((bufferend - bufferstart) / maxPlotPoints);
            if (cbTX1.Checked)
            {
                pListI = pListTimeI;
                pListQ = pListTimeQ;
            }
            if (bToneGeneration)
            {
                ZedTimegraphdraw(buffer, bufferend, bufferstart, window, txMaxDataValue);
            }
            else
            {
                ZedTimegraphdraw(buffer, bufferend, bufferstart, window, maxDigitalScaling * logTx1);
            }
        }

        private void Zedgraphdraw_TimeTx2(double[] buffer, double bufferend, double bufferstart)
        {
            double maxPlotPoints = 2048;
            int window = (int)((bufferend - bufferstart) / maxPlotPoints);
            if (cbTX2.Checked)
            {
                pListI = pListTimeTx2I;
                pListQ = pListTimeTx2Q;
            }
            if (bToneGeneration)
            {
                ZedTimegraphdraw(buffer, bufferend, bufferstart, window, txMaxDataValue);
            }
            else
            {
                ZedTimegraphdraw(buffer, bufferend, bufferstart, window, maxDigitalScaling * logTx2);
            }
        }

        /// <summary>
        /// To plot the minimum and maximum of each window within a range of the interleaved I/Q buffer
        /// </summary>
        private void ZedTimegraphdraw(double[] buffer, double bufferend, double bufferstart, int window, double maxScale)
        {
            // Same decimation as Zedgraphdraw but over a sub-range, with bufferstart doubling as
            // the x position; an end beyond the buffer draws nothing.
            if (bufferend > buffer.Length)
            {
                return;
            }
            for (int start = (int)bufferstart; start < bufferend; start += window)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    for (int offset = 0; offset < window - 1; offset += 2)
                    {
                        if (start + offset < bufferend)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListI.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, minValue * maxScale)));
                    bufferstart += window;
                    pListI.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, maxValue * maxScale)));
                    bufferstart -= window;

                    minValue = double.MaxValue;
                    maxValue = double.MinValue;
                    for (int offset = 1; offset < window; offset += 2)
                    {
                        if (start + offset < bufferend)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListQ.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, minValue * maxScale)));
                    bufferstart += window;
                    pListQ.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, maxValue * maxScale)));
                }
                else if (cbIplot.Checked)
                {
                    for (int offset = 0; offset < window - 1; offset += 2)
                    {
                        if (start + offset < bufferend)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListI.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, minValue * maxScale)));
                    bufferstart += window;
                    pListI.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, maxValue * maxScale)));
                }
                else if (cbQplot.Checked)
                {
                    for (int offset = 1; offset < window; offset += 2)
                    {
                        if (start + offset < bufferend)
                        {
                            double sample = buffer[start + offset];
                            if (sample < minValue) minValue = sample;
                            if (sample > maxValue) maxValue = sample;
                        }
                    }
                    pListQ.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, minValue * maxScale)));
                    bufferstart += window;
                    pListQ.Add(bufferstart * ts, Math.Max(-32768, Math.Min(32768, maxValue * maxScale)));
                }
            }
        }

        private void zedGraphTime_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // Remembers the sender for later redraws and rebuilds the visible range. It then
            // clamps the axes to their fixed limits and stores the result for the axis dialogs.
            zedGraphZoomEventSenderCommon = sender;
            try
            {
                try
                {
                    // Time cannot be negative, so a zoom or pan below 0 is pulled back.
                    if (sender.GraphPane.XAxis.Scale.Min < 0)
                    {
                        sender.GraphPane.XAxis.Scale.Min = 0;
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                zoomEventCommon(zedGraphZoomEventSenderCommon);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            // The Y axis ends are held within ±100000 and the X axis within 0 to 100000.
            if (timePane.YAxis.Scale.Max >= (double)dacMaximumValue)
            {
                timePane.YAxis.Scale.Max = (double)dacMaximumValue;
            }
            if (timePane.YAxis.Scale.Max <= (double)dacMinimumValue)
            {
                timePane.YAxis.Scale.Max = (double)dacMinimumValue;
            }
            if (timePane.YAxis.Scale.Min <= (double)dacMinimumValue)
            {
                timePane.YAxis.Scale.Min = (double)dacMinimumValue;
            }
            if (timePane.YAxis.Scale.Min >= (double)dacMaximumValue)
            {
                timePane.YAxis.Scale.Min = (double)dacMaximumValue;
            }
            if (timePane.XAxis.Scale.Max >= (double)timeMaxMaximumValue)
            {
                timePane.XAxis.Scale.Max = (double)timeMaxMaximumValue;
            }
            if (timePane.XAxis.Scale.Min <= (double)timeMinMinimumValue)
            {
                timePane.XAxis.Scale.Min = (double)timeMinMinimumValue;
            }
            // Stores the clamped limits so the axis dialogs open with them.
            dacCodeMax = (decimal)timePane.YAxis.Scale.Max;
            dacCodeMin = (decimal)timePane.YAxis.Scale.Min;
            timeMax = (decimal)timePane.XAxis.Scale.Max;
            timeMin = (decimal)timePane.XAxis.Scale.Min;
        }

        private void zoomEventCommon(ZedGraphControl sender)
        {
            // Clears every time curve, decides from the auto flags whether the default full view
            // applies, and redraws each ticked channel.
            if (pListTimeI != null && pListTimeQ != null)
            {
                pListTimeI.Clear();
                pListTimeQ.Clear();
            }
            if (pListTimeTx2I != null && pListTimeTx2Q != null)
            {
                pListTimeTx2I.Clear();
                pListTimeTx2Q.Clear();
            }
            if (timePane.XAxis.Scale.MinAuto && timePane.XAxis.Scale.MaxAuto)
            {
                setScaleToDefault = true;
            }
            else
            {
                setScaleToDefault = false;
            }
            if (cbTX1.Checked)
            {
                zoomEventTx1Common(sender);
            }
            if (cbTX2.Checked)
            {
                zoomEventTx2Common(sender);
            }
        }

        private void zoomEventTx1Common(ZedGraphControl sender)
        {
            // Unzoomed or back on auto: restores the default axes, taking the DAC range from
            // settings (±35000 as CreateView sets it), and redraws through TxUpdateGraphTimeView.
            // Zoomed: redraws only the visible range of txComplexData with the current mode's
            // multiplier.
            double[] zoomData = new double[1];
            if (timePane.ZoomStack.IsEmpty || setScaleToDefault)
            {
                if (bToneGeneration)
                {
                    timePane.XAxis.Scale.Max = maxFrameSize / taliseVariables.TxSamplingRate;
                }
                else
                {
                    timePane.XAxis.Scale.Max = timeSize / taliseVariables.TxSamplingRate;
                }
                timePane.XAxis.Scale.Min = 0;
                timePane.XAxis.Scale.Mag = 0;
                timePane.YAxis.Scale.Max = (double)DataTxPage.Properties.Settings.Default.DAC_Code_Max;
                timePane.YAxis.Scale.Min = (double)DataTxPage.Properties.Settings.Default.DAC_Code_Min;
                // Redraws Tx1 only when its time box is ticked.
                if (cbTX1.Checked)
                {
                    TxUpdateGraphTimeView();
                }
            }
            else if ((sender.IsEnableVZoom || sender.IsEnableHZoom) && sender.MasterPane != null)
            {
                if (pListTimeI != null && pListTimeQ != null)
                {
                    pListTimeI.Clear();
                    pListTimeQ.Clear();
                }
                if (cbTX1.Checked)
                {
                    // zoomData refers to the shared buffer itself; the zoom routine only reads it.
                    zoomData = txComplexData;
                    pList_time_Izoom = pListTimeI;
                    pList_time_Qzoom = pListTimeQ;
                    if (bToneGeneration)
                    {
                        zoomedTx1Data(sender, zoomData, txMaxDataValue);
                    }
                    else
                    {
                        zoomedTx1Data(sender, zoomData, maxDigitalScaling * logTx1);
                    }
                }
            }
        }

        /// <summary>
        /// Tx2 counterpart of zoomEventTx1Common, using tx2ComplexData and Tx2's curves.
        /// </summary>
        private void zoomEventTx2Common(ZedGraphControl sender)
        {
            double[] zoomData = new double[1];
            if (timePane.ZoomStack.IsEmpty || setScaleToDefault)
            {
                if (bToneGeneration)
                {
                    timePane.XAxis.Scale.Max = maxFrameSize / taliseVariables.TxSamplingRate;
                }
                else
                {
                    timePane.XAxis.Scale.Max = timeSize / taliseVariables.TxSamplingRate;
                }
                timePane.XAxis.Scale.Min = 0;
                timePane.XAxis.Scale.Mag = 0;
                timePane.YAxis.Scale.Max = (double)DataTxPage.Properties.Settings.Default.DAC_Code_Max;
                timePane.YAxis.Scale.Min = (double)DataTxPage.Properties.Settings.Default.DAC_Code_Min;
                if (cbTX2.Checked)
                {
                    Tx2UpdateGraphTimeView();
                }
            }
            else if ((sender.IsEnableVZoom || sender.IsEnableHZoom) && sender.MasterPane != null)
            {
                if (pListTimeTx2I != null && pListTimeTx2Q != null)
                {
                    pListTimeTx2I.Clear();
                    pListTimeTx2Q.Clear();
                }
                if (cbTX2.Checked)
                {
                    zoomData = tx2ComplexData;
                    pList_timeTx2_Izoom = pListTimeTx2I;
                    pList_timeTx2_Qzoom = pListTimeTx2Q;
                    if (bToneGeneration)
                    {
                        zoomedTx2Data(sender, zoomData, txMaxDataValue);
                    }
                    else
                    {
                        zoomedTx2Data(sender, zoomData, maxDigitalScaling * logTx2);
                    }
                }
            }
        }

        /// <summary>
        /// To plot every sample of Tx1 within the zoomed range, or the decimated view if the range is wide
        /// </summary>
        private void zoomedTx1Data(ZedGraphControl sender, double[] txbuffer, double maxScale)
        {
            double sampleTime = 1 / (taliseVariables.TxSamplingRate * 2);
            double startIndex = sender.GraphPane.XAxis.Scale.Min * taliseVariables.TxSamplingRate * 2;
            if (startIndex > 2)
            {
                startIndex -= 2;
            }
            if ((int)startIndex % 2 != 0)
            {
                startIndex++;
            }
            double endIndex = sender.GraphPane.XAxis.Scale.Max * taliseVariables.TxSamplingRate * 2;
            if (endIndex < txbuffer.Length - 2)
            {
                endIndex += 2;
            }
            double span = endIndex - startIndex;
            if (span < 4096)
            {
                pList_time_Izoom.Clear();
                pList_time_Qzoom.Clear();
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    if (pList_time_Izoom == null || pList_time_Qzoom == null)
                    {
                        TimeGraphRedraw();
                    }
                    else
                    {
                        // startIndex advances with k, so each I/Q pair is plotted at x = index ×
                        // sampleTime, sharing one x value.
                        for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                        {
                            pList_time_Izoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k] * maxScale)));
                            pList_time_Qzoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k + 1] * maxScale)));
                        }
                    }
                }
                else if (cbIplot.Checked)
                {
                    for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                    {
                        pList_time_Izoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k] * maxScale)));
                    }
                }
                else if (cbQplot.Checked)
                {
                    // Q-only drawing starts one entry later, so k reads the odd Q positions.
                    for (int k = (int)startIndex + 1; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                    {
                        pList_time_Qzoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k] * maxScale)));
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeTx1(txbuffer, endIndex, startIndex);
            }
        }

        /// <summary>
        /// To plot every sample of Tx2 within the zoomed range, or the decimated view if the range is wide
        /// </summary>
        private void zoomedTx2Data(ZedGraphControl sender, double[] txbuffer, double maxScale)
        {
            // Tx2 counterpart of zoomedTx1Data. A failure while computing the range is logged,
            // span stays 0, and the every-sample branch runs.
            double startIndex = 0;
            double endIndex = 0;
            double sampleTime = 0;
            double span = 0;
            try
            {
                sampleTime = 1 / (taliseVariables.TxSamplingRate * 2);
                startIndex = sender.GraphPane.XAxis.Scale.Min * taliseVariables.TxSamplingRate * 2;
                if (startIndex > 2)
                {
                    startIndex -= 2;
                }
                if ((int)startIndex % 2 != 0)
                {
                    startIndex++;
                }
                endIndex = sender.GraphPane.XAxis.Scale.Max * taliseVariables.TxSamplingRate * 2;
                if (endIndex < txbuffer.Length - 2)
                {
                    endIndex += 2;
                }
                span = endIndex - startIndex;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            if (span < 4096)
            {
                pList_timeTx2_Izoom.Clear();
                pList_timeTx2_Qzoom.Clear();
                if (cbIplot.Checked && cbQplot.Checked)
                {
                    if (pList_timeTx2_Izoom == null || pList_timeTx2_Qzoom == null)
                    {
                        TimeGraphRedraw();
                    }
                    else
                    {
                        for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                        {
                            pList_timeTx2_Izoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k] * maxScale)));
                            pList_timeTx2_Qzoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k + 1] * maxScale)));
                        }
                    }
                }
                else if (cbIplot.Checked)
                {
                    for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                    {
                        pList_timeTx2_Izoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k] * maxScale)));
                    }
                }
                else if (cbQplot.Checked)
                {
                    for (int k = (int)startIndex + 1; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                    {
                        pList_timeTx2_Qzoom.Add(startIndex * sampleTime, Math.Max(-32768, Math.Min(32768, txbuffer[k] * maxScale)));
                    }
                }
            }
            else
            {
                Zedgraphdraw_TimeTx2(txbuffer, endIndex, startIndex);
            }
        }

        /// <summary>
        /// To plot every sample when the time axis covers a very short range
        /// </summary>
        private void zedgraphTimeGraphViewExpansion(GraphPane timePane)
        {
            // Used when the time axis spans under 10 units. It clones each ticked channel's buffer
            // so the shared data stays untouched, scales the copy by the channel gain and plots
            // every sample in range. A null buffer makes Clone throw; the catch logs it and that
            // channel stays cleared.
            double[] expandedData = new double[1];
            if (cbTX1.Checked)
            {
                try
                {
                    if (pListTimeI != null && pListTimeQ != null)
                    {
                        pListTimeI.Clear();
                        pListTimeQ.Clear();
                    }
                    expandedData = (double[])txComplexData.Clone();
                    for (int k = 0; k < expandedData.Length; k++)
                    {
                        expandedData[k] *= logTx1;
                    }
                    if (expandedData != null)
                    {
                        pList_time_Izoom = pListTimeI;
                        pList_time_Qzoom = pListTimeQ;
                        zedgraphTimeGraphExpandTx1Data(timePane, expandedData, maxDigitalScaling * logTx1);
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            if (cbTX2.Checked)
            {
                try
                {
                    if (pListTimeTx2I != null && pListTimeTx2Q != null)
                    {
                        pListTimeTx2I.Clear();
                        pListTimeTx2Q.Clear();
                    }
                    expandedData = (double[])tx2ComplexData.Clone();
                    for (int k = 0; k < expandedData.Length; k++)
                    {
                        expandedData[k] *= logTx2;
                    }
                    if (expandedData != null)
                    {
                        pList_timeTx2_Izoom = pListTimeTx2I;
                        pList_timeTx2_Qzoom = pListTimeTx2Q;
                        zedgraphTimeGraphExpandTx2Data(timePane, expandedData, maxDigitalScaling * logTx2);
                    }
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
        }

        /// <summary>
        /// Same index mapping as zoomedTx1Data, but every sample in range is plotted, with no span
        /// limit and no ±32768 clamp.
        /// </summary>
        private void zedgraphTimeGraphExpandTx1Data(GraphPane timePane, double[] txbuffer, double maxScale)
        {
            double sampleTime = 1 / (taliseVariables.TxSamplingRate * 2);
            double startIndex = timePane.XAxis.Scale.Min * taliseVariables.TxSamplingRate * 2;
            if (startIndex > 2)
            {
                startIndex -= 2;
            }
            if ((int)startIndex % 2 != 0)
            {
                startIndex++;
            }
            double endIndex = timePane.XAxis.Scale.Max * taliseVariables.TxSamplingRate * 2;
            if (endIndex < txbuffer.Length - 2)
            {
                endIndex += 2;
            }
            pList_time_Izoom.Clear();
            pList_time_Qzoom.Clear();
            if (cbIplot.Checked && cbQplot.Checked)
            {
                if (pList_time_Izoom == null || pList_time_Qzoom == null)
                {
                    TimeGraphRedraw();
                }
                else
                {
                    for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                    {
                        pList_time_Izoom.Add(startIndex * sampleTime, txbuffer[k] * maxScale);
                        pList_time_Qzoom.Add(startIndex * sampleTime, txbuffer[k + 1] * maxScale);
                    }
                }
            }
            else if (cbIplot.Checked)
            {
                for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                {
                    pList_time_Izoom.Add(startIndex * sampleTime, txbuffer[k] * maxScale);
                }
            }
            else if (cbQplot.Checked)
            {
                for (int k = (int)startIndex + 1; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                {
                    pList_time_Qzoom.Add(startIndex * sampleTime, txbuffer[k] * maxScale);
                }
            }
        }

        /// <summary>
        /// Tx2 counterpart of zedgraphTimeGraphExpandTx1Data; a failure while computing indexes is
        /// logged and leaves both at 0.
        /// </summary>
        private void zedgraphTimeGraphExpandTx2Data(GraphPane timePane, double[] txbuffer, double maxScale)
        {
            double startIndex = 0;
            double endIndex = 0;
            double sampleTime = 0;
            try
            {
                sampleTime = 1 / (taliseVariables.TxSamplingRate * 2);
                startIndex = timePane.XAxis.Scale.Min * taliseVariables.TxSamplingRate * 2;
                if (startIndex > 2)
                {
                    startIndex -= 2;
                }
                if ((int)startIndex % 2 != 0)
                {
                    startIndex++;
                }
                endIndex = timePane.XAxis.Scale.Max * taliseVariables.TxSamplingRate * 2;
                if (endIndex < txbuffer.Length - 2)
                {
                    endIndex += 2;
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            pList_timeTx2_Izoom.Clear();
            pList_timeTx2_Qzoom.Clear();
            if (cbIplot.Checked && cbQplot.Checked)
            {
                if (pList_timeTx2_Izoom == null || pList_timeTx2_Qzoom == null)
                {
                    TimeGraphRedraw();
                }
                else
                {
                    for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                    {
                        pList_timeTx2_Izoom.Add(startIndex * sampleTime, txbuffer[k] * maxScale);
                        pList_timeTx2_Qzoom.Add(startIndex * sampleTime, txbuffer[k + 1] * maxScale);
                    }
                }
            }
            else if (cbIplot.Checked)
            {
                for (int k = (int)startIndex; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                {
                    pList_timeTx2_Izoom.Add(startIndex * sampleTime, txbuffer[k] * maxScale);
                }
            }
            else if (cbQplot.Checked)
            {
                for (int k = (int)startIndex + 1; k < endIndex && k < txbuffer.Length; k += 2, startIndex += 2)
                {
                    pList_timeTx2_Qzoom.Add(startIndex * sampleTime, txbuffer[k] * maxScale);
                }
            }
        }

        /// <summary>
        /// Same flow as the I/Q handlers, for the Tx1 time checkbox.
        /// </summary>
        private void cbTX1_CheckedChanged(object sender, EventArgs e)
        {
            bTxchIQdataOptionChangedTemp = true;
            ResumePlotting();
            if (mStopThread && cifrTx1iData != null)
            {
                zoomEventCommon(zedGraphZoomEventSenderCommon);
                TimeGraphRedraw();
            }
        }

        /// <summary>
        /// Same flow, for the Tx2 time checkbox.
        /// </summary>
        private void cbTX2_CheckedChanged(object sender, EventArgs e)
        {
            bTxchIQdataOptionChangedTemp = true;
            ResumePlotting();
            if (mStopThread && cifrTx1iData != null)
            {
                zoomEventCommon(zedGraphZoomEventSenderCommon);
                TimeGraphRedraw();
            }
        }

        /// <summary>
        /// To allow only digits and backspace
        /// </summary>
        private void num_KeyPressed(object sender, KeyPressEventArgs e)
        {
            // Any character other than a digit or backspace is replaced with the null character.
            if (e.KeyChar != '\b' && (e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.KeyChar = '\0';
            }
        }

        /// <summary>
        /// Marks the spectrum for redraw and wakes the worker loop. When no run is live and data
        /// exists, the Tx1 spectrum is recomputed here on the UI thread; a failure is logged and
        /// rethrown.
        /// </summary>
        private void cbFreqTx1_CheckedChanged(object sender, EventArgs e)
        {
            bTxFreqPlotChOptionChangedTemp = true;
            ResumePlotting();
            if (mStopThread && cifrTx1iData != null)
            {
                try
                {
                    TxUpdateGraphFreqView();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tx2 counterpart of the Tx1 spectrum checkbox handler.
        /// </summary>
        private void cbFreqTx2_CheckedChanged(object sender, EventArgs e)
        {
            bTxFreqPlotChOptionChangedTemp = true;
            ResumePlotting();
            if (mStopThread && cifrTx1iData != null)
            {
                Tx2UpdateGraphFreqView();
            }
        }

        private void zedGraphFreq_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            try
            {
                // A full zoom-out resets the frequency axis to ±rate/2. The dBFS ends are then
                // clamped to −200…100 and the frequency ends to ±rate/2, and the result is stored
                // for the axis dialogs.
                if (xyPane.ZoomStack.IsEmpty || (xyPane.XAxis.Scale.MinAuto && xyPane.XAxis.Scale.MaxAuto))
                {
                    xyPane.XAxis.Scale.Max = taliseVariables.TxSamplingRate / 2;
                    xyPane.XAxis.Scale.Min = -taliseVariables.TxSamplingRate / 2;
                    FreqGraphRedraw();
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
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
            if (xyPane.XAxis.Scale.Max >= taliseVariables.TxSamplingRate / 2)
            {
                xyPane.XAxis.Scale.Max = taliseVariables.TxSamplingRate / 2;
            }
            if (xyPane.XAxis.Scale.Min <= -taliseVariables.TxSamplingRate / 2)
            {
                xyPane.XAxis.Scale.Min = -(taliseVariables.TxSamplingRate / 2);
            }
            dbFsMax = (decimal)xyPane.YAxis.Scale.Max;
            dbFsMin = (decimal)xyPane.YAxis.Scale.Min;
            freqMax = (decimal)xyPane.XAxis.Scale.Max;
            freqMin = (decimal)xyPane.XAxis.Scale.Min;
        }

        private string zedGraphfreq_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            try
            {
                // Tooltip text for the hovered point, with both values to two decimals; a failure
                // is logged and null returned.
                PointPair point = curve[iPt];
                return string.Format("({0:n2}, {1:n2})", point.X, point.Y);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                return null;
            }
        }

        private string zedGraphTime_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            try
            {
                // Time tooltips show x to two decimals and the DAC code in default format.
                PointPair point = curve[iPt];
                return string.Format("({0:n2}, {1})", point.X, point.Y);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                return null;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stops itself on its first tick, so a started timer fires once, after its 2000 ms
            // interval.
            timer1.Stop();
        }

        private void toolStripTxCalibrationAbort_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// To set the frequency axis range of the spectrum graph
        /// </summary>
        private bool zedGraphfreq_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // Opens the frequency-range dialog at the mouse, bounded to ±rate/2 and pre-filled
            // with the current limits. An accepted result is clamped again, applied and stored in
            // the application settings. Always returns false.
            AxisParamForm axisParamForm = new AxisParamForm();
            axisParamForm.Text = "Tx_Frequency_Parameters";
            axisParamForm.lblMin.Text = "Freq Min(MHz)";
            axisParamForm.lblMax.Text = "Freq Max(MHz)";
            axisParamForm.nudMaxMaximum = (decimal)(taliseVariables.TxSamplingRate / 2);
            axisParamForm.nudMaxMinimum = (decimal)(-(taliseVariables.TxSamplingRate / 2));
            axisParamForm.nudMinMaximum = (decimal)(taliseVariables.TxSamplingRate / 2);
            axisParamForm.nudMinMinimum = (decimal)(-(taliseVariables.TxSamplingRate / 2));
            axisParamForm.nudMaxValue.Value = freqMax;
            axisParamForm.nudMinValue.Value = freqMin;
            axisParamForm.Location = Control.MousePosition;
            axisParamForm.ShowDialog();
            if (axisParamForm.Result)
            {
                axisParamForm.Result = false;
                try
                {
                    if (axisParamForm.MaxValue >= (decimal)(taliseVariables.TxSamplingRate / 2))
                    {
                        axisParamForm.MaxValue = (decimal)(taliseVariables.TxSamplingRate / 2);
                    }
                    if (axisParamForm.MinValue <= (decimal)(-(taliseVariables.TxSamplingRate / 2)))
                    {
                        axisParamForm.MinValue = (decimal)(-(taliseVariables.TxSamplingRate / 2));
                    }
                    xyPane.XAxis.Scale.Min = (double)axisParamForm.MinValue;
                    xyPane.XAxis.Scale.Max = (double)axisParamForm.MaxValue;
                    freqMax = axisParamForm.MaxValue;
                    freqMin = axisParamForm.MinValue;
                    DataTxPage.Properties.Settings.Default.Freq_Max = freqMax;
                    DataTxPage.Properties.Settings.Default.Freq_Min = freqMin;
                    zedGraphfreq.AxisChange();
                    zedGraphfreq.Invalidate();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// To set the magnitude axis range of the spectrum graph
        /// </summary>
        private bool zedGraphfreq_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // dBFS-range dialog bounded to −200…100 in steps of 5; an accepted result is applied
            // and stored in settings.
            AxisParamForm axisParamForm = new AxisParamForm();
            axisParamForm.Text = "Tx_DBFS_Parameters";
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
            axisParamForm.Location = Control.MousePosition;
            axisParamForm.ShowDialog();
            if (axisParamForm.Result)
            {
                axisParamForm.Result = false;
                try
                {
                    xyPane.YAxis.Scale.Max = (double)axisParamForm.MaxValue;
                    xyPane.YAxis.Scale.Min = (double)axisParamForm.MinValue;
                    dbFsMax = axisParamForm.MaxValue;
                    dbFsMin = axisParamForm.MinValue;
                    DataTxPage.Properties.Settings.Default.dbFs_Max = dbFsMax;
                    DataTxPage.Properties.Settings.Default.dbFs_Min = dbFsMin;
                    zedGraphfreq.AxisChange();
                    zedGraphfreq.Invalidate();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// To set the time axis range of the time domain graph
        /// </summary>
        private bool zedGraphTime_XAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // Time-range dialog whose upper bound is the frame or file duration. An accepted
            // maximum is clamped to that bound before being applied and stored in settings.
            AxisParamForm axisParamForm = new AxisParamForm();
            axisParamForm.Text = "Tx_Time_Parameters";
            axisParamForm.lblMin.Text = "Time Min(usec)";
            axisParamForm.lblMax.Text = "Time Max(usec)";
            if (bToneGeneration)
            {
                axisParamForm.nudMaxMaximum = (decimal)(maxFrameSize / taliseVariables.TxSamplingRate);
            }
            else
            {
                axisParamForm.nudMaxMaximum = (decimal)(timeSize / taliseVariables.TxSamplingRate);
            }
            axisParamForm.nudMaxMinimum = timeMaxMinimumValue;
            axisParamForm.nudMinMinimum = timeMinMinimumValue;
            axisParamForm.nudMaxValue.Value = timeMax;
            axisParamForm.nudMinValue.Value = timeMin;
            axisParamForm.Location = Control.MousePosition;
            axisParamForm.ShowDialog();
            if (axisParamForm.Result)
            {
                axisParamForm.Result = false;
                decimal newMax = axisParamForm.MaxValue;
                decimal newMin = axisParamForm.MinValue;
                try
                {
                    if (bToneGeneration)
                    {
                        if (newMax >= (decimal)(maxFrameSize / taliseVariables.TxSamplingRate))
                        {
                            newMax = (decimal)(maxFrameSize / taliseVariables.TxSamplingRate);
                        }
                    }
                    else
                    {
                        if (newMax >= (decimal)(timeSize / taliseVariables.TxSamplingRate))
                        {
                            newMax = (decimal)(timeSize / taliseVariables.TxSamplingRate);
                        }
                    }
                    timePane.XAxis.Scale.Max = (double)newMax;
                    timePane.XAxis.Scale.Min = (double)newMin;
                    timeMax = newMax;
                    timeMin = newMin;
                    DataTxPage.Properties.Settings.Default.Time_Max = timeMax;
                    DataTxPage.Properties.Settings.Default.Time_Min = timeMin;
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                zedGraphTime.AxisChange();
                zedGraphTime.Invalidate();
            }
            return false;
        }

        /// <summary>
        /// To set the DAC code axis range of the time domain graph
        /// </summary>
        private bool zedGraphTime_YAxis_Click(ZedGraphControl sender, MouseEventArgs e)
        {
            // DAC-code-range dialog bounded to ±100000 in steps of 100; the result is applied to
            // the axis but not stored in settings.
            AxisParamForm axisParamForm = new AxisParamForm();
            axisParamForm.Text = "Tx_DAC_Code_Parameters";
            axisParamForm.lblMin.Text = "DAC Code Min";
            axisParamForm.lblMax.Text = "DAC Code Max";
            axisParamForm.nudMaxMaximum = dacMaximumValue;
            axisParamForm.nudMaxMinimum = dacMinimumValue;
            axisParamForm.nudMaxValue.Increment = 100;
            axisParamForm.nudMinMaximum = dacMaximumValue;
            axisParamForm.nudMinMinimum = dacMinimumValue;
            axisParamForm.nudMinValue.Increment = 100;
            axisParamForm.nudMaxValue.Value = dacCodeMax;
            axisParamForm.nudMinValue.Value = dacCodeMin;
            axisParamForm.Location = Control.MousePosition;
            axisParamForm.ShowDialog();
            if (axisParamForm.Result)
            {
                try
                {
                    axisParamForm.Result = false;
                    timePane.YAxis.Scale.Max = (double)axisParamForm.MaxValue;
                    timePane.YAxis.Scale.Min = (double)axisParamForm.MinValue;
                    dacCodeMax = axisParamForm.MaxValue;
                    dacCodeMin = axisParamForm.MinValue;
                    zedGraphTime.AxisChange();
                    zedGraphTime.Invalidate();
                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            return false;
        }

        #endregion

        #region FILE I/O

        /// <summary>
        /// To write the VSA header of an I/Q data file
        /// </summary>
        public void WriteIQDataFileOpen(StreamWriter writer, FileOptionEnum fileSaveOption, double txSamplingRate)
        {
            // Writes the 13 header lines for AddHeader and nothing for the other formats. With
            // TxloFreq 1800 and a rate of 100, the centre is 1800000000, the valid range runs from
            // 1750000000 to 1850000000 and XDelta is 0.01. ReadAndRemoveHeader and
            // ReadTxDataVector look for the final "Y" line to find where the samples start.
            try
            {
                if (fileSaveOption == FileOptionEnum.AddHeader)
                {
                    writer.WriteLine("InputZoom\tTRUE");
                    writer.WriteLine("InputCenter\t{0}", (ulong)(taliseVariables.TxloFreq * 1e6));
                    writer.WriteLine("InputRange\t1.0");
                    writer.WriteLine("InputRefImped\t50.0");
                    writer.WriteLine("XStart\t0.0");
                    writer.WriteLine("XDelta\t{0}", 1 / txSamplingRate);
                    writer.WriteLine("XDomain\t2");
                    writer.WriteLine("XUnit\tSec");
                    writer.WriteLine("YUnit\tV");
                    writer.WriteLine("FreqValidMax\t{0}", (ulong)(taliseVariables.TxloFreq * 1e6 + txSamplingRate * 1e6 / 2));
                    writer.WriteLine("FreqValidMin\t{0}", (ulong)(taliseVariables.TxloFreq * 1e6 - txSamplingRate * 1e6 / 2));
                    DateTime now = DateTime.Now;
                    writer.WriteLine("TimeString\t{0}", now);
                    writer.WriteLine("Y");
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// To write the I/Q samples of a data file
        /// </summary>
        public void WriteIQDataFile(StreamWriter writer, FileOptionEnum fileSaveOption, double[] iDataToSave, double[] qDataToSave, int fileWriteCount)
        {
            try
            {
                int index;
                int sampleCount = fileWriteCount;
                // More than 0x400000 (4,194,304) samples throws before anything is written, and
                // the outer catch logs it.
                if (sampleCount > 0x400000)
                {
                    throw new Exception("Tx/Rx data file has more than 4M samples");
                }
                index = 0;
                do
                {
                    // A line that fails to write has its sample zeroed in the array, and writing
                    // continues with the next index.
                    try
                    {
                        if (fileSaveOption == FileOptionEnum.AddHeader)
                        {
                            writer.WriteLine("{0:g},    {1:g}", iDataToSave[index], qDataToSave[index]);
                        }
                        else if (fileSaveOption == FileOptionEnum.NoHeader_TabDelimited)
                        {
                            writer.WriteLine("{0:g}     {1:g}", iDataToSave[index], qDataToSave[index]);
                        }
                        else if (fileSaveOption == FileOptionEnum.NoHeader_CommaDelimited)
                        {
                            writer.WriteLine("{0:g},    {1:g}", iDataToSave[index], qDataToSave[index]);
                        }
                    }
                    catch (Exception ex)
                    {
                        apiCalls.API_LogGUIException(ex);
                        iDataToSave[index] = 0;
                        qDataToSave[index] = 0;
                    }
                    index++;
                } while (index < sampleCount);
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine(ex.Message);
            }
        }

        public void WriteIQDataFileClose(StreamWriter writer)
        {
            // Closes only a non-null writer; the savers' using blocks dispose the same writer
            // again afterwards.
            if (writer != null)
            {
                writer.Close();
            }
        }

        /// <summary>
        /// To choose which Tx channels are saved and where
        /// </summary>
        public void SaveTxButton(object sender, EventArgs e)
        {
            // Only records where and how to save. The samples are written by the next graph
            // update, which reads RxTxViewInterfaceSaveOption and the channel boxes of
            // txFileSaveOption1.
            txFileSaveOption1 = new TxFileSaveOption();
            DialogResult optionResult = txFileSaveOption1.ShowDialog();
            if (optionResult == DialogResult.OK)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "VSA Format|*.txt|No Header(Tab delimited)|*.txt|No Header(Comma delimited)|*.txt";
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    RxTxViewInterfaceSaveOption = true;
                    // FilterIndex is 1-based and follows the order of the three filter entries.
                    if (saveDialog.FilterIndex == 1)
                    {
                        txFileSaveOpt = FileOptionEnum.AddHeader;
                    }
                    else if (saveDialog.FilterIndex == 2)
                    {
                        txFileSaveOpt = FileOptionEnum.NoHeader_TabDelimited;
                    }
                    else if (saveDialog.FilterIndex == 3)
                    {
                        txFileSaveOpt = FileOptionEnum.NoHeader_CommaDelimited;
                    }
                    try
                    {
                        // Saving both channels inserts a suffix before the first ".txt", so
                        // "capture.txt" becomes "capture_Tx1.txt" and "capture_Tx2.txt". A name
                        // without ".txt" makes Insert throw, which the catch logs.
                        if (txFileSaveOption1.cbSaveTx1DataFile.Checked && txFileSaveOption1.cbSaveTx2DataFile.Checked)
                        {
                            int extensionIndex = saveDialog.FileName.IndexOf(".txt");
                            if (txFileSaveOption1.cbSaveTx1DataFile.Checked && txFileSaveOption1.cbSaveTx1DataFile.Enabled)
                            {
                                if (!saveDialog.FileName.EndsWith("_Tx1.txt"))
                                {
                                    tx1SaveDataFile = saveDialog.FileName.Insert(extensionIndex, "_Tx1");
                                }
                                else
                                {
                                    tx1SaveDataFile = saveDialog.FileName;
                                }
                            }
                            if (txFileSaveOption1.cbSaveTx2DataFile.Checked && txFileSaveOption1.cbSaveTx2DataFile.Enabled)
                            {
                                if (!saveDialog.FileName.EndsWith("_Tx2.txt"))
                                {
                                    tx2SaveDataFile = saveDialog.FileName.Insert(extensionIndex, "_Tx2");
                                }
                                else
                                {
                                    tx2SaveDataFile = saveDialog.FileName;
                                }
                            }
                        }
                        else
                        {
                            // A single channel uses the chosen name unchanged.
                            if (txFileSaveOption1.cbSaveTx1DataFile.Checked && txFileSaveOption1.cbSaveTx1DataFile.Enabled)
                            {
                                tx1SaveDataFile = saveDialog.FileName;
                            }
                            if (txFileSaveOption1.cbSaveTx2DataFile.Checked && txFileSaveOption1.cbSaveTx2DataFile.Enabled)
                            {
                                tx2SaveDataFile = saveDialog.FileName;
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

        /// <summary>
        /// To detect a VSA header and reduce the line count by its length
        /// </summary>
        private bool ReadAndRemoveHeader(string textFileToOpen, ref int count)
        {
            // Detects a header at the start of the file: if the first line contains "InputZoom",
            // each recognised key line reduces count by one until the "Y" line, which also returns
            // true. 10013 lines with the 13-line header leave 10000. A first line without
            // "InputZoom" returns false with count untouched. If the file ends before "Y", the
            // null line makes Split throw and the catch returns false with count already reduced;
            // an empty file also returns false. The shared bHeaderAvailable field is set as well.
            string line;
            StreamReader reader = new StreamReader(textFileToOpen);
            try
            {
                bHeaderAvailable = false;
                line = reader.ReadLine();
                if (line.Contains("InputZoom"))
                {
                    do
                    {
                        // The key is the first field of a line split on tab or comma; an unknown
                        // key leaves count unchanged and the scan continues.
                        switch (line.Split('\t', ',')[0])
                        {
                            case "InputZoom":
                            case "InputCenter":
                            case "InputRange":
                            case "InputRefImped":
                            case "XStart":
                            case "XDelta":
                            case "XDomain":
                            case "XUnit":
                            case "YUnit":
                            case "FreqValidMax":
                            case "FreqValidMin":
                            case "TimeString":
                                count = count - 1;
                                break;
                            case "Y":
                                count = count - 1;
                                // "Y" closes the header; it counts as a header line itself and
                                // ends the scan.
                                bHeaderAvailable = true;
                                break;
                        }
                        if (bHeaderAvailable)
                        {
                            reader.Close();
                            return bHeaderAvailable;
                        }
                        line = reader.ReadLine();
                    } while (!bHeaderAvailable);
                }
                else
                {
                    bHeaderAvailable = false;
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                bHeaderAvailable = false;
                reader.Close();
            }
            return bHeaderAvailable;
        }

        #endregion

        #region CONTROLS

        /// <summary>
        /// Designer container; Dispose releases it together with the timer created inside it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabTxDataControl;
        private System.Windows.Forms.TabPage TxDataplottab;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripBtnLoadSignalSettingsTx1;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripStop;
        private System.Windows.Forms.ToolStripButton toolStripPlay;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.CheckBox cbFreqTx2;
        private System.Windows.Forms.CheckBox cbFreqTx1;
        private System.Windows.Forms.CheckBox cbTX2;
        private System.Windows.Forms.CheckBox cbTX1;
        private System.Windows.Forms.CheckBox cbIplot;
        private System.Windows.Forms.CheckBox cbQplot;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// The two graph controls are public, unlike the other controls.
        /// </summary>
        public ZedGraph.ZedGraphControl zedGraphTime;
        public ZedGraph.ZedGraphControl zedGraphfreq;
        private System.Windows.Forms.SplitContainer TxsplitResults;
        private System.Windows.Forms.SplitContainer TxsplitPlot;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRxFreq;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRxTime;
        private System.Windows.Forms.Button btToneParams;
        private System.Windows.Forms.ToolStripButton toolStripBtnLoadSignalSettingsTx2;
        private System.Windows.Forms.GroupBox gbScaling;
        private System.Windows.Forms.DataGridView dgvScaling;
        /// <summary>
        /// Settings panel that supplies the channel choice, rate, trigger, RF LO and NpValue read
        /// throughout this view.
        /// </summary>
        public DataTxResults dataTxResults1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the components are released only on an explicit dispose,
            // then the base control disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataTxPages));
            this.tabTxDataControl = new System.Windows.Forms.TabControl();
            this.TxDataplottab = new System.Windows.Forms.TabPage();
            this.TxsplitResults = new System.Windows.Forms.SplitContainer();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.dataTxResults1 = new DataTxResults();
            this.gbScaling = new System.Windows.Forms.GroupBox();
            this.dgvScaling = new System.Windows.Forms.DataGridView();
            this.btToneParams = new System.Windows.Forms.Button();
            this.TxsplitPlot = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelRxFreq = new System.Windows.Forms.TableLayoutPanel();
            this.zedGraphfreq = new ZedGraph.ZedGraphControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbFreqTx2 = new System.Windows.Forms.CheckBox();
            this.cbFreqTx1 = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanelRxTime = new System.Windows.Forms.TableLayoutPanel();
            this.zedGraphTime = new ZedGraph.ZedGraphControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbTX2 = new System.Windows.Forms.CheckBox();
            this.cbTX1 = new System.Windows.Forms.CheckBox();
            this.cbQplot = new System.Windows.Forms.CheckBox();
            this.cbIplot = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnLoadSignalSettingsTx1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLoadSignalSettingsTx2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabTxDataControl.SuspendLayout();
            this.TxDataplottab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxsplitResults)).BeginInit();
            this.TxsplitResults.Panel1.SuspendLayout();
            this.TxsplitResults.Panel2.SuspendLayout();
            this.TxsplitResults.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.gbScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScaling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TxsplitPlot)).BeginInit();
            this.TxsplitPlot.Panel1.SuspendLayout();
            this.TxsplitPlot.Panel2.SuspendLayout();
            this.TxsplitPlot.SuspendLayout();
            this.tableLayoutPanelRxFreq.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelRxTime.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabTxDataControl
            // 
            this.tabTxDataControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabTxDataControl.Controls.Add(this.TxDataplottab);
            this.tabTxDataControl.Location = new System.Drawing.Point(2, 2);
            this.tabTxDataControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabTxDataControl.Name = "tabTxDataControl";
            this.tabTxDataControl.SelectedIndex = 0;
            this.tabTxDataControl.Size = new System.Drawing.Size(981, 830);
            this.tabTxDataControl.TabIndex = 0;
            this.tabTxDataControl.SelectedIndexChanged += new System.EventHandler(this.tabTxDataPlotControl_SelectedTabIndexChanged);
            // 
            // TxDataplottab
            // 
            this.TxDataplottab.BackColor = System.Drawing.Color.White;
            this.TxDataplottab.Controls.Add(this.TxsplitResults);
            this.TxDataplottab.Controls.Add(this.toolStrip1);
            this.TxDataplottab.Controls.Add(this.statusStrip1);
            this.TxDataplottab.Location = new System.Drawing.Point(4, 22);
            this.TxDataplottab.Margin = new System.Windows.Forms.Padding(5);
            this.TxDataplottab.Name = "TxDataplottab";
            this.TxDataplottab.Padding = new System.Windows.Forms.Padding(5);
            this.TxDataplottab.Size = new System.Drawing.Size(973, 804);
            this.TxDataplottab.TabIndex = 0;
            this.TxDataplottab.Text = "TxDataPlot";
            this.TxDataplottab.UseVisualStyleBackColor = true;
            // 
            // TxsplitResults
            // 
            this.TxsplitResults.BackColor = System.Drawing.Color.Transparent;
            this.TxsplitResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TxsplitResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxsplitResults.Location = new System.Drawing.Point(5, 30);
            this.TxsplitResults.Name = "TxsplitResults";
            // 
            // TxsplitResults.Panel1
            // 
            this.TxsplitResults.Panel1.AutoScroll = true;
            this.TxsplitResults.Panel1.Controls.Add(this.groupBox6);
            this.TxsplitResults.Panel1MinSize = 178;
            // 
            // TxsplitResults.Panel2
            // 
            this.TxsplitResults.Panel2.Controls.Add(this.TxsplitPlot);
            this.TxsplitResults.Size = new System.Drawing.Size(963, 747);
            this.TxsplitResults.SplitterDistance = 195;
            this.TxsplitResults.TabIndex = 200;
            this.TxsplitResults.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.TxsplitResults_SplitterMoving);
            this.TxsplitResults.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.TxsplitResults_SplitterMoved);
            // 
            // groupBox6
            // 
            this.groupBox6.AutoSize = true;
            this.groupBox6.Controls.Add(this.dataTxResults1);
            this.groupBox6.Controls.Add(this.gbScaling);
            this.groupBox6.Controls.Add(this.btToneParams);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(191, 592);
            this.groupBox6.TabIndex = 17;
            this.groupBox6.TabStop = false;
            // 
            // dataTxResults1
            // 
            this.dataTxResults1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTxResults1.AutoSize = true;
            this.dataTxResults1.Fs_Mhz_value = 0D;
            this.dataTxResults1.LocalTxLock = null;
            this.dataTxResults1.Location = new System.Drawing.Point(4, 16);
            this.dataTxResults1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.dataTxResults1.Name = "dataTxResults1";
            this.dataTxResults1.RFLOHz_value = 1800000000D;
            this.dataTxResults1.RFLOMhz_value = 1800D;
            this.dataTxResults1.Size = new System.Drawing.Size(186, 315);
            this.dataTxResults1.TabIndex = 206;
            this.dataTxResults1.TrkCalsTx1InitExtLO_enable = false;
            this.dataTxResults1.TrkCalsTx1LOL_enable = true;
            this.dataTxResults1.TrkCalsTx1LOL_value = false;
            this.dataTxResults1.TrkCalsTx1QEC_enable = true;
            this.dataTxResults1.TrkCalsTx1QEC_value = false;
            this.dataTxResults1.TrkCalsTx1RouteOrx1_enable = true;
            this.dataTxResults1.TrkCalsTx2InitExtLO_enable = false;
            this.dataTxResults1.TrkCalsTx2LOL_enable = true;
            this.dataTxResults1.TrkCalsTx2LOL_value = false;
            this.dataTxResults1.TrkCalsTx2QEC_enable = true;
            this.dataTxResults1.TrkCalsTx2QEC_value = false;
            this.dataTxResults1.TrkCalsTx2RouteOrx1_enable = true;
            this.dataTxResults1.TX1Atten_value = 0D;
            this.dataTxResults1.Tx1RouteOrx1_value = false;
            this.dataTxResults1.TX2Atten_value = 0D;
            this.dataTxResults1.Tx2RouteOrx1_value = false;
            this.dataTxResults1.TxChanl_value = "1&2";
            this.dataTxResults1.TxInitCals_enable = false;
            this.dataTxResults1.TxTrigger_value = "IMMEDIATE";
            this.dataTxResults1.UcInitCals = null;
            this.dataTxResults1.UcTrackingCals = null;
            // 
            // gbScaling
            // 
            this.gbScaling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbScaling.Controls.Add(this.dgvScaling);
            this.gbScaling.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbScaling.Location = new System.Drawing.Point(6, 477);
            this.gbScaling.Name = "gbScaling";
            this.gbScaling.Size = new System.Drawing.Size(179, 96);
            this.gbScaling.TabIndex = 202;
            this.gbScaling.TabStop = false;
            this.gbScaling.Text = "Scaling";
            this.gbScaling.Visible = false;
            // 
            // dgvScaling
            // 
            this.dgvScaling.AllowUserToAddRows = false;
            this.dgvScaling.AllowUserToDeleteRows = false;
            this.dgvScaling.AllowUserToResizeRows = false;
            this.dgvScaling.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvScaling.BackgroundColor = System.Drawing.Color.White;
            this.dgvScaling.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvScaling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvScaling.ColumnHeadersVisible = false;
            this.dgvScaling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvScaling.Location = new System.Drawing.Point(3, 18);
            this.dgvScaling.Name = "dgvScaling";
            this.dgvScaling.RowHeadersVisible = false;
            this.dgvScaling.Size = new System.Drawing.Size(173, 75);
            this.dgvScaling.TabIndex = 1;
            this.dgvScaling.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvScaling_CellContentClick);
            // 
            // btToneParams
            // 
            this.btToneParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btToneParams.BackColor = System.Drawing.Color.Transparent;
            this.btToneParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btToneParams.Location = new System.Drawing.Point(3, 389);
            this.btToneParams.Name = "btToneParams";
            this.btToneParams.Size = new System.Drawing.Size(182, 22);
            this.btToneParams.TabIndex = 201;
            this.btToneParams.Text = "Tone Parameters";
            this.btToneParams.UseVisualStyleBackColor = false;
            this.btToneParams.Click += new System.EventHandler(this.btToneParams_Click);
            // 
            // TxsplitPlot
            // 
            this.TxsplitPlot.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.TxsplitPlot.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TxsplitPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxsplitPlot.Location = new System.Drawing.Point(0, 0);
            this.TxsplitPlot.Name = "TxsplitPlot";
            this.TxsplitPlot.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // TxsplitPlot.Panel1
            // 
            this.TxsplitPlot.Panel1.Controls.Add(this.tableLayoutPanelRxFreq);
            // 
            // TxsplitPlot.Panel2
            // 
            this.TxsplitPlot.Panel2.Controls.Add(this.tableLayoutPanelRxTime);
            this.TxsplitPlot.Panel2.Resize += new System.EventHandler(this.TxsplitPlot_Panel2_Resize);
            this.TxsplitPlot.Size = new System.Drawing.Size(764, 747);
            this.TxsplitPlot.SplitterDistance = 365;
            this.TxsplitPlot.TabIndex = 0;
            this.TxsplitPlot.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.TxsplitPlot_SplitterMoving);
            this.TxsplitPlot.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.TxsplitPlot_SplitterMoved);
            // 
            // tableLayoutPanelRxFreq
            // 
            this.tableLayoutPanelRxFreq.ColumnCount = 1;
            this.tableLayoutPanelRxFreq.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRxFreq.Controls.Add(this.zedGraphfreq, 0, 1);
            this.tableLayoutPanelRxFreq.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanelRxFreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelRxFreq.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelRxFreq.Name = "tableLayoutPanelRxFreq";
            this.tableLayoutPanelRxFreq.RowCount = 2;
            this.tableLayoutPanelRxFreq.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanelRxFreq.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRxFreq.Size = new System.Drawing.Size(760, 361);
            this.tableLayoutPanelRxFreq.TabIndex = 0;
            // 
            // zedGraphfreq
            // 
            this.zedGraphfreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphfreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.zedGraphfreq.TabIndex = 192;
            this.zedGraphfreq.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedGraphFreq_ZoomEvent);
            this.zedGraphfreq.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.zedGraphfreq_PointValueEvent);
            this.zedGraphfreq.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_XAxis_Click);
            this.zedGraphfreq.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphfreq_YAxis_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbFreqTx2);
            this.groupBox2.Controls.Add(this.cbFreqTx1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(760, 29);
            this.groupBox2.TabIndex = 195;
            this.groupBox2.TabStop = false;
            // 
            // cbFreqTx2
            // 
            this.cbFreqTx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqTx2.AutoSize = true;
            this.cbFreqTx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqTx2.Location = new System.Drawing.Point(705, 9);
            this.cbFreqTx2.Name = "cbFreqTx2";
            this.cbFreqTx2.Size = new System.Drawing.Size(44, 17);
            this.cbFreqTx2.TabIndex = 7;
            this.cbFreqTx2.Text = "Tx2";
            this.cbFreqTx2.UseVisualStyleBackColor = true;
            this.cbFreqTx2.CheckedChanged += new System.EventHandler(this.cbFreqTx2_CheckedChanged);
            // 
            // cbFreqTx1
            // 
            this.cbFreqTx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFreqTx1.AutoSize = true;
            this.cbFreqTx1.Checked = true;
            this.cbFreqTx1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFreqTx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbFreqTx1.Location = new System.Drawing.Point(647, 9);
            this.cbFreqTx1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbFreqTx1.Name = "cbFreqTx1";
            this.cbFreqTx1.Size = new System.Drawing.Size(44, 17);
            this.cbFreqTx1.TabIndex = 6;
            this.cbFreqTx1.Text = "Tx1";
            this.cbFreqTx1.UseVisualStyleBackColor = true;
            this.cbFreqTx1.CheckedChanged += new System.EventHandler(this.cbFreqTx1_CheckedChanged);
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
            this.zedGraphTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.zedGraphTime.Size = new System.Drawing.Size(752, 337);
            this.zedGraphTime.TabIndex = 193;
            this.zedGraphTime.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedGraphTime_ZoomEvent);
            this.zedGraphTime.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.zedGraphTime_PointValueEvent);
            this.zedGraphTime.XAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_XAxis_Click);
            this.zedGraphTime.YAxis_Click += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphTime_YAxis_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbTX2);
            this.groupBox3.Controls.Add(this.cbTX1);
            this.groupBox3.Controls.Add(this.cbQplot);
            this.groupBox3.Controls.Add(this.cbIplot);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox3.Size = new System.Drawing.Size(760, 29);
            this.groupBox3.TabIndex = 871;
            this.groupBox3.TabStop = false;
            // 
            // cbTX2
            // 
            this.cbTX2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTX2.AutoSize = true;
            this.cbTX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTX2.Location = new System.Drawing.Point(618, 9);
            this.cbTX2.Name = "cbTX2";
            this.cbTX2.Size = new System.Drawing.Size(44, 17);
            this.cbTX2.TabIndex = 14;
            this.cbTX2.Text = "Tx2";
            this.cbTX2.UseVisualStyleBackColor = true;
            this.cbTX2.CheckedChanged += new System.EventHandler(this.cbTX2_CheckedChanged);
            // 
            // cbTX1
            // 
            this.cbTX1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTX1.AutoSize = true;
            this.cbTX1.Checked = true;
            this.cbTX1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbTX1.Location = new System.Drawing.Point(562, 9);
            this.cbTX1.Name = "cbTX1";
            this.cbTX1.Size = new System.Drawing.Size(44, 17);
            this.cbTX1.TabIndex = 13;
            this.cbTX1.Text = "Tx1";
            this.cbTX1.UseVisualStyleBackColor = true;
            this.cbTX1.CheckedChanged += new System.EventHandler(this.cbTX1_CheckedChanged);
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
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStop,
            this.toolStripPlay,
            this.toolStripSeparator2,
            this.toolStripBtnLoadSignalSettingsTx1,
            this.toolStripBtnLoadSignalSettingsTx2,
            this.toolStripButtonUndo});
            this.toolStrip1.Location = new System.Drawing.Point(5, 5);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(963, 25);
            this.toolStrip1.TabIndex = 3;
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
            // toolStripBtnLoadSignalSettingsTx1
            // 
            this.toolStripBtnLoadSignalSettingsTx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.toolStripBtnLoadSignalSettingsTx1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnLoadSignalSettingsTx1.Image")));
            this.toolStripBtnLoadSignalSettingsTx1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnLoadSignalSettingsTx1.Name = "toolStripBtnLoadSignalSettingsTx1";
            this.toolStripBtnLoadSignalSettingsTx1.Size = new System.Drawing.Size(84, 22);
            this.toolStripBtnLoadSignalSettingsTx1.Text = "Load Tx1";
            this.toolStripBtnLoadSignalSettingsTx1.ToolTipText = "Load Tx Signal";
            this.toolStripBtnLoadSignalSettingsTx1.Click += new System.EventHandler(this.toolStripBtnLoadSignalSettings_Click);
            // 
            // toolStripBtnLoadSignalSettingsTx2
            // 
            this.toolStripBtnLoadSignalSettingsTx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.toolStripBtnLoadSignalSettingsTx2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnLoadSignalSettingsTx2.Image")));
            this.toolStripBtnLoadSignalSettingsTx2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnLoadSignalSettingsTx2.Name = "toolStripBtnLoadSignalSettingsTx2";
            this.toolStripBtnLoadSignalSettingsTx2.Size = new System.Drawing.Size(84, 22);
            this.toolStripBtnLoadSignalSettingsTx2.Text = "Load Tx2";
            this.toolStripBtnLoadSignalSettingsTx2.Click += new System.EventHandler(this.toolStripBtnLoadSignalSettings_Click);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Enabled = false;
            this.toolStripButtonUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUndo.Image")));
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUndo.Text = "UndoFileLoad";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.statusStrip1.Location = new System.Drawing.Point(5, 777);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(963, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 199;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // DataTxPages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabTxDataControl);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DataTxPages";
            this.Size = new System.Drawing.Size(1000, 835);
            this.tabTxDataControl.ResumeLayout(false);
            this.TxDataplottab.ResumeLayout(false);
            this.TxDataplottab.PerformLayout();
            this.TxsplitResults.Panel1.ResumeLayout(false);
            this.TxsplitResults.Panel1.PerformLayout();
            this.TxsplitResults.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TxsplitResults)).EndInit();
            this.TxsplitResults.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.gbScaling.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvScaling)).EndInit();
            this.TxsplitPlot.Panel1.ResumeLayout(false);
            this.TxsplitPlot.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TxsplitPlot)).EndInit();
            this.TxsplitPlot.ResumeLayout(false);
            this.tableLayoutPanelRxFreq.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanelRxTime.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
