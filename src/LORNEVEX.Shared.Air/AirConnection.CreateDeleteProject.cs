/*
 * Deletes and creates project documents in Firestore through its REST API, using the class's
 * shared request and response helpers. Deletion first looks up the project's users, deletes each
 * user's link to the project, then deletes the project document, collecting any error messages
 * along the way. Creation posts a new project document owned by the current user and returns the
 * id that Firestore generated for it.
 */
namespace LORNEVEX.Shared.Air
{
    #region Using Directives

    using Shared;
    using System;
    using Helpers;
    using System.Net;
    using Objects;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Collections.Generic;

    using Google.Apis.Auth.OAuth2;

    #endregion // Using Directives

    public partial class AirConnection
    {
        #region Methods

        public async Task<MethodReturnInfo> DeleteProject(string pid)
        {
            MethodReturnInfo returnInfo = new MethodReturnInfo(true);

            MethodReturnInfo info = await GetProjectUsers(pid);
            List<AirUser> users = info.ReturnObject as List<AirUser>;
            List<string> results = new List<string>();

            // Each user's entry under Users/{key}/Projects/{pid} is deleted before the project
            // itself; a failed deletion adds its error message to the list but does not stop the
            // loop.
            foreach (AirUser user in users)
            {
                HttpResponseMessage respUser = await DoFirestoreRequest("DELETE", "https://firestore.googleapis.com/v1/projects/YOUR_PROJECT_ID/databases/(default)/documents/Users/" + user.Key + "/Projects/" + pid, null, HttpStatusCode.OK);
                if (respUser.IsSuccessStatusCode == false)
                {
                    results.Add((string)GetResponseContent(respUser).error.message);
                }
            }

            // The project document is deleted even if some user links failed, so a partial cleanup
            // is reported only through the collected messages.
            HttpResponseMessage respProj = await DoFirestoreRequest("DELETE", "https://firestore.googleapis.com/v1/projects/YOUR_PROJECT_ID/databases/(default)/documents/Projects/" + pid, null, HttpStatusCode.OK);
            if (respProj.IsSuccessStatusCode == false)
            {
                results.Add((string)GetResponseContent(respProj).error.message);
            }

            // The caller gets every error message, so an empty list means all deletions succeeded.
            returnInfo.ReturnObject = results;
            // Success is true only when no deletion reported an error.
            returnInfo.Success = results.Count == 0;
            return returnInfo;
        }

        public async Task<MethodReturnInfo> CreateProject(string projectName)
        {
            MethodReturnInfo info = new MethodReturnInfo(true);

            // Firestore's REST format wraps each field in a typed value object; the user count and
            // version are both stored as the string "1".
            var project = new
            {
                fields = new
                {
                    ProjectName = new { stringValue = projectName },
                    OwnerID = new { stringValue = _uid },
                    UserCount = new { stringValue = 1.ToString() },
                    ProjectVersion = new { stringValue = 1.ToString() },
                    OwnerEmail = new { stringValue = _userDetails.Email }
                }
            };

            // Posting to the collection without a document id lets Firestore choose the id.
            var result = await DoFirestoreRequest("POST", "https://firestore.googleapis.com/v1/projects/YOUR_PROJECT_ID/databases/(default)/documents/Projects/", ConvertToContent(project, ""), HttpStatusCode.OK);
            var content = await GetResponseContentAsync(result);
            if (result.IsSuccessStatusCode)
            {
                info.Success = true;
                var name = content.name.ToString();
                // The full resource name ends in the new id, so ".../documents/Projects/abc123"
                // yields "abc123".
                name = name.Substring(name.LastIndexOf('/') + 1);
                info.ReturnObject = name;
            }
            else
            {
                info.Success = false;
                // On failure the message from the response's error body is returned instead of an
                // id.
                info.ReturnObject = content.error.message;
            }

            return info;
        }

        #endregion // Methods
    }
}
