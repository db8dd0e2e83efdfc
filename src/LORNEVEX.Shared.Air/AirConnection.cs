/*
 * Connects to Firebase services over HTTP and signs in as the admin user. The constructor stores
 * the sign-in details, sets up one shared handler (with a proxy if asked), and builds three
 * HttpClients over it. The messaging client carries a bearer token made from a service-account key
 * stored as a resource in the assembly. Firestore and messaging requests go through two helpers.
 * On a 401 or 403, or when the send throws, a helper calls Login and repeats the request once with
 * a copy of its body.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Logging;
using EventLog = LORNEVEX.Shared.Logging.EventLog;
using LORNEVEX.Shared.Air.Objects;
using System.DirectoryServices.AccountManagement;
using System.Xml.Linq;
using System.Collections.Generic;
using Google.Apis.Auth.OAuth2;

namespace LORNEVEX.Shared.Air
{
	public partial class AirConnection
	{
		private const string API_KEY = "YOUR_API_KEY";

		private string _bearerToken = "";
		private string _oauth2AccessToken = "";

		/// <summary>
		/// All three clients wrap the shared _handler with disposeHandler false, so disposing a
		/// client in InitHttpClients leaves the handler usable for its replacement.
		/// </summary>
		private HttpClient _authClient;
		private HttpClient _firebaseClient;
		private HttpClient _firestoreClient;

		private UserDetails _userDetails;

		private HttpClientHandler _handler;

		private bool _connected = false;

		private string _uid = "";

		private string _domainName = "";

		/// <summary>
		/// The admin is the user this connection signed in as.
		/// </summary>
		private AirUser _admin;
		/// <summary>
		/// Static, so every instance shares it: the key JSON is read and its token_uri rewritten
		/// once, on the first token request, and later calls reuse the result.
		/// </summary>
		private static string _jsonFile = null;

		public AirConnection(string email,
							 string password,
							 bool proxyEnabled,
							 string proxyAddress,
							 string proxyUserName,
							 string proxyPassword,
							 string domainName)
		{
			// The email and password are kept because Login can be triggered again later by the
			// request helpers.
			_userDetails = new UserDetails { Email = email, Password = password };
			_domainName = domainName;

			_handler = new CloudHandler();
			// The proxy goes on the handler before InitHttpClients runs, so each client built from
			// it sends through the proxy.
			if (proxyEnabled)
			{
				WebProxy webproxy = new WebProxy(proxyAddress);
				webproxy.Credentials = new NetworkCredential(proxyUserName, proxyPassword);

				_handler.Proxy = webproxy;
				_handler.UseProxy = true;
			}

			InitHttpClients();
		}

		public UserDetails UserDetails
		{
			get
			{
				return _userDetails;
			}
			set
			{
				if (!_userDetails.Equals(value))
				{
					_userDetails = value;
				}
			}
		}

		public bool Connected
		{
			get { return _connected; }
			set { _connected = value; }
		}

		public AirUser Admin
		{
			get { return _admin; }
		}

		/// <summary>
		/// Each client is disposed and rebuilt, so this can run again without leaving old clients
		/// alive.
		/// </summary>
		private void InitHttpClients()
		{
			// Initialise Firebase client

			if (_firebaseClient != null)
			{
				_firebaseClient.Dispose();
				_firebaseClient = null;
			}

			_firebaseClient = new HttpClient(_handler, false);
			_firebaseClient.DefaultRequestHeaders.TryAddWithoutValidation("Sender", "id=YOUR_SENDER_ID");
			
			// .net library wrapper
			try
			{
				_oauth2AccessToken = GetAccessTokenFromJSONKeyAsync("https://www.googleapis.com/auth/firebase.messaging").Result;
			}
			catch (Exception ex)
			{
				// The cloud cannot be reached: the sign-in that follows fails and says so, and the
				// next one builds the clients and asks for a token again.
				EventLog.GetInstance().WriteEntry(ex.Message, EventLogEntryType.Error, 8888);
			}
			
			_firebaseClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _oauth2AccessToken);

			if (_authClient != null)
			{
				_authClient.Dispose();
				_authClient = null;
			}

			_authClient = new HttpClient(_handler, false);
			// Removing Authorization keeps the sign-in client free of any bearer token.
			_authClient.DefaultRequestHeaders.Remove("Authorization");

			if (_firestoreClient != null)
			{
				_firestoreClient.Dispose();
				_firestoreClient = null;
			}

			_firestoreClient = new HttpClient(_handler, false);
		}

		private async Task<string> GetAccessTokenFromJSONKeyAsync(params string[] scopes)
		{
			if (_jsonFile == null)
			{
				var assembly = Assembly.GetExecutingAssembly();
				var resourceName = "LORNEVEX.Shared.Air.YOUR_FIREBASE_ADMINSDK_KEY.json";

				using (Stream stream = assembly.GetManifestResourceStream(resourceName))
				using (StreamReader reader = new StreamReader(stream))
				{
					_jsonFile = reader.ReadToEnd();
				}
				// The key's token address is a cloud address too.
				var key = Newtonsoft.Json.Linq.JObject.Parse(_jsonFile);
				key["token_uri"] = CloudUri(new Uri((string)key["token_uri"])).ToString();
				_jsonFile = key.ToString();
			}

			// The credential is limited to the scopes passed in, for example the messaging scope
			// from InitHttpClients.
			var credential = GoogleCredential.FromJson(_jsonFile).CreateScoped(scopes);
			// The token is taken by blocking on the task, so the task this async method returns
			// has already completed.
			var tokenTask = ((ITokenAccess)credential.UnderlyingCredential).GetAccessTokenForRequestAsync();

			return tokenTask.Result;

		}

		/// <summary>
		/// Synchronous wrapper: blocks until the token is ready.
		/// </summary>
		public string GetAccessTokenFromJSONKey(params string[] scopes)
		{
			return GetAccessTokenFromJSONKeyAsync(scopes).Result;
		}

		/// <summary>
		/// The result starts as a fallback named "unknown" with the stored email and is replaced
		/// only when the profile lookup succeeds.
		/// </summary>
		public async Task<AirUser> GetAdminUser()
		{
			var info = await GetUserInfo(UID);
			var admin = new AirUser(UID, "unknown", _userDetails.Email);

			if (info.Success)
			{
				var userInfo = info.ReturnObject as UserInfo;
				// A missing field becomes an empty string, so firstname "Ann" with no surname
				// gives the name "Ann " with a trailing space. A missing email falls back to the
				// sign-in email.
				string firstname = userInfo.fields.firstname != null ? userInfo.fields.firstname.stringValue : "";
				string surname = userInfo.fields.surname != null ? userInfo.fields.surname.stringValue : "";
				string email = userInfo.fields.email != null ? userInfo.fields.email.stringValue : _userDetails.Email;

				admin = new AirUser(UID, firstname + " " + surname, email);
			}

			return admin;
		}

		#region FSRequests
		/// <summary>
		/// methodType must be one of the uppercase names POST, GET, DELETE or PATCH to select a
		/// call. retryReason is OK on a first attempt and holds the earlier 401 or 403 on the
		/// retry.
		/// </summary>
		private async Task<HttpResponseMessage> DoFirestoreRequest(string methodType, string uri, StringContent content = null, HttpStatusCode retryReason = HttpStatusCode.OK)
		{
			StringContent originalcontent = null;
			if (content != null)
			{
				// The content is copied before sending because HttpClient disposes request content
				// after the send, so the retry needs a fresh StringContent with the same body and type.
				originalcontent = new StringContent(await content.ReadAsStringAsync());
				originalcontent.Headers.ContentType = content.Headers.ContentType;
			}

			HttpResponseMessage resp = null;
			try
			{
				switch (methodType)
				{
					case "POST":
						resp = await _firestoreClient.PostAsync(uri, content);
						break;
					case "GET":
						resp = await _firestoreClient.GetAsync(uri);
						break;
					case "DELETE":
						resp = await _firestoreClient.DeleteAsync(uri);
						break;
					case "PATCH":
						// HttpClient has no PATCH helper, so a request message with that method
						// goes through SendAsync.
						var method = new HttpMethod("patch");

						var request = new HttpRequestMessage(method, uri)
						{
							Content = content
						};

						resp = await _firestoreClient.SendAsync(request);
						break;
				}
			}
			catch (Exception ex)
			{
				EventLog.GetInstance().WriteEntry(ex.Message, EventLogEntryType.Error, 8888);
				// A failed send becomes a 401 with a JSON error body. Callers then see the same
				// shape as a server error, and the re-login retry below still applies.
				resp = new HttpResponseMessage(HttpStatusCode.Unauthorized);
				var error = new FireBaseErrorResponse<Error<string>>(new Error<string>("Failed to connect to Firebase"));
				resp.Content = ConvertToContent(error, "");
			}

			// At most one retry: the recursive call passes the first status as retryReason. For
			// example, a first 403 triggers Login and a retry tagged 403; a second 401 is then
			// returned as is. If Login fails, the first response is returned.
			if ((resp.StatusCode == HttpStatusCode.Unauthorized || resp.StatusCode == HttpStatusCode.Forbidden) &&
				 !(retryReason == HttpStatusCode.Unauthorized || retryReason == HttpStatusCode.Forbidden))
			{
				var result = await Login();
				if (result.Success)
				{
					return await DoFirestoreRequest(methodType, uri, originalcontent, resp.StatusCode);
				}
			}

			return resp;
		}

		/// <summary>
		/// Same pattern as DoFirestoreRequest, but over the messaging client, which carries the
		/// bearer token, and only for POST, GET and DELETE.
		/// </summary>
		private async Task<HttpResponseMessage> DoFcmRequest(string methodType, string uri, StringContent content = null, HttpStatusCode retryReason = HttpStatusCode.OK)
		{
			StringContent originalcontent = null;
			if (content != null)
			{
				originalcontent = new StringContent(await content.ReadAsStringAsync());
				originalcontent.Headers.ContentType = content.Headers.ContentType;
			}

			HttpResponseMessage resp = null;
			try
			{
				switch (methodType)
				{
					case "POST":
						resp = await _firebaseClient.PostAsync(uri, content);
						break;
					case "GET":
						resp = await _firebaseClient.GetAsync(uri);
						break;
					case "DELETE":
						resp = await _firebaseClient.DeleteAsync(uri);
						break;
				}
			}
			catch (Exception ex)
			{
				EventLog.GetInstance().WriteEntry(ex.Message, EventLogEntryType.Error, 8888);
				resp = new HttpResponseMessage(HttpStatusCode.Unauthorized);
				var error = new FireBaseErrorResponse<Error<string>>(new Error<string>("Failed to connect to Firebase"));
				resp.Content = ConvertToContent(error, "");
			}

			if ((resp.StatusCode == HttpStatusCode.Unauthorized || resp.StatusCode == HttpStatusCode.Forbidden) &&
				 !(retryReason == HttpStatusCode.Unauthorized || retryReason == HttpStatusCode.Forbidden))
			{
				var result = await Login();
				if (result.Success)
				{
					return await DoFcmRequest(methodType, uri, originalcontent, resp.StatusCode);
				}
			}

			return resp;
		}
		#endregion FSRequests

	}


}
