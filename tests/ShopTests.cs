/*
 * Exercises the shop, settings, rebirth, discount bundle, 3D build scene and drag scrolling, each
 * against a fresh scene, through UI taps, direct button clicks and engine steps. C, L and M reach
 * into the current land of the shared config, and the assertions read money, diamonds, prices and
 * prefs back from it after each action. Click invokes a button's onClick listener directly, for
 * shop rows found through UiShop.Self.PayUiList rather than a UiRoot path. A store purchase
 * reports as not paid unless UnityPurchasing.PayNextPurchase is called first, and its result lands
 * after one engine step, so each paid case arms, taps, then steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    static LocalConfiguration C => ConfigManager.CurUseConfig;
    static LandData L => C.LandList[C.CurLandIndex].land;
    static LandMoney M => C.LandCoinList[C.CurLandIndex].Landmoney;
    static string T(int id) => ConfigManager.ClientLanguageConfig[id].describe;
    static void Click(GameObject go) => UIEventListener.Get(go).onClick(go);
    /// <summary>
    /// Coins compares as the BigInt's text, and Plus adds through BigInt, so sums beyond the long
    /// range still compare as strings.
    /// </summary>
    static string Coins => M.BuildCoin.ToString();
    static string Plus(string a, long b) => (new BigInt(a) + new BigInt(b)).ToString();

    /// <summary>
    /// A missing path counts as off, as does an active object under an inactive parent.
    /// </summary>
    static bool On(string path)
    {
        Transform t = GameObject.Find("UiRoot").transform.Find(path);
        return t != null && t.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Every panel check waits 0.4 s after the open tap before reading labels.
    /// </summary>
    static void Open(string button)
    {
        Scene.Tap("UiRolePanel/" + button);
        Engine.Run(0.4f);
    }

    [Fact]
    public void RebirthShowsFiguresAndRebirthsByCoinsVideoAndDiamonds()
    {
        Scene.New();
        // These four values feed the panel's figures: earnings 1000, 500 angels held, 300 pending
        // and level 1200. The panel shows 500, 10%, X150 and the 300 pending.
        L.Earn = "1000";
        L.AngelcoinNub = "500";
        L.MainLv = 1200;
        (M.AngelCoin, M.AllCoin) = ("300", new BigInt(3000000));
        M.BuildCoin = new BigInt(5000);
        Open("Bt_Reincarnation");
        Assert.Equal(new[] { "500", "10%", "X150", "300" }, Enumerable.Range(0, 4).Select(i => Scene.Text("UiReincarnation/Lb" + i)));
        // Dragging the scene stays off while the panel is open.
        Assert.False(GameManager.Self.candrag);
        Scene.Tap("UiReincarnation/Bt_Ok");
        Engine.Run(0.4f);
        Assert.False(On("UiReincarnation"));
        Assert.Equal("X150", Scene.Text("UiReincarnationInfo/Nub1"));
        Assert.Equal("X180", Scene.Text("UiReincarnationInfo/Nub2"));
        Assert.Equal("2", Scene.Text("UiReincarnationInfo/CoinRoot/Nub3"));

        // by coins: the 300 pending angels join, coins and level start again
        Scene.Tap("UiReincarnationInfo/Bt_BuildCoin");
        Assert.Equal(T(29), Scene.Text("UiAdvancedTip/LbText"));
        Scene.Tap("UiAdvancedTip/Bt_Left");
        // 500 + 300 pending gives 800 angels. Coins, pending angels and level reset, while
        // diamonds stay at 500. Earnings become 1800, and the saved config already holds the new
        // count.
        Assert.Equal("800", L.AngelcoinNub);
        Assert.Equal(("0", "0", 1, 500), (M.AngelCoin, Coins, L.MainLv, C.Diamond));
        Assert.Equal("1800", GameManager.Self.AllBuildEarn.ToString());
        Assert.Equal("1.8K/s", Scene.Text("UiRolePanel/Earn/Label"));
        Assert.Contains("\"AngelcoinNub\":\"800\"", PlayerPrefs.GetString("CurUseConfig"));

        // by coins with a video, once the rewarded ad has loaded: twice the pending angels
        for (int i = 0; i < 500 && !AdMgr.Instance.IsRewardVideoAdLoaded; i++)
        {
            Engine.Run(0.1f);
            System.Threading.Thread.Sleep(20);
        }
        (M.AngelCoin, M.AllCoin) = ("100", new BigInt(1000000));
        Scene.Tap("UiReincarnationInfo/Bt_BuildCoin");
        Scene.Tap("UiAdvancedTip/Bt_Right");
        Engine.Run(0.1f);
        Assert.Equal("1000", L.AngelcoinNub);

        // by diamonds: 100 is not enough, the prompt leads to the shop's cash tab
        (M.AngelCoin, M.AllCoin) = ("200", new BigInt(2000000));
        // 100 diamonds is refused, while 101 is accepted and leaves 1, so the check needs more
        // than the 100 taken. The refusal's right button opens the shop on its cash tab and grants
        // nothing.
        C.Diamond = 100;
        Scene.Tap("UiReincarnationInfo/Bt_Dim");
        Assert.Equal(T(2), Scene.Text("UiAdvancedTip/LbText"));
        Assert.Equal(1, GameManager.Self.moneynub);
        Scene.Tap("UiAdvancedTip/Bt_Right");
        Assert.True(On("UiShop/TogBtRoot/Bt_Props/0"));
        Assert.Equal("1000", L.AngelcoinNub);
        C.Diamond = 101;
        Scene.Tap("UiReincarnationInfo/Bt_Dim");
        Assert.Equal(T(28), Scene.Text("UiAdvancedTip/LbTitle"));
        Scene.Tap("UiAdvancedTip/Bt_Left");
        // 1000 + 200 pending gives 1200 angels, and earnings rise to 2.2K/s.
        Assert.Equal(("1200", 1, "2.2K/s"), (L.AngelcoinNub, C.Diamond, Scene.Text("UiRolePanel/Earn/Label")));
        Assert.False(On("UiAdvancedTip"));
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicRestoreOnceAndChooseLanguage()
    {
        Scene.New();
        Open("Bt_Setting");
        // A fresh save shows the first language name, T(251).
        Assert.Equal(T(251), Scene.Text("UiSetting/PopupList/Label"));
        Assert.Equal((true, false), (On("UiSetting/BtBg0/Bt_On"), On("UiSetting/BtBg0/Bt_Off")));
        // Tapping the two shown On buttons turns both off, saved as 1, and stops the music.
        Scene.Tap("UiSetting/BtBg0/Bt_On");
        Scene.Tap("UiSetting/BtBg1/Bt_On");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("SoundSwitch"), PlayerPrefs.GetInt("MusicSwitch")));
        Assert.True(Scene.Logged("[Audio] stop bgm"));
        // The log is cleared so the close can be checked for silence: no close sound plays while
        // sound is off.
        Engine.Logged.Clear();
        Scene.Tap("UiSetting/Bt_Close");
        Engine.Run(0.4f);
        Assert.False(On("UiSetting"));
        Assert.False(Scene.Logged("[Audio]"));
        Open("Bt_Setting");
        Assert.Equal((false, true, false, true), (On("UiSetting/BtBg0/Bt_On"), On("UiSetting/BtBg0/Bt_Off"), On("UiSetting/BtBg1/Bt_On"), On("UiSetting/BtBg1/Bt_Off")));
        // The Off buttons turn both back on, saved as 0. The music restarts, and the next close
        // plays its sound.
        Scene.Tap("UiSetting/BtBg0/Bt_Off");
        Scene.Tap("UiSetting/BtBg1/Bt_Off");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("SoundSwitch"), PlayerPrefs.GetInt("MusicSwitch")));
        Assert.True(Scene.Logged("[Audio] play bgm (loop)"));
        Scene.Tap("UiSetting/Bt_Close");
        Engine.Run(0.4f);
        Assert.True(Scene.Logged("[Audio] play panelclose"));

        // restore on a fresh save: nothing to restore, and it may be tried again
        void Restore()
        {
            Open("Bt_Setting");
            Scene.Tap("UiSetting/Bt_Reset");
        }
        // Reset hides the settings and asks T(43). Confirming on a fresh save gives T(48) and
        // leaves usereset unset, so a later restore is still allowed.
        Restore();
        Assert.False(On("UiSetting"));
        Assert.Equal(T(43), Scene.Text("UiAdvancedTip/LbText"));
        Scene.Tap("UiAdvancedTip/Bt_Right");
        Assert.Equal(T(48), Scene.Text("UiTip/Label"));
        Assert.False(PlayerPrefs.HasKey("usereset"));

        // after a +price offer the restore keeps the price and earnings, once
        C.Diamond = 500;
        Open("Bt_Shop");
        // Row 1 of the diamond tab raises the land price to 2 and earnings to 400.
        Click(UiShop.Self.PayUiList[1].Bt_Buy);
        Scene.Tap("UiShop/Bt_Close");
        Engine.Run(0.4f);
        Assert.Equal((2, "400"), (L.UnlockingPrice, GameManager.Self.AllBuildEarn.ToString()));
        // The first restore after a purchase answers T(47), keeps price 2 and earnings 400, leaves
        // the land at list index 1 at price 1, and sets usereset to 1. The second restore answers
        // T(46) at once, with no prompt.
        Restore();
        Scene.Tap("UiAdvancedTip/Bt_Right");
        Assert.Equal(T(47), Scene.Text("UiTip/Label"));
        Assert.Equal((2, "400", 1, 1), (L.UnlockingPrice, GameManager.Self.AllBuildEarn.ToString(), C.LandList[1].land.UnlockingPrice, PlayerPrefs.GetInt("usereset")));
        Restore();
        Assert.Equal(T(46), Scene.Text("UiTip/Label"));
        Assert.False(On("UiAdvancedTip"));

        // language: the six names, a tap stores the choice and goes back to the settings
        Open("Bt_Setting");
        Scene.Tap("UiSetting/PopupList");
        Assert.Equal((false, true), (On("UiSetting"), On("UiLanguage")));
        // Language buttons 1 to 6 show texts 251 to 256 in order.
        Assert.Equal(Enumerable.Range(251, 6).Select(T), Enumerable.Range(1, 6).Select(i => Scene.Text("UiLanguage/Bt_Lang" + i + "/Label")));
        // Button 4 stores 4 under languagekey and relabels the open settings panel at once.
        Scene.Tap("UiLanguage/Bt_Lang4");
        Assert.Equal((4, false, true), (PlayerPrefs.GetInt("languagekey"), On("UiLanguage"), On("UiSetting")));
        Assert.Equal(("設定", "日本語"), (Scene.Text("UiSetting/LbHead"), Scene.Text("UiSetting/PopupList/Label")));
        // panels opened after it speak it, and so does a new start on the same save; the first key brings English back
        Scene.Tap("UiSetting/Bt_Close");
        Engine.Run(0.4f);
        Open("Bt_Shop");
        Assert.Equal(("ショップ", "ダイヤ"), (Scene.Text("UiShop/Tip1"), Scene.Text("UiShop/TogBtRoot/Bt_Diamond/text")));
        Scene.Tap("UiShop/Bt_Close");
        Engine.Run(0.4f);
        // Load rereads the saved config as a new start would, and the choice survives it.
        ConfigManager.Load();
        Open("Bt_Setting");
        Assert.Equal("設定", Scene.Text("UiSetting/LbHead"));
        Scene.Tap("UiSetting/PopupList");
        // Button 1 brings English back to the open panel.
        Scene.Tap("UiLanguage/Bt_Lang1");
        Assert.Equal(("Settings", "English"), (Scene.Text("UiSetting/LbHead"), Scene.Text("UiSetting/PopupList/Label")));
    }

    [Fact]
    public void ShopTabsEachDiamondOfferKindFreeOfferOnceAndCashOffers()
    {
        Scene.New();
        C.Diamond = 1000;
        Open("Bt_Shop");
        // Rows hidden by the current tab are inactive, so Shown counts what the tab offers.
        var rows = UiShop.Self.PayUiList;
        string Row(int i, string p) => rows[i].Father.transform.Find(p).GetComponent<UILabel>().text;
        int Shown() => rows.Count(r => r.Father.activeSelf);
        // The shop opens on the diamond tab, with its on-sprite shown and the props tab's
        // off-sprite shown, and lists six rows, the first one free.
        Assert.Equal((true, false, true), (On("UiShop/TogBtRoot/Bt_Diamond/0"), On("UiShop/TogBtRoot/Bt_Diamond/1"), On("UiShop/TogBtRoot/Bt_Props/1")));
        Assert.Equal(6, Shown());
        Assert.Equal(("Free", "Free: 360K coins", "100"), (Row(0, "Bt_Buy/Label"), Row(0, "LbTip"), Row(1, "Bt_Buy/Label")));
        // The props tab lists five cash rows priced 4.99 with the icon_rmb sprite and swaps which
        // tab sprite is on.
        Scene.Tap("UiShop/TogBtRoot/Bt_Props/1");
        Assert.Equal((5, "4.99", "icon_rmb"), (Shown(), Row(0, "Bt_Buy/Label"), rows[0].Father.transform.Find("Bt_Buy/MoneyIcon").GetComponent<UISprite>().spriteName));
        Assert.Equal((false, true), (On("UiShop/TogBtRoot/Bt_Props/1"), On("UiShop/TogBtRoot/Bt_Diamond/1")));
        Scene.Tap("UiShop/TogBtRoot/Bt_Diamond/1");
        Assert.Equal(6, Shown());

        // the free offer: 1800 s of earnings, then hidden for good
        string before = Coins;
        // 360K is 1800 s at 200 per second. No diamonds are taken, the row hides, and a redraw
        // through SetShow(3) keeps it hidden.
        Click(rows[0].Bt_Buy);
        Assert.Equal((Plus(before, 360000), "360K", 1000), (Coins, Scene.Text("UiBuildMoneyAni/Money"), C.Diamond));
        Assert.Equal((5, false), (Shown(), rows[0].Father.activeSelf));
        Scene.Tap("UiBuildMoneyAni/Bt_Close");
        UiShop.Self.SetShow(3);
        Assert.Equal(5, Shown());

        // +price (additiontype 9): the price steps show as (price - 1) x 100
        Click(rows[1].Bt_Buy);
        // Row 1 costs 100 (1000 to 900) and moves the price from 1 to 2. This shows as Tip3 1 and
        // an animation from 0 to 100, and earnings double to 400.
        Assert.Equal((900, 2, "1", "0", "100"), (C.Diamond, L.UnlockingPrice, Scene.Text("UiShop/Tip3"), Scene.Text("UiUpAni/LbFrom"), Scene.Text("UiUpAni/LbTo")));
        Assert.Equal("400/s", Scene.Text("UiRolePanel/Earn/Label"));
        // Row 2 costs 450 and adds 5, giving price 7, Tip3 6 and an animation from 100 to 600.
        // Both the saved display step and the restore data for land 2 hold the new value.
        Click(rows[2].Bt_Buy);
        Assert.Equal((450, 7, "6", "100", "600"), (C.Diamond, L.UnlockingPrice, Scene.Text("UiShop/Tip3"), Scene.Text("UiUpAni/LbFrom"), Scene.Text("UiUpAni/LbTo")));
        Assert.Equal((6, 7), (PlayerPrefs.GetInt("LandUnLockPriceForShow_2"), HwSaveRestoreData.restoreData(2)));
        Scene.Tap("UiUpAni/Bt_Close");
        UiShop.Self.SetShow(3);
        Assert.Equal("6", Scene.Text("UiShop/Tip3"));

        // angel bonus (5) and coins (7)
        Click(rows[3].Bt_Buy);
        // Row 3 costs 200 and sets the angel bonus to 15, which lifts earnings to 1400.
        Assert.Equal((250, 15, "1400"), (C.Diamond, L.Angelmod, GameManager.Self.AllBuildEarn.ToString()));
        before = Coins;
        // Row 4 costs 50 and grants 7200 s of the 1400 per second, with the coin-fly effect.
        Click(rows[4].Bt_Buy);
        Assert.Equal((200, Plus(before, 1400 * 7200)), (C.Diamond, Coins));
        Assert.True(On("UiCoinParAni"));

        // too few diamonds: nothing taken, the prompt leads to the cash tab
        Click(rows[5].Bt_Buy);
        // Row 5 costs more than the 200 left.
        Assert.Equal((T(2), 200), (Scene.Text("UiAdvancedTip/LbText"), C.Diamond));
        Scene.Tap("UiAdvancedTip/Bt_Right");
        Assert.True(On("UiShop/TogBtRoot/Bt_Props/0"));

        // cash offers: unpaid grants nothing, paid grants the row's diamonds
        Click(rows[1].Bt_Buy);
        // The wait overlay covers the store call and is gone after one 0.02 s step.
        Assert.True(On("UiWait"));
        Engine.Step(0.02f);
        Assert.Equal((false, 200), (On("UiWait"), C.Diamond));
        Assert.True(Scene.Logged("[Store] purchase com.hg.highstreet12: not paid"));
        // Arming applies to the next purchase only. This paid tap on the same row adds 325
        // diamonds, 200 to 525, and the T(33) tip carries the amount.
        UnityPurchasing.PayNextPurchase();
        Click(rows[1].Bt_Buy);
        Engine.Step(0.02f);
        Assert.Equal((525, string.Format(T(33), 325), false), (C.Diamond, Scene.Text("UiTip/Label"), On("UiWait")));
    }

    [Fact]
    public void ShopDailyBundleCountsDownSwitchesDailyAndGrants()
    {
        Scene.New();
        // Started writes a start time secondsAgo back for the current bundle index, taking 0 as 1;
        // the panel counts the day down from it.
        void Started(long secondsAgo) => PlayerPrefs.SetString("shopact" + System.Math.Max(1, PlayerPrefs.GetInt("shopactindex")), (ConfigManager.GetCurrentTimeUnix() - secondsAgo).ToString());
        string Time() => Scene.Text("UiShop/UpRoot/Slider/Time");
        float Fill() => Scene.Find("UiShop/UpRoot/Slider/Foreground").GetComponent<UISprite>().fillAmount;
        Started(3600);
        Open("Bt_Shop");
        // An hour in leaves 23:00:00, or 22:59:59 if a second ticks, and the bar fills by the
        // elapsed share, 1/24.
        Assert.Contains(Time(), new[] { "23:00:00", "22:59:59" });
        Assert.Equal(1 / 24f, Fill(), 3);
        Assert.Equal((true, false), (On("UiShop/UpRoot/Root0"), On("UiShop/UpRoot/Root1")));
        // 86335 s in leaves 65 s, shown as 01:05 without hours.
        Started(86335);
        Engine.Run(1);
        Assert.Contains(Time(), new[] { "01:05", "01:04" });

        // variant 1: 1000 diamonds, a day of earnings and the land's price +3
        string before = Coins;
        UnityPurchasing.PayNextPurchase();
        Scene.Tap("UiShop/UpRoot/Bt_Buy");
        Engine.Step(0.02f);
        Assert.True(Scene.Logged("[Store] purchase com.hg.highstreet16: paid"));
        // Variant 1 adds 1000 diamonds (500 to 1500) and 17280000 coins, which is 86400 s x 200.
        // It also raises the price by 3 to 4, lifts earnings to 800, and sets the restore data of
        // land 2 to 4.
        Assert.Equal((1500, Plus(before, 17280000), 4, "800", 4), (C.Diamond, Coins, L.UnlockingPrice, GameManager.Self.AllBuildEarn.ToString(), HwSaveRestoreData.restoreData(2)));

        // after a day the other variant starts its own day
        Started(86400);
        // A full day switches shopactindex to 2, empties the bar and shows Root1. The next second
        // starts the new count at 24:00:00.
        Engine.Run(1);
        Assert.Equal((2, 0f), (PlayerPrefs.GetInt("shopactindex"), Fill()));
        Assert.Equal((false, true), (On("UiShop/UpRoot/Root0"), On("UiShop/UpRoot/Root1")));
        Engine.Run(1);
        Assert.Contains(Time(), new[] { "24:00:00", "23:59:59" });

        // variant 2: 1000 diamonds and 2 gold, the price stays
        UnityPurchasing.PayNextPurchase();
        Scene.Tap("UiShop/UpRoot/Bt_Buy");
        Engine.Step(0.02f);
        // Variant 2 adds 1000 diamonds (to 2500) and sets gold to 2, while the price stays at 4.
        Assert.Equal((2500, 2, 4), (C.Diamond, C.Gold, L.UnlockingPrice));

        // unpaid: nothing
        Scene.Tap("UiShop/UpRoot/Bt_Buy");
        Engine.Step(0.02f);
        Assert.Equal((2500, 2), (C.Diamond, C.Gold));
    }

    [Fact]
    public void ShopDiscountPopupOnSecondCloseWithoutBuyOnlyOnce()
    {
        Scene.New();
        void Close()
        {
            Scene.Tap("UiShop/Bt_Close");
            Engine.Run(0.4f);
        }
        // Only closes without a purchase count. The first shows nothing, a close after a purchase
        // shows nothing, and the next unbought close shows the popup. Once the popup has been
        // dismissed, it does not show again.
        Open("Bt_Shop");
        Close();
        // Closing gives dragging back to the scene.
        Assert.Equal((false, false, true), (On("UiShop"), On("UiShopZheKouPrize"), GameManager.Self.candrag));
        Open("Bt_Shop");
        Click(UiShop.Self.PayUiList[0].Bt_Buy);
        Close();
        Assert.False(On("UiShopZheKouPrize"));
        Open("Bt_Shop");
        Close();
        Assert.True(On("UiShopZheKouPrize"));
        Assert.Equal(T(158), Scene.Text("UiShopZheKouPrize/Lb0"));
        Scene.Tap("UiShopZheKouPrize/Bt_Close");
        Engine.Run(0.4f);
        Open("Bt_Shop");
        Close();
        Assert.False(On("UiShopZheKouPrize"));
    }

    [Fact]
    public void DiscountBundleBuysAndCloses()
    {
        Scene.New();
        for (int i = 0; i < 2; i++)
        {
            // With two buffs of index 97, the bag button opens the discount bundle.
            L.Buflist.Add(new BufItem(97, 0, 0, 0, 0, 1, 0));
        }
        Open("Bt_Bag");
        Assert.Equal((T(158), T(134), false), (Scene.Text("UiShopZheKouPrize/Lb0"), Scene.Text("UiShopZheKouPrize/Bt_Buy/Lb5"), GameManager.Self.candrag));
        Scene.Tap("UiShopZheKouPrize/Bt_Buy");
        Assert.True(On("UiWait"));
        Engine.Run(0.4f);
        // An unpaid purchase keeps the panel, the diamonds and both buffs.
        Assert.Equal((false, true, 500, 2), (On("UiWait"), On("UiShopZheKouPrize"), C.Diamond, L.Buflist.Count));
        Assert.True(Scene.Logged("[Store] purchase com.hg.highstreet19: not paid"));
        UnityPurchasing.PayNextPurchase();
        Scene.Tap("UiShopZheKouPrize/Bt_Buy");
        Engine.Run(0.4f);
        // A paid purchase adds 760 diamonds (500 to 1260), removes one buff, closes the panel and
        // restores dragging.
        Assert.Equal((1260, 1, false, true), (C.Diamond, L.Buflist.Count, On("UiShopZheKouPrize"), GameManager.Self.candrag));

        // a close of the HUD's bundle offers the offline reward
        PlayerPrefs.SetString(ConfigManager.OfflineTimeKey, (ConfigManager.GetCurrentTimeUnix() - 100).ToString());
        Open("Bt_Bag");
        Scene.Tap("UiShopZheKouPrize/Bt_Close");
        Engine.Run(1.5f);
        // The close clears the stored time and opens the offline panel within 1.5 s.
        Assert.Equal((false, "", true), (On("UiShopZheKouPrize"), PlayerPrefs.GetString(ConfigManager.OfflineTimeKey), On("UiOffline")));
    }

    [Fact]
    public void BuildSceneLocksUnlocksPlaysEffectsAndWalks()
    {
        Scene.New();
        DBuildManagerTwo d = DBuildManagerTwo.Self;
        Transform root = GameObject.Find("3DRoot").transform.Find("3DBuildRootTwo/BuildRoot0");
        // Building i lives at root/Build{i}/0. Fx reads its seven effects in a fixed order: sale,
        // Main, jianzhu, shengji, SjParIntensify, qian01, qian02.
        GameObject B(int i, string p) => root.Find("Build" + i + "/0/" + p).gameObject;
        bool[] Fx(int i) => new[] { "sale", "Main", "jianzhu", "shengji", "SjParIntensify", "qian01", "qian02" }.Select(p => B(i, p).activeSelf).ToArray();
        // the start on land 2 shows the scene with its ten buildings open and starts a walk for each:
        // the effect at the start point, then a mover walks; the next waits for the gap and goes left
        Vector3 Path(string side, int i) => root.Find("PathList" + side + "/" + i).position;
        GameObject P(int i) => root.Find("MoveRoot/P" + i).gameObject;
        GameObject right = root.Find("MoveRoot/RightEf").gameObject, left = root.Find("MoveRoot/LeftEf").gameObject;
        Assert.True(d.Father.activeSelf);
        // All ten buildings start unlocked, with only Main on.
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(new[] { false, true, false, false, false, false, false }, Fx(i)));
        // The right effect sits at the right path's first point before mover 0 appears. 1.1 s
        // later it is gone and mover 0 walks; after another 1.1 s the left effect sits at the left
        // start, before mover 1 appears.
        Assert.Equal((true, Path("Right", 1), false, false), (right.activeSelf, right.transform.position, left.activeSelf, P(0).activeSelf));
        Engine.Run(1.1f);
        Assert.Equal((false, true, false), (right.activeSelf, P(0).activeSelf, left.activeSelf));
        Engine.Run(1.1f);
        Assert.Equal((true, Path("Left", 1), false), (left.activeSelf, left.transform.position, P(1).activeSelf));
        Engine.Run(1);
        Assert.True(P(1).activeSelf);
        // Mover 0 is climbing the right path: above its first point, not past the second, with x
        // unchanged.
        Assert.InRange(P(0).transform.position.y, Path("Right", 1).y + 0.1f, Path("Right", 2).y);
        Assert.Equal(Path("Right", 1).x, P(0).transform.position.x, 3);

        // lock and unlock by id; an id not in the list does nothing
        d.SetLockType(true, 11, false);
        Assert.Equal((true, false), (B(0, "sale").activeSelf, B(0, "Main").activeSelf));
        d.SetLockType(false, 11, false);
        Assert.Equal((false, true), (B(0, "sale").activeSelf, B(0, "Main").activeSelf));
        d.SetLockType(true, 21, false);
        Assert.True(B(0, "Main").activeSelf);

        // unlock with the build animation: 2 s of the effect, then the model rises
        d.SetLockType(true, 12, false);
        d.SetLockType(false, 12, true);
        Engine.Run(1.9f);
        // Just before 2 s, sale and jianzhu are on. Just after, Main returns below its rest height
        // and reaches 0 within another 1.1 s.
        Assert.Equal(new[] { true, false, true }, Fx(1).Take(3));
        Engine.Run(0.2f);
        Assert.Equal(new[] { false, true, false }, Fx(1).Take(3));
        Assert.InRange(B(1, "Main").transform.localPosition.y, -3.42f, -2.5f);
        Engine.Run(1.1f);
        Assert.Equal(0f, B(1, "Main").transform.localPosition.y, 3);

        // effects: money auto and once exclude each other; a lock change clears all but the upgrade
        d.SetUpGradePar(13, true);
        d.SetUpGradePar(13, false);
        d.SetMoneyParAuto(13);
        // After the upgrade toggle, shengji and SjParIntensify stay on. Auto lights qian01, once
        // swaps it for qian02, and the lock change leaves only shengji.
        Assert.Equal(new[] { true, true, true, false }, Fx(2).Skip(3));
        d.SetMoneyParOnce(13);
        Assert.Equal(new[] { true, true, false, true }, Fx(2).Skip(3));
        d.SetLockType(false, 13, false);
        Assert.Equal(new[] { true, false, false, false }, Fx(2).Skip(3));

        // the idle clip slows to 0.3
        Animation clip = B(0, "Main").GetComponent<Animation>();
        clip.Play("Take 001");
        d.list[0].Set();
        Assert.Equal(0.3f, clip.Cast<AnimationState>().Single().speed);

        // an eleventh walk, with all ten movers out, starts none
        GameBuildIe.Self.StartCoroutine(d.PlayIdleAni(1));
        Engine.Run(32);
        Assert.False(Scene.Logged("Exception"));

        // Hide turns off the scene root, the movers and both start effects within 10 s.
        d.Hide();
        Engine.Run(10);
        Assert.Equal((false, false, false, false), (d.Father.activeSelf, P(0).activeSelf, P(1).activeSelf, right.activeSelf || left.activeSelf));
    }

    [Fact]
    public void DragMovesAllFourRootsWithMomentumAndBouncesBackIntoRange()
    {
        Scene.New();
        // The four drag roots move together, and Y follows the first.
        Transform[] roots = new[] { "DragRootOne", "DragPos", "DragRootThree", "DragRootFour" }.Select(n => GameObject.Find(n).transform).ToArray();
        float Y() => roots[0].position.y;
        // Each y is one pressed frame of 0.02 s at x 360, and the release happens at the last
        // position.
        void Drag(params float[] ys)
        {
            foreach (float y in ys)
            {
                Engine.SetMouse(true, new Vector3(360, y, 0));
                Engine.Step(0.02f);
            }
            Engine.SetMouse(false, Input.mousePosition);
        }
        // 320 px down the screen is 0.5 world units up for the root
        Drag(640, 320);
        Assert.Equal(0.5f, Y(), 3);
        // Release speed carries the roots on to between 5.1 and 5.4 within 2 s, where they stop.
        Engine.Run(2);
        Assert.InRange(Y(), 5.1f, 5.4f);
        Assert.All(roots, r => Assert.Equal(Y(), r.position.y, 4));
        float rest = Y();
        Engine.Run(1);
        Assert.Equal(rest, Y());

        // past 9: bounces back at 0.15 a step and snaps to 9
        Drag(640, -640, -1920, -3200, -4480);
        // Steps of 1280 px, 2 units each, throw the roots past 9 to between 10.5 and 12.
        Assert.InRange(Y(), 10.5f, 12f);
        Engine.Run(0.1f);
        Assert.InRange(Y(), 9.1f, 11.5f);
        Engine.Run(1);
        Assert.All(roots, r => Assert.Equal(new Vector3(0, 9, 0), r.position));

        // below 0: back to 0
        Drag(0, 6400, 7680);
        Engine.Run(1);
        Assert.All(roots, r => Assert.Equal(Vector3.zero, r.position));

        // no drag while a panel is open
        Open("Bt_Setting");
        Drag(640, 320);
        Engine.Run(1);
        // With the settings open the roots stay at 0; after closing, the same drag moves them 0.5
        // again.
        Assert.Equal(0f, Y());
        Scene.Tap("UiSetting/Bt_Close");
        Engine.Run(0.4f);
        Drag(640, 320);
        Assert.Equal(0.5f, Y(), 3);
    }
}
