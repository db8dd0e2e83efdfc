/*
 * A read-only dialog showing connection and license details that the caller has already gathered;
 * every navigation button except Finished is hidden and Finished is relabelled Close.
 */
using LORNEVEX.UI.AirDatasourcePlugin.Controls;
using LORNEVEX.UI.Runtime.Controls.PropertyTree;
using LORNEVEX.UI.Runtime.Wizards;
using LORNEVEX.Shared.Interfaces;
using System;

namespace LORNEVEX.UI.AirDatasourcePlugin.Wizards {
    internal class wzdConnectionDetails : BaseWizard {
        private ucConnectionDetails _connectionDetails;
        private WizardPane _wizardPane;

        public wzdConnectionDetails(IConnection connection, string datasourceName, string pid, string projectName, string adminEmail, int licCount, int activeUsers, DateTime licenseExpiry, int projectVersion) {
            // All values are passed straight to the display control; the wizard itself does no
            // lookups.
            _connectionDetails = new ucConnectionDetails(connection, datasourceName, pid, projectName, adminEmail, licCount, activeUsers, licenseExpiry, projectVersion);
            _wizardPane = new WizardPane();
            _wizardPane.Text = "Connection Details";
            _wizardPane.AddUserControlToPane(_connectionDetails);
            base.WizardView.PaneNodes.Add(_wizardPane);

            // With Previous, Next and Cancel hidden, Close is the only way out of the dialog.
            Previous.Visible = false;
            Next.Visible = false;
            Cancel.Visible = false;
            Finished.Text = "Close";
        }
    }
}
