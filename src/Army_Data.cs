/**
 * 军团消息
 * **/
public class Army_Data
{
	/// <summary>
	/// Shared current instance. setInstance replaces it, and getInstance creates an empty one only
	/// when none is set yet.
	/// </summary>
	private static Army_Data instance;
	
	public int u;
	public int r ;
	public int h ;
	public Army_DataM m ;

	public  static void setInstance (Army_Data instance)
	{
		Army_Data.instance = instance;
	}
	
	/// <summary>
	/// Creates the instance lazily on the first call, so callers get a non-null object whose m may
	/// still be null.
	/// </summary>
	public static Army_Data getInstance ()
	{
		if (instance == null) {
			return instance = new Army_Data();
		} else {
			return instance;
		}
	}

	private string tocmd()
	{
		return "uid:"+u + " r:"+r+" head:"+h ;
	}

	public string tolog()
	{
		// Requires m to be set. The body lists the creator, the upgrade cost, the title fields,
		// the notice and the nation, each tab-indented on its own line.
		return this.tocmd ()+"\n"+ m.tolog();
		
	}

}

public class Army_DataM
{
	public int nextupgold;//军团升级需要的金钱
	public int badgelv;//军团军徽等级
	public int nation;
	public int maxnum;//军团最大人数 （根据军团等级）
	public int legionlv;//军团等级
	public int nextuplimit;//军团升级需要的军团等级
	public int memnum;//军团当前人数
	public int cd;//退出军团（操作3） or 解散军团（操作5）冷却时间，如果>0则可操作，否则不可操作
	public string qfz = string.Empty;
	public string createdate=string.Empty;//军团创建时间
	public string creater=string.Empty;//军团创建者名字
	public string message=string.Empty;//军团公告
	public string bfz= string.Empty;//武
	public string jtz = string.Empty;//千
	public string dj= string.Empty;//百
	/// <summary>
	/// Unlike the other string fields, yz has no initializer and starts as null. String
	/// concatenation in tolog still prints it as empty text.
	/// </summary>
	public string yz;//营
	public string legionname = string.Empty;
	public string badge = string.Empty;

	public string tolog()
	{
		System.Text.StringBuilder tolog =new System.Text.StringBuilder ();
		tolog.Append("军团信息\n");
		tolog.Append("\tcreater:" + creater + "\n");
		tolog.Append("\tnextupgold:" +nextupgold+ "\n");
		tolog.Append("\tqfz:" + qfz+ "\n");
		tolog.Append("\tyz:" + yz+ "\n");

		tolog.Append("\tbfz:" + bfz+ "\n");
		tolog.Append("\tdj:" + dj+ "\n");
		tolog.Append("\tjtz:" + jtz+"\n");
		tolog.Append("\tmessage:" + message+ "\n");
		tolog.Append("\tnation:" + nation + "\n");
		return tolog.ToString();
	}




	
}
