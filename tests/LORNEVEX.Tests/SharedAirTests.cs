/*
 * Unit tests cover three behaviours of the shared Air types. UserDetails credentials must survive
 * a round trip through an encrypted string that does not expose the password. A ProcessDataConfig
 * must survive XML serialization. AirUser.ValidateUser must check users against a file named by an
 * environment variable. The last test changes process-wide state, so it resets the variable and
 * deletes its temp file in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Air.Objects;
using Xunit;

namespace LORNEVEX.Tests
{
    public class SharedAirTests
    {
        [Fact]
        public void CredentialsSurviveTheEncryptedStringAndNothingStoredGivesNoDetails()
        {
            var details = new UserDetails { Email = "ann@plant.example", Password = "s3cret!" };
            string stored = details.ToEncryptedString();

            Assert.DoesNotContain("s3cret!", stored);
            Assert.Equal(details, UserDetails.FromEncryptedString(stored));
            // An empty stored string must give null, not an empty UserDetails.
            Assert.Null(UserDetails.FromEncryptedString(""));
            // The low-level AES helpers must round-trip when both calls use the same key string.
            Assert.Equal("proxy-pw", UserDetails.DecryptStringFromBytes_Aes(UserDetails.EncryptStringToBytes_Aes("proxy-pw", "k"), "k"));
        }

        [Fact]
        public void ProcessDataConfigSurvivesItsXml()
        {
            var config = new ProcessDataConfig("Tank {0} at {1:0.0}", "Plant.Tank1.Level",
                new List<Substitution> { new Substitution { DEName = "Plant.Tank1.Name", Format = "" }, new Substitution { DEName = "Plant.Tank1.Level", Format = "0.0" } },
                new List<AirUser> { new AirUser("u1", "Ann Lee", "ann@plant.example") });

            // Parsing the serialized text again makes the test go through real XML text rather
            // than reusing the same XElement.
            var back = ProcessDataConfig.XMLDeserialize(XElement.Parse(config.XMLSerialize().ToString()));

            Assert.Equal(config.Text, back.Text);
            Assert.Equal(config.Trigger, back.Trigger);
            // The names are compared by position, so the deserialized substitutions must keep
            // their original order.
            Assert.Equal(new[] { "Plant.Tank1.Name", "Plant.Tank1.Level" }, back.Substitutions.ConvertAll(s => s.DEName));
            Assert.Equal("0.0", back.Substitutions[1].Format);
            Assert.Equal("Ann Lee", back.Users[0].Value);
            Assert.Equal("ann@plant.example", back.Users[0].Email);
            Assert.Equal(config.Users, back.Users);
        }

        [Fact]
        public void ValidateUserAcceptsAUserOfTheDomainAndRefusesOthers()
        {
            string file = Path.GetTempFileName();
            // Each line pairs a domain with an email, and only ann is listed under PLANT.
            File.WriteAllLines(file, new[] { "PLANT ann@plant.example", "OTHER bob@plant.example" });
            Environment.SetEnvironmentVariable("LORNEVEX_DOMAIN_USERS", file);
            try
            {
                Assert.True(AirUser.ValidateUser("ann@plant.example", "PLANT"));
                Assert.False(AirUser.ValidateUser("bob@plant.example", "PLANT"));
                // A path that does not exist must make validation return false instead of
                // throwing.
                Environment.SetEnvironmentVariable("LORNEVEX_DOMAIN_USERS", file + ".missing");
                Assert.False(AirUser.ValidateUser("ann@plant.example", "PLANT"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LORNEVEX_DOMAIN_USERS", null);
                File.Delete(file);
            }
        }
    }
}
