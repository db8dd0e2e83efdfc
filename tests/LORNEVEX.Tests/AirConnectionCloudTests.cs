/*
 * Tests AirConnection's sign-up, sign-in, password reset, project, user lookup, token renewal and
 * notification calls end to end against a CloudServer that runs in the same process. The Cloud
 * helper starts one server on first use, shared by the whole run, and points the static
 * AirConnection.CloudAddress at it. SignedInUser gives each test a fresh account with a written
 * profile, so tests share no users. Results are checked both through the connection and through
 * what the server records in its Mails and Messages lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CloudStandIn;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Air.Objects;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LORNEVEX.Tests
{
    /// <summary>
    /// One stand-in cloud on a free port for the whole run; AirConnection is pointed at it.
    /// </summary>
    public static class Cloud
    {
        /// <summary>
        /// Lazy runs this factory once, on first use of Server, and by default lets only one thread
        /// run it, so tests that start together still share one server.
        /// </summary>
        private static readonly Lazy<CloudServer> _server = new Lazy<CloudServer>(() =>
        {
            // Port 0 makes the system pick a free port; the listener is stopped at once so the
            // CloudServer can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new CloudServer(port, TextWriter.Null);
            server.Start();
            AirConnection.CloudAddress = server.Address;
            return server;
        });

        public static CloudServer Server => _server.Value;

        /// <summary>Registers a new account with its profile and returns a signed-in connection.</summary>
        public static async Task<AirConnection> SignedInUser(string first, string phone = "")
        {
            // Forces the server to start, and so sets CloudAddress, before the static Register
            // call below, which uses no connection object.
            _ = Server;
            // A GUID in N format is 32 hex digits, and its first 8 make each address new: "Ann"
            // gives "ann" plus 8 hex digits plus "@plant.example". Repeated calls with one name
            // therefore never meet EMAIL_EXISTS.
            string email = first.ToLower() + Guid.NewGuid().ToString("N").Substring(0, 8) + "@plant.example";
            var signup = await AirConnection.Register(new { email, password = "pa55word", returnSecureToken = true }, false, "", "", "");
            // localId in the sign-up JSON is the new account's uid; it goes into the profile and
            // later equals connection.UID.
            string uid = (string)JObject.Parse(await signup.Content.ReadAsStringAsync())["localId"];
            var connection = new AirConnection(email, "pa55word", false, "", "", "", "");
            // Phone, first name, the fixed surname Tester, Mining, uid and email, in that order;
            // tests read back "Ann Tester" and firstname "Mia" from it.
            var profile = new UpdateUserInfoRequest(Tuple.Create(new Content<string>(phone), new Content<string>(first), new Content<string>("Tester"),
                                                                 new Content<string>("Mining"), new Content<string>(uid), new Content<string>(email)));
            var written = await connection.UpdateUserInfo(AirConnection.ConvertToContent(profile, ""), uid);
            // A failed write puts the server's ReturnInformation in the test output.
            Assert.True(written.Success, written.ReturnInformation);
            Assert.True((await connection.Login()).Success);
            return connection;
        }
    }

    /// <summary>
    /// xUnit runs the classes of one collection one after another. This matters because tests read
    /// the shared server's last messages, which concurrent sends would change.
    /// </summary>
    [Collection("cloud")]
    public class AirConnectionCloudTests
    {
        /// <summary>
        /// The one shared server, so Mails and Messages also hold other tests' entries; assertions
        /// filter by address, uid or count.
        /// </summary>
        private readonly CloudServer _cloud = Cloud.Server;

        [Fact]
        public async Task RegisterSendsTheVerifyMailThenSignsInWithTheProfileName()
        {
            // A fixed address registers only once per server run; the second Register below relies
            // on that.
            var signup = await AirConnection.Register(new { email = "new.user@plant.example", password = "pa55word", returnSecureToken = true }, false, "", "", "");
            Assert.True(signup.IsSuccessStatusCode);
            Assert.Contains(Tuple.Create("VERIFY_EMAIL", "new.user@plant.example"), _cloud.Mails);

            var again = await AirConnection.Register(new { email = "new.user@plant.example", password = "pa55word", returnSecureToken = true }, false, "", "", "");
            Assert.Equal("EMAIL_EXISTS", (string)JObject.Parse(await again.Content.ReadAsStringAsync())["error"]["message"]);

            // The cloud's error code comes back unchanged as ReturnInformation.
            var wrong = await new AirConnection("new.user@plant.example", "wrong-password", false, "", "", "", "").Login();
            Assert.False(wrong.Success);
            Assert.Equal("INVALID_PASSWORD", wrong.ReturnInformation);

            var connection = await Cloud.SignedInUser("Ann");
            Assert.True(connection.Connected);
            // Ben signs in after Ann; the asserts check that Ann's connection still holds her own
            // uid and name.
            await Cloud.SignedInUser("Ben");
            Assert.Equal("Ann Tester", connection.Admin.Value);
            Assert.Equal(connection.UID, connection.Admin.Key);
        }

        [Fact]
        public async Task PasswordResetSucceedsOnlyForAKnownAddress()
        {
            var connection = await Cloud.SignedInUser("Reset");
            Assert.True(await AirConnection.ResetPassword(connection.UserDetails.Email, false, "", "", ""));
            Assert.Contains(Tuple.Create("PASSWORD_RESET", connection.UserDetails.Email), _cloud.Mails);
            Assert.False(await AirConnection.ResetPassword("nobody@plant.example", false, "", "", ""));
        }

        [Fact]
        public async Task ProjectIsCreatedFoundUpdatedListedAndDeleted()
        {
            var owner = await Cloud.SignedInUser("Owner");
            // A new account belongs to no project, so this fails; the same check after
            // DeleteProject shows the deletion.
            Assert.False((await owner.GetProjectInfo()).Success);

            var created = await owner.CreateProject("Water Works");
            Assert.True(created.Success);
            string pid = (string)created.ReturnObject;
            Assert.True((await owner.AddUserToProject(owner.UID, owner.Admin.Value, owner.Admin.Email, pid, "Water Works")).Success);

            var info = (Hashtable)(await owner.GetProjectInfo()).ReturnObject;
            Assert.Equal(pid, info["ProjectId"]);
            Assert.Equal("Water Works", info["ProjectName"]);
            // The version comes back as the string "1", and PromptBrowser as a boolean.
            Assert.Equal("1", info["ProjectVersion"]);
            Assert.Equal(true, info["PromptBrowser"]);

            var users = (List<AirUser>)(await owner.GetProjectUsers(pid)).ReturnObject;
            Assert.Equal(new[] { owner.UID }, users.Select(u => u.Key));
            Assert.Equal("Owner Tester", users[0].Value);

            Assert.True((await owner.UpdateProjectVersion(AirConnection.ConvertToContent(new UpdateProjectVersionData("2"), ""), pid)).Success);
            // The false passed with the URL is what turns PromptBrowser false below; the name
            // check shows both updates leave other fields alone.
            Assert.True((await owner.UpdateProjectPerfAnywUrl(AirConnection.ConvertToContent(new UpdatePerfAnywConfigData("http://plant.example/pa", false), ""), pid)).Success);
            info = (Hashtable)(await owner.GetProjectInfo()).ReturnObject;
            Assert.Equal("2", info["ProjectVersion"]);
            Assert.Equal("http://plant.example/pa", info["PerfAnywUrl"]);
            Assert.Equal(false, info["PromptBrowser"]);
            Assert.Equal("Water Works", info["ProjectName"]);

            var deleted = await owner.DeleteProject(pid);
            Assert.True(deleted.Success);
            Assert.False((await owner.GetProjectInfo()).Success);
        }

        [Fact]
        public async Task UserIsFoundByUidEmailAndPhoneAndRemovedFromAProject()
        {
            var owner = await Cloud.SignedInUser("Boss");
            // Next's upper bound is exclusive, so the suffix is 1000 to 9998, always four digits.
            var member = await Cloud.SignedInUser("Mia", "+27820000" + new Random().Next(1000, 9999));
            string pid = (string)(await owner.CreateProject("Mine")).ReturnObject;
            // Only the member joins this project, not the owner, so the list is empty once the
            // member is removed.
            await owner.AddUserToProject(member.UID, "Mia Tester", member.UserDetails.Email, pid, "Mine");

            var byUid = (UserInfo)(await owner.GetUserInfo(member.UID)).ReturnObject;
            var byEmail = (UserInfo)(await owner.GetUserInfoFromEmail(member.UserDetails.Email)).ReturnObject;
            // Looks up by the number as stored, read back by uid, not by the generated string.
            var byPhone = (UserInfo)(await owner.GetUserInfoFromPhoneNumber(byUid.fields.contactNum.stringValue)).ReturnObject;
            Assert.Equal("Mia", byUid.fields.firstname.stringValue);
            Assert.Equal(member.UID, byEmail.fields.uid.stringValue);
            Assert.Equal(member.UID, byPhone.fields.uid.stringValue);
            Assert.False((await owner.GetUserInfo("no-such-uid")).Success);

            Assert.True((await owner.DeleteUser(member.UID, pid)).Success);
            Assert.Empty((List<AirUser>)(await owner.GetProjectUsers(pid)).ReturnObject);
        }

        [Fact]
        public async Task StaleTokenSignsInAgainAndRetries()
        {
            var connection = await Cloud.SignedInUser("Stale");
            // Every issued token becomes invalid; the call below must still succeed without the
            // test signing in again.
            _cloud.ExpireTokens();
            Assert.True((await connection.GetUserInfo(connection.UID)).Success);
        }

        [Fact]
        public async Task NotificationsGoToTheTopicsTheCodeNamesAndOversizeIsRefused()
        {
            var connection = await Cloud.SignedInUser("Pat");
            var data = JObject.FromObject(new TextMessage { dt = 1, text = "Pump 3 tripped", pid = "P7", from = "Air" });

            // An empty string means sent; a refusal comes back as text starting with "Error", as
            // the oversize case shows.
            Assert.Equal("", await connection.SendNotificationToTopic("P7", "Works", "New text message", connection.UID, "TextMessageType", data));
            // A text message for project P7 is expected on three topics in this order; the filter
            // keeps only this user's, whose uid is unique.
            Assert.Equal(new[] { "P7_a_1_" + connection.UID, "P7_i_1_" + connection.UID, "P7_i_1_m_" + connection.UID },
                         _cloud.Messages.Where(m => m.Item1.EndsWith(connection.UID)).Select(m => m.Item1));
            Assert.Contains("Pump 3 tripped", (string)_cloud.Messages.Last().Item2["data"]["Data"]);

            // The trailing true with the settings type gives two topics, neither with the project
            // prefix.
            await connection.SendNotificationToTopic("P7", "Works", "Invite. OTP: 12345", connection.UID, "SettingsMessageType", data, true);
            Assert.Equal(new[] { "a_" + connection.UID, "i_" + connection.UID }, _cloud.Messages.Skip(_cloud.Messages.Count - 2).Select(m => m.Item1));

            // Unchanged after the oversize send, this count shows the refused payload went to no
            // topic.
            int sent = _cloud.Messages.Count;
            var big = JObject.FromObject(new TextMessage { text = new string('x', 1300), pid = "P7" });
            Assert.StartsWith("Error. The payload was too long", await connection.SendNotificationToTopic("P7", "Works", "Big", connection.UID, "TextMessageType", big));
            Assert.Equal(sent, _cloud.Messages.Count);
        }
    }
}
