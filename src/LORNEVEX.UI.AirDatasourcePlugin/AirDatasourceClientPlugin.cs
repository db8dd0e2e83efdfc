/*
 * Ties an Air data source into the explorer tree. It rebuilds the data source's nodes from the
 * server and offers a right-click menu whose actions call named special functions and show wizards
 * with the results. Refresh records which nodes are expanded, keyed by element name. It then
 * fetches the element tree and the special-function node, assigns icons, sorts the children by
 * text and re-expands the recorded nodes. Most calls return a MethodReturnInfo that wraps another
 * one: the outer Success reports the call itself and the inner Success reports the function's own
 * result.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LORNEVEX.UI.Controls.Menu;
using LORNEVEX.UI.Runtime;
using LORNEVEX.UI.Runtime.DataSources;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Attributes;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.Communication;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Interfaces.UI;
using LORNEVEX.Shared.XML;
using LORNEVEX.UI.AirDatasourcePlugin.Wizards;
using LORNEVEX.UI.Runtime.Controls;
using LORNEVEX.Shared.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace LORNEVEX.UI.AirDatasourcePlugin
{
    /// <summary>
    /// Data source Plugin for LORNEVEX Air
    /// </summary>
    [ClientDataSourceAttribute("Air", true, "Datasources")]
    public class AirDatasourceClientPlugin : ManageClientPlugin, INeedExtendedExplorerTreeInformation
    {
        #region Data Members

        /// <summary>
        /// Reference to an instance of this plugins resources object
        /// </summary>
        protected new AirDatasourceClientPluginResources _resources;

        /// <summary>
        /// store of all the menus for the different types of server elements
        /// </summary>
        private Hashtable _menus = new Hashtable();
        /// <summary>
        /// reference to the top node of this datasource in the explorer
        /// </summary>
        protected TreeNode _topNode;

        /// <summary>
        /// reference to the selected element
        /// </summary>
        private NodeDataElement _selectedDE;

        /// <summary>
        /// Object for interacting with the explorer tree
        /// </summary>
        protected IExplorerTreeExtendedInformation _extendedInfo;

        /// <summary>
        /// Storage object for the property expansion state of the explorer tree
        /// </summary>
        protected Hashtable _treeSnapShot = new Hashtable();

        /// <summary>
        /// Users entered in the Configure wizard but not yet applied; it is handed to each new
        /// wizard and replaced with the wizard's set only when the wizard ends with OK, so the set
        /// carries over between openings.
        /// </summary>
        private Hashtable _pendingUsers = new Hashtable();

        #endregion


        #region Constructor
        /// <summary>
        /// Overloaded Constructor
        /// </summary>
        /// <param name="iList">icon resource</param>
        /// <param name="server">server name</param>
        /// <param name="dataSourceName">datasource name</param>
        public AirDatasourceClientPlugin(IVIZNETImageCollection iList, string server, string dataSourceName)
            : base(iList, server, dataSourceName)
        {
            // Loads the icons and builds the menus once per plugin, before any explorer event can
            // reach MouseDown or Refresh.
            Init(iList);
        }
        protected void Init(IVIZNETImageCollection iList)
        {
            // The resources object is shared, and LoadResources clears its name-to-index map and
            // refills it with the indexes returned by this image collection, so GetIconIndex in
            // IconSetup refers to positions in iList.
            _resources = AirDatasourceClientPluginResources.GetInstance();
            _resources.LoadResources(iList);
            SetupMenus();
        }

        #endregion

        #region Explorer methods

        #region Node population and refresh methods

        /// <summary>
        /// Rebuilds the whole subtree under the data source node and publishes it twice: first as a
        /// placeholder, then as the finished tree.
        /// </summary>
        public override void Refresh()
        {
            // Snapshot keys are node names; of a name repeated in the tree, the last node's state
            // is kept.
            _treeSnapShot.Clear();
            // The snapshot must be read from the tree still on screen, before _topNode is
            // replaced, or every node would come back collapsed.
            RecursiveGetSnapshot();

            //display a message saying "refreshing"
            if (_topNode != null)
            {
                // Shows a single placeholder child while the server call runs; on success the node
                // it hangs under is replaced by the node returned from GetDataElementList.
                _topNode.Nodes.Clear();
                _topNode.Nodes.Add("Refreshing...");
                _topNode.ExpandAll();
                base.OnDataSourceUpdate(this, _topNode);
            }

            MethodReturnInfo mri = _connection.GetDataElementList(_server, _dataSourceName);
            if (!mri.Success)
            {
                ObjectManager.GetInstance().ShowInformation("Refreshing Error", "Error fetching the data elements from the server: " + mri.ReturnInformation);
            }
            else
            {
                _topNode = mri.ReturnObject as TreeNode;

                // The special-function list arrives as a separate node and is grafted under the
                // new top node; if it fails, the element tree is still shown, without it.
                MethodReturnInfo functionList = _connection.GetSpecialFunctionList(_server, _dataSourceName);
                if (!functionList.Success)
                {
                    Exception e = new Exception(functionList.ReturnInformation);
                    ObjectManager.GetInstance().ShowException(e);
                }
                else
                {
                    TreeNode otherNode = functionList.ReturnObject as TreeNode;
                    NodeDataElement de = otherNode.Tag as NodeDataElement;
                    InfoDataElement ide = de.Value as InfoDataElement;
                    // The grafted special-function node is marked as not needing security,
                    // whatever the server sent.
                    ide.RequireSecurity = false;

                    _topNode.Nodes.Add(otherNode);
                }

                // Icons are set before sorting and the snapshot is restored after it; expansion is
                // looked up by element name, so it does not depend on node positions.
                IconSetup(_topNode);
                SortNodes(_topNode);
                RecursivePutSnapshot();
                base.OnDataSourceUpdate(this, _topNode);
            }
        }

        /// <summary>
        /// Requires SetExplorerTreeExtendedInformation to have been called first, since the current
        /// tree is read through _extendedInfo; a null root leaves the snapshot empty and every node
        /// collapsed.
        /// </summary>
        protected void RecursiveGetSnapshot()
        {
            TreeNode root = _extendedInfo.GetTopLevelTreeNode(_server, base.DataSourceName, ".");

            if (root != null)
            {
                NodeDataElement nde = root.Tag as NodeDataElement;
                if (nde != null)
                {
                    _treeSnapShot[nde.Name] = root.IsExpanded;
                }
                RecursiveGetSnapshot(root);
            }
        }
        /// <summary>
        /// Descends only into nodes whose Tag is a NodeDataElement, so expansion below an untagged
        /// node is not recorded.
        /// </summary>
        private void RecursiveGetSnapshot(TreeNode currentNode)
        {
            foreach (TreeNode tn in currentNode.Nodes)
            {
                NodeDataElement nde = tn.Tag as NodeDataElement;
                if (nde != null)
                {
                    _treeSnapShot[nde.Name] = tn.IsExpanded;
                    RecursiveGetSnapshot(tn);
                }
            }
        }
        /// <summary>
        /// A top node without a NodeDataElement tag makes nde.Name throw; the empty catch swallows
        /// it and the children are still restored.
        /// </summary>
        protected void RecursivePutSnapshot()
        {
            NodeDataElement nde = _topNode.Tag as NodeDataElement;
            try
            {
                if (_treeSnapShot.Contains(nde.Name))
                {
                    bool isExpanded = (bool)_treeSnapShot[nde.Name];
                    if (isExpanded)
                    {
                        _topNode.Expand();
                    }
                }
            }
            catch { }
            RecursivePutSnapshot(_topNode);
        }
        /// <summary>
        /// Unlike the snapshot walk, this walk descends through untagged nodes too: the exception
        /// from their null tag is swallowed before the recursive call runs.
        /// </summary>
        private void RecursivePutSnapshot(TreeNode currentNode)
        {
            foreach (TreeNode tn in currentNode.Nodes)
            {
                if (tn != null)
                {
                    NodeDataElement nde = tn.Tag as NodeDataElement;
                    try
                    {
                        if (_treeSnapShot.Contains(nde.Name))
                        {
                            bool isExpanded = (bool)_treeSnapShot[nde.Name];
                            if (isExpanded)
                            {
                                tn.Expand();
                            }
                        }
                    }
                    catch { }
                    RecursivePutSnapshot(tn);
                }
            }
        }
        /// <summary>
        /// Resource the nodes in the explorer.
        /// </summary>
        /// <param name="node">the parent node</param>
        protected void IconSetup(TreeNode node)
        {
            // Nodes without an InfoDataElement keep icon index 0, the first icon added to the
            // image collection.
            int iconIndex = 0;
            NodeDataElement nde = node.Tag as NodeDataElement;
            if (nde != null)
            {
                InfoDataElement ide = nde.Value as InfoDataElement;
                if (ide != null)
                {
                    iconIndex = _resources.GetIconIndex(ide.IconKey);
                }
            }
            node.ImageIndex = iconIndex;
            node.SelectedImageIndex = iconIndex;

            // do the child nodes
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // Recurses through the whole subtree, so a single call on the top node sets the
                // icons for every node.
                IconSetup(node.Nodes[i]);
            }
        }

        /// <summary>
        /// Sort the child nodes of the parent node into alphabetical order
        /// </summary>
        /// <param name="parent">parent node</param>
        protected void SortNodes(TreeNode parent)
        {
            // Selection sort on node Text using culture-sensitive string.CompareTo. Each child's
            // Tag must be a DataElement, or the member access on the null cast result throws.
            // After a swap the smaller node sits at position i, so it becomes the new reference
            // node. Example: B, A, C; comparing B with A swaps them, giving A, B, C, and A is then
            // compared with C.
            for (int i = 0; i < parent.Nodes.Count - 1; i++)
            {
                TreeNode first = parent.Nodes[i];
                InfoDataElement de1 = (first.Tag as DataElement).Value as InfoDataElement;
                for (int j = i + 1; j < parent.Nodes.Count; j++)
                {
                    TreeNode second = parent.Nodes[j];

                    InfoDataElement de2 = (second.Tag as DataElement).Value as InfoDataElement;

                    if (first.Text.CompareTo(second.Text) > 0)
                    {
                        SwopTreeNodes(first, second);
                        first = second;
                        de1 = de2;
                    }
                }
            }
            // Sorts every level after its own children are in order.
            foreach (TreeNode tn in parent.Nodes)
            {
                SortNodes(tn);
            }
        }

        /// <summary>
        /// Swap the child and sort tree nodes
        /// </summary>
        /// <param name="child">the child tree node</param>
        /// <param name="sort">the tree node to swap with the child tree node</param>
        protected void SwopTreeNodes(TreeNode child, TreeNode sort)
        {
            // Assumes child comes before sort under the same parent, as SortNodes guarantees with
            // j > i.
            TreeNode parent = child.Parent;
            int childIndex = child.Index;
            int sortIndex = sort.Index;
            child.Remove();
            sort.Remove();
            // Removing child first shifts sort down by one index, hence sortIndex - 1. Example:
            // A,B,C,D with child=B(1) and sort=D(3); after both removals the list is A,C;
            // inserting B at 2 gives A,C,B; inserting D at 1 gives A,D,C,B.
            parent.Nodes.Insert(sortIndex - 1, child);
            parent.Nodes.Insert(childIndex, sort);
        }

        #endregion

        #region Menus & Context Menus

        /// <summary>
        /// Builds the one context menu, stored under the key "DataSourceMenu" that MouseDown looks
        /// up; every node of this data source gets the same menu.
        /// </summary>
        private void SetupMenus()
        {
            // menu for the datasource of clientPlugin
            LORNEVEXMenu dsMenu = new LORNEVEXMenu();

            LORNEVEXMenuItem menuItemSave = new LORNEVEXMenuItem("Save", new EventHandler(Save));
            dsMenu.Items.Add(menuItemSave);
            LORNEVEXMenuItem menuItemConfig = new LORNEVEXMenuItem("Configure", new EventHandler(Configure));
            dsMenu.Items.Add(menuItemConfig);

            LORNEVEXMenuItem menuItemConnectionDetails = new LORNEVEXMenuItem("Connection details", new EventHandler(ShowConnectionDetails));
            dsMenu.Items.Add(menuItemConnectionDetails);

            LORNEVEXMenuItem menuItemLoginDetails = new LORNEVEXMenuItem("Update login details", new EventHandler(UpdateLoginDetails));
            dsMenu.Items.Add(menuItemLoginDetails);

            LORNEVEXMenuItem menuItemHelp = new LORNEVEXMenuItem("Help", new EventHandler(ShowHelp));
            dsMenu.Items.Add(menuItemHelp);

            _menus.Add("DataSourceMenu", dsMenu);

        }

        /// <summary>
        /// Reads the current admin user and the connection settings, prefills the login wizard with
        /// them, and on OK sends the edited values back through "Configure". It stops silently if
        /// either read fails.
        /// </summary>
        private void UpdateLoginDetails(object sender, EventArgs e)
        {
            // get the current AIR login
            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = "GetAdminUser";

            MethodReturnInfo mri = _connection.CallSpecialFunction(base.DataSourceName, function);
            if (!mri.Success || !(mri.ReturnObject as MethodReturnInfo).Success)
                return;

            // The inner ReturnObject holds the admin user; the same value is reused as the Email
            // in the new UserDetails.
            string currentUser = ((mri.ReturnObject as MethodReturnInfo).ReturnObject).ToString();

            // and connection settings
            function.Name = "GetSettings";
            // Only the outer Success is checked here; the inner ReturnObject is expected to be a
            // Hashtable of settings.
            mri = _connection.CallSpecialFunction(base.DataSourceName, function);
            if (!mri.Success)
                return;

            // pop up wizard as input
            Hashtable settings = (mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable;
            // Each setting missing from the Hashtable falls back to false or an empty string, so
            // the wizard opens even when the server has stored none.
            wzdUpdateLoginDetails wzd = new wzdUpdateLoginDetails(
                currentUser,
                settings.ContainsKey("proxyEnabled") ? (bool)settings["proxyEnabled"] : false,
                settings.ContainsKey("proxyAddress") ? settings["proxyAddress"].ToString() : "",
                settings.ContainsKey("proxyUserName") ? settings["proxyUserName"].ToString() : "",
                settings.ContainsKey("proxyPassword") ? settings["proxyPassword"].ToString() : "",
                settings.ContainsKey("domainName") ? settings["domainName"].ToString() : "");

            // pop up the form
            if (ObjectManager.GetInstance().ShowPluginWizard(wzd, "Update Login Details", new System.Drawing.Size(400, 320)) == DialogResult.OK)
            {
                // get results and send
                Hashtable settingsToSet = new Hashtable();

                // The "userDetails" entry is sent only when a password was typed; a blank password
                // leaves it out of the request.
                if (wzd.Password != "")
                {
                    string password = wzd.Password;
                    UserDetails ud = new UserDetails() { Email = currentUser, Password = password };
                    settingsToSet["userDetails"] = ud.ToEncryptedString();
                }

                settingsToSet["proxyEnabled"] = wzd.ProxyEnabled;
                settingsToSet["proxyAddress"] = wzd.ProxyAddress;
                settingsToSet["proxyUserName"] = wzd.ProxyUserName;
                // Unlike the other proxy fields, the proxy password is sent encrypted, through the
                // same helper class used for the login details.
                settingsToSet["proxyPassword"] = UserDetails.EncryptStringToBytes_Aes(wzd.ProxyPassword, "<proxy-password-key>");

                function = new FunctionXMLDOM();
                function.Name = "Configure";
                // The whole settings table travels as one parameter declared with the Hashtable
                // type name.
                function.AddParam("configurations", typeof(Hashtable).ToString());
                function.SetParamValue(0, settingsToSet);

                mri = _connection.CallSpecialFunction(base.DataSourceName, function);
                if (!mri.Success)
                {
                    ObjectManager.GetInstance().ShowInformation("Update Login Details Error", "Failed to set password");
                    return;
                }
            }
        }
        /// <summary>
        /// Gathers license, project, admin and user-count details through four separate calls. It
        /// shows a progress form while the calls run and closes it before opening the read-only
        /// details wizard. A failed call leaves its default value in place rather than stopping.
        /// </summary>
        private void ShowConnectionDetails(object sender, EventArgs e)
        {
            ProgressForm pf = new ProgressForm();
            pf.StartPosition = FormStartPosition.CenterScreen;
            pf.Show();
            // contact AIR for connection details ( license count, expiry date)
            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = "GetLicenseInfo";
            LicenseInfo license;
            // This call goes to the data source named "Air" rather than to this plugin's data
            // source name; when it fails, a default LicenseInfo supplies the count and expiry
            // date.
            MethodReturnInfo mri = _connection.CallSpecialFunction("Air", function);
            if (mri.Success)
            {
                license = new LicenseInfo((mri.ReturnObject as MethodReturnInfo).ReturnObject.ToString());
            }
            else
            {
                license = new LicenseInfo();
            }

            // contact project service to get project name 
            function = new FunctionXMLDOM();
            function.Name = "GetProjectInfo";
            mri = _connection.CallSpecialFunction(base.DataSourceName, function);

            // Defaults used when a call fails or a key is missing: project name "unkown", empty
            // project id, version 1.
            string projectName = "unkown";
            string pid = "";
            int projectVersion = 1;
            if (mri.Success)
            {
                if ((mri.ReturnObject as MethodReturnInfo).Success)
                {
                    if (((mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable).ContainsKey("ProjectName"))
                    {
                        projectName = ((mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable)["ProjectName"].ToString();
                    }
                    if (((mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable).ContainsKey("ProjectId"))
                    {
                        pid = ((mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable)["ProjectId"].ToString();
                    }
                    if (((mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable).ContainsKey("ProjectVersion"))
                    {
                        // The version is parsed from its string form, so a value that is not an
                        // integer throws here.
                        projectVersion = int.Parse(((mri.ReturnObject as MethodReturnInfo).ReturnObject as Hashtable)["ProjectVersion"].ToString());
                    }

                }
                else
                {
                    // When the inner call fails, its error text is shown in the place of the
                    // project name.
                    projectName = "Could not retrieve project name: " + (mri.ReturnObject as MethodReturnInfo).ReturnInformation;
                }
            }
            // contact project service to get the admin user
            function = new FunctionXMLDOM();
            function.Name = "GetAdminUser";
            mri = _connection.CallSpecialFunction(base.DataSourceName, function);
            string adminEmail = "unknown";
            if (mri.Success && (mri.ReturnObject as MethodReturnInfo).Success)
            {
                adminEmail = ((mri.ReturnObject as MethodReturnInfo).ReturnObject).ToString();
            }

            // conact project service to get number of users (active users, to get user count)
            function = new FunctionXMLDOM();
            function.Name = "GetProjectUsers";
            mri = _connection.CallSpecialFunction(base.DataSourceName, function);
            int activeUserCnt = 0;
            if (mri.Success && (mri.ReturnObject as MethodReturnInfo).Success)
            {
                // The user list arrives as JSON text; only users with Activated set are counted,
                // for example 3 of 5 listed users gives 3.
                List<AirUser> users = JsonConvert.DeserializeObject<List<AirUser>>(((mri.ReturnObject as MethodReturnInfo).ReturnObject).ToString());
                activeUserCnt = users.Where(u => u.Activated).Count();
            }

            pf.Close();
            pf.Dispose();

            wzdConnectionDetails wzd = new wzdConnectionDetails(_connection, base.DataSourceName, pid, projectName, adminEmail, license.Count, activeUserCnt, license.ExpiryDate, projectVersion);
            ObjectManager.GetInstance().ShowPluginWizard(wzd, "Connection Details", new System.Drawing.Size(360, 300));
        }

        /// <summary>
        /// Unwraps the nested result only when the outer call succeeded, so the error shown comes
        /// from whichever level failed.
        /// </summary>
        private void Save(object sender, EventArgs e)
        {
            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = "Save";
            MethodReturnInfo mri = _connection.CallSpecialFunction(base.DataSourceName, function);
            if (mri.Success) mri = mri.ReturnObject as MethodReturnInfo;
            if (!mri.Success)
            {
                ObjectManager.GetInstance().ShowInformation("Save Error", "Error Saving: " + mri.ReturnInformation);
            }
        }

        /// <summary>
        /// Used to preform configuration of the Air project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Configure(object sender, EventArgs e)
        {
            // The progress form covers only the connection check; it is closed before any message
            // or wizard appears.
            ProgressForm pf = new ProgressForm();
            pf.StartPosition = FormStartPosition.CenterScreen;
            pf.Show();
            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = "CheckAirConnection";
            MethodReturnInfo mri = _connection.CallSpecialFunction(base.DataSourceName, function);
            pf.Close();
            pf.Dispose();
            if (mri.Success)
            {
                // check connection
                if ((mri.ReturnObject as MethodReturnInfo).Success)
                {
                    // The connection is cast to SyncConnection for the wizard; the wizard receives
                    // the current pending users so they can be edited again.
                    wzdConfigure wzd = new wzdConfigure(this._connection as SyncConnection, base.Server, base.DataSourceName, _pendingUsers);
                    // Help raised inside the wizard is routed to the same quick-start document as
                    // the menu's Help item.
                    wzd.HelpRequested += this.WzdConfigure_HelpRequested;
                    if (ObjectManager.GetInstance().ShowPluginWizard(wzd, "Air") == DialogResult.OK)
                    {
                        _pendingUsers = wzd.PendingUsers;
                    }

                }
                else
                {
                    ObjectManager.GetInstance().ShowInformation("Adroit Air Connection Error", "Failed to connect to Adroit Air: " + (mri.ReturnObject as MethodReturnInfo).ReturnInformation);
                }
            }
            else
            {
                ObjectManager.GetInstance().ShowInformation("Adroit Air Connection Error", "Failed to connect to Adroit Air: " + mri.ReturnInformation);
            }
        }

        /// <summary>
        /// Marks the request handled so no other handler acts on it.
        /// </summary>
        private void WzdConfigure_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            hlpevent.Handled = true;
            ShowHelp(this, new EventArgs());
        }

        private void ShowHelp(object sender, EventArgs args)
        {
            // The path is relative, so it resolves against the process's current working
            // directory.
            System.Diagnostics.Process.Start("." + System.IO.Path.DirectorySeparatorChar + "Adroit Air Quick Start.pdf");
        }
        /// <summary>
		/// Display the wizard used to create a new datasource
		/// </summary>
		/// <param name="serverName">the name of the server the datasource will belong to</param>
		protected bool ShowCreateNewDataSourceWizard(string serverName)
        {

            // On OK this plugin adopts the name typed in the wizard as its data source name; the
            // wizard is disposed on both paths.
            wzdCreateDataSource wzdDataSource = new wzdCreateDataSource(serverName);
            if (ObjectManager.GetInstance().ShowPluginWizard(wzdDataSource, "Add Air Data Source", new System.Drawing.Size(420, 400)) == DialogResult.OK)
            {
                this._dataSourceName = wzdDataSource.DataSourceName;
                wzdDataSource.Dispose();
                return true;
            }
            else
            {
                wzdDataSource.Dispose();
                return false;
            }
        }

        #endregion

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Must be called before Refresh, which reads the current explorer tree through this
        /// object.
        /// </summary>
        public void SetExplorerTreeExtendedInformation(IExplorerTreeExtendedInformation extendedInfo)
        {
            _extendedInfo = extendedInfo;
        }

        #endregion

        #region Mouse Events

        public override void MouseDown(MouseEventArgs args, DataElement de)
        {
            base.MouseDown(args, de);

            if (args.Button == MouseButtons.Right)
            {
                // Right-click on any element of this data source shows the single data source
                // menu.
                base.ShowContextMenu(_menus["DataSourceMenu"] as LORNEVEXMenu, de);
            }
        }

        public override bool DoubleClick(EventArgs args, DataElement de)
        {
            // Double-click opens the Configure flow before the base handling runs, and returns the
            // base result.
            Configure(this, args);
            return base.DoubleClick(args, de);
        }
        #endregion

    }
}
