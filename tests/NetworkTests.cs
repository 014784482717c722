using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, which these need because they share the
/// socket, parser and player singletons.
/// </summary>
[Collection("game")]
public class NetworkTests
{
    [Fact]
    public void ACommandGoesOutFramedAndItsReplyReachesTheModel()
    {
        // Built only for what its constructor does; the instance itself is never used.
        new Session();
        // Port 0 lets the OS pick a free port, read back from LocalEndpoint for the connect call.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ManualResetEventSlim connected = new ManualResetEventSlim();
        ManualResetEventSlim handled = new ManualResetEventSlim();
        int[] call = null;
        NIOSocket.SocketReadyHandler ready = () => connected.Set();
        DParserUser.DParserHandler onUser = (h, r, obj) => { call = new int[] { h, r }; handled.Set(); };
        // This id is what appears after the command number in the expected outgoing frame.
        User.getUser().PlayerId = "42";
        NIOSocket.getInstance().handler += ready;
        DParserUser.getInstance().handler += onUser;
        try
        {
            NIOSocket.getInstance().connectServer("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, null);
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                Assert.True(connected.Wait(5000));
                CMDMainCity.cmd11102();

                NetworkStream stream = peer.GetStream();
                stream.ReadTimeout = 5000;
                StringBuilder frame = new StringBuilder();
                byte[] buffer = new byte[256];
                // One Read may return part of a frame, so keep appending until the frame's closing
                // bytes arrive; ReadTimeout makes a stalled read throw instead of hanging.
                while (!frame.ToString().EndsWith("\u0004\0", StringComparison.Ordinal))
                {
                    frame.Append(Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                }
                Assert.Equal("11102\u000142\thelloworldcalteno\u0002\u0003111020key\u0004\0", frame.ToString());

                byte[] reply = Encoding.UTF8.GetBytes("{\"h\":11102,\"r\":0,\"m\":{\"limitvalue\":{\"maxfood\":9000},"
                    + "\"player\":{\"playerid\":7,\"playername\":\"reader\",\"copper\":123}}}\u0005");
                stream.Write(reply, 0, reply.Length);
                Assert.True(handled.Wait(5000));
            }
        }
        finally
        {
            // The handlers are attached to process-wide singletons, so they must be detached even
            // on failure or they fire during later tests.
            NIOSocket.getInstance().handler -= ready;
            DParserUser.getInstance().handler -= onUser;
            NIOSocket.getInstance().close();
            listener.Stop();
        }
        // Checked after cleanup: the callback only stored the header values, so nothing here
        // depends on the socket still being open.
        Assert.Equal(new int[] { 11102, 0 }, call);
        PlayerData player = PlayerGameData.getInstance().m.player;
        Assert.Equal("reader", player.playername);
        Assert.Equal(123, player.copper);
        Assert.Equal(9000, PlayerGameData.getInstance().m.limitvalue.maxfood);
    }
}
