// Starts the stand-in for the ZENVARO web API: ZenvaroServer.exe [--port 8642] [--catalog catalog.json] [--secret S]
using System;
using System.IO;
using System.Threading;

namespace ZenvaroServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = 8642;
            var catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.json");
            var secret = SDKSupplier.ZENVARO.TMEAPI.ZENVAROApi.ApplicationSecret;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(args[i + 1]);
                        break;
                    case "--catalog":
                        catalog = args[i + 1];
                        break;
                    case "--secret":
                        secret = args[i + 1];
                        break;
                    default:
                        Console.Error.WriteLine("Usage: ZenvaroServer.exe [--port N] [--catalog FILE] [--secret S]");
                        return;
                }
            }

            new ApiServer(port, catalog, secret).Start();
            Console.WriteLine("ZENVARO API stand-in listening on http://127.0.0.1:{0}/", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
