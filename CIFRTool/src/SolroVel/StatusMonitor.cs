using System.Drawing;
using System.Windows.Forms;
using Telritix.Generic;
using Telritix.Views;

namespace SolroVel
{
    /// <summary>
    /// The status bar at the foot of the main window: whether a part is connected (or the link is
    /// busy while the monitor is paused), the last status message, the progress of a long job and
    /// the ARM test build.
    /// </summary>
    public class StatusMonitor : UserControl
    {
        private readonly Label lbState = new Label { Dock = DockStyle.Left, Width = 110, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label lbMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label lbArmBuild = new Label { Dock = DockStyle.Right, Width = 200, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
        private readonly ProgressBar pbProgress = new ProgressBar { Dock = DockStyle.Right, Width = 200, Visible = false };
        private bool m_partConnected = false;
        private bool m_paused = false;

        public StatusMonitor()
        {
            Controls.Add(lbMessage);
            Controls.Add(lbArmBuild);
            Controls.Add(pbProgress);
            Controls.Add(lbState);
            ShowState();
        }

        public bool IsPartConnected
        {
            get { return m_partConnected; }
            set { m_partConnected = value; ShowState(); }
        }

        public bool PauseMonitor
        {
            get { return m_paused; }
            set { m_paused = value; ShowState(); }
        }

        public string StatusMessage
        {
            get { return lbMessage.Text; }
            set { lbMessage.Text = value; }
        }

        /// <summary>The Config view's tracking calibrations control.</summary>
        public TrackingCals TrackingCals { get; set; }

        /// <summary>
        /// 0 to 100 shows the bar at that value with the text as the status message; a value above
        /// 100 ends the job: the bar hides and the text stays.
        /// </summary>
        public void UpdateProgress(int value, string text)
        {
            pbProgress.Visible = value <= 100;
            if (value <= 100) pbProgress.Value = value;
            StatusMessage = text;
        }

        public void DisplayArmTestBuild(bool visible, string armBuild)
        {
            lbArmBuild.Text = armBuild;
            lbArmBuild.Visible = visible;
        }

        private void ShowState()
        {
            lbState.Text = m_paused ? "Busy" : m_partConnected ? "Connected" : "Not Connected";
        }
    }
}
