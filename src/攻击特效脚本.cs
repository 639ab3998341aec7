/*
 * Drives an attack effect that rides on a separate base object (特效底座). Each frame, Move shifts the
 * base horizontally and the effect itself vertically until set distances are covered, optionally
 * clamped to the map edges held by 战斗通用事件. 初始化 must run first: it records start positions and
 * halts both motions, and 水平移动 and 竖直移动 restart them. Subclasses override B动画事件 to spawn hit boxes
 * and grab boxes on given animation frames, and override 命中回调 and 抓取回调 to react to hits. Visuals
 * and sounds come from ObjectPool, and removal pushes the base, not this object, back to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class 攻击特效脚本 : MonoBehaviour
{
    public Character 绑定角色;//绑定角色
    public GameObject 特效底座;//特效横向移动
    public string 归属;
    public string 特殊功能;//当前特效资源特殊功能，如控制输入、隐匿等
    public string 当前动画名;
    public int 攻击方向;
    public int 特殊序号;//某些动作需要多个攻击框时用到
    public Animator 特效动画;

    [Header("移动相关")]
    public float 水平移动速度;
    public float 水平移动距离;
    public float 初始水平位置;
    public float 竖直移动速度;
    public float 竖直移动距离;
    public float 初始竖直位置;
    public BoxCollider2D 底座碰撞;//用于落地检测
    public float 下落速度;//用于模拟自然重力下落
    public float 下落加速度 = -20f;
    public bool 是否落地;
    public bool 是否停止移动;
    public bool 特效限位;
    /// <summary>
    /// Extra distance allowed past each x edge of the map when 特效限位 is on; 0 stops the base exactly
    /// at the edge.
    /// </summary>
    public float 特效限位裕度 = 0f;

    //特效预制体部分

    public GameObject 攻击框预制体;
    public GameObject 抓取框预制体;//抓取框预制体
    public GameObject 音频播放器预制体;
    public List<GameObject> 通用特效预制体;

    [Header("特殊赋值部分")]
    //音频相关

    public List<AudioClip> 特效音频;
    public List<AudioClip> 命中音效;

    void Start()
    {
        特效动画 = GetComponent<Animator>();
    }
    void Update()
    {
        Move();
        当前动画名 = 特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name;
    }

    public void Move()
    {
        // With 特效限位 on, the base is clamped to x edges widened by 特效限位裕度 and to the plain y edges,
        // and touching an x limit ends horizontal travel.
        if (特效限位)
        {
            if (特效底座.transform.position.x <= 战斗通用事件.Instance.地图x轴边缘[0] - 特效限位裕度 || 特效底座.transform.position.x >= 战斗通用事件.Instance.地图x轴边缘[1] + 特效限位裕度)
            {
                是否停止移动 = true;
            }

            特效底座.transform.position = new Vector3(Mathf.Clamp(特效底座.transform.position.x, 战斗通用事件.Instance.地图x轴边缘[0] - 特效限位裕度, 战斗通用事件.Instance.地图x轴边缘[1] + 特效限位裕度), Mathf.Clamp(特效底座.transform.position.y, 战斗通用事件.Instance.地图y轴边缘[0], 战斗通用事件.Instance.地图y轴边缘[1]));

        }

        //水平移动

        if (!是否停止移动)
        {

            // The step is speed × direction × deltaTime, so an 攻击方向 of -1 moves left; z is forced
            // to 0.
            特效底座.transform.position = new Vector3(特效底座.transform.position.x + 水平移动速度 * 攻击方向 * Time.deltaTime, 特效底座.transform.position.y, 0);

            // Travel is measured from 初始水平位置 after the step, so the last frame may overshoot
            // slightly; e.g. distance 4.5 at speed 8 stops after about 0.56 s.
            if (Mathf.Abs(特效底座.transform.position.x - 初始水平位置) >= 水平移动距离)
            {
                是否停止移动 = true;
            }

        }

        //竖直移动
        if (!是否落地)
        {


            // The effect's own y moves while its x is snapped to the base's x, so vertical travel
            // stays above the base.
            transform.position = new Vector3(特效底座.transform.position.x, transform.position.y + 竖直移动速度 * Time.deltaTime, 0);

            // Setting 是否落地 here only marks vertical travel as finished.
            if (Mathf.Abs(transform.position.y - 初始竖直位置) >= 竖直移动距离)
            {
                是否落地 = true;
            }
        }
    }

    //以下均为普通特效函数

    public void 初始化(Character 绑定角色, string 归属, int 攻击方向, string 特殊功能, int 特殊序号)
    {
        this.绑定角色 = 绑定角色;
        this.攻击方向 = 攻击方向;
        this.归属 = 归属;
        this.特殊功能 = 特殊功能;
        this.特殊序号 = 特殊序号;

        // The effect is aligned onto the base before the start points are recorded, so both later
        // distance checks start from the same spot.
        transform.position = new Vector3(特效底座.transform.position.x, 特效底座.transform.position.y, 0);

        初始水平位置 = 特效底座.transform.position.x;
        初始竖直位置 = transform.position.y;

        // Both flags start true, so nothing moves until 水平移动 or 竖直移动 is called.
        是否落地 = true;
        是否停止移动 = true;
    }
    public void 水平移动(float 移动距离, float 移动速度)
    {
        水平移动距离 = 移动距离;
        水平移动速度 = 移动速度;
        // Resets the start point, so each call measures its distance from where the base is now,
        // not from where 初始化 left it.
        初始水平位置 = 特效底座.transform.position.x;
        是否停止移动 = false;
    }
    public void 竖直移动(float 移动距离, float 移动速度)
    {
        竖直移动距离 = 移动距离;
        竖直移动速度 = 移动速度;
        初始竖直位置 = transform.position.y;
        是否落地 = false;

    }
    public void 斜向移动(float 移动距离, float 移动速度, float 移动角度)
    {




    }
    public void 特效滞空(float 移动距离)
    {
        // A one-off y shift that leaves 初始竖直位置 alone, so during a vertical move it counts toward
        // 竖直移动距离.
        transform.position = new Vector3(transform.position.x, transform.position.y + 移动距离, 0);
    }

    /// <summary>
    /// Empty hook; subclasses choose what to spawn from the current clip name and the frame number
    /// passed in.
    /// </summary>
    protected virtual void B动画事件(int 触发帧)
    {

    }
    public void 对象池销毁()
    {
        // Returns the base object to the pool rather than this component's own GameObject.
        ObjectPool.Instance.PushObject(特效底座);

    }



    public void 生成攻击框(Vector2 生成位置, string 跟随类型, Vector2 攻击框大小, string 说明, Character 绑定角色, 攻击特效脚本 绑定特效, float[] 对空范围, float 持续时间, int 攻击伤害, int 攻击强度, string 给豆类型, string 对浮空效果, float 对浮空参数, string 对浮空受击动作, string 对站立效果, float 对站立参数, string 对站立受击动作, string 对躺地效果, float 对躺地参数, string 对躺地受击动作, string 对抓取效果, float 对抓取参数, string 对抓取受击动作, string 破抓标志, string 击退效果, int 击退强度, int 击退方向, float 击退速度, float 击退阻力, string 吸附效果, float 吸附水平位置, float 卡肉时间, float 自身卡肉时间, string 抖动类型, int 抖动参数, int 命中音效索引, string 命中特效类型, int 命中特效参数, string 命中滤镜 = "暂无",string 命中回调 = "暂无")
    {






        // Boxes are instantiated fresh, not pooled. Their z comes from the base so they share its
        // depth.
        GameObject 绑定攻击框 = Instantiate(攻击框预制体, new Vector3(生成位置.x, 生成位置.y, 特效底座.transform.position.z), Quaternion.identity);

        攻击框 攻击框脚本 = 绑定攻击框.GetComponent<攻击框>();

        // Only the exact string 跟随底座 parents the box to the base; any other value leaves it
        // standing where it was spawned.
        if (跟随类型 == "跟随底座")
        {
            绑定攻击框.transform.parent = 特效底座.transform;
        }

        // Scale is set after parenting, so for a following box the size is relative to the base's
        // scale.
        绑定攻击框.transform.localScale = new Vector3(攻击框大小.x, 攻击框大小.y, 1);

        // Every remaining argument is handed unchanged to 攻击框.初始化, along with the effect passed as
        // 绑定特效.
        攻击框脚本.初始化(说明, 绑定角色, 绑定特效, 对空范围, 持续时间, 攻击伤害, 攻击强度, 给豆类型, 对浮空效果, 对浮空参数, 对浮空受击动作, 对站立效果, 对站立参数, 对站立受击动作, 对躺地效果, 对躺地参数, 对躺地受击动作, 对抓取效果, 对抓取参数, 对抓取受击动作, 破抓标志, 击退效果, 击退强度, 击退方向, 击退速度, 击退阻力, 吸附效果, 吸附水平位置, 卡肉时间, 自身卡肉时间, 抖动类型, 抖动参数, 命中音效索引, 命中特效类型, 命中特效参数, 命中滤镜,命中回调);
    }

    public void 生成抓取框(Vector2 生成位置, string 跟随类型, Vector2 攻击框大小, string 说明, Character 绑定角色, 攻击特效脚本 绑定特效, float[] 对空范围, float 持续时间, int 攻击伤害, int 攻击强度, string 给豆类型, bool 抓取是否对地, string 抓取标志, string 对抓取效果, float 抓取高度, string 对抓取受击动作, float 抓取时间, string 破抓标志, float 抓取水平偏移, string 击退效果, int 击退强度, int 击退方向, float 击退速度, float 击退阻力, float 卡肉时间, float 自身卡肉时间, string 抖动类型, int 抖动参数, int 命中音效索引, string 命中特效类型, int 命中特效参数, string 命中滤镜,string 命中回调,string 抓取回调)
    {
        // Same flow as 生成攻击框 but for 抓取框, whose extra 抓取回调 string is passed through as well.
        GameObject 绑定抓取框 = Instantiate(抓取框预制体, new Vector3(生成位置.x, 生成位置.y, 特效底座.transform.position.z), Quaternion.identity);

        抓取框 抓取框脚本 = 绑定抓取框.GetComponent<抓取框>();

        if (跟随类型 == "跟随底座")
        {
            绑定抓取框.transform.parent = 特效底座.transform;
        }

        绑定抓取框.transform.localScale = new Vector3(攻击框大小.x, 攻击框大小.y, 1);

        抓取框脚本.初始化(说明, 绑定角色, 绑定特效, 对空范围, 持续时间, 攻击伤害, 攻击强度, 给豆类型, 抓取是否对地, 抓取标志, 对抓取效果, 抓取高度, 对抓取受击动作, 抓取时间, 破抓标志, 抓取水平偏移, 击退效果, 击退强度, 击退方向, 击退速度, 击退阻力, 卡肉时间, 自身卡肉时间, 抖动类型, 抖动参数, 命中音效索引, 命中特效类型, 命中特效参数, 命中滤镜, 命中回调,抓取回调);
    }
    public virtual void 命中回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {


    }
    public virtual void 抓取回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {


    }
    public void 特效转阶段(string 动画, int 动画帧)
    {
        // Takes the first controller clip with a matching name; if none matches, the animation is
        // left unchanged.
        foreach (AnimationClip clip in 特效动画.runtimeAnimatorController.animationClips)
        {

            if (clip.name == 动画)
            {
                // 动画帧 is an int but frameRate is a float, so the division is floating; e.g. frame
                // 7 of a 12 fps, 1 s clip gives about 0.58.
                float newNormalizedTime = 动画帧 / clip.frameRate / clip.length;


                特效动画.Play(动画, 0, newNormalizedTime);
                return;
            }

        }
    }
    protected void 生成纯特效(GameObject 特效,Vector2 生成位置,Vector2 生成大小,int 水平方向,string 动画,string 跟随类型)
    {
        GameObject 绑定特效 = ObjectPool.Instance.GetObject(特效);
        绑定特效.transform.position = new Vector3(生成位置.x,生成位置.y,0);

        if (跟随类型 == "跟随底座")
        {
            绑定特效.transform.parent = 特效底座.transform;
        }

        // The prefab's scale is stored before scaling so 纯特效脚本.对象池销毁 can restore it; e.g. (1,1)
        // scaled by (2,2) becomes (2,2) and returns to (1,1).
        绑定特效.GetComponent<纯特效脚本>().原始大小 = 绑定特效.transform.localScale;
        绑定特效.transform.localScale = new Vector3(绑定特效.transform.localScale.x * 生成大小.x, 绑定特效.transform.localScale.y * 生成大小.y, 1);

        绑定特效.GetComponent<Animator>().Play(动画);

        // -1 turns the effect around the y axis; any value other than -1 or 1 leaves whatever
        // rotation the pooled object already had.
        if(水平方向 == -1 )
        {
            绑定特效.transform.rotation = new Quaternion(0,180,0,0);
        }
        else if(水平方向 == 1)
        {
            绑定特效.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
    }

    public void 播放音效(int 音频索引)
    {

        // An index at or past the end of 特效音频 plays nothing.
        if(特效音频.Count>音频索引)
        {
            GameObject 绑定音频 = ObjectPool.Instance.GetObject(音频播放器预制体);
            AudioSource 音频播放器 = 绑定音频.GetComponent<AudioSource>();
            音频播放器.clip = 特效音频[音频索引];
            音频播放器.Play();

            // The pooled player's 音频销毁脚本 is switched on anew each time the player is reused.
            绑定音频.GetComponent<音频销毁脚本>().enabled = true;
        }

    }

    /// <summary>
    /// A one-argument call picks the first overload, since C# prefers the candidate with no omitted
    /// optional parameters. This overload sets the volume before playing.
    /// </summary>
    public void 播放音效(int 音频索引,float 音量=1f)
    {

        if (特效音频.Count > 音频索引)
        {
            GameObject 绑定音频 = ObjectPool.Instance.GetObject(音频播放器预制体);
            AudioSource 音频播放器 = 绑定音频.GetComponent<AudioSource>();
            音频播放器.volume = 音量;
            音频播放器.clip = 特效音频[音频索引];
            音频播放器.Play();

            绑定音频.GetComponent<音频销毁脚本>().enabled = true;
        }

    }


    /// <summary>
    /// Waits in scaled game time, then jumps to the given frame of the named clip.
    /// </summary>
    protected IEnumerator 动画切换协程(string 动画名,int 动画帧,float time)
    {
        yield return new WaitForSeconds(time);
        特效转阶段(动画名,动画帧);

    }
    protected IEnumerator 定时销毁协程(float time)
    {
        yield return new WaitForSeconds(time);
        对象池销毁();

    }





}
