/*
 * Drives the HUD's reward panels (cash stages, the double-earnings boost, the gift bird, the
 * offline reward and the coin-fly effect) on a fresh scene per test, tapping UI paths and
 * advancing the engine clock. Coins, diamonds, buffs and saved prefs are then read back from the
 * shared config. The static accessors look up the current land in ConfigManager.CurUseConfig on
 * every call, so nothing goes stale after a tap. Most tests call Start, which builds the scene and
 * waits for a rewarded video, before tapping any ad-gated button. Freeze and Grant make coin
 * deltas exact by stopping earnings and comparing totals before and after a tap.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class PanelTests
{
    /// <summary>
    /// Coins and Land re-read the current land index on each call, so they follow a land switch or
    /// a reloaded config.
    /// </summary>
    static BigInt Coins => ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin;
    static LandData Land => ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land;
    static int Dia { get => ConfigManager.CurUseConfig.Diamond; set => ConfigManager.CurUseConfig.Diamond = value; }
    static string T(int id) => ConfigManager.ClientLanguageConfig[id].describe;
    /// <summary>
    /// True only when the path exists under UiRoot and is active with all its parents; a missing
    /// path counts as off.
    /// </summary>
    static bool On(string p) => GameObject.Find("UiRoot").transform.Find(p)?.gameObject.activeInHierarchy == true;
    const string Bird = "UiRolePanel/RanAniRoot/SpAni";

    /// <summary>
    /// Ads asserts that a video has loaded, so a test fails here rather than at its first video
    /// tap.
    /// </summary>
    static void Start()
    {
        Scene.New();
        Ads();
    }

    // The ad config fetch ends in real time, then the first network fills in ~2 s. Skip tests leave
    // facebook unfilled and skip admob's video.
    static void Ads(bool fb = true)
    {
        // The no-fill entry is added before the wait, so that network is already refused when
        // filling begins.
        if (!fb) StandIn.AdFill.NoFill.Add("facebook");
        // Zero-length steps with a 5 ms real sleep let the real-time fetch finish without moving
        // game time; the loop gives up after 30 s of wall clock and the assert below reports it.
        for (var w = Stopwatch.StartNew(); !Scene.Logged("AdMgr getArr()") && w.ElapsedMilliseconds < 30000; Thread.Sleep(5)) Engine.Step(0);
        // Then up to 500 steps of 0.02 s, ten seconds of game time, for the roughly two-second
        // fill.
        for (int i = 0; i < 500 && !AdMgr.Instance.IsRewardVideoAdLoaded; i++) Engine.Step(0.02f);
        Assert.True(AdMgr.Instance.IsRewardVideoAdLoaded);
        // Skip is set only after the load, so the waits above run the same for both kinds of test.
        StandIn.AdFill.Skip = !fb;
    }

    /// <summary>
    /// Zeroes the land's earnings and recomputes the total, so coins change only through taps;
    /// tests call it before any delta that spans game time.
    /// </summary>
    static void Freeze()
    {
        Land.Earn = "0";
        GameManager.Self.UpdateAllBuildEarn();
    }

    // Taps a button that grants at once and checks the coins it added.
    static void Grant(string bt, int add, float wait = 0)
    {
        // With wait left at 0, no income accrues between the two reads; callers that pass a wait
        // for a video grant freeze earnings first.
        BigInt c = Coins;
        Scene.Tap(bt);
        Engine.Run(wait);
        Assert.Equal(c + add, Coins);
    }

    [Fact]
    public void CashStages()
    {
        Start();
        // Opens the cash panel and checks three things: the amount is 2.16M at every stage, the
        // button shows that stage's label, and the cost label appears only when a cost is given.
        void Open(string bt, string cost)
        {
            Scene.Tap("UiRolePanel/Bt_Cash");
            Engine.Run(0.4f);
            Assert.Equal("2.16M", Scene.Text("UiCash/BtBg0/Money"));
            Assert.Equal(bt, Scene.Text("UiCash/Bt_Get/Label"));
            Assert.Equal(cost != null, On("UiCash/BtBg0/CoinLb"));
            if (cost != null) Assert.Equal(cost, Scene.Text("UiCash/BtBg0/CoinLb"));
        }
        // Stage 0 is free with cost 0, stage 1 shows no cost label, and stages 2 and 3 cost 10
        // diamonds each, 500 to 490 to 480.
        Open(T(7), "0");
        Grant("UiCash/Bt_Get", 2160000);
        Assert.Equal("2.16M", Scene.Text("UiBuildMoneyAni/Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("CashIndex"));
        Assert.False(On("UiCash"));
        Assert.True(Scene.Logged("play panelclose"));

        Open(T(31), null);
        Grant("UiCash/Bt_Get", 2160000);
        Assert.Equal(2, PlayerPrefs.GetInt("CashIndex"));
        Assert.False(On("UiCash"));

        Open(T(6), "10");
        Grant("UiCash/Bt_Get", 2160000);
        Assert.Equal(490, Dia);
        Assert.Equal(3, PlayerPrefs.GetInt("CashIndex"));

        // With two buffs of index 99 in place, the fourth grant removes exactly one of them and
        // hides the cash button.
        Land.Buflist.Add(new BufItem(99, 0, 0, 0, 0, 1, 0));
        Land.Buflist.Add(new BufItem(99, 0, 0, 0, 0, 1, 0));
        Open(T(6), "10");
        Grant("UiCash/Bt_Get", 2160000);
        Assert.Equal(480, Dia);
        Assert.Equal(4, PlayerPrefs.GetInt("CashIndex"));
        Assert.False(On("UiRolePanel/Bt_Cash"));
        Assert.Single(Land.Buflist, b => b.BufIndex == 99);
        Assert.False(On("UiCash"));
    }

    [Fact]
    public void CashRefusals()
    {
        // Ads is not called here, so no video is loaded when stage 1 is tapped, and the panel
        // answers with the T(42) tip.
        Scene.New();
        Freeze();
        PlayerPrefs.SetInt("CashIndex", 1);
        Scene.Tap("UiRolePanel/Bt_Cash");
        Grant("UiCash/Bt_Get", 0);
        Assert.Equal(T(42), Scene.Text("UiTip/Label"));
        // Once a video loads with skip on, the skipped view shows T(1), pays nothing, and keeps
        // both the stage and the panel.
        Ads(false);
        Grant("UiCash/Bt_Get", 0, 0.2f);
        Assert.Equal(T(1), Scene.Text("UiAdvancedTip/LbText"));
        Assert.Equal(1, PlayerPrefs.GetInt("CashIndex"));
        Assert.True(On("UiCash"));

        PlayerPrefs.SetInt("CashIndex", 2);
        // Nine diamonds is below the cost of 10. Each refusal's left button dismisses the prompt,
        // and only the third dismissal opens UiTipPrize.
        Dia = 9;
        for (int i = 1; i <= 3; i++)
        {
            Grant("UiCash/Bt_Get", 0);
            Assert.Equal(T(2), Scene.Text("UiAdvancedTip/LbText"));
            Scene.Tap("UiAdvancedTip/Bt_Left");
            Assert.Equal(i == 3, On("UiTipPrize"));
        }
        Assert.Equal(9, Dia);
        Assert.Equal(2, PlayerPrefs.GetInt("CashIndex"));
        // The right button of the same prompt opens the shop and closes the cash panel.
        Scene.Tap("UiCash/Bt_Get");
        Scene.Tap("UiAdvancedTip/Bt_Right");
        Assert.True(On("UiShop"));
        Assert.False(On("UiCash"));
    }

    [Fact]
    public void DoubleCashVideoAndCountdown()
    {
        Start();
        Scene.Tap("UiRolePanel/Bt_Double");
        // Root0 is the offer before any boost, and Root1 is the view of a running boost.
        Assert.True(On("UiDoubleCash/Root0"));
        Assert.False(On("UiDoubleCash/Root1"));
        Assert.Equal(string.Format(T(71), 2), Scene.Text("UiDoubleCash/Root0/Label3"));
        Scene.Tap("UiDoubleCash/Root0/Button_green");
        // The video adds one buff of index 1 at x2 with a total of 4320000. The timer shows
        // 11:59:59 one second later, so that total counts as twelve hours. Earnings double from
        // 200 to 400.
        BufItem b = Land.Buflist.Single(x => x.BufIndex == 1);
        Assert.Equal(2, b.BufUpClient);
        Assert.Equal(4320000, b.TotalTime);
        Assert.Equal((new BigInt(400), "400/s"), (GameManager.Self.AllBuildEarn, Scene.Text("UiRolePanel/Earn/Label")));
        Assert.False(On("UiDoubleCash/Root0"));
        Assert.True(On("UiDoubleCash/Root1"));
        Assert.Equal("X2", Scene.Text("UiDoubleCash/Root1/Label4"));
        Assert.Equal("100", Scene.Text("UiDoubleCash/Root1/Button_buy/Label2"));
        Engine.Run(1);
        Assert.Equal("11:59:59", Scene.Text("UiDoubleCash/Root1/LbTime"));

        // Setting the run to 250 short of the end leaves 1.5 s after one second, shown as 00:01.
        // Two more seconds expire the buff, which removes it and restores earnings to 200.
        b.HaveRunTime = b.TotalTime - 250;
        Engine.Run(1);
        Assert.Equal("00:01", Scene.Text("UiDoubleCash/Root1/LbTime"));
        Engine.Run(2);
        Assert.Empty(Land.Buflist);
        Assert.Equal(new BigInt(200), GameManager.Self.AllBuildEarn);
        Assert.True(On("UiDoubleCash/Root0"));
        Assert.False(On("UiDoubleCash/Root1"));
    }

    [Fact]
    public void DoubleCashDiamonds()
    {
        Start();
        // A boost already at x2 is added directly, without the video.
        BufItem b = new BufItem(1, 4320000, 3, 1, 2000000, 2, 2880000);
        Land.Buflist.Add(b);
        Dia = 50;
        Scene.Tap("UiRolePanel/Bt_Double");
        const string buy = "UiDoubleCash/Root1/Button_buy";
        Scene.Tap(buy);
        // 50 diamonds is below the price of 100, so the panel shows a prompt, takes nothing and
        // does not raise the boost.
        Assert.Equal(T(2), Scene.Text("UiAdvancedTip/LbText"));
        Assert.Equal(50, Dia);
        Assert.Equal(2, b.BufUpClient);

        // At 1000 diamonds the raise costs 100 and lifts the multiplier to 3, so earnings become
        // 200 x 3 = 600. The raise count 3 is saved and the next price, 200, is shown.
        Dia = 1000;
        Scene.Tap(buy);
        Assert.Equal(900, Dia);
        Assert.Equal(3, b.BufUpClient);
        Assert.Equal(3, PlayerPrefs.GetInt("addCashBufNub_2"));
        Assert.Equal("200", Scene.Text(buy + "/Label2"));
        Assert.Equal("X3", Scene.Text("UiDoubleCash/Root1/Label4"));
        Assert.Equal("x3", Scene.Text("UiRolePanel/Bt_Double/Lb1"));
        Assert.Equal(new BigInt(600), GameManager.Self.AllBuildEarn);

        // The price stops at 500.
        PlayerPrefs.SetInt("addCashBufNub_2", 7);
        // With a count of 7 the raise costs the capped 500 (900 - 500 = 400), and the next price
        // stays 500.
        b.BufUpClient = 7;
        Scene.Tap(buy);
        Assert.Equal(400, Dia);
        Assert.Equal(8, b.BufUpClient);
        Assert.Equal("500", Scene.Text(buy + "/Label2"));
        // No raise past x100.
        b.BufUpClient = 100;
        Dia = 1000;
        Scene.Tap(buy);
        Assert.Equal(1000, Dia);
        Assert.Equal(T(49), Scene.Text("UiTip/Label"));

        // A video on the running boost gives back a third of its time.
        int run = b.HaveRunTime;
        Scene.Tap("UiDoubleCash/Root1/Button_green");
        // 1440000 is a third of the 4320000 total.
        Assert.Equal(run - 1440000, b.HaveRunTime);
    }

    [Fact]
    public void GiftBird()
    {
        Start();
        // The bird offers 720K on close, or five times that, 3.6M, through the video. The panel
        // and the bird are both gone 1.1 s after the grant.
        Scene.Tap(Bird);
        Assert.Equal("720K", Scene.Text("UiFlyChoose/Money"));
        Assert.Equal("3.6M", Scene.Text("UiFlyChoose/Label"));
        Grant("UiFlyChoose/Info0/Bt_Get", 3600000);
        Engine.Run(1.1f);
        Assert.False(On("UiFlyChoose"));
        Assert.False(On(Bird));

        // A skipped video grants nothing and leaves the offer open; closing it collects.
        Scene.New();
        Ads(false);
        Scene.Tap(Bird);
        Freeze();
        Grant("UiFlyChoose/Info0/Bt_Get", 0, 0.2f);
        Assert.Equal(T(1), Scene.Text("UiAdvancedTip/LbText"));
        Assert.True(On("UiFlyChoose"));
        // a second tap while it closes grants nothing more
        Grant("UiFlyChoose/Bt_Close", 720000);
        Grant("UiFlyChoose/Bt_Close", 0, 1.1f);
        Assert.False(On("UiFlyChoose"));
        Assert.False(On(Bird));
    }

    [Fact]
    public void OfflineReward()
    {
        const string key = "OfflineTime", ad = "UiOffline/Button_green", cost = "UiOffline/Button_Next";
        // Ago stores a quit time one hour back, in the key the panel reads at start or on resume.
        void Ago() => PlayerPrefs.SetString(key, (ConfigManager.GetCurrentTimeUnix() - 3600).ToString());
        // The panel's figures for the hour away (the clock may tick a second in between).
        int Shown()
        {
            // The panel clears the stored time once it has shown.
            Assert.Equal("", PlayerPrefs.GetString(key));
            Assert.True(On("UiOffline"));
            string t = Scene.Text("UiOffline/Bg/Label2");
            Assert.StartsWith("1:00:0", t);
            // Label2 reads 1:00:0X, and Substring(5) gives 0X, so X is the seconds past the hour.
            // At 200 per second, 1:00:01 gives 200 x 3601 = 720200.
            int earn = 200 * (3600 + int.Parse(t.Substring(5)));
            Assert.Equal(new BigInt(earn).GetUnitText(), Scene.Text("UiOffline/Bg/Bg_qian/Label2"));
            Assert.Equal(new BigInt(earn * 2).GetUnitText(), Scene.Text(ad + "/Lb_Coin"));
            Assert.Equal(new BigInt(earn * 3).GetUnitText(), Scene.Text(cost + "/Lb_Coin"));
            return earn;
        }
        int Away()
        {
            // Pausing writes the quit time, checked as non-empty, and Ago then moves it back an
            // hour before the resume.
            Engine.Pause(true);
            Assert.NotEqual("", PlayerPrefs.GetString(key));
            Ago();
            Engine.Pause(false);
            Engine.Run(1.1f);
            return Shown();
        }
        // At start, from a time stored at the last quit; the video button waits for an ad.
        Scene.New(false);
        Ago();
        Program.BuildScene();
        Engine.Run(1.1f);
        int earn = Shown();
        Assert.True(On("UiOffline/Button_Black"));
        Assert.False(On(ad));
        Ads();
        Engine.Run(0.2f);
        Assert.False(On("UiOffline/Button_Black"));
        Grant(ad, earn * 2);
        Assert.False(On("UiOffline"));

        earn = Away();
        // The x3 collect costs 10 diamonds, 500 to 490.
        Grant(cost, earn * 3);
        Assert.Equal(490, Dia);
        Assert.False(On("UiOffline"));

        earn = Away();
        Dia = 9;
        // With 9 diamonds the x3 is refused and neither coins nor diamonds change.
        Grant(cost, 0);
        Assert.Equal(T(2), Scene.Text("UiAdvancedTip/LbText"));
        Assert.Equal(9, Dia);
        Scene.Tap("UiAdvancedTip/Bt_Left");
        // Earnings stop so that only the collect adds coins during the close.
        Freeze();
        // a second tap during the close pays nothing more
        BigInt before = Coins;
        Scene.Tap("UiOffline/Bt_Close");
        Scene.Tap("UiOffline/Bt_Close");
        Engine.Run(0.3f);
        Assert.Equal(before + earn, Coins);
        Assert.False(On("UiOffline"));
        // Quitting stores the time again for the next start.
        Engine.Quit();
        Assert.NotEqual("", PlayerPrefs.GetString(key));
    }

    [Fact]
    public void CoinFly()
    {
        Start();
        // The icons live under this parent; Icons counts its children with numeric names, which is
        // the pool.
        Transform fly = UiCoinParAni.Self.Father.transform;
        Scene.Tap(Bird);
        Scene.Tap("UiFlyChoose/Bt_Close");
        Assert.True(On("UiCoinParAni"));
        Assert.Equal("720K", Scene.Text("UiCoinParAni/Label"));
        // the icons fly from the bird up to the coin counter
        float Y(string p) => Scene.Find(p).transform.position.y;
        Engine.Run(0.1f);
        float y = Y("UiCoinParAni/0");
        Engine.Run(0.1f);
        // Between two frames the first icon has risen above the bird and is still below the
        // counter.
        Assert.True(Y(Bird) < y && y < Y("UiCoinParAni/0") && Y("UiCoinParAni/0") < Y("UiRolePanel/MoveRoot/0"));
        PlayerPrefs.SetInt("CashIndex", 2);
        Scene.Tap("UiRolePanel/Bt_Cash");
        // A second grant while the first flight runs keeps the label at the first amount, 720K.
        Grant("UiCash/Bt_Get", 2160000);
        Assert.Equal("720K", Scene.Text("UiCoinParAni/Label"));
        Engine.Run(1.5f);
        int Icons() => fly.Cast<Transform>().Count(t => int.TryParse(t.name, out _));
        // After 1.5 s there are 20 icons, all inactive, and the coin label matches the total.
        Assert.Equal(20, Icons());
        Assert.DoesNotContain(fly.Cast<Transform>(), t => int.TryParse(t.name, out _) && t.gameObject.activeSelf);
        Assert.Equal(Coins.GetUnitText(), Scene.Text("UiRolePanel/Coin/Label"));

        Scene.Tap("UiRolePanel/Bt_Cash");
        Scene.Tap("UiCash/Bt_Get");
        Assert.Equal("2.16M", Scene.Text("UiCoinParAni/Label"));
        Engine.Run(1.5f);
        // A later flight reuses the same 20 icons rather than adding more.
        Assert.Equal(20, Icons());
    }
}
