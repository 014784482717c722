/*
 * Holds a single shared User instance with login and session fields. getUser creates it on first
 * use and setUser replaces it. resetUser detaches it, so the next getUser returns a fresh object.
 */
using System;

public class User
{
    public const String KEY_USERNAME = "username";
    
    public const String KEY_PASSWORD = "password";

    public const String KEY_USER_UID = "uid_str";
    
    private User() { }

	private static User instance;

	public string status;
	
	public string info;

	public string name;//username

    public string validatedName;

	public string v;

	public string ip;

	public string port;
	
	public string sid;

	public string password;
	
	public string gamename;
	
	public string uid_str;   //登陆服务器返回的uid
    public string PlayerId;

	public string email;

	public string mobile;

	public string Identity;

	public string createTime;

	public string loginTime;

	public string error;
	/// <summary>
	/// Static, so it is shared across instances, and resetUser leaves it unchanged.
	/// </summary>
	public static int uid = -100;
	
	public string gid;
	
	public string s;
	
	public string ss;
	
	public string hs;
	
	public string desc_zh;
	
	public string paykey;
	
	public string durl;
	
	public string channel;
	
	public string repair;
	
	public string repairInfo;


	public static User getUser(){
		if (instance == null) {
			instance = new User();
		}
		return instance;
	}

       public static void setUser( User u) {
            instance = u;
    }
    public void resetUser() {
            // Clearing instance makes later getUser calls build a new User. The fields below are
            // cleared on this old object, while name, ip, port, sid and the rest keep their
            // values.
            instance = null;
            status = null;
            info = null;
            gamename = null;
            password = null;
            uid_str = null;
            PlayerId = null;
            email = null;
            mobile = null;
            Identity = null;
            createTime = null;
            loginTime = null;
            error = null;
            v = null;
    }
    public String tolog() {
        // Null fields appear as empty text after their labels.
        return "status:" + status + "  name:" + name + "  pwd:" + password + " ver:" + v + "  uid:" + uid_str;
    }
}
