/*
 * Runs a popup that offers a cash-earning boost on the current land, reached through the lazily
 * built singleton Self. SetShow fills the localized labels, looks in the current land's Buflist
 * for an entry whose BufIndex is 1, and shows either NoneRoot (no boost, watch an ad to start one)
 * or UseRoot (boost running, with a countdown, an ad button and a gem button). Both child views
 * share the current land's Buflist and the per-land PlayerPrefs key "addCashBufNub_" plus land
 * index, which holds the multiplier and defaults to 2 when absent. Every change to the buff list
 * is followed by GameManager.Self.UpdateAllBuildEarn. Opening turns off GameManager.Self.candrag
 * and Hide turns it back on.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using SelreRel.Helper;

public class UiDoubleCash : ItemBase
{
   
    /// <summary>
    /// The parameterless form is private, so instances come from the Transform constructor,
    /// normally called from Self.
    /// </summary>
    private UiDoubleCash() { }

    /// <summary>
    /// Backing field for Self; once set, it is reused for every later access.
    /// </summary>
    private static UiDoubleCash self;
    [HideInInspector]
    public static UiDoubleCash Self
    {
        get
        {
            if (self == null)
            {
                // The first access loads the prefab at UiName and builds the panel from it; the
                // constructor ends in Hide, so the panel starts hidden.
                self = new UiDoubleCash(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// Resource path handed to ToolManager.LoadUi; it is public and mutable, so any change must
    /// come before the first access to Self.
    /// </summary>
    public static string UiName = "UiManager/UiDoubleCash";
    private GameObject Bt_Close;
    private GameObject bgblack;

    private NoneRoot noneroot;
    private UseRoot useroot;
    /// <summary>
    /// Every child is found by a fixed path, and Transform.Find returns null for a missing path, so
    /// a renamed child makes the following .gameObject or GetComponent line fail.
    /// </summary>
    public UiDoubleCash(Transform transform)
    {
        InitTrans(transform);
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;
        // The close button and the black backdrop share ClickHide, so tapping outside the window
        // closes it with the same animation.
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(bgblack).onClick += ClickHide;

        noneroot =new NoneRoot(transform.Find("Root0"));
        useroot = new UiDoubleCash.UseRoot(transform.Find("Root1"));
        // Sets the resting scale that Show animates back to and AniHide grows from.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        // SetShow writes LbList by index 0 to 4, so these five adds must stay in this order.
        LbList.Add(transform.Find("Labelbg").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root0/Label3").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root0/Button_green/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root1/Button_green/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg_qian/Label").GetComponent<UILabel>());
        // Because this Hide is the overridden one, building the panel also plays the close sound
        // and sets candrag to true.
        Hide();

    }
    /// <summary>
    /// Field initializers run before the constructor body, so the list exists before the adds
    /// above.
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();
    /// <summary>
    /// Restores dragging that Show turned off, then hides through ItemBase.
    /// </summary>
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", (int) SoundHelper.SoundType.Other, 1.0f);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    /// <summary>
    /// Takes 0.2 s in total: the window grows 0.1 past its resting scale in 0.05 s, then shrinks to
    /// 0.01 in 0.15 s, and only then calls Hide. With coefficients of 1 it goes 1 → 1.1 → 0.01. The
    /// backdrop is turned off at once, and Show turns it back on.
    /// </summary>
    public void AniHide()
    {
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient+0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient+0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
                {                   
                    Hide();
                   
                });
        });

    }

    /// <summary>
    /// Show resets the scale to 0.1 before tweening, which also clears the 0.01 left by AniHide.
    /// OutBack overshoots the resting scale slightly and settles on it after 0.3 s.
    /// </summary>
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", (int) SoundHelper.SoundType.Other, 1.0f);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });

    }

    /// <summary>
    /// Click handler shared by the close button and the backdrop.
    /// </summary>
    void ClickHide(GameObject go)
    {
        AniHide();
    }

    /// <summary>
    /// Entry point for opening the panel: it fills the texts, picks which child view is visible,
    /// then shows the panel. Labels 2 and 3 both take language entry 137.
    /// </summary>
    public void SetShow()
    {
        bool ishave = false;
        LbList[0].text = ConfigManager.ClientLanguageConfig[78].describe;
        LbList[1].text = ConfigManager.ClientLanguageConfig[70].describe;
        LbList[2].text = ConfigManager.ClientLanguageConfig[137].describe;
        LbList[3].text = ConfigManager.ClientLanguageConfig[137].describe;
        LbList[4].text = ConfigManager.ClientLanguageConfig[138].describe;
        // Any Buflist entry with BufIndex 1 counts as an active boost; an empty list falls through
        // to NoneRoot.
        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
        {
            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
            {
       
                ishave = true;
                break;
            }
        }


        // Exactly one of the two roots is left visible. The child's Show runs before the panel's
        // own Show.
        if (ishave)
        {
            noneroot.Hide();
            useroot.Show();
         
       
        }
        else
        {
            noneroot.Show();
            useroot.Hide();
        }


        Show();
    }
    /// <summary>
    /// Child view shown while the current land has no boost; its button plays a rewarded ad that
    /// starts one.
    /// </summary>
    public class NoneRoot : ItemBase
    {
        private GameObject Bt_Add;
        private UILabel LbAdd;
        private UILabel LbTip;
     
        public NoneRoot(Transform ts)
        {
            InitTrans(ts);
            Bt_Add = ts.Find("Button_green").gameObject;
            // Assigned with = rather than +=, so this replaces any handler already on the button.
            UIEventListener.Get(Bt_Add).onClick = ClickAdd;
            // Builds a pulse that repeats without end: two 0.2 s grows to 1.07 (the loop restarts
            // each time) followed by a 1.5 s pause. The sequence is not kept in a field, so
            // nothing here stops it.
            Sequence nSequence = DOTween.Sequence();
            nSequence.Insert(0, Bt_Add.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.2f).SetEase(Ease.OutQuad).SetLoops(2));
            nSequence.AppendInterval(1.5f);
            nSequence.SetLoops(-1);


            LbAdd = ts.Find("Label3").GetComponent<UILabel>();
            LbTip = ts.Find("Label4").GetComponent<UILabel>();
        }

        /// <summary>
        /// Shows the multiplier a new boost would get: the stored per-land value, or 2 when no key
        /// exists yet.
        /// </summary>
        public override void Show()
        {
            base.Show();
            int addcashnub = 2;
            if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
            {
                addcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
            }
            LbAdd.text = string.Format(ConfigManager.ClientLanguageConfig[71].describe, addcashnub);
            LbTip.text = ConfigManager.ClientLanguageConfig[70].describe;
        }
        /// <summary>
        /// Reopens the button two seconds after an ad starts; it runs on GameIeAuto.Self's
        /// coroutine runner.
        /// </summary>
        IEnumerator WaitSet()
        {
            yield return new WaitForSeconds(2);
            isplaymv = false;
        }
        /// <summary>
        /// Debounce flag: set on click, cleared by WaitSet or straight away when no ad is loaded,
        /// so taps in between are ignored.
        /// </summary>
        public bool isplaymv = false;
        void ClickAdd(GameObject go)
        {
            if (isplaymv)
                return;
            isplaymv = true;
            // Both analytics events record whether an ad was loaded, and they are sent before that
            // is checked.
            GA_Ctrl.GA_EVENT("Videoloaded", "uidoubleWatchtime",AdMgr.Instance.IsRewardVideoAdLoaded);
            GA_Ctrl.GA_EVENT("VideoWatchtime", "uidoubleWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GameIeAuto.Self.StartCoroutine(WaitSet());
                // state true means the ad finished with a reward. The reward base is
                // UnlockingPrice − 1, or 1 when the price is exactly 1. Example: price 501 and
                // multiplier 2 give tmpearn 500, so UiUpAni gets 50000 and 100000.
                AdMgr.Instance.ShowRewardAd((state) =>
                {
                    if (state)
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 3, true);
                        GA_Ctrl.GA_EVENT("playmv", true);
                        BigInt tmpearn;
                        if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice != 1)
                            tmpearn = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice - 1);
                        else
                        {
                            tmpearn = new BigInt(1);
                        }
                        int addcashnub = 2;
                        if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                        {
                            addcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                        }
                        UiUpAni.Self.SetShow(tmpearn * 100, tmpearn * addcashnub * 100, 2);
                        Debug.Log(addcashnub);

                        // Starts the boost with BufIndex 1 and the stored multiplier as the sixth
                        // argument, using the same arguments as UseRoot passes. Earnings are then
                        // recalculated and the panel switches to UseRoot, whose Show reads the new
                        // entry.
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, addcashnub, 2880000));
                        GameManager.Self.UpdateAllBuildEarn();
                        UiDoubleCash.Self.useroot.Show();
                        this.Hide();
                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 3, false);
                        GA_Ctrl.GA_EVENT("playmv", false);
                        // A failed or skipped ad shows language entry 1; the flag is still cleared
                        // later by WaitSet.
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok", null, null, true, string.Empty);
                    }
                });
            }

            else
            {
                // No ad is ready, so the tip appears and the flag is cleared at once to allow a
                // retry.
                UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
                isplaymv = false;
            }

        }
    }
    /// <summary>
    /// Child view shown while a boost runs: a countdown slider, an ad button acting on the running
    /// boost, and a gem button that raises the multiplier.
    /// </summary>
    public class UseRoot : ItemBase
    {
        public UseRoot(Transform ts)
        {
            InitTrans(ts);
            Slider = ts.Find("Slider").GetComponent<UISlider>();
            LbTime = ts.Find("LbTime").GetComponent<UILabel>();
            Bt_Add = ts.Find("Button_green").gameObject;
            UIEventListener.Get(Bt_Add).onClick += ClickAdd;

            Bt_CostMoneyAdd = ts.Find("Button_buy").gameObject;
            LbCostNub = ts.Find("Button_buy/Label2").GetComponent<UILabel>();
            LbMainAddNub= ts.Find("Label1").GetComponent<UILabel>();
            LbAddCurNub = ts.Find("Label3").GetComponent<UILabel>();
            TbLbAddNub = ts.Find("Label4").GetComponent<UILabel>();
            UIEventListener.Get(Bt_CostMoneyAdd).onClick += ClickMoneyAdd;
            // Subscribes to every buff update from GameManager; updateslider ignores all except
            // index 1.
            GameManager.Self.UpdateBuffer += updateslider;
            Sequence nSequence = DOTween.Sequence();
            nSequence.Insert(0, Bt_Add.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.2f).SetEase(Ease.OutQuad).SetLoops(2));
            nSequence.AppendInterval(1.5f);
            nSequence.SetLoops(-1);
        }

        /// <summary>
        /// Converts lasttime by dividing by 100, then formats it as H:MM:SS, leaving out the hours
        /// when they are zero. Example: 372500 → 3725 → "1:02:05"; 5900 → 59 → "00:59".
        /// </summary>
        private void updateslider(int Buffindex, float progress,int lasttime)
        {
            if (Buffindex == 1)
            {
                // progress is the fraction of time used, so the bar empties as the boost runs down.
                Slider.value = 1 - progress;
                string timestr = string.Empty;
                lasttime = lasttime / 100;


                int tmpi = lasttime / 3600;
                if (tmpi > 0)
                {
                    timestr += tmpi + ":";
                }

                tmpi = (lasttime % 3600) / 60;
                if (tmpi > 0)
                {

                    if (tmpi.ToString().Length < 2)
                    {
                        timestr += "0";
                    }
                    timestr += tmpi + ":";
                }
                else
                {
                    timestr += "00" + ":";
                }

                tmpi = lasttime % 60;
                if (tmpi.ToString().Length < 2)
                {
                    timestr += "0";
                }
                timestr += tmpi + string.Empty;



                LbTime.text = timestr;
                // When the boost has fully run, the view switches back to NoneRoot and this view
                // hides itself.
                if (progress >= 1)
                {
                    UiDoubleCash.Self.noneroot.Show();
                    Hide();
                }
            }
        }
        GameObject Bt_Add;
        GameObject Bt_CostMoneyAdd;
        UILabel LbCostNub;
        UILabel LbMainAddNub;
        UILabel LbAddCurNub;
        UILabel TbLbAddNub;
        UISlider Slider;
        private int totaltime;
        UILabel LbTime;
        /// <summary>
        /// The price comes from the stored multiplier: (multiplier − 1) × 100, capped at 500.
        /// Multiplier 3 costs 200; multiplier 7 gives 600, which is capped to 500.
        /// </summary>
        private void ClickMoneyAdd(GameObject go)
        {
            int costnub = 100;
            int addcashnub = 2;
            if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
            {
                addcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
            }
            costnub = (addcashnub - 1) * 100;
            if (costnub > 500)
            {
                costnub = 500;
            }
            // On a shortfall, moneynub counts the attempts. One callback opens UiTipPrize on every
            // third shortfall (3, 6, 9 …); the other opens shop page 5 and hides this panel.
            // Nothing is charged.
            if (ConfigManager.CurUseConfig.Diamond < costnub)
            {
                GameManager.Self.moneynub++;
                UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[2].describe, ConfigManager.ClientLanguageConfig[4].describe, ConfigManager.ClientLanguageConfig[3].describe, () =>
                {
                    if(GameManager.Self.moneynub / 3 > 0&& GameManager.Self.moneynub % 3 == 0)
                    {
                        UiTipPrize.Self.SetShow();
                    }
                }, () =>
                {
                    UiShop.Self.SetShow(5);
                    UiDoubleCash.Self.Hide();
                 
                }, false, string.Empty);
                return;
            }
            GA_Ctrl.GA_EVENT("UiDoubleCash", "Root1", "Button_buy");
            // tmpearnup holds the running boost's BufUpClient, or stays 0 when there is none. At
            // 100 or more the purchase is refused with tip 49 and no charge.
            int tmpearnup = 0;
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
                {
                    tmpearnup = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient;
                    break;
                }
            }


            if (tmpearnup < 100)
            {
                ConfigManager.UpdateDiamond(costnub, false);
                // The label shows the price of the following step, which is one more multiplier
                // level and so 100 gems more, held at 500 once the cap is reached; a fresh boost
                // below does not raise the level and sets the same price again.
                if (costnub < 500)
                    LbCostNub.text = (costnub + 100).ToString();
                else
                    LbCostNub.text = "500";
                // With a running boost, BufUpClient rises by one and is saved to PlayerPrefs, so
                // later prices and fresh boosts use it. The panel labels and both UiRolePanel
                // labels are refreshed. Example: 3 becomes 4, and the next price shown is 300.
                bool ishave = false;
                for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
                {
                    if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
                    {
                        ishave = true;
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient=
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient+ 1;
                        PlayerPrefs.SetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex, ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient);
                        LbMainAddNub.text = string.Format(ConfigManager.ClientLanguageConfig[50].describe, ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient);
                        LbAddCurNub.text = string.Format(ConfigManager.ClientLanguageConfig[51].describe, ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient);

                        UiRolePanel.Self.LbAdvBtNubLb1.text = "x" + ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient;
                        UiRolePanel.Self.LbAdvBtNubLb2.text = "x" + ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient;
                        TbLbAddNub.text = "X" + ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient.ToString();
                        break;
                    }
                }

                // With no running boost, a new one starts at the stored multiplier without raising
                // it; the gems have still been spent.
                if (ishave==false)
                {
                    int savedaddcashnub = 2;
                    if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                    {
                        savedaddcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                    }
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, savedaddcashnub, 2880000));
                    LbMainAddNub.text = string.Format(ConfigManager.ClientLanguageConfig[50].describe, savedaddcashnub);
                    LbAddCurNub.text = string.Format(ConfigManager.ClientLanguageConfig[51].describe, savedaddcashnub);
                    UiRolePanel.Self.LbAdvBtNubLb1.text = "x" + savedaddcashnub;
                    UiRolePanel.Self.LbAdvBtNubLb2.text = "x" + savedaddcashnub;
                    TbLbAddNub.text ="X"+savedaddcashnub.ToString();
                    LbCostNub.text = costnub.ToString();
                }          

                // Recalculates earnings after either branch has changed the buff list.
                GameManager.Self.UpdateAllBuildEarn();
            }
            else
            {
                UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[49].describe);
            }
        }
        /// <summary>
        /// Refreshes the labels and price from the running boost's BufUpClient, or from the stored
        /// multiplier when no boost exists. The price is (multiplier − 1) × 100, capped at 500 in
        /// both branches.
        /// </summary>
        public override void Show()
        {
            base.Show();

            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
                {
                    // totaltime takes the active boost's total duration; the time label itself is
                    // updated by updateslider.
                    totaltime = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].TotalTime;
                    break;
                }
            }
            int costnub = 100;
            bool ishave = false;
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
                {
                    ishave = true;
                    Debug.Log(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient);
                    costnub = (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient - 1) * 100;
                    TbLbAddNub.text = "X" + ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient.ToString();
                    LbMainAddNub.text = string.Format(ConfigManager.ClientLanguageConfig[50].describe, ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient);
                    LbAddCurNub.text = string.Format(ConfigManager.ClientLanguageConfig[51].describe, ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufUpClient);
                    break;
                }
            }
            Debug.Log(ishave);
            if (ishave == false)
            {
               
                int addcashnub = 2;
                if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                {
                    addcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                }
                // With no active boost, the price comes from the stored multiplier, capped at 500 as
                // in ClickMoneyAdd.
                LbCostNub.text = System.Math.Min((addcashnub-1) * 100, 500).ToString();
                LbMainAddNub.text = string.Format(ConfigManager.ClientLanguageConfig[50].describe, addcashnub);
                LbAddCurNub.text = string.Format(ConfigManager.ClientLanguageConfig[51].describe,addcashnub);
                TbLbAddNub.text = "X" + addcashnub.ToString();
            }
            else
            {
                if (costnub > 500)
                {
                    costnub = 500;
                }
                LbCostNub.text = costnub.ToString();
            }
        }

        /// <summary>
        /// Same two-second debounce reset as in NoneRoot.
        /// </summary>
        IEnumerator WaitSet()
        {
            yield return new WaitForSeconds(2);
            isplaymv = false;
        }
        public bool isplaymv = false;
        /// <summary>
        /// Plays a rewarded ad. With a running boost it lowers HaveRunTime; if the boost has ended
        /// in the meantime, it starts a new one.
        /// </summary>
        void ClickAdd(GameObject go)
        {
            if (isplaymv)
                return;
            isplaymv = true;
            GA_Ctrl.GA_EVENT("Videoloaded", "uidoubleWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            GA_Ctrl.GA_EVENT("VideoWatchtime", "uidoubleWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GameIeAuto.Self.StartCoroutine(WaitSet());
                AdMgr.Instance.ShowRewardAd((state) =>
                {
                    if (state)
                    {
                        GA_Ctrl.GA_EVENT("playmv", true);
                        bool ishave = false;
                        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
                        {
                            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
                            {
                                ishave = true;
                                // HaveRunTime drops by 1440000 and is clamped so it never goes
                                // below 0. Example: 1000000 becomes 0.
                                ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime - 1440000;
                                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime < 0)
                                {
                                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime = 0;
                                }
                                GA_Ctrl.GA_EVENT("UiDoubleCash", "Root1", "Button_green");
                                break;
                            }
                        }

                        // This branch starts a boost at the stored multiplier and recalculates
                        // earnings; the branch above does not call UpdateAllBuildEarn.
                        if (ishave == false)
                        {
                            int addcashnub = 2;
                            if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                            {
                                addcashnub = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                            }

                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, addcashnub, 2880000));
                            GameManager.Self.UpdateAllBuildEarn();
                            GA_Ctrl.GA_EVENT("UiDoubleCash", "Root0", "Button_green");

                        }
                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("playmv", false);
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok", null, null, true, string.Empty);

                    }
                });
            }

            else
            {
                // The flag is cleared before the tip is shown, so the button works again at once.
                isplaymv = false;
                UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
            }

        }
    }
}
