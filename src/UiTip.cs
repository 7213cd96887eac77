using System.Collections;
using UnityEngine;

/// <summary>
/// Short message that hides itself 2 s after the last SetShow.
/// </summary>
public class UiTip : ItemBase
{
    private static UiTip self;
    public static string UiName = "UiManager/UiTip";
    private UILabel LbText;
    private int showcount;

    [HideInInspector]
    public static UiTip Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTip(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiTip(Transform transform)
    {
        InitTrans(transform);
        LbText = transform.Find("Label").GetComponent<UILabel>();
    }

    public void SetShow(string text)
    {
        LbText.text = text;
        Show();
        GameIe.Self.StartCoroutine(WaitHide(++showcount));
    }

    // Only the wait of the latest SetShow hides the tip.
    private IEnumerator WaitHide(int count)
    {
        yield return new WaitForSeconds(2f);
        if (count == showcount)
        {
            Hide();
        }
    }
}
