using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[Collection("game")]
public class MailChatRankTests
{
    /// <summary>
    /// Shared by every test in the collection and never cleared, so its received frames pile up
    /// across tests.
    /// </summary>
    private readonly StubServer server;

    public MailChatRankTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    // The level list's next page, after the first page's last row.
    private const string NextPage = "Label_6: 100\nLabel_1: 1\nLabel_2: admiral";

    /// <summary>
    /// The Session constructor resets the client's static state, and EnterCityAsTester returns only
    /// once the main city scene is on screen.
    /// </summary>
    private static Session InCity()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        return s;
    }

    /// <summary>
    /// Counts whole lines only: the pattern is anchored to each line's start and end and allows a
    /// trailing \r. For example, "Label_2: admiral\r\nLabel_2: admirals" gives 1, because the
    /// second line has extra text.
    /// </summary>
    private static int Count(string screen, string line)
    {
        return Regex.Matches(screen, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    // Another player's client: one chat message (10103) sent to the game server.
    private void ChatAsOtherPlayer(string sender, string text, int category, string receiver)
    {
        using (TcpClient other = new TcpClient("127.0.0.1", server.TcpPort))
        {
            string frame = "10103\u000110003\thelloworldcalteno\u0002" + sender + "\t" + text + "\t" + category + "\t" + receiver
                + "\u0003sig\u0004\0";
            byte[] data = Encoding.UTF8.GetBytes(frame);
            other.GetStream().Write(data, 0, data.Length);
            System.Threading.Thread.Sleep(300);
        }
    }

    [Fact]
    public void TheMailboxListsAllMailAndOpeningAnUnreadOneMarksItRead()
    {
        Session s = InCity();
        s.Do("click btnMail", "wait 0.5");
        string screen = s.Until("Label_BiaoTi: 攻打矿山胜利");
        // Opening the panel requests the first tab's list. The test waits for the last row's title
        // before checking the other rows.
        Assert.Contains("45100|0|1|20", server.ReceivedSnapshot());
        Assert.Contains("Label_BiaoTi: 欢迎来到游戏", screen);
        Assert.Contains("Label_FaXinRen: bob", screen);
        Assert.Contains("Label_LeiXing: 战报", screen);
        Assert.Contains("Label_ShiJian: 2014-06-01 09:30", screen);

        // Opening the first row shows that mail's body and sender, and the client then sends the
        // read frame for mail id 101.
        s.Do("click button");
        screen = s.Until("VLabel_NeiRong: 欢迎您,主公!");
        Assert.Contains("VLabel_FaXinRen: 系统", screen);
        Assert.Contains("VLabel_NeiRong: 欢迎您,主公!", screen);
        Assert.Contains("45102|101", server.ReceivedSnapshot());
    }

    [Fact]
    public void EachMailTabAsksForItsKindAndDeleteSendsTheCheckedIds()
    {
        Session s = InCity();
        s.Do("click btnMail", "wait 0.5");
        s.Until("Label_BiaoTi: 攻打矿山胜利");

        // Each tab sends a list request that differs only in the second field (1, 3 or 2), and
        // that tab's rows replace the previous tab's rows.
        s.Do("send XiTongOnClicked", "wait 0.3");
        Assert.Contains("Label_ZhuTi: 欢迎来到游戏", s.Until("Label_ZhuTi: 欢迎来到游戏"));
        s.Do("send ZhanBaoOnClicked", "wait 0.3");
        string screen = s.Until("Label_ZhuTi: 攻打矿山胜利");
        Assert.DoesNotContain("Label_ZhuTi: 欢迎来到游戏", screen);
        s.Do("send WanJiaOnClicked", "wait 0.3");
        screen = s.Until("Label_ZhuTi: 结盟");
        // Exactly one row, so the player tab's list is shown once and not appended to the earlier
        // tabs' rows.
        Assert.Equal(1, Count(screen, "Label_ZhuTi: 结盟"));
        string[] received = server.ReceivedSnapshot();
        Assert.Contains("45100|1|1|20", received);
        Assert.Contains("45100|3|1|20", received);
        Assert.Contains("45100|2|1|20", received);

        // Deleting with nothing checked sends an empty list; checking all sends every id and lists again.
        s.Do("send ShanChuOnClick", "wait 1");
        Assert.Contains("45106||0", server.ReceivedSnapshot());
        // Counted before deleting, because earlier tests may already have sent this list request.
        int lists = server.ReceivedSnapshot().Count(f => f == "45100|2|1|20");
        // Checking the one row and deleting sends its id with a trailing comma, "102,". The client
        // then asks for the current (player) tab's list once more, which raises the count by
        // exactly one.
        s.Do("click Checkbex", "send ShanChuOnClick", "wait 0.5");
        Assert.Contains("45106|102,|0", server.ReceivedSnapshot());
        Assert.Equal(lists + 1, server.ReceivedSnapshot().Count(f => f == "45100|2|1|20"));
    }

    [Fact]
    public void WritingAMailSendsTitleTextAndRecipientAndShowsTheSentTip()
    {
        Session s = InCity();
        s.Do("click btnMail", "wait 0.5", "send XieXinOnClicked");
        // The fields are typed as recipient, title, text, but the frame carries them as
        // title|text|recipient.
        s.Do("type Input_ShouXinRen bob", "type Input_ZhuTi hello", "type Input_NeiRong 明天一起出征", "send FaSongOnClick");
        Assert.Contains("LabelTiShi: 发送成功", s.Until("发送成功"));
        Assert.Contains("45103|hello|明天一起出征|bob", server.ReceivedSnapshot());
    }

    [Fact]
    public void WritingChecksTheFieldsAndShowsTheServersRefusal()
    {
        Session s = InCity();
        // The local checks run in order: missing recipient, sending to oneself, empty content.
        // None of them sends a 45103 frame.
        s.Do("click btnMail", "wait 0.5", "send XieXinOnClicked", "send FaSongOnClick");
        Assert.Contains("LabelTiShi: 未填写收信人姓名", s.Show());
        s.Do("type Input_ShouXinRen tester", "send FaSongOnClick");
        Assert.Contains("LabelTiShi: 不能和自己发邮件", s.Show());
        s.Do("type Input_ShouXinRen bob", "send FaSongOnClick");
        Assert.Contains("LabelTiShi: 信件内容未填写", s.Show());
        Assert.DoesNotContain(server.ReceivedSnapshot(), f => f.StartsWith("45103|"));

        // Once the fields pass the local checks, the server's refusal of the title is shown in the
        // same tip label.
        s.Do("type Input_ZhuTi spam", "type Input_NeiRong buy", "send FaSongOnClick");
        Assert.Contains("LabelTiShi: 邮件标题含有非法字符", s.Until("非法字符"));
    }

    [Fact]
    public void ALegionMailGoesTo32106AndTheNextWriteGoesToAPlayerAgainAsDoesAReply()
    {
        Session s = InCity();
        // What the legion panel's mail button hands over before it opens the write tab.
        LegionCtrl1.mailToName = "军团邮件";
        // setMail is called directly, after the static recipient is set, as the legion panel's
        // button would do. The recipient field then shows the legion name, and sending uses frame
        // 32106 instead of 45103.
        ClickMainBtn.mMainCityControl.setMail(1, 4);
        Assert.Contains("Label_ShouXinRen: 军团邮件", s.Until("Label_ShouXinRen: 军团邮件"));
        s.Do("type Input_ZhuTi notice", "type Input_NeiRong 集合", "send FaSongOnClick");
        Assert.Contains("LabelTiShi: 发送成功", s.Until("发送成功"));
        Assert.Contains("32106|notice|集合|军团邮件", server.ReceivedSnapshot());

        // A new Session empties LegionCtrl1.mailToName, so replying to a player's mail shows the
        // recipient prompt again and sends an ordinary 45103 mail.
        s = InCity();
        s.Do("click btnMail", "wait 0.5");
        s.Until("Label_BiaoTi: 结盟");
        s.Do("click button", "send CaltenoFuOnClick");
        Assert.Contains("Label_ShouXinRen: 请输入收信人名称:", s.Show());
        s.Do("type Input_ShouXinRen bob", "type Input_ZhuTi re", "type Input_NeiRong 好", "send FaSongOnClick");
        s.Until("发送成功");
        Assert.Contains("45103|re|好|bob", server.ReceivedSnapshot());
    }

    [Fact]
    public void ChatSendsOnTheAreaChannelAndTheEchoAppearsInTheListAndPrivatelyNamesTheReceiver()
    {
        Session s = InCity();
        s.Do("click btnChat");
        Assert.Contains("LabelPopMenu: 地区", s.Until("LabelPopMenu: 地区"));
        // The typed space does not appear in the list line or in the frame ("helloworld"). The
        // area channel goes out as category 4, with the channel's name as the receiver.
        s.Do("type objInputChat hello world", "send clickBtnSend");
        Assert.Contains("[地区] tester:helloworld", s.Until("tester:helloworld"));
        Assert.Contains("10103|tester|helloworld|4|地区", server.ReceivedSnapshot());

        // Picks the private channel, names bob and confirms: the channel label becomes bob, and
        // the next message goes out as category 1 with bob as the receiver.
        s.Do("send clickChanelMenu", "send Button1OnClick", "type InputPlayerName bob", "send clickBtnPersonalConfirm");
        Assert.Contains("LabelPopMenu: bob", s.Show());
        s.Do("type objInputChat hi", "send clickBtnSend");
        Assert.Contains("[私聊] 您 对[bob] 说:hi", s.Until("对[bob] 说:hi"));
        Assert.Contains("10103|tester|hi|1|bob", server.ReceivedSnapshot());
        s.Do("click close", "wait 0.5");
        Assert.False(Chat.isShowing);
    }

    [Fact]
    public void WithTheChatClosedAMessageShowsAsTheCitysChatLine()
    {
        Session s = InCity();
        // Sent from a second connection while the tester's chat panel is closed; the tester's city
        // shows it in the toast line with a colour prefix.
        ChatAsOtherPlayer("bob", "大家好", 4, "地区");
        Assert.Contains("LabelToast: [ffffff][地区] bob:大家好", s.Until("bob:大家好"));
    }

    [Fact]
    public void ChatRefusesAnEmptyMessageAndChannelsThePlayerMayNotUse()
    {
        Session s = InCity();
        s.Do("click btnChat");
        s.Until("LabelPopMenu: 地区");
        // An empty message is answered by a local system line only.
        s.Do("send clickBtnSend");
        Assert.Contains("[系统] 发送内容不能为空!", s.Show());
        s.Do("send clickChanelMenu", "send Button5OnClick");
        // The legion and country channels are refused with a toast, and the channel label stays on
        // the area channel.
        Assert.Contains("LabelToast: 加入军团才能在军团频道发言", s.Show());
        s.Do("send clickChanelMenu", "send Button3OnClick");
        Assert.Contains("LabelToast: 威望排名前100或者威望达到50000才能在国家频道发言", s.Show());
        Assert.Contains("LabelPopMenu: 地区", s.Show());
        // No chat frame with empty text from the tester may appear in the shared log at all.
        Assert.DoesNotContain(server.ReceivedSnapshot(), f => f.StartsWith("10103|tester||"));
        s.Do("click close", "wait 0.5");
    }

    [Fact]
    public void RankingsListLevelPrestigeAndLegionsPageByPage()
    {
        Session s = InCity();
        s.Do("click btnRanklist", "wait 0.5");
        string screen = s.Until("Label_2: admiral");
        // The level list opens on page 0; the request's third field is the page index.
        Assert.Contains("46305|0|0|10|0", server.ReceivedSnapshot());
        Assert.Contains("Label_5: 60", screen);
        Assert.Equal(1, Count(screen, "Label_2: admiral"));

        s.Do("send ChaKanOnClick");
        // The next page is appended below the first, so "admiral" now appears on two lines.
        Assert.Equal(2, Count(s.Until(NextPage), "Label_2: admiral"));
        Assert.Contains("46305|0|1|10|0", server.ReceivedSnapshot());

        s.Do("send WeiWangOnClicked", "wait 0.3");
        screen = s.Show();
        Assert.Contains("46304|0|0|10|0", server.ReceivedSnapshot());
        Assert.Equal(1, Count(screen, "Label_2: admiral"));
        Assert.Contains("Label_6: 52000", screen);
        int firstPages = server.ReceivedSnapshot().Count(f => f == "46304|0|0|10|0");
        // After paging forward, QuanBuOnClick asks for page 0 again, so that exact request's count
        // rises by one.
        s.Do("send ChaKanOnClick", "wait 0.3", "send QuanBuOnClick", "wait 0.3");
        Assert.Equal(firstPages + 1, server.ReceivedSnapshot().Count(f => f == "46304|0|0|10|0"));

        s.Do("send JunTuanOnClicked", "wait 0.3");
        screen = s.Show();
        Assert.Contains("46302|0|0|10|0", server.ReceivedSnapshot());
        Assert.Contains("Label_2: 沙漠之狐", screen);
        // Opening a legion row shows its member count.
        s.Do("click button");
        Assert.Contains("VLabel_ChengYuan: 12/30", s.Show());
    }

    [Fact]
    public void ARowOfTheLevelListVisitsWritesToAndChatsWithThatPlayer()
    {
        Session s = InCity();
        s.Do("click btnRanklist", "wait 0.5");
        s.Until("Label_2: admiral");
        // A row's button opens an action menu. clickMail opens the write tab with that player as
        // the recipient, and clickChat opens chat on the private channel with that player.
        s.Do("click dengjiitem1/button", "send clickMail");
        Assert.Contains("Label_ShouXinRen: admiral", s.Until("Label_ShouXinRen: admiral"));

        s = InCity();
        s.Do("click btnRanklist", "wait 0.5");
        s.Until("Label_2: admiral");
        s.Do("click dengjiitem1/button", "send clickChat");
        Assert.Contains("LabelPopMenu: admiral", s.Until("LabelPopMenu: admiral"));
        s.Do("type objInputChat hi", "send clickBtnSend");
        s.Until("说:hi");
        Assert.Contains("10103|tester|hi|1|admiral", server.ReceivedSnapshot());
        s.Do("click close", "wait 0.5");

        s.Do("click btnRanklist", "wait 0.5");
        s.Until("Label_2: admiral");
        // Visiting the player sends 31102|7|2 and loads that player's city view.
        s.Do("click dengjiitem1/button", "send clickEnter");
        Assert.Contains("city6: admiral[罗马]", s.Until("city6:"));
        Assert.Contains("31102|7|2", server.ReceivedSnapshot());
    }

    [Fact]
    public void ReopenedRankingsStartTheLevelListAtItsFirstPageAgain()
    {
        Session s = InCity();
        s.Do("click btnRanklist", "wait 0.5");
        s.Until("Label_2: admiral");
        s.Do("send ChaKanOnClick");
        s.Until(NextPage);
        s = InCity();
        s.Do("click btnRanklist", "wait 0.5");
        s.Until("Label_2: admiral");
        // The first Session's paging already sent the page-1 request, so only the count's increase
        // shows the new session's paging.
        int pageOne = server.ReceivedSnapshot().Count(f => f == "46305|0|1|10|0");
        s.Do("send ChaKanOnClick");
        s.Until(NextPage);
        Assert.Equal(pageOne + 1, server.ReceivedSnapshot().Count(f => f == "46305|0|1|10|0"));
        // If the page index carried over from the earlier panel, the next page would be 2, and
        // that request must never reach the server.
        Assert.DoesNotContain("46305|0|2|10|0", server.ReceivedSnapshot());
    }

    [Fact]
    public void AfterALegionMailAReplyInTheSamePanelGoesToThePlayer()
    {
        // Unlike the earlier test, no new Session comes between the legion mail and the reply, so
        // the reply must still go to the player in the same panel.
        Session s = InCity();
        LegionCtrl1.mailToName = "军团邮件";
        ClickMainBtn.mMainCityControl.setMail(1, 4);
        s.Until("Label_ShouXinRen: 军团邮件");
        s.Do("type Input_ZhuTi notice", "type Input_NeiRong 集合", "send FaSongOnClick");
        s.Until("发送成功");
        s.Do("send WanJiaOnClicked", "wait 0.5");
        s.Until("Label_BiaoTi: 结盟");
        s.Do("click button", "send CaltenoFuOnClick");
        s.Do("type Input_ShouXinRen bob", "type Input_ZhuTi re", "type Input_NeiRong 好", "send FaSongOnClick", "wait 0.5");
        Assert.Contains("45103|re|好|bob", server.ReceivedSnapshot());
    }
}
