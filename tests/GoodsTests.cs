/*
 * Drives the city's goods screens (warehouse, shop, reinforcement, merchant tab, treasure boxes
 * and recharge) through a Session by clicking buttons and sending UI messages, then reads the
 * rendered screen text and asserts on it. Until returns the screen once the given text is on it,
 * while Show returns the current screen at once, so a Show check proves the text appeared without
 * a server round trip. Every test builds its own Session, but the server comes from the shared
 * "game" collection fixture, so the frames it received pile up across tests. For that reason frame
 * counts are compared before and after an action rather than as absolute numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class GoodsTests
{
    /// <summary>
    /// Taken from the collection fixture, so frames received by earlier tests in the collection are
    /// still in its snapshot.
    /// </summary>
    private readonly StubServer server;

    public GoodsTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    /// <summary>
    /// Counts exact matches of a frame among everything the server has received so far; a count
    /// taken before an action and one taken after it give how many times that action sent the
    /// frame, e.g. 2 before a tap and 3 after means the tap sent it once.
    /// </summary>
    private int Sent(string frame)
    {
        return server.ReceivedSnapshot().Count(f => f == frame);
    }

    // The city's goods button opens the panel on its warehouse tab.
    private static Session OpenWarehouse()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnGood");
        // Waiting for the page label means the warehouse reply has been drawn, so callers act on a
        // loaded list rather than an empty one.
        s.Until("Label_Page: 1/2");
        return s;
    }

    [Fact]
    public void TheWarehouseListsTheStoredGoodsAndShowsAGoodsDetail()
    {
        Session s = OpenWarehouse();
        string screen = s.Show();
        // The position label shows used over total places, here 4 of 10; the sale test later
        // expects 3/10 and the purchase test 4/11 from this start.
        Assert.Contains("Label_PositionCount: 仓库位:[7070ff]4/10", screen);
        Assert.Contains("Label_Name: [0000ff]青铜剑", screen);
        Assert.Contains("Label_Lv: [ff0000]精良2星", screen);

        s.Do("click goodbtn2");
        screen = s.Until("VLabel_TimeLeft: 剩余");
        Assert.Contains("VLabel_MingCheng: [ff0000]乌骓马", screen);
        Assert.Contains("VLabel_TimeLeft: 剩余时间01:00:00", screen);
        Assert.Contains("VLabel_MaiChuJiaGe: [ff0000]800银币", screen);
        Assert.Contains("VLabel_JiangJiHuoDe: [ff0000]900银币", screen);
    }

    [Fact]
    public void TheShopListsItsGoodsAndBuysOne()
    {
        Session s = OpenWarehouse();
        // Counted before the tab tap, so the check below isolates the single request the tap
        // makes.
        int lists = Sent("15100|1|1|0|8");
        s.Do("send ShangDianOnClicked");
        string screen = s.Until("90000银币");
        Assert.Contains("Label_Name: [0000ff]钢刀", screen);
        Assert.Equal(lists + 1, Sent("15100|1|1|0|8"));

        s.Do("click goodbtn1");
        // Until returns the screen it waited on, so asserting on its result checks the price text
        // actually appeared.
        Assert.Contains("6VLabel_JiaGe: [0000ff]3000银币", s.Until("6VLabel_JiaGe: [0000ff]3000银币"));
        s.Do("send clickBtnBuy");
        // Waits for the copper label rather than the message, because copper is redrawn later; by
        // then the success message is on the same screen.
        Assert.Contains("LabelContent: 购买成功", s.Until("LabelCopper: 19000"));
        Assert.Contains("15102|1|12|1", server.ReceivedSnapshot());
    }

    [Fact]
    public void ReinforcingAnEquipmentShowsTheNewMagicAndReloadsTheList()
    {
        Session s = OpenWarehouse();
        s.Do("send QiangHuaOnClicked");
        s.Until("赤兔马");
        s.Do("click goodbtn0");
        Assert.Contains("VLabel_ShengJiJiaGe: [0000ff]1000银币", s.Until("VLabel_ShengJiJiaGe: [0000ff]1000银币"));
        // Counted after the detail is open, so only the reload that follows the reinforce adds to
        // it.
        int lists = Sent("39301|1|0|8");

        s.Do("send clickBtnReforce");
        string screen = s.Until("LabelToast: 升级成功");
        Assert.Contains("LabelToast: 升级成功 物品等级得到提升", screen);
        // The success rate label is redrawn separately from the toast, so it gets its own wait.
        Assert.Contains("当前升级成功率[7070ff]55%[-]", s.Until("55%"));
        Assert.Contains("39302|201|0|60", server.ReceivedSnapshot());
        Assert.Equal(lists + 1, Sent("39301|1|0|8"));
    }

    [Fact]
    public void TheMerchantTabShowsTheServersGoodAndMerchants()
    {
        Session s = OpenWarehouse();
        s.Do("send WeiPaiOnClicked");
        string screen = s.Until("LabelItemName: [");
        Assert.Contains("LabelItemName: [ffff00]汗血宝马", screen);
        Assert.Contains("LabelSoldPrice: [ffff00]1800", screen);
        // The reply names merchants 1, 2 and 5; merchant 3 is not in it.
        Assert.Equal("weipai5", GameObject.Find("spr5").GetComponent<UISprite>().spriteName);
        // Slot spr2 carries sprite "weipai1", so a slot's number need not match the sprite it
        // shows.
        Assert.Equal("weipai1", GameObject.Find("spr2").GetComponent<UISprite>().spriteName);
        Assert.Null(GameObject.Find("spr3").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ATreasureBoxShowsItsCountAndOpeningItShowsTheAwardAndTheResources()
    {
        // Starts from the city without opening the warehouse; the box panel has its own button.
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnleftBox");
        Assert.Contains("Label_GeShu: 3", s.Until("Label_GeShu: 3"));

        s.Do("send clickBtnOpenBox");
        string screen = s.Until("LabelItemName: [");
        Assert.Contains("LabelItemName: [0000ff]1000银币", screen);
        // Copper starts at 20000 in this setup, so the 1000 silver award gives 21000.
        Assert.Contains("LabelCopper: 21000", s.Until("LabelCopper: 21000"));
        Assert.Contains("46310|1", server.ReceivedSnapshot());
    }

    [Fact]
    public void RechargeShowsTheItemsAndTheirDetailAndTheUnpaidBillingGivesTheFailureTip()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnShop");
        Assert.Contains("labelName: 16,道具名称:王者令牌", s.Show());
        s.Do("click btnDaoju");
        Assert.Contains("道  具  名:天驱银", s.Until("neirong"));

        // Counted before the purchase; an unchanged count after the failed payment shows no update
        // request followed it.
        int updates = Sent("11102|");
        s.Do("send daojuBuy");
        string screen = s.Until("支付失败");
        Assert.Contains("LabelContent: 支付失败", screen);
        // One second lets any delayed follow-up arrive before the gold and frame count are
        // checked; gold stays at its starting 100.
        s.Do("wait 1");
        Assert.Contains("LabelGold: 100", s.Show());
        Assert.Equal(updates, Sent("11102|"));
    }

    [Fact]
    public void TheWarehouseSellsAfterConfirmingTakesOutTimedGoodsDegradesAndShowsTheServersRefusals()
    {
        Session s = OpenWarehouse();
        s.Do("click goodbtn0");
        s.Until("VLabel_MingCheng");
        // A frame passes before the tap, as for a player: the detail's close button starts in it.
        s.Do("wait 0.05", "send clickBtnSell");
        Assert.Contains("LabelContent: 您确定要将物品[0000ff][青铜剑][-]卖出么?", s.Show());
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelToast: 成功卖出物品,获得300银币", s.Until("成功卖出"));
        Assert.Contains("LabelCopper: 20300", s.Until("LabelCopper: 20300"));
        // Runs one frame beyond the twelve shrink frames so the hide step has happened before the
        // screen is read.
        for (int frame = 0; frame < 13; frame++)
        {
            EngineHost.Frame(); // the detail's Close shrinks it for 12 frames, then hides it
        }
        string screen = s.Show();
        // One place freed by the sale: 4/10 becomes 3/10, and the closed detail no longer shows a
        // name.
        Assert.Contains("仓库位:[7070ff]3/10", screen);
        Assert.DoesNotContain("VLabel_MingCheng", screen);

        // After the sale 皮甲 (102) is first: the server refuses it.
        s.Do("click goodbtn0");
        s.Until("VLabel_MingCheng: [ffffff]皮甲");
        s.Do("send clickBtnSell", "send btnClickConfirm");
        Assert.Contains("LabelContent: 该物品正在使用中,无法卖出", s.Until("无法卖出"));
        s.Do("send btnClickSingleOK", "send clickBtnDegrade");
        Assert.Contains("LabelContent: 该装备已是最低等级,无法降级", s.Until("无法降级"));

        // A bound good is neither sold nor degraded; a good without time left is not taken out.
        s.Do("send btnClickSingleOK", "click goodbtn2");
        s.Until("VLabel_MingCheng: [0000ff]玉戒指");
        // The sell frame for the bound good is counted before tapping; unchanged counts and no
        // degrade or take-out frames below show all three buttons stop in the client.
        int sells = Sent("39101|104|-1");
        s.Do("send clickBtnSell", "send clickBtnDegrade", "send clickBtnGet");
        Assert.Equal(sells, Sent("39101|104|-1"));
        Assert.DoesNotContain(server.ReceivedSnapshot(), f => f.StartsWith("39103|104|") || f.StartsWith("15101|104|"));

        // The timed good is taken out and the page reloaded.
        s.Do("click goodbtn1");
        s.Until("VLabel_MingCheng: [ff0000]乌骓马");
        // Counted before taking out, so the reload it triggers is the single extra page request;
        // the half-second wait gives that reload time to be sent.
        int pages = Sent("39100|0|8");
        s.Do("send clickBtnGet", "wait 0.5");
        Assert.Contains("15101|103|-1", server.ReceivedSnapshot());
        Assert.Equal(pages + 1, Sent("39100|0|8"));

        // The timed good stays selected after it is taken out, so the degrade goes to it.
        s.Do("send clickBtnDegrade");
        Assert.Contains("LabelToast: 降级成功,返还[00ff00]400银币[-]", s.Until("降级成功"));
    }

    [Fact]
    public void TheWarehousePagesUpAndDownWithinItsPagesAndBuysANewPlace()
    {
        Session s = OpenWarehouse();
        s.Do("send clickBtnPageDown");
        string screen = s.Until("Label_Page: 2/2");
        Assert.Contains("Label_Name: [ffffff]铁头盔", screen);
        s.Do("send clickBtnPageDown");
        // Checked with Show, not Until: the last-page message is raised by the client without
        // asking the server.
        Assert.Contains("当前就是最后一页!", s.Show());
        s.Do("send btnClickSingleOK", "send clickBtnPageUp");
        Assert.Contains("Label_Page: 1/2", s.Until("Label_Page: 1/2"));
        s.Do("send clickBtnPageUp");
        Assert.Contains("当前就是第一页!", s.Show());

        s.Do("send btnClickSingleOK", "send addStorePosition");
        Assert.Contains("您确定花费[7070ff]50钻石[-]增加一个仓库位置么?", s.Show());
        s.Do("send btnClickConfirm");
        // One more place turns 4/10 into 4/11, and 50 diamonds take gold from 100 to 50.
        Assert.Contains("Label_PositionCount: 仓库位:[7070ff]4/11", s.Until("4/11"));
        Assert.Contains("LabelGold: 50", s.Until("LabelGold: 50"));
    }

    [Fact]
    public void TheShopsRareGoodsAreFilteredAndTheServersRefusalShows()
    {
        Session s = OpenWarehouse();
        s.Do("send ShangDianOnClicked");
        s.Until("钢刀");
        s.Do("send WP_8OnClick");
        // The filter request replaces the list, so the ordinary goods shown before must be gone.
        string screen = s.Until("强化石");
        Assert.Contains("Label_Lv: [ff0000]20钻石", screen);
        Assert.DoesNotContain("钢刀", screen);
        Assert.Contains("15100|2|-1|0|8", server.ReceivedSnapshot());

        s.Do("click goodbtn0");
        // The detail shows 0 of 5 sold today, yet the server refuses the buy and its refusal is
        // what appears.
        Assert.Contains("每日限售0/5", s.Until("每日限售"));
        s.Do("send clickBtnBuy");
        Assert.Contains("LabelContent: 今日限售数量已售完", s.Until("已售完"));
        Assert.Contains("15102|2|21|1", server.ReceivedSnapshot());
    }

    [Fact]
    public void ReinforcingChecksTheCopperShowsNoGainAndRefusalsDegradesAndClearsTheCooldown()
    {
        Session s = OpenWarehouse();
        s.Do("send QiangHuaOnClicked");
        s.Until("赤兔马");

        s.Do("click goodbtn1");
        s.Until("VLabel_1MingCheng: [ffffff]皮甲");
        s.Do("send clickBtnReforce");
        // A failed reinforce still answers with a message and a refund of 750 silver.
        Assert.Contains("LabelContent: 强化失败,装备等级未提升,返还[00ff00]750银币[-]", s.Until("强化失败"));

        s.Do("send btnClickSingleOK", "click goodbtn2");
        s.Until("VLabel_ShengJiJiaGe: [ffff00]50000银币");
        s.Do("send clickBtnReforce");
        // Shown at once and with no 39302 frame for good 203: the copper check happens in the
        // client before any request.
        Assert.Contains("LabelContent: 银币不足!", s.Show());
        Assert.DoesNotContain(server.ReceivedSnapshot(), f => f.StartsWith("39302|203|"));

        s.Do("send btnClickSingleOK", "click goodbtn3");
        s.Until("VLabel_1MingCheng: [ff0000]赤兔马");
        s.Do("send clickBtnReforce");
        Assert.Contains("LabelContent: 装备已达最高等级", s.Until("最高等级"));

        s.Do("send btnClickSingleOK", "click goodbtn0");
        s.Until("VLabel_1MingCheng: [0000ff]青铜剑");
        s.Do("send clickBtnDegrade");
        Assert.Contains("LabelToast: 降级成功,返还[00ff00]400银币[-]", s.Until("降级成功"));
        // The list is reloaded after a degrade; the next request waits for it, as a one-shot
        // handler added meanwhile would take the reload's reply.
        s.Do("wait 0.5", "click goodbtn1");
        s.Until("VLabel_1MingCheng: [ffffff]皮甲");
        s.Do("send clickBtnDegrade");
        Assert.Contains("LabelContent: 该装备已是最低等级,无法降级", s.Until("无法降级"));

        s.Do("send btnClickSingleOK");
        // After the degrade and the refusal the reinforce cooldown is running, which is what makes
        // the clear button ask for diamonds.
        Assert.Contains("VLabel_ReforceCD: 冷却时间", s.Show());
        s.Do("send clickBtnClearCD");
        Assert.Contains("您确定花费[7070ff]10钻石[-]将等待时间清零么?", s.Until("将等待时间清零"));
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelGold: 90", s.Until("LabelGold: 90"));
        // Once cleared, the cooldown label is blank, and 10 diamonds take gold from 100 to 90.
        Assert.Contains("VLabel_ReforceCD: \n", s.Show());
        Assert.Contains("11301|7|0", server.ReceivedSnapshot());
    }

    [Fact]
    public void AnEmptyGoldBoxShowsNoneAndTheServersRefusalToOpenIt()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnleftBox");
        s.Until("Label_GeShu: 3");
        s.Do("send JinOnClicked");
        // Switching to the gold box redraws the name and count, here 0.
        Assert.Contains("Label_XiangZi: 金箱子", s.Until("Label_GeShu: 0"));
        Assert.Contains("Label_GeShu: 0", s.Show());
        s.Do("send clickBtnOpenBox");
        Assert.Contains("LabelContent: 金箱子数量不足", s.Until("数量不足"));
        // A refused open draws no award item.
        Assert.DoesNotContain("LabelItemName", s.Show());
    }

    [Fact]
    public void TheShopTappedBeforeTheWarehousesReplyStillListsItsGoods()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        // The shop tab is tapped 0.3 seconds after opening, without waiting for the warehouse
        // page; the shop's goods must still appear afterwards.
        s.Do("click btnGood", "wait 0.3", "send ShangDianOnClicked");
        Assert.Contains("Label_Name: [0000ff]钢刀", s.Until("90000银币"));
    }
}
