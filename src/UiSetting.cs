/*
 * Builds and drives a settings panel. A lazily created singleton finds its buttons and seven
 * labels under a loaded UI transform and wires click handlers. On SetShow it fills the labels from
 * ClientLanguageConfig and shows the sound and music buttons according to PlayerPrefs. Sound and
 * music clicks swap the visible button, store 0 or 1 and tell SoundHelper. The reset click asks
 * through UiAdvancedTip and may rewrite three land unlock prices once, and the language click
 * opens UiLanguage. Show and AniHide tween the root scale with DOTween, and Show and Hide block
 * and unblock GameManager dragging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UiSetting : ItemBase {

	public static string UiName = "UiManager/UiSetting";

	private static UiSetting self;
	[HideInInspector]
	public static UiSetting Self {
		// The panel is built on first access from the loaded UI's transform, and later accesses
		// return the same instance, so going through Self never wires the click handlers twice.
		get {
			if (self == null) {
				self = new UiSetting(ToolManager.Self.LoadUi(UiName).transform);
			}
			return self;
		}
	}
	private UiSetting() {
	}

	GameObject Bt_Close;
	GameObject Sound_On, Sound_Off, Music_On, Music_Off;

	GameObject Bt_Reset;

	GameObject bgblack;

	GameObject Bt_Language;
	List<UILabel> LbList = new List<UILabel> ();

	string val = string.Empty;


	/// <summary>
	/// Each path must match the loaded hierarchy: if a child is missing, Find returns null and the
	/// .gameObject access throws.
	/// </summary>
	public UiSetting (Transform transform) {
		InitTrans (transform);

		Bt_Close = transform.Find ("Bt_Close").gameObject;
		bgblack = transform.Find ("Bg_Black").gameObject;

		Sound_On = transform.Find ("BtBg0/Bt_On").gameObject;
		Sound_Off = transform.Find ("BtBg0/Bt_Off").gameObject;
		Music_On = transform.Find ("BtBg1/Bt_On").gameObject;
		Music_Off = transform.Find ("BtBg1/Bt_Off").gameObject;

		Bt_Reset = transform.Find ("Bt_Reset").gameObject;

		UIEventListener.Get (Bt_Close).onClick += ClickHide;

		Bt_Language = transform.Find ("PopupList").gameObject;

		UIEventListener.Get (Sound_On).onClick += ClickSoundOn;
		UIEventListener.Get (Sound_Off).onClick += ClickSoundOff;
		UIEventListener.Get (Music_On).onClick += ClickMusicOn;
		UIEventListener.Get (Music_Off).onClick += ClickMusicOff;

		UIEventListener.Get (Bt_Reset).onClick += ClickResetConfig;

		UIEventListener.Get (Bt_Language).onClick += ClickLanguage;

		Father.transform.localScale = new Vector3 (GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);

		// The order of insertion fixes the indices SetShow writes to: 0 head, 1 and 2 the two
		// toggle labels, 3 tip, 4 reset label, 5 Lb1, 6 the language popup label.
		LbList.Add (transform.Find ("LbHead").GetComponent<UILabel> ());
		LbList.Add (transform.Find ("BtBg0/Label").GetComponent<UILabel> ());
		LbList.Add (transform.Find ("BtBg1/Label").GetComponent<UILabel> ());
		LbList.Add (transform.Find ("Lb_Tip").GetComponent<UILabel> ());
		LbList.Add (transform.Find ("Bt_Reset/Label").GetComponent<UILabel> ());
		LbList.Add (transform.Find ("Lb1").GetComponent<UILabel> ());
		LbList.Add (transform.Find ("PopupList/Label").GetComponent<UILabel> ());
	}

	void ClickLanguage (GameObject go){

		// This calls base.Hide and skips this class's Hide override, so the close sound, the
		// candrag reset and the canchange reset do not run on this path.
		UiLanguage.Self.SetShow ();
		base.Hide ();
	}

	void ClickResetConfig(GameObject go){

		// The 'usereset' key makes the reset a one-time action: once it is stored, later clicks
		// only show entry 46.
		if (!PlayerPrefs.HasKey ("usereset")) {
			UiAdvancedTip.Self.SetShow (ConfigManager.ClientLanguageConfig [43].describe, ConfigManager.ClientLanguageConfig [45].describe, ConfigManager.ClientLanguageConfig [44].describe, null, delegate {
				// The data counts as restorable when any of the three results differs from 1. For
				// example, results 1, 5, 1 take the first branch and store 1, 5, 1 under both key
				// sets. Results 1, 1, 1 only show entry 48 and leave 'usereset' unset, so the
				// reset can be tried again.
				int priceone = HwSaveRestoreData.restoreData(1);
				Debug.Log("data2:"+ priceone);
				int pricetwo = HwSaveRestoreData.restoreData(2);
				int pricethree = HwSaveRestoreData.restoreData(3);

				if (priceone != 1 || pricetwo != 1 || pricethree != 1)
				{
					PlayerPrefs.SetInt("usereset", 1);

					PlayerPrefs.SetInt("SaveLandAddNub1", priceone);
					PlayerPrefs.SetInt("SaveLandAddNub2", pricetwo);
					PlayerPrefs.SetInt("SaveLandAddNub3", pricethree);

					PlayerPrefs.SetInt("LandUnLockPriceForShow_1", priceone);
					PlayerPrefs.SetInt("LandUnLockPriceForShow_2", pricetwo);
					PlayerPrefs.SetInt("LandUnLockPriceForShow_3", pricethree);

					// Land ids absent from LandList are skipped, and the new prices then reach
					// earnings through UpdateAllBuildEarn.
					if (ConfigManager.CurUseConfig.LandList.ContainsKey(1))
					{
						ConfigManager.CurUseConfig.LandList[1].land.UnlockingPrice = priceone; 
					}

					if (ConfigManager.CurUseConfig.LandList.ContainsKey(2))
					{
						ConfigManager.CurUseConfig.LandList[2].land.UnlockingPrice = pricetwo; 
					}

					if (ConfigManager.CurUseConfig.LandList.ContainsKey(3))
					{
						ConfigManager.CurUseConfig.LandList[3].land.UnlockingPrice = pricethree; 
					}

					GameManager.Self.UpdateAllBuildEarn();
					UiTip.Self.SetShow (ConfigManager.ClientLanguageConfig [47].describe);
				}
				else
				{

					UiTip.Self.SetShow (ConfigManager.ClientLanguageConfig [48].describe);
				}
			}, false);
			// This runs right after the tip is shown, not inside its callback, so the panel closes
			// while the question is still open.
			Hide ();
		} 
		else {

			UiTip.Self.SetShow (ConfigManager.ClientLanguageConfig [46].describe);
		}
	}

	// The language shown and loaded (ConfigManager.LoadLanguage).
	public static int LanguageKey (){

		int curlanguage;
		// A stored 'languagekey' wins over the device language. Without it,
		// SystemLanguage.Japanese, for example, yields 4, and any language not listed yields 1.
		if (PlayerPrefs.HasKey ("languagekey")) {
			curlanguage = PlayerPrefs.GetInt ("languagekey");
		} 
		else{
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
				curlanguage = 2;
			} else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				curlanguage = 3;
			} else if (Application.systemLanguage == SystemLanguage.Japanese) {
				curlanguage = 4;
			} else if (Application.systemLanguage == SystemLanguage.Korean) {
				curlanguage = 5;
			} else if (Application.systemLanguage == SystemLanguage.Thai) {
				curlanguage = 6;
			} else {
				curlanguage = 1;
			}
		}
		return curlanguage;
	}

	public void SetShow (){

		int curlanguage = LanguageKey ();
		Debug.Log (curlanguage);
		// Key n selects entry 250 + n for the popup label, so 3 shows entry 253. A stored key
		// outside 1 to 6 leaves the label's previous text.
		if (curlanguage == 1) {
			LbList [6].text = ConfigManager.ClientLanguageConfig [251].describe;
		} 
		else if (curlanguage == 2) {
			LbList [6].text = ConfigManager.ClientLanguageConfig [252].describe;
		} 
		else if (curlanguage == 3) {
			LbList [6].text = ConfigManager.ClientLanguageConfig [253].describe;
		} 
		else if (curlanguage == 4) {

			LbList [6].text = ConfigManager.ClientLanguageConfig [254].describe;
		} 
		else if (curlanguage == 5) {

			LbList [6].text = ConfigManager.ClientLanguageConfig [255].describe;
		} 
		else if (curlanguage == 6) {

			LbList [6].text = ConfigManager.ClientLanguageConfig [256].describe;
		}
		LbList [0].text = ConfigManager.ClientLanguageConfig [84].describe;
		LbList [1].text = ConfigManager.ClientLanguageConfig [102].describe;
		LbList [2].text = ConfigManager.ClientLanguageConfig [103].describe;
		LbList [3].text = ConfigManager.ClientLanguageConfig [101].describe;
		LbList [4].text = ConfigManager.ClientLanguageConfig [104].describe;
		LbList [5].text = ConfigManager.ClientLanguageConfig [184].describe;

		// A missing key or a stored 0 shows the On button, and any other stored value shows Off.
		// The music block below follows the same rule.
		if (PlayerPrefs.HasKey ("SoundSwitch")) {

			int state = PlayerPrefs.GetInt ("SoundSwitch");

			if (state == 0) {
				Sound_On.SetActive (true);
				Sound_Off.SetActive (false);
			} else {
				Sound_On.SetActive (false);
				Sound_Off.SetActive (true);
			}

		} 
		else {
			Sound_On.SetActive (true);
			Sound_Off.SetActive (false);
		}

		if (PlayerPrefs.HasKey ("MusicSwitch")) {

			int state = PlayerPrefs.GetInt ("MusicSwitch");

			if (state == 0) {
				Music_On.SetActive (true);
				Music_Off.SetActive (false);
			} else {
				Music_On.SetActive (false);
				Music_Off.SetActive (true);
			}
		} 
		else {
			Music_On.SetActive (true);
			Music_Off.SetActive (false);
		}
			
		Show ();

		// canchange becomes true 0.1 seconds after showing, and Hide sets it back to false.
		GameIe.Self.StartCoroutine (SetShowChange ());
	}

	IEnumerator SetShowChange(){

		yield return new WaitForSeconds (0.1f);
		canchange = true;
	}

	void ClickMusicOn (GameObject go){

		// Clicking the visible On button hides it, stores 1 and passes false to SoundHelper. The
		// Off handler undoes each step, so the stored value matches what SetShow reads the next
		// time it runs.
		Music_On.SetActive (false);
		Music_Off.SetActive (true);
		PlayerPrefs.SetInt ("MusicSwitch", 1);
		SoundHelper.Self.SetBackSound (false);
	}
	void ClickMusicOff (GameObject go){

		Music_On.SetActive (true);
		Music_Off.SetActive (false);
		PlayerPrefs.SetInt ("MusicSwitch", 0);
		SoundHelper.Self.SetBackSound (true);

	}
	void ClickSoundOn (GameObject go){

		Sound_On.SetActive (false);
		Sound_Off.SetActive (true);
		PlayerPrefs.SetInt ("SoundSwitch", 1);
		SoundHelper.Self.SetPlayerAndOtherSound (false);
	}
	void ClickSoundOff (GameObject go){

		Sound_On.SetActive (true);
		Sound_Off.SetActive (false);
		PlayerPrefs.SetInt ("SoundSwitch", 0);
		SoundHelper.Self.SetPlayerAndOtherSound (true);

	}

	bool canchange;

	public override void Hide(){
		// Dragging, which Show turned off, is turned back on here, and AniHide reaches this point
		// only after its tween ends.
		canchange = false;
		SoundHelper.Self.PlaySound ("panelclose", (int) SoundHelper.SoundType.Other);
		GameManager.Self.candrag = true;
		base.Hide ();
	}

	public void AniHide(){

		bgblack.SetActive (false);

		// The root first grows 0.1 above its normal scale in 0.05 s, then shrinks to 0.01 in 0.15
		// s, and only then is Hide called. The panel therefore stays active for the 0.2 s
		// animation, while the dark backdrop is switched off at once.
		Father.transform.DOScale (new Vector3 (GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase (Ease.Linear).OnComplete (delegate {

			Father.transform.DOScale (new Vector3 (0.01f, 0.01f, 0.01f), 0.15f).SetEase (Ease.Linear).OnComplete (delegate {

				Hide ();
			});
		});

	}


	public override void Show ()
	{
		SoundHelper.Self.PlaySound ("panelopen", (int) SoundHelper.SoundType.Other);
		GameManager.Self.candrag = false;

		base.Show ();
		bgblack.SetActive (true);
		// Starting at 0.1 and tweening for 0.3 s with Ease.OutBack overshoots slightly before
		// settling at GameManager's coefficients, the same scale the constructor set.
		Father.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		Father.transform.DOScale (new Vector3 (GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase (Ease.OutBack).OnComplete (
			delegate {
				
			}
		);
	}


	void ClickHide (GameObject go){

		AniHide ();

	}
}
