/*
 * Signs this connection in by exchanging the stored email and password for an ID token, which then
 * authorizes requests on the Firestore client. The sequence is: rebuild the HTTP clients,
 * optionally check domain membership, post the credentials, resolve the user ID from the refresh
 * token, attach the bearer header and load the admin user. The connected flag becomes true only
 * after every step succeeds, and the outcome is reported through a MethodReturnInfo.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using Newtonsoft.Json.Linq;
using System.DirectoryServices.AccountManagement;
using Newtonsoft.Json;
using LORNEVEX.Shared.Helpers;
using System.Diagnostics;
using System.Net.Http.Headers;
using LORNEVEX.Shared.Logging;
using EventLog = LORNEVEX.Shared.Logging.EventLog;
using Google.Apis.Auth.OAuth2;
using LORNEVEX.Shared.Air.Objects;
namespace LORNEVEX.Shared.Air
{
    public partial class AirConnection
    {
        /// <summary>
        /// Every airconnection will get into the system with a different bearer token
        /// </summary>
        async public Task<MethodReturnInfo> Login()
        {
            InitHttpClients();
            // The new clients carry no sign-in yet.
            _connected = false;
            MethodReturnInfo returnInfo = new MethodReturnInfo(false);
            Console.WriteLine("logging in");
            // An empty domain name skips the membership check; any other value requires the email
            // to validate against that domain before any credentials are sent.
            if(_domainName != "")
            {
                if (!AirUser.ValidateUser(_userDetails.Email, _domainName))
                {
                    returnInfo.ReturnInformation = "Domain cross referencing is enabled and you are not a valid domain user";
                    return returnInfo;
                }
            }
            // returnSecureToken asks the password-verification endpoint to return the idToken and
            // refreshToken that are read below.
            var body = ConvertToContent(new {
                email = this._userDetails.Email,
                password = this._userDetails.Password,
                returnSecureToken = true
            }, "");

            HttpResponseMessage response = new HttpResponseMessage();
            
            try
            {
                response = await _authClient.PostAsync("https://www.googleapis.com/identitytoolkit/v3/relyingparty/verifyPassword?key=YOUR_API_KEY", body);
                if (response.IsSuccessStatusCode)
                {
                    dynamic responseContent = await GetResponseContentAsync(response);

                    _bearerToken = responseContent.idToken.ToString();
                    _uid = await this.GetUserId(responseContent.refreshToken.ToString());
                    // An empty user ID aborts before the authorization header is added, so the
                    // connection stays unauthenticated.
                    if(_uid == "")
                    {
                        _connected = false;
                        returnInfo.Success = false;
                        returnInfo.ReturnInformation = "Failed to get UserID";
                        return returnInfo;
                    }
                    // The header goes onto the client just created by InitHttpClients, so a
                    // repeated login does not stack tokens from earlier sessions.
                    _firestoreClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "Bearer " + _bearerToken);
                    
                    var  user = await GetAdminUser();
                    _admin = user;
                    _connected = true;
                    returnInfo.Success = true;
                    return returnInfo;
                }
                else
                {
                    _connected = false;
                    returnInfo.Success = false;
                    // A failed response is expected to carry error.message, and that text becomes
                    // the returned information.
                    dynamic responseContent = await GetResponseContentAsync(response);
                    returnInfo.ReturnInformation = responseContent.error.message.ToString();
                    return returnInfo;
                }
            } catch (Exception es)
            {
                // Exceptions from the request, parsing or follow-up calls are logged under event
                // ID 8888 and returned as the message instead of propagating.
                EventLog.GetInstance().WriteEntry(es.Message, EventLogEntryType.Error, 8888);
                returnInfo.Success = false;
                returnInfo.ReturnInformation = es.Message;
                return returnInfo;
            }
            
        }
    }
}
