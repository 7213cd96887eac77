using System.Collections;
using UnityEngine;

/// <summary>
/// Waiting overlay shown while an ad or a purchase runs; hidden by Hide or 3 s after the last SetShow.
/// </summary>
public class UiWait : ItemBase
{
    private static UiWait self;
    public static string UiName = "UiManager/UiWait";
    private int showcount;

    [HideInInspector]
    public static UiWait Self
    {
        get
        {
            if (self == null)
            {
                self = new UiWait(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiWait(Transform transform)
    {
        InitTrans(transform);
    }

    public void SetShow()
    {
        Show();
        GameIe.Self.StartCoroutine(WaitHide(++showcount));
    }

    private IEnumerator WaitHide(int count)
    {
        yield return new WaitForSeconds(3f);
        if (count == showcount)
        {
            Hide();
        }
    }
}
