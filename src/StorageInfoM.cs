/*
 * Storage payload with the item list and grid sizes; tolog and findStorageByID walk storehousedto,
 * so both need it to be set.
 */
using System.Collections.Generic;
using System.Text;

public class StorageInfoM
{
	public int cost;
	public int numCount;
	public PlayerupdateInfo playerupdateinfo;
	public List<Storage> storehousedto;
	public int storesize;
	
	
	public int usesize;

    public string getStorageSizeInfo()
    {
        return usesize + "/" + storesize;
    }

    /**
     * 格子显示的最大格子数。
     * 无，以最大格子数为准
     * 有数值但是  数值大于最大格子数量，以数值为准
     * */
    public int getStorageGridCount()
    {
        // Returns the larger of the two values: numCount 50 with storesize 40 gives 50, and
        // numCount 0 gives 40.
        if (numCount > storesize)
            return numCount;
        return storesize;
    }

    /**
     * 格子显示的最大格子数。
     * 无，以最大格子数为准
     * 有数值但是  数值大于最大格子数量，以数值为准
     * */
    public int getStorageGridCount(int numCount)
    {
        // The parameter shadows the numCount field, so the stored count is ignored here.
        if (numCount > storesize)
            return numCount;
        return storesize;
    }

    /**
     * 根据背包中物品的类型值  查找 背包中的物品
     * **/
    public Storage findStorageByID(int id)
    {
        // Unlike StorageInfo.getStorageByID, this method does no null check on the list, so
        // foreach throws NullReferenceException when storehousedto is null; null entries are
        // skipped.
        foreach (Storage temp in storehousedto)
        {
            if (temp != null && temp.id == id)
            {
                return temp;
            }
        }
        return null;
    }

	public StorageInfoM()
	{
	}

    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("usesize:" + usesize + "  numCount:" + numCount + "  storesize:" + storesize + cost + "\n");
        // Writes one line per entry after the size line, and each entry must be non-null because
        // tolog is called on it.
        foreach (Storage temp in storehousedto)
        {
            sb.Append(temp.tolog() + "\n");
        }

        return sb.ToString();
    }
}
