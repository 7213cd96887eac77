/*
 * Loads the ad and timing configuration from a server at startup and exposes it through static
 * members. Awake records the first install time, builds empty ad lists with built-in fallback IDs
 * and sets default tunables. It then requests the server config, either directly with a cached
 * country code or after a country-code lookup that caches its result. The response fills the
 * per-format lists, with provider names translated through ADNameMap, and overwrites the tunables
 * it carries. AdMgr.Instance.GetArr() runs afterwards whether parsing succeeds or fails, and the
 * Get...AdConfig methods return the server list, or the defaults when the server gave none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
public class ServerConfig : MonoBehaviour {
    /// <summary>
    /// Runs once before any static member is used, so ADNameMap and the two-slot vungleIdArr exist
    /// before any response is parsed. The map turns the short provider names used in the server
    /// JSON into the names stored in the ad lists. An entry whose name is missing from the map is
    /// skipped.
    /// </summary>
    static ServerConfig(){
        vungleIdArr = new string[2];
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("fb1","facebook_1");
        dic.Add("fb2","facebook_2");
        dic.Add("fb3","facebook_3");
        dic.Add("fb4","facebook_4");
        dic.Add("am1","admob_1");
        dic.Add("un","unity");
        dic.Add("al1","applovin1");
        dic.Add("al2","applovin2");
        dic.Add("al3","applovin3");
        dic.Add("vu","vungle");
        dic.Add("tj","tapjoy");
        dic.Add("ir","ironsource");
        ADNameMap = dic;
    }
    /// <summary>
    /// Needs InitConfig, run in Awake, to have run first, because the lists are null until then. An
    /// empty server list, as before the response is parsed or when it had no usable interstitial
    /// entries, yields the two built-in entries instead. The reward video and banner getters below
    /// follow the same rule.
    /// </summary>
    public static List<KeyValuePair<string, string>> GetInterAdConfig() {
        
        Debug.Log(InterArr.Count);
        if (InterArr.Count == 0) {
            return InterDefaultArr;
        }

        return InterArr;
    }

    public static List<KeyValuePair<string, string>> GetRewardvideoAdConfig() {
        if (RewardvideoArr.Count == 0) {
            return RewardvideoDefaultArr;
        }

        return RewardvideoArr;
    }

    public static List<KeyValuePair<string,string>> GetBannerAdConfig() {
        if (BannerArr.Count == 0) {
            return BannerDefaultArr;
        }

        return BannerArr;
    }


    // 新用户过渡，期间不激活广告申请
    public static int NewUserNoAdTime {get; private set;}
    private static string NewUserNoAdTimeKey = "noadtime";
    // 新用户每天时间内不激活广告申请
    public static int NewUserNoAdDayTime {get; private set;}
    private static string NewUserNoAdDayTimeKey = "noadday";
    // 插屏广告的间隔时间
    public static int InterAdsInterval {get; private set;}
    private static string InterAdsIntervalKey = "interadsinteral";
    private static string InterAdsCountKey = "interadscount";
    public static int InterAdsCount {get; private set;}
    // 累计登录时间每个多少分钟奖励
    public static int Gift_Time {get; private set;}
    private static string Gift_TimeKey = "gift_time";

    /* 广告阀门配置 */
    //弹插页广告开关
    public static int AdBreak_Switch {get; private set;}
    private static string AdBreak_Key = "AdBreak";
    //弹插页广告出现概率
    public static float AdBreak_Time {get; private set;}
    private static string AdBreakTime_Key = "AdBreak_time";
    //是否弹出banner广告
    public static int GetBanner {get; private set;}
    private static string GetBanner_Key = "Banner_Switch";
    //banner显示时间间隔
    public static int BannerStartShow {get; private set;}
    private static string BannerStartShow_Key = "banneradsinteral";
    //连续点击一定数量的次数后（非游戏次数），一段时间内不弹广告
    public static int NoAdsInterval {get; private set;}
    private static string NoAdsInterval_Key = "hwnoadsinterval";
    //是否广告失败后继续申请广告
    public static int RequestAdsAgain {get; private set;}
    private static string RequestAdsAgain_Key = "RequestAdsAgain";
    //是否开启UpLTV上传
    public static int upltv_switch_on {get; private set;}
    private static string upltv_switch_on_Key = "upltv_switch_on";

    private void Awake() {
        // The install time is written only on the first launch, as seconds since the Unix epoch in
        // string form; later launches just log it.
        if (PlayerPrefs.HasKey("HW_InstallTime")) {
            Debug.Log(PlayerPrefs.GetString("HW_InstallTime"));
        } else {
            PlayerPrefs.SetString("HW_InstallTime", GetSecondsByCurrentTime().ToString());
        }
        // Must run before the request below, because LoadProcess appends to the lists that
        // InitConfig creates here.
        InitConfig();

        // The static properties hold these values until the config response is parsed, and every
        // Awake resets them to these values.
        NewUserNoAdTime = 20;
        NewUserNoAdDayTime = 300;
        InterAdsInterval = 30;
        InterAdsCount = 3;
        Gift_Time = 60;

        //弹出开关：1开启，0关闭
        AdBreak_Switch = 1;
        //预设值0.9
        AdBreak_Time= 0.9f;
        GetBanner = 0;
        BannerStartShow = 1;

        NoAdsInterval = 20;

        RequestAdsAgain=20;

        upltv_switch_on = 1;

        Debug.Log("加载服务端信息");

        string url = Config_Android.SERVER_URL;
        
        // A cached, non-empty country code skips the lookup and is appended to the URL as a
        // country parameter. Otherwise GetCountryCode looks the code up first and then chains to
        // the same config request.
        if(PlayerPrefs.HasKey("Hw_UserCountryCode")&&PlayerPrefs.GetString("Hw_UserCountryCode") !=null&&PlayerPrefs.GetString("Hw_UserCountryCode")!=String.Empty)
        {
            string countryCode = PlayerPrefs.GetString("Hw_UserCountryCode");
            string handleUrl=url+"&country="+countryCode;
            StartCoroutine(LoadProcess(handleUrl));
        }
        else
        {
            GetCountryCode();
        }
    }

	private void InitConfig() {
        InterArr = new List<KeyValuePair<string, string>>();
        RewardvideoArr = new List<KeyValuePair<string, string>>();
        NativeArr = new List<KeyValuePair<string, string>>();
        BannerArr = new List<KeyValuePair<string, string>>();

        InterDefaultArr = new List<KeyValuePair<string, string>>();
        RewardvideoDefaultArr = new List<KeyValuePair<string, string>>();
        BannerDefaultArr = new List<KeyValuePair<string, string>>();

        InterDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_INTER_FB_ID));
        InterDefaultArr.Add(new KeyValuePair<string, string>("admob_1", Config_Android.AD_DEFAULT_INTER_ADMOB_ID));

        RewardvideoDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_REWARDVIDEO_FB_ID));
        RewardvideoDefaultArr.Add(new KeyValuePair<string, string>("admob_1", Config_Android.AD_DEFAULT_REWARDVIDEO_ADMOB_ID));

        BannerDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_BANNER_FB_ID));
        BannerDefaultArr.Add(new KeyValuePair<string, string>("admob_1", Config_Android.AD_DEFAULT_BANNER_ADMOB_ID));
	}

    string DebugTag = "ServerConfig";

    /// <summary>
    /// Retries every 30 seconds while the device reports no connection. Once the device is
    /// reachable, it starts the config request for the given url and calls GA_Ctrl.GA_NetOk.
    /// </summary>
    public void GetServerNetWork(string url) {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log("网络不可用，等待30秒");
            // Invoke by name passes no argument, so the wait is a coroutine that keeps the url.
            StartCoroutine(WaitGetServerNetWork(url));
        }else{
            StartCoroutine(LoadProcess(url));
            GA_Ctrl.GA_NetOk();
        }
    }

    IEnumerator WaitGetServerNetWork(string url) {
        yield return new WaitForSeconds(30f);
        GetServerNetWork(url);
    }

    /// <summary>
    /// Fetches and parses the config response. An exception during parsing stops the filling at
    /// that point, so lists filled before it keep their entries. The finally block calls
    /// AdMgr.Instance.GetArr() after success and failure alike.
    /// </summary>
    IEnumerator LoadProcess(string url) {
        Debug.Log("请求服务器信息:" + url);
        WWW request = new WWW(url);
        yield return request;

        string configStr = request.text;
        request.Dispose();
        Debug.Log("AD Config content:" + configStr);
        try {
            JSONNode N = JSONNode.Parse(configStr);
            JSONArray interArr = N[AD_INTER_KEY].AsArray;
            JSONArray rewardvideoArr = N[AD_REWARDVIDEO_KEY].AsArray;
            JSONArray nativeArr = N[AD_NATIVE_KEY].AsArray;
            JSONArray bannerArr = N[AD_BANNER_KEY].AsArray;
            JSONNode configArr = N[App_Config_KEY];
            Debug.Log("AD Config intArr:" + interArr.ToString());
            Debug.Log("AD Config rewArr:" + rewardvideoArr.ToString());
            Debug.Log("AD Config natArr:" + nativeArr.ToString());
            Debug.Log("AD Config configArr:" + configArr.ToString());
            // Each entry needs a name known to ADNameMap and a non-empty val; any other entry is
            // skipped. For example, {"name":"am1","val":"x"} becomes ("admob_1","x"). Entries are
            // appended, so a second response would add to the entries from the first; InitConfig
            // is the only place the lists are recreated.
            foreach(JSONNode data in rewardvideoArr) {
                if (ADNameMap.ContainsKey(data["name"]) && data["val"] != string.Empty && data["val"] != null) {
                    RewardvideoArr.Add(new KeyValuePair<string, string>(ADNameMap[data["name"]], data["val"]));
                    // Quote characters are stripped from the name node's ToString form so that it
                    // compares equal to "vu". The vungle reward video ID goes into slot 1 here,
                    // and the interstitial loop below puts its ID into slot 0.
                    string namekey = data["name"].ToString().Replace("\"",string.Empty);
                    if(namekey == "vu")
                    {
                        vungleIdArr[1] = data["val"];
                    }
                }
            }
            foreach(JSONNode data in interArr) {
                if (ADNameMap.ContainsKey(data["name"]) && data["val"] != string.Empty && data["val"] != null) {
                    InterArr.Add(new KeyValuePair<string, string>(ADNameMap[data["name"]], data["val"]));
                    string namekey = data["name"].ToString().Replace("\"",string.Empty);
                    if(namekey == "vu")
                    {
                        vungleIdArr[0] = data["val"];
                    }
                }
            }
            // Native and banner entries pass the same name and value filter but set no vungle
            // slot.
            foreach(JSONNode data in nativeArr) {
                if (ADNameMap.ContainsKey(data["name"]) && data["val"] != string.Empty && data["val"] != null) {
                    NativeArr.Add(new KeyValuePair<string, string>(ADNameMap[data["name"]], data["val"]));
                }
            }
            foreach(JSONNode data in bannerArr) {
                if (ADNameMap.ContainsKey(data["name"]) && data["val"] != string.Empty && data["val"] != null) {
                    BannerArr.Add(new KeyValuePair<string, string>(ADNameMap[data["name"]], data["val"]));
                }
            }

            // Only these eight values are read from the server, and one that is missing or not a
            // number keeps its value. GetBanner, BannerStartShow, NoAdsInterval and
            // RequestAdsAgain keep the values set in Awake.
            NewUserNoAdTime = StringToInt(configArr[NewUserNoAdTimeKey], NewUserNoAdTime);
            NewUserNoAdDayTime = StringToInt(configArr[NewUserNoAdDayTimeKey], NewUserNoAdDayTime);
            InterAdsInterval = StringToInt(configArr[InterAdsIntervalKey], InterAdsInterval);
            InterAdsCount = StringToInt(configArr[InterAdsCountKey], InterAdsCount);
            Gift_Time = StringToInt(configArr[Gift_TimeKey], Gift_Time);
            AdBreak_Switch = StringToInt(configArr[AdBreak_Key], AdBreak_Switch);
            // The float is read through AsFloat whenever the node does not compare equal to null,
            // instead of going through StringToInt like the integer keys.
            AdBreak_Time= configArr[AdBreakTime_Key] != null ? configArr[AdBreakTime_Key].AsFloat : AdBreak_Time;
            upltv_switch_on = StringToInt(configArr[upltv_switch_on_Key], upltv_switch_on);

            Debug.Log("InterAdsCount:" + InterAdsCount + " NewUserNoAdTime:" + NewUserNoAdTime + " NewUserNoAdDayTime:" + NewUserNoAdDayTime + " InterAdsInterval:" + InterAdsInterval + " Gift_Time:" + Gift_Time );
            GA_Ctrl.GA_GetServersDataSuccess();
        } catch (Exception e) {
            GA_Ctrl.GA_GetServersDataFailed();
            Debug.LogError("Server Error:" + e.Message);
        } finally {
            Debug.Log("AdMgr getArr()");
            AdMgr.Instance.GetArr();
        }
    }

    /// <summary>
    /// Polls every 10 seconds through Invoke by name while there is no connection. Once connected,
    /// it starts the parameterless LoadProcess, which looks up the country code.
    /// </summary>
    public void GetCountryCode()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log("网络不可用，等待10秒");
            Invoke("GetCountryCode", 10f);
        }else{
            StartCoroutine(LoadProcess());
        }
    }

    /// <summary>
    /// Top-level keys of the config response: the four ad-format arrays and the object that holds
    /// the tunables read in LoadProcess.
    /// </summary>
    private static string AD_INTER_KEY = "int";
    private static string AD_REWARDVIDEO_KEY = "rew";
    private static string AD_NATIVE_KEY = "nat";
    private static string AD_BANNER_KEY = "ban";
    private static string App_Config_KEY = "conf";

    /// <summary>
    /// Field read from the country lookup response.
    /// </summary>
    private static string CC_COUNTRY_CODE = "country_code";

    // 可用的广告类型和广告源ID
	public static List<KeyValuePair<string, string>> InterArr;
    public static List<KeyValuePair<string, string>> RewardvideoArr;
    public static List<KeyValuePair<string, string>> NativeArr;
    public static List<KeyValuePair<string, string>> BannerArr;
    //vungle的id
    public static string[] vungleIdArr;
    private static List<KeyValuePair<string, string>> InterDefaultArr;
    private static List<KeyValuePair<string, string>> RewardvideoDefaultArr;
    private static List<KeyValuePair<string, string>> BannerDefaultArr;
    private static Dictionary<string, string> ADNameMap;

    /// <summary>
    /// Looks up the country code and then starts the config request with it. "-1" stays as the code
    /// when the response fails to parse, and it is still appended to the URL, so the config request
    /// is made either way.
    /// </summary>
    IEnumerator LoadProcess() {
        Debug.Log("通过网络反向确定国家码");
        string url = "http://config.example/advertise/getcountry";
        WWW request = new WWW(url);
        yield return request;

        string configStr = request.text;
        request.Dispose();
        string countryCode = "-1";
        Debug.Log("Country code content:" + configStr);
        try {
            JSONNode N = JSONNode.Parse(configStr);
            countryCode = N[CC_COUNTRY_CODE];
        } catch (Exception e) {
            Debug.LogError("Server Error:" + e.Message);
        }

        string serverUrl = Config_Android.SERVER_URL;
        Debug.Log("CountryCode:" + countryCode);
        serverUrl = serverUrl + "&country=" + countryCode;
        // Cached only when the lookup gave a code, which makes later launches skip it; after a
        // failed lookup ("-1") the next launch asks again.
        if (countryCode != "-1")
        {
            PlayerPrefs.SetString("Hw_UserCountryCode",countryCode);
        }
        StartCoroutine(LoadProcess(serverUrl));
    }

    // 获得当前时间戳，单位：秒
    public static long GetSecondsByCurrentTime() {
        // Gives seconds since the Unix epoch in UTC. The int cast drops the fraction, so 90.7
        // seconds becomes 90, before the value widens back to long.
        TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return (int)ts.TotalSeconds;
    }

    /// <summary>
    /// int.TryParse sets ret to 0 on failure, so defVal is returned explicitly in that case. For
    /// example, "45" gives 45, while null, "" or "4.5" give defVal.
    /// </summary>
    public static int StringToInt(string val, int defVal) {
        int ret = defVal;
        if (int.TryParse(val, out ret)) {
            return ret;
        }
        return defVal;
    }
}
