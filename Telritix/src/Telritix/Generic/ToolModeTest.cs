/*
 * Reads the CIFR-TOOLMODE app setting once, when the single instance is created, and exposes
 * through ToolMode whether it equals a fixed key. A change to the setting made after the instance
 * is created is not seen.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Windows.Forms;
namespace Telritix.Generic
{
    public class ToolModeTest
    {
        public static ToolModeTest Instance
        {
            get { return m_instance; }
        }
        bool m_ToolModeVal = false;

        ToolModeTest()
        {
            string appSettingVal = System.Configuration.ConfigurationManager.AppSettings["CIFR-TOOLMODE"];
            // The comparison is ordinal and case-sensitive, and a missing setting leaves ToolMode
            // false.
            if (appSettingVal != null && String.Equals(appSettingVal, "TOOLMODE_KEY_PLACEHOLDER"))
            {
                m_ToolModeVal = true;
            }
        }
        public bool ToolMode
        {
            get { return m_ToolModeVal; }
        }
        private static readonly ToolModeTest m_instance = new ToolModeTest();
    }
}
