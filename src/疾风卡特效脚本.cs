/*
 * Drives hit boxes, movement, screen shake and smoke for six animation clips of one effect. B动画事件
 * compares the name of the clip on Animator layer 0 of 特效动画 with each clip name in turn, then
 * branches on the trigger frame. The branches call inherited helpers such as 生成攻击框, 水平移动 and
 * 生成纯特效, and use the shared 战斗通用事件.Instance for shake. Most branches return once handled. Those
 * that do not return fall through to the later clip tests, which fail because the clip name
 * differs. 命中回调 is overridden to do nothing.
 */
using UnityEngine;

public class 疾风卡特效脚本 : 攻击特效脚本
{
    protected override void B动画事件(int 触发帧)
    {
        // Each clip block is a separate if, so GetCurrentAnimatorClipInfo(0) is read afresh for
        // every block reached, and at most one block can match an event.
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "普攻特效")
        {

            if (触发帧 == 3)
            { 
                // Frame 3 hit: with the base at x = 2 and 攻击方向 = 1, the 7 by 2.2 box is centred at
                // x = 2.5, and the screen shake follows at once.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(7f, 2.2f), "普攻分身", 绑定角色, this,
                    new float[] { 0, 6 }, 0.15f,
                    120, 0, "普攻", "击飞", 6f, "空中受击1",
                    "击飞", 8f, "空中受击1", "击飞", 8f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 5f,
                    10f, "暂无", 0, 0, 0f, "暂无", 1,1, "打击", 4);
                战斗通用事件.Instance.屏幕抖动("", 1);
                return;
            }

            if (触发帧 == 4)
            {
                // Frame 4 only moves the effect vertically, between the hits of frames 3 and 6.
                竖直移动(5f, 40f);
                return;
            }

            if (触发帧 == 6)
            {
                // The second hit is larger than the first: 8 wide instead of 7, with 180 instead
                // of 120 in the slot after the array.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(8f, 2.2f), "普攻分身", 绑定角色, this,
                    new float[] { 0, 8 }, 0.2f,
                    180, 0, "普攻", "击飞", 10f, "空中受击1",
                    "击飞", 12f, "空中受击1", "击飞", 12f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "暂无", 0, 0, 0f, "单次", 2,4, "打击", 1);
                return;
            }


            if (触发帧 == 10)
            {
                // Smoke is placed 2 units above this object's own transform, not above 特效底座 as in
                // the later clips, and stays in place because of "不跟随".
                生成纯特效(绑定角色.通用特效预制体[0], new Vector2(transform.position.x, transform.position.y+2), new Vector2(1, 1), 攻击方向, "分身烟雾", "不跟随");
            }
        }

        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "水遁特效")
        {

            // Frame 5 is tested before frame 4 here; a frame number matches at most one test, so
            // the order does not change the result.
            if (触发帧 == 5)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(4f, 1.5f), "普攻4段", 绑定角色, this,
                    new float[] { 0, 3 }, 0.2f,
                    50, 1, "普攻", "击飞", 3f, "空中受击1",
                    "击飞", 5f, "空中受击1", "击飞", 5f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 30f,
                    10f, "暂无", 0, 0, 0f, "暂无", 1, 0, "打击", 1);
                return;
            }

            if (触发帧 == 4)
            {
                // From this frame on, the 水遁特效 branches have no return, so control goes on to the
                // other clip tests, which fail for this clip.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.4f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(10f, 2.2f), "二技能推", 绑定角色, this,
                    new float[] { 0, 6 }, 0.2f,
                    100, 1, "普攻", "击飞", 5f, "空中受击1",
                    "击飞", 6f, "空中受击1", "击飞", 6f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 20f,
                    10f, "暂无", 0, 0, 0f, "暂无", 1, 0, "打击", 1);

            }

            if (触发帧 == 8 || 触发帧 == 12)
            {
                // The minus sign moves this box half a unit behind the base: base x = 0 and 攻击方向 =
                // 1 give x = -0.5, with a box 12 wide.
                生成攻击框(new Vector2(特效底座.transform.position.x - 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(12f, 2.2f), "二技能推", 绑定角色, this,
                    new float[] { 0, 8 }, 0.2f,
                    150, 1, "普攻", "击飞", 5f, "空中受击1",
                    "击飞", 6f, "空中受击1", "击飞", 6f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 25f,
                    10f, "暂无", 0, 0, 0f, "暂无", 1, 0, "打击", 1);

            }

            if (触发帧 == 16)
            {
                // The 二技能推 boxes grow to 10, 12, 15, 17 and 18 wide across the clip, while the
                // offset reaches 10 units along 攻击方向 by frame 20.
                生成攻击框(new Vector2(特效底座.transform.position.x + 1.3f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(15f, 2.2f), "二技能推", 绑定角色, this,
                    new float[] { 0, 8 }, 0.2f,
                    180, 1, "普攻", "击飞", 5f, "空中受击1",
                    "击飞", 6f, "空中受击1", "击飞", 6f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 30f,
                    10f, "暂无", 0, 0, 0f, "暂无", 1, 0, "打击", 1);

            }

            if (触发帧 == 20 || 触发帧 == 22)
            {
                // Frames 20 and 22 are the only ones in this clip that pass "水平吸附". Its value,
                // 2.5f * 攻击方向, takes the sign of 攻击方向.
                生成攻击框(new Vector2(特效底座.transform.position.x + 10f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(17f, 2.2f), "二技能推", 绑定角色, this,
                    new float[] { 0, 8 }, 0.2f,
                    300, 1, "普攻", "击飞", 5f, "空中受击1",
                    "击飞", 6f, "空中受击1", "击飞", 6f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 5f,
                    10f, "水平吸附", 2.5f*攻击方向, 0, 0f, "暂无", 1, 0, "打击", 1);

            }

            if (触发帧 == 24)
            {
                // Frame 24 closes the clip with a taller 18 by 2.5 box and larger values, 15f and
                // 16f, in the reaction slots.
                生成攻击框(new Vector2(特效底座.transform.position.x + 10f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(18f, 2.5f), "二技能推", 绑定角色, this,
                    new float[] { 0, 8 }, 0.2f,
                    180, 1, "普攻", "击飞", 15f, "空中受击1",
                    "击飞", 16f, "空中受击1", "击飞", 16f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "暂无", 0, 0.15f, 0f, "暂无", 1, 0, "打击", 1);

            }

        }



        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "火遁特效")
        {
            
            if (触发帧 == 1)
            {
                // The movement is started before the first box is spawned in the same frame.
                水平移动(12f, 20f);
                生成攻击框(new Vector2(特效底座.transform.position.x - 1.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(7f, 2.2f), "二技能", 绑定角色, this,
                    new float[] { 0, 7 }, 0.2f,
                    150, 1, "二技能", "浮空", 3f, "空中受击1",
                    "击飞", 5f, "空中受击1", "击飞", 5f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 35f,
                    10f, "暂无", 0, 0, 0f, "单次", 1, 4, "打击", 1, "闪红");
                return;
            }

            // Selects frames 3, 6 and 9 only: frame 2 fails % 3, and frame 12 is excluded by < 12
            // because it has its own branch below.
            if (触发帧 >= 2 && 触发帧 < 12 && 触发帧 % 3 == 0)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x - 1.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(7f, 2.2f), "二技能", 绑定角色, this,
                    new float[] { 0, 6 }, 0.2f,
                    150, 1, "二技能", "浮空", 3f, "空中受击1",
                    "击飞", 5f, "空中受击1", "击飞", 5f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 35f,
                    10f, "暂无", 0, 0, 0f, "单次", 1, 4, "打击", 1, "闪红");
                return;
            }


            if (触发帧 == 12)
            {
                // Frame 12 centres the box on the base, since 0 * 攻击方向 is 0.
                生成攻击框(new Vector2(特效底座.transform.position.x - 0 * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(7f, 2.2f), "二技能", 绑定角色, this,
                    new float[] { 0, 5 }, 0.2f,
                    200, 1, "二技能", "浮空", 3f, "空中受击1",
                    "击飞", 5f, "空中受击1", "击飞", 5f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "暂无", 0, 0, 0f, "单次", 1, 4, "打击", 1, "闪红");
                return;
            }


            if (触发帧 == 14)
            {
                
                // Frame 14 is the finisher. It applies a small horizontal move, a stage change
                // through 特效转阶段, a sound and a shake of 3. It then spawns a box with 500 in the
                // slot where earlier frames pass 150 or 200.
                水平移动(0.1f, 5f);
                特效转阶段("",0);
                播放音效(0,0.5f);
                战斗通用事件.Instance.屏幕抖动("",3);
                生成攻击框(new Vector2(特效底座.transform.position.x - 1f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(8f, 2.5f), "二技能", 绑定角色, this,
                    new float[] { 0, 7}, 0.25f,
                    500, 1, "二技能", "击飞", 15f, "空中受击1",
                    "击飞", 16f, "空中受击1", "击飞", 16f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "暂无", 0, 0.2f, 0f, "暂无", 1, 4, "打击", 1, "闪红");
                return;
            }


        }



        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "雷遁特效")
        {

            if (触发帧 == 5)
            {
                // The value after the array is 1f here, not the 0.2f most other boxes use, and the
                // middle reaction slot is "僵直" with 1.5f.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0.5f * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(5f, 2f), "一技能分身", 绑定角色, this,
                    new float[] { 0, 4f }, 1f,
                    270, 1, "一技能", "击飞", 14f, "空中受击1",
                    "僵直", 1.5f, "地面受击1", "击飞", 15f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 15f,
                    10f, "暂无", 0, 0.15f, 0f, "暂无", 1, 1, "打击", 4);
                return;
            }

            if (触发帧 == 3)
            {
                // Frame 3 moves the effect before the hit at frame 5; both return, so the frame 9
                // smoke is the only branch here without a return.
                水平移动(2, 35f);
                return;
            }


            if (触发帧 == 9)
            {
                生成纯特效(绑定角色.通用特效预制体[0], new Vector2(特效底座.transform.position.x , 特效底座.transform.position.y +2), new Vector2(1, 1), 攻击方向, "分身烟雾", "不跟随");
            }
        }
        // Follows the same frame plan as 雷遁特效, with frame 3 to move, frame 5 to hit and frame 9
        // for smoke. The difference is that the box is offset a full unit ahead and every reaction
        // slot is "击飞".
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "分身一技能攻击2")
        {
            if (触发帧 == 5)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 1 * 攻击方向,
                    特效底座.transform.position.y), "跟随底座", new Vector2(5f, 2f), "一技能分身", 绑定角色, this,
                    new float[] { 0, 4.5f }, 1f,
                    280, 1, "一技能", "击飞", 13f, "空中受击1",
                    "击飞", 14f, "空中受击1", "击飞", 14f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "暂无", 0, 0.15f, 0f, "暂无", 1, 1, "打击", 4);
                return;
            }

            if (触发帧 == 3)
            {
                水平移动(2, 30f);
                return;
            }
            if (触发帧 == 9)
            {
                生成纯特效(绑定角色.通用特效预制体[0], new Vector2(特效底座.transform.position.x, 特效底座.transform.position.y + 2), new Vector2(1, 1), 攻击方向, "分身烟雾", "不跟随");
            }
        }

        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "疾风鸣人奥义爆炸")
        {

            if (触发帧 == 2)
            {
                // Unlike the other clips, these boxes use "不跟随" and a 12 by 5 size, and 0 * 攻击方向
                // centres them on the base's current x.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向,
                    特效底座.transform.position.y), "不跟随", new Vector2(12f, 5f), "奥义爆炸", 绑定角色, this,
                    new float[] { 0, 6f }, 0.2f,
                    150, 1, "奥义", "浮空", 3f, "空中受击1",
                    "击飞", 6f, "空中受击1", "击飞", 6f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "水平吸附", 0, 0, 0f, "暂无", 1, 0, "打击", 1);
                战斗通用事件.Instance.屏幕抖动("", 2);
                return;
            }

            // Repeats the box on frames 4, 8 and so on up to 36, nine hits in all, with 130
            // instead of 150 and "单次" set. Frame 40 falls outside <= 36 and has its own branch.
            if (触发帧 % 4 == 0 && 触发帧 >= 4 && 触发帧 <= 36)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向,
                    特效底座.transform.position.y), "不跟随", new Vector2(12f, 5f), "奥义爆炸", 绑定角色, this,
                    new float[] { 0, 6f }, 0.2f,
                    130, 1, "奥义", "浮空", 3f, "空中受击1",
                    "击飞", 6f, "空中受击1", "击飞", 6f, "空中受击1",
                    "暂无", 0, "受击动作", "", "水平击退", 0, 1, 10f,
                    10f, "水平吸附", 0, 0, 0f, "单次", 1, 0, "打击", 1);
                return;
            }

            if (触发帧 == 40)
            {
                // Frame 40 passes "不底座" as the follow mode, a 15 by 6 box and 300 in the slot
                // where the repeats pass 130, followed by a shake of 3.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向,
                   特效底座.transform.position.y), "不底座", new Vector2(15f, 6f), "普攻4段", 绑定角色, this,
                   new float[] { 0, 8 }, 0.3f,
                   300, 1, "奥义", "击飞", 14f, "空中受击1",
                   "击飞", 15f, "空中受击1", "击飞", 15f, "空中受击1",
                   "暂无", 0, "受击动作", "", "水平击退", 0, 1, 20f,
                   20f, "暂无", 0, 0.1f, 0f, "暂无", 0, 1, "打击", 4);
                战斗通用事件.Instance.屏幕抖动("", 3);
                return;
            }
            if (触发帧 == 50)
            {
                // Frame 50 adds a last shake without any box.
                战斗通用事件.Instance.屏幕抖动("", 3);
                return;
            }
        }
    }

    /// <summary>
    /// The empty body overrides the base callback, so hits from this effect trigger nothing here
    /// and no base version is called.
    /// </summary>
    public override void 命中回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {
        
    }
}
