/*
 * Shows the offline-earnings popup and pays out the stored amount in one of three ways: closing
 * pays it once, a rewarded video pays it twice, and spending 10 diamonds pays it three times.
 * SetShow starts two coroutines. One waits a second, then opens the panel and fills in the amount,
 * its doubled and tripled values and the elapsed time. The other swaps the inactive video button
 * for the live one once an ad is loaded. Every payout path first checks that the dark background
 * is active; Show turns it on and AniHide turns it off, so taps count only while the panel is open
 * and not closing.
 */
using DG.Tweening;
using UnityEngine;
public class UiOffline : ItemBase
{
    private static UiOffline self;
    public static string UiName = "UiManager/UiOffline";
    private UILabel LbMoney, LbTime;
    private GameObject Bt_Play, Bt_Close;
    /// <summary>
    /// Amount recorded by WaitShowUi; the close, video and diamond paths credit it times one, two
    /// or three.
    /// </summary>
    private BigInt CurEarn;
    private GameObject bgblack, Bt_CostPlay, Bt_Black;
    private UILabel LbTwoTip, LbThreeTip, Lb_BlackTip;
    /// <summary>
    /// Localized captions, filled in SetShow from language entries 196 to 201 in list order.
    /// </summary>
    private System.Collections.Generic.List<UILabel> LbList = new System.Collections.Generic.List<UILabel>();
    private UiOffline()
    {

    }
    /// <summary>
    /// Looks up child widgets by path, wires their taps, sets the scale from GameManager's
    /// coefficients and starts hidden. If a child is missing, Find returns null and the chained
    /// call throws here.
    /// </summary>
    public UiOffline(Transform transform)
    {
        InitTrans(transform);
        LbMoney = transform.Find("Bg/Bg_qian/Label2").GetComponent<UILabel>();
        LbTime = transform.Find("Bg/Label2").GetComponent<UILabel>();

        Bt_Play = transform.Find("Button_green").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;

        Bt_CostPlay = transform.Find("Button_Next").gameObject;
        Bt_Black = transform.Find("Button_Black").gameObject;

        LbTwoTip = transform.Find("Button_green/Lb_Coin").GetComponent<UILabel>();
        LbThreeTip = transform.Find("Button_Next/Lb_Coin").GetComponent<UILabel>();
        LbList.Add(transform.Find("Head/Labelbg").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Label1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Label3").GetComponent<UILabel>());
        LbList.Add(transform.Find("Button_green/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Button_Black/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Button_Next/Label").GetComponent<UILabel>());
        UIEventListener.Get(Bt_CostPlay).onClick += ClickCostPlay;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(bgblack).onClick += ClickHide;
        UIEventListener.Get(Bt_Play).onClick += ClickPlayGg;
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        Hide();
    }
    [HideInInspector]
    public static UiOffline Self
    {
        // The first access loads the prefab named by UiName and builds the panel; later accesses
        // reuse that instance.
        get
        {
            if (self == null)
            {
                self = new UiOffline(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// Diamond payout: spends 10 diamonds, credits three times CurEarn, and flies coins from the
    /// tapped button to the first move root.
    /// </summary>
    void ClickCostPlay(GameObject go)
    {
        if (!bgblack.activeSelf)
        {
            return;
        }
        // With fewer than 10 diamonds nothing is spent. moneynub is incremented and a dialog
        // appears whose second callback calls UiShop.SetShow(5).
        if (ConfigManager.CurUseConfig.Diamond < 10)
        {
            GameManager.Self.moneynub += 1;
            UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[2].describe, ConfigManager.ClientLanguageConfig[4].describe, ConfigManager.ClientLanguageConfig[3].describe, () =>
                    {

                    }, () =>
                    {
                        UiShop.Self.SetShow(5);
                    });
            return;
        }
        // The credit and the animation follow the spend. Hide closes the panel at once, with no
        // shrink tween.
        ConfigManager.UpdateDiamond(10, false);
        ConfigManager.UpdateCurLandBuildCoin(CurEarn * 3);
        UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[0].position, CurEarn * 3, 1);
        Hide();
    }
    /// <summary>
    /// Blocks repeat taps on the video button. A tap sets it; WaitSet clears it two seconds after
    /// the ad starts, or it is cleared at once when no ad is loaded.
    /// </summary>
    public bool isplaymv;
    System.Collections.IEnumerator WaitSet()
    {
        yield return new WaitForSeconds(2f);
        isplaymv = false;
    }
    /// <summary>
    /// Video payout: shows a rewarded ad. If the ad reports success, it credits twice CurEarn and
    /// closes the panel; on failure a dialog appears and the panel stays open.
    /// </summary>
    void ClickPlayGg(GameObject go)
    {
        if (isplaymv || !bgblack.activeSelf)
        {

            return;
        }

        isplaymv = true;
        GA_Ctrl.GA_EVENT("UiOffline", "Button_green", true);
        GA_Ctrl.GA_EVENT("Videoloaded", "UiOfflineWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        
        GA_Ctrl.GA_EVENT("VideoWatchtime", "UiOfflineWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        if (AdMgr.Instance.IsRewardVideoAdLoaded)
        {
          GameIeAuto.Self.StartCoroutine( WaitSet());
            AdMgr.Instance.ShowRewardAd((state) =>
            {
                if (state)
                {
                    GA_Ctrl.GA_EVENT("playmvroot", 5, true);
                    GA_Ctrl.GA_EVENT("playmv", true);
                    ConfigManager.UpdateCurLandBuildCoin(CurEarn * 2);
                    UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[0].position, CurEarn * 2, 1);
                    Hide();
                }
                else
                {
                    //播放失败
                    UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok");

                    GA_Ctrl.GA_EVENT("playmv", false);
                    GA_Ctrl.GA_EVENT("playmvroot", 5, false);
                }
            });
        }
        else
        {
            // With no ad loaded, the guard is released right away and a tip is shown, so the
            // player can tap again.
            isplaymv = false;
            UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
        }
    }

    /// <summary>
    /// Entry point, taking an amount and a duration in seconds. Nothing is shown when the saved key
    /// hasselldimland is 1 and the current land index is 4.
    /// </summary>
    public void SetShow(BigInt Earn, int lasttime)
    {
        if (PlayerPrefs.HasKey("hasselldimland"))
        {
            if (PlayerPrefs.GetInt("hasselldimland") == 1)
            {
                if (ConfigManager.CurUseConfig.CurLandIndex == 4)
                {
                    return;
                }
            }
        }
        // The video button stays replaced by the inactive one until WaitLoadAdvMgr sees a loaded
        // ad.
        Bt_Black.SetActive(true);
        // Both coroutines run on GameIe. The panel opens one second from now, while the ad poll
        // starts immediately.
        GameIe.Self.StartCoroutine(WaitShowUi(Earn, lasttime));
        GameIe.Self.StartCoroutine(WaitLoadAdvMgr());

        LbList[0].text = ConfigManager.ClientLanguageConfig[196].describe;
        LbList[1].text = ConfigManager.ClientLanguageConfig[197].describe;
        LbList[2].text = ConfigManager.ClientLanguageConfig[198].describe;
        LbList[3].text = ConfigManager.ClientLanguageConfig[199].describe;
        LbList[4].text = ConfigManager.ClientLanguageConfig[200].describe;
        LbList[5].text = ConfigManager.ClientLanguageConfig[201].describe;
    }
    /// <summary>
    /// Checks every 0.1 s whether a rewarded ad is loaded, keeping the inactive button up until one
    /// is, then shows the video button. Polling continues even while the panel is hidden, and each
    /// SetShow call starts another poll.
    /// </summary>
    System.Collections.IEnumerator WaitLoadAdvMgr()
    {
        while (!AdMgr.Instance.IsRewardVideoAdLoaded)
        {
            yield return new WaitForSeconds(0.1f);
            Bt_Play.SetActive(false);
            Bt_Black.SetActive(true);
        }
        Bt_Play.SetActive(true);
        Bt_Black.SetActive(false);
    }

    /// <summary>
    /// After one second, opens the panel, records Earn in CurEarn and shows it with its doubled and
    /// tripled values.
    /// </summary>
    System.Collections.IEnumerator WaitShowUi(BigInt Earn, int lasttime)
    {
        yield return new WaitForSeconds(1f);

        Show();
        CurEarn = Earn;
        LbMoney.text = Earn.GetUnitText();
        // The label's object is turned off and on again so that it is re-enabled after its text
        // changes.
        LbMoney.gameObject.SetActive(false);
        LbMoney.gameObject.SetActive(true);
        LbTwoTip.text = (Earn * 2).GetUnitText();
        LbThreeTip.text = (Earn * 3).GetUnitText();

        // Builds H:MM:SS from seconds. The hours part is dropped when zero, and minutes and
        // seconds are padded to two digits. For 3725 this gives "1:" then 125 / 60 = 2 as "02:"
        // then 5 as "05", so "1:02:05"; 59 gives "00:59"; 36000 gives "10:00:00".
        string timeval = string.Empty;
        int tmp = lasttime / (60 * 60);
        if (tmp > 0)
        {
            timeval += tmp + ":";
        }
        tmp = (lasttime % (60 * 60)) / 60;
        if (tmp > 0)
        {
            if (tmp.ToString().Length < 2)
            {
                timeval += "0";
            }
            timeval += tmp + ":";
        }
        else
        {
            timeval += "00:";
        }

        tmp = lasttime % 60;
        if (tmp.ToString().Length < 2)
        {
            timeval += "0";
        }

        timeval += (tmp + string.Empty);
        LbTime.text = timeval;
        LbTime.gameObject.SetActive(false);
        LbTime.gameObject.SetActive(true);
    }

    public override void Hide()
    {
 
        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    /// <summary>
    /// Close path: turns the dark background off first. The panel bounces up by 0.1 for 0.05 s and
    /// shrinks to 0.01 over 0.15 s. It then credits CurEarn once, flies coins from the close button
    /// and hides.
    /// </summary>
    public void AniHide()
    {
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient+0.1f, GameManager.Self.YBigCoefficient+0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
            {
                ConfigManager.UpdateCurLandBuildCoin(CurEarn);
                UiCoinParAni.Self.SetShow(Bt_Close.transform.position, UiRolePanel.Self.moveroot[0].position, CurEarn, 1);
                Hide();
            });
        });

    }
    /// <summary>
    /// Starts at scale 0.1 and grows to the GameManager coefficients over 0.3 s with an overshoot
    /// ease. Turning the dark background on re-arms all three payout buttons.
    /// </summary>
    public override void Show()
    {
 
        SoundHelper.Self.PlaySound("panelopen", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);

        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });
    }
    void ClickHide(GameObject go)
    {
        // AniHide turns the black background off first, so a tap during the close pays nothing more.
        if (!bgblack.activeSelf)
        {
            return;
        }
        AniHide();
    }
}
