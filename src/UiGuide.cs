using UnityEngine;

/// <summary>
/// The shop guide: step 2 ("ShopMvGuide") points at the free diamond offer, the first shop row.
/// </summary>
public class UiGuide : Singleton<UiGuide>
{
    private UiGuide()
    {
    }

    public static UiGuide Self
    {
        get { return Instance; }
    }

    /// <summary>
    /// Ends the step once the offer is taken: the guide goes on to 3 and the first row loses the
    /// panel that lifted it above the rest.
    /// </summary>
    public void SetShopGuide()
    {
        PlayerPrefs.SetInt("ShopMvGuide", 3);
        UiShop.Self.DeletePayUiListPanel();
    }
}
