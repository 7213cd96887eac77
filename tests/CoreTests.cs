using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class CoreTests
{
    static LocalConfiguration Cfg => ConfigManager.CurUseConfig;
    static LandData Land => Cfg.LandList[Cfg.CurLandIndex].land;
    static LandMoney Money => Cfg.LandCoinList[Cfg.CurLandIndex].Landmoney;
    /// <summary>
    /// The ?. makes a view never created under UiRoot count as not shown instead of throwing.
    /// </summary>
    static bool Shown(string view) => GameObject.Find("UiRoot").transform.Find(view)?.gameObject.activeSelf == true;

    [Fact]
    public void PurchaseWaitsAndGrantsOnlyWhenPaid()
    {
        Scene.New();
        Engine.Run(1);
        UiShop.Self.SetShow(5);
        Engine.Run(1);
        int d = Cfg.Diamond;
        void Buy()
        {
            Scene.Tap("UiShop/ScrollView/Grid/1/Bt_Buy");
            // The wait panel shows as soon as the button is tapped and is gone one step later,
            // whether or not the payment went through.
            Assert.True(Shown("UiWait"));
            Engine.Step(0.02f);
            Assert.False(Shown("UiWait"));
        }
        Buy();
        // The unpaid buy grants nothing and reports no purchase to Facebook.
        Assert.Equal(d, Cfg.Diamond);
        Assert.True(Scene.Logged("OnPurchaseFailed"));
        Assert.False(Scene.Logged("[Facebook] purchase"));
        UnityPurchasing.PayNextPurchase();
        Buy();
        // once: the unpaid buy's callback was dropped
        Assert.Equal(d + 325, Cfg.Diamond);
        Assert.True(Scene.Logged("[Facebook] purchase 9 USD"));
        Assert.True(Scene.Logged("[GameAnalytics] business 9 USD purchase com.hg.highstreet12"));
    }

    [Fact]
    public void AnalyticsLabelsAndCounters()
    {
        Scene.New();
        Engine.Run(0.5f);
        void Ev(string s) => Assert.Contains("[GA] event " + s, Engine.Logged);
        // The label comes from the overload. A string label keeps a false bool as false and prints
        // an int as Int5. An int label with true reads local3 and successs, and with false 3local.
        // An int alone gives index_2 with Click, and a bool alone gives success with Click.
        GA_Ctrl.GA_EVENT("A", "b", false);
        Ev("A / b / false");
        GA_Ctrl.GA_EVENT("B", "c", 5);
        Ev("B / c / Int5");
        GA_Ctrl.GA_EVENT("C", 3, true);
        Ev("C / local3 / successs");
        GA_Ctrl.GA_EVENT("D", 3, false);
        Ev("D / 3local / false");
        GA_Ctrl.GA_EVENT("E", 2);
        Ev("E / index_2 / Click");
        GA_Ctrl.GA_EVENT("F", true);
        Ev("F / success / Click");
        Assert.True(Scene.Logged("[GameAnalytics] design C:local3:successs"));
        Assert.True(Scene.Logged("[Facebook] app event F 0 {success=Click, ACTION_EVENT=success}"));

        // Only a successful Videoloaded event counts. The two true calls raise a PlayerPrefs
        // counter named RwX to 2, the false call and the other event leave it alone, and RwY is
        // never created.
        GA_Ctrl.GA_EVENT("Videoloaded", "RwX", true);
        GA_Ctrl.GA_EVENT("Videoloaded", "RwX", true);
        GA_Ctrl.GA_EVENT("Videoloaded", "RwX", false);
        GA_Ctrl.GA_EVENT("Other", "RwY", true);
        Assert.Equal(2, PlayerPrefs.GetInt("RwX"));
        Assert.False(PlayerPrefs.HasKey("RwY"));
        Ev("RwX / 2 / ");
        Ev("Videoloaded / RwX / successs");
        Assert.True(Scene.Logged("[GameAnalytics] design RwX:2"));

        // Each call raises InterWatchCount by one and logs the new total.
        GA_Ctrl.InterALLCount();
        GA_Ctrl.InterALLCount();
        Assert.Equal(2, PlayerPrefs.GetInt("InterWatchCount"));
        Ev("InterWatchCount / 2 / ");

        // The first call finds no stored day and stores today, so the second matches. Month % 12 +
        // 1 is always a different month (12 gives 1, 5 gives 6), so the stored date stops matching
        // and the real month is written back.
        Assert.False(GA_Ctrl.IsToday());
        Assert.True(GA_Ctrl.IsToday());
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("DayTime"));
        PlayerPrefs.SetInt("MonthTime", DateTime.Now.Month % 12 + 1);
        Assert.False(GA_Ctrl.IsToday());
        Assert.Equal(DateTime.Now.Month, PlayerPrefs.GetInt("MonthTime"));
    }

    [Fact]
    public void ShareWritesScreenPngAndSendsIntent()
    {
        Scene.New();
        string f = Path.Combine(Application.persistentDataPath, "shareAndroid001.png");
        Scene.Tap("UiRolePanel/Bt_Share");
        Engine.Step(0.02f);
        byte[] b = File.ReadAllBytes(f);
        int I(int o) => b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3];
        string T(int o) => Encoding.ASCII.GetString(b, o, 4);
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, b.Take(8));
        // After the 8-byte signature, the IHDR length and type put its type at 12, width at 16,
        // height at 20, bit depth at 24 and colour type at 25; 8 and 2 mean 8-bit RGB without
        // alpha.
        Assert.Equal(("IHDR", Screen.width, Screen.height, 8, 2), (T(12), I(16), I(20), (int)b[24], (int)b[25]));
        // IHDR takes 25 bytes from offset 8 (length 4, type 4, data 13, CRC 4), so the next
        // chunk's length sits at 33, its type at 37 and its data at 41.
        Assert.Equal("IDAT", T(37));
        var m = new MemoryStream();
        new ZLibStream(new MemoryStream(b, 41, I(33)), CompressionMode.Decompress).CopyTo(m);
        // Each row is one filter byte plus 3 bytes per pixel: 1280 x (1 + 720 x 3) = 2,766,080
        // bytes, so one IDAT chunk holds the whole image.
        Assert.Equal(Screen.height * (1 + Screen.width * 3), m.Length);
        // The IEND type sits 8 bytes from the end: 4 for the type and 4 for its CRC.
        Assert.Equal("IEND", T(b.Length - 8));
        // The intent goes out only later: none after the first step, all of it within 0.4 s.
        Assert.False(Scene.Logged("[Android]"));
        Engine.Run(0.4f);
        string[] calls =
        {
            "android.content.Intent.setAction(android.intent.action.SEND)",
            "android.content.Intent.putExtra(android.intent.extra.TEXT, https://play.google.com/store/apps/details?id=",
            "android.content.Intent.setType(text/plain)",
            "android.content.Intent.createChooser(android.content.Intent, Enjoy Soccer with your friend)",
            "currentActivity.startActivity(android.content.Intent)",
        };
        int at = 0;
        foreach (string c in calls)
        {
            // Each search starts at the previous match, so the calls have to be logged in this
            // order.
            at = Engine.Logged.FindIndex(at, l => l.Contains("[Android] " + c));
            Assert.True(at >= 0, c);
        }
    }

    /// <summary>
    /// Priv has the private constructor that Singleton&lt;T&gt; accepts; Pub keeps the default
    /// public one, which makes Instance throw.
    /// </summary>
    class Priv : Singleton<Priv> { Priv() { } }

    class Pub : Singleton<Pub> { }

    [Fact]
    public void SingletonsFindCreateOrRefuse()
    {
        Assert.Same(Priv.Instance, Priv.Instance);
        Assert.Equal("没有私有的构造方法", Assert.Throws<Exception>(() => Pub.Instance).Message);

        Scene.New(false);
        // With no instance in the scene, a GameObject named after the type is created, and
        // repeated reads return it without making a second one.
        Vungle_Ads v = MonoSingleton<Vungle_Ads>.Instance;
        Assert.Equal("Vungle_Ads", v.gameObject.name);
        Assert.Same(v, MonoSingleton<Vungle_Ads>.Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Vungle_Ads>());

        Scene.New(false);
        GameObject named = new GameObject("Vungle_Ads");
        // A GameObject already named Vungle_Ads, with no component yet, becomes the instance's
        // object.
        Assert.Same(named, MonoSingleton<Vungle_Ads>.Instance.gameObject);

        Scene.New(false);
        Vungle_Ads found = new GameObject("x").AddComponent<Vungle_Ads>();
        Assert.Same(found, MonoSingleton<Vungle_Ads>.Instance);
        Assert.False(Scene.Logged("不止一个"));

        Scene.New(false);
        Vungle_Ads first = new GameObject("a").AddComponent<Vungle_Ads>();
        new GameObject("b").AddComponent<Vungle_Ads>();
        // With two in the scene, the first one added is returned and a warning is logged, but
        // neither is destroyed.
        Assert.Same(first, MonoSingleton<Vungle_Ads>.Instance);
        Assert.True(Scene.Logged("该类型存在不止一个"));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Vungle_Ads>().Length);
    }

    [Fact]
    public void JsonArrayIndexAddRemoveSerialise()
    {
        JSONArray a = JSONNode.Parse("[1, \"x\"]").AsArray;
        // Reading past either end of an array, or by a string key, compares equal to null instead
        // of throwing.
        Assert.True(a[1] == "x");
        Assert.True(a[2] == null);
        Assert.True(a[-1] == null);
        Assert.True(a["k"] == null);
        a[0] = "y";
        // Writing past the end appends instead, so z lands at index 2. A string key on an array,
        // set or added, also appends, and the key does not appear in the output.
        a[7] = "z";
        a["k"] = "w";
        a.Add("k2", new JSONArray());
        Assert.Equal(5, a.Count);
        // The nested array's Value is empty.
        Assert.Equal(new[] { "y", "x", "z", "w", "" }, a.Childs.Select(n => n.Value));
        Assert.Equal("[ \"y\", \"x\", \"z\", \"w\", [  ] ]", a.ToString());
        JSONNode w = a[3];
        // Removing a node returns that node even when it is no longer in the array, while removing
        // an index out of range returns null.
        Assert.Same(w, a.Remove(w));
        Assert.Same(w, a.Remove(w));
        Assert.True(a.Remove(1) == "x");
        Assert.Null((object)a.Remove(9));
        Assert.Null((object)a.Remove(-1));
        Assert.Equal("[ \"y\", \"z\", [  ] ]", a.ToString());
        a.Remove(2);
        // The argument is the indent prefix: each element goes on its own line after the prefix
        // and three spaces, and the closing bracket follows the prefix.
        Assert.Equal("[ \n.   \"y\", \n.   \"z\"\n.]", a.ToString("."));

        var s = new MemoryStream();
        a.Serialize(new BinaryWriter(s));
        var r = new BinaryReader(new MemoryStream(s.ToArray()));
        // The binary form is the Array tag and a 32-bit count, then, for each element, the Value
        // tag and a length-prefixed string, with nothing after.
        Assert.Equal((byte)JSONBinaryTag.Array, r.ReadByte());
        Assert.Equal(2, r.ReadInt32());
        foreach (string v in new[] { "y", "z" })
        {
            Assert.Equal((byte)JSONBinaryTag.Value, r.ReadByte());
            Assert.Equal(v, r.ReadString());
        }
        Assert.Equal(s.Length, r.BaseStream.Position);
    }

    [Fact]
    public void BigIntUnits()
    {
        // ChangeUnit keeps at most two decimals, cutting instead of rounding (1059999 gives 1.05M,
        // not 1.06M), and drops trailing zeros.
        string U(string n) => ConfigManager.ChangeUnit(new BigInt(n));
        Assert.Equal("999", U("999"));
        Assert.Equal("1K", U("1000"));
        Assert.Equal("1.5K", U("1500"));
        Assert.Equal("1.05M", U("1059999"));
        Assert.Equal("123.45B", U("123456789012"));
        Assert.Equal("1T", U("1000000000000"));
        // After T the units are letter pairs, each 1000 times the last: aa is 10^15, az is 10^(15
        // + 25 x 3) = 10^90 and ba is 10^93.
        Assert.Equal("1aa", U("1" + new string('0', 15)));
        Assert.Equal("1az", U("1" + new string('0', 90)));
        Assert.Equal("1ba", U("1" + new string('0', 93)));
        Assert.Equal("-1.5K", (new BigInt(-1500)).GetUnitText());
    }

    [Fact]
    public void BuffsRunDownAndExpire()
    {
        Scene.New();
        var seen = new List<(int, float, int)>();
        GameManager.Self.UpdateBuffer += (i, f, t) => seen.Add((i, f, t));
        // The sixth argument is the earnings multiplier (2 and 3 here, so 200 x 2 x 3 = 1200). The
        // second is the run time: 100 lasts about a second, counted in hundredths, while 0 never
        // runs down.
        BufItem timed = new BufItem(1, 100, 3, 1, 0, 2, 0);
        BufItem lasting = new BufItem(1, 0, 3, 1, 0, 3, 0);
        Land.Buflist.Add(timed);
        Land.Buflist.Add(lasting);
        GameManager.Self.UpdateAllBuildEarn();
        Assert.Equal("1200", GameManager.Self.AllBuildEarn.ToString());
        Engine.Run(0.5f);
        Assert.InRange(timed.HaveRunTime, 48, 52);
        Assert.Equal(0, lasting.HaveRunTime);
        // UpdateBuffer receives the buff type, the fraction used up and the hundredths left, all
        // matching the timed buff.
        Assert.All(seen, e => Assert.Equal(1, e.Item1));
        var last = seen.Last();
        Assert.Equal(timed.HaveRunTime / 100f, last.Item2, 3);
        Assert.Equal(100 - timed.HaveRunTime, last.Item3);
        // By 1.1 s the timed buff has run out and is removed. Its last report is full with none
        // left, earnings fall to 200 x 3 = 600, and the saved configuration holds only the lasting
        // buff.
        Engine.Run(0.6f);
        Assert.Equal(new[] { lasting }, Land.Buflist);
        Assert.Equal((1, 1f, 0), seen.Last());
        Assert.Equal("600", GameManager.Self.AllBuildEarn.ToString());
        Assert.Equal("600/s", Scene.Text("UiRolePanel/Earn/Label"));
        Assert.Contains("\"Buflist\":[[1,0,3,1,0,3,0]]", PlayerPrefs.GetString("CurUseConfig"));
    }

    [Fact]
    public void EarningsFormulaAndPay()
    {
        Scene.New();
        // UnlockingPrice is the 3 in the formula. With the default Angelmod of 10, the angel
        // factor is 55 x 10 / 100 = 5 in whole numbers, so 1200 x 105 / 100 = 1260; the type-97
        // buff's 5 does not count.
        Land.UnlockingPrice = 3;
        Land.AngelcoinNub = "55";
        Land.Buflist.Add(new BufItem(1, 0, 3, 1, 0, 2, 0));
        Land.Buflist.Add(new BufItem(97, 0, 3, 1, 0, 5, 0));
        GameManager.Self.UpdateAllBuildEarn();
        // 200 x 3 x 2 x (55 x 10 / 100 + 100) / 100
        Assert.Equal("1260", GameManager.Self.AllBuildEarn.ToString());
        Land.AngelcoinNub = "1000";
        // Angelmod replaces the 10: 1000 x 20 / 100 + 100 = 300, so 1200 x 300 / 100 = 3600.
        Land.Angelmod = 20;
        GameManager.Self.UpdateAllBuildEarn();
        Assert.Equal("3600", GameManager.Self.AllBuildEarn.ToString());
        Assert.Equal("0", Money.BuildCoin.ToString());
        // After 1.5 s one second's earnings have been paid, and 30 s offline is worth 30 x 3600 =
        // 108000.
        Engine.Run(1.5f);
        Assert.Equal("3600", Money.BuildCoin.ToString());
        Assert.Equal("108000", ConfigManager.GetOfflineEarningsMath(30).ToString());
    }

    [Fact]
    public void OfflineEarningsFromStoredTime()
    {
        // Stores a logout time s seconds before now.
        void Away(int s) => PlayerPrefs.SetString(ConfigManager.OfflineTimeKey, (ConfigManager.GetCurrentTimeUnix() - s).ToString());
        Scene.New();
        Engine.Run(2);
        // With no stored time, the offline panel is never created.
        Assert.Null(GameObject.Find("UiRoot").transform.Find("UiOffline"));

        Scene.New(false);
        Away(100);
        Program.BuildScene();
        Engine.Run(1.5f);
        Assert.True(Shown("UiOffline"));
        // the clock may pass a second while the scene starts
        Assert.Contains((Scene.Text("UiOffline/Bg/Bg_qian/Label2"), Scene.Text("UiOffline/Bg/Label2")), new[] { ("20K", "01:40"), ("20.2K", "01:41") });
        // Showing the panel empties the stored time.
        Assert.Equal("", PlayerPrefs.GetString(ConfigManager.OfflineTimeKey));
        UiOffline.Self.Hide();

        string coins = Money.BuildCoin.ToString();
        // Pausing stores the current time and saves the configuration, and no coins are earned
        // while paused.
        Engine.Pause(true);
        long stored = long.Parse(PlayerPrefs.GetString(ConfigManager.OfflineTimeKey));
        Assert.InRange(ConfigManager.GetCurrentTimeUnix() - stored, 0, 2);
        Assert.Contains("\"BuildCoin\":\"" + coins + "\"", PlayerPrefs.GetString("CurUseConfig"));
        Engine.Run(2);
        Assert.Equal(coins, Money.BuildCoin.ToString());
        Away(3725);
        Engine.Pause(false);
        Engine.Run(1.1f);
        Assert.True(Shown("UiOffline"));
        // 3725 s x 200 = 745,000, shown as 745K, and 3725 s is 1 h 2 min 5 s, shown with hours as
        // 1:02:05.
        Assert.Equal("745K", Scene.Text("UiOffline/Bg/Bg_qian/Label2"));
        Assert.Equal("1:02:05", Scene.Text("UiOffline/Bg/Label2"));
        Assert.NotEqual(coins, Money.BuildCoin.ToString());

        Engine.Quit();
        // Quitting also stores the current time.
        Assert.InRange(ConfigManager.GetCurrentTimeUnix() - long.Parse(PlayerPrefs.GetString(ConfigManager.OfflineTimeKey)), 0, 2);
    }
}
