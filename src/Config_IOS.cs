/// <summary>
/// Mirror of Config_Android with the same field names and the same UPLTV ids. Fields are mutable
/// statics, so these values hold only until some code reassigns them.
/// </summary>
public class Config_IOS
{
    //advertisement
    public static string AD_DEFAULT_INTER_FB_ID = string.Empty;   //替换facebook广告id Facebook INTERSTITIAL 广告位id
    public static string AD_DEFAULT_INTER_ADMOB_ID = string.Empty;   //替换admob广告id  Admob 插屏
    public static string AD_DEFAULT_REWARDVIDEO_FB_ID = "YOUR_FACEBOOK_REWARDED_VIDEO_PLACEMENT_ID";   //替换facebook广告id  Facebook 激励视频 广告位
    public static string AD_DEFAULT_REWARDVIDEO_ADMOB_ID = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";   //替换admob广告id  Admob 激励视频
    public static string AD_DEFAULT_BANNER_FB_ID = string.Empty;   //替换facebook广告id
    public static string AD_DEFAULT_BANNER_ADMOB_ID = string.Empty;     //替换admob广告id
    public static string AD_DEFAULT_IRONSOURCE_APP_ID = "YOUR_IRONSOURCE_APP_KEY";  //Ironsource id
    public static string AD_DEFAULT_IRONSOURCE_uniqueUserId = string.Empty; //Ironsource 激励id
    public static string AD_DEFAULT_VUNGLE_APP_ID = "YOUR_VUNGLE_APP_ID";  //vungle id
    public static string AD_DEFAULT_VUNGLE_REWARD_ID = "YOUR_VUNGLE_REWARDED_PLACEMENT_ID";  //vungle 激励视频id
    public static string AD_DEFAULT_VUNGLE_INTER_ID = string.Empty;  //vungle 插屏id 
    public static string AD_DEFAULT_UNITY_GAME_ID = "YOUR_UNITY_ADS_GAME_ID";  //untiy id

    public static string UPLTV_INTER_ID = "inter_common"; //UPLTV 插屏id 
    public static string UPLTV_REWARD_ID = "HighStreet_Reward"; //UPLTV 激励视频id

    /// <summary>
    /// Differs from the Android URL only in its appid value; keep each platform's own.
    /// </summary>
    public static string SERVER_URL = "http://ads.example/advertise/advlist?appid=73";
}
