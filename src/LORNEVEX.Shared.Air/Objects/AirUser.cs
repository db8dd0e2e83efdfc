using System;
using System.DirectoryServices.AccountManagement;

namespace LORNEVEX.Shared.Air.Objects
{
    /// <summary>
    /// A member of the Air project: Key is the uid and Value the full name.
    /// </summary>
    public class AirUser
    {
        public AirUser(string key, string value, string email)
        {
            Key = key;
            Value = value;
            Email = email;
        }

        public string Key { get; set; }

        public string Value { get; set; }

        public string Email { get; set; }

        public bool Activated { get; set; }

        public bool Licensed { get; set; }

        /// <summary>
        /// A user gets messages only when licensed and activated.
        /// </summary>
        public bool Enabled
        {
            get { return Licensed && Activated; }
        }

        public bool IsDomainUser { get; set; }

        /// <summary>
        /// True when the domain knows the e-mail address as a user; false when it does not or
        /// cannot be reached.
        /// </summary>
        public static bool ValidateUser(string email, string domainName)
        {
            try
            {
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain, domainName))
                {
                    return UserPrincipal.FindByIdentity(context, IdentityType.UserPrincipalName, email) != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool Equals(object obj)
        {
            AirUser other = obj as AirUser;
            return other != null && other.Key == Key;
        }

        public override int GetHashCode()
        {
            return (Key ?? "").GetHashCode();
        }

        public override string ToString()
        {
            return Value + " (" + Email + ")";
        }
    }
}
