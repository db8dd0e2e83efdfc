/*
 * Drives the Air explorer plug-in's WinForms controls against the shared Plant project and the
 * StandInServer, and checks what they show, send and keep. Most tests reach private fields and
 * handlers by name through the reflection helpers Field and Invoke, so renaming a control field or
 * handler breaks them at run time, not at compile time. Handlers that finish later are started
 * through OnMessageLoop, which pumps a WinForms message loop until a condition holds. Answering
 * closes or answers the dialogs an action opens and returns everything written to Console.Out
 * meanwhile. Tests that call Plant.Configure start from a freshly added Air data source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LORNEVEX.Server;
using LORNEVEX.Shared.Air;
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
        /// <summary>
        /// Plant.Instance is lazy, so the first test in the "cloud" collection to touch it builds
        /// the project, and every later test shares that project and its users. Sharing the
        /// collection with ServerPluginTests keeps xUnit from running these classes in parallel.
        /// </summary>
        private readonly Plant _plant = Plant.Instance.Value;

        /// <summary>
        /// With AutoInstall off, creating a control does not put a
        /// WindowsFormsSynchronizationContext on the test thread. OnMessageLoop installs one only
        /// around the calls that need it.
        /// </summary>
        public ExplorerTests()
        {
            // The runner's own context stays on its thread; there is no message loop here.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        [Fact]
        public void RegisterSignsUpTheNewAccount()
        {
            // Eight random hex digits in the local part give each run an address it has not
            // registered before.
            var register = new ucRegister(false, "", "", "") { Email = "reg" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@plant.example", Password = "pa55word" };
            Assert.True(register.Register().Result);
            // The cloud's mail log must hold a VERIFY_EMAIL entry for exactly this address.
            Assert.Contains(Tuple.Create("VERIFY_EMAIL", register.Email), Cloud.Server.Mails);
            Assert.Equal(28, register.Uid.Length);
        }

        [Fact]
        public void RefreshShowsTheNodeWithTheLicenceIconAndTheSpecialFunctionsSorted()
        {
            _plant.Configure();
            // The plug-in is built for host localhost and the data source Air, which is the name
            // Plant.Configure has just added.
            var explorer = new ExplorerForm("localhost", typeof(AirDatasourceClientPlugin));
            var plugin = new AirDatasourceClientPlugin(explorer, "localhost", "Air");
            plugin.SetExplorerTreeExtendedInformation(explorer);
            TreeNode shown = null;
            // The handler keeps the last node DataSourceUpdate hands over, so the asserts can
            // inspect it once Refresh returns.
            plugin.DataSourceUpdate += (p, node) => shown = node;

            plugin.Refresh();

            Assert.Equal(AirDatasourceClientPluginResources.GetInstance().GetIconIndex("DataSourceError"), shown.ImageIndex);
            // Also requiring a non-zero index stops the previous assert from passing on a default
            // index of 0.
            Assert.NotEqual(0, shown.ImageIndex);
            // The first child node holds the special functions. Comparing their texts with a
            // current-culture sorted copy checks that they are already in order.
            var functions = shown.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
            Assert.Contains("Configure", functions);
            Assert.Equal(functions.OrderBy(n => n, StringComparer.CurrentCulture), functions);
        }

        [Fact]
        public void ConfigureShowsWhatTheServerHoldsAndFinishKeepsIt()
        {
            // With no names, both member-name tables are empty, so the control finds no alarm
            // lists or agents.
            AlarmAgents();
            _plant.Configure(inactive: _plant.Mia.UID);
            // These values are on the server before the control is built. ApplyChanges must write
            // back the same values, not defaults.
            Plant.Call("UpdatePerfAnywConfig", new Hashtable { ["url"] = "http://scada.plant.example", ["promptBrowser"] = false });
            var pending = new Hashtable();

            var control = new ucConfigureControl(new SyncConnection(), "localhost", "Air", pending);
            control.ApplyChanges();

            // The hashtable passed to the constructor must come back as the very same instance,
            // not a copy.
            Assert.Same(pending, control.PendingUsers);
            var browser = (Hashtable)Plant.Call("GetPerfAnywConfig").ReturnObject;
            Assert.Equal("http://scada.plant.example", browser["url"]);
            Assert.Equal(false, browser["promptBrowser"]);
            // Configure stored this password AES-encrypted. After the control has saved,
            // GetSettings must still give it back as plain text.
            Assert.Equal("proxy-pw", ((Hashtable)Plant.Call("GetSettings").ReturnObject)["proxyPassword"]);
            // Even though it is called with an empty list, GetInactiveUsers must return only Mia's
            // uid, the inactive list that Configure set.
            Assert.Equal(new[] { _plant.Mia.UID }, Plant.Call("GetInactiveUsers", new System.Collections.Generic.List<string>()).ReturnObject);
        }

        [Fact]
        public void AnOfflineDataSourceTakesTheUsersAgentBackToNone()
        {
            // Standby is marked offline before the control lists the data sources.
            StandInServer.Instance.SetOffline("Standby", true);
            _plant.Configure();
            using (Form form = Shown(out ucConfigureControl control, "Boilers"))
            {
                var sources = Field<ComboBox>(control, "cbxAdroit");
                var agents = Field<DevExpress.XtraEditors.GridLookUpEdit>(control, "cmbAlarmLists");
                // Alarms is chosen first and its agent Boilers picked, so that switching away has
                // a real value to reset.
                sources.SelectedItem = sources.Items.Cast<DataSourceItem>().First(d => d.Key == "Alarms");
                agents.EditValue = "Boilers";

                sources.SelectedItem = sources.Items.Cast<DataSourceItem>().First(d => d.Key == "Standby");

                // The agent must fall back to the literal text (none), and the agent box must be
                // disabled.
                Assert.Equal("(none)", agents.EditValue);
                Assert.False(agents.Enabled);
            }
        }

        [Fact]
        public void ARefusedTextKeepsTheMessageAndShowsTheServersReason()
        {
            // All three project users are inactive, so the server refuses a text to any of them.
            _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID + "," + _plant.Bob.UID);
            using (Form form = Shown(out ucConfigureControl control))
            {
                var text = Field<RichTextBox>(control, "rtbTextMessage");
                text.Text = "Pump 3 tripped";

                // The click handler is called directly. Answering closes the error box and returns
                // the text it wrote to the console.
                string said = Answering(() => Invoke(control, "btnSend_Click", null, EventArgs.Empty));

                Assert.Contains("Error sending message: This user is either not licenced or de-activated", said);
                // After a failed send, the typed text must stay in the box.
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
                // The new account joins the project only after the control has loaded its users,
                // so only a refresh can list it.
                _plant.Owner.AddUserToProject(lou.UID, lou.Admin.Value, lou.UserDetails.Email, _plant.Pid, "Water Works").Wait();
                try
                {
                    var refresh = Field<Button>(control, "btnRefresh");
                    // Hit-testing the button's centre in its parent checks that no other control
                    // covers it, so a real click would land on it.
                    Assert.Same(refresh, refresh.Parent.GetChildAtPoint(new Point(refresh.Left + refresh.Width / 2, refresh.Top + refresh.Height / 2)));
                    refresh.PerformClick();
                    // _users is the control's private list, and after the click it must hold the
                    // new uid.
                    Assert.Contains(Field<List<AirUser>>(control, "_users"), u => u.Key == lou.UID);
                }
                finally
                {
                    // Deleting the extra user in finally leaves the shared project with its three
                    // members for the other tests.
                    _plant.Owner.DeleteUser(lou.UID, _plant.Pid).Wait();
                }
            }
        }

        [Fact]
        public void ConnectionDetailsShowEvenWhenTheStoredPasswordNoLongerSignsIn()
        {
            _plant.Configure(password: "wrong-password");
            var explorer = new ExplorerForm("localhost", typeof(AirDatasourceClientPlugin));
            var plugin = new AirDatasourceClientPlugin(explorer, "localhost", "Air");

            Form shown = null;
            // The callback stores each new modal form and returns false, so Answering closes it.
            // If no dialog opens, shown stays null and the Text assert throws.
            Answering(() => Invoke(plugin, "ShowConnectionDetails", null, EventArgs.Empty), dialog => (shown = dialog) == null);

            Assert.Equal("Connection Details", shown.Text);
        }

        [Fact]
        public void ApplyingARowsFormatKeepsOtherRowsTokensAndEachCardKeepsTheTagLimit()
        {
            var cards = new CardList();
            var grid = Field<DataGridView>(cards, "dgvDataElements");
            var text = Field<RichTextBox>(cards, "richTextBox1");
            // subs(n) builds n substitutions named Plant.Tank0 upward. Only index 1 has a format,
            // 0.00.
            Func<int, List<Substitution>> subs = n => Enumerable.Range(0, n).Select(i => new Substitution { DEName = "Plant.Tank" + i, Format = i == 1 ? "0.00" : "" }).ToList();

            // With 20 substitutions the grid must offer no new row, while with 13 it must offer
            // one. The tag limit per card is therefore above 13 and at most 20.
            Invoke(cards, "Card_CardClicked", new ProcessDataMessageCard { Subs = subs(20) }, EventArgs.Empty);
            Assert.False(grid.AllowUserToAddRows);
            Invoke(cards, "Card_CardClicked", new ProcessDataMessageCard { Subs = subs(13), MessageText = "{1} and {12:N}" }, EventArgs.Empty);
            Assert.True(grid.AllowUserToAddRows);

            // A header click (row -1) comes before the click on row 1. Afterwards, only the {1}
            // token gains row 1's format 0.00: "{1} and {12:N}" becomes "{1:0.00} and {12:N}", and
            // {12:N} keeps its own format.
            Invoke(cards, "dgvDataElements_CellClick", grid, new DataGridViewCellEventArgs(4, -1));
            Invoke(cards, "dgvDataElements_CellClick", grid, new DataGridViewCellEventArgs(4, 1));
            Assert.Equal("{1:0.00} and {12:N}", text.Text);
        }

        [Fact]
        public void AFailedSignInAfterRegisterIsShownAndLoginCanBeTriedAgain()
        {
            var create = new ucCreateControl { UseDomain = true, DomainName = "PLANT" };
            var login = Field<Button>(create, "btnLogin");
            string email = "reg" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@plant.example";

            // The link handler runs on a message loop that stops once the login button is enabled
            // again, which marks the end of the register and sign-in flow.
            string said = Answering(() => OnMessageLoop(() => Invoke(create, "lnkRegister_LinkClicked", null, null), () => login.Enabled), wizard =>
            {
                // Dialogs other than the Register wizard get false and are closed by Answering.
                if (wizard.Text != "Register") return false;
                // The wizard is typed only as Form here, so its Email and Password are set through
                // reflection before its finish handler runs. Returning true keeps it open for that
                // tick.
                wizard.GetType().GetProperty("Email").SetValue(wizard, email);
                wizard.GetType().GetProperty("Password").SetValue(wizard, "pa55word");
                Invoke(wizard, "WizardFinish_Click", null, EventArgs.Empty);
                return true;
            });

            // The new account is no user of the domain, so it cannot sign in to save its profile.
            Assert.Contains("Failed to save the user details", said);
        }

        [Fact]
        public void AFailedDeleteOrAddOfAProjectEndsItsProgressAndAddCanBeTriedAgain()
        {
            var owner = Cloud.SignedInUser("Pam").Result;
            // This connection has the wrong password, so the delete and add below fail.
            var signedOut = new AirConnection(owner.UserDetails.Email, "wrong-password", false, "", "", "", "");
            var project = new ucProjectControl { AirConnection = signedOut, IsNewProject = false, ProjectId = (string)owner.CreateProject("Mine").Result.ReturnObject };
            var progress = new List<bool>();
            // Each show or hide of the progress is recorded in order as the BoolEventargs value.
            project.progressShowing += (s, e) => progress.Add(((BoolEventargs)e).Value);

            // The loop runs until one show and one hide have arrived, two entries in all. The
            // confirmation is answered with its Yes button, and a box without one, such as the
            // error box, is closed.
            string said = Answering(() => OnMessageLoop(() => Invoke(project, "btnDeleteProject_Click", null, EventArgs.Empty), () => progress.Count == 2),
                                    box =>
                                    {
                                        Button yes = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Contains("Yes"));
                                        yes?.PerformClick();
                                        return yes != null;
                                    });
            // The progress must be shown and then hidden, even though the delete failed.
            Assert.Equal(new[] { true, false }, progress);
            Assert.Contains("Failed to delete the project completely", said);

            project.IsNewProject = true;
            project.ProjectName = "Mine again";
            // Counting on from 2, the add must also give one show and one hide, reaching 4.
            said = Answering(() => OnMessageLoop(() => Invoke(project, "btnAddProject_Click", null, EventArgs.Empty), () => progress.Count == 4));
            Assert.Contains("Failed to create the project", said);
            // The add button must be enabled again so that the user can retry.
            Assert.True(Field<Button>(project, "btnAddProject").Enabled);
        }

        /// <summary>The data source Alarms has these alarm lists and agents.</summary>
        private static void AlarmAgents(params string[] agents)
        {
            // The AlarmList and Alarm member-name items get the same one-column table, with one
            // row per name given.
            var names = new System.Data.DataSet();
            names.Tables.Add("memberNames").Columns.Add("Name");
            foreach (string agent in agents) names.Tables[0].Rows.Add(agent);
            StandInServer.Instance.Write("Alarms.AlarmList.memberNames", names);
            StandInServer.Instance.Write("Alarms.Alarm.memberNames", names);
        }

        /// <summary>The Configure control in a shown form, as the wizard shows it; the data source Alarms has the agents.</summary>
        private static Form Shown(out ucConfigureControl control, params string[] agents)
        {
            // The agents are written before the control that loads them is created.
            AlarmAgents(agents);
            control = new ucConfigureControl(new SyncConnection(), "localhost", "Air", new Hashtable());
            // The form is sized to the control and shown, so the control's children get real
            // positions for hit-testing.
            var form = new Form { ClientSize = control.Size };
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField sees only non-public instance fields of the runtime type. An unknown name
            // makes it return null, so the call throws NullReferenceException, and a wrong T
            // throws InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Invoke(object owner, string method, params object[] args)
        {
            // This returns when the method returns, and an exception from it arrives wrapped in
            // TargetInvocationException. Work the handler posts to a synchronization context runs
            // only while a loop pumps messages.
            owner.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Starts an async handler on this thread's message loop and runs the loop until done.</summary>
        private static void OnMessageLoop(Action start, Func<bool> done)
        {
            // The current context is saved so that finally can restore it. While the
            // WindowsFormsSynchronizationContext is installed, posted continuations queue as
            // window messages.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                start();
                // Each poll first runs DoEvents to process queued messages and then checks done.
                // Plant.WaitFor sleeps 100 ms between polls and fails the test after 30 s.
                Plant.WaitFor(() => { Application.DoEvents(); return done(); }, 30);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// Runs the action, closing each dialog it shows unless answer, at the dialog's first
        /// sight, answers it; gives what the message boxes said.
        /// </summary>
        private static string Answering(Action action, Func<Form, bool> answer = null)
        {
            // Console output is redirected for the whole action and restored in finally, even if
            // the action throws.
            TextWriter console = Console.Out;
            var said = new StringWriter();
            Console.SetOut(said);
            var answered = new HashSet<Form>();
            // A WinForms timer ticks only while messages are pumped, for example inside a modal
            // dialog's own loop or during DoEvents. That is enough to reach dialogs that block the
            // action.
            var closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f =>
            {
                // answered.Add is false for a form seen before, so answer runs once per form. A
                // form the callback declines, or any form when there is no callback, is closed at
                // once. An answered form is left for that tick and closed on a later tick if it is
                // still open.
                if (answer == null || !answered.Add(f) || !answer(f)) f.Close();
            });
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
