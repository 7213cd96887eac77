using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Unity;
using StandIn;
using UnityEngine;
using Xunit;

public class AdTests
{
    // Steps until the ad-config fetch has ended and AdMgr.GetArr has run.
    static void Ready()
    {
        // Each pass moves game time on by 0.02 s and sleeps 2 ms of real time so the background
        // fetch can finish. The 30 s limit is wall-clock time, after which the assert fails
        // instead of the loop hanging.
        var w = Stopwatch.StartNew();
        while (!Scene.Logged("AdMgr getArr()") && w.ElapsedMilliseconds < 30000)
        {
            Engine.Step(0.02f);
            Thread.Sleep(2);
        }
        Assert.True(Scene.Logged("AdMgr getArr()"));
    }

    /// <summary>
    /// Index of the first log line that contains part, or -1; used to check the order of start-up
    /// calls.
    /// </summary>
    static int At(string part) => Engine.Logged.FindIndex(l => l.Contains(part));

    static int Count(string part) => Engine.Logged.Count(l => l.Contains(part));

    // The log lines starting with prefix, joined.
    static string Lines(string prefix) => string.Join("|", Engine.Logged.Where(l => l.StartsWith(prefix)));

    static KeyValuePair<string, string> P(string k, string v) => new(k, v);

    [Fact]
    public void ServerConfigFillsListsOrKeepsDefaults()
    {
        // Codes map to network keys (vu to vungle, fb2 to facebook_2, am1 to admob_1, un to
        // unity), and the conf fields feed the timing values checked below.
        string body = """
            {"int":[{"name":"vu","val":"I-1"},{"name":"fb2","val":"F-2"}],
             "rew":[{"name":"xx","val":"X"},{"name":"am1","val":""},{"name":"vu","val":"R-1"},{"name":"un","val":"rv"}],
             "nat":[],"ban":[{"name":"am1","val":"B-1"}],
             "conf":{"noadtime":7,"noadday":8,"interadsinteral":9,"interadscount":4,"gift_time":5,"AdBreak":0,"AdBreak_time":0.5,"upltv_switch_on":0}}
            """;
        // Binding to port 0 lets the system pick a free port; the listener is stopped at once so
        // HttpListener can take that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var asked = new List<string>();
        var http = new HttpListener();
        // The + prefix answers for every host name. With this listener as the HTTP proxy, requests
        // to config.example and ads.example both land here, with the full URL as RawUrl.
        http.Prefixes.Add("http://+:" + port + "/");
        http.Start();
        Task.Run(() =>
        {
            try
            {
                // The loop ends only when Stop or Close makes GetContext throw, which the empty
                // catch swallows. Because body is read on each request, reassigning it later
                // changes what later requests get.
                while (true)
                {
                    HttpListenerContext c = http.GetContext();
                    lock (asked) asked.Add(c.Request.RawUrl);
                    byte[] b = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.EndsWith("getcountry") ? """{"country_code": "DE"}""" : body);
                    c.Response.OutputStream.Write(b);
                    c.Response.Close();
                }
            }
            catch { }
        });
        // The state the game falls back to when no usable list arrives; the rotation still logs
        // the built-in facebook_1 entries.
        void Defaults()
        {
            Assert.Empty(ServerConfig.RewardvideoArr);
            Assert.Equal((20, 300, 30, 3, 60, 1, 0.9f), (ServerConfig.NewUserNoAdTime, ServerConfig.NewUserNoAdDayTime,
                ServerConfig.InterAdsInterval, ServerConfig.InterAdsCount, ServerConfig.Gift_Time, ServerConfig.AdBreak_Switch, ServerConfig.AdBreak_Time));
            Assert.Equal(new[] { "facebook_1", "admob_1" }, ServerConfig.GetInterAdConfig().Select(p => p.Key));
            Assert.True(Scene.Logged("Reward Ads:facebook_1") && Scene.Logged("InterAds i:0 key:facebook_1") && Scene.Logged("Banners i:0 key:facebook_1"));
        }
        IWebProxy old = HttpClient.DefaultProxy;
        // Routes HttpClient's default proxy to the local listener; the finally block puts the old
        // proxy back so other tests are not sent here.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        try
        {
            Scene.New();
            Ready();
            // The country lookup comes first, and its DE answer is appended to the list request
            // and kept in PlayerPrefs.
            Assert.Contains(asked, u => u == "http://config.example/advertise/getcountry");
            Assert.Contains(asked, u => u == "http://ads.example/advertise/advlist?appid=76&country=DE");
            Assert.Equal("DE", PlayerPrefs.GetString("Hw_UserCountryCode"));
            // Unknown codes and empty ids are dropped; the server's order stays.
            Assert.Equal(new[] { P("vungle", "R-1"), P("unity", "rv") }, ServerConfig.GetRewardvideoAdConfig());
            Assert.Equal(new[] { P("vungle", "I-1"), P("facebook_2", "F-2") }, ServerConfig.GetInterAdConfig());
            Assert.Equal(new[] { P("admob_1", "B-1") }, ServerConfig.GetBannerAdConfig());
            // vungleIdArr holds the Vungle interstitial id first and the rewarded id second.
            Assert.Equal(new[] { "I-1", "R-1" }, ServerConfig.vungleIdArr);
            Assert.Equal((7, 8, 9, 4, 5, 0, 0.5f, 0), (ServerConfig.NewUserNoAdTime, ServerConfig.NewUserNoAdDayTime, ServerConfig.InterAdsInterval,
                ServerConfig.InterAdsCount, ServerConfig.Gift_Time, ServerConfig.AdBreak_Switch, ServerConfig.AdBreak_Time, ServerConfig.upltv_switch_on));
            Assert.True(Scene.Logged("Reward Ads:vungle value:R-1") && Scene.Logged("InterAds i:0 key:vungle value:I-1") && Scene.Logged("Banners i:0 key:admob_1 value:B-1"));
            // the gift bird, shown at start, comes back after the server's 5 minutes
            const string bird = "UiRolePanel/RanAniRoot/SpAni";
            Scene.Tap(bird);
            Scene.Tap("UiFlyChoose/Bt_Close");
            Engine.Run(2);
            // Steps to 290 s of game time, 10 s short of the 300 s that a Gift_Time of 5 gives; 20
            // s more lands at 310 s, past it.
            Engine.Step(290 - Time.time);
            Assert.False(Scene.Find(bird).activeSelf);
            Engine.Step(20);
            Assert.True(Scene.Find(bird).activeSelf);

            // A cached country skips the lookup; a malformed list keeps the defaults.
            body = "<html>";
            // Scene.New(false) leaves the scene unbuilt, so the country can be cached in
            // PlayerPrefs before Program.BuildScene starts the fetch.
            Scene.New(false);
            PlayerPrefs.SetString("Hw_UserCountryCode", "FR");
            // Cleared under the lock because the listener thread adds to the same list.
            lock (asked) asked.Clear();
            Program.BuildScene();
            Ready();
            // Only the list request arrives, carrying the cached FR, which shows that the country
            // lookup was skipped.
            Assert.Equal(new[] { "http://ads.example/advertise/advlist?appid=76&country=FR" }, asked);
            Defaults();

            // Unreachable: no country is cached, so the next start asks again, and the defaults stay.
            http.Stop();
            Scene.New();
            Ready();
            Assert.False(PlayerPrefs.HasKey("Hw_UserCountryCode"));
            Defaults();

            // With no network the request waits 30 s, then goes out with its url.
            Application.internetReachability = NetworkReachability.NotReachable;
            // Reachability is read when GetServerNetWork is called. It is restored at once, yet
            // the request still waits the full 30 s and appears between 29 s and 31 s.
            Object.FindObjectOfType<ServerConfig>().GetServerNetWork("http://ads.example/retry");
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Engine.Run(29);
            Assert.False(Scene.Logged("请求服务器信息:http://ads.example/retry"));
            Engine.Run(2);
            Assert.True(Scene.Logged("请求服务器信息:http://ads.example/retry"));
        }
        finally
        {
            HttpClient.DefaultProxy = old;
            http.Close();
        }
    }

    [Fact]
    public void RewardedVideoRotatesPlaysAndReportsOnce()
    {
        Scene.New();
        // Facebook never fills in this test, so the rotation has to move on to admob_1.
        AdFill.NoFill.Add("facebook");
        Ready();
        Engine.Run(11);
        // Anchored at both ends, with [^|]* standing for the rest of one line, the pattern allows
        // exactly two rotation lines: facebook_1 failed, then admob_1 loaded and the rotation
        // stopped.
        Assert.Matches("^Reward Ads:facebook_1 [^|]*\\|Reward Ads:admob_1 [^|]*$", Lines("Reward Ads:"));
        Assert.True(AdMgr.Instance.IsRewardVideoAdLoaded);
        var first = new List<bool>();
        var second = new List<bool>();
        // first.Add is the result callback; a single true after one second shows a completed AdMob
        // view reported exactly once.
        AdMgr.Instance.ShowRewardAd(first.Add);
        Engine.Run(1);
        Assert.Equal(new[] { true }, first);
        Assert.True(Scene.Logged("[AdMob] show rewarded") && !Scene.Logged("[Audience] show rewarded"));
        // The close loads again; a skipped view reports false to the new caller only.
        Engine.Run(11);
        AdFill.Skip = true;
        AdMgr.Instance.ShowRewardAd(second.Add);
        Engine.Run(1);
        Assert.Equal(new[] { false }, second);
        Assert.Single(first);
        // With every network failing nothing counts as loaded and the rotation starts over.
        AdFill.NoFill.Add("admob");
        Engine.Run(12);
        Assert.False(AdMgr.Instance.IsRewardVideoAdLoaded);
        // The last two rotation lines are admob_1 and then facebook_1 again, so after the last
        // entry the index wraps to 0; the ids are the built-in placeholders.
        Assert.EndsWith("admob_1 value:YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID|Reward Ads:facebook_1 value:YOUR_FACEBOOK_REWARDED_VIDEO_PLACEMENT_ID", Lines("Reward Ads:"));
    }

    [Fact]
    public void RewardedNetworksMarkTheirLoadsAndReportEachViewOnce()
    {
        var results = new List<bool>();
        // Starts a scene whose reward list holds only the given name=id pairs. It waits at most
        // 200 steps (4 s of game time) for a load, then clears earlier results.
        void Start(params string[] ads)
        {
            Scene.New();
            ServerConfig.RewardvideoArr.AddRange(ads.Select(a => P(a.Split('=')[0], a.Split('=')[1])));
            Ready();
            for (int i = 0; i < 200 && !AdMgr.Instance.IsRewardVideoAdLoaded; i++) Engine.Step(0.02f);
            Assert.True(AdMgr.Instance.IsRewardVideoAdLoaded);
            results.Clear();
        }
        // A skipped facebook video reports false and loads again.
        Start("facebook_1=R-1");
        AdFill.Skip = true;
        AdMgr.Instance.ShowRewardAd(results.Add);
        // No step runs between the show and this check, so a skipped Facebook view reports false
        // at once.
        Assert.Equal(new[] { false }, results);
        Engine.Run(3);
        Assert.True(Fb_Reward1.Instance.isLoaded);

        // The fourth facebook slot loads and plays.
        Start("facebook_4=R-4");
        AdMgr.Instance.ShowRewardAd(results.Add);
        Assert.Equal(new[] { true }, results);

        // ironSource: once shown it is no longer loaded, and one view starts one reload.
        Start("ironsource=R-5");
        int loads = Count("Reward Ads 循环加载");
        AdMgr.Instance.ShowRewardAd(results.Add);
        // The loaded flag drops as soon as the ad is shown, but the true result arrives only after
        // the next step; the load count rises by exactly one.
        Assert.False(IronSource_Reward.Instance.isLoaded);
        Engine.Step(0.02f);
        Assert.Equal(new[] { true }, results);
        Assert.Equal(loads + 1, Count("Reward Ads 循环加载"));

        // AppLovin starts from any of its zones, and a zone loaded while another is ready is marked.
        Start("applovin2=Z-2");
        // The Start before this proved that applovin2 alone can load; here zone 2 is loaded again
        // while zone 1 is already ready.
        Start("applovin1=Z-1", "applovin2=Z-2");
        AppLovin_Ads.Instance.LoadRewardAd("Z-2");
        Engine.Run(2.1f);
        Assert.True(AppLovin_Ads.Instance.IsRewardLoaded2 && !AppLovin_Ads.Instance.IsRewardLoading2);

        // A failed Vungle interstitial load can be tried again.
        AdFill.NoFill.Add("vungle");
        // Ids are set in place, interstitial at index 0 and rewarded at index 1, and NoFill makes
        // each Vungle load fail.
        ServerConfig.vungleIdArr[0] = "I-6";
        ServerConfig.vungleIdArr[1] = "R-6";
        Vungle_Ads.Instance.LoadAd("I-6");
        Engine.Step(0.02f);
        // The second call is taken only because the first failure, reported within one step,
        // cleared the loading flag; 2.1 s later that retry has failed as well.
        Vungle_Ads.Instance.LoadAd("I-6");
        Assert.True(Vungle_Ads.Instance.isInterLoading);
        Engine.Run(2.1f);
        Assert.False(Vungle_Ads.Instance.isInterLoading);
    }

    [Fact]
    public void InterstitialShowsOnPanelCloseAfterInterval()
    {
        // Opens a panel with the role panel's button, waits half a second and closes it; the close
        // is what lets the game show an interstitial.
        void Close(string ui)
        {
            Scene.Tap("UiRolePanel/Bt_" + ui);
            Engine.Run(0.5f);
            Scene.Tap("Ui" + ui + "/Bt_Close");
            Engine.Step(0.02f);
        }
        Scene.New();
        AdFill.NoFill.Add("facebook");
        Ready();
        Engine.Run(11);
        Assert.Matches("^InterAds i:0 key:facebook_1 [^|]*\\|InterAds i:1 key:admob_1 [^|]*$", Lines("InterAds i:"));
        // The first close comes about 11.5 s in, inside the default 30 s interval, so nothing
        // shows. The second comes over 20 s later and shows AdMob, because Facebook never fills.
        Close("Shop");
        Engine.Run(20);
        Assert.False(Scene.Logged("[AdMob] show interstitial"));
        Close("Shop");
        Assert.Contains("[AdMob] show interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID", Engine.Logged);
        Assert.True(GameIe.Self.costbadmvtime < 1);

        // Facebook waits AdBreak_Time behind AD_Shadow under the Canvas.
        Scene.New();
        Ready();
        // Run(31) passes the 30 s interval before the first close, so this close shows the ad.
        Engine.Run(31);
        Close("Reincarnation");
        Assert.Equal("Canvas", GameObject.Find("AD_Shadow(Clone)").transform.parent.name);
        Assert.False(Scene.Logged("[Audience] show interstitial"));
        // One second covers the default AdBreak_Time of 0.9 s: the shadow is gone and the Facebook
        // interstitial has shown.
        Engine.Run(1);
        Assert.True(GameObject.Find("AD_Shadow(Clone)") == null);
        Assert.Contains("[Audience] show interstitial YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID", Engine.Logged);
    }

    [Fact]
    public void BannerRotatesUntilLoadedThenShowsAndHides()
    {
        // The default lists' banner ids are empty: no network fills them, so the rotation goes on.
        Scene.New();
        Ready();
        // In 35 s only two rotation lines appear, one for each default entry.
        Engine.Run(35);
        Assert.Equal("Banners i:0 key:facebook_1 value:|Banners i:1 key:admob_1 value:", Lines("Banners i:"));
        Assert.False(Fb_Banner1.Instance.isLoaded || Admob_Banner1.Instance.isLoaded);

        Scene.New();
        ServerConfig.BannerArr.AddRange(new[] { P("facebook_1", "B-1"), P("admob_1", "B-2") });
        // Both networks fail for the first 45 s. Once NoFill is cleared, the next try at
        // facebook_1 loads and the rotation stops, leaving three lines in all.
        AdFill.NoFill.UnionWith(new[] { "facebook", "admob" });
        Ready();
        Engine.Run(45);
        AdFill.NoFill.Clear();
        Engine.Run(50);
        Assert.Equal("Banners i:0 key:facebook_1 value:B-1|Banners i:1 key:admob_1 value:B-2|Banners i:0 key:facebook_1 value:B-1", Lines("Banners i:"));
        Assert.True(Fb_Banner1.Instance.isLoaded && Scene.Logged("Banner Ads yield break"));
        Banner_Ctrl.Instance.ShowBannerAd();
        Assert.Contains("[Audience] show banner B-1 at y 1230", Engine.Logged);
        // Hiding disposes the banner and starts the rotation again.
        Banner_Ctrl.Instance.HideBannerAd();
        Assert.Contains("[Audience] dispose B-1", Engine.Logged);
        Assert.False(Fb_Banner1.Instance.isLoaded);
        // The third facebook_1 entry comes from the restart after hiding, which begins again at
        // index 0.
        Assert.Equal(3, Count("Banners i:0 key:facebook_1"));
    }

    [Fact]
    public void SdksStartUp()
    {
        Scene.New();
        Assert.True(FB.IsInitialized);
        // Facebook has to be initialized before the app is activated.
        Assert.True(At("[Facebook] init") < At("[Facebook] initialized") && At("[Facebook] initialized") < At("[Facebook] activate app"));
        Assert.True(Scene.Logged("[Tenjin] connect") && Scene.Logged("[Bugly] init") && Scene.Logged("[Bugly] exception handler on"));
        // Once initialized, a later start only activates.
        new GameObject("FB2").AddComponent<FBIsInitialized>();
        Assert.Equal((1, 2), (Engine.Logged.Count(l => l == "[Facebook] init"), Count("[Facebook] activate app")));
    }
}
