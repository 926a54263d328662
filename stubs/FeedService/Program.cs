// Stand-in feed web service: the command line that starts it (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace FeedService
{
    public static class Program
    {
        public const string DefaultAddress = "https://localhost:8443/FeedService.svc";

        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string address = DefaultAddress, odds = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-odds.csv");
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i + 1 < args.Length && args[i] == "--address") address = args[i + 1];
                else if (i + 1 < args.Length && args[i] == "--odds") odds = args[i + 1];
                else
                {
                    Console.Error.WriteLine("usage: FeedService.exe [--address " + DefaultAddress + "] [--odds FILE]");
                    return 2;
                }
            }
            using (new FeedServer(address, odds))
            {
                Console.WriteLine("LISTENING " + address + " odds " + Path.GetFullPath(odds));
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
