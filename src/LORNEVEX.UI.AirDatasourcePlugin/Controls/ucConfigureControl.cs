/*
 * Configures a cloud messaging datasource by sending named functions over a SyncConnection: each
 * server operation builds a FunctionXMLDOM with positional parameters and passes it to
 * CallSpecialFunction for _datasourceName. One DevExpress grid of users is moved between the
 * Manage Users, Alarms and Text Message tabs on each tab change, and its focused or selected rows
 * choose the user that deletion, alarm editing and messaging act on. An invite stores a locally
 * generated OTP in _pendingUsers, and typing that OTP back calls AddUser and then reloads the user
 * list. Per-user alarm choices are kept in _userAlarmConfigs and compared with
 * _originalUserAlarmConfigs when ApplyChanges pushes alarms, process-data cards, proxy and browser
 * settings, and the list of inactive users.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.DataElements.Engine;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.XML;
using Newtonsoft.Json;
using LORNEVEX.Shared.Communication;
using LORNEVEX.UI.Runtime;
using LORNEVEX.UI.Runtime.Controls;
using System.Net.Http;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using LORNEVEX.Shared.Air;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public partial class ucConfigureControl : UserControl
    {
        /// <summary>
        /// All server traffic goes through this connection: CallSpecialFunction for named
        /// datasource functions and ReadDataElements for the alarm member lists.
        /// </summary>
        private SyncConnection _connection;
        private string _server;
        private string _datasourceName;
        /// <summary>
        /// Its Count is treated as the number of licensed grid rows. Rows at index Count or higher
        /// are shaded gray and cannot be texted, and the warning label shows when there are more
        /// users than Count.
        /// </summary>
        private LicenseInfo _licenseInfo;
        List<AirUser> _users;
        /// <summary>
        /// Maps a user key string to a UserAlarmConfig. A user with no entry is shown with the
        /// agent "(none)" and priority 0.
        /// </summary>
        Hashtable _userAlarmConfigs;
        /// <summary>
        /// Baseline that ApplyAlarmChanges compares against to decide whether the alarm table needs
        /// to be sent at all.
        /// </summary>
        Hashtable _originalUserAlarmConfigs;
        /// <summary>
        /// Maps an AirUser to its OTP string. Lookups loop and compare Key, so a second invite to
        /// the same user overwrites the OTP instead of adding a second entry.
        /// </summary>
        Hashtable _pendingUsers;
        /// <summary>
        /// A single grid instance that is re-parented into whichever tab is active rather than
        /// duplicated per tab.
        /// </summary>
        private DevExpress.XtraGrid.GridControl _availableUsersGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView _availableUsersGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnActivate;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnDeActivate;
        /// <summary>
        /// Lookup bound to agentInfos. Its EditValue is an agent name, and "(none)" means the
        /// focused user has no alarm config.
        /// </summary>
        private DevExpress.XtraEditors.GridLookUpEdit cmbAlarmLists;
        private string _domainName;
        private bool _proxyDetailsChanged;

        /// <summary>
        /// Returns the same Hashtable instance, so callers see and change the live pending-invite
        /// map.
        /// </summary>
        public Hashtable PendingUsers { get { return _pendingUsers; } }
        /// <summary>
        /// Option list for cmbAlarmLists, rebuilt on each datasource change with "(none)" as its
        /// first entry.
        /// </summary>
        List<AgentInfo> agentInfos = new List<AgentInfo>();

        /// <summary>
        /// Only the Manage Users tab (index 0) uses the selection to gate Delete User.
        /// </summary>
        private void _availableUsersGridView_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == 0)
            {
                btnDeleteUser.Enabled = _availableUsersGridView.GetSelectedRows().Length != 0;
            }
        }

        private void proxyDetailsChanged(object sender, EventArgs e)
        {
            _proxyDetailsChanged = true;
        }

        /// <summary>
        /// Drops alarm configs whose key matches no user returned by the cloud. If the user list is
        /// empty, nothing is touched; without that guard every stored config would be removed. Keys
        /// are collected first because removing from a Hashtable while enumerating its Keys throws.
        /// </summary>
        private void UserHouseKeeping(Hashtable userAlarmConfigs, List<AirUser> users)
        {
            if (users.Count > 0)
            {
                List<string> removableUsers = new List<string>();
                foreach (string key in userAlarmConfigs.Keys)
                {
                    if (users.Where(u => u.Key == key).Count() == 0)
                    {
                        removableUsers.Add(key);
                    }
                }
                if (removableUsers.Count > 0)
                {
                    // The removed keys are joined with newlines, so keys "a" and "b" show as two
                    // lines.
                    ObjectManager.GetInstance().ShowInformation("User Housekeeping", "The following users no longer exist on the cloud and will be removed from the local configuration: " + string.Join("\n", removableUsers));
                    foreach (string user in removableUsers)
                    {
                        userAlarmConfigs.Remove(user);
                    }
                }
            }
        }

        /// <summary>
        /// The result is wrapped twice: the connection's MethodReturnInfo holds the datasource's
        /// MethodReturnInfo, whose ReturnObject text is parsed by LicenseInfo. Neither Success flag
        /// is checked here.
        /// </summary>
        private LicenseInfo GetLicenseInfo()
        {
            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "GetLicenseInfo";
            MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
            return new LicenseInfo(((info.ReturnObject as MethodReturnInfo).ReturnObject).ToString());
        }



        /// <summary>
        /// Shades rows by position against the licence count. With Count 3, rows 0–2 are white and
        /// row 3 onward light gray. The selected row is skipped so its highlight is kept.
        /// </summary>
        private void _availableUsersGridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.RowHandle != _availableUsersGridView.GetSelectedRows()[0])
            {
                if (e.RowHandle < _licenseInfo.Count)
                {
                    e.Appearance.BackColor = Color.White;
                }
                else
                {
                    e.Appearance.BackColor = Color.LightGray;
                }
            }
        }


        /// <summary>
        /// Tab indexes follow the order the pages were added: 0 Manage Users, 1 Alarms, 2 Text
        /// Message. Every branch refreshes the alarm controls for the focused user.
        /// </summary>
        private void _availableUsersGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if(tabControl.SelectedIndex == 1)
            {
                UpdateSelectedUser();
            }
            else if (tabControl.SelectedIndex == 0)
            {
                UpdateSelectedUser();
                btnDeleteUser.Enabled = _availableUsersGridView.GetSelectedRows().Length != 0;
            }
            else if(tabControl.SelectedIndex == 2)
            {
                UpdateSelectedUser();
                // Send is allowed only when the first selected row is licensed. For example, with
                // Count 2, selecting row 2 disables it.
                int[] selectedRowIndexes = _availableUsersGridView.GetSelectedRows();
                btnSend.Enabled = selectedRowIndexes.Length != 0 && selectedRowIndexes[0] < _licenseInfo.Count;
            }
        }

        /// <summary>
        /// Deletes the focused row's Key after a Yes confirmation and reloads the list on success.
        /// </summary>
        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("This will permanently remove the user. Are you sure you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                FunctionXMLDOM func = new FunctionXMLDOM();
                func.Name = "DeleteUser";
                func.AddParam("userID", Type.GetType("System.String").ToString());
                func.SetParamValue(0, _availableUsersGridView.GetFocusedRowCellValue("Key").ToString());

                MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
                // Unwrap pattern: if the outer call succeeded, the inner datasource result
                // replaces it, so the failure check and message apply to whichever level failed.
                if (info.Success) info = info.ReturnObject as MethodReturnInfo;
                if (!info.Success)
                {
                    ObjectManager.GetInstance().ShowInformation("Delete User Error", "Error Deleting User:" + info.ReturnInformation);
                }
                else
                {
                    PopulateUsers();
                }
            }
        }

        /// <summary>
        /// The OTP is generated before the call and sent with the invite. Only the identifier for
        /// the checked radio is passed; the other two stay null.
        /// </summary>
        private void btnInvite_Click(object sender, EventArgs e)
        {
            MethodReturnInfo info = null;
            string otp = GenerateNewOTP();
            if (radUserID.Checked)
            {
                // Trim(' ') strips spaces only, not tabs or other whitespace.
                info = SendInviteToUser(otp, txtUserID.Text.Trim(' '));
            }
            else if (radUserEmail.Checked)
            {
                info = SendInviteToUser(otp, null, txtUserEmail.Text.Trim(' '));
            }
            else if(radUserPhoneNumber.Checked)
            {
                info = SendInviteToUser(otp, null, null, txtUserPhoneNumber.Text.Trim(' '));
            }

            if ((info != null) && (info.Success))
            {
                // A null inner ReturnObject is treated as an unknown user, not as a transport
                // failure.
                if ((info.ReturnObject as MethodReturnInfo).ReturnObject != null)
                {
                    UserInfo user = JsonConvert.DeserializeObject<UserInfo>(((info.ReturnObject as MethodReturnInfo).ReturnObject).ToString());
                    // The display name is first name, a space, then surname. The email is optional
                    // and becomes "" when absent.
                    string userName = user.fields.firstname.stringValue + " " + user.fields.surname.stringValue;
                    string email = (user.fields.email != null) ? user.fields.email.stringValue : "";
                    AirUser newUser = new AirUser(user.fields.uid.stringValue, userName, email);
                    // Matching by Key lets a re-invite replace the stored OTP on the existing
                    // AirUser object.
                    bool found = false;
                    foreach (AirUser usr in _pendingUsers.Keys)
                    {
                        if (usr.Key == newUser.Key)
                        {
                            _pendingUsers[usr] = otp;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        _pendingUsers[newUser] = otp;
                    }
                    if (!lbxPending.Items.Contains(newUser))
                    {
                        lbxPending.Items.Add(newUser);
                    }
                    txtUserID.Text = "";

                }
                else
                {
                    ObjectManager.GetInstance().ShowInformation("Unknown User Error", "Could not find this user ID. Are you sure the ID has been entered correctly?");
                }
            }
        }

        /// <summary>
        /// Removes the invite only from local state; no server function is called.
        /// </summary>
        private void btnDeleteInvite_Click(object sender, EventArgs e)
        {
            if (_pendingUsers.Contains(lbxPending.SelectedItem))
            {
                _pendingUsers.Remove(lbxPending.SelectedItem);
                lbxPending.Items.Remove(lbxPending.SelectedItem);
            }
        }

        /// <summary>
        /// The four parameters must be set in the same order they are added, because SetParamValue
        /// addresses them by position 0–3. Identifiers that are not supplied are sent as null.
        /// </summary>
        private MethodReturnInfo SendInviteToUser(string otp, string userID = null, string email=null, string phoneNumber = null)
        {
            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "InviteUser";
            func.AddParam("otp", Type.GetType("System.String").ToString());
            func.SetParamValue(0, otp);
            func.AddParam("userID", Type.GetType("System.String").ToString());
            func.SetParamValue(1, userID);
            func.AddParam("email", Type.GetType("System.String").ToString());
            func.SetParamValue(2, email);
            func.AddParam("phoneNumber", Type.GetType("System.String").ToString());
            func.SetParamValue(3, phoneNumber);

            return _connection.CallSpecialFunction(_datasourceName, func);
        }

        /// <summary>
        /// Builds a five-digit code from four random bytes read as a uint: value % 89999 lies in
        /// 0..89998, and adding 10000 gives 10000..99998. For example, 100000 % 89999 = 10001,
        /// giving "20001". The five-character length matches the check that enables Validate OTP.
        /// </summary>
        private string GenerateNewOTP()
        {
            byte[] bytes = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return (10000 + (int)(BitConverter.ToUInt32(bytes, 0) % 89999)).ToString();
        }


        /// <summary>
        /// Each of the three identifier boxes enables Invite from its own text whenever that box
        /// changes.
        /// </summary>
        private void txtUserID_TextChanged(object sender, EventArgs e)
        {
            this.btnInvite.Enabled = txtUserID.Text != "";
        }

        private void txtUserEmail_TextChanged(object sender, EventArgs e)
        {
            this.btnInvite.Enabled = txtUserEmail.Text != "";
        }

        private void txtUserPhoneNumber_TextChanged(object sender, EventArgs e)
        {
            this.btnInvite.Enabled = txtUserPhoneNumber.Text != "";
        }

        /// <summary>
        /// Looks up the stored OTP for the selected user by Key. If no entry matches, otp stays "",
        /// which the five-character gate on the button keeps from matching.
        /// </summary>
        private void btnValidateOTP_Click(object sender, EventArgs e)
        {
            string otp = "";
            AirUser user = lbxPending.SelectedItem as AirUser;
            foreach (AirUser usr in _pendingUsers.Keys)
            {
                if (usr.Key == user.Key)
                {
                    otp = _pendingUsers[usr].ToString();
                    break;
                }
            }
            if (this.txtOTP.Text == otp)
            {
                // AddUser receives the key, display value and email of the pending user. On
                // failure the invite stays in the pending list.
                FunctionXMLDOM func = new FunctionXMLDOM();
                func.Name = "AddUser";
                func.AddParam("userID", Type.GetType("System.String").ToString());
                func.SetParamValue(0, user.Key);
                func.AddParam("fullName", Type.GetType("System.String").ToString());
                func.SetParamValue(1, user.Value);
                func.AddParam("email", Type.GetType("System.String").ToString());
                func.SetParamValue(2, user.Email);
                MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
                if (info.Success)
                {
                    _pendingUsers.Remove(lbxPending.SelectedItem);
                    lbxPending.Items.Remove(lbxPending.SelectedItem);
                    txtOTP.Text = "";
                    PopulateUsers();
                }

            }
            else
            {
                ObjectManager.GetInstance().ShowInformation("Validate OTP Error", "Incorrect OTP");
            }
        }

        /// <summary>
        /// Validate needs both a selected pending user and exactly five characters, the length
        /// GenerateNewOTP always produces.
        /// </summary>
        private void txtOTP_TextChanged(object sender, EventArgs e)
        {
            btnValidateOTP.Enabled = lbxPending.SelectedItem != null && txtOTP.Text.Length == 5;
        }

        /// <summary>
        /// Adding the grid to another panel's Controls moves it out of its previous parent, so only
        /// the active tab shows it. Multi-select is turned off on every switch. Tabs 3 and 4 leave
        /// the grid where it was.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._availableUsersGridView.OptionsSelection.MultiSelect = false;
            if (tabControl.SelectedIndex == 1)
            {
                this._availableUsersGridView.Columns["Key"].Visible = false;
                this._availableUsersGridView.Columns["Licensed"].Visible = false;
                this._availableUsersGridView.Columns["IsDomainUser"].Visible = false;
                this._availableUsersGridView.Columns["Enabled"].Visible = false;
                this._availableUsersGridView.Columns["Activated"].Visible = false;
                this._availableUsersGridView.Columns["Email"].Visible = false;
                pnlGeneralGrid.Controls.Add(this._availableUsersGrid);
            }
            else if (tabControl.SelectedIndex == 0)
            {
                this._availableUsersGridView.Columns["Key"].Visible = false;
                this._availableUsersGridView.Columns["Licensed"].Visible = false;
                this._availableUsersGridView.Columns["Enabled"].Visible = false;
                // The domain column shows only when a domain name is set.
                this._availableUsersGridView.Columns["IsDomainUser"].Visible = (_domainName != "");
                this._availableUsersGridView.Columns["Activated"].Visible = true;
                this._availableUsersGridView.Columns["Email"].Visible = true;

                pnlManageGrid.Controls.Add(this._availableUsersGrid);
                // WinForms docks controls in reverse z-order. Bringing the Fill grid to the front
                // makes it dock last, so it fills the space left above the bottom-docked licence
                // warning.
                this._availableUsersGrid.BringToFront();
            }
            else if (tabControl.SelectedIndex == 2)
            {
                this._availableUsersGridView.Columns["Key"].Visible = false;
                this._availableUsersGridView.Columns["Licensed"].Visible = false;
                this._availableUsersGridView.Columns["Enabled"].Visible = false;
                this._availableUsersGridView.Columns["Activated"].Visible = false;
                this._availableUsersGridView.Columns["IsDomainUser"].Visible = false;
                this._availableUsersGridView.Columns["Email"].Visible = false;
                this._availableUsersGridView.OptionsSelection.MultiSelect = false;

                pnlTxtGrid.Controls.Add(this._availableUsersGrid);
            }
        }

        /// <summary>
        /// Shows the loading label, fetches users, binds the same list to both the grid and the
        /// process-data card list, then restores the panel. With Count 5 and 7 users, the licence
        /// warning becomes visible.
        /// </summary>
        private void PopulateUsers()
        {
            lblLoading.Visible = true;
            pnlMain.Visible = false;
            var t = GetProjectUsers();
            // Blocks until the fetch completes; the result is read only after Wait returns.
            t.Wait();
            _users = t.Result;            
            _availableUsersGrid.DataSource = _users;
            cardList1.SetUsers(_users);
            lblLoading.Visible = false;
            pnlMain.Visible = true;
            lblLicenseWarning.Visible = (_licenseInfo.Count < _users.Count);
        }

        /// <summary>
        /// The body contains no await, so it runs on the caller's thread and returns an already
        /// completed task. If the call fails, the result is an empty list; only the outer Success
        /// is checked before the inner ReturnObject is deserialized.
        /// </summary>
        public async Task<List<AirUser>> GetProjectUsers()
        {
            List<AirUser> users = new List<AirUser>();

            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "GetProjectUsers";

            MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
            if (info.Success)
            {
                users = JsonConvert.DeserializeObject<List<AirUser>>(((info.ReturnObject as MethodReturnInfo).ReturnObject).ToString());
            }
            return users;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            PopulateUsers();
        }

        /// <summary>
        /// Clear is enabled only while there is text to clear.
        /// </summary>
        private void rtbTextMessage_TextChanged(object sender, EventArgs e)
        {
            btnClear.Enabled = rtbTextMessage.Text != "";
        }

        /// <summary>
        /// Disables input and shows a progress form during the call, and re-enables everything
        /// afterwards whatever the outcome. The parameters are the selected rows' keys, the message
        /// text and the current user as sender.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            this.btnSend.Enabled = false;
            this.btnClear.Enabled = false;
            this.rtbTextMessage.Enabled = false;
            ProgressForm pf = new ProgressForm();
            pf.StartPosition = FormStartPosition.CenterScreen;
            pf.Show();
            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "SendTextMessageToUsers";
            func.AddParam("userIDs", typeof(List<string>).ToString());
            func.AddParam("message", Type.GetType("System.String").ToString());
            func.AddParam("from", Type.GetType("System.String").ToString());

            List<string> selectedUsers = new List<string>();
            string userID = _availableUsersGridView.GetFocusedRowCellValue("Key").ToString();
            int[] indexes = _availableUsersGridView.GetSelectedRows();
            for (int i = 0; i < indexes.Length; i++)
            {
                selectedUsers.Add(_availableUsersGridView.GetRowCellValue(indexes[i], "Key").ToString());
            }
            func.SetParamValue(0, selectedUsers);
            func.SetParamValue(1, rtbTextMessage.Text);
            func.SetParamValue(2, ObjectManager.GetInstance().CurrentUser);

            MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
            // Same unwrap as delete: the inner result replaces the outer one only when the outer
            // call succeeded. The message box is cleared only on full success.
            if (info.Success) info = info.ReturnObject as MethodReturnInfo;
            if (!info.Success)
            {
                ObjectManager.GetInstance().ShowInformation("Send Text Message To Users Error", "Error sending message: " + info.ReturnInformation);
            }
            else
            {
                rtbTextMessage.Text = "";
            }
            pf.Close();
            pf.Dispose();
            this.btnSend.Enabled = true;
            this.btnClear.Enabled = true;
            this.rtbTextMessage.Enabled = true;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            rtbTextMessage.Text = "";
        }

        /// <summary>
        /// The selected item's Key names the datasource. Its Offline flag enables or disables the
        /// alarm lookup and priority before the member lists are read.
        /// </summary>
        private void cbxAdroit_SelectedIndexChanged(object sender, EventArgs e)
        {
            string id = ((cbxAdroit.SelectedItem as DataSourceItem).Key as string);
            if (!(cbxAdroit.SelectedItem as DataSourceItem).Offline)
            {
                this.cmbAlarmLists.Enabled = true;
                this.nudPriority.Enabled = true;
            }
            else
            {
                this.cmbAlarmLists.Enabled = false;
                this.nudPriority.Enabled = false;
            }
            // Reads two data elements, id + ".AlarmList.memberNames" and id +
            // ".Alarm.memberNames". The first column of each returned DataSet's first table
            // supplies the agent names.
            DataElementCollection collection = DataElementEngine.NewDataElementCollection();
            DataElement de = DataElementEngine.NewDataElement(id + ".AlarmList.memberNames");
            collection.Add(de);
            de = DataElementEngine.NewDataElement(id + ".Alarm.memberNames");
            collection.Add(de);
            MethodReturnInfo info = _connection.ReadDataElements(collection);
            agentInfos.Clear();
            // "(none)" is always the first option, even if the read fails.
            agentInfos.Add(new AgentInfo("(none)", "None"));
            if (info.Success)
            {
                DataTable dt = (((info.ReturnObject as DataElementCollection)[id + ".AlarmList.memberNames"].Value) as DataSet).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    agentInfos.Add(new AgentInfo(dr[0].ToString(), "AlarmList"));
                }
                dt = (((info.ReturnObject as DataElementCollection)[id + ".Alarm.memberNames"].Value) as DataSet).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    agentInfos.Add(new AgentInfo(dr[0].ToString(), "Alarm"));
                }
            }
            else
            {
                (cbxAdroit.SelectedItem as DataSourceItem).Offline = true;
            }

            // The handler is detached so rebinding the lookup cannot edit configs. It is then
            // reattached and called explicitly with "(none)", which removes the focused user's
            // config, so changing the datasource clears that user's alarm setting.
            cmbAlarmLists.EditValueChanged -= cmbAlarmLists_EditValueChanged;
            UpdateListControlsDatasource();

            cmbAlarmLists.EditValueChanged += new System.EventHandler(this.cmbAlarmLists_EditValueChanged);

            this.cmbAlarmLists.EditValue = "(none)";
            cmbAlarmLists_EditValueChanged(this, new EventArgs());
            // By this point the config was removed, so the priority handler this triggers finds no
            // entry and changes nothing.
            this.nudPriority.Value = 0;

        }

        /// <summary>
        /// Setting DataSource to null first forces a rebind of the same list instance after it was
        /// mutated. EndUpdate sits in finally so the update lock stays balanced even if binding
        /// throws; the exception is only written to debug output.
        /// </summary>
        private void UpdateListControlsDatasource()
        {
            this.cmbAlarmLists.Properties.BeginUpdate();
            try
            {
                this.cmbAlarmLists.Properties.DataSource = null;
                this.cmbAlarmLists.Properties.DataSource = agentInfos;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
            finally
            {
                this.cmbAlarmLists.Properties.EndUpdate();
            }
            this.cmbAlarmLists.Properties.View.Columns["Name"].BestFit();

        }

        /// <summary>
        /// Ignores a null EditValue. The agent is the text before the first space, so "Plant1
        /// Alarms" becomes "Plant1", while "(none)" is unchanged.
        /// </summary>
        private void cmbAlarmLists_EditValueChanged(object sender, EventArgs e)
        {
            if (this.cmbAlarmLists.EditValue == null)
                return;

            string alarmAgent = this.cmbAlarmLists.EditValue.ToString().Split(' ')[0];
            string userKey = string.Empty;
            if (this._availableUsersGridView.GetFocusedRowCellValue("Key") != null)
                userKey = this._availableUsersGridView.GetFocusedRowCellValue("Key") as string;
            // Three cases: an existing config plus "(none)" removes it; an existing config plus a
            // different agent updates the datasource and agent but keeps the priority; no config
            // plus a real agent creates one using the current priority.
            if (_userAlarmConfigs.ContainsKey(userKey))
            {
                UserAlarmConfig config = _userAlarmConfigs[userKey] as UserAlarmConfig;
                if (alarmAgent == "(none)")
                {
                    _userAlarmConfigs.Remove(userKey);
                }
                else
                {
                    if (config.Agent != alarmAgent)
                    {
                        config.DatasourceName = ((cbxAdroit.SelectedItem as DataSourceItem).Key as string);
                        config.Agent = alarmAgent;
                    }
                }
            }
            else
            {
                if (alarmAgent != "(none)")
                {
                    UserAlarmConfig config = new UserAlarmConfig()
                    {
                        Agent = alarmAgent,
                        DatasourceName = ((cbxAdroit.SelectedItem as DataSourceItem).Key as string),
                        Priority = (int)this.nudPriority.Value,
                    };
                    _userAlarmConfigs[userKey] = config;
                }
            }
        }

        /// <summary>
        /// Priority changes apply only to users who already have a config; users set to "(none)"
        /// keep no priority.
        /// </summary>
        private void nudPriority_ValueChanged(object sender, EventArgs e)
        {
            string userKey = this._availableUsersGridView.GetFocusedRowCellValue("Key").ToString();
            if (_userAlarmConfigs.ContainsKey(userKey))
            {
                (_userAlarmConfigs[userKey] as UserAlarmConfig).Priority = (int)this.nudPriority.Value;
            }
        }

        /// <summary>
        /// Copies the focused user's config into the three alarm controls with their handlers
        /// detached, so setting the controls does not write back into _userAlarmConfigs. The
        /// handlers are reattached at the end.
        /// </summary>
        private void UpdateSelectedUser()
        {
            if (_availableUsersGridView.GetFocusedRow() != null)
            {
                string userKey = _availableUsersGridView.GetFocusedRowCellValue("Key").ToString();
                string domain = (cbxAdroit.SelectedItem as DataSourceItem).Key;
                this.cbxAdroit.SelectedIndexChanged -= cbxAdroit_SelectedIndexChanged;
                this.cmbAlarmLists.EditValueChanged -= cmbAlarmLists_EditValueChanged;
                this.nudPriority.ValueChanged -= nudPriority_ValueChanged;
                if (_userAlarmConfigs.ContainsKey(userKey))
                {
                    UserAlarmConfig cfg = _userAlarmConfigs[userKey] as UserAlarmConfig;
                    this.cbxAdroit.SelectedItem = cfg.DatasourceName;
                    AgentInfo info = agentInfos.Where(p => p.Name == cfg.Agent).FirstOrDefault();
                    // An agent saved earlier but absent from the current lists is appended as
                    // "Undefined" so the lookup can still display it.
                    if ((cfg.Agent != "") && (info == null))
                    {
                        agentInfos.Add(new AgentInfo(cfg.Agent, "Undefined"));
                        UpdateListControlsDatasource();
                    }
                    this.cmbAlarmLists.EditValue = cfg.Agent;
                    if ((cbxAdroit.SelectedItem as DataSourceItem).Offline)
                    {
                        this.cmbAlarmLists.Enabled = false;
                        this.nudPriority.Enabled = false;
                    }
                    else
                    {
                        this.cmbAlarmLists.Enabled = true;
                        this.nudPriority.Enabled = true;
                    }
                    this.nudPriority.Value = cfg.Priority;
                }
                else
                {
                    // A user without a config shows "(none)" and priority 0.
                    this.cmbAlarmLists.EditValue = "(none)";
                    this.nudPriority.Value = 0;
                }
                this.cbxAdroit.SelectedIndexChanged += cbxAdroit_SelectedIndexChanged;
                this.cmbAlarmLists.EditValueChanged += cmbAlarmLists_EditValueChanged;
                this.nudPriority.ValueChanged += nudPriority_ValueChanged;
            }
        }

        /// <summary>
        /// Pushes alarm, process-data, proxy and browser settings in that order. It then sends the
        /// keys of every user whose Activated is false.
        /// </summary>
        public void ApplyChanges()
        {
            ApplyAlarmChanges();
            ApplyProcessDataChanges();
            ApplySettingsChanges();
            ApplyPerfAnywSettings();

            List<string> inactiveUsers = _users.Where(u => !u.Activated).Select(u => u.Key).ToList();

            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "SetInactiveUsers";
            func.AddParam("inactiveUsersList", typeof(List<string>).ToString());
            func.SetParamValue(0, inactiveUsers);

            _connection.CallSpecialFunction(_datasourceName, func);
        }

        /// <summary>
        /// Sends the full current config set, not only the changes, and only when something
        /// differs. The size check catches removals: originally {A} and now {} gives diffCount 1,
        /// and an empty table is sent. Originally {A,B} and now {A,C} has equal sizes, but C is
        /// new, so diffCount is 1.
        /// </summary>
        private void ApplyAlarmChanges()
        {
            DataTable dt = new DataTable("AlarmConfiguration");
            dt.Columns.Add("user");
            dt.Columns.Add("ds");
            dt.Columns.Add("agent");
            dt.Columns.Add("priority");
            int diffCount = 0;
            if (_userAlarmConfigs.Count != _originalUserAlarmConfigs.Count)
                ++diffCount;
            foreach (string key in _userAlarmConfigs.Keys)
            {
                UserAlarmConfig config = _userAlarmConfigs[key] as UserAlarmConfig;
                if (!_originalUserAlarmConfigs.ContainsKey(key))
                    ++diffCount;
                else
                {
                    UserAlarmConfig origConfig = _originalUserAlarmConfigs[key] as UserAlarmConfig;
                    if (!config.Equals(origConfig))
                        ++diffCount;
                }
                DataRow dr = dt.NewRow();
                dr["user"] = key;
                dr["ds"] = config.DatasourceName;
                dr["agent"] = config.Agent;
                dr["priority"] = config.Priority;
                dt.Rows.Add(dr);
            }
            if (diffCount > 0)
            {
                FunctionXMLDOM func = new FunctionXMLDOM();
                func.Name = "UpdateAlarmConfig";
                func.AddParam("alarmTableBlob", Type.GetType("System.String").ToString());
                System.IO.StringWriter strWriter = new System.IO.StringWriter();
                // The schema is written with the data so the receiver can rebuild the user, ds,
                // agent and priority columns from the string alone.
                dt.WriteXml(strWriter, System.Data.XmlWriteMode.WriteSchema);
                func.SetParamValue(0, strWriter.ToString());


                MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
                if (!info.Success)
                {
                    ObjectManager.GetInstance().ShowInformation("Update Alarm Config Error", "Error updating the alarm configuration: " + info.ReturnInformation);
                }
            }
        }

        /// <summary>
        /// Serializes each card's config to XML in card order and always sends the whole list.
        /// </summary>
        private void ApplyProcessDataChanges()
        {
            List<string> processDataConfigs = new List<string>();
            foreach (ProcessDataMessageCard card in cardList1.Cards)
            {
                ProcessDataConfig config = card.GetConfig();
                processDataConfigs.Add(config.XMLSerialize().ToString());
            }

            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "UpdateProcessDataConfig";
            func.AddParam("configs", typeof(List<string>).ToString());
            func.SetParamValue(0, processDataConfigs);


            _connection.CallSpecialFunction(_datasourceName, func);
        }

        /// <summary>
        /// Proxy settings go as a Hashtable. The password is encrypted with
        /// UserDetails.EncryptStringToBytes_Aes before sending; the other fields are sent as typed.
        /// </summary>
        private void ApplySettingsChanges()
        {
            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "Configure";
            func.AddParam("configurations", Type.GetType("System.Collections.Hashtable").ToString());
            Hashtable configs = new Hashtable();
            configs["proxyEnabled"] = chkProxyEnabled.Checked;
            configs["proxyAddress"] = txtAddress.Text;
            configs["proxyUserName"] = txtUserName.Text;
            configs["proxyPassword"] = UserDetails.EncryptStringToBytes_Aes(txtPassword.Text, "<proxy-password-key>");
            func.SetParamValue(0, configs);
            

            _connection.CallSpecialFunction(_datasourceName, func);
        }

        /// <summary>
        /// Sends the browser URL and the prompt-for-browser flag as a Hashtable.
        /// </summary>
        private void ApplyPerfAnywSettings()
        {
            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "UpdatePerfAnywConfig";
            func.AddParam("configurations", Type.GetType("System.Collections.Hashtable").ToString());
            Hashtable configs = new Hashtable();
            configs["url"] = txtPerfAnywUrlOrSMG.Text;
            configs["promptBrowser"] = chkPromptBrowserSelection.Checked;
            func.SetParamValue(0, configs);


            _connection.CallSpecialFunction(_datasourceName, func);
        }

        /// <summary>
        /// Resend and Delete Invite need only a selection; Validate also needs a five-character
        /// OTP.
        /// </summary>
        private void lbxPending_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnValidateOTP.Enabled = this.lbxPending.SelectedItem != null && this.txtOTP.Text.Length == 5;
            this.btnResend.Enabled = lbxPending.SelectedItem != null;
            this.btnDeleteInvite.Enabled = lbxPending.SelectedItem != null;
        }

        /// <summary>
        /// Sends the message box text with a fixed title and priority 2 to every selected row's
        /// key. Only the outer Success is checked here.
        /// </summary>
        private void btnPDMsg_Click(object sender, EventArgs e)
        {
            FunctionXMLDOM func = new FunctionXMLDOM();
            func.Name = "SendProcessDataMessageToUsers";
            func.AddParam("userIDs", typeof(List<string>).ToString());
            func.AddParam("message", Type.GetType("System.String").ToString());
            func.AddParam("title", Type.GetType("System.String").ToString());
            func.AddParam("priority", Type.GetType("System.Int32").ToString());

            List<string> selectedUsers = new List<string>();
            string userID = _availableUsersGridView.GetFocusedRowCellValue("Key").ToString();
            int[] indexes = _availableUsersGridView.GetSelectedRows();
            for (int i = 0; i < indexes.Length; i++)
            {
                selectedUsers.Add(_availableUsersGridView.GetRowCellValue(indexes[i], "Key").ToString());
            }
            func.SetParamValue(0, selectedUsers);
            func.SetParamValue(1, rtbTextMessage.Text);
            func.SetParamValue(2, "MyTitle");
            func.SetParamValue(3, 2);
            MethodReturnInfo info = _connection.CallSpecialFunction(_datasourceName, func);
            if (!info.Success)
            {
                ObjectManager.GetInstance().ShowInformation("Send Process Data Message To Users Error", "Error sending message: " + info.ReturnInformation);
            }
            else
            {
                rtbTextMessage.Text = "";
            }
        }

        /// <summary>
        /// Resends by user ID with the OTP already stored, so a code the user received earlier
        /// stays valid.
        /// </summary>
        private void btnResend_Click(object sender, EventArgs e)
        {
            string otp = _pendingUsers[lbxPending.SelectedItem].ToString();
            SendInviteToUser(otp, (lbxPending.SelectedItem as AirUser).Key);
            
        }

        /// <summary>
        /// One chained assignment enables or disables the address, user name, password and
        /// show-password controls together.
        /// </summary>
        private void chkProxyEnabled_CheckedChanged(object sender, EventArgs e)
        {
            txtAddress.Enabled = txtUserName.Enabled = txtPassword.Enabled = btnShowProxyPassword.Enabled = chkProxyEnabled.Checked;
            _proxyDetailsChanged = true;
        }

        /// <summary>
        /// All three radios run the same toggle. CheckedChanged fires on both the radio being
        /// unchecked and the one being checked, and running ToggleUserInfo twice gives the same
        /// result.
        /// </summary>
        private void radUserID_CheckedChanged(object sender, EventArgs e)
        {
            ToggleUserInfo();
        }

        private void radUserEmail_CheckedChanged(object sender, EventArgs e)
        {
            ToggleUserInfo();
        }

        private void radUserPhoneNumber_CheckedChanged(object sender, EventArgs e)
        {
            ToggleUserInfo();
        }

        /// <summary>
        /// Shows only the label and box that belong to the checked identifier radio.
        /// </summary>
        public void ToggleUserInfo()
        {
            lblUserID.Visible = radUserID.Checked;
            txtUserID.Visible = radUserID.Checked;
            lblUserEmail.Visible = radUserEmail.Checked;
            txtUserEmail.Visible = radUserEmail.Checked;
            lblUserPhoneNumber.Visible = radUserPhoneNumber.Checked;
            txtUserPhoneNumber.Visible = radUserPhoneNumber.Checked;
        }

        /// <summary>
        /// PasswordChar '\0' shows plain text. The box starts masked with '*', so the first click
        /// reveals the text and later clicks mask it with '•'; the icon is swapped each time.
        /// </summary>
        private void btnShowProxyPassword_Click(object sender, EventArgs e)
        {
            if (txtPassword.PasswordChar == '\0')
            {
                txtPassword.PasswordChar = '•';
                btnShowProxyPassword.BackgroundImage = Properties.Resources.baseline_visibility_black_48dp;
            }
            else
            {
                txtPassword.PasswordChar = '\0';
                btnShowProxyPassword.BackgroundImage = Properties.Resources.baseline_visibility_off_black_48dp;
            }
        }
    }
}
