using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's data: texts (Config/Language), shop rows (Config/Shop) and the player's save, kept
/// as JSON in PlayerPrefs once changed and read from Config/LocalConfiguration before that.
/// </summary>
public static class ConfigManager
{
    public static Dictionary<int, LanguageItem> ClientLanguageConfig;
    public static Dictionary<int, List<ShopItem>> ShopTextConfig;
    public static LocalConfiguration CurUseConfig;

    private const string SaveKey = "CurUseConfig";
    // Unix seconds stored by GameManager on pause and quit; OfflineEarnings takes it.
    public const string OfflineTimeKey = "OfflineTime";
    // Coins earned on a land for each angel a rebirth gives.
    private const int CoinsPerAngel = 10000;

    private static JSONNode LoadJson(string name)
    {
        return JSONNode.Parse(Resources.Load<TextAsset>("Config/" + name).text);
    }

    /// <summary>
    /// Each row of Config/Language holds a text in the six languages, in the order of keys 1-6.
    /// </summary>
    public static void LoadLanguage()
    {
        ClientLanguageConfig = new Dictionary<int, LanguageItem>();
        int column = UiSetting.LanguageKey() - 1;
        foreach (JSONNode item in LoadJson("Language").Childs)
        {
            ClientLanguageConfig[item["id"].AsInt] = new LanguageItem { describe = item["describe"][column] };
        }
    }

    public static void Load()
    {
        LoadLanguage();
        ShopTextConfig = new Dictionary<int, List<ShopItem>>();
        foreach (JSONNode item in LoadJson("Shop").Childs)
        {
            ShopItem shop = new ShopItem
            {
                type = item["type"].AsInt, number = item["number"], costnumber = item["costnumber"].AsInt,
                additiontype = item["additiontype"].AsInt, productId = item["productId"], shop_name = item["shop_name"],
                picture = item["picture"], shop_describe = item["shop_describe"]
            };
            if (!ShopTextConfig.ContainsKey(shop.type))
            {
                ShopTextConfig[shop.type] = new List<ShopItem>();
            }
            ShopTextConfig[shop.type].Add(shop);
        }
        JSONNode save = PlayerPrefs.HasKey(SaveKey) ? JSONNode.Parse(PlayerPrefs.GetString(SaveKey)) : LoadJson("LocalConfiguration");
        CurUseConfig = new LocalConfiguration
        {
            Diamond = save["Diamond"].AsInt, Gold = save["Gold"].AsInt, CurLandIndex = save["CurLandIndex"].AsInt
        };
        foreach (JSONNode item in save["LandList"].Childs)
        {
            LocalConfigurationLand land = new LocalConfigurationLand();
            land.land.Earn = item["Earn"];
            land.land.UnlockingPrice = item["UnlockingPrice"].AsInt;
            land.land.Angelmod = item["Angelmod"].AsInt;
            land.land.AngelcoinNub = item["AngelcoinNub"];
            land.land.MainLv = item["MainLv"].AsInt;
            foreach (JSONNode buf in item["Buflist"].Childs)
            {
                land.land.Buflist.Add(new BufItem(buf[0].AsInt, buf[1].AsInt, buf[2].AsInt, buf[3].AsInt, buf[4].AsInt, buf[5].AsInt, buf[6].AsInt));
            }
            LandCoin coin = new LandCoin();
            coin.Landmoney.BuildCoin = new BigInt(item["BuildCoin"]);
            coin.Landmoney.AllCoin = new BigInt(item["AllCoin"]);
            coin.Landmoney.AngelCoin = item["AngelCoin"];
            CurUseConfig.LandList[item["id"].AsInt] = land;
            CurUseConfig.LandCoinList[item["id"].AsInt] = coin;
        }
    }

    /// <summary>
    /// Writes the save to PlayerPrefs in the same shape as Config/LocalConfiguration.json.
    /// </summary>
    public static void Save()
    {
        List<string> lands = new List<string>();
        foreach (KeyValuePair<int, LocalConfigurationLand> pair in CurUseConfig.LandList)
        {
            LandData land = pair.Value.land;
            LandMoney money = CurUseConfig.LandCoinList[pair.Key].Landmoney;
            List<string> bufs = land.Buflist.ConvertAll(b => "[" + string.Join(",", b.BufIndex, b.TotalTime, b.BufType, b.BufLv, b.HaveRunTime, b.BufUpClient, b.AddTime) + "]");
            lands.Add("{\"id\":" + pair.Key + ",\"Earn\":\"" + land.Earn + "\",\"UnlockingPrice\":" + land.UnlockingPrice
                + ",\"Angelmod\":" + land.Angelmod + ",\"AngelcoinNub\":\"" + land.AngelcoinNub + "\",\"MainLv\":" + land.MainLv
                + ",\"BuildCoin\":\"" + money.BuildCoin + "\",\"AllCoin\":\"" + money.AllCoin + "\",\"AngelCoin\":\"" + money.AngelCoin
                + "\",\"Buflist\":[" + string.Join(",", bufs) + "]}");
        }
        PlayerPrefs.SetString(SaveKey, "{\"Diamond\":" + CurUseConfig.Diamond + ",\"Gold\":" + CurUseConfig.Gold + ",\"CurLandIndex\":"
            + CurUseConfig.CurLandIndex + ",\"LandList\":[" + string.Join(",", lands) + "]}");
    }

    private static LandData CurLand
    {
        get { return CurUseConfig.LandList[CurUseConfig.CurLandIndex].land; }
    }

    private static LandMoney CurMoney
    {
        get { return CurUseConfig.LandCoinList[CurUseConfig.CurLandIndex].Landmoney; }
    }

    /// <summary>
    /// What the current land earns in the given seconds at its present earnings per second.
    /// </summary>
    public static BigInt GetOfflineEarningsMath(int seconds)
    {
        return GameManager.Self.AllBuildEarn * seconds;
    }

    /// <summary>
    /// Adds (or takes) building coins on the current land; added coins also count towards the
    /// angels the next rebirth gives.
    /// </summary>
    public static void UpdateCurLandBuildCoin(BigInt coin, bool isadd = true)
    {
        LandMoney money = CurMoney;
        money.BuildCoin = money.BuildCoin + (isadd ? coin : coin * -1);
        if (isadd)
        {
            money.AllCoin = money.AllCoin + coin;
            money.AngelCoin = (money.AllCoin / CoinsPerAngel).ToString();
        }
        Save();
        UiRolePanel.Self.MoneyAni();
    }

    public static void UpdateDiamond(int nub, bool isadd = false)
    {
        CurUseConfig.Diamond += isadd ? nub : -nub;
        Save();
        UiRolePanel.Self.MoneyAni();
    }

    public static void UpdateGold(int nub, bool isadd = false)
    {
        CurUseConfig.Gold += isadd ? nub : -nub;
        Save();
        UiRolePanel.Self.MoneyAni();
    }

    public static string ChangeUnit(BigInt nub)
    {
        return nub.GetUnitText();
    }

    public static long GetCurrentTimeUnix()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static int GetCurBuildMainLv()
    {
        return CurLand.MainLv;
    }

    /// <summary>
    /// Rebirth of the current land: its pending angels (twice as many after a video) join
    /// AngelcoinNub, and its coins, pending angels and main level start again. The diamond way
    /// costs 100 diamonds.
    /// </summary>
    public static void ReincarnationCurLand(bool withDiamonds, bool withVideo = false)
    {
        LandData land = CurLand;
        LandMoney money = CurMoney;
        land.AngelcoinNub = (new BigInt(land.AngelcoinNub) + new BigInt(money.AngelCoin) * (withVideo ? 2 : 1)).ToString();
        land.MainLv = 1;
        money.BuildCoin = new BigInt(0);
        money.AllCoin = new BigInt(0);
        money.AngelCoin = "0";
        if (withDiamonds)
        {
            CurUseConfig.Diamond -= 100;
        }
        Save();
        GameManager.Self.UpdateAllBuildEarn();
        GameManager.Self.UpdateEarns(-1);
    }

    /// <summary>
    /// Offers what was earned since the time stored at the last pause or quit, and clears it;
    /// nothing when no time is stored.
    /// </summary>
    public static void OfflineEarnings()
    {
        if (!PlayerPrefs.HasKey(OfflineTimeKey) || PlayerPrefs.GetString(OfflineTimeKey) == string.Empty)
        {
            return;
        }
        int seconds = (int)(GetCurrentTimeUnix() - long.Parse(PlayerPrefs.GetString(OfflineTimeKey)));
        PlayerPrefs.SetString(OfflineTimeKey, string.Empty);
        if (seconds > 0)
        {
            UiOffline.Self.SetShow(GetOfflineEarningsMath(seconds), seconds);
        }
    }
}
