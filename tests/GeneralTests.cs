/*
 * Each test opens the general panel through OpenGenerals, taps through one tab, and checks both
 * the screen lines and the frames the stub server recorded. OpenGenerals first resets the panel's
 * static selections, because static fields keep their values from test to test within one run.
 * Frame checks use Received, which matches a whole "head|body" string exactly against a snapshot
 * of the server's list. A prefix, or the same head with other bodies, does not count. Countdowns
 * are checked with patterns that allow for a few seconds of ticking.
 */
using Xunit;

// The general panel (city button btnGeneral): training, recruiting, conscription, equipment,
// formations, technology and cultivation, each tab against the stand-in's replies.
[Collection("game")]
public class GeneralTests
{
    /// <summary>
    /// The stub server from StandIns. Its ReceivedSnapshot is what Received searches.
    /// </summary>
    private readonly StubServer server;

    public GeneralTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    // In the city with the general panel open on its first tab (training), as a fresh player
    // starts: no general, equipment, formation or technology picked yet.
    private static Session OpenGenerals()
    {
        // Every selection is set back to -1 so that a piece, formation, tech, equipment type or
        // general picked by an earlier test in the same run does not carry over into this one.
        ClickEquipmentItem.clickedEquipID = -1;
        ClickZhenFaItem.clickZhenFaItemid = -1;
        ClickKejiItem.clickKejiItemid = -1;
        ClickEquipUi.equipmentClickedType = -1;
        EquipCtrl.clickedGeneralID = -1;
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("send btnClickSingleOK", "click btnGeneral");
        // The panel counts as open once 张飞 is shown as the selected general on the training tab.
        s.Until("Label_1: [ffffff]张飞");
        return s;
    }

    private bool Received(string frame)
    {
        // IndexOf on the string array uses ordinary string equality, so "41201|201" matches only a
        // frame recorded with exactly that text.
        return System.Array.IndexOf(server.ReceivedSnapshot(), frame) >= 0;
    }

    [Fact]
    public void TrainingListsTheGeneralsTrainsOneRushesHimAndClearsTheRushCooldown()
    {
        Session s = OpenGenerals();
        string screen = s.Show();
        // Before any training: 0 of 2 places are used, and both durations, 8 hours free and 24
        // hours for 5 diamonds, are listed in the grey [707070] colour.
        Assert.Contains("Label_geshu: 0/2", screen);
        Assert.Contains("Label: [707070]8小时(免费)", screen);
        Assert.Contains("Label: [707070]24小时(5钻石)", screen);
        Assert.Contains("Label: 关羽", screen);

        // back moves the selection to 关羽 (level 80), and OnClick moves it back to 张飞 before
        // training starts.
        s.Do("click back");
        Assert.Contains("Label_2: [ffffff]80级", s.Until("Label_1: [ffffff]关羽"));
        s.Do("send OnClick");
        s.Until("Label_1: [ffffff]张飞");
        s.Do("send TrainingOnClicked");
        screen = s.Until("Labeling_1: [ffffff]普通训练");
        // Once training runs, one of two places is used, the experience line reads 2500 of 3750,
        // and 41101|102|1 has to have been received.
        Assert.Contains("Label_geshu: 1/2", screen);
        Assert.Contains("Labeling_4: [ffffff]2500 / [0000ff]3750", screen);
        Assert.True(Received("41101|102|1"));

        s.Do("send btnClickTufei");
        // The rush adds 1500 experience and shows level 26 in the same screen that Until returns.
        screen = s.Until("LabelToast: 张飞突飞猛进,获得经验1500");
        Assert.Contains("Label_2: [ffffff]26级", screen);
        // The pattern accepts 00:10:00 or any 00:09:5x, so a reading taken up to ten seconds into
        // the cooldown still passes.
        Assert.Matches("Labeling_8: 00:(10:00|09:5)", screen);
        s.Do("send btnClickTufeiCDClear");
        s.Until("您确定花费[7070ff]10钻石[-]将等待时间清零么?");
        s.Do("send btnClickConfirm");
        // The newline right after the label name means the cooldown label is now empty. The gold
        // line then has to fall to 90 after the 10-diamond clear.
        Assert.Contains("Labeling_8: \n", s.Until("Labeling_8: \n"));
        Assert.Contains("LabelGold: 90", s.Until("LabelGold: 90"));
        // The cooldown clear has to appear as 11301|6|0.
        Assert.True(Received("11301|6|0"));
    }

    [Fact]
    public void TrainingPlacesEndingAndTheServersRefusalShowTheirTips()
    {
        Session s = OpenGenerals();
        s.Do("send ClickAddTrainPosition");
        // Adding a training place asks first, naming its 20-diamond price.
        Assert.Contains("你确认花费[00ff00]20钻石[-]增加一个训练位置么？", s.Show());
        s.Do("send btnClickConfirm");
        // After the confirm there is one used place out of 3, and the gold line drops to 80.
        Assert.Contains("Label_geshu: 1/3", s.Until("增加训练位置成功"));
        Assert.Contains("LabelGold: 80", s.Until("LabelGold: 80"));

        s.Do("send btnClickSingleOK", "click back");
        s.Until("Label_1: [ffffff]关羽");
        s.Do("send TrainingOnClicked");
        // Training 关羽 is refused while he is marching, and the reason is shown as a tip.
        Assert.Contains("LabelContent: 关羽正在出征,无法训练", s.Until("无法训练"));

        s.Do("send btnClickSingleOK", "send btnClickEndTrain");
        // Ending 张飞's training early asks first, for 1 diamond. The confirm brings a rush toast
        // and the frame 41102|101|0.
        Assert.Contains("您确定花费[7070ff]1 钻石[-]结束训练么?", s.Show());
        s.Do("send btnClickConfirm");
        s.Until("LabelToast: 张飞突飞猛进");
        Assert.True(Received("41102|101|0"));
    }

    [Fact]
    public void RecruitingPicksAGeneralRecruitsHimAndDismissingAsksFirst()
    {
        Session s = OpenGenerals();
        s.Do("send RecruitOnClicked");
        string screen = s.Until("Label_Name: 马超");
        Assert.Contains("Label_Name: 黄忠", screen);
        Assert.Contains("Label_YinBi: 2000银币", screen);

        s.Do("send clickBtnZhaoMu");
        // Recruiting with nothing picked only shows a tip, and 41201|201 must not be among the
        // frames yet.
        Assert.Contains("LabelContent: 请先选择要招募的英雄", s.Show());
        Assert.False(Received("41201|201"));
        s.Do("send btnClickSingleOK", "click background");
        // click background picks 黄忠, whose name and level 1 fill Label_1.
        Assert.Contains("Label_1: [ffffff]黄忠[-]  [ffffff] lv:1[-]", s.Show());
        s.Do("send clickBtnZhaoMu");
        s.Until("Label: 关羽 Lv:80");
        // Once the recruit is confirmed, the list shows 关羽 Lv:80, and 41201|201 has now been
        // received.
        Assert.True(Received("41201|201"));

        s.Do("send OnClick", "send clickBtnZhaoMu");
        // OnClick moves the pick to 马超, whose recruitment is refused for lack of prestige.
        Assert.Contains("LabelContent: 声望不足,无法招募马超", s.Until("声望不足"));

        s.Do("send btnClickSingleOK", "click back");
        s.Until("Label_1: [ffffff]关羽");
        s.Do("send clickBtnFireGeneral");
        // Dismissing 关羽 asks first. Only after the confirm does 42105|101 go out.
        Assert.Contains("你确定要解聘英雄[00ff00] [关羽 [-]么", s.Show());
        s.Do("send btnClickConfirm", "wait 1");
        Assert.True(Received("42105|101"));
    }

    [Fact]
    public void ConscriptionRaisesSoldiersFreeOrForFoodUpToTheLimit()
    {
        Session s = OpenGenerals();
        s.Do("send ZhengBingOnClicked");
        // The conscription tab starts with 0 soldiers raised and 2000 as the amount on offer.
        string screen = s.Until("Labelzb3: 2000");
        Assert.Contains("Labelzb1: 0", screen);
        Assert.Contains("Labelzb5: (义兵每90分钟一次)", screen);

        // The free call's tip, then the refresh it asks for (14101) shows the soldiers and the cooldown.
        s.Do("send clickBtnFree");
        // The free call raises 300 soldiers. The force then reads 3300 of 5k, and the cooldown
        // label begins with 01:.
        screen = s.Until("Labelzb5: 01:");
        Assert.Contains("征兵成功,本次已征集300生命", screen);
        Assert.Contains("Labelzb4: 300", screen);
        Assert.Contains("LabelForce: 3300/5k", screen);

        // clickBtnMax fills the rest: 3300 + 1700 = 5000, the 5k limit. The confirmed call sends
        // 14102|2000|0.5.
        s.Do("send btnClickSingleOK", "send clickBtnMax", "send clickBtnConfirm");
        s.Until("征兵成功,本次已征集1700生命");
        Assert.Contains("LabelForce: 5000/5k", s.Until("LabelForce: 5000/5k"));
        Assert.True(Received("14102|2000|0.5"));

        s.Do("send btnClickSingleOK", "send clickBtnFree");
        // At the limit, even the free call is refused with the full-soldiers tip.
        Assert.Contains("LabelContent: 您的生命数量已经最大,不用征兵", s.Until("已经最大"));
    }

    [Fact]
    public void ConscriptionShowsTheServersRefusal()
    {
        Session s = OpenGenerals();
        s.Do("send ZhengBingOnClicked");
        s.Until("Labelzb3: 2000");
        s.Do("send clickBtnAdd");
        // One clickBtnAdd sets the amount line to 100. The confirm is then refused for lack of
        // food.
        Assert.Contains("Labelzb2:  100", s.Show());
        s.Do("send clickBtnConfirm");
        Assert.Contains("LabelContent: 粮食不足,无法征兵", s.Until("粮食不足"));
    }

    [Fact]
    public void EquipmentPutsOnShowsAndTakesOffAGeneralsPieces()
    {
        Session s = OpenGenerals();
        s.Do("send EquipOnClicked");
        // The equipment tab lists the first piece with its level rule and its attack bonus.
        string screen = s.Until("Label_Var1: [ffff00]青龙偃月刀");
        Assert.Contains("Label_Var3: [ffff00]20级以上可装备", screen);
        Assert.Contains("Label_Var4: [ffff00]攻击力+120", screen);

        // Equipping takes two taps: clickBtnInstallEquip, then the slot equ1. After that the piece
        // is marked 已装备 and 39201|1001|101 has been sent.
        s.Do("send clickBtnInstallEquip", "wait 1", "click equ1", "wait 1");
        Assert.Contains("Label_Var1: [ffff00]青龙偃月刀   已装备", s.Show());
        Assert.True(Received("39201|1001|101"));
        s.Do("send clickBtnUnstallEquip", "wait 1", "click equ1", "wait 1");
        // Taking the piece off goes the same way through clickBtnUnstallEquip and equ1. Var1 is
        // left empty and 39202|1001|101 is sent.
        Assert.Contains("Label_Var1: \n", s.Show());
        Assert.True(Received("39202|1001|101"));

        // After back, the panel requests 39200|101, and equ1 shows the piece as equipped again.
        s.Do("click back", "wait 1", "click equ1", "wait 1");
        Assert.Contains("Label_Var1: [ffff00]青龙偃月刀   已装备", s.Show());
        Assert.True(Received("39200|101"));
        s.Do("send clickBtnUnstallAllEquip", "wait 1");
        // Taking everything off sends 39203|0|101 with no slot tap.
        Assert.True(Received("39203|0|101"));

        s.Do("click equ2", "wait 1", "click background");
        // equ2's piece needs level 90, so installing it is refused with the level tip.
        Assert.Contains("Label_Var3: [ffff00]90级以上可装备", s.Show());
        s.Do("send clickBtnInstallEquip");
        Assert.Contains("LabelContent: 英雄等级不足90级,无法装备", s.Until("无法装备"));
    }

    [Fact]
    public void FormationsArePickedMadeDefaultAndFilledSlotBySlot()
    {
        Session s = OpenGenerals();
        s.Do("send ZhenfaOnClicked");
        // The formation tab lists 锋矢阵 first, with 鱼鳞阵 and its attack effect below.
        string screen = s.Until("Label_Var1: 锋矢阵");
        Assert.Contains("Label_Name: 鱼鳞阵", screen);
        Assert.Contains("Label_Var3: 提升攻击", screen);

        s.Do("click background");
        Assert.Contains("Label_Var2: 1级", s.Until("Label_Var1: 鱼鳞阵"));
        s.Do("send clickBtnSetDefault");
        // 鱼鳞阵 is at level 1 but not yet learned, so setting it as default is refused. OnClick goes
        // back to 锋矢阵, which is accepted.
        Assert.Contains("LabelContent: 鱼鳞阵尚未学会,不能设为默认", s.Until("尚未学会"));
        s.Do("send btnClickSingleOK", "send OnClick");
        s.Until("Label_Var1: 锋矢阵");
        s.Do("send clickBtnSetDefault");
        Assert.Contains("LabelContent: 设置默认阵型成功!", s.Until("设置默认阵型成功"));

        // Slot p4 is opened and a general picked through icon_general before being placed.
        s.Do("send btnClickSingleOK", "click p4", "wait 1", "click icon_general", "wait 1");
        // The doubled backslash matches a literal backslash followed by n in the label text, not a
        // line break.
        Assert.Contains("VLabel_HeroLV: [ffffff]赵云\\nlv:40", s.Show());
        s.Do("send clickBtnUp", "wait 1");
        // Placing 赵云 sends 42102|9|4:103 and shows his sprite, zhaoyun, in p4. Taking him down
        // sends the same head with 4:null.
        Assert.True(Received("42102|9|4:103"));
        Assert.Equal("zhaoyun", UnityEngine.GameObject.Find("p4").GetComponent<UISprite>().spriteName);
        s.Do("send clickBtnDown", "wait 1", "click btnCloseDianJian", "wait 1");
        Assert.True(Received("42102|9|4:null"));
        Assert.DoesNotContain("VLabel_HeroLV", s.Show());
        // Clearing all slots sends 42107|9, and p1 falls back to the empty-slot sprite
        // wj_buzhen_yes.
        s.Do("send clickBtnDownAll", "wait 1");
        Assert.True(Received("42107|9"));
        Assert.Equal("wj_buzhen_yes", UnityEngine.GameObject.Find("p1").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TechnologyResearchesTheChosenTechAndAsksBeforeClearingItsCooldown()
    {
        Session s = OpenGenerals();
        s.Do("send KeJiOnClicked");
        // The tech tab opens on 兵法 at level 3, with its cost and the 30 minutes it adds to the
        // cooldown.
        string screen = s.Until("Label_Var1: [84AEC7]兵法");
        Assert.Contains("Label_Var2: [84AEC7]3级", screen);
        Assert.Contains("LabelCost: [84AEC7]升级消耗军功200,增加30分钟冷却时间", screen);
        // The pattern accepts 00:30:00 or any 00:29:5x, to allow for ticking before the screen is
        // read.
        Assert.Matches("LabelCD: 冷却时间:00:(30:00|29:5)", s.Until("LabelCD: 冷却时间"));

        s.Do("click background", "send clickBtnUpdateKeji");
        // Researching the picked tech raises both its list line and its detail to level 4.
        Assert.Contains("Label_Lv: 4级", s.Until("Label_Var2: [84AEC7]4级"));
        s.Do("send OnClick");
        Assert.Contains("Label_Var3: [84AEC7]学士阁12级", s.Show());
        s.Do("send clickBtnUpdateKeji");
        // The next tech needs 学士阁 level 12, and researching it is refused with that tip.
        Assert.Contains("LabelContent:  学士阁等级不足12级", s.Until("学士阁等级不足"));

        s.Do("send btnClickSingleOK", "send clickBtnClearCD");
        s.Until("您确定花费[7070ff]15钻石[-]将等待时间清零么?");
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelContent:  钻石不足,无法清除冷却", s.Until("钻石不足"));
        // Clearing the cooldown asks for 15 diamonds. The server refuses for lack of diamonds even
        // though 11301|3|0 was sent.
        Assert.True(Received("11301|3|0"));
    }

    [Fact]
    public void CultivationWashesKeepsOrReplacesAndShiftsAGeneral()
    {
        Session s = OpenGenerals();
        s.Do("send PeiYnagOnClicked");
        // Cultivation opens on 张飞 at level 25, with 70+5 in one of the stats.
        string screen = s.Until("LLabel_TongShuai: [00ff00]70+5");
        Assert.Contains("Label1: [ffffff]张飞[-][00ff00]lv:25级[-]", screen);
        Assert.Contains("Label: 加强培养 2钻石", screen);
        s.Do("send clickBtnShift");
        // Shifting needs level 80, and the tip shows the current 25. As in the formation check,
        // \\n is a literal backslash followed by n in the text.
        Assert.Contains("英雄等级达到[00ff00]80[-]才能转生!\\n当前等级[00ff00]25[-]", s.Show());
        s.Do("send btnClickSingleOK", "click CheckboxModel1", "send clickBtnWash");
        // Washing with CheckboxModel1 ticked is refused for lack of silver.
        Assert.Contains("LabelContent: 银币不足,无法培养", s.Until("银币不足"));

        s.Do("send btnClickSingleOK", "click back");
        s.Until("Label1: [ffffff]关羽");
        s.Do("send clickBtnWash");
        // A wash for 关羽 shows the new values in the X labels, for example 80+12 beside the current
        // stat.
        Assert.Contains("XLabel_WuLi: [00ff00]82+9", s.Until("XLabel_TongShuai: [00ff00]80+12"));
        s.Do("send clickBtnReplace");
        screen = s.Until("LLabel_TongShuai: [00ff00]80+12");
        // Replacing moves the new values into the L labels and removes the X lines. This sends
        // 41303|101|1, while keeping sends 41303|101|0.
        Assert.DoesNotContain("XLabel_TongShuai", screen);
        Assert.True(Received("41303|101|1"));
        s.Do("send clickBtnWash");
        s.Until("XLabel_TongShuai");
        s.Do("send clickBtnKeep", "wait 1");
        Assert.DoesNotContain("XLabel_TongShuai", s.Show());
        Assert.True(Received("41303|101|0"));

        s.Do("send clickBtnShift");
        // Shifting 关羽 restarts him at level 1 with a level-100 rule for the next shift, and sends
        // 41304|101|1.
        Assert.Contains("Label2: [ffffff]需要英雄等级100级", s.Until("lv:1级"));
        Assert.True(Received("41304|101|1"));
    }
}
