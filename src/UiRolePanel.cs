using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The HUD: coins, diamonds and earnings per second, the buttons that open the panels and share, and
/// the gift bird that comes every ServerConfig.Gift_Time minutes.
/// </summary>
public class UiRolePanel : ItemBase
{
    private static UiRolePanel self;
    public static string UiName = "UiManager/UiRolePanel";
    /// <summary>
    /// Where the flying icons land: [0] coins, [3] diamonds.
    /// </summary>
    public Transform[] moveroot = new Transform[4];
    public GameObject Bt_Cash;
    public UILabel LbAdvBtNubLb1, LbAdvBtNubLb2;
    public RanAniRoot rananiroot;
    private UILabel LbCoin, LbDiamond, LbEarn;

    [HideInInspector]
    public static UiRolePanel Self
    {
        get
        {
            if (self == null)
            {
                self = new UiRolePanel(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiRolePanel(Transform transform)
    {
        InitTrans(transform);
        for (int i = 0; i < moveroot.Length; i++)
        {
            moveroot[i] = transform.Find("MoveRoot/" + i);
        }
        LbCoin = transform.Find("Coin/Label").GetComponent<UILabel>();
        LbDiamond = transform.Find("Diamond/Label").GetComponent<UILabel>();
        LbEarn = transform.Find("Earn/Label").GetComponent<UILabel>();
        LbAdvBtNubLb1 = transform.Find("Bt_Double/Lb1").GetComponent<UILabel>();
        LbAdvBtNubLb2 = transform.Find("Bt_Double/Lb2").GetComponent<UILabel>();
        Bt_Cash = transform.Find("Bt_Cash").gameObject;
        // UiCash hides its button after the last stage (CashIndex 4).
        Bt_Cash.SetActive(PlayerPrefs.GetInt("CashIndex") < 4);
        UIEventListener.Get(Bt_Cash).onClick += (GameObject go) => UiCash.Self.SetShow();
        UIEventListener.Get(transform.Find("Bt_Double").gameObject).onClick += (GameObject go) => UiDoubleCash.Self.SetShow();
        UIEventListener.Get(transform.Find("Bt_Shop").gameObject).onClick += (GameObject go) => UiShop.Self.SetShow(3);
        UIEventListener.Get(transform.Find("Bt_Setting").gameObject).onClick += (GameObject go) => UiSetting.Self.SetShow();
        UIEventListener.Get(transform.Find("Bt_Reincarnation").gameObject).onClick += (GameObject go) => UiReincarnation.Self.SetShow();
        UIEventListener.Get(transform.Find("Bt_Bag").gameObject).onClick += (GameObject go) => UiShopZheKouPrize.Self.SetShow(1);
        UIEventListener.Get(transform.Find("Bt_Share").gameObject).onClick += (GameObject go) => ShareScript.instance.ShareWithNative();
        rananiroot = new RanAniRoot(transform.Find("RanAniRoot"));
        int addcashnub = 2;
        if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
        {
            addcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
        }
        LbAdvBtNubLb1.text = "x" + addcashnub;
        LbAdvBtNubLb2.text = "x" + addcashnub;
        MoneyAni();
    }

    /// <summary>
    /// Refreshes the coin and diamond counts and pops both labels.
    /// </summary>
    public void MoneyAni()
    {
        LbCoin.text = ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin.GetUnitText();
        LbDiamond.text = ConfigManager.CurUseConfig.Diamond.ToString();
        Pop(LbCoin.transform);
        Pop(LbDiamond.transform);
    }

    private void Pop(Transform ts)
    {
        ts.localScale = Vector3.one;
        ts.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            ts.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
        });
    }

    public void SetEarns(BigInt perSecond)
    {
        LbEarn.text = perSecond.GetUnitText() + "/s";
    }

    /// <summary>
    /// The gift bird: shown at once and then every Gift_Time minutes; a tap offers Gift_Time
    /// minutes of earnings through UiFlyChoose, which hides the bird after the grant.
    /// </summary>
    public class RanAniRoot : ItemBase
    {
        public UISprite SpAni;

        public RanAniRoot(Transform ts)
        {
            InitTrans(ts);
            SpAni = ts.Find("SpAni").GetComponent<UISprite>();
            UIEventListener.Get(SpAni.gameObject).onClick += (GameObject go) => UiFlyChoose.Self.SetShow(ConfigManager.GetOfflineEarningsMath(ServerConfig.Gift_Time * 60));
            GameIe.Self.StartCoroutine(Come());
        }

        private IEnumerator Come()
        {
            while (true)
            {
                SpAni.gameObject.SetActive(true);
                // Gift_Time is read each frame, so the ad server's value counts once it arrives.
                float waited = 0;
                do
                {
                    yield return null;
                    waited += Time.deltaTime;
                } while (waited < ServerConfig.Gift_Time * 60);
            }
        }
    }
}
