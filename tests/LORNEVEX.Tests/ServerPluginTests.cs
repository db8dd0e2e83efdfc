/*
 * Builds one cloud project with three members plus the Air server plug-in, and checks the
 * plug-in's special functions end to end. The checks cover configuration and its persistence,
 * connection and licence data, user activation, invites, text messages, and alarm and process-data
 * notifications. Plant.Call packs each call into a FunctionXMLDOM, runs it on a thread-pool thread
 * and unwraps the nested result. Configure removes and re-adds the Air data source and waits for
 * the plug-in's init thread, so each test starts from a fresh configuration over the same project.
 * Notifications are read back from Cloud.Server.Messages by topic suffix, and several tests wait
 * out the plug-in's delays and run for tens of seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using CloudStandIn;
using LORNEVEX.Server;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Settings;
using LORNEVEX.Shared.XML;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using AirPlugin = LORNEVEX.Server.AirDatasourcePlugin.AirDatasourcePlugin;

namespace LORNEVEX.Tests
{
    /// <summary>
    /// A project in the stand-in cloud with its owner and two members, and the Air plug-in in the
    /// stand-in server, called as the explorer calls it.
    /// </summary>
    public class Plant
    {
        /// <summary>
        /// Lazy builds one Plant per test run, on first use. Building it on the thread pool keeps
        /// the blocking .Result and .Wait calls in the constructor off the caller's synchronization
        /// context.
        /// </summary>
        public static readonly Lazy<Plant> Instance = new Lazy<Plant>(() => System.Threading.Tasks.Task.Run(() => new Plant()).Result);

        public readonly AirConnection Owner, Mia, Bob;
        public readonly string Pid;

        private Plant()
        {
            // Each run gets its own temporary configuration folder. The trailing separator matters
            // because later paths are built by concatenating onto it, as the configuration.xml
            // path in the first server test shows.
            GeneralSettings.ActiveConfigurationPath = Path.Combine(Path.GetTempPath(), "air-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            StandInServer.Instance.RegisterPluginType(typeof(AirPlugin));
            // A random six-hex-digit suffix after a fixed prefix gives each run fresh phone
            // numbers. Bob is signed in without one.
            Owner = Cloud.SignedInUser("Olga", "+2711" + Guid.NewGuid().ToString("N").Substring(0, 6)).Result;
            Mia = Cloud.SignedInUser("Mia", "+2712" + Guid.NewGuid().ToString("N").Substring(0, 6)).Result;
            Bob = Cloud.SignedInUser("Bob").Result;
            Pid = (string)Owner.CreateProject("Water Works").Result.ReturnObject;
            foreach (AirConnection user in new[] { Owner, Mia, Bob })
            {
                // All three users, Owner included, are added as project users, which is why the
                // project has three users.
                Owner.AddUserToProject(user.UID, user.Admin.Value, user.UserDetails.Email, Pid, "Water Works").Wait();
            }
        }

        public static MethodReturnInfo Call(string function, params object[] args)
        {
            var call = new FunctionXMLDOM { Name = function };
            // Parameters are named p0, p1 and so on by position. Each is added empty first and
            // then set by its index.
            for (int i = 0; i < args.Length; i++)
            {
                call.AddParam("p" + i, "");
                call.SetParamValue(i, args[i]);
            }
            // The server runs special functions on its own threads, not on the test's context.
            MethodReturnInfo outer = System.Threading.Tasks.Task.Run(() => StandInServer.Instance.CallSpecialFunction("Air", call)).Result;
            // Only the outer result is asserted here. The inner MethodReturnInfo is the function's
            // own result, which may be a failure that callers check.
            Assert.True(outer.Success, outer.ReturnInformation);
            return (MethodReturnInfo)outer.ReturnObject;
        }

        /// <summary>Adds the Air data source afresh and configures it as the add wizard does.</summary>
        public void Configure(string password = "pa55word", string domain = null, string inactive = "")
        {
            // Removing first means every call builds a new plug-in instance, which AddDataSource
            // then adds.
            StandInServer.Instance.RemoveDataSource("Air");
            Assert.True(StandInServer.Instance.AddDataSource("Air", "Air", "").Success);
            var settings = new Hashtable
            {
                ["userDetails"] = new UserDetails { Email = Owner.UserDetails.Email, Password = password }.ToEncryptedString(),
                ["projectName"] = "Water Works",
                ["projectId"] = Pid,
                ["proxyEnabled"] = false,
                ["proxyAddress"] = "",
                ["proxyUserName"] = "",
                ["proxyPassword"] = UserDetails.EncryptStringToBytes_Aes("proxy-pw", "<proxy-password-key>"),
                ["InactiveUsers"] = inactive
            };
            if (domain != null)
            {
                settings["domainName"] = domain;
                // The domain file lists Owner and Bob under the domain and leaves out Mia, which
                // the text-message test relies on.
                File.WriteAllText("domain-users.txt", domain + " " + Owner.UserDetails.Email + "\n" + domain + " " + Bob.UserDetails.Email + "\n");
            }
            Assert.True(Call("Configure", settings).Success);
            // The plug-in initialises on its own thread, so Configure returns only once that work
            // is done.
            WaitForInit();
        }

        /// <summary>Waits until the plug-in has signed in, loaded its users and started monitoring.</summary>
        public static void WaitForInit()
        {
            // _initThread is read from the live plug-in instance by reflection. The wait ends when
            // the field is null, is not a Thread, or holds a thread that has finished.
            var init = typeof(AirPlugin).GetField("_initThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            WaitFor(() => !(init.GetValue(StandInServer.Instance.GetDataSource("Air")) as Thread)?.IsAlive ?? true);
        }

        public List<AirUser> Users()
        {
            MethodReturnInfo users = Call("GetProjectUsers");
            Assert.True(users.Success, users.ReturnInformation);
            // GetProjectUsers returns the users as a JSON string.
            return JsonConvert.DeserializeObject<List<AirUser>>((string)users.ReturnObject);
        }

        public static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            // The condition is polled every 100 ms. The first failed check after the deadline
            // fails the test with "timed out"; the default wait is 10 s.
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(100);
            }
        }

        public static Tuple<string, JObject>[] MessagesTo(string uid)
        {
            // ToArray takes a copy first, so the filter runs over a fixed list while messages may
            // still be arriving. The suffix match also catches prefixed topics such as i_, a_ and
            // pid_a_1_.
            return Cloud.Server.Messages.ToArray().Where(m => m.Item1.EndsWith(uid)).ToArray();
        }
    }

    [Collection("cloud")]
    public class ServerPluginTests
    {
        private readonly Plant _plant = Plant.Instance.Value;

        [Fact]
        public void ConfigureStoresSignsInAndSavesAFileANewInstanceReadsAndRemovalBacksItUp()
        {
            _plant.Configure(domain: "PLANT");
            // The three users are Owner, Mia and Bob.
            Assert.Equal(3, _plant.Users().Count);
            Assert.Equal("PLANT", Plant.Call("GetDomainName").ReturnObject);
            var settings = (Hashtable)Plant.Call("GetSettings").ReturnObject;
            Assert.Equal("proxy-pw", settings["proxyPassword"]);
            Assert.Equal("PLANT", settings["domainName"]);

            // configuration.xml lives in a folder named after the data source, under the run's
            // configuration path.
            string file = GeneralSettings.ActiveConfigurationPath + "Air" + Path.DirectorySeparatorChar + "configuration.xml";
            Assert.True(Plant.Call("Save").Success);
            Assert.Contains(_plant.Pid, File.ReadAllText(file));

            // The static _persistance field is cleared before a second instance is created, so
            // that instance's project name and admin must come from the saved file.
            typeof(AirPlugin).Assembly.GetType("LORNEVEX.Server.AirDatasourcePlugin.Persistance")
                .GetField("_persistance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var again = new AirPlugin("Again");
            Assert.Equal("Water Works", again.GetProjectName().ReturnObject);
            Assert.Equal(_plant.Owner.UserDetails.Email, again.GetAdminUser().ReturnObject);
            again.Dispose();

            // Removing the data source must delete configuration.xml and leave
            // configuration_old.xml holding the project id.
            StandInServer.Instance.RemoveDataSource("Air");
            Assert.False(File.Exists(file));
            Assert.Contains(_plant.Pid, File.ReadAllText(Path.Combine(Path.GetDirectoryName(file), "configuration_old.xml")));
        }

        [Fact]
        public void ConnectionProjectAndLicenceInformation()
        {
            // A wrong stored password makes CheckAirConnection fail with INVALID_PASSWORD.
            _plant.Configure(password: "wrong-password");
            var check = Plant.Call("CheckAirConnection");
            Assert.False(check.Success);
            Assert.Equal("INVALID_PASSWORD", check.ReturnInformation);

            // New login details reach the running plug-in's sign-in.
            var settings = new Hashtable { ["userDetails"] = new UserDetails { Email = _plant.Owner.UserDetails.Email, Password = "pa55word" }.ToEncryptedString() };
            // Only userDetails is sent here, and the wait lets the plug-in sign in again with the
            // correct password.
            Plant.Call("Configure", settings);
            Plant.WaitForInit();
            Assert.True(Plant.Call("CheckAirConnection").Success);

            var info = (Hashtable)Plant.Call("GetProjectInfo").ReturnObject;
            Assert.Equal(_plant.Pid, info["ProjectId"]);
            Assert.Equal("Water Works", Plant.Call("GetProjectName").ReturnObject);
            Assert.Equal(_plant.Owner.UserDetails.Email, Plant.Call("GetAdminUser").ReturnObject);
            Assert.Equal("", Plant.Call("GetDomainName").ReturnObject);

            // The licence string returned is parsed by LicenseInfo, which must give a count of 1
            // and an expiry year of 1.
            var licence = new LicenseInfo((string)Plant.Call("GetLicenseInfo").ReturnObject);
            Assert.Equal(1, licence.Count);
            Assert.Equal(1, licence.ExpiryDate.Year);

            // Another account's details take a new connection at once: Mia owns no project.
            Plant.Call("Configure", new Hashtable { ["userDetails"] = new UserDetails { Email = _plant.Mia.UserDetails.Email, Password = "pa55word" }.ToEncryptedString() });
            Plant.WaitForInit();
            Assert.False(Plant.Call("GetProjectInfo").Success);
        }

        [Fact]
        public void UsersAreLicensedByTheCountAndActivatedByTheInactiveList()
        {
            // Owner and Mia are inactive, so only Bob is both activated and licensed.
            _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID);
            var users = _plant.Users().ToDictionary(u => u.Key);
            Assert.True(users[_plant.Bob.UID].Activated && users[_plant.Bob.UID].Licensed);
            Assert.False(users[_plant.Mia.UID].Activated || users[_plant.Mia.UID].Licensed);

            // SetInactiveUsers replaces the list, and GetInactiveUsers must return it in the order
            // it was given.
            Plant.Call("SetInactiveUsers", new List<string> { _plant.Bob.UID, _plant.Owner.UID });
            Assert.Equal(new[] { _plant.Bob.UID, _plant.Owner.UID }, (List<string>)Plant.Call("GetInactiveUsers", new List<string>()).ReturnObject);
            users = _plant.Users().ToDictionary(u => u.Key);
            // After the swap, Mia is enabled and Bob is not.
            Assert.True(users[_plant.Mia.UID].Enabled);
            Assert.False(users[_plant.Bob.UID].Enabled);
        }

        [Fact]
        public void InvitesReachTheUsersTopicsAndUsersAreAddedAndDeleted()
        {
            _plant.Configure();
            // The arguments are code, uid, email and phone. Inviting by uid returns the user's
            // info as JSON, which supplies the phone number used for the third invite.
            var invited = JsonConvert.DeserializeObject<UserInfo>((string)Plant.Call("InviteUser", "11111", _plant.Mia.UID).ReturnObject);
            Assert.Equal("Mia", invited.fields.firstname.stringValue);
            Plant.Call("InviteUser", "22222", null, _plant.Mia.UserDetails.Email);
            Plant.Call("InviteUser", "33333", null, null, invited.fields.contactNum.stringValue);
            // The wait ends when the phone invite appears exactly once on Mia's a_ topic with
            // OTP:33333 in Data.
            Plant.WaitFor(() => Plant.MessagesTo("_" + _plant.Mia.UID).Count(m => m.Item1 == "a_" + _plant.Mia.UID && ((string)m.Item2["data"]["Data"]).Contains("OTP:33333")) == 1);
            // An invite by uid goes to the i_ topic with "OTP: " in Body, while invites by email
            // or phone go to a_ with "OTP:" in Data.
            Assert.Contains(Plant.MessagesTo(_plant.Mia.UID), m => m.Item1 == "i_" + _plant.Mia.UID && ((string)m.Item2["data"]["Body"]).Contains("OTP: 11111"));
            Assert.Contains(Plant.MessagesTo(_plant.Mia.UID), m => m.Item1 == "a_" + _plant.Mia.UID && ((string)m.Item2["data"]["Data"]).Contains("OTP:22222"));
            // With an empty uid string, the invite is still found by the email.
            Assert.True(Plant.Call("InviteUser", "66666", "", _plant.Mia.UserDetails.Email).Success);
            Assert.Contains(Plant.MessagesTo(_plant.Mia.UID), m => m.Item1 == "a_" + _plant.Mia.UID && ((string)m.Item2["data"]["Data"]).Contains("OTP:66666"));
            // An unknown email or phone number gives a null result.
            Assert.Null(Plant.Call("InviteUser", "44444", null, "nobody@example.org").ReturnObject);
            Assert.Null(Plant.Call("InviteUser", "55555", null, null, "+27990000000").ReturnObject);

            // Mia gets an alarm row first, so DeleteUser must also remove her uid from the alarm
            // configuration.
            Plant.Call("UpdateAlarmConfig", AlarmTable(_plant.Mia.UID, 0));
            Assert.True(Plant.Call("DeleteUser", _plant.Mia.UID).Success);
            Assert.DoesNotContain(_plant.Users(), u => u.Key == _plant.Mia.UID);
            Assert.DoesNotContain(_plant.Mia.UID, (string)Plant.Call("GetAlarmConfig").ReturnObject);

            // AddUser takes uid, name and email, and restores Mia so that the shared project has
            // three users again.
            Assert.True(Plant.Call("AddUser", _plant.Mia.UID, "Mia Tester", _plant.Mia.UserDetails.Email).Success);
            Assert.Contains(_plant.Users(), u => u.Key == _plant.Mia.UID);
        }

        [Fact]
        public void TextMessagesReachOnlyLicensedActivatedDomainUsers()
        {
            try
            {
                // Owner and Mia are inactive, and the domain file lists only Owner and Bob.
                _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID, domain: "PLANT");
                Assert.True(Plant.Call("SendTextMessageToUsers", new List<string> { _plant.Bob.UID }, "Pump 3 tripped", "Olga").Success);
                // A text to Bob arrives on the project's pid_a_1_uid topic.
                Assert.Contains(Plant.MessagesTo(_plant.Bob.UID), m => m.Item1 == _plant.Pid + "_a_1_" + _plant.Bob.UID && ((string)m.Item2["data"]["Data"]).Contains("Pump 3 tripped"));
                Assert.Equal("This user is either not licenced or de-activated", Plant.Call("SendTextMessageToUsers", new List<string> { _plant.Mia.UID }, "x", "Olga").ReturnInformation);

                // Mia is now activated but is missing from the domain file, so the refusal changes
                // to the domain reason.
                Plant.Call("SetInactiveUsers", new List<string> { _plant.Owner.UID, _plant.Bob.UID });
                var outside = Plant.Call("SendTextMessageToUsers", new List<string> { _plant.Mia.UID }, "x", "Olga");
                Assert.Equal("The target user could not be validated against the domain", outside.ReturnInformation);
            }
            finally
            {
                // The domain file is deleted even when an assert fails.
                File.Delete("domain-users.txt");
            }
        }

        [Fact]
        public void ActiveAlarmsAtOrAboveTheUsersPriorityReachTheUser()
        {
            // AlarmList(12, 5) gives twelve active alarms of priority 5 plus one inactive row.
            StandInServer.Instance.Write("Alarms.Boilers.alarmList", AlarmList(12, 5));
            _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID);
            // Bob gets alarms from Alarms/Boilers at priority 3 or above.
            Plant.Call("UpdateAlarmConfig", AlarmTable(_plant.Bob.UID, 3));
            Assert.Contains(_plant.Bob.UID, (string)Plant.Call("GetAlarmConfig").ReturnObject);

            Plant.Call("TriggerAlarmUpdates");
            Plant.WaitFor(() => AlarmMessages().Any(m => (string)m["Body"] == "10 alarms @ Water Works"));
            // The twelve active priority-5 alarms give the body "10 alarms" and ten entries in
            // Data.
            Assert.Equal(10, JObject.Parse((string)AlarmMessages().Last()["Data"])["alarmEntries"].Count());

            // Through the subscription once the plug-in has subscribed (it waits 10 s first).
            Thread.Sleep(11000);
            // AlarmList(2, 2) holds priority 2, below Bob's 3, so the next body must read 0
            // alarms. Each poll triggers an update again until it does.
            StandInServer.Instance.Write("Alarms.Boilers.alarmList", AlarmList(2, 2));
            Plant.WaitFor(() => Plant.Call("TriggerAlarmUpdates").Success && (string)AlarmMessages().Last()["Body"] == "0 alarms @ Water Works");
            // AlarmList(3, 4) gives three alarms at priority 4, which must all reach Bob as "3
            // alarms".
            StandInServer.Instance.Write("Alarms.Boilers.alarmList", AlarmList(3, 4));
            Plant.WaitFor(() => Plant.Call("TriggerAlarmUpdates").Success && (string)AlarmMessages().Last()["Body"] == "3 alarms @ Water Works");
            Assert.Contains("Boiler 2 too hot", (string)AlarmMessages().Last()["Data"]);
        }

        private JToken[] AlarmMessages()
        {
            // Alarm messages are those on Bob's project topic whose Body contains " alarms @ ".
            return Plant.MessagesTo(_plant.Pid + "_a_1_" + _plant.Bob.UID).Select(m => m.Item2["data"]).Where(d => ((string)d["Body"]).Contains(" alarms @ ")).ToArray();
        }

        [Fact]
        public void ProcessDataMessagesAreFormattedAndSentWhenTheTriggerChangesAtMostOnceAMinute()
        {
            StandInServer.Instance.Write("Plant.Tank1.Name", "North");
            StandInServer.Instance.Write("Plant.Tank1.Level", 3.14159);
            // A Bad status on this element must make {2} read BAD.
            StandInServer.Instance.Write("Plant.Tank1.Pump", 0, DataElement.DataElementStatus.Bad);
            StandInServer.Instance.Write("Plant.Tank1.Trigger", 0);
            var subs = new[] { "Plant.Tank1.Name", "Plant.Tank1.Level", "Plant.Tank1.Pump" }.Select(n => new Substitution { DEName = n, Format = "" }).ToList();
            var users = new List<AirUser> { new AirUser(_plant.Bob.UID, "Bob Tester", "") };
            string config = new ProcessDataConfig("Tank {0} at {1:0.0} m, pump {2}", "Plant.Tank1.Trigger", subs, users).XMLSerialize().ToString();
            _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID);

            // {1:0.0} turns 3.14159 into 3.1.
            Assert.Equal("Tank North at 3.1 m, pump BAD", Plant.Call("BuildProcessDataMessage", config).ReturnObject);
            string broken = new ProcessDataConfig("Tank {7}", "", subs, users).XMLSerialize().ToString();
            // The template uses index 7 but there are only three substitutions, so the result is
            // "Format error: " followed by the template.
            Assert.Equal("Format error: Tank {7}", Plant.Call("BuildProcessDataMessage", broken).ReturnObject);

            Plant.Call("UpdateProcessDataConfig", new List<string> { config });
            Assert.Equal(new List<string> { config }, (List<string>)Plant.Call("GetProcessDataConfig").ReturnObject);
            // After 11 s with the trigger unchanged, no message may have been sent.
            Thread.Sleep(11000);
            Assert.Empty(ProcessDataMessages());

            // Changing the trigger from 0 to 1 sends one message.
            StandInServer.Instance.Write("Plant.Tank1.Trigger", 1);
            Plant.WaitFor(() => ProcessDataMessages().Length == 1);
            StandInServer.Instance.Write("Plant.Tank1.Level", 2.0);
            StandInServer.Instance.Write("Plant.Tank1.Trigger", 2);
            // A second change within the minute sends nothing at once, so after 2 s there is still
            // one message. The second arrives within 65 s and shows the new level 2.0.
            Thread.Sleep(2000);
            Assert.Single(ProcessDataMessages());
            Plant.WaitFor(() => ProcessDataMessages().Length == 2, 65);
            Assert.Contains("Tank North at 2.0 m", (string)ProcessDataMessages()[1]["Data"]);
        }

        private JToken[] ProcessDataMessages()
        {
            // Process-data messages are those on Bob's project topic whose Body starts with
            // "Process data update".
            return Plant.MessagesTo(_plant.Pid + "_a_1_" + _plant.Bob.UID).Select(m => m.Item2["data"]).Where(d => ((string)d["Body"]).StartsWith("Process data update")).ToArray();
        }

        [Fact]
        public void WebBrowserSettingsAndProjectVersionAreKeptInTheProject()
        {
            _plant.Configure();
            Plant.Call("UpdatePerfAnywConfig", new Hashtable { ["url"] = "http://scada.plant.example", ["promptBrowser"] = false });
            var config = (Hashtable)Plant.Call("GetPerfAnywConfig").ReturnObject;
            Assert.Equal("http://scada.plant.example", config["url"]);
            Assert.Equal(false, config["promptBrowser"]);

            Assert.True(Plant.Call("UpdateProjectVersion", _plant.Pid, 2).Success);
            // ProjectVersion comes back as the string "2".
            Assert.Equal("2", ((Hashtable)Plant.Call("GetProjectInfo").ReturnObject)["ProjectVersion"]);
            // The version goes back to 1, so the shared project is unchanged for other tests.
            Plant.Call("UpdateProjectVersion", _plant.Pid, 1);
        }

        [Fact]
        public void WithoutALicenceTheWarningReachesTheUserAndTheNodeShowsTheError()
        {
            // Messages already sent to Bob are counted first, so only warnings from this
            // configuration are checked.
            int before = Plant.MessagesTo(_plant.Bob.UID).Length;
            _plant.Configure(inactive: _plant.Owner.UID + "," + _plant.Mia.UID);
            Plant.WaitFor(() => Plant.MessagesTo(_plant.Bob.UID).Skip(before).Any(m => ((string)m.Item2["data"]["Data"]).Contains("running without a valid Air license")));

            // The first node of the data source's tree holds an InfoDataElement whose IconKey must
            // be DataSourceError.
            var tree = (NodeDataElementCollection)StandInServer.Instance.GetDataSource("Air").GetDataElementList().ReturnObject;
            Assert.Equal("DataSourceError", ((InfoDataElement)tree[0].Value).IconKey);
        }

        internal static string AlarmTable(string user, int priority)
        {
            // One row grants a user alarms from data source Alarms, agent Boilers, at the given
            // priority. WriteXml with WriteSchema puts the table's schema into the same XML
            // string.
            var table = new DataTable("AlarmConfiguration");
            foreach (string column in new[] { "user", "ds", "agent", "priority" }) table.Columns.Add(column);
            table.Rows.Add(user, "Alarms", "Boilers", priority.ToString());
            var writer = new StringWriter();
            table.WriteXml(writer, XmlWriteMode.WriteSchema);
            return writer.ToString();
        }

        internal static DataSet AlarmList(int count, int priority)
        {
            // There are count active, unacknowledged rows with alarm times one minute apart, plus
            // one inactive row that must never be counted.
            var table = new DataTable("AlarmList");
            table.Columns.Add("Name");
            table.Columns.Add("Description");
            table.Columns.Add("Priority", typeof(int));
            table.Columns.Add("Alarm Time");
            table.Columns.Add("Active", typeof(bool));
            table.Columns.Add("Acknowledged", typeof(bool));
            for (int i = 0; i < count; i++)
            {
                table.Rows.Add("Boiler" + i, "Boiler " + i + " too hot", priority, "2026-12-14 10:" + i.ToString("00") + ":00", true, false);
            }
            table.Rows.Add("Inactive", "Cleared alarm", priority, "2026-12-14 09:00:00", false, false);
            var set = new DataSet();
            set.Tables.Add(table);
            return set;
        }
    }
}
