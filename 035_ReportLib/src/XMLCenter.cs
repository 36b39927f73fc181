/*
 * Static helpers for the XML returned by a log query. SaveXML writes a document to a file, and
 * WriteXmlSchema infers an XSD from a sample XML file. IsTotalCountZero reads the total count
 * node. ChangeDeviceUIDToName rewrites each log's DeviceUID text as the matching camera or
 * recorder name with its TCP address and port, using GetOccurDeviceName and the display-name
 * setting from SystemInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;
using System.Diagnostics;

using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;
using System.Xml.XPath;
using System.Windows.Forms;



namespace ReportLib
{
    public class XMLCenter
    {
        // Test Code
        public static void SaveXML(XmlDocument xml, string path)
        {
            // WriteContentTo writes only the document's child nodes, encoded as UTF-8 by the
            // writer.
            XmlTextWriter sw = new XmlTextWriter(path, Encoding.UTF8);
            xml.WriteContentTo(sw);
            sw.Close();
        }

        // xml -> xsd 생성.
        public static void WriteXmlSchema(string source, string schema)
        {
            // DataSet infers tables and columns from the sample XML, and that inferred structure
            // is what becomes the schema.
            DataSet ds = new DataSet();
            ds.ReadXml(source);
            ds.WriteXmlSchema(schema);
        }


        // CountSum 이 0인지 확인.
        public static bool IsTotalCountZero(XmlDocument xdoc)
        {
            // When the TotalCount node is missing, xmlValue stays empty, so the result is false.
            bool bZeroCnt = false;
            string xmlValue = "";
            XPathNavigator nav = xdoc.CreateNavigator();

            if (nav == null)
            {
                Trace.WriteLine("Error [ReportLib]: Invalid XML data from MGMT");
                return true; // Handled as 0 count 
            }

            // If several TotalCount nodes match, the last one read decides the result.
            XPathNodeIterator nodes = nav.Select("LOGQUERYRESPONSE/TotalInfo/TotalCount");
            while (nodes.MoveNext())
            {
                xmlValue = nodes.Current.Value;
            }

            // Only the exact text "0" counts as zero; a value such as "00" or one padded with
            // spaces does not.
            if (xmlValue.Equals("0"))
            {
                bZeroCnt = true;
            }

            return bZeroCnt;
        }

        // DeviceUID -> DeviceName 치환.
        public static XmlDocument ChangeDeviceUIDToName(XmlDocument xdoc, List<BaseUnit> deviceList, SystemInfo sysInfo)
        {
            XPathNavigator nav = xdoc.CreateNavigator();

            if( nav == null )
            {
                return xdoc;
            }

            // The UID text is replaced in place on the passed document, which is also what gets
            // returned.
            XPathNodeIterator nodes = nav.Select("LOGQUERYRESPONSE/LogList/LOG/DeviceUID");
            while (nodes.MoveNext())
            {
                Guid _uuid;
                // Values that are not valid GUID text are left unchanged.
                if (!Guid.TryParse(nodes.Current.Value, out _uuid))
                    continue;

                string sReplace = GetOccurDeviceName(_uuid, deviceList, sysInfo);
                // A UID with no matching camera or recorder keeps its original text.
                if (sReplace != null)
                    nodes.Current.SetValue(sReplace);
            }
            return xdoc;
        }

        // '장비이름(X.X.X.X :9000)'으로 변경.
        private static string GetOccurDeviceName(Guid _uid, List<BaseUnit> deviceObjectList, SystemInfo sysInfo)
        {
            string oResult = null;

            Camera camera = null;
            Recorder recorder = null;

            // Locks the list object itself, so it only holds off other code that locks the same
            // list.
            lock (deviceObjectList)
            {
                // The loop does not stop at the first match, so if a UID appears twice the last
                // matching unit decides the name.
                for (int i = 0; i < deviceObjectList.Count; i++)
                {
                    BaseUnit unit = deviceObjectList[i];

                    if (unit.Uuid == _uid)
                    {
                        // The exact type check means a subclass of Camera or Recorder matches
                        // neither branch and yields no name.
                        if (deviceObjectList[i].GetType() == typeof(Camera))
                        {
                            camera = (Camera)deviceObjectList[i];           // IPDevice 는 클래스. 감안해서 사용 필요.
                            bool viewCamName2 = false;

                            // With no SystemInfo the primary Name is used, since viewCamName2
                            // stays false.
                            if (sysInfo == null)
                            {
                                Trace.WriteLine("Error: [ReportLib] No SystemInfo in DeviceObjectList");
                            }
                            else {
                                viewCamName2 = sysInfo.m_bViewCamName2;
                            }

                            string ip = "";
                            UInt16 port = 0;
                            camera.NetInfo.GetAddress(ADDRESS_TYPE.TCP, out ip, out port);

                            // A camera named A with TCP address H and port P becomes A(H:P); Name2
                            // replaces A when the view-second-name setting is on.
                            if (viewCamName2 == false)
                                oResult = String.Format("{0}({1}:{2})", camera.Name, ip, port);
                            else
                                oResult = String.Format("{0}({1}:{2})", camera.Name2, ip, port);
                        }
                        else if (deviceObjectList[i].GetType() == typeof(Recorder))
                        {
                            recorder = (Recorder)deviceObjectList[i];       // IPDevice 는 클래스. 감안해서 사용 필요.
                            bool viewCamName2 = false;

                            if (sysInfo == null)
                            {
                                Trace.WriteLine("Error: [ReportLib] No SystemInfo in DeviceObjectList");
                            }
                            else
                            {
                                viewCamName2 = sysInfo.m_bViewCamName2;
                            }

                            string ip = "";
                            UInt16 port = 0;
                            recorder.NetInfo.GetAddress(ADDRESS_TYPE.TCP, out ip, out port);

                            if (viewCamName2 == false)
                                oResult = String.Format("{0}({1}:{2})", recorder.Name, ip, port);
                            else
                                oResult = String.Format("{0}({1}:{2})", recorder.Name2, ip, port);
                        }
                    }
                }
            }
            return oResult;
        }
    }
}
