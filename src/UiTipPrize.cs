using UnityEngine;

/// <summary>
/// Prize tip that panels open on every third refusal for lack of diamonds; closed by its button.
/// </summary>
public class UiTipPrize : UiPopup
{
    private static UiTipPrize self;
    public static string UiName = "UiManager/UiTipPrize";

    [HideInInspector]
    public static UiTipPrize Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTipPrize(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiTipPrize(Transform transform)
    {
        InitTrans(transform);
        UIEventListener.Get(transform.Find("Bt_Close").gameObject).onClick += (GameObject go) => Hide();
    }

    public void SetShow()
    {
        Show();
    }
}
