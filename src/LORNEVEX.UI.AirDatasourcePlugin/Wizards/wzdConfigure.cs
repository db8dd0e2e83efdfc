/*
 * Provides the single-pane wizard behind the Configure menu item. It wraps a configure control
 * built with the connection, server, data source and pending users. On Finish it applies the
 * control's changes and then asks the server to save, and it closes only when the save succeeds.
 * Help opens the quick-start document.
 */
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using LORNEVEX.UI.AirDatasourcePlugin.Controls;
using LORNEVEX.UI.Runtime;
using LORNEVEX.UI.Runtime.Controls;
using LORNEVEX.UI.Runtime.Controls.PropertyTree;
using LORNEVEX.UI.Runtime.Wizards;
using LORNEVEX.Shared.Communication;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.XML;

namespace LORNEVEX.UI.AirDatasourcePlugin.Wizards {
    internal class wzdConfigure : BaseWizard {
        private SyncConnection _connection;
        private ucConfigureControl _configureControl;
        private WizardPane _wizardPane;
        private string _datasourceName;

        public wzdConfigure(SyncConnection connection, string server, string datasource, Hashtable pendingUsers) {
            _connection = connection;
            _configureControl = new ucConfigureControl(connection, server, datasource, pendingUsers);
            _datasourceName = datasource;
            _wizardPane = new WizardPane();
            _wizardPane.Text = "Configure Project";
            _wizardPane.Tag = "config";
            _wizardPane.AddUserControlToPane(_configureControl);
            base.WizardView.PaneNodes.Add(_wizardPane);
        }
        public Hashtable PendingUsers {
            get {
                // Read by the plugin after OK, so pending users survive to the next Configure
                // session.
                return this._configureControl.PendingUsers;
            }
        }
        protected override void OnHelpRequested(HelpEventArgs hevent) {
            base.OnHelpRequested(hevent);
            Process.Start("." + System.IO.Path.DirectorySeparatorChar + "Adroit Air Quick Start.pdf");
        }
        public override void WizardFinish_Click(object sender, System.EventArgs e) {
            // The finish button is disabled while saving and enabled again only if the save fails;
            // on success the base finish closes the wizard.
            this.NavigationButtons[3].Enabled = false;
            ProgressForm pf = new ProgressForm();
            pf.StartPosition = FormStartPosition.CenterScreen;
            pf.Show();
            // Changes are applied before "Save" is called, so the save includes them.
            _configureControl.ApplyChanges();

            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = "Save";
            MethodReturnInfo mri = _connection.CallSpecialFunction(_datasourceName, function);
            // The nested result is unwrapped only when the outer call succeeded, so either level's
            // failure is reported.
            if (mri.Success) mri = mri.ReturnObject as MethodReturnInfo;
            if (!mri.Success) {
                this.NavigationButtons[3].Enabled = true;
                ObjectManager.GetInstance().ShowInformation("Save Error", "Error saving: " + mri.ReturnInformation);
            } else {
                base.WizardFinish_Click(sender, e);
            }
            pf.Close();
        }
    }
}
