// Stands in for the transaction server (TS: access control, its doors and alarm outputs), which is
// not in the tree, as 014 DllTSMan's WebServiceImplementation calls it (caldavio REST API):
//  - POST /transaction/caldavio/registration {ServerIP, ServerPort, BrokerIP, BrokerPort}: the TS
//    is registered to that SM and answers its own Name, OID, UID and a new SessionID; all four
//    fields are needed (400); registered to another SM already: 409.
//  - GET /transaction/caldavio/query/status: 200 when registered, 403 before.
//  - GET /transaction/caldavio/query/status/{uid}: its devices (doors) as [{uid, type}].
//  - POST /transaction/caldavio/command {id, dateTime, commandType, extra}: needs the registration
//    and the TS's signature (Authorization, x-caldavio-date); a door it has is driven (8001 lock /
//    do, 8002 unlock, 9000 log confirm) and recorded; any other id is 404.
// Every request goes to the log (stdout, and --log FILE).
//
//   TransactionServer.exe --port P --uid UUID --name NAME --oid MAC --door UUID [--door UUID ...] [--log FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace TransactionServer
{
    static class Program
    {
        static string s_strLog;
        static string s_strUid = Guid.NewGuid().ToString(), s_strName = "TS", s_strOid = "";
        static readonly List<string> s_lstDoor = new List<string>();
        static string s_strSM;          // ServerIP:ServerPort of the SM it is registered to
        static string s_strSession;

        static void Log(string line)
        {
            line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
            Console.WriteLine(line);
            if (s_strLog != null) File.AppendAllText(s_strLog, line + Environment.NewLine);
        }

        static void Main(string[] args)
        {
            int port = 8080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--uid": s_strUid = args[i + 1]; break;
                    case "--name": s_strName = args[i + 1]; break;
                    case "--oid": s_strOid = args[i + 1]; break;
                    case "--door": s_lstDoor.Add(args[i + 1].ToLowerInvariant()); break;
                    case "--log": s_strLog = args[i + 1]; break;
                }
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Log(string.Format("listening on {0}: TS {1} '{2}' {3}, doors {4}", port, s_strUid, s_strName, s_strOid, string.Join(",", s_lstDoor)));
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                int status; string body;
                try { Serve(ctx.Request, out status, out body); }
                catch (Exception ex) { status = 400; body = "{\"error\":\"" + ex.Message.Replace("\"", "'") + "\"}"; }
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        static void Serve(HttpListenerRequest req, out int status, out string body)
        {
            string path = req.Url.AbsolutePath.TrimEnd('/');
            string text = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            const string ROOT = "/transaction/caldavio";
            body = "{}";

            if (req.HttpMethod == "POST" && path == ROOT + "/registration")
            {
                JObject reg = JObject.Parse(text);
                foreach (string key in new[] { "ServerIP", "ServerPort", "BrokerIP", "BrokerPort" })
                {
                    if (string.IsNullOrEmpty((string)reg[key])) { status = 400; Log("REGISTRATION refused: no " + key); return; }
                }
                string sm = reg["ServerIP"] + ":" + reg["ServerPort"];
                if (s_strSM != null && s_strSM != sm) { status = 409; Log("REGISTRATION refused: registered to SM " + s_strSM); return; }
                s_strSM = sm;
                s_strSession = Guid.NewGuid().ToString("N");
                Log(string.Format("REGISTRATION to SM {0}, broker {1}:{2}", sm, reg["BrokerIP"], reg["BrokerPort"]));
                status = 200;
                body = new JObject { { "Name", s_strName }, { "OID", s_strOid }, { "UID", s_strUid }, { "SessionID", s_strSession } }.ToString();
                return;
            }
            if (s_strSM == null) { status = 403; Log(req.HttpMethod + " " + path + " refused: not registered"); return; }

            if (req.HttpMethod == "GET" && path == ROOT + "/query/status")
            {
                status = 200;
                body = new JObject { { "UID", s_strUid }, { "SM", s_strSM } }.ToString();
                return;
            }
            if (req.HttpMethod == "GET" && path.StartsWith(ROOT + "/query/status/"))
            {
                JArray items = new JArray();
                foreach (string door in s_lstDoor) items.Add(new JObject { { "uid", door }, { "type", 1 } });
                status = 200;
                body = items.ToString();
                return;
            }
            if (req.HttpMethod == "POST" && path == ROOT + "/command")
            {
                if (string.IsNullOrEmpty(req.Headers["Authorization"]) || string.IsNullOrEmpty(req.Headers["x-caldavio-date"]))
                {
                    status = 401; Log("COMMAND refused: not signed"); return;
                }
                JObject cmd = JObject.Parse(text);
                string id = ((string)cmd["id"] ?? "").ToLowerInvariant();
                long type = (long)cmd["commandType"];
                string name = type == 8001 ? "AC_LOCK_DO" : type == 8002 ? "AC_UNLOCK_DOOR" : type == 9000 ? "LOG_CONFIRM" : type.ToString();
                if (type != 9000 && !s_lstDoor.Contains(id)) { status = 404; Log("COMMAND " + name + " " + id + ": no such door"); return; }
                Log(string.Format("COMMAND {0} {1} at {2}", name, id, DateTimeOffset.FromUnixTimeSeconds((long)cmd["dateTime"]).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss")));
                status = 200;
                return;
            }
            status = 404;
            Log(req.HttpMethod + " " + path + ": no such call");
        }
    }
}
