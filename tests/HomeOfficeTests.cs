/*
 * Exercises the home office panel's tabs (my information, tax collection, vassals, caravans,
 * office and food market) from the city through a Session, asserting on screen text, on counts of
 * frames the server received and on fields of the PlayerGameData singleton. Session.WithReplies
 * runs a body with the given reply file names, each followed by its JSON, in use, and the error
 * and edge-case tests rely on it. As with the goods tests, the server is shared by the "game"
 * collection, so frames are counted before and after an action.
 */
using System;
using System.Linq;
using Xunit;

[Collection("game")]
public class HomeOfficeTests
{
    private readonly StubServer server;

    public HomeOfficeTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    // In the city, opens the home office on its first tab, my information.
    private static Session OpenOffice()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnHomeOffice");
        // The office label comes from the first tab's reply, so waiting for it means the panel is
        // loaded before callers act.
        s.Until("Label_6: 都尉");
        return s;
    }

    private int Sent(string frame)
    {
        return server.ReceivedSnapshot().Count(f => f == frame);
    }

    [Fact]
    public void MyInformationShowsRankLegionAndOfficeAndChangesTheSignature()
    {
        Session s = OpenOffice();
        string screen = s.Show();
        Assert.Contains("Label4: 58", screen);
        Assert.Contains("Label_7: 虎豹骑", screen);
        Assert.Contains("Label_10: 团长", screen);
        // Compared with the singleton's nation rather than a literal, so the check follows
        // whatever nation the test login holds.
        Assert.Contains("Label_3: " + PlayerGameData.getInstance().getNation(), screen);

        int sent = Sent("31113|天下太平");
        // Types the signature into the input, then sends the click with the sign button's label as
        // its argument.
        s.Do("type Input_QM 天下太平", "send SignatureOnClick LabelBtnSign");
        Assert.Contains("LabelContent: 签名修改成功!", s.Until("签名修改成功"));
        Assert.Equal(sent + 1, Sent("31113|天下太平"));
    }

    [Fact]
    public void ATruceShowsItsPriceAndConfirmingItGivesTheTruceAndTheDiamondsLeft()
    {
        Session s = OpenOffice();
        int sent = Sent("31111|");
        s.Do("send AvoidWarOnClick LabelBtnWar");
        Assert.Contains("LabelContent: 花费20钻石获得8小时免战,确定吗?", s.Until("免战,确定"));

        s.Do("send btnClickConfirm");
        Assert.Contains("LabelContent: 已成功增加8小时免战时间", s.Until("免战时间"));
        Assert.Contains("LabelGold: 80", s.Until("LabelGold: 80"));
        // Eight hours kept in milliseconds: 8 × 3600 × 1000 = 28800000.
        Assert.Equal(28800000, PlayerGameData.getInstance().m.player.protectcd);
        Assert.Equal(sent + 1, Sent("31111|"));
    }

    [Fact]
    public void CollectingTaxesShowsWhatCameInAndTheCooldownIsClearedForItsPrice()
    {
        Session s = OpenOffice();
        s.Do("send ZhenShouOnClicked");
        // The tab shows 5 of 8 collections left before any is made.
        string screen = s.Until("Label9: 5/8");
        Assert.Contains("Label2: 90", screen);
        Assert.Contains("Label10: 10", screen);

        s.Do("send btnZhenShou");
        // A collection adds 1500 to the starting 20000 copper, giving 21500, and uses one of the
        // collections, 5/8 to 4/8.
        screen = s.Until("LabelCopper: 21500");
        Assert.Contains("LabelToast: 获得 银币:1500", screen);
        Assert.Contains("Label9: 4/8", screen);
        Assert.Contains("征收冷时间:", screen);

        int cleared = Sent("11301|2|0");
        s.Do("send btnZScd");
        Assert.Contains("LabelContent: 您确定花费[7070ff]20钻石[-]将等待时间清零么?", s.Until("将等待时间清零"));
        s.Do("send btnClickConfirm");
        // Gold drops from 100 to 80 for the 20 diamonds, and the cooldown text disappears once the
        // clear succeeds.
        screen = s.Until("LabelGold: 80");
        Assert.DoesNotContain("征收冷时间:", screen);
        Assert.Equal(cleared + 1, Sent("11301|2|0"));

        int forced = Sent("12401|1");
        s.Do("send btnQianZhen");
        screen = s.Until("LabelCopper: 23000");
        Assert.Contains("LabelToast: 获得 银币:3000", screen);
        Assert.Contains("Label10: 15", screen);
        Assert.Equal(forced + 1, Sent("12401|1"));
    }

    [Fact]
    public void TheVassalsTabShowsRoomForMore()
    {
        Session s = OpenOffice();
        s.Do("send ShuChengOnClicked");
        string screen = s.Until("LabelNumber: 威望到达38000可拥有3个属臣");
        // The vassal list is empty and the first tab's office label is gone, showing the tab
        // replaced the panel's content.
        Assert.Contains("LabelNone: \n", screen);
        Assert.DoesNotContain("Label_6: 都尉", screen);
    }

    [Fact]
    public void TheCaravansTabShowsTheCaravansPassedAndLeft()
    {
        Session s = OpenOffice();
        s.Do("send ShangDuiOnClicked");
        Assert.Contains("Label_Var2: 剩余商队数量:1/3", s.Until("Label_Var1: 通商队数:2/5"));
    }

    [Fact]
    public void TheOfficeShowsTheNextOneAndPaysTheSalaryAndTakesMerit()
    {
        Session s = OpenOffice();
        s.Do("send ShengGuangOnClicked");
        string screen = s.Until("Label4: 校尉");
        Assert.Contains("Label1: 都尉", screen);
        Assert.Contains("Label3: 100威望排名:58", screen);
        Assert.Contains("Label_jx: 捐献100军功,提升20威望", screen);
        Assert.Contains("Label_lq: 当前可以领取俸禄", screen);

        s.Do("send btnJuanXian");
        Assert.Contains("LabelContent: 获得[ffffff]300银币", s.Until("银币"));
        Assert.Contains("LabelCopper: 20300", s.Until("LabelCopper: 20300"));
        // The salary asks for the office again; its reply is awaited before the next button.
        s.Do("send btnClickSingleOK", "wait 0.5", "send btnShengGuan");
        Assert.Contains("LabelContent: 获得[ffffff]20威望", s.Until("获得[ffffff]20威望"));
        // Merit is read from the singleton after the office button's reply is applied.
        Assert.Equal(400, PlayerGameData.getInstance().m.player.jyungong);
    }

    [Fact]
    public void TheFoodMarketShowsThePriceAndTradesTheAmountItsButtonsAndSliderSet()
    {
        Session s = OpenOffice();
        s.Do("send FoodOnClicked");
        string screen = s.Until("Label_Var2: 今日");
        // The price line and the cost line agree: 100 food at 1.5 costs 150 silver.
        Assert.Contains("Label_Var1: 当前粮食价格:[00ff00]1.5[-] [7070ff]上涨[-] (每半小时变化一次)", screen);
        Assert.Contains("Label_Var2: 今日交易数量:[00ff00]1000 / 5000[-]", screen);
        Assert.Contains("Label_SM1: 花费[00ff00]150[-]银币 购买[00ff00]100[-]粮草", screen);
        Assert.DoesNotContain("Label_6: 都尉", screen);

        // The black market sends what its label offers: half of the granary's 5000 room on its slider, then the most
        // of the 4900 left. After each deal the panel asks for the market again, and that reply redraws the label.
        s.Do("slide Slider3 0.5");
        // Half the slider gives 2500 of the granary's 5000 room, and at three silver each the
        // label asks 7500; the later 4900 costs 14700 the same way.
        Assert.Contains("Label_SM3: 花费[00ff00]7500[-]银币 购买[00ff00]2500[-]粮草", s.Show());
        s.Do("click Button3");
        screen = s.Until("Label_SM3: 卖掉");
        Assert.Contains("LabelContent: 购买成功", screen);
        Assert.Contains("LabelFood: 5100/10k", screen);
        Assert.Contains("LabelCopper: 19850", screen);
        s.Do("send btnClickSingleOK", "click Button_Max3");
        Assert.Contains("Label_SM3: 花费[00ff00]14700[-]银币 购买[00ff00]4900[-]粮草", s.Show());
        s.Do("click Button3");
        s.Until("Label_SM3: 卖掉");
        // The market: the most of today's 4000 left, half of it on the sell slider, the least.
        s.Do("send btnClickSingleOK", "click Button_Max1", "click Button1");
        s.Until("购买成功");
        s.Do("send btnClickSingleOK", "slide Slider2 0.5", "click Button2");
        s.Until("出售成功");
        s.Do("send btnClickSingleOK", "click Button_Min3", "click Button3");
        s.Until("购买成功");
        // Frames from Button3 start with 13101|2, Button1 with 13101|0 and Button2 with 13101|1;
        // the 4000 is the 5000 daily limit minus the 1000 already traded, and the last deal is the
        // minimum of 100.
        Assert.Equal(new[] { "13101|2|2500", "13101|2|4900", "13101|0|4000", "13101|1|2000", "13101|2|100" },
            server.ReceivedSnapshot().Where(f => f.StartsWith("13101|")).TakeLast(5));
    }

    [Fact]
    public void TheSignatureIsCheckedBeforeSendingAndARefusalShowsTheServersMessage()
    {
        Session s = OpenOffice();
        // An empty signature is refused by the client at once, with no server wait.
        s.Do("type Input_QM ", "send SignatureOnClick LabelBtnSign");
        Assert.Contains("LabelContent: 输入的签名\t字符数不能为0!", s.Show());
        s.Do("send btnClickSingleOK", "type Input_QM 天下太平", "send SignatureOnClick LabelBtnSign");
        s.Until("签名修改成功");
        // Sending the same signature again is refused in the client as unchanged.
        s.Do("send btnClickSingleOK", "type Input_QM 天下太平", "send SignatureOnClick LabelBtnSign");
        Assert.Contains("LabelContent: 签名没有更改!", s.Show());

        s.Do("send btnClickSingleOK", "type Input_QM admin", "send SignatureOnClick LabelBtnSign");
        Assert.Contains("LabelContent: 签名含有不允许的文字", s.Until("签名含有"));
        // The refused signature leaves the one accepted earlier in the player data.
        Assert.Equal("天下太平", PlayerGameData.getInstance().m.player.sign);
    }

    [Fact]
    public void ServerErrorsOnTheTabsAndTheirActionsShowTheServersMessage()
    {
        // Each pair after the body gives a reply file and the JSON it holds; every action inside
        // shows that reply's message.
        Session.WithReplies(server, () =>
        {
            Session s = new Session();
            s.EnterCityAsTester();
            s.Do("click btnHomeOffice");
            Assert.Contains("LabelContent: 信息暂不可用", s.Until("信息暂不可用"));

            s.Do("send btnClickSingleOK", "send ZhenShouOnClicked");
            s.Until("Label9: 5/8");
            s.Do("send btnZhenShou");
            Assert.Contains("LabelContent: 民心不稳,暂不能征收", s.Until("民心不稳"));

            s.Do("send btnClickSingleOK", "send ShengGuangOnClicked");
            s.Until("Label4: 校尉");
            s.Do("send btnJuanXian");
            Assert.Contains("LabelContent: 今日俸禄已领取", s.Until("俸禄已领取"));

            s.Do("send btnClickSingleOK", "send FoodOnClicked");
            s.Until("Label_Var1: 当前");
            s.Do("click Button1");
            Assert.Contains("LabelContent: 银币不足", s.Until("银币不足"));
        },
        "14105.json", "{\"r\":1,\"m\":{\"message\":\"信息暂不可用\"}}",
        "12401_0.json", "{\"r\":1,\"m\":{\"message\":\"民心不稳,暂不能征收\"}}",
        "12302.json", "{\"r\":1,\"m\":{\"message\":\"今日俸禄已领取\"}}",
        "13101.json", "{\"r\":1,\"m\":{\"message\":\"银币不足\"}}");
    }

    [Fact]
    public void AnErrorOnTheTaxTabShowsTheMessageAndClosesTheProgressBar()
    {
        Session.WithReplies(server, () =>
        {
            Session s = OpenOffice();
            s.Do("send ZhenShouOnClicked");
            Assert.Contains("LabelContent: 征收信息暂不可用", s.Until("征收信息暂不可用"));
            // An error on the tax tab must also hide the main city's rotating progress bar.
            Assert.False(ClickMainBtn.mMainCityControl.objRotateProgressbar.activeSelf);
        },
        "12400.json", "{\"r\":1,\"m\":{\"message\":\"征收信息暂不可用\"}}");
    }

    [Fact]
    public void NoCollectionsLeftNoRankAndTheTradeLimitReachedAreShownByTheClient()
    {
        Session.WithReplies(server, () =>
        {
            Session s = OpenOffice();
            // A rank of 10000 in the reply is shown as no rank.
            Assert.Contains("Label4: 无排名", s.Show());

            s.Do("send ZhenShouOnClicked");
            s.Until("Label9: 0/8");
            int sent = Sent("12401|0");
            s.Do("send btnZhenShou");
            Assert.Contains("LabelContent: 今日征收次数已用尽", s.Show());
            // With no collections left the client refuses without sending a collection frame.
            Assert.Equal(sent, Sent("12401|0"));

            s.Do("send btnClickSingleOK", "send FoodOnClicked");
            // The traded amount equals the 5000 limit, so the cost line shows the minimum trade
            // message instead of a price.
            Assert.Contains("Label_SM1: 每次交易的粮草数必须在100以上", s.Until("Label_Var1: 当前"));
        },
        "14105.json", "{\"m\":{\"paiming\":10000,\"guanzhi\":\"都尉\"}}",
        "12400.json", "{\"m\":{\"imposedto\":{\"imposenum\":0,\"imposemaxnum\":8,\"imposecdusable\":1}}}",
        "13100.json", "{\"m\":{\"isUp\":false,\"price\":1.5,\"maxtrade\":5000,\"crutrade\":5000}}");
    }

    [Fact]
    public void TheFoodMarketTappedBeforeTheFirstTabsReplyStillShowsItsPrice()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // The food tab is tapped 0.2 seconds after opening, without waiting for the first tab's
        // reply; its price must still appear.
        s.Do("click btnHomeOffice", "wait 0.2", "send FoodOnClicked");
        Assert.Contains("Label_Var1: 当前粮食价格:[00ff00]1.5[-]", s.Until("Label_Var2: 今日"));
    }
}
