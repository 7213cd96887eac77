/*
 * Shows the reincarnation choice for the current land and carries out the player's pick through
 * ConfigManager.ReincarnationCurLand. Each of the two buttons opens a UiAdvancedTip dialog with
 * two callbacks. The first reincarnates straight away; the second plays a rewarded video and, on
 * success, reincarnates with a second argument of true. The diamond button passes true as the
 * first argument and needs more than 100 diamonds; the build-coin button passes false. SetShow
 * fills the texts and the before and after multipliers, then opens the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class UiReincarnationInfo : ItemBase
{
    private static UiReincarnationInfo self;
    public static string UiName = "UiManager/UiReincarnationInfo";
    private GameObject Bt_Close;
    private GameObject Bt_BuildCoin;
    private GameObject Bt_Dim;
    /// <summary>
    /// Level figure shown in SetShow: the main build level divided by 500.
    /// </summary>
    private int curlv;
    /// <summary>
    /// Turned off when the panel is built.
    /// </summary>
    private GameObject CoinRoot;
    List<UILabel> Lblist = new List<UILabel>();
    /// <summary>
    /// Number labels: current multiplier, multiplier after reincarnation, level figure, and the
    /// diamond button's second caption.
    /// </summary>
    List<UILabel> NubList = new List<UILabel>();
    UiReincarnationInfo()
    {
    }
    /// <summary>
    /// Unlike the other popups, this constructor neither hides the panel nor sets its scale; Show
    /// sets the scale each time it opens.
    /// </summary>
    public UiReincarnationInfo(Transform transform)
    {
        InitTrans(transform);
        Lblist.Add(transform.Find("Lb0").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Lb1").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Lb2").GetComponent<UILabel>());
        Lblist.Add(transform.Find("CoinRoot/Lb3").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Bt_BuildCoin/Lb0").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Bt_Dim/Lb0").GetComponent<UILabel>());

        NubList.Add(transform.Find("Nub1").GetComponent<UILabel>());
        NubList.Add(transform.Find("Nub2").GetComponent<UILabel>());
        NubList.Add(transform.Find("CoinRoot/Nub3").GetComponent<UILabel>());
        NubList.Add(transform.Find("Bt_Dim/Lb1").GetComponent<UILabel>());

        Bt_Close = transform.Find("Bt_Close").gameObject;
        CoinRoot = transform.Find("CoinRoot").gameObject;
        CoinRoot.SetActive(false);
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        Bt_BuildCoin = transform.Find("Bt_BuildCoin").gameObject;
        Bt_Dim = transform.Find("Bt_Dim").gameObject;
        UIEventListener.Get(Bt_BuildCoin).onClick += ClickBuildChange;
        UIEventListener.Get(Bt_Dim).onClick += ClickDimChange;

    }
    [HideInInspector]
    public static UiReincarnationInfo Self
    {
        get
        {
            if (self == null)
            {
                self = new UiReincarnationInfo(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// Shared by both buttons' video paths. It is set on a tap and cleared by WaitSet two seconds
    /// after an ad starts, or at once when no ad is loaded, so repeat taps from either button are
    /// blocked during that time.
    /// </summary>
    public bool isplaymv;
    System.Collections.IEnumerator WaitSet()
    {
        yield return new WaitForSeconds(2f);
        isplaymv = false;
    }
    /// <summary>
    /// Diamond path. With more than 100 diamonds it asks for confirmation; exactly 100 or fewer
    /// takes the shortage branch instead. The dialog also receives false and language entry 28.
    /// </summary>
    void ClickDimChange(GameObject go)
    {
        if (ConfigManager.CurUseConfig.Diamond > 100)
        {
            GA_Ctrl.GA_EVENT("UiReincarnation", "Bt_Reincarnation", true);
            UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[29].describe, ConfigManager.ClientLanguageConfig[32].describe, ConfigManager.ClientLanguageConfig[31].describe, () =>
             {
                 ConfigManager.ReincarnationCurLand(true);
                 UiAdvancedTip.Self.Hide();
             }, () =>
             {
                 // These two events are logged before the guard check, so a blocked repeat tap
                 // still records them.
                 GA_Ctrl.GA_EVENT("Videoloaded", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);

                 GA_Ctrl.GA_EVENT("VideoWatchtime", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
                 if (isplaymv)
                 {
                     return;
                 }
                 isplaymv = true;
                 if (AdMgr.Instance.IsRewardVideoAdLoaded)
                 {
                   GameIeAuto.Self.StartCoroutine(  WaitSet());
                     AdMgr.Instance.ShowRewardAd((state) =>
                     {
                         if (state)
                         {
                             GA_Ctrl.GA_EVENT("playmvroot", 6, true);
                             GA_Ctrl.GA_EVENT("playmv", true);
                             // A completed video reincarnates with both arguments set to true.
                             ConfigManager.ReincarnationCurLand(true, true);
                             UiAdvancedTip.Self.Hide();
                         }
                         else
                         {
                             GA_Ctrl.GA_EVENT("playmvroot", 6, false);
                             GA_Ctrl.GA_EVENT("playmv", false);
                             //播放失败
                             UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok");
                         }
                     });
                 }
                 else
                 {
                     isplaymv = false;
                     UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
                 }
             }, false, ConfigManager.ClientLanguageConfig[28].describe);

        }
        else
        {
            // Shortage branch: increments moneynub and offers the shop. The first callback shows
            // UiTipPrize only on every third count: 3 and 6 pass, 4 fails, and 0 fails the
            // moneynub / 3 > 0 test.
            Debug.Log(1111);
            GameManager.Self.moneynub += 1;
            UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[2].describe, ConfigManager.ClientLanguageConfig[4].describe, ConfigManager.ClientLanguageConfig[3].describe, () =>
            {
                Debug.Log(2222);
                if (GameManager.Self.moneynub / 3 > 0 && GameManager.Self.moneynub % 3 == 0)
                {
                    UiTipPrize.Self.SetShow();
                }
            }, () =>
            {
                // The second callback opens UiShop with 5 and closes the dialog.
                UiShop.Self.SetShow(5);
                UiAdvancedTip.Self.Hide();
            });
        }
    }
    /// <summary>
    /// Build-coin path: the same dialog and video flow as the diamond path, with false as the first
    /// argument and no diamond check. Here the guard is checked before the analytics events are
    /// logged.
    /// </summary>
    void ClickBuildChange(GameObject go)
    {
        UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[29].describe, ConfigManager.ClientLanguageConfig[32].describe, ConfigManager.ClientLanguageConfig[31].describe, () =>
        {
            ConfigManager.ReincarnationCurLand(false);
            UiAdvancedTip.Self.Hide();
        }, () =>
        {
            if (isplaymv)
            {
                return;
            }
            isplaymv = true;
            GA_Ctrl.GA_EVENT("Videoloaded", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);

            GA_Ctrl.GA_EVENT("VideoWatchtime", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
               GameIeAuto.Self.StartCoroutine( WaitSet());
                AdMgr.Instance.ShowRewardAd((state) =>
                {
                    if (state)
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 6, true);
                        GA_Ctrl.GA_EVENT("playmv", true);
                        // On success the dialog is hidden before reincarnating, the reverse of the
                        // order in the diamond path.
                        UiAdvancedTip.Self.Hide();
                        ConfigManager.ReincarnationCurLand(false, true);
                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 6, false);
                        GA_Ctrl.GA_EVENT("playmv", false);
                        //播放失败
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok");
                    }
                });
            }
            else
            {
                isplaymv = false;
                UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
            }
        }, false);
    }
    /// <summary>
    /// Fills all texts, then calls Show. NubList[0] is coins times percentage over 100, plus 100;
    /// NubList[1] first adds the land's coin value to the coins. With 50 coins, a value of 30 and
    /// 10 percent: 500 / 100 + 100 = X105 now, and 800 / 100 + 100 = X108 after.
    /// </summary>
    public void SetShow()
    {
        Lblist[0].text = ConfigManager.ClientLanguageConfig[95].describe;
        Lblist[1].text = ConfigManager.ClientLanguageConfig[96].describe;
        Lblist[2].text = ConfigManager.ClientLanguageConfig[121].describe;
        Lblist[3].text = ConfigManager.ClientLanguageConfig[122].describe;
        // Each '-' in language entry 123 becomes a newline in the build-coin button's caption.
        Lblist[4].text = ConfigManager.ClientLanguageConfig[123].describe.Replace("-", "\n"); ;
        Lblist[5].text = ConfigManager.ClientLanguageConfig[124].describe;
        string coinval = ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin;
        string curangelcoin = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.AngelcoinNub;
        int curmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod;
        NubList[0].text = "X" + (((new BigInt(curangelcoin) * new BigInt(curmod)) / 100) + 100).GetUnitText();
        NubList[1].text = "X" + ((((new BigInt(curangelcoin) + new BigInt(coinval)) * new BigInt(curmod))) / 100 + 100).GetUnitText();

        // Integer division: a main build level of 1234 shows 2.
        curlv = ConfigManager.GetCurBuildMainLv() / 500;
        NubList[2].text = curlv.ToString();
        NubList[3].text = ConfigManager.ClientLanguageConfig[226].describe;
        Show();
    }
    public override void Hide()
    {
 
        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    /// <summary>
    /// The panel bounces up by 0.1 for 0.05 s, shrinks to 0.01 over 0.15 s, and then hides.
    /// </summary>
    public void AniHide()
    {
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Hide();
            });
        });

    }
    /// <summary>
    /// Starts at scale 0.1 and grows to the GameManager coefficients over 0.3 s with an overshoot
    /// ease.
    /// </summary>
    public override void Show()
    {
 
        SoundHelper.Self.PlaySound("panelopen", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = false;
        // Unlike UiReincarnation, no dark background is toggled here, and closing shows no
        // ad.
        base.Show();      

        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });
    }
    void ClickHide(GameObject go)
    {
        AniHide();
    }
}
