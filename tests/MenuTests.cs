/*
 * Drives the menu screens through Play's typed "click" and "wait" commands on a freshly booted
 * game. After each step it checks the active scene, the mode fields on 全局管理脚本.Instance and the
 * named texts. Each test builds its own path from Program.Boot or ToPick. The tests read and
 * change the same global scene and manager, so Play turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void start_loads_the_main_menu_after_the_button_sound()
    {
        Program.Boot();
        // The sound is fetched before the click so its playCount can be read afterwards. The scene
        // is still 开始界面 at 0.3 s and 主界面 by 0.5 s, so the load is held back until some time in
        // that window.
        var sound = Object.FindObjectOfType<开始界面脚本>().按钮音效;
        Do("click 开始", "wait 0.3");
        Assert.Equal(1, sound.playCount);
        Assert.Equal("开始界面", Scene);
        Do("wait 0.2");
        Assert.Equal("主界面", Scene);
    }

    [Fact]
    public void quit_ends_the_program()
    {
        Program.Boot();
        Do("click 退出");
        // The host sets Application.quitRequested, so the test can check the quit without the
        // process ending.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void practice_and_survival_pick_their_mode_and_players()
    {
        ToPick("演练");
        Assert.Equal("选人界面", Scene);
        Assert.Equal(("演练模式", true), (Global.玩法模式, Global.是否有2p选人));
        // 退出按钮 returns to 主界面 within 0.1 s. There 忍界大战 is picked, and it clears 是否有2p选人.
        Do("click 退出按钮", "wait 0.1", "click 忍界大战", "wait 0.6");
        Assert.Equal(("忍界大战", false), (Global.玩法模式, Global.是否有2p选人));
    }

    [Fact]
    public void duel_panel_cycles_its_settings_and_its_buttons_pick_the_duel()
    {
        Program.Boot();
        Do("click 开始", "wait 0.5", "click 对战");
        Assert.True(Shown("对战玩法面板"));
        Assert.Equal(("100%", "60S", "简单"), (Text("血量设置文字"), Text("时间设置文字"), Text("人机难度文字")));
        // Each setting steps forward on every click and wraps around. Health comes back to 100% on
        // the third click, time on the fourth and difficulty on the second. That means three, four
        // and two values in turn.
        Do("click 血量设置", "click 血量设置", "click 时间设置", "click 时间设置", "click 时间设置", "click 人机难度");
        Assert.Equal(("300%", "999S", "一般"), (Text("血量设置文字"), Text("时间设置文字"), Text("人机难度文字")));
        Do("click 血量设置", "click 时间设置", "click 人机难度");
        Assert.Equal(("100%", "60S", "简单"), (Text("血量设置文字"), Text("时间设置文字"), Text("人机难度文字")));
        Do("click Button3", "click 玩法返回按钮");
        Assert.False(Shown("对战玩法面板"));
        // Button2 picks the single-player bot duel, which sets 忍术对战, 人机单人 and 是否对战人机 together.
        Do("click 对战", "click Button2", "wait 0.6");
        Assert.Equal(("选人界面", "忍术对战", "人机单人", true), (Scene, Global.玩法模式, Global.玩法模式细分, Global.是否对战人机));
    }

    [Fact]
    public void coop_panel_opens_and_back_returns_to_the_start_screen()
    {
        Program.Boot();
        Do("click 开始", "wait 0.5", "click 合作");
        Assert.True(Shown("合作界面面板"));
        Do("click 玩法返回按钮");
        // Going back from the coop panel hides the whole 玩法总面板, not only 合作界面面板.
        Assert.False(Shown("玩法总面板"));
        Do("click 返回", "wait 0.6");
        Assert.Equal("开始界面", Scene);
        // The round trip back to 开始界面 still leaves exactly one 全局管理脚本.
        Assert.Single(Object.FindObjectsOfType<全局管理脚本>());
    }

    [Fact]
    public void a_full_lineup_starts_the_battle_with_the_lineup_copied()
    {
        ToPick("演练");
        // Only the own side is filled so far, so the first confirm is refused with 上阵人数不足.
        Pick(4, 1, 2);
        Assert.Equal("疾风佐助", Text("己方角色名"));
        Assert.Equal("待机", Object.FindObjectsOfType<Animator>().First(a => a.name == "己方立绘").GetCurrentAnimatorClipInfo(0)[0].clip.name);
        Do("click 确认按钮");
        Assert.Equal("上阵人数不足！", Text("报错提示文本"));
        Do("click 敌方");
        Pick(0);
        Do("click 确认按钮");
        Assert.Equal("战斗即将开始！", Text("报错提示文本"));
        // Slots 0, 3 and 6 of 己方阵容数据 hold the fighter, the scroll and the summon picked by Pick(4,
        // 1, 2).
        Assert.Equal(new[] { "疾风佐助", "雷电击", "西瓜" }, new[] { 0, 3, 6 }.Select(i => Global.己方阵容数据[i].图标名称));
        Assert.Same(Prefabs.角色["疾风佐助"], Global.己方登场角色);
        // The scene is still 选人界面 at 2.4 s and switches by 2.6 s, the same wait that Practice
        // uses.
        Do("wait 2.4");
        Assert.Equal("选人界面", Scene);
        Do("wait 0.2");
        Assert.Equal("通用战斗场景", Scene);
    }

    [Fact]
    public void tabs_end_each_page_at_its_first_blank_entry_and_a_return_shows_the_earlier_lineup()
    {
        ToPick("忍界大战");
        Assert.False(Shown("敌方"));
        // This mode has no enemy side. The three tabs show 9, 5 and 3 active entries, because each
        // page stops at its first blank entry.
        Assert.Equal(9, Object.FindObjectOfType<选人界面脚本>().选项实例.Count(o => o.activeSelf));
        Do("click 秘卷");
        Assert.Equal(5, Object.FindObjectOfType<选人界面脚本>().选项实例.Count(o => o.activeSelf));
        Do("click 通灵");
        Assert.Equal(3, Object.FindObjectOfType<选人界面脚本>().选项实例.Count(o => o.activeSelf));
        Do("click 角色", "click 2", "click 确认按钮");
        // With no enemy side, confirming a fighter alone leaves the error text empty.
        Assert.Equal("", Text("报错提示文本"));
        Do("click 秘卷", "click 0", "click 通灵", "click 0", "click 确认按钮", "click 退出按钮", "wait 0.1");
        Assert.Equal("主界面", Scene);
        Do("click 忍界大战", "wait 0.6");
        // Coming back to the pick screen shows the fighter chosen earlier at index 2.
        Assert.Equal("疾风鸣人", Text("己方角色名"));
    }
}
