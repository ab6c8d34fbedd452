/*
 * Drives LoadScene and HomeScene through the player harness and checks splash progress, the
 * hand-off to Home, the single AdmobGA object, music, the privacy toggle, the login tip, the guide
 * mask and click routing. Each test starts from Engine.Fresh or Engine.Home, and waits for
 * asynchronous scene changes with Engine.Until.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void SplashStepsToHundredAndHides()
    {
        Engine.Fresh();
        Player.Load("LoadScene");
        Text percent = Engine.Get<Text>("BaiFenBiText");
        Image bar = Engine.Get<Image>("JinDu");
        // The splash must finish within 3.5 seconds; the bar fill is compared to 1 at three
        // decimals.
        Engine.Until(() => Player.Find("QiDongPanel") == null, 3.5);
        Assert.Null(Player.Find("QiDongPanel"));
        Assert.NotNull(Player.Find("LoadWaiting"));
        Assert.Equal("100%", percent.text);
        Assert.Equal(1f, bar.fillAmount, 3);
    }

    [Fact]
    public void LoadingBarFillsThenLoadsHomeScene()
    {
        Engine.Fresh();
        Player.Load("LoadScene");
        Image bar = Engine.Get<Image>("LoadWaiting");
        // Eight seconds are allowed for the bar to fill and the Home object to replace
        // LoadWaiting.
        Engine.Until(() => Player.Find("Home") != null, 8);
        Assert.Equal(1f, bar.fillAmount, 3);
        Assert.NotNull(Player.Find("Home"));
        Assert.Null(Player.Find("LoadWaiting"));
    }

    [Fact]
    public void LoadSceneTwiceKeepsOneAdmobGA()
    {
        Engine.Fresh();
        Player.Load("LoadScene");
        AdmobGA first = AdmobGA.load;
        Player.Load("LoadScene");
        // A frame is run because Unity destroys objects at the end of a frame. After it, the
        // static load must still be the first instance and the show listing must name AdmobGA
        // once.
        Player.Frame();
        Assert.Same(first, AdmobGA.load);
        string shown = Engine.Capture(() => Player.Command("show"), true);
        Assert.Single(shown.Split('\n'), l => l.Trim() == "AdmobGA");
    }

    [Fact]
    public void HomeMusicPlaysAndEscapeQuits()
    {
        Engine.Home();
        AudioSource music = Engine.Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Assert.Equal("music", music.clip.name);
        Assert.True(music.loop);
        Assert.Equal(0.5f, music.volume);
        // setYinLiang writes straight to the AudioSource volume, replacing the 0.5 default.
        PELROBEXPlayMusic.instance.setYinLiang(0.2f);
        Assert.Equal(0.2f, music.volume);
        Assert.False(Player.quit);
        Player.Command("key Escape");
        Assert.True(Player.quit);
    }

    [Fact]
    public void PrivacyPanelOpensClosesAndTickIsKept()
    {
        Engine.Home();
        Player.Command("click PrivacyBtn");
        Assert.NotNull(Player.Find("PrivacyPanel"));
        Player.Command("click PrivacyBackBtn");
        Assert.Null(Player.Find("PrivacyPanel"));
        Player.Command("click PrivacyToggle");
        Assert.Equal(1, PlayerPrefs.GetInt(SXPrivacyPolicy.privacyKey));
        // Reloading HomeScene and running a frame checks that the toggle reads its stored
        // PlayerPrefs value back as on; clicking again stores 0.
        Player.Load("HomeScene");
        Player.Frame();
        Assert.True(Engine.Get<Toggle>("PrivacyToggle").isOn);
        Player.Command("click PrivacyToggle");
        Assert.Equal(0, PlayerPrefs.GetInt(SXPrivacyPolicy.privacyKey));
    }

    [Fact]
    public void LoginTipClosesOnConfirm()
    {
        Engine.Home();
        Player.Command("click LoginTiShiQueDingBtn");
        Assert.Null(Player.Find("LoginTiShi"));
    }

    [Fact]
    public void GuidePanelCutsCircleAtItsTarget()
    {
        Engine.Home();
        MutiRect mask = Engine.Get<MutiRect>("YinDaoPanel");
        Vector3 circle = Assert.Single(mask.allCircles);
        // Expected centre is x = 0.5 + 100/800 = 0.625 and y = 0.5 + 50/600 ≈ 0.5833 with z 0.1,
        // all at four decimals, and only one circle is allowed.
        Assert.Equal(0.5f + 100f / 800, circle.x, 4);
        Assert.Equal(0.5f + 50f / 600, circle.y, 4);
        Assert.Equal(0.1f, circle.z, 4);
        Assert.True(mask.enabled);
    }

    [Fact]
    public void ClickOnBlockerReachesTestButtonUnderIt()
    {
        Engine.Home();
        // A click on Blocker must reach TestButton beneath it, which logs its own name.
        string log = Engine.Capture(() => Player.Command("click Blocker"));
        Assert.Contains("gameObject.name = TestButton", log);
    }

    [Fact]
    public void TestButtonLogsItsName()
    {
        Engine.Home();
        string log = Engine.Capture(() => Player.Command("click TestButton"));
        Assert.Contains("gameObject.name = TestButton", log);
    }
}
