// Stand-in for the cloud the Air plug-ins use: Firebase sign-in (identitytoolkit), the secure
// token service, the OAuth token exchange of the service account, Firestore's REST API and FCM's
// messages:send. It keeps accounts, tokens and documents in memory, and records (and prints) the
// mails it would send and each push message with its topic. A request for https://host/path
// arrives here as /host/path (AirConnection.CloudAddress).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudStandIn
{
    public class CloudServer
    {
        private class Account
        {
            public string Uid;
            public string Email;
            public string Password;
        }

        private class HttpError : Exception
        {
            public HttpError(int status, JObject body) : base(body.ToString()) { Status = status; Body = body; }
            public int Status;
            public JObject Body;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly TextWriter _log;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Tuple<string, DateTime>> _idTokens = new Dictionary<string, Tuple<string, DateTime>>();
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly SortedDictionary<string, JObject> _documents = new SortedDictionary<string, JObject>(StringComparer.Ordinal);
        private readonly Random _random = new Random();

        public CloudServer(int port, TextWriter log)
        {
            Address = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Address);
            _log = log;
        }

        public string Address { get; }

        /// <summary>Each push message sent, as (topic, message).</summary>
        public List<Tuple<string, JObject>> Messages { get; } = new List<Tuple<string, JObject>>();

        /// <summary>Each mail the sign-in service would send, as (type, address).</summary>
        public List<Tuple<string, string>> Mails { get; } = new List<Tuple<string, string>>();

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Stop()
        {
            _listener.Close();
        }

        /// <summary>Makes every signed-in user's token stale, as time would.</summary>
        public void ExpireTokens()
        {
            lock (_lock)
            {
                foreach (string token in _idTokens.Keys.ToList())
                {
                    _idTokens[token] = Tuple.Create(_idTokens[token].Item1, DateTime.UtcNow.AddSeconds(-1));
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            JToken answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string[] pathAndQuery = context.Request.RawUrl.Split(new[] { '?' }, 2);
                string path = Uri.UnescapeDataString(pathAndQuery[0]).TrimStart('/');
                string query = pathAndQuery.Length > 1 ? pathAndQuery[1] : "";
                string host = path.Split('/')[0];
                string rest = path.Substring(host.Length).TrimStart('/');
                lock (_lock)
                {
                    switch (host)
                    {
                        case "www.googleapis.com": answer = SignIn(rest, Json(body)); break;
                        case "securetoken.googleapis.com": answer = Refresh(Json(body)); break;
                        case "oauth2.googleapis.com": answer = ServiceAccountToken(body); break;
                        case "firestore.googleapis.com": answer = Firestore(context.Request.HttpMethod, rest, query, body, context.Request.Headers["Authorization"]); break;
                        case "fcm.googleapis.com": answer = Send(Json(body), context.Request.Headers["Authorization"]); break;
                        default: throw Error(404, "Not found: /" + path, "NOT_FOUND");
                    }
                }
            }
            catch (HttpError e)
            {
                status = e.Status;
                answer = e.Body;
            }
            catch (Exception e)
            {
                status = 400;
                answer = Error(400, e.Message, "INVALID_ARGUMENT").Body;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=UTF-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JObject Json(string body)
        {
            return body == "" ? new JObject() : JObject.Parse(body);
        }

        private static HttpError Error(int code, string message, string status)
        {
            return new HttpError(code, new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message, ["status"] = status } });
        }

        private string NewId(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            return new string(Enumerable.Range(0, length).Select(i => chars[_random.Next(chars.Length)]).ToArray());
        }

        #region Sign-in
        private JToken SignIn(string rest, JObject request)
        {
            // The API key query parameter is never read, unlike the real sign-in service, which
            // rejects requests that lack a valid key.
            string operation = rest.Substring(rest.LastIndexOf('/') + 1);
            string email = (string)request["email"] ?? "";
            string password = (string)request["password"] ?? "";
            switch (operation)
            {
                case "signupNewUser":
                    if (!email.Contains("@")) throw Error(400, email == "" ? "MISSING_EMAIL" : "INVALID_EMAIL", "INVALID_ARGUMENT");
                    if (password == "") throw Error(400, "MISSING_PASSWORD", "INVALID_ARGUMENT");
                    if (password.Length < 6) throw Error(400, "WEAK_PASSWORD : Password should be at least 6 characters", "INVALID_ARGUMENT");
                    if (_accounts.ContainsKey(email)) throw Error(400, "EMAIL_EXISTS", "INVALID_ARGUMENT");
                    Account created = new Account { Uid = NewId(28), Email = email, Password = password };
                    _accounts[email] = created;
                    _log.WriteLine("Account created: " + email + " uid " + created.Uid);
                    return Tokens(created);
                case "verifyPassword":
                    if (!_accounts.TryGetValue(email, out Account account)) throw Error(400, "EMAIL_NOT_FOUND", "INVALID_ARGUMENT");
                    if (account.Password != password) throw Error(400, "INVALID_PASSWORD", "INVALID_ARGUMENT");
                    JObject signedIn = Tokens(account);
                    signedIn["registered"] = true;
                    return signedIn;
                case "getOobConfirmationCode":
                    string type = (string)request["requestType"];
                    if (type == "PASSWORD_RESET")
                    {
                        if (!_accounts.ContainsKey(email)) throw Error(400, "EMAIL_NOT_FOUND", "INVALID_ARGUMENT");
                    }
                    else if (type == "VERIFY_EMAIL")
                    {
                        string uid = UidOf((string)request["idToken"]);
                        if (uid == null) throw Error(400, "INVALID_ID_TOKEN", "INVALID_ARGUMENT");
                        email = _accounts.Values.First(a => a.Uid == uid).Email;
                    }
                    else
                    {
                        throw Error(400, "INVALID_REQ_TYPE : " + type, "INVALID_ARGUMENT");
                    }
                    Mails.Add(Tuple.Create(type, email));
                    _log.WriteLine("Mail " + type + " to " + email);
                    return new JObject { ["kind"] = "identitytoolkit#GetOobConfirmationCodeResponse", ["email"] = email };
                default:
                    throw Error(404, "Unknown operation " + operation, "NOT_FOUND");
            }
        }

        private JObject Tokens(Account account)
        {
            string idToken = NewId(40);
            string refreshToken = NewId(40);
            _idTokens[idToken] = Tuple.Create(account.Uid, DateTime.UtcNow.AddHours(1));
            _refreshTokens[refreshToken] = account.Uid;
            return new JObject
            {
                ["localId"] = account.Uid,
                ["email"] = account.Email,
                ["idToken"] = idToken,
                ["refreshToken"] = refreshToken,
                ["expiresIn"] = "3600"
            };
        }

        private string UidOf(string idToken)
        {
            if (idToken != null && _idTokens.TryGetValue(idToken, out Tuple<string, DateTime> entry) && entry.Item2 > DateTime.UtcNow)
            {
                return entry.Item1;
            }
            return null;
        }

        private JToken Refresh(JObject request)
        {
            if ((string)request["grant_type"] != "refresh_token" || !_refreshTokens.TryGetValue((string)request["refresh_token"] ?? "", out string uid))
            {
                throw Error(400, "INVALID_REFRESH_TOKEN", "INVALID_ARGUMENT");
            }
            string idToken = NewId(40);
            _idTokens[idToken] = Tuple.Create(uid, DateTime.UtcNow.AddHours(1));
            return new JObject
            {
                ["access_token"] = idToken,
                ["id_token"] = idToken,
                ["refresh_token"] = request["refresh_token"],
                ["expires_in"] = "3600",
                ["token_type"] = "Bearer",
                ["user_id"] = uid
            };
        }

        /// <summary>
        /// The service account's JWT-bearer grant: a signed assertion with an issuer and a scope
        /// that has not expired gives an access token.
        /// </summary>
        private JToken ServiceAccountToken(string body)
        {
            var form = body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            string[] jwt = form.ContainsKey("assertion") ? form["assertion"].Split('.') : new string[0];
            if (!form.ContainsKey("grant_type") || form["grant_type"] != "urn:ietf:params:oauth:grant-type:jwt-bearer" || jwt.Length != 3)
            {
                throw new HttpError(400, new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid grant" });
            }
            string payload = jwt[1].Replace('-', '+').Replace('_', '/');
            JObject claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '='))));
            // The assertion's signature is never checked and its audience is ignored, unlike
            // Google's token endpoint, which refuses an assertion not signed with the service
            // account's key.
            if ((string)claims["iss"] == null || (string)claims["scope"] == null || (long)claims["exp"] < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                throw new HttpError(400, new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid JWT" });
            }
            string token = "ya29." + NewId(40);
            _accessTokens[token] = DateTime.UtcNow.AddHours(1);
            return new JObject { ["access_token"] = token, ["expires_in"] = 3599, ["token_type"] = "Bearer" };
        }

        private static string Bearer(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Bearer ")) return null;
            return authorization.Substring("Bearer ".Length).Split(',')[0].Trim();
        }
        #endregion

        #region Firestore
        private JToken Firestore(string method, string rest, string query, string body, string authorization)
        {
            // Only sign-in ID tokens pass here, and any valid one may read or write any document.
            // Real Firestore also takes OAuth 2 access tokens, such as the service account's, and
            // applies security rules to requests made with ID tokens.
            if (UidOf(Bearer(authorization)) == null)
            {
                throw Error(401, "Request had invalid authentication credentials. Expected OAuth 2 access token, login cookie or other valid authentication credential.", "UNAUTHENTICATED");
            }
            const string marker = "/documents";
            int at = rest.IndexOf(marker);
            if (!rest.StartsWith("v1/projects/") || at < 0) throw Error(404, "Not found: " + rest, "NOT_FOUND");
            string root = rest.Substring("v1/".Length, at + marker.Length - "v1/".Length);
            string path = rest.Substring(at + marker.Length).Trim('/');
            var parameters = query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
                                  .Select(p => Tuple.Create(p[0], p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "")).ToList();

            if (path.EndsWith(":runQuery"))
            {
                return RunQuery(root, path.Substring(0, path.Length - ":runQuery".Length).Trim('/'), Json(body));
            }
            bool isCollection = path.Split('/').Length % 2 == 1;
            switch (method)
            {
                case "POST":
                    if (!isCollection) throw Error(400, "Invalid collection path: " + path, "INVALID_ARGUMENT");
                    string id = parameters.Where(p => p.Item1 == "documentId").Select(p => p.Item2).FirstOrDefault() ?? NewId(20);
                    string newPath = path + "/" + id;
                    if (_documents.ContainsKey(newPath)) throw Error(409, "Document already exists: " + root + "/" + newPath, "ALREADY_EXISTS");
                    return Write(root, newPath, (JObject)Json(body)["fields"] ?? new JObject());
                case "GET":
                    if (isCollection)
                    {
                        // Lists the whole collection in one response and ignores the pageSize and
                        // pageToken parameters that Firestore's list call honours.
                        var documents = _documents.Where(d => Parent(d.Key) == path).Select(d => d.Value).ToList();
                        return documents.Count == 0 ? new JObject() : new JObject { ["documents"] = new JArray(documents) };
                    }
                    if (!_documents.ContainsKey(path)) throw Error(404, "Document \"" + root + "/" + path + "\" not found.", "NOT_FOUND");
                    return _documents[path];
                case "PATCH":
                    JObject given = (JObject)Json(body)["fields"] ?? new JObject();
                    var mask = parameters.Where(p => p.Item1 == "updateMask.fieldPaths").Select(p => p.Item2).ToList();
                    JObject fields = mask.Count == 0 || !_documents.ContainsKey(path) ? new JObject() : (JObject)_documents[path]["fields"].DeepClone();
                    foreach (string field in mask.Count == 0 ? given.Properties().Select(p => p.Name).ToList() : mask)
                    {
                        if (given[field] != null) fields[field] = given[field];
                        else fields.Remove(field);
                    }
                    return Write(root, path, fields);
                case "DELETE":
                    _documents.Remove(path);
                    return new JObject();
                default:
                    throw Error(405, "Method not allowed: " + method, "INVALID_ARGUMENT");
            }
        }

        private static string Parent(string path)
        {
            int at = path.LastIndexOf('/');
            return at < 0 ? "" : path.Substring(0, at);
        }

        private JObject Write(string root, string path, JObject fields)
        {
            string now = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.ffffff'Z'");
            JObject document = new JObject
            {
                ["name"] = root + "/" + path,
                ["fields"] = fields,
                ["createTime"] = _documents.ContainsKey(path) ? _documents[path]["createTime"] : now,
                ["updateTime"] = now
            };
            _documents[path] = document;
            return document;
        }

        /// <summary>
        /// A structured query over one collection under the parent, with a field filter (or an AND
        /// of field filters) of EQUAL. An empty result is one entry with only a readTime.
        /// </summary>
        private JToken RunQuery(string root, string parent, JObject request)
        {
            JToken query = request["structuredQuery"] ?? throw Error(400, "structuredQuery is required", "INVALID_ARGUMENT");
            // Only the first entry of from is used, and orderBy, limit, select and allDescendants
            // are ignored, all of which Firestore honours.
            JToken from = query["from"] is JArray array ? array[0] : query["from"];
            string collection = (parent == "" ? "" : parent + "/") + (string)from["collectionId"];
            List<JToken> filters = new List<JToken>();
            JToken where = query["where"];
            if (where?["fieldFilter"] != null) filters.Add(where["fieldFilter"]);
            if (where?["compositeFilter"] != null) filters.AddRange(where["compositeFilter"]["filters"].Select(f => f["fieldFilter"]));

            JArray results = new JArray();
            string readTime = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.ffffff'Z'");
            foreach (JObject document in _documents.Where(d => Parent(d.Key) == collection).Select(d => d.Value))
            {
                bool matches = filters.All(f =>
                {
                    // Any operator other than EQUAL is refused with 400, while Firestore also
                    // supports comparisons such as LESS_THAN, IN and ARRAY_CONTAINS.
                    if ((string)f["op"] != "EQUAL") throw Error(400, "Unsupported filter op: " + f["op"], "INVALID_ARGUMENT");
                    return JToken.DeepEquals(document["fields"][(string)f["field"]["fieldPath"]], f["value"]);
                });
                if (matches) results.Add(new JObject { ["document"] = document, ["readTime"] = readTime });
            }
            if (results.Count == 0) results.Add(new JObject { ["readTime"] = readTime });
            return results;
        }
        #endregion

        #region FCM
        private JToken Send(JObject request, string authorization)
        {
            string token = Bearer(authorization);
            if (token == null || !_accessTokens.ContainsKey(token) || _accessTokens[token] < DateTime.UtcNow)
            {
                throw Error(401, "Request had invalid authentication credentials. Expected OAuth 2 access token, login cookie or other valid authentication credential.", "UNAUTHENTICATED");
            }
            JObject message = request["message"] as JObject ?? throw Error(400, "message is required", "INVALID_ARGUMENT");
            string topic = (string)message["topic"];
            // Only topic messages are accepted. A message aimed at a device token or a condition
            // gets 400 here, whereas FCM's messages:send accepts either of those, and the rest of
            // the message is not validated.
            if (string.IsNullOrEmpty(topic)) throw Error(400, "Invalid topic", "INVALID_ARGUMENT");
            Messages.Add(Tuple.Create(topic, message));
            _log.WriteLine("Push to " + topic + ": " + message["data"]?["Body"] + " " + message["data"]?["Data"]?.ToString().Replace("\n", " ").Replace("\r", ""));
            return new JObject { ["name"] = "projects/stand-in/messages/" + NewId(16) };
        }
        #endregion
    }
}
