using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class FighterTests
{
    public static TheoryData<int> Fighters => new TheoryData<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    [Theory, MemberData(nameof(Fighters))]
    public void every_move_plays_through_and_frees_the_fighter(int fighter)
    {
        Practice(fighter, 8);
        FaceToFace();
        int hp = Enemy.当前血量;
        foreach (var key in new[] { "J", "U", "I", "O" })
        {
            // N is held before each move so that the skill is off cooldown. The 8 s wait lets the
            // move finish completely.
            Do("hold N 0.1", "hold N 0.1", "hold " + key + " 1.5", "wait 8");
            Assert.Equal("无", Own.攻击状态);
            FaceToFace();
        }
        Assert.Empty(Engine.errors);
        if (fighter != 3 && fighter != 8) Assert.True(Enemy.当前血量 < hp, "the moves landed");
    }

    [Fact]
    public void two_clone_skills_that_meet_each_drop_their_own_box_on_the_hit()
    {
        Practice(2, 2);
        FaceToFace();
        Own.暴击率 = Enemy.暴击率 = 0;
        // U+Keypad4 presses both keys together, so both clone skills come out at the same moment.
        Do("hold U+Keypad4 0.05", "wait 0.6");
        Assert.Equal((9900, 9900), (Own.当前血量, Enemy.当前血量));
        Assert.Empty(Object.FindObjectsOfType<Attack>());
    }
}
