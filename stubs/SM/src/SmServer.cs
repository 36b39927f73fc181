// Stands in for the SM, the management server whose REST API the data manager (018's
// WebServiceImplementation*) and the web-service stub (017's WebServiceStub) call; the SM is not in
// the tree. Written from those callers: an in-memory store of the JSON they send.
//  - POST to a collection stores the posted object(s) and gives each a UID (its "UID" or "guid"
//    member, kept when the caller set one); an object whose only member is a list of objects
//    ({"LAYOUTINFO":[...]}, the V1 form) is that many units, answered {"UID":[...]}; one object is
//    answered {"UID":id,"guid":id}. The query of a POST (?spot_type=monitor) is kept with the units.
//  - GET of a collection lists it (in the list member the V1 callers posted under, or the one
//    their list models read), GET of collection/id answers the unit; /a/b lists every /a/{x}/b,
//    and the query filters on the kept query, the unit's own members or the parent x (?device=x);
//    ?guids=a,b picks units by id. A unit whose id and name lie in a member object of their own
//    ({"LAYOUT":{"UID":..,"Name":..},"MAP":[..]}) is known by that member. PUT changes (replaces; ?patch=true or PATCH merges), a PUT of a
//    list form changes each unit by its UID, DELETE removes. An unknown unit is 404.
//  - Sessions: POST /V1/Session logs a user in (id and AES password checked against the users it
//    holds: 401 when wrong), PUT refreshes, DELETE ends it; every other request needs a live
//    session (Session_ID cookie, or the "TSM base64(session:signature)" Authorization header), as
//    the callers send it; /V1/Domain/User/PasswordChange (POST or PUT, no session needed) checks
//    the old password.
//  - /v1/x, /v2/x and /v3/x are one resource x in its API versions (a component posted to
//    /v2/components is deleted as /v3/components/id); an empty Guid as the parent (/a/{empty}/b/id)
//    names none: the unit is found under any parent.
//  - Refusals the callers imply: a unit with no name (users, groups, sites, layouts, components,
//    wall layouts, sequences, spots) and a gateway or decoder with no address are 400.
// Routes of their own (device registration, device login, ...) can be added with Route().
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CommonLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SM
{
    public class SmRequest
    {
        public string Method;
        public string Path;
        public NameValueCollection Query = new NameValueCollection();
        public string Body;
        public string SessionId;
        public NameValueCollection Headers = new NameValueCollection();

        public JToken Json()
        {
            if (string.IsNullOrWhiteSpace(Body))
                return null;
            try { return JToken.Parse(Body); }
            catch (JsonException) { return null; }
        }
    }

    public class SmAnswer
    {
        public int Status;
        public string Body;
        public NameValueCollection Headers = new NameValueCollection();

        public SmAnswer(int nStatus, string strBody)
        {
            Status = nStatus;
            Body = strBody ?? "";
        }

        public static SmAnswer Json(int nStatus, object body)
        {
            return new SmAnswer(nStatus, body is string ? (string)body : JsonConvert.SerializeObject(body));
        }

        /// <summary>A refusal: the status and {"Result":code,"Message":text}.</summary>
        public static SmAnswer Refuse(int nStatus, int nResult, string strMessage)
        {
            return Json(nStatus, new JObject { { "Result", nResult }, { "Message", strMessage } });
        }
    }

    public partial class SmServer : IDisposable
    {
        /// <summary>A login id, its password and the user unit it is.</summary>
        public class Account
        {
            public string Id;
            public string Password;
            public string UserUid;
            public string GroupUid;
            public uint FailCount;
        }

        /// <summary>The units under one path, in the order they came, with the query each was posted with.</summary>
        private class Collection
        {
            public string Wrapper;
            public readonly List<string> Order = new List<string>();
            public readonly Dictionary<string, JObject> Items = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, NameValueCollection> Attrs = new Dictionary<string, NameValueCollection>(StringComparer.OrdinalIgnoreCase);
        }

        public const string USER_PATH = "/V1/Domain/User";
        public const string USERGROUP_PATH = "/V1/Domain/UserGroup";

        // Result codes of the answers (017's HTTP_STATUS_CODE numbers).
        private const int LOGIN_ID_ERROR = 651;
        private const int LOGIN_PASSWORD_ERROR = 700;

        // The list members the callers' list models read, for lists nothing was posted to in that form.
        private static readonly Dictionary<string, string> s_listMembers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // (looked up by Key(path))
            { "/V1/Domain/User", "USER" },                      // UserListStubModel
            { "/V1/Domain/UserGroup", "USERGROUP" },            // UserGroupListStubModel
            { "/V1/Domain/Site", "SITE" },                      // SiteListStubModel
            { "/V1/Management/Preference/Layout", "LAYOUTINFO" },   // LayoutListStubModel
            { "/V1/Management/Preference/Email", "EMAIL" },     // EmailListStubModel
            { "/v2/devices/layouts", "LayoutList" },            // WallLayoutListStubModel
            { "/v2/devices/sequences", "LayoutList" },          // SequenceListStubModel
            { "/v2/devices/spots", "SpotList" },                // SpotListStubModel
            { "/v2/components", null },                         // List<ComponentStubModel>
            { "/v2/servers", null },
            { "/v2/channels", null },
        };

        // Component types (CommonLib's CHANNEL_TYPE) the SM reaches at an address: DECODER_SERVER, VM_GATEWAY.
        private static readonly HashSet<long> s_addressedTypes = new HashSet<long> { 0x1002, 0x1003 };

        // The units the callers name (kinds of unit that carry a name): a nameless one is refused.
        private static readonly HashSet<string> s_namedUnits = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "User", "UserGroup", "Site", "Layout", "components", "layouts", "sequences", "spots"
        };

        // Query names that shape an answer and never filter or describe a unit.
        // Collections whose callers read one unit in the list form too (GET_LAYOUT, GET_SITE).
        private static readonly HashSet<string> s_itemInList = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "/v/Management/Preference/Layout", "/v/Domain/Site"
        };

        private static readonly HashSet<string> s_viewParams = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "depth", "page", "page_count", "patch", "force", "guids"
        };

        private readonly object m_lock = new object();
        private readonly Dictionary<string, Collection> m_collections = new Dictionary<string, Collection>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, JToken> m_documents = new Dictionary<string, JToken>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Account> m_sessions = new Dictionary<string, Account>();
        private readonly List<Tuple<string, string, Func<SmRequest, SmAnswer>>> m_routes = new List<Tuple<string, string, Func<SmRequest, SmAnswer>>>();
        private readonly HttpListener m_listener = new HttpListener();
        private Thread m_thread;

        public string Address { get; private set; }
        public int Port { get; private set; }
        public Guid ServerUid { get; private set; }

        /// <summary>Every request answered: "METHOD path?query status".</summary>
        public event Action<string> Served;

        public SmServer(string strAddress, int nPort)
        {
            Address = strAddress;
            Port = nPort;
            ServerUid = Guid.NewGuid();
            AddDeviceRoutes();
            m_documents[Key("/V1/Management/Server")] = new JObject { { "UID", ServerUid.ToString() }, { "Name", "SM" } };
        }

        public void Start()
        {
            m_listener.Prefixes.Add("http://" + Address + ":" + Port + "/");
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true, Name = "SM" };
            m_thread.Start();
        }

        public void Dispose()
        {
            try { m_listener.Stop(); m_listener.Close(); } catch (ObjectDisposedException) { }
            if (m_thread != null)
                m_thread.Join(2000);
        }

        #region What the SM holds

        /// <summary>
        /// A user group (by name, made once) and a user in it who logs in with id and password;
        /// both are units of the store (/V1/Domain/UserGroup, /V1/Domain/User). Returns the user's UID.
        /// </summary>
        public string AddUser(string strId, string strPassword, string strGroup)
        {
            lock (m_lock)
            {
                Collection groups = GetCollection(Key(USERGROUP_PATH), true);
                JObject group = groups.Order.Select(id => groups.Items[id]).FirstOrDefault(g => string.Equals((string)g["Name"], strGroup, StringComparison.OrdinalIgnoreCase));
                string strGroupUid = group != null ? IdOf(group) : Store(Key(USERGROUP_PATH), new JObject { { "Name", strGroup }, { "ParentUID", Guid.Empty.ToString() } }, null);
                string strUserUid = Store(Key(USER_PATH), new JObject { { "Name", strId }, { "UserName", strId }, { "ParentUID", strGroupUid } }, null);
                m_accounts[strId] = new Account { Id = strId, Password = strPassword, UserUid = strUserUid, GroupUid = strGroupUid };
                return strUserUid;
            }
        }

        /// <summary>
        /// Adds a route of its own: method and path (a path ending in "/*" takes what lies below it);
        /// tried before everything else. A handler that answers null leaves the request to the rest
        /// (a device login route can leave a user's login to /V1/Session's own).
        /// </summary>
        public void Route(string strMethod, string strPath, Func<SmRequest, SmAnswer> handler)
        {
            lock (m_lock)
                m_routes.Add(Tuple.Create(strMethod.ToUpperInvariant(), strPath, handler));
        }

        /// <summary>Opens a session for an account (null: a session of no user, as a device's).</summary>
        public string OpenSession(Account account)
        {
            string strSession = Guid.NewGuid().ToString("N");
            lock (m_lock)
                m_sessions[strSession] = account;
            return strSession;
        }

        public bool IsSession(string strSession)
        {
            lock (m_lock)
                return strSession != null && m_sessions.ContainsKey(strSession);
        }

        /// <summary>The unit stored at collection/id, or null.</summary>
        public JObject Find(string strCollection, string strId)
        {
            lock (m_lock)
            {
                Collection c = GetCollection(Key(strCollection), false);
                JObject obj;
                return c != null && c.Items.TryGetValue(strId, out obj) ? obj : null;
            }
        }

        /// <summary>Every unit stored under the collection.</summary>
        public List<JObject> List(string strCollection)
        {
            lock (m_lock)
            {
                Collection c = GetCollection(Key(strCollection), false);
                return c == null ? new List<JObject>() : c.Order.Select(id => c.Items[id]).ToList();
            }
        }

        /// <summary>Stores a unit under the collection (its UID kept, or one given); returns the UID.</summary>
        public string Add(string strCollection, JObject obj)
        {
            lock (m_lock)
                return Store(Key(strCollection), obj, null);
        }

        #endregion

        #region HTTP

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_listener.GetContext(); }
                catch (Exception) { return; }

                try
                {
                    SmRequest req = new SmRequest();
                    req.Method = ctx.Request.HttpMethod.ToUpperInvariant();
                    req.Path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
                    req.Query = ParseQuery(ctx.Request.Url.Query);
                    req.Headers.Add(ctx.Request.Headers);
                    using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        req.Body = reader.ReadToEnd();
                    req.SessionId = SessionOf(ctx.Request);

                    SmAnswer answer;
                    try { answer = Handle(req); }
                    catch (Exception ex) { answer = SmAnswer.Refuse(500, 500, ex.Message); }

                    byte[] body = Encoding.UTF8.GetBytes(answer.Body ?? "");
                    ctx.Response.StatusCode = answer.Status;
                    ctx.Response.ContentType = "application/json";
                    foreach (string name in answer.Headers.AllKeys)
                        ctx.Response.Headers[name] = answer.Headers[name];
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.OutputStream.Close();

                    Action<string> served = Served;
                    if (served != null)
                        served(req.Method + " " + ctx.Request.Url.PathAndQuery + " " + answer.Status);
                }
                catch (Exception)
                {
                    try { ctx.Response.Abort(); } catch (Exception) { }
                }
            }
        }

        private static NameValueCollection ParseQuery(string strQuery)
        {
            NameValueCollection query = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (strQuery ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                query[name] = value;
            }
            return query;
        }

        /// <summary>The session a request carries: the Session_ID cookie, else the one signed in the Authorization header.</summary>
        private static string SessionOf(HttpListenerRequest request)
        {
            Cookie cookie = request.Cookies["Session_ID"];
            if (cookie != null && cookie.Value.Length > 0)
                return cookie.Value;
            string strAuth = request.Headers["Authorization"];
            if (string.IsNullOrEmpty(strAuth) || strAuth.IndexOf(' ') < 0)
                return null;
            try
            {
                string strSigned = Encoding.UTF8.GetString(Convert.FromBase64String(strAuth.Substring(strAuth.IndexOf(' ') + 1)));
                int colon = strSigned.IndexOf(':');
                return colon < 0 ? null : strSigned.Substring(0, colon);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        #endregion

        #region Requests

        /// <summary>Answers one request (the routes of their own first, then sessions, then the store).</summary>
        public SmAnswer Handle(SmRequest req)
        {
            string path = req.Path.TrimEnd('/');
            if (path.Length == 0)
                path = "/";

            Func<SmRequest, SmAnswer> route = null;
            lock (m_lock)
            {
                foreach (var r in m_routes)
                {
                    if (r.Item1 != req.Method)
                        continue;
                    bool bMatch = r.Item2.EndsWith("/*")
                        ? path.StartsWith(r.Item2.Substring(0, r.Item2.Length - 1), StringComparison.OrdinalIgnoreCase)
                        : string.Equals(path, r.Item2, StringComparison.OrdinalIgnoreCase);
                    if (bMatch) { route = r.Item3; break; }
                }
            }
            if (route != null)
            {
                SmAnswer answer = route(req);
                if (answer != null)
                    return answer;
            }

            if (string.Equals(path, "/V1/report/status", StringComparison.OrdinalIgnoreCase))
                return new SmAnswer(200, "true");

            if (string.Equals(path, "/V1/Session", StringComparison.OrdinalIgnoreCase))
                return Session(req);

            // DataMan sends the change with no session (it clears it first) and PUT: the old password vouches for it.
            if ((req.Method == "POST" || req.Method == "PUT") && string.Equals(path, USER_PATH + "/PasswordChange", StringComparison.OrdinalIgnoreCase))
                return PasswordChange(req);

            // The callers post these without a session (017's POST: a component registering itself, reports).
            bool bOpen = (req.Method == "POST" && string.Equals(path, "/v2/components", StringComparison.OrdinalIgnoreCase))
                || path.StartsWith("/V1/report", StringComparison.OrdinalIgnoreCase);
            if (!bOpen && !IsSession(req.SessionId))
                return SmAnswer.Refuse(401, 401, "no session");


            path = Key(path);
            SmAnswer stored;
            JObject deleted = req.Method == "DELETE" ? Unit(path) : null;
            lock (m_lock)
            {
                switch (req.Method)
                {
                    case "GET": return Get(path, req.Query);
                    case "POST": stored = Post(path, req); break;
                    case "PUT": stored = Put(path, req, req.Query["patch"] == "true"); break;
                    case "PATCH": stored = Put(path, req, true); break;
                    case "DELETE": stored = Delete(path); break;
                    default: return SmAnswer.Refuse(405, 405, req.Method + " not served");
                }
            }
            if (stored.Status == 200)
                PublishDbUpdates(req.Method, path, stored, deleted);
            return stored;
        }

        private SmAnswer Session(SmRequest req)
        {
            if (req.Method == "POST")
            {
                JObject login = req.Json() as JObject;
                if (login == null)
                    return SmAnswer.Refuse(400, 400, "no login body");
                string strId = (string)login["id"];
                Account account;
                lock (m_lock)
                    m_accounts.TryGetValue(strId ?? "", out account);
                if (account == null)
                    return SmAnswer.Json(401, new JObject { { "Result", LOGIN_ID_ERROR }, { "FailCount", 0 }, { "LockTime", 0 } });
                if (DecryptPassword((string)login["password"]) != account.Password)
                {
                    account.FailCount++;
                    return SmAnswer.Json(401, new JObject { { "Result", LOGIN_PASSWORD_ERROR }, { "FailCount", account.FailCount }, { "LockTime", 0 } });
                }
                account.FailCount = 0;
                string strSession = OpenSession(account);
                return SmAnswer.Json(200, new JObject
                {
                    { "Result", 0 }, { "SessionId", strSession }, { "UserUID", account.UserUid }, { "UserGroupUID", account.GroupUid },
                    { "SiteUID", "" }, { "PasswordChangePeriod", 0 }, { "FailCount", 0 }, { "LockTime", 0 }
                });
            }
            if (!IsSession(req.SessionId))
                return SmAnswer.Refuse(401, 401, "no session");
            if (req.Method == "PUT")
                return SmAnswer.Json(200, new JObject { { "Result", 0 } });
            if (req.Method == "DELETE")
            {
                lock (m_lock)
                    m_sessions.Remove(req.SessionId);
                return SmAnswer.Json(200, new JObject { { "Result", 0 } });
            }
            return SmAnswer.Refuse(405, 405, req.Method + " not served");
        }

        /// <summary>{UserID, OldPassword, NewPassword, ConfirmPassword}, the passwords as hex of StrongPW's AES.</summary>
        private SmAnswer PasswordChange(SmRequest req)
        {
            JObject change = req.Json() as JObject;
            if (change == null)
                return SmAnswer.Refuse(400, 400, "no body");
            Account account;
            lock (m_lock)
                m_accounts.TryGetValue((string)change["UserID"] ?? "", out account);
            if (account == null)
                return SmAnswer.Json(400, new JObject { { "Result", LOGIN_ID_ERROR }, { "Message", "no such user" } });
            if (DecryptPassword((string)change["OldPassword"]) != account.Password)
                return SmAnswer.Json(401, new JObject { { "Result", LOGIN_PASSWORD_ERROR }, { "Message", "wrong old password" } });
            string strNew = DecryptPassword((string)change["NewPassword"]);
            if (strNew == null || strNew != DecryptPassword((string)change["ConfirmPassword"]))
                return SmAnswer.Refuse(400, 400, "new password and its confirmation differ");
            account.Password = strNew;
            return SmAnswer.Json(200, new JObject { { "Result", 0 } });
        }

        /// <summary>The callers' password: hex of IV + AES cipher text (017's EncryptPassword, CommonLib's StrongPW). Null when it is none.</summary>
        public static string DecryptPassword(string strHex)
        {
            if (string.IsNullOrEmpty(strHex) || strHex.Length % 2 != 0 || strHex.Length < 64)
                return null;
            try
            {
                byte[] bytes = new byte[strHex.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
                return new StrongPW().DecryptPW(bytes);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private SmAnswer Get(string path, NameValueCollection query)
        {
            JToken document;
            if (m_documents.TryGetValue(path, out document))
                return SmAnswer.Json(200, document.ToString(Formatting.None));

            Collection c = GetCollection(path, false);
            if (c != null)
                return ListAnswer(path, c, Filter(c, query));

            // A channel read by its id alone (017's GET_CHANNEL) is found under whichever device holds it.
            if (path.StartsWith("/v/channels/", StringComparison.OrdinalIgnoreCase))
                path = "/v/components/" + Guid.Empty + path.Substring(2);

            string parent, id;
            if (SplitItem(path, out parent, out id))
            {
                Collection owner = Owner(ref parent, id);
                if (owner != null && s_itemInList.Contains(parent))
                    return ListAnswer(parent, owner, new List<JObject> { owner.Items[id] });
                if (owner != null)
                    return SmAnswer.Json(200, owner.Items[id].ToString(Formatting.None));
                if (IsId(id) || GetCollection(parent, false) != null)
                    return SmAnswer.Refuse(404, 404, "no unit " + id);
            }

            // /a/b: every /a/{x}/b, x as the query's "a" less its plural s (?device=x).
            string[] seg = path.Split('/');
            if (seg.Length >= 3)
            {
                string prefix = string.Join("/", seg, 0, seg.Length - 1) + "/";
                string last = "/" + seg[seg.Length - 1];
                List<JObject> all = new List<JObject>();
                bool bAny = false;
                foreach (KeyValuePair<string, Collection> kv in m_collections)
                {
                    if (!kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || !kv.Key.EndsWith(last, StringComparison.OrdinalIgnoreCase))
                        continue;
                    string middle = kv.Key.Substring(prefix.Length, kv.Key.Length - prefix.Length - last.Length);
                    if (middle.Contains("/"))
                        continue;
                    bAny = true;
                    all.AddRange(Filter(kv.Value, query));
                }
                if (bAny)
                    return ListAnswer(path, null, all);
            }
            // A list the callers read that holds nothing yet.
            if (s_listMembers.Keys.Any(k => Key(k) == path))
                return ListAnswer(path, null, new List<JObject>());
            return SmAnswer.Refuse(404, 404, "nothing at " + path);
        }

        private SmAnswer ListAnswer(string path, Collection c, List<JObject> items)
        {
            string wrapper = c != null && c.Wrapper != null ? c.Wrapper : ListMember(path);
            JArray list = new JArray(items.Select(i => (JToken)i.DeepClone()));
            return SmAnswer.Json(200, wrapper == null ? list.ToString(Formatting.None) : new JObject { { wrapper, list } }.ToString(Formatting.None));
        }

        /// <summary>The units of c the query keeps: a query name filters on the kept query of the unit, else its own member; ?guids=a,b by id.</summary>
        private static List<JObject> Filter(Collection c, NameValueCollection query)
        {
            List<JObject> result = new List<JObject>();
            if (c == null)
                return result;
            string guids = query["guids"];
            HashSet<string> ids = string.IsNullOrEmpty(guids) ? null : new HashSet<string>(guids.Split(','), StringComparer.OrdinalIgnoreCase);
            foreach (string id in c.Order)
            {
                if (ids != null && !ids.Contains(id))
                    continue;
                JObject item = c.Items[id];
                NameValueCollection attrs = c.Attrs[id];
                bool bKeep = true;
                foreach (string name in query.AllKeys)
                {
                    string value = query[name];
                    if (name == null || s_viewParams.Contains(name) || string.IsNullOrEmpty(value) || value == Guid.Empty.ToString())
                        continue;
                    string have = attrs[name];
                    if (have == null)
                    {
                        JProperty prop = Core(item).Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                        if (prop != null && prop.Value.Type != JTokenType.Object && prop.Value.Type != JTokenType.Array)
                            have = prop.Value.ToString();
                    }
                    if (have != null && !string.Equals(have, value, StringComparison.OrdinalIgnoreCase))
                        bKeep = false;
                }
                if (bKeep)
                    result.Add(item);
            }
            return result;
        }

        private SmAnswer Post(string path, SmRequest req)
        {
            JToken body = req.Json();
            string wrapper;
            List<JObject> units = Units(body, out wrapper);
            if (units == null)
                return SmAnswer.Refuse(400, 400, "the body is no unit");
            string refusal = Check(path, units);
            if (refusal != null)
                return SmAnswer.Refuse(400, 400, refusal);

            NameValueCollection attrs = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            foreach (string name in req.Query.AllKeys)
                if (name != null && !s_viewParams.Contains(name))
                    attrs[name] = req.Query[name];

            Collection c = GetCollection(path, true);
            if (wrapper != null)
                c.Wrapper = wrapper;
            List<string> uids = units.Select(u => Store(path, u, attrs)).ToList();
            if (body is JObject && wrapper == null)
                return SmAnswer.Json(200, new JObject { { "Result", 0 }, { "UID", uids[0] }, { "guid", uids[0] } });
            return SmAnswer.Json(200, new JObject { { "Result", 0 }, { "UID", new JArray(uids) } });
        }

        private SmAnswer Put(string path, SmRequest req, bool bMerge)
        {
            JToken body = req.Json();
            string wrapper;
            List<JObject> units = Units(body, out wrapper);
            bool bList = body is JArray || wrapper != null;
            string parent, id;

            if (bList)
            {
                // The list form: each unit changed by its UID.
                string refusal = Check(path, units);
                if (refusal != null)
                    return SmAnswer.Refuse(400, 400, refusal);
                Collection c = GetCollection(path, false);
                foreach (JObject unit in units)
                    if (c == null || IdOf(unit) == null || !c.Items.ContainsKey(IdOf(unit)))
                        return SmAnswer.Refuse(404, 404, "no unit " + IdOf(unit));
                foreach (JObject unit in units)
                    Change(c, IdOf(unit), unit, bMerge);
                return SmAnswer.Json(200, new JObject { { "Result", 0 } });
            }

            if (GetCollection(path, false) == null && SplitItem(path, out parent, out id) && (GetCollection(parent, false) != null || IsId(id)))
            {
                JObject unit = body as JObject ?? new JObject();
                if (body != null && Check(parent, new List<JObject> { unit }) != null && !bMerge)
                    return SmAnswer.Refuse(400, 400, Check(parent, new List<JObject> { unit }));
                Collection c = Owner(ref parent, id) ?? GetCollection(parent, true);
                if (!c.Items.ContainsKey(id))
                {
                    SetId(unit, id);
                    Store(parent, unit, new NameValueCollection());
                }
                else
                    Change(c, id, unit, bMerge);
                return SmAnswer.Json(200, new JObject { { "Result", 0 } });
            }

            // A resource of its own (server settings and the like).
            JToken old;
            if (bMerge && m_documents.TryGetValue(path, out old) && old is JObject && body is JObject)
                ((JObject)old).Merge(body);
            else
                m_documents[path] = body ?? new JObject();
            return SmAnswer.Json(200, new JObject { { "Result", 0 } });
        }

        private SmAnswer Delete(string path)
        {
            string parent, id;
            if (!SplitItem(path, out parent, out id))
                return SmAnswer.Refuse(404, 404, "nothing at " + path);
            Collection c = Owner(ref parent, id);
            if (c == null)
            {
                if (m_documents.Remove(path))
                    return SmAnswer.Json(200, new JObject { { "Result", 0 } });
                return SmAnswer.Refuse(404, 404, "no unit " + id);
            }
            c.Items.Remove(id);
            c.Attrs.Remove(id);
            c.Order.Remove(id);
            // What lay below the unit goes with it.
            foreach (string below in m_collections.Keys.Where(k => k.StartsWith(parent + "/" + id + "/", StringComparison.OrdinalIgnoreCase)).ToList())
                m_collections.Remove(below);
            return SmAnswer.Json(200, new JObject { { "Result", 0 } });
        }

        #endregion

        #region Store

        /// <summary>The units of a body: an object, a list of objects, or an object whose only member is a list of objects (its name given back).</summary>
        private static List<JObject> Units(JToken body, out string wrapper)
        {
            wrapper = null;
            if (body is JArray)
                return ((JArray)body).OfType<JObject>().ToList();
            JObject obj = body as JObject;
            if (obj == null)
                return null;
            List<JProperty> props = obj.Properties().ToList();
            if (props.Count == 1 && props[0].Value is JArray && ((JArray)props[0].Value).Count > 0 && ((JArray)props[0].Value).All(t => t is JObject))
            {
                wrapper = props[0].Name;
                return ((JArray)props[0].Value).Cast<JObject>().ToList();
            }
            return new List<JObject> { obj };
        }

        /// <summary>Why the SM refuses these units, or null.</summary>
        private static string Check(string path, List<JObject> units)
        {
            string[] seg = path.Split('/');
            if (!s_namedUnits.Contains(seg[seg.Length - 1]))
                return null;
            foreach (JObject unit in units)
            {
                if (seg[seg.Length - 1] == "components" && unit["type"] != null && unit["type"].Type == JTokenType.Integer && s_addressedTypes.Contains((long)unit["type"]))
                {
                    JObject addresses = unit["networkInfo"] != null ? unit["networkInfo"]["addressList"] as JObject : null;
                    // "0.0.0.0" is what the callers' NetworkInfo gives for an address never set.
                    if (addresses == null || addresses.Properties().All(p => p.Value.Type != JTokenType.String || ((string)p.Value).Trim().Length == 0 || (string)p.Value == "0.0.0.0"))
                        return "a gateway or decoder needs an address";
                }
                JProperty name = Core(unit).Properties().FirstOrDefault(p => string.Equals(p.Name, "Name", StringComparison.OrdinalIgnoreCase));
                if (name == null || name.Value.Type == JTokenType.Null || ((string)name.Value).Trim().Length == 0)
                    return "a unit needs a name";
            }
            return null;
        }

        private Collection GetCollection(string path, bool bCreate)
        {
            Collection c;
            if (!m_collections.TryGetValue(path, out c) && bCreate)
            {
                c = new Collection();
                m_collections[path] = c;
            }
            return c;
        }

        private string Store(string path, JObject unit, NameValueCollection attrs)
        {
            Collection c = GetCollection(path, true);
            string id = IdOf(unit);
            if (id == null || c.Items.ContainsKey(id))
            {
                id = Guid.NewGuid().ToString();
                SetId(unit, id);
            }
            NameValueCollection kept = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            if (attrs != null)
                kept.Add(attrs);
            // Below /a/{x}/: the unit belongs to x (?device=x).
            string[] seg = path.Split('/');
            if (seg.Length >= 4 && seg[seg.Length - 3].EndsWith("s"))
                kept[seg[seg.Length - 3].TrimEnd('s')] = seg[seg.Length - 2];
            TakePassword(path, unit);
            c.Items[id] = unit;
            c.Attrs[id] = kept;
            c.Order.Add(id);
            return id;
        }

        private void Change(Collection c, string id, JObject unit, bool bMerge)
        {
            TakePassword(null, unit);
            if (bMerge)
                c.Items[id].Merge(unit);
            else
            {
                SetId(unit, id);
                c.Items[id] = unit;
            }
        }

        /// <summary>A user posted with a password becomes an account (the password is not kept in the unit).</summary>
        private void TakePassword(string path, JObject unit)
        {
            JProperty pw = unit.Properties().FirstOrDefault(p => string.Equals(p.Name, "Password", StringComparison.OrdinalIgnoreCase));
            if (pw == null)
                return;
            pw.Remove();
            if (path == null || !string.Equals(path, Key(USER_PATH), StringComparison.OrdinalIgnoreCase))
                return;
            string strPassword = DecryptPassword((string)pw.Value) ?? (string)pw.Value;
            string strId = (string)(unit["ID"] ?? unit["UserID"] ?? unit["UserName"] ?? unit["Name"]);
            if (!string.IsNullOrEmpty(strId))
                m_accounts[strId] = new Account { Id = strId, Password = strPassword, UserUid = IdOf(unit), GroupUid = (string)unit["ParentUID"] };
        }

        /// <summary>The unit's id: its "guid" member (components), else "UID"; none when empty or the empty Guid.</summary>
        private static string IdOf(JObject unit)
        {
            JProperty p = IdProperty(unit);
            string id = p == null || p.Value.Type == JTokenType.Null ? null : p.Value.ToString();
            return string.IsNullOrEmpty(id) || id == Guid.Empty.ToString() || id == "0" ? null : id;
        }

        /// <summary>Where a unit keeps its id and name: itself, or its one member object that holds them ({"LAYOUT":{...}}).</summary>
        private static JObject Core(JObject unit)
        {
            if (HasIdentity(unit))
                return unit;
            return unit.Properties().Select(p => p.Value as JObject).FirstOrDefault(o => o != null && HasIdentity(o)) ?? unit;
        }

        private static bool HasIdentity(JObject o)
        {
            return o.Properties().Any(p => string.Equals(p.Name, "UID", StringComparison.OrdinalIgnoreCase)
                || string.Equals(p.Name, "guid", StringComparison.OrdinalIgnoreCase) || string.Equals(p.Name, "Name", StringComparison.OrdinalIgnoreCase));
        }

        private static JProperty IdProperty(JObject unit)
        {
            unit = Core(unit);
            return unit.Properties().FirstOrDefault(p => string.Equals(p.Name, "guid", StringComparison.OrdinalIgnoreCase))
                ?? unit.Properties().FirstOrDefault(p => string.Equals(p.Name, "UID", StringComparison.OrdinalIgnoreCase));
        }

        private static void SetId(JObject unit, string id)
        {
            JProperty p = IdProperty(unit);
            if (p != null)
                p.Value = id;
            else
                Core(unit)["UID"] = id;
        }

        /// <summary>The one resource a path names in every API version: /v1/x, /v2/x, /v3/x are /v/x.</summary>
        public static string Key(string path)
        {
            return System.Text.RegularExpressions.Regex.Replace(path, "^/[vV][0-9]+/", "/v/");
        }

        private static string ListMember(string path)
        {
            foreach (KeyValuePair<string, string> kv in s_listMembers)
                if (Key(kv.Key) == path)
                    return kv.Value;
            return null;
        }

        /// <summary>
        /// The collection holding unit id under parent; an empty Guid in the parent path names no
        /// parent, and the unit is looked up under any (parent then becomes the one it is under).
        /// </summary>
        private Collection Owner(ref string parent, string id)
        {
            Collection c = GetCollection(parent, false);
            if (c != null && c.Items.ContainsKey(id))
                return c;
            string empty = "/" + Guid.Empty + "/";
            int at = parent.IndexOf(empty, StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return null;
            string head = parent.Substring(0, at + 1), tail = parent.Substring(at + empty.Length - 1);
            foreach (KeyValuePair<string, Collection> kv in m_collections)
            {
                if (kv.Key.StartsWith(head, StringComparison.OrdinalIgnoreCase) && kv.Key.EndsWith(tail, StringComparison.OrdinalIgnoreCase)
                    && kv.Key.Length > head.Length + tail.Length && !kv.Key.Substring(head.Length, kv.Key.Length - head.Length - tail.Length).Contains("/")
                    && kv.Value.Items.ContainsKey(id))
                {
                    parent = kv.Key;
                    return kv.Value;
                }
            }
            return null;
        }

        private static bool SplitItem(string path, out string parent, out string id)
        {
            int slash = path.LastIndexOf('/');
            parent = slash > 0 ? path.Substring(0, slash) : null;
            id = slash >= 0 ? path.Substring(slash + 1) : null;
            return parent != null && id.Length > 0;
        }

        private static bool IsId(string s)
        {
            Guid g;
            long n;
            return Guid.TryParse(s, out g) || long.TryParse(s, out n);
        }

        #endregion
    }
}
