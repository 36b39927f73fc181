// Stands in for the SM's side of a device's own registration and login (the VMD, 016's
// VmdViewMan and 018's WebServiceImplementation.PreRegisterDecoder / CheckRegistration /
// DeviceLogin): written from those callers.
//  - A device registers itself with POST /v2/components?server=none (the store keeps it, with its
//    "oid": the MAC it is made of).
//  - POST /V1/report/component {"oid":..} asks whether a component with that OID is registered:
//    {"Result":0,"guid":id} when it is, {"Result":0} when not.
//  - POST /V1/Session with the id of a registered component logs that device in: the password
//    (AES, as 017's EncryptPassword sends it) must be its OID; the answer carries the session and,
//    as InstanceID, the user group the device serves. A wrong one is 401 with the device's
//    failed-login count. Any other id is a user's login (left to SmServer's own sessions).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SM
{
    public partial class SmServer
    {
        public const string COMPONENT_PATH = "/v2/components";

        // The kind of client a device login announces (018's CN_TYPE_DECODER_SERVER) is not needed:
        // a device is known by its id.
        private const int DEVICE_OID_ERROR = 701;

        private readonly Dictionary<string, uint> m_deviceFailCount = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);

        private void AddDeviceRoutes()
        {
            Route("POST", "/V1/report/component", CheckRegistration);
            Route("POST", "/V1/Session", DeviceSession);
        }

        /// <summary>The registered component with this OID, or null.</summary>
        public JObject FindComponentByOid(string strOid)
        {
            if (string.IsNullOrEmpty(strOid))
                return null;
            return List(COMPONENT_PATH).FirstOrDefault(c => string.Equals((string)c["oid"], strOid, StringComparison.OrdinalIgnoreCase));
        }

        private SmAnswer CheckRegistration(SmRequest req)
        {
            JObject query = req.Json() as JObject;
            if (query == null)
                return SmAnswer.Refuse(400, 400, "no body");
            JObject component = FindComponentByOid((string)query["oid"]);
            JObject answer = new JObject { { "Result", 0 } };
            if (component != null)
                answer["guid"] = (string)component["guid"];
            return SmAnswer.Json(200, answer);
        }

        private SmAnswer DeviceSession(SmRequest req)
        {
            JObject login = req.Json() as JObject;
            string strId = login == null ? null : (string)login["id"];
            JObject component = string.IsNullOrEmpty(strId) ? null : Find(COMPONENT_PATH, strId);
            if (component == null)
                return null;    // a user's login: the built-in sessions

            string strOid = DecryptPassword((string)login["password"]);
            uint nFail;
            lock (m_lock)
            {
                m_deviceFailCount.TryGetValue(strId, out nFail);
                if (strOid == null || !string.Equals(strOid, (string)component["oid"], StringComparison.OrdinalIgnoreCase))
                {
                    m_deviceFailCount[strId] = ++nFail;
                    return SmAnswer.Json(401, new JObject { { "Result", DEVICE_OID_ERROR }, { "FailCount", nFail }, { "LockTime", 0 } });
                }
                m_deviceFailCount[strId] = 0;
            }

            JToken svm = component["svmComponent"];
            string strGroup = svm != null && svm["userGroupGuid"] != null ? (string)svm["userGroupGuid"] : Guid.Empty.ToString();
            return SmAnswer.Json(200, new JObject
            {
                { "Result", 0 }, { "SessionId", OpenSession(null) }, { "InstanceID", strGroup },
                { "PasswordChangePeriod", 0 }, { "FailCount", 0 }, { "LockTime", 0 }
            });
        }
    }
}
