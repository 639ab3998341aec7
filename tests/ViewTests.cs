/*
 * Covers the bot, the touch controls, the HUD and the camera and screen effects in practice
 * matches. Tests read component fields directly and call singletons such as 战斗通用事件.Instance and
 * 显示UI脚本.Instance to trigger effects. Timed asserts pair a wait that falls just short of an
 * effect's end with one just past it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ViewTests
{
    [Fact]
    public void easy_ai_locks_the_nearest_foe_chases_and_attacks()
    {
        Practice(1, 1);
        Do("hold X 0.1", "wait 0.1");
        var ai = Enemy.GetComponent<人机控制脚本>();
        // The enemy bot locks onto own fighter and switches to 追击 within 0.1 s of X being pressed.
        Assert.Same(Own, ai.锁定目标);
        Assert.Equal("追击", ai.人机状态);
        Do("wait 3");
        Assert.True(Enemy.底座位置.position.x < 0, "chased");
        Do("wait 5");
        Assert.True(Own.当前血量 < 10000, "attacked");
    }

    [Fact]
    public void a_bot_with_no_foe_waits_for_one()
    {
        ToPick("忍界大战");
        Pick(0);
        Do("click 确认按钮", "wait 2.6");
        var ai = Own.GetComponent<人机控制脚本>();
        // 忍界大战 starts with no foe, so the bot keeps 锁定目标 null without errors until 白绝 appears
        // within four seconds.
        ai.是否启用人机 = true;
        Do("wait 1");
        Assert.Null(ai.锁定目标);
        Assert.Empty(Engine.errors);
        Do("wait 3");
        Assert.Equal("白绝", ai.锁定目标.角色名称);
    }

    [Fact]
    public void normal_ai_uses_scroll_summon_and_substitute()
    {
        Practice(1, 1, enemyScroll: 0, enemySummon: 1);
        var ai = Enemy.GetComponent<人机控制脚本>();
        ai.人机难度 = E_人机难度.一般;
        FaceToFace();
        Own.霸体(4);
        Do("hold X 0.1", "wait 3");
        Assert.True(Enemy.秘卷冷却计时 > 0, "scroll");
        Assert.True(Enemy.通灵冷却计时 > 0, "summon");
        Do("wait 3");
        Enemy.当前奥义点数 = 1;
        // One 奥义 point plus a 1 s stun is enough for the normal bot to use its substitute within
        // 0.1 s.
        Enemy.僵直(5, 1f);
        Do("wait 0.1");
        Assert.True(Enemy.替身冷却计时 > 0, "substitute");
    }

    [Fact]
    public void the_stick_moves_the_fighter_in_eight_directions_and_skill_buttons_fire_skills()
    {
        Practice(0, 1);
        var stick = Object.FindObjectOfType<stick>();
        // Each drag offset maps to a direction snapped to -1, 0 or 1 on each axis. For example,
        // (70, 70) gives (1, 1), not a normalised vector.
        foreach (var (x, y, dx, dy) in new[] { (100, 0, 1, 0), (70, 70, 1, 1), (0, 100, 0, 1), (-70, 70, -1, 1), (-100, 0, -1, 0), (-70, -70, -1, -1), (0, -100, 0, -1), (70, -70, 1, -1) })
        {
            Do($"drag {x} {y}");
            Assert.Equal(new Vector2(dx, dy), stick.摇杆方向);
        }
        Do("drag 100 0");
        var p = Own.底座位置.position;
        Do("wait 0.5");
        Assert.True(Own.底座位置.position.x > p.x);
        // The first 0.1 s lets movement stop after release. The fighter must then stay still over
        // the next 0.3 s.
        Do("release", "wait 0.1");
        p = Own.底座位置.position;
        Do("wait 0.3");
        Assert.Equal(p, Own.底座位置.position);
        Do("click 普攻按钮");
        Assert.Equal("普攻1段", Own.攻击状态);
        Do("wait 0.2");
        // The first slot of the input buffer is back to 0 within 0.2 s of the attack.
        Assert.Equal(0f, Own.按键输入缓存[0]);
        Do("hold V 0.1");
        // V hides both the skill panel and the stick.
        Assert.False(Shown("技能按钮面板") || Shown("虚拟摇杆"));
    }

    [Fact]
    public void hud_shows_each_sides_state_icons_combo_and_sub_skills()
    {
        Practice(5, 8, ownScroll: 1, ownSummon: 2);
        var hud = 显示UI脚本.Instance;
        Assert.Same(Own.技能图标[1], hud.己方显示.技能图标[1].sprite);
        Assert.Equal(("雷电击图标", "西瓜图标"), (hud.己方显示.秘卷图标.sprite.name, hud.己方显示.通灵图标.sprite.name));
        Assert.Equal("测试人物制作中！", Text("字幕"));
        Do("wait 2.1");
        Assert.False(Shown("字幕"));
        FaceToFace();
        Do("hold I 0.1");
        // The second skill shows a 10 s cooldown. Its sub-skill buttons appear by 0.6 s and are
        // gone by 1.6 s, and the combo text is cleared by 5.6 s.
        Assert.Equal("10", Text("己方二技能冷却"));
        Do("wait 0.6");
        Assert.True(Shown("子技能一按钮") && Shown("子技能二按钮"));
        Assert.Equal("1/4", Text("己方奥义点数"));
        Assert.Equal(Enemy.当前血量 + "/10000", Text("敌方血量"));
        Assert.EndsWith("连击", Text("敌方连击"));
        Do("wait 1");
        Assert.False(Shown("子技能一按钮"));
        Do("wait 4");
        Assert.Equal("", Text("敌方连击"));
        // A second HUD copy must not replace the existing 显示UI脚本.Instance.
        Object.Instantiate(hud.gameObject);
        Do("wait 0.02");
        Assert.Same(hud, 显示UI脚本.Instance);
    }

    [Fact]
    public void camera_leads_the_fighter_and_takes_close_ups_zooms_shakes_and_the_ultimate_picture()
    {
        Practice(0, 1);
        var cam = Camera.main;
        Do("wait 2");
        Assert.Equal(-3f, cam.transform.position.x, 1);
        Assert.Equal(1f, cam.transform.position.y, 1);
        战斗通用事件.Instance.镜头特写(new Vector3(10, 0, 0), 20, 1f, 0.5f);
        // A close-up with a time of 0.5 sets the size to 4 at once. The camera reaches x = 10 by
        // 0.8 s, returns to size 8 by 1.2 s, and is back at x = -3 about 2 s later.
        Assert.Equal(4f, cam.orthographicSize);
        Do("wait 0.8");
        Assert.Equal(10f, cam.transform.position.x, 1);
        Do("wait 0.4");
        Assert.Equal(8f, cam.orthographicSize);
        Do("wait 2");
        Assert.Equal(-3f, cam.transform.position.x, 1);
        战斗通用事件.Instance.镜头特写(new Vector3(0, 20, 0), 40, 1f);
        Do("wait 1");
        Assert.Equal(3f, cam.transform.position.y, 2);
        Do("wait 2");
        战斗通用事件.Instance.屏幕抖动("两次", 1);
        Do("wait 0.04");
        // The "两次" shake shrinks the view for a moment, and it is back to 8 within 0.14 s.
        Assert.True(cam.orthographicSize < 8);
        Do("wait 0.1");
        Assert.Equal(8f, cam.orthographicSize);
        战斗通用事件.Instance.显示奥义图();
        var x = Own.底座位置.position.x;
        Do("hold D 2.9");
        // While 奥义图 shows, the time scale is 0, so holding D for 2.9 s does not move the fighter.
        // Both are restored by 3.1 s.
        Assert.Equal((0f, x), (Time.timeScale, Own.底座位置.position.x));
        Assert.True(Shown("奥义图"));
        Do("wait 0.2");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("奥义图"));
    }

    [Fact]
    public void background_layers_follow_the_camera_by_their_factor()
    {
        Practice(0, 1);
        var layers = Object.FindObjectsOfType<ParallaxLayer>();
        var before = layers.Select(l => l.transform.localPosition.x).ToArray();
        float camX = Camera.main.transform.position.x;
        Camera.main.transform.position = new Vector3(camX + 2, 1, -10);
        Do("wait 0.02");
        // The distance moved is read after the wait, since the camera may have moved itself during
        // that frame.
        float moved = Camera.main.transform.position.x - camX;
        for (int i = 0; i < layers.Length; i++)
            Assert.Equal(before[i] + moved * layers[i].parallaxFactor, layers[i].transform.localPosition.x, 2);
    }

    [Fact]
    public void radial_blur_blits_through_its_material_for_its_time()
    {
        Practice(0, 1);
        var blur = Camera.main.GetComponent<RadialBlur>();
        Do("wait 0.1");
        // No material is blitted while idle. 径向模糊(5, 0.5) blits through _material with _BlurAmount
        // set to 5, and it stops by 0.6 s.
        Assert.Null(Graphics.lastBlitMaterial);
        blur.径向模糊(5, 0.5f);
        Do("wait 0.1");
        Assert.Same(blur._material, Graphics.lastBlitMaterial);
        Assert.Equal(5f, blur._material.GetFloat("_BlurAmount"));
        Do("wait 0.5");
        Assert.Null(Graphics.lastBlitMaterial);
    }

    [Fact]
    public void slow_motion_holds_the_time_scale_until_the_timer_runs_out()
    {
        Practice(0, 1);
        Own.时缓(0.5f, 1f);
        // 时缓(0.5, 1) sets the time scale at once and holds it through 0.9 s. By 1.1 s it is back
        // to 1.
        Assert.Equal(0.5f, Time.timeScale);
        Do("wait 0.9");
        Assert.Equal(0.5f, Time.timeScale);
        Do("wait 0.2");
        Assert.Equal(1f, Time.timeScale);
    }
}
