/// <summary>
/// Holds a row count and a shift; tolog formats both.
/// </summary>
public class PageData
{

    public int rowscount;
    public int shift;

	public PageData()
	{
	}

    public string tolog()
    {
        return "      rowscount:" + rowscount + "       shift:" + shift;
    }

}
