/*
 * Sends the game's login, registration, account update, quick registration and server selection
 * requests as HTTP GETs to uresponse.php, choosing the operation with the cmd parameter. Each
 * request method is an iterator that yields its WWW object, so Unity can drive it as a coroutine
 * until the reply arrives. The XML reply goes through parserXMLLogin, which copies recognised
 * elements onto the object User.getUser() returns and then pushes the server fields into
 * ServerInfo. The outcome is reported to the WWWListener with the operation's flag: code -1 for a
 * transport error, -2 when status is not "0", and -3 for unparsable XML.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

/**
 * 用于登陆注册的http 请求   
 */

public class LoginRegHttpRequest {

	
	/// <summary>
	/// Operation flags passed back to the listener; each is a distinct power of two.
	/// </summary>
	public const int FLAG_LOGIN = 1;
	public const int FLAG_REG = 2;
	public const int FLAG_REG_FAST = 4;
	public const int FLAG_REG_UPDATE = 8;
	/// <summary>
	/// Doubling keeps the sequence going: FLAG_SELECT_SERVER = 8 * 2 = 16 and FLAG_SOCKET = 16 * 2
	/// = 32.
	/// </summary>
	public const int FLAG_SELECT_SERVER = FLAG_REG_UPDATE * 2;
	public const int FLAG_SOCKET = FLAG_SELECT_SERVER * 2;
	
	// The login host: the setting LOGIN_HOST (host:port) where it is given, else the fixed address.
	private static readonly string HOST = System.Environment.GetEnvironmentVariable("LOGIN_HOST") ?? "203.0.113.10:10000";
	
	/// <summary>
	/// Gates only the "start request" log lines; the other Debug.Log calls run whatever its value.
	/// </summary>
	private bool ISDEBUG = true;
	
	private LoginRegHttpRequest(){}
	
	/**
	 * 单实例获取
	 */
	private static LoginRegHttpRequest instance = null;

	/// <summary>
	/// Lazily created on the first call and then reused, so every caller shares one instance; the
	/// private constructor leaves this as the only way to get one.
	/// </summary>
	public static LoginRegHttpRequest getInstance(){
		if (instance == null) {
			instance = new LoginRegHttpRequest();
		}
		return instance;
	}
	
	
	/**
	 * 登陆请求
	 * @param name 登陆用户名
	 * @param pwd 用户密码
	 * @param channel 渠道信息
	 * @param listener 回调监听
	 */
	public IEnumerator loginRequest(string name,string pwd,string channel,WWWListener listener){

		// The query starts with "&" because it is appended after "?cmd=login". EscapeDataString
		// percent-encodes reserved characters, so a name such as "a b&c" is sent as "a%20b%26c".
		string query = 
			  "&userName="+Uri.EscapeDataString(name)
			+ "&password="+Uri.EscapeDataString(pwd)
			+ "&channel=" + Uri.EscapeDataString(channel)
			+ CSURL.getPlatform();
		
		if(ISDEBUG){
			Debug.Log("开始请求http://"+HOST+"/uresponse.php?cmd=login");
		}
		WWW www = new WWW("http://"+HOST+"/uresponse.php?cmd=login"+query);
		yield return www;
		if (www.error != null){
			Debug.Log("failed   "+www.error);		
			listener.loginFailed(FLAG_LOGIN,-1,"登陆错误 | "+www.error);
		} else { 
            Debug.Log("ok   "+www.text);
                
        } 
		// Fills the shared User from the reply; login does not catch the XmlException that
		// malformed text raises.
		parserXMLLogin(www.text);
		// Success requires the parsed status to be exactly the string "0"; any other value, or no
		// status element, takes the failure branch.
		if(User.getUser()!=null && ("0").Equals(User.getUser().status)){
			listener.loginSucced(FLAG_LOGIN);
		}else{
			listener.loginFailed(FLAG_LOGIN,-2,"登陆失败  | "+User.getUser().info);
		}
	}
	
	
    
    
    /// <summary>
    /// Copies the reply into the existing user object rather than a new one, so fields absent from
    /// this reply keep their values from earlier requests.
    /// </summary>
    private void parserXMLLogin(string data)
    {
        Debug.Log("开始解析XML");
        Debug.Log(data);
        TextReader reader = new StringReader(data);
        // XElement.Load throws XmlException when the text is not well-formed XML, which the
        // register, update, quick and server selection paths catch.
        XElement doc = XElement.Load(reader);
        // Descendants walks every element at any depth, in document order, excluding the root, so
        // a later element with the same name overwrites an earlier value.
        var vDatas = from el in doc.Descendants()
                     select el;
        User u = User.getUser();
        string key = string.Empty;
        foreach (var item in vDatas)
        {
			 
            Debug.Log("TAG:" + item.Value + "          " + item.Name);
			// Converting the XName gives the local name only when there is no namespace; a
			// namespaced element becomes "{uri}name" and matches none of the branches below. The
			// matches are also case-sensitive, as with "Identity" and "PlayerId".
			key = item.Name+string.Empty;
			string val = item.Value;
			if(key!=null && val!=null){
				if ("status".Equals(key))
				{
					u.status = val;
				}
				else if ("info".Equals(key))
				{
					u.info = val;
				}
				else if ("name".Equals(key))
				{
					u.name = val;                        
				}
				else if ("gamename".Equals(key))
				{
					u.gamename = val;                        
				}
				else if ("password".Equals(key))
				{
					u.password = val;
				}
				else if ("uid".Equals(key))
				{
					u.uid_str = val;
				}
				else if ("email".Equals(key))
				{
					u.email = val;
				}
				else if ("mobile".Equals(key))
				{
					u.mobile = val;
				}
				else if ("Identity".Equals(key))
				{
					u.Identity = val;
				}
				else if ("createTime".Equals(key))
				{
					u.createTime = val;
				}
				else if ("loginTime".Equals(key))
				{
					u.loginTime = val;
				}
				else if ("PlayerId".Equals(key))
				{
					u.PlayerId = val;
				}
				else if ("v".Equals(key))
				{
					u.v = val;
				}
				else if ("ip".Equals(key))
				{
					u.ip = val;
				}
				else if ("port".Equals(key))
				{
					u.port = val;
				}
				else if ("hs".Equals(key))
				{
					u.hs = val;
				}
				else if ("gid".Equals(key))
				{
					u.gid = val;
				}
				else if ("s".Equals(key))
				{
					u.s = val;
				}
				else if ("ss".Equals(key))
				{
					u.ss = val;
				}
				else if ("paykey".Equals(key))
				{
					u.paykey = val;
				}
				else if ("durl".Equals(key))
				{
					u.durl = val;
				}
				else if ("channel".Equals(key))
				{
					u.channel = val;
				}
				else if ("repair".Equals(key))
				{
					u.repair = val;
				}
				else if ("repairInfo".Equals(key))
				{
					u.repairInfo = val;
				}
				else if ("desc_zh".Equals(key))
				{
					u.desc_zh = val;
				}
				else if ("error".Equals(key))
				{
					u.error = val;

				}
			}
        }
		// Runs after the whole document is read, so ServerInfo receives the final s, ss and
		// desc_zh values, including ones left over from earlier replies.
		ServerInfo.getInstance().setData(u.s,u.ss,u.desc_zh);
		ServerInfo.getInstance().transferData();//转一下登陆的数据 能转到serverInfo中去
        
    }
    /**
     * 注册请求 
     * @param isUpdate   true 更新帐号  false 注册帐号
     * @param userName   新账户
     * @param password   新密码
     * @param email      新信箱
     * @param oldName    旧账户
     * @param oldPassword旧密码
     * @param uid        用户ID  uid
     * @param channel    渠道信息
     * @param listener   回调监听
     */
	public IEnumerator  regRequest(bool isUpdate,string userName,string password,
	                      string email,            
	                      string oldName,           
	                      string oldPassword,       
	                      string uid,       
	                      string channel,
	                      WWWListener listener)
	{        
	    // false sends cmd=register with id -1; true sends cmd=update with the escaped uid as id.
	    // Both send userName as gamename and -1 as mobile, and both append channel as given,
	    // without escaping.
	    if (!isUpdate)
        {
            string query =
                "&userName=" + Uri.EscapeDataString(userName)
                + "&password=" + Uri.EscapeDataString(password)
                + "&gamename=" + Uri.EscapeDataString(userName)
                + "&email=" + Uri.EscapeDataString(email)
                + "&mobile=" + "-1"
                + "&id=" + "-1"
                + "&channel=" + channel
                + CSURL.getPlatform();

            if (ISDEBUG)
            {
                Debug.Log("开始请求http://"+HOST+"/uresponse.php?cmd=register");
            }
            WWW www = new WWW("http://"+HOST+"/uresponse.php?cmd=register" + query);
            yield return www;
            if (www.error != null)
            {
                Debug.Log("failed   " + www.error);
                listener.loginFailed(FLAG_REG, -1, "注册错误 | " + www.error);
            }
            else
            {
                Debug.Log("ok   " + www.text);
            }
			try{
            	// Parsing happens even after a transport error, using whatever text the WWW object
            	// holds.
            	parserXMLLogin(www.text);
			}catch(XmlException ex){
				Debug.Log("解析ERROR "+ex.ToString());
				listener.loginFailed(FLAG_REG, -3, "注册解析异常 | " + www.text);
				// Ends the coroutine here, so after a parse failure the listener gets only the -3
				// call and the status check below is skipped.
				yield break;
				
			}
            if (User.getUser()!=null && ("0").Equals(User.getUser().status))
            {
                listener.loginSucced(FLAG_REG);
            }
            else
            {
                listener.loginFailed(FLAG_REG, -2, "注册失败  | " + User.getUser().info);
            }
        }
        else
        {
            string query =
                "&userName=" + Uri.EscapeDataString(userName)
                + "&password=" + Uri.EscapeDataString(password)
                + "&gamename=" + Uri.EscapeDataString(userName)
                + "&email=" + Uri.EscapeDataString(email)
                + "&mobile=" + "-1"
                + "&id=" + Uri.EscapeDataString(uid)
                + "&channel=" + channel
                + CSURL.getPlatform();
				
				
				
			if(ISDEBUG){
				Debug.Log("开始请求http://"+HOST+"/uresponse.php?cmd=update");
			}
            WWW www = new WWW("http://"+HOST+"/uresponse.php?cmd=update" + query);
            yield return www;
            if (www.error != null)
            {
                Debug.Log("failed   " + www.error);
                listener.loginFailed(FLAG_REG_UPDATE, -1, "更新错误 | " + www.error);
            }
            else
            {
                Debug.Log("ok   " + www.text);

            }
			try{
            	parserXMLLogin(www.text);
			}catch(XmlException ex){
				Debug.Log("解析ERROR "+ex.ToString());
				listener.loginFailed(FLAG_REG_UPDATE, -3, "更新解析异常 | " + www.text);
				yield break;
				
			}
            if (User.getUser() != null && ("0").Equals(User.getUser().status))
            {				
                listener.loginSucced(FLAG_REG_UPDATE);
            }
            else
            {
                listener.loginFailed(FLAG_REG_UPDATE, -2, "更新失败  | " + User.getUser().info);
            }
        }
	}
	/**
	 * 快速注册 请求
	 */
	public IEnumerator  regFastRequest(string channel,WWWListener listener){
		// Range with int arguments excludes the maximum, so rand is between 100 and 8999999 and
		// makes successive quick registration URLs differ.
		string query =
			"&channel=" + channel
			+ "&rand=" + UnityEngine.Random.Range(100,9000000)
			+ CSURL.getPlatform()
			;
		
		if(ISDEBUG)
		{
			Debug.Log("开始请求http://"+HOST+"/uresponse.php?cmd=quick" + query);
		}
		
		WWW www = new WWW("http://"+HOST+"/uresponse.php?cmd=quick" + query);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("failed   " + www.error);
			listener.loginFailed(FLAG_REG_FAST, -1, "快速注册错误 | " + www.error);
		}
		else
		{
			Debug.Log("ok   " + www.text);
			// Unlike the other requests, quick registration parses and checks status only when the
			// transport succeeded.
			try{
            	parserXMLLogin(www.text);
			}catch(XmlException ex){
				Debug.Log("解析ERROR "+ex.ToString());
				listener.loginFailed(FLAG_REG_FAST, -3, "快速注册失败 | " + www.text);
				yield break;
				
			}

			if (User.getUser() != null && ("0").Equals(User.getUser().status))
			{				
				listener.loginSucced(FLAG_REG_FAST);
			}
			else
			{
				listener.loginFailed(FLAG_REG_FAST, -2, "快速注册失败  | " + User.getUser().info);
			}
		}
	}

	/**
	 * 选服服务器
	 * @param user   用户名 
	 * @param pswd   密码
	 * @param uid   渠道标识 
	 * @param sid   选服转间   s/ss 
	 * @param channel   渠道信息
	 */
	public IEnumerator selectorServerRequent(string userName,string gamename,string password,string uid,string sid,string channel,WWWListener listener){
	     // The reply goes through the same parser, so the server fields it returns (ip, port, s,
	     // ss) update both User and ServerInfo. uid, sid and channel are appended without
	     // escaping, so they must already be URL-safe.
	     string query =
                "&userName=" + Uri.EscapeDataString(userName)
                + "&password=" + Uri.EscapeDataString(password)
                + "&gamename=" + Uri.EscapeDataString(userName)
                + "&uid=" + uid
				+ "&sid=" + sid
                + "&channel=" + channel
                + CSURL.getPlatform();
				
            if (ISDEBUG)
            {
                Debug.Log("开始请求http://"+HOST+"/uresponse.php?cmd=choiceService");
            }
            WWW www = new WWW("http://"+HOST+"/uresponse.php?cmd=choiceService" + query);
            yield return www;
            if (www.error != null)
            {
                Debug.Log("failed   " + www.error);
                listener.loginFailed(FLAG_SELECT_SERVER, -1, "选服错误 | " + www.error);
            }
            else
            {
                Debug.Log("ok   " + www.text);
            }
			try{
            	parserXMLLogin(www.text);
			}catch(XmlException ex){
				Debug.Log("选服解析ERROR "+ex.ToString());
				listener.loginFailed(FLAG_SELECT_SERVER, -3, "选服解析异常 | " + www.text);
				yield break;
				
			}
             // As in the other requests, status "0" means the selection succeeded and anything
             // else is reported with the server's info text.
             if (User.getUser() != null && ("0").Equals(User.getUser().status))
            {
                listener.loginSucced(FLAG_SELECT_SERVER);
            }
            else
            {
                listener.loginFailed(FLAG_SELECT_SERVER, -2, "选服失败  | " + User.getUser().info);
            }
	}
}
