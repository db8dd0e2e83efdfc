/*
 * A WinForms user control that lets the user create or delete one project through an AirConnection
 * and shows how that project's version compares with the datasource version, which is fixed at 1.
 * IsNewProject switches the control between create mode and existing-project mode. Setting
 * ProjectVersion updates its label and calls CompareVersions, which picks one of three messages
 * and sets ValidVersion. The async button handlers show a ProgressForm and raise progressShowing
 * with true before the server call and false after it. AirConnection must be set before any button
 * is clicked, and ProjectId before delete or upgrade, because the handlers use them directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.UI.Runtime;
using LORNEVEX.UI.Runtime.Controls;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public partial class ucProjectControl : UserControl
    {

        private AirConnection _airConnection = null;
        /// <summary>
        /// Filled from CreateProject's ReturnObject after an add, and passed to the delete and
        /// upgrade calls.
        /// </summary>
        public string ProjectId;

        /// <summary>
        /// The sender is the clicked button; the args are a BoolEventargs whose Value says whether
        /// progress is starting or ending.
        /// </summary>
        public event EventHandler progressShowing;

        /// <summary>
        /// Raised with the text box as sender on every change, including ProjectName assignments
        /// and the clearing after a delete.
        /// </summary>
        public event EventHandler projectNameTextChanged;

        public ucProjectControl()
        {
            InitializeComponent();

            // The datasource version is shown as 1, the same constant CompareVersions compares the
            // project version against.
            lblDsVersion.Text = 1.ToString();
        }

        public string ProjectName
        {
            get {
                return this.txtProject.Text;
            }
            set {
                this.txtProject.Text = value;
            }
        }

        private bool _isNewProject = true;
        private int _projectVersion = 0;

        /// <summary>
        /// Set only by CompareVersions, and false only when the project version is above 1.
        /// </summary>
        public bool ValidVersion = true;

        public string ProjectVersion {
            get { return _projectVersion.ToString(); }
            // int.Parse throws on text that is not a number or is outside the int range; the label
            // and messages then stay as they were.
            set { _projectVersion = int.Parse(value);
                lblProjVersion.Text = _projectVersion.ToString();
                CompareVersions();
            }
        }

        /// <summary>
        /// For example, version 0 shows the "datasource newer" message and the upgrade button with
        /// ValidVersion true, 1 shows "in sync", and 2 shows "project newer" with ValidVersion
        /// false.
        /// </summary>
        private void CompareVersions() {

            if (_projectVersion == 1)
            {
                lblInSync.Visible = true;
                lblProjectNewer.Visible = false;
                lblDSNewer.Visible = false;
                this.btnUpgrade.Visible = false;
                ValidVersion = true;
            }
            else if (_projectVersion < 1)
            {
                lblInSync.Visible = false;
                lblProjectNewer.Visible = false;
                lblDSNewer.Visible = true;
                this.btnUpgrade.Visible = true;
                ValidVersion = true;
            }
            else
            {
                lblInSync.Visible = false;
                lblProjectNewer.Visible = true;
                lblDSNewer.Visible = false;
                this.btnUpgrade.Visible = false;
                ValidVersion = false;
            }
        }

        public bool IsNewProject
        {
            get { return _isNewProject; }
            // True hides the versioning group and Delete, shows Add and enables the name box;
            // false does the reverse. btnAddProject.Enabled is left unchanged.
            set {
                    _isNewProject = value;

                    this.groupBox1.Visible = !_isNewProject;
                    this.btnDeleteProject.Visible = !_isNewProject;
                    this.btnAddProject.Visible = _isNewProject;
                    this.txtProject.Enabled = _isNewProject;
            }
        }

        public AirConnection AirConnection
        {
            get { return _airConnection; }
            set { _airConnection = value; }
        }

        private async void btnDeleteProject_Click(object sender, EventArgs e)
        {
            // The form is created before the confirmation, so the "No" branch disposes it without
            // ever showing it.
            ProgressForm progress = new ProgressForm();
            progress.StartPosition = FormStartPosition.CenterScreen;

            if (MessageBox.Show("This will remove all the configuration for your project. This action cannot be undone. Do you want to continue?", "Important!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                if (progressShowing != null)
                {
                    progressShowing(sender, new BoolEventargs(true));
                }
                progress.Show();

                var info = await _airConnection.DeleteProject(ProjectId);

                if (!info.Success)
                {
                    progress.Close();
                    progress.Dispose();

                    // The project is still there, so progress ends; after a delete there is no
                    // project until one is added, which ends progress in its turn.
                    if (progressShowing != null)
                    {
                        progressShowing(sender, new BoolEventargs(false));
                    }

                    // ReturnObject is read as a list of strings: one entry is used as it is, and
                    // several are joined with spaces, so ["a","b"] gives "a b".
                    var error = (info.ReturnObject as List<string>)[0];
                    if ((info.ReturnObject as List<string>).Count > 1)
                        error = (info.ReturnObject as List<string>).Aggregate((i,j) => i + " " + j);

                    ObjectManager.GetInstance().ShowInformation("Delete Project Error", "Failed to delete the project completely: " + error);
                    // Delete stays visible so the user can try again.
                    this.btnDeleteProject.Visible = true;
                }
                else
                {
                    progress.Close();
                    progress.Dispose();
                    this.btnDeleteProject.Visible = false;

                    this.txtProject.Enabled = true;
                    this.btnAddProject.Visible = true;
                    this.btnAddProject.Enabled = true;
                    this.txtProject.Text = "";
                    // Resets the version to 1 before switching to create mode, which hides the
                    // versioning group again.
                    ProjectVersion = 1.ToString();

                    this.IsNewProject = true;
                }
            }
            else
            {
                progress.Dispose();
            }
        }

        private async void btnAddProject_Click(object sender, EventArgs e)
        {
            ProgressForm progress = new ProgressForm();
            progress.StartPosition = FormStartPosition.CenterScreen;

            // Disabled at once so a second click cannot start another create while this one is
            // awaited.
            this.btnAddProject.Enabled = false;

            if (progressShowing != null)
            {
                progressShowing(sender, new BoolEventargs(true));
            }

            progress.Show();

            try
            {
                this.txtProject.Enabled = false;

                var info = await _airConnection.CreateProject(this.txtProject.Text);
                if (info.Success)
                {
                    // Switching to existing-project mode first, then setting version 1, shows the
                    // in-sync message for the new project.
                    this.IsNewProject = false;
                    this.ProjectVersion = 1.ToString();
                    this.ProjectId = info.ReturnObject as string;

                    // Adds the current user to the new project; if this fails, the project stays
                    // created and only a message is shown.
                    info = await _airConnection.AddUserToProject(_airConnection.UID, _airConnection.Admin.Value, _airConnection.Admin.Email, this.ProjectId, this.ProjectName);
                    if (!info.Success)
                    {
                        ObjectManager.GetInstance().ShowInformation("Add Project Error", "Failed to add you to the new project.");
                    }
                }
                else
                {
                    ObjectManager.GetInstance().ShowInformation("Add Project Error", "Failed to create the project: " + info.ReturnObject);
                    this.txtProject.Enabled = true;
                }
            }
            catch(Exception ex)
            {
                Debug.WriteLine(ex.Message);
                ObjectManager.GetInstance().ShowInformation("Add Project Error", "Failed to create the project: " + ex.Message);
                // If the exception came after the project was created, IsNewProject is already
                // false, so the name box stays disabled.
                this.txtProject.Enabled = this.IsNewProject;
            }
            if (progressShowing != null)
            {
                progressShowing(sender, new BoolEventargs(false));
            }

            // Add is enabled again while there is still no project, so the user can retry.
            this.btnAddProject.Enabled = this.IsNewProject;
            progress.Close();
            progress.Dispose();
        }

        private void txtProject_TextChanged(object sender, EventArgs e)
        {
            if (this.projectNameTextChanged != null)
            {
                this.projectNameTextChanged(this.txtProject, new EventArgs());
            }
        }

        private async void btnUpgrade_Click(object sender, EventArgs e)
        {
            // The same body the server's UpdateProjectVersion sends: fields.ProjectVersion "1".
            var project = new UpdateProjectVersionData(1.ToString());

            // The payload is converted with an empty second argument. On success, setting version
            // 1 runs CompareVersions again, which hides the upgrade button and shows "in sync".
            var info = await _airConnection.UpdateProjectVersion(AirConnection.ConvertToContent(project, ""), ProjectId);
            if (info.Success)
            {
                this.ProjectVersion = 1.ToString();
            }
            else
            {
                ObjectManager.GetInstance().ShowInformation("Update Project Error", "Failed to update project: " + info.ReturnInformation);
            }
        }
    }

    /// <summary>
    /// Used with progressShowing: Value true means work has started and false means it has ended.
    /// </summary>
    public class BoolEventargs : EventArgs
    {
        public bool Value = false;

        public BoolEventargs(bool value)
        {
            Value = value;
        }
    }
}
