/*
 * Deserialisation target for a user profile document, in which each field is an object carrying
 * its stringValue, and any field absent from the document stays null.
 */
namespace LORNEVEX.Shared.Air.Objects
{
    /// <summary>
    /// A Users/{uid} document as Firestore returns it.
    /// </summary>
    public class UserInfo
    {
        public UserFields fields { get; set; }

        public class UserFields
        {
            public ObjectValue<string> firstname { get; set; }

            public ObjectValue<string> surname { get; set; }

            public ObjectValue<string> email { get; set; }

            public ObjectValue<string> uid { get; set; }

            public ObjectValue<string> contactNum { get; set; }
        }
    }
}
