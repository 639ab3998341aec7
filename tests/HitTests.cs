/*
 * Tests how hits land and what they do, mostly by calling methods such as 伤害结算, 击飞, 霸体, 抓取, 跟随抓取,
 * 时停 and 击退 on Enemy directly and then stepping time with Do. The other tests swing J at a faced
 * enemy and read 受击状态, HP, damage numbers, effects and sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class HitTests
{
    /// <summary>
    /// Indexing [0] assumes each effect's Animator has a current clip; one without a clip would
    /// make the lookup throw.
    /// </summary>
    static 纯特效脚本[] Effects(string clip) => Object.FindObjectsOfType<纯特效脚本>()
        .Where(e => e.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name == clip).ToArray();

    [Fact]
    public void a_box_over_the_enemy_damages_staggers_pushes_and_shows_the_hit()
    {
        Practice(1, 8);
        FaceToFace();
        Do("hold J 0.25");
        Assert.Equal("僵直", Enemy.受击状态);
        Assert.True(Enemy.当前血量 == 9900 || Enemy.当前血量 == 9850, "100, or 150 on a crit");
        Assert.Contains(Object.FindObjectsOfType<伤害跳字>(), d => d.GetComponent<TMPro.TextMeshPro>().text == (10000 - Enemy.当前血量).ToString());
        Assert.NotEmpty(Effects("打击特效1"));
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip.name == "秽土鼬命中1");
        Do("wait 0.3");
        Assert.True(Enemy.底座位置.position.x > 3.5f, "knocked back");
        Assert.Empty(Object.FindObjectsOfType<攻击框>());
        Do("wait 0.6");
        Assert.Equal("无", Enemy.受击状态);
    }

    [Fact]
    public void every_enemy_in_the_box_is_hit_on_the_same_check()
    {
        Practice(1, 8);
        FaceToFace();
        // Copies the enemy's whole root and places the copy at x = 3.5. The loop polls in 0.02 s
        // steps, at most 20, until either HP drops, so a hit that reaches only one enemy on that
        // check fails.
        var second = Object.Instantiate(Enemy.底座位置.gameObject).GetComponentInChildren<Character>();
        second.底座位置.position = new Vector3(3.5f, -2, 0);
        Do("hold J 0.02");
        for (int i = 0; i < 20 && Enemy.当前血量 == 10000 && second.当前血量 == 10000; i++) Do("wait 0.02");
        Assert.True(Enemy.当前血量 < 10000 && second.当前血量 < 10000, "both hit together");
    }

    [Fact]
    public void crits_multiply_and_blocking_divides_the_damage()
    {
        Practice(0, 8);
        // Worked numbers: 100 as the second argument turns 100 damage into 150 (1.5×), and -1
        // keeps it at 100, leaving 9750. After 格挡 the same plain 100 costs only 50, giving 9700,
        // and the block is gone after that hit.
        Enemy.伤害结算(100, 100, 1.5f);
        Enemy.伤害结算(100, -1, 1.5f);
        Assert.Equal(10000 - 150 - 100, Enemy.当前血量);
        Enemy.格挡(5, 1, 2);
        Enemy.伤害结算(100, -1, 1.5f);
        Assert.Equal(10000 - 300, Enemy.当前血量);
        Assert.False(Enemy.是否格挡);
    }

    [Fact]
    public void a_launch_falls_bounces_once_lies_then_gets_up_invincible()
    {
        Practice(0, 8);
        Enemy.击飞(0, 10, "空中受击1");
        Assert.Equal("浮空", Enemy.受击状态);
        Assert.True(Enemy.浮空高度 > 0 || Enemy.transform.position.y > Enemy.底座位置.position.y);
        var seen = new System.Collections.Generic.List<string>();
        // Each sample joins 受击状态 and 当前动画名 into one string. Sampling stops at 无起身 or after 300
        // samples of 0.02 s.
        while (!seen.Contains("无起身") && seen.Count < 300) { Do("wait 0.02"); seen.Add(Enemy.受击状态 + Enemy.当前动画名); }
        Assert.Contains("浮空弹地", seen);
        Assert.Contains("躺地躺地", seen);
        Assert.True(Enemy.是否无敌);
        Do("wait 1.6");
        Assert.Equal(("无", "无"), (Enemy.受击状态, Enemy.攻击状态));
        Assert.False(Enemy.是否无敌);
    }

    [Fact]
    public void air_damage_raises_protection_which_skips_the_bounce()
    {
        Practice(0, 8);
        Enemy.击飞(0, 10, "空中受击1");
        // 2500 air damage raises 敌方保护值 to 2 and sets 下落加速度 to -25; within 1.2 s the enemy is
        // already 躺地.
        Enemy.伤害结算(2500, -1, 1);
        Assert.Equal("2", Text("敌方保护值"));
        Assert.Equal(-25f, Enemy.下落加速度);
        Do("wait 1.2");
        Assert.Equal("躺地", Enemy.受击状态);
    }

    [Fact]
    public void armour_invincibility_and_grab_immunity_hold_against_weaker_attacks()
    {
        Practice(1, 8);
        FaceToFace();
        // 霸体(3) lets J deal damage but not stagger. 定时无敌(2) then blocks all damage even 1 s later.
        // 霸体等级 3 refuses 抓取, while level 0 accepts it and turns to 浮空 after its 0.5 s.
        Enemy.霸体(3);
        Do("hold J 0.25");
        Assert.Equal("无", Enemy.受击状态);
        Assert.True(Enemy.当前血量 < 10000, "armour still takes damage");
        int hp = Enemy.当前血量;
        Enemy.霸体解除();
        Enemy.定时无敌(2);
        Do("wait 1", "hold J 0.25");
        Assert.Equal(hp, Enemy.当前血量);
        Enemy.霸体等级 = 3;
        Enemy.抓取(1, "抓取受击1", 1, "", 1);
        Assert.Equal("无", Enemy.受击状态);
        Enemy.霸体等级 = 0;
        Enemy.抓取(1, "抓取受击1", 0.5f, "", 1);
        Assert.Equal("抓取", Enemy.受击状态);
        Do("wait 0.6");
        Assert.Equal("浮空", Enemy.受击状态);
    }

    [Fact]
    public void a_follow_grab_holds_the_target_to_the_grabber_only_for_its_own_time()
    {
        Practice(0, 8);
        FaceToFace();
        // The offset (1, 0) keeps the enemy at the grabber's x + 1, so a grabber at -2 gives -1.
        // Once that time is over, a plain 抓取 leaves the enemy in place when the grabber moves.
        Enemy.跟随抓取(Own, "抓取受击1", 0.5f, "", 1, new Vector2(1, 0));
        Own.底座位置.position = new Vector3(-2, -2, 0);
        Do("wait 0.1");
        Assert.Equal(-1f, Enemy.底座位置.position.x, 1);
        Do("wait 1");
        Enemy.抓取(0, "抓取受击1", 1, "", 1);
        var x = Enemy.底座位置.position.x;
        Own.底座位置.position = new Vector3(-6, -2, 0);
        Do("wait 0.1");
        Assert.Equal(x, Enemy.底座位置.position.x);
    }

    [Fact]
    public void time_stop_freezes_the_other_side_and_keeps_its_knockback_for_after()
    {
        Practice(0, 8);
        // Knockback dealt during 时停 is held: enemy x is unchanged at 0.3 s and only grows once the
        // stop has ended.
        Own.时停(0.5f);
        Enemy.击退("水平击退", 5, 1, 10, 5);
        var x = Enemy.底座位置.position.x;
        Do("wait 0.3");
        Assert.True(Enemy.是否时停 && 战斗通用事件.Instance.战斗时停);
        Assert.Equal(x, Enemy.底座位置.position.x);
        Assert.False(Own.是否时停);
        Do("wait 0.4");
        Assert.False(Enemy.是否时停 || 战斗通用事件.Instance.战斗时停);
        Assert.True(Enemy.底座位置.position.x > x);
    }

    [Fact]
    public void a_skill_hit_gives_one_point_and_a_substitute_spends_it_behind_the_attacker()
    {
        Practice(1, 1);
        FaceToFace();
        // A U hit gives 1 point. Keypad0 during the J hit spends the enemy's point, starts a 15 s
        // cooldown and moves the enemy to the attacker's x, to one decimal, while invincible; with
        // no point left it fails.
        Do("hold U 0.1", "wait 1");
        Assert.Equal(1, Own.当前奥义点数);
        Enemy.当前奥义点数 = 1;
        Do("hold J 0.25", "hold Keypad0 0.1");
        Assert.Equal(("替身", 0, 15f), (Enemy.攻击状态, Enemy.当前奥义点数, Enemy.替身冷却计时));
        Assert.Equal(Own.底座位置.position.x, Enemy.底座位置.position.x, 1);
        Assert.True(Enemy.是否无敌);
        Assert.NotEmpty(Effects("分身烟雾"));
        Do("hold N 0.1", "hold J 0.25", "hold Keypad0 0.1");
        Assert.NotEqual("替身", Enemy.攻击状态);
    }
}
