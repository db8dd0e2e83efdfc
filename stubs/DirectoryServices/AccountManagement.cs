// Stand-in for System.DirectoryServices.AccountManagement (not in Mono); a domain controller is a
// server that is not here. A domain's users come from a plain file: one "domain user" pair a line,
// in the file that LORNEVEX_DOMAIN_USERS names, else domain-users.txt in the working folder.
using System;
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Domain }

    public enum IdentityType { UserPrincipalName }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name)
        {
            string file = Environment.GetEnvironmentVariable("LORNEVEX_DOMAIN_USERS") ?? "domain-users.txt";
            if (!File.Exists(file))
            {
                throw new PrincipalServerDownException("The server could not be contacted: " + name);
            }
            Users = File.ReadAllLines(file)
                .Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length == 2 && string.Equals(p[0], name, StringComparison.OrdinalIgnoreCase))
                .Select(p => p[1]).ToArray();
        }

        internal string[] Users { get; }

        public void Dispose() { }
    }

    public class UserPrincipal : IDisposable
    {
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            string found = context.Users.FirstOrDefault(u => string.Equals(u, identityValue, StringComparison.OrdinalIgnoreCase));
            return found == null ? null : new UserPrincipal();
        }

        public void Dispose() { }
    }
}
