using System.Drawing;
using System.Resources;
using LORNEVEX.UI.Runtime.DataSources;
using LORNEVEX.UI.Runtime.Resources;
using LORNEVEX.Shared.Attributes;
using LORNEVEX.Shared.Interfaces.UI;
using LORNEVEX.Shared.Patterns;


namespace LORNEVEX.UI.AirDatasourcePlugin
{
    /// <summary>
    /// This class is responsible for manipulating resources that come from the LORNEVEX Air Datasource plugin dll
    /// </summary>
    public class AirDatasourceClientPluginResources : DataSourceClientPluginResources, ISingleton
    {
        #region Data Members
        /// <summary>
        /// Reference to the singleton instance of the AirDatasourceClientPluginResources class
        /// </summary>
        private static AirDatasourceClientPluginResources _instance;

        /// <summary>
        /// reference to the resource manager
        /// </summary>
        private ResourceManager _mgr;
        #endregion

        #region Factory Method
        /// <summary>
        /// This method ensures that only one instance of the AirDatasourceClientPluginResources class is in existence at one time
        /// </summary>
        /// <returns>AirDatasourceClientPluginResources object</returns>
        public static AirDatasourceClientPluginResources GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AirDatasourceClientPluginResources();
            }
            return _instance;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AirDatasourceClientPluginResources()
        {
            // Icons come from resources embedded in this assembly; the resource base name has to
            // match the embedded resource.
            _mgr = new ResourceManager("LORNEVEX.UI.AirDataSourcePlugin.Resources.IconResources", typeof(AirDatasourceClientPluginResources).Assembly);
        }
        #endregion

        #region Other methods - GetIcon() - GetIcons() - LoadResources()

        /// <summary>
        /// Get an embedded Icon by its resource name
        /// </summary>
        /// <param name="iconName">Name of the Icon to get the Graphic from</param>
        /// <returns>Graphic representation of the Icon</returns>
        public override Icon GetIcon(string iconName)
        {
            // Returns null when the resource is missing or is not an Icon.
            return _mgr.GetObject(iconName) as Icon;
        }

        /// <summary>
        /// Get a collection of date type such as name vs. icon
        /// </summary>
        /// <returns>An array of IconType</returns>
        public override IconType[] GetIcons()
        {
            // These three names are the only keys the resource table can resolve; other icon keys
            // depend on the base class lookup.
            IconType[] icons = new IconType[3];
            icons[0] = new IconType("DataSource", _mgr.GetObject("DataSource") as Icon);
            icons[1] = new IconType("DataSourceError", _mgr.GetObject("DataSourceError") as Icon);
            icons[2] = new IconType("DataSourceWarning", _mgr.GetObject("DataSourceWarning") as Icon);
            return icons;
        }

        /// <summary>
        /// Load the resources
        /// </summary>
        /// <param name="iList">The ImageList into which the icons will be placed and indexed</param>
        public override void LoadResources(IVIZNETImageCollection iList)
        {
            // Clears the name-to-index map and refills it, so the indexes always refer to the
            // image list passed in most recently. Icons are appended again on every call.
            lock (_iconsInImageList.SyncRoot)
            {
                _iconsInImageList.Clear();
                IconType[] iconTypes = GetIcons();

                if (iconTypes != null)
                {
                    foreach (IconType iconType in iconTypes)
                    {
                        int iconIndex = iList.Add(iconType.Icon);
                        _iconsInImageList.Add(iconType.Name, iconIndex);
                    }
                }
            }
        }
        #endregion
    }
}
