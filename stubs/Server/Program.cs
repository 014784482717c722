// Stand-in for the login server and the game server of the game client in src/. This part: the
// program. Usage: Server [httpPort] [tcpPort] (defaults 10000 and 8650). It prints one line,
// "login http://127.0.0.1:H game 127.0.0.1:T", logs requests and frames to standard error, and
// runs until standard input closes or Ctrl-C.
using System;
using System.Threading;

internal static class Program
{
    private static int Main(string[] args)
    {
        int httpPort = 10000;
        int tcpPort = 8650;
        if ((args.Length > 0 && !int.TryParse(args[0], out httpPort)) ||
            (args.Length > 1 && !int.TryParse(args[1], out tcpPort)) ||
            args.Length > 2)
        {
            Console.Error.WriteLine("usage: Server [httpPort] [tcpPort]   (defaults 10000 8650)");
            return 2;
        }

        ManualResetEventSlim done = new ManualResetEventSlim(false);
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            done.Set();
        };

        StubServer server = new StubServer(httpPort, tcpPort);
        server.Log = line => Console.Error.WriteLine(line);
        server.Start();
        Console.WriteLine("login http://127.0.0.1:" + server.HttpPort + " game 127.0.0.1:" + server.TcpPort);
        Console.Out.Flush();

        Thread input = new Thread(() =>
        {
            try
            {
                while (Console.In.ReadLine() != null)
                {
                }
            }
            catch (Exception)
            {
            }
            done.Set();
        }) { IsBackground = true };
        input.Start();

        done.Wait();
        server.Stop();
        return 0;
    }
}
