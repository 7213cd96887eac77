using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void CashPanelOpensFromHud()
    {
        Scene.New();
        Engine.Run(1);
        Scene.Tap("UiRolePanel/Bt_Cash");
        Engine.Run(1);
        Assert.True(Scene.Find("UiCash").activeSelf);
        Scene.New();
        Engine.Run(1);
        Scene.Tap("UiRolePanel/Bt_Cash");
        Engine.Run(1);
        Assert.True(Scene.Find("UiCash").activeSelf);
    }
}
