// Stand-in for the NGUI plug-in: UIGrid (a column of its active children) and UIScrollView (no clipping to update).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    private readonly float cellHeight = 200f;

    // Stacks the active children downwards one cell apart, in child order; inactive ones leave no gap.
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
            }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    // NGUI moves the clipped content to match its scroll bars; nothing is clipped or drawn here.
    public void UpdatePosition() { }
}
