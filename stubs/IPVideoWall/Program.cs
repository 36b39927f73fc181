// Stands in for the IP video wall that 025's DllIPVProxy connects to: started as
// `mono IPVideoWall.exe PORT USER PASSWORD [VERSION]`, it serves on 127.0.0.1:PORT and prints a
// line for each message it takes, until killed.
using System;
using System.Threading;

namespace WallStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (var wall = new Wall(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? args[3] : "1.0"))
            {
                wall.Log = Console.WriteLine;
                Console.WriteLine("video wall stand-in on 127.0.0.1:" + wall.Port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
