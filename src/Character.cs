/*
 * Runs one fighter in a 2D brawler, built as a sprite transform (角色位置) that rides above a parent
 * base with a Rigidbody2D; the height between the two decides airborne, grounded and landing
 * behaviour. Each Update runs in a fixed order: falling, timers, animation-frame tracking,
 * buffered input dispatch, super-armor and clamping, then dash and jump endings. Hit reactions
 * live in the string 受击状态 and attacks in 攻击状态, and most incoming-hit methods act only when the
 * attack strength is at least 霸体等级. Subclasses override the empty skill entry points and build
 * moves from helpers such as 攻击转阶段, 水平冲刺 and 生成攻击框. Cooldowns tick in 0.1-second steps, and time
 * stops freeze the opposing side through each character's 是否时停 and 时停计时.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects an Animator and a SpriteRenderer on this object, and a 底座控制脚本 and a Rigidbody2D found
/// through GetComponentInParent; Awake caches them, so subclasses that override Awake must call
/// base.Awake.
/// </summary>
public class Character : MonoBehaviour
{
    [Header("显示参数")]
    public int 总血量 = 10000;
    /// <summary>
    /// 状态维护 clamps this into 0..总血量 every frame, and reaching 0 calls 角色死亡.
    /// </summary>
    public int 当前血量 = 10000;
    [Range(0, 100)]
    public float 总能量 = 100;
    [Range(0, 100)]
    public float 当前能量 = 0;
    [Range(0, 6)]
    public int 总奥义点数 = 4;
    [Range(0, 6)]
    public int 当前奥义点数 = 0;

    [Header("冷却计时器")]
    public float 技能冷却刷新计时 = 0.1f;
    public float 一技能冷却计时;
    public float 二技能冷却计时;
    public float 奥义冷却计时;
    public float 秘卷冷却计时;
    public float 通灵冷却计时;
    public float 替身冷却计时;
    public float 子技能一冷却计时;
    public float 子技能二冷却计时;
    //以下为计算用时间
    public float 普攻强化计时;
    /// <summary>
    /// Combo follow-up windows, counted down in 技能冷却刷新; while the stage-3 window is positive the
    /// stage-2 window does not count down.
    /// </summary>
    public float 一技能2段可接计时;
    public float 一技能3段可接计时;
    public float 二技能2段可接计时;
    public float 二技能3段可接计时;
    /// <summary>
    /// Cleared when the matching skill cooldown reaches zero in 技能冷却刷新.
    /// </summary>
    public bool 一技能命中;
    public bool 二技能命中;

    [Header("秘卷通灵")]
    public string 绑定秘卷 = "";
    public string 绑定通灵 = "";

    [Header("基本信息")]
    public string 角色名称;
    public string 角色归属;
    public float[] 角色体型 = new float[2];
    public float 移动速度 = 12;
    /// <summary>
    /// Set by 变速启动. Update calls 变速解除 whenever the character is in any hit state.
    /// </summary>
    public float 变速速度;
    public float 暴击率 = 10;
    public float 暴击倍率 = 1.5f;
    public string 特殊形态 = "暂无";
    /// <summary>
    /// String state read across the class: "无" (free), "僵直", "浮空", "抓取", "躺地" and "死亡"; other
    /// values act as not free.
    /// </summary>
    public string 受击状态 = "无";

    [Header("受击相关")]
    public BoxCollider2D 角色碰撞;
    /// <summary>
    /// Sprite y minus base y, recomputed at the end of every 浮空下落; 保护值更新 counts grab damage as
    /// airborne only above 0.1.
    /// </summary>
    public float 浮空高度;
    [SerializeField] private float 僵直计时;
    [SerializeField] private float 抓取计时;
    /// <summary>
    /// Set to 0.8 or 0.2 seconds when an airborne character lands without bouncing; 计时轮循 counts it
    /// down, then 躺地结束 runs.
    /// </summary>
    [SerializeField] private float 躺地计时 = 1f;
    /// <summary>
    /// Remaining hit-stop or time-stop on this character; while 是否时停 is set, 计时轮循 holds the base
    /// still and the hit timers pause.
    /// </summary>
    [SerializeField] private float 时停计时;
    public bool 是否时停;
    public string 抓取标志 = "暂无";
    public float 防御力 = 1;
    public float 免伤率 = 0;
    /// <summary>
    /// Set by 跟随抓取; while 跟随抓取计时 is positive, 浮空下落 keeps this character at 跟随抓取位置 relative to that
    /// grabber.
    /// </summary>
    public Character 跟随抓取绑定对象;
    public float 跟随抓取计时;
    public Vector2 跟随抓取位置;

    [Header("保护相关")]
    public float 下落速度;
    private float 弹地速度;
    /// <summary>
    /// Allows one bounce per launch; 击飞, 浮空, the grab methods, 替身 and 躺地结束 set it back to true.
    /// </summary>
    private bool 是否可弹地 = true;
    /// <summary>
    /// Rewritten by 保护值更新 as -(20 + 2.5 × 浮空保护等级), so heavy air combos make the target fall faster.
    /// </summary>
    public float 下落加速度 = -20;
    public bool 是否可起立;
    /// <summary>
    /// Knockback velocity held back during a time stop and applied to the base when 时停计时 runs out.
    /// </summary>
    public Vector2 击退存储速度;
    /// <summary>
    /// Damage taken while airborne. The level is floor(10 × value / 总血量), so 2500 damage on 10000
    /// HP gives level 2. At level 2 or more a landing skips the bounce and goes straight to 躺地.
    /// </summary>
    private int 浮空保护值 = 0;
    private int 浮空保护等级 = 0;
    /// <summary>
    /// Damage taken while lying down; after the first launch, landing stays short (0.2 s) once this
    /// reaches 20% of 首次击飞时血量.
    /// </summary>
    [SerializeField] private int 扫地保护值 = 0;
    [SerializeField] private int 首次击飞时血量;
    [SerializeField] private bool 是否首次击飞 = true;

    [Header("无敌相关")]
    public bool 是否无敌;
    public bool 是否消失;
    /// <summary>
    /// Stack of invincibility layers; each expiry of 无敌持续计时 removes one, and invincibility ends
    /// only when it reaches 0.
    /// </summary>
    public int 无敌层数;
    public float 无敌持续计时;
    public float 替身无敌计时;
    public bool 是否死亡;

    [Header("霸体相关")]
    public int 霸体等级;
    public bool 是否霸体;
    public float 霸体持续计时;
    /// <summary>
    /// Half-second window set by 霸体 and 格挡; level-3 armor is dropped in 状态维护 only after this runs
    /// out.
    /// </summary>
    [SerializeField] private float 霸体使用保护计时;
    public int 格挡次数;
    public bool 是否格挡;

    [Header("攻击相关")]
    public string 攻击状态 = "无";
    public string 攻击状态副本 = "无";
    [Header("移动转向")]
    public Vector2 移动方向;
    public Vector2 攻击方向;
    /// <summary>
    /// Dash end test: Update applies 冲刺阻力 as drag once the x distance from 当前冲刺距离 (the start x)
    /// reaches 冲刺距离.
    /// </summary>
    private float 冲刺距离;
    private float 当前冲刺距离;
    private float 冲刺阻力;
    public bool 是否冲刺;
    public bool 是否变速;

    //输入-普攻1/一技能2/二技能3/奥义4/替身5/秘卷6/通灵7/子技能一8/子技能二9
    public float[] 按键输入缓存 = new float[9];
    /// <summary>
    /// Vertical acceleration used by 浮空下落 only while jumping unhurt; 起跳 sets it and 落地 and 滞空 zero
    /// it.
    /// </summary>
    private float 跳跃加速度;
    private float 跳跃高度;
    private float 当前跳跃高度;
    public bool 是否跳跃;

    [Header("后摇可接")]
    public bool 移动可接;
    public bool 一技能可接;
    public bool 二技能可接;
    public bool 奥义可接;
    public bool 秘卷通灵可接;
    public bool 普攻可接;
    public bool 组合技可接;

    [Header("特殊赋值部分")]
    public List<Sprite> 技能图标 = new List<Sprite>(3);
    public List<AudioClip> 角色音频;
    public List<AudioClip> 命中音效;
    public List<GameObject> 技能预制体;
    public List<GameObject> 通用特效预制体;
    public Sprite 角色头像;
    public GameObject 替身特效;

    [Header("动画相关")]
    public string 当前动画名 = "待机";
    /// <summary>
    /// Previous frame index and clip name, kept by 动画帧检测 to spot frame and clip changes; -1 forces
    /// the next frame to count as new.
    /// </summary>
    protected int 临时动画帧 = -1;
    protected string 临时动画名 = "空";
    public int 当前动画帧;

    [Header("通用组件/预制体调用")]
    private Rigidbody2D 移动控制;
    protected Animator 角色动画;
    public 底座控制脚本 底座控制;
    public Transform 底座位置;
    protected Transform 角色位置;
    protected Rigidbody2D 底座刚体;
    public SpriteRenderer 角色贴图;
    public GameObject 攻击框预制体;
    public GameObject 抓取框预制体;
    public GameObject 音频播放器预制体;

    /// <summary>
    /// 底座刚体 and 移动控制 both take the first Rigidbody2D found from this object upward, so they hold
    /// the same body.
    /// </summary>
    protected virtual void Awake()
    {
        角色动画 = GetComponent<Animator>();
        底座控制 = GetComponentInParent<底座控制脚本>();
        角色位置 = GetComponent<Transform>();
        底座刚体 = GetComponentInParent<Rigidbody2D>();
        移动控制 = GetComponentInParent<Rigidbody2D>();
        角色贴图 = GetComponent<SpriteRenderer>();
    }
    protected virtual void Start()
    {
        战斗通用事件.Instance.显示UI更新();
    }

    /// <summary>
    /// The order matters: falling and timers run before input, so a state that expires this frame,
    /// such as 僵直 ending, already allows an action in the same frame.
    /// </summary>
    protected virtual void Update()
    {
        //检测浮空高度,计算下落距离
        浮空下落();
        //控制各受击状态的计时轮循
        计时轮循();
        动画帧检测();
        // Buffered input is dispatched only while 战斗通用事件 reports battle; the 按键输入缓存 entries are
        // not cleared here.
        if (战斗通用事件.Instance.是否战斗状态)
        {
            按键检测();
        }
        霸体更新();
        状态维护();
        if (受击状态 == "无")
        {
            // Only drag is applied at the dash end, so the base slides to a stop; 是否冲刺 stays set.
            // Starting at x = 2 with distance 5, drag applies once x reaches 7 (or −3).
            if (Mathf.Abs(角色位置.position.x - 当前冲刺距离) >= 冲刺距离 && 是否冲刺)
            {
                底座刚体.drag = 冲刺阻力;
            }
            // Ends the rise once the sprite is 跳跃高度 above the take-off y, zeroing vertical speed
            // at that height.
            if (Mathf.Abs(角色位置.position.y - 当前跳跃高度) >= 跳跃高度 && 是否跳跃)
            {
                下落速度 = 0f;
                跳跃加速度 = 0f;
                是否跳跃 = false;
            }
            //检测-如果无攻击状态且不在跳跃中-则落地
            if (攻击状态 == "无" && 是否跳跃 == false)
            {
                落地();
            }
        }
        if (受击状态 != "无")
        {
            // A dash flag left by knockback is cleared once the base has fully stopped.
            if (底座刚体.velocity == Vector2.zero && 是否冲刺)
            {
                是否冲刺 = false;
            }
            if (是否变速)
            {
                变速解除();
            }
        }
    }

    protected void 浮空下落()
    {
        // Vertical motion freezes during time stop; the follow-grab block below still runs.
        if (!是否时停)
        {
            //如果处于受击状态则检测浮空高度，并判定落地位置
            if (受击状态 != "无")
            {
                浮空高度 = 角色位置.position.y - 底座控制.transform.position.y;
                if (受击状态 == "浮空")
                {
                    // Simple Euler step: speed gains acceleration × dt, then the sprite moves by
                    // speed × dt.
                    下落速度 += 下落加速度 * Time.deltaTime;
                    角色位置.Translate(new Vector3(0, 下落速度) * Time.deltaTime);
                    // Landing needs downward speed as well as reaching base height, so a target
                    // that has just been launched from ground level is not caught on its first
                    // frame.
                    if (角色位置.position.y <= 底座控制.transform.position.y && 下落速度 < 0)
                    {
                        // The bounce keeps 60% of the impact speed. Hitting the ground at -15
                        // stores -9, and the else branch below relaunches upward at +9. 是否可弹地 is then cleared,
                        // so only one bounce happens per launch.
                        弹地速度 = 下落速度 * 0.6f;
                        下落速度 = 0;
                        角色位置.position = 底座控制.transform.position;
                        底座刚体.velocity = Vector2.zero;
                        // Lies down instead of bouncing when it has already bounced, when
                        // protection level is 2 or more, or while armored.
                        if (是否可弹地 == false || 浮空保护等级 >= 2 || 是否霸体)
                        {
                            角色动画.Play("躺地");
                            受击状态 = "躺地";
                            //如果没有朝他扔过很多次或者这是首次击飞，则躺地0.8秒
                            if ((扫地保护值 < 0.2f * 首次击飞时血量 && !是否首次击飞) || 是否首次击飞)
                            {
                                躺地计时 = 0.8f;
                            }
                            else
                            {
                                躺地计时 = 0.2f;
                            }
                        }
                        else
                        {
                            下落速度 = -1.0f * 弹地速度;
                            是否可弹地 = false;
                            角色动画.Play("弹地");
                        }
                    }
                }
            }
            //如果在跳跃中则检测跳跃高度作为落地判定
            else if (受击状态 == "无" && 是否跳跃)
            {
                下落速度 += 跳跃加速度 * Time.deltaTime;
                角色位置.Translate(new Vector3(0, 下落速度) * Time.deltaTime);
                if (角色位置.position.y <= 底座控制.transform.position.y && 下落速度 < 0)
                {
                    下落速度 = 0;
                    角色位置.position = 底座控制.transform.position;
                    是否跳跃 = false;
                }
            }
        }
        // Each frame the base and sprite copy the grabber's sprite x plus the offset; if the
        // grabber gets hit, following stops and 抓取计时 drops to 0.1 so release follows at once.
        if (受击状态 == "抓取")
        {
            if (跟随抓取计时 > 0 && 跟随抓取绑定对象 != null)
            {
                if (跟随抓取绑定对象.受击状态 == "无")
                {
                    底座位置.position = new Vector2(跟随抓取绑定对象.角色位置.position.x + 跟随抓取位置.x, 跟随抓取绑定对象.底座位置.position.y);
                    角色位置.position = new Vector2(跟随抓取绑定对象.角色位置.position.x + 跟随抓取位置.x, 跟随抓取绑定对象.角色位置.position.y + 跟随抓取位置.y);
                }
                else
                {
                    跟随抓取计时 = 0;
                    抓取计时 = 0.1f;
                }
            }
        }
        浮空高度 = 角色位置.position.y - 底座控制.transform.position.y;
    }
    protected void 状态维护()
    {
        //血量-能量-奥义点数-冷却计时
        {
            // HP, energy and ultimate points are clamped here each frame, so other methods may
            // overshoot the maximum for up to a frame.
            if (当前血量 > 总血量)
            {
                当前血量 = 总血量;
            }
            else if (当前血量 <= 0)
            {
                当前血量 = 0;
                角色死亡();
            }
            if (当前能量 > 总能量)
            {
                当前能量 = 总能量;
            }
            if (当前奥义点数 > 总奥义点数)
            {
                当前奥义点数 = 总奥义点数;
            }
        }
        //受击状态下强行解除攻击状态
        if (受击状态 != "无" && 攻击状态 != "无")
        {
            攻击状态 = "无";
        }
        //霸体
        if (霸体持续计时 > 0 && 是否霸体 && !是否时停)
        {
            if (霸体使用保护计时 >= 0)
            {
                霸体使用保护计时 -= Time.deltaTime;
            }
            if (霸体等级 < 2)
            {
                霸体等级 = 2;
            }
            else if (霸体等级 >= 3 && 霸体使用保护计时 <= 0)
            {
                霸体解除();
            }
            // When duration runs out, armor ends and any block is also cleared, restoring 防御力 to
            // 1.
            霸体持续计时 -= Time.deltaTime;
            if (霸体持续计时 <= 0)
            {
                霸体解除();
                if (是否格挡)
                {
                    格挡解除();
                }
            }
        }
    }
    /// <summary>
    /// Runs once per character. It disables the collider, shows the death pose at half alpha,
    /// starts the blink coroutine that later destroys the base object, and reports to 战斗通用事件.
    /// </summary>
    public virtual void 角色死亡()
    {
        if (是否死亡 == false)
        {
            角色碰撞.enabled = false;
            受击状态 = "死亡";
            是否死亡 = true;
            角色位置.position = 底座控制.transform.position;
            角色动画.Play("死亡");
            角色贴图.color = new Color(1f, 1f, 1f, 0.5f);
            StartCoroutine("角色死亡闪烁");
            战斗通用事件.Instance.角色死亡结算(this);
        }
    }
    protected virtual void 霸体更新()
    {
        // Drops any leftover resistance to 0 once there is neither armor nor an attack running.
        if (霸体等级 >= 1 && !是否霸体 && 攻击状态 == "无")
        {
            霸体等级 = 0;
        }
    }
    /// <summary>
    /// Refreshes the 0.5 s protection and replaces the duration; never lowers a level above 2.
    /// </summary>
    public void 霸体(float 时间)
    {
        霸体使用保护计时 = 0.5f;
        霸体持续计时 = 时间;
        是否霸体 = true;
        if (霸体等级 < 2)
        {
            霸体等级 = 2;
        }
    }
    /// <summary>
    /// Levels up to 2 fall to 1, which 霸体更新 later clears; level 3 is left for 霸体更新 to reset when
    /// the attack ends.
    /// </summary>
    public void 霸体解除()
    {
        是否霸体 = false;
        霸体持续计时 = 0f;
        if (霸体等级 <= 2)
        {
            霸体等级 = 1;
        }
    }
    /// <summary>
    /// A block is armor plus a hit count. 防御力 divides damage in 伤害结算, so 防御 = 2 halves each hit,
    /// and 伤害结算 ends the block when the count runs out.
    /// </summary>
    public void 格挡(float 时间, int 次数, float 防御)
    {
        霸体使用保护计时 = 0.5f;
        霸体持续计时 = 时间;
        格挡次数 = 次数;
        是否霸体 = true;
        是否格挡 = true;
        霸体等级 = 2;
        防御力 = 防御;
    }
    public void 格挡解除()
    {
        是否霸体 = false;
        是否格挡 = false;
        格挡次数 = 0;
        霸体等级 = 1;
        防御力 = 1;
    }
    /// <summary>
    /// Reads the base's input direction. A zero x keeps the current facing, while y always becomes
    /// −1, 0 or 1, so vertical aim follows input each call.
    /// </summary>
    public void 角色翻转()
    {
        //水平翻转
        if (底座控制.输入方向.x > 0)
        {
            攻击方向.x = 1;
            角色位置.rotation = new Quaternion(0, 0, 0, 0);
        }
        if (底座控制.输入方向.x < 0)
        {
            攻击方向.x = -1;
            角色位置.rotation = new Quaternion(0, 180, 0, 0);
        }
        //上下方向
        if (底座控制.输入方向.y > 0)
        {
            攻击方向.y = 1;
        }
        if (底座控制.输入方向.y < 0)
        {
            攻击方向.y = -1;
        }
        if (底座控制.输入方向.y == 0)
        {
            攻击方向.y = 0;
        }
    }
    /// <summary>
    /// Flips only when 攻击方向.x is exactly ±1; any other value leaves facing unchanged.
    /// </summary>
    public void 自身翻转()
    {
        if (攻击方向.x == 1)
        {
            攻击方向.x = -1;
            角色位置.rotation = new Quaternion(0, 180, 0, 0);
        }
        else if (攻击方向.x == -1)
        {
            攻击方向.x = 1;
            角色位置.rotation = new Quaternion(0, 0, 0, 0);
        }

    }
    protected void 计时轮循()
    {
        // During a stop the base velocity is forced to zero every frame; when the timer ends,
        // animation resumes and any stored knockback velocity is applied.
        if (是否时停 && 时停计时 > 0)
        {
            if (底座刚体.velocity != Vector2.zero)
            {
                底座刚体.velocity = Vector2.zero;
            }
            时停计时 -= Time.deltaTime;
            if (时停计时 <= 0)
            {
                时停计时 = 0f;
                是否时停 = false;
                角色动画.speed = 1f;
                if (击退存储速度 != Vector2.zero)
                {
                    底座刚体.velocity = 击退存储速度;
                    击退存储速度 = Vector2.zero;
                }
            }
        }
        // Hit-state timers pause during time stop, so a stop lengthens stun, grab and lying time.
        if (受击状态 != "无" && 是否时停 == false)
        {
            //僵直计时
            if (受击状态 == "僵直" && 僵直计时 > 0)
            {
                僵直计时 -= Time.deltaTime;
                if (僵直计时 <= 0)
                {
                    僵直计时 = 0;
                    受击状态 = "无";
                }
            }
            //抓取准备计时
            if (受击状态 == "抓取" && 抓取计时 > 0)
            {
                抓取计时 -= Time.deltaTime;
                跟随抓取计时 -= Time.deltaTime;
                if (抓取计时 <= 0)
                {
                    抓取计时 = 0f;
                    // Lifts the sprite 0.2 above where it was held so that, after the grab is
                    // released as 浮空, it falls briefly before the landing check.
                    角色位置.Translate(0f, 0.2f, 0f);
                    受击状态 = "浮空";
                    角色动画.Play("下落");
                }
            }
            //起身计时
            if (受击状态 == "躺地" && 躺地计时 > 0)
            {
                躺地计时 -= Time.deltaTime;
                if (躺地计时 <= 0)
                {
                    躺地计时 = 0;
                    角色动画.Play("起身");
                    //结束躺地后，设置短暂无敌并将保护值等级清空
                    躺地结束();
                }
            }
        }
        //无敌计时
        if (是否无敌 && 无敌持续计时 > 0 && 是否时停 == false)
        {
            无敌持续计时 -= Time.deltaTime;
            if (无敌持续计时 <= 0)
            {
                无敌持续计时 = 0;
                无敌层数 -= 1;
                if (无敌层数 <= 0)
                {
                    是否无敌 = false;
                    无敌层数 = 0;
                    if (是否消失)
                    {
                        底座控制.底座贴图.color = new Color(1, 1, 1, 1f);
                        是否消失 = false;
                    }
                }
            }
        }
        //技能冷却刷新计时
        if (技能冷却刷新计时 > 0 && 战斗通用事件.Instance.战斗时停 == false)
        {
            技能冷却刷新计时 -= Time.deltaTime;
            if (技能冷却刷新计时 <= 0)
            {
                技能冷却刷新计时 = 0.1f;
                技能冷却刷新();
            }
        }

    }
    /// <summary>
    /// Cooldowns set to 0.1 clear on the next refresh tick. The clamp's lower bound is the current
    /// value, so points never decrease: 3 of 4 becomes 4.
    /// </summary>
    public void 冷却重置()
    {
        替身冷却计时 = 0.1f;
        一技能冷却计时 = 0.1f;
        二技能冷却计时 = 0.1f;
        秘卷冷却计时 = 0.1f;
        通灵冷却计时 = 0.1f;
        当前奥义点数 = Mathf.Clamp(当前奥义点数 + 2, 当前奥义点数, 总奥义点数);
        显示UI脚本.Instance.状态UI更新();
    }
    /// <summary>
    /// Called every 0.1 s from 计时轮循, so each cooldown drops by 0.1 per call; a 15-second 替身
    /// cooldown takes 150 calls.
    /// </summary>
    protected void 技能冷却刷新()
    {
        if (替身冷却计时 > 0)
        {
            替身冷却计时 -= 0.1f;
            if (替身冷却计时 <= 0)
            {
                替身冷却计时 = 0f;
            }
        }
        if (一技能冷却计时 > 0)
        {
            一技能冷却计时 -= 0.1f;
            if (一技能冷却计时 <= 0)
            {
                一技能冷却计时 = 0f;
                一技能命中 = false;
            }
        }
        if (二技能冷却计时 > 0)
        {
            二技能冷却计时 -= 0.1f;
            if (二技能冷却计时 <= 0)
            {
                二技能冷却计时 = 0f;
                二技能命中 = false;
            }
        }
        // The stage-3 window takes priority: the stage-2 window counts only when stage 3 is zero.
        if (一技能3段可接计时 > 0)
        {
            一技能3段可接计时 -= 0.1f;
            if (一技能3段可接计时 <= 0)
            {
                一技能3段可接计时 = 0f;
            }
        }
        else if (一技能2段可接计时 > 0)
        {
            一技能2段可接计时 -= 0.1f;
            if (一技能2段可接计时 <= 0)
            {
                一技能2段可接计时 = 0f;
            }
        }
        if (二技能3段可接计时 > 0)
        {
            二技能3段可接计时 -= 0.1f;
            if (二技能3段可接计时 <= 0)
            {
                二技能3段可接计时 = 0f;
            }
        }
        else if (二技能2段可接计时 > 0)
        {
            二技能2段可接计时 -= 0.1f;
            if (二技能2段可接计时 <= 0)
            {
                二技能2段可接计时 = 0f;
            }
        }
        if (秘卷冷却计时 > 0)
        {
            秘卷冷却计时 -= 0.1f;
            if (秘卷冷却计时 <= 0)
            {
                秘卷冷却计时 = 0f;
            }
        }
        if (通灵冷却计时 > 0)
        {
            通灵冷却计时 -= 0.1f;
            if (通灵冷却计时 <= 0)
            {
                通灵冷却计时 = 0f;
            }
        }
        // Pushes cooldown display for this side every tick.
        显示UI脚本.Instance.冷却UI更新(角色归属);
    }
    /// <summary>
    /// If invincibility is already timing, the duration is replaced, not added: 0.3 s left and a
    /// call with 1.0 gives 1.0. Otherwise layers reset to one.
    /// </summary>
    public void 定时无敌(float time)
    {
        if (是否无敌)
        {
            if (无敌持续计时 > 0)
            {
                无敌持续计时 = time;
            }
            else
            {
                无敌层数 = 1;
                无敌持续计时 = time;
            }
        }
        else
        {
            是否无敌 = true;
            无敌层数 = 1;
            无敌持续计时 = time;
        }
    }
    /// <summary>
    /// Also makes the base sprite transparent; 计时轮循 restores it when the last invincibility layer
    /// expires.
    /// </summary>
    public void 定时消失(float time)
    {
        定时无敌(time);
        是否消失 = true;
        底座控制.底座贴图.color = new Color(1, 1, 1, 0);
    }
    protected void 动画帧检测()
    {
        // 获取当前AnimatorStateInfo
        float animationTime = 角色动画.GetCurrentAnimatorStateInfo(0).normalizedTime;
        // 计算每帧的持续时间，除以帧数
        float animationClipLength = 角色动画.GetCurrentAnimatorClipInfo(0)[0].clip.length;
        float frameRate = 角色动画.GetCurrentAnimatorClipInfo(0)[0].clip.frameRate;
        // Frame count is clip length × frame rate, e.g. a 0.5 s clip at 12 fps has 6 frames.
        float animationFrameCount = animationClipLength / (1 / frameRate);
        当前动画名 = 角色动画.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        if (临时动画名 != 当前动画名)
        {
            临时动画帧 = -1;
        }
        临时动画名 = 当前动画名;
        // normalizedTime passes 1 on looping clips, so the modulo wraps: 1.25 × 6 = 7.5, floor 7,
        // mod 6 gives frame 1.
        this.当前动画帧 = (int)(Mathf.Floor(animationFrameCount * animationTime) % animationFrameCount);
        if (this.当前动画帧 != 临时动画帧)
        {
            // Draw order follows base y, so lower characters render in front: base y 1.23 gives
            // −123. It is updated only when the frame changes.
            角色贴图.sortingOrder = -(int)(底座控制.transform.position.y * 100f);
        }
        临时动画帧 = this.当前动画帧;
        AnimatorStateInfo asInfo = 角色动画.GetCurrentAnimatorStateInfo(0);
        // At 99% of a non-transitioning clip, a few clips end their state: 起身 frees the character,
        // 替身 ends the attack, and air-hit or bounce clips continue into 下落 while still airborne.
        if (asInfo.normalizedTime >= 0.99f && !角色动画.IsInTransition(0))
        {
            if (当前动画名 == "起身")
            {
                角色动画.Play("待机");
                起身();
            }
            if (当前动画名 == "替身")
            {
                角色动画.Play("待机");
                攻击结束();
            }
            if (当前动画名 == "空中受击1" || 当前动画名 == "空中受击2" || 当前动画名 == "弹地")
            {
                if (受击状态 == "浮空")
                {
                    角色动画.Play("下落");
                }
            }
        }



    }
    /// <summary>
    /// Checks the buffer in the order 0, 1, 2, 5, 6, 4, 3, 7, 8, so several pending keys can fire
    /// in one frame; 替身 is tried before 奥义.
    /// </summary>
    public void 按键检测()
    {
        //普攻
        if (按键输入缓存[0] > 0)
        {
            使用普攻();
        }
        //一技能
        if (按键输入缓存[1] > 0)
        {
            使用一技能();
        }
        //二技能
        if (按键输入缓存[2] > 0)
        {
            使用二技能();
        }
        //秘卷
        if (按键输入缓存[5] > 0)
        {
            使用秘卷();
        }
        //绑定通灵
        if (按键输入缓存[6] > 0)
        {
            使用通灵();
        }
        //替身
        if (按键输入缓存[4] > 0)
        {
            使用替身();
        }
        //奥义
        if (按键输入缓存[3] > 0)
        {
            使用奥义();
        }
        //子技能一
        if (按键输入缓存[7] > 0)
        {
            使用子技能一();
        }
        //子技能二
        if (按键输入缓存[8] > 0)
        {
            使用子技能二();
        }
    }
    /// <summary>
    /// Empty hook; subclasses implement the move. The same holds for the other empty 使用 methods.
    /// </summary>
    public virtual void 使用普攻()
    {
        return;
    }
    public virtual void 使用一技能()
    {
        return;
    }
    public virtual void 使用二技能()
    {
        return;
    }
    public virtual void 使用秘卷()
    {
        // Allowed only when free, when not attacking or inside a 秘卷通灵 window, and off cooldown;
        // resistance 3 makes the caster grab-immune. The cooldown is not set here.
        if (受击状态 == "无" && (攻击状态 == "无" || 秘卷通灵可接) && 秘卷冷却计时 <= 0 && 是否时停 == false)
        {
            霸体等级 = 3;
            攻击转阶段("秘卷", "秘卷通灵", 0);
            落地();
            秘卷通灵功能.Instance.秘卷(绑定秘卷, this, 角色名称);
        }
    }
    public virtual void 使用通灵()
    {
        if (受击状态 == "无" && (攻击状态 == "无" || 秘卷通灵可接) && 通灵冷却计时 <= 0 && 是否时停 == false)
        {
            霸体等级 = 3;
            攻击转阶段("通灵", "秘卷通灵", 0);
            落地();
            秘卷通灵功能.Instance.通灵(绑定通灵, this, 角色名称);
        }
    }
    public virtual void 使用奥义()
    {
        //奥义可释放，进入奥义倒计时
        if (当前奥义点数 >= 4 && (攻击状态 == "无" || 奥义可接) && 受击状态 == "无")
        {
            if (是否时停 == false)
            {
                攻击转阶段("奥义", "奥义", 0);
                当前奥义点数 = 0;
                显示UI脚本.Instance.状态UI更新();
                霸体等级 = 3;
            }
        }
    }
    public virtual void 使用替身()
    {
        // Only usable while being hit and not grabbed; it costs one point and sets a 15-second
        // cooldown.
        if (受击状态 != "抓取" && 受击状态 != "无" && 是否时停 == false)
        {
            if (当前奥义点数 >= 1 && 替身冷却计时 <= 0)
            {
                替身冷却计时 = 15;
                当前奥义点数 -= 1;
                显示UI脚本.Instance.状态UI更新();
                是否冲刺 = false;
                底座刚体.drag = 0f;
                底座刚体.velocity = Vector2.zero;
                无敌层数 = 1;
                是否无敌 = true;
                攻击状态 = "替身";
                受击状态 = "无";
                角色动画.Play("替身");
                普攻可接 = false;
                移动可接 = false;
                一技能可接 = false;
                二技能可接 = false;
                奥义可接 = false;
                秘卷通灵可接 = false;
                角色贴图.color = new Color(1, 1, 1, 0.7f);
                if (替身特效 != null)
                {
                    生成纯特效(替身特效, new Vector2(底座位置.position.x, 底座位置.position.y + 3f), new Vector2(1f, 1f), (int)攻击方向.x, "分身烟雾", "不跟随");
                }

                //替身继承-保护-击飞次数
                是否首次击飞 = true;
                是否可弹地 = true;
                浮空保护值 = 0;
                扫地保护值 = 0;
                浮空保护等级 = 0;
                战斗通用事件.Instance.保护值UI更新(角色归属, 浮空保护等级);

                IEnumerable<Character> 角色;
                float 最近距离 = 100f;
                Vector2 目标位置 = new Vector2(0, 0);
                int 敌人朝向 = 1;
                // Finds the nearest opposing character by horizontal base distance, starting from
                // a bound of 100; "<=" lets a later tie win. Within 10 units the base jumps onto
                // that enemy and copies its facing, e.g. enemies at 4 and 12 move it to the one at
                // 4.
                if (角色归属 == "己方")
                {
                    //输出替身后敌方的位置
                    角色 = FindObjectsOfType<Character>();
                    for (int i = 0; i < 角色.Count(); i++)
                    {
                        if (角色.ElementAt(i).角色归属 == "敌方" && Mathf.Abs(角色.ElementAt(i).底座位置.position.x - 底座位置.position.x) <= 最近距离)
                        {
                            最近距离 = Mathf.Abs(角色.ElementAt(i).底座位置.position.x - 底座位置.position.x);
                            目标位置 = 角色.ElementAt(i).底座位置.position;
                            敌人朝向 = (int)角色.ElementAt(i).攻击方向.x;
                        }
                    }
                    print("替身距离:" + 最近距离);
                    if (最近距离 < 10)
                    {
                        底座位置.position = 目标位置;
                        角色位置.position = new Vector3(底座位置.position.x, 底座位置.position.y, 角色位置.position.z);
                        if (敌人朝向 == 1)
                        {
                            攻击方向.x = 1;
                            角色位置.rotation = new Quaternion(0, 0, 0, 0);
                        }
                        else if (敌人朝向 == -1)
                        {
                            攻击方向.x = -1;
                            角色位置.rotation = new Quaternion(0, 180, 0, 0);
                        }
                    }
                    else
                    {
                        角色位置.position = new Vector3(底座位置.position.x, 底座位置.position.y, 角色位置.position.z);
                    }
                }
                else if (角色归属 == "敌方")
                {
                    //输出替身后己方的位置
                    角色 = FindObjectsOfType<Character>();
                    for (int i = 0; i < 角色.Count(); i++)
                    {
                        if (角色.ElementAt(i).角色归属 == "己方" && Mathf.Abs(角色.ElementAt(i).底座位置.position.x - 底座位置.position.x) <= 最近距离)
                        {
                            最近距离 = Mathf.Abs(角色.ElementAt(i).底座位置.position.x - 底座位置.position.x);
                            目标位置 = 角色.ElementAt(i).底座位置.position;
                            敌人朝向 = (int)角色.ElementAt(i).攻击方向.x;
                        }
                    }
                    if (最近距离 < 10)
                    {
                        底座位置.position = 目标位置;
                        角色位置.position = new Vector3(底座位置.position.x, 底座位置.position.y, 角色位置.position.z);
                        if (敌人朝向 == 1)
                        {
                            攻击方向.x = 1;
                            角色位置.rotation = new Quaternion(0, 0, 0, 0);
                        }
                        else if (敌人朝向 == -1)
                        {
                            攻击方向.x = -1;
                            角色位置.rotation = new Quaternion(0, 180, 0, 0);
                        }
                    }
                    else
                    {
                        角色位置.position = new Vector3(底座位置.position.x, 底座位置.position.y, 角色位置.position.z);
                    }
                }
                // Invincibility, set above with one layer, ends after 1.5 s through the coroutine.
                StartCoroutine("角色起身无敌");
            }
        }
    }
    public virtual void 使用子技能一()
    {
        return;
    }
    public virtual void 使用子技能二()
    {
        return;
    }
    /// <summary>
    /// Clears all cancel windows and dash, then restarts the clip at a frame. The normalized time
    /// is frame / frameRate / length, so frame 6 of a 1-second 30 fps clip starts at 0.2. Always
    /// faces the input direction.
    /// </summary>
    public void 攻击转阶段(string 状态, string 动画, int 动画帧 = 0)
    {
        //动画切换
        普攻可接 = false;
        移动可接 = false;
        一技能可接 = false;
        二技能可接 = false;
        奥义可接 = false;
        秘卷通灵可接 = false;
        是否冲刺 = false;
        攻击状态 = 状态;
        角色动画.Play(动画);
        foreach (AnimationClip ac in 角色动画.runtimeAnimatorController.animationClips)
        {
            if (ac.name == 动画)
            {
                float time = 动画帧 / ac.frameRate / ac.length;
                角色动画.Play(动画, 0, time);
                break;
            }
        }
        角色翻转();
    }
    /// <summary>
    /// Calls with three arguments bind to the first overload, since it needs no default, so this
    /// one runs only when 翻转 is passed; it turns only when 翻转 is true.
    /// </summary>
    public void 攻击转阶段(string 状态, string 动画, int 动画帧, bool 翻转 = false)
    {
        //动画切换
        普攻可接 = false;
        移动可接 = false;
        一技能可接 = false;
        二技能可接 = false;
        奥义可接 = false;
        秘卷通灵可接 = false;
        是否冲刺 = false;
        攻击状态 = 状态;
        角色动画.Play(动画);
        //获取动画片段信息，进行动画帧切换
        AnimationClip m_CurrentClip = 角色动画.runtimeAnimatorController.animationClips.FirstOrDefault(ac => ac.name == 动画);
        if (m_CurrentClip != null)
        {
            float time = 动画帧 / m_CurrentClip.frameRate / m_CurrentClip.length;
            角色动画.Play(动画, 0, time);
        }
        if (翻转)
        {
            角色翻转();
        }
    }

    public void 水平瞬移(float 水平距离)
    {
        // Moves the parent body's transform directly along facing, with no velocity or collision
        // handling.
        移动控制.transform.position = 移动控制.transform.position + new Vector3(水平距离 * 攻击方向.x, 0);
    }
    public void 四面瞬移(float 水平距离, float 竖直距离)
    {
        移动控制.transform.position = 移动控制.transform.position + new Vector3(水平距离 * 攻击方向.x, 竖直距离 * 攻击方向.y);
    }
    /// <summary>
    /// Zero drag gives full speed until Update detects the distance and applies 冲刺阻力; the start x
    /// is taken from this transform.
    /// </summary>
    public void 水平冲刺(float 冲刺距离, float 冲刺速度, float 冲刺阻力)
    {
        是否冲刺 = true;
        底座刚体.drag = 0f;
        底座刚体.velocity = new Vector2(冲刺速度 * 攻击方向.x, 0);
        this.冲刺阻力 = 冲刺阻力;
        this.冲刺距离 = 冲刺距离;
        当前冲刺距离 = transform.position.x;
    }
    public void 四面冲刺(float 冲刺距离, float 冲刺速度, float 竖直速度, float 冲刺阻力)
    {
        是否冲刺 = true;
        底座刚体.drag = 0f;
        底座刚体.velocity = new Vector2(冲刺速度 * 攻击方向.x, 竖直速度 * 攻击方向.y);
        this.冲刺阻力 = 冲刺阻力;
        this.冲刺距离 = 冲刺距离;
        当前冲刺距离 = transform.position.x;
    }
    public void 变速启动(float 速度)
    {
        是否变速 = true;
        变速速度 = 速度;
    }
    public void 变速解除()
    {
        是否变速 = false;
        变速速度 = 0f;
    }
    protected void 起跳(float 高度, float 速度, float 加速度)
    {
        // The 0.1 lift keeps the sprite above the base, so the landing check in 浮空下落 does not end
        // the jump in its first frame.
        角色位置.Translate(0, 0.1f, 0);
        跳跃高度 = 高度;
        当前跳跃高度 = transform.position.y;
        是否跳跃 = true;
        下落速度 = 速度;
        跳跃加速度 = 加速度;
    }
    protected void 落地()
    {
        // Snaps the sprite onto the base and clears all vertical motion.
        是否跳跃 = false;
        下落速度 = 0;
        跳跃加速度 = 0;
        角色位置.position = 底座控制.transform.position;
    }
    protected void 滞空(float 高度)
    {
        // Sets 是否跳跃 so Update's 落地 is skipped; with zero speed and acceleration the sprite holds
        // this height.
        是否跳跃 = true;
        角色位置.position = 底座位置.position + new Vector3(0, 高度);
        下落速度 = 0;
        跳跃加速度 = 0;
    }
    public void 攻击结束()
    {
        // No effect if no attack is running; otherwise resistance falls to 2 under armor, else 0.
        if (攻击状态 != "无")
        {
            攻击状态 = "无";
            普攻可接 = false;
            移动可接 = false;
            一技能可接 = false;
            二技能可接 = false;
            奥义可接 = false;
            秘卷通灵可接 = false;
            if (是否霸体)
            {
                霸体等级 = 2;
            }
            else
            {
                霸体等级 = 0;
            }
        }
    }
    public void 起身()
    {
        // Ends the "起身" attack state set by 躺地结束, freeing the character.
        攻击状态 = "无";
        受击状态 = "无";
    }
    public void 躺地结束()
    {
        //设置躺地后的各种初始化
        无敌层数 = 1;
        是否无敌 = true;
        攻击状态 = "起身";
        受击状态 = "无";
        普攻可接 = false;
        移动可接 = false;
        一技能可接 = false;
        二技能可接 = false;
        奥义可接 = false;
        秘卷通灵可接 = false;
        角色贴图.color = new Color(1, 1, 1, 0.7f);
        //躺地是保护解除和击飞次数刷新
        是否首次击飞 = true;
        是否可弹地 = true;
        浮空保护值 = 0;
        扫地保护值 = 0;
        浮空保护等级 = 0;
        战斗通用事件.Instance.保护值UI更新(角色归属, 浮空保护等级);
        StartCoroutine("角色起身无敌");
    }
    /// <summary>
    /// Switch methods for animation events: 0 closes the window and any other value opens it. The
    /// methods that follow work the same way.
    /// </summary>
    public void 后摇一技能可接(int 开关)
    {
        if (开关 == 0)
        {
            一技能可接 = false;
        }
        else
        {
            一技能可接 = true;
        }
    }
    public void 后摇二技能可接(int 开关)
    {
        if (开关 == 0)
        {
            二技能可接 = false;
        }
        else
        {
            二技能可接 = true;
        }
    }
    public void 后摇奥义可接(int 开关)
    {
        if (开关 == 0)
        {
            奥义可接 = false;
        }
        else
        {
            奥义可接 = true;
        }
    }
    public void 后摇秘卷通灵可接(int 开关)
    {
        if (开关 == 0)
        {
            秘卷通灵可接 = false;
        }
        else
        {
            秘卷通灵可接 = true;
        }
    }
    public void 后摇移动可接(int 开关)
    {
        if (开关 == 0)
        {
            移动可接 = false;
        }
        else
        {
            移动可接 = true;
        }
    }
    /// <summary>
    /// Sets the two skill, 秘卷通灵 and 奥义 windows together; move and basic-attack windows are
    /// untouched.
    /// </summary>
    public void 后摇可接(int 开关)
    {
        if (开关 == 0)
        {
            一技能可接 = false;
            二技能可接 = false;
            秘卷通灵可接 = false;
            奥义可接 = false;
        }
        else
        {
            一技能可接 = true;
            二技能可接 = true;
            秘卷通灵可接 = true;
            奥义可接 = true;
        }
    }
    public void 前摇组合技可接(int 开关)
    {
        if (开关 == 0)
        {
            组合技可接 = false;
        }
        else
        {
            组合技可接 = true;
        }
    }
    public void 普攻下一段可接(int 开关)
    {
        if (开关 == 0)
        {
            普攻可接 = false;
        }
        else
        {
            普攻可接 = true;
        }
    }
    /// <summary>
    /// Freezes every character on the opposing side and starts the global timer; the caster's side
    /// keeps moving.
    /// </summary>
    public void 时停(float 时停时间)
    {
        if (角色归属 == "己方")
        {
            IEnumerable<Character> 角色 = FindObjectsOfType<Character>();
            战斗通用事件.Instance.时停计时 = 时停时间;
            战斗通用事件.Instance.战斗时停 = true;
            for (int i = 0; i < 角色.Count(); i++)
            {
                if (角色.ElementAt(i).角色归属 == "敌方")
                {
                    角色.ElementAt(i).是否时停 = true;
                    角色.ElementAt(i).角色动画.speed = 0f;
                    角色.ElementAt(i).时停计时 = 时停时间;
                }
            }
        }
        else if (角色归属 == "敌方")
        {
            IEnumerable<Character> 角色 = FindObjectsOfType<Character>();
            战斗通用事件.Instance.时停计时 = 时停时间;
            战斗通用事件.Instance.战斗时停 = true;
            for (int i = 0; i < 角色.Count(); i++)
            {
                if (角色.ElementAt(i).角色归属 == "己方")
                {
                    角色.ElementAt(i).是否时停 = true;
                    角色.ElementAt(i).角色动画.speed = 0f;
                    角色.ElementAt(i).时停计时 = 时停时间;
                }
            }
        }
    }
    /// <summary>
    /// Opponents stay frozen 停帧时间 longer than the global timer: 0.5 + 0.1 freezes them for 0.6 s.
    /// </summary>
    public void 时停(float 时停时间, float 停帧时间)
    {
        if (角色归属 == "己方")
        {
            IEnumerable<Character> 角色 = FindObjectsOfType<Character>();
            战斗通用事件.Instance.时停计时 = 时停时间;
            战斗通用事件.Instance.战斗时停 = true;
            for (int i = 0; i < 角色.Count(); i++)
            {
                if (角色.ElementAt(i).角色归属 == "敌方")
                {
                    角色.ElementAt(i).是否时停 = true;
                    角色.ElementAt(i).角色动画.speed = 0f;
                    角色.ElementAt(i).时停计时 = 时停时间 + 停帧时间;
                }
            }
        }
        else if (角色归属 == "敌方")
        {
            IEnumerable<Character> 角色 = FindObjectsOfType<Character>();
            战斗通用事件.Instance.时停计时 = 时停时间;
            战斗通用事件.Instance.战斗时停 = true;
            for (int i = 0; i < 角色.Count(); i++)
            {
                if (角色.ElementAt(i).角色归属 == "己方")
                {
                    角色.ElementAt(i).是否时停 = true;
                    角色.ElementAt(i).角色动画.speed = 0f;
                    角色.ElementAt(i).时停计时 = 时停时间 + 停帧时间;
                }
            }
        }
    }
    public void 时缓(float 时缓尺度, float 时缓时间)
    {
        // The global timer is scaled: 2 seconds at scale 0.5 stores 1. Time.timeScale is set here
        // and not restored by this method.
        战斗通用事件.Instance.时缓计时 = 时缓时间 * 时缓尺度;
        战斗通用事件.Instance.时间缓速 = true;
        战斗通用事件.Instance.时缓尺度 = 时缓尺度;
        Time.timeScale = 时缓尺度;
    }
    public void 伤害结算(int 伤害值, float 暴击率, float 暴击倍率)
    {
        if (受击状态 != "死亡" && 当前血量 > 0)
        {
            // Random.Range(0, 100) with ints yields 0..99, so a rate of 10 hits on 10 of 100
            // values. The parameters 暴击率 and 暴击倍率 hide the fields of the same name, so the
            // caller's values are used.
            if (UnityEngine.Random.Range(0, 100) < 暴击率)
            {
                // Damage = value × multiplier × (1 − 免伤率) / 防御力, truncated: 1000 × 1.5 × 0.8 / 2 =
                // 600 on a crit, 400 without. Invincibility and armor are not checked here.
                int 伤害显示 = ((int)(伤害值 * 暴击倍率 * (1 - 免伤率) / 防御力));
                // Protection is updated before HP falls, using the same final damage.
                保护值更新(伤害显示);
                当前血量 -= 伤害显示;
                战斗通用事件.Instance.生成伤害跳字(伤害显示, new Vector2(角色位置.transform.position.x, 角色位置.transform.position.y + 3.5f), 角色归属, true);
            }
            else
            {
                int 伤害显示 = ((int)(伤害值 * (1 - 免伤率) / 防御力));
                保护值更新(伤害显示);
                当前血量 -= 伤害显示;
                战斗通用事件.Instance.生成伤害跳字(伤害显示, new Vector2(角色位置.transform.position.x + UnityEngine.Random.Range(-1f, 1f), 角色位置.transform.position.y + 3.5f + UnityEngine.Random.Range(-0.5f, 0.5f)), 角色归属, false);
            }
            // Each landed hit uses one block charge, whatever its damage; the last charge ends the
            // block.
            if (格挡次数 > 0 && 是否格挡)
            {
                格挡次数--;
                if (格挡次数 <= 0)
                {
                    格挡解除();
                }
            }
            战斗通用事件.Instance.显示UI更新();
        }
    }
    public void 血量回复(int 恢复值)
    {
        if (受击状态 != "死亡" && 当前血量 > 0)
        {
            // No cap here; 状态维护 clamps the overshoot in the next Update.
            当前血量 += 恢复值;
            战斗通用事件.Instance.生成恢复跳字(恢复值, new Vector2(角色位置.transform.position.x, 角色位置.transform.position.y + 3.5f));
            战斗通用事件.Instance.显示UI更新();
        }
    }
    private void 保护值更新(int 伤害值)
    {
        // Only airborne hits, or grab hits held above 0.1, count toward air protection.
        if (受击状态 == "浮空" || (受击状态 == "抓取" && 浮空高度 > 0.1f))
        {
            浮空保护值 += 伤害值;
        }
        if (受击状态 == "躺地")
        {
            扫地保护值 += 伤害值;
        }
        // Recomputed from the running total on every hit: 3200 damage on 10000 HP gives level 3
        // and gravity −27.5.
        浮空保护等级 = Mathf.FloorToInt(10f * 浮空保护值 / 总血量);
        下落加速度 = -(20f + 浮空保护等级 * 2.5f);
        战斗通用事件.Instance.保护值UI更新(角色归属, 浮空保护等级);
    }
    public void 直接伤害结算(int 伤害值, float 暴击率, float 暴击倍率)
    {
        return;
    }

    public void 吸附(int 攻击强度, string 吸附类型, float 吸附水平位置, float 吸附竖直位置)
    {
        // Pull only works when strength is at least the target's resistance.
        if (攻击强度 >= 霸体等级)
        {
            if (吸附类型 != "暂无")
            {
                if (吸附类型 == "水平吸附")
                {
                    // MoveTowards starts from this sprite's position with a step of 20, so targets
                    // within 20 units land exactly on the pull point; 中心吸附 also sets height.
                    底座位置.transform.position = Vector3.MoveTowards(transform.position, new Vector3(吸附水平位置, 底座位置.transform.position.y, 底座位置.transform.position.z), 20);
                }
                else if (吸附类型 == "中心吸附")
                {
                    底座位置.transform.position = Vector3.MoveTowards(transform.position, new Vector3(吸附水平位置, 吸附竖直位置, 底座位置.transform.position.z), 20);
                }
            }
        }
    }
    public void 击退(string 击退类型, int 击退强度, int 击退方向, float 击退速度, float 击退阻力)
    {
        //水平击退
        if (击退类型 == "水平击退")
        {
            // Airborne targets get 80% of the given drag, so a 5 becomes 4 and they slide farther.
            if (击退强度 >= 霸体等级)
            {
                // During a time stop, the velocity is stored and the base is held still. 计时轮循
                // applies the stored velocity when the stop ends.
                if (是否时停)
                {
                    是否冲刺 = true;
                    if (受击状态 != "浮空")
                    {
                        底座刚体.drag = 击退阻力;
                    }
                    else
                    {
                        底座刚体.drag = 击退阻力 * 0.8f;
                    }
                    底座刚体.velocity = Vector2.zero;
                    击退存储速度 = new Vector2(击退速度 * 击退方向, 0);
                }

                else
                {
                    是否冲刺 = true;
                    if (受击状态 != "浮空")
                    {
                        底座刚体.drag = 击退阻力;
                    }
                    else
                    {
                        底座刚体.drag = 击退阻力 * 0.8f;
                    }
                    底座刚体.velocity = new Vector2(击退速度 * 击退方向, 0);
                }
            }
        }
        //停止
        else if (击退类型 == "停止")
        {
            // "停止" clears velocity, drag, dash flag and any stored knockback, if strength is
            // enough.
            if (击退强度 >= 霸体等级)
            {
                是否冲刺 = false;
                底座刚体.drag = 0f;
                底座刚体.velocity = Vector2.zero;
                击退存储速度 = Vector2.zero;
            }
        }
    }
    public void 卡肉(float 卡肉时间)
    {
        // Does not extend an active stop; the first stop's time stands.
        if (是否时停 == false)
        {
            是否时停 = true;
            角色动画.speed = 0f;
            时停计时 = 卡肉时间;
        }
    }
    public void 自身卡肉(float 自身卡肉时间)
    {
        if (自身卡肉时间 > 0)
        {
            // Pauses only this animator; movement and timers keep running.
            StartCoroutine("自身动画暂停", 自身卡肉时间);
        }
    }
    public void 僵直(int 攻击强度, float 僵直时间, string 受击动作 = "地面受击1")
    {
        // 是否可起立 is cleared even when the hit is resisted.
        if (是否可起立)
        {
            是否可起立 = false;
        }
        if (僵直时间 > 0)
        {
            if (攻击强度 >= 霸体等级)
            {
                僵直计时 = 僵直时间;
                受击状态 = "僵直";
                角色动画.Play(受击动作);
            }
        }
    }
    public void 击飞(int 攻击强度, float 击飞力度, string 受击动作 = "地面受击1")
    {
        if (是否可起立 && 受击状态 != "抓取")
        {
            是否可起立 = false;
        }
        if (攻击强度 >= 霸体等级)
        {
            受击状态 = "浮空";
            是否可弹地 = true;
            角色动画.Play(受击动作);
            // Lifts the sprite by 力度/20 and launches upward at 力度: 15 lifts 0.75 and, with gravity
            // −20, rises for about 0.75 s.
            角色位置.position = new Vector3(角色位置.position.x, 角色位置.position.y + 击飞力度 / 20.0f, 角色位置.position.z);
            下落速度 = 击飞力度;
            // HP at the first launch of a combo is stored for the lying-time rule in 浮空下落.
            if (是否首次击飞)
            {
                首次击飞时血量 = 当前血量;
                是否首次击飞 = false;
            }
        }
    }
    public void 浮空(int 攻击强度, float 浮空高度, string 受击动作)
    {
        if (是否可起立)
        {
            是否可起立 = false;
        }
        if (攻击强度 >= 霸体等级)
        {
            受击状态 = "浮空";
            是否可弹地 = true;
            角色动画.Play(受击动作);
            // Places the sprite at a fixed height with zero speed, so it drops straight from
            // there.
            角色位置.position = new Vector3(底座位置.position.x, 底座位置.position.y + 浮空高度, 角色位置.position.z);
            下落速度 = 0;
            if (是否首次击飞)
            {
                首次击飞时血量 = 当前血量;
                是否首次击飞 = false;
            }
        }
    }
    public void 抓取(float 抓取高度, string 受击动作, float 抓取时间, string 抓取标志, int 抓取方向)
    {
        // Grabs ignore attack strength and only check resistance: level 3 cannot be grabbed.
        if (霸体等级 <= 2 && 抓取时间 > 0)
        {
            抓取计时 = 抓取时间;
            跟随抓取计时 = 0;
            受击状态 = "抓取";
            是否可起立 = true;
            this.抓取标志 = 抓取标志;
            是否可弹地 = true;
            角色动画.Play(受击动作);
            角色位置.position = new Vector3(底座位置.position.x, 底座位置.position.y + 抓取高度, 角色位置.position.z);
            //水平抓取方向-1为从左往右-1为从右往左-0为无要求
            if (抓取方向 == 1)
            {
                攻击方向.x = -1;
                transform.rotation = new Quaternion(0, 180, 0, 0);
            }
            else if (抓取方向 == -1)
            {
                攻击方向.x = 1;
                transform.rotation = new Quaternion(0, 0, 0, 0);
            }
            下落速度 = 0;
        }
    }
    public void 跟随抓取(Character 抓取绑定对象, string 受击动作, float 抓取时间, string 抓取标志, int 抓取方向, Vector2 抓取位置)
    {
        if (霸体等级 <= 2 && 抓取时间 > 0)
        {
            this.跟随抓取绑定对象 = 抓取绑定对象;
            this.跟随抓取位置 = 抓取位置;
            抓取计时 = 抓取时间;
            // Following stops 0.05 s before release, e.g. 0.5 follows for 0.45.
            跟随抓取计时 = 抓取时间 - 0.05f;
            受击状态 = "抓取";
            是否可起立 = true;
            this.抓取标志 = 抓取标志;
            是否可弹地 = true;
            角色动画.Play(受击动作);
            底座位置.position = new Vector2(跟随抓取绑定对象.角色位置.position.x + 抓取位置.x, 跟随抓取绑定对象.底座位置.position.y);
            角色位置.position = new Vector2(跟随抓取绑定对象.角色位置.position.x + 抓取位置.x, 跟随抓取绑定对象.角色位置.position.y + 抓取位置.y);
            //水平抓取方向-1为从左往右-1为从右往左-0为无要求
            if (抓取方向 == 1)
            {
                攻击方向.x = -1;
                transform.rotation = new Quaternion(0, 180, 0, 0);
            }
            else if (抓取方向 == -1)
            {
                攻击方向.x = 1;
                transform.rotation = new Quaternion(0, 0, 0, 0);
            }
            下落速度 = 0;
        }
    }

    public void 命中滤镜(float time)
    {
        StartCoroutine("滤镜结束", time);
    }
    public virtual void 命中回调(string 回调效果, Character 绑定角色, Character 命中目标)
    {
        return;
    }
    public virtual void 抓取回调(string 回调效果, Character 绑定角色, Character 命中目标)
    {
        return;
    }
    public void 生成攻击框(Vector2 生成位置, string 跟随类型, Vector2 攻击框大小, string 说明, Character 绑定角色,
        float[] 对空范围, float 持续时间,
        int 攻击伤害, int 攻击强度, string 给豆类型, string 对浮空效果, float 对浮空参数, string 对浮空受击动作, string 对站立效果, float 对站立参数, string 对站立受击动作, string 对躺地效果, float 对躺地参数, string 对躺地受击动作, string 对抓取效果, float 对抓取参数, string 对抓取受击动作, string 破抓标志,
        string 击退效果, int 击退强度, int 击退方向, float 击退速度, float 击退阻力,
        string 吸附效果, float 吸附水平位置,
        float 卡肉时间, float 自身卡肉时间, string 抖动类型, int 抖动参数, int 命中音效索引, string 命中特效类型, int 命中特效参数, string 命中滤镜 = "暂无", string 命中回调 = "暂无")
    {
        // The box spawns at the base's z with identity rotation; with "跟随底座" it moves with the
        // base, and size comes from localScale.
        GameObject go = Instantiate(攻击框预制体, new Vector3(生成位置.x, 生成位置.y, 底座控制.transform.position.z), Quaternion.identity);
        攻击框 attackBox = go.GetComponent<攻击框>();
        if (跟随类型 == "跟随底座")
        {
            go.transform.parent = 底座控制.transform;
        }
        go.transform.localScale = new Vector3(攻击框大小.x, 攻击框大小.y, 1);
        attackBox.初始化(说明, 绑定角色, 对空范围, 持续时间,
        攻击伤害, 攻击强度, 给豆类型, 对浮空效果, 对浮空参数, 对浮空受击动作, 对站立效果, 对站立参数, 对站立受击动作, 对躺地效果, 对躺地参数, 对躺地受击动作, 对抓取效果, 对抓取参数, 对抓取受击动作, 破抓标志,
        击退效果, 击退强度, 击退方向, 击退速度, 击退阻力,
        吸附效果, 吸附水平位置,
        卡肉时间, 自身卡肉时间, 抖动类型, 抖动参数, 命中音效索引, 命中特效类型, 命中特效参数, 命中滤镜, 命中回调);
    }
    public void 生成抓取框(Vector2 生成位置, string 跟随类型, Vector2 攻击框大小, string 说明, Character 绑定角色,
        float[] 对空范围, float 持续时间,
        int 攻击伤害, int 攻击强度, string 给豆类型, bool 抓取是否对地, string 抓取标志, string 对抓取效果, float 抓取高度, string 对抓取受击动作, float 抓取时间, string 破抓标志, float 抓取水平偏移,
        string 击退效果, int 击退强度, int 击退方向, float 击退速度, float 击退阻力, float 卡肉时间, float 自身卡肉时间, string 抖动类型, int 抖动参数, int 命中音效索引, string 命中特效类型, int 命中特效参数, string 命中滤镜, string 命中回调, string 抓取回调)
    {
        GameObject go = Instantiate(抓取框预制体, new Vector3(生成位置.x, 生成位置.y, 底座控制.transform.position.z), Quaternion.identity);
        抓取框 grabBox = go.GetComponent<抓取框>();
        if (跟随类型 == "跟随底座")
        {
            go.transform.parent = 底座控制.transform;
        }
        go.transform.localScale = new Vector3(攻击框大小.x, 攻击框大小.y, 1);
        grabBox.初始化(说明, 绑定角色, 对空范围, 持续时间,
        攻击伤害, 攻击强度, 给豆类型, 抓取是否对地, 抓取标志, 对抓取效果, 抓取高度, 对抓取受击动作, 抓取时间,
        破抓标志, 抓取水平偏移, 击退效果, 击退强度, 击退方向, 击退速度, 击退阻力, 卡肉时间, 自身卡肉时间, 抖动类型, 抖动参数, 命中音效索引, 命中特效类型, 命中特效参数, 命中滤镜, 命中回调, 抓取回调);
    }
    public void 生成纯特效(GameObject 特效, Vector2 生成位置, Vector2 生成大小, int 水平方向, string 动画, string 跟随类型 = "不跟随")
    {
        // Pooled object. The prefab's current scale is stored in 原始大小 before multiplying by 生成大小.
        GameObject go = ObjectPool.Instance.GetObject(特效);
        go.transform.position = new Vector3(生成位置.x, 生成位置.y, 0);
        if (跟随类型 == "跟随底座")
        {
            go.transform.parent = 底座控制.transform;
        }
        else if (跟随类型 == "跟随角色")
        {
            go.transform.parent = 角色位置;
        }
        go.GetComponent<纯特效脚本>().原始大小 = go.transform.localScale;
        go.transform.localScale = new Vector3(go.transform.localScale.x * 生成大小.x, go.transform.localScale.y * 生成大小.y, 1);
        go.GetComponent<纯特效脚本>().绑定角色 = this;
        go.GetComponent<Animator>().Play(动画);
        // Only ±1 sets rotation; other values leave the pooled object's rotation as it was.
        if (水平方向 == -1)
        {
            go.transform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else if (水平方向 == 1)
        {
            go.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
    }
    public void 生成攻击特效(GameObject 特效, Vector2 生成位置, Vector2 生成大小, int 水平方向, string 动画, Character 绑定角色, string 归属, string 特殊功能 = "暂无", int 特殊序号 = 0)
    {
        GameObject go = ObjectPool.Instance.GetObject(特效);
        go.transform.position = new Vector3(生成位置.x, 生成位置.y, 0);
        go.GetComponentInChildren<Animator>().Play(动画);
        // Multiplies the pooled object's current scale and, unlike 生成纯特效, does not record 原始大小.
        go.transform.localScale = new Vector3(go.transform.localScale.x * 生成大小.x, go.transform.localScale.y * 生成大小.y, 1);
        go.GetComponentInChildren<攻击特效脚本>().初始化(绑定角色, 归属, 水平方向, 特殊功能, 特殊序号);
        if (水平方向 == -1)
        {
            go.transform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else if (水平方向 == 1)
        {
            go.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
    }
    public virtual void A动画事件(int 触发帧)
    {
        return;
    }
    public void 播放音效(int 音频索引)
    {
        // Out-of-range indexes play nothing; the pooled player's 音频销毁脚本 is enabled after playback
        // starts.
        if (角色音频.Count > 音频索引)
        {
            GameObject audioObject = ObjectPool.Instance.GetObject(音频播放器预制体);
            AudioSource audioSource = audioObject.GetComponent<AudioSource>();
            audioSource.clip = 角色音频[音频索引];
            audioSource.Play();
            audioObject.GetComponent<音频销毁脚本>().enabled = true;
        }
    }
    public void 播放音效(int 音频索引, float 音量 = 1f)
    {
        if (角色音频.Count > 音频索引)
        {
            GameObject audioObject = ObjectPool.Instance.GetObject(音频播放器预制体);
            AudioSource audioSource = audioObject.GetComponent<AudioSource>();
            audioSource.volume = 音量;
            audioSource.clip = 角色音频[音频索引];
            audioSource.Play();
            audioObject.GetComponent<音频销毁脚本>().enabled = true;
        }
    }
    /// <summary>
    /// A call with two ints binds here rather than to the volume overload, since int-to-int matches
    /// better than int-to-float; it picks either clip with equal chance.
    /// </summary>
    public void 播放音效(int 音频索引, int 音频索引2, float 音量 = 1f)
    {
        if ((角色音频.Count > 音频索引) && (角色音频.Count > 音频索引2))
        {
            GameObject audioObject = ObjectPool.Instance.GetObject(音频播放器预制体);
            AudioSource audioSource = audioObject.GetComponent<AudioSource>();
            audioSource.volume = 音量;
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                audioSource.clip = 角色音频[音频索引];
            }
            else
            {
                audioSource.clip = 角色音频[音频索引2];
            }
            audioSource.Play();
            audioObject.GetComponent<音频销毁脚本>().enabled = true;
        }
    }

    IEnumerator 角色起身无敌()
    {
        // Ends all invincibility layers at once after 1.5 s and restores full alpha.
        yield return new WaitForSeconds(1.5f);
        角色贴图.color = new Color(1, 1, 1, 1f);
        无敌层数 = 0;
        是否无敌 = false;
    }
    IEnumerator 角色死亡闪烁()
    {
        // Blinks for 1.1 s, waits 2 s, hides sprite and base, then destroys the base object 0.5 s
        // later, 4.1 s after death in all.
        yield return new WaitForSeconds(0.5f);
        角色贴图.color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(0.5f);
        角色贴图.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.1f);
        角色贴图.color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(2f);
        角色贴图.color = new Color(1, 1, 1, 0f);
        底座控制.底座贴图.color = new Color(1, 1, 1, 0);
        yield return new WaitForSeconds(0.5f);
        Destroy(底座位置.gameObject);
    }
    IEnumerator 自身动画暂停(float time)
    {
        角色动画.speed = 0f;
        yield return new WaitForSeconds(time);
        角色动画.speed = 1f;
    }
    IEnumerator WaitTimeSeconds(float time)
    {
        //倒计时结束后可以下落
        yield return new WaitForSeconds(time);
        Debug.Log(time + "秒已过！");
        是否跳跃 = false;
    }
    IEnumerator 滤镜结束(float time)
    {
        yield return new WaitForSeconds(time);
        // Resets the material's flash parameters after the hit filter time.
        角色贴图.material.SetFloat("_FlashAmount", 0f); // 完全不闪白  
        角色贴图.material.SetColor("_FlashColor", Color.white); // 白色  
    }
}
