// Stand-in for the platform's client explorer: a tree of the server and its data sources. Each data
// source's node comes from its plug-in's Refresh; right-click and double-click go to the plug-in,
// and the Data sources menu runs a plug-in's add-data-source wizard.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LORNEVEX.Shared.Attributes;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.Interfaces.UI;
using LORNEVEX.UI.Runtime.DataSources;

namespace LORNEVEX.UI.Explorer
{
    public class ExplorerForm : Form, IVIZNETImageCollection, IExplorerTreeExtendedInformation
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ImageList _images = new ImageList();
        private readonly TreeNode _serverNode;
        private readonly Dictionary<string, ManageClientPlugin> _plugins = new Dictionary<string, ManageClientPlugin>();

        public ExplorerForm(string serverName, params Type[] clientPluginTypes)
        {
            Text = "Explorer - " + serverName;
            Size = new Size(420, 560);
            _images.Images.Add(SystemIcons.Application);
            _tree.ImageList = _images;
            _serverNode = _tree.Nodes.Add(serverName, serverName);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem dataSources = new ToolStripMenuItem("Data sources");
            foreach (Type type in clientPluginTypes)
            {
                string name = type.GetCustomAttribute<ClientDataSourceAttribute>().Name;
                dataSources.DropDownItems.Add("Add " + name + " data source", null, (s, e) => AddDataSource(type));
            }
            dataSources.DropDownItems.Add(new ToolStripMenuItem("Refresh", null, (s, e) => PluginOf(_tree.SelectedNode)?.Refresh()) { ShortcutKeys = Keys.F5 });
            menu.Items.Add(dataSources);
            Controls.Add(_tree);
            Controls.Add(menu);
            MainMenuStrip = menu;

            _tree.NodeMouseClick += (s, e) =>
            {
                _tree.SelectedNode = e.Node;
                PluginOf(e.Node)?.MouseDown(e, e.Node.Tag as DataElement);
            };
            _tree.NodeMouseDoubleClick += (s, e) => PluginOf(e.Node)?.DoubleClick(e, e.Node.Tag as DataElement);
        }

        public int Add(Icon icon)
        {
            _images.Images.Add(icon ?? SystemIcons.Application);
            return _images.Images.Count - 1;
        }

        public TreeNode GetTopLevelTreeNode(string server, string dataSourceName, string separator)
        {
            return _serverNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Name == dataSourceName);
        }

        private ManageClientPlugin PluginOf(TreeNode node)
        {
            while (node != null && node.Parent != _serverNode) node = node.Parent;
            return node != null && _plugins.TryGetValue(node.Name, out ManageClientPlugin plugin) ? plugin : null;
        }

        private void AddDataSource(Type pluginType)
        {
            ManageClientPlugin plugin = (ManageClientPlugin)Activator.CreateInstance(pluginType, this, _serverNode.Text, "");
            MethodInfo wizard = pluginType.GetMethod("ShowCreateNewDataSourceWizard", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if ((bool)wizard.Invoke(plugin, new object[] { _serverNode.Text }))
            {
                (plugin as INeedExtendedExplorerTreeInformation)?.SetExplorerTreeExtendedInformation(this);
                plugin.DataSourceUpdate += ShowDataSource;
                _plugins[plugin.DataSourceName] = plugin;
                plugin.Refresh();
            }
        }

        private void ShowDataSource(ManageClientPlugin plugin, TreeNode topNode)
        {
            topNode.Name = plugin.DataSourceName;
            topNode.Text = plugin.DataSourceName;
            TreeNode shown = GetTopLevelTreeNode(_serverNode.Text, plugin.DataSourceName, ".");
            if (shown == topNode) return;
            int index = shown != null ? shown.Index : _serverNode.Nodes.Count;
            shown?.Remove();
            _serverNode.Nodes.Insert(index, topNode);
            _serverNode.Expand();
        }
    }
}
