/*
 * Builds a form with the read-only email, an optional read-only domain row, a new-password box and
 * a proxy section. The proxy section's three boxes are enabled only while Enable Proxy is ticked.
 * The values are read back through get-only properties, and nothing here stores them.
 */
using System.Windows.Forms;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    /// <summary>
    /// A new password for the Air login (empty keeps the current one) and the proxy settings.
    /// </summary>
    public class ucUpdateLoginDetails : UserControl
    {
        private readonly FormLayout _layout = new FormLayout();
        private readonly TextBox txtPassword, txtAddress, txtUserName, txtProxyPassword;
        private readonly CheckBox chkProxyEnabled = new CheckBox { Text = "Enable Proxy", AutoSize = true };

        public ucUpdateLoginDetails(string email, bool proxyEnabled, string proxyAddress, string proxyUserName, string proxyPassword, string domainName)
        {
            Field("Email:", new TextBox { Text = email, ReadOnly = true });
            txtPassword = Field("New password:", new TextBox { PasswordChar = '•' });
            // Only an empty string hides the row; a null domain name still adds it, with no text.
            if (domainName != "")
            {
                Field("Domain:", new TextBox { Text = domainName, ReadOnly = true });
            }
            _layout.AddRow("", chkProxyEnabled);
            txtAddress = Field("Proxy address:", new TextBox { Text = proxyAddress });
            txtUserName = Field("Proxy user name:", new TextBox { Text = proxyUserName });
            txtProxyPassword = Field("Proxy password:", new TextBox { Text = proxyPassword, PasswordChar = '•' });
            chkProxyEnabled.CheckedChanged += (s, e) => txtAddress.Enabled = txtUserName.Enabled = txtProxyPassword.Enabled = chkProxyEnabled.Checked;
            // Setting Checked to the opposite value first makes CheckedChanged fire with the real
            // value, so the proxy boxes start enabled or disabled to match. A single assignment of
            // false would not fire the event, because false is already the default, and the boxes
            // would stay enabled.
            chkProxyEnabled.Checked = !proxyEnabled;
            chkProxyEnabled.Checked = proxyEnabled;
            Controls.Add(_layout);
        }

        private TextBox Field(string label, TextBox box)
        {
            return _layout.AddRow(label, box);
        }

        public string Password { get { return txtPassword.Text; } }

        public bool ProxyEnabled { get { return chkProxyEnabled.Checked; } }

        public string ProxyAddress { get { return txtAddress.Text; } }

        public string ProxyUserName { get { return txtUserName.Text; } }

        public string ProxyPassword { get { return txtProxyPassword.Text; } }
    }
}
