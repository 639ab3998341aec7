/*
 * Defines one Character whose overrides give it a five-stage 普攻 chain, a two-stage 二技能, super
 * armour during the first stage of each skill, and a dash on the second frame of 普攻1段. The
 * remaining overrides defer to Character or only log.
 */
using UnityEngine;

public class 创立柱间 : Character
{
    protected override void Awake()
    {
        base.Awake();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// After the base update, raises 霸体等级 to 1 while 一技能1段 or 二技能1段 is playing; a higher level set
    /// by the base is kept.
    /// </summary>
    protected override void 霸体更新()
    {
        base.霸体更新();
        if(霸体等级 < 1)
        {
            if(当前动画名 == "一技能1段" || 当前动画名 == "二技能1段")
            {
                霸体等级 = 1;
            }
        }
    }

    public override void A动画事件(int 触发帧)
    {
        if (当前动画名 == "普攻1段")
        {
            // Only frame 2 of 普攻1段 does anything; other frames and animations are ignored.
            if (触发帧 == 2)
            {
                水平冲刺(0.5f, 20, 30);
                return;
            }
        }
    }

    public override void 使用普攻()
    {
        if (受击状态 == "无")
        {
            // Each call advances at most one stage because every branch clears 普攻可接 before the
            // next check. For example, 普攻2段 with 普攻可接 true plays 普攻3段. 普攻5段 has no follow-up, and
            // from "无" the chain starts through 攻击转阶段.
            if (攻击状态 == "普攻4段" && 普攻可接)
            {
                普攻可接 = false;
                攻击状态 = "普攻5段";
                角色动画.Play("普攻5段");
                角色翻转();
            }
            if (攻击状态 == "普攻3段" && 普攻可接)
            {
                普攻可接 = false;
                攻击状态 = "普攻4段";
                角色动画.Play("普攻4段");
                角色翻转();
            }
            if (攻击状态 == "普攻2段" && 普攻可接)
            {
                普攻可接 = false;
                攻击状态 = "普攻3段";
                角色动画.Play("普攻3段");
                角色翻转();
            }
            if (攻击状态 == "普攻1段" && 普攻可接)
            {
                普攻可接 = false;
                攻击状态 = "普攻2段";
                角色动画.Play("普攻2段");
                角色翻转();
            }
            if (攻击状态 == "无")
            {
                普攻可接 = false;
                攻击转阶段("普攻1段", "普攻1段", 0);
            }
        }
    }

    public override void 使用一技能()
    {
        if(受击状态 == "无")
        {
            if(攻击状态 == "无" || 一技能可接)
            {
                攻击转阶段("一技能1段", "一技能1段", 0);
            }
        }
    }

    public override void 使用二技能()
    {
        if (受击状态 == "无")
        {
            if (攻击状态 == "无" || 二技能可接)
            {
                攻击状态 = "二技能1段";
                角色动画.Play("二技能1段");
                角色翻转();
            }
            // When 二技能可接 holds and 二技能1段 is at frame 2, both blocks run, and the later assignment
            // leaves 二技能2段 playing.
            if(当前动画名 == "二技能1段" && 当前动画帧 == 2)
            {
                攻击状态 = "二技能2段";
                角色动画.Play("二技能2段");
            }
            Debug.Log(角色归属 + "使用" + 攻击状态);
        }
    }
    public override void 使用秘卷()
    {
        base.使用秘卷();
    }
    public override void 使用通灵()
    {
        base.使用通灵();
    }
    public override void 使用奥义()
    {
        base.使用奥义();
    }
    public override void 使用替身()
    {
        base.使用替身();
    }

    /// <summary>
    /// Sub-skills only log the side that used them.
    /// </summary>
    public override void 使用子技能一()
    {
        Debug.Log(角色归属 + "使用子技能一");
    }

    public override void 使用子技能二()
    {
        Debug.Log(角色归属 + "使用子技能二");
    }
}
