/*
 * Collects admin credentials, an optional domain name and optional proxy settings, and turns them
 * into an AirConnection. The Login button logs in with that connection, and so does the Register
 * link once the wizard has saved the new profile; on success either path raises onLoggedIn
 * carrying the connection, so subscribers receive one that is already logged in. The domain name
 * is passed only while its checkbox is ticked; otherwise an empty string goes in. The checkbox and
 * text handlers keep Login disabled while domain cross referencing is ticked with no name, and the
 * proxy checkbox turns the proxy fields on and off together.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Drawing;
using System.Net.Http;
using System.Net.Security;
using System.Windows.Forms;
using LORNEVEX.Shared;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Communication;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.UI.AirDatasourcePlugin.Wizards;
using LORNEVEX.UI.Runtime;
using LORNEVEX.UI.Runtime.Controls;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public class AgentInfo
    {
        public AgentInfo(string name, string type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }

        public string Type { get; set; }
    }

    public partial class ucCreateControl : UserControl
    {

        public ucCreateControl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The designer makes this box read-only and presets it to "Air", so this normally returns
        /// that value.
        /// </summary>
        public string DataSourceName { get { return txtDatasourceName.Text; } }
        /// <summary>
        /// Always returns an empty string; the connection is handed over as the AirConnection in
        /// onLoggedIn, not as a string.
        /// </summary>
        public string ConnectionString { get { return ""; } }
        public string Email
        {
            get
            {
                return this.txtEmail.Text;
            }
            set
            {
                this.txtEmail.Text = value;
            }
        }
        public string Password
        {
            get
            {
                return this.txtPassword.Text;
            }
            set
            {
                this.txtPassword.Text = value;
            }
        }
        public string DomainName
        {
            get
            {
                return this.txtDomainName.Text;
            }
            set
            {
                // Assigning here raises TextChanged, so the Login gate in
                // txtDomainName_TextChanged is evaluated again.
                this.txtDomainName.Text = value;
            }
        }
        public bool UseDomain
        {
            get
            {
                return this.chkDomain.Checked;
            }
            set
            {
                // Changing the value raises CheckedChanged, which enables the domain box and
                // checks the Login gate again; assigning the current value does nothing.
                this.chkDomain.Checked = value;
            }
        }
        public bool ProxyEnabled
        {
            get
            {
                return this.chkProxyEnabled.Checked;
            }
        }
        /// <summary>
        /// Returns the typed text even while the proxy is switched off, so read it together with
        /// ProxyEnabled.
        /// </summary>
        public string ProxyAddress
        {
            get
            {
                return this.txtAddress.Text;
            }
        }
        public string ProxyUserName
        {
            get
            {
                return this.txtUserName.Text;
            }
        }
        public string ProxyPassword
        {
            get
            {
                return this.txtProxyPassword.Text;
            }
        }

        /// <summary>
        /// Opens the registration wizard at the cursor. On OK it copies the new credentials into
        /// the fields, sends the profile details for register.Uid, then logs in. onLoggedIn is
        /// raised only if both calls succeed; otherwise the failure is shown and Login is enabled
        /// again for a retry.
        /// </summary>
        async void lnkRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            wzdRegister register = new wzdRegister(chkProxyEnabled.Checked, txtAddress.Text, txtUserName.Text, txtProxyPassword.Text);
            register.Location = MousePosition;

            // Login is disabled while the wizard is open; a cancelled wizard, or a failed profile
            // update or login after it, turns it back on.
            btnLogin.Enabled = false;
            if (ObjectManager.GetInstance().ShowPluginWizard(register, "Register", new Size(450, 230), false) == System.Windows.Forms.DialogResult.OK)
            {
                ProgressForm progress = new ProgressForm();
                progress.StartPosition = FormStartPosition.CenterScreen;
                progress.Show();
                // The wizard's credentials overwrite the fields, so if this path fails, a retry
                // with Login uses the new account.
                txtEmail.Text = register.Email;
                txtPassword.Text = register.Password;

                AirConnection con = new AirConnection(txtEmail.Text, txtPassword.Text, chkProxyEnabled.Checked, txtAddress.Text, txtUserName.Text, txtProxyPassword.Text, chkDomain.Checked ? txtDomainName.Text : "");
                // The six values go in as a positional tuple in the order contact number, first
                // name, surname, industry, uid, email; swapping two arguments would swap the
                // stored values.
                var user = new UpdateUserInfoRequest(new Tuple<Content<string>, Content<string>, Content<string>, Content<string>, Content<string>, Content<string>>(new Content<string>(register.ContactNumber), new Content<string>(register.FirstName), new Content<string>(register.Surname), new Content<string>(register.Industry), new Content<string>(register.Uid), new Content<string>(register.Email)));

                MethodReturnInfo info = await con.UpdateUserInfo(AirConnection.ConvertToContent(user, ""), register.Uid);
                if (info.Success)
                {
                    var loginResult = await con.Login();
                    if (loginResult.Success)
                    {
                        if (onLoggedIn != null)
                        {
                            onLoggedIn(sender, new LoggedInEventArgs(con));
                        }
                    }
                    else
                    {
                        ObjectManager.GetInstance().ShowInformation("Login Error", "Failed to log into the Quanotec Air cloud. " + loginResult.ReturnInformation);
                        pnlNewDataSourceSettings.Enabled = true;
                        btnLogin.Enabled = true;
                    }
                }
                else
                {
                    ObjectManager.GetInstance().ShowInformation("Register Error", "Failed to save the user details: " + info.ReturnInformation);
                    pnlNewDataSourceSettings.Enabled = true;
                    btnLogin.Enabled = true;
                }



                // The progress form is closed after whichever branch ran; a cancelled wizard never
                // creates one.
                progress.Close();
                progress.Dispose();

            }
            else
            {
                btnLogin.Enabled = true;

            }

        }


        public event EventHandler onLoggedIn;

        /// <summary>
        /// Logs in with a connection built from the current fields. On failure the server's message
        /// is shown and the panel is enabled again for another try; on success onLoggedIn receives
        /// the connection and the panel stays disabled.
        /// </summary>
        async void btnLogin_Click(object sender, EventArgs e)
        {
            ProgressForm progress = new ProgressForm();
            progress.StartPosition = FormStartPosition.CenterScreen;
            progress.Show();



            // Locks every field so nothing can change while the login is awaited.
            pnlNewDataSourceSettings.Enabled = false;
           
            
            //Login to Air first
            AirConnection con = new AirConnection(txtEmail.Text, txtPassword.Text, chkProxyEnabled.Checked, txtAddress.Text, txtUserName.Text, txtProxyPassword.Text, chkDomain.Checked ? txtDomainName.Text : "");


            var loginResult = await con.Login();
            if (loginResult.Success)
            {
                // Raised only after a successful login; with no subscribers nothing further
                // happens and the panel stays locked.
                if (onLoggedIn != null)
                {
                    onLoggedIn(sender, new LoggedInEventArgs(con));
                }
            }
            else
            {
                ObjectManager.GetInstance().ShowInformation("Login Error", "Failed to log into the Quanotec Air cloud. " + loginResult.ReturnInformation);

                pnlNewDataSourceSettings.Enabled = true;
            }

            progress.Close();
            progress.Dispose();
        }


        /// <summary>
        /// Asks the server to mail a reset link to the typed email, using the proxy settings but
        /// not the domain name. The whole control is disabled while waiting. A false result and an
        /// exception show the same failure message, and the finally block enables the control again
        /// either way.
        /// </summary>
        async void llForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Enabled = false;
            try
            {

                var success = await AirConnection.ResetPassword(txtEmail.Text, chkProxyEnabled.Checked, txtAddress.Text, txtUserName.Text, txtProxyPassword.Text);
                if (success)
                {
                    ObjectManager.GetInstance().ShowInformation("Reset Password", "A password reset link has been mailed to: " + txtEmail.Text);

                }
                else
                {
                    ObjectManager.GetInstance().ShowInformation("Reset Password", "Failed to send password reset link to: " + txtEmail.Text);

                }

            }
            catch (Exception)
            {
                ObjectManager.GetInstance().ShowInformation("Reset Password", "Failed to send password reset link to: " + txtEmail.Text);
            }
            finally
            {
                Enabled = true;
            }
        }

        /// <summary>
        /// Login is enabled unless the box is ticked and the name is empty. For example, ticking
        /// with an empty name disables Login, typing one character enables it through
        /// txtDomainName_TextChanged, clearing it disables it again, and unticking enables it
        /// whatever the text.
        /// </summary>
        private void chkDomain_CheckedChanged(object sender, EventArgs e)
        {
            txtDomainName.Enabled = chkDomain.Checked;

            if (this.chkDomain.Checked && this.txtDomainName.Text == "")
            {
                btnLogin.Enabled = false;
            }
            else
            {
                btnLogin.Enabled = true;
            }
        }

        private void txtDomainName_TextChanged(object sender, EventArgs e)
        {
            // When the box is clear, an empty name leaves Login as it is; the text box is disabled
            // then, so only the DomainName setter can reach that branch.
            if (txtDomainName.Text != "")
            {
                btnLogin.Enabled = true;
            }
            else
            {
                if (chkDomain.Checked)
                    btnLogin.Enabled = false;
            }
        }

        private void chkProxyEnabled_CheckedChanged(object sender, EventArgs e)
        {
            bool proxyEnabled = chkProxyEnabled.Checked;
            // The chained assignment gives all four proxy controls the same state; their text is
            // kept while they are disabled.
            txtProxyPassword.Enabled = this.btnShowProxyPassword.Enabled = txtUserName.Enabled = txtAddress.Enabled = proxyEnabled;

        }

        /// <summary>
        /// Any nonzero PasswordChar counts as hidden. The designer starts with '*', so the first
        /// click reveals the text and the next hides it with '•' instead. The crossed-out icon is
        /// shown while the text is visible.
        /// </summary>
        private void btnShowAdminPassword_Click(object sender, EventArgs e)
        {
            if (this.txtPassword.PasswordChar == '\0')
            {
                this.txtPassword.PasswordChar = '•';
                this.btnShowAdminPassword.BackgroundImage = Properties.Resources.baseline_visibility_black_48dp;
            }
            else
            {
                this.txtPassword.PasswordChar = '\0';
                this.btnShowAdminPassword.BackgroundImage = Properties.Resources.baseline_visibility_off_black_48dp;
            }
           
        }
        /// <summary>
        /// Same toggle for the proxy password, whose button can be used only while the proxy is
        /// enabled.
        /// </summary>
        private void btnShowProxyPassword_Click(object sender, EventArgs e)
        {
            if (this.txtProxyPassword.PasswordChar == '\0')
            {
                this.txtProxyPassword.PasswordChar = '•';
                this.btnShowProxyPassword.BackgroundImage = Properties.Resources.baseline_visibility_black_48dp;
            }
            else
            {
                this.txtProxyPassword.PasswordChar = '\0';
                this.btnShowProxyPassword.BackgroundImage = Properties.Resources.baseline_visibility_off_black_48dp;
            }
        }
    }
}
