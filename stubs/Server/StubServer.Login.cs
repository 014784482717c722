// Stand-in for the login server and the game server of the game client in src/. This part: the
// login server, HTTP GET /uresponse.php?cmd=login|register|quick|update|choiceService on
// 127.0.0.1, answering the flat XML that LoginRegHttpRequest.parserXMLLogin reads (every element
// under the root by name; status "0" = success, otherwise info is shown to the player).
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

public partial class StubServer
{
    private HttpListener http;

    // The one server of the list: sid 1, open ("o"). The client shows its own fixed name anyway.
    private const string ServerIds = "1";
    private const string ServerStates = "o";
    private const string ServerNames = "一服";

    private readonly Random random = new Random();

    private void StartLogin()
    {
        if (HttpPort == 0)
        {
            HttpPort = FreePort();
        }
        http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
        http.Start();
        Thread t = new Thread(HttpLoop) { IsBackground = true, Name = "stub-login" };
        t.Start(http);
    }

    private void StopLogin()
    {
        HttpListener h = http;
        http = null;
        if (h != null)
        {
            try { h.Close(); } catch (Exception) { }
        }
    }

    private void HttpLoop(object state)
    {
        HttpListener listener = (HttpListener)state;
        while (true)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.GetContext();
            }
            catch (Exception)
            {
                return; // closed by Stop
            }
            try
            {
                HandleHttp(ctx);
            }
            catch (Exception e)
            {
                Write("http error: " + e.Message);
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }
    }

    private void HandleHttp(HttpListenerContext ctx)
    {
        HttpListenerResponse resp = ctx.Response;
        if (ctx.Request.HttpMethod != "GET" || ctx.Request.Url.AbsolutePath != "/uresponse.php")
        {
            resp.StatusCode = 404;
            resp.Close();
            Write("http " + ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " -> 404");
            return;
        }
        NameValueCollection q = HttpUtility.ParseQueryString(ctx.Request.Url.Query, Encoding.UTF8);
        string cmd = q["cmd"] ?? string.Empty;
        XElement reply = Login(cmd, q);
        Write("http cmd=" + cmd + " userName=" + Utf8(q["userName"]) + " -> status " + reply.Element("status").Value);

        byte[] body = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
        resp.StatusCode = 200;
        resp.ContentType = "text/xml; charset=utf-8";
        resp.ContentLength64 = body.Length;
        resp.OutputStream.Write(body, 0, body.Length);
        resp.Close();
    }

    private XElement Login(string cmd, NameValueCollection q)
    {
        string name = Utf8(q["userName"]);
        string password = Utf8(q["password"]);
        lock (gate)
        {
            Account a;
            switch (cmd)
            {
                case "login":
                    a = Check(name, password);
                    return a == null ? Fail(1, "用户名或密码错误") : Ok("登录成功", a, false);

                case "register":
                    if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
                    {
                        return Fail(3, "用户名和密码不能为空");
                    }
                    if (accounts.ContainsKey(name))
                    {
                        return Fail(2, "用户名已存在");
                    }
                    return Ok("注册成功", AddAccount(name, password), false);

                case "quick":
                    {
                        string newName;
                        do
                        {
                            newName = "guest" + random.Next(100000, 1000000);
                        } while (accounts.ContainsKey(newName));
                        string newPassword = random.Next(100000, 1000000).ToString();
                        return Ok("快速注册成功", AddAccount(newName, newPassword), false);
                    }

                case "update":
                    // The client's update query carries only the account name and the new
                    // password (no old one), so the account just has to exist.
                    if (string.IsNullOrEmpty(name) || !accounts.TryGetValue(name, out a))
                    {
                        return Fail(1, "用户不存在");
                    }
                    if (string.IsNullOrEmpty(password))
                    {
                        return Fail(3, "密码不能为空");
                    }
                    a.Password = password;
                    return Ok("修改成功", a, false);

                case "choiceService":
                    a = Check(name, password);
                    if (a == null)
                    {
                        return Fail(1, "用户名或密码错误");
                    }
                    if (q["sid"] != null && q["sid"] != ServerIds)
                    {
                        return Fail(4, "服务器不存在");
                    }
                    return Ok("选服成功", a, true);

                default:
                    return Fail(9, "未知命令");
            }
        }
    }

    // A client that puts raw UTF-8 bytes in the URL (not %-escaped) reaches us with each byte read
    // as one Latin-1 character; such a value is turned back into the text that was meant.
    private static string Utf8(string v)
    {
        if (v == null)
        {
            return null;
        }
        bool high = false;
        foreach (char ch in v)
        {
            if (ch > 0xFF)
            {
                return v;
            }
            high |= ch >= 0x80;
        }
        if (!high)
        {
            return v;
        }
        try
        {
            return new UTF8Encoding(false, true).GetString(Encoding.Latin1.GetBytes(v));
        }
        catch (ArgumentException)
        {
            return v;
        }
    }

    private Account Check(string name, string password)
    {
        Account a;
        if (name != null && accounts.TryGetValue(name, out a) && a.Password == password)
        {
            return a;
        }
        return null;
    }

    private static XElement Fail(int status, string info)
    {
        return new XElement("response",
            new XElement("status", status.ToString()),
            new XElement("info", info));
    }

    private XElement Ok(string info, Account a, bool withGameServer)
    {
        XElement x = new XElement("response",
            new XElement("status", "0"),
            new XElement("info", info),
            new XElement("name", a.Name),
            new XElement("gamename", a.Name),
            new XElement("password", a.Password),
            new XElement("uid", a.Uid.ToString()),
            new XElement("s", ServerIds),
            new XElement("ss", ServerStates),
            new XElement("desc_zh", ServerNames));
        if (withGameServer)
        {
            x.Add(new XElement("PlayerId", a.PlayerId.ToString()),
                  new XElement("ip", "127.0.0.1"),
                  new XElement("port", TcpPort.ToString()),
                  new XElement("gid", a.PlayerId.ToString()));
        }
        return x;
    }
}
