// Stands in for the SM (management server): the console program around SmServer.
using System;
using System.Threading;

namespace SM
{
    static class Program
    {
        /// <summary>
        /// SM.exe [address [port]] [user=ID:PASSWORD[:GROUP]]...: serves the SM's REST API on
        /// http://address:port/ (default every address, port 9999, the SM port the Service
        /// Manager offers) with the users given (group "Administrators" when none is named), and
        /// prints each request it answers until it is stopped.
        /// </summary>
        static int Main(string[] args)
        {
            string strAddress = "+";
            int nPort = 9999;
            int nPlain = 0;
            SmServer server = null;
            var users = new System.Collections.Generic.List<string[]>();
            foreach (string arg in args)
            {
                if (arg.StartsWith("user=", StringComparison.OrdinalIgnoreCase))
                {
                    string[] user = arg.Substring(5).Split(new[] { ':' }, 3);
                    if (user.Length < 2)
                    {
                        Console.Error.WriteLine("user=ID:PASSWORD[:GROUP]");
                        return 2;
                    }
                    users.Add(user);
                }
                else if (nPlain++ == 0)
                    strAddress = arg;
                else if (!int.TryParse(arg, out nPort))
                {
                    Console.Error.WriteLine("usage: SM.exe [address [port]] [user=ID:PASSWORD[:GROUP]]...");
                    return 2;
                }
            }

            server = new SmServer(strAddress, nPort);
            foreach (string[] user in users)
                Console.WriteLine("user " + user[0] + " " + server.AddUser(user[0], user[1], user.Length > 2 ? user[2] : "Administrators"));
            server.Served += line => Console.WriteLine(line);
            server.Start();
            Console.WriteLine("SM listening on http://" + strAddress + ":" + nPort + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
