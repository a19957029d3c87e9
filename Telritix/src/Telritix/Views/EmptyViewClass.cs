/*
 * A do-nothing view that fulfils both the general view and transceiver contracts: every member
 * either has an empty body or returns a fixed value, and lifecycle calls always report success.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Telritix.Generic;

namespace Telritix.Views
{
    public class EmptyViewClass : IViewsInterface, ITransceiverInterface
    {
        /// <summary>
        /// ViewsMEFHandler keys loaded views by GetName, so this string is the name callers pass to
        /// OpenView and CloseView.
        /// </summary>
        private string viewName = "No View";

        public EmptyViewClass()
        {

        }

        public bool b_SignalFFT
        {
            get; set;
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
            get
            {
                return "192.168.1.10";
            }
        }

        public string GetName
        {
            get
            {
                return viewName;
            }
        }

        /// <summary>
        /// The setter discards its value, so the delegate OpenView assigns is lost and the getter
        /// keeps returning null.
        /// </summary>
        public ClosingView ClosingDelegate
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Likewise, the handler reference OpenView stores here is dropped.
        /// </summary>
        public ViewsMEFHandler ViewHandler
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true without adding anything to the panel, so OpenView records it as active.
        /// </summary>
        public bool CreateView(Form owner, Panel pagePanel)
        {
            return true;
        }

        /// <summary>
        /// Reports success whether final is true or false.
        /// </summary>
        public bool DestroyView(bool final = false)
        {
            return true;
        }

        public void UpdateFrequencyInfo_AllViews()
        {
        }

        public void LockDisplay(bool screenEnabled)
        {
        }

        public void Update(object obj)
        {
        }

        public void DisconnectClicked()
        {          
        }

        public string ThisIsTransString { get { return ""; } }
        public int ThisIsTransInt { get { return 0; } }
        public void StopThread()
        { }
        public void StopPlotting(object obj)
        { }
        public void PausePlotting()
        { }
        public void ResumePlotting()
        { }
        public void stopTrackingCals(bool stopCals)
        { }
        public bool ThreadRunningStatus()
        { return true; }
        public void UpdateTrackingCalsCheckBox(int trackingCalToEnable)
        { }
        public void stopTxRx()
        { }
    }
}
