// Starts the stand-in remote API (StandInServer.cs says what it is).
// Usage: RemoteServer.exe [address] [--latest VERSION --url URL]
// The address defaults to RemoteHost in the program's App.config.
using System;
using System.Configuration;
using System.Threading;

namespace RemoteServer
{
    class Program
    {
        static void Main(string[] args)
        {
            string prefix = ConfigurationManager.AppSettings["RemoteHost"];
            Version latest = null;
            string url = "";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--latest") latest = Version.Parse(args[++i]);
                else if (args[i] == "--url") url = args[++i];
                else prefix = args[i];
            }
            StandInServer server = new StandInServer(prefix, Console.Out, latest, url);
            server.Start();
            Console.WriteLine("Listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
