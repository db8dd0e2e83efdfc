/*
 * Wraps a ucRegister control in a single-pane wizard used to register a user. The proxy settings
 * given to the constructor are passed straight to the control. Previous and Next are hidden, so
 * the relabelled Finish button is the only way forward. Every property reads or writes the control
 * directly, so the wizard keeps no copy of the values. Finish calls the control's Register and
 * closes the wizard only when the result is true.
 */
using System.Windows.Forms;
using LORNEVEX.UI.Runtime.Controls.PropertyTree;
using LORNEVEX.UI.Runtime.Wizards;
using LORNEVEX.UI.AirDatasourcePlugin.Controls;

namespace LORNEVEX.UI.AirDatasourcePlugin.Wizards
{
    class wzdRegister : BaseWizard
    {
        private ucRegister _register = null;
        private WizardPane _wizardPane = null;

        /// <summary>
        /// The four proxy values are forwarded untouched to ucRegister and are not stored by the
        /// wizard.
        /// </summary>
        public wzdRegister(bool proxyEnabled, string proxyAddress, string proxyUserName, string proxyPassword)
        {            
            this._register = new ucRegister(proxyEnabled, proxyAddress, proxyUserName, proxyPassword);
            this._wizardPane = new WizardPane();
            this._wizardPane.Text = "Register";         
            this._wizardPane.AddUserControlToPane(this._register);                                    
            this.WizardView.PaneNodes.Add(this._wizardPane);

            // Buttons
            this.Previous.Visible = false;
            this.Next.Visible = false;
            this.Finished.Text = "Register";
        }


        
        #region Register

        /// <summary>
        /// Each property here forwards to the matching member of _register. Values set before or
        /// after showing therefore land in, or come from, the control itself.
        /// </summary>
        public string Password
        {
            get
            {
                return this._register.Password;
            }
            set
            {
                this._register.Password = value;
            }
        }

        public string Email
        {
            get
            {
                return this._register.Email;
            }
            set
            {
                this._register.Email = value;
            }
        }

        public string ContactNumber
        {
            get
            {
                return this._register.ContactNumber;
            }
            set
            {
                this._register.ContactNumber = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this._register.FirstName;
            }
            set
            {
                this._register.FirstName = value;
            }
        }

        public string Surname
        {
            get
            {
                return this._register.Surname;
            }
            set
            {
                this._register.Surname = value;
            }
        }

        public string Industry
        {
            get
            {
                return this._register.Industry;
            }
            set
            {
                this._register.Industry = value;
            }
        }

        public string Company
        {
            get
            {
                return this._register.Company;
            }
            set
            {
                this._register.Company = value;
            }
        }

        /// <summary>
        /// Read-only, unlike the other properties, so callers can read Uid but not set it.
        /// </summary>
        public string Uid
        {
            get
            {
                return this._register.Uid;
            }
        }

        #endregion

        /// <summary>
        /// Reads Result of whatever Register returns. Only true leads to the base handler; any
        /// other outcome leaves the wizard open so the user can try again.
        /// </summary>
        public override void WizardFinish_Click(object sender, System.EventArgs e)
        {
            var t = this._register.Register();
            if (t.Result == true)
            {
                base.WizardFinish_Click(sender, e);
            }
        }
        
    }
}
