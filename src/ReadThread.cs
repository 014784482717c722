using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.Text;
using System.Linq;
public class ReadThread
{
    public Socket mSocket;
    string Name;
    /// <summary>
    /// Each receive reads at most 8096 bytes. Longer messages are assembled across several receives
    /// in stringBuilder.
    /// </summary>
    byte[] buffer = new byte[8096];
    DataThread dataThread;
    SocketAsyncEventArgs eventArgs ;
    StringBuilder stringBuilder;
    Decoder decoder = Encoding.UTF8.GetDecoder();
    public static bool isRun = false;
    public static bool isReading = false;
    /// <summary>
    /// A new reader resets the shared static flags and starts with an empty builder.
    /// </summary>
    public ReadThread(Socket socket)
    {
        mSocket = socket;
        isRun = true;
        isReading = false;
        Name = "read";
        stringBuilder = new StringBuilder();
        
    }
    public void startDataThread()
    {
        dataThread = new DataThread();
        Thread td = new Thread(dataThread.run);
        td.Start();
    }
    /// <summary>
    /// Not a loop: this posts the first receive and returns. Every later receive is posted from
    /// receivedCompleted_Handler.
    /// </summary>
    public void run()
    {
        isRun = true;
        UnityEngine.Debug.Log("ReadThread do ready  |" + System.DateTime.Now.TimeOfDay);
        eventArgs = new SocketAsyncEventArgs();
        eventArgs.RemoteEndPoint = mSocket.RemoteEndPoint;
        eventArgs.Completed += receivedCompleted_Handler;
        eventArgs.SetBuffer(buffer, 0, buffer.Length);
                         
                  isReading = true;                  
                  UnityEngine.Debug.Log("receivedCompleted_Handler:start to next receive async operation...");
                  // A false return means the receive finished synchronously without raising
                  // Completed, so the handler is called directly.
                  if (!mSocket.ReceiveAsync(eventArgs))
                  {
                      receivedCompleted_Handler(mSocket, eventArgs);
                  }
    }
    private void receivedCompleted_Handler(object sender, SocketAsyncEventArgs e)
    {              
        // isReading is false while a chunk is being processed and becomes true again when the next
        // receive is posted.
        isReading = false;
        if(e != null)
            UnityEngine.Debug.Log("receivedCompleted_Handler: bytes=" 
                + e.BytesTransferred + " socketError="
                + e.SocketError + " isReading:"+ isReading);

        // Zero bytes means the peer closed the connection, so no further receive is posted.
        if (e != null && e.BytesTransferred <= 0)
        {
            UnityEngine.Debug.Log("没有数据receivedCompleted_Handler:bytes =start to next receive async operation...");
            if (mSocket == null)
            {
                MainCityControl.showTips("读线程中 mSocket=NULL");
                return;
            }
            return;
        }        
        // One decoder reads every chunk, so a multi-byte character split across two receives is
        // put back together.
        char[] chars = new char[decoder.GetCharCount(e.Buffer, 0, e.BytesTransferred)];
        string receivedData = new string(chars, 0, decoder.GetChars(e.Buffer, 0, e.BytesTransferred, chars, 0));
        UnityEngine.Debug.Log("receivedCompleted_Handler: message=" + receivedData);        
        // The buffer is the same array that eventArgs receives into, so clearing it wipes the
        // chunk already decoded.
        Array.Clear(buffer, 0, buffer.Length);
        if (dataThread != null && receivedData != null)
        {
            if (stringBuilder == null)
                stringBuilder = new StringBuilder();
            stringBuilder.Append(receivedData);            
            // Messages are split out once a chunk holds a separator, even one alone at index 0.
            // Text after the last separator stays in the builder as the start of the next message.
            if (receivedData.Length > 0 && receivedData.LastIndexOf('\u0005') >= 0)
            {
                UnityEngine.Debug.LogWarning(stringBuilder.Length + "\t\t数据是完整的 ");
                UnityEngine.Debug.LogWarning(stringBuilder.Length + "\t\t数据是完整的 " + stringBuilder.ToString());
                receivedData = stringBuilder.ToString();
                string[] splitdate = receivedData.Split('\u0005');
                UnityEngine.Debug.Log("接收的数据receivedCompleted_Handler:splitdate.length = " + splitdate.Length);
                for (int j = 0; splitdate != null && j < splitdate.Length - 1; j++)
                {
                    string str1 = splitdate[j];
                    UnityEngine.Debug.Log("分离的数据:" + str1);
                    // Pieces of three characters or fewer are dropped instead of queued.
                    if (dataThread != null && str1 != null && str1.Length > 3)
                        dataThread.addData(str1);
                }
                //删除已分出的数据，留下下一条数据已收到的部分
                stringBuilder.Remove(0, receivedData.LastIndexOf('\u0005') + 1);                
            }else
            {
                UnityEngine.Debug.LogWarning(stringBuilder.Length + "\t\t数据没有接收完全   本次长度：" + receivedData.Length);
            }      
            
        }
        isReading = true;
        UnityEngine.Debug.Log("receivedCompleted_Handler:start to next receive async operation...");
        // The next receive is posted only while eventArgs and mSocket are set, so close ends the
        // chain.
        if (eventArgs != null && mSocket != null && !mSocket.ReceiveAsync(eventArgs))
        {
            receivedCompleted_Handler(mSocket, eventArgs);
        }
    }

    /// <summary>
    /// Only reading is stopped and the DataThread closed; the socket itself is closed by
    /// NIOSocket.close.
    /// </summary>
    public  void close()
    {
      if(eventArgs != null)
      {
          eventArgs.Dispose();
          eventArgs.RemoteEndPoint = null;
          eventArgs.Completed -= receivedCompleted_Handler;
      }
        eventArgs = null;

        if(dataThread != null)
        {
            dataThread.close();
        }
        dataThread = null;
        mSocket = null;
    }
}
