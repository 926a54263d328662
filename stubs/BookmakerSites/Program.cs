// Stand-in for the bookmakers' web sites: the command line that starts the proxy (see README.md).
using System;
using System.Collections.Generic;
using System.Threading;

namespace BookmakerSites
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8088;
            string odds = null, rates = null;
            var accounts = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--odds") odds = args[i + 1];
                else if (args[i] == "--rates") rates = args[i + 1];
                else if (args[i] == "--account" && args[i + 1].Contains("=")) accounts[args[i + 1].Split('=')[0]] = args[i + 1].Substring(args[i + 1].IndexOf('=') + 1);
            if (odds == null || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: BookmakerSites.exe --odds FILE [--port 8088] [--rates FILE] [--account Bookmaker=user:password ...]");
                return 2;
            }
            using (var server = new SitesServer(odds, accounts, port, null, rates))
            {
                Console.WriteLine("LISTENING proxy 127.0.0.1:" + server.Port + " odds " + odds);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
