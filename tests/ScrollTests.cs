/*
 * Starts practice matches with own fighter 0 against fighter 8 and a chosen scroll or summon. It
 * fires them with K or L and checks the cooldown timer, the effect on the enemy or on own fighter,
 * and that Engine.errors stays empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ScrollTests
{
    /// <summary>
    /// Each row holds a scroll page index, the name expected in 绑定秘卷 and its full cooldown in
    /// seconds.
    /// </summary>
    public static TheoryData<int, string, float> Scrolls => new TheoryData<int, string, float>
    {
        { 1, "雷电击", 15 }, { 3, "散", 25 }, { 4, "水牢术", 23 },
    };

    [Theory, MemberData(nameof(Scrolls))]
    public void attack_scrolls_hit_and_start_their_cooldown(int scroll, string name, float cooldown)
    {
        Practice(0, 8, ownScroll: scroll);
        Assert.Equal(name, Own.绑定秘卷);
        FaceToFace();
        Do("hold K 0.1");
        // The lower bound of cooldown minus 0.5 allows for the timer having already counted down
        // during the 0.1 s hold.
        Assert.InRange(Own.秘卷冷却计时, cooldown - 0.5f, cooldown);
        Do("wait 1.5");
        // Health starting at 10000 and dropping below it shows the scroll did damage.
        Assert.True(Enemy.当前血量 < 10000, name + " hit");
        Do("wait 4");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_water_prison_grabs_then_hits()
    {
        Practice(0, 8, ownScroll: 4);
        FaceToFace();
        Do("hold K 0.1", "wait 0.6");
        // The enemy is held in 抓取 by 0.6 s and the hit animation plays by 1.6 s. By 3.6 s the grab
        // has ended and the 秘卷特效脚本 object is gone.
        Assert.Equal("抓取", Enemy.受击状态);
        Do("wait 1");
        Assert.Equal("水牢术命中", Object.FindObjectOfType<秘卷特效脚本>().当前动画名);
        Do("wait 2");
        Assert.NotEqual("抓取", Enemy.受击状态);
        Assert.Null(Object.FindObjectOfType<秘卷特效脚本>());
    }

    [Fact]
    public void chakra_gives_points_and_armour_holds_for_its_time()
    {
        Practice(0, 8, ownScroll: 0);
        Do("hold K 0.1");
        // Scroll 0 sets the points to 2 with a 20 s cooldown. Scroll 2 gives 霸体 with a 30 s
        // cooldown, and both the armour and its effect are gone within 3.6 s.
        Assert.Equal(2, Own.当前奥义点数);
        Assert.InRange(Own.秘卷冷却计时, 19.5f, 20);
        Assert.Single(Object.FindObjectsOfType<纯特效脚本>(), e => e.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name == "查克拉");
        Practice(0, 8, ownScroll: 2);
        Do("hold K 0.1");
        Assert.True(Own.是否霸体);
        Assert.InRange(Own.秘卷冷却计时, 29.5f, 30);
        Assert.NotNull(Object.FindObjectOfType<霸体特效销毁脚本>());
        Do("wait 3.6");
        Assert.False(Own.是否霸体);
        Assert.Null(Object.FindObjectOfType<霸体特效销毁脚本>());
    }

    [Theory, InlineData(0), InlineData(1), InlineData(2)]
    public void summons_hit_and_start_their_cooldown(int summon)
    {
        Practice(0, 8, ownSummon: summon);
        FaceToFace();
        Do("hold L 0.1");
        Assert.InRange(Own.通灵冷却计时, 29.5f, 30);
        // Of the three summons, only index 0 also gives own fighter 霸体.
        Assert.Equal(summon == 0, Own.是否霸体);
        Do("wait 1.5");
        Assert.True(Enemy.当前血量 < 10000);
        Assert.Empty(Engine.errors);
    }
}
