/*
 * A singleton popup, created on first use, that offers a coin or diamond reward. The player can
 * take the base amount or watch a rewarded video to get a larger one. SetShow records the reward
 * kind and amount, fills the labels and opens the panel with a scale-up tween, and Show and Hide
 * switch dragging on the game manager off and on. Either button credits the reward through
 * ConfigManager, starts a particle flight toward a target on UiRolePanel, schedules that panel's
 * sprite to be hidden, and closes the popup through AniHide. Whether the black background is
 * active decides if either button still responds.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
public class UiFlyChoose : ItemBase
{
    private static UiFlyChoose self;
    UILabel LbMoney;
    UILabel LbTwo;
    UILabel Lb_Tip1;
    GameObject Bt_Close;
    GameObject Bt_BuyTwo;
    /// <summary>
    /// Diamond amount for the current offer; SetShow resets it to 0 and the video path doubles it
    /// in place before crediting.
    /// </summary>
    int curdim = 0;
    GameObject bgblack;
    UILabel MainTip;
    UILabel LbHead;
    public static string UiName = "UiManager/UiFlyChoose";
    /// <summary>
    /// 点击加倍按钮现实的金币钻石数
    /// </summary>
    List<GameObject> dimsplist = new List<GameObject>();
    /// <summary>
    /// Unused by Self, which always builds the instance through the Transform constructor below.
    /// </summary>
    private UiFlyChoose()
    {

    }
    /// <summary>
    /// Finds child widgets by fixed paths under the loaded prefab, hooks both buttons and sets the
    /// starting scale from the game manager's coefficients.
    /// </summary>
    public UiFlyChoose(Transform transform)
    {
        InitTrans(transform);
        LbMoney = transform.Find("Money").GetComponent<UILabel>();
        LbTwo = transform.Find("Label").GetComponent<UILabel>();
        Lb_Tip1 = transform.Find("Info0/Label").GetComponent<UILabel>();
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg_Black").gameObject;
        MainTip = transform.Find("MainTip").GetComponent<UILabel>();
        Bt_BuyTwo = transform.Find("Info0/Bt_Get").gameObject;
        dimsplist.Add(transform.Find("Icon0").gameObject);
        dimsplist.Add(transform.Find("Icon1").gameObject);
        LbHead = transform.Find("Head/Labelbg").GetComponent<UILabel>();

        UIEventListener.Get(Bt_Close).onClick += ClickOne;
        UIEventListener.Get(Bt_BuyTwo).onClick += ClickTwo;

        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
    }
    [HideInInspector]
    public static UiFlyChoose Self
    {
        get
        {
            // The first access loads the prefab named by UiName through ToolManager; later calls
            // reuse the same instance.
            if (self == null)
            {
                self = new UiFlyChoose(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    BigInt curcoin = new BigInt(0);
    /// <summary>
    /// Both click handlers treat 1 as a coin reward and any other value as diamonds.
    /// </summary>
    int curtype = 1;
    /// <summary>
    /// Clears isplaymv two seconds after an ad starts, so taps on the video button during that
    /// window are ignored however the ad ends.
    /// </summary>
    IEnumerator WaitSet()
    {

        yield return new WaitForSeconds(2);

        isplaymv = false;
    }
    void ClickTwo(GameObject go)
    {
        // Ignores taps while an ad is pending or once AniHide has started closing the panel.
        if (isplaymv || !bgblack.activeSelf)
            return;
        isplaymv = true;

        GA_Ctrl.GA_EVENT("Videoloaded", "FlyWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        GA_Ctrl.GA_EVENT("VideoWatchtime", "FlyWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);

        if (AdMgr.Instance.IsRewardVideoAdLoaded)
        {
            GameIeAuto.Self.StartCoroutine(WaitSet());

            AdMgr.Instance.ShowRewardAd((bool state) =>
            {
                if (state)
                {
                    GA_Ctrl.GA_EVENT("playmvroot", 4, true);
                    GA_Ctrl.GA_EVENT("playmv", true);

                    if (curtype == 1)
                    {
                        // Matches the five-times preview shown in LbTwo, so 200 coins become 1000
                        // before crediting.
                        curcoin = curcoin * 5;
                        ConfigManager.UpdateCurLandBuildCoin(curcoin, true);
                        UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position, UiRolePanel.Self.moveroot[0].position, curcoin, 1);
                    }
                    else
                    {
                        // Matches the doubled preview, so 3 diamonds become 6.
                        curdim = curdim * 2;
                        ConfigManager.UpdateDiamond((curdim), true);
                        UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(curdim), 2);
                    }
                    GameIe.Self.StartCoroutine(FlyBird());
                    AniHide();
                }
                else
                {
                    // On a failed or skipped ad the panel stays open, so the player can still take
                    // the base reward.
                    GA_Ctrl.GA_EVENT("playmvroot", 4, false);
                    UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok", null, null, true,string.Empty);
                    GA_Ctrl.GA_EVENT("playmv", false);
                }
            });
        }
        else
        {
            // With no ad loaded the flag is cleared at once, so the player can tap again after the
            // tip.
            isplaymv = false;
            UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
        }
    }

    /// <summary>
    /// Set on a video tap and cleared by WaitSet, or right away when no ad is loaded.
    /// </summary>
    public bool isplaymv = false;
    void ClickOne(GameObject go)
    {
        // AniHide turns the black background off first, so a tap during the close grants nothing.
        if (!bgblack.activeSelf)
            return;
        if (curtype == 1)
        {
            ConfigManager.UpdateCurLandBuildCoin(curcoin, true);
            UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position, UiRolePanel.Self.moveroot[0].position, curcoin, 1);
        }
        else
        {
            ConfigManager.UpdateDiamond((curdim), true);
            UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(curdim), 2);
        }
        GameIe.Self.StartCoroutine(FlyBird());
        AniHide();
    }
    static DG.Tweening.Core.TweenCallback lx;
    /// <summary>
    /// Waits one second so the fly animation can begin before the source sprite is hidden.
    /// </summary>
    IEnumerator FlyBird()
    {
        yield return new WaitForSeconds(1);
        UiRolePanel.Self.rananiroot.SpAni.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets all three reward fields first, so no amount from an earlier offer is granted. Type 1
    /// keeps Money and ignores dim. Any other type keeps dim and leaves curcoin at zero.
    /// </summary>
    public void SetShow(BigInt Money, int dim = 2, int type = 1)
    {
        LbHead.text = ConfigManager.ClientLanguageConfig[82].describe;
        curtype = 0;
        curcoin = new BigInt(0);
        curdim = 0;
        if (type == 1)
        {
            curtype = type;
            curcoin = Money;
            MainTip.text = string.Format(ConfigManager.ClientLanguageConfig[221].describe, Money.GetUnitText());
            LbMoney.text = Money.GetUnitText();
            LbTwo.text = (Money * 5).GetUnitText();
            // The coin icon's sprite name carries the current land index.
            dimsplist[1].GetComponent<UISprite>().spriteName = "icon_mainland_" + ConfigManager.CurUseConfig.CurLandIndex;
            dimsplist[1].GetComponent<UISprite>().MakePixelPerfect();
            Lb_Tip1.text = ConfigManager.ClientLanguageConfig[57].describe;
        }
        else
        {
            dimsplist[1].GetComponent<UISprite>().spriteName = "diamond0";
            dimsplist[1].GetComponent<UISprite>().MakePixelPerfect();
            MainTip.text = string.Format(ConfigManager.ClientLanguageConfig[221].describe, dim);
            Lb_Tip1.text = ConfigManager.ClientLanguageConfig[234].describe;
            curdim = dim;
            curtype = type;//钻石类型
            LbMoney.text = dim.ToString();
            LbTwo.text = (dim * 2).ToString();
        }
        Show();
    }
    /// <summary>
    /// Gives back the dragging that Show switched off.
    /// </summary>
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    /// <summary>
    /// 物体小时动画
    /// </summary>
    public void AniHide()
    {
        // Runs a 0.05s overshoot to the coefficients plus 0.1, then a 0.15s shrink to 0.01, and
        // calls Hide when done, about 0.2s in all.
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
             {
                 Hide();
             });
        });
    }

    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = false;
        base.Show();
        // Turns back on the background that AniHide switched off, so both buttons respond again.
        bgblack.SetActive(true);
        // Grows from 0.1 to the coefficient scale over 0.3s with an out-back ease.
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
