/*
 * Shows a single-pane dialog around ucUpdateLoginDetails, prefilled from the constructor's email,
 * proxy and domain values. Previous and Next are hidden and Finish is relabelled "OK"; Finish is
 * left to the base class. After the dialog closes, callers read the edited password and proxy
 * settings back through read-only properties. The email and domain name are passed in but are not
 * exposed again.
 */
using System.Windows.Forms;
using LORNEVEX.UI.Runtime.Controls.PropertyTree;
using LORNEVEX.UI.Runtime.Wizards;
using LORNEVEX.UI.AirDatasourcePlugin.Controls;

namespace LORNEVEX.UI.AirDatasourcePlugin.Wizards
{
    class wzdUpdateLoginDetails : BaseWizard
    {
        private ucUpdateLoginDetails _updateLoginDetails = null;
        private WizardPane _wizardPane = null;

        /// <summary>
        /// Every argument goes straight into the control's constructor, and the wizard keeps only
        /// the control and its pane.
        /// </summary>
        public wzdUpdateLoginDetails(string email, bool proxyEnabled, string proxyAddress, string proxyUserName, string proxyPassword, string domainName)
        {            
            this._updateLoginDetails = new ucUpdateLoginDetails(email, proxyEnabled, proxyAddress, proxyUserName, proxyPassword, domainName);
            this._wizardPane = new WizardPane();
            this._wizardPane.Text = "Update Login Details";         
            this._wizardPane.AddUserControlToPane(this._updateLoginDetails);                                    
            this.WizardView.PaneNodes.Add(this._wizardPane);

            // Buttons
            this.Previous.Visible = false;
            this.Next.Visible = false;
            this.Finished.Text = "OK";
        }

        /// <summary>
        /// These getters read the control's current values, so they reflect whatever the user has
        /// entered by the time they are called.
        /// </summary>
        public string Password
        {
            get
            {
                return this._updateLoginDetails.Password;
            }
        }

        public bool ProxyEnabled
        {
            get
            {
                return this._updateLoginDetails.ProxyEnabled;
            }
        }

        public string ProxyAddress
        {
            get
            {
                return this._updateLoginDetails.ProxyAddress;
            }
        }

        public string ProxyUserName
        {
            get
            {
                return this._updateLoginDetails.ProxyUserName;
            }
        }
    
        public string ProxyPassword
        {
            get
            {
                return this._updateLoginDetails.ProxyPassword;
            }
        }
        
    }
}
