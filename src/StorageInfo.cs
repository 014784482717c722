/// <summary>
/// Singleton holder for a storage reply with uid, result and head, and its payload in m.
/// getInstance creates it lazily and setInstance replaces it. getStorageSizeInfo returns
/// "used/total", such as "12/40", and throws NullReferenceException when m is null. getStorageByID
/// returns the first entry whose id matches, or null, and tolerates a null m, a null list or null
/// entries. removeStorageByID removes the first match and then breaks, because changing a List
/// during foreach makes the next iteration throw.
/// </summary>
public class StorageInfo
{
	private static StorageInfo instance;
	
	public int h;
	public StorageInfoM m;
	public int r;
	
	public int u;
	
	public StorageInfo()
	{
	}
	
	public static void setInstance(StorageInfo instance)
	{
		StorageInfo.instance = instance;
	}
	
	public static StorageInfo getInstance()
	{
		if (instance == null)
			return instance = new StorageInfo();
		return instance;
	}

	private string tocmd()
	{
		return "uid:" + u + " r:" + r + " head:" + h;
	}
	public string tolog()
	{
		return tocmd() + "\n" + m.tolog();
	}

    public string getStorageSizeInfo()
    {
        return m.usesize + "/" + m.storesize;
    }

    public Storage getStorageByID(int id)
    {
        if (m == null || m.storehousedto == null)
            return null;
        foreach (Storage temp in m.storehousedto)
        {
            if (temp != null && temp.id == id)
            {
                return temp;
            }
        }
        return null;
    }

    public void removeStorageByID(int id)
    {
        if (m == null || m.storehousedto == null)
            return;
        foreach (Storage temp in m.storehousedto)
        {
            if (temp != null && temp.id == id)
            {
                UnityEngine.Debug.Log("移除：" + temp.tolog());
                m.storehousedto.Remove(temp);
                break;
            }
        }
        UnityEngine.Debug.Log("" + tolog());
    }



    
}
