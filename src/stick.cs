/*
 * Turns a ScrollRect into an on-screen joystick. Dragging moves the content knob, which is clamped
 * to a fixed radius. Each drag event converts the knob offset into a unit vector, an angle and an
 * eight-way direction whose components are each -1, 0 or 1. Ending a drag snaps the knob back to
 * the centre and zeroes that direction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/* 不能继承一般的MonoBehaviour，要继承接口和接口想要继承的原本的资源 */
/* 不用加为namespace，直接在Canvas下创建 */
public class stick : ScrollRect
{

    /* uGUI会根据2个方向操控滚动条 */
    //出界后的滚动方向
    public Vector3 操作结果;
    //摇杆背景的半径
    protected float 摇杆半径;

    public Vector2 摇杆方向;
    public float 摇杆角度;
    public GameObject 角色;

    //【可见就可用】
    protected override void Start()/* override是覆盖Awake的那个Start的空函数 */
    {
        base.Start();
        // The radius is fixed here at 50 anchored units, and the clamp in OnDrag reads it.
        摇杆半径 = 50;
    }
    public override void OnDrag(PointerEventData e)
    {
        base.OnDrag(e);
        Vector2 content = base.content.anchoredPosition;
        /* 操作结果:大小是半径，方向是当前鼠标位置到圆心的向量 */
        if (content.magnitude > 摇杆半径)
        {
            // Example: a knob at (60, 80) has length 100 and is scaled to (30, 40).
            content = content.normalized * 摇杆半径;
            SetContentAnchoredPosition(content);
        }

        操作结果 = content.normalized;
        base.content.anchoredPosition = content;

        //在本脚本内计算怎么移动角色，通过UnityEvents用不了boss的方法移动角色
        /* 这里的角度都是基于(-90,90)的原始数据，并没有转换360度 */
        if (操作结果.x != 0)
        {
            // Atan of y/x only spans -90..90 degrees, so the branches below read the angle
            // together with the sign of x. Example: 操作结果 (0.6, 0.8) gives 53.13 degrees, which
            // falls in 22.5..67.5 and yields (1, 1).
            摇杆角度 = Mathf.Atan(操作结果.y / 操作结果.x) * 180 / Mathf.PI;

            if (操作结果.x > 0)
            {
                if (摇杆角度 >= -22.5 && 摇杆角度 < 22.5)
                {
                    摇杆方向.x = 1;
                    摇杆方向.y = 0;
                }
                else if (摇杆角度 >= 22.5 && 摇杆角度 < 67.5)
                {
                    摇杆方向.x = 1;
                    摇杆方向.y = 1;
                }
                else if (摇杆角度 >= 67.5)
                {
                    摇杆方向.x = 0;
                    摇杆方向.y = 1;
                }
                else if (摇杆角度 >= -67.5 && 摇杆角度 < -22.5)
                {
                    摇杆方向.x = 1;
                    摇杆方向.y = -1;
                }
                else if (摇杆角度 < -67.5)
                {
                    摇杆方向.x = 0;
                    摇杆方向.y = -1;
                }
            }
            else
            {
                // With x negative, the angle's sign is mirrored: (-0.707, 0.707) gives -45 degrees
                // and maps to (-1, 1).
                if (摇杆角度 < -67.5)
                {
                    摇杆方向.x = 0;
                    摇杆方向.y = 1;
                }
                else if (摇杆角度 >= -67.5 && 摇杆角度 < -22.5)
                {
                    摇杆方向.x = -1;
                    摇杆方向.y = 1;
                }
                else if (摇杆角度 >= -22.5 && 摇杆角度 < 22.5)
                {
                    摇杆方向.x = -1;
                    摇杆方向.y = 0;
                }
                else if (摇杆角度 >= 22.5 && 摇杆角度 < 67.5)
                {
                    摇杆方向.x = -1;
                    摇杆方向.y = -1;
                }
                else if (摇杆角度 >= 67.5)
                {
                    摇杆方向.x = 0;
                    摇杆方向.y = -1;
                }
            }
        }
        else
        {
            // x is exactly zero here, which includes a zero offset whose normalized vector is (0,
            // 0), so only the sign of y decides.
            if (操作结果.y < 0)
            {
                摇杆方向.x = 0;
                摇杆方向.y = -1;
            }
            else if (操作结果.y == 0)
            {
                摇杆方向.x = 0;
                摇杆方向.y = 0;
            }
            else if (操作结果.y > 0)
            {
                摇杆方向.x = 0;
                摇杆方向.y = 1;
            }
        }

    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        // Only the knob and 摇杆方向 are reset, while 操作结果 and 摇杆角度 keep their last values.
        base.content.anchoredPosition = Vector2.zero;
        摇杆方向 = Vector2.zero;
    }

}
