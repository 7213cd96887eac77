/*
 * Shows a reward panel that grants the same coin amount through a sequence of stages, with the
 * current stage saved in PlayerPrefs under "CashIndex". SetShow reads the stage, fills in the
 * labels and opens the panel with a pop-in scale tween. ClickBuy reads the same key and picks one
 * of four paths: a free grant, a rewarded video, or a 10-diamond payment. A successful path saves
 * the next stage and closes the panel. Coin grants play a fly-to-target effect through
 * UiCoinParAni, except the free stage, which uses UiBuildMoneyAni.
 */
using DG.Tweening;
using UnityEngine;

public class UiCash : ItemBase
{
	private static UiCash self;

	public static string UiName = "UiManager/UiCash";

	private GameObject Bt_Close;

	private GameObject Bt_Buy;

	private UILabel LbMoney;

	private UILabel LbTip;

	private UILabel LbCoin;

	private UISprite BuildCoinSp;

	private UILabel Lb_BtLb;

	private GameObject bgblack;

	/// <summary>
	/// Blocks repeat ad requests from the stage-1 button. WaitSet clears it two seconds after an ad
	/// starts, and ClickBuy clears it at once when no ad is loaded.
	/// </summary>
	public bool isplaymv;

	[HideInInspector]
	public static UiCash Self
	{
		get
		{
			// The panel prefab is loaded and wrapped the first time Self is read, and the same
			// instance is reused after that.
			if (self == null)
			{
				self = new UiCash(ToolManager.Self.LoadUi(UiName).transform);
			}
			return self;
		}
	}

	private System.Collections.Generic.List<UILabel> LbList = new System.Collections.Generic.List<UILabel>();

	private System.Collections.IEnumerator WaitSet()
	{
		yield return new WaitForSeconds(2f);
		isplaymv = false;
	}

	/// <summary>
	/// The stage goes 0, then 1, then 2, then 3, then 4. Stages 3 and up all take the last branch,
	/// which writes 4 again, so later presses stay in that branch.
	/// </summary>
	private void ClickBuy(GameObject go)
	{
		int cashIndex = 0;
		if (PlayerPrefs.HasKey("CashIndex"))
		{
			cashIndex = PlayerPrefs.GetInt("CashIndex");
		}
		// This uses the same argument as SetShow, so the amount on the label matches the amount
		// granted.
		BigInt money = ConfigManager.GetOfflineEarningsMath(10800);
		if (cashIndex == 0)
		{
			ConfigManager.UpdateCurLandBuildCoin(money, isadd: true);
			PlayerPrefs.SetInt("CashIndex", 1);
			Hide();
			UiBuildMoneyAni.Self.SetShow(money);
		}
		else if (cashIndex == 1)
		{
			if (isplaymv)
			{
				return;
			}
			isplaymv = true;
			GA_Ctrl.GA_EVENT("VideoWatchtime", "CashWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
			GA_Ctrl.GA_EVENT("Videoloaded", "CashWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
			if (AdMgr.Instance.IsRewardVideoAdLoaded)
			{
				// The reset timer starts before the ad is shown, so isplaymv clears two seconds
				// later whatever the ad callback reports.
				GameIeAuto.Self.StartCoroutine(WaitSet());
				AdMgr.Instance.ShowRewardAd(delegate(bool state)
				{
					if (state)
					{
						GA_Ctrl.GA_EVENT("playmv", true);
						GA_Ctrl.GA_EVENT("playmvroot", 2, true);
						ConfigManager.UpdateCurLandBuildCoin(money, isadd: true);
						UiCoinParAni.Self.SetShow(Bt_Buy.transform.position, UiRolePanel.Self.moveroot[0].position, money);
						PlayerPrefs.SetInt("CashIndex", 2);
						Hide();
					}
					else
					{
						UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[1].describe, "Ok", "Ok");
						GA_Ctrl.GA_EVENT("playmv", false);
						GA_Ctrl.GA_EVENT("playmvroot", 2, false);
					}
				});
			}
			else
			{
				isplaymv = false;
				UiTip.Self.SetShow(ConfigManager.ClientLanguageConfig[42].describe);
			}
		}
		else if (cashIndex == 2)
		{
			// The diamond stages need at least 10 diamonds. With fewer, a dialog opens instead and
			// the stage does not change.
			if (ConfigManager.CurUseConfig.Diamond < 10)
			{
				// Counts how many times the player lacked diamonds, across both diamond branches.
				GameManager.Self.moneynub++;
				UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[2].describe, ConfigManager.ClientLanguageConfig[4].describe, ConfigManager.ClientLanguageConfig[3].describe, delegate
				{
					// With moneynub at 3, 3 / 3 = 1 > 0 and 3 % 3 = 0, so the prize tip shows. At
					// 4 it does not, and at 6 it shows again.
					if (GameManager.Self.moneynub / 3 > 0 && GameManager.Self.moneynub % 3 == 0)
					{
						UiTipPrize.Self.SetShow();
					}
				}, delegate
				{
					// The second dialog callback opens shop tab 5 and closes this panel.
					UiShop.Self.SetShow(5);
					Hide();
				});
				return;
			}
			ConfigManager.UpdateCurLandBuildCoin(money, isadd: true);
			UiCoinParAni.Self.SetShow(Bt_Buy.transform.position, UiRolePanel.Self.moveroot[0].position, money);
			ConfigManager.UpdateDiamond(10);
			PlayerPrefs.SetInt("CashIndex", 3);
			Hide();
		}
		else
		{
			// Stage 3 and above also hides the panel's button on the role panel.
			if (ConfigManager.CurUseConfig.Diamond < 10)
			{
				GameManager.Self.moneynub++;
				UiAdvancedTip.Self.SetShow(ConfigManager.ClientLanguageConfig[2].describe, ConfigManager.ClientLanguageConfig[4].describe, ConfigManager.ClientLanguageConfig[3].describe, delegate
				{
					if (GameManager.Self.moneynub / 3 > 0 && GameManager.Self.moneynub % 3 == 0)
					{
						UiTipPrize.Self.SetShow();
					}
				}, delegate
				{
					UiShop.Self.SetShow(5);
					Hide();
				});
				return;
			}
			ConfigManager.UpdateDiamond(10);
			PlayerPrefs.SetInt("CashIndex", 4);
			ConfigManager.UpdateCurLandBuildCoin(money, isadd: true);
			UiCoinParAni.Self.SetShow(Bt_Buy.transform.position, UiRolePanel.Self.moveroot[0].position, money);
			UiRolePanel.Self.Bt_Cash.SetActive(value: false);
			// Only the first buff with BufIndex 99 in each land is removed. The break right after
			// RemoveAt ends the scan before the shifted indices are used.
			foreach (System.Collections.Generic.KeyValuePair<int, LocalConfigurationLand> land in ConfigManager.CurUseConfig.LandList)
			{
				for (int i = 0; i < land.Value.land.Buflist.Count; i++)
				{
					if (land.Value.land.Buflist[i].BufIndex == 99)
					{
						land.Value.land.Buflist.RemoveAt(i);
						break;
					}
				}
			}
			Hide();
		}
	}

	/// <summary>
	/// Turns dragging back on, which Show turned off while the panel was open.
	/// </summary>
	public override void Hide()
	{
		SoundHelper.Self.PlaySound("panelclose");
		GameManager.Self.candrag = true;
		base.Hide();
	}

	/// <summary>
	/// Closes in two steps: a 0.05 s overshoot to the normal scale plus 0.1, then a 0.15 s shrink
	/// to 0.01. Hide runs only when the second tween completes.
	/// </summary>
	public void AniHide()
	{
		bgblack.SetActive(value: false);
		Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(delegate
		{
			Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(delegate
			{
				Hide();
			});
		});
	}

	private UiCash()
	{
	}

	/// <summary>
	/// The order of LbList matters, because SetShow sets entries 0, 1 and 2 as the header, the tip
	/// and the button label. Entry 1 is the same label as LbTip, so SetShow overwrites the text set
	/// below.
	/// </summary>
	public UiCash(Transform transform)
	{
		InitTrans(transform);
		bgblack = transform.Find("Bg_Black").gameObject;
		Bt_Close = transform.Find("Bt_Close").gameObject;
		Bt_Buy = transform.Find("Bt_Get").gameObject;
		LbMoney = transform.Find("BtBg0/Money").GetComponent<UILabel>();
		LbTip = transform.Find("BtBg0/Tip").GetComponent<UILabel>();
		BuildCoinSp = transform.Find("BtBg0/Icon").GetComponent<UISprite>();
		LbCoin = transform.Find("BtBg0/CoinLb").GetComponent<UILabel>();
		Lb_BtLb = transform.Find("Bt_Get/Label").GetComponent<UILabel>();
		UIEventListener.Get(Bt_Close).onClick += ClickHide;
		UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
		LbTip.text = ConfigManager.ClientLanguageConfig[55].describe;
		Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
		LbList.Add(transform.Find("Head").GetComponent<UILabel>());
		LbList.Add(transform.Find("BtBg0/Tip").GetComponent<UILabel>());
		LbList.Add(transform.Find("Bt_Get/Label").GetComponent<UILabel>());
	}

	/// <summary>
	/// The panel starts at scale 0.1 and grows with OutBack easing over 0.3 s to the configured
	/// big-panel scale.
	/// </summary>
	public override void Show()
	{
		SoundHelper.Self.PlaySound("panelopen");
		GameManager.Self.candrag = false;
		base.Show();
		bgblack.SetActive(value: true);
		Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(delegate
		{
		});
	}

	private void ClickHide(GameObject go)
	{
		AniHide();
	}

	private void ClickClose(GameObject go)
	{
		Hide();
	}

	public void SetShow()
	{
		LbList[0].text = ConfigManager.ClientLanguageConfig[81].describe;
		LbList[1].text = ConfigManager.ClientLanguageConfig[141].describe;
		LbList[2].text = ConfigManager.ClientLanguageConfig[134].describe;
		LbMoney.text = ConfigManager.GetOfflineEarningsMath(10800).GetUnitText();
		int cashIndex = 0;
		if (PlayerPrefs.HasKey("CashIndex"))
		{
			cashIndex = PlayerPrefs.GetInt("CashIndex");
		}
		// The button text and cost label follow the stage. Stage 0 shows a cost of 0, stage 1
		// hides the cost, and later stages show 10, the diamond amount checked in ClickBuy.
		if (cashIndex == 0)
		{
			Lb_BtLb.text = ConfigManager.ClientLanguageConfig[7].describe;
			LbCoin.gameObject.SetActive(value: true);
			LbCoin.text = "0";
		}
		else if (cashIndex == 1)
		{
			LbCoin.gameObject.SetActive(value: false);
			Lb_BtLb.text = ConfigManager.ClientLanguageConfig[31].describe;
		}
		else
		{
			LbCoin.gameObject.SetActive(value: true);
			LbCoin.text = "10";
			Lb_BtLb.text = ConfigManager.ClientLanguageConfig[6].describe;
		}
		// The icon sprite is picked by the current land index, for example "icon_mainland_2" for
		// land 2.
		BuildCoinSp.spriteName = "icon_mainland_" + ConfigManager.CurUseConfig.CurLandIndex;
		Show();
	}
}
