// Stands in for the License Manager's licence server (EMS), which can't be had here: started as
// `mono LicenseServer.exe [port]` (18080, the port of 027's LMConfig.ini, when none is given), it
// refuses every request with HTTP 403 and prints each one, until killed.
using System;
using System.Threading;

namespace LicenseServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            using (var server = new RefusingLicenseServer(port))
            {
                server.Refused = request => Console.WriteLine("403 " + request);
                Console.WriteLine("licence server stand-in on 127.0.0.1:" + port + ": every request is refused (HTTP 403)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
