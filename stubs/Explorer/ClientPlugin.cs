// Stand-in for the platform's base classes of an explorer data-source plug-in and its icon resources.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LORNEVEX.Shared.Communication;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.Interfaces;
using LORNEVEX.Shared.Interfaces.UI;
using LORNEVEX.UI.Runtime.Resources;

namespace LORNEVEX.UI.Runtime.Resources
{
    public class IconType
    {
        public IconType(string name, Icon icon)
        {
            Name = name;
            Icon = icon;
        }

        public string Name { get; }

        public Icon Icon { get; }
    }
}

namespace LORNEVEX.UI.Runtime.DataSources
{
    public abstract class DataSourceClientPluginResources
    {
        /// <summary>Icon name to its index in the explorer's image list.</summary>
        protected Hashtable _iconsInImageList = new Hashtable();

        public abstract Icon GetIcon(string iconName);

        public abstract IconType[] GetIcons();

        public abstract void LoadResources(IVIZNETImageCollection iList);

        public int GetIconIndex(string iconName)
        {
            lock (_iconsInImageList.SyncRoot)
            {
                return _iconsInImageList.ContainsKey(iconName) ? (int)_iconsInImageList[iconName] : 0;
            }
        }
    }

    /// <summary>An explorer plug-in for one data source of a server.</summary>
    public abstract class ManageClientPlugin
    {
        protected DataSourceClientPluginResources _resources;
        protected IConnection _connection = new SyncConnection();
        protected string _server;
        protected string _dataSourceName;

        protected ManageClientPlugin(IVIZNETImageCollection iList, string server, string dataSourceName)
        {
            _server = server;
            _dataSourceName = dataSourceName;
        }

        public string Server
        {
            get { return _server; }
        }

        public string DataSourceName
        {
            get { return _dataSourceName; }
        }

        /// <summary>Raised with the data source's new top node for the explorer to show.</summary>
        public event Action<ManageClientPlugin, TreeNode> DataSourceUpdate;

        protected void OnDataSourceUpdate(object sender, TreeNode topNode)
        {
            DataSourceUpdate?.Invoke(this, topNode);
        }

        public virtual void Refresh() { }

        public virtual void MouseDown(MouseEventArgs args, DataElement de) { }

        public virtual bool DoubleClick(EventArgs args, DataElement de)
        {
            return true;
        }

        protected void ShowContextMenu(ContextMenuStrip menu, DataElement de)
        {
            menu.Show(Cursor.Position);
        }
    }
}
