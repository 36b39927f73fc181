/*
 * Turns the DDNS server's text reply into named fields. The bool constructor only records whether
 * the server was reached. The string constructor sets IsSuccess only when the reply holds the 200
 * OK status line. When neither known status appears, every field stays null.
 */
using System;

namespace CommonLib
{
	public sealed class DalbeRexInfo
	{
		public String Header        { get; private set; }
		public String Address    { get; private set; }
		public String Location    { get; private set; }
		public String Description { get; private set; }
		public String SystemPort { get; private set; }
		public int nSystemPort
		{
			get
			{
				try
				{
					// Convert.ToInt32 maps a null string to 0 and the catch maps non-numeric text
					// to 0, so 0 means no usable port.
					return Convert.ToInt32(SystemPort);
				}
				catch
				{
					return 0;
				}
			}
		}
		public String WebPort { get; private set; }
		public int nWebPort
		{
			get
			{
				try
				{
					return Convert.ToInt32(WebPort);
				}
				catch
				{
					return 0;
				}
			}
		}

		public bool IsSuccess { get; private set; }
		public bool IsGetDdns { get; private set; }

		public DalbeRexInfo(bool _IsGetDdns)
		{
			IsGetDdns = _IsGetDdns;
			IsSuccess = false;
		}

		public DalbeRexInfo(string strData)
		{
			IsGetDdns = true;
			IsSuccess = false;

			// A reply naming no such ID gets empty strings rather than nulls, and IsSuccess stays
			// false.
			if (strData.Contains("BMSP/0.3 400 No ID Exist"))
			{
				Header = "BMSP/0.3 400 No ID Exist";
				Address = "";
				Location = "";
				Description = "";
				SystemPort = "";
				WebPort = "";
				IsSuccess = false;
				return;
			}

			if (strData.Contains("BMSP/0.3 200 OK"))
			{
				strData = strData.Replace("\r", "");
				string[] strLines = strData.Split(new char[] { '\n' });
				// Each line goes to the first label it contains, in this order, and the label text
				// is replaced wherever it appears. For example, "STREAM_PORT: 8000" sets
				// SystemPort to "8000" and nSystemPort to 8000. Unknown lines are ignored.
				foreach (string strLine in strLines)
				{
					if (strLine.Contains("BMSP"))
					{
						Header = strLine;
					}
					else if (strLine.Contains("IP:"))
					{
						Address = strLine.Replace("IP: ", "");
					}
					else if (strLine.Contains("LOCATION:"))
					{
						Location = strLine.Replace("LOCATION: ", "");
					}
					else if (strLine.Contains("DESCRIPTION:"))
					{
						Description = strLine.Replace("DESCRIPTION: ", "");
					}
					else if (strLine.Contains("STREAM_PORT:"))
					{
						SystemPort = strLine.Replace("STREAM_PORT: ", "");
					}
					else if (strLine.Contains("WEB_PORT:"))
					{
						WebPort = strLine.Replace("WEB_PORT: ", "");
					}
				}

				IsSuccess = true;
			}
		}
	}
}
