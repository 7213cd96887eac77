/*
 * Moves DragTransform up and down with the mouse or touch, reading input in each FixedUpdate while
 * GameManager.Self.candrag is true. Holding the button shifts the transform against the pointer's
 * world-space y movement. Releasing it starts a coast with decaying speed, then a spring-back into
 * the 0 to 9 range. isDrag marks a gesture in progress, and isani ignores new presses until that
 * coast and spring-back are done.
 */
using UnityEngine;

public class DragManagerThree : MonoBehaviour
{
    public Transform DragTransform;
    private bool isDrag = false;
    private bool isani = false;
    private Vector3 LastMousePos = Vector3.zero;
    /// <summary>
    /// 越大移动越慢
    /// </summary>
    private int DragDivisor = 1;

    private float offsety = 0f;
    // Use this for initialization

    public void Start()
    {
        // Starts at the origin, the bottom of the 0 to 9 rest range.
        DragTransform.position = Vector3.zero;
    }

    public void FixedUpdate()
    {
        // Returning here leaves any gesture frozen until dragging is allowed again.
        if (!GameManager.Self.candrag)
        {
            return;
        }
        if (isani == false && Input.GetMouseButton(0))
        {
            // A new press clears the stored position. Zero then means no sample yet, so the first
            // step only records one.
            if (!isDrag)
            {
                LastMousePos = Vector3.zero;
            }
            isDrag = true;
            if (LastMousePos == Vector3.zero)
            {
                //鼠标按下时，重置LastMousePos的值，并记录第一次的位置
                LastMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            }
            else
            {
                //计算鼠标的偏移量
                var nowMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                var lastWorldPos = Camera.main.ScreenToWorldPoint(LastMousePos);
                var nowWorldPos = Camera.main.ScreenToWorldPoint(nowMousePos);
                // World-space y change since the stored sample. The transform moves in the
                // opposite direction.
                offsety = nowWorldPos.y - lastWorldPos.y;
                offsety = offsety / DragDivisor;
                // Changes under 0.005 keep the old sample, so small moves add up. The transform
                // moves only while y is within -1.5 to 10.5.
                if (offsety > 0.005f || offsety < -0.005f)
                {
                    if (DragTransform.position.y < 10.5f)
                    {
                        if (DragTransform.position.y > -1.5f)
                        {
                            DragTransform.position = new Vector3(DragTransform.position.x,
                                DragTransform.position.y - offsety);
                        }
                    }
                    LastMousePos = nowMousePos;
                }
            }
        }
        // A press during the coast matches neither block, so the coast holds until the button is
        // released.
        if (Input.GetMouseButton(0) == false && isDrag == true)
        {
            //如果鼠标抬起，执行速度衰减平滑过渡，和回弹坐标
            isani = true;
            // The coast divides the offset by 1.1 per step and ends below 0.02 or outside 0 to 9.
            // Starting at 0.1 it lasts 17 steps.
            if (offsety != 0)
            {
                offsety = offsety / 1.1f;
                if (Mathf.Abs(offsety) < 0.02f)
                {
                    offsety = 0;
                }
                else
                {
                    if (DragTransform.position.y < 0 || DragTransform.position.y > 9)
                    {
                        offsety = 0;
                    }
                    else
                    {
                        DragTransform.position = new Vector3(DragTransform.position.x,
                            DragTransform.position.y - offsety);
                    }
                }
            }
            else
            {
                // Spring-back moves 0.15 per step and resets x and z to 0. From -1 it takes 7
                // steps, landing at 0.05 and snapping to 0.
                if (DragTransform.position.y < 0)
                {
                    DragTransform.position = new Vector3(0, DragTransform.position.y + 0.15f, 0);
                    if (DragTransform.position.y >= 0)
                    {
                        DragTransform.position = new Vector3(0, 0, 0);
                        isDrag = false;
                        isani = false;
                    }
                }
                else if (DragTransform.position.y > 9)
                {
                    DragTransform.position = new Vector3(0, DragTransform.position.y - 0.15f, 0);
                    if (DragTransform.position.y <= 9)
                    {
                        DragTransform.position = new Vector3(0, 9f, 0);
                        isDrag = false;
                        isani = false;
                    }
                }
                else
                {
                    isDrag = false;
                    isani = false;
                }
            }
        }
    }

}
