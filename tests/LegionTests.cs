/*
 * Covers the legion panel from both sides of joining: browsing and applying to listed legions,
 * creating one, then acting as its leader or, after the lead is handed over, as an ordinary
 * member. OpenLegion enters the city and waits for the first listed legion. CreateLegion builds on
 * it and waits for the joined view. ReopenAsMember shuts the panel on top and reopens the legion
 * until the member-only leave label shows. Most steps are confirmed by an exact match against the
 * stub server's frames, and some read legionkey from LegionDtoJoinInInfo.
 */
using UnityEngine;
using Xunit;

[Collection("game")]
public class LegionTests
{
    /// <summary>
    /// The stub server from StandIns. Its ReceivedSnapshot is what Received searches.
    /// </summary>
    private readonly StubServer server;

    public LegionTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    private static Session OpenLegion()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnLegion", "wait 0.3");
        // The panel counts as open once 虎豹营, the first legion of page one, is listed.
        s.Until("Label_MingCheng: [ffffff]虎豹营");
        return s;
    }

    // Creates the legion 铁血营 from the join panel: the joined view opens as its leader (legionkey 8).
    private static Session CreateLegion()
    {
        Session s = OpenLegion();
        // Name, badge and motto are typed before clickBtnCreateLegion, and the request carries
        // them in that order, as 32102|铁血营|铁|同生共死.
        s.Do("send ChuangJianOnClicked", "type Input_MingCheng 铁血营", "type Input_JunCalteno 铁",
            "type Input_QianMing 同生共死", "send clickBtnCreateLegion");
        // The prefixed 1VLabel_MingCheng belongs to the joined view, so waiting for it also waits
        // for the creation reply.
        s.Until("1VLabel_MingCheng: [ffffff]铁血营");
        return s;
    }

    // After handing the lead over: the panel on top closed, the legion opens as an ordinary member's (legionkey 2).
    private static string ReopenAsMember(Session s)
    {
        // close shuts whatever panel sits on top, with a wait between each step. After btnLegion,
        // Until waits for 退出军团 on the label that reads 修改军团签名 for a leader.
        s.Do("wait 0.5", "click close", "wait 0.5", "click btnLegion", "wait 0.3");
        return s.Until("Label_GaiQianMing: 退出军团");
    }

    private bool Received(string entry)
    {
        // A whole frame has to match exactly. For example, "32110|0" would not match a frame
        // carrying more bodies.
        return System.Array.IndexOf(server.ReceivedSnapshot(), entry) >= 0;
    }

    [Fact]
    public void LegionsAreListedAndAnApplicationIsSentThenCancelled()
    {
        Session s = OpenLegion();
        // The list row shows members as 15 of 30.
        Assert.Contains("Label_ChengYuan: [ffffff]15/30", s.Show());

        s.Do("click btnLegionItem");
        // Opening the row shows the legion's motto and the button label 申请加入.
        Assert.Contains("VLabel_GeXingQianMing: 不战不休", s.Until("LabelBtnApply: 申请加入"));
        s.Do("send clickBtnApply");
        // The application box is prefilled with the tester's name before the typed text replaces
        // it.
        Assert.Contains("LabelInput: 我是[00ff00]tester[-],请通过验证", s.Show());
        s.Do("type InputVad 请通过", "send clickBtnJoinValidateOK");
        // Once the application is sent, the button turns into 取消申请 and 32109|101|请通过 has to have
        // been received. Pressing the button again cancels the application, sends 32110|0 and
        // restores the label.
        s.Until("LabelBtnApply: 取消申请");
        Assert.True(Received("32109|101|请通过"));

        s.Do("send clickBtnApply");
        s.Until("LabelBtnApply: 申请加入");
        Assert.True(Received("32110|0"));
    }

    [Fact]
    public void TheNextPageListsAFullLegionWhichRefusesTheApplication()
    {
        Session s = OpenLegion();
        s.Do("send clickBtnNextPage");
        // The next page replaces the list: 满员营 shows and 虎豹营 is gone.
        s.Until("Label_MingCheng: [ffffff]满员营");
        Assert.DoesNotContain("虎豹营", s.Show());

        s.Do("click btnLegionItem", "send clickBtnApply", "type InputVad 请通过", "send clickBtnJoinValidateOK");
        // Applying to the full legion is refused by the server even though 32109|3|请通过 went out.
        Assert.Contains("LabelContent: 该军团人数已满", s.Until("该军团人数已满"));
        Assert.True(Received("32109|3|请通过"));
    }

    [Fact]
    public void CreatingALegionOpensItsInformationAsItsLeader()
    {
        string screen = CreateLegion().Show();
        Assert.True(Received("32102|铁血营|铁|同生共死"));
        // The joined view repeats the badge and motto, counts 3 of 20 members, and offers the
        // leader's signature button.
        Assert.Contains("VLabel_JunCalteno: [ffffff]铁", screen);
        Assert.Contains("12VLabel_QianMing: [ffffff]同生共死", screen);
        Assert.Contains("6VLabel_RenShu: [ffffff]3 / 20", screen);
        Assert.Contains("Label_GaiQianMing: 修改军团签名", screen);
        // legionkey reads 8 for the creator. It reads 0 again after leaving, as the member test
        // checks.
        Assert.Equal(8, LegionDtoJoinInInfo.getInstance().m.legionkey);
    }

    [Fact]
    public void CreatingChecksNameBadgeAndMottoThenShowsTheServersRefusal()
    {
        Session s = OpenLegion();
        s.Do("send ChuangJianOnClicked", "type Input_MingCheng 铁血军团长", "type Input_JunCalteno 铁",
            "type Input_QianMing 同生共死", "send clickBtnCreateLegion");
        // 铁血军团长 (five characters) is refused as a name, 铁铁 as a badge, and a 17-character motto as
        // a motto, each with the client's tip.
        Assert.Contains("LabelContent: 军团名称不合法!", s.Show());
        s.Do("send btnClickSingleOK", "type Input_MingCheng 铁血营", "type Input_JunCalteno 铁铁", "send clickBtnCreateLegion");
        Assert.Contains("LabelContent: 盟章不合法!", s.Show());
        s.Do("send btnClickSingleOK", "type Input_JunCalteno 铁", "type Input_QianMing 一二三四五六七八九十一二三四五六七",
            "send clickBtnCreateLegion");
        Assert.Contains("LabelContent: 军团签名不合法!", s.Show());
        // Neither refused create request may be among the frames, so those checks happen before
        // anything is sent.
        Assert.False(Received("32102|铁血军团长|铁|同生共死") || Received("32102|铁血营|铁铁|同生共死"));

        s.Do("send btnClickSingleOK", "type Input_MingCheng abc", "type Input_QianMing 同生共死", "send clickBtnCreateLegion");
        // abc passes the client checks, the server answers that the name exists, and the panel
        // stays on the create view.
        Assert.Contains("LabelContent: 军团名称已存在", s.Until("军团名称已存在"));
        Assert.Contains("Label_ChuangJian: 建立军团", s.Show());
    }

    [Fact]
    public void TheLeaderRenamesRebadgesChangesTheMottoDismissesAndWritesToTheLegionWhosePanelCloses()
    {
        Session s = CreateLegion();
        // Each setting goes through its own button into the same InputVad box and
        // clickBtnModifyUIOK, and Until waits for the changed label.
        s.Do("send clickBtnModifyName", "type InputVad 钢铁营", "send clickBtnModifyUIOK");
        s.Until("1VLabel_MingCheng: [ffffff]钢铁营");
        s.Do("send clickBtnModifyJunCalteno", "type InputVad 钢", "send clickBtnModifyUIOK");
        s.Until("VLabel_JunCalteno: [ffffff]钢");
        s.Do("send clickBtnSignOffLegion", "type InputVad 钢铁意志", "send clickBtnModifyUIOK");
        s.Until("12VLabel_QianMing: [ffffff]钢铁意志");
        // The badge change goes out as 32123|钢 and the motto change as 32112|钢铁意志.
        Assert.True(Received("32123|钢") && Received("32112|钢铁意志"));

        s.Do("send clickBtnDismissLegion");
        // The first clickBtnDismissLegion starts a dismissal with a countdown and turns the label
        // into 终止解散. The second stops it again. Both 32126|0 and 32127|0 have to be received.
        Assert.Contains("VLabelDismissTime: 解散时间[ffffff]2", s.Until("Label_JieSan: 终止解散"));
        s.Do("send clickBtnDismissLegion");
        s.Until("Label_JieSan: 解散军团");
        Assert.True(Received("32126|0") && Received("32127|0"));

        s.Do("send clickBtnSendMail", "wait 0.5");
        // After the mail button, Letter.itemid reads 4, the letter is addressed to 军团邮件, and the
        // legion view is no longer on the screen.
        Assert.Equal(4, Letter.itemid);
        Assert.Contains("Label_ShouXinRen: 军团邮件", s.Until("Label_ShouXinRen: 军团邮件"));
        Assert.DoesNotContain("1VLabel_MingCheng", s.Show());

        // The legion panel took the close: a chat opened later stays open.
        s.Do("click close", "wait 0.5", "click btnRanklist");
        s.Until("Label_2: admiral");
        // From the ranking list, the first row's button opens a chat that has to stay open, with
        // admiral in its menu.
        s.Do("click dengjiitem1/button", "send clickChat", "wait 0.5");
        Assert.Contains("LabelPopMenu: admiral", s.Show());
    }

    [Fact]
    public void SettingsRefuseATooLongNameOrBadge()
    {
        Session s = CreateLegion();
        s.Do("send clickBtnModifyName", "type InputVad 五个字名称", "send clickBtnModifyUIOK");
        // The name 五个字名称 and the badge 钢铁 are each refused as invalid input, and neither request
        // may be found among the frames.
        Assert.Contains("LabelContent: 输入非法", s.Show());
        s.Do("send btnClickSingleOK", "send clickBtnModifyJunCalteno", "type InputVad 钢铁", "send clickBtnModifyUIOK");
        Assert.Contains("LabelContent: 输入非法", s.Show());
        Assert.False(Received("32125|0|五个字名称") || Received("32123|钢铁"));
    }

    [Fact]
    public void TheLeaderExpelsAndHandsOverThenAsAMemberChallengesAnother()
    {
        Session s = CreateLegion();
        s.Do("send JTChengYuanOnClicked");
        // The member list shows the tester in yellow and offers the handover button 转让盟主.
        string screen = s.Until("6VLabel_MingCheng: 赵云");
        Assert.Contains("Label1: [ffff00]tester", screen);
        Assert.Contains("Label_Btn3GuanZhi: 转让盟主", screen);

        s.Do("send clickBtnKick");
        Assert.Contains("LabelContent: 您确定要将赵云 lv:18踢出军团吗吗?", s.Show());
        s.Do("send btnClickConfirm");
        // Kicking 赵云 asks first, and the server refuses it because of the legion war. Row
        // member20004 (马岱) is then picked by its path and kicked, which sends 32107|20004 and
        // removes him from the list.
        Assert.Contains("LabelContent: 军团战期间不能踢出成员", s.Until("军团战期间"));
        s.Do("send btnClickSingleOK", "click member20004/btnMemberItem", "send clickBtnKick", "send btnClickConfirm");
        Assert.DoesNotContain("马岱", s.Until("6VLabel_MingCheng: 赵云"));
        Assert.True(Received("32107|20004"));
        s.Do("send clickBtnGuanZhi");
        // Handing the lead to 赵云 asks first, and the confirm is followed by the frame check.
        Assert.Contains("LabelContent: 您确定将盟主转让给赵云吗?", s.Show());
        s.Do("send btnClickConfirm");
        Assert.True(Received("32107|20001"));

        // Once the panel is reopened as a member, 32108|20001 has to be among the frames.
        ReopenAsMember(s);
        Assert.True(Received("32108|20001"));
        s.Do("send JTChengYuanOnClicked");
        // As a member, the row button reads PK. Challenging 赵云 asks first and then opens the
        // battle dialog with a loss of 900, sending 31116|20001.
        Assert.Contains("Label_BtnPK: PK", s.Until("Label_BtnPK: PK"));
        s.Do("send clickBtnPK");
        Assert.Contains("与[7070ff]赵云 lv:18[-]进行友情切磋", s.Show());
        s.Do("send btnClickConfirm");
        Assert.Contains("DlgLabelDefender: 敌方损失:900", s.Until("敌方损失"));
        Assert.True(Received("31116|20001"));
    }

    [Fact]
    public void AMemberWritesToAnotherPromotesOnTheOwnRowMayNotAcceptApplicationsAndLeaves()
    {
        Session s = CreateLegion();
        s.Do("send JTChengYuanOnClicked", "wait 0.3", "send clickBtnGuanZhi", "send btnClickConfirm");
        // The lead is handed over in one sequence, and the reopened view has to be the member's.
        Assert.Contains("Label_GaiQianMing: 退出军团", ReopenAsMember(s));

        s.Do("send JTShenQingOnClicked");
        s.Until("VLabel_MingCheng: 马超");
        s.Do("send clickBtnPass");
        // A member pressing accept on an application is refused with the no-rights tip.
        Assert.Contains("LabelContent: 您没有权限,请联系盟主!", s.Show());

        s.Do("send btnClickSingleOK", "send JTChengYuanOnClicked");
        s.Until("Label_BtnPK: PK");
        s.Do("send clickBtnMail", "wait 0.5");
        // Writing from a member row addresses the letter to 赵云, sets Letter.itemid to 4 and closes
        // the member list.
        Assert.Contains("Label_ShouXinRen: 赵云", s.Until("Label_ShouXinRen: 赵云"));
        Assert.Equal(4, Letter.itemid);
        Assert.DoesNotContain("Label_BtnPK", s.Show());

        ReopenAsMember(s);
        s.Do("send JTChengYuanOnClicked");
        s.Until("Label_BtnPK: PK");
        s.Do("send clickBtnNextPage");
        // On the next page, the tester's own row shows 升级为伍长 on the same PK button.
        Assert.Contains("6VLabel_MingCheng: tester", s.Until("Label_BtnPK: 升级为伍长"));
        s.Do("send clickBtnPK");
        // That promotion asks for 1000 legion contribution. The confirm sends 32116| with one
        // empty body.
        Assert.Contains("LabelContent: 需要军团贡献:1000", s.Show());
        s.Do("send btnClickConfirm", "wait 0.5");
        Assert.True(Received("32116|"));

        s.Do("send JTXinXiOnClicked", "wait 0.5", "send clickBtnSignOffLegion");
        // Leaving from the information tab goes back to the join panel: 创建军团 shows, the list reads
        // 15/30 again, and legionkey is 0.
        Assert.Contains("Label_g2: 创建军团", s.Until("Label_ChengYuan: [ffffff]15/30"));
        Assert.Equal(0, LegionDtoJoinInInfo.getInstance().m.legionkey);
    }

    [Fact]
    public void TheLeaderAcceptsAndRefusesApplicationsAndMustChooseOne()
    {
        Session s = CreateLegion();
        s.Do("send JTShenQingOnClicked");
        // The application list opens with 马超 picked, and 黄忠 also listed.
        string screen = s.Until("VLabel_MingCheng: 马超");
        Assert.Contains("LabelName: 黄忠", screen);

        s.Do("send clickBtnPass");
        // Accepting 马超 removes him and moves the pick to 黄忠 (LV:12). Refusing 黄忠 empties the list.
        // The frames are 32104|30001 and 32105|30002.
        Assert.Contains("VLabel_DengJi: LV:12", s.Until("VLabel_MingCheng: 黄忠"));
        Assert.DoesNotContain("LabelName: 马超", s.Show());
        s.Do("send clickBtnDefuse", "wait 1");
        Assert.DoesNotContain("Label1Level", s.Show());
        Assert.True(Received("32104|30001") && Received("32105|30002"));

        s.Do("send clickBtnPass");
        // With nothing left to pick, accept gets the choose-a-player tip.
        Assert.Contains("LabelContent: 请先在左边列表栏中选择玩家", s.Show());
    }

    [Fact]
    public void TechsShowTheirLevelsAndTakeDonationsTheDefaultAndTheBannerUpgrade()
    {
        Session s = CreateLegion();
        s.Do("send JTKeJiOnClicked");
        string screen = s.Until("VLabel_MingCheng: [ffffff]军团攻击");
        Assert.Contains("VLabel_DengJi: [ffffff]Lv:3", screen);
        Assert.Contains("VLabelDengJi: [ffffff]Lv:3", screen);
        // The tech tab shows both tech levels at 3, today's donation as 1200 of 5000, and the
        // banner at level 1.
        Assert.Contains("VLabel_JinRiJuanZeng: [ffffff]1200/5000", screen);
        Assert.Contains("Label_LV: lv:1", screen);

        // One sequence donates the maximum, sets the default and upgrades the banner. Its frames
        // are 32120|3800|1, 32118|1 and 32122|100.
        s.Do("click btnKejiItem", "send clickBtnJuanZhen", "send clickBtnMax", "send clickBtn2Confirm", "wait 0.5",
            "send clickBtnSetDefault", "wait 0.5", "send clickBtnUdateJunhui");
        // The banner upgrade asks first, naming 100 diamonds and an army-wide attack bonus of 1%.
        Assert.Contains("您确定花费[7070ff]100钻石[-]升级军旗,[7070ff]全军攻击+1%[-]吗?", s.Show());
        s.Do("send btnClickConfirm", "wait 0.5");
        Assert.True(Received("32120|3800|1") && Received("32118|1") && Received("32122|100"));
    }

    [Fact]
    public void ADonationThatIsNoNumberOrTooLargeShowsItsTip()
    {
        Session s = CreateLegion();
        s.Do("send JTKeJiOnClicked");
        s.Until("VLabel_MingCheng: [ffffff]军团攻击");
        s.Do("send clickBtnJuanZhen", "type InputJunZhenCopper abc", "send clickBtn2Confirm");
        // abc is not a number and gets the input-error tip. 99999 is a number but gets the
        // not-enough-silver tip.
        Assert.Contains("LabelContent: 输入错误", s.Show());
        s.Do("send btnClickSingleOK", "send clickBtnJuanZhen", "type InputJunZhenCopper 99999", "send clickBtn2Confirm");
        Assert.Contains("LabelContent: 银币不足", s.Until("银币不足"));
    }

    [Fact]
    public void TheJumpBoxOpensTheTypedPageCountingFromOne()
    {
        Session s = OpenLegion();
        // The typed page counts from 1: 2 opens 满员营 without the out-of-range tip, and 1 goes back
        // to 虎豹营.
        s.Do("type Input_Var 2", "send clickBtnPageGo");
        s.Until("Label_MingCheng: [ffffff]满员营");
        Assert.DoesNotContain("超出范围", s.Show());
        s.Do("type Input_Var 1", "send clickBtnPageGo");
        Assert.Contains("Label_MingCheng: [ffffff]虎豹营", s.Until("虎豹营"));
    }

    [Fact]
    public void ATabTappedBeforeTheLastTabsReplyStillFillsItsList()
    {
        Session s = CreateLegion();
        // Both tabs are sent without a wait between them. The tech list still has to fill from its
        // own reply.
        s.Do("send JTChengYuanOnClicked", "send JTKeJiOnClicked");
        Assert.Contains("VLabel_JinRiJuanZeng: [ffffff]1200/5000", s.Until("VLabel_MingCheng: [ffffff]军团攻击"));
    }
}
