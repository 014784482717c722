using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class WayInTests
{
    private readonly StubServer server;

    public WayInTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    /// <summary>
    /// Fills the log-in form and submits it, without waiting for the reply.
    /// </summary>
    private static void LogIn(Session s, string name, string password)
    {
        s.Do("send btnLogin", "type itemAccount " + name, "type itemPassword " + password, "send btnLoginGame");
    }

    [Fact]
    public void QuickStartShowsTheNewAccountAndOpensTheServerList()
    {
        Session s = new Session();
        s.Do("send btnStart");
        string screen = s.Until("用户名:");
        // Reads the generated account name from the tip; \w+ stops at the first character that is
        // not a letter, digit or underscore.
        string name = System.Text.RegularExpressions.Regex.Match(screen, "用户名:(\\w+)").Groups[1].Value;
        Assert.True(server.HasAccount(name));
        Assert.Contains("密码:", screen);

        s.Do("send btnClickConfirm");
        Assert.Contains("LabelServerName: 一服", s.Until("LabelServerName: 一服"));
    }

    [Fact]
    public void LogInOpensTheServerListAndAWrongPasswordShowsTheServersMessage()
    {
        Session s = new Session();
        LogIn(s, "tester", "wrong1");
        Assert.Contains("LabelContent: 登陆失败  | 用户名或密码错误", s.Until("登陆失败"));

        s.Do("send btnClickSingleOK", "type itemPassword 123456", "send btnLoginGame");
        Assert.Contains("LabelServerName: 一服", s.Until("LabelServerName: 一服"));
        // A successful log-in stores the account name in PlayerPrefs.
        Assert.Equal("tester", PlayerPrefs.GetString("username"));
    }

    [Fact]
    public void RegisterChecksTheFormThenRegistersAndOpensTheServerList()
    {
        Session s = new Session();
        // The form is checked in order: empty name, then a password shorter than 6 characters
        // ("abc" has 3), then two passwords that differ. Each error tip is dismissed before the
        // next attempt.
        s.Do("send btnReg", "type Input1 ", "type Input2 abcdef", "type Input3 abcdef", "send btnReg");
        Assert.Contains("注册用户名不能为空", s.Show());
        s.Do("send btnClickSingleOK", "type Input1 recruit", "type Input2 abc", "type Input3 abc", "send btnReg");
        Assert.Contains("密码长度必须为6个或6个以上字符", s.Show());
        s.Do("send btnClickSingleOK", "type Input2 abcdef", "type Input3 abcdeg", "send btnReg");
        Assert.Contains("二次输入的密码不一致", s.Show());
        // No local check failure may create the account on the server.
        Assert.False(server.HasAccount("recruit"));

        s.Do("send btnClickSingleOK", "type Input3 abcdef", "send btnReg");
        Assert.Contains("注册成功", s.Until("注册成功"));
        Assert.True(server.HasAccount("recruit"));
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelServerName: 一服", s.Until("LabelServerName: 一服"));
    }

    [Fact]
    public void ChoosingTheServerEntersTheCityWithTheResourceBar()
    {
        string screen = new Session().EnterCityAsTester();
        Assert.Contains("LabelCopper: 20000", screen);
        // Food and force are shown as current/capacity, with the capacity shortened (10k).
        Assert.Contains("LabelFood: 5000/10k", screen);
        Assert.Contains("LabelForce: 3000/5k", screen);
        Assert.Contains("LabelLevel: 20", screen);
        Assert.Contains("LabelName: tester", screen);
        Assert.Contains("LabelGold: 100", screen);
    }

    [Fact]
    public void ANewAccountCreatesACharacterAndIsLedIntoTheGuideBattle()
    {
        Session s = new Session();
        Assert.Contains("labelTips: 请选择一个英雄!", s.QuickStartToCharacterCreation());

        // Guide step 0: the loading screen enters power 1 and the guide battle opens on its map
        // (the battle itself and the way on into the city: MainCityTests).
        s.Do("send Button2OnClick", "type InputName 新将军", "send clickBtnConfirm");
        string screen = s.Until("LabelContent: 主公,这里是征战地图,可以在这里讨伐各地的敌军。");
        Assert.Contains("LabelContent: 主公,这里是征战地图,可以在这里讨伐各地的敌军。", screen);
        Assert.Contains("scene: s_zhenzhan_detail_11", screen);
        // Creating the character sends the name check, the creation with the chosen hero and name,
        // and the guide battle's entry frame.
        string[] received = server.ReceivedSnapshot();
        Assert.Contains("11100|新将军", received);
        Assert.Contains("11101|102|2|新将军", received);
        Assert.Contains("33100|1", received);
    }

    [Fact]
    public void TheCoverKeepsSoundSettingsAndShowsHelpAboutAndTheExitQuestion()
    {
        Session s = new Session();
        // Clicking the background-sound checkbox stores soundback as 1, and soundeff stays 0.
        s.Do("send btnSetting", "click CheckboxBackground");
        Assert.Equal(1, PlayerPrefs.GetInt("soundback"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundeff"));
        s.Do("send btnCloseSettingUI", "send btnHelp");
        Assert.Contains("help0: 游戏介绍", s.Show());
        s.Do("send btnAbout");
        Assert.Contains("版本:V1.0", s.Show());

        s.Do("send btnClickSingleOK", "key escape");
        Assert.Contains("LabelContent: 亲,您确定要退出游戏么?", s.Show());
        s.Do("send btnClickConfirm");
        // Confirming the quit question asks the engine host to quit.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void InTheCityEscapeAsksToQuitAndLoggingOutGoesBackToTheCover()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("key escape");
        Assert.Contains("LabelContent: 亲,您确定要退出游戏么?", s.Show());
        s.Do("send btnClickCancel", "click btnLeftSet", "wait 1", "send btnDismissed");
        Assert.Contains("LabelContent: 亲,您确定要注销本次登录么?", s.Show());

        s.Do("send btnClickConfirm");
        Assert.Contains("scene: s_login", s.Until("scene: s_login"));
        // Logging out closes the client's game socket as well as loading the log-in scene.
        Assert.False(NIOSocket.getInstance().mSocket.Connected);
    }

    [Fact]
    public void AfterTheGameServerStopsASendShowsTheLossAndReconnectingResendsTheQueuedCommand()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // The command sent while the server is down cannot reach it. Start runs in finally so that
        // the later tests still have a server, even if the assertion fails.
        server.Stop();
        try
        {
            s.Do("click btnMaincity", "wait 1", "click btnMaincity");
            Assert.Contains("LabelContent: 与服务器断开连接!", s.Until("与服务器断开连接"));
        }
        finally
        {
            server.Start();
        }
        // Counted after the restart. A Session clears SendThread.commandQuen only when it is
        // created, so the failed command is still queued here.
        int sent = server.ReceivedSnapshot().Count(f => f == "11102|");

        // What confirming the network-loss tip does.
        ExitGame.getInstance().doConfirm(ExitGame.F_RESTART_SOCKET, null);
        s.Until("scene: s_loading");
        Assert.Contains("LabelName: tester", s.Until("scene: s_maincity"));
        // Reconnecting loads the loading scene and then the city again, and the queued command
        // reaches the server exactly once more.
        Assert.Equal(sent + 1, server.ReceivedSnapshot().Count(f => f == "11102|"));
    }

    [Fact]
    public void EscapeClosesTheNewAccountsTip()
    {
        Session s = new Session();
        s.Do("send btnStart");
        s.Until("用户名:");
        // The wait lets the new-account tip settle before escape is pressed.
        s.Do("wait 2", "key escape", "wait 0.5");
        Assert.DoesNotContain("LabelTitle: 系统提示", s.Show());
    }
}
