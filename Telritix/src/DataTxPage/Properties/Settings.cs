/*
 * The Transmit Data view's axis limits are kept as user-scoped decimals through
 * ApplicationSettingsBase. Each property reads and writes the settings indexer under its own name,
 * and defaults are parsed from the strings in the attributes.
 */
namespace DataTxPage.Properties
{
    using System.Configuration;

    /// <summary>
    /// The Transmit Data view's saved axis limits (decimal, as the view's axis fields).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// There is one shared instance, wrapped by Synchronized so that reads and writes from
        /// different threads are serialised.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The indexer key must match the property name exactly. ApplicationSettingsBase looks
        /// settings up by name, and a mismatch throws when the setting is accessed.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0.00")]
        public decimal dbFs_Max { get => (decimal)this["dbFs_Max"]; set => this["dbFs_Max"] = value; }

        [UserScopedSetting, DefaultSettingValue("-160.00")]
        public decimal dbFs_Min { get => (decimal)this["dbFs_Min"]; set => this["dbFs_Min"] = value; }

        /// <summary>
        /// The DAC code axis opens at -35000..35000 until the user saves other limits.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("35000")]
        public decimal DAC_Code_Max { get => (decimal)this["DAC_Code_Max"]; set => this["DAC_Code_Max"] = value; }

        [UserScopedSetting, DefaultSettingValue("-35000")]
        public decimal DAC_Code_Min { get => (decimal)this["DAC_Code_Min"]; set => this["DAC_Code_Min"] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Freq_Max { get => (decimal)this["Freq_Max"]; set => this["Freq_Max"] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Freq_Min { get => (decimal)this["Freq_Min"]; set => this["Freq_Min"] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Time_Max { get => (decimal)this["Time_Max"]; set => this["Time_Max"] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public decimal Time_Min { get => (decimal)this["Time_Min"]; set => this["Time_Min"] = value; }
    }
}
