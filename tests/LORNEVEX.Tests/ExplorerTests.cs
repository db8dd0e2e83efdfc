using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LORNEVEX.Server;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.Communication;
using LORNEVEX.UI.AirDatasourcePlugin;
using LORNEVEX.UI.AirDatasourcePlugin.Controls;
using LORNEVEX.UI.Explorer;
using Xunit;

namespace LORNEVEX.Tests
{
    /// <summary>The explorer plug-in in the stand-in explorer; needs an X display.</summary>
    [Collection("cloud")]
    public class ExplorerTests
    {
        private readonly Plant _plant = Plant.Instance.Value;

        public ExplorerTests()
        {
            // The runner's own context stays on its thread; there is no message loop here.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        [Fact]
        public void RegisterSignsUpTheNewAccount()
        {
            var register = new ucRegister(false, "", "", "") { Email = "reg" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@plant.example", Password = "pa55word" };
            Assert.True(register.Register().Result);
            Assert.Contains(Tuple.Create("VERIFY_EMAIL", register.Email), Cloud.Server.Mails);
            Assert.Equal(28, register.Uid.Length);
        }

        [Fact]
        public void RefreshShowsTheNodeWithTheLicenceIconAndTheSpecialFunctionsSorted()
        {
            _plant.Configure();
            var explorer = new ExplorerForm("localhost", typeof(AirDatasourceClientPlugin));
            var plugin = new AirDatasourceClientPlugin(explorer, "localhost", "Air");
            plugin.SetExplorerTreeExtendedInformation(explorer);
            TreeNode shown = null;
            plugin.DataSourceUpdate += (p, node) => shown = node;

            plugin.Refresh();

            Assert.Equal(AirDatasourceClientPluginResources.GetInstance().GetIconIndex("DataSourceError"), shown.ImageIndex);
            Assert.NotEqual(0, shown.ImageIndex);
            var functions = shown.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
            Assert.Contains("Configure", functions);
            Assert.Equal(functions.OrderBy(n => n, StringComparer.CurrentCulture), functions);
        }

        [Fact]
        public void ConfigureShowsWhatTheServerHoldsAndFinishKeepsIt()
        {
            AlarmAgents();
            _plant.Configure(inactive: _plant.Mia.UID);
            Plant.Call("UpdatePerfAnywConfig", new Hashtable { ["url"] = "http://scada.plant.example", ["promptBrowser"] = false });
            var pending = new Hashtable();

            var control = new ucConfigureControl(new SyncConnection(), "localhost", "Air", pending);
            control.ApplyChanges();

            Assert.Same(pending, control.PendingUsers);
            var browser = (Hashtable)Plant.Call("GetPerfAnywConfig").ReturnObject;
            Assert.Equal("http://scada.plant.example", browser["url"]);
            Assert.Equal(false, browser["promptBrowser"]);
            Assert.Equal("proxy-pw", ((Hashtable)Plant.Call("GetSettings").ReturnObject)["proxyPassword"]);
            Assert.Equal(new[] { _plant.Mia.UID }, Plant.Call("GetInactiveUsers", new System.Collections.Generic.List<string>()).ReturnObject);
        }

        [Fact]
        public void AnOfflineDataSourceTakesTheUsersAgentBackToNone()
        {
            StandInServer.Instance.SetOffline("Standby", true);
            _plant.Configure();
            using (Form form = Shown(out ucConfigureControl control, "Boilers"))
            {
                var sources = Field<ComboBox>(control, "cbxAdroit");
                var agents = Field<DevExpress.XtraEditors.GridLookUpEdit>(control, "cmbAlarmLists");
                sources.SelectedItem = sources.Items.Cast<DataSourceItem>().First(d => d.Key == "Alarms");
                agents.EditValue = "Boilers";

                sources.SelectedItem = sources.Items.Cast<DataSourceItem>().First(d => d.Key == "Standby");

                Assert.Equal("(none)", agents.EditValue);
                Assert.False(agents.Enabled);
            }
        }

        [Fact]
        public void ARefusedTextKeepsTheMessageAndShowsTheServersReason()
        {
            _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID + "," + _plant.Bob.UID);
            using (Form form = Shown(out ucConfigureControl control))
            {
                var text = Field<RichTextBox>(control, "rtbTextMessage");
                text.Text = "Pump 3 tripped";

                string said = Answering(() => typeof(ucConfigureControl).GetMethod("btnSend_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty }));

                Assert.Contains("Error sending message: This user is either not licenced or de-activated", said);
                Assert.Equal("Pump 3 tripped", text.Text);
            }
        }

        [Fact]
        public void RefreshCanBeClickedAndListsAUserWhoJoinedMeanwhile()
        {
            _plant.Configure();
            var lou = Cloud.SignedInUser("Lou").Result;
            using (Form form = Shown(out ucConfigureControl control))
            {
                _plant.Owner.AddUserToProject(lou.UID, lou.Admin.Value, lou.UserDetails.Email, _plant.Pid, "Water Works").Wait();
                try
                {
                    var refresh = Field<Button>(control, "btnRefresh");
                    Assert.Same(refresh, refresh.Parent.GetChildAtPoint(new Point(refresh.Left + refresh.Width / 2, refresh.Top + refresh.Height / 2)));
                    refresh.PerformClick();
                    Assert.Contains(Field<List<AirUser>>(control, "_users"), u => u.Key == lou.UID);
                }
                finally
                {
                    _plant.Owner.DeleteUser(lou.UID, _plant.Pid).Wait();
                }
            }
        }

        /// <summary>The data source Alarms has these alarm lists and agents.</summary>
        private static void AlarmAgents(params string[] agents)
        {
            var names = new System.Data.DataSet();
            names.Tables.Add("memberNames").Columns.Add("Name");
            foreach (string agent in agents) names.Tables[0].Rows.Add(agent);
            StandInServer.Instance.Write("Alarms.AlarmList.memberNames", names);
            StandInServer.Instance.Write("Alarms.Alarm.memberNames", names);
        }

        /// <summary>The Configure control in a shown form, as the wizard shows it; the data source Alarms has the agents.</summary>
        private static Form Shown(out ucConfigureControl control, params string[] agents)
        {
            AlarmAgents(agents);
            control = new ucConfigureControl(new SyncConnection(), "localhost", "Air", new Hashtable());
            var form = new Form { ClientSize = control.Size };
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Runs the action, closing each message box it shows; gives what the boxes said.</summary>
        private static string Answering(Action action)
        {
            TextWriter console = Console.Out;
            var said = new StringWriter();
            Console.SetOut(said);
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
            closer.Start();
            try
            {
                action();
            }
            finally
            {
                closer.Dispose();
                Console.SetOut(console);
            }
            return said.ToString();
        }
    }
}
