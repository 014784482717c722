using System.Collections.Generic;
using System.Threading;

public class DataThread
{
    private bool isRun;

    public Queue<string> data;

    public DataThread()
    {
        this.data = new Queue<string>();
    }

    public void addData(string dat)
    {
        if (null != this.data)
        {
            this.data.Enqueue(dat);
        }
        else
        {
            UnityEngine.Debug.Log("  ERROR：DataThread  addData NULL");
        }
    }

    public void run()
    {
        UnityEngine.Debug.Log("  数据处理线程READY：DataThread   ");
        this.isRun = true;
        SocketDataParser socketDataParser = new SocketDataParser();
        while (this.isRun)
        {
            if (null != this.data && this.data.Count > 0)
            {
                string data = this.data.Dequeue();
                socketDataParser.onDataReadFinished(null, null, data);
            }
            Thread.Sleep(200);
        }
    }

    public void close()
    {
        this.isRun = false;
        if (null != this.data)
        {
            this.data.Clear();
            this.data = null;
        }
    }
}
