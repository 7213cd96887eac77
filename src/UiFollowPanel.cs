using System.Collections;
using UnityEngine;

/// <summary>
/// Ten labels, one for each building of the 3D scene; label i is moved onto its target every frame.
/// </summary>
public class UiFollowPanel : ItemBase
{
    private static UiFollowPanel self;
    public static string UiName = "UiManager/UiFollowPanel";
    private UILabel[] LbList = new UILabel[10];
    private Transform[] targets = new Transform[10];

    [HideInInspector]
    public static UiFollowPanel Self
    {
        get
        {
            if (self == null)
            {
                self = new UiFollowPanel(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public UiFollowPanel(Transform transform)
    {
        InitTrans(transform);
        for (int i = 0; i < LbList.Length; i++)
        {
            LbList[i] = transform.Find("Lb" + i).GetComponent<UILabel>();
        }
        GameIe.Self.StartCoroutine(Follow());
    }

    /// <summary>
    /// The 3D camera and the UI share one world here, so the label takes the target's position.
    /// </summary>
    public void SetFollowLbItem(int i, Transform target, Camera cam)
    {
        targets[i] = target;
        LbList[i].transform.position = target.position;
    }

    private IEnumerator Follow()
    {
        while (true)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i] != null)
                {
                    LbList[i].transform.position = targets[i].position;
                }
            }
            yield return null;
        }
    }
}
