// Stand-in for the Twitter service: serves the posts of a JSON file until stopped (Ctrl+C).
using System;
using System.Threading;

namespace TwitterStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: mono TwitterStandIn.exe http://127.0.0.1:8090/ posts.json");
                return 2;
            }
            var standIn = new StandIn(args[0], args[1]);
            standIn.Start();
            Console.WriteLine("Twitter stand-in on " + args[0] + " serving " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
