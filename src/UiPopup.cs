using UnityEngine;

/// <summary>
/// Base of the small popups: like every panel, showing plays "panelopen" and stops the drag, hiding
/// plays "panelclose" and lets it go on.
/// </summary>
public class UiPopup : ItemBase
{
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
