using UnityEngine;

/// <summary>
/// Popup showing a value going up from one amount to another; closed by its button. Both callers pass
/// type 2, the one kind there is.
/// </summary>
public class UiUpAni : UiPopup
{
    private static UiUpAni self;
    public static string UiName = "UiManager/UiUpAni";
    private UILabel LbFrom, LbTo;

    [HideInInspector]
    public static UiUpAni Self
    {
        get
        {
            if (self == null)
            {
                self = new UiUpAni(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiUpAni(Transform transform)
    {
        InitTrans(transform);
        LbFrom = transform.Find("LbFrom").GetComponent<UILabel>();
        LbTo = transform.Find("LbTo").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("Bt_Close").gameObject).onClick += (GameObject go) => Hide();
    }

    public void SetShow(BigInt from, BigInt to, int type)
    {
        LbFrom.text = from.GetUnitText();
        LbTo.text = to.GetUnitText();
        Show();
    }
}
