/*
 * Main window variant that wraps Windows message handling, so any exception thrown while the base
 * window processes a message is written to the shared log instead of propagating.
 */
using System;
using System.Windows.Forms;
using Telritix.LogWindow;

namespace CIFR_Tool
{
    public class MainWindows_AllOS : MainWindows
    {
        const int DBT_DEVNODES_CHANGED = 0x0007;//Device Notification Changed Event

        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                LogErrors.LogErrorMessage(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        Log LogErrors = Log.Instance;
    }
}
