/*
 * Drives the client through the campaign against the stub server, from the city's campaign button
 * through the map of powers and one power's armies into battles and battle reports. Each test
 * starts a Session, types actions, waits until a text shows in the screen dump and checks both the
 * screen and the frames the client sent. Frames are read from the server's Received list from a
 * count taken earlier, so frames left by other tests in the collection do not count. Battle tests
 * also read the battle controller's script and animators.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the "game" collection do not run in parallel with each other and share the collection's
/// fixture, so the server's Received list keeps growing across tests.
/// </summary>
[Collection("game")]
public class CampaignTests
{
    private readonly StubServer server;

    public CampaignTests(StandIns standIns)
    {
        server = standIns.Server;
    }

    // From the city through the campaign map into a power's armies.
    private static string EnterPower(Session s, int power)
    {
        // Waiting for "zzcity1: 1." holds until the first power's label has text; the screen is
        // returned once Label_DengJi shows.
        s.EnterCityAsTester();
        s.Do("click zz_go");
        s.Until("zzcity1: 1.");
        s.Do("click zzcity" + power);
        return s.Until("Label_DengJi");
    }

    // An army icon on the power's map (the map's icons hold the Background sprite), null if none.
    private static GameObject MapIcon(string name)
    {
        // A grid entry can carry the same name as a map icon (zzarmy1004 has an icon child but no
        // Background), so the Background child tells the two apart.
        return EngineHost.LiveObjects().FirstOrDefault(go => go.name == name
            && Enumerable.Range(0, go.transform.childCount).Any(i => go.transform.GetChild(i).name == "Background"));
    }

    // The battle's script still to play: collections split by " / ", each action as type:posi>defPosi:data or name.
    private static string Script()
    {
        // For example "1:11>21:" is an action of type 1 from position 11 to 21 with no data; when
        // data is null the action's name is shown instead.
        return string.Join(" / ", PkSoldierContainerControl.pscc.animations.Select(c => string.Join(",",
            c.actions.Select(a => a.type + ":" + a.posi + ">" + a.defPosi + ":" + (a.data ?? a.name)))));
    }

    // Names of the animations playing in the battle whose library name starts with prefix.
    private static List<string> Playing(string prefix)
    {
        // Only animators with a library are counted, so a prefix of "zzpksoilder" counts the
        // soldiers on the field.
        return PkSoldierContainerControl.pscc.GetComponentsInChildren<tk2dSpriteAnimator>()
            .Where(a => a.Library != null && a.Library.name.StartsWith(prefix))
            .Select(a => a.Library.name).ToList();
    }

    // What the client sent since the count given.
    private string[] SentSince(int count)
    {
        // Skip keeps only the frames at index count and later; a count past the end gives an empty
        // array.
        return server.ReceivedSnapshot().Skip(count).ToArray();
    }

    [Fact]
    public void TheCampaignButtonOpensTheMapWithThePowersTheServerOpened()
    {
        // Counted before the session starts, so every frame of this session, login included, falls
        // after it.
        int before = server.ReceivedSnapshot().Length;
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click zz_go");
        string screen = s.Until("zzcity1: 1.");
        Assert.Contains("zzcity1: 1.利斯沼泽", screen);
        Assert.Contains("zzcity2: 2.斯多森林", screen);
        // The third power's label stays empty because the server's reply does not open it.
        Assert.Contains("zzcity3: \n", screen);
        Assert.Contains("scene: s_zhenzhan\n", screen);
        Assert.Contains("33200|", SentSince(before));
    }

    [Fact]
    public void APowersArmiesStandAtTheirPositionsAndAttackingOneOpensTheBattle()
    {
        int before = server.ReceivedSnapshot().Length;
        Session s = new Session();
        string screen = EnterPower(s, 1);
        Assert.Contains("33100|1", SentSince(before));
        Assert.Contains("LabelName: 山贼营地", screen);
        Assert.Contains("Labelcomplete: 征服可获取军功:50", screen);
        Assert.Contains("Label_Lv: Lv:5[已通关]", screen);
        Assert.DoesNotContain("LabelContent", screen);
        Assert.Equal(new Vector3(-80, -40, 0), MapIcon("zzarmy1002").transform.localPosition);
        Assert.Equal(new Vector3(120, 60, 0), MapIcon("zzarmy1003").transform.localPosition);

        // The detail panel is read with Show rather than Until, so "wait 0.5" leaves it time to
        // fill.
        s.Do("click zzarmy1002/Background", "wait 0.5");
        screen = s.Show();
        Assert.Contains("LabelType: 精英部队:", screen);
        Assert.Contains("LabelNumber: 2/10", screen);
        Assert.Contains("LabelLostGoods: 铁剑", screen);

        s.Do("click btnAttack");
        screen = s.Until("scene: s_zzpk");
        Assert.Contains("AttackerName: Lv20tester", screen);
        Assert.Contains("DefenderName: Lv8山贼营地", screen);
        // The attack frame carries the army id 1002 and a second body of 0.
        Assert.Contains("33101|1002|0", SentSince(before));
    }

    [Fact]
    public void BattleReportsListTheFightsAndOpeningOneReplaysIt()
    {
        int before = server.ReceivedSnapshot().Length;
        Session s = new Session();
        EnterPower(s, 1);
        s.Do("click zzarmy1002/Background", "wait 0.5", "click btnReport");
        string screen = s.Until("LabelItem: tester(Lv18)");
        Assert.Contains("labelTitle: 山贼营地 战报", screen);
        Assert.Contains("LabelItem: tester(Lv20) 击败 山贼营地(Lv8)", screen);
        Assert.Contains("LabelItem: tester(Lv18) 败于 山贼营地(Lv8)", screen);
        Assert.DoesNotContain("LabelJyungong", screen);
        Assert.Contains("33104|1002", SentSince(before));

        // Replaying the first report sends 33105 with that report's id, 5001.
        s.Do("click battleReportItem0/btnReport");
        Assert.Contains("DefenderName: Lv8山贼营地", s.Until("scene: s_zzpk"));
        Assert.Contains("33105|5001", SentSince(before));
    }

    [Fact]
    public void WatchingABattlePlaysEachActionThenShowsTheResultAndReturnsToTheCampaign()
    {
        Session s = new Session();
        EnterPower(s, 1);
        // Counted after entering the power, so the 33100|1 checked at the end can only come from
        // the return to the army screen.
        int before = server.ReceivedSnapshot().Length;
        s.Do("click zzarmy1002/Background", "wait 0.5", "click btnAttack");
        s.Until("scene: s_zzpk");
        Assert.Equal(4, Playing("zzpksoilder").Count);
        Assert.Equal(new[] { "11", "14", "21", "22" }, PkSoldierContainerControl.pscc.teams.Select(t => t.posi).ToArray());
        // Each action: the attack, the hit, the damage taken and its number, a pause; a skill shows its name and light.
        Assert.Equal("1:11>21: / 3:21>21:SK_PT / 2:21>21:180,34:21>21:180 / "
            + " / 1:21>11: / 3:11>11:SK_PT / 2:11>11:60,34:11>11:60 / "
            + " / 1:14>22: / 4:14>:SK_MJZX,3:22>:SK_MJZX / 3:22>22:SK_PT / 2:22>22:200,34:22>22:200 / "
            + " / 1:11>21: / 3:21>21:SK_PT / 2:21>21:120,34:21>21:120 / ", Script());

        // Leaving is refused while the battle still plays.
        s.Do("send onBtnReturn", "send onBtnSpeed");
        // Both the return and the speed button were sent while the script still played, and the
        // scene has not changed.
        Assert.Contains("scene: s_zzpk", s.Show());
        foreach (string damage in new[] { "-180", "-60", "-200", "-120" })
        {
            // The damages are waited for in the order the script plays them (-180, -60, -200,
            // -120), matching the data of its type 2 actions.
            Assert.Contains(": " + damage + "\n", s.Until(": " + damage + "\n"));
        }
        string screen = s.Until("DlgLabelBonus: 战利品");
        Assert.Contains("DlgLabelAttacker: 我方损失:60", screen);
        Assert.Contains("DlgLabelDefender: 敌方损失:500", screen);
        Assert.Contains("DlgLabelBonus: 战利品:钻石:5           军功50", screen);
        // The winner's picture stays, the loser's is taken away; the defenders have fallen.
        Assert.NotNull(GameObject.Find("DlgSprResultText"));
        Assert.Null(GameObject.Find("DlgSprResultText1"));
        // Only the attackers at 11 and 14 remain; the defenders at 21 and 22 have left the teams.
        Assert.Equal(new[] { "11", "14" }, PkSoldierContainerControl.pscc.teams.Select(t => t.posi).ToArray());

        s.Do("send onBtnReturn");
        s.Until("scene: s_zhenzhan_detail_11");
        Assert.Contains("LabelName: 山贼营地", s.Until("LabelName: 山贼营地"));
        Assert.Contains("33100|1", SentSince(before));
    }

    [Fact]
    public void ServerErrorsOfThePowerTheAttackAndTheReportsShowTheirMessages()
    {
        Session s = new Session();
        s.EnterCityAsTester();
        s.Do("click zz_go");
        s.Until("zzcity1: 1.");
        s.Do("click zzcity3");
        string screen = s.Until("LabelContent: 该势力尚未开放");
        Assert.Contains("LabelContent: 该势力尚未开放", screen);
        Assert.Contains("scene: s_zhenzhan\n", screen);

        s.Do("click zzcity1");
        s.Until("Label_DengJi");
        s.Do("click zzarmy1003/Background", "wait 0.5", "click btnAttack");
        Assert.Contains("LabelContent: 请先击败山贼营地", s.Until("请先击败"));
        s.Do("click zzarmy1003/Background", "wait 0.5", "click btnReport");
        Assert.Contains("LabelContent: 暂无战报", s.Until("暂无战报"));
        s.Do("click zzarmy1002/Background", "wait 0.5", "click btnReport");
        s.Until("LabelItem");
        s.Do("click battleReportItem1/btnReport");
        screen = s.Until("战报已过期");
        Assert.Contains("LabelContent: 战报已过期", screen);
        Assert.Contains("scene: s_zhenzhan_detail_11", screen);
    }

    [Fact]
    public void APowerRefusedWithNoMessageClosesTheProgressBar()
    {
        // The body runs with 33100.json answered as r=1 and an m without a message; the stub's
        // Finish keeps that r, so the client gets a refusal with nothing to show.
        Session.WithReplies(server, () =>
        {
            Session s = new Session();
            s.EnterCityAsTester();
            s.Do("click zz_go");
            s.Until("zzcity1: 1.");
            // The bar is taken before the click so that its state can be checked after the
            // refusal.
            GameObject bar = GameObject.FindGameObjectWithTag("zzBigMap").GetComponent<ZhenZhanControl>().panelProgressbar;
            int before = server.ReceivedSnapshot().Length;
            s.Do("click zzcity3");
            // No text appears on screen for this refusal, so the test waits for the frame 33100|3
            // itself, then gives the client a second to handle the reply.
            s.UntilReceived(server, before, "33100|3");
            s.Do("wait 1");
            Assert.False(bar.activeSelf);
            Assert.Contains("scene: s_zhenzhan\n", s.Show());
        },
        "33100.json", "{\"r\":1,\"m\":{}}");
    }

    [Fact]
    public void AnArmyOfTheLegionTypeIsAttackedWith34100AndItsFightIsShown()
    {
        int before = server.ReceivedSnapshot().Length;
        Session s = new Session();
        EnterPower(s, 1);
        // Type 5 has no icon on the map; the army grid holds it.
        Assert.Null(MapIcon("zzarmy1004"));
        // The legion-type army is clicked through its grid entry's icon child, as it has no map
        // icon.
        s.Do("click zzarmy1004/icon", "wait 0.5");
        Assert.Contains("LabelType: 军团部队:", s.Show());
        s.Do("click btnAttack");
        Assert.Contains("AttackerName: Lv20tester", s.Until("scene: s_zzpk"));
        Assert.Contains("34100|1004", SentSince(before));
    }

    [Fact]
    public void BackFromABattleEachArmyScreenShowsThePowerItCameFrom()
    {
        int before = server.ReceivedSnapshot().Length;
        Session s = new Session();
        EnterPower(s, 2);
        s.Until("森林斥候");
        // The three army screens each ask for the power (33100); an attack before all replies came takes one.
        s.Do("wait 1", "send btnClickAttack");
        s.Until("scene: s_zzpk");
        Assert.Contains("33101|2001|0", SentSince(before));
        int back = server.ReceivedSnapshot().Length;
        s.Do("send onBtnResult", "send onBtnReturn");
        s.Until("scene: s_zhenzhan_detail_11");
        s.Do("wait 1");
        // Every 33100 sent after the return must ask for power 2, the one the battle came from,
        // never power 1.
        string[] asked = server.ReceivedSnapshot().Skip(back).Where(f => f.StartsWith("33100|")).ToArray();
        Assert.NotEmpty(asked);
        Assert.All(asked, f => Assert.Equal("33100|2", f));

        // After a replayed report too, the army grid is filled again.
        s.Do("wait 1", "send btnClose");
        s.Until("zzcity1: 1.");
        s.Do("click zzcity1");
        s.Until("Label_DengJi");
        s.Do("click zzarmy1002/Background", "wait 0.5", "click btnReport");
        s.Until("LabelItem");
        s.Do("click battleReportItem0/btnReport");
        s.Until("scene: s_zzpk");
        s.Do("send onBtnResult", "send onBtnReturn");
        s.Until("scene: s_zhenzhan_detail_11");
        Assert.Contains("Label_Name: 山贼营地", s.Until("Label_Name: 山贼营地"));
    }
}
