/*
 * Builds timestamped messages about exceptions, errors and general information and writes them to
 * the System.Diagnostics trace listeners. PrintException and PrintError can also close the splash
 * screen and show the same text in a message box. The class keeps no state, and Initialize only
 * returns true.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Telritix.Generic
{
    public static class ExceptionPrint
    {
        public static bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Helper function to Print out the exception
        /// </summary>
        /// <param name="p1">classWithException</param>
        /// <param name="p2">methodWithException</param>
        /// <param name="p3">Message</param>
        public static void PrintException(string p1, string p2, string p3, bool msgbox = false)
        {
            var errorMsg = "";
            // The format gives 24-hour time plus an AM/PM designator, so 2:05:09 in the afternoon
            // prints as "14:05:09 PM" in an English culture.
            errorMsg += string.Format("{0}\n", DateTime.Now.ToString("HH:mm:ss tt"));
            errorMsg += string.Format("Class: {0}\n", p1);
            errorMsg += string.Format("Class->Method: {0}\n", p2);
            errorMsg += string.Format("Exception: {0}\n", p3);
            Trace.TraceError(errorMsg);

            if (msgbox)
            {
                // The splash screen is closed first, and then the modal box blocks this thread
                // until the user dismisses it.
                SplashScreenClass.CloseForm();
                MessageBox.Show(errorMsg, "Exception");
            }

        }
        public static void PrintError(string p1, string p2, string p3, bool msgbox = false)
        {
            var errorMsg = "";
            errorMsg += string.Format("{0}\n", DateTime.Now.ToString("HH:mm:ss tt"));
            errorMsg += string.Format("Class: {0}\n", p1);
            errorMsg += string.Format("Class->Method: {0}\n", p2);
            // Unlike PrintException, no newline follows the message text.
            errorMsg += string.Format("Error Msg: {0}", p3);
            Trace.TraceError(errorMsg);

            if (msgbox)
            {
                SplashScreenClass.CloseForm();
                MessageBox.Show(errorMsg, "Error");
            }
        }
        public static void PrintInfo(string p1)
        {
            // The timestamp and the message go out as two separate trace entries, not one combined
            // entry.
            Trace.TraceInformation("{0}", DateTime.Now.ToString("HH:mm:ss tt"));
            Trace.TraceInformation("Info: {0}", p1);
        }

    }
}
