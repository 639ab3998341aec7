/*
 * Scripts hit boxes, movement and secondary effects for one set of animation clips. The overridden
 * B动画事件 takes a frame number, reads the name of the clip playing on Animator layer 0, and for the
 * matching clip and frame calls inherited helpers such as 生成攻击框, 水平移动, 竖直移动 and 生成纯特效. Unmatched
 * clips or frames do nothing. 分身是否触发 links the two methods: the 分身一技能 clips clear it when they
 * spawn boxes, and 命中回调 sets it on the first qualifying hit, so its stage change runs only once
 * per clear.
 */
using UnityEngine;

public class 疾风鸣人特效脚本 : 攻击特效脚本
{
    public bool 分身是否触发;//借此变量将效果变成一次性的，因为监听碰撞是不分时间帧的

    //复用黄金VIT1的写法
    protected override void B动画事件(int 触发帧)//完成攻击特效的移动子函数
    {
        // Every branch re-reads entry [0] of layer 0's clip info, so a clip must be playing there,
        // or the index throws.
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身4a1")
        {
            if (触发帧 == 5)
            {
                // X offsets are scaled by 攻击方向 so they mirror with it: with 攻击方向 = -1, x - 0.5f *
                // 攻击方向 becomes x + 0.5.
                生成攻击框(new Vector2(特效底座.transform.position.x - 0.5f * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(5, 1.5f), "普攻4段", 绑定角色, this, new float[] { 0, 4.5f }, 0.2f, 120, 1, "普攻", "击飞", 6, "空中受击1", "击飞", 7, "空中受击1", "击飞", 7, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 24f, 10f, "暂无", 0f, 0f, 0f, "单次", 1, 1, "打击", 1, "暂无", "暂无");
            }
            else if (触发帧 == 3)
            {
                水平移动(3.5f, 40);
            }
        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身4a2")
        {
            if (触发帧 == 5)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(4, 1.5f), "普攻4段", 绑定角色, this, new float[] { 0, 3 }, 0.2f, 50, 1, "普攻", "击飞", 3, "空中受击1", "击飞", 5, "空中受击1", "击飞", 5, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 30f, 10f, "暂无", 0f, 0f, 0f, "暂无", 1, 0, "打击", 1, "暂无", "暂无");
            }
            else if (触发帧 == 4)
            {
                水平移动(4.5f, 42);
            }
            else if (触发帧 == 8)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x - 0.5f * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(7, 1.5f), "普攻4段", 绑定角色, this, new float[] { 0, 4.5f }, 0.2f, 150, 1, "普攻", "击飞", 11, "空中受击1", "击飞", 12, "空中受击1", "击飞", 12, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, -10f, 10f, "暂无", 0f, 0.2f, 0f, "单次", 3, 2, "打击", 4, "暂无", "暂无");
            }
        }
        #region 一技
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身一技能1")
        {
            if (触发帧 == 3)
            {
                分身是否触发 = false;//这个其实不用，当做安全保障吧
                // This is the only box whose last argument is 一技能分身命中检测, the string that 命中回调
                // matches on.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(5, 2), "一技能分身", 绑定角色, this, new float[] { 0, 4 }, 1, 100, 1, "一技能", "击飞", 3, "空中受击1", "击飞", 5, "空中受击1", "击飞", 5, "空中受击1", "暂无", 0,
                                          "受击动作", "", "水平击退", 0, 1, 10f, 10f, "暂无", 0f, 0f, 0f, "暂无", 1, 0, "打击", 1, "暂无", "一技能分身命中检测");
                //命中判定不是在特效动画里面实现了，虽然这个方法用的原生prefab魔法实现的，但优先手动挡魔法塞进挨打破招的功能实现
                水平移动(15, 27);
            }
            else if (触发帧 == 12)
            {
                // From frame 12 on, a hit reported to 命中回调 no longer triggers a stage change until
                // a later clip clears the flag.
                分身是否触发 = true;
            }
        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身一技能攻击1")
        {
            if (触发帧 == 5)
            {
                // Each attack clip clears the flag again when its box spawns, re-arming 命中回调.
                分身是否触发 = false;
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(5, 2), "一技能分身", 绑定角色, this, new float[] { 0, 4 }, 1, 270, 1, "一技能", "击飞", 11, "空中受击1", "僵直", 1.5f, "地面受击1", "击飞", 12, "空中受击1", "暂无", 0,
                                          "受击动作", "", "水平击退", 0, 1, 15f, 10f, "暂无", 0f, 0.15f, 0f, "暂无", 1, 2, "打击", 4, "暂无", "暂无");
            }
            else if (触发帧 == 3)
            {
                水平移动(2, 35);
            }
            else if (触发帧 == 9)
            {
                // Spawned 2 units above 特效底座, using index 0 of 绑定角色.通用特效预制体.
                生成纯特效(绑定角色.通用特效预制体[0], new Vector2(特效底座.transform.position.x, 特效底座.transform.position.y + 2),
                           new Vector2(1, 1), 攻击方向, "分身烟雾", "不跟随");
            }
        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身一技能攻击2")
        {
            if (触发帧 == 5)
            {
                分身是否触发 = false;
                生成攻击框(new Vector2(特效底座.transform.position.x + 1 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(5, 2), "一技能分身", 绑定角色, this, new float[] { 0, 4.5f }, 1, 280, 1, "一技能", "击飞", 13, "空中受击1", "击飞", 14, "空中受击1", "击飞", 14, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 10f, 10f, "暂无", 0f, 0.15f, 0f, "暂无", 1, 2, "打击", 4, "暂无", "暂无");
            }
            else if (触发帧 == 3)
            {
                水平移动(2, 30);
            }
            else if (触发帧 == 9)
            {
                生成纯特效(绑定角色.通用特效预制体[0], new Vector2(特效底座.transform.position.x, 特效底座.transform.position.y + 2),
                           new Vector2(1, 1), 攻击方向, "分身烟雾", "不跟随");
            }
        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身一技能攻击3")
        {
            if (触发帧 == 4)
            {
                分身是否触发 = false;
                生成攻击框(new Vector2(特效底座.transform.position.x + 1.5f * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(7, 2), "一技能分身", 绑定角色, this, new float[] { 0, 6 }, 1, 300, 1, "一技能", "击飞", 14, "空中受击1", "击飞", 15, "空中受击1", "击飞", 15, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 15f, 10f, "暂无", 0f, 0.2f, 0f, "暂无", 1, 2, "打击", 4, "暂无", "暂无");
            }
            else if (触发帧 == 1)
            {
                // Frame 1 plays before frame 4, so this smaller box and the move on both axes come
                // before the larger box.
                生成攻击框(new Vector2(特效底座.transform.position.x + 1 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(5, 2), "一技能分身", 绑定角色, this, new float[] { 0, 4.5f }, 1, 50, 1, "一技能", "击飞", 5, "空中受击1", "击飞", 6, "空中受击1", "击飞", 6, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 8f, 10f, "暂无", 0f, 0f, 0f, "暂无", 1, 0, "打击", 1, "暂无", "暂无");
                水平移动(2, 35);
                竖直移动(1.2f, 20);
            }
            else if (触发帧 == 8)
            {
                生成纯特效(绑定角色.通用特效预制体[0], new Vector2(特效底座.transform.position.x, 特效底座.transform.position.y + 2),
                           new Vector2(1, 1), 攻击方向, "分身烟雾", "不跟随");
            }
        }
        #endregion
        #region 奥义
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "疾风鸣人奥义爆炸")
        {
            if (触发帧 == 2)
            {
                // Frame 2 spawns one box and calls 屏幕抖动, then repeated boxes follow in the branch
                // below.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不跟随", new Vector2(12, 5), "奥义爆炸", 绑定角色, this, new float[] { 0, 6 }, 0.2f, 150, 1, "奥义", "浮空", 3, "空中受击1", "击飞", 6, "空中受击1", "击飞", 6, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 10f, 10f, "水平吸附", 0, 0f, 0f, "暂无", 1, 0, "打击", 1, "暂无", "暂无");
                战斗通用事件.Instance.屏幕抖动("", 2);
            }
            else
            if (触发帧 % 4 == 0 && (触发帧 >= 4 && 触发帧 <= 36))
            {
                // These repeats pass 130 and 单次 where the frame 2 box passes 150 and 暂无.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不跟随", new Vector2(12, 5), "奥义爆炸", 绑定角色, this, new float[] { 0, 6 }, 0.2f, 130, 1, "奥义", "浮空", 3, "空中受击1", "击飞", 6, "空中受击1", "击飞", 6, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 10f, 10f, "水平吸附", 0, 0f, 0f, "单次", 1, 1, "打击", 1, "暂无", "暂无");
            }
            else if (触发帧 == 40)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不底座", new Vector2(15, 6), "普攻4段", 绑定角色, this, new float[] { 0, 8 }, 0.3f, 300, 1, "奥义", "击飞", 14, "空中受击1", "击飞", 15, "空中受击1", "击飞", 15, "空中受击1", "暂无", 0,
                              "受击动作", "", "水平击退", 0, 1, 20f, 20f, "暂无", 0f, 0.1f, 0f, "暂无", 0, 2, "打击", 4, "暂无", "暂无");
                战斗通用事件.Instance.屏幕抖动("", 3);
            }
            else if (触发帧 == 50)
            {
                战斗通用事件.Instance.屏幕抖动("", 3);
            }
        }
        #endregion
    }

    public override void 命中回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {
        // Matches the string passed last to the box at frame 3 of 分身一技能1.
        if (回调效果 == "一技能分身命中检测")
        {
            // Scans every Attack in the scene and destroys only the first whose 绑定特效 is this
            // script. Array.Find returns null when none match, which the check below handles.
            Attack obj = System.Array.Find(FindObjectsOfType<Attack>(), a => a.绑定特效 == this);
            if (obj != null)
            {
                Destroy(obj.gameObject);
            }
            // Runs once per clear of 分身是否触发, so later reports only remove boxes.
            if (分身是否触发 == false)
            {
                分身是否触发 = true;
                // 特殊序号 1 and 2 differ only in the sound index, while 3 moves further (1, 8 instead
                // of 0.1, 5). Any other value sets the flag and does nothing more.
                switch (特殊序号)
                {
                    case 1:
                        水平移动(0.1f, 5);
                        特效转阶段("", 0);
                        播放音效(0, 0.5f);
                        break;
                    case 2:
                        水平移动(0.1f, 5);
                        特效转阶段("", 0);
                        播放音效(1, 0.5f);
                        break;
                    case 3:
                        水平移动(1, 8);
                        特效转阶段("", 0);
                        播放音效(2, 0.5f);
                        break;
                }
            }
        }
    }
}
