// Starts the update server stand-in: UpdateServer.exe [--prefix http://localhost:8445/] [--folder DIR]
using System;
using System.Threading;

namespace UpdateServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefix = "http://localhost:8445/", folder = Environment.CurrentDirectory;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--prefix") prefix = args[i + 1];
                else if (args[i] == "--folder") folder = args[i + 1];
            }
            using (var server = new UpdateServer(prefix, folder))
            {
                Console.WriteLine("LISTENING {0} serving {1}", server.Prefix, folder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
