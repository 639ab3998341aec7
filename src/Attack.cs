/*
 * Attack hitbox that collects opposing characters entering its 2D trigger and periodically runs a
 * hit check on every listed one that is not invincible. The check 攻击命中判定 is virtual and empty
 * here, so hits only take effect where it is overridden; an override can call one of the protected
 * effect helpers. Each helper applies damage, grants skill points, updates the combo count, shakes
 * the screen, plays sound and spawns effects, then usually drops the enemy from allEnemys. Sound
 * and callbacks go to 绑定特效 when set, otherwise to 绑定角色.
 */
using System.Collections.Generic;
using UnityEngine;

public class Attack : MonoBehaviour
{
    [Header("绑定角色")]
    public string 说明;
    public Character 绑定角色;            // 本攻击框绑定的角色，用于生成攻击的角色
    /// <summary>
    /// When both are set, this takes priority over 绑定角色 for hit sounds and hit or grab callbacks.
    /// </summary>
    public 攻击特效脚本 绑定特效;         // 本攻击框绑定的特效，用于生成攻击的特效

    [Header("碰撞检测")]
    public List<Character> allEnemys = new List<Character>();
    public BoxCollider2D 碰撞组件;        //检测碰撞范围
    public float 持续时间;
    public int 攻击伤害;                  //一段连击所造成的伤害

    private float checkInterval = 0.08f;
    /// <summary>
    /// Starting at 0.05 against a 0.08 interval makes the first check run after about 0.03 s of
    /// accumulated time. Later checks come about every 0.08 s, at frame granularity, because the
    /// overshoot is discarded on reset.
    /// </summary>
    private float curTime = 0.05f;
    [Header("攻击效果")]
    public float[] 对空范围 = new float[2];      //对空中倒地的敌人造成判定的范围
    public string 对浮空效果;                   //第一段判定所造成的效果
    public int 攻击强度;                        //建议小于等于 5 ， 0弱 1中 2强 3超强 4霸体
    public float 对浮空参数;
    public string 对浮空受击动作;
    public string 给豆类型;
    public string 对站立效果;                     //落地攻击时才会生效
    public float 对站立参数;
    public string 对站立受击动作;
    public string 对躺地效果;                     //落地攻击时才会生效
    public float 对躺地参数;
    public string 对躺地受击动作;
    public float 抓取高度;
    /// <summary>
    /// "暂无" works as a "none" marker here and in the callback fields; comparisons against it decide
    /// whether damage and callbacks run.
    /// </summary>
    public string 对抓取效果 = "暂无";            //消耗右键抓取效果
    public string 对抓取受击动作;
    public string 抓取效果;
    public bool 抓取是否对地;
    public float 抓取时间;
    public string 抓取标志;
    public string 破抓标志;
    public float 抓取水平偏移;
    public int 抓取偏移方向;                      // - 1 表示向左移 ，  1 表示向右移 
    public string 击退效果;                       //决定player攻击的击退效果
    public int 击退强度;
    public int 击退方向;                        //-1 为左 , 1 为右
    public float 击退距离;
    public float 击退速度;
    public float 击退阻力;
    public string 吸附效果;                       //位置吸附效果
    public float 吸附水平位置;                    // 吸附水平位置象限 正右负左
    public float 卡肉时间;                        //造成，游戏卡肉效果时长
    public float 自身卡肉时间;
    public string 抖动类型;

    [Header("命中特效")]
    public GameObject[] 命中特效集 = new GameObject[3];
    public string 命中特效类型;
    public int 命中特效参数;
    public string 命中滤镜;
    public GameObject 音频播放器预制体;

    public int 抖动参数;
    public int 命中音效索引;
    public string 命中回调 = "暂无";
    public string 抓取回调 = "暂无";

    public Transform 攻击框位置;
    public void 初始化()
    {

    }
    private void Update()
    {

        if (allEnemys != null)
        {
            curTime += Time.deltaTime;
            if (curTime >= checkInterval)
            {
                curTime = 0;
                // Enemies are checked from the last index down, so a hit handler removing one from
                // allEnemys skips none. An enemy is hit once and then only again if it re-enters
                // the trigger.
                for (int i = allEnemys.Count - 1; i >= 0; i--)      //对container里的每个敌人检测伤害
                {
                    //对不是处于无敌状态的敌人造成伤害
                    if (allEnemys[i].是否无敌 == false)
                    {
                        //伤害判定
                        攻击命中判定(allEnemys[i]);
                    }
                }

            }
        }
    }
    /// <summary>攻击的命中判定</summary>
    public virtual void 攻击命中判定(Character 敌人)
    {

    }
    /// <summary>
    /// Applies damage and feedback with no movement, hit-stop, filter or callback, then always
    /// removes the enemy so it cannot be hit again until it re-enters.
    /// </summary>
    protected void 仅伤害效果(Character 敌人)
    {
        敌人.伤害结算(攻击伤害, 绑定角色.暴击率, 绑定角色.暴击倍率);
        给豆判定(给豆类型);
        战斗通用事件.Instance.连击统计更新(敌人.角色归属);
        战斗通用事件.Instance.屏幕抖动(抖动类型, 抖动参数);
        播放命中音效(命中音效索引);
        生成命中特效(敌人, 命中特效类型, 0.5f);
        allEnemys.Remove(敌人);
    }
    /// <summary>
    /// Any value other than "暂无" applies damage, self hit-stop, filter and sound before the branch
    /// below. Only the four named effects remove the enemy from allEnemys. A "暂无" effect matches
    /// none of them, so nothing happens and the enemy stays listed.
    /// </summary>
    protected void 通用攻击效果(Character 敌人, string 攻击效果, float 攻击效果参数, string 受击动作)
    {
        if (攻击效果 != "暂无")
        {
            敌人.伤害结算(攻击伤害, 绑定角色.暴击率, 绑定角色.暴击倍率);
            给豆判定(给豆类型);
            绑定角色.自身卡肉(自身卡肉时间);          //自身卡肉
            战斗通用事件.Instance.连击统计更新(敌人.角色归属);
            战斗通用事件.Instance.屏幕抖动(抖动类型, 抖动参数);
            生成命中滤镜(敌人, 命中滤镜);       //追加卡肉当前帧滤镜效果
            播放命中音效(命中音效索引);
            if (命中回调 != "暂无")
            {
                if (绑定特效 != null)
                {
                    绑定特效.命中回调(命中回调, 绑定角色, 敌人);
                }
                else if (绑定角色 != null)
                {
                    绑定角色.命中回调(命中回调, 绑定角色, 敌人);
                }
            }
        }
        if (攻击效果 == "击飞")
        {
            if (卡肉时间 > 0)
            {
                敌人.卡肉(卡肉时间);
            }
            敌人.击飞(攻击强度, 攻击效果参数, 受击动作);
            // Pulls the enemy toward a point offset horizontally from the hitbox by 吸附水平位置, before
            // the knockback is applied.
            敌人.吸附(击退强度, 吸附效果, 攻击框位置.position.x + 吸附水平位置, 攻击框位置.position.y);
            敌人.击退(击退效果, 击退强度, 击退方向, 击退速度, 击退阻力);
            生成命中特效(敌人, 命中特效类型, 0.5f);
            allEnemys.Remove(敌人);
        }
        else if (攻击效果 == "僵直")
        {
            if (卡肉时间 > 0)
            {
                敌人.卡肉(卡肉时间);
            }
            // The stun length has the hit-stop time subtracted. For example, a parameter of 0.5
            // with 卡肉时间 0.1 gives 僵直 0.4.
            敌人.僵直(攻击强度, 攻击效果参数 - 卡肉时间,受击动作);
            敌人.吸附(击退强度, 吸附效果, 攻击框位置.position.x + 吸附水平位置, 攻击框位置.position.y);
            敌人.击退(击退效果, 击退强度, 击退方向, 击退速度, 击退阻力);
            生成命中特效(敌人, 命中特效类型, 2.5f);
            allEnemys.Remove(敌人);
        }
        else if (攻击效果 == "触地")
        {
            // Only lying enemies get the hit-stop, stun and knockback. Others have already taken
            // damage above and are simply removed.
            if (敌人.受击状态 == "躺地")
            {
                if (卡肉时间 > 0)
                {
                    敌人.卡肉(卡肉时间);
                }
                // A lying enemy that cannot stand up is still pulled and knocked back, but it gets
                // no stun.
                if (敌人.是否可起立)
                {
                    敌人.僵直(攻击强度, 攻击效果参数 - 卡肉时间, 受击动作);
                }
                敌人.吸附(击退强度, 吸附效果, 攻击框位置.position.x + 吸附水平位置, 攻击框位置.position.y);
                敌人.击退(击退效果, 击退强度, 击退方向, 击退速度, 击退阻力);
                生成命中特效(敌人, 命中特效类型, 2.5f);
            }
            allEnemys.Remove(敌人);
        }
        else if (攻击效果 == "浮空")
        {
            if (卡肉时间 > 0)
            {
                敌人.卡肉(卡肉时间);
            }
            敌人.浮空(攻击强度, 攻击效果参数,受击动作);
            敌人.吸附(击退强度, 吸附效果, 攻击框位置.position.x + 吸附水平位置, 攻击框位置.position.y);
            敌人.击退(击退效果, 击退强度, 击退方向, 击退速度, 击退阻力);
            生成命中特效(敌人, 命中特效类型, 0.5f);
            allEnemys.Remove(敌人);
        }

    }
    /// <summary>
    /// Same damage flow as 通用攻击效果, but without self hit-stop. Grab callbacks fire only for targets
    /// whose 霸体等级 is 2 or less.
    /// </summary>
    protected void 抓取攻击效果(Character 敌人, string 攻击效果, float 攻击效果参数, string 受击动作)
    {
        if (攻击效果 != "暂无")
        {
            敌人.伤害结算(攻击伤害, 绑定角色.暴击率, 绑定角色.暴击倍率);
            给豆判定(给豆类型);
            战斗通用事件.Instance.连击统计更新(敌人.角色归属);
            战斗通用事件.Instance.屏幕抖动(抖动类型, 抖动参数);
            生成命中滤镜(敌人, 命中滤镜);       //追加卡肉当前帧滤镜效果
            播放命中音效(命中音效索引);
            if (抓取回调 != "暂无")
            {
                if (绑定特效 != null)
                {
                    if (敌人.霸体等级 <= 2)
                    {
                        绑定特效.抓取回调(抓取回调, 绑定角色, 敌人);
                    }
                }
                else if (绑定角色 != null)
                {
                    if (敌人.霸体等级 <= 2)
                    {
                        绑定角色.抓取回调(抓取回调, 绑定角色, 敌人);
                    }
                }
            }
        }
        if (攻击效果 == "原地抓取")
        {
            敌人.抓取(攻击效果参数, 受击动作, 抓取时间, 抓取标志, 击退方向);
            敌人.击退(击退效果, 击退强度, 击退方向, 击退速度, 击退阻力);
            生成命中特效(敌人, 命中特效类型, 0.5f);
            allEnemys.Remove(敌人);
        }
        else if (攻击效果 == "固定抓取")
        {
            // Knockback is stopped before the base is snapped to the hitbox. The snapped position
            // is hitbox x plus 抓取水平偏移, hitbox y, and the enemy's own z.
            敌人.击退("停止", 击退强度, 击退方向, 击退速度, 击退阻力);
            敌人.底座位置.position = new Vector3(攻击框位置.position.x + 抓取水平偏移, 攻击框位置.position.y, 敌人.底座位置.position.z);
            敌人.抓取(攻击效果参数, 受击动作, 抓取时间, 抓取标志, 击退方向);
            生成命中特效(敌人, 命中特效类型, 0.5f);
            allEnemys.Remove(敌人);
        }
        else if (攻击效果 == "跟随抓取")
        {
            // Here 攻击效果参数 is used as the vertical component of the follow offset, with 抓取水平偏移 as
            // the horizontal one.
            敌人.跟随抓取(绑定角色, 受击动作, 抓取时间, 抓取标志, 击退方向, new Vector2(抓取水平偏移,攻击效果参数));
            生成命中特效(敌人, 命中特效类型, 0.5f);
            allEnemys.Remove(敌人);
        }

    }
    /// <summary> 根据预置的命中滤镜，生成敌人对象的命中滤镜 </summary>
    void 生成命中滤镜(Character 敌人, string 命中滤镜)
    {
        // Flash strength and colour are written to the enemy's material, and 命中滤镜(0.3f) starts the
        // timed effect. Unknown filter names do nothing.
        if (命中滤镜 == "闪白")
        {
            敌人.角色贴图.material.SetFloat("_FlashAmount", 0.8f);
            敌人.角色贴图.material.SetColor("_FlashColor", Color.white);
            敌人.命中滤镜(0.3f);
        }
        else if (命中滤镜 == "闪红")
        {
            敌人.角色贴图.material.SetFloat("_FlashAmount", 0.8f);
            敌人.角色贴图.material.SetColor("_FlashColor", Color.red);
            敌人.命中滤镜(0.3f);
        }
        else if (命中滤镜 == "闪蓝")
        {
            敌人.角色贴图.material.SetFloat("_FlashAmount", 0.7f);
            敌人.角色贴图.material.SetColor("_FlashColor", Color.blue);
            敌人.命中滤镜(0.3f);
        }
    }
    /// <summary> 音效生成 </summary> 
    void 播放命中音效(int 命中音效索引)
    {
        if (绑定特效 != null)
        {
            // The index must be below the clip count; otherwise no sound is played. A pooled
            // player is reused, and its 音频销毁脚本 is enabled after playback starts.
            if (绑定特效.命中音效.Count > 命中音效索引)
            {
                GameObject 生成对象 = ObjectPool.Instance.GetObject(音频播放器预制体);
                AudioSource 音频音效 = 生成对象.GetComponent<AudioSource>();
                音频音效.clip = 绑定特效.命中音效[命中音效索引];//播放该次判定对应的音效
                音频音效.Play();
                生成对象.GetComponent<音频销毁脚本>().enabled = true;
            }
            else { return; }
        }
        else if (绑定角色 != null)
        {
            if (绑定角色.命中音效.Count > 命中音效索引)
            {
                GameObject 生成对象 = ObjectPool.Instance.GetObject(音频播放器预制体);
                AudioSource 音频音效 = 生成对象.GetComponent<AudioSource>();
                音频音效.clip = 绑定角色.命中音效[命中音效索引];//播放该次判定对应的音效
                音频音效.Play();
                生成对象.GetComponent<音频销毁脚本>().enabled = true;
            }
        }
    }
    void 生成命中特效(Character 敌人, string 命中特效, float 高度偏移)
    {
        // Slot 0 of 命中特效集 is used, with random vertical jitter of up to 0.3. The animation state
        // name is built from the prefix plus 命中特效参数; for example, 3 plays "打击特效3".
        if (命中特效 == "打击")
        {
            GameObject 打击 = ObjectPool.Instance.GetObject(命中特效集[0]);
            打击.transform.position = new Vector3(敌人.transform.position.x, 敌人.transform.position.y + 高度偏移 + UnityEngine.Random.Range(-0.3f, 0.3f), 敌人.transform.position.z);
            打击.GetComponent<Animator>().Play("打击特效" + 命中特效参数.ToString());
            // Variant 6 is flipped only when 击退方向 is 1, meaning the knockback goes right.
            if (命中特效参数 == 6)
            {
                if (击退方向 == 1)
                {
                    打击.transform.rotation = new Quaternion(0f, 180f, 0f, 0f);
                }

            }
        }
        // Slot 1 is used with a smaller jitter of 0.2 and a random z rotation. The two effect
        // checks are independent ifs.
        if (命中特效 == "斩击")
        {
            GameObject 斩击 = ObjectPool.Instance.GetObject(命中特效集[1]);
            斩击.transform.position = new Vector3(敌人.transform.position.x, 敌人.transform.position.y + 高度偏移 + UnityEngine.Random.Range(-0.2f, 0.2f), 敌人.transform.position.z);
            斩击.GetComponent<Animator>().Play("斩击特效" + 命中特效参数.ToString());
            斩击.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 360f));
        }
    }
    void 给豆判定(string 给豆类型)
    {
        // Each skill flag grants one point the first time it is set. While the flag stays true,
        // further hits give nothing. The point total is capped at 总奥义点数.
        if (给豆类型 == "一技能")
        {
            if (绑定角色.一技能命中 == false)
            {
                绑定角色.一技能命中 = true;
                if (绑定角色.当前奥义点数 < 绑定角色.总奥义点数)
                {
                    绑定角色.当前奥义点数 += 1;
                    战斗通用事件.Instance.显示UI更新();
                }
            }
        }
        else if (给豆类型 == "二技能")
        {
            if (绑定角色.二技能命中 == false)
            {
                绑定角色.二技能命中 = true;
                if (绑定角色.当前奥义点数 < 绑定角色.总奥义点数)
                {
                    绑定角色.当前奥义点数 += 1;
                    战斗通用事件.Instance.显示UI更新();
                }
            }
        }
        else if (给豆类型 == "组合技")
        {
            // A combo fills the first-skill flag, then the second-skill flag, with one point per
            // call. Unlike the single-skill cases, it refreshes the UI even when no point was
            // added.
            if (绑定角色.一技能命中 == false)
            {
                绑定角色.一技能命中 = true;
                if (绑定角色.当前奥义点数 < 绑定角色.总奥义点数)
                {
                    绑定角色.当前奥义点数 += 1;
                }
            }
            else if (绑定角色.二技能命中 == false)
            {
                绑定角色.二技能命中 = true;
                if (绑定角色.当前奥义点数 < 绑定角色.总奥义点数)
                {
                    绑定角色.当前奥义点数 += 1;
                }
            }
            战斗通用事件.Instance.显示UI更新();
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        // The Character is searched for in the collider's children. It is added only once, and
        // only if its 角色归属 differs from the bound character's, so allies are ignored.
        if (other.GetComponentInChildren<Character>() != null)
        {
            if (allEnemys.Contains(other.GetComponentInChildren<Character>()) == false)
            {
                if (绑定角色.角色归属 != other.GetComponentInChildren<Character>().角色归属)
                {
                    allEnemys.Add(other.GetComponentInChildren<Character>());
                }
            }
        }

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponentInChildren<Character>() != null)
        {
            // Leaving the trigger removes the enemy. Together with removal on hit, this means
            // re-entering the trigger is what allows another hit.
            if (allEnemys.Contains(other.GetComponentInChildren<Character>()))
            {
                allEnemys.Remove(other.GetComponentInChildren<Character>());
            }
        }
    }
}
