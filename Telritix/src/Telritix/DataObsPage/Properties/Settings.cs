/*
 * Holds the ObsRx Data page's axis limits as per-user application settings. The page reaches them
 * through the single Default instance. Each decimal property reads and writes the settings store
 * under its own name, falling back to the DefaultSettingValue text when no user value is stored.
 */
namespace Telritix.DataObsPage.Properties
{
    using System.Configuration;

    /// <summary>
    /// Axis limits of the ObsRx Data page, kept per user (defaults as the Receive Data page's).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that property reads and writes from different threads
        /// go through one lock.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The dBFS axis spans 0.00 down to -160.00 until the user changes it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0.00")]
        public decimal dbFs_Max { get { return (decimal)this["dbFs_Max"]; } set { this["dbFs_Max"] = value; } }

        [UserScopedSetting, DefaultSettingValue("-160.00")]
        public decimal dbFs_Min { get { return (decimal)this["dbFs_Min"]; } set { this["dbFs_Min"] = value; } }

        /// <summary>
        /// The frequency and time limits start at 0 for both the maximum and the minimum.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Freq_Max { get { return (decimal)this["Freq_Max"]; } set { this["Freq_Max"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Freq_Min { get { return (decimal)this["Freq_Min"]; } set { this["Freq_Min"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Time_Max { get { return (decimal)this["Time_Max"]; } set { this["Time_Max"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Time_Min { get { return (decimal)this["Time_Min"]; } set { this["Time_Min"] = value; } }

        /// <summary>
        /// The ADC code axis starts at -10000.00 to 10000.00.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10000.00")]
        public decimal ADC_Code_Max { get { return (decimal)this["ADC_Code_Max"]; } set { this["ADC_Code_Max"] = value; } }

        [UserScopedSetting, DefaultSettingValue("-10000.00")]
        public decimal ADC_Code_Min { get { return (decimal)this["ADC_Code_Min"]; } set { this["ADC_Code_Min"] = value; } }
    }
}
