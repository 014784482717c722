/*
 * Owns the single TCP connection. connectServer connects asynchronously. On success it starts a
 * SendThread, whose run loop sends heartbeats, and a ReadThread plus its DataThread, then raises
 * the handler event. send passes commands to the send queue, or shows the network-loss tip when no
 * connection has come up. close shuts down both sides and clears the pay flags. reConnectSocket
 * closes, connects again to the address stored on User, and once the new connection is up restarts
 * sending the queue that SendThread kept.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;

public class NIOSocket
{
    private NIOSocket() { }
    private static NIOSocket instance = null;
    private static ManualResetEvent connectDone = new ManualResetEvent(false);
    public Socket mSocket;
    /// <summary>
    /// Static player id, put into every command built here, including startup commands and
    /// heartbeats.
    /// </summary>
    public static int uid;
    SendThread mSendThread;
    ReadThread mReadThread;
    public event SocketReadyHandler handler;
    WWWListener mListener;
    public delegate void SocketReadyHandler();
    Thread  threadSend;
    Thread threadRead ;
    public static NIOSocket getInstance()
    {
        if (instance == null)
        {
            instance = new NIOSocket();
        }
        return instance;
    }

    /// <summary>
    /// The socket is IPv4 only (InterNetwork). IPAddress.Parse throws on text that is not an
    /// address literal, so host names are not accepted.
    /// </summary>
    public void connectServer(string ip, int port, WWWListener listener)
    {
        mListener = listener;
        mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPAddress ipAddress = IPAddress.Parse(ip);
        IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);
        SocketAsyncEventArgs e = new SocketAsyncEventArgs();
        e.RemoteEndPoint = remoteEP;
        e.Completed += SocketAsyncEventArgs_Handler;
        e.UserToken = mSocket;
        // ConnectAsync returns false when it finishes synchronously, and Completed is then not
        // raised, so the handler is called directly.
        if (!mSocket.ConnectAsync(e))
        {
            SocketAsyncEventArgs_Handler(mSocket, e);
        }        
    }
    void SocketAsyncEventArgs_Handler(object sender, SocketAsyncEventArgs e)
    {
        UnityEngine.Debug.Log("Async Connected HANDLER :" +e.SocketError);
        // Threads are created only on success. On failure mSendThread stays null, so send shows
        // the network-loss tip.
        if (e.SocketError == SocketError.Success)
        {
            UnityEngine.Debug.Log(" Connected SOCKET OK ");
            mSendThread = new SendThread(mSocket);
            Thread ts = new Thread(mSendThread.run);
            ts.Start();

            mReadThread = new ReadThread(mSocket);
            Thread tr = new Thread(mReadThread.run);
            tr.Start();
            // The DataThread starts only after the read loop has started; received messages are
            // handed to it.
            mReadThread.startDataThread();
            if (handler != null)
            {
                // Raised on the thread that completed the connect, not necessarily Unity's main
                // thread.
                handler();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("connectServer  Cannot connect to SOCKET   SocketError:" + e.SocketError.ToString());
        }
    }
    public void send(Command cmd)
    {        
        if (mSendThread != null)
        {
            mSendThread.sendData(cmd);            
        }
        else
        {
            ExitGame.getInstance().showNetWorkLossTips();
            UnityEngine.Debug.LogWarning(" ERROR: mSendThread is NULL  h:" + cmd.head);
        }        
    }

    public void sendData(Command cmd)
    {
    }

    public void   startThread()
    {        
        threadSend.Start();
        threadRead.Start();
        onSocketReady();
    }

    /// <summary>
    /// Sends six fixed startup heads in order. Each uses uid, an array holding one empty string,
    /// and the head repeated as the last argument. All go through send, so they queue behind
    /// anything already pending.
    /// </summary>
    public void onSocketReady()
    {
        UnityEngine.Debug.Log("onSocketReady()");
        string[] emptyarray = new string[] { String.Empty };
        int u = uid;
        int []cmds = new int[] { 10100, 51105, 61101, 91108, 11102, 71101 };
        int length = cmds.Length;       
        for (int i = 0; i < length; i++)
        {            
            Command cmdt = new Command(cmds[i], u, emptyarray, cmds[i]);
            send(cmdt);                      
        }      
    }
    /// <summary>
    /// Pay flags are cleared first. Then the send and read threads are closed and nulled before the
    /// socket is closed.
    /// </summary>
    public void close()
    {
        DDebug.Log(" niosocket close ");
        CSPlayerValue.isPayOK = false;
        CSPlayerValue.isPayUpdateOK = false;
        if (mSendThread != null)
        {
            mSendThread.close();           
        }
        if (mReadThread != null)
        {
            mReadThread.close();           
        }
        mSendThread = null;
        mReadThread = null;
        if (mSocket != null)
        {
            mSocket.Close();           
        }
        DDebug.Log(" niosocket close finished");
    }

    /// <summary>
    /// Builds the heartbeat head 11104 for the current uid. SendThread.run calls it once a minute.
    /// </summary>
    public static void cmdHeart()
    {
        int u = uid;
        string[] emptyarray = new string[] { String.Empty };
        Command cmd3 = new Command(11104, u, emptyarray, 11104);
        NIOSocket.getInstance().send(cmd3);
    }	

    /// <summary>
    /// 重连服务器的方法
    /// </summary>
    public void reConnectSocket()
    {
        close();        
        // The handler removes itself after the first successful reconnect, and any subscription
        // left by a failed attempt is removed first, so at most one subscription is ever active.
        handler -= socketReReadyHandler;
        handler += socketReReadyHandler;

        string ip = User.getUser().ip;
        // int.Parse throws if the stored port is not a number, and then no connection is
        // attempted.
        int port = int.Parse(User.getUser().port);
        connectServer(ip, port, mListener);
    }
    /// <summary>
    /// 用于重连
    /// </summary>
    void socketReReadyHandler()
    {
        // It unsubscribes before resending, so a later ordinary connect does not trigger a resend.
        UnityEngine.Debug.Log("   socketReReadyHandler 重连OK");        
        handler -= socketReReadyHandler;
        if (mSendThread != null)
        {
            mSendThread.reSendCmd();
        }
    }
}
