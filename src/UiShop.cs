/*
 * A lazily created singleton shop popup that builds twelve pay rows from one template row, fills
 * them from ShopTextConfig for the diamond tab (type 3) or the cash tab (type 5), and plays scale
 * tweens when it opens and closes. SetShow is the entry point: it sets the tab halves, shows the
 * per-land unlock bonus stored in PlayerPrefs, calls Show, fills the rows through SetItem,
 * refreshes the top offer and writes the label texts. Each PayItem row keeps the config it was
 * last given and acts on it when clicked, spending diamonds, granting a free reward or starting a
 * cash purchase through IAPCtrl. UpPayItem is a timed top offer that swaps between two variants
 * every 24 hours, using start timestamps in PlayerPrefs, and is refreshed once a second by the
 * coroutine started in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class UiShop : ItemBase
{

    /// <summary>
    /// Resource path handed to ToolManager.Self.LoadUi the first time Self is read.
    /// </summary>
    public static string UiName = "UiManager/UiShop";
    /// <summary>
    /// Backing field for Self; PayItem.ClickBuy reaches the panel through it directly, so it relies
    /// on Self having been read before any row can be clicked.
    /// </summary>
    static UiShop self;
    //钻石商店按钮
    GameObject Bt_UnDiamond;
    //钻石商店按钮
    GameObject Bt_Diamond;
    //金币商店按钮
    GameObject Bt_Props;
    //金币商店按钮
    GameObject Bt_UnProps;
    //关闭按钮
    GameObject Bt_Close;
    UISlider ScrollBar;
    UIScrollView scrollview;
    UpPayItem upitem;
    //背景
    GameObject bgblack;
    /// <summary>
    /// Twelve static labels in the order the constructor adds them; SetShow writes them by index,
    /// so the add order and those indexes must change together.
    /// </summary>
    List<UILabel> LbList = new List<UILabel>();
    /// <summary>
    /// Shows the bonus total saved under "LandUnLockPriceForShow_" plus the current land index, so
    /// each land keeps its own count.
    /// </summary>
    UILabel LbAddNub;
    /// <summary>
    /// Holds the template row plus eleven clones; SetItem never adds rows, so a config list longer
    /// than twelve only shows its first twelve entries.
    /// </summary>
    public List<PayItem> PayUiList = new List<PayItem>();
    UIGrid grid;
    GameObject CloneItem;
    private UiShop()
    {
       
    }


    public UiShop(Transform transform)
    {
   
        InitTrans(transform);
        // The "1" child of each tab is the unselected half and the only one given a click handler,
        // so clicking the tab that is already highlighted does nothing.
        Bt_UnDiamond = transform.Find("TogBtRoot/Bt_Diamond/1").gameObject;
        Bt_Diamond = transform.Find("TogBtRoot/Bt_Diamond/0").gameObject;

        Bt_UnProps = transform.Find("TogBtRoot/Bt_Props/1").gameObject;
        Bt_Props = transform.Find("TogBtRoot/Bt_Props/0").gameObject;
        LbAddNub = transform.Find("Tip3").GetComponent<UILabel>();
        bgblack = transform.Find("Bg/Bg_Black").gameObject;
        // The first grid child is both the template for the clones and row 0 itself.
        CloneItem = transform.Find("ScrollView/Grid/0").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        ScrollBar = transform.Find("ScrollView/Bar").GetComponent<UISlider>();
        PayUiList.Add(new PayItem(CloneItem.transform));
        // Starting at 1 and stopping before 12 makes eleven clones, so the list ends with twelve
        // rows.
        for (int i = 1; i < 12; i++)
        {
            PayUiList.Add(new PayItem(ToolManager.Self.CloneObj(CloneItem, CloneItem.transform.parent).transform));
        }
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        // Lays out the freshly parented clones before anything is shown.
        grid.Reposition();
        scrollview = transform.Find("ScrollView").GetComponent<UIScrollView>();
        upitem = new UpPayItem(transform.Find("UpRoot"));
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(Bt_UnDiamond).onClick += ClickDiamond;
        UIEventListener.Get(Bt_UnProps).onClick += ClickProp;
      
        // Runs on GameIe's host and refreshes the top offer every second from construction on,
        // even while the shop is hidden.
        GameIe.Self.StartCoroutine(TimeOut());
        LbList.Add(transform.Find("Tip1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Tip2").GetComponent<UILabel>());
        LbList.Add(transform.Find("TogBtRoot/Bt_Diamond/text").GetComponent<UILabel>());
     
        LbList.Add(transform.Find("TogBtRoot/Bt_Props/text").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root0/Icon1/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root0/Icon1/Lb1").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root1/Icon1/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root1/Icon1/Lb1").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Lb3").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root0/Icon0/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root1/Icon0/Lb0").GetComponent<UILabel>());
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);

    }
    /// <summary>
    /// Loads the prefab and builds the panel on first access; every later read returns the same
    /// instance.
    /// </summary>
    [HideInInspector]
    public static UiShop Self
    {

        get
        {
            if (self == null)
            {
                self = new UiShop(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// Endless loop; each one-second tick lets upitem update its countdown and its 24-hour variant
    /// switch.
    /// </summary>
    IEnumerator TimeOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            upitem.SetShow();
        }
    }


    /// <summary>
    /// Gives the first row its own UIPanel at the given depth, adding one if missing, then turns
    /// the row off and on so its widgets are enabled again under that panel; DeletePayUiListPanel
    /// removes the panel afterwards.
    /// </summary>
    public void SetPayUiListPanel(int depth)
    {
        if (PayUiList[0].Father.GetComponent<UIPanel>() == null)
        {
            PayUiList[0].Father.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            PayUiList[0].Father.GetComponent<UIPanel>().depth = depth;
        }
        PayUiList[0].Father.SetActive(false);
        PayUiList[0].Father.SetActive(true);
    }
    public void DeletePayUiListPanel()
    {
        if (PayUiList[0].Father.GetComponent<UIPanel>() != null)
        {
            UnityEngine.Object.Destroy(PayUiList[0].Father.GetComponent<UIPanel>());
        }
    }


    /// <summary>
    /// Re-enables the game drag that Show turned off, then leaves the actual hiding to ItemBase.
    /// </summary>
    public override void Hide()
    {

        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    /// <summary>
    /// Before closing, shows an interstitial ad once costbadmvtime exceeds
    /// ServerConfig.InterAdsInterval and resets that counter to 0; the panel then grows to
    /// coefficient plus 0.1 over 0.05 s, shrinks to 0.01 over 0.15 s, and only then calls Hide.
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
        Father.transform.DOScale(new Vector3(GameManager.Self.XCoefficient + 0.1f, GameManager.Self.YCoefficient + 0.1f, GameManager.Self.ZCoefficient + 0.1f), 0.05f).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.OutCirc).OnComplete(() =>
            {
                Hide();
            });
        });
    }
    /// <summary>
    /// Starts at scale 0.1 and tweens over 0.3 s to the same Big coefficients the constructor sets,
    /// so opening always ends at the same size.
    /// </summary>
    public override void Show()
    {

        SoundHelper.Self.PlaySound("panelopen", (int) SoundHelper.SoundType.Other);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });

    }

    /// <summary>
    /// The discount popup opens only on a close where canshowshopzhekou is already true and
    /// haveshowshopzhekou is still false. Every close sets the flag true, and each buy click in
    /// this file sets it false. Trace: buy click, flag false; close, no popup, flag true; next
    /// close, popup opens once.
    /// </summary>
    private void ClickHide(GameObject go)
    {

        if(GameManager.Self.canshowshopzhekou && !GameManager.Self.haveshowshopzhekou)
        {
            GameManager.Self.haveshowshopzhekou = true;
            UiShopZheKouPrize.Self.SetShow(2);
        }
        GameManager.Self.canshowshopzhekou = true;
        AniHide();
    }

    /// <summary>
    /// Refills the rows for the diamond list, then highlights the diamond tab; ClickProp does the
    /// same for type 5.
    /// </summary>
    private void ClickDiamond(GameObject go)
    {
        SetItem(3);
        Bt_Diamond.SetActive(true);
        Bt_UnDiamond.SetActive(false);
        Bt_Props.SetActive(false);
        Bt_UnProps.SetActive(true);
    }
    private void ClickProp(GameObject go)
    {
        SetItem(5);
        Bt_Diamond.SetActive(false);
        Bt_UnDiamond.SetActive(true);
        Bt_Props.SetActive(true);
        Bt_UnProps.SetActive(false);
    }
    /// <summary>
    /// Each of the twelve rows shows entry i of ShopTextConfig[type] if that entry exists. Free
    /// entries (number "0") stay visible only while canshowadvmv is true and "ShopPirze" is unset,
    /// and rows past the list length are hidden. Example: 8 entries, one free, after the free
    /// reward is claimed: 7 rows visible, 5 hidden. The scroll bar is then reset to the top and the
    /// grid is laid out again.
    /// </summary>
    public void SetItem(int type)
    {
        for (int i = 0; i < PayUiList.Count; i++)
        {
            if (i < ConfigManager.ShopTextConfig[type].Count)
            {
                if (GameManager.Self.canshowadvmv && !PlayerPrefs.HasKey("ShopPirze"))
                {
                    PayUiList[i].SetShow(ConfigManager.ShopTextConfig[type][i]);
                }
                else
                {
                    if (ConfigManager.ShopTextConfig[type][i].number != "0")
                    {
                        PayUiList[i].SetShow(ConfigManager.ShopTextConfig[type][i]);
                    }
                    else
                    {
                        PayUiList[i].Hide();
                    }
                }
            }
            else
            {
                PayUiList[i].Hide();
            }
        }
        ScrollBar.value = 0;
        scrollview.UpdatePosition();
        grid.Reposition();
    }


    /// <summary>
    /// Any type other than 3 or 5 returns before anything is shown.
    /// </summary>
    public void SetShow(int type)//3表示钻石 4表示金币  5现金
    {

        if (type != 3 && type != 5)
        {
            return;
        }
        if(type==3)
        {
            Bt_Diamond.SetActive(true);
            Bt_UnDiamond.SetActive(false);
            Bt_Props.SetActive(false);
            Bt_UnProps.SetActive(true);
        }
        else
        {
            Bt_Diamond.SetActive(false);
            Bt_UnDiamond.SetActive(true);
            Bt_Props.SetActive(true);
            Bt_UnProps.SetActive(false);
        }
        int addcoin = 0;
        // A missing key leaves the bonus at 0.
        string pricekey = "LandUnLockPriceForShow_" + ConfigManager.CurUseConfig.CurLandIndex;
        if (PlayerPrefs.HasKey(pricekey))
        {
            addcoin = PlayerPrefs.GetInt(pricekey);
        }
        // Called through Self, so self is this same instance.
        self.LbAddNub.text = addcoin.ToString();
        // Show runs before the rows and labels are filled, all within the same call.
        Show();
        SetItem(type);
        upitem.SetShow();

        // The texts are rewritten on every open, from the fixed ClientLanguageConfig indexes; the
        // Replace calls turn each "-" into a line break.
        LbList[0].text = ConfigManager.ClientLanguageConfig[77].describe;
        LbList[1].text = ConfigManager.ClientLanguageConfig[129].describe;
        LbList[2].text = ConfigManager.ClientLanguageConfig[97].describe;
        LbList[3].text = ConfigManager.ClientLanguageConfig[98].describe;
        LbList[4].text = ConfigManager.ClientLanguageConfig[99].describe;
        LbList[5].text = ConfigManager.ClientLanguageConfig[126].describe.Replace("-","\n");
        LbList[6].text = ConfigManager.ClientLanguageConfig[127].describe.Replace("-", "\n");
        LbList[7].text = ConfigManager.ClientLanguageConfig[126].describe.Replace("-", "\n");
        LbList[8].text = ConfigManager.ClientLanguageConfig[128].describe;
        LbList[9].text = ConfigManager.ClientLanguageConfig[130].describe;
        LbList[10].text = ConfigManager.ClientLanguageConfig[125].describe;
        LbList[11].text = ConfigManager.ClientLanguageConfig[125].describe;

        // RestShow turns the scroll view off and then on again, yielding a frame before each step.
        GameIe.Self.StartCoroutine(RestShow ());

    }
    IEnumerator RestShow()
    {
        yield return 1;
        scrollview.gameObject.SetActive(false);
        yield return 1;
        scrollview.gameObject.SetActive(true);
    }


    /// <summary>
    /// One shop row. SetShow must run before the row can be clicked, because ClickBuy acts on the
    /// stored Curconfig.
    /// </summary>
    public class PayItem : ItemBase
    {
        UISprite Icon;
        UILabel LbText;
        UILabel LbMoney;
        UILabel LbHead;
        UISprite MoneyIcon;
        ShopItem Curconfig;
        public GameObject Bt_Buy;
        public PayItem(Transform ts)
        {
            InitTrans(ts);
            Icon = ts.Find("Icon").GetComponent<UISprite>();
            LbText = ts.Find("LbTip").GetComponent<UILabel>();
            LbHead = ts.Find("LbHead").GetComponent<UILabel>();
            LbMoney = ts.Find("Bt_Buy/Label").GetComponent<UILabel>();
            MoneyIcon = ts.Find("Bt_Buy/MoneyIcon").GetComponent<UISprite>();
            Bt_Buy = ts.Find("Bt_Buy").gameObject;
            UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        }

        /// <summary>
        /// Clearing canshowshopzhekou makes the next shop close skip the discount popup. Types
        /// other than 3 and 5 only play the sound.
        /// </summary>
        void ClickBuy(GameObject go)
        {
            GameManager.Self.canshowshopzhekou = false;
            SoundHelper.Self.PlaySound("level", (int) SoundHelper.SoundType.Other);
            if (Curconfig.type == 3)
            {
                // A free diamond-tab row sets "ShopPirze", which makes SetItem hide free rows from
                // then on. It grants the offline earnings that GetOfflineEarningsMath computes
                // from costnumber and redraws the diamond tab so the row disappears.
                if (Curconfig.number == "0")
                {
                    // The shop guide only moves on when the saved "ShopMvGuide" stage equals 2.
                    if (PlayerPrefs.HasKey("ShopMvGuide") && PlayerPrefs.GetInt("ShopMvGuide") == 2)
                    {
                        UiGuide.Self.SetShopGuide();
                    }
                    PlayerPrefs.SetInt("ShopPirze", 1);
          
                    BigInt offlinecoin = ConfigManager.GetOfflineEarningsMath(Curconfig.costnumber);
                    ConfigManager.UpdateCurLandBuildCoin(offlinecoin, true);


                    UiBuildMoneyAni.Self.SetShow(offlinecoin);
                    UiShop.self.SetItem(3);

                    return;
                }
                // The price text is parsed on every click. If the player lacks diamonds, the
                // failure is logged, moneynub is counted up, and a tip is shown whose second
                // action opens the cash tab.
                if (ConfigManager.CurUseConfig.Diamond < (int.Parse(Curconfig.number)))
                {
                    GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.Replace(".", string.Empty), false);
                    GameManager.Self.moneynub++;

                    UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[2].describe, ConfigManager.ClientLanguageConfig[4].describe, ConfigManager.ClientLanguageConfig[3].describe, () =>
                    {
                    }, delegate
                    {
                        UiShop.Self.SetShow(5);
                    }, false, string.Empty);
                    return;
                }

                GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.Replace(".", string.Empty), true);
                // The price is passed with false here, while a successful cash purchase below
                // passes true to add diamonds.
                ConfigManager.UpdateDiamond(int.Parse(Curconfig.number), false);

                // Additiontype 9 raises the current land's UnlockingPrice by costnumber, adds the
                // same amount to the shown per-land total, saves the change, and animates from
                // (old price - 1) * 100 to (new price - 1) * 100. Example: price 3 and costnumber
                // 2 animate from 200 to 400. Earnings are then recomputed.
                if (Curconfig.additiontype == 9)
                {
                    int addcoin = 0;
                    string pricekey = "LandUnLockPriceForShow_" + ConfigManager.CurUseConfig.CurLandIndex;
                    if (PlayerPrefs.HasKey(pricekey))
                    {
                        addcoin = PlayerPrefs.GetInt(pricekey);
                    }

                    addcoin += Curconfig.costnumber;
                    Debug.Log(addcoin);
                    PlayerPrefs.SetInt(pricekey, addcoin);
                    UiShop.self.LbAddNub.text = addcoin.ToString();
                    BigInt oldprice = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice - 1);
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice += (Curconfig.costnumber);
                    HwSaveRestoreData.saveData(ConfigManager.CurUseConfig.CurLandIndex, Curconfig.costnumber);
                    BigInt newprice = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice - 1);
                    UiUpAni.Self.SetShow(oldprice * 100, newprice * 100, 2);
                    GameManager.Self.UpdateAllBuildEarn();
                    GameManager.Self.UpdateEarns(-1);
                }
                else if (Curconfig.additiontype == 5)
                {
                    // Additiontype 5 adds costnumber to the land's Angelmod and recomputes
                    // earnings the same way.
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod += Curconfig.costnumber;
                    GameManager.Self.UpdateAllBuildEarn();
                    GameManager.Self.UpdateEarns(-1);
                }
                else if (Curconfig.additiontype == 7)
                {
                    // Additiontype 7 grants offline earnings computed from costnumber and flies
                    // coins from this row to the first role-panel target.
                    BigInt offlinecoin = ConfigManager.GetOfflineEarningsMath(Curconfig.costnumber);
                    ConfigManager.UpdateCurLandBuildCoin(offlinecoin, true);


                    UiCoinParAni.Self.SetShow(Father.transform.position, UiRolePanel.Self.moveroot[0].position, offlinecoin, 1);
                }
            }
            else if (Curconfig.type == 5)
            {
                // The cash tab goes through the store callback. Success flies particles to
                // moveroot[3], adds costnumber diamonds and formats entry 33 with that amount;
                // failure shows entry 10.
                IAPCtrl.BuyProduct(Curconfig.productId, (state) =>
                {
                    if (state)
                    {

                        GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.Replace(".", string.Empty), true);


                        UiCoinParAni.Self.SetShow(Father.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(Curconfig.costnumber), 2);
                        ConfigManager.UpdateDiamond(Curconfig.costnumber, true);
                        string tip = string.Format(ConfigManager.ClientLanguageConfig[33].describe, Curconfig.costnumber);
                        UiTip.Self.SetShow(tip);
                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.Replace(".", string.Empty), false);
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[10].describe, "Ok", "Ok", null, null, true, string.Empty);
                    }
                });
            }
        }

        /// <summary>
        /// Diamond rows show the diamond icon with either the price or the "Free" text when number
        /// is "0"; cash rows use the rmb icon. Any other type keeps the previous row's price text
        /// and icon.
        /// </summary>
        public void SetShow(ShopItem config)
        {
            Curconfig = config;
            LbHead.text = config.shop_name;
            Icon.spriteName = config.picture;
            if (config.type == 3)
            {
                if (config.number == "0")
                {
                    LbMoney.text = ConfigManager.ClientLanguageConfig[202].describe; //"Free"
                    MoneyIcon.spriteName = "icon_diamond";
                }
                else
                {
                    LbMoney.text = config.number + "";
                    MoneyIcon.spriteName = "icon_diamond";
                }

            }
            else if (config.type == 5)
            {
                LbMoney.text = config.number + "";
                MoneyIcon.spriteName = "icon_rmb";
            }
            // Resizes the icon to match the sprite just assigned.
            MoneyIcon.MakePixelPerfect();
            // For additiontype 7 the "{0}" in the description becomes the formatted offline
            // earnings the purchase would grant.
            if (config.additiontype == 7)
            {
                LbText.text = config.shop_describe.Replace("{0}", ConfigManager.ChangeUnit(ConfigManager.GetOfflineEarningsMath(config.costnumber)));
            }
            else
            {
                LbText.text = config.shop_describe;
            }

            Show();
        }
    }


    /// <summary>
    /// Top timed bundle; curtype follows the variant index chosen by SetShow and starts at 1.
    /// </summary>
    public class UpPayItem
    {

        GameObject Bt_Buy;
        UISprite Slider;
        UILabel LbTime;
        int curtype = 1;
        GameObject[] root = new GameObject[2];
        public UpPayItem(Transform ts)
        {
            Bt_Buy = ts.Find("Bt_Buy").gameObject;
            Slider = ts.Find("Slider/Foreground").GetComponent<UISprite>();
            LbTime = ts.Find("Slider/Time").GetComponent<UILabel>();
            root[0] = ts.Find("Root0").gameObject;
            root[1] = ts.Find("Root1").gameObject;
            // Swaps the bar sprite between "line0" and "line1" every 0.1 s for as long as the
            // GameIeAuto host runs.
            GameIeAuto.Self.StartCoroutine(LineAni());
            UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        }

        IEnumerator LineAni()
        {
            while (true)
            {
                for (int i = 0; i < 2; i++)
                {

                    Slider.spriteName = "line" + i;
                    yield return new WaitForSeconds(0.1F);
                }
            }

        }

        /// <summary>
        /// Both variants buy the product id taken from language entry 40. curtype is read inside
        /// the callback, so a variant switch between the click and the store reply changes the
        /// reward.
        /// </summary>
        void ClickBuy(GameObject go)
        {
            GameManager.Self.canshowshopzhekou = false;
            string productId = "com.example.product16";
            if (curtype == 1)
            {
                productId = ConfigManager.ClientLanguageConfig[40].describe;
            }
            else
            {
                productId = ConfigManager.ClientLanguageConfig[40].describe;
            }
            GA_Ctrl.GA_EVENT("UiShop", "Shop", productId.Replace(".",string.Empty));
            IAPCtrl.BuyProduct(productId, (state) =>
            {

                if (state)
                {

                    GA_Ctrl.GA_EVENT("UiShop", productId.Replace(".", string.Empty), true);

                    // The particle amount is always 1000, matching the diamonds both variants
                    // grant.
                    UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(1000), 2);
                    if (curtype == 1)
                    {
                        // Variant 1 also raises the land's UnlockingPrice by 3 and saves it, while
                        // variant 2 calls UpdateGold with 2 instead.
                        ConfigManager.UpdateDiamond(1000, true);
                        ConfigManager.UpdateCurLandBuildCoin(ConfigManager.GetOfflineEarningsMath(86400), true);
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice += 3;
                        HwSaveRestoreData.saveData(ConfigManager.CurUseConfig.CurLandIndex, 3);
                        GameManager.Self.UpdateAllBuildEarn();
                    }
                    else
                    {
                        ConfigManager.UpdateDiamond(1000, true);
                        ConfigManager.UpdateCurLandBuildCoin(ConfigManager.GetOfflineEarningsMath(86400), true);
                        ConfigManager.UpdateGold(2, true);

                    }
                }
                else
                {
                    GA_Ctrl.GA_EVENT("UiShop", productId.Replace(".", string.Empty), false);
                    UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[10].describe, "Ok", "Ok", null, null, true, string.Empty);

                }
            });
        }

        /// <summary>
        /// The active variant is kept in "shopactindex" (default 1), and its start time is kept in
        /// "shopact" plus that index; a missing start time is set to now.
        /// </summary>
        public void SetShow()
        {
            int index = 1;
            if (PlayerPrefs.HasKey("shopactindex"))
            {
                index = PlayerPrefs.GetInt("shopactindex");
            }
            else
            {
                PlayerPrefs.SetInt("shopactindex", index);
            }

            string timestr = string.Empty;

            if (PlayerPrefs.HasKey("shopact" + index))
            {
                timestr = PlayerPrefs.GetString("shopact" + index);
            }
            else
            {
                timestr = ConfigManager.GetCurrentTimeUnix() + "";
                PlayerPrefs.SetString("shopact" + index, timestr);
            }
            // Elapsed seconds become a fraction of a day for the bar and the remaining time out of
            // 86400 for the label.
            long timel = long.Parse(timestr);
            long curtime = ConfigManager.GetCurrentTimeUnix();
            int cha = (int)(curtime - timel);
            float costday = cha * 1.0f / (60 * 60 * 24);
            int lasttime = 86400 - cha;
            // Once a full day has passed, the other variant starts with a fresh timestamp and an
            // empty bar; the time label keeps its old text until the next tick.
            if (costday >= 1)
            {
                if (index == 1)
                {
                    PlayerPrefs.SetInt("shopactindex", 2);
                    index = 2;
                }
                else
                {
                    PlayerPrefs.SetInt("shopactindex", 1);
                    index = 1;
                }
                PlayerPrefs.SetString("shopact" + index, ConfigManager.GetCurrentTimeUnix() + "");
                Slider.fillAmount = 0;
            }
            else
            {
                Slider.fillAmount = costday;
                string timestring = string.Empty;
                // Example: 18061 s elapsed leaves 68339 s, which gives 18 h, 3539 % 3600 / 60 = 58
                // min and 59 s, shown as "18:58:59"; with 305 s left the hour part is dropped,
                // giving "05:05".
                int xiaoshi = lasttime / 60 / 60;
                if (xiaoshi > 0)
                {
                    timestring = timestring + xiaoshi + ":";
                }

                int fenzhong = lasttime % 3600 / 60;
                if (fenzhong > 0)
                {
                    if (fenzhong.ToString().Length < 2)
                    {
                        timestring += "0";
                    }
                    timestring = timestring + fenzhong + ":";
                }
                else
                {
                    timestring = timestring + "00" + ":";
                }
                int miaozi = lasttime % 60;
                if (miaozi.ToString().Length < 2)
                {
                    timestring += "0";
                }
                timestring = timestring + miaozi + "";
                LbTime.text = timestring;
            }
            // Root0 or Root1 is shown to match the variant after any switch.
            curtype = index;
            if (index == 1)
            {
                root[0].SetActive(true);
                root[1].SetActive(false);
            }
            else if (index == 2)
            {
                root[0].SetActive(false);
                root[1].SetActive(true);
            }
        }
    }
}
