/*
 * Drives whole battles through the static Play helpers. Each test opens a practice match with
 * Practice, a duel through Duel, or survival through ToPick and Pick, then hands Do a script of
 * held keys, clicks and waits in seconds. It then asserts on the Own and Enemy fighters, HUD
 * texts, shown panels, Time.timeScale and the active Scene. Own and Enemy yield the current
 * fighters, so a respawn or a scene reload shows as Assert.NotSame against a fighter held from
 * before.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BattleTests
{
    [Fact]
    public void practice_spawns_both_fighters_binds_the_hud_and_takes_both_players_keys()
    {
        Practice(0, 1);
        Assert.NotNull(Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "地图（木叶毁灭）(Clone)"));
        Assert.Equal((-9f, 9f), (Own.底座位置.position.x, Enemy.底座位置.position.x));
        Assert.Equal(("10000/10000", "10000/10000"), (Text("己方血量"), Text("敌方血量")));
        Assert.True(战斗通用事件.Instance.是否战斗状态);
        // D moves the own fighter and LeftArrow the enemy: after half a second own x must rise
        // above -9 and enemy x fall below 9.
        Do("hold D 0.5", "hold LeftArrow 0.5");
        Assert.True(Own.底座位置.position.x > -9 && Enemy.底座位置.position.x < 9);
        Do("hold J 0.1");
        Assert.Equal("普攻1段", Own.攻击状态);
        Do("hold Keypad1 0.1");
        Assert.Equal("普攻1段", Enemy.攻击状态);
        // Practice has no countdown, so ten seconds later the battle state still holds.
        Do("wait 10");
        Assert.True(战斗通用事件.Instance.是否战斗状态);
    }

    [Fact]
    public void practice_keys_and_buttons_reset_heal_and_switch_the_enemy_ai()
    {
        Practice(1, 2);
        // Skills on both sides give N cooldowns to clear, and HP is lowered by hand so that H and
        // the 回复按钮 have something to restore.
        Do("hold U 0.1", "hold Keypad4 0.1");
        Own.当前血量 = 4000;
        Enemy.当前血量 = 5000;
        Do("hold N 0.3");
        Assert.Equal((2, 2), (Own.当前奥义点数, Enemy.当前奥义点数));
        Assert.Equal((0f, 0f), (Own.一技能冷却计时, Enemy.一技能冷却计时));
        Do("hold H 0.1");
        Assert.Equal((10000, 10000), (Own.当前血量, Enemy.当前血量));
        Own.当前血量 = 4000;
        Do("click 回复按钮");
        Assert.Equal(10000, Own.当前血量);
        Do("hold X 0.1");
        Assert.True(Enemy.GetComponent<人机控制脚本>().是否启用人机);
        Assert.False(Own.GetComponent<人机控制脚本>().是否启用人机);
        Do("click 人机按钮");
        Assert.False(Enemy.GetComponent<人机控制脚本>().是否启用人机);
        // With 无限火力 on, a skill leaves its cooldown at 0; a second click turns it off, and after 3
        // s the same skill leaves a cooldown above 0.
        Do("click 无限火力按钮", "hold U 0.1", "wait 0.3");
        Assert.Equal(0f, Own.一技能冷却计时);
        Do("click 无限火力按钮", "wait 3", "hold U 0.1", "wait 0.5");
        Assert.True(Own.一技能冷却计时 > 0);
        var before = Own;
        Do("click 复位按钮", "wait 0.1");
        Assert.Equal("通用战斗场景", Scene);
        Assert.NotSame(before, Own);
        Assert.Equal(-9f, Own.底座位置.position.x);
    }

    [Fact]
    public void a_fighter_at_zero_hp_dies_and_respawns_after_3_2_seconds()
    {
        Practice(0, 1);
        // Keeping the dead enemy pins the respawn time: it is still the same fighter at 3.1 s, a
        // new one stands at x = 9 with 10000 HP by 3.3 s, and the old object is destroyed (Unity's
        // == null) by 3.8 s.
        var dead = Enemy;
        dead.伤害结算(20000, 0, 1);
        Do("wait 0.1");
        Assert.Equal(("死亡", true), (dead.受击状态, dead.是否死亡));
        Do("wait 3.0");
        Assert.Same(dead, Enemy);
        Do("wait 0.2");
        Assert.NotSame(dead, Enemy);
        Assert.Equal((9f, 10000), (Enemy.底座位置.position.x, Enemy.当前血量));
        Do("wait 0.5");
        Assert.True(dead == null, "the dead fighter is gone");
    }

    [Fact]
    public void pause_resume_device_switch_and_leave()
    {
        Practice(0, 1);
        Do("click 暂停按钮");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("暂停面板"));
        var x = Own.底座位置.position.x;
        Do("hold D 0.5");
        Assert.Equal(x, Own.底座位置.position.x);
        Do("click 继续按钮");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("暂停面板"));
        Assert.True(Shown("虚拟摇杆"));
        Do("hold V 0.1");
        Assert.Equal("电脑", Global.设备类型);
        Assert.False(Shown("虚拟摇杆"));
        Do("click 暂停按钮", "click 切换设备按钮");
        Assert.Equal("手机", Global.设备类型);
        Do("click 退出按钮");
        Assert.Equal(("主界面", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void pick_button_returns_to_the_pick_screen_and_reset_restarts_unfrozen()
    {
        Practice(0, 1);
        // Reset from the pause panel must not carry the paused timeScale of 0 into the reloaded
        // scene.
        Do("click 暂停按钮", "click 复位按钮", "wait 0.1");
        Assert.Equal((1f, false), (Time.timeScale, Shown("暂停面板")));
        Do("click 暂停按钮", "click 选人按钮");
        Assert.Equal(("选人界面", 1f), (Scene, Time.timeScale));
    }

    /// <summary>
    /// Shared duel opening: 对战 plus the given setting clicks, fighter 0 for the own side and 1 for
    /// the enemy, then confirm and wait 2.55 s. That wait leaves callers just before the fighters
    /// appear: the player duel finds none there and both half a second later.
    /// </summary>
    static void Duel(string kind, params string[] settings)
    {
        ToPick(kind, new[] { "click 对战" }.Concat(settings).ToArray());
        Pick(0);
        Do("click 敌方");
        Pick(1);
        Do("click 确认按钮", "wait 2.55");
    }

    [Fact]
    public void player_duel_spawns_at_half_a_second_and_fights_from_four_with_a_countdown()
    {
        Duel("Button1", "click 血量设置");
        Assert.Equal("通用战斗场景", Scene);
        Assert.NotNull(Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "地图（学校）(Clone)"));
        // The school map's edges are ±12, and five seconds of D stop the own fighter exactly at
        // 12.
        Assert.Equal(new[] { -12f, 12f }, 战斗通用事件.Instance.地图x轴边缘);
        Assert.Empty(Object.FindObjectsOfType<Character>());
        Do("wait 0.5");
        Assert.Equal((20000, 20000), (Own.总血量, Enemy.当前血量));
        // Two seconds after spawn the cutscene shows and fighting has not begun; two seconds later
        // fighting is on, the countdown reads 60 and the enemy AI stays off.
        Do("wait 1.5");
        Assert.True(Shown("过场展示"));
        Assert.False(战斗通用事件.Instance.是否战斗状态);
        Do("wait 2");
        Assert.True(战斗通用事件.Instance.是否战斗状态);
        Assert.Equal("60", Text("战斗倒计时"));
        Assert.False(Enemy.GetComponent<人机控制脚本>().是否启用人机);
        Do("hold D 5");
        Assert.Equal(12f, Own.底座位置.position.x);
        Assert.Equal(2f, Camera.main.transform.position.y, 2);
    }

    [Fact]
    public void the_countdown_ends_the_duel_and_the_end_panel_restarts_or_leaves()
    {
        Duel("Button2", "click 人机难度");
        Assert.NotNull(Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "地图（峡谷）(Clone)"));
        // A 1 s battle time, set before fighting starts, lets the countdown end the duel within
        // the 1.1 s wait below.
        Global.对战玩法战斗时间 = 1;
        Do("wait 4");
        var ai = Enemy.GetComponent<人机控制脚本>();
        Assert.Equal((true, E_人机难度.一般), (ai.是否启用人机, ai.人机难度));
        Do("wait 1.1");
        Assert.False(战斗通用事件.Instance.是否战斗状态);
        Assert.False(ai.是否启用人机);
        // The end shows as the 胜负已分 clip on the 过场展示 Animator; the end panel only follows 2.5 s
        // later.
        Assert.Equal("胜负已分", 战斗UI管理脚本.Instance.过场展示.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
        Assert.False(Shown("战斗结束面板"));
        Do("wait 2.5");
        Assert.True(Shown("战斗结束面板"));
        Do("click 重新开始");
        Assert.Equal("通用战斗场景", Scene);
        Assert.False(Shown("战斗结束面板"));
        // Set back to 60 so that the restarted round ends by the kill; the 2.7 s wait covers the
        // panel's 2.5 s delay.
        Global.对战玩法战斗时间 = 60;
        Do("wait 4.2");
        Enemy.伤害结算(100000, 0, 1);
        Do("wait 2.7", "click 退出");
        Assert.Equal("主界面", Scene);
    }

    [Fact]
    public void survival_sends_waves_of_ai_white_zetsu_and_counts_kills()
    {
        ToPick("忍界大战");
        Pick(0);
        Do("click 确认按钮", "wait 2.6");
        Assert.NotNull(Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "地图（森林）(Clone)"));
        Assert.Single(Object.FindObjectsOfType<Character>());
        Assert.False(Shown("敌方状态面板"));
        Assert.True(Shown("忍战模式面板"));
        Do("wait 3.55");
        var zetsu = Object.FindObjectsOfType<Character>().Single(c => c.角色归属 == "敌方");
        Assert.Equal(("白绝", 1000), (zetsu.角色名称, zetsu.当前血量));
        Assert.False(zetsu.GetComponent<人机控制脚本>().是否启用人机);
        Do("wait 0.85");
        Assert.True(zetsu.GetComponent<人机控制脚本>().是否启用人机);
        // With own HP at 5000, one kill raises it to 5210 and the kill counter text to 1.
        Own.当前血量 = 5000;
        zetsu.伤害结算(5000, 0, 1);
        Do("wait 0.1");
        Assert.Equal("击败白绝数量：1", Text("击败数量"));
        Assert.Equal(5210, Own.当前血量);
        Do("wait 8");
        Assert.NotSame(zetsu, Object.FindObjectsOfType<Character>().Single(c => c.角色归属 == "敌方"));
        // A kill count of 100 ends the battle within 8 s, and the end panel follows 2.6 s later.
        战斗通用事件.Instance.击败白绝数量 = 100;
        Do("wait 8");
        Assert.False(战斗通用事件.Instance.是否战斗状态);
        Do("wait 2.6");
        Assert.True(Shown("战斗结束面板"));
    }

    [Fact]
    public void the_players_death_ends_survival()
    {
        ToPick("忍界大战");
        Pick(0);
        Do("click 确认按钮", "wait 6.5");
        Own.伤害结算(100000, 0, 1);
        Do("wait 0.1");
        Assert.False(战斗通用事件.Instance.是否战斗状态);
    }
}
