/*
 * Tests the play-time and recharge limits from the outside. Each test resets the engine, picks an
 * account name, an adult value and a guest flag, and then asserts what the model, the real-name
 * tool, the timers and the recharge panel report. Results that depend on the clock are compared
 * with Engine.Night or Engine.Today. The timer tests load HomeScene and drive frames with
 * Engine.Until or Player.Wait. The recharge tests build their panel by hand and press its confirm
 * button through onClick.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LimitTests
{
    /// <summary>
    /// Fresh runs first, so the name, adult value and guest flag set here are the only account
    /// state a test starts from.
    /// </summary>
    static void Account(string userName, string adult = null, bool youKe = false)
    {
        Engine.Fresh();
        PELROBEXUserInfoModel.userName = userName;
        PELROBEXUserInfoModel.adult = adult;
        PELROBEXShiMingTool.setYouKe(youKe);
    }

    [Fact]
    public void RealNameRulesForGuestsMinorsAndAdults()
    {
        Account("guest1", null, true);
        Assert.True(PELROBEXShiMingTool.isYouKe());
        // A guest gets 60 minutes a day and, like a minor, can play only outside the night hours.
        Assert.Equal(60, PELROBEXUserInfoModel.getMaxGameTime());
        Assert.Equal(!Engine.Night, PELROBEXShiMingTool.isLegalGameTime());

        Account("adult1", "3");
        Assert.True(PELROBEXUserInfoModel.getChengNian());
        // An adult value of "3" gives age 19 and "1" gives 9. The adult can play at any hour and
        // can still enter with 500 minutes already played today.
        Assert.Equal(19, PELROBEXUserInfoModel.getAge());
        Assert.True(PELROBEXShiMingTool.isLegalGameTime());
        PELROBEXUserInfo.saveInt(Engine.Today, 500);
        Assert.True(PELROBEXShiMingTool.canEnterGame());

        Account("minor1", "1");
        Assert.False(PELROBEXUserInfoModel.getChengNian());
        Assert.Equal(9, PELROBEXUserInfoModel.getAge());
        PELROBEXUserInfo.saveInt(Engine.Today, 89);
        Assert.False(PELROBEXShiMingTool.isChaoShi());
        Assert.Equal(!Engine.Night, PELROBEXShiMingTool.canEnterGame());
        // Worked through: 89 saved minutes plus the 2 minutes since startGameTime make 91. That is
        // one over the minor's 90, so isChaoShi turns true and entry is refused.
        PELROBEXShiMingTool.startGameTime = DateTime.Now.AddMinutes(-2);
        Assert.Equal(91, PELROBEXShiMingTool.getToDayYouXiShiChang());
        Assert.True(PELROBEXShiMingTool.isChaoShi());
        Assert.False(PELROBEXShiMingTool.canEnterGame());
        // saveTime adds the running session to today's total of 91, and the session count drops
        // back to 0.
        PELROBEXShiMingTool.saveTime();
        Assert.Equal(91, PELROBEXUserInfo.getInt(Engine.Today));
        Assert.Equal(0, PELROBEXShiMingTool.getThisTimeYouXiShiChang());

        // The eight digits after the first six are the birth date. For someone born on 1 January
        // 2010 the birthday has already passed this year, so the age is this year minus 2010.
        Assert.Equal(DateTime.Now.Year - 2010, PELROBEXShiMingTool.panDuanChengNianWithIdNumber("110101201001011234"));
        // A birthday one day short of 18 years ago still gives 17.
        string birthday = DateTime.Now.AddYears(-18).AddDays(1).ToString("yyyyMMdd");
        Assert.Equal(17, PELROBEXShiMingTool.panDuanChengNianWithIdNumber("110101" + birthday + "1234"));
    }

    [Fact]
    public void TestAccountsHaveTheirOwnLimits()
    {
        // This account counts as a guest even with adult "3". It has a limit of 60 and a separate
        // fake limit of 2.
        Account(PELROBEXUserInfoModel.youKeCeShiZhangHao, "3");
        Assert.True(PELROBEXShiMingTool.isYouKe());
        Assert.Equal(60, PELROBEXUserInfoModel.getMaxGameTime());
        Assert.Equal(2, PELROBEXUserInfoModel.getFakeMaxGameTime());

        // This account counts as a minor despite adult "3". Its limit is 180, and getLeftGameTime
        // gives 2.
        Account(PELROBEXUserInfoModel.qianZhiXiaXianZhangHao_180, "3");
        Assert.False(PELROBEXUserInfoModel.getChengNian());
        Assert.Equal(180, PELROBEXUserInfoModel.getMaxGameTime());
        Assert.Equal(2, PELROBEXShiMingTool.getLeftGameTime());

        // This account cannot enter at any hour, even as an adult.
        Account(PELROBEXUserInfoModel.noLegalTimeCeShiZhangHao, "3");
        Assert.False(PELROBEXShiMingTool.isLegalGameTime());
        Assert.False(PELROBEXShiMingTool.canEnterGame());
    }

    [Fact]
    public void HolidaysGiveMinorsMoreMinutes()
    {
        Account("minor2", "1");
        // The test rewrites the copy of this file that sits beside the test binaries, and the
        // finally block restores the original text for later tests.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "YuYan", "JieJiaRi.json");
        string holidays = File.ReadAllText(file);
        DateTime now = DateTime.Now;
        try
        {
            File.WriteAllText(file, "[]");
            Assert.Equal(90, PELROBEXUserInfoModel.getMaxGameTime());
            // One holiday entry dated today doubles a minor's limit from 90 to 180.
            File.WriteAllText(file, "[{\"year\":" + now.Year + ",\"month\":" + now.Month + ",\"day\":" + now.Day + ",\"des\":\"test\"}]");
            Assert.Equal(180, PELROBEXUserInfoModel.getMaxGameTime());
        }
        finally { File.WriteAllText(file, holidays); }
    }

    [Fact]
    public void GuestWindowLastsFifteenDays()
    {
        Account("guest2", null, true);
        Assert.False(PELROBEXShiMingTool.IsBanYueNeiYouKeDengLu());
        PELROBEXShiMingTool.saveBanYueStartTime();
        Assert.True(PELROBEXShiMingTool.IsBanYueNeiYouKeDengLu());
        DateTime d = DateTime.Now.AddDays(-14);
        // The start date is stored as year-month-day with no zero padding. A date 14 days back is
        // still inside the window.
        PlayerPrefs.SetString("startDate_BanYue", d.Year + "-" + d.Month + "-" + d.Day);
        Assert.True(PELROBEXShiMingTool.IsBanYueNeiYouKeDengLu());
        d = d.AddDays(-1);
        // Going back one more day, to 15 days, falls outside the window, and the check then clears
        // the stored key to an empty string.
        PlayerPrefs.SetString("startDate_BanYue", d.Year + "-" + d.Month + "-" + d.Day);
        Assert.False(PELROBEXShiMingTool.IsBanYueNeiYouKeDengLu());
        Assert.Equal("", PlayerPrefs.GetString("startDate_BanYue"));
    }

    [Fact]
    public void SpecialAccountTiers()
    {
        Account("mxwzh10001");
        Assert.True(PELROBEXUserInfoModel.isGaoJiZhangHao());
        Assert.False(PELROBEXUserInfoModel.isZhongJiZhangHao());
        Assert.Contains("mxwzh10001", PELROBEXUserInfoModel.GetAllSeniorAccounts());
        PELROBEXUserInfoModel.userName = "mxwzh10002";
        Assert.True(PELROBEXUserInfoModel.isZhongJiZhangHao());
        PELROBEXUserInfoModel.userName = "mxwzh10003";
        Assert.True(PELROBEXUserInfoModel.isDiJiZhangHao());
        Assert.False(PELROBEXUserInfoModel.isGaoJiZhangHao());
    }

    static void SaveTodayAndLoadHome(string userName, int minutes)
    {
        Engine.Fresh();
        PELROBEXUserInfoModel.userName = userName;
        // Today's minutes are written to disk, and the cached copy is dropped as in Fresh, so
        // HomeScene starts from the file. The scene then gets up to 2 seconds to show
        // QiangZhiPanel.
        PELROBEXUserInfo.saveInt(Engine.Today, minutes);
        PELROBEXUserInfo.saveJsonData();
        PELROBEXUserInfo.Exiet();
        Player.Load("HomeScene");
        Engine.Until(() => Player.Find("QiangZhiPanel") != null, 2);
        Player.Frame();
    }

    [Fact]
    public void TimerForcesExitAtTheLimitAndExitSavesAndQuits()
    {
        Engine.Fresh();
        // The name is set before the call so that getMaxGameTime, evaluated as the argument, gives
        // this account's limit. The helper then resets and sets the same name again.
        PELROBEXUserInfoModel.userName = "hhhyouxi";
        SaveTodayAndLoadHome("hhhyouxi", PELROBEXUserInfoModel.getMaxGameTime());
        Assert.Equal("00:30", Engine.Get<Text>("DingShiTimeText").text);
        // At night the curfew message takes the place of the time-limit text.
        string expected = Engine.Night ? "您是未成年人,按照有关规定，每日22点至次日8点，无法使用游戏。已经强制下线。" : XLDingShiCtr.getWenAn_qianZhiXiaXian();
        Assert.Equal(expected, Engine.Get<Text>("QiangZhiText").text);
        Assert.False(PELROBEXDingShi.faDong);
        Player.Command("click QiangZhiExitBtn");
        Assert.True(Player.quit);
        // Clicking exit writes an exiteTime entry and today's date into the save.
        string save = File.ReadAllText(LinSteamingAssetsCtr.GetSavePath());
        Assert.Contains("exiteTime", save);
        Assert.Contains(Engine.Today, save);
    }

    [Fact]
    public void TimerRemindsOnceAtThePlayTimeOfTestAccounts()
    {
        // One saved minute is enough for this test account to show the panel, yet its text reports
        // 30 minutes played.
        SaveTodayAndLoadHome("5555pppp4", 1);
        Assert.NotNull(Player.Find("QiangZhiPanel"));
        Assert.False(XLUserInfo.getRemaindOfThirtyMinutes());
        if (Engine.Night) return;
        Assert.Equal("您是未成年人,按照相关规定,您今日只能使用" + PELROBEXUserInfoModel.getMaxGameTime() + "分钟游戏。目前累计时间30分钟。", Engine.Get<Text>("QiangZhiText").text);
        Player.Command("click QiangZhiQueDingBtn");
        // Find sees only active objects, so null means the panel was hidden or destroyed.
        Assert.Null(Player.Find("QiangZhiPanel"));
    }

    [Fact]
    public void TimerStaysOneAcrossSceneLoadsAndExitStopsIt()
    {
        Engine.Home();
        // Reloading HomeScene keeps the same instance in share, and after LoadScene share still
        // holds a live object.
        XLDingShiCtr kept = XLDingShiCtr.share;
        Player.Load("HomeScene");
        Player.Frame();
        Assert.Same(kept, XLDingShiCtr.share);
        Player.Load("LoadScene");
        Assert.True(XLDingShiCtr.share);
        XLDingShiCtr.exiteGame();
        string stopped = Engine.Get<Text>("DingShiTimeText").text;
        // After exiteGame, 1.5 seconds of frames leave the shown time unchanged.
        Player.Wait(1.5f);
        Assert.Equal(stopped, Engine.Get<Text>("DingShiTimeText").text);
    }

    [Fact]
    public void SecondTimerCallsItsHookAndStopsAtTheLimit()
    {
        Engine.Fresh();
        int ticks = 0;
        PELROBEXDingShi.oneSecondPassAct = () => ticks++;
        Player.Load("HomeScene");
        // Until stops at the first tick, so the count is 1 unless two ticks land in one frame.
        Engine.Until(() => ticks > 0, 2);
        Assert.Equal(1, ticks);
        // Saving the full limit as today's minutes makes the next tick stop the timer, and no tick
        // comes in the 1.5 seconds after that.
        PELROBEXUserInfo.saveInt(Engine.Today, PELROBEXUserInfoModel.getMaxGameTime());
        Engine.Until(() => ticks > 1, 1.5);
        Assert.False(PELROBEXDingShi.faDong);
        int stopped = ticks;
        Player.Wait(1.5f);
        Assert.Equal(stopped, ticks);

        PELROBEXDingShi.fakeExite();
        Assert.Contains("exiteTime", File.ReadAllText(LinSteamingAssetsCtr.GetSavePath()));
        // fakeExite saves but keeps the default name. exiteGame, run after the save is deleted,
        // writes hhhyouxi.json with FirstLaunch and clears the name.
        Assert.Equal("hhhyouxi", PELROBEXUserInfoModel.userName);
        File.Delete(LinSteamingAssetsCtr.GetSavePath());
        PELROBEXDingShi.exiteGame();
        Assert.Contains("FirstLaunch", File.ReadAllText(Path.Combine(Application.persistentDataPath, "hhhyouxi.json")));
        Assert.Equal("", PELROBEXUserInfoModel.userName);
    }

    /// <summary>
    /// Builds the panel and its parts by hand and runs one frame; Recharge then reaches the panel
    /// through ChongZhiPanelCtr.share.
    /// </summary>
    static ChongZhiPanelCtr RechargePanel(string userName, string adult, bool youKe = false)
    {
        Account(userName, adult, youKe);
        ChongZhiPanelCtr panel = new GameObject("ChongZhiPanel").AddComponent<ChongZhiPanelCtr>();
        panel.descriptionText = new GameObject("Description").AddComponent<Text>();
        panel.quXiaoChongZhiButtton = new GameObject("Cancel").AddComponent<Button>();
        panel.queRenChongZhiButton = new GameObject("Confirm").AddComponent<Button>();
        panel.resultButton = new GameObject("Result").AddComponent<Button>();
        panel.chongZhiJieGuoTiShiPanel = new GameObject("ResultPanel");
        panel.chongZhiJieGuoTiShiResultText = new GameObject("ResultText").AddComponent<Text>();
        Player.Frame();
        return panel;
    }

    static string Recharge(int price, bool isCurrency = true)
    {
        ChongZhiPanelCtr.share.refreshSelf(price, "", isCurrency);
        // The confirm listeners are called directly, without a click, and the result text is read
        // at once.
        ChongZhiPanelCtr.share.queRenChongZhiButton.onClick.Invoke();
        return ChongZhiPanelCtr.share.chongZhiJieGuoTiShiResultText.text;
    }

    [Fact]
    public void RechargeConfirmsWithinTheLimits()
    {
        ChongZhiPanelCtr panel = RechargePanel("payer1", "1");
        int paid = 0;
        panel.chongZhiResultAct = (n) => paid++;
        Assert.Equal("充值成功", Recharge(30));
        // The month's total is kept under a key made of the year-month and chongZhiJinE.
        Assert.Equal(30, PELROBEXUserInfo.getInt(DateTime.Now.ToString("yyyy-MM") + "chongZhiJinE"));
        panel.resultButton.onClick.Invoke();
        // A second press does not run chongZhiResultAct again, and the panel ends up hidden.
        panel.resultButton.onClick.Invoke();
        Assert.Equal(1, paid);
        Assert.False(panel.gameObject.activeSelf);
        // 100 is above the 50 single-recharge limit the next test shows for this tier, yet a
        // non-currency exchange succeeds.
        Assert.Equal("交换成功", Recharge(100, false));
    }

    [Fact]
    public void RechargeRefusesGuestsYoungMinorsAndOverLimits()
    {
        RechargePanel("guest3", null, true);
        Assert.Equal("您当前是游客,按照相关规定,不能充值", Recharge(6));
        RechargePanel("child1", "0");
        Assert.Equal("您当前是8岁以下,按照有关规定,不能充值", Recharge(6));
        RechargePanel("minor3", "1");
        // For adult "1", a single recharge of 60 is over the 50 limit. Four recharges of 50 then
        // reach the 200 monthly limit, so 10 more is refused.
        Assert.StartsWith("您当前已满8-16岁,根据相关规定:单次充值不得超过50元", Recharge(60));
        Assert.Equal("充值成功", Recharge(50));
        Assert.Equal("充值成功", Recharge(50));
        Assert.Equal("充值成功", Recharge(50));
        Assert.Equal("充值成功", Recharge(50));
        Assert.Equal("您当前已满8-16岁, 根据相关规定；单次充值不得超过50元人民币，每月充值不能超过200元人民币。", Recharge(10));
        RechargePanel("minor4", "2");
        Assert.Equal("充值成功", Recharge(390));
        // Adult "2" has taken 390 this month, so 20 more would make 410, which is over 400.
        Assert.Equal("您当前已满16-18岁, 根据相关规定；单次充值不得超过100元人民币，每月充值不能超过400元人民币。", Recharge(20));
    }
}
