using System;
using UnityEngine;

/// <summary>
/// Question popup with a left and a right button. A tap hides the tip first and then runs that
/// button's action, so the action may open the tip again.
/// </summary>
public class UiAdvancedTip : UiPopup
{
    private static UiAdvancedTip self;
    public static string UiName = "UiManager/UiAdvancedTip";
    private UILabel LbTitle, LbText, LbLeft, LbRight;
    private GameObject Bt_Left, Bt_Right;
    private Action leftAction, rightAction;

    [HideInInspector]
    public static UiAdvancedTip Self
    {
        get
        {
            if (self == null)
            {
                self = new UiAdvancedTip(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiAdvancedTip(Transform transform)
    {
        InitTrans(transform);
        LbTitle = transform.Find("LbTitle").GetComponent<UILabel>();
        LbText = transform.Find("LbText").GetComponent<UILabel>();
        Bt_Left = transform.Find("Bt_Left").gameObject;
        Bt_Right = transform.Find("Bt_Right").gameObject;
        LbLeft = transform.Find("Bt_Left/Label").GetComponent<UILabel>();
        LbRight = transform.Find("Bt_Right/Label").GetComponent<UILabel>();
        UIEventListener.Get(Bt_Left).onClick += (GameObject go) => Click(leftAction);
        UIEventListener.Get(Bt_Right).onClick += (GameObject go) => Click(rightAction);
    }

    /// <summary>
    /// With oneButton only the right button shows.
    /// </summary>
    public void SetShow(string text, string leftText, string rightText, Action left = null, Action right = null, bool oneButton = false, string title = "")
    {
        LbTitle.text = title;
        LbText.text = text;
        LbLeft.text = leftText;
        LbRight.text = rightText;
        leftAction = left;
        rightAction = right;
        Bt_Left.SetActive(!oneButton);
        Show();
    }

    private void Click(Action action)
    {
        Hide();
        if (action != null)
        {
            action();
        }
    }
}
