/*
 * Shows the current land's reincarnation summary: its angel coin count, its percentage, the
 * resulting multiplier and the coin value, all read from ConfigManager's land lists at
 * CurLandIndex. The OK button opens UiReincarnationInfo and then closes this panel; the close
 * button only closes it. Both closes go through AniHide, which first shows an interstitial ad if
 * enough time has built up in GameIe. SetBt_OkPanel and DeleteBtPanel let callers lift the OK
 * button into its own UIPanel at a chosen depth and remove it again.
 */
using UnityEngine;
using DG.Tweening;
public class UiReincarnation : ItemBase
{
    private static UiReincarnation self;
    public static string UiName = "UiManager/UiReincarnation";
    /// <summary>
    /// Value labels Lb0 to Lb3, filled in SetShow.
    /// </summary>
    private UILabel[] LbText = new UILabel[4];
    private GameObject Bt_Close;
    public GameObject Bt_Ok;
    private GameObject bgblack;
    private System.Collections.Generic.List<UILabel> LbList = new System.Collections.Generic.List<UILabel>();
    UiReincarnation()
    {

    }
    /// <summary>
    /// Looks up widgets and wires taps in the same way as the other popups. It calls base.Hide
    /// directly, so building the panel plays no sound and leaves candrag unchanged.
    /// </summary>
    public UiReincarnation(Transform transform)
    {
        InitTrans(transform);
        for (int i = 0; i < 4; i++)
        {
            LbText[i] = transform.Find("Lb" + i).GetComponent<UILabel>();
        }
        Bt_Ok = transform.Find("Bt_Ok").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;

        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("Lbtext0").GetComponent<UILabel>());
        LbList.Add(transform.Find("Lbtext1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Lbtext2").GetComponent<UILabel>());
        LbList.Add(transform.Find("Grid/LbCurCoinTip").GetComponent<UILabel>());
        LbList.Add(transform.Find("Label0").GetComponent<UILabel>());
        LbList.Add(transform.Find("Grid/AllBonus").GetComponent<UILabel>());
        LbList.Add(transform.Find("Grid/LbAllCoinTip").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_Ok/Label").GetComponent<UILabel>());
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(Bt_Ok).onClick += ClickOk;


        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        base.Hide();
    }
    [HideInInspector]
    public static UiReincarnation Self
    {
        get
        {
            if (self == null)
            {
                self = new UiReincarnation(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public override void Hide()
    {
 
        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    /// <summary>
    /// When costbadmvtime exceeds the server's interval, shows an interstitial and resets the
    /// counter to zero. Then it plays the bounce-and-shrink close: up by 0.1 for 0.05 s, down to
    /// 0.01 over 0.15 s, then Hide.
    /// </summary>
    public void AniHide()
    {
        if (GameIe.Self.costbadmvtime > ServerConfig.InterAdsInterval)
        {
            GA_Ctrl.GA_EVENT("Interloadingtime", true);
            AdMgr.Instance.ShowInterAd();
            GameIe.Self.costbadmvtime = 0;
        }
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient+0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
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
        bgblack.SetActive(true);

        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });
    }
    void ClickHide(GameObject go)
    {
        AniHide();
    }
    /// <summary>
    /// Gives Bt_Ok its own UIPanel at the given depth, adding one if absent or reusing the existing
    /// one, so the button is drawn at that depth rather than with the rest of the popup. The button
    /// is then toggled off and on so it is re-enabled under the new panel.
    /// </summary>
    public void SetBt_OkPanel(int depth)
    {
        if (Bt_Ok.GetComponent<UIPanel>()==null)
        {
            UIPanel panel = Bt_Ok.AddComponent<UIPanel>();
            panel.depth = depth;
        }
        else
        {
            UIPanel panel = Bt_Ok.GetComponent<UIPanel>();
            panel.depth=depth;
        }
        Bt_Ok.SetActive(false);
        Bt_Ok.SetActive(true);
    }
    /// <summary>
    /// Removes that panel if present; Unity's Object.Destroy takes effect at the end of the frame,
    /// not immediately.
    /// </summary>
    public void DeleteBtPanel()
    {
        if (Bt_Ok.GetComponent<UIPanel>() != null)
        {
            Object.Destroy(Bt_Ok.GetComponent<UIPanel>());
        }
    }
    /// <summary>
    /// The info panel is opened before this one starts closing.
    /// </summary>
    void ClickOk(GameObject go)
    {
        UiReincarnationInfo.Self.SetShow();
        AniHide();
    }
    /// <summary>
    /// Opens the panel, then fills it. The multiplier is coins times percentage over 100, plus 100:
    /// 50 coins at 10 percent give 500 / 100 + 100 = X105.
    /// </summary>
    public  void SetShow()
    {

        Show();
        string coinval = ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin;
        string curangelcoin = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.AngelcoinNub;
        int curmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod;
        LbText[0].text = ConfigManager.ChangeUnit(new BigInt(curangelcoin));
        LbText[1].text = curmod + "%";
        LbText[2].text = "X" + ((new BigInt(curangelcoin) * new BigInt(curmod)) / 100 + 100).GetUnitText();
        LbText[3].text = new BigInt(coinval).GetUnitText();
        LbList[0].text = ConfigManager.ClientLanguageConfig[76].describe;
        LbList[1].text = ConfigManager.ClientLanguageConfig[88].describe;
        LbList[2].text = ConfigManager.ClientLanguageConfig[89].describe;
        LbList[3].text = ConfigManager.ClientLanguageConfig[90].describe;
        LbList[4].text = ConfigManager.ClientLanguageConfig[91].describe;
        LbList[5].text = ConfigManager.ClientLanguageConfig[92].describe;
        LbList[6].text = ConfigManager.ClientLanguageConfig[93].describe;
        LbList[7].text = ConfigManager.ClientLanguageConfig[94].describe;

        LbList[8].text = ConfigManager.ClientLanguageConfig[120].describe;


    }
}
