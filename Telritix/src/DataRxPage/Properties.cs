namespace DataRxPage.Properties
{
    /// <summary>The Receive Data view's saved axis limits: those of DataRxPage.Settings1.</summary>
    internal static class Settings
    {
        public static Settings1 Default => Settings1.Default;
    }

    /// <summary>The view's images; the art is not in the tree, so a blank placeholder.</summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap Stats { get; } = new System.Drawing.Bitmap(16, 16);
    }
}
