/*
 * Holds the mail data that the mail screens draw from. A shared MailInfo carries header values and
 * a MailInfoM page, and the list screens read that page's MailItem rows and search them by id.
 * setInstance replaces the shared object, and getInstance creates an empty one on first use.
 */
using UnityEngine;
using System;using System.Text;public class MailInfo {private static MailInfo instance ;public int u, r, h;public MailInfoM m;public MailInfo(){}
	public static MailInfo getInstance(){if(instance == null){ return instance = new MailInfo();}return instance;}
	public static void setInstance(MailInfo instance) {MailInfo.instance = instance;}
	private string tocmd() {return "uid:" + u + " r:" + r + " head:" + h;}
	public static string getTypeDes(int mailType){switch( mailType ){case 1 : return "系统";case 2 : return "玩家";case 3 : return "战报";default : return string.Empty + mailType;}}
	/// <summary>
	/// Copies the list into an array and scans that copy. It returns the first row whose id
	/// matches, or null when there is no page, no list or no match.
	/// </summary>
	public MailItem getItemRankMail(int ID){if(m == null || (object)m.mail == null){return null;}MailItem []temp = new MailItem[m.mail.Count];m.mail.CopyTo(temp);foreach(MailItem item in temp){if(item != null && item.id == ID){return item;}}return null;}
	public string tolog() {return tocmd() + "\n" + m.tolog();}}

public class MailInfoM {
	public System.Collections.Generic.List<MailItem> mail;
	public int rowscount, currentpage;	
	public MailInfoM() {}
	public string tolog() {StringBuilder sb = new StringBuilder();sb.Append("    rowscount:" + rowscount + "    currentpage:" + currentpage + "\n");
		sb.Append("MAIL表：\n");foreach (MailItem item in mail) {sb.Append(item.tolog() + "\n");}return sb.ToString();}
}

public class MailItem {public string fromname, title,contentTransfered,content, time;
	public int id, type, read;public bool isChecked;public MailItem() {}
	public string tolog() {return "\t邮件：" + id + "  title:" + title + "  read:" + read + " isChecked:" + isChecked;}
	/// <summary>
	/// Gives the same 1/2/3 labels as getTypeDes, but any other value yields an empty string
	/// instead of the number.
	/// </summary>
	public static string LeiaXing(int i){string s=string.Empty;switch(i){case 1:s = "系统";break;case 2:s = "玩家";break;case 3:s = "战报";break;}return s;}
}
