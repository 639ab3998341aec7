// The prefabs and Resources the scenes use (../shared/assets.md), built once as assets.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using static Build;

public static class Prefabs
{
    public static GameObject 纯特效, 霸体特效, 音频播放器, 攻击框预制体, 抓取框预制体, 伤害跳字预制体, 图标预制体;
    public static GameObject 小怪特效, 疾风卡特效, 疾风鸣人特效, 疾风佐助特效, 秘卷特效, 通灵特效;
    public static readonly Dictionary<string, GameObject> 角色 = new Dictionary<string, GameObject>();

    const string 纯特效动画 = "分身烟雾 5, 分身二技能 5, 分身奥义中 5, 分身奥义右 5, 二技能螺旋丸爆炸 5, 雷击坑 5, 九鸣闪光1 5, 九鸣闪光3 5, 九鸣闪光4 5, 圆形坑 5, 查克拉 5, 通灵印 5, 打击特效1 4, 打击特效4 4, 打击特效5 4, 打击特效6 4, 斩击特效3 4, 斩击特效4 4";

    public static void 全部生成()
    {
        音频播放器 = Engine.Prefab(() =>
        {
            var g = Obj("音频播放器");
            Add<AudioSource>(g);
            Add<音频销毁脚本>(g).enabled = false;
            return g;
        });
        纯特效 = 纯特效预制体("纯特效", Table(纯特效动画).Select(c => Clip(c.name, c.last + 1, false, (c.last, "对象池销毁", 0))));
        霸体特效 = 纯特效预制体("霸体特效", new[] { Clip("霸体", 6, true) }, true);
        攻击框预制体 = 判定框<攻击框>("攻击框");
        抓取框预制体 = 判定框<抓取框>("抓取框");
        伤害跳字预制体 = Engine.Prefab(() =>
        {
            var g = Obj("伤害跳字");
            Add<TextMeshPro>(g);
            Add<伤害跳字>(g).预设颜色 = new[] { Color.white, Color.red, Color.white, new Color(1, 0.5f, 0), new Color(0, 1, 0) };
            return g;
        });
        图标预制体 = Engine.Prefab(() =>
        {
            var g = Obj("可选图标");
            Add<UnityEngine.UI.Image>(g);
            Add<UnityEngine.UI.Button>(g);
            return g;
        });

        小怪特效 = 攻击特效<小怪特效脚本>("小怪特效", "白绝一技能 6", 0, 3);
        疾风卡特效 = 攻击特效<疾风卡特效脚本>("疾风卡特效", "普攻特效 10, 水遁特效 24, 火遁特效 14, 土遁特效 -, 疾风鸣人奥义爆炸 50", 1, 5);
        疾风鸣人特效 = 攻击特效<疾风鸣人特效脚本>("疾风鸣人特效", "分身4a1 5, 分身4a2 8, 分身一技能1 12, 疾风鸣人奥义爆炸 50", 3, 3);
        疾风佐助特效 = 攻击特效<疾风佐助特效脚本>("疾风佐助特效", "千鸟千本飞行 2", 0, 2);
        秘卷特效 = 攻击特效<秘卷特效脚本>("秘卷特效", "雷电击 4, 散 4, 水牢术 8, 水牢术命中 1", 0, 2);
        通灵特效 = 攻击特效<通灵特效脚本>("通灵特效", "熊猫 1, 鲨鱼 4, 西瓜 1", 0, 2);

        const string 鼬鸣人 = "普攻1段 2, 普攻2段 2, 普攻3段 3, 普攻4段 5, 普攻5段 11, 一技能1段 4, 二技能1段 25, 二技能长按 25";
        var 分身组 = new List<GameObject> { 纯特效, 纯特效, 疾风鸣人特效, 疾风鸣人特效 };
        角色生成<疾风卡>("疾风卡", "普攻1段 3, 普攻2段 3, 普攻3段 3, 普攻4段 3, 普攻5段 5, 普攻6段前摇 3, 一技能1段 4, 二技能雷遁 25, 二技能土遁 6, 二技能水遁 5, 二技能火遁 8, 二技能风遁 -, 奥义 75",
            new List<GameObject> { null, 疾风卡特效, 疾风鸣人特效, 疾风卡特效 }, 7, 4, 3);
        角色生成<秽土鼬>("秽土鼬", 鼬鸣人 + ", 奥义 75", 分身组, 12, 4, 3);
        角色生成<疾风鸣人>("疾风鸣人", 鼬鸣人 + ", 奥义 78", 分身组, 15, 6, 3);
        角色生成<创立柱间>("创立柱间", "普攻1段 2, 普攻2段 -, 普攻3段 -, 普攻4段 -, 普攻5段 -, 一技能1段 -, 二技能1段 -, 二技能2段 -, 奥义 -", new List<GameObject>(), 4, 4, 3);
        角色生成<疾风佐助>("疾风佐助", "出场 4, 普攻1段 2, 普攻2段 5, 普攻3段 3, 普攻4段 3, 普攻5段 10, 二技能1段 3, 二技能2段 4, 强化普攻 5, 一技能1段 16, 组合技 10, 一技能滑普攻 2, 奥义 97",
            new List<GameObject> { 疾风佐助特效 }, 29, 7, 4);
        角色生成<九喇嘛鸣人>("九喇嘛鸣人", "普攻1段 4, 普攻2段 13, 普攻3段 9, 普攻4段 6, 普攻4段后摇 -, 一技能1段 4, 二技能1段 7, 二技能空中 10, 奥义 75",
            new List<GameObject> { null, 纯特效, 疾风鸣人特效, 疾风鸣人特效 }, 12, 4, 3);
        角色生成<白绝武士暗部>("白绝", "普攻1段 2, 普攻2段 2, 一技能1段 3, 二技能1段 9, 奥义 5", new List<GameObject> { 小怪特效 }, 4, 3, 3, c => c.角色适用 = 白绝武士暗部.E_角色适用.白绝);
        角色生成<白绝武士暗部>("武士", 鼬鸣人 + ", 奥义 75", 分身组, 12, 4, 3, c => c.角色适用 = 白绝武士暗部.E_角色适用.武士);
        角色生成<白绝武士暗部>("暗部", "普攻1段 -, 普攻2段 -, 普攻3段 -, 普攻4段 -, 普攻5段 -, 一技能1段 -, 二技能1段 -, 二技能长按 -, 奥义 -", new List<GameObject>(), 4, 4, 3, c => c.角色适用 = 白绝武士暗部.E_角色适用.暗部);

        foreach (var 地图 in new[] { "地图（木叶毁灭）", "地图（学校）", "地图（峡谷）", "地图（森林）" })
            Engine.RegisterResource(地图, Engine.Prefab(() =>
            {
                var g = Obj(地图);
                Add<ParallaxBackground>(g);
                Add<ParallaxLayer>("远景", g.transform).parallaxFactor = 0.5f;
                Add<ParallaxLayer>("近景", g.transform).parallaxFactor = 0.2f;
                return g;
            }));
        Engine.RegisterResource("白绝", 角色["白绝"]);
    }

    static GameObject 纯特效预制体(string name, IEnumerable<AnimationClip> clips, bool 霸体 = false) => Engine.Prefab(() =>
    {
        var g = Obj(name);
        Add<SpriteRenderer>(g);
        Add<Animator>(g).runtimeAnimatorController = Controller(clips);
        var 脚本 = Add<纯特效脚本>(g);
        if (霸体) Add<霸体特效销毁脚本>(g).绑定特效 = 脚本;
        return g;
    });

    static GameObject 判定框<T>(string name) where T : Attack => Engine.Prefab(() =>
    {
        var g = Obj(name);
        var box = Add<BoxCollider2D>(g);
        box.isTrigger = true;
        box.enabled = false;
        var a = Add<T>(g);
        a.碰撞组件 = box;
        a.攻击框位置 = g.transform;
        a.音频播放器预制体 = 音频播放器;
        a.命中特效集 = new[] { 纯特效, 纯特效, null };
        return g;
    });

    /// <summary>Effect clips send B动画事件 on each frame up to the last the script reads, then 对象池销毁.</summary>
    static GameObject 攻击特效<T>(string name, string clips, int 特效音频数, int 命中音效数) where T : 攻击特效脚本 => Engine.Prefab(() =>
    {
        var root = Obj(name);
        var g = Obj(name + "动画", root.transform);
        Add<SpriteRenderer>(g);
        Add<Animator>(g).runtimeAnimatorController = Controller(Table(clips).Select(c =>
        {
            int last = Math.Max(c.last, 0);
            var events = Enumerable.Range(0, last + 1).Select(f => (f, "B动画事件", f)).ToList();
            if (c.name == "雷电击") events.Add((last - 1, "雷电击追踪", 0));
            // 水牢术命中 holds the target until the script moves back to 水牢术.
            if (c.name == "水牢术命中") return Clip(c.name, 6, true, events.ToArray());
            events.Add((last + 1, "对象池销毁", 0));
            return Clip(c.name, last + 2, false, events.ToArray());
        }));
        var s = Add<T>(g);
        s.特效底座 = root;
        s.攻击框预制体 = 攻击框预制体;
        s.抓取框预制体 = 抓取框预制体;
        s.音频播放器预制体 = 音频播放器;
        s.通用特效预制体 = new List<GameObject> { 纯特效 };
        s.特效音频 = Sounds(name + "音频", 特效音频数);
        s.命中音效 = Sounds(name + "命中", 命中音效数);
        return root;
    });

    static readonly string[] 攻击类动画 = { "普攻", "一技能", "二技能", "强化普攻", "组合技", "奥义", "出场", "秘卷通灵" };

    /// <summary>
    /// Base (Rigidbody2D, 底座控制脚本, body collider, base sprite) → child (the fighter, Animator,
    /// SpriteRenderer, 人机控制脚本). Attack clips send A动画事件 on each frame up to the last the
    /// script reads, open the follow-up windows, then end with 攻击结束.
    /// </summary>
    static void 角色生成<T>(string name, string clips, List<GameObject> 技能预制体, int 音频数, int 命中数, int 图标数, Action<T> 设置 = null) where T : Character
    {
        var 动画 = new List<AnimationClip>
        {
            Clip("待机", 6, true), Clip("移动", 6, true), Clip("下落", 4, true), Clip("躺地", 4, true),
            Clip("地面受击1", 4, false), Clip("地面受击2", 4, false), Clip("空中受击1", 4, false), Clip("空中受击2", 4, false),
            Clip("抓取受击1", 4, false), Clip("抓取受击2", 4, false), Clip("弹地", 4, false), Clip("起身", 4, false),
            Clip("替身", 6, false), Clip("死亡", 6, false),
        };
        var 表 = Table(clips).ToList();
        foreach (var 通用 in new[] { "出场", "秘卷通灵", "奥义" }) if (表.All(c => c.name != 通用)) 表.Add((通用, -1));
        foreach (var (clip, last) in 表)
        {
            int end = Math.Max(last, 0) + 1;
            var events = Enumerable.Range(0, Math.Max(last, 0) + 1).Select(f => (f, "A动画事件", f)).ToList();
            if (name == "疾风佐助" && clip == "一技能1段") events.Add((1, "前摇组合技可接", 1));
            events.AddRange(new[] { (end, "普攻下一段可接", 1), (end, "后摇可接", 1), (end, "后摇移动可接", 1), (end + 1, "攻击结束", 0) });
            动画.Add(Clip(clip, end + 2, false, events.ToArray()));
        }
        角色[name] = Engine.Prefab(() =>
        {
            var 底座 = Obj(name);
            Add<Rigidbody2D>(底座);
            var 碰撞 = Add<BoxCollider2D>(底座);
            碰撞.size = new Vector2(1.5f, 1f);
            var 影子 = Add<SpriteRenderer>("底座贴图", 底座.transform);
            Add<贴图存储脚本>(影子.gameObject).贴图 = Sprs(name + "底座", 2);
            var 控制 = Add<底座控制脚本>(底座);
            控制.底座贴图 = 影子;
            var 身体 = Obj("角色", 底座.transform);
            控制.childTransform = 身体.transform;
            Add<Animator>(身体).runtimeAnimatorController = Controller(动画);
            Add<SpriteRenderer>(身体);
            var c = Add<T>(身体);
            c.角色名称 = name;
            c.底座位置 = 底座.transform;
            c.角色碰撞 = 碰撞;
            c.角色体型 = new[] { 3f, 1f };
            c.攻击框预制体 = 攻击框预制体;
            c.抓取框预制体 = 抓取框预制体;
            c.音频播放器预制体 = 音频播放器;
            c.替身特效 = 纯特效;
            c.技能图标 = Sprs(name + "技能图标", 图标数);
            c.角色头像 = Spr(name + "头像");
            c.角色音频 = Sounds(name + "音频", 音频数);
            c.命中音效 = Sounds(name + "命中", 命中数);
            c.技能预制体 = 技能预制体;
            c.通用特效预制体 = new List<GameObject> { 纯特效 };
            设置?.Invoke(c);
            Add<人机控制脚本>(身体);
            return 底座;
        });
    }
}
