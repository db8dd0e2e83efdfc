/*
 * Builds a read-only panel of project and licence facts in a FormLayout, plus a version row and an
 * upgrade button that is shown only while the project version is below CurrentProjectVersion.
 * Clicking the button sends an UpdateProjectVersion function, carrying the pid and the target
 * version, through the connection to the named datasource. When both the call and its inner result
 * succeed, the label and button update in place; otherwise the error text is shown.
 */
using System;
using System.Windows.Forms;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Interfaces;
using LORNEVEX.Shared.XML;
using LORNEVEX.UI.Runtime;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    /// <summary>
    /// Shows the licence, project, admin and user counts; a project older than version 1 can be
    /// upgraded through the server's UpdateProjectVersion.
    /// </summary>
    public class ucConnectionDetails : UserControl
    {
        private const int CurrentProjectVersion = 1;
        private readonly FormLayout _layout = new FormLayout();
        private readonly Label lblVersion = new Label { AutoSize = true };
        private readonly Button btnUpgrade = new Button { Text = "Upgrade project", AutoSize = true };

        public ucConnectionDetails(IConnection connection, string datasourceName, string pid, string projectName, string adminEmail, int licCount, int activeUsers, DateTime licenseExpiry, int projectVersion)
        {
            Row("Project:", projectName);
            Row("Project ID:", pid);
            Row("Admin:", adminEmail);
            Row("Licences:", licCount.ToString());
            // A DateTime in year 1, as default(DateTime) is, is read as no licence being set.
            Row("Licence expiry:", licenseExpiry.Year == 1 ? "No licence" : licenseExpiry.ToString());
            Row("Active users:", activeUsers.ToString());
            // AddRow hands back the control it was given, here lblVersion, so its text is set in
            // the same statement.
            _layout.AddRow("Project version:", lblVersion).Text = projectVersion.ToString();
            _layout.AddRow("", btnUpgrade).Anchor = AnchorStyles.Left;
            btnUpgrade.Visible = projectVersion < CurrentProjectVersion;
            btnUpgrade.Click += (s, e) =>
            {
                FunctionXMLDOM function = new FunctionXMLDOM();
                function.Name = "UpdateProjectVersion";
                function.AddParam("pid", typeof(string).ToString());
                function.SetParamValue(0, pid);
                function.AddParam("version", typeof(int).ToString());
                function.SetParamValue(1, CurrentProjectVersion);
                MethodReturnInfo info = connection.CallSpecialFunction(datasourceName, function);
                // Success needs both the outer call and the MethodReturnInfo it carries in
                // ReturnObject to succeed.
                if (info.Success && (info.ReturnObject as MethodReturnInfo).Success)
                {
                    lblVersion.Text = CurrentProjectVersion.ToString();
                    btnUpgrade.Visible = false;
                }
                else
                {
                    // The message comes from the inner result when the call itself went through,
                    // and from the outer result when it did not.
                    ObjectManager.GetInstance().ShowInformation("Update Project Error", "Failed to update project: " + (info.Success ? (info.ReturnObject as MethodReturnInfo).ReturnInformation : info.ReturnInformation));
                }
            };
            Controls.Add(_layout);
        }

        private void Row(string label, string value)
        {
            _layout.AddRow(label, new Label { Text = value, AutoSize = true });
        }
    }
}
