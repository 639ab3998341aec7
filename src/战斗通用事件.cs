/*
 * Runs one battle scene as a singleton MonoBehaviour. Start reads the play mode strings on
 * 全局管理脚本.Instance to load a map and spawn fighters, either at once or through delayed intro
 * coroutines. The spawn methods write the live Character references back into 全局管理脚本, and 按键检测
 * then drives those fighters from keyboard input. Update ticks the countdown, time-stop,
 * slow-motion and zoom timers only while 是否战斗状态 is true. 战斗结束 clears that flag, which halts input,
 * the timers and the wave loop of the 忍界大战 mode. Screen shake and zoom both scale from 原始镜头大小, so
 * a shake during a zoom returns to the zoomed size.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class 战斗通用事件 : MonoBehaviour
{
    #region 基础变量
    [Header("展示和修改用")]
    public GameObject 伤害跳字预制体;
    [Header("展示和修改用")]
    public GameObject 忍战模式面板;

    /// <summary>
    /// Start replaces only the x pair, with ±12, and only in the 忍术对战 "玩家单人" setup.
    /// </summary>
    [Header("地图限位")]
    public float[] 地图x轴边缘 = new float[] { -25, 25 };
    public float[] 地图y轴边缘 = new float[] { -8f, 2f };

    public 显示UI脚本 显示UI管理;
    public Image 奥义图;
    public TextMeshProUGUI 战斗倒计时文本;

    #endregion


    #region 全局变量
    /// <summary>
    /// Counts enemy deaths in 忍界大战. It picks the spawn tier in 忍界大战刷怪 and sizes the heal in 角色死亡结算.
    /// </summary>
    public int 击败白绝数量;

    [Header("战斗全局变量")]
    public bool 是否战斗状态;
    /// <summary>
    /// The value 999 means no time limit. Update only counts down values strictly between 0 and
    /// 999.
    /// </summary>
    public float 战斗倒计时;
    public bool 战斗时停;
    public float 时停计时;
    public bool 时间缓速;
    /// <summary>
    /// Update resets this to 1 when the slow-motion timer expires. Nothing in this class writes
    /// Time.timeScale from it.
    /// </summary>
    public float 时缓尺度 = 1f;
    public float 时缓计时;

    [Header("镜头相关")]
    public float 原始镜头大小 = 8f;
    public float 视角缩放倍数 = 1f;
    public bool 是否正在抖动;
    public bool 是否视角缩放;
    public float 视角缩放计时;
    #endregion
    public static 战斗通用事件 Instance { get; private set; }


    #region 常规更新函数
    void Start()
    {
        显示UI管理 = FindObjectOfType<显示UI脚本>();

        // The pool is initialized before any mode branch runs, because damage numbers fetched
        // later come from it.
        ObjectPool.Instance.对象池初始化();
        
        // Test and drill modes spawn both sides at once and start the battle immediately. A
        // countdown of 999 never ticks, so the fight has no time limit.
        if(全局管理脚本.Instance.玩法模式 == "测试模式" || 全局管理脚本.Instance.玩法模式 == "演练模式")
        {
            战斗UI管理脚本.Instance.辅助功能面板.SetActive(true);
            显示UI脚本.Instance.敌方UI面板.SetActive(true);
            Instantiate(Resources.Load<GameObject>("地图（木叶毁灭）"), new Vector3(16.8f, -0.8f, 0), Quaternion.identity);
            角色生成("己方");
            角色生成("敌方");
            战斗倒计时 = 999;
            是否战斗状态 = true;
        }
        else if (全局管理脚本.Instance.玩法模式 == "忍术对战")
        {
            // Only "玩家单人" narrows the horizontal bounds, resets the camera range and switches
            // icons. "人机单人" only loads a different map.
            if (全局管理脚本.Instance.玩法模式细分 == "玩家单人")
            {
                Instantiate(Resources.Load<GameObject>("地图（学校）"), new Vector3(0, 5.51f, 0), Quaternion.identity);
                地图x轴边缘 = new float[] { -12, 12 };
                Camera.main.GetComponent<镜头跟随脚本>().重设镜头范围(0, 0, 2, 2);
                显示UI脚本.Instance.敌方UI面板.SetActive(true);
                显示UI脚本.Instance.图标显示模式("电脑");
            }
            else if (全局管理脚本.Instance.玩法模式细分 == "人机单人")
            {
                Instantiate(Resources.Load<GameObject>("地图（峡谷）"), new Vector3(0, 4.9f, 0), Quaternion.identity);
            }

           
            // Fighters are spawned by this coroutine after a delay rather than here. The battle
            // flag stays false until the intro finishes.
            StartCoroutine(战斗初始化in对战());
        }

        else if (全局管理脚本.Instance.玩法模式 == "忍界大战")
        {
            Instantiate(Resources.Load<GameObject>("地图（森林）"), new Vector3(0, 0, 0), Quaternion.identity);
            // In this mode only the player side is spawned here. Enemies arrive as waves from
            // 忍界大战刷怪.
            角色生成("己方");
            显示UI脚本.Instance.敌方状态面板.SetActive(false);
            忍战模式面板.SetActive(true);
            StartCoroutine(忍界大战初始化());
        }
        
    }
    private void Awake()
    {
        // A second copy destroys its own GameObject and keeps the first Instance. Setting Instance
        // in Awake makes it available to other scripts' Start.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    void Update()
    {
        #region 通用按键
        // Input and all four timers only advance while the battle is active. The timers use scaled
        // Time.deltaTime, so they freeze while Time.timeScale is 0.
        if (是否战斗状态)
        {
            按键检测();


            if (战斗倒计时 < 999 && 战斗倒计时 > 0)
            {
                战斗倒计时 -= Time.deltaTime;

                // Rounding up keeps the display from showing 0 early. For example, 59.3 seconds
                // displays as "60".
                战斗倒计时文本.text = Mathf.Ceil(战斗倒计时).ToString();

                if (战斗倒计时 <= 0)
                {
                    // The value is clamped to 0, so the range check above fails on later frames
                    // and 战斗结束 is reached once from this path.
                    战斗倒计时 = 0;
                    战斗结束();
                }
            }

            if (战斗时停 && 时停计时 > 0)
            {
                时停计时 -= Time.deltaTime;

                if (时停计时 <= 0)
                {
                    时停计时 = 0;
                    战斗时停 = false;
                }
            }

            if (时间缓速 && 时缓计时 > 0)
            {
                时缓计时 -= Time.deltaTime;

                if (时缓计时 <= 0)
                {
                    时缓计时 = 0;
                    时间缓速 = false;
                    时缓尺度 = 1f;
                    // Expiry restores normal game speed directly.
                    Time.timeScale = 1;
                }
            }

            if (是否视角缩放 && 视角缩放计时 > 0)
            {
                视角缩放计时 -= Time.deltaTime;

                if (视角缩放计时 <= 0)
                {
                    视角缩放计时 = 0;
                    是否视角缩放 = false;
                    视角缩放倍数 = 1f;
                    // Ending a zoom snaps the camera back to 原始镜头大小 and resets the multiplier that
                    // shake uses.
                    Camera.main.orthographicSize = 原始镜头大小;
                }
            }
        }
        #endregion

    }
    #endregion

    #region 各类功能函数
    /// <summary>
    /// Input.GetKey is true on every frame a key is held, so each skill method is called every
    /// frame until release. Both sides are polled from the same keyboard, and each acts on the
    /// Character reference stored in 全局管理脚本.
    /// </summary>
    public void 按键检测()
    {
        if (Input.GetKey(全局管理脚本.Instance.己方普攻))
        {
            全局管理脚本.Instance.己方角色实例.使用普攻();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方一技能))
        {
            全局管理脚本.Instance.己方角色实例.使用一技能();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方二技能))
        {
            全局管理脚本.Instance.己方角色实例.使用二技能();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方秘卷))
        {
            全局管理脚本.Instance.己方角色实例.使用秘卷();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方通灵))
        {
            全局管理脚本.Instance.己方角色实例.使用通灵();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方替身))
        {
            全局管理脚本.Instance.己方角色实例.使用替身();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方奥义))
        {
            全局管理脚本.Instance.己方角色实例.使用奥义();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方子技能一))
        {
            全局管理脚本.Instance.己方角色实例.使用子技能一();
        }
        if (Input.GetKey(全局管理脚本.Instance.己方子技能二))
        {
            全局管理脚本.Instance.己方角色实例.使用子技能二();
        }



        // The enemy-side bindings drive 敌方角色实例 the same way, so two players can share one
        // keyboard.
        if (Input.GetKey(全局管理脚本.Instance.敌方普攻))
        {
            全局管理脚本.Instance.敌方角色实例.使用普攻();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方一技能))
        {
            全局管理脚本.Instance.敌方角色实例.使用一技能();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方二技能))
        {
            全局管理脚本.Instance.敌方角色实例.使用二技能();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方秘卷))
        {
            全局管理脚本.Instance.敌方角色实例.使用秘卷();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方通灵))
        {
            全局管理脚本.Instance.敌方角色实例.使用通灵();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方替身))
        {
            全局管理脚本.Instance.敌方角色实例.使用替身();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方奥义))
        {
            全局管理脚本.Instance.敌方角色实例.使用奥义();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方子技能一))
        {
            全局管理脚本.Instance.敌方角色实例.使用子技能一();
        }
        if (Input.GetKey(全局管理脚本.Instance.敌方子技能二))
        {
            全局管理脚本.Instance.敌方角色实例.使用子技能二();
        }
    }
    /// <summary>
    /// Takes a pooled instance, moves it to the hit point, then hands it the value, the owning side
    /// and the crit flag.
    /// </summary>
    public void 生成伤害跳字(int 伤害值, Vector2 生成位置, string 归属,bool 是否暴击)
    {
        var 跳字 = ObjectPool.Instance.GetObject(伤害跳字预制体);
        跳字.transform.position = 生成位置;
        跳字.GetComponent<伤害跳字>().初始化(伤害值, 归属, 是否暴击);
    }
    /// <summary>
    /// Healing reuses the damage prefab through the single-argument 初始化 overload.
    /// </summary>
    public void 生成恢复跳字(int 恢复值, Vector2 生成位置)
    {
        var 跳字 = ObjectPool.Instance.GetObject(伤害跳字预制体);
        跳字.transform.position = 生成位置;
        跳字.GetComponent<伤害跳字>().初始化(恢复值);
    }
    /// <summary>
    /// 显示UI管理 is found in Start, so these forwarders rely on Start having run first.
    /// </summary>
    public void 显示UI更新()
    {
        显示UI管理.状态UI更新();
    }
    public void 保护值UI更新(string 归属,int 保护等级)
    {
        显示UI管理.保护值UI更新(归属, 保护等级);
    }
    public void 连击统计更新(string 归属)
    {
        显示UI管理.连击统计更新(归属);
    }
    /// <summary>
    /// A request made while a shake is running is dropped, not queued. The coroutine sets and
    /// clears 是否正在抖动.
    /// </summary>
    public void 屏幕抖动(string 抖动类型 = "单次", int 抖动参数 = 1)
    {
        if (!是否正在抖动)
        {
            StartCoroutine(屏幕抖动协程(抖动类型, 抖动参数));
        }
    }
    /// <summary>
    /// Zooms immediately and arms the timer that Update uses to restore the size. For example,
    /// (0.8, 1.5) shows size 6.4 for 1.5 seconds of scaled time, then 8 again.
    /// </summary>
    public void 视野缩放(float 缩放倍数,float 缩放恢复时间)
    {
        视角缩放计时 = 缩放恢复时间;
        视角缩放倍数 = 缩放倍数;
        Camera.main.orthographicSize = 原始镜头大小 * 缩放倍数;
        是否视角缩放 = true;

    }
    public void 镜头特写(Vector3 位置,float 速度,float 时间)
    {
        Camera.main.GetComponent<镜头跟随脚本>().镜头特写(位置, 速度, 时间);
    }
    /// <summary>
    /// The zoom lasts as long as the close-up, so both end together.
    /// </summary>
    public void 镜头特写(Vector3 位置, float 速度, float 时间,float 缩放倍数)
    {
        Camera.main.GetComponent<镜头跟随脚本>().镜头特写(位置, 速度, 时间);
        视野缩放(缩放倍数, 时间);
    }
    /// <summary>
    /// An unknown type or 参数 outside 1 to 3 matches no branch and ends without touching the camera
    /// or the shake flag. The waits are about 1/60 s each, so every pulse is very brief.
    /// </summary>
    IEnumerator 屏幕抖动协程(string 类型, int 参数)
    {
        if (类型 == "单次")
        {
            if (参数 == 1)//小抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.0167f);
                // The size includes 视角缩放倍数, so during a zoom of 0.8 a small pulse goes from 6.4 to
                // 6.272 and back.
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.98f;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                是否正在抖动 = false;
            }
            else if (参数 == 2)//中抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.97f;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                是否正在抖动 = false;
            }
            else if (参数 == 3)//大抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.96f;
                yield return new WaitForSeconds(0.0334f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                是否正在抖动 = false;
            }
        }
        if(类型 == "两次")
        {
            if (参数 == 1)//小抖动
            {
                是否正在抖动 = true;
                // Two identical 3% pulses back to back.
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(0.0167f);
                    Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.97f;
                    yield return new WaitForSeconds(0.0167f);
                    Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                }
                是否正在抖动 = false;
            }
            else if (参数 == 2)//中抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.017f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.96f;
                yield return new WaitForSeconds(0.017f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                yield return new WaitForSeconds(0.017f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.97f;
                yield return new WaitForSeconds(0.017f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                是否正在抖动 = false;
            }
            else if (参数 == 3)//大抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.017f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.95f;
                yield return new WaitForSeconds(0.034f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                yield return new WaitForSeconds(0.034f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数 * 0.96f;
                yield return new WaitForSeconds(0.017f);
                Camera.main.orthographicSize = 原始镜头大小 * 视角缩放倍数;
                是否正在抖动 = false;
            }
        }
        // This branch moves the camera position instead of its size. Each step is relative to the
        // current position, and the offsets in each strength cancel out, for example +0.15, −0.15,
        // −0.15, +0.15.
        if(类型 == "上下")
        {
            if (参数 == 1)//小抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y+0.15f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.15f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.15f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.15f, Camera.main.transform.position.z);
                是否正在抖动 = false;
            }
            else if (参数 == 2)//中抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y+0.2f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.2f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.15f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.15f, Camera.main.transform.position.z);
                是否正在抖动 = false;
            }
            else if (参数 == 3)//大抖动
            {
                是否正在抖动 = true;
                yield return new WaitForSeconds(0.0167f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y+0.25f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.035f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.25f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.03f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.2f, Camera.main.transform.position.z);
                yield return new WaitForSeconds(0.035f);
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.2f, Camera.main.transform.position.z);
                是否正在抖动 = false;
            }
        }
    }
    /// <summary>
    /// The close-timer coroutine uses real time, so it still fires after Time.timeScale is set to 0
    /// below. The game freezes for 3 real seconds.
    /// </summary>
    public void 显示奥义图()
    {
        奥义图.gameObject.SetActive(true);
        StartCoroutine(关闭奥义图(3.0f));
        Time.timeScale = 0f;
    }
    IEnumerator 关闭奥义图(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        奥义图.gameObject.SetActive(false);
        // Restores a scale of exactly 1, whatever slow-motion state held before.
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Used by test and drill modes and for revival. Both sides need at least seven lineup entries,
    /// because slots 3 and 6 supply the 秘卷 and 通灵 names and icons. Only the player side is bound to
    /// the camera.
    /// </summary>
    public void 角色生成(string 归属)
    {
        if (归属 == "己方")
        {
            var 角色对象 = Instantiate(全局管理脚本.Instance.己方登场角色, new Vector3(-9, -2, 0), Quaternion.identity);
            角色对象.SetActive(true);
            角色对象.GetComponentInChildren<Character>().角色归属 = 归属;
            Camera.main.GetComponent<镜头跟随脚本>().镜头绑定(角色对象);
            // Storing the instance here is what lets 按键检测 control the new fighter. A revival
            // overwrites it with the fresh copy.
            全局管理脚本.Instance.己方角色实例 = 角色对象.GetComponentInChildren<Character>();
            显示UI脚本.Instance.UI绑定(角色对象.GetComponentInChildren<Character>(), "己方");
            角色对象.GetComponentInChildren<Animator>().Play("出场");
            角色对象.GetComponentInChildren<Character>().绑定秘卷 = 全局管理脚本.Instance.己方阵容数据[3].图标名称;
            角色对象.GetComponentInChildren<Character>().绑定通灵 = 全局管理脚本.Instance.己方阵容数据[6].图标名称;
            显示UI脚本.Instance.秘卷通灵图标更新("己方", 全局管理脚本.Instance.己方阵容数据[3].图标贴图, 全局管理脚本.Instance.己方阵容数据[6].图标贴图);
        }
        else if (归属 == "敌方")
        {
            var 角色对象 = Instantiate(全局管理脚本.Instance.敌方登场角色, new Vector3(9, -2, 0), Quaternion.identity);
            角色对象.SetActive(true);
            角色对象.GetComponentInChildren<Character>().角色归属 = 归属;
            全局管理脚本.Instance.敌方角色实例 = 角色对象.GetComponentInChildren<Character>();
            显示UI脚本.Instance.UI绑定(角色对象.GetComponentInChildren<Character>(), "敌方");
            // Only the enemy side sets the entrance attack state in this variant. The player side
            // only plays the animation.
            角色对象.GetComponentInChildren<Character>().攻击状态 = "出场";
            角色对象.GetComponentInChildren<Animator>().Play("出场");
            角色对象.GetComponentInChildren<Character>().绑定秘卷 = 全局管理脚本.Instance.敌方阵容数据[3].图标名称;
            角色对象.GetComponentInChildren<Character>().绑定通灵 = 全局管理脚本.Instance.敌方阵容数据[6].图标名称;
            显示UI脚本.Instance.秘卷通灵图标更新("敌方", 全局管理脚本.Instance.敌方阵容数据[3].图标贴图, 全局管理脚本.Instance.敌方阵容数据[6].图标贴图);
        }
    }
    /// <summary>
    /// The same spawn as 角色生成, plus battle HP and AI difficulty. Both sides get 对战玩法血量倍率 × 100 HP,
    /// so a multiplier of 30 gives 3000 total and current HP.
    /// </summary>
    public void 角色生成in对战(string 归属)
    {
        if (归属 == "己方")
        {
            var 角色对象 = Instantiate(全局管理脚本.Instance.己方登场角色, new Vector3(-9, -2, 0), Quaternion.identity);
            角色对象.SetActive(true);
            角色对象.GetComponentInChildren<Character>().角色归属 = 归属;
            Camera.main.GetComponent<镜头跟随脚本>().镜头绑定(角色对象);
            全局管理脚本.Instance.己方角色实例 = 角色对象.GetComponentInChildren<Character>();
            角色对象.GetComponentInChildren<Character>().总血量 = 全局管理脚本.Instance.对战玩法血量倍率 * 100;
            角色对象.GetComponentInChildren<Character>().当前血量 = 全局管理脚本.Instance.对战玩法血量倍率 * 100;
            显示UI脚本.Instance.UI绑定(角色对象.GetComponentInChildren<Character>(), "己方");
            角色对象.GetComponentInChildren<Character>().攻击状态 = "出场";
            角色对象.GetComponentInChildren<Animator>().Play("出场");
            角色对象.GetComponentInChildren<Character>().绑定秘卷 = 全局管理脚本.Instance.己方阵容数据[3].图标名称;
            角色对象.GetComponentInChildren<Character>().绑定通灵 = 全局管理脚本.Instance.己方阵容数据[6].图标名称;
            显示UI脚本.Instance.秘卷通灵图标更新("己方", 全局管理脚本.Instance.己方阵容数据[3].图标贴图, 全局管理脚本.Instance.己方阵容数据[6].图标贴图);
        }
        else if (归属 == "敌方")
        {
            var 角色对象 = Instantiate(全局管理脚本.Instance.敌方登场角色, new Vector3(9, -2, 0), Quaternion.identity);
            角色对象.SetActive(true);
            角色对象.GetComponentInChildren<Character>().角色归属 = 归属;
            全局管理脚本.Instance.敌方角色实例 = 角色对象.GetComponentInChildren<Character>();
            角色对象.GetComponentInChildren<Character>().总血量 = 全局管理脚本.Instance.对战玩法血量倍率 * 100;
            角色对象.GetComponentInChildren<Character>().当前血量 = 全局管理脚本.Instance.对战玩法血量倍率 * 100;
            显示UI脚本.Instance.UI绑定(角色对象.GetComponentInChildren<Character>(), "敌方");
            角色对象.GetComponentInChildren<Character>().攻击状态 = "出场";
            角色对象.GetComponentInChildren<Animator>().Play("出场");
            // Any difficulty string other than the two listed leaves the prefab's own 人机难度
            // unchanged.
            if (全局管理脚本.Instance.对战玩法人机难度 == "简单")
            {
                角色对象.GetComponentInChildren<人机控制脚本>().人机难度 = E_人机难度.简单;
            }
            else if (全局管理脚本.Instance.对战玩法人机难度 == "一般")
            {
                角色对象.GetComponentInChildren<人机控制脚本>().人机难度 = E_人机难度.一般;
            }
            角色对象.GetComponentInChildren<Character>().绑定秘卷 = 全局管理脚本.Instance.敌方阵容数据[3].图标名称;
            角色对象.GetComponentInChildren<Character>().绑定通灵 = 全局管理脚本.Instance.敌方阵容数据[6].图标名称;
            显示UI脚本.Instance.秘卷通灵图标更新("敌方", 全局管理脚本.Instance.敌方阵容数据[3].图标贴图, 全局管理脚本.Instance.敌方阵容数据[6].图标贴图);
        }
    }
    /// <summary>
    /// 总血量 is fixed at 10000 while 当前血量 comes from the caller. Every minion is an easy enemy whose
    /// AI is switched on only after the 0.8 s entrance delay in 启动人机.
    /// </summary>
    public void 生成小怪(GameObject 小怪预制体, Vector3 生成位置, int 血量)
    {
        var 小怪 = Instantiate(小怪预制体, 生成位置, Quaternion.identity);
        小怪.SetActive(true);
        小怪.GetComponentInChildren<Character>().总血量 = 10000;
        小怪.GetComponentInChildren<Character>().当前血量 = 血量;
        小怪.GetComponentInChildren<Character>().移动速度 = 10;
        小怪.GetComponentInChildren<人机控制脚本>().人机难度 = E_人机难度.简单;
        小怪.GetComponentInChildren<Character>().角色归属 = "敌方";
        小怪.GetComponentInChildren<Character>().攻击状态 = "出场";
        小怪.GetComponentInChildren<Animator>().Play("出场");
        StartCoroutine(启动人机(小怪));
    }
    public void 输出测试(string s)
    {
        print(s);
    }
    #endregion

    #region 角色状态相关方法
    /// <summary>
    /// The outcome depends on the mode. Test modes respawn the fallen side after 3.2 s. 忍术对战 ends
    /// on any death. 忍界大战 ends only when the player side dies.
    /// </summary>
    public void 角色死亡结算(Character 角色)
    {
        if(全局管理脚本.Instance.玩法模式 =="测试模式" || 全局管理脚本.Instance.玩法模式 == "演练模式")
        {
            StartCoroutine(角色复活(角色.角色归属));
        }
        else if (全局管理脚本.Instance.玩法模式 == "忍术对战" || 全局管理脚本.Instance.玩法模式 == "忍界大战")
        {
            if (全局管理脚本.Instance.玩法模式 == "忍术对战")
            {
                战斗结束();
            }
            else if (全局管理脚本.Instance.玩法模式 == "忍界大战")
            {
                if (角色.角色归属 == "己方")
                {
                    战斗结束();
                }
                else
                {
                    击败白绝数量++;
                    // The heal grows with the kill count after the increment. The 5th kill heals
                    // 200 + 5 × 10 = 250.
                    全局管理脚本.Instance.己方角色实例.血量回复(200 + 击败白绝数量 * 10);
                    忍战模式面板.GetComponentInChildren<TextMeshProUGUI>().text = "击败白绝数量：" + 击败白绝数量.ToString();
                }
            }
        }
        
    }
    /// <summary>
    /// Clearing the flag first stops Update's input and timers and makes the next wave check in
    /// 忍界大战刷怪 stop.
    /// </summary>
    public void 战斗结束()
    {
        是否战斗状态 = false;
        try
        {
            人机控制脚本[] 人机 = FindObjectsOfType<人机控制脚本>();

            for (int i = 0; i < 人机.Count(); i++)
            {
                // Only enemy-side AI is switched off. Controllers bound to the player side keep
                // running.
                if (人机[i].绑定角色.角色归属 == "敌方")
                {
                    人机[i].是否启用人机 = false;
                }
            }
        }
        finally
        {
            战斗UI管理脚本.Instance.过场展示.GetComponent<Image>().sprite = 战斗UI管理脚本.Instance.过场展示.GetComponent<贴图存储脚本>().贴图[1];
            战斗UI管理脚本.Instance.过场展示.GetComponent<Animator>().Play("胜负已分");
            StartCoroutine(结束面板());
        }
        
    }
    #endregion

    #region 协程函数
    /// <summary>
    /// The intro runs 0.5 s, then spawns, then 1.5 s, then the "开始战斗" banner, then 2 s, then the
    /// countdown and battle flag. Keys are ignored for those 4 seconds.
    /// </summary>
    IEnumerator 战斗初始化in对战()
    {
        yield return new WaitForSeconds(0.5f);
        角色生成in对战("己方");
        角色生成in对战("敌方");

        yield return new WaitForSeconds(1.5f);
        战斗UI管理脚本.Instance.过场展示.SetActive(true);
        战斗UI管理脚本.Instance.过场展示.GetComponent<Animator>().Play("开始战斗");

        yield return new WaitForSeconds(2f);
        战斗倒计时 = 全局管理脚本.Instance.对战玩法战斗时间;
        是否战斗状态 = true;
        if (全局管理脚本.Instance.玩法模式细分 == "人机单人")
        {
            // This takes the AI controller with GetComponent on the Character's own GameObject,
            // not from its children.
            全局管理脚本.Instance.敌方角色实例.GetComponent<人机控制脚本>().是否启用人机 = true;
        }

    }
    /// <summary>
    /// The countdown of 999 gives this mode no time limit. It ends through death or the wave cap
    /// instead.
    /// </summary>
    IEnumerator 忍界大战初始化()
    {
        yield return new WaitForSeconds(1.5f);
        战斗UI管理脚本.Instance.过场展示.SetActive(true);
        战斗UI管理脚本.Instance.过场展示.GetComponent<Animator>().Play("开始战斗");

        yield return new WaitForSeconds(2f);
        战斗倒计时 = 999;
        是否战斗状态 = true;

        StartCoroutine(忍界大战刷怪());
    }
    /// <summary>
    /// Spawns one wave based on 击败白绝数量, waits 8 s, then starts a new copy of itself. The battle
    /// flag is checked only at the start of each run. With 12 kills the "≤ 20" tier spawns two 1500
    /// HP minions at x = 10, one with y in [−2, −0.5] and one in [−3.5, −2].
    /// </summary>
    IEnumerator 忍界大战刷怪()
    {
        if (是否战斗状态)
        {
            if (击败白绝数量 <= 5)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2, 0), 1000);
            }
            else if (击败白绝数量 <= 10)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(-1.5f, 1.5f), 0), 1300);
            }
            else if (击败白绝数量 <= 20)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(0, 1.5f), 0), 1500);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(-1.5f, 0), 0), 1500);
            }
            else if (击败白绝数量 <= 30)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(0, 1.5f), 0), 1800);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(-1.5f, 0), 0), 1800);
            }
            else if (击败白绝数量 <= 50)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(0, 2f), 0), 2000);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(-2f, 0), 0), 2000);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(-10, -2 + UnityEngine.Random.Range(-2f, 2f), 0), 2000);
            }
            else if (击败白绝数量 <= 70)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(0, 2f), 0), 2300);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(-2f, 0), 0), 2300);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(-10, -2 + UnityEngine.Random.Range(-2f, 2f), 0), 2300);
            }
            else if (击败白绝数量 <= 90)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(0, 2f), 0), 2600);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(10, -2 + UnityEngine.Random.Range(-2f, 0), 0), 2600);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(-10, -2 + UnityEngine.Random.Range(0, 2f), 0), 2600);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(-10, -2 + UnityEngine.Random.Range(-2f, 0), 0), 2600);
            }
            else if (击败白绝数量 < 100)
            {
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(UnityEngine.Random.Range(-10f, 10f), -2 + UnityEngine.Random.Range(0, 2f), 0), 3000);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(UnityEngine.Random.Range(-10f, 10f), -2 + UnityEngine.Random.Range(-2f, 0), 0), 3000);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(UnityEngine.Random.Range(-10f, 10f), -2 + UnityEngine.Random.Range(-2f, 2f), 0), 3000);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(UnityEngine.Random.Range(-10f, 10f), -2 + UnityEngine.Random.Range(0, 2f), 0), 3000);
                生成小怪(Resources.Load<GameObject>("白绝"), new Vector3(UnityEngine.Random.Range(-10f, 10f), -2 + UnityEngine.Random.Range(-2f, 0), 0), 3000);
            }
            else
            {
                战斗结束();
            }


            yield return new WaitForSeconds(8);

            StartCoroutine(忍界大战刷怪());
        }
        else
        {
            yield return 0;
        }
    }
    /// <summary>
    /// Respawns through 角色生成, so the revived fighter gets new lineup bindings and, on the player
    /// side, the camera.
    /// </summary>
    IEnumerator 角色复活(string 归属)
    {
        yield return new WaitForSeconds(3.2f);
        角色生成(归属);
    }
    /// <summary>
    /// Waits for the result banner before showing the end panel.
    /// </summary>
    IEnumerator 结束面板()
    {
        yield return new WaitForSeconds(2.5f);
        战斗UI管理脚本.Instance.战斗结束面板.SetActive(true);
    }
    /// <summary>
    /// Enabling the AI later lets the minion's entrance play before it starts acting.
    /// </summary>
    IEnumerator 启动人机(GameObject 角色)
    {
        yield return new WaitForSeconds(0.8f);
        角色.GetComponentInChildren<人机控制脚本>().是否启用人机 = true;
    }

    #endregion
}
