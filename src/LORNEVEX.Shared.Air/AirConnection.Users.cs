/*
 * Handles Firebase user operations: Firestore REST calls that delete, read and link user
 * documents, and Identity Toolkit and Secure Token calls for sign-up, password reset and finding a
 * user ID from a refresh token. A project membership is stored twice, under
 * Projects/{pid}/Users/{uid} and under Users/{uid}/Projects/{pid}, so linking and unlinking send
 * one request for each side. Results come back either as a MethodReturnInfo with Success and a
 * payload, or as the raw HttpResponseMessage. JSON bodies are built by ConvertToContent and read
 * back as dynamic objects by GetResponseContentAsync or its blocking form GetResponseContent, so
 * error text is read as error.message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Logging;

namespace LORNEVEX.Shared.Air
{
    public partial class AirConnection
    {
        public async Task<MethodReturnInfo> DeleteUser(string uid, string pid)
        {
            // Both deletes are sent whatever the first one returns, so one side of the membership
            // can be gone while the other remains; the caller then gets Success false.
            var respProj = await DoFirestoreRequest("DELETE", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/Projects/{pid}/Users/{uid}", null, System.Net.HttpStatusCode.OK);
            var respUser = await DoFirestoreRequest("DELETE", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/Users/{uid}/Projects/{pid}", null, System.Net.HttpStatusCode.OK);

            var info = new MethodReturnInfo();
            if (respProj.IsSuccessStatusCode && respUser.IsSuccessStatusCode)
            {
                info.Success = true;
            }
            else
            {
                info.Success = false;
                // The error text is built from the failed responses, user side first, then project
                // side, separated by a space; a delete that succeeded has no error to read.
                info.ReturnInformation = (respUser.IsSuccessStatusCode ? "" : GetResponseContent(respUser).error.message) + " " + (respProj.IsSuccessStatusCode ? "" : GetResponseContent(respProj).error.message);
            }


            return info;
        }

        public async Task<MethodReturnInfo> GetUserInfo(string uid)
        {
            var info = new MethodReturnInfo(true);
            // On success the whole response body, the Firestore document, is deserialized into
            // UserInfo.
            var resp = await DoFirestoreRequest("GET", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/Users/{uid}", null, HttpStatusCode.OK);
            if (resp.IsSuccessStatusCode)
            {
                var userContent = await resp.Content.ReadAsStringAsync();
                info.ReturnObject = JsonConvert.DeserializeObject<UserInfo>(userContent);
            }
            else
            {
                info.Success = false;
            }

            return info;
        }

        public async Task<MethodReturnInfo> GetUserInfoFromEmail(string email)
        {
            var info = new MethodReturnInfo(true);
            // The anonymous object serializes to a Firestore structuredQuery: an EQUAL filter on
            // the email field against a string value, over the Users collection.
            var payload = new { structuredQuery = new { @where = new { fieldFilter = new { field = new { fieldPath = "email" }, op = "EQUAL", value = new { stringValue = email } } }, @from = new { collectionId = "Users" } } };
            var resp = await DoFirestoreRequest("POST", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/:runQuery", ConvertToContent(payload, "application/json"), HttpStatusCode.OK);
            if (resp.IsSuccessStatusCode)
            {
                var bytes = await resp.Content.ReadAsStringAsync();
                // runQuery answers with a JSON array, and only its first element is read, so when
                // several users share the email only the first match is returned.
                var body = JsonConvert.DeserializeObject<dynamic[]>(bytes);
                var doc = body[0];
                // A query that matched nothing answers with a result that holds no document.
                if (doc.document == null) return new MethodReturnInfo(false);

                // The matching Firestore document is turned back into JSON text so that it can be
                // deserialized into UserInfo.
                info.ReturnObject = JsonConvert.DeserializeObject<UserInfo>(doc.document.ToString());
                
            }
            else
            {
                info.Success = false;
            }

            return info;
        }

        public async Task<MethodReturnInfo> GetUserInfoFromPhoneNumber(string phoneNumber)
        {
            var info = new MethodReturnInfo(true);
            // The query has the same shape as the email lookup, but filters on the contactNum
            // field.
            var payload = new { structuredQuery = new { @where = new { fieldFilter = new { field = new { fieldPath = "contactNum" }, op = "EQUAL", value = new { stringValue = phoneNumber } } }, @from = new { collectionId = "Users" } } };
            var resp = await DoFirestoreRequest("POST", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/:runQuery", ConvertToContent(payload, "application/json"), HttpStatusCode.OK);
            if (resp.IsSuccessStatusCode)
            {
                var bytes = await resp.Content.ReadAsStringAsync();
                var body = JsonConvert.DeserializeObject<dynamic[]>(bytes);
                var doc = body[0];
                // A query that matched nothing answers with a result that holds no document.
                if (doc.document == null) return new MethodReturnInfo(false);

                // Only the first matching document becomes the UserInfo.
                info.ReturnObject = JsonConvert.DeserializeObject<UserInfo>(doc.document.ToString());

            }
            else
            {
                info.Success = false;
            }

            return info;
        }

        public async Task<MethodReturnInfo> AddUserToProject(string uid, string fullname, string email, string pid, string projectName)
        {
            var info = new MethodReturnInfo(true);
            // The user's full name and email are wrapped as Firestore fields for the project-side
            // document.
            var user = new fObject<fFullAndEmail>(new fFullAndEmail(new ObjectValue<string>(fullname), new ObjectValue<string>(email)));
            // The documentId query parameter sets the new document's ID to the user ID, so its
            // path matches the one DeleteUser removes.
            var resp = await DoFirestoreRequest("POST", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/Projects/{pid}/Users?documentId={uid}", ConvertToContent(user), HttpStatusCode.OK);
            // Success is set from this project-side write alone; the user-side write below does
            // not change it.
            info.Success = resp.IsSuccessStatusCode;

            var project = new fObject<fProjName>(new fProjName(new ObjectValue<string>(projectName)));
            resp = await DoFirestoreRequest("POST", $"https://firestore.googleapis.com/v1/projects/your-project-id/databases/(default)/documents/Users/{uid}/Projects?documentId={pid}", ConvertToContent(project), HttpStatusCode.OK);
            // The raw body of the user-side write is returned as a string whatever its status, so
            // a caller has to read it to tell whether that side was written.
            info.ReturnObject = await resp.Content.ReadAsStringAsync();

            return info;

        }

        /// <summary>
        /// Retrieves user ID using refresh token
        /// </summary>
        /// <returns></returns>
        private async Task<string> GetUserId(string refreshToken)
        {
            var idTokenPayload = new { grant_type = "refresh_token", refresh_token = refreshToken };

            try
            {
                // The content is sent with StringContent's default text/plain type, because no
                // media type is passed.
                var resp = await _authClient.PostAsync(
                    $"https://securetoken.googleapis.com/v1/token?key=YOUR_FIREBASE_API_KEY",
                                                                        ConvertToContent(idTokenPayload));
                
                var response = await GetResponseContentAsync(resp);
                // Any failure, whether a network error or a reply with no user_id, ends in the
                // catch below, so the caller receives an empty string instead of an ID.
                return response.user_id.ToString();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Converts object to Http Content
        /// </summary>
        /// <param name="payload"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static StringContent ConvertToContent(object payload, string type = "")
        {            
            var jsonPayload = JsonConvert.SerializeObject(payload).ToString();
            // An empty type keeps StringContent's default media type; otherwise the body is sent
            // as UTF-8 with the given type, such as "application/json".
            if (type != "")
            {
                return new StringContent(jsonPayload, Encoding.UTF8, type);
            }
            else
            {
                return new StringContent(jsonPayload);
            }
        }

        public static async Task<dynamic> GetResponseContentAsync(HttpResponseMessage resp)
        {
            var response = await resp.Content.ReadAsStringAsync();
            // With no target type, the result is a JSON.NET token read dynamically, so callers
            // reach members such as error.message or idToken by property name.
            return JsonConvert.DeserializeObject(response);
        }
        public static dynamic GetResponseContent(HttpResponseMessage resp)
        {
            Task<dynamic> content = GetResponseContentAsync(resp);
            // This blocks the calling thread until the body is read; a failure inside surfaces
            // wrapped in an AggregateException.
            content.Wait();
            return content.Result;
        }

        /// <summary>
        /// Resets password using email
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static async Task<bool> ResetPassword(string email, bool proxyEnabled, string proxyAddress, string proxyUserName, string proxyPassword)
        {
            // Each call builds its own handler and client; when the proxy is off, the handler
            // keeps its default proxy setting.
            var handler = new CloudHandler();
            if (proxyEnabled)
            {
                var proxy = new WebProxy(proxyAddress)
                {
                    Credentials = new NetworkCredential(proxyUserName, proxyPassword)
                };
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }

            var httpClient = new HttpClient(handler);
            var payload = new
            {
                requestType = "PASSWORD_RESET",
                email = email
            };
            

            try
            {
                // Firebase emails the reset link; only the status code is checked and the body is
                // not read.
                var resp = await httpClient.PostAsync($"https://www.googleapis.com/identitytoolkit/v3/relyingparty/getOobConfirmationCode?key=YOUR_FIREBASE_API_KEY", ConvertToContent(payload));

                return resp.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // Disposing the client disposes its handler too.
                httpClient.Dispose();
            }

        }

        public static async Task<HttpResponseMessage> Register(object payload,
            bool proxyEnabled,
            string proxyAddress,
            string proxyUserName,
            string proxyPassword)
        {
            // The proxy setup matches ResetPassword, except that here UseProxy is set to false
            // when the proxy is off.
            var handler = new CloudHandler();
            if (proxyEnabled)
            {
                var proxy = new WebProxy(proxyAddress)
                {
                    Credentials = new NetworkCredential(proxyUserName, proxyPassword)
                };
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }
            else
            {
                handler.UseProxy = false;
            }
            var httpClient = new HttpClient(handler);

            var content = ConvertToContent(payload);
            try
            {

                var signUpTask = httpClient.PostAsync($"https://www.googleapis.com/identitytoolkit/v3/relyingparty/signupNewUser?key=YOUR_FIREBASE_API_KEY", content);
                // Wait blocks until the sign-up reply arrives; a failure here is wrapped in an
                // AggregateException and caught below.
                signUpTask.Wait();

                dynamic json = await GetResponseContentAsync(signUpTask.Result);



                // A rejected sign-up is returned as is, so the caller can read Firebase's
                // error.message from its body.
                if (!signUpTask.Result.IsSuccessStatusCode)
                {
                    return signUpTask.Result;
                }


                // The idToken from the new account authorizes the request for a verification
                // email.
                payload = new
                {
                    requestType = "VERIFY_EMAIL",
                    idToken = json.idToken.ToString()
                };

                var verifyEmailTask = httpClient.PostAsync($"https://www.googleapis.com/identitytoolkit/v3/relyingparty/getOobConfirmationCode?key=YOUR_FIREBASE_API_KEY", ConvertToContent(payload));
                // The verification reply is awaited but not inspected; an exception here also
                // lands in the catch, so the caller then gets the timeout reply even though the
                // account was created.
                verifyEmailTask.Wait();

                return signUpTask.Result;
            }
            catch (Exception ex)
            {
                LORNEVEX.Shared.Logging.EventLog.GetInstance().WriteEntry(ex.Message, EventLogEntryType.Error, 8888);
                // The made-up reply copies Firebase's error shape, error.message, so callers read
                // it the same way as a real rejection.
                HttpResponseMessage resp = new HttpResponseMessage(HttpStatusCode.RequestTimeout);
                var data = new
                {
                    error = new
                    {
                        message = "Failed to connect to Firebase"
                    }
                };
                resp.Content = ConvertToContent(data);
                return resp;
            }
            finally
            {
                // The responses are read into memory before they return, so they outlive the client.
                httpClient.Dispose();
            }
        }
    }


}
