namespace SolroVel.Properties
{
    /// <summary>
    /// The program's own user settings, saved when the main window closes.
    /// </summary>
    public sealed class Options : global::System.Configuration.ApplicationSettingsBase
    {
        private static Options defaultInstance = ((Options)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Options())));

        public static Options Default
        {
            get { return defaultInstance; }
        }
    }
}
