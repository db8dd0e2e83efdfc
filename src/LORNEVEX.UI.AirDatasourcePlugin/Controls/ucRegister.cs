/*
 * Collects the sign-up details for a new Air account in a FormLayout of text boxes and exposes
 * each one as a read-write string property. Register sends only the email and password, with
 * returnSecureToken, to AirConnection.Register using the proxy settings given at construction,
 * then parses the JSON reply. A success status stores the reply's localId in Uid. Any other status
 * shows the reply's error message and yields false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using LORNEVEX.Shared.Air;
using LORNEVEX.UI.Runtime;
using Newtonsoft.Json.Linq;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    /// <summary>
    /// New Air account details; Register signs the account up in the cloud and keeps its Uid.
    /// </summary>
    public class ucRegister : UserControl
    {
        private readonly bool _proxyEnabled;
        private readonly string _proxyAddress, _proxyUserName, _proxyPassword;
        private readonly FormLayout _layout = new FormLayout();
        private readonly TextBox txtEmail, txtPassword, txtContactNumber, txtFirstName, txtSurname, txtIndustry, txtCompany;

        public ucRegister(bool proxyEnabled, string proxyAddress, string proxyUserName, string proxyPassword)
        {
            _proxyEnabled = proxyEnabled;
            _proxyAddress = proxyAddress;
            _proxyUserName = proxyUserName;
            _proxyPassword = proxyPassword;
            txtEmail = Field("Email:");
            txtPassword = Field("Password:");
            txtPassword.PasswordChar = '•';
            txtFirstName = Field("First name:");
            txtSurname = Field("Surname:");
            txtContactNumber = Field("Contact number:");
            txtIndustry = Field("Industry:");
            txtCompany = Field("Company:");
            Controls.Add(_layout);
        }

        private TextBox Field(string label)
        {
            return _layout.AddRow(label, new TextBox());
        }

        public string Email { get { return txtEmail.Text; } set { txtEmail.Text = value; } }

        public string Password { get { return txtPassword.Text; } set { txtPassword.Text = value; } }

        public string ContactNumber { get { return txtContactNumber.Text; } set { txtContactNumber.Text = value; } }

        public string FirstName { get { return txtFirstName.Text; } set { txtFirstName.Text = value; } }

        public string Surname { get { return txtSurname.Text; } set { txtSurname.Text = value; } }

        public string Industry { get { return txtIndustry.Text; } set { txtIndustry.Text = value; } }

        public string Company { get { return txtCompany.Text; } set { txtCompany.Text = value; } }

        /// <summary>
        /// Stays empty until a successful Register call sets it from localId.
        /// </summary>
        public string Uid { get; private set; } = "";

        /// <summary>
        /// Signs the account up; on failure the cloud's message is shown and the result is false.
        /// The call runs off the UI thread, since the wizard waits for the result on it.
        /// </summary>
        public Task<bool> Register()
        {
            var payload = new { email = Email, password = Password, returnSecureToken = true };
            // .Result blocks the calling thread until the request ends, so Register finishes
            // synchronously and the Task it returns is already complete.
            HttpResponseMessage response = Task.Run(() => AirConnection.Register(payload, _proxyEnabled, _proxyAddress, _proxyUserName, _proxyPassword)).Result;
            // The body is read before the status check because both branches need fields from it;
            // a reply that is not JSON makes JObject.Parse throw.
            JObject body = JObject.Parse(response.Content.ReadAsStringAsync().Result);
            if (!response.IsSuccessStatusCode)
            {
                // When the reply has no error object, the ?. operators turn the missing message
                // into an empty string rather than an exception.
                ObjectManager.GetInstance().ShowInformation("Register Error", "Failed to register: " + body["error"]?["message"]);
                return Task.FromResult(false);
            }
            // The uid is kept only on success, so a failed attempt leaves any earlier Uid
            // untouched.
            Uid = (string)body["localId"];
            return Task.FromResult(true);
        }
    }
}
