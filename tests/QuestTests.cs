using System.Linq;
using Xunit;

[Collection("game")]
public class QuestTests
{
    private readonly StubServer server;

    public QuestTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    /// <summary>
    /// Returns only once the main list's first quest is on screen, so the tests can click rows
    /// right away.
    /// </summary>
    private static Session OpenQuests()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click btnTask", "wait 0.3");
        s.Until("Label: 招贤纳士");
        return s;
    }

    [Fact]
    public void MainQuestsListTheQuestsAreAcceptedAndCancelledAndTakingADoneQuestsRewardShowsTheResourcesAfter()
    {
        Session s = OpenQuests();
        string screen = s.Show();
        Assert.Contains("Label_VMingCheng: [ffffff]天命", screen);
        Assert.Contains("LabelButtonTask: 接受任务", screen);
        // The same button switches between accept and cancel. This quest's cancel sends 44102|1.
        s.Do("send clickBtnTask");
        Assert.Contains("LabelButtonTask: 取消任务", s.Until("取消任务"));
        s.Do("send clickBtnTask");
        Assert.Contains("LabelButtonTask: 接受任务", s.Until("LabelButtonTask: 接受任务"));
        Assert.Contains("44102|1", server.ReceivedSnapshot());

        // Quest 3 is done, so its button offers the reward instead. Taking it raises copper from
        // the city's starting 20000 to 21500.
        s.Do("click taskitem3/button");
        Assert.Contains("LabelButtonTask: 领取奖励", s.Until("领取奖励"));
        s.Do("send clickBtnTask");
        screen = s.Until("LabelCopper: 21500");
        Assert.Contains("LabelContent: 领取奖励成功", screen);
        Assert.Contains("LabelCopper: 21500", screen);
        Assert.Contains("44103|3", server.ReceivedSnapshot());
    }

    [Fact]
    public void DailyQuestsAreAcceptedCancelledFinishedForGoldAndRefreshed()
    {
        Session s = OpenQuests();
        s.Do("send MeiRiOnClicked");
        // The daily tab shows today's progress as 2 of 10.
        Assert.Contains("Label_VJinRiWanCheng: [00c0ff]2/10", s.Until("每日征收"));

        s.Do("send clickBtnTask");
        Assert.Contains("LabelButtonTask: 取消任务", s.Until("取消任务"));
        s.Do("send clickBtnTask");
        Assert.Contains("LabelButtonTask: 接受任务", s.Until("LabelButtonTask: 接受任务"));

        s.Do("send clickBtnTask");
        s.Until("取消任务");
        // Finishing at once asks to confirm a cost of 10 diamonds, and gold then drops from 100 to
        // 90.
        s.Do("send clickBtnFinishedNow");
        Assert.Contains("LabelContent: 您确定要花[7070ff]10钻石[-]完成任务?", s.Show());
        s.Do("send btnClickConfirm");
        Assert.Contains("LabelContent: 已成功完成任务", s.Until("已成功完成任务"));
        Assert.Contains("LabelGold: 90", s.Until("LabelGold: 90"));

        // Each reply takes the panel's one-shot handler away: the list that follows the tip comes first.
        s.Do("wait 1", "send btnClickSingleOK", "click taskitem102/button");
        s.Until("领取奖励");
        s.Do("send clickBtnTask");
        Assert.Contains("LabelContent: 领取奖励成功", s.Until("领取奖励成功"));
        Assert.Contains("LabelCopper: 21500", s.Until("LabelCopper: 21500"));

        s.Do("wait 1", "send btnClickSingleOK", "send clickBtnRefresh", "send btnClickConfirm");
        Assert.Contains("Label: 每日砸蛋", s.Until("每日砸蛋"));
        string[] received = server.ReceivedSnapshot();
        // Only the last six quest frames are compared, because the shared log still holds frames
        // from earlier tests. The "4410" filter keeps the accept, cancel, finish and reward
        // commands.
        Assert.Equal(new[] { "44101|101", "44102|101", "44101|101", "44104|101", "44103|102", "44302|0" },
            received.Where(f => f.StartsWith("4410") || f.StartsWith("44302")).TakeLast(6));
    }

    [Fact]
    public void GoldenEggsShowTheCountsAndHittingOneOrAllShowsTheAwards()
    {
        Session s = OpenQuests();
        s.Do("send ZaJinDanOnClicked");
        string screen = s.Until("Label_VDanShu: 7");
        Assert.Contains("Label_VChuiZiShu: 5", screen);

        s.Do("send clickBtnHitOne");
        // The expected label contains the two characters backslash and n, not line breaks.
        Assert.Contains("LabelContent: 获得奖励:\\n银币 x500\\n", s.Until("获得奖励"));
        s.Do("wait 1", "send btnClickSingleOK", "send clickBtnHitAll");
        // Hitting every egg first asks to confirm a 3-diamond cost, and the confirmed hit sends
        // 90102|2.
        Assert.Contains("LabelContent: 您确定花费[7070ff]3钻石[-]砸开全部金蛋", s.Show());
        s.Do("send btnClickConfirm");
        Assert.Contains("青铜剑 x1", s.Until("青铜剑"));
        Assert.Contains("90102|2", server.ReceivedSnapshot());
    }

    [Fact]
    public void AServerRefusalShowsItsMessage()
    {
        Session s = OpenQuests();
        s.Do("click taskitem2/button");
        s.Until("Label_VMingCheng: [ffffff]讨伐黄巾");
        s.Do("send clickBtnTask");
        // Quest 2 cannot be accepted before an earlier quest, and the server's refusal text is
        // shown in the tip.
        Assert.Contains("LabelContent: 请先完成前置任务", s.Until("请先完成前置任务"));

        s.Do("send btnClickSingleOK", "send ZaJinDanOnClicked", "wait 0.5", "send clickBtnHitTen");
        // The tip is dismissed before changing tabs; the ten-egg hit is then refused for lack of
        // hammers.
        Assert.Contains("LabelContent: 锤子不足", s.Until("锤子不足"));
    }

    [Fact]
    public void BackOnTheMainTabTheDailyQuestsAreGone()
    {
        Session s = OpenQuests();
        s.Do("send MeiRiOnClicked");
        s.Until("每日征收");
        s.Do("send ZhuXianOnClicked", "wait 0.5");
        // Going back to the main tab must replace the daily rows, not keep them below the main
        // list.
        Assert.DoesNotContain("每日征收", s.Until("Label: 招贤纳士"));
    }
}
