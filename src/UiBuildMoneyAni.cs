/*
 * Builds a coin popup on first access to Self from the UiManager/UiBuildMoneyAni prefab and binds
 * its Money label and Bt_Close button; SetShow fills in an amount and opens the popup.
 */
using UnityEngine;

/// <summary>
/// Popup showing the building coins just granted; closed by its button.
/// </summary>
public class UiBuildMoneyAni : UiPopup
{
    private static UiBuildMoneyAni self;
    public static string UiName = "UiManager/UiBuildMoneyAni";
    private UILabel LbMoney;

    [HideInInspector]
    public static UiBuildMoneyAni Self
    {
        get
        {
            if (self == null)
            {
                self = new UiBuildMoneyAni(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiBuildMoneyAni(Transform transform)
    {
        InitTrans(transform);
        LbMoney = transform.Find("Money").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("Bt_Close").gameObject).onClick += (GameObject go) => Hide();
    }

    public void SetShow(BigInt money)
    {
        // The label is written before Show, so the popup opens with the new amount rather than the
        // previous one.
        LbMoney.text = money.GetUnitText();
        Show();
    }
}
