using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host's typed commands, from 开始界面.</summary>
static class Play
{
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Assert.DoesNotContain("error", Program.Run(c));
    }
    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    public static string Text(string name) => Object.FindObjectsOfType<TMP_Text>().FirstOrDefault(t => t.name == name)?.text;
    public static bool Shown(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
    public static 全局管理脚本 Global => 全局管理脚本.Instance;
    public static Character Own => Global.己方角色实例;
    public static Character Enemy => Global.敌方角色实例;

    /// <summary>From 开始界面 to the pick screen through the main menu button named.</summary>
    public static void ToPick(string menuButton, params string[] more)
    {
        Program.Boot();
        Do("click 开始", "wait 0.5");
        Do(more);
        Do("click " + menuButton, "wait 0.6");
    }

    /// <summary>Picks a fighter, scroll and summon for one side by page index.</summary>
    public static void Pick(int fighter, int scroll = 0, int summon = 0) =>
        Do("click " + fighter, "click 秘卷", "click " + scroll, "click 通灵", "click " + summon);

    /// <summary>Practice with the two fighters (and scrolls, summons) named by their page index.</summary>
    public static void Practice(int own, int enemy, int ownScroll = 0, int ownSummon = 0, int enemyScroll = 0, int enemySummon = 0)
    {
        ToPick("演练");
        Pick(own, ownScroll, ownSummon);
        Do("click 敌方");
        Pick(enemy, enemyScroll, enemySummon);
        Do("click 确认按钮", "wait 2.6");
        Assert.Equal("通用战斗场景", Scene);
    }

    /// <summary>Stands the two fighters face to face, 3 apart, the 1P one on the left.</summary>
    public static void FaceToFace()
    {
        Own.底座位置.position = new Vector3(0, -2, 0);
        Enemy.底座位置.position = new Vector3(3, -2, 0);
        Do("wait 0.1");
    }
}
