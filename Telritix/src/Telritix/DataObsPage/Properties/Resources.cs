namespace Telritix.DataObsPage.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Images of the ObsRx Data page, read from Resources.resx (embedded as
    /// Telritix.DataObsPage.Properties.Resources.resources).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan =
            new ResourceManager("Telritix.DataObsPage.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>Tool strip image of the Statistics button.</summary>
        internal static Bitmap Stats
        {
            get { return (Bitmap)resourceMan.GetObject("Stats"); }
        }
    }
}
