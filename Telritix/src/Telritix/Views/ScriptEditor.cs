/*
 * Hosts an IronPython script editor as a pluggable view and prepares the editor's starting script.
 * CreateView builds the controls, adds them to the host panel, sets the Python library path from
 * the shared options and subscribes so later option changes refresh that path. It must run before
 * Update, which uses the editor control that InitializeComponent creates. Update fills a script
 * template with a version statement, the address and port of the view named "Config" when that
 * view exists, and an escaped library path, then gives the result to the editor as new script
 * contents. Most other interface members are empty or return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ManagedIronPython;
using DataClass;
using Telritix.Generic;
using Telritix.Generic.Windows;
using System.Xml.Serialization;
using System.ComponentModel.Composition;

namespace Telritix.Views
{
    [Export(typeof(IViewsInterface))]
    public partial class ScriptEditor : UserControl, IViewsInterface
    {
        public Int32 m_AddressDifference = 0xFC;

        public const String m_viewName = "Iron Python Script";

        private ClosingView m_closingDelegate = null;
        private ViewsMEFHandler m_views = null;

        private bool m_finalDestroy;
        Variables MykonosVariables = Variables.Instance;
        OptionsWindowClass m_option = OptionsWindowClass.Instance;
        Dictionary<String, int> m_ProfileDic = new Dictionary<string, int>();

        /// <summary>
        /// Backed by b_SaveOption, which is declared in the designer part of this partial class.
        /// </summary>
        public bool b_RxTxViewInterfaceSaveOption
        {
            get { return b_SaveOption; }
            set { b_SaveOption = value; }
        }
        public bool b_SignalFFT { get; set; }

        public void updatebtnEnable()
        {

        }

        /// <summary>
        /// Returns a fixed value for this view. Update reads the port and address from the "Config"
        /// view, not from these properties.
        /// </summary>
        public int PortNum
        {
            get { return 0; }
        }

        public string TCP_Address
        {
            get { return ""; }
        }

        #region IViewsInterface Members

        public ViewType GetViewType
        {
            get { return ViewType.OTHER; }
        }

        public string GetName
        {
            get { return m_viewName; }
        }

        public bool CanLiveAlone
        {
            get { return false; }
        }

        public void StopPlotting(object obj) { }

        public void UpdateRadioOnOffButton() { }

        public void ClementeCalibrationStatusUpdateView(int status) { }

        public void UpdateFrequencyInfo_AllViews() { }

        public void stopTrackingCals(bool stopCals) { }

        public void StopThread() { }

        public void PausePlotting() { }

        public void ResumePlotting() { }

        public void StopSignalPlotting() { }

        public void StartPlotting(double FrameTime, double txLaneRateDiv40_Mhz) { }

        public void DisconnectClicked() { }

        public void UpdateTrackingCalsCheckBox() { }

        public void UpdatePlayEnabled(bool enable) { }

        public void LockDisplay(bool screenEnabled) { }

        /// <summary>
        /// Any exception during setup clears the shared IronPython flag instead of propagating, and
        /// true is returned in both cases.
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {
            try
            {

                InitializeComponent();
                MykonosVariables.IronPython = true;

                panel.Controls.Add(this);
                tabbedScriptEditor1.IronPythonLocation = m_option.PyLibPath;

                // Subscribing only after InitializeComponent means that tabbedScriptEditor1
                // already exists when the handler first runs.
                AddEvent();
            }
            catch (System.Exception)
            {
                MykonosVariables.IronPython = false;
            }

            return true;
        }

        public void MoveView(int x, int y)
        {
            return;
        }

        public bool DestroyView(bool final = false)
        {
            // Only records the flag. No controls are removed or disposed here.
            m_finalDestroy = final;
            return true;
        }

        public bool ThreadRunningStatus() { return true; }

        public void Update(object obj)
        {
            // BaseDirectory normally ends with a separator, so the file name is appended directly.
            string strRALDARENComDLLLocation = System.AppDomain.CurrentDomain.BaseDirectory + "DorreRex.dll";
            // The editor gets this unescaped path, while the script text below gets a separately
            // built, escaped one.
            tabbedScriptEditor1.DllLocation = strRALDARENComDLLLocation;

            // A new TemplateScripting object is created on each call, so no substitution state
            // from an earlier Update is reused.
            TemplateScripting templateIP = new TemplateScripting(Application.StartupPath + "/templates/tpl_MYK_py.txt");

            // $MAIN$ is replaced with empty text.
            templateIP.SubstituteSymbol("$MAIN$", "");
            templateIP.SubstituteSymbol("$VERSION$", AutoUpdate.Instance.VersionStmt);

            string strRALDARENComDLL = System.IO.Path.Combine(Application.StartupPath, "DorreRex.dll");

            // Backslashes are doubled so that the path survives if the template places it inside a
            // Python string literal, e.g. C:\Tool\DorreRex.dll becomes
            // C:\\Tool\\DorreRex.dll.
            strRALDARENComDLL = strRALDARENComDLL.Replace(@"\", @"\\");

            string ipAddress = "192.168.1.10";
            string portNum = "55555";

            // $IP_ADDRESS$ and $PORT_NUM$ are substituted only when a view named "Config" is
            // found. Otherwise this method leaves them unsubstituted.
            IViewsInterface view = ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            if (view != null)
            {
                ipAddress = view.TCP_Address;
                portNum = view.PortNum.ToString();
                templateIP.SubstituteSymbol("$IP_ADDRESS$", ipAddress);
                templateIP.SubstituteSymbol("$PORT_NUM$", portNum);
            }

            // The text returned by this final substitution becomes the editor's new script
            // contents.
            string strRALDARENCommonDLLData = templateIP.SubstituteSymbol("$ADICMDSERVERPATH$", strRALDARENComDLL);

            tabbedScriptEditor1.NewScriptContents = strRALDARENCommonDLLData;
        }

        public bool Save(String viewname)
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
            set { m_views = value; }
            get { return m_views; }
        }

        #endregion


        public void AddEvent()
        {
            m_option.StatusUpdated += AddEventToUdatPythonPath_StatusUpdated;
        }

        /// <summary>
        /// Runs on each StatusUpdated event from the options singleton and copies the current
        /// PyLibPath again, so a changed library path reaches the editor without recreating the
        /// view.
        /// </summary>
        public void AddEventToUdatPythonPath_StatusUpdated(object sender, EventArgs e)
        {
            tabbedScriptEditor1.IronPythonLocation = m_option.PyLibPath;
        }

        public delegate void ConfigUpdateHandler(Int32 channel, Double samplingfreq);
    }
}
