/*
 * Drives a Character as a bot on each frame while enabled. It locks a target, judges whether the
 * target is within reach and whether any skill is off cooldown, and turns those findings into the
 * state string 人机状态. It then writes movement into the character's 底座控制.输入方向 and calls its attack
 * methods. The two difficulties differ in movement and skill choice. The easy one adds random
 * pauses, coordinated between 人机攻击, Move and a coroutine through 简单人机发呆计时 and 简单人机是否发呆. Targets
 * come from a scan of every Character on the opposite side.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
public class 人机控制脚本 : MonoBehaviour
{
    /// <summary>
    /// Master switch read by Update; while it is false this script does nothing, and 底座控制脚本 then
    /// lets Move1 input drive an enemy base.
    /// </summary>
    public bool 是否启用人机;
    public E_人机难度 人机难度 = E_人机难度.简单;
    /// <summary>
    /// Holds "攻击", "追击", "走位" or "挨打" once running, written only by 更新人机状态 and read by Move and
    /// 人机攻击; "待机" is just the value before the first enabled frame.
    /// </summary>
    public string 人机状态 = "待机";
    public bool 攻击状态;
    public bool 位置状态;
    /// <summary>
    /// Box around the target inside which 位置状态 becomes true. With the defaults 3.5 and 1, a bot at
    /// (0,0) and a target at (5,0.5) give dx 5 &gt; 3.5, so 位置状态 is false, 水平追击 true and 竖直追击
    /// false.
    /// </summary>
    public float 水平追击范围 = 3.5f;
    public float 竖直追击范围 = 1f;
    /// <summary>
    /// Per-axis chase flags set by 更新位置状态 only while the target is out of range; once in range they
    /// keep their last values.
    /// </summary>
    public bool 水平追击;
    public bool 竖直追击;
    public Character 绑定角色;
    public Character 锁定目标;
    public Transform 底座位置;

    [Header("简单难度参数")]
    [SerializeField] private float 简单人机发呆计时;
    [SerializeField] private bool 简单人机是否发呆;

    private void Awake()
    {
        // Requires a Character on the same GameObject; 底座位置 is cached from it for the distance
        // checks in 更新锁定目标.
        绑定角色 = this.GetComponent<Character>();
        底座位置 = 绑定角色.底座位置;
    }

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (是否启用人机)
        {
            // A target is searched only while none is held; a locked target is never replaced,
            // even if a nearer foe appears. With none found the bot does nothing this frame.
            if(锁定目标 == null)
            {
                更新锁定目标();
                if (锁定目标 == null)
                {
                    return;
                }
            }
            // 更新人机状态 reads the flags computed by the two calls before it, and Move and the attack
            // calls read its result; reordering them would make decisions lag a frame behind
            // position and cooldowns.
            更新位置状态();
            更新攻击状态();
            更新人机状态();
            Move();
            人机攻击();
            人机替身();
        }
    }

    /// <summary>
    /// Only the 一般 difficulty uses this. While the bot is in a hit state other than "无" or "抓取",
    /// its 替身冷却计时 has run out and the target is within 12 units horizontally, it calls 使用替身 unless
    /// the target has 是否无敌 set.
    /// </summary>
    private void 人机替身()
    {
        if (人机难度 == E_人机难度.一般)
        {
            if (绑定角色.受击状态 != "无" && 绑定角色.受击状态 != "抓取" && 绑定角色.替身冷却计时 <= 0 && 
                Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 12f)
            {
                if(!锁定目标.是否无敌)
                {
                    绑定角色.使用替身();
                }
            }

        }
    }

    private void 人机攻击()
    {
        if(人机状态 == "攻击")
        {
            // Easy cycle: the first attacking frame with no idle time schedules the coroutine.
            // During its 0.5–3 s delay, skill 2, skill 1 and 普攻 are tried every frame. Then
            // 简单人机发呆计时 is set to 2–5 s and Move counts it down, so attacks come in bursts
            // separated by pauses.
            if(人机难度 == E_人机难度.简单)
            {
                if (简单人机发呆计时 <= 0)
                {
                    if (!简单人机是否发呆)
                    {
                        简单人机是否发呆 = true;
                        StartCoroutine(简单人机发呆协程(Random.Range(0.5f, 3f)));
                    }
                    if (绑定角色.二技能冷却计时 <= 0)
                    {
                        绑定角色.使用二技能();
                    }
                    if (绑定角色.一技能冷却计时 <= 0)
                    {
                        绑定角色.使用一技能();
                    }
                    绑定角色.使用普攻();
                    return;
                }
            }
            else if(人机难度 == E_人机难度.一般)
            {
                // 一般 difficulty: 秘卷 is used only within 5 units horizontally and only when the
                // target has a 霸体等级 of at least 1 or is mid-attack.
                if (绑定角色.秘卷冷却计时 <= 0)
                {
                    if (Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 5f)
                    {
                        if (锁定目标.霸体等级 >= 1 || 锁定目标.攻击状态 != "无")
                        {
                            绑定角色.使用秘卷();
                        }
                        
                    }
                }
                // 通灵 is considered only while 秘卷冷却计时 is above zero, giving 秘卷 first claim; it
                // needs the closer 3-unit range and the same target condition.
                if (绑定角色.秘卷冷却计时 > 0)
                {
                    if (绑定角色.通灵冷却计时 <= 0)
                    {
                        if (Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 3f)
                        {
                            if (锁定目标.霸体等级 >= 1 || 锁定目标.攻击状态 != "无")
                            {
                                绑定角色.使用通灵();
                            }
                                
                        }
                    }
                }
                // Skill calls are made every frame in the order 二技能, 一技能, 普攻; which one actually
                // starts depends on the Character's own state checks.
                if (绑定角色.二技能冷却计时 <= 0)
                {
                    绑定角色.使用二技能();
                }
                if (绑定角色.一技能冷却计时 <= 0)
                {
                    绑定角色.使用一技能();
                }
                绑定角色.使用普攻();
                return;
            }
        }
        else if (人机状态 == "追击")
        {
            // While chasing, only 一般 difficulty fires skills, each with its own reach: 二技能 within
            // 8 horizontal and 2.5 vertical, 一技能 within 10 and 1.5. No 普攻 is used here.
            if(人机难度 == E_人机难度.一般)
            {
                if (绑定角色.二技能冷却计时 <= 0 && Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 8f
                    && Mathf.Abs(绑定角色.底座位置.position.y - 锁定目标.底座位置.position.y) <= 2.5f)
                {
                    绑定角色.使用二技能();

                }
                if (绑定角色.一技能冷却计时 <= 0 && Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 10f
                    && Mathf.Abs(绑定角色.底座位置.position.y - 锁定目标.底座位置.position.y) <= 1.5f)
                {
                    绑定角色.使用一技能();
                }
                // Same 秘卷-then-通灵 priority as in the attack state.
                if (绑定角色.秘卷冷却计时 <= 0)
                {
                    if (Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 5f)
                    {
                        if (锁定目标.霸体等级 >= 1 || 锁定目标.攻击状态 != "无")
                        {
                            绑定角色.使用秘卷();
                        }
                    }
                }
                if (绑定角色.秘卷冷却计时 > 0)
                {
                    if (绑定角色.通灵冷却计时 <= 0)
                    {
                        if (Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 3f)
                        {
                            if (锁定目标.霸体等级 >= 1 || 锁定目标.攻击状态 != "无")
                            {
                                绑定角色.使用通灵();
                            }
                        }
                    }
                }
            }
        }
    }

    private void Move()
    {
        if (人机难度 == E_人机难度.简单)
        {
            // Idle period: input is zeroed every frame, and when the countdown crosses zero the
            // flag is cleared so 人机攻击 can schedule the next pause.
            if (简单人机发呆计时 > 0)
            {
                简单人机发呆计时 -= Time.deltaTime;
                绑定角色.底座控制.输入方向 = new Vector2(0, 0);
                if (简单人机发呆计时 <= 0)
                {
                    简单人机是否发呆 = false;
                }
            }
            else if (人机状态 == "追击" || 人机状态 == "攻击")
            {
                // Each axis is pushed toward the target only when its chase flag is set; an axis
                // whose flag is false keeps the value it already held. Equal coordinates give -1.
                if (水平追击)
                {
                    if (绑定角色.底座位置.position.x < 锁定目标.底座位置.position.x)
                    {
                        绑定角色.底座控制.输入方向.x = 1;
                    }
                    else if (绑定角色.底座位置.position.x >= 锁定目标.底座位置.position.x)
                    {
                        绑定角色.底座控制.输入方向.x = -1;
                    }
                }

                if (竖直追击)
                {
                    if (绑定角色.底座位置.position.y < 锁定目标.底座位置.position.y)
                    {
                        绑定角色.底座控制.输入方向.y = 1;
                    }
                    else if (绑定角色.底座位置.position.y >= 锁定目标.底座位置.position.y)
                    {
                        绑定角色.底座控制.输入方向.y = -1;
                    }
                }
            }
            else
            {
                // 走位 and 挨打 leave the easy bot standing still.
                绑定角色.底座控制.输入方向 = new Vector2(0, 0);
            }
        }
        else if (人机难度 == E_人机难度.一般)
        {
            if (人机状态 == "追击" || 人机状态 == "攻击")
            {
                if (水平追击)
                {
                    if (绑定角色.底座位置.position.x < 锁定目标.底座位置.position.x)
                    {
                        绑定角色.底座控制.输入方向.x = 1;
                    }
                    else if (绑定角色.底座位置.position.x >= 锁定目标.底座位置.position.x)
                    {
                        绑定角色.底座控制.输入方向.x = -1;
                    }
                }

                if (竖直追击)
                {
                    if (绑定角色.底座位置.position.y < 锁定目标.底座位置.position.y)
                    {
                        绑定角色.底座控制.输入方向.y = 1;
                    }
                    else if (绑定角色.底座位置.position.y >= 锁定目标.底座位置.position.y)
                    {
                        绑定角色.底座控制.输入方向.y = -1;
                    }
                }
            }
            else if(人机状态 == "走位")
            {
                // 走位 moves away from the target on both axes, the reverse of the chase signs.
                if (绑定角色.底座位置.position.x < 锁定目标.底座位置.position.x)
                {
                    绑定角色.底座控制.输入方向.x = -1;
                }
                else if (绑定角色.底座位置.position.x >= 锁定目标.底座位置.position.x)
                {
                    绑定角色.底座控制.输入方向.x = 1;
                }
                if (绑定角色.底座位置.position.y < 锁定目标.底座位置.position.y)
                {
                    绑定角色.底座控制.输入方向.y = -1;
                }
                else if (绑定角色.底座位置.position.y >= 锁定目标.底座位置.position.y)
                {
                    绑定角色.底座控制.输入方向.y = 1;
                }
            }
            else
            {
                // 挨打 zeroes the input.
                绑定角色.底座控制.输入方向 = new Vector2(0, 0);
            }
        }

    }

    /// <summary>
    /// Picks the nearest character on the opposite 角色归属 by horizontal distance only, ignoring any
    /// farther than 100. Because the test uses &lt;=, a tie goes to the one later in the
    /// FindObjectsOfType array. A bot whose 角色归属 is neither value finds nothing.
    /// </summary>
    public void 更新锁定目标()
    {
        float 距离 = 100;
        Character 目标角色 = null;

        try
        {
            if (绑定角色.角色归属 == "己方")
            {
                Character[] foundCharacters = GameObject.FindObjectsOfType<Character>();
                if (foundCharacters != null)
                {
                    for (int i = 0; i < foundCharacters.Count(); i++)
                    {
                        if (foundCharacters[i].角色归属 == "敌方")
                        {
                            if (Mathf.Abs(foundCharacters[i].底座位置.position.x - 底座位置.position.x) <= 距离)
                            {
                                距离 = Mathf.Abs(foundCharacters[i].底座位置.position.x - 底座位置.position.x);
                                目标角色 = foundCharacters[i];
                            }
                        }
                    }
                }
            }
            else if (绑定角色.角色归属 == "敌方")
            {
                Character[] foundCharacters = GameObject.FindObjectsOfType<Character>();
                if (foundCharacters != null)
                {
                    for (int i = 0; i < foundCharacters.Count(); i++)
                    {
                        if (foundCharacters[i].角色归属 == "己方")
                        {
                            if (Mathf.Abs(foundCharacters[i].底座位置.position.x - 底座位置.position.x) <= 距离)
                            {
                                距离 = Mathf.Abs(foundCharacters[i].底座位置.position.x - 底座位置.position.x);
                                目标角色 = foundCharacters[i];
                            }
                        }
                    }
                }
            }

        }
        finally
        {
            // Because this runs in finally, the best candidate found so far is locked even if the
            // scan throws, and the exception still propagates afterwards. A null result leaves
            // 锁定目标 unchanged.
            if (目标角色 != null)
            {
                锁定目标 = 目标角色;
                print("仁坤已锁定到目标");
            }
        }

    }

    public void 更新人机状态()
    {
        // Ready and in range gives 攻击; ready but out of range gives 追击; not ready gives 走位; any
        // hit state on the bot overrides all of these with 挨打.
        if (绑定角色.受击状态 == "无")
        {
            if (攻击状态 && 位置状态)
            {
                人机状态 = "攻击";
                return;
            }
            if (攻击状态 && !位置状态)
            {
                人机状态 = "追击";
                return;
            }
            if (!攻击状态)
            {
                人机状态 = "走位";
                return;
            }
        }
        else
        {
            人机状态 = "挨打";
        }
    }

    private void 更新攻击状态()
    {
        // A target that is being hit always counts as ready, so the bot keeps pressing. Otherwise,
        // ready means at least one listed cooldown is at zero: two for easy, four for 一般. Other
        // difficulty values leave 攻击状态 unchanged.
        if (人机难度 == E_人机难度.简单)
        {
            if (锁定目标.受击状态 == "无")
            {
                if (绑定角色.二技能冷却计时 <= 0 || 绑定角色.一技能冷却计时 <= 0)
                {
                    攻击状态 = true;
                }
                else
                {
                    攻击状态 = false;
                }
            }
            else
            {
                攻击状态 = true;
            }
        }

        if (人机难度 == E_人机难度.一般)
        {
            if (锁定目标.受击状态 == "无")
            {
                if (绑定角色.二技能冷却计时 <= 0 || 绑定角色.一技能冷却计时 <= 0 || 绑定角色.秘卷冷却计时 <= 0 || 绑定角色.通灵冷却计时 <= 0)
                {
                    攻击状态 = true;
                }
                else
                {
                    攻击状态 = false;
                }
            }
            else
            {
                攻击状态 = true;
            }
        }
    }

    private void 更新位置状态()
    {
        if (锁定目标 != null)
        {
            // Both axes must be in range for 位置状态, and the chase flags are refreshed only in the
            // else branch.
            if (Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 水平追击范围 && Mathf.Abs(绑定角色.底座位置.position.y - 锁定目标.底座位置.position.y) <= 竖直追击范围)
            {
                位置状态 = true;
            }
            else
            {
                位置状态 = false;
                if (Mathf.Abs(绑定角色.底座位置.position.x - 锁定目标.底座位置.position.x) <= 水平追击范围)
                {
                    水平追击 = false;
                }
                else
                {
                    水平追击 = true;
                }
                if (Mathf.Abs(绑定角色.底座位置.position.y - 锁定目标.底座位置.position.y) <= 竖直追击范围)
                {
                    竖直追击 = false;
                }
                else
                {
                    竖直追击 = true;
                }
            }
        }

    }

    /// <summary>
    /// Delays the start of an idle period by the given time, then sets a 2–5 s countdown for Move
    /// to consume.
    /// </summary>
    IEnumerator 简单人机发呆协程(float time)
    {
        yield return new WaitForSeconds(time);
        简单人机发呆计时 = Random.Range(2f, 5f);
    }
}
