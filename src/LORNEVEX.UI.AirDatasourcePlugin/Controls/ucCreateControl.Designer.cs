namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    partial class ucCreateControl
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
            this.components = new System.ComponentModel.Container();
            this.txtDatasourceName = new System.Windows.Forms.TextBox();
            this.lblDatsSourceName = new System.Windows.Forms.Label();
            this.lblAdminPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblAdminEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblNoAccountMessage = new System.Windows.Forms.Label();
            this.lnkRegister = new System.Windows.Forms.LinkLabel();
            this.btnLogin = new System.Windows.Forms.Button();
            this.pnlNewDataSourceSettings = new System.Windows.Forms.Panel();
            this.btnShowProxyPassword = new System.Windows.Forms.Button();
            this.btnShowAdminPassword = new System.Windows.Forms.Button();
            this.chkProxyEnabled = new System.Windows.Forms.CheckBox();
            this.lblProxyName = new System.Windows.Forms.Label();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.lblProxyUsername = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblDomainCrossRefTooltip = new System.Windows.Forms.Label();
            this.chkDomain = new System.Windows.Forms.CheckBox();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.llForgotPassword = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlNewDataSourceSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDatasourceName
            // 
            this.txtDatasourceName.Location = new System.Drawing.Point(112, 6);
            this.txtDatasourceName.Name = "txtDatasourceName";
            this.txtDatasourceName.ReadOnly = true;
            this.txtDatasourceName.Size = new System.Drawing.Size(240, 20);
            this.txtDatasourceName.TabIndex = 11;
            this.txtDatasourceName.Text = "Air";
            // 
            // lblDatsSourceName
            // 
            this.lblDatsSourceName.AutoSize = true;
            this.lblDatsSourceName.Location = new System.Drawing.Point(10, 9);
            this.lblDatsSourceName.Name = "lblDatsSourceName";
            this.lblDatsSourceName.Size = new System.Drawing.Size(96, 13);
            this.lblDatsSourceName.TabIndex = 11;
            this.lblDatsSourceName.Text = "Datasource Name:";
            // 
            // lblAdminPassword
            // 
            this.lblAdminPassword.AutoSize = true;
            this.lblAdminPassword.Location = new System.Drawing.Point(18, 110);
            this.lblAdminPassword.Name = "lblAdminPassword";
            this.lblAdminPassword.Size = new System.Drawing.Size(88, 13);
            this.lblAdminPassword.TabIndex = 3;
            this.lblAdminPassword.Text = "Admin Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(112, 110);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(210, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // lblAdminEmail
            // 
            this.lblAdminEmail.AutoSize = true;
            this.lblAdminEmail.Location = new System.Drawing.Point(39, 84);
            this.lblAdminEmail.Name = "lblAdminEmail";
            this.lblAdminEmail.Size = new System.Drawing.Size(67, 13);
            this.lblAdminEmail.TabIndex = 5;
            this.lblAdminEmail.Text = "Admin Email:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(112, 81);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(240, 20);
            this.txtEmail.TabIndex = 0;
            // 
            // lblNoAccountMessage
            // 
            this.lblNoAccountMessage.AutoSize = true;
            this.lblNoAccountMessage.Location = new System.Drawing.Point(3, 171);
            this.lblNoAccountMessage.Name = "lblNoAccountMessage";
            this.lblNoAccountMessage.Size = new System.Drawing.Size(139, 13);
            this.lblNoAccountMessage.TabIndex = 7;
            this.lblNoAccountMessage.Text = "Don\'t have an account yet?";
            // 
            // lnkRegister
            // 
            this.lnkRegister.AutoSize = true;
            this.lnkRegister.Location = new System.Drawing.Point(148, 171);
            this.lnkRegister.Name = "lnkRegister";
            this.lnkRegister.Size = new System.Drawing.Size(46, 13);
            this.lnkRegister.TabIndex = 10;
            this.lnkRegister.TabStop = true;
            this.lnkRegister.Text = "Register";
            this.lnkRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRegister_LinkClicked);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(277, 134);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // pnlNewDataSourceSettings
            // 
            this.pnlNewDataSourceSettings.Controls.Add(this.btnShowProxyPassword);
            this.pnlNewDataSourceSettings.Controls.Add(this.btnShowAdminPassword);
            this.pnlNewDataSourceSettings.Controls.Add(this.chkProxyEnabled);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblProxyName);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtProxyPassword);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblProxyUsername);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtUserName);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblProxyAddress);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtAddress);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblDomainCrossRefTooltip);
            this.pnlNewDataSourceSettings.Controls.Add(this.chkDomain);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtDomainName);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblDomainName);
            this.pnlNewDataSourceSettings.Controls.Add(this.llForgotPassword);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblDatsSourceName);
            this.pnlNewDataSourceSettings.Controls.Add(this.btnLogin);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtDatasourceName);
            this.pnlNewDataSourceSettings.Controls.Add(this.lnkRegister);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtPassword);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblNoAccountMessage);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblAdminPassword);
            this.pnlNewDataSourceSettings.Controls.Add(this.lblAdminEmail);
            this.pnlNewDataSourceSettings.Controls.Add(this.txtEmail);
            this.pnlNewDataSourceSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNewDataSourceSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlNewDataSourceSettings.Name = "pnlNewDataSourceSettings";
            this.pnlNewDataSourceSettings.Size = new System.Drawing.Size(369, 373);
            this.pnlNewDataSourceSettings.TabIndex = 0;
            // 
            // btnShowProxyPassword
            // 
            this.btnShowProxyPassword.BackgroundImage = global::LORNEVEX.UI.AirDatasourcePlugin.Properties.Resources.baseline_visibility_black_48dp;
            this.btnShowProxyPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnShowProxyPassword.Enabled = false;
            this.btnShowProxyPassword.Location = new System.Drawing.Point(214, 270);
            this.btnShowProxyPassword.Name = "btnShowProxyPassword";
            this.btnShowProxyPassword.Size = new System.Drawing.Size(24, 23);
            this.btnShowProxyPassword.TabIndex = 22;
            this.btnShowProxyPassword.TabStop = false;
            this.toolTip1.SetToolTip(this.btnShowProxyPassword, "Show/Hide Password");
            this.btnShowProxyPassword.UseVisualStyleBackColor = true;
            this.btnShowProxyPassword.Click += new System.EventHandler(this.btnShowProxyPassword_Click);
            // 
            // btnShowAdminPassword
            // 
            this.btnShowAdminPassword.BackgroundImage = global::LORNEVEX.UI.AirDatasourcePlugin.Properties.Resources.baseline_visibility_black_48dp;
            this.btnShowAdminPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnShowAdminPassword.Location = new System.Drawing.Point(328, 108);
            this.btnShowAdminPassword.Name = "btnShowAdminPassword";
            this.btnShowAdminPassword.Size = new System.Drawing.Size(24, 23);
            this.btnShowAdminPassword.TabIndex = 21;
            this.btnShowAdminPassword.TabStop = false;
            this.toolTip1.SetToolTip(this.btnShowAdminPassword, "Show/Hide Password");
            this.btnShowAdminPassword.UseVisualStyleBackColor = true;
            this.btnShowAdminPassword.Click += new System.EventHandler(this.btnShowAdminPassword_Click);
            // 
            // chkProxyEnabled
            // 
            this.chkProxyEnabled.AutoSize = true;
            this.chkProxyEnabled.Location = new System.Drawing.Point(13, 197);
            this.chkProxyEnabled.Name = "chkProxyEnabled";
            this.chkProxyEnabled.Size = new System.Drawing.Size(88, 17);
            this.chkProxyEnabled.TabIndex = 3;
            this.chkProxyEnabled.Text = "Enable Proxy";
            this.chkProxyEnabled.UseVisualStyleBackColor = true;
            this.chkProxyEnabled.CheckedChanged += new System.EventHandler(this.chkProxyEnabled_CheckedChanged);
            // 
            // lblProxyName
            // 
            this.lblProxyName.AutoSize = true;
            this.lblProxyName.Location = new System.Drawing.Point(10, 275);
            this.lblProxyName.Name = "lblProxyName";
            this.lblProxyName.Size = new System.Drawing.Size(56, 13);
            this.lblProxyName.TabIndex = 20;
            this.lblProxyName.Text = "Password:";
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Enabled = false;
            this.txtProxyPassword.Location = new System.Drawing.Point(76, 272);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            this.txtProxyPassword.Size = new System.Drawing.Size(132, 20);
            this.txtProxyPassword.TabIndex = 6;
            // 
            // lblProxyUsername
            // 
            this.lblProxyUsername.AutoSize = true;
            this.lblProxyUsername.Location = new System.Drawing.Point(8, 249);
            this.lblProxyUsername.Name = "lblProxyUsername";
            this.lblProxyUsername.Size = new System.Drawing.Size(58, 13);
            this.lblProxyUsername.TabIndex = 18;
            this.lblProxyUsername.Text = "Username:";
            // 
            // txtUserName
            // 
            this.txtUserName.Enabled = false;
            this.txtUserName.Location = new System.Drawing.Point(76, 246);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(132, 20);
            this.txtUserName.TabIndex = 5;
            // 
            // lblProxyAddress
            // 
            this.lblProxyAddress.AutoSize = true;
            this.lblProxyAddress.Location = new System.Drawing.Point(18, 223);
            this.lblProxyAddress.Name = "lblProxyAddress";
            this.lblProxyAddress.Size = new System.Drawing.Size(48, 13);
            this.lblProxyAddress.TabIndex = 16;
            this.lblProxyAddress.Text = "Address:";
            // 
            // txtAddress
            // 
            this.txtAddress.Enabled = false;
            this.txtAddress.Location = new System.Drawing.Point(76, 220);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(132, 20);
            this.txtAddress.TabIndex = 4;
            // 
            // lblDomainCrossRefTooltip
            // 
            this.lblDomainCrossRefTooltip.AutoSize = true;
            this.lblDomainCrossRefTooltip.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomainCrossRefTooltip.Location = new System.Drawing.Point(285, 29);
            this.lblDomainCrossRefTooltip.Name = "lblDomainCrossRefTooltip";
            this.lblDomainCrossRefTooltip.Size = new System.Drawing.Size(24, 24);
            this.lblDomainCrossRefTooltip.TabIndex = 13;
            this.lblDomainCrossRefTooltip.Text = "ⓘ";
            this.toolTip1.SetToolTip(this.lblDomainCrossRefTooltip, "Only Air accounts registered with domain email addresses will receive messages");
            // 
            // chkDomain
            // 
            this.chkDomain.AutoSize = true;
            this.chkDomain.Location = new System.Drawing.Point(112, 32);
            this.chkDomain.Name = "chkDomain";
            this.chkDomain.Size = new System.Drawing.Size(180, 17);
            this.chkDomain.TabIndex = 7;
            this.chkDomain.Text = "Enable domain cross referencing";
            this.chkDomain.UseVisualStyleBackColor = true;
            this.chkDomain.CheckedChanged += new System.EventHandler(this.chkDomain_CheckedChanged);
            // 
            // txtDomainName
            // 
            this.txtDomainName.Enabled = false;
            this.txtDomainName.Location = new System.Drawing.Point(112, 55);
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.Size = new System.Drawing.Size(240, 20);
            this.txtDomainName.TabIndex = 8;
            this.txtDomainName.TextChanged += new System.EventHandler(this.txtDomainName_TextChanged);
            // 
            // lblDomainName
            // 
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Location = new System.Drawing.Point(31, 58);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(75, 13);
            this.lblDomainName.TabIndex = 10;
            this.lblDomainName.Text = "Domain name:";
            // 
            // llForgotPassword
            // 
            this.llForgotPassword.AutoSize = true;
            this.llForgotPassword.Location = new System.Drawing.Point(109, 139);
            this.llForgotPassword.Name = "llForgotPassword";
            this.llForgotPassword.Size = new System.Drawing.Size(92, 13);
            this.llForgotPassword.TabIndex = 9;
            this.llForgotPassword.TabStop = true;
            this.llForgotPassword.Text = "Forgot Password?";
            this.llForgotPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llForgotPassword_LinkClicked);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // ucCreateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlNewDataSourceSettings);
            this.Name = "ucCreateControl";
            this.Size = new System.Drawing.Size(369, 373);
            this.pnlNewDataSourceSettings.ResumeLayout(false);
            this.pnlNewDataSourceSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TextBox txtDatasourceName;
        private System.Windows.Forms.Label lblDatsSourceName;
        private System.Windows.Forms.Label lblAdminPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblAdminEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblNoAccountMessage;
        private System.Windows.Forms.LinkLabel lnkRegister;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Panel pnlNewDataSourceSettings;
        private System.Windows.Forms.LinkLabel llForgotPassword;
        private System.Windows.Forms.Label lblDomainCrossRefTooltip;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkDomain;
        private System.Windows.Forms.TextBox txtDomainName;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.CheckBox chkProxyEnabled;
        private System.Windows.Forms.Label lblProxyName;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.Label lblProxyUsername;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblProxyAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Button btnShowAdminPassword;
        private System.Windows.Forms.Button btnShowProxyPassword;
    }
}
