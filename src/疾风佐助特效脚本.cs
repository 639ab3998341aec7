/*
 * Drives the flying effect that the character's 一技能滑普攻 spawns. B动画事件 acts only while clip 0 of
 * 特效动画 is named "千鸟千本飞行". Frame 1 spawns one box ahead of 特效底座 and moves the effect, and frame 2
 * spawns two boxes, at the base and 2 units behind it.
 */
using UnityEngine;

public class 疾风佐助特效脚本 : 攻击特效脚本
{

    protected override void B动画事件(int 触发帧)
    {
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "千鸟千本飞行")
        {
            if (触发帧 == 1)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 1 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(4.0f, 2.3f), "一技能滑普攻", 绑定角色, this, new float[] { 0.0f, 4.8f }, 0.4f, 250, 1, "一技能", "击飞", 10.0f, "空中受击1", "僵直", 1.5f, "地面受击1", "击飞", 11.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                15, 5, "暂无", 0, 0.0f, 0.0f, "两次", 2, 0, "暂无", 0, "闪蓝", "暂无");
                // This call comes after the box, so the box is placed from the effect's position
                // before the move starts.
                水平移动(13, 40);
            }
            else if (触发帧 == 2)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x - 0f * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(2.0f, 2.3f), "一技能滑普攻", 绑定角色, this, new float[] { 0.0f, 4.8f }, 0.4f, 250, 1, "一技能", "击飞", 10.0f, "空中受击1", "僵直", 1.5f, "地面受击1", "击飞", 11.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                20, 5, "暂无", 0, 0, 0.0f, "暂无", 0, 0, "暂无", 0, "闪蓝", "暂无");

                生成攻击框(new Vector2(特效底座.transform.position.x - 2 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(2.0f, 2.3f), "一技能滑普攻", 绑定角色, this, new float[] { 0.0f, 4.8f }, 0.4f, 300, 1, "一技能", "击飞", 10.0f, "空中受击1", "僵直", 1.5f, "地面受击2", "击飞", 11.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                20, 5, "暂无", 0, 0.2f, 0.0f, "暂无", 0, 1, "暂无", 0, "闪蓝", "暂无");
            }
        }
    }
}
