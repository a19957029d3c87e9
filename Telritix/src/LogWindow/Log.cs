/*
 * Shows error lines reported from other threads in a list box. Every Log shares one static entries
 * list: LogErrorMessage appends under a lock and, while the window is visible, queues a redraw
 * with BeginInvoke, and Fill rebuilds the list from VersionStmt and the stored entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telritix.LogWindow
{
    /// <summary>
    /// The log window: lists the errors the parts log. The list is shared, so every Log
    /// (Instance or one made with new) shows the same errors.
    /// </summary>
    public class Log : Form
    {
        static readonly List<string> entries = new List<string>();
        static readonly Log _instance = new Log();
        readonly ListBox lbLog = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        readonly Button btClear = new Button { Text = "Clear", Dock = DockStyle.Bottom };

        public static Log Instance
        {
            get { return _instance; }
        }

        public string VersionStmt { get; set; }

        public Log()
        {
            Text = "Log Window";
            Width = 700;
            Height = 400;
            Controls.Add(lbLog);
            Controls.Add(btClear);
            btClear.Click += btClear_Click;
            VisibleChanged += (s, e) => Fill();
            // Closing only hides, so the window can be shown again from the menu.
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
        }

        public void LogErrorMessage(string message, string stackTrace, string site)
        {
            lock (entries)
            {
                // Each error becomes one entry stamped with the local time and the site. A
                // non-empty stack trace becomes a second entry with every line indented four
                // spaces.
                entries.Add(DateTime.Now + "  " + site + ": " + message);
                if (!string.IsNullOrEmpty(stackTrace))
                    entries.Add("    " + stackTrace.Replace(Environment.NewLine, Environment.NewLine + "    "));
            }
            // Entries logged while the window is hidden, or before its handle exists, are only
            // stored. The VisibleChanged handler shows them when the window next appears.
            if (IsHandleCreated && Visible)
                BeginInvoke((MethodInvoker)Fill);
        }

        public void btClear_Click(object sender, EventArgs e)
        {
            lock (entries)
                entries.Clear();
            Fill();
        }

        /// <summary>
        /// Rebuilds the list in full. Entries are split on CRLF and on bare LF so each row holds
        /// one text line.
        /// </summary>
        void Fill()
        {
            lbLog.Items.Clear();
            if (!string.IsNullOrEmpty(VersionStmt))
                lbLog.Items.Add(VersionStmt);
            lock (entries)
                foreach (string line in entries)
                    lbLog.Items.AddRange(line.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None));
        }
    }
}
