using UnityEngine;

/// <summary>
/// Language list opened from the settings: six buttons named by texts 251-256. A tap stores the
/// choice (1-6) under "languagekey", which UiSetting reads, loads its texts and goes back to the
/// settings.
/// </summary>
public class UiLanguage : UiPopup
{
    private static UiLanguage self;
    public static string UiName = "UiManager/UiLanguage";
    private UILabel[] LbList = new UILabel[6];

    [HideInInspector]
    public static UiLanguage Self
    {
        get
        {
            if (self == null)
            {
                self = new UiLanguage(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiLanguage(Transform transform)
    {
        InitTrans(transform);
        for (int i = 0; i < 6; i++)
        {
            int key = i + 1;
            LbList[i] = transform.Find("Bt_Lang" + key + "/Label").GetComponent<UILabel>();
            UIEventListener.Get(transform.Find("Bt_Lang" + key).gameObject).onClick += (GameObject go) => ClickLanguage(key);
        }
    }

    private void ClickLanguage(int key)
    {
        PlayerPrefs.SetInt("languagekey", key);
        ConfigManager.LoadLanguage();
        Hide();
        UiSetting.Self.SetShow();
    }

    public void SetShow()
    {
        for (int i = 0; i < 6; i++)
        {
            LbList[i].text = ConfigManager.ClientLanguageConfig[251 + i].describe;
        }
        Show();
    }
}
