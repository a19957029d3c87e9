namespace DataRxPage.Properties
{
    /// <summary>The Receive Data view's saved axis limits: those of DataRxPage.Settings1.</summary>
    internal static class Settings
    {
        public static Settings1 Default => Settings1.Default;
    }

    /// <summary>The view's images: its Statistics glyph is the ObsRx Data page's.</summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap Stats => Telritix.DataObsPage.Properties.Resources.Stats;
    }
}
