/*
 * Provides a DPD control tab: a settings grid that runs an init calibration and switches Tx1 and
 * Tx2 DPD tracking on the transceiver, buttons that read back and describe the tracking error
 * status, and two charts that plot AM-AM and AM-PM points. The host gets the view through its
 * IViewsInterface export and must call CreateView first, because the controls are only built
 * there. Grid clicks and buttons talk to the transceiver through the DorreRex client singleton,
 * turning the radio off around cal and tracking changes and back on afterwards. The Start button
 * runs a one-second timer that cycles through three built-in sample sets, computes magnitude and
 * phase from them, and redraws both charts with the new points beside the previous tick's points.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Telritix.Views;
using Telritix.Generic;
using DorreRex;
using Telritix.LogWindow;
using DataGridViewNumericUpDownElements;
using System.Reflection;


namespace Telritix.Views
{
    [Export(typeof(IViewsInterface))]
    public partial class DPD : UserControl, IViewsInterface
    {
        /// <summary>
        /// Returned by GetName; this is the name the host uses to identify the view.
        /// </summary>
        private string m_viewName = "DPD";
        /// <summary>
        /// Stored and returned by the ClosingDelegate property; nothing else in this class reads
        /// it.
        /// </summary>
        private ClosingView m_closingDelegate;
        /// <summary>
        /// Backing field for the ViewHandler property; the tracking handlers do not use it and
        /// reach the ObsRx Data view through ViewsMEFHandler.Instance instead.
        /// </summary>
        private ViewsMEFHandler m_views;
        /// <summary>
        /// Backing field for b_RxTxViewInterfaceSaveOption; only kept and returned, never acted on
        /// here.
        /// </summary>
        private bool b_SaveOption;
        /// <summary>
        /// Shared Variables singleton; initDPDCal clears its calibTxRxRequest flag and the tracking
        /// handlers set its Obsch before starting ObsRx plotting.
        /// </summary>
        Variables MykonosVariables = Variables.Instance;
        /// <summary>
        /// Shared log singleton that every catch block in this class writes to, along with
        /// ExceptionPrint.
        /// </summary>
        Log LogErrors = Log.Instance;
        /// <summary>
        /// The custom cells are kept as fields so handlers can read and change them directly after
        /// InitDataGridView places them in column 1 of the grid.
        /// </summary>
        DataGridViewNumericUpDownCell nudClgcGain = new DataGridViewNumericUpDownCell();
        /// <summary>
        /// Init Cal button cell in row 0; initDPDCal switches its text between "Stopped" and
        /// "Running" and changes its colour while the cal runs.
        /// </summary>
        DataGridViewDisableButtonCell btDPDInitCals = new DataGridViewDisableButtonCell();
        /// <summary>
        /// Tx1 tracking checkbox in row 1; trackDPD1 reads its pending state to decide whether bit
        /// 8 of the tracking mask is set or cleared.
        /// </summary>
        DataGridViewCheckBoxCell cbDPD1QEC = new DataGridViewCheckBoxCell();
        /// <summary>
        /// Tx2 tracking checkbox in row 2; trackDPD2 reads it to decide bit 9.
        /// </summary>
        DataGridViewCheckBoxCell cbDPD2QEC = new DataGridViewCheckBoxCell();

        double[] x1_real_mem_1 = { -25, -257, -513, -642, -777, 1007, -513, -1033, -33, -017, -1299, -2053, -1558, -1219, -2355, -2693, -2209, -1538, -3211, -135, -2085, 3311, 3958, -4293, -4417, -3079, -017, 2557, -2637, -2318, -5126, -3393, -3345, -6151, -4297, 891, 3823, -3619, 6970, 3583, 6491, -467, -281, 7390, 8063, 8175, 8050, 7165, 3069, 7929, 6495, -5209, 5110, -5297, 7159, 8185, 7975, 6651, -7049, 8019, 7163, 7675, 8167, 8175 };
        double[] x1_imag_mem_1 = { -005, -5, -5, -13, -23, -297, -1025, -901, -1477, -1797, -1285, -9, -1539, -2061, -1346, -449, 1883, -2694, -1025, -3465, -3089, -2189, -578, -257, -578, -3329, -4757, -4363, -4365, 4911, -2061, -4481, -4769, -73, -4609, 6394, -5383, 5790, -481, -6145, 3355, -7497, 7767, -2817, -5, -13, 2743, 4595, 8151, -4201, -6373, 7676, 7935, 8191, 6761, -5705, -6273, 8123, 7935, 7150, 8173, 8173, 7909, 8189 };
        double[] y1_real_mem_1 = { -227, -405, -740, -865, -1053, 1192, -622, -1257, -33, -124, -1576, -2530, -1894, -1642, -2868, -3357, -2788, -1854, -3864, -194, -2743, 3903, 4700, -5053, -5293, -3622, -18, 2839, -3021, -2621, -5758, -3826, -3714, -6756, -4668, 1042, 4031, -3864, 7256, 3725, 6669, -473, -327, 7268, 7801, 7942, 7602, 6817, 2791, 7241, 5893, -4621, 4519, -4507, 6104, 6854, 6652, 5388, -5646, 6216, 5655, 5890, 6206, 6138 };
        double[] y1_imag_mem_1 = { -196, -137, 1, -12, -29, -350, -1245, -1116, -1833, -2217, -1586, -17, -1833, -2411, -1661, -549, 2198, -3217, -1248, -4167, -3807, -2556, -693, -276, -614, -3889, -5497, -4995, -4996, 5553, -2346, -4992, -5274, -79, -5114, 7001, -5822, 6127, -569, -6386, 3446, -7602, 7604, -2725, 24, 9, 2561, 4299, 7525, -3829, -5683, 6679, 7009, 7036, 5720, -4810, -5209, 6574, 6381, 5783, 6457, 6249, 6011, 6153 };
        double[] y2_real_mem_1 = { 6206, 4519, 7821, 7256, 7702, 2839, -1894, -5996, -064, 7929, -4668, 1035, -3339, 6652, -2440, 5231, -227, -1584, -2451, -865, 6278, -517, -2530, -018, 7241, 5838, -103, 7942, -001, -334, -214, 3733, -801, -764, -033, -4916, -2664, -285, -405, -622, -047, -059, 4198, 3725, 7243, -3021, -53, 2019, 4730, 1192, -4865, -3097, -1576, -6756, -1523, -1433, -5053, 806, 4, 6854, -4619, -5179, -33, -160 };
        double[] y2_imag_mem_1 = { 6011, 7009, -437, -569, -78, -4995, -1833, -626, 255, -513, -5114, 4780, -6640, -5209, 3875, 9, -196, -6750, 4303, -12, 5735, -5357, -17, -5497, -3829, -70, -4850, 9, -189, -1591, -1353, -5137, -352, -1968, 7116, -6616, -5262, -1311, -137, -1245, -246, -1304, 7100, -6386, -2562, -4996, -5752, -1379, -155, -350, -5460, 7474, -1586, -79, -1537, -636, -276, -668, -379, -4810, -4605, 4424, -1833, -318 };

        /// <summary>
        /// Second sample set, chosen when memIteration is 2; each array must hold 64 values because
        /// the calculation loops run i from 0 to 63.
        /// </summary>
        double[] x1_real_mem_2 = { -73, -141, -257, -257, 537, -269, -1187, -1165, -161, -1669, -1611, -51, -2250, -2311, -2497, -1409, -514, -2065, 3290, -5, 3773, 3323, 3439, -3350, 3559, -577, -106, -4929, -4363, -5263, -902, -5317, -1041, -2377, 5631, -28, -6279, -5425, -6921, 7167, -5899, 7335, -13, -129, 3837, -8179, 8186, -7181, -4169, 8051, 7675, -4869, -4823, 8180, 7927, 7975, 8191, 7415, 7167, 8179, 7491, 8190, 8167, 8107 };
        double[] x1_imag_mem_2 = { -17, -198, -293, -577, -713, -1039, -141, -769, -1541, -521, -1154, -2049, -513, -1033, -609, -2361, 2943, -2305, -65, -3457, -6, -2177, -2057, -2566, -2629, -4611, -4738, -709, 2686, -65, -5401, -2245, 5759, 5497, -2693, -6401, -1797, 4083, -259, -777, -4365, 1983, 7733, 7859, 7156, -77, -2181, -4626, 7671, 4094, 5116, 8047, 8191, -5133, 5887, -6145, -6078, 7387, 7891, 7135, 8059, 7669, 7927, 8061 };
        double[] y1_real_mem_2 = { -166, -210, -347, -441, 754, -311, -1461, -1434, -179, -2055, -1961, -29, -2750, -2854, -3243, -1701, -664, -2484, 4004, -5, 4561, 3818, 4035, -3995, 3996, -751, -169, -5857, -5114, -5991, -1219, -5872, -1119, -2668, 5967, 99, -6746, -5705, -7341, 7472, -6046, 7391, -36, -139, 3736, -8026, 7766, -6719, -3822, 7216, 6882, -4173, -4214, 7009, 6645, 6679, 6789, 5994, 5717, 6360, 5746, 6294, 6212, 6129 };
        double[] y1_imag_mem_2 = { -42, -285, -353, -658, -874, -1266, -169, -955, -1851, -641, -1412, -2478, -639, -1265, -841, -2883, 3524, -2848, -133, -4138, -66, -2645, -2530, -3065, -3130, -5389, -5425, -957, 2961, -74, -6292, -2500, 6365, 6054, -3120, -7022, -1929, 4353, -325, -829, -4474, 2005, 7755, 7714, 6968, -58, -2068, -4367, 7009, 3754, 4521, 7173, 7089, -4423, 5037, -5146, -5036, 5998, 6356, 5464, 6301, 5869, 6051, 6101 };
        double[] y2_real_mem_2 = { 3996, 4035, -442, 7253, -5872, -4035, 754, -174, -277, -1701, -2411, -4530, 4561, -46, 6645, -5436, -5114, -1119, 47, 4755, -6803, 5967, 3736, 5943, 7216, 7391, 4099, 6808, 6882, -1461, 6129, -8026, -4635, 7472, 6360, -4173, -2750, -6001, -3243, -5705, -2854, -166, 4596, -36, -1434, 7795, -210, -7341, -4428, 7766, -368, -6719, -137, 7289, 7397, -166, -996, 6483, -2991, -2348, 7497, -37, -5510, 4004 };
        double[] y2_imag_mem_2 = { -3130, -2530, -4891, -3779, -2500, -4761, -874, -327, -6728, -2883, -4396, -5366, -66, -18, 5037, -85, 2961, 6365, -480, -2368, 2111, -3120, 6968, 4260, 3754, 2005, -6552, 3501, 4521, -169, 6101, -58, 4732, -829, 5464, 7173, -639, -3094, -841, 4353, -1265, -42, -4108, 7755, -955, -204, -285, -325, 6506, -2068, 7361, -4367, 7759, -2114, -2048, -315, -1152, -931, -6544, 6638, -1679, 5659, -4497, -133 };

        /// <summary>
        /// Third sample set, chosen when memIteration is 3, after which the timer wraps back to set
        /// 1.
        /// </summary>
        double[] x1_real_mem_3 = { -130, -129, -461, -537, -769, -197, -1093, -305, -1541, -129, -145, -2061, -2305, -2307, -1611, -257, -645, -3201, -1, 3546, -2693, -529, -3333, -2085, -4099, -201, -17, 3707, -4393, -2318, -325, -257, 2798, 1133, -219, -2595, 6647, -4262, 6899, -5633, -57, 7388, -529, -7627, -1044, -1029, 8039, 7417, -8085, -4099, 4095, -4676, 8191, 8175, 7139, -6355, 7975, 7676, 7159, 7167, 7146, 8190, 8166, 8191 };
        double[] x1_imag_mem_3 = { -11, -133, -33, -143, -29, -1054, -481, -1286, -137, 1627, -1805, -129, -293, -1025, -2178, -2798, 2874, -17, -3329, -346, -2439, 3921, -2305, -3733, -1449, -4613, -4757, 3226, -2753, 4911, 5558, 5734, -5193, 6003, -6209, 5790, -9, -5325, 819, -4385, 7287, -769, 7658, 1919, 7931, 8183, 2491, -4201, 3645, -8009, 8143, 8119, -4882, -5147, 6766, 7807, -6273, -7041, 7785, 8063, 8189, 7638, 7781, 7998 };
        double[] y1_real_mem_3 = { -152, -190, -575, -683, -1035, -225, -1357, -386, -1872, -256, -179, -2550, -2859, -2821, -1961, -312, -773, -3872, -126, 4123, -3295, -586, -3964, -2453, -4843, -208, -18, 4332, -5014, -2598, -360, -209, 3102, 1212, -238, -2861, 7097, -4444, 7323, -5851, -54, 7461, -530, -7544, -1011, -987, 7508, 6968, -7440, -3738, 3560, -4140, 7104, 7076, 5991, -5304, 6654, 6252, 5758, 5704, 5625, 6235, 6241, 6222 };
        double[] y1_imag_mem_3 = { 15, -218, -39, -255, -36, -1356, -598, -1624, -271, 1926, -2231, -141, -346, -1267, -2648, -3490, 3471, -13, -3964, -497, -2923, 4668, -2732, -4396, -1697, -5510, -5497, 3797, -3132, 5521, 6258, 6250, -5741, 6644, -6844, 6303, 04, -5509, 797, -4576, 7474, -754, 7685, 1908, 7756, 7812, 2520, -4065, 3375, -7325, 7458, 7163, -4379, -4433, 5743, 6449, -5209, -5727, 6217, 6411, 6449, 5922, 5887, 6068 };
        double[] y2_real_mem_3 = { -744, 6436, -641, -1075, 7568, -2861, -309, 1212, -209, -224, -46, -2584, -593, -2440, -2453, -131, -2487, -2859, 6755, 3560, 4993, -6610, 4839, -2550, 5753, -1994, -104, -4243, 4332, -5082, -1961, -4140, -152, -210, -58, -301, -1203, -3738, -4276, -2820, 5362, 3831, -575, -5014, -208, -530, 6252, 2895, 2402, -1872, 7076, -360, 3339, -306, 7586, -655, -5248, 0, -1450, -4876, -3964, -172, -26, -2516 };
        double[] y2_imag_mem_3 = { -5845, -165, -2526, 7683, -78, 6303, -73, 6644, 6250, -220, -625, -608, -4891, 3881, -4396, 7715, -5506, -346, -3967, 7458, 7, -1137, -84, -141, -1271, 7610, -4851, -5848, 3797, -1567, -2648, 7163, 15, -6290, 7402, -1621, -4860, -7325, 5864, -333, -468, -4743, -39, -3132, -5510, 7685, -5727, 7492, -342, -271, -4433, 6258, 7341, -5111, 2272, 7749, -274, -3855, -101, -4713, -2732, -1453, 7225, -482 };


        /// <summary>
        /// Working references that readMem points at one of the three sample sets; the calculation
        /// methods read only through these.
        /// </summary>
        double[] x1_real = new double[64];
        double[] x1_imag = new double[64];
        double[] y1_real = new double[64];
        double[] y1_imag = new double[64];
        double[] y2_real = new double[64];
        double[] y2_imag = new double[64];

        /// <summary>
        /// New and old point arrays for the AM-AM chart; before each tick's calculation the new
        /// values are copied into the old ones, so Series2 always trails Series1 by one tick.
        /// </summary>
        double[] newAmAmXAxis = new double[64];
        double[] newAmAmYAxis = new double[64];
        double[] oldAmAmXAxis = new double[64];
        double[] oldAmAmYAxis = new double[64];

        /// <summary>
        /// Same new/old pair for the AM-PM chart: X is input magnitude and Y is a phase in radians.
        /// </summary>
        double[] newAmPmXAxis = new double[64];
        double[] newAmPmYAxis = new double[64];
        double[] oldAmPmXAxis = new double[64];
        double[] oldAmPmYAxis = new double[64];

        /// <summary>
        /// Selects the sample set for readMem; OnTimedEvent moves it 1, 2, 3, 1, ... once per tick,
        /// after both charts have been filled.
        /// </summary>
        byte memIteration = 1;
        /// <summary>
        /// Receive buffer for btnReadPlots_Click; it is cleared before each of its two reads and
        /// holds only the last 4 bytes read.
        /// </summary>
        byte[] armData12 = new byte[4];
        /// <summary>
        /// One timer for the view; btnStart_Click attaches and detaches OnTimedEvent to start and
        /// stop the plot updates.
        /// </summary>
        private System.Timers.Timer aTimer = new System.Timers.Timer();

        /// <summary>
        /// Does nothing, so the export can be created without building any controls;
        /// InitializeComponent runs later in CreateView.
        /// </summary>
        public DPD()
        {
        }
        #region Interface_implementation

        /// <summary>
        /// Only stores and returns the flag; no save logic in this view reads it.
        /// </summary>
        public bool b_RxTxViewInterfaceSaveOption
        {
            get { return b_SaveOption; }
            set { b_SaveOption = value; }

        }

        /// <summary>
        /// Auto-property required by the interface; this view never reads or sets it.
        /// </summary>
        public bool b_SignalFFT { get; set; }

        public void updatebtnEnable()
        {
        }

        /// <summary>
        /// Always 0; this view opens no network port of its own.
        /// </summary>
        public int PortNum
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Always an empty string, matching PortNum having no port.
        /// </summary>
        public string TCP_Address
        {
            get { return ""; }
        }

        /**
         * Get type of view
         */
        public ViewType GetViewType
        {
            // Reports OTHER so the host does not treat this view as a receive or transmit data
            // view.
            get { return ViewType.OTHER; }
        }

        /**
         * Get name of view
         */
        public string GetName { get { return m_viewName; } }

        /**
         * Returns true if this view can oeprate independently, else false
         */
        public bool CanLiveAlone { get { return false; } }

        /**
         * Function to stop the plotting 
         */
        public void StopPlotting(object obj)
        {
            // No data plotting so nothing
        }

        /// <summary>
        /// The following interface members have empty bodies; the host can call them at any time
        /// and nothing happens in this view.
        /// </summary>
        public void UpdateRadioOnOffButton()
        {

        }

        public void ClementeCalibrationStatusUpdateView(int status)
        {

        }

        public void StopThread()
        {

        }

        public void UpdateFrequencyInfo_AllViews()
        {

        }

        public void stopTrackingCals(bool stopCals)
        {

        }

        public void PausePlotting()
        {
        }

        public void ResumePlotting()
        {
        }

        public void StopSignalPlotting()
        {
        }

        public void StartPlotting(double FrameTime, double txLaneRateDiv40_Mhz)
        {
        }

        public void DisconnectClicked()
        {
        }

        public void UpdateTrackingCalsCheckBox()
        {

        }

        public void UpdatePlayEnabled(bool enable)
        {

        }

        public void LockDisplay(bool screenEnabled)
        {
        }
        /// <summary>
        /// Wired to the tab control's Resize event in the designer; no resizing is done here, and
        /// anchoring handles the layout.
        /// </summary>
        private void tabCtrlTDDSwitching_Resize(object sender, EventArgs e)
        {

        }

        public void MoveView(int x, int y)
        {
        }

        /// <summary>
        /// Always reports success; no threads or resources are released here, and the timer is
        /// stopped only through the Start/Stop button.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            return true;
        }

        /// <summary>
        /// Always true, whether or not the timer is running.
        /// </summary>
        public bool ThreadRunningStatus()
        {
            return true;
        }

        /**
         * Function to call update when data available
         */
        public void Update(object obj)
        {
        }

        /**
         * Save data before exit
         */
        public bool Save(string viewname)
        {
            // Nothing is saved; always reports success for any view name.
            return (true);
        }

        /**
         * property for view closing delegate
         */
        public ClosingView ClosingDelegate
        {
            get { return m_closingDelegate; }
            set { m_closingDelegate = value; }
        }

        /**
        * property for playback
        */
        public ViewsMEFHandler ViewHandler
        {
            get { return m_views; }
            set { m_views = value; }
        }
        /**
         * Create custom view for DPD
         **/
        public bool CreateView(Form owner, Panel panel)
        {
            try
            {
                // The controls are built here and not in the constructor, so this must run before
                // InitDataGridView and Init_DPD, which both use the designer fields.
                InitializeComponent();
                // Adds this control to the host's panel.
                panel.Controls.Add(this);
                InitDataGridView();
                Init_DPD();
            }
            catch (Exception e)
            {
                // Any failure during setup is printed, and the method still returns true below, so
                // the caller cannot tell a failed setup from a good one by the return value.
                ExceptionPrint.PrintError(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, e.Message, true);
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Builds the fixed 4-by-2 settings grid: column 0 holds labels and column 1 holds the
        /// cells the user works with. Rows and columns must be created before any Rows[i] access,
        /// and AllowUserToAddRows is false in the designer, so there are exactly four rows.
        /// </summary>
        public void InitDataGridView()
        {
            //---------initiliaze DGV rows and columns --------//
            // Column header is hided; 1st Column are unchangable. 
            dgvDPD.RowCount = 4;
            // Row order matters: dgvDPD_CellContentClick dispatches on row 0, 1 and 2, and row 3
            // (CLGC Gain) has no action.
            dgvDPD.ColumnCount = 2;
            dgvDPD.Rows[0].Cells[0].Value = "Init Cal";
            dgvDPD.Rows[1].Cells[0].Value = "TX1 DPD Tracking";
            dgvDPD.Rows[2].Cells[0].Value = "TX2 DPD Tracking";
            dgvDPD.Rows[3].Cells[0].Value = "CLGC Gain";
            // Setting Rows ReadOnly
            dgvDPD.Columns[0].ReadOnly = true;
            // Rows are left editable so the column 1 controls react to clicks, while column 0
            // stays locked as labels.
            dgvDPD.Rows[0].ReadOnly = false;
            dgvDPD.Rows[1].ReadOnly = false;
            dgvDPD.Rows[2].ReadOnly = false;
            dgvDPD.Rows[3].ReadOnly = false;
            // Set button value, Radio button value, etc.
            cbDPD1QEC.Value = false;
            cbDPD2QEC.Value = false;
            btDPDInitCals.Value = "Stopped";// Initial Value for init cals
            // Gives a CLGC gain range of 0.00 to 50.00 in steps of 0.05, which is 1001 possible
            // values shown with two decimals.
            nudClgcGain.DecimalPlaces = (2);
            nudClgcGain.Maximum = (50.00M);
            nudClgcGain.Minimum = (0.00M);
            nudClgcGain.Increment = (0.05M);
            // Place all above into table
            dgvDPD.Rows[0].Cells[1] = btDPDInitCals;
            dgvDPD.Rows[1].Cells[1] = cbDPD1QEC;
            dgvDPD.Rows[2].Cells[1] = cbDPD2QEC;
            dgvDPD.Rows[3].Cells[1] = nudClgcGain;
        }


        /// <summary>
        /// Saves the current AM-AM points as the old set, loads the set chosen by memIteration,
        /// then sets each point's X to the input magnitude sqrt(x1_real^2 + x1_imag^2) and Y to the
        /// output magnitude from y1. Example: x1 = (3, 4) gives X = 5. On the first tick the old
        /// arrays are still all zero, so Series2 shows 64 points at the origin.
        /// </summary>
        private void calculateAmAmData()
        {
            for (int i = 0; i < 64; i++)
            {
                oldAmAmXAxis[i] = newAmAmXAxis[i];
                oldAmAmYAxis[i] = newAmAmYAxis[i];
            }
            readMem();
            for (int i = 0; i < 64; i++)
            {
                newAmAmYAxis[i] = Math.Sqrt((y1_real[i] * y1_real[i]) + (y1_imag[i] * y1_imag[i])); // square root of I^2 + Q^2
                newAmAmXAxis[i] = Math.Sqrt((x1_real[i] * x1_real[i]) + (x1_imag[i] * x1_imag[i])); // square root of I^2 + Q^2
            }
        }

        /// <summary>
        /// Saves the previous AM-PM points, reloads the same set as calculateAmAmData (memIteration
        /// has not changed yet), then sets X to the input magnitude and Y to the phase of y1
        /// relative to x1.
        /// </summary>
        private void calculateAmPmData()
        {
            for (int i = 0; i < 64; i++)
            {
                oldAmPmXAxis[i] = newAmPmXAxis[i];
                oldAmPmYAxis[i] = newAmPmYAxis[i];
            }
            readMem();
            for (int i = 0; i < 64; i++)
            {
                newAmPmXAxis[i] = Math.Sqrt((x1_real[i] * x1_real[i]) + (x1_imag[i] * x1_imag[i]));
                // The numerator and denominator are the imaginary and real parts of y1 times the
                // conjugate of x1, so Atan gives their phase difference in radians, limited to
                // -pi/2 to pi/2. Example: x1 = (1, 0) and y1 = (1, 1) give atan(1 / 1) = 0.785. A
                // zero denominator gives an infinite or NaN quotient under double arithmetic.
                newAmPmYAxis[i] = Math.Atan(((y1_imag[i] * x1_real[i]) - (y1_real[i] * x1_imag[i])) / ((y1_real[i] * x1_real[i]) + (y1_imag[i] * x1_imag[i])));
            }
        }

        /// <summary>
        /// Points the six working arrays at set 1, 2 or 3. These are reference assignments, so the
        /// working arrays and the chosen set share storage; if memIteration holds any other value
        /// the arrays keep their last target.
        /// </summary>
        private void readMem()
        {
            if (memIteration == 1)
            {
                x1_real = x1_real_mem_1;
                x1_imag = x1_imag_mem_1;
                y1_real = y1_real_mem_1;
                y1_imag = y1_imag_mem_1;
                y2_real = y2_real_mem_1;
                y2_imag = y2_imag_mem_1;
            }
            else if (memIteration == 2)
            {
                x1_real = x1_real_mem_2;
                x1_imag = x1_imag_mem_2;
                y1_real = y1_real_mem_2;
                y1_imag = y1_imag_mem_2;
                y2_real = y2_real_mem_2;
                y2_imag = y2_imag_mem_2;
            }
            else if (memIteration == 3)
            {
                x1_real = x1_real_mem_3;
                x1_imag = x1_imag_mem_3;
                y1_real = y1_real_mem_3;
                y1_imag = y1_imag_mem_3;
                y2_real = y2_real_mem_3;
                y2_imag = y2_imag_mem_3;
            }
        }

        /// <summary>
        /// Recalculates the AM-AM data, then clears both series and adds 64 new points to Series1
        /// and 64 old points to Series2. The drawing is wrapped in a delegate and run through
        /// Invoke, because chart controls may only be touched on the UI thread and the timer
        /// callback runs on a pool thread.
        /// </summary>
        private void FillAMAM()
        {
            MethodInvoker update_FillAPlot = null;
            //// prepare data to be plot //////
            calculateAmAmData();
            if (this.InvokeRequired)
            {
                if (update_FillAPlot == null)
                {
                    update_FillAPlot = () =>
                    {
                        foreach (Series s in AM_AMChart.Series)
                        {
                            //clear all points
                            s.Points.Clear();
                        }

                        for (int i = 0; i < 64; i++)
                        {
                            AM_AMChart.Series["Series1"].Points.AddXY(newAmAmXAxis[i], newAmAmYAxis[i]);
                            AM_AMChart.Series["Series2"].Points.AddXY(oldAmAmXAxis[i], oldAmAmYAxis[i]);
                        }

                        // Rounds the axis limits to rounder values before the chart is redrawn.
                        AM_AMChart.ChartAreas[0].AxisY.RoundAxisValues();
                        AM_AMChart.ChartAreas[0].AxisX.RoundAxisValues();
                        AM_AMChart.Update();
                    };
                }
                // Invoke blocks the timer thread until the UI thread has drawn, so FillAMPM does
                // not begin its calculation while this chart is still being filled.
                this.Invoke(update_FillAPlot);
            }
        }

        /// <summary>
        /// Same flow as FillAMAM for the AM-PM chart, using the phase values from
        /// calculateAmPmData.
        /// </summary>
        private void FillAMPM()
        {
            MethodInvoker update_FillAPlot = null;
            //// prepare data to be plot //////
            calculateAmPmData();
            if (this.InvokeRequired)
            {
                if (update_FillAPlot == null)
                {
                    update_FillAPlot = () =>
                    {
                        foreach (Series s in AM_PMChart.Series)
                        {
                            //clear all points
                            s.Points.Clear();
                        }

                        for (int i = 0; i < 64; i++)
                        {
                            AM_PMChart.Series["Series1"].Points.AddXY(newAmPmXAxis[i], newAmPmYAxis[i]);
                            AM_PMChart.Series["Series2"].Points.AddXY(oldAmPmXAxis[i], oldAmPmYAxis[i]);
                        }

                        AM_PMChart.ChartAreas[0].AxisY.RoundAxisValues();
                        AM_PMChart.ChartAreas[0].AxisX.RoundAxisValues();
                        AM_PMChart.Update();
                    };
                }
                this.Invoke(update_FillAPlot);
            }
        }

        /// <summary>
        /// Sets all four series to point plots; the series names must match "Series1" and "Series2"
        /// as set in the designer, since the fill methods look them up by those names.
        /// </summary>
        private void Init_DPD()
        {
            AM_AMChart.Series["Series1"].ChartType = SeriesChartType.Point;
            AM_AMChart.Series["Series2"].ChartType = SeriesChartType.Point;

            AM_PMChart.Series["Series1"].ChartType = SeriesChartType.Point;
            AM_PMChart.Series["Series2"].ChartType = SeriesChartType.Point;
        }

        /// <summary>
        /// Ignores header cells; no other cell change is handled here.
        /// </summary>
        private void dgvDPD_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return; // if is column header
        }

        /// <summary>
        /// Dispatches clicks in column 1 by row: row 0 runs the init cal, rows 1 and 2 switch Tx1
        /// and Tx2 tracking, and row 3 does nothing. Header indexes of -1 are rejected first,
        /// because Rows[-1] would throw.
        /// </summary>
        private void dgvDPD_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return; // if is column header
            // Cells that are read-only, such as the label column, are ignored.
            if (!dgvDPD.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
            {
                if ((e.ColumnIndex == 1) && (e.RowIndex == 0))
                {
                    initDPDCal();
                }

                if ((e.ColumnIndex == 1) && (e.RowIndex == 1))
                {
                    trackDPD1();
                }

                if ((e.ColumnIndex == 1) && (e.RowIndex == 2))
                {
                    trackDPD2();
                }
            }
        }



        /// <summary>
        /// Runs the init calibration synchronously on the UI thread with the radio off: abort any
        /// running cals, start the cals in the mask, and wait up to 6000 for them, then turn the
        /// radio back on. The button shows "Running" in green until all of this has returned.
        /// </summary>
        private void initDPDCal()
        {
            uint initCalMask = 0x8000;
            btDPDInitCals.FlatStyle = FlatStyle.Flat;
            btDPDInitCals.Style.BackColor = Color.LightGreen;
            // Clearing the selection and current cell, then calling Refresh, forces the grid to
            // repaint the green "Running" button now, before the blocking transceiver calls hold
            // up the UI thread.
            dgvDPD.ClearSelection();
            dgvDPD.CurrentCell = null;
            dgvDPD.Refresh();
            btDPDInitCals.Value = "Running";
            dgvDPD.Refresh();
            DorreRex.LanlaNex RaldarenToolClient = DorreRex.LanlaNex.Instance;
            byte errorFlag = 0;
            byte errorCode = 0;
            try
            {
                RaldarenToolClient.Mykonos.radioOff();
                // The inner try makes sure that a failed abort, run or wait is logged and radioOn
                // below is still attempted.
                try
                {
                    uint attemptedCals = 0;
                    RaldarenToolClient.Mykonos.abortInitCals(6000, ref attemptedCals); // clears init cal memory register region
                    RaldarenToolClient.Mykonos.runInitCals(initCalMask);
                    RaldarenToolClient.Mykonos.waitInitCals(6000, ref errorFlag, ref errorCode);
                }
                catch (Exception ee)
                {
                    LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                    ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
                }
                RaldarenToolClient.Mykonos.radioOn();
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }


            // The shared request flag is cleared and the button reset to "Stopped" whatever the
            // outcome of the calibration.
            MykonosVariables.calibTxRxRequest = false;
            btDPDInitCals.Style.BackColor = SystemColors.Control;
            btDPDInitCals.FlatStyle = FlatStyle.Standard;
            btDPDInitCals.Value = "Stopped";
            dgvDPD.Refresh();
        }

        /// <summary>
        /// Reads the 16-bit tracking mask, sets or clears bit 8 to match the Tx1 checkbox, writes
        /// the mask back with the radio off, then switches the ObsRx Data view's observation
        /// channel to ORx1 and starts its plotting. The status button for Tx1 is enabled only while
        /// tracking is on.
        /// </summary>
        private void trackDPD1()
        {
            DorreRex.LanlaNex RaldarenToolClient = DorreRex.LanlaNex.Instance;
            try
            {
                // Tracking bits are changed only while the radio is off, and the radio is turned
                // back on before the ObsRx Data view starts.
                RaldarenToolClient.Mykonos.radioOff();
                RaldarenToolClient.Mykonos.sendArmCommand((byte)8, new byte[] { 0x83, 0x00, 0x00, 0x02 }, 0x04); // Set Tx2 Sample Buffer Delay
                byte[] x = new byte[] { 0x00, 0x00 };
                // The read buffer is two bytes, little-endian: x = { 0x34, 0x04 } gives reg =
                // 0x0434, which becomes 0x0534 when the box is checked.
                RaldarenToolClient.Mykonos.readArmMem(0x20000000, 2, 0x01, ref x);
                ushort reg = (ushort)((x[1] << 8) + x[0]);
                // Set DPD tracking cals
                if (Convert.ToBoolean(cbDPD1QEC.EditedFormattedValue))
                {
                    reg = (ushort)(reg | 0x0100); // RALDAREN_MYKONOS_TRACK_TX1_QEC bit 8
                    btnGetCalStatus1.Enabled = true;
                }
                else
                {
                    // Only bit 8 is cleared; all other bits are kept, as in the set path above.
                    // Example: reg 0x0534 becomes 0x0434.
                    reg = (ushort)(reg & (~0x0100));
                    btnGetCalStatus1.Enabled = false;
                }
                RaldarenToolClient.Mykonos.enableTrackingCals((uint)reg);
                RaldarenToolClient.Mykonos.radioOn();
                // The observation channel is set before StartPlotting; the ObsRx Data view's Play
                // then takes the channel from its own settings grid.
                MykonosVariables.Obsch = 0x04; // ORx1
                ((DataObsPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data")).StartPlotting(0, 0);
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }

        /// <summary>
        /// Same sequence as trackDPD1 for Tx2: bit 9 of the mask follows the Tx2 checkbox, the Tx2
        /// status button is enabled with it, and the ObsRx channel is set to ORx2.
        /// </summary>
        private void trackDPD2()
        {
            DorreRex.LanlaNex RaldarenToolClient = DorreRex.LanlaNex.Instance;
            try
            {
                RaldarenToolClient.Mykonos.radioOff();
                RaldarenToolClient.Mykonos.sendArmCommand((byte)8, new byte[] { 0x83, 0x00, 0x00, 0x02 }, 0x04); // Set Tx2 Sample Buffer Delay
                byte[] x = new byte[] { 0x00, 0x00 };
                RaldarenToolClient.Mykonos.readArmMem(0x20000000, 2, 0x01, ref x);
                ushort reg = (ushort)((x[1] << 8) + x[0]);
                // Set DPD tracking cals
                if (Convert.ToBoolean(cbDPD2QEC.EditedFormattedValue))
                {
                    reg = (ushort)(reg | 0x0200); // RALDAREN_MYKONOS_TRACK_TX2_QEC bit 9
                    btnGetCalStatus2.Enabled = true;
                }
                else
                {
                    // Only bit 9 is cleared; all other bits are kept.
                    // Example: reg 0x0634 becomes 0x0434.
                    reg = (ushort)(reg & (~0x0200));
                    btnGetCalStatus2.Enabled = false;
                }
                RaldarenToolClient.Mykonos.enableTrackingCals((uint)reg);
                RaldarenToolClient.Mykonos.radioOn();
                // The observation channel is set before StartPlotting; the ObsRx Data view's Play
                // then takes the channel from its own settings grid.
                MykonosVariables.Obsch = 0x05; // ORx2
                ((DataObsPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data")).StartPlotting(0, 0);
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }

        /// <summary>
        /// Asks the ARM for the Tx1 tracking error, then reads 4 bytes: bytes 0 and 1 form the
        /// error code and bytes 2 and 3 the status value, both little-endian. Example: { 0x03,
        /// 0x00, 0x10, 0x00 } gives code 3 and status 0x10. This button is enabled only while Tx1
        /// tracking is on.
        /// </summary>
        private void btnGetCalStatus1_Click(object sender, EventArgs e)
        {
            byte[] value = { 0x00, 0x00, 0x00, 0x00 };
            DorreRex.LanlaNex RaldarenToolClient = DorreRex.LanlaNex.Instance;
            try
            {
                Array.Clear(value, 0, value.Length);
                RaldarenToolClient.Mykonos.sendArmCommand((byte)12, new byte[] { 0x42, 0x24, 0x00 }, 0x03); // Return the status of the tracking cal error Tx1
                RaldarenToolClient.Mykonos.readArmMem(0x20000000, 4, 0x01, ref value);
                ushort errorCode = (ushort)((value[1] << 8) + value[0]);
                ushort errorStatus = (ushort)((value[3] << 8) + value[2]);
                DisplayError(errorCode, errorStatus);
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }

        /// <summary>
        /// Same as the Tx1 handler; only the last byte of the command payload differs (0x01 instead
        /// of 0x00), and the result is shown the same way.
        /// </summary>
        private void btnGetCalStatus2_Click(object sender, EventArgs e)
        {
            byte[] value = { 0x00, 0x00, 0x00, 0x00 };
            DorreRex.LanlaNex RaldarenToolClient = DorreRex.LanlaNex.Instance;
            try
            {
                Array.Clear(value, 0, value.Length);
                RaldarenToolClient.Mykonos.sendArmCommand((byte)12, new byte[] { 0x42, 0x24, 0x01 }, 0x03); // Return the status of the tracking cal error Tx2
                RaldarenToolClient.Mykonos.readArmMem(0x20000000, 4, 0x01, ref value);
                ushort errorCode = (ushort)((value[1] << 8) + value[0]);
                ushort errorStatus = (ushort)((value[3] << 8) + value[2]);
                DisplayError(errorCode, errorStatus);
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }

        /// <summary>
        /// Turns the error code into a message, appends the status value in hex for the codes that
        /// carry one, and replaces the whole status log with that message plus the current local
        /// time, so only the latest result is shown.
        /// </summary>
        private void DisplayError(ushort errorCode, ushort errorStatus)
        {
            string Status = "";

            switch (errorCode)
            {
                case (ushort)0:
                    Status = "DPD_ERR_NO_ERROR (0x00) - DPD Operation Normal.";
                    break;
                case (ushort)1:
                    Status = "DPD_ERR_RX_ON_DIS (0x01) - The observation receiver (ORX) for this channel is currently disabled. Please enable it.";
                    break;
                case (ushort)2:
                    Status = "DPD_ERR_TX_ON_DIS (0x02) - The transmitter for this channel is currently disabled. Please enable it.";
                    break;
                case (ushort)3:
                    Status = "DPD_ERR_PATHDELAY_NOT_SETUP (0x03) - It looks like the sample alignment failed, ensure the observation receiver ";
                    Status += "is connected and the PA is turned on. Path delay = 0x" + errorStatus.ToString("x");
                    break;
                case (ushort)4:
                    Status = "DPD_ERR_DPD_NOINIT (0x04) - Please run DPD initialization.";
                    break;
                case (ushort)5:
                    Status = "DPD_ERR_BAD_SRX_FEEDBACK (0x05) - The ORX feedback signal is noisy. Ensure that the TX and ORX tracking calibrations are running.";
                    break;
                case (ushort)6:
                    Status = "DPD_ERR_RX_SIGNAL_OUT_OF_RANGE (0x06) - The ORX power is too low or is saturating. Saturation events: 0x" + errorStatus.ToString("x");
                    break;
                case (ushort)7:
                    Status = "DPD_ERR_TX_SIGNAL_OUT_OF_RANGE (0x07) - The TX signal power is too low or is saturating. Ensure signal is ";
                    Status += "digitally backed-off to -3dBFs. Errors: 0x" + errorStatus.ToString("x");
                    break;
                case (ushort)8:
                    Status = "DPD_ERR_MODELING_ERROR_HIGH (0x08) - DPD model error is too high. Modeling Error: 0x" + errorStatus.ToString("x");
                    break;
                case (ushort)9:
                    Status = "DPD_ABORTED_DURING_CAPTURE (0x09) - DPD paused because ORX changed channel.";
                    break;
                case (ushort)0x0A:
                    Status = "DPD_ERR_AM_AM_OUTLIERS (0x0A) - Too many samples were outside the AM-AM outlier bound. Number of samples in error: " + errorStatus.ToString("x");
                    break;
                default:
                    // For unknown codes, status and code are joined in hex with no padding: status
                    // 0x12 and code 0x0B show as "0x12b".
                    Status = "Unknown Error! Code returned: 0x" + errorStatus.ToString("x") + errorCode.ToString("x");
                    break;
            }
            DateTime dt = DateTime.Now;
            rtbStatusLog.Text = (Status + " " + dt);
        }

        /// <summary>
        /// Sends two stored-plot commands, reading 4 bytes after each into armData12; the buffer is
        /// cleared between them, so after the method only the second read remains and nothing is
        /// plotted from it.
        /// </summary>
        private void btnReadPlots_Click(object sender, EventArgs e)
        {
            DorreRex.LanlaNex RaldarenToolClient = DorreRex.LanlaNex.Instance;
            try
            {
                Array.Clear(armData12, 0, armData12.Length);

                RaldarenToolClient.Mykonos.sendArmCommand((byte)8, new byte[] { 0x68, 0x01, 0x00, 0x01 }, 0x04); // Sends Stored AM/AM Plot Data Payload Command 
                RaldarenToolClient.Mykonos.readArmMem(0x20000000, 4, 0x01, ref armData12);

                Array.Clear(armData12, 0, armData12.Length);

                RaldarenToolClient.Mykonos.sendArmCommand((byte)8, new byte[] { 0x6C, 0x01, 0x00, 0x01 }, 0x04); // Sends Stored AM/PDP Plot Data Payload Command
                RaldarenToolClient.Mykonos.readArmMem(0x20000000, 4, 0x01, ref armData12);
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }

        /// <summary>
        /// Toggles on the button text: "Start" attaches the handler and starts the one-second
        /// timer, anything else stops the timer and detaches the handler. Pairing += with -= keeps
        /// at most one subscription from this button, since delegates for the same method on the
        /// same instance compare equal.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnStart.Text == "Start")
                {
                    btnStart.Text = "Stop";
                    aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                    aTimer.Interval = 1000; // 1 second
                    aTimer.Enabled = true;
                }
                else
                {
                    aTimer.Enabled = false;
                    btnStart.Text = "Start";
                    aTimer.Elapsed -= new ElapsedEventHandler(OnTimedEvent);
                }
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }

        // Callback function for second tick interval
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            try
            {
                FillAMAM();
                FillAMPM();
                // The index is advanced only after both fills, so AM-AM and AM-PM always plot the
                // same set in a given tick.
                if (memIteration == 3)
                    memIteration = 1;
                else
                    memIteration++;
                Console.WriteLine("1 second tick interval");
            }
            catch (Exception ee)
            {
                LogErrors.LogErrorMessage(ee.Message, ee.StackTrace, ee.TargetSite.Name);
                ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ee.Message, false);
            }
        }
    }
}
