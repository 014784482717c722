/*
 * Runs the client's socket layer against a local TCP listener to check the exact bytes of one
 * outgoing command and the parsing of replies that arrive split across reads. Handlers are added
 * to the `NIOSocket` and `DParserUser` singletons and removed in `finally`, so later tests do not
 * receive them.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[Collection("game")]
public class NetworkTests
{
    [Fact]
    public void ACommandGoesOutFramedAndItsReplyReachesTheModel()
    {
        new Session();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ManualResetEventSlim connected = new ManualResetEventSlim();
        ManualResetEventSlim first = new ManualResetEventSlim();
        ManualResetEventSlim handled = new ManualResetEventSlim();
        int[] call = null;
        int calls = 0;
        NIOSocket.SocketReadyHandler ready = () => connected.Set();
        // The first call sets `first` and any later call sets `handled`. `call` keeps the header
        // and result of the last call.
        DParserUser.DParserHandler onUser = (h, r, obj) => { call = new int[] { h, r }; if (++calls == 1) first.Set(); else handled.Set(); };
        User.getUser().PlayerId = "42";
        NIOSocket.getInstance().handler += ready;
        DParserUser.getInstance().handler += onUser;
        try
        {
            // The listener was bound to port 0, so the client connects to whichever free port it
            // was given.
            NIOSocket.getInstance().connectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, null);
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                Assert.True(connected.Wait(5000));
                CMDMainCity.cmd11102();

                NetworkStream stream = peer.GetStream();
                stream.ReadTimeout = 5000;
                StringBuilder frame = new StringBuilder();
                byte[] buffer = new byte[256];
                while (!frame.ToString().EndsWith("\u0004\0", StringComparison.Ordinal))
                {
                    frame.Append(Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                }
                Assert.Equal("11102\u000142\thelloworldcalteno\u0002\u0003111020key\u0004\0", frame.ToString());

                // Two replies in three receives: the first reply without its separator; the separator
                // with the start of the second, ending inside its first character; the rest.
                string one = "{\"h\":11102,\"r\":0,\"m\":{\"limitvalue\":{\"maxfood\":9000},"
                    + "\"player\":{\"playerid\":7,\"playername\":\"reader\",\"copper\":123}}}\u0005";
                string two = one.Replace("reader", "读者").Replace("123", "456");
                byte[] reply = Encoding.UTF8.GetBytes(one + two);
                int cut = Encoding.UTF8.GetByteCount(one + two.Substring(0, two.IndexOf('读'))) + 1;
                int end = Encoding.UTF8.GetByteCount(one) - 1;
                stream.Write(reply, 0, end);
                Thread.Sleep(300);
                stream.Write(reply, end, cut - end);
                // The first reply must be handled once its separator arrives, even though the
                // second reply is still incomplete.
                Assert.True(first.Wait(5000));
                stream.Write(reply, cut, reply.Length - cut);
                Assert.True(handled.Wait(5000));
            }
        }
        finally
        {
            NIOSocket.getInstance().handler -= ready;
            DParserUser.getInstance().handler -= onUser;
            NIOSocket.getInstance().close();
            listener.Stop();
        }
        // Checked after cleanup, so `call` holds the second reply's header. The model then shows
        // the second reply's values.
        Assert.Equal(new int[] { 11102, 0 }, call);
        PlayerData player = PlayerGameData.getInstance().m.player;
        Assert.Equal("读者", player.playername);
        Assert.Equal(456, player.copper);
        Assert.Equal(9000, PlayerGameData.getInstance().m.limitvalue.maxfood);
    }
}
