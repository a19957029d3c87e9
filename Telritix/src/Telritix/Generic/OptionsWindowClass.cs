using System;
using System.Windows.Forms;
using Telritix.Generic.Windows;

namespace Telritix.Generic
{
    /// <summary>
    /// The tool's options: the main window opens the options window through Open, the script
    /// view reads the IronPython library path (kept in DataClass settings) and hears of changes
    /// through StatusUpdated.
    /// </summary>
    public class OptionsWindowClass
    {
        public delegate void ApplyConfig();

        private static readonly OptionsWindowClass m_instance = new OptionsWindowClass();

        public static OptionsWindowClass Instance
        {
            get { return m_instance; }
        }

        /// <summary>Called after the options have been changed and saved.</summary>
        public ApplyConfig ApplyConfigDelegate { get; set; }

        /// <summary>The main window's connection state, given before each Open.</summary>
        public bool isBoardConnected { get; set; }

        public event EventHandler StatusUpdated;

        public string PyLibPath
        {
            get { return global::DataClass.Properties.Settings.Default.PythonLibPath; }
        }

        /// <summary>
        /// Shows the options window over owner; OK saves the options, raises StatusUpdated and
        /// applies them through ApplyConfigDelegate.
        /// </summary>
        public void Open(Form owner)
        {
            using (OptionsWindow window = new OptionsWindow(PyLibPath))
            {
                if (window.ShowDialog(owner) != DialogResult.OK) return;
                global::DataClass.Properties.Settings.Default.PythonLibPath = window.PyLibPath;
                global::DataClass.Properties.Settings.Default.Save();
            }
            if (StatusUpdated != null) StatusUpdated(this, EventArgs.Empty);
            if (ApplyConfigDelegate != null) ApplyConfigDelegate();
        }
    }
}
