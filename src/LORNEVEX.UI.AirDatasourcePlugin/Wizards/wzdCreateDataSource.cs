/*
 * Builds a two-pane wizard that adds and configures a data source: a login pane ("ADD") followed
 * by a project pane ("PROJECT"). After a successful login, the wizard fetches the account's
 * project info, fills in the project control and moves forward by itself. Finish first adds the
 * data source through the connection and then sends it a "Configure" call, addressed by the same
 * name, with the credentials and the project and proxy settings. The order matters because
 * Configure can only reach a source that already exists. Both server-side steps must succeed
 * before the base Finish handler runs; otherwise the wizard stays open.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using LORNEVEX.UI.Runtime.Controls;
using LORNEVEX.UI.Runtime.Controls.PropertyTree;
using LORNEVEX.UI.Runtime.Wizards;
using LORNEVEX.UI.AirDatasourcePlugin.Controls;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Communication;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.XML;
using LORNEVEX.Shared.Interfaces;
using LORNEVEX.Shared.Utils;
using LORNEVEX.UI.Runtime;

namespace LORNEVEX.UI.AirDatasourcePlugin.Wizards
{
    class wzdCreateDataSource : BaseWizard
    {
        /// <summary>
        /// Created in the constructor as a SyncConnection and used only by WizardFinish_Click, for
        /// both the add and the configure call.
        /// </summary>
        IConnection _connection = null;

        /// <summary>
        /// The panes' Tag strings ("ADD" and "PROJECT") are what PaneActivated compares against to
        /// set the navigation buttons.
        /// </summary>
        private WizardPane _wizardPane = null;
        private WizardPane _projectWizardPane = null;

        private ucProjectControl _projectControl = null;
        private ucCreateControl _createControl = null;

        // Project specific
        private Hashtable _projectInfo = new Hashtable();
        /// <summary>
        /// Starts out as the server name and is overwritten with the control's data source name
        /// when Finish is clicked; DataSourceName returns this field.
        /// </summary>
        private string _name = string.Empty;
        private string _connectionString = string.Empty;
        private string _serverName = string.Empty;

        private void SetupImage()
        {
        }

        /// <summary>
        /// Panes are added in the order login, then project, and navigation buttons 1–3 start
        /// disabled. They stay disabled until PaneActivated or the progress event turns button 3
        /// on.
        /// </summary>
        public wzdCreateDataSource(string serverName)
        {
            this.SetupImage();
            this._connection = new SyncConnection();
            this._serverName = serverName;
            this._name = serverName;

            // Login Data
            this._createControl = new ucCreateControl();
            // Login finishing is the only thing that moves the wizard off the first pane, because
            // the handler calls WizardNext_Click itself.
            this._createControl.onLoggedIn += new EventHandler(_createControl_onLoggedIn);
            this._wizardPane = new WizardPane();
            this._wizardPane.Text = "Add Data Source";
            this._wizardPane.Tag = "ADD";
            this._wizardPane.AddUserControlToPane(_createControl);                        
            this.WizardView.PaneNodes.Add(this._wizardPane);

            // Project Select
            this._projectControl = new ucProjectControl();
            this._projectControl.projectNameTextChanged += new EventHandler(_projectControl_projectNameTextChanged);
            this._projectControl.progressShowing += new EventHandler(_projectControl_progressShowing);

            this._projectWizardPane = new WizardPane();
            this._projectWizardPane.Text = "Project";
            this._projectWizardPane.Tag = "PROJECT";
            this._projectWizardPane.AddUserControlToPane(_projectControl);
            this.WizardView.PaneNodes.Add(this._projectWizardPane);

            this.WizardView.SplitterLeft = 1;

            // Buttons
            this.NavigationButtons[1].Enabled = false;
            this.NavigationButtons[2].Enabled = false;
            this.NavigationButtons[3].Enabled = false;
        }

        /// <summary>
        /// The guide path is relative, so it resolves against the process's current working
        /// directory.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);

            Process.Start(".\\Quanotec Air Quick Start.pdf");
        }

        private void _projectControl_progressShowing(object sender, EventArgs e)
        {
            // Button 3 is enabled only when no progress is showing and the version is valid. For
            // example, Value false with ValidVersion true enables it, while Value true disables it
            // whatever the version. The event must carry a BoolEventargs, or the cast throws.
            this.NavigationButtons[3].Enabled = !(((BoolEventargs)e).Value || !_projectControl.ValidVersion);
        }

        private void _projectControl_projectNameTextChanged(object sender, EventArgs e)
        {            
        }
              
        public override void PaneActivating(PropertyTree sender, PaneSelectionEventArgs psea)
        {
            base.PaneActivating(sender, psea);            
        }
        
        public override void PaneActivated(PropertyTree sender, PaneSelectionEventArgs psea)
        {
            base.PaneActivated(sender, psea);

            if (this.WizardView.SelectedPaneNode.PropertyPane.Tag.ToString() == "PROJECT")
            {
                this.NavigationButtons[1].Enabled = false;
                this.NavigationButtons[2].Enabled = false;
                // Needs both a non-empty project name and a valid version. For example,
                // ProjectName "" leaves the button disabled even when ValidVersion is true.
                this.NavigationButtons[3].Enabled = (_projectControl.ProjectName != "") && (_projectControl.ValidVersion);
            }
            else if (this.WizardView.SelectedPaneNode.PropertyPane.Tag.ToString() == "ADD")
            {
                this.NavigationButtons[1].Enabled = false;
                this.NavigationButtons[2].Enabled = false;
                this.NavigationButtons[3].Enabled = false;
            }

           
        }

     
        /// <summary>
        /// The async void handler awaits GetProjectInfo. On success, ReturnObject must be a
        /// Hashtable holding ProjectId, ProjectName and ProjectVersion, which mark the project as
        /// existing. Any failure is treated as a new user with a new project. Both branches hand
        /// the login's connection to the project control and then advance.
        /// </summary>
        async void _createControl_onLoggedIn(object sender, EventArgs e)
        {
            MethodReturnInfo info = await ((LoggedInEventArgs)e).AirConnection.GetProjectInfo();
            if (info.Success == true)
            {
                _projectControl.AirConnection = ((LoggedInEventArgs)e).AirConnection;
                _projectControl.IsNewProject = false;
                _projectControl.ProjectId = ((Hashtable)info.ReturnObject)["ProjectId"].ToString();
                _projectControl.ProjectName = ((Hashtable)info.ReturnObject)["ProjectName"].ToString();
                _projectControl.ProjectVersion = ((Hashtable)info.ReturnObject)["ProjectVersion"].ToString();
                this.WizardNext_Click(sender, e);
            }
            else
            {
                // new user and project                
                _projectControl.AirConnection = ((LoggedInEventArgs)e).AirConnection;
                _projectControl.IsNewProject = true;
                this.WizardNext_Click(sender, e);
            }
           
        }

        #region Public  Declarations

        public string DataSourceName
        {
            get
            {
                return this._name;
            }
        }

        public string ConnectionString
        {
            get
            {
                return this._connectionString;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Button 3 is disabled for the duration of the call. Every failure path turns it back on
        /// and returns before the base handler, which keeps the wizard open with its inputs. The
        /// progress form is closed and disposed on each exit taken after it is shown.
        /// </summary>
        public override void WizardFinish_Click(object sender, EventArgs e)
        {
            this._name = _createControl.DataSourceName;
            this._connectionString = _createControl.ConnectionString;

            this.NavigationButtons[3].Enabled = false;

            // A name that Validation.Text rejects stops the process before anything is sent to the
            // server.
            if (!Validation.Text(this._name))
            {
                ObjectManager.GetInstance().ShowInformation("Create Quanotec Air Data Source Error", "Error with Data Source name: " + this._name);
                this.NavigationButtons[3].Enabled = true;
                return;
            }

            ProgressForm progress = new ProgressForm();
            progress.StartPosition = FormStartPosition.CenterScreen;
            progress.Show();

            // 1. Add connection
            MethodReturnInfo info = this._connection.AddDataSource(this._serverName, this._name, "Air", this._connectionString);
            if (info.Success == false)
            {
                progress.Close();
                progress.Dispose();

                ObjectManager.GetInstance().ShowInformation("Add Quanotec Air DataSource Error", "Error adding Quanotec Air Data Source: " + info.ReturnInformation);
                this.NavigationButtons[3].Enabled = true;
                return;
            }


            // 2. Configure
            // login details
            Hashtable connStrings = new Hashtable();
            // The email and password are stored as one encrypted string under "userDetails", not
            // as separate plain values.
            UserDetails userDetails = new UserDetails { Email = this._createControl.Email, Password = this._createControl.Password };
            connStrings["userDetails"] = userDetails.ToEncryptedString();

            // project details
            connStrings["projectName"] = this._projectControl.ProjectName;
            connStrings["projectId"] = this._projectControl.ProjectId;
            connStrings["proxyEnabled"] = this._createControl.ProxyEnabled;
            connStrings["proxyAddress"] = this._createControl.ProxyAddress;
            connStrings["proxyUserName"] = this._createControl.ProxyUserName;            
            // The proxy password goes through the AES helper with a fixed key string before it is
            // added to the table.
            connStrings["proxyPassword"] = UserDetails.EncryptStringToBytes_Aes(this._createControl.ProxyPassword, "<proxy-password-key>");
            // "domainName" is only added when UseDomain is true; otherwise the key is absent from
            // the table altogether.
            if (this._createControl.UseDomain == true)
            {
                connStrings["domainName"] = this._createControl.DomainName;
            }

            // A single parameter, "configurations", is declared with Hashtable's type name, and
            // the table is set as its value at index 0.
            FunctionXMLDOM config = new FunctionXMLDOM();
            config.Name = "Configure";
            config.AddParam("configurations", typeof(Hashtable).ToString());
            config.SetParamValue(0, connStrings);
            // DataSourceName returns _name, which was set at the start of this method, so the call
            // targets the source that AddDataSource just created.
            info = this._connection.CallSpecialFunction(this.DataSourceName,
                config);
            // A configure failure shows a message and keeps the wizard open; the added data
            // source stays in place, unconfigured.
            if (info.Success == false)
            {
                progress.Close();
                progress.Dispose();

                ObjectManager.GetInstance().ShowInformation("Configure Quanotec Air Data Source Error", "Error configuring Quanotec Air Data Source: " +
                    info.ReturnInformation);
                this.NavigationButtons[3].Enabled = true;
                return;
            }

            progress.Close();
            progress.Dispose();

            
                    
            base.WizardFinish_Click(sender, e);
        }

        public override void WizardNext_Click(object sender, EventArgs e)
        {
            base.WizardNext_Click(sender, e);
        }

        public override void WizardPrevious_Click(object sender, EventArgs e)
        {
            base.WizardPrevious_Click(sender, e);        
        }

        #endregion
    }
}
