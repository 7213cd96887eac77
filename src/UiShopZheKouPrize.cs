/*
 * A lazily created singleton discount-bundle popup. SetShow records how it was opened, hides the
 * offline popup, fills six labels from the language config and shows the panel with a scale tween.
 * Buying goes through IAPCtrl with the product id from language entry 163; on success it grants
 * 760 diamonds, removes one buff from the current land and closes. Closing runs
 * ConfigManager.OfflineEarnings only when the popup was opened with type 1; the shop opens it with
 * 2.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class UiShopZheKouPrize : ItemBase
{

    /// <summary>
    /// Resource path loaded the first time Self is read.
    /// </summary>
    public static string UiName = "UiManager/UiShopZheKouPrize";
    static UiShopZheKouPrize self;
    GameObject Bt_Buy;
    //关闭按钮
    GameObject Bt_Close;
    List<UILabel> lbList = new List<UILabel>();
    int curtype = 0;//1代表是在rolepanel打开
    private UiShopZheKouPrize()
    {
       
    }


    public UiShopZheKouPrize(Transform transform)
    {
        InitTrans(transform);
        lbList.Add(transform.Find("Lb0").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb1").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb2").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb3").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb4").GetComponent<UILabel>());
        lbList.Add(transform.Find("Bt_Buy/Lb5").GetComponent<UILabel>());
        Bt_Buy = transform.Find("Bt_Buy").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(Bt_Buy).onClick += ClickBuy;

    }
    /// <summary>
    /// Builds the popup on first access and reuses it afterwards.
    /// </summary>
    [HideInInspector]
    public static UiShopZheKouPrize Self
    {

        get
        {
            if (self == null)
            {
                self = new UiShopZheKouPrize(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// The success path logs analytics, flies 760 diamonds to moveroot[3], adds them, and then
    /// closes the popup; failure shows the entry 10 tip and leaves the popup open.
    /// </summary>
    private void ClickBuy(GameObject go)
    {
        string productId = ConfigManager.ClientLanguageConfig[163].describe;
        IAPCtrl.BuyProduct(productId, (state) =>
        {

            if (state)
            {
                GA_Ctrl.GA_EVENT("UiShop", 7, true);
                GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + 3, true);
                UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(760), 2);
                ConfigManager.UpdateDiamond(760, true);
                // Only the first buff with BufIndex 97 on the current land is removed; the break
                // stops the loop before a shifted index could be skipped.
                for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
                {
                    if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 97)
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.RemoveAt(i);
                        break;
                    }
                }
               
                AniHide();
            }
            else
            {
                GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + 3, false);
                UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[10].describe, "Ok", "Ok", null, null, true, string.Empty);

            }
        });
    }




    /// <summary>
    /// The type is stored first so the close path can act on it; the open is logged and the offline
    /// popup is hidden before this one appears.
    /// </summary>
    public void SetShow(int type)
    {
        curtype = type;
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_bag" + 3, true);
        UiOffline.Self.Hide();
        lbList[0].text = ConfigManager.ClientLanguageConfig[158].describe;
        lbList[1].text = ConfigManager.ClientLanguageConfig[160].describe;
        lbList[2].text = ConfigManager.ClientLanguageConfig[159].describe;
        lbList[3].text = ConfigManager.ClientLanguageConfig[161].describe;
        lbList[4].text = ConfigManager.ClientLanguageConfig[162].describe;
        lbList[5].text = ConfigManager.ClientLanguageConfig[134].describe;

        Show();

    }


    /// <summary>
    /// Restores the game drag that Show disabled.
    /// </summary>
    public override void Hide()
    {

        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    private void ClickHide(GameObject go)
    {
        AniHide();
    }

    /// <summary>
    /// Uses the same overshoot-then-shrink tween as the shop, but shows no ad.
    /// </summary>
    public void AniHide()
    {
        Father.transform.DOScale(new Vector3(GameManager.Self.XCoefficient + 0.1f, GameManager.Self.YCoefficient + 0.1f, GameManager.Self.ZCoefficient + 0.1f), 0.05f).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.OutCirc).OnComplete(() =>
            {
                // curtype is read when the close animation ends, so a SetShow call during the
                // tween changes what happens here. A second close started during the first ends
                // here once the popup is hidden.
                if (!Father.activeSelf)
                {
                    return;
                }
                if (curtype == 1)
                {
                    ConfigManager.OfflineEarnings();
                }
                Hide();


            });
        });
    }
    /// <summary>
    /// Starts at 0.1 scale and grows to the Big coefficients over 0.3 s.
    /// </summary>
    public override void Show()
    {

        SoundHelper.Self.PlaySound("panelopen", (int) SoundHelper.SoundType.Other);
        GameManager.Self.candrag = false;
        base.Show();
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });

    }
}
