/*
 * Builds the Air data source's configuration control and fills it from the server. Most values
 * come through Call, which runs a named special function of this data source and unwraps its
 * result; the data source list comes from the connection. The runtime-created grid and lookup are
 * placed into designer panels first. Then the stored alarm sources, users, process-data cards,
 * proxy and browser settings and pending users are loaded, and copies of the alarm sources are
 * kept so that edits can be told apart from what was loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.Communication;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.XML;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public partial class ucConfigureControl
    {
        public ucConfigureControl(SyncConnection connection, string server, string datasource, Hashtable pendingUsers)
        {
            _connection = connection;
            _server = server;
            _datasourceName = datasource;
            // A null table becomes an empty one, so the pending list loop needs no null check.
            _pendingUsers = pendingUsers ?? new Hashtable();

            // Runs first because the controls created below are added to panels the designer
            // creates.
            InitializeComponent();

            // The users grid: the Activated column shows a De-activate button for an active user
            // and an Activate button for an inactive one.
            _availableUsersGrid = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill };
            _availableUsersGridView = new GridView(_availableUsersGrid);
            btnActivate = new RepositoryItemButtonEdit { Caption = "Activate" };
            btnDeActivate = new RepositoryItemButtonEdit { Caption = "De-activate" };
            btnActivate.ButtonClick += (s, e) => SetFocusedUserActivated(true);
            btnDeActivate.ButtonClick += (s, e) => SetFocusedUserActivated(false);
            _availableUsersGridView.CustomRowCellEdit += (s, e) =>
            {
                if (e.Column.FieldName == "Activated")
                    e.RepositoryItem = (bool)_availableUsersGridView.GetRowCellValue(e.RowHandle, "Activated") ? btnDeActivate : btnActivate;
            };
            _availableUsersGridView.Columns["Value"].Caption = "Name";
            _availableUsersGridView.Columns["IsDomainUser"].Caption = "Domain User";
            _availableUsersGridView.Click += _availableUsersGridView_Click;
            _availableUsersGridView.RowCellStyle += _availableUsersGridView_RowCellStyle;
            _availableUsersGridView.FocusedRowChanged += _availableUsersGridView_FocusedRowChanged;

            // The alarm agent or list lookup of the Alarms tab.
            cmbAlarmLists = new DevExpress.XtraEditors.GridLookUpEdit { Dock = DockStyle.Fill };
            cmbAlarmLists.Properties.DisplayMember = "Name";
            // Both members are Name, so EditValue holds the chosen list or agent name itself.
            cmbAlarmLists.Properties.ValueMember = "Name";
            pnlAlarmAgent.Controls.Add(cmbAlarmLists);
            // Brought to the front so it is docked last, and its Fill takes only the space the
            // panel's other docked controls leave.
            cmbAlarmLists.BringToFront();
            cmbAlarmLists.EditValueChanged += cmbAlarmLists_EditValueChanged;

            txtAddress.TextChanged += proxyDetailsChanged;
            txtUserName.TextChanged += proxyDetailsChanged;
            txtPassword.TextChanged += proxyDetailsChanged;

            _licenseInfo = GetLicenseInfo();
            // A missing or non-string result reads as empty, which hides both domain labels.
            _domainName = Call("GetDomainName").ReturnObject as string ?? "";
            lblDomainValue.Text = _domainName;
            lblDomain.Visible = lblDomainValue.Visible = _domainName != "";
            lblProjectName.Text = Call("GetProjectName").ReturnObject as string;

            _userAlarmConfigs = new Hashtable();
            DataTable alarms = new DataTable();
            alarms.ReadXml(new StringReader((string)Call("GetAlarmConfig").ReturnObject));
            foreach (DataRow row in alarms.Rows)
            {
                // Keyed by user, so when a user appears in more than one row the last row wins;
                // priority must parse as an integer.
                _userAlarmConfigs[row["user"].ToString()] = new UserAlarmConfig { DatasourceName = row["ds"].ToString(), Agent = row["agent"].ToString(), Priority = int.Parse(row["priority"].ToString()) };
            }

            // The server's data sources for the Alarms tab; selecting one loads its agents and lists.
            foreach (KeyValuePair<string, bool> ds in (Dictionary<string, bool>)_connection.GetDataSourceList(_server).ReturnObject)
            {
                if (ds.Key != _datasourceName && ds.Key != "System")
                    cbxAdroit.Items.Add(new DataSourceItem(ds.Value, ds.Key));
            }
            // With no other data source the box stays empty and nothing is selected.
            if (cbxAdroit.Items.Count > 0)
                cbxAdroit.SelectedIndex = 0;

            cardList1.SetConnection(_connection, _server, _datasourceName);
            // Called directly because no tab change has yet happened to run it for the first tab
            // shown.
            tabControl_SelectedIndexChanged(this, EventArgs.Empty);
            PopulateUsers();
            // Runs after PopulateUsers so it sees the loaded users, and before the snapshot so
            // that the copies reflect its result.
            UserHouseKeeping(_userAlarmConfigs, _users);
            _originalUserAlarmConfigs = new Hashtable();
            foreach (string key in _userAlarmConfigs.Keys)
            {
                // Clone gives separate objects, so edits to the live entries leave these copies
                // untouched; UserAlarmConfig.Equals compares by value.
                _originalUserAlarmConfigs[key] = (_userAlarmConfigs[key] as UserAlarmConfig).Clone();
            }

            foreach (string xml in (List<string>)Call("GetProcessDataConfig").ReturnObject)
            {
                ProcessDataConfig config = ProcessDataConfig.XMLDeserialize(XElement.Parse(xml));
                cardList1.AddCard(new ProcessDataMessageCard { MessageText = config.Text, Trigger = config.Trigger, Subs = config.Substitutions, Users = config.Users });
            }

            Hashtable settings = (Hashtable)Call("GetSettings").ReturnObject;
            txtAddress.Text = settings["proxyAddress"].ToString();
            txtUserName.Text = settings["proxyUserName"].ToString();
            txtPassword.Text = settings["proxyPassword"].ToString();
            chkProxyEnabled.Checked = !(bool)settings["proxyEnabled"];
            // Setting the opposite value first guarantees that the second assignment changes the
            // state, so CheckedChanged fires with the loaded value. For example, if the stored
            // value is false and the box is already unchecked, one assignment alone would raise
            // nothing.
            chkProxyEnabled.Checked = (bool)settings["proxyEnabled"];

            MethodReturnInfo browser = Call("GetPerfAnywConfig");
            if (browser.Success)
            {
                Hashtable config = (Hashtable)browser.ReturnObject;
                txtPerfAnywUrlOrSMG.Text = config["url"].ToString();
                // A stored config without promptBrowser leaves the prompt checked; when the call
                // fails, both fields keep their designer values.
                chkPromptBrowserSelection.Checked = !config.ContainsKey("promptBrowser") || (bool)config["promptBrowser"];
            }

            foreach (object user in _pendingUsers.Keys)
            {
                lbxPending.Items.Add(user);
            }
            // proxyDetailsChanged was attached to the proxy text boxes before they were filled, so
            // the flag is cleared once loading is done.
            _proxyDetailsChanged = false;
        }

        /// <summary>Calls a special function of this data source and returns its own result.</summary>
        private MethodReturnInfo Call(string name)
        {
            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = name;
            MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, function);
            // Outer success only means the call went through; the inner result, with its own
            // Success, is then returned, and otherwise the outer one is returned with its error.
            return info.Success ? (MethodReturnInfo)info.ReturnObject : info;
        }

        /// <summary>Activation is sent as the inactive list on Finish.</summary>
        private void SetFocusedUserActivated(bool activated)
        {
            string key = _availableUsersGridView.GetFocusedRowCellValue("Key") as string;
            AirUser user = _users.FirstOrDefault(u => u.Key == key);
            if (user != null)
            {
                user.Activated = activated;
                // RefreshData redraws the grid so CustomRowCellEdit picks the other button for the
                // row.
                _availableUsersGridView.RefreshData();
            }
        }
    }
}
