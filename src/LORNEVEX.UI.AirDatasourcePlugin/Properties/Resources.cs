/*
 * Gives typed, lazily created access to the assembly's embedded Resources set. The ResourceManager
 * is built on first use and then reused, and each property fetches a named image from it and casts
 * it.
 */
using System.Drawing;
using System.Resources;

namespace LORNEVEX.UI.AirDatasourcePlugin.Properties
{
    /// <summary>
    /// The plug-in's images (blank placeholders), from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("LORNEVEX.UI.AirDatasourcePlugin.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        internal static Bitmap baseline_visibility_black_48dp
        {
            // GetObject returns null for a name not found, and the cast passes that on as a null
            // Bitmap.
            get { return (Bitmap)ResourceManager.GetObject("baseline_visibility_black_48dp"); }
        }

        internal static Bitmap baseline_visibility_off_black_48dp
        {
            get { return (Bitmap)ResourceManager.GetObject("baseline_visibility_off_black_48dp"); }
        }
    }
}
