// Starts the stand-in cloud: mono CloudStandIn.exe [port] (default 8765, or AIR_STANDIN_PORT).
using System;
using System.Threading;

namespace CloudStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("AIR_STANDIN_PORT") ?? "8765";
            CloudServer server = new CloudServer(int.Parse(port), Console.Out);
            server.Start();
            Console.WriteLine("Cloud stand-in listening on " + server.Address + " (set AIR_CLOUD_ADDRESS=" + server.Address + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
