/*
 * Routes gameplay and ad events to two analytics back ends, keeps ad-view counters in PlayerPrefs,
 * and drives interstitial ads, in-app purchases and native sharing in Unity. GA_Ctrl turns each
 * call into a category, action and label. The GA_EVENT overloads and the counters post these to
 * AnalyticsCtrl and also as a colon-joined design event to the GameAnalytics SDK, while the fixed
 * ad-lifecycle helpers post only to AnalyticsCtrl. HwSaveRestoreData keeps running totals per
 * index. InterAd_Ctrl maps provider keys to ad objects, cycles loads through its adArr list until
 * one loads, and shows the first loaded entry, sometimes behind a timed overlay. IAPCtrl forwards
 * purchases to one shared Purchaser, and ShareScript saves a screen capture to a PNG and opens the
 * Android share chooser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public class GA_Ctrl
{
	/// <summary>
	/// Posts the three strings unchanged to AnalyticsCtrl and as the design event
	/// location:Type:State. The other overloads reduce their arguments to this same three-part
	/// shape.
	/// </summary>
	public static void GA_EVENT(string location, string Type, string State)
	{
		Debug.Log("GA_Ctrl" + location + Type + State);
		AnalyticsCtrl.PostEvent(location, Type, State);
		GameAnalyticsDoor(location, Type, State);
	}

	/// <summary>
	/// Maps the bool to a fixed label for both back ends. A true result on the Videoloaded location
	/// also bumps the PlayerPrefs counter named by Type before posting, so for a new Type the first
	/// such call stores 1 and posts that total as its own event.
	/// </summary>
	public static void GA_EVENT(string location, string Type, bool State)
	{
		Debug.Log("GA_Ctrl" + location + Type + State);
		if (State)
		{
			if (location == "Videoloaded")
			{
				RewardLocalCount(Type);
			}
			AnalyticsCtrl.PostEvent(location, Type, "successs");
			GameAnalyticsDoor(location, Type, "successs");
		}
		else
		{
			AnalyticsCtrl.PostEvent(location, Type, "false");
			GameAnalyticsDoor(location, Type, "false");
		}
	}

	/// <summary>
	/// Prefixes the number, so a State of 7 is sent as the label Int7.
	/// </summary>
	public static void GA_EVENT(string location, string Type, int State)
	{
		Debug.Log("GA_Ctrl" + location + Type + State);
		AnalyticsCtrl.PostEvent(location, Type, "Int" + State);
		GameAnalyticsDoor(location, Type, "Int" + State);
	}

	public static void GA_EVENT(string location, int Type, bool State)
	{
		Debug.Log("GA_Ctrl" + location + Type + State);
		if (State)
		{
			AnalyticsCtrl.PostEvent(location, "local" + Type, "successs");
			GameAnalyticsDoor(location, "local" + Type, "successs");
		}
		else
		{
			AnalyticsCtrl.PostEvent(location, Type + "local", "false");
			GameAnalyticsDoor(location, Type + "local", "false");
		}
	}

	public static void GA_EVENT(string location, int Type, int State)
	{
		Debug.Log("GA_Ctrl" + location + Type + State);
		AnalyticsCtrl.PostEvent(location, Type.ToString(), State.ToString());
		GameAnalyticsDoor(location, Type.ToString(), State.ToString());
	}

	public static void GA_EVENT(string location, int Type, string State)
	{
		Debug.Log("GA_Ctrl" + location + Type + State);
		AnalyticsCtrl.PostEvent(location, Type.ToString(), State);
		GameAnalyticsDoor(location, Type.ToString(), State);
	}

	/// <summary>
	/// Two-argument forms fill the missing label with Click; the int form below turns a Type of 3
	/// into the action index_3.
	/// </summary>
	public static void GA_EVENT(string location, string Type)
	{
		Debug.Log("GA_Ctrl" + location + Type);
		AnalyticsCtrl.PostEvent(location, Type, "Click");
		GameAnalyticsDoor(location, Type, "Click");
	}

	public static void GA_EVENT(string location, int Type)
	{
		Debug.Log("GA_Ctrl" + location + Type);
		AnalyticsCtrl.PostEvent(location, "index_" + Type, "Click");
		GameAnalyticsDoor(location, "index_" + Type, "Click");
	}

	/// <summary>
	/// Here the bool becomes the action and Click the label, the reverse of the three-argument bool
	/// overload.
	/// </summary>
	public static void GA_EVENT(string location, bool State)
	{
		Debug.Log("GA_Ctrl" + location + State);
		if (State)
		{
			AnalyticsCtrl.PostEvent(location, "success", "Click");
			GameAnalyticsDoor(location, "success", "Click");
		}
		else
		{
			AnalyticsCtrl.PostEvent(location, "false", "Click");
			GameAnalyticsDoor(location, "false", "Click");
		}
	}

	/// <summary>
	/// Increments a persistent counter, starting at 1 when the key is absent, then reports the new
	/// total as the action. GameAnalytics gets a two-part key such as InterWatchCount:5 because no
	/// label is passed, while AnalyticsCtrl receives an empty label.
	/// </summary>
	public static void InterALLCount()
	{
		if (!PlayerPrefs.HasKey("InterWatchCount"))
		{
			PlayerPrefs.SetInt("InterWatchCount", 1);
		}
		else
		{
			PlayerPrefs.SetInt("InterWatchCount", PlayerPrefs.GetInt("InterWatchCount") + 1);
		}
		AnalyticsCtrl.PostEvent("InterWatchCount", string.Empty + PlayerPrefs.GetInt("InterWatchCount"), string.Empty);
		GameAnalyticsDoor("InterWatchCount", string.Empty + PlayerPrefs.GetInt("InterWatchCount"));
	}

	/// <summary>
	/// Same counting scheme keyed by the given string, so each distinct location keeps its own
	/// total; two calls for a new key store 1, then 2.
	/// </summary>
	public static void RewardLocalCount(string location)
	{
		if (!PlayerPrefs.HasKey(location))
		{
			PlayerPrefs.SetInt(location, 1);
		}
		else
		{
			PlayerPrefs.SetInt(location, PlayerPrefs.GetInt(location) + 1);
		}
		AnalyticsCtrl.PostEvent(location, string.Empty + PlayerPrefs.GetInt(location), string.Empty);
		GameAnalyticsDoor(location, string.Empty + PlayerPrefs.GetInt(location));
	}

	/// <summary>
	/// Joins the parts with colons, and a null label drops the third part: (Shop, Buy) gives
	/// Shop:Buy and (Shop, Buy, Int2) gives Shop:Buy:Int2. An empty label is not null, so it still
	/// adds a trailing colon.
	/// </summary>
	public static void GameAnalyticsDoor(string category, string action, string label = null)
	{
		string key = ((label != null) ? (category + ":" + action + ":" + label) : (category + ":" + action));
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(key);
	}

	/// <summary>
	/// Returns true when today's day and month match the stored pair; otherwise stores today's pair
	/// and returns false. Missing keys read as 0, which no calendar day equals, so the first call
	/// ever returns false and later calls on that same day return true.
	/// </summary>
	public static bool IsToday()
	{
		System.DateTime now = System.DateTime.Now;
		int month = now.Month;
		int day = now.Day;
		if (day == PlayerPrefs.GetInt("DayTime") && month == PlayerPrefs.GetInt("MonthTime"))
		{
			Debug.LogError("Daytime" + day + "MonthTime" + month);
			return true;
		}
		Debug.LogError("Daytime111" + day + "MonthTime" + month);
		PlayerPrefs.SetInt("DayTime", day);
		PlayerPrefs.SetInt("MonthTime", month);
		return false;
	}

	/// <summary>
	/// These helpers post only to AnalyticsCtrl. The timing variants append the long to an empty
	/// string, so 1500 is sent as the label 1500.
	/// </summary>
	public static void GA_InterRequest()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Request");
	}

	public static void GA_InterRequestSuccess()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Load_success");
	}

	public static void GA_InterRequestTime(long interLoadedTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial_expend", interLoadedTime + string.Empty);
	}

	public static void GA_InterRequestOutTime()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Load_expiredtime");
	}

	public static void GA_InterRequestFailed()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Interstitial", "Load_failed");
	}

	public static void GA_RewardFirstRequestTime(long rewardRequestTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "First_start_request", rewardRequestTime + string.Empty);
	}

	public static void GA_RewardRequest()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Request");
	}

	public static void GA_RewardRequestSuccess()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Load_success");
	}

	public static void GA_RewardLoadTime(long rewardLoadedTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Reward_expend", rewardLoadedTime + string.Empty);
	}

	public static void GA_RewardFirstLoadTime(long rewardLoadedTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "First_request_loaded", rewardLoadedTime + string.Empty);
	}

	public static void GA_RewardRequestFailed()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Load_Failed");
	}

	public static void GA_RewardRequestOutTime()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Reward", "Load_expiredtime");
	}

	/// <summary>
	/// Each call sends two events with the same action, labelled once and Begin.
	/// </summary>
	public static void GA_NetOk()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Internet_ok", "once");
		AnalyticsCtrl.PostEvent("Hw_AD", "Internet_ok", "Begin");
	}

	public static void GA_GetServersDataSuccess()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Server_success", "once");
		AnalyticsCtrl.PostEvent("Hw_AD", "Server_success", "Begin");
	}

	public static void GA_GetServersDataFailed()
	{
		AnalyticsCtrl.PostEvent("Hw_AD", "Server_failed", "once");
		AnalyticsCtrl.PostEvent("Hw_AD", "Server_failed", "Begin");
	}

	/// <summary>
	/// Same actions and labels as the helpers above, under the category Hw_AD_UPLTV.
	/// </summary>
	public static void GA_InterRequest_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Interstitial", "Request");
	}

	public static void GA_InterRequestSuccess_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Interstitial", "Load_success");
	}

	public static void GA_InterRequestTime_UPLTV(long interLoadedTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Interstitial_expend", interLoadedTime + string.Empty);
	}

	public static void GA_InterRequestOutTime_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Interstitial", "Load_expiredtime");
	}

	public static void GA_InterRequestFailed_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Interstitial", "Load_failed");
	}

	public static void GA_RewardFirstRequestTime_UPLTV(long rewardRequestTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "First_start_request", rewardRequestTime + string.Empty);
	}

	public static void GA_RewardRequest_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Reward", "Request");
	}

	public static void GA_RewardRequestSuccess_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Reward", "Load_success");
	}

	public static void GA_RewardLoadTime_UPLTV(long rewardLoadedTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Reward_expend", rewardLoadedTime + string.Empty);
	}

	public static void GA_RewardFirstLoadTime_UPLTV(long rewardLoadedTime)
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "First_request_loaded", rewardLoadedTime + string.Empty);
	}

	public static void GA_RewardRequestFailed_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Reward", "Load_Failed");
	}

	public static void GA_RewardRequestOutTime_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Reward", "Load_expiredtime");
	}

	public static void GA_NetOk_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Internet_ok", "once");
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Internet_ok", "Begin");
	}

	public static void GA_GetServersDataSuccess_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Server_success", "once");
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Server_success", "Begin");
	}

	public static void GA_GetServersDataFailed_UPLTV()
	{
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Server_failed", "once");
		AnalyticsCtrl.PostEvent("Hw_AD_UPLTV", "Server_failed", "Begin");
	}
}

public class HwSaveRestoreData
{
	/// <summary>
	/// Keeps each land's running total, from 1, in PlayerPrefs; restoreData returns it, 1 when none was saved.
	/// </summary>
	public static void saveData(int index, int value)
	{
		// Example: with nothing saved, saveData(2, 5) stores 1 + 5 = 6, and a later saveData(2, 1)
		// stores 7.
		PlayerPrefs.SetInt("HwRestoreData" + index, restoreData(index) + value);
	}

	public static int restoreData(int index)
	{
		return PlayerPrefs.HasKey("HwRestoreData" + index) ? PlayerPrefs.GetInt("HwRestoreData" + index) : 1;
	}
}

/// <summary>
/// One static Purchaser is shared by every instance and is initialised in Awake.
/// </summary>
public class IAPCtrl : MonoBehaviour
{
	private static Purchaser _Purchaser = new Purchaser();

	public static event Action<bool> TestTrue;

	private void Awake()
	{
		_Purchaser.Init();
	}

	/// <summary>
	/// Shows the wait overlay and subscribes the caller's callback to the purchaser's result event
	/// before starting the purchase, so the outcome can reach it.
	/// </summary>
	public static void BuyProduct(string productId, Action<bool> iapResult)
	{
		UiWait.Self.SetShow();
		_Purchaser.IapResult += iapResult;
		_Purchaser.BuyProductID(productId);
	}
}

public class InterAd_Ctrl : MonoBehaviour
{
	/// <summary>
	/// Ordered pairs of provider key and ad-unit id; the key picks the branch in LoadAd, isLoaded
	/// and ShowAd, and list order sets load and show priority.
	/// </summary>
	public List<KeyValuePair<string, string>> adArr;

	private admob_1 admob_1Ad;

	private admob_2 admob_2Ad;

	private admob_3 admob_3Ad;

	private Unity_Inter unity_inter;

	/// <summary>
	/// Guards Init so the four provider objects are created once.
	/// </summary>
	private bool InterAd_1init;

	public static InterAd_Ctrl Instance;

	public void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The admob and unity branches use the fields created here, so Init has to run before those
	/// keys are loaded, checked or shown; the other keys go to singletons.
	/// </summary>
	public void Init()
	{
		if (!InterAd_1init)
		{
			Debug.Log("inter初始化");
			InterAd_1init = true;
			admob_1Ad = new admob_1();
			admob_2Ad = new admob_2();
			admob_3Ad = new admob_3();
			unity_inter = new Unity_Inter();
		}
	}

	/// <summary>
	/// Unknown keys do nothing; the three applovin keys all call the same loader with the given id.
	/// </summary>
	public void LoadAd(string AdType, string AdId)
	{
		switch (AdType)
		{
		case "facebook_1":
			facebook_1.Instance.LoadAd(AdId);
			break;
		case "facebook_2":
			facebook_2.Instance.LoadAd(AdId);
			break;
		case "facebook_3":
			facebook_3.Instance.LoadAd(AdId);
			break;
		case "admob_1":
			admob_1Ad.LoadAd(AdId);
			break;
		case "admob_2":
			admob_2Ad.LoadAd(AdId);
			break;
		case "admob_3":
			admob_3Ad.LoadAd(AdId);
			break;
		case "applovin1":
			MonoSingleton<AppLovin_Ads>.Instance.LoadInterAd(AdId);
			break;
		case "applovin2":
			MonoSingleton<AppLovin_Ads>.Instance.LoadInterAd(AdId);
			break;
		case "applovin3":
			MonoSingleton<AppLovin_Ads>.Instance.LoadInterAd(AdId);
			break;
		case "vungle":
			MonoSingleton<Vungle_Ads>.Instance.LoadAd(AdId);
			break;
		case "unity":
			unity_inter.LoadAd(AdId);
			break;
		case "ironsource":
			IronSource_Inter.Instance.LoadAd(AdId);
			break;
		}
	}

	/// <summary>
	/// Unknown keys report false; each applovin key reads its own loaded flag.
	/// </summary>
	public bool isLoaded(string AdType)
	{
		switch (AdType)
		{
		case "facebook_1":
			if (facebook_1.Instance.isLoaded)
			{
				return true;
			}
			return false;
		case "facebook_2":
			if (facebook_2.Instance.isLoaded)
			{
				return true;
			}
			return false;
		case "facebook_3":
			if (facebook_3.Instance.isLoaded)
			{
				return true;
			}
			return false;
		case "admob_1":
			if (admob_1Ad.isLoaded)
			{
				return true;
			}
			return false;
		case "admob_2":
			if (admob_2Ad.isLoaded)
			{
				return true;
			}
			return false;
		case "admob_3":
			if (admob_3Ad.isLoaded)
			{
				return true;
			}
			return false;
		case "applovin1":
			if (MonoSingleton<AppLovin_Ads>.Instance.IsInterLoaded1)
			{
				return true;
			}
			return false;
		case "applovin2":
			if (MonoSingleton<AppLovin_Ads>.Instance.IsInterLoaded2)
			{
				return true;
			}
			return false;
		case "applovin3":
			if (MonoSingleton<AppLovin_Ads>.Instance.IsInterLoaded3)
			{
				return true;
			}
			return false;
		case "vungle":
			if (MonoSingleton<Vungle_Ads>.Instance.isInterLoaded)
			{
				return true;
			}
			return false;
		case "unity":
			if (unity_inter.isLoaded)
			{
				return true;
			}
			return false;
		case "ironsource":
			if (IronSource_Inter.Instance.isLoaded)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// For the facebook keys, when the server config enables ad breaks with a positive time, the ad
	/// is shown after the overlay coroutine below instead of at once.
	/// </summary>
	public void ShowAd(string AdType, string AdId)
	{
		switch (AdType)
		{
		case "facebook_1":
			if (ServerConfig.AdBreak_Switch == 1 && ServerConfig.AdBreak_Time > 0f)
			{
				StartCoroutine(ShowAd(ServerConfig.AdBreak_Time, AdType));
			}
			else
			{
				facebook_1.Instance.ShowAd();
			}
			break;
		case "facebook_2":
			if (ServerConfig.AdBreak_Switch == 1 && ServerConfig.AdBreak_Time > 0f)
			{
				StartCoroutine(ShowAd(ServerConfig.AdBreak_Time, AdType));
			}
			else
			{
				facebook_2.Instance.ShowAd();
			}
			break;
		case "facebook_3":
			if (ServerConfig.AdBreak_Switch == 1 && ServerConfig.AdBreak_Time > 0f)
			{
				StartCoroutine(ShowAd(ServerConfig.AdBreak_Time, AdType));
			}
			else
			{
				facebook_3.Instance.ShowAd();
			}
			break;
		case "admob_1":
			admob_1Ad.ShowAd();
			break;
		case "admob_2":
			admob_2Ad.ShowAd();
			break;
		case "admob_3":
			admob_3Ad.ShowAd();
			break;
		case "applovin1":
			MonoSingleton<AppLovin_Ads>.Instance.ShowInterAd(AdId);
			break;
		case "applovin2":
			MonoSingleton<AppLovin_Ads>.Instance.ShowInterAd(AdId);
			break;
		case "applovin3":
			MonoSingleton<AppLovin_Ads>.Instance.ShowInterAd(AdId);
			break;
		case "vungle":
			MonoSingleton<Vungle_Ads>.Instance.ShowAd(AdId);
			break;
		case "unity":
			unity_inter.ShowAd(AdId);
			break;
		case "ironsource":
			IronSource_Inter.Instance.ShowAd();
			break;
		}
	}

	/// <summary>
	/// Places an AD_Shadow prefab under the first Canvas found, waits the given seconds, removes
	/// it, then shows the ad. Only the facebook keys reach this.
	/// </summary>
	private IEnumerator ShowAd(float time, string AdType)
	{
		GameObject adObj = Object.Instantiate(Resources.Load<GameObject>("AD_Shadow"));
		Transform canvas = Object.FindObjectOfType<Canvas>().transform;
		adObj.transform.SetParent(canvas, false);
		yield return new WaitForSeconds(time);
		Object.Destroy(adObj);
		switch (AdType)
		{
		case "facebook_1":
			facebook_1.Instance.ShowAd();
			break;
		case "facebook_2":
			facebook_2.Instance.ShowAd();
			break;
		case "facebook_3":
			facebook_3.Instance.ShowAd();
			break;
		}
	}

	/// <summary>
	/// Runs the load loop on AdMgr's component, so the coroutine's lifetime follows that object
	/// rather than this one.
	/// </summary>
	public void LoadInterAd()
	{
		AdMgr.Instance.StartCoroutine(AdsTimeOut());
	}

	/// <summary>
	/// Shows the first entry in list order whose ad is loaded, recording the show time before
	/// showing; does nothing if none is loaded or adArr is null.
	/// </summary>
	public void ShowInterAd()
	{
		if (adArr == null)
		{
			return;
		}
		for (int i = 0; i < adArr.Count; i++)
		{
			if (isLoaded(adArr[i].Key))
			{
				AdMgr.Instance.setLastShowAdTime();
				ShowAd(adArr[i].Key, adArr[i].Value);
				break;
			}
		}
	}

	/// <summary>
	/// Loads entry i, waits 5 seconds, and stops once that entry reports loaded; otherwise moves
	/// on, wrapping from the last entry to the first. With three entries it tries 0, 1, 2, 0, 1 and
	/// so on, 5 seconds apart, until one loads; an empty list exits at once.
	/// </summary>
	private IEnumerator AdsTimeOut()
	{
		Debug.Log("Inter Ads 循环加载&广告数量：" + adArr.Count);
		int i = 0;
		while (i < adArr.Count)
		{
			Debug.Log("InterAds i:" + i + " key:" + adArr[i].Key + " value:" + adArr[i].Value);
			LoadAd(adArr[i].Key, adArr[i].Value);
			yield return new WaitForSeconds(5f);
			if (isLoaded(adArr[i].Key))
			{
				Debug.Log("Inter Ads yield break");
				break;
			}
			if (i == adArr.Count - 1)
			{
				Debug.Log("InterAds i:" + i + " i = -1");
				// Set to -1 so the increment below makes it 0.
				i = -1;
			}
			i++;
		}
	}
}

public class ShareScript : MonoBehaviour
{
	public static ShareScript instance;

	private bool blnInitNativeShare;

	/// <summary>
	/// Keeps the first instance as the static one, but every instance still runs Init.
	/// </summary>
	private void Start()
	{
		if (instance == null)
		{
			instance = this;
		}
		Init();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Registers the share callbacks once per component.
	/// </summary>
	public void Init()
	{
		if (!blnInitNativeShare)
		{
			blnInitNativeShare = true;
			GJCNativeShare.Instance.onShareSuccess = OnShareSuccess;
			GJCNativeShare.Instance.onShareCancel = OnShareCancel;
		}
	}

	private void OnShareSuccess(string platform)
	{
		Debug.Log("shared success");
	}

	private void OnShareCancel(string platform)
	{
		Debug.Log("shared cancel");
	}

	/// <summary>
	/// Always takes the Android capture path.
	/// </summary>
	public void ShareWithNative()
	{
		Debug.Log("begain share");
		StartCoroutine(TakeAndroidScreenshot());
	}

	private IEnumerator TakeIOSScreenshot()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		GJCNativeShare.Instance.NativeShare("https://itunes.apple.com/app/idYOUR_APP_ID", null);
		Object.Destroy(tex);
	}

	private IEnumerator TakeAndroidScreenshot()
	{
		// Waiting for the end of the frame lets rendering finish, so ReadPixels captures the
		// completed screen.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		// The fixed file name means each share overwrites the previous capture.
		string destination = Path.Combine(Application.persistentDataPath, "shareAndroid001.png");
		File.WriteAllBytes(destination, tex.EncodeToPNG());
		Object.Destroy(tex);
		yield return new WaitForSeconds(0.3f);
		// Android Java calls are skipped in the editor; on a device it builds an ACTION_SEND
		// intent of type text/plain with a text extra and opens it through a titled chooser.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", new object[2] { intentObject, "Enjoy Soccer with your friend" });
			currentActivity.Call("startActivity", chooser);
			yield return new WaitForSeconds(1f);
		}
	}
}
