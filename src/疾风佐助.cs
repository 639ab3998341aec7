/*
 * Gives one character its attacks, its combo chains and its skill icons. The base class calls
 * A动画事件 on animation frames, and that method spawns hit boxes, dashes, sounds and camera effects
 * for the current animation. The 使用 methods turn button presses into 攻击转阶段 calls. Several fields
 * pass state between the two paths: 一技能长按可接 is set by an animation frame and used by 使用一技能, and
 * 二技能2段可接计时 is the window in which 使用二技能 allows its second stage. Update watches that same window
 * to put the swapped skill icon back.
 */
using UnityEngine;

// 角色卡名称
public class 疾风佐助 : Character
{
    /// <summary>
    /// Counts the repeats of 一技能1段 since the last fresh cast, and 使用一技能 sets it back to 0 on each
    /// fresh cast. The check in 使用一技能 allows a repeat at values 0 through 5, so a fresh cast can be
    /// followed by at most six repeats, after which the count sits at 6 and further presses are
    /// ignored.
    /// </summary>
    private int 一技能蓄力次数 = 0;
    /// <summary>
    /// Only frame 4 of 一技能1段 sets this, and 使用一技能 clears it each time it starts or restarts that
    /// animation, so each playthrough accepts at most one repeat press.
    /// </summary>
    private bool 一技能长按可接 = false;
    /// <summary>
    /// True while the UI shows 技能图标[3] in the second skill slot. Update uses it so the icons are
    /// restored with one UI call rather than one call per frame.
    /// </summary>
    private bool 二技能图标是否切换 = false;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Pushes the default icons 0, 1 and 2 for 角色归属, so the UI matches this character before
        // any skill is used.
        显示UI脚本.Instance.技能图标更新(角色归属, 技能图标[0], 技能图标[1], 技能图标[2]);
    }

    protected override void Update()
    {
        //调用基类的Update函数
        base.Update();

        // Once the second-stage window is at or below zero while the swapped icon is still shown,
        // this puts 技能图标[1] back and clears the flag. It is also the path that restores the icon
        // after 组合技 closes the window, because 组合技 does not touch the icons itself.
        if (二技能2段可接计时 <= 0f && 二技能图标是否切换 == true)
        {
            显示UI脚本.Instance.技能图标更新(角色归属, 技能图标[0], 技能图标[1], 技能图标[2]);
            二技能图标是否切换 = false;
        }
    }

    /// <summary>
    /// Runs after the base update and only while 是否霸体 is false. Skill animations force 霸体等级 to 1
    /// and the five 普攻 segments force it to 0. For example, a level of 2 during 二技能1段 becomes 1,
    /// and a level of 1 during 普攻3段 becomes 0.
    /// </summary>
    protected override void 霸体更新()
    {
        base.霸体更新();

        if (霸体等级 != 1 && 是否霸体 == false)
        {
            switch (当前动画名)
            {
                case "一技能1段":
                case "二技能1段":
                case "二技能2段":
                case "一技能滑普攻":
                case "强化普攻":
                case "组合技":
                    霸体等级 = 1;
                    break;
            }
        }

        // The two name lists share no animation, so the two blocks never both change the level in
        // the same call.
        if (霸体等级 >= 1 && 是否霸体 == false)
        {
            switch (当前动画名)
            {
                case "普攻1段":
                case "普攻2段":
                case "普攻3段":
                case "普攻4段":
                case "普攻5段":
                    霸体等级 = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// 角色动画事件
    /// </summary>
    /// <param name="触发帧"></param>
    public override void A动画事件(int 触发帧)
    {
        // Picks the action by 当前动画名 and then by 触发帧. A frame with no case, or an animation name
        // that is not listed, does nothing.
        switch (当前动画名)
        {
            // 出场
            case "出场":
                switch (触发帧)
                {
                    case 4:
                        播放音效(15, 28, 1);
                        break;
                }
                break;

            // 平A1
            case "普攻1段":
                switch (触发帧)
                {
                    case 2:
                        水平冲刺(0.5f, 20, 30);
                        // Each box centre is offset from 底座控制 by a distance times 攻击方向.x, so it
                        // mirrors with facing. For example, a base at x = 10 facing -1 gives a
                        // centre at 10 - 0.8 = 9.2.
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0.8f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(4.0f, 1.5f), "普攻1段", this, new float[] { 0.0f, 3.5f }, 0.15f, 100, 0, "普攻", "击飞", 6.0f, "空中受击1", "僵直", 0.5f, "地面受击1", "暂无", 0.0f, "受击动作", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                 20, 10, "暂无", 0, 0.1f, 0.0f, "单次", 1, 1, "打击", 1, "暂无", "暂无");
                        break;

                }
                break;

            // 平A2
            case "普攻2段":
                switch (触发帧)
                {
                    case 1:
                        // 普攻2段 dashes on frame 1, hits on frame 2, dashes again on frame 4 with a
                        // negative second argument, and then hits with a wider box on frame 5.
                        水平冲刺(0.5f, 20, 20);
                        break;
                    case 2:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 1.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(4.4f, 1.5f), "普攻1段", this, new float[] { 0.0f, 3.8f }, 0.1f, 40, 0, "普攻", "击飞", 2.0f, "空中受击1", "僵直", 0.5f, "地面受击1", "暂无", 0.0f, "受击动作", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                 10, 5, "暂无", 0, 0, 0.0f, "单次", 1, 2, "打击", 1, "暂无", "暂无");
                        播放音效(1, 2, 1);
                        break;
                    case 4:
                        水平冲刺(0.3f, -25, 30);
                        break;
                    case 5:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 1.0f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(7.0f, 1.5f), "普攻1段", this, new float[] { 0.0f, 4.5f }, 0.2f, 110, 0, "普攻", "击飞", 8.0f, "空中受击1", "僵直", 0.7f, "地面受击2", "暂无", 0.0f, "受击动作", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                 25, 10, "暂无", 0, 0, 0.0f, "单次", 1, 3, "斩击", 3, "暂无", "暂无");
                        break;
                }
                break;

            // 平A3
            case "普攻3段":
                switch (触发帧)
                {
                    case 2:
                        水平冲刺(2.0f, 30, 10);
                        播放音效(3, 4, 1);
                        break;
                    case 3:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(8.0f, 1.5f), "普攻3段", this, new float[] { 0.0f, 5.3f }, 0.2f, 170, 0, "普攻", "击飞", 7.0f, "空中受击1", "击飞", 10.0f, "空中受击1", "击飞", 8.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                 23, 5, "暂无", 0, 0.2f, 0.0f, "单次", 2, 4, "斩击", 3, "闪白", "暂无");
                        break;
                }
                break;

            // 平A4
            case "普攻4段":
                switch (触发帧)
                {
                    case 2:
                        水平冲刺(1.6f, 20, 5);
                        播放音效(7, 1);
                        break;

                    case 3:
                        // A factor of 0 keeps the box centred on the base whatever the facing.
                        // Unlike the other 普攻 boxes, this one passes 1 and "二技能" where they pass 0
                        // and "普攻".
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0 * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(5.5f, 1.5f), "普攻4段", this, new float[] { 0.0f, 4.2f }, 0.2f, 160, 1, "二技能", "击飞", 9.0f, "空中受击1", "击飞", 10.0f, "空中受击1", "击飞", 10.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                 30, 10, "暂无", 0, 0.2f, 0.0f, "单次", 3, 1, "打击", 4, "暂无", "暂无");
                        break;
                }
                break;

            // 平A5
            case "普攻5段":
                switch (触发帧)
                {
                    case 5:
                        水平冲刺(0.4f, -25, 20);
                        break;

                    case 6:
                    // Frames 6 and 8 spawn the same box, so this segment lands that hit twice
                    // before the frame 10 box, which has larger values.
                    case 8:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 4.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(9.0f, 1.8f), "普攻1段", this, new float[] { 0.0f, 4.5f }, 0.2f, 130, 0, "普攻", "击飞", 4.0f, "空中受击1", "僵直", 0.7f, "地面受击2", "击飞", 4.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                10, 10, "暂无", 0, 0, 0.0f, "单次", 1, 1, "暂无", 0, "闪红", "暂无");
                        break;

                    case 10:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 4.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(9.5f, 1.8f), "普攻1段", this, new float[] { 0.0f, 4.5f }, 0.2f, 160, 0, "普攻", "击飞", 11.0f, "空中受击1", "击飞", 12.0f, "空中受击1", "击飞", 12.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                 20, 15, "暂无", 0, 0.1f, 0.0f, "单次", 2, 1, "暂无", 0, "闪红", "暂无");
                        break;
                }
                break;

            // 二技能1段
            case "二技能1段":
                switch (触发帧)
                {
                    case 2:
                        // The dash and 定时消失 happen on frame 2, one frame before the box, so the
                        // box on frame 3 is placed from the base's position after the dash began.
                        水平冲刺(5.5f, 50, 25);
                        定时消失(0.2f);
                        break;

                    case 3:
                        // The minus sign puts this centre 2 units behind the facing direction,
                        // unlike the forward offsets of the 普攻 boxes.
                        生成攻击框(new Vector2(底座控制.transform.position.x - 2f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(11.0f, 1.8f), "普攻4段", this, new float[] { 0.0f, 4.2f }, 0.3f, 400, 1, "二技能", "击飞", 8.0f, "空中受击1", "僵直", 1.5f, "地面受击1", "暂无", 0.0f, "受击动作", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                15, 5, "暂无", 0, 0.2f, 0.0f, "单次", 1, 5, "斩击", 3, "暂无", "暂无");
                        break;
                }
                break;

            // 二技能2段
            case "二技能2段":
                switch (触发帧)
                {
                    case 3:
                        水平冲刺(5.5f, 50, 30);
                        定时消失(0.3f);
                        break;

                    case 4:
                        // The second stage copies the first stage's pattern one frame later: it
                        // dashes on frame 3 and hits on frame 4, with a longer 定时消失 (0.3), a
                        // 14-wide box and a centre 1.5 units behind.
                        生成攻击框(new Vector2(底座控制.transform.position.x - 1.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(14.0f, 1.8f), "普攻4段", this, new float[] { 0.0f, 4.5f }, 0.3f, 450, 1, "二技能", "击飞", 10.0f, "空中受击1", "僵直", 1.5f, "地面受击2", "击飞", 11.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                20, 10, "暂无", 0, 0.3f, 0.0f, "单次", 1, 3, "斩击", 3, "闪白", "暂无");
                        break;
                }
                break;

            // 强化普攻
            case "强化普攻":
                switch (触发帧)
                {
                    case 2:
                        // 使用普攻 starts this animation only from 二技能1段. It hits on frames 2, 3 and
                        // 5, and each box is centred on the base because the offset factor is 0.
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0 * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(9.0f, 2.0f), "普攻4段", this, new float[] { 0.0f, 4.2f }, 0.3f, 60, 2, "普攻", "击飞", 3.0f, "空中受击1", "僵直", 0.5f, "地面受击1", "击飞", 3.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                5, 5, "暂无", 0, 0, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;

                    case 3:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0 * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(10.0f, 2.0f), "普攻4段", this, new float[] { 0.0f, 4.4f }, 0.3f, 60, 2, "普攻", "击飞", 3.0f, "空中受击1", "僵直", 0.5f, "地面受击1", "击飞", 3.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                5, 5, "暂无", 0, 0, 0.0f, "单次", 1, 6, "暂无", 0, "闪蓝", "暂无");
                        break;

                    case 5:
                        生成攻击框(new Vector2(底座控制.transform.position.x - 0 * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(11.0f, 2.2f), "普攻4段", this, new float[] { 0.0f, 4.8f }, 0.3f, 150, 2, "普攻", "击飞", 9.0f, "空中受击1", "僵直", 1.0f, "地面受击1", "击飞", 9.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                 10, 5, "暂无", 0, 0.2f, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;
                }
                break;

            // 一技能1段
            case "一技能1段":
                switch (触发帧)
                {
                    case 3:
                    case 5:
                        // Frames 3 and 5 spawn the same box, before and after the frame 4 repeat
                        // window opens.
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0 * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(6.0f, 2.0f), "普攻4段", this, new float[] { 0.0f, 4.2f }, 0.3f, 50, 1, "一技能", "击飞", 3.0f, "空中受击1", "僵直", 0.5f, "地面受击1", "击飞", 3.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                 5, 5, "暂无", 0, 0, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;

                    case 4:
                        // Opens the window in which 使用一技能 restarts this animation with 2 as the
                        // last argument of 攻击转阶段.
                        一技能长按可接 = true;
                        break;

                    case 6:
                        水平冲刺(6.0f, 50, 20);
                        定时消失(0.4f);
                        // On frame 6, 水平冲刺, 定时消失, 四面瞬移, a sound and a box all fire in the same
                        // event call.
                        四面瞬移(0f, 1.5f);
                        播放音效(24, 25, 1);
                        // This is the only box here that passes "水平吸附", with 2.5 times 攻击方向.x as
                        // its value, so that value's sign follows the facing.
                        生成攻击框(new Vector2(底座控制.transform.position.x + 0 * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(10.0f, 2.0f), "普攻4段", this, new float[] { 0.0f, 4.5f }, 0.3f, 150, 1, "一技能", "浮空", 3.5f, "空中受击2", "僵直", 1.2f, "地面受击1", "击飞", 5.0f, "空中受击12", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                 30, 10, "水平吸附", 2.5f * 攻击方向.x, 0, 0.0f, "单次", 1, 2, "暂无", 0, "暂无", "暂无");
                        break;

                    case 10:
                        水平冲刺(2.5f, 20, 15);
                        生成攻击框(new Vector2(底座控制.transform.position.x - 1f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(10.0f, 2.0f), "普攻4段", this, new float[] { 0.0f, 4.5f }, 0.3f, 180, 1, "一技能", "浮空", 3.5f, "空中受击2", "僵直", 0.8f, "地面受击1", "击飞", 3.0f, "空中受击12", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                6, 5, "暂无", 0, 0, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;

                    case 12:
                        生成攻击框(new Vector2(底座控制.transform.position.x - 0.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(10.0f, 2.0f), "普攻4段", this, new float[] { 0.0f, 4.5f }, 0.3f, 180, 1, "一技能", "浮空", 3.5f, "空中受击2", "僵直", 0.8f, "地面受击2", "击飞", 3.0f, "空中受击2", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                6, 5, "暂无", 0, 0, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;

                    case 14:
                        生成攻击框(new Vector2(底座控制.transform.position.x - 0f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(10.0f, 2.2f), "普攻4段", this, new float[] { 0.0f, 4.8f }, 0.3f, 180, 1, "一技能", "浮空", 3.5f, "空中受击2", "僵直", 1.0f, "地面受击1", "击飞", 3.0f, "空中受击2", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                6, 5, "暂无", 0, 0, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;

                    case 16:
                        // The frame 16 box differs from frames 10 to 14 in two ways: it passes
                        // "击飞" in every reaction slot, and it passes "两次" where they pass "单次".
                        生成攻击框(new Vector2(底座控制.transform.position.x - 0.5f * 攻击方向.x, 底座控制.transform.position.y), "跟随底座", new Vector2(11.0f, 2.2f), "普攻4段", this, new float[] { 0.0f, 5f }, 0.3f, 250, 1, "一技能", "击飞", 11.0f, "空中受击1", "击飞", 12.0f, "空中受击1", "击飞", 12.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 1, 1,
                                 18, 5, "暂无", 0, 0.1f, 0.0f, "两次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;

                }
                break;

            // 组合技
            case "组合技":
                switch (触发帧)
                {
                    case 3:
                    case 7:
                        // Frames 3 and 7 use this grab box, and frames 5 and 9 use a copy that
                        // differs only in 1.8 and "抓取受击1". Both use "不跟随" and sit 8 units ahead.
                        生成抓取框(new Vector2(底座控制.transform.position.x + 8 * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(16.0f, 2.0f), "组合技抓取", this, new float[] { 0.0f, 5 }, 0.2f, 350, 2, "组合技", true, "疾风佐助组合技抓取", "固定抓取", 1.7f, "抓取受击2", 1.0f, "疾风佐助组合技抓取", 攻击方向.x * 2, "暂无",
                                2, 1, 10, 20, 0, 0.0f, "单次", 1, 0, "打击", 1, "闪蓝", "暂无", "暂无");
                        break;

                    case 5:
                    case 9:
                        生成抓取框(new Vector2(底座控制.transform.position.x + 8 * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(16.0f, 2.0f), "组合技抓取", this, new float[] { 0.0f, 5.0f }, 0.2f, 380, 2, "组合技", true, "疾风佐助组合技抓取", "固定抓取", 1.8f, "抓取受击1", 1.0f, "疾风佐助组合技抓取", 攻击方向.x * 2, "暂无",
                                2, 1, 10, 20, 0, 0.0f, "单次", 1, 0, "打击", 1, "闪蓝", "暂无", "暂无");
                        break;

                    case 10:
                        // Frame 10 ends the grab sequence with a normal attack box, named "组合技破抓",
                        // at the same spot as the grab boxes.
                        生成攻击框(new Vector2(底座控制.transform.position.x + 8 * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(16.0f, 2.0f), "组合技破抓", this, new float[] { 0.0f, 4f }, 0.3f, 500, 2, "组合技", "击飞", 10.0f, "空中受击1", "僵直", 0.5f, "地面受击1", "击飞", 10.0f, "空中受击1", "击飞", 14.0f, "空中受击1", "疾风佐助组合技抓取", "水平击退", 2, 1,
                                5, 5, "暂无", 0, 0.2f, 0.0f, "单次", 1, 2, "暂无", 0, "闪蓝", "暂无");
                        break;
                }
                break;

            //一技能滑平A
            case "一技能滑普攻":
                switch (触发帧)
                {
                    case 2:
                        // The effect spawned here is built from 技能预制体[0] with the clip name
                        // "千鸟千本飞行". That name is the one 疾风佐助特效脚本 checks before it spawns its own
                        // boxes, and 角色归属 is passed with it.
                        生成攻击特效(技能预制体[0], new Vector2(底座位置.position.x - 0.5f * 攻击方向.x, 底座位置.position.y), new Vector2(1, 1), (int)攻击方向.x, "千鸟千本飞行", this, 角色归属, "暂无", 0);
                        break;
                }
                break;

            //奥义
            case "奥义":
                switch (触发帧)
                {
                    case 2:
                        // 奥义 runs as a timeline. Frame 2 gives a short 时停 and a close-up, frames
                        // 12, 18 and 24 give three identical hits with screen shake, and frame 30
                        // gives a longer 时停 of 3.5. After that come sounds, a wider close-up, and
                        // the hits on frames 82 to 88.
                        时停(0.5f, 0);
                        战斗通用事件.Instance.镜头特写(new Vector2(角色位置.position.x + 5 * 攻击方向.x, 角色位置.position.y + 4), 6, 6.5f, 1f);
                        break;
                    case 12:
                    case 18:
                    case 24:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 4.5f * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(15.0f, 5f), "奥义火", this, new float[] { 0.0f, 8f }, 0.2f, 100, 1, "奥义", "击飞", 4f, "空中受击2", "僵直", 1.0f, "地面受击2", "浮空", 4.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 0, 1,
                                10, 5, "暂无", 0, 0.1f, 0.0f, "暂无", 0, 1, "暂无", 0, "闪红", "暂无");
                        战斗通用事件.Instance.屏幕抖动();
                        break;
                    case 30:
                        时停(3.5f, 0);
                        战斗通用事件.Instance.镜头特写(new Vector2(角色位置.position.x + 7 * 攻击方向.x, 角色位置.position.y + 4.5f), 5, 4f, 1f);
                        break;
                    case 34:
                        播放音效(17, 18, 1);
                        break;
                    case 44:
                        战斗通用事件.Instance.镜头特写(new Vector2(角色位置.position.x + 1 * 攻击方向.x, 角色位置.position.y + 6), 10, 1.5f, 0.8f);
                        break;
                    case 82:
                    case 84:
                        // Frames 82 and 84 pass "上下" and 2. Frame 86 reuses the box 9 units ahead
                        // but passes "暂无" and 0 instead, and frame 88 spawns the widest box (24).
                        生成攻击框(new Vector2(底座控制.transform.position.x + 8 * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(22.0f, 5f), "奥义", this, new float[] { 0.0f, 8f }, 0.2f, 800, 2, "奥义", "浮空", 4f, "空中受击1", "僵直", 2.0f, "地面受击2", "击飞", 5.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                5, 5, "暂无", 0, 0, 0.0f, "上下", 2, 2, "暂无", 0, "闪蓝", "暂无");
                        break;
                    case 86:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 9 * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(22.0f, 5f), "奥义", this, new float[] { 0.0f, 8f }, 0.2f, 800, 2, "奥义", "浮空", 4f, "空中受击1", "僵直", 2.0f, "地面受击2", "击飞", 5.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                5, 5, "暂无", 0, 0, 0.0f, "暂无", 0, 2, "暂无", 0, "闪蓝", "暂无");

                        // This effect position is read from 底座位置, while the hit boxes use
                        // 底座控制.transform. It is placed 13 units ahead in the facing direction.
                        生成纯特效(通用特效预制体[0], new Vector2(底座位置.position.x + 攻击方向.x * 13f, 底座位置.position.y), new Vector2(1, 1), (int)攻击方向.x, "雷击坑");
                        break;
                    case 88:
                        生成攻击框(new Vector2(底座控制.transform.position.x + 8.5f * 攻击方向.x, 底座控制.transform.position.y), "不跟随", new Vector2(24.0f, 5f), "奥义", this, new float[] { 0.0f, 10f }, 0.2f, 400, 2, "奥义", "浮空", 10f, "空中受击1", "击飞", 12.0f, "空中受击1", "击飞", 12.0f, "空中受击1", "暂无", 0.0f, "受击动作", "", "水平击退", 2, 1,
                                10, 5, "暂无", 0, 0.3f, 0.0f, "两次", 3, 2, "暂无", 0, "暂无", "暂无");
                        break;
                    case 97:
                        播放音效(21, 22, 1);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// 重写角色身上按键配置的方法
    /// </summary>
    public override void 使用普攻()
    {
        // All input is ignored unless 受击状态 is "无". Each link in the chain needs 普攻可接, and the flag
        // is cleared before every change of stage, so one press moves the chain on by one step.
        // For example, 普攻2段 with 普攻可接 true goes to 普攻3段. The branch for "无" starts 普攻1段 without
        // checking the flag. 普攻5段 has no branch, so it ends the chain. 二技能1段 leads to 强化普攻, 二技能2段
        // jumps to 普攻3段, and 一技能1段 leads to 一技能滑普攻.
        if (受击状态 == "无")
        {
            if (攻击状态 == "普攻4段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("普攻5段", "普攻5段", 0);
            }
            else if (攻击状态 == "普攻3段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("普攻4段", "普攻4段", 0);
            }
            else if (攻击状态 == "普攻2段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("普攻3段", "普攻3段", 0);
            }
            else if (攻击状态 == "普攻1段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("普攻2段", "普攻2段", 0);
            }
            else if (攻击状态 == "无")
            {
                普攻可接 = false;
                攻击转阶段("普攻1段", "普攻1段", 0);
            }
            else if (攻击状态 == "二技能1段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("强化普攻", "强化普攻", 0);
            }
            else if (攻击状态 == "二技能2段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("普攻3段", "普攻3段", 0);
            }
            else if (攻击状态 == "一技能1段" && 普攻可接 == true)
            {
                普攻可接 = false;
                攻击转阶段("一技能滑普攻", "一技能滑普攻", 0);
            }
        }
    }

    public override void 使用一技能()
    {
        if (受击状态 == "无")
        {

            // A fresh cast needs the character to be idle or 一技能可接 to be true, and 一技能冷却计时 at or
            // below 0. The return stops the same press from also counting as a repeat.
            if (攻击状态 == "无" || 一技能可接 == true)
            {
                if (一技能冷却计时 <= 0)
                {
                    一技能长按可接 = false;
                    攻击转阶段("一技能1段", "一技能1段", 0);
                    一技能蓄力次数 = 0;
                    一技能冷却计时 = 10f;
                    return;
                }
            }

            // A repeat does not check the cooldown, which the fresh cast has just set to 10.
            // Instead each repeat sets it to 10 again, so the cooldown counts from the last
            // repeat.
            if (攻击状态 == "一技能1段" && 一技能长按可接 == true && 一技能蓄力次数 <= 5)
            {
                一技能蓄力次数 += 1;
                一技能长按可接 = false;
                攻击转阶段("一技能1段", "一技能1段", 2);
                一技能冷却计时 = 10f;
            }
        }
    }

    public override void 使用二技能()
    {
        if (受击状态 == "无")
        {

            // The first stage needs the cooldown to be ready and the second-stage window to be
            // closed. It sets the cooldown to 13, opens the window at 3, and swaps the middle icon
            // to 技能图标[3].
            if (攻击状态 == "无" || 二技能可接 == true)
            {
                if (二技能冷却计时 <= 0 && 二技能2段可接计时 <= 0f)
                {
                    二技能冷却计时 = 13f;
                    二技能2段可接计时 = 3f;
                    攻击转阶段("二技能1段", "二技能1段", 0);
                    显示UI脚本.Instance.技能图标更新(角色归属, 技能图标[0], 技能图标[3], 技能图标[2]);
                    二技能图标是否切换 = true;
                    return;
                }
            }

            // This has the same entry condition as the block above, but needs the window to be
            // open, so a single press matches at most one of the two blocks. It replaces the 13
            // cooldown with 10, closes the window, and restores the icons directly.
            if (攻击状态 == "无" || 二技能可接 == true)
            {
                if (二技能2段可接计时 > 0f)
                {
                    二技能冷却计时 = 10f;
                    二技能2段可接计时 = 0;
                    攻击转阶段("二技能2段", "二技能2段", 0);
                    显示UI脚本.Instance.技能图标更新(角色归属, 技能图标[0], 技能图标[1], 技能图标[2]);
                    二技能图标是否切换 = false;
                    return;
                }
            }

            // 组合技 is allowed during 一技能1段 when 组合技可接 is true and either the second skill is ready
            // or its window is open. It sets both cooldowns to 10 and closes the window, and
            // Update later restores the icon.
            if (攻击状态 == "一技能1段" && 组合技可接 == true)
            {
                if (二技能冷却计时 <= 0 || 二技能2段可接计时 > 0)
                {
                    一技能冷却计时 = 10f;
                    二技能冷却计时 = 10f;
                    二技能2段可接计时 = 0;
                    攻击转阶段("组合技", "组合技", 0);
                }
            }
        }
    }

    public override void 使用秘卷()
    {
        // Uses the base class behaviour unchanged.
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
    /// Empty override, so this input does nothing for this character.
    /// </summary>
    public override void 使用子技能一()
    {
    }

    public override void 使用子技能二()
    {
    }

}
