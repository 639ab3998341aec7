/*
 * Sets up a single-target attack hitbox and, when it touches a character, picks which of its
 * per-state reactions to apply. One of the two 初始化 overloads runs when the attack object is
 * created. It copies every tuning value into inherited fields, orients the knockback by a facing
 * direction, switches the collider on and schedules the object's own destruction. 攻击命中判定 then
 * checks vertical overlap between 对空范围 and the enemy's body. By the enemy's 受击状态, it passes the
 * matching effect, parameter and hit-reaction trio to 通用攻击效果, or calls 仅伤害效果.
 */
using UnityEngine;

public class 攻击框 : Attack
{
    /// <summary>
    /// 单角色攻击
    /// </summary>
    /// <param name="说明">方便在动画窗口识别帧功能</param>
    /// <param name="持续时间">攻击存活时间</param>
    /// <param name="攻击伤害">掉血</param>
    /// <param name="攻击强度">用于攻守效果对比，判断被攻击成功或抵御（攻击强度-防御力）</param>

    /// <param name="对浮空_效果">攻击中敌人浮空处理</param>
    /// <param name="对浮空_参数">浮空高度/水平浮空高度 （浮空、躺地）</param>
    /// <param name="对浮空_受击动作">浮空、躺地、倒地的受击动作</param>

    /// <param name="对站立_效果">攻击中敌人站立处理</param>
    /// <param name="对站立_参数">伤害/抛飞高度 （站立+浮空）</param>
    /// <param name="对站立_受击动作">敌人站立、僵直、倒地后的受击动作</param>

    /// <param name="对躺地_效果">攻击已躺地的敌人处理</param>
    /// <param name="对躺地_参数">伤害/抛飞高度 （躺地、倒地）</param>
    /// <param name="对躺地_受击动作">敌人躺地state、站立起身state</param>

    /// <param name="对抓取_效果">攻击已抓取的敌人处理</param>
    /// <param name="对抓取_参数">强制降低的角色高度</param>
    /// <param name="对抓取_受击动作">敌人受击动作</param>


    /// <param name="破抓标志">不等于抓取标志无效（抓取姿态的角色被攻击则解除抓取状态）</param>


    /// <param name="击退效果">击退/拉近/移动</param>
    /// <param name="击退强度">距离/速度</param>
    /// <param name="击退方向">水平方向（1/-1亦可影响角色移动方向）</param>

    /// <param name="击退速度">带有80%摩擦力</param>
    /// <param name="击退阻力">放大摩擦力的</param>


    /// <param name="吸附效果">将自己或敌人吸附到对方身边</param>
    /// <param name="吸附水平位置">最终相隔水平距离</param>

    /// <param name="卡肉时间">攻击帧和受击帧的卡肉。卡肉以及视觉反馈都需在该预制体攻击成功的前提下进行。绑定Time.timeScale</param>
    /// <param name="自身卡肉时间">时间延迟</param>


    /// <param name="命中音效索引">命中音效对应索引（字符串动态找public string[] 命中音效;）</param>

    /// <param name="抖动类型">抖动震幅、参数（抖动类型为：微抖(等比震幅0.02)、强震(等比震幅0.05)）</param>
    /// <param name="抖动参数">击退方向为1则向右（抖），-1则向左（抖）</param>

    /// <param name="命中特效">逐帧在倒地处播放命中特效动画</param>
    /// <param name="命中滤镜">（yagg重置攻击和防御属性）</param>
    /// <param name="命中回调">下次面板或者攻击帧时生效</param>
    public void 初始化(string 说明, Character 绑定角色,
        float[] 对空范围, float 持续时间, int 攻击伤害, int 攻击强度, string 给豆类型,
        string 对浮空效果, float 对浮空参数, string 对浮空受击动作,
        string 对站立效果, float 对站立参数, string 对站立受击动作,
        string 对躺地效果, float 对躺地参数, string 对躺地受击动作,
        string 对抓取效果, float 对抓取参数, string 对抓取受击动作, string 破抓标志,
        string 击退效果, int 击退强度, int 击退方向, float 击退速度, float 击退阻力,
        string 吸附效果, float 吸附水平位置,
        float 卡肉时间, float 自身卡肉时间,
        string 抖动类型, int 抖动参数,
        int 命中音效索引, string 命中特效, int 命中特效参数, string 命中滤镜, string 命中回调)
    {
        //【创建】攻击物时
        this.说明 = 说明;
        this.绑定角色 = 绑定角色;


        this.对空范围 = 对空范围;
        this.持续时间 = 持续时间;
        this.攻击伤害 = 攻击伤害;
        this.攻击强度 = 攻击强度;
        this.给豆类型 = 给豆类型;
        this.对浮空效果 = 对浮空效果;
        this.对浮空参数 = 对浮空参数;
        this.对浮空受击动作 = 对浮空受击动作;
        this.对站立效果 = 对站立效果;
        this.对站立参数 = 对站立参数;
        this.对站立受击动作 = 对站立受击动作;
        this.对躺地效果 = 对躺地效果;
        this.对躺地参数 = 对躺地参数;
        this.对躺地受击动作 = 对躺地受击动作;
        this.对抓取效果 = 对抓取效果;
        // The grab parameter is stored as 抓取高度, and 攻击命中判定 later passes it as the parameter for
        // grabbed targets.
        this.抓取高度 = 对抓取参数;
        this.对抓取受击动作 = 对抓取受击动作;
        this.破抓标志 = 破抓标志;
        this.击退效果 = 击退效果;
        this.击退强度 = 击退强度;
        // The authored direction is multiplied by the attacker's facing. For example, 击退方向 1 with
        // 攻击方向.x of -1 stores -1, so knockback written for a right-facing attack pushes left. The
        // int cast truncates, so any x strictly between -1 and 1 gives 0.
        this.击退方向 = 击退方向 * (int)绑定角色.攻击方向.x;
        this.击退速度 = 击退速度;
        this.击退阻力 = 击退阻力;
        this.吸附效果 = 吸附效果;
        this.吸附水平位置 = 吸附水平位置;
        this.卡肉时间 = 卡肉时间;
        this.自身卡肉时间 = 自身卡肉时间;
        this.抖动类型 = 抖动类型;
        this.抖动参数 = 抖动参数;
        this.命中音效索引 = 命中音效索引;
        this.命中特效类型 = 命中特效;
        this.命中特效参数 = 命中特效参数;
        this.命中滤镜 = 命中滤镜;
        this.命中回调 = 命中回调;

        // Enabling the collider lets the box register contacts. Destroy then removes the object
        // after 持续时间 seconds, so that value is the hitbox's lifetime.
        this.碰撞组件.enabled = true;//AttackBox2DCollider启用
        Destroy(gameObject, 持续时间);
    }


    /// <summary>
    /// 组合使用时必须传入绑定的特效参数，例：（给敌人传入，使敌人连招）
    /// </summary>
    /// <param name="绑定特效"></param>
    public void 初始化(string 说明, Character 绑定角色, 攻击特效脚本 绑定特效,
        float[] 对空范围, float 持续时间, int 攻击伤害, int 攻击强度, string 给豆类型,
        string 对浮空效果, float 对浮空参数, string 对浮空受击动作,
        string 对站立效果, float 对站立参数, string 对站立受击动作,
        string 对躺地效果, float 对躺地参数, string 对躺地受击动作,
        string 对抓取效果, float 对抓取参数, string 对抓取受击动作, string 破抓标志,
        string 击退效果, int 击退强度, int 击退方向, float 击退速度, float 击退阻力,
        string 吸附效果, float 吸附水平位置,
        float 卡肉时间, float 自身卡肉时间,
        string 抖动类型, int 抖动参数,
        int 命中音效索引, string 命中特效, int 命中特效参数, string 命中滤镜, string 命中回调)
    {
        //【创建】攻击物时
        this.说明 = 说明;
        this.绑定角色 = 绑定角色;
        this.绑定特效 = 绑定特效;//额外鉴定


        this.对空范围 = 对空范围;
        this.持续时间 = 持续时间;
        this.攻击伤害 = 攻击伤害;
        this.攻击强度 = 攻击强度;
        this.给豆类型 = 给豆类型;
        this.对浮空效果 = 对浮空效果;
        this.对浮空参数 = 对浮空参数;
        this.对浮空受击动作 = 对浮空受击动作;
        this.对站立效果 = 对站立效果;
        this.对站立参数 = 对站立参数;
        this.对站立受击动作 = 对站立受击动作;
        this.对躺地效果 = 对躺地效果;
        this.对躺地参数 = 对躺地参数;
        this.对躺地受击动作 = 对躺地受击动作;
        this.对抓取效果 = 对抓取效果;
        this.抓取高度 = 对抓取参数;
        this.对抓取受击动作 = 对抓取受击动作;
        this.破抓标志 = 破抓标志;
        this.击退效果 = 击退效果;
        this.击退强度 = 击退强度;
        // Here the facing comes from the bound effect instead of the character, so 绑定特效 must not
        // be null.
        this.击退方向 = 击退方向 * 绑定特效.攻击方向;
        this.击退速度 = 击退速度;
        this.击退阻力 = 击退阻力;
        this.吸附效果 = 吸附效果;
        this.吸附水平位置 = 吸附水平位置;
        this.卡肉时间 = 卡肉时间;
        this.自身卡肉时间 = 自身卡肉时间;
        this.抖动类型 = 抖动类型;
        this.抖动参数 = 抖动参数;
        this.命中音效索引 = 命中音效索引;
        this.命中特效类型 = 命中特效;
        this.命中特效参数 = 命中特效参数;
        this.命中滤镜 = 命中滤镜;
        this.命中回调 = 命中回调;

        this.碰撞组件.enabled = true;//AttackBox2DCollider启用
        Destroy(gameObject, 持续时间);
    }



    public override void 攻击命中判定(Character 敌人)
    {
        // By default the enemy's feet are at 浮空高度 and the head is 角色体型[0] above them. A floating
        // or lying enemy uses 角色体型[1] instead.
        float 敌人头顶 = 敌人.浮空高度 + 敌人.角色体型[0];
        float 敌人脚底 = 敌人.浮空高度;
        if (敌人.受击状态 == "浮空" || 敌人.受击状态 == "躺地")
        {
            敌人头顶 = 敌人.浮空高度 + 敌人.角色体型[1];
            敌人脚底 = 敌人.浮空高度;
        }//浮空/躺地：目标的上边界取(浮空高度+脚底距离)
        // A hit counts when the range spans the whole body, contains the feet or contains the
        // head. For example, a range of [0, 1] against feet at 0.5 and head at 2.5 passes the
        // second test, because 1 >= 0.5 and 0 <= 0.5.
        if ((对空范围[1] >= 敌人头顶 && 对空范围[0] <= 敌人脚底)
            || (对空范围[1] >= 敌人脚底 && 对空范围[0] <= 敌人脚底)
        || (对空范围[1] >= 敌人头顶 && 对空范围[0] <= 敌人头顶))
        {//碰撞范围与敌人范围重叠时：对躯干、胸口、头部等高度造成伤害//底盘位置必须在这个区间内才能被判定
            // Branch order matters: an enemy with state "无" that is jumping is handled as airborne
            // before the standing test. A 受击状态 not named in any branch gets no effect at all.
            if (敌人.受击状态 == "无" && 敌人.是否跳跃 || 敌人.受击状态 == "浮空")//浮空状态，可被继续浮空攻击
            {
                通用攻击效果(敌人, 对浮空效果, 对浮空参数, 对浮空受击动作);
            }
            else if (敌人.受击状态 == "无" && !敌人.是否跳跃 || 敌人.受击状态 == "僵直")//僵直状态，可被继续重击
            {
                // Standing targets, unharmed and grounded or in 僵直, get the standing trio.
                通用攻击效果(敌人, 对站立效果, 对站立参数, 对站立受击动作);
            }
            else if (敌人.受击状态 == "躺地")
            {
                通用攻击效果(敌人, 对躺地效果, 对躺地参数, 对躺地受击动作);
            }
            else if (敌人.受击状态 == "抓取")//抓取状态，不再触发击倒
            {
                // A grabbed enemy gets the grab reaction only when its 抓取标志 string equals this
                // attack's 破抓标志. Otherwise it takes damage only, and no state-specific effect is
                // applied.
                if (敌人.抓取标志 == 破抓标志)
                {
                    通用攻击效果(敌人, 对抓取效果, 抓取高度, 对抓取受击动作);
                }
                else
                {
                    仅伤害效果(敌人);//仅伤害效果
                }
            }
        }
    }
}
