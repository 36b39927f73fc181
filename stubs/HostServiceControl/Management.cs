// Stand-in for the WMI classes of System.Management (ManagementObjectSearcher, ManagementObject,
// ManagementPath, ManagementBaseObject, ManagementObjectCollection), which Mono does not
// implement on Linux. Only what the HA client asks of WMI: the StartMode of a Win32_Service
// ("Select StartMode from Win32_Service where DisplayName='...'" or "Name='...'") and its
// ChangeStartMode method. Both go to the host's "sc" program (sc qc / sc config).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace HostServiceControl
{
    public class ManagementPath
    {
        public string Server { get; set; }
        public string NamespacePath { get; set; }
        public string RelativePath { get; set; }
    }

    /// <summary>A WMI object or parameter set: named values.</summary>
    public class ManagementBaseObject : IDisposable
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { object value; return properties.TryGetValue(propertyName, out value) ? value : null; }
            set { properties[propertyName] = value; }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Win32_Service rows, each with Name, DisplayName and StartMode (Auto, Manual, Disabled).
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex QueryPattern = new Regex(@"^\s*select\s+.+\s+from\s+Win32_Service\s+where\s+(Name|DisplayName)\s*=\s*'(.*)'\s*$", RegexOptions.IgnoreCase);
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match match = QueryPattern.Match(query);
            if (!match.Success)
                throw new NotSupportedException("WMI stand-in: query not handled: " + query);
            string property = match.Groups[1].Value;
            string value = match.Groups[2].Value.Replace("\\'", "'").Replace("\\\\", "\\");

            List<ManagementBaseObject> rows = new List<ManagementBaseObject>();
            foreach (ServiceController service in ServiceController.GetServices())
            {
                ManagementBaseObject row = ManagementObject.QueryService(service.ServiceName);
                if (row != null && string.Equals((string)row[property], value, StringComparison.OrdinalIgnoreCase))
                    rows.Add(row);
            }
            return new ManagementObjectCollection(rows);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>One Win32_Service, addressed as Win32_Service.Name='...'.</summary>
    public class ManagementObject : ManagementBaseObject
    {
        private static readonly Regex PathPattern = new Regex(@"Win32_Service\.Name\s*=\s*'(.*)'", RegexOptions.IgnoreCase);
        private readonly string serviceName;

        public ManagementObject(ManagementPath path)
        {
            Match match = PathPattern.Match(path.RelativePath ?? "");
            if (!match.Success)
                throw new NotSupportedException("WMI stand-in: path not handled: " + path.RelativePath);
            serviceName = match.Groups[1].Value.Replace("\\'", "'").Replace("\\\\", "\\");
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            if (!string.Equals(methodName, "ChangeStartMode", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("WMI stand-in: method not handled: " + methodName);
            return new ManagementBaseObject();
        }

        /// <summary>
        /// ChangeStartMode with "StartMode" Automatic/Auto, Manual or Disabled; ReturnValue 0 on
        /// success, 2 (access denied, as sc failed) otherwise.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, object options)
        {
            GetMethodParameters(methodName);
            string mode = ((string)inParameters["StartMode"] ?? "").ToLowerInvariant();
            string type = mode.StartsWith("auto") ? "auto" : mode == "disabled" ? "disabled" : "demand";
            string output;
            ManagementBaseObject result = new ManagementBaseObject();
            result["ReturnValue"] = ServiceController.RunSc(out output, "config", serviceName, "start=", type) == 0 ? 0u : 2u;
            return result;
        }

        internal static ManagementBaseObject QueryService(string name)
        {
            string output;
            if (ServiceController.RunSc(out output, "qc", name) != 0)
                return null;
            ManagementBaseObject row = new ManagementBaseObject();
            row["Name"] = name;
            foreach (string line in output.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon < 0)
                    continue;
                string key = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                if (key == "DISPLAY_NAME")
                    row["DisplayName"] = value;
                else if (key == "START_TYPE")
                    row["StartMode"] = value.Contains("AUTO") ? "Auto" : value.Contains("DISABLED") ? "Disabled" : "Manual";
            }
            return row;
        }
    }
}
