using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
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
            var names = new System.Data.DataSet();
            names.Tables.Add("memberNames").Columns.Add("Name");
            LORNEVEX.Server.StandInServer.Instance.Write("Alarms.AlarmList.memberNames", names);
            LORNEVEX.Server.StandInServer.Instance.Write("Alarms.Alarm.memberNames", names);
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
    }
}
