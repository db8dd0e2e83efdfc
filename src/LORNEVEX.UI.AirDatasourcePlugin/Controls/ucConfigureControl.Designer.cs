namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    partial class ucConfigureControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpUsers = new System.Windows.Forms.TabPage();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlManageGrid = new System.Windows.Forms.Panel();
            this.lblLicenseWarning = new System.Windows.Forms.Label();
            this.pnlConfiguredUsersButtons = new System.Windows.Forms.Panel();
            this.lblDomainValue = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.lblConfiguredUsers = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.gpbAddUser = new System.Windows.Forms.GroupBox();
            this.lbxPending = new System.Windows.Forms.ListBox();
            this.lblPendingUsers = new System.Windows.Forms.Label();
            this.pnlOTP = new System.Windows.Forms.Panel();
            this.pnlOTPPadding = new System.Windows.Forms.Panel();
            this.txtOTP = new System.Windows.Forms.TextBox();
            this.lblOTP = new System.Windows.Forms.Label();
            this.btnValidateOTP = new System.Windows.Forms.Button();
            this.btnResend = new System.Windows.Forms.Button();
            this.btnDeleteInvite = new System.Windows.Forms.Button();
            this.pnlUserDetails = new System.Windows.Forms.Panel();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.btnInvite = new System.Windows.Forms.Button();
            this.txtUserPhoneNumber = new System.Windows.Forms.TextBox();
            this.lblUserPhoneNumber = new System.Windows.Forms.Label();
            this.txtUserEmail = new System.Windows.Forms.TextBox();
            this.lblUserEmail = new System.Windows.Forms.Label();
            this.pnlUserDetailsSelection = new System.Windows.Forms.Panel();
            this.radUserPhoneNumber = new System.Windows.Forms.RadioButton();
            this.radUserEmail = new System.Windows.Forms.RadioButton();
            this.radUserID = new System.Windows.Forms.RadioButton();
            this.lblLoading = new System.Windows.Forms.Label();
            this.tpAlarms = new System.Windows.Forms.TabPage();
            this.pnlAlarms = new System.Windows.Forms.Panel();
            this.pnlAlarmsMinPriority = new System.Windows.Forms.Panel();
            this.lblMinPriority = new System.Windows.Forms.Label();
            this.nudPriority = new System.Windows.Forms.NumericUpDown();
            this.pnlDsAgent = new System.Windows.Forms.Panel();
            this.pnlAlarmAgent = new System.Windows.Forms.Panel();
            this.lblAgent = new System.Windows.Forms.Label();
            this.pnlAdroit = new System.Windows.Forms.Panel();
            this.cbxAdroit = new System.Windows.Forms.ComboBox();
            this.lblAdroitDatasource = new System.Windows.Forms.Label();
            this.lblAlarmListDescr = new System.Windows.Forms.Label();
            this.lblAlarms = new System.Windows.Forms.Label();
            this.pnlUsers = new System.Windows.Forms.Panel();
            this.pnlGeneralGrid = new System.Windows.Forms.Panel();
            this.lblAlarmsConfiguredUsers = new System.Windows.Forms.Label();
            this.tpText = new System.Windows.Forms.TabPage();
            this.rtbTextMessage = new System.Windows.Forms.RichTextBox();
            this.pnlTextMessageButtons = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.lblTextMessage = new System.Windows.Forms.Label();
            this.pnlTxtGrid = new System.Windows.Forms.Panel();
            this.lblTextMessageConfiguredUsers = new System.Windows.Forms.Label();
            this.tpProcessData = new System.Windows.Forms.TabPage();
            this.gbMessages = new System.Windows.Forms.GroupBox();
            this.cardList1 = new LORNEVEX.UI.AirDatasourcePlugin.Controls.CardList();
            this.tpSettings = new System.Windows.Forms.TabPage();
            this.gpbPerfAnyWOrSMG = new System.Windows.Forms.GroupBox();
            this.chkPromptBrowserSelection = new System.Windows.Forms.CheckBox();
            this.txtPerfAnywUrlOrSMG = new System.Windows.Forms.TextBox();
            this.lblPerfAnyWURLOrSMG = new System.Windows.Forms.Label();
            this.gbProxy = new System.Windows.Forms.GroupBox();
            this.btnShowProxyPassword = new System.Windows.Forms.Button();
            this.chkProxyEnabled = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.pnlProjectName = new System.Windows.Forms.Panel();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tpUsers.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlManageGrid.SuspendLayout();
            this.pnlConfiguredUsersButtons.SuspendLayout();
            this.gpbAddUser.SuspendLayout();
            this.pnlOTP.SuspendLayout();
            this.pnlOTPPadding.SuspendLayout();
            this.pnlUserDetails.SuspendLayout();
            this.pnlUserDetailsSelection.SuspendLayout();
            this.tpAlarms.SuspendLayout();
            this.pnlAlarms.SuspendLayout();
            this.pnlAlarmsMinPriority.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPriority)).BeginInit();
            this.pnlDsAgent.SuspendLayout();
            this.pnlAlarmAgent.SuspendLayout();
            this.pnlAdroit.SuspendLayout();
            this.pnlUsers.SuspendLayout();
            this.tpText.SuspendLayout();
            this.pnlTextMessageButtons.SuspendLayout();
            this.tpProcessData.SuspendLayout();
            this.gbMessages.SuspendLayout();
            this.tpSettings.SuspendLayout();
            this.gpbPerfAnyWOrSMG.SuspendLayout();
            this.gbProxy.SuspendLayout();
            this.pnlProjectName.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpUsers);
            this.tabControl.Controls.Add(this.tpAlarms);
            this.tabControl.Controls.Add(this.tpText);
            this.tabControl.Controls.Add(this.tpProcessData);
            this.tabControl.Controls.Add(this.tpSettings);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 26);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(500, 602);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tpUsers
            // 
            this.tpUsers.Controls.Add(this.pnlMain);
            this.tpUsers.Controls.Add(this.lblLoading);
            this.tpUsers.Location = new System.Drawing.Point(4, 22);
            this.tpUsers.Name = "tpUsers";
            this.tpUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tpUsers.Size = new System.Drawing.Size(492, 576);
            this.tpUsers.TabIndex = 1;
            this.tpUsers.Text = "Manage Users";
            this.tpUsers.UseVisualStyleBackColor = true;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlManageGrid);
            this.pnlMain.Controls.Add(this.pnlConfiguredUsersButtons);
            this.pnlMain.Controls.Add(this.btnRefresh);
            this.pnlMain.Controls.Add(this.lblConfiguredUsers);
            this.pnlMain.Controls.Add(this.gpbAddUser);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(486, 570);
            this.pnlMain.TabIndex = 10;
            this.pnlMain.Visible = false;
            // 
            // pnlManageGrid
            // 
            this.pnlManageGrid.Controls.Add(this.lblLicenseWarning);
            this.pnlManageGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlManageGrid.Location = new System.Drawing.Point(0, 21);
            this.pnlManageGrid.Name = "pnlManageGrid";
            this.pnlManageGrid.Size = new System.Drawing.Size(486, 248);
            this.pnlManageGrid.TabIndex = 9;
            // 
            // lblLicenseWarning
            // 
            this.lblLicenseWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblLicenseWarning.ForeColor = System.Drawing.Color.DarkRed;
            this.lblLicenseWarning.Location = new System.Drawing.Point(0, 217);
            this.lblLicenseWarning.Name = "lblLicenseWarning";
            this.lblLicenseWarning.Size = new System.Drawing.Size(486, 31);
            this.lblLicenseWarning.TabIndex = 8;
            this.lblLicenseWarning.Text = "You don\'t have enough licences for the users in gray. They won\'t receive any mess" +
    "ages even if they are active";
            this.lblLicenseWarning.Visible = false;
            // 
            // pnlConfiguredUsersButtons
            // 
            this.pnlConfiguredUsersButtons.Controls.Add(this.lblDomainValue);
            this.pnlConfiguredUsersButtons.Controls.Add(this.lblDomain);
            this.pnlConfiguredUsersButtons.Controls.Add(this.btnDeleteUser);
            this.pnlConfiguredUsersButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlConfiguredUsersButtons.Location = new System.Drawing.Point(0, 269);
            this.pnlConfiguredUsersButtons.Name = "pnlConfiguredUsersButtons";
            this.pnlConfiguredUsersButtons.Size = new System.Drawing.Size(486, 21);
            this.pnlConfiguredUsersButtons.TabIndex = 8;
            // 
            // lblDomainValue
            // 
            this.lblDomainValue.AutoSize = true;
            this.lblDomainValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDomainValue.Location = new System.Drawing.Point(46, 0);
            this.lblDomainValue.Name = "lblDomainValue";
            this.lblDomainValue.Size = new System.Drawing.Size(49, 13);
            this.lblDomainValue.TabIndex = 9;
            this.lblDomainValue.Text = "[Domain]";
            this.lblDomainValue.Visible = false;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDomain.Location = new System.Drawing.Point(0, 0);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(46, 13);
            this.lblDomain.TabIndex = 8;
            this.lblDomain.Text = "Domain:";
            this.lblDomain.Visible = false;
            // 
            // btnDeleteUser
            // 
            this.btnDeleteUser.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDeleteUser.Enabled = false;
            this.btnDeleteUser.Location = new System.Drawing.Point(398, 0);
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.Size = new System.Drawing.Size(88, 21);
            this.btnDeleteUser.TabIndex = 7;
            this.btnDeleteUser.Text = "Delete User";
            this.btnDeleteUser.UseVisualStyleBackColor = true;
            this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // lblConfiguredUsers
            // 
            this.lblConfiguredUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblConfiguredUsers.Location = new System.Drawing.Point(0, 0);
            this.lblConfiguredUsers.Name = "lblConfiguredUsers";
            this.lblConfiguredUsers.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblConfiguredUsers.Size = new System.Drawing.Size(486, 21);
            this.lblConfiguredUsers.TabIndex = 1;
            this.lblConfiguredUsers.Text = "Configured Users:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(426, 0);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(60, 19);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // gpbAddUser
            // 
            this.gpbAddUser.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this.gpbAddUser.Controls.Add(this.lbxPending);
            this.gpbAddUser.Controls.Add(this.lblPendingUsers);
            this.gpbAddUser.Controls.Add(this.pnlOTP);
            this.gpbAddUser.Controls.Add(this.pnlUserDetails);
            this.gpbAddUser.Controls.Add(this.pnlUserDetailsSelection);
            this.gpbAddUser.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gpbAddUser.Location = new System.Drawing.Point(0, 290);
            this.gpbAddUser.Name = "gpbAddUser";
            this.gpbAddUser.Size = new System.Drawing.Size(486, 280);
            this.gpbAddUser.TabIndex = 0;
            this.gpbAddUser.TabStop = false;
            this.gpbAddUser.Text = "Add User";
            // 
            // lbxPending
            // 
            this.lbxPending.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxPending.FormattingEnabled = true;
            this.lbxPending.Location = new System.Drawing.Point(3, 80);
            this.lbxPending.Name = "lbxPending";
            this.lbxPending.Size = new System.Drawing.Size(480, 174);
            this.lbxPending.TabIndex = 0;
            this.lbxPending.SelectedIndexChanged += new System.EventHandler(this.lbxPending_SelectedIndexChanged);
            // 
            // lblPendingUsers
            // 
            this.lblPendingUsers.AutoSize = true;
            this.lblPendingUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPendingUsers.Location = new System.Drawing.Point(3, 61);
            this.lblPendingUsers.Name = "lblPendingUsers";
            this.lblPendingUsers.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblPendingUsers.Size = new System.Drawing.Size(76, 19);
            this.lblPendingUsers.TabIndex = 11;
            this.lblPendingUsers.Text = "Pending Users";
            // 
            // pnlOTP
            // 
            this.pnlOTP.Controls.Add(this.pnlOTPPadding);
            this.pnlOTP.Controls.Add(this.lblOTP);
            this.pnlOTP.Controls.Add(this.btnValidateOTP);
            this.pnlOTP.Controls.Add(this.btnResend);
            this.pnlOTP.Controls.Add(this.btnDeleteInvite);
            this.pnlOTP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOTP.Location = new System.Drawing.Point(3, 254);
            this.pnlOTP.Name = "pnlOTP";
            this.pnlOTP.Size = new System.Drawing.Size(480, 23);
            this.pnlOTP.TabIndex = 10;
            // 
            // pnlOTPPadding
            // 
            this.pnlOTPPadding.Controls.Add(this.txtOTP);
            this.pnlOTPPadding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOTPPadding.Location = new System.Drawing.Point(32, 0);
            this.pnlOTPPadding.Name = "pnlOTPPadding";
            this.pnlOTPPadding.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.pnlOTPPadding.Size = new System.Drawing.Size(189, 23);
            this.pnlOTPPadding.TabIndex = 9;
            // 
            // txtOTP
            // 
            this.txtOTP.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtOTP.Location = new System.Drawing.Point(0, 1);
            this.txtOTP.Name = "txtOTP";
            this.txtOTP.Size = new System.Drawing.Size(189, 20);
            this.txtOTP.TabIndex = 7;
            this.txtOTP.TextChanged += new System.EventHandler(this.txtOTP_TextChanged);
            // 
            // lblOTP
            // 
            this.lblOTP.AutoSize = true;
            this.lblOTP.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblOTP.Location = new System.Drawing.Point(0, 0);
            this.lblOTP.Name = "lblOTP";
            this.lblOTP.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.lblOTP.Size = new System.Drawing.Size(32, 17);
            this.lblOTP.TabIndex = 9;
            this.lblOTP.Text = "OTP:";
            // 
            // btnValidateOTP
            // 
            this.btnValidateOTP.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnValidateOTP.Enabled = false;
            this.btnValidateOTP.Location = new System.Drawing.Point(221, 0);
            this.btnValidateOTP.Name = "btnValidateOTP";
            this.btnValidateOTP.Size = new System.Drawing.Size(85, 23);
            this.btnValidateOTP.TabIndex = 0;
            this.btnValidateOTP.Text = "Validate OTP";
            this.btnValidateOTP.UseVisualStyleBackColor = true;
            this.btnValidateOTP.Click += new System.EventHandler(this.btnValidateOTP_Click);
            // 
            // btnResend
            // 
            this.btnResend.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnResend.Enabled = false;
            this.btnResend.Location = new System.Drawing.Point(306, 0);
            this.btnResend.Name = "btnResend";
            this.btnResend.Size = new System.Drawing.Size(89, 23);
            this.btnResend.TabIndex = 13;
            this.btnResend.Text = "Resend Invite";
            this.btnResend.UseVisualStyleBackColor = true;
            this.btnResend.Click += new System.EventHandler(this.btnResend_Click);
            // 
            // btnDeleteInvite
            // 
            this.btnDeleteInvite.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDeleteInvite.Enabled = false;
            this.btnDeleteInvite.Location = new System.Drawing.Point(395, 0);
            this.btnDeleteInvite.Name = "btnDeleteInvite";
            this.btnDeleteInvite.Size = new System.Drawing.Size(85, 23);
            this.btnDeleteInvite.TabIndex = 14;
            this.btnDeleteInvite.Text = "Delete Invite";
            this.btnDeleteInvite.UseVisualStyleBackColor = true;
            this.btnDeleteInvite.Click += new System.EventHandler(this.btnDeleteInvite_Click);
            // 
            // pnlUserDetails
            // 
            this.pnlUserDetails.Controls.Add(this.txtUserID);
            this.pnlUserDetails.Controls.Add(this.lblUserID);
            this.pnlUserDetails.Controls.Add(this.btnInvite);
            this.pnlUserDetails.Controls.Add(this.txtUserPhoneNumber);
            this.pnlUserDetails.Controls.Add(this.lblUserPhoneNumber);
            this.pnlUserDetails.Controls.Add(this.txtUserEmail);
            this.pnlUserDetails.Controls.Add(this.lblUserEmail);
            this.pnlUserDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUserDetails.Location = new System.Drawing.Point(3, 38);
            this.pnlUserDetails.Name = "pnlUserDetails";
            this.pnlUserDetails.Size = new System.Drawing.Size(480, 23);
            this.pnlUserDetails.TabIndex = 12;
            // 
            // txtUserID
            // 
            this.txtUserID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtUserID.Location = new System.Drawing.Point(162, 0);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(233, 20);
            this.txtUserID.TabIndex = 4;
            this.txtUserID.TextChanged += new System.EventHandler(this.txtUserID_TextChanged);
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblUserID.Location = new System.Drawing.Point(116, 0);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblUserID.Size = new System.Drawing.Size(46, 16);
            this.lblUserID.TabIndex = 5;
            this.lblUserID.Text = "User ID:";
            // 
            // btnInvite
            // 
            this.btnInvite.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnInvite.Enabled = false;
            this.btnInvite.Location = new System.Drawing.Point(395, 0);
            this.btnInvite.Name = "btnInvite";
            this.btnInvite.Size = new System.Drawing.Size(85, 23);
            this.btnInvite.TabIndex = 6;
            this.btnInvite.Text = "Invite";
            this.btnInvite.UseVisualStyleBackColor = true;
            this.btnInvite.Click += new System.EventHandler(this.btnInvite_Click);
            // 
            // txtUserPhoneNumber
            // 
            this.txtUserPhoneNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtUserPhoneNumber.Location = new System.Drawing.Point(116, 0);
            this.txtUserPhoneNumber.Name = "txtUserPhoneNumber";
            this.txtUserPhoneNumber.Size = new System.Drawing.Size(364, 20);
            this.txtUserPhoneNumber.TabIndex = 12;
            this.txtUserPhoneNumber.TextChanged += new System.EventHandler(this.txtUserPhoneNumber_TextChanged);
            // 
            // lblUserPhoneNumber
            // 
            this.lblUserPhoneNumber.AutoSize = true;
            this.lblUserPhoneNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblUserPhoneNumber.Location = new System.Drawing.Point(35, 0);
            this.lblUserPhoneNumber.Name = "lblUserPhoneNumber";
            this.lblUserPhoneNumber.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblUserPhoneNumber.Size = new System.Drawing.Size(81, 16);
            this.lblUserPhoneNumber.TabIndex = 11;
            this.lblUserPhoneNumber.Text = "Phone Number:";
            this.lblUserPhoneNumber.Visible = false;
            // 
            // txtUserEmail
            // 
            this.txtUserEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtUserEmail.Location = new System.Drawing.Point(35, 0);
            this.txtUserEmail.Name = "txtUserEmail";
            this.txtUserEmail.Size = new System.Drawing.Size(445, 20);
            this.txtUserEmail.TabIndex = 5;
            this.txtUserEmail.TextChanged += new System.EventHandler(this.txtUserEmail_TextChanged);
            // 
            // lblUserEmail
            // 
            this.lblUserEmail.AutoSize = true;
            this.lblUserEmail.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblUserEmail.Location = new System.Drawing.Point(0, 0);
            this.lblUserEmail.Name = "lblUserEmail";
            this.lblUserEmail.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblUserEmail.Size = new System.Drawing.Size(35, 16);
            this.lblUserEmail.TabIndex = 10;
            this.lblUserEmail.Text = "Email:";
            this.lblUserEmail.Visible = false;
            // 
            // pnlUserDetailsSelection
            // 
            this.pnlUserDetailsSelection.Controls.Add(this.radUserPhoneNumber);
            this.pnlUserDetailsSelection.Controls.Add(this.radUserEmail);
            this.pnlUserDetailsSelection.Controls.Add(this.radUserID);
            this.pnlUserDetailsSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUserDetailsSelection.Location = new System.Drawing.Point(3, 16);
            this.pnlUserDetailsSelection.Name = "pnlUserDetailsSelection";
            this.pnlUserDetailsSelection.Size = new System.Drawing.Size(480, 22);
            this.pnlUserDetailsSelection.TabIndex = 13;
            // 
            // radUserPhoneNumber
            // 
            this.radUserPhoneNumber.AutoSize = true;
            this.radUserPhoneNumber.Location = new System.Drawing.Point(157, 3);
            this.radUserPhoneNumber.Name = "radUserPhoneNumber";
            this.radUserPhoneNumber.Size = new System.Drawing.Size(96, 17);
            this.radUserPhoneNumber.TabIndex = 2;
            this.radUserPhoneNumber.Text = "Phone Number";
            this.radUserPhoneNumber.UseVisualStyleBackColor = true;
            this.radUserPhoneNumber.CheckedChanged += new System.EventHandler(this.radUserPhoneNumber_CheckedChanged);
            // 
            // radUserEmail
            // 
            this.radUserEmail.AutoSize = true;
            this.radUserEmail.Location = new System.Drawing.Point(88, 3);
            this.radUserEmail.Name = "radUserEmail";
            this.radUserEmail.Size = new System.Drawing.Size(50, 17);
            this.radUserEmail.TabIndex = 1;
            this.radUserEmail.Text = "Email";
            this.radUserEmail.UseVisualStyleBackColor = true;
            this.radUserEmail.CheckedChanged += new System.EventHandler(this.radUserEmail_CheckedChanged);
            // 
            // radUserID
            // 
            this.radUserID.AutoSize = true;
            this.radUserID.Checked = true;
            this.radUserID.Location = new System.Drawing.Point(9, 3);
            this.radUserID.Name = "radUserID";
            this.radUserID.Size = new System.Drawing.Size(61, 17);
            this.radUserID.TabIndex = 0;
            this.radUserID.TabStop = true;
            this.radUserID.Text = "User ID";
            this.radUserID.UseVisualStyleBackColor = true;
            this.radUserID.CheckedChanged += new System.EventHandler(this.radUserID_CheckedChanged);
            // 
            // lblLoading
            // 
            this.lblLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoading.Location = new System.Drawing.Point(3, 3);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(486, 570);
            this.lblLoading.TabIndex = 11;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tpAlarms
            // 
            this.tpAlarms.Controls.Add(this.pnlAlarms);
            this.tpAlarms.Controls.Add(this.pnlUsers);
            this.tpAlarms.Location = new System.Drawing.Point(4, 22);
            this.tpAlarms.Name = "tpAlarms";
            this.tpAlarms.Padding = new System.Windows.Forms.Padding(3);
            this.tpAlarms.Size = new System.Drawing.Size(492, 576);
            this.tpAlarms.TabIndex = 0;
            this.tpAlarms.Text = "Alarms";
            this.tpAlarms.UseVisualStyleBackColor = true;
            // 
            // pnlAlarms
            // 
            this.pnlAlarms.Controls.Add(this.pnlAlarmsMinPriority);
            this.pnlAlarms.Controls.Add(this.pnlDsAgent);
            this.pnlAlarms.Controls.Add(this.lblAlarmListDescr);
            this.pnlAlarms.Controls.Add(this.lblAlarms);
            this.pnlAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAlarms.Location = new System.Drawing.Point(158, 3);
            this.pnlAlarms.Name = "pnlAlarms";
            this.pnlAlarms.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pnlAlarms.Size = new System.Drawing.Size(331, 570);
            this.pnlAlarms.TabIndex = 5;
            // 
            // pnlAlarmsMinPriority
            // 
            this.pnlAlarmsMinPriority.Controls.Add(this.lblMinPriority);
            this.pnlAlarmsMinPriority.Controls.Add(this.nudPriority);
            this.pnlAlarmsMinPriority.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAlarmsMinPriority.Location = new System.Drawing.Point(3, 114);
            this.pnlAlarmsMinPriority.Name = "pnlAlarmsMinPriority";
            this.pnlAlarmsMinPriority.Size = new System.Drawing.Size(328, 21);
            this.pnlAlarmsMinPriority.TabIndex = 5;
            // 
            // lblMinPriority
            // 
            this.lblMinPriority.AutoSize = true;
            this.lblMinPriority.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMinPriority.Location = new System.Drawing.Point(0, 0);
            this.lblMinPriority.Name = "lblMinPriority";
            this.lblMinPriority.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblMinPriority.Size = new System.Drawing.Size(84, 19);
            this.lblMinPriority.TabIndex = 5;
            this.lblMinPriority.Text = "Minimum priority:";
            // 
            // nudPriority
            // 
            this.nudPriority.Dock = System.Windows.Forms.DockStyle.Right;
            this.nudPriority.Location = new System.Drawing.Point(227, 0);
            this.nudPriority.Name = "nudPriority";
            this.nudPriority.Size = new System.Drawing.Size(101, 20);
            this.nudPriority.TabIndex = 4;
            this.nudPriority.ValueChanged += new System.EventHandler(this.nudPriority_ValueChanged);
            // 
            // pnlDsAgent
            // 
            this.pnlDsAgent.Controls.Add(this.pnlAlarmAgent);
            this.pnlDsAgent.Controls.Add(this.pnlAdroit);
            this.pnlDsAgent.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDsAgent.Location = new System.Drawing.Point(3, 68);
            this.pnlDsAgent.Name = "pnlDsAgent";
            this.pnlDsAgent.Size = new System.Drawing.Size(328, 46);
            this.pnlDsAgent.TabIndex = 14;
            // 
            // pnlAlarmAgent
            // 
            this.pnlAlarmAgent.Controls.Add(this.lblAgent);
            this.pnlAlarmAgent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAlarmAgent.Location = new System.Drawing.Point(115, 0);
            this.pnlAlarmAgent.Name = "pnlAlarmAgent";
            this.pnlAlarmAgent.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pnlAlarmAgent.Size = new System.Drawing.Size(213, 46);
            this.pnlAlarmAgent.TabIndex = 13;
            // 
            // lblAgent
            // 
            this.lblAgent.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAgent.Location = new System.Drawing.Point(5, 0);
            this.lblAgent.Name = "lblAgent";
            this.lblAgent.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblAgent.Size = new System.Drawing.Size(208, 21);
            this.lblAgent.TabIndex = 12;
            this.lblAgent.Text = "Agent:";
            // 
            // pnlAdroit
            // 
            this.pnlAdroit.Controls.Add(this.cbxAdroit);
            this.pnlAdroit.Controls.Add(this.lblAdroitDatasource);
            this.pnlAdroit.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlAdroit.Location = new System.Drawing.Point(0, 0);
            this.pnlAdroit.Name = "pnlAdroit";
            this.pnlAdroit.Size = new System.Drawing.Size(115, 46);
            this.pnlAdroit.TabIndex = 9;
            // 
            // cbxAdroit
            // 
            this.cbxAdroit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxAdroit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAdroit.FormattingEnabled = true;
            this.cbxAdroit.Location = new System.Drawing.Point(0, 21);
            this.cbxAdroit.Name = "cbxAdroit";
            this.cbxAdroit.Size = new System.Drawing.Size(115, 21);
            this.cbxAdroit.TabIndex = 7;
            this.cbxAdroit.SelectedIndexChanged += new System.EventHandler(this.cbxAdroit_SelectedIndexChanged);
            // 
            // lblAdroitDatasource
            // 
            this.lblAdroitDatasource.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAdroitDatasource.Location = new System.Drawing.Point(0, 0);
            this.lblAdroitDatasource.Name = "lblAdroitDatasource";
            this.lblAdroitDatasource.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblAdroitDatasource.Size = new System.Drawing.Size(115, 21);
            this.lblAdroitDatasource.TabIndex = 8;
            this.lblAdroitDatasource.Text = "Adroit Datasource:";
            // 
            // lblAlarmListDescr
            // 
            this.lblAlarmListDescr.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAlarmListDescr.Location = new System.Drawing.Point(3, 21);
            this.lblAlarmListDescr.Name = "lblAlarmListDescr";
            this.lblAlarmListDescr.Size = new System.Drawing.Size(328, 47);
            this.lblAlarmListDescr.TabIndex = 12;
            this.lblAlarmListDescr.Text = "Select the appropriate Alarm Agent or alarm list for the selected user. You can a" +
    "lso specify the minimum priority of alarms to be raised";
            // 
            // lblAlarms
            // 
            this.lblAlarms.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAlarms.Location = new System.Drawing.Point(3, 0);
            this.lblAlarms.Name = "lblAlarms";
            this.lblAlarms.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblAlarms.Size = new System.Drawing.Size(328, 21);
            this.lblAlarms.TabIndex = 3;
            this.lblAlarms.Text = "Alarms:";
            // 
            // pnlUsers
            // 
            this.pnlUsers.Controls.Add(this.pnlGeneralGrid);
            this.pnlUsers.Controls.Add(this.lblAlarmsConfiguredUsers);
            this.pnlUsers.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlUsers.Location = new System.Drawing.Point(3, 3);
            this.pnlUsers.Name = "pnlUsers";
            this.pnlUsers.Size = new System.Drawing.Size(155, 570);
            this.pnlUsers.TabIndex = 4;
            // 
            // pnlGeneralGrid
            // 
            this.pnlGeneralGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGeneralGrid.Location = new System.Drawing.Point(0, 21);
            this.pnlGeneralGrid.Name = "pnlGeneralGrid";
            this.pnlGeneralGrid.Size = new System.Drawing.Size(155, 549);
            this.pnlGeneralGrid.TabIndex = 11;
            // 
            // lblAlarmsConfiguredUsers
            // 
            this.lblAlarmsConfiguredUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAlarmsConfiguredUsers.Location = new System.Drawing.Point(0, 0);
            this.lblAlarmsConfiguredUsers.Name = "lblAlarmsConfiguredUsers";
            this.lblAlarmsConfiguredUsers.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblAlarmsConfiguredUsers.Size = new System.Drawing.Size(155, 21);
            this.lblAlarmsConfiguredUsers.TabIndex = 3;
            this.lblAlarmsConfiguredUsers.Text = "Configured Users:";
            // 
            // tpText
            // 
            this.tpText.Controls.Add(this.rtbTextMessage);
            this.tpText.Controls.Add(this.pnlTextMessageButtons);
            this.tpText.Controls.Add(this.lblTextMessage);
            this.tpText.Controls.Add(this.pnlTxtGrid);
            this.tpText.Controls.Add(this.lblTextMessageConfiguredUsers);
            this.tpText.Location = new System.Drawing.Point(4, 22);
            this.tpText.Name = "tpText";
            this.tpText.Padding = new System.Windows.Forms.Padding(3);
            this.tpText.Size = new System.Drawing.Size(492, 576);
            this.tpText.TabIndex = 2;
            this.tpText.Text = "Text Message";
            this.tpText.UseVisualStyleBackColor = true;
            // 
            // rtbTextMessage
            // 
            this.rtbTextMessage.AcceptsTab = true;
            this.rtbTextMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbTextMessage.Location = new System.Drawing.Point(3, 183);
            this.rtbTextMessage.MaxLength = 1000;
            this.rtbTextMessage.Name = "rtbTextMessage";
            this.rtbTextMessage.Size = new System.Drawing.Size(486, 367);
            this.rtbTextMessage.TabIndex = 2;
            this.rtbTextMessage.Text = "";
            this.rtbTextMessage.TextChanged += new System.EventHandler(this.rtbTextMessage_TextChanged);
            // 
            // pnlTextMessageButtons
            // 
            this.pnlTextMessageButtons.Controls.Add(this.btnClear);
            this.pnlTextMessageButtons.Controls.Add(this.btnSend);
            this.pnlTextMessageButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTextMessageButtons.Location = new System.Drawing.Point(3, 550);
            this.pnlTextMessageButtons.Name = "pnlTextMessageButtons";
            this.pnlTextMessageButtons.Size = new System.Drawing.Size(486, 23);
            this.pnlTextMessageButtons.TabIndex = 5;
            // 
            // btnClear
            // 
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClear.Location = new System.Drawing.Point(336, 0);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSend
            // 
            this.btnSend.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSend.Location = new System.Drawing.Point(411, 0);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblTextMessage
            // 
            this.lblTextMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTextMessage.Location = new System.Drawing.Point(3, 158);
            this.lblTextMessage.Name = "lblTextMessage";
            this.lblTextMessage.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblTextMessage.Size = new System.Drawing.Size(486, 25);
            this.lblTextMessage.TabIndex = 3;
            this.lblTextMessage.Text = "Message:";
            // 
            // pnlTxtGrid
            // 
            this.pnlTxtGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTxtGrid.Location = new System.Drawing.Point(3, 24);
            this.pnlTxtGrid.Name = "pnlTxtGrid";
            this.pnlTxtGrid.Size = new System.Drawing.Size(486, 134);
            this.pnlTxtGrid.TabIndex = 6;
            // 
            // lblTextMessageConfiguredUsers
            // 
            this.lblTextMessageConfiguredUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTextMessageConfiguredUsers.Location = new System.Drawing.Point(3, 3);
            this.lblTextMessageConfiguredUsers.Name = "lblTextMessageConfiguredUsers";
            this.lblTextMessageConfiguredUsers.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lblTextMessageConfiguredUsers.Size = new System.Drawing.Size(486, 21);
            this.lblTextMessageConfiguredUsers.TabIndex = 1;
            this.lblTextMessageConfiguredUsers.Text = "Configured Users:";
            // 
            // tpProcessData
            // 
            this.tpProcessData.Controls.Add(this.gbMessages);
            this.tpProcessData.Location = new System.Drawing.Point(4, 22);
            this.tpProcessData.Name = "tpProcessData";
            this.tpProcessData.Size = new System.Drawing.Size(492, 576);
            this.tpProcessData.TabIndex = 3;
            this.tpProcessData.Text = "Process Data";
            this.tpProcessData.UseVisualStyleBackColor = true;
            // 
            // gbMessages
            // 
            this.gbMessages.Controls.Add(this.cardList1);
            this.gbMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMessages.Location = new System.Drawing.Point(0, 0);
            this.gbMessages.Name = "gbMessages";
            this.gbMessages.Size = new System.Drawing.Size(492, 576);
            this.gbMessages.TabIndex = 1;
            this.gbMessages.TabStop = false;
            this.gbMessages.Text = "Messages";
            // 
            // cardList1
            // 
            this.cardList1.AutoScroll = true;
            this.cardList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardList1.Location = new System.Drawing.Point(3, 16);
            this.cardList1.Name = "cardList1";
            this.cardList1.Size = new System.Drawing.Size(486, 557);
            this.cardList1.TabIndex = 0;
            // 
            // tpSettings
            // 
            this.tpSettings.Controls.Add(this.gpbPerfAnyWOrSMG);
            this.tpSettings.Controls.Add(this.gbProxy);
            this.tpSettings.Location = new System.Drawing.Point(4, 22);
            this.tpSettings.Name = "tpSettings";
            this.tpSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpSettings.Size = new System.Drawing.Size(492, 576);
            this.tpSettings.TabIndex = 4;
            this.tpSettings.Text = "Settings";
            this.tpSettings.UseVisualStyleBackColor = true;
            // 
            // gpbPerfAnyWOrSMG
            // 
            this.gpbPerfAnyWOrSMG.Controls.Add(this.chkPromptBrowserSelection);
            this.gpbPerfAnyWOrSMG.Controls.Add(this.txtPerfAnywUrlOrSMG);
            this.gpbPerfAnyWOrSMG.Controls.Add(this.lblPerfAnyWURLOrSMG);
            this.gpbPerfAnyWOrSMG.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpbPerfAnyWOrSMG.Location = new System.Drawing.Point(3, 85);
            this.gpbPerfAnyWOrSMG.Name = "gpbPerfAnyWOrSMG";
            this.gpbPerfAnyWOrSMG.Size = new System.Drawing.Size(486, 75);
            this.gpbPerfAnyWOrSMG.TabIndex = 1;
            this.gpbPerfAnyWOrSMG.TabStop = false;
            this.gpbPerfAnyWOrSMG.Text = "Web Browser Settings";
            // 
            // chkPromptBrowserSelection
            // 
            this.chkPromptBrowserSelection.AutoSize = true;
            this.chkPromptBrowserSelection.Checked = true;
            this.chkPromptBrowserSelection.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPromptBrowserSelection.Location = new System.Drawing.Point(44, 45);
            this.chkPromptBrowserSelection.Name = "chkPromptBrowserSelection";
            this.chkPromptBrowserSelection.Size = new System.Drawing.Size(147, 17);
            this.chkPromptBrowserSelection.TabIndex = 2;
            this.chkPromptBrowserSelection.Text = "Prompt Browser Selection";
            this.chkPromptBrowserSelection.UseVisualStyleBackColor = true;
            // 
            // txtPerfAnywUrlOrSMG
            // 
            this.txtPerfAnywUrlOrSMG.Location = new System.Drawing.Point(44, 19);
            this.txtPerfAnywUrlOrSMG.Name = "txtPerfAnywUrlOrSMG";
            this.txtPerfAnywUrlOrSMG.Size = new System.Drawing.Size(385, 20);
            this.txtPerfAnywUrlOrSMG.TabIndex = 1;
            // 
            // lblPerfAnyWURLOrSMG
            // 
            this.lblPerfAnyWURLOrSMG.AutoSize = true;
            this.lblPerfAnyWURLOrSMG.Location = new System.Drawing.Point(6, 22);
            this.lblPerfAnyWURLOrSMG.Name = "lblPerfAnyWURLOrSMG";
            this.lblPerfAnyWURLOrSMG.Size = new System.Drawing.Size(32, 13);
            this.lblPerfAnyWURLOrSMG.TabIndex = 0;
            this.lblPerfAnyWURLOrSMG.Text = "URL:";
            // 
            // gbProxy
            // 
            this.gbProxy.Controls.Add(this.btnShowProxyPassword);
            this.gbProxy.Controls.Add(this.chkProxyEnabled);
            this.gbProxy.Controls.Add(this.lblPassword);
            this.gbProxy.Controls.Add(this.txtPassword);
            this.gbProxy.Controls.Add(this.lblUsername);
            this.gbProxy.Controls.Add(this.txtUserName);
            this.gbProxy.Controls.Add(this.lblAddress);
            this.gbProxy.Controls.Add(this.txtAddress);
            this.gbProxy.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbProxy.Location = new System.Drawing.Point(3, 3);
            this.gbProxy.Name = "gbProxy";
            this.gbProxy.Size = new System.Drawing.Size(486, 82);
            this.gbProxy.TabIndex = 0;
            this.gbProxy.TabStop = false;
            this.gbProxy.Text = "Proxy Settings";
            // 
            // btnShowProxyPassword
            // 
            this.btnShowProxyPassword.BackgroundImage = global::LORNEVEX.UI.AirDatasourcePlugin.Properties.Resources.baseline_visibility_black_48dp;
            this.btnShowProxyPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnShowProxyPassword.Enabled = false;
            this.btnShowProxyPassword.Location = new System.Drawing.Point(405, 43);
            this.btnShowProxyPassword.Name = "btnShowProxyPassword";
            this.btnShowProxyPassword.Size = new System.Drawing.Size(24, 23);
            this.btnShowProxyPassword.TabIndex = 24;
            this.btnShowProxyPassword.TabStop = false;
            this.btnShowProxyPassword.UseVisualStyleBackColor = true;
            this.btnShowProxyPassword.Click += new System.EventHandler(this.btnShowProxyPassword_Click);
            // 
            // chkProxyEnabled
            // 
            this.chkProxyEnabled.AutoSize = true;
            this.chkProxyEnabled.Location = new System.Drawing.Point(9, 22);
            this.chkProxyEnabled.Name = "chkProxyEnabled";
            this.chkProxyEnabled.Size = new System.Drawing.Size(88, 17);
            this.chkProxyEnabled.TabIndex = 1;
            this.chkProxyEnabled.Text = "Enable Proxy";
            this.chkProxyEnabled.UseVisualStyleBackColor = true;
            this.chkProxyEnabled.CheckedChanged += new System.EventHandler(this.chkProxyEnabled_CheckedChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(202, 48);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(268, 45);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(132, 20);
            this.txtPassword.TabIndex = 5;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(202, 22);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(58, 13);
            this.lblUsername.TabIndex = 4;
            this.lblUsername.Text = "Username:";
            // 
            // txtUserName
            // 
            this.txtUserName.Enabled = false;
            this.txtUserName.Location = new System.Drawing.Point(268, 19);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(132, 20);
            this.txtUserName.TabIndex = 3;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(6, 48);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(48, 13);
            this.lblAddress.TabIndex = 2;
            this.lblAddress.Text = "Address:";
            // 
            // txtAddress
            // 
            this.txtAddress.Enabled = false;
            this.txtAddress.Location = new System.Drawing.Point(60, 45);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(132, 20);
            this.txtAddress.TabIndex = 1;
            // 
            // pnlProjectName
            // 
            this.pnlProjectName.BackColor = System.Drawing.Color.White;
            this.pnlProjectName.Controls.Add(this.lblProjectName);
            this.pnlProjectName.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProjectName.Location = new System.Drawing.Point(0, 0);
            this.pnlProjectName.Name = "pnlProjectName";
            this.pnlProjectName.Size = new System.Drawing.Size(500, 26);
            this.pnlProjectName.TabIndex = 11;
            // 
            // lblProjectName
            // 
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProjectName.Location = new System.Drawing.Point(0, 0);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(116, 20);
            this.lblProjectName.TabIndex = 0;
            this.lblProjectName.Text = "Project Name";
            // 
            // ucConfigureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pnlProjectName);
            this.Name = "ucConfigureControl";
            this.Size = new System.Drawing.Size(500, 628);
            this.tabControl.ResumeLayout(false);
            this.tpUsers.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlManageGrid.ResumeLayout(false);
            this.pnlConfiguredUsersButtons.ResumeLayout(false);
            this.pnlConfiguredUsersButtons.PerformLayout();
            this.gpbAddUser.ResumeLayout(false);
            this.gpbAddUser.PerformLayout();
            this.pnlOTP.ResumeLayout(false);
            this.pnlOTP.PerformLayout();
            this.pnlOTPPadding.ResumeLayout(false);
            this.pnlOTPPadding.PerformLayout();
            this.pnlUserDetails.ResumeLayout(false);
            this.pnlUserDetails.PerformLayout();
            this.pnlUserDetailsSelection.ResumeLayout(false);
            this.pnlUserDetailsSelection.PerformLayout();
            this.tpAlarms.ResumeLayout(false);
            this.pnlAlarms.ResumeLayout(false);
            this.pnlAlarmsMinPriority.ResumeLayout(false);
            this.pnlAlarmsMinPriority.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPriority)).EndInit();
            this.pnlDsAgent.ResumeLayout(false);
            this.pnlAlarmAgent.ResumeLayout(false);
            this.pnlAdroit.ResumeLayout(false);
            this.pnlUsers.ResumeLayout(false);
            this.tpText.ResumeLayout(false);
            this.pnlTextMessageButtons.ResumeLayout(false);
            this.tpProcessData.ResumeLayout(false);
            this.gbMessages.ResumeLayout(false);
            this.tpSettings.ResumeLayout(false);
            this.gpbPerfAnyWOrSMG.ResumeLayout(false);
            this.gpbPerfAnyWOrSMG.PerformLayout();
            this.gbProxy.ResumeLayout(false);
            this.gbProxy.PerformLayout();
            this.pnlProjectName.ResumeLayout(false);
            this.pnlProjectName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpAlarms;
        private System.Windows.Forms.TabPage tpUsers;
        private System.Windows.Forms.Panel pnlConfiguredUsersButtons;
        private System.Windows.Forms.Button btnDeleteUser;
        private System.Windows.Forms.GroupBox gpbAddUser;
        private System.Windows.Forms.ListBox lbxPending;
        private System.Windows.Forms.Label lblPendingUsers;
        private System.Windows.Forms.Panel pnlOTP;
        private System.Windows.Forms.TextBox txtOTP;
        private System.Windows.Forms.Label lblOTP;
        private System.Windows.Forms.Button btnValidateOTP;
        private System.Windows.Forms.Panel pnlUserDetails;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.Button btnInvite;
        private System.Windows.Forms.Label lblConfiguredUsers;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TabPage tpText;
        private System.Windows.Forms.RichTextBox rtbTextMessage;
        private System.Windows.Forms.Panel pnlTextMessageButtons;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblTextMessage;
        private System.Windows.Forms.Label lblTextMessageConfiguredUsers;
        private System.Windows.Forms.Panel pnlAlarms;
        private System.Windows.Forms.Label lblAlarms;
        private System.Windows.Forms.Panel pnlAlarmsMinPriority;
        private System.Windows.Forms.Label lblMinPriority;
        private System.Windows.Forms.NumericUpDown nudPriority;
        private System.Windows.Forms.Panel pnlAdroit;
        private System.Windows.Forms.Label lblAdroitDatasource;
        private System.Windows.Forms.ComboBox cbxAdroit;
        private System.Windows.Forms.Panel pnlUsers;
        private System.Windows.Forms.Label lblAlarmsConfiguredUsers;
        private System.Windows.Forms.Panel pnlManageGrid;
        private System.Windows.Forms.Panel pnlGeneralGrid;
        private System.Windows.Forms.Panel pnlTxtGrid;
        private System.Windows.Forms.Panel pnlProjectName;
        private System.Windows.Forms.Label lblProjectName;
        private System.Windows.Forms.TabPage tpProcessData;
        private System.Windows.Forms.GroupBox gbMessages;
        private LORNEVEX.UI.AirDatasourcePlugin.Controls.CardList cardList1;
        private System.Windows.Forms.Label lblLicenseWarning;
        private System.Windows.Forms.Label lblAlarmListDescr;
        private System.Windows.Forms.Panel pnlDsAgent;
        private System.Windows.Forms.Panel pnlAlarmAgent;
        private System.Windows.Forms.Label lblAgent;
        private System.Windows.Forms.Button btnResend;
        private System.Windows.Forms.Panel pnlOTPPadding;
        private System.Windows.Forms.Label lblDomainValue;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TabPage tpSettings;
        private System.Windows.Forms.GroupBox gbProxy;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.CheckBox chkProxyEnabled;
        private System.Windows.Forms.GroupBox gpbPerfAnyWOrSMG;
        private System.Windows.Forms.TextBox txtPerfAnywUrlOrSMG;
        private System.Windows.Forms.Label lblPerfAnyWURLOrSMG;
        private System.Windows.Forms.TextBox txtUserEmail;
        private System.Windows.Forms.Label lblUserEmail;
        private System.Windows.Forms.Label lblUserPhoneNumber;
        private System.Windows.Forms.TextBox txtUserPhoneNumber;
        private System.Windows.Forms.Panel pnlUserDetailsSelection;
        private System.Windows.Forms.RadioButton radUserPhoneNumber;
        private System.Windows.Forms.RadioButton radUserEmail;
        private System.Windows.Forms.RadioButton radUserID;
        private System.Windows.Forms.Button btnDeleteInvite;
        private System.Windows.Forms.Button btnShowProxyPassword;
        private System.Windows.Forms.CheckBox chkPromptBrowserSelection;
    }
}
