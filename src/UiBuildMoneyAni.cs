using UnityEngine;

/// <summary>
/// Popup showing the building coins just granted; closed by its button.
/// </summary>
public class UiBuildMoneyAni : ItemBase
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
        LbMoney.text = money.GetUnitText();
        Show();
    }

    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen");
        GameManager.Self.candrag = false;
        base.Show();
    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose");
        GameManager.Self.candrag = true;
        base.Hide();
    }
}
