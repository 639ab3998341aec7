/*
 * Moves a character's base on each frame from an input vector chosen by side. Allies read the
 * virtual joystick or the Move action; enemies read Move1 unless the bot is enabled and Move1 is
 * idle, in which case 人机控制脚本's value stands. The vector then sets the Character's 移动方向 and 攻击方向,
 * moves the transform, is clamped to the map edges held by 战斗通用事件, and picks the walk or idle
 * animation.
 */
using UnityEngine;

public class 底座控制脚本 : MonoBehaviour
{
    [Header("移动转向")]
    public PlayerInputControl inputControl;
    /// <summary>
    /// Read each frame by Move. For a bot-controlled enemy it is written by 人机控制脚本 and left
    /// untouched here unless Move1 has input.
    /// </summary>
    public Vector2 输入方向;
    public stick 摇杆组件;
    public Vector2 摇杆方向数据;
    private Rigidbody2D rb;
    public SpriteRenderer 底座贴图;
    public Transform childTransform;

    [Header("人机变量")]
    public 人机控制脚本 人机控制器;

    [Header("动画控制")]
    private Animator 角色动画;
    public Character 角色;

    private void Awake()
    {
        inputControl = new PlayerInputControl();
        rb = GetComponent<Rigidbody2D>();
        角色动画 = GetComponentInChildren<Animator>();
        角色 = GetComponentInChildren<Character>();
        // Requires 显示UI脚本.Instance and its 虚拟摇杆 to exist by the time this Awake runs.
        摇杆组件 = 显示UI脚本.Instance.虚拟摇杆.GetComponent<stick>();
        人机控制器 = GetComponentInChildren<人机控制脚本>();
    }

    private void OnEnable()
    {
        inputControl.Enable();
    }
    private void OnDisable()
    {
        inputControl.Disable();
    }
    private void Start()
    {
        角色.攻击方向 = new Vector2(1, 0);
        // Enemies get the second base sprite, face left and mirror the child; allies get the first
        // sprite and face right.
        if (角色.角色归属 == "敌方")
        {
            底座贴图.sprite = 底座贴图.GetComponent<贴图存储脚本>().贴图[1];
            角色.攻击方向 = new Vector2(-1, 0);
            childTransform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else if (角色.角色归属 == "己方")
        {
            底座贴图.sprite = 底座贴图.GetComponent<贴图存储脚本>().贴图[0];
            角色.攻击方向 = new Vector2(1, 0);
            childTransform.rotation = new Quaternion(0, 0, 0, 0);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(摇杆组件 != null)
        {
            摇杆方向数据 = 摇杆组件.摇杆方向;
        }
        Move();
        // Clamped after Move so that this frame's movement never leaves the map edges; for
        // example, with x edges [-10,10], an x of 10.3 becomes 10.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, 战斗通用事件.Instance.地图x轴边缘[0], 战斗通用事件.Instance.地图x轴边缘[1]),
            Mathf.Clamp(transform.position.y, 战斗通用事件.Instance.地图y轴边缘[0], 战斗通用事件.Instance.地图y轴边缘[1]));
        设置角色动画();
    }

    public void Move()
    {
        if(角色.角色归属 == "己方" && 战斗通用事件.Instance.是否战斗状态)
        {
            // The joystick takes priority; the keyboard Move action is read only while the stick
            // is centered.
            if(摇杆组件.摇杆方向 == Vector2.zero)
            {
                输入方向 = inputControl.Gameplay.Move.ReadValue<Vector2>();
            }
            else
            {
                输入方向 = 摇杆组件.摇杆方向;
            }
        }
        else if (角色.角色归属 == "敌方" && 战斗通用事件.Instance.是否战斗状态)
        {
            // Player input on Move1 overrides the bot; when the bot is on and Move1 is idle, 输入方向
            // keeps the AI's value.
            if (!人机控制器.是否启用人机 || inputControl.Gameplay.Move1.ReadValue<Vector2>() != Vector2.zero)
            {
                输入方向 = inputControl.Gameplay.Move1.ReadValue<Vector2>();
            }
            
        }
        else
        {
            输入方向 = new Vector2(0,0);
        }

        // Facing and movement change only while the character is neither attacking nor being hit,
        // and 攻击方向.x keeps its last sign when input is released. Vertical movement runs at half
        // speed: with 移动速度 4, deltaTime 0.02 and input (1,1), the base moves 0.08 right and 0.04
        // up.
        if (角色.攻击状态 == "无" && 角色.受击状态 == "无")
        {
            if (输入方向.x == 0)
            {
                角色.移动方向.x = 0;
            }
            else if (输入方向.x > 0)
            {
                角色.移动方向.x = 1;
                角色.攻击方向.x = 1;
                childTransform.rotation = new Quaternion(0, 0, 0, 0);
            }
            else
            {
                角色.移动方向.x = -1;
                角色.攻击方向.x = -1;
                childTransform.rotation = new Quaternion(0, 180, 0, 0);
            }
            if (输入方向.y == 0)
            {
                角色.移动方向.y = 0;
                角色.攻击方向.y = 0;
            }
            else if (输入方向.y > 0)
            {
                角色.移动方向.y = 1;
                角色.攻击方向.y = 1;
            }
            else
            {
                角色.移动方向.y = -1;
                角色.攻击方向.y = -1;
            }

            if (角色.攻击状态 == "无")
            {
                角色.是否冲刺 = false;
                rb.drag = 0;

                rb.velocity = Vector2.zero;
                if (!角色.是否时停)
                {
                    transform.position = new Vector2(transform.position.x + 角色.移动方向.x * 角色.移动速度 * Time.deltaTime,
                        transform.position.y + 角色.移动方向.y * 0.5f * 角色.移动速度 * Time.deltaTime);
                }
            }
        }

        // During an attack with 是否变速 set, raw input moves the base at 变速速度, also halved
        // vertically.
        if (角色.攻击状态 != "无"&& 角色.是否变速)
        {
            transform.position = new Vector2(transform.position.x + 输入方向.x * 角色.变速速度 * Time.deltaTime,
                        transform.position.y + 输入方向.y * 0.5f * 角色.变速速度 * Time.deltaTime);
        }

        if(角色.攻击状态 != "无" || 角色.受击状态 != "无")
        {
            if (角色.攻击状态 != "无" && !角色.是否冲刺)
            {
                rb.velocity = new Vector2(0, 0);
            }
            // Cancel window: any input while 移动可接 is set ends the attack by resetting 攻击状态 to "无",
            // so normal movement resumes from the next frame.
            if(角色.受击状态 == "无" && 角色.移动可接)
            {
                if(输入方向.x != 0 || 输入方向.y != 0)
                {
                    角色.移动可接 = false;
                    角色.攻击状态 = "无";
                    print("移动取消后摇");
                }
            }
            
        }

    }

    private void 设置角色动画()
    {
        if (角色.攻击状态 != 角色.攻击状态副本)
        {
            角色.攻击状态副本 = 角色.攻击状态;
        }

        // Only the idle and walk animations are played here; attack and hit animations are left to
        // Character.
        if (角色.攻击状态 == "无" && 角色.受击状态 == "无")
        {
            if (输入方向.x != 0 || 输入方向.y != 0)
            {
                角色动画.Play("移动");
            }
            else
            {
                角色动画.Play("待机");
            }
        }
    }

    private void 攻击状态变化()
    {
        // Clears every follow-up flag at once.
        角色.移动可接 = false;
        角色.一技能可接 = false;
        角色.二技能可接 = false;
        角色.奥义可接 = false;
        角色.秘卷通灵可接 = false;
    }
}
