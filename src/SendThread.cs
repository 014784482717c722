/*
 * Sends outgoing commands one at a time. sendData adds to a static queue and, when nothing is in
 * flight, doSendData encodes the head of the queue with CommandHelper and posts one SendAsync. The
 * command stays queued until sendCompleted_Handler sees success, dequeues it and starts the next
 * one. run, on its own thread, attaches the completion handler and sends a heartbeat every 60
 * seconds while isRun is set. A failed send stops that loop and leaves the unsent command at the
 * head of the queue for reSendCmd.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.Linq;
using System.Text;
public class SendThread
{
    public static bool isRun = false;
    public static  bool isWriting = false ;
    /// <summary>
    /// Counts successful sends; each new SendThread resets it to 0.
    /// </summary>
    public static int wroteCMDCounter = 0 ;
    public  Socket mSocket;
    string Name;
    /// <summary>
    /// Static and created only when null, so commands still pending survive close and a new
    /// SendThread after reconnect.
    /// </summary>
    public static Queue<Command> commandQuen;
    SocketAsyncEventArgs eventArgs;
    /// <summary>
    /// C# locks are re-entrant on one thread, so the nested locks taken through doSendData and
    /// sendData do not deadlock.
    /// </summary>
    private static readonly object sendLock = new object();

    public SendThread( Socket socket)
    {
        eventArgs = new SocketAsyncEventArgs();
        mSocket = socket;
        isRun = true;
        isWriting = false;
        wroteCMDCounter = 0;
        Name = "send";   
        if(commandQuen == null)
           commandQuen = new Queue<Command>();
    }

    /// <summary>
    /// Synchronised on sendLock, as it is called from game code, the heartbeat thread and send-completion
    /// callbacks.
    /// </summary>
    public void sendData(Command cmd)
    {

        if (commandQuen != null && cmd != null)
        {
            lock (sendLock)
            {
                commandQuen.Enqueue(cmd);
                UnityEngine.Debug.Log(cmd.head + " added  |  type:" + cmd.type + "; queue count=:" + commandQuen.Count);           
                // While a send is in flight the command is only queued; the completion handler
                // starts it later.
                if (!isWriting)
                {
                        doSendData();
                }
            }
        }else
        {                        
            UnityEngine.Debug.Log("ERROR:SOCKET send queue is NULL, null == commandQuen || null == cmd ");
        }
    }
    public void reSendCmd()
    {
        lock (sendLock)
        {
            if (commandQuen != null && commandQuen.Count > 0)
            {
                // The head is taken off and queued again at the back, which changes the order.
                // With [A, B], A is moved behind B, so B goes out first.
                Command cmd = commandQuen.Dequeue();
                if (cmd != null)
                {
                    // After a failed send isWriting is still true; clearing it here lets sendData
                    // start again.
                    isWriting = false;
                    sendData(cmd);
                }
            }
        }
    }
    public  void doSendData()
    {
        lock (sendLock)
        {
        // Peek leaves the command queued, so it is removed only once the send succeeds. Callers
        // only reach this with the queue non-empty.
        Command cmd = commandQuen.Peek();
        if (!isWriting&& eventArgs != null && cmd != null)
        {            
            isWriting = true;            
            string msg = CommandHelper.encode(cmd);                        
            byte[] data = Encoding.UTF8.GetBytes(msg);
            eventArgs.SetBuffer(data, 0, data.Length);           
            UnityEngine.Debug.Log("doSendData:start to next send async operation...");
            // A synchronous completion does not raise Completed, so the handler is called directly
            // while the lock is still held.
            if (mSocket != null && eventArgs != null && !mSocket.SendAsync(eventArgs))
            {
                sendCompleted_Handler(mSocket, eventArgs);
            }            
        }else if(eventArgs == null)
        {
            MainCityControl.showTips("未连接服务器! ");
        }
        }
    }
    public void run()
    {  
                    isRun = true;
                    isWriting = false;
                    eventArgs.RemoteEndPoint = mSocket.RemoteEndPoint;
                    eventArgs.Completed += sendCompleted_Handler;
                    while (isRun)
                    {
                        // The thread sleeps 60 seconds before each heartbeat. A close during the
                        // sleep nulls eventArgs, and the loop then exits without sending.
                        Thread.Sleep(1000 * 60);
                        if (eventArgs == null)
                            break;
                        NIOSocket.cmdHeart();
                    }
    }
    private   void sendCompleted_Handler(object sender, SocketAsyncEventArgs e)
    {
        UnityEngine.Debug.Log("sendCompleted_Handler:" + e.SocketError);        
        if (e.SocketError == SocketError.Success)
        {
            lock (sendLock)
            {
            isWriting = false;
            if (commandQuen != null)
            {
                // Only now does the sent command leave the queue, and the next one is started
                // right after.
                commandQuen.Dequeue();
            }
            wroteCMDCounter++;
            UnityEngine.Debug.Log("sendCompleted_Handler: queue count=" + commandQuen.Count);
            if (commandQuen != null && commandQuen.Count > 0 && !isWriting)
            {
                doSendData();
            }
            }
        }
        else
        {
            // A failure ends the heartbeat loop at its next wake. isWriting stays true, so new
            // commands are only queued until reSendCmd or close.
            isRun = false;
			if(e.SocketError == SocketError.NotConnected)
			{
				// When the socket is not connected, the network-loss tip is shown unless
				// UICommonTip.FLAG is 2; other errors show a disconnect tip with the error code.
				if(UICommonTip.FLAG != 2)
				{
					ExitGame.getInstance().showNetWorkLossTips();
				}
			}else
			{
          		MainCityControl.showTips("与服务器断开连接! "+e.SocketError);
			}
        }
    }


    /// <summary>
    /// Clears the flags and drops the socket reference, but the static queue is kept for the next
    /// connection.
    /// </summary>
    public void close()
    {   
        isRun = false;
        if(eventArgs != null)
        {
            isWriting = false;
            eventArgs.Dispose();
            eventArgs.RemoteEndPoint = null;
            eventArgs.Completed -= sendCompleted_Handler;
        }
        eventArgs = null;
        mSocket = null;
    }
}
