using UnityEngine;

/// <summary>
/// Base of every panel and panel part: wraps the view's root GameObject, shown and hidden as a whole.
/// </summary>
public class ItemBase
{
    public GameObject Father;

    public void InitTrans(Transform ts)
    {
        Father = ts.gameObject;
    }

    public virtual void Show()
    {
        Father.SetActive(true);
    }

    public virtual void Hide()
    {
        Father.SetActive(false);
    }
}
