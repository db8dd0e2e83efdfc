using System;
using Newtonsoft.Json;

namespace LORNEVEX.Shared.Air.Objects
{
    /// <summary>
    /// The Air licence: how many users may get messages and when it expires. Without a licence a
    /// single user may, and ExpiryDate stays at year 1.
    /// </summary>
    public class LicenseInfo
    {
        public LicenseInfo() { }

        public LicenseInfo(string serialized)
        {
            JsonConvert.PopulateObject(serialized, this);
        }

        public int Count { get; set; } = 1;

        public DateTime ExpiryDate { get; set; } = new DateTime();

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
