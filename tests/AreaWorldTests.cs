/*
 * Drives the game client through the area map (s_area) and the world map (s_world) against the
 * stub server, checking both the screen text and the frames the server recorded. Each test builds
 * a new Session, enters the city as the tester, opens a map through Open, then clicks, sends and
 * types, and reads the screen back through Show or Until. Frames are compared as the
 * "head|body..." strings StubServer stores, copied through ReceivedSnapshot so the copy is taken
 * under the list's lock. Some checks read the client's data through getInstance() rather than from
 * the screen.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel with each other, and these share the one
/// server and the client's global data.
/// </summary>
[Collection("game")]
public class AreaWorldTests
{
    /// <summary>
    /// Taken from the StandIns given to the constructor. A frame check against it shows that a
    /// frame was received, not by which step, unless frames are counted before and after a step, as
    /// the move test does.
    /// </summary>
    private readonly StubServer server;

    public AreaWorldTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    // Enters the city as the tester, then the map behind the city's button (btnArea or btnWorld).
    private static Session Open(string button, string scene)
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click " + button, "wait 1");
        s.Until("scene: " + scene);
        return s;
    }

    private static Session InArea()
    {
        return Open("btnArea", "s_area");
    }

    private static Session InWorld()
    {
        return Open("btnWorld", "s_world");
    }

    [Fact]
    public void TheAreaMapShowsItsCitySlotsWithOwnersAndNations()
    {
        // Slot lines read "cityN: owner[nation]". An unowned slot shows 流民 with no nation
        // (city12), and a slot with nothing in it has no line at all (city2). The frame 31101|-2
        // has to be among those received once the area map is open.
        string screen = InArea().Show();
        Assert.Contains("city1: 阿蒙[埃及]", screen);
        Assert.Contains("city3: 凯撒[罗马]", screen);
        Assert.Contains("city5: tester[埃及]", screen);
        Assert.Contains("city12: 流民", screen);
        Assert.DoesNotContain("city2:", screen);
        Assert.Contains("31101|-2", server.ReceivedSnapshot());
    }

    [Fact]
    public void ASlotShowsItsLordAndVassalsAndAnAttackLoadsTheBattleScene()
    {
        Session s = InArea();
        // item3's icon opens that slot's panel, whose title gives the owner 凯撒 and his level, with
        // rank, signature and lord listed below.
        s.Do("click item3/cityicon", "wait 1");
        string screen = s.Until("LabelTitle: 凯撒 Lv:22");
        Assert.Contains("shucheng: 小吏", screen);
        Assert.Contains("sign: 我来我见我征服", screen);
        Assert.Contains("zhugong: 托勒密", screen);

        // btn9 first shows the attack's price and its chance of double prestige. Ticking Check2
        // before clickBtnOk sends the attack, which shows up as 31106|1|1|3 and 31108|20002|2.
        s.Do("click btn9", "wait 1");
        Assert.Contains("Label2: 5钻石 有概率获得2倍攻打威望", s.Show());
        s.Do("click Check2", "send clickBtnOk");
        Assert.Contains("DlgLabelDefender: 敌方损失:600", s.Until("敌方损失"));
        string[] received = server.ReceivedSnapshot();
        Assert.Contains("31106|1|1|3", received);
        Assert.Contains("31108|20002|2", received);
        // The battle report also reaches the client's FightModel data: deflost holds the same 600
        // that the dialog shows.
        Assert.Equal(600, FightModel.getInstance().m.battlereport.deflost);
    }

    [Fact]
    public void TheWorldMapInvestsInAnAreaThenMovesThereAndShowsTheMapAgain()
    {
        Session s = InWorld();
        Assert.Contains("Label: 迦太基", s.Show());
        // b2 picks the area on the world map. Its panel title holds the name and the nation,
        // separated by tabs and in the [ffffff] colour code.
        s.Do("click b2", "wait 1");
        string screen = s.Show();
        Assert.Contains("LabelTitle: [ffffff]孟菲斯\t\t[埃及]", screen);
        Assert.Contains("LabeLContent3: [ffffff]经济中心", screen);

        s.Do("send btnInvest", "wait 1");
        Assert.Contains("Label2: [00ff00] 5繁荣度  5000银币", s.Show());
        // Choosing weiwang1 and copper2 raises the price from 5000 to 15000 silver and changes the
        // tip to doubled returns. The confirmed investment sends 30201|2|1|2, and the reply grants
        // 30 prestige.
        s.Do("click weiwang1", "click copper2", "send clickCB2");
        Assert.Contains("Label5: [85ADC6]15000银币  投资收益加倍", s.Show());
        s.Do("send clickBtnOk");
        Assert.Contains("获得[7070ff]30威望[-]", s.Until("投资成功"));
        Assert.Contains("30201|2|1|2", server.ReceivedSnapshot());
        // Read from the client's player data, not the screen: the copper left after the reply.
        Assert.Equal(15000, PlayerGameData.getInstance().m.player.copper);

        s.Do("send btnClickSingleOK", "send btnMoveTo");
        Assert.Contains("LabelContent: 您确定要迁移到[7070ff]孟菲斯[-]吗?", s.Show());
        // Counts the 30100| frames before the move, because earlier steps or tests may already
        // have sent one. Afterwards the count has to be exactly one higher, which shows the world
        // map was asked for again after the move.
        int worlds = System.Array.FindAll(server.ReceivedSnapshot(), f => f == "30100|").Length;
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelContent: 迁移成功", s.Until("迁移成功"));
        s.Do("wait 1");
        Assert.Contains("30204|2", server.ReceivedSnapshot());
        Assert.Equal(worlds + 1, System.Array.FindAll(server.ReceivedSnapshot(), f => f == "30100|").Length);
        // The food value that the move leaves in the client's player data.
        Assert.Equal(4500, PlayerGameData.getInstance().m.player.food);
    }

    [Fact]
    public void AForeignSlotSendsACaravanWritesToItsOwnerAndConquersIntoTheBattleScene()
    {
        Session s = InArea();
        // btn7 sends the caravan at once, with no confirm. Its frame carries the same 20002 as the
        // attack on this slot.
        s.Do("click item3/cityicon", "wait 1", "click btn7");
        Assert.Contains("LabelContent: 商队已出发", s.Until("商队已出发"));
        Assert.Contains("43102|20002", server.ReceivedSnapshot());
        s.Do("send btnClickSingleOK", "click btn6", "wait 1");
        Assert.Contains("Label_ShouXinRen: 凯撒", s.Show());
        // The letter's frame keeps its fields in the order subject, content, recipient, as
        // 45103|结盟|共抗强敌|凯撒 shows.
        s.Do("type Input_ZhuTi 结盟", "type Input_NeiRong 共抗强敌", "send FaSongOnClick");
        s.Until("发送成功");
        Assert.Contains("45103|结盟|共抗强敌|凯撒", server.ReceivedSnapshot());
        // The city's mail panel: its inbox lists the reports, and its close (the slot's own is also `close`) shuts it.
        s.Do("send ZhanBaoOnClicked");
        Assert.Contains("Label_ZhuTi: 攻打矿山胜利", s.Until("攻打矿山胜利"));
        s.Do("click prefabMail(Clone)/close", "wait 1");
        // With no Label_ZhuTi line left, the mail panel is shut while the slot's panel stays.
        Assert.DoesNotContain("Label_ZhuTi:", s.Show());

        // btn8 conquers without a cost dialog: the battle dialog shows the attacker's loss, and
        // 31112 goes out with the slot's 20002.
        s.Do("click btn8");
        Assert.Contains("DlgLabelAttacker: 我方损失:100", s.Until("我方损失"));
        Assert.Contains("31112|20002", server.ReceivedSnapshot());
    }

    [Fact]
    public void TheOwnSlotChecksAndChangesTheSignatureTakesATruceAndGoesHome()
    {
        Session s = InArea();
        // item5 is the tester's own slot, the city5 line of the first test. Its btn4 opens the
        // signature box, and an empty OK gets a tip instead of a change.
        s.Do("click item5/cityicon", "wait 1", "click btn4", "send clickBtnOK");
        Assert.Contains("LabelContent:  输入的签名不能为空", s.Show());
        s.Do("send btnClickSingleOK", "type InputVad 尼罗河之子", "send clickBtnOK");
        Assert.Contains("sign: 尼罗河之子", s.Until("签名修改成功"));
        // The new signature is the single body of 31113.
        Assert.Contains("31113|尼罗河之子", server.ReceivedSnapshot());

        s.Do("send btnClickSingleOK", "click btn1", "wait 1");
        // btn1 asks before buying an 8-hour truce for 20 diamonds. After the confirm, the slot
        // shows the full 08:00:00 and sys_gold reads 80.
        Assert.Contains("LabelContent: 花费20钻石获得8小时免战,确定吗?", s.Until("免战,确定"));
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelCD: 保护时间:08:00:00", s.Until("保护时间"));
        Assert.Equal(80, PlayerGameData.getInstance().m.player.sys_gold);

        s.Do("click btn5");
        // btn5 shows the vassal rule: the prestige needed to hold three vassals.
        Assert.Contains("LabelNumber: 威望到达38000可拥有3个属臣", s.Until("可拥有3个属臣"));
        // The city's home office, with its other tabs and its close.
        s.Do("send ZhenShouOnClicked");
        Assert.Contains("Label9: 5/8", s.Until("Label9: 5/8"));
        // btnClose shuts the home office, and its Label9 line is gone from the screen.
        s.Do("send btnClose", "wait 1");
        Assert.DoesNotContain("Label9:", s.Show());
        // btn2 leaves the area map for the city scene, which shows the tester's name.
        s.Do("click btn2", "wait 1");
        Assert.Contains("LabelName: tester", s.Until("scene: s_maincity"));
    }

    [Fact]
    public void RefusedOperationsShowTheClientsOrTheServersReason()
    {
        // Area 2 allows neither attack nor conquest: the client's own check.
        Session s = InWorld();
        // btnEnter on the b2 panel opens that area's map, so the slots checked below belong to
        // area 2.
        s.Do("click b2", "wait 1", "send btnEnter");
        s.Until("scene: s_area");
        s.Do("click item7/cityicon", "wait 1");
        string screen = s.Until("LabelTitle: 奈菲尔");
        // The slot's panel already marks it as hostile and gives the level rule. btn9 and btn8
        // then each end in a tip.
        Assert.Contains("LabeZhugong: 敌对:", screen);
        Assert.Contains("shucheng: 不能攻击不同等级地区的玩家", screen);
        s.Do("click btn9", "wait 1");
        Assert.Contains("LabelContent: 不能攻击!", s.Show());
        s.Do("send btnClickSingleOK", "click btn8", "wait 1");
        Assert.Contains("LabelContent: 不能征服!", s.Show());
        // Attack and conquest go out under heads 31108 and 31112, as the item3 tests show. No such
        // frame starting with 20008 may be found, so neither refusal reached the server.
        Assert.DoesNotContain(server.ReceivedSnapshot(), f => f.StartsWith("31108|20008") || f.StartsWith("31112|20008"));

        // The own area: a protected city refuses attack and conquest on the server.
        s.Do("send btnClickSingleOK", "key escape", "wait 1");
        // escape takes the area map back to the world map, and btnArea then opens the own area
        // again.
        s.Until("scene: s_world");
        s.Do("click btnArea", "wait 1");
        s.Until("scene: s_area");
        s.Do("click item8/cityicon", "wait 1");
        Assert.Contains("LabelCD: 保护时间:0", s.Until("LabelTitle: 伯里克利"));
        // Here the client lets the attack and the conquest through, and the server answers each
        // with the protection reason. The scene stays on the area map afterwards.
        s.Do("click btn9", "send clickBtnOk");
        Assert.Contains("LabelContent: 对方处于保护期,不能攻击", s.Until("不能攻击"));
        s.Do("send btnClickSingleOK", "click btn8");
        Assert.Contains("LabelContent: 对方处于保护期,不能征服", s.Until("不能征服"));
        Assert.Contains("scene: s_area", s.Show());
    }

    [Fact]
    public void TheWorldShowsTheServersReasonsForInvestMoveEnterAndASlot()
    {
        Session s = InWorld();
        // b4 belongs to another nation: the server refuses the investment with the own-nation
        // rule.
        s.Do("click b4", "wait 1", "send btnInvest");
        Assert.Contains("LabelContent: 只能投资本国的地区", s.Until("只能投资"));
        // b6 is not open yet: both the confirmed move and btnEnter get the not-open reason.
        s.Do("send btnClickSingleOK", "click b6", "wait 1", "send btnMoveTo", "send btnClickConfirm");
        Assert.Contains("LabelContent: 该地区尚未开放,不能迁移", s.Until("不能迁移"));
        s.Do("send btnClickSingleOK", "send btnEnter");
        Assert.Contains("LabelContent: 该地区尚未开放", s.Until("LabelContent: 该地区尚未开放"));
        Assert.Contains("scene: s_world", s.Show());
        // A refusal's reason is not shown again for the next move.
        s.Do("send btnClickSingleOK", "click b2", "wait 1", "send btnMoveTo", "send btnClickConfirm");
        // The move to b2 has to show its own success text, not the refusal from before.
        Assert.Contains("LabelContent: 迁移成功", s.Until("迁移成功"));

        s.Do("send btnClickSingleOK", "click b3", "wait 1", "send btnEnter");
        s.Until("scene: s_area");
        s.Do("click item1/cityicon", "wait 1");
        // In area b3, opening item1 gets the server's error instead of a panel, shown with the
        // error : prefix.
        Assert.Contains("LabelContent: error : 罗马城正在交战,暂时不能查看", s.Until("error :"));
    }

    [Fact]
    public void WithoutANationAMoveToAGreatCityJoinsANationOrLetsTheSystemChoose()
    {
        Session s = InWorld();
        // Clearing nation in the client's player data turns the player into one with no nation for
        // the moves below.
        PlayerGameData.getInstance().m.player.nation = 0;
        s.Do("click b3", "wait 1", "send btnMoveTo");
        // With no nation, the move first asks which nation to join. clickBtnOK takes the offered
        // one, 罗马, before the usual confirm.
        Assert.Contains("[听天由命][-]是由系统随机帮您选择一个国家", s.Show());
        s.Do("send clickBtnOK");
        Assert.Contains("并加入国家[7070ff]罗马[-]", s.Show());
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelContent: 迁移成功,您已加入罗马,获得20万银币", s.Until("您已加入罗马"));
        // The frame body follows the button picked: b3 sends 30205|3 here, and b5 later sends
        // 30205|5. The client's nation then reads 2.
        Assert.Contains("30205|3", server.ReceivedSnapshot());
        Assert.Equal(2, PlayerGameData.getInstance().m.player.nation);

        // Letting the system choose asks once more, then sends the same request.
        PlayerGameData.getInstance().m.player.nation = 0;
        // clickBtnRandom adds its own question before the same confirm.
        s.Do("send btnClickSingleOK", "click b5", "wait 1", "send btnMoveTo", "send clickBtnRandom");
        Assert.Contains("您确定要由系统帮您选择一个国家?", s.Show());
        s.Do("send btnClickConfirm");
        s.Until("您已加入罗马");
        Assert.Contains("30205|5", server.ReceivedSnapshot());

        // A player with a nation moves to the same city without the question.
        s.Do("send btnClickSingleOK", "click b4", "wait 1", "send btnMoveTo");
        Assert.Contains("LabelContent: 您确定要迁移到[7070ff]雅典[-]吗?", s.Show());
    }

    [Fact]
    public void ARankingsVisitOpensAnAreaPageButAMineIsNotOpen()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // loadArea is called directly with two numbers. (8, 1) ends in the mine tip and leaves the
        // city scene in place, while (1, 2) opens an area page and sends the pair as 31102|1|2.
        ClickMainBtn.loadArea(8, 1);
        Assert.Contains("LabelContent: 矿山暂未开放", s.Until("矿山暂未开放"));
        Assert.Contains("scene: s_maincity", s.Show());

        s.Do("send btnClickSingleOK");
        ClickMainBtn.loadArea(1, 2);
        string screen = s.Until("scene: s_area");
        Assert.Contains("city2: 拉美西斯[埃及]", screen);
        Assert.Contains("city9: 汉尼拔[罗马]", screen);
        Assert.Contains("31102|1|2", server.ReceivedSnapshot());
    }
}
