/*
 * Lists the members of an Air project by reading the documents of its Users subcollection through
 * the Firestore REST API and turning each one into an AirUser. The body is parsed before the
 * status is checked, because both the document list and the error message come from it. On failure
 * the call still returns an empty list alongside the message, so callers never receive a null
 * list.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.Helpers;
using Newtonsoft.Json.Linq;

namespace LORNEVEX.Shared.Air
{
    public partial class AirConnection
    {
        /// <summary>
        /// Reads the Projects/{pid}/Users/{uid} documents that AddUserToProject writes; ReturnObject
        /// is a List of AirUser, or on failure ReturnInformation holds the cloud's message.
        /// </summary>
        public async Task<MethodReturnInfo> GetProjectUsers(string pid)
        {
            var info = new MethodReturnInfo(true);
            var resp = await DoFirestoreRequest("GET", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/Projects/{pid}/Users", null, HttpStatusCode.OK);
            var body = JObject.Parse(await resp.Content.ReadAsStringAsync());
            if (!resp.IsSuccessStatusCode)
            {
                info.Success = false;
                info.ReturnInformation = (string)body["error"]?["message"];
                info.ReturnObject = new List<AirUser>();
                return info;
            }

            var users = new List<AirUser>();
            // A response without a documents key yields no users rather than an error.
            foreach (JToken doc in body["documents"] ?? new JArray())
            {
                string name = (string)doc["name"];
                // The uid is the last segment of the document's name path; a missing fullName or
                // email field becomes an empty string.
                users.Add(new AirUser(name.Substring(name.LastIndexOf('/') + 1),
                                      (string)doc["fields"]?["fullName"]?["stringValue"] ?? "",
                                      (string)doc["fields"]?["email"]?["stringValue"] ?? ""));
            }
            info.ReturnObject = users;
            return info;
        }
    }
}
