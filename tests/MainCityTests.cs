/*
 * Drives the city screen through `Session`, which runs engine frames between scripted taps and
 * reads the screen text back through `Show` and `Until`. The shared `StubServer` answers every
 * request and records each frame the client sends, so tests check both what is shown and what was
 * sent. Some tests write player or city fields straight into the static models (`PlayerGameData`,
 * `PlayerCitys`) to reach a gate or a cooldown without playing up to it. All tests share one
 * collection fixture and do not run in parallel, so that static state passes from one test to the
 * next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MainCityTests
{
    /// <summary>
    /// The fixture's stub server. Tests that care only about their own frames compare against a
    /// count taken first and skip that many.
    /// </summary>
    private readonly StubServer server;

    public MainCityTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    // A tap on the button of one row of the cooldown list (rows are named cditem<type or cid>).
    private static void ClickCDRow(string row)
    {
        // `Last` picks the most recent active row with that name, and the button is taken as the
        // row's last child. If no active row matches, `Last` throws.
        GameObject item = EngineHost.LiveObjects().Last(go => go.name == row && go.activeInHierarchy);
        EngineHost.SendTo(item.transform.GetChild(item.transform.childCount - 1).gameObject, "OnClick");
    }

    private int Count(string frame)
    {
        // Counts exact matches over everything the server has received, not only this test's
        // frames.
        return server.ReceivedSnapshot().Count(f => f == frame);
    }

    [Fact]
    public void TappingABuildingOpensItsMenuAndItsButtonsOpenTheirPanels()
    {
        Session s = new Session();
        Assert.Contains("b3: 校场 Lv:10", s.EnterCityAsTester());
        s.Do("click b3");
        string screen = s.Until("LabelTitle: 校场");
        Assert.Contains("LabelInfo: 训练武将,更换装备,布置阵法", screen);
        Assert.Contains("Label1: 训练", screen);
        Assert.Contains("Label33: 布阵", screen);

        // The button reports itself by writing the static `General20.itemid`, and it also closes
        // the menu, so the menu's info text must be gone.
        s.Do("click Button22");
        Assert.Equal(3, General20.itemid);
        Assert.DoesNotContain("LabelInfo: 训练武将", s.Show());
        s.Do("click b4");
        s.Until("LabelTitle: 市集");
        s.Do("click Button11");
        Assert.Equal(1, Good.itemid);
    }

    [Fact]
    public void TheMenuButtonsKeepTheirPlayerLevelGates()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // Level 10 is below both gates tried here (11 and 15). Resetting `itemid` to -1 lets the
        // assertion at 63 prove that the gated button wrote nothing.
        PlayerGameData.getInstance().m.player.playerlevel = 10;
        General20.itemid = -1;
        s.Do("click b3");
        s.Until("LabelTitle: 校场");
        s.Do("click Button44");
        Assert.Contains("LabelContent: 等级达到11级自动开启", s.Show());
        // The level tip must be dismissed before another building can be tapped.
        s.Do("send btnClickSingleOK", "click b10");
        s.Until("LabelTitle: 兵营");
        s.Do("click Button11");
        Assert.Contains("LabelContent: 等级达到15级自动开启", s.Show());
        Assert.Equal(-1, General20.itemid);

        s.Do("send btnClickSingleOK");
        // At exactly 15 the barracks gate opens, and the same button now writes 2.
        PlayerGameData.getInstance().m.player.playerlevel = 15;
        s.Do("click b10");
        s.Until("LabelTitle: 兵营");
        s.Do("click Button11");
        Assert.Equal(2, General20.itemid);
    }

    [Fact]
    public void EachPanelOfTheCityClosesFromItsButton()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // Each pair is a button and a label that only its panel shows. The loop steps by two
        // through the pairs.
        string[] panels = { "btnTask", "Label_VMingCheng", "btnMail", "Label_BiaoTi", "btnRanklist", "Label_2: admiral",
            "btnGeneral", "Label_geshu", "btnGood", "Label_PositionCount", "btnleftBox", "Label_XiangZi", "btnLeftCD", "Label_Nme",
            "btnLegion", "Label_ChengYuan" };
        for (int i = 0; i < panels.Length; i += 2)
        {
            s.Do("click " + panels[i]);
            s.Until(panels[i + 1]);
            // The half-second wait lets the close finish before the label is checked for absence.
            s.Do("click close", "wait 0.5");
            Assert.DoesNotContain(panels[i + 1], s.Show());
        }

        // The legion's panel once the player has one.
        s.Do("click btnLegion", "wait 0.3", "send ChuangJianOnClicked", "type Input_MingCheng 铁血营", "type Input_JunCalteno 铁",
            "type Input_QianMing 同生共死", "send clickBtnCreateLegion");
        // The new legion's name appears in the legion panel's first row label with a white colour
        // tag.
        s.Until("1VLabel_MingCheng: [ffffff]铁血营");
        s.Do("click close", "wait 0.5");
        Assert.DoesNotContain("1VLabel_MingCheng", s.Show());
    }

    [Fact]
    public void UpgradingFromTheBuildingMenuShowsTheNewLevelAndTheCopperLeft()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click b1");
        s.Until("LabelTitle: 主城");
        s.Do("click btnUpdate");
        // `Until` returns the first screen that shows the new level, so the copper and level
        // labels are read from that same screen.
        string screen = s.Until("b1: 主城 Lv:21");
        Assert.Contains("b1: 主城 Lv:21", screen);
        Assert.Contains("LabelCopper: 15000", screen);
        Assert.Contains("LabelLevel: 21", screen);
        string[] received = server.ReceivedSnapshot();
        // The frame sent straight after the last `12100|1` must be `12200|`, so the buildings are
        // asked for again immediately after the upgrade command.
        Assert.Equal("12200|", received[System.Array.LastIndexOf(received, "12100|1") + 1]);
    }

    [Fact]
    public void AnUpgradeReplyWithNoPayloadStillAsksForTheBuildings()
    {
        // The stub answers `12100_1.json` with only `{"r":0}`, a reply with no `m` payload.
        // `before` limits both the wait and the assertion to frames sent after the tap.
        Session.WithReplies(server, () =>
        {
            Session s = new Session();
            s.EnterCityAsTester();
            s.Do("click b1");
            s.Until("LabelTitle: 主城");
            int before = server.ReceivedSnapshot().Length;
            s.Do("click btnUpdate");
            // Waits at most 100 steps of 0.1 s. If the frame never arrives, the assertion below
            // fails.
            s.UntilReceived(server, before, "12200|");
            Assert.Contains("12200|", server.ReceivedSnapshot().Skip(before));
        },
        "12100_1.json", "{\"r\":0}");
    }

    [Fact]
    public void TheTalentPanelUpgradesAndShowsTheServersRefusal()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnTianFu");
        s.Until("Label_DengJi: 主城");
        s.Do("click tianfu2");
        Assert.Contains("Label_DengJi: 招贤馆 Lv:1", s.Show());
        // The stub's reply takes this talent from Lv:1 to Lv:11 and leaves 18000 copper.
        s.Do("send btnUpdate");
        string screen = s.Until("Label_DengJi: 招贤馆 Lv:11");
        Assert.Contains("Label_DengJi: 招贤馆 Lv:11", screen);
        Assert.Contains("LabelCopper: 18000", s.Until("LabelCopper: 18000"));
        // After returning to the city and one more second of frames, no `CtrlSimpleAnim` object
        // may still be alive.
        s.Until("scene: s_maincity");
        EngineHost.RunFor(1f);
        Assert.DoesNotContain(EngineHost.LiveObjects(), go => go.GetComponent<CtrlSimpleAnim>() != null);

        s.Do("click tianfu3", "send btnUpdate");
        // This refusal comes from the server, not from a check on the client.
        Assert.Contains("LabelContent: 建筑队列已满,请稍后再升级", s.Until("建筑队列已满"));
    }

    [Fact]
    public void TheTalentPanelsChecksRefuseWithTheirTip()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnTianFu");
        // The tip shown when the panel first opens.
        Assert.Contains("Label_Tips: [ffffff]小提示:[-]等级不能大于所在地区最高等级", s.Until("Label_Tips: [ffffff]小提示:[-]等级不能大于所在地区最高等级"));

        // Each change of state below isolates one local check. Copper 100 trips the cost check,
        // and 20000 passes it.
        PlayerGameData.getInstance().m.player.copper = 100;
        s.Do("click tianfu2");
        Assert.Contains("Label_Tips: [ffffff]小提示:[-]银币不够", s.Show());
        PlayerGameData.getInstance().m.player.copper = 20000;
        s.Do("click tianfu10");
        // With every check passing, the tip label is empty, which shows as two spaces after the
        // colon.
        Assert.Contains("Label_Tips:  ", s.Show());
        PlayerGameData.getInstance().m.player.playerlevel = 10;
        s.Do("click tianfu10");
        Assert.Contains("Label_Tips: [ffffff]小提示:[-]等级不能高于天赋-王的宝座等级", s.Show());

        // Level 20 clears the level rule, so only the unusable build cooldown flag of the first
        // queue is left to refuse.
        PlayerGameData.getInstance().m.player.playerlevel = 20;
        PlayerCitys.getInstance().m.constructordto[0].buildcdusable = 0;
        s.Do("click tianfu10");
        Assert.Contains("Label_Tips: [ffffff]小提示:[-]升级CD不可用", s.Show());
    }

    [Fact]
    public void TheCooldownListBuysABuildQueueAfterAskingThePrice()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnLeftCD");
        string screen = s.Until("Label_Nme: 增加建筑队列");
        Assert.Contains("Label_Nme: 征收冷却\nLabel_time: 可征收", screen);
        Assert.Contains("Label_Nme: 建筑队列\nLabel_time: 空闲", screen);
        Assert.Contains("Label_Nme: 增加建筑队列", screen);

        // With no running cooldown, clearing is refused locally with a zero-time message.
        s.Do("click btnClear");
        Assert.Contains("LabelContent:  冷却时间已经为0", s.Until("冷却时间已经为0"));
        s.Do("send btnClickSingleOK", "send OnClick");
        Assert.Contains("LabelContent:  您确定花费[7070ff]50钻石[-]增加一个建筑队列么?", s.Until("增加一个建筑队列么"));
        s.Do("send btnClickConfirm");
        string queues = s.Until("Label_Nme: 建筑队列\nLabel_time: 空闲\nLabel_Nme: 建筑队列");
        Assert.Equal(2, queues.Split('\n').Count(l => l == "Label_Nme: 建筑队列"));
        // Over the whole snapshot, each of the two frames was sent exactly once: the price request
        // and the purchase.
        Assert.Equal(1, Count("11303|"));
        Assert.Equal(1, Count("11304|"));
    }

    [Fact]
    public void ARunningCooldownAsksItsPriceIsClearedForDiamondsAndTheServersRefusalsShowTheirMessages()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // As an 11102 with a running research and token cooldown and a 12200 with a running build would have left them.
        PlayerGameData.getInstance().m.player.techcd = 65000;
        PlayerGameData.getInstance().m.player.tokencd = 30000;
        PlayerCitys.getInstance().m.constructordto[0].ctime = "40000";
        s.Do("click btnLeftCD");
        Assert.Contains("Label_time: [927206]00:01:05", s.Until("Label_time: [927206]00:01:0"));

        ClickCDRow("cditem1001");
        Assert.Contains("LabelContent:  您确定花费[7070ff]15钻石[-]将等待时间清零么?", s.Until("15钻石"));
        s.Do("send btnClickConfirm");
        // The price is asked with `11300|3|0` and the clear with `11301|3|0`, and the server
        // refuses the clear for lack of diamonds.
        Assert.Contains("LabelContent:  钻石不足,无法清除冷却", s.Until("钻石不足"));
        string[] received = server.ReceivedSnapshot();
        Assert.Contains("11300|3|0", received);
        Assert.Contains("11301|3|0", received);

        ClickCDRow("cditem1008");
        Assert.Contains("LabelContent:  军令冷却不能用钻石清除", s.Until("军令冷却不能用钻石清除"));
        // The token cooldown is refused on the client, so no clear frame for it is sent.
        Assert.DoesNotContain("11301|4|0", server.ReceivedSnapshot());

        s.Do("send btnClickSingleOK");
        ClickCDRow("cditem1");
        s.Until("您确定花费[7070ff]20钻石[-]将等待时间清零么?");
        s.Do("send btnClickConfirm");
        // Clearing the build queue's cooldown for 20 diamonds leaves the gold label at 80 and
        // sends `11301|1|1`.
        Assert.Contains("LabelGold: 80", s.Until("LabelGold: 80"));
        Assert.Contains("11301|1|1", server.ReceivedSnapshot());
    }

    [Fact]
    public void TheDailyRewardIsTakenOnceAndASecondClaimShowsTheServersRefusal()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("send doDailyReward");
        string screen = s.Until("LabelBtnOK: 确定");
        Assert.Contains("Label1: 您已连续登陆2天,获得[ff0000]等级X 100军功,10军令[-]的奖励", screen);
        Assert.Contains("LabelBtnOK: 确定", screen);
        s.Do("send btnClickOK");
        screen = s.Until("领取成功");
        Assert.Contains("LabelContent: 领取成功,获得100军功,10军令", screen);
        Assert.DoesNotContain("LabelBtnOK", screen);

        // A fresh session claims again, and the stub refuses a second claim.
        s = new Session();
        s.EnterCityAsTester();
        s.Do("send doDailyReward");
        s.Until("LabelBtnOK: 确定");
        s.Do("send btnClickOK");
        Assert.Contains("LabelContent: 今日奖励已领取", s.Until("今日奖励已领取"));
    }

    [Fact]
    public void ANewCharacterIsLedThroughTheGuideWhichSends10201AndTheTesterKeepsAFinishedOne()
    {
        int before = server.ReceivedSnapshot().Length;
        Session s = new Session();
        s.QuickStartToCharacterCreation();
        s.Do("send Button2OnClick", "type InputName 学徒", "send clickBtnConfirm");

        // The guide battle on the map of power 1: two texts, the pointed area, the attack.
        Assert.Contains("scene: s_zhenzhan_detail_11", s.Until("LabelContent: 主公,这里是征战地图,可以在这里讨伐各地的敌军。"));
        // A tap answers a text while it still types: the text-only ones close, the pointed ones take it on their area.
        s.Do("send clickBtnClose");
        s.Until("LabelContent: 每次");
        s.Do("send clickBtnClose");
        s.Until("LabelContent: 点击");
        s.Do("send clickBtnArea");
        Assert.Contains("LabelContent: 选择1区1级的敌军,点击攻击开始征战。", s.Until("选择1区1级的敌军,点击攻击开始征战。"));
        s.Do("send clickBtnArea");
        s.Until("scene: s_zzpk");
        s.Do("send onBtnSpeed");
        Assert.Contains("DlgLabelBonus: 战利品:钻石:5           军功50", s.Until("DlgLabelBonus: 战利品"));
        s.Do("send onBtnReturn");
        Assert.Contains("scene: s_zhenzhan_detail_11", s.Until("LabelContent: 战斗"));
        // Each tap on close brings up the next text, which is found by its opening characters.
        foreach (string next in new[] { "主公", "不必", "敌军" })
        {
            s.Do("send clickBtnClose");
            s.Until("LabelContent: " + next);
        }
        s.Do("send clickBtnClose");
        Assert.Contains("LabelContent: 战斗结束,点击这里回到主城。", s.Until("LabelContent: 战斗结束,点击这里回到主城。"));
        s.Do("send clickBtnArea");
        string screen = s.Until("LabelContent: 主公,接下来带您熟悉主线任务。");
        Assert.Contains("LabelContent: 主公,接下来带您熟悉主线任务。", screen);
        Assert.Contains("scene: s_maincity", screen);
        Assert.Contains("LabelName: 学徒", screen);
        // Back in the city, the guide step has moved to 1.
        Assert.Equal(1, PlayerGameData.getInstance().getGuideStep());

        s.Do("send clickBtnClose", "send clickBtnClose", "send clickBtnArea", "send clickBtnArea", "send clickBtnArea", "send clickBtnArea");
        Assert.Contains("LabelContent: 任务要求升级主城,点击主城。", s.Until("任务要求升级主城,点击主城。"));
        Assert.Contains("44101|1", server.ReceivedSnapshot());
        s.Do("send clickBtnArea", "send clickBtnArea");
        Assert.Contains("LabelLevel: 21", s.Until("LabelLevel: 21"));
        Assert.Contains("12100|6", server.ReceivedSnapshot());
        s.Do("send clickBtnClose", "send clickBtnClose", "send clickBtnClose");
        Assert.DoesNotContain("Label_DengJi", s.Show());
        s.Do("send clickBtnArea", "send clickBtnArea", "send clickBtnArea");
        Assert.Contains("LabelContent: 恭喜主公完成新手引导,开始征战天下吧!", s.Until("恭喜主公完成新手引导,开始征战天下吧!"));
        Assert.Contains("44103|1", server.ReceivedSnapshot());
        s.Do("send clickBtnClose", "wait 0.5");
        // `Where` keeps only these frames, and `Distinct` keeps the first occurrence of each.
        // Comparing arrays therefore checks the order in which each frame was first sent.
        string[] heads = { "33100|1", "33101|1101|0", "10201|1", "44101|1", "12100|1", "12100|6", "44103|1", "10201|10" };
        Assert.Equal(heads, server.ReceivedSnapshot().Skip(before).Where(f => heads.Contains(f)).Distinct().ToArray());
        Assert.DoesNotContain("LabelContent: 恭喜", s.Show());

        s.Do("click btnMaincity");
        s.Until("scene: s_loading");
        s.Until("scene: s_maincity");
        // Reloading the city through the loading scene leaves the guide at step 10.
        Assert.Equal(10, PlayerGameData.getInstance().getGuideStep());

        // The tester account is already past the guide, so two seconds in the city show no guide
        // text.
        Session tester = new Session();
        tester.EnterCityAsTester();
        tester.Do("wait 2");
        Assert.DoesNotContain("LabelContent", tester.Show());
    }

    [Fact]
    public void ASecondTapWhileAButtonIsPressedIsIgnored()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        Vector3 scale = GameObject.Find("btnMail").transform.localScale;
        int lists = server.ReceivedSnapshot().Length;
        s.Do("click btnMail", "click btnMail", "wait 1");
        // The press animation must return the button to its starting scale. Only one `45100|`
        // frame may be sent, because the second tap while pressed is ignored.
        Assert.Equal(scale, GameObject.Find("btnMail").transform.localScale);
        Assert.Single(server.ReceivedSnapshot().Skip(lists), f => f.StartsWith("45100|"));
    }
}
