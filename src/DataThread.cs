/*
 * Passes received text to a worker loop. addData enqueues under a lock, and run polls the queue
 * every 200 ms, handing at most one item per pass to its own SocketDataParser. close stops the
 * loop and drops the queue.
 */
using System.Collections.Generic;
using System.Threading;

public class DataThread
{
    private bool isRun;

    private readonly object dataLock = new object();

    public Queue<string> data;

    public DataThread()
    {
        this.data = new Queue<string>();
    }

    public void addData(string dat)
    {
        lock (this.dataLock)
        {
            if (null != this.data)
            {
                this.data.Enqueue(dat);
                return;
            }
        }
        // This is reached only after close has nulled the queue, and the item is dropped.
        UnityEngine.Debug.Log("  ERROR：DataThread  addData NULL");
    }

    public void run()
    {
        UnityEngine.Debug.Log("  数据处理线程READY：DataThread   ");
        this.isRun = true;
        SocketDataParser socketDataParser = new SocketDataParser();
        while (this.isRun)
        {
            bool hasData = false;
            string data = null;
            lock (this.dataLock)
            {
                if (null != this.data && this.data.Count > 0)
                {
                    data = this.data.Dequeue();
                    hasData = true;
                }
            }
            if (hasData)
            {
                socketDataParser.onDataReadFinished(null, null, data);
            }
            // The loop sleeps after every pass, busy or not, so it handles at most about five
            // items per second.
            Thread.Sleep(200);
        }
    }

    public void close()
    {
        this.isRun = false;
        lock (this.dataLock)
        {
            if (null != this.data)
            {
                this.data.Clear();
                this.data = null;
            }
        }
    }
}
