/*
 * Turns numbered animation events of the "白绝一技能" clip into hit boxes and movement. B动画事件 checks
 * the clip on Animator layer 0 and then branches on the trigger frame. Each branch calls the
 * inherited 生成攻击框 with a box that follows 特效底座, then returns. Other frames and other clips do
 * nothing.
 */
using UnityEngine;

public class 小怪特效脚本 : 攻击特效脚本
{
    protected override void B动画事件(int 触发帧)
    {
        // Indexing [0] assumes a clip is playing on layer 0; with none the returned array is empty
        // and this line throws.
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "白绝一技能")
        {
            
            if (触发帧 == 1)
            {
                // The centre shifts half a unit along 攻击方向: with the base at x = 3 and 攻击方向 = -1,
                // the centre is at x = 2.5.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(5f, 2.3f), "一技能滑普攻", 绑定角色, this,
                    new float[] { 0, 4 }, 0.2f,
                    100, 1, "一技能", "击飞", 6f, "空中受击1",
                    "僵直", 1.2f,"地面受击1","暂无",11,"空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 2, 1, 20f,
                    10f, "暂无", 0, 0, 0f, "单次", 1, 2, "暂无", 0, "暂无","暂无");
                // Only frame 1 also moves the effect, first horizontally and then vertically with
                // a negative second argument.
                水平移动(6f, 20f);
                竖直移动(2, -10f);
                return;
            }

            if (触发帧 == 2 || 触发帧 == 3)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(5f, 2.3f), "一技能滑普攻", 绑定角色, this,
                    new float[] { 0, 4 }, 0.2f,
                    100, 1, "一技能", "击飞", 6f, "空中受击1",
                    "僵直", 1.2f,"地面受击1","击飞",11,"空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 2, 1, 15f,
                    10f, "暂无", 0, 0, 0f, "单次", 1, 2, "暂无", 0, "暂无", "暂无");
                return;
            }

            if (触发帧 == 4 || 触发帧 == 5)
            {
                // 0 * 攻击方向 is always 0, so from frame 4 the box sits on the base, and the "水平吸附"
                // slot also receives 0.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(5.5f, 2.3f), "一技能滑普攻", 绑定角色, this,
                    new float[] {0, 4.5f }, 0.2f,
                    150, 1, "一技能", "浮空", 3f, "空中受击1",
                    "击飞", 11, "空中受击1", "击飞", 11, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 2, 1, 5f,
                    5f, "水平吸附", 攻击方向*0, 0, 0f, "单次", 1, 2, "暂无", 0, "暂无", "暂无");
                return;
            }

            if (触发帧 == 6)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(6f, 2.3f), "一技能滑普攻", 绑定角色, this,
                    new float[] { 0, 5f }, 0.2f,
                    200, 1, "一技能", "击飞", 9f, "空中受击1",
                    "击飞", 11, "空中受击1", "击飞", 11, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 2, 1, 15f,
                    10f, "无吸附", 攻击方向*0, 0.1f, 0f, "单次", 2, 1, "暂无", 0, "暂无", "暂无");
                return;
            }

        }
    }
}
