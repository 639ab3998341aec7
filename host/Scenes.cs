// The four scenes by the names the code loads, laid out as Unity's scene files held them.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    public static void 注册()
    {
        Engine.RegisterScene("开始界面", 开始界面);
        Engine.RegisterScene("主界面", 主界面);
        Engine.RegisterScene("选人界面", 选人界面);
        Engine.RegisterScene("通用战斗场景", 通用战斗场景);
    }

    static Camera 主镜头(float 大小 = 8f)
    {
        var cam = Add<Camera>("Main Camera");
        cam.orthographicSize = 大小;
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static void 开始界面()
    {
        主镜头();
        var 全局 = Add<全局管理脚本>("全局管理");
        全局.己方阵容数据 = 空阵容<全局管理脚本.阵容信息>();
        全局.敌方阵容数据 = 空阵容<全局管理脚本.阵容信息>();
        全局.对战玩法血量倍率 = 100;
        全局.对战玩法战斗时间 = 60;
        全局.对战玩法人机难度 = "简单";

        var 画布 = Obj("Canvas").transform;
        var s = Add<开始界面脚本>("开始界面");
        s.button = Btn("开始", 画布);
        s.buttona = Btn("退出", 画布);
        s.按钮音效 = Add<AudioSource>(s.gameObject);
        s.按钮音效.clip = Sounds("按钮音效", 1)[0];
    }

    static List<T> 空阵容<T>() where T : new() => Enumerable.Range(0, 9).Select(_ =>
    {
        var e = new T();
        typeof(T).GetField("图标名称").SetValue(e, "");
        return e;
    }).ToList();

    static void 主界面()
    {
        主镜头();
        var 画布 = Obj("Canvas").transform;
        var s = Add<主界面控制脚本>("主界面");
        s.button1 = Btn("强者挑战", 画布);
        s.button2 = Btn("丰饶之间", 画布);
        s.button3 = Btn("忍界大战", 画布);
        s.button4 = Btn("无尽试炼", 画布);
        s.button5 = Btn("演练", 画布);
        s.button6 = Btn("对战", 画布);
        s.button7 = Btn("返回", 画布);
        s.button8 = Btn("合作", 画布);
        s.背景音乐 = Add<AudioSource>(s.gameObject);
        s.按钮音效 = Add<AudioSource>(Obj("按钮音效", s.transform));
        s.按钮音效.clip = Sounds("按钮音效", 1)[0];

        s.玩法总面板 = Obj("玩法总面板", 画布, false);
        s.玩法返回按钮 = Btn("玩法返回按钮", s.玩法总面板.transform);
        s.合作界面面板 = Obj("合作界面面板", s.玩法总面板.transform, false);
        s.无尽试炼面板 = Obj("无尽试炼面板", s.玩法总面板.transform, false);
        s.强者挑战面板 = Obj("强者挑战面板", s.玩法总面板.transform, false);
        s.对战玩法面板 = Obj("对战玩法面板", s.玩法总面板.transform, false);
        s.当前玩法面板 = s.对战玩法面板;
        s.对战玩法按钮 = new[] { "Button1", "Button2", "Button3", "Button4", "血量设置", "时间设置", "人机难度" }
            .Select(n => Btn(n, s.对战玩法面板.transform)).ToList();
    }

    static void 选人界面()
    {
        主镜头();
        var 画布 = Obj("Canvas").transform;
        var g = Obj("选人界面", null, false);
        var s = Add<选人界面脚本>(g);
        Add<AudioSource>(g).clip = Sounds("开战音效", 1)[0];
        s.音效源 = g.GetComponent<AudioSource>();
        s.显示数量 = 10;
        s.可选图标 = Prefabs.图标预制体;
        s.图标组父物体 = Obj("图标组", 画布).transform;
        s.选项按钮 = new List<Button>(new Button[10]);
        s.红蓝选框 = new[] { Obj("红框", 画布).transform, Obj("蓝框", 画布).transform };
        s.选择方提示图片组 = new[] { Spr("己方提示"), Spr("敌方提示") };
        s.角色动态立绘 = new[] { Add<Animator>("己方立绘", 画布), Add<Animator>("敌方立绘", 画布) };
        s.角色名文本 = new[] { Text("己方角色名", 画布), Text("敌方角色名", 画布) };
        s.选择方提示图片 = Add<Image>("选择方提示图片", 画布);
        s.报错提示文本 = Text("报错提示文本", 画布);
        s.切页按钮组 = new[] { "角色", "秘卷", "通灵", "己方", "敌方" }.Select(n => Btn(n, 画布)).ToArray();
        var 己方面板 = Obj("己方阵容面板", 画布).transform;
        s.敌方阵容面板 = Obj("敌方阵容面板", 画布);
        s.己方已选按钮组 = Enumerable.Range(0, 9).Select(i => Btn("己方已选" + i, 己方面板)).ToArray();
        s.敌方已选按钮组 = Enumerable.Range(0, 9).Select(i => Btn("敌方已选" + i, s.敌方阵容面板.transform)).ToArray();
        s.退出按钮 = Btn("退出按钮", 画布);
        s.确认按钮 = Btn("确认按钮", 画布);
        s.场景淡出图片 = Add<Animator>("场景淡出图片", 画布);
        s.场景淡出图片.runtimeAnimatorController = Controller(new[] { Clip("空", 1, true), Clip("场景淡出", 30, false) });
        s.默认选项贴图 = Spr("默认选项");
        s.角色图标数据 = 图标池(new[] { "疾风卡", "秽土鼬", "疾风鸣人", "创立柱间", "疾风佐助", "九喇嘛鸣人", "白绝", "武士", "暗部" }, true);
        s.秘卷图标数据 = 图标池(new[] { "查克拉", "雷电击", "霸体", "散", "水牢术" }, false);
        s.通灵图标数据 = 图标池(new[] { "熊猫", "鲨鱼", "西瓜" }, false);
        s.己方阵容数据 = 空阵容<选人界面脚本.选项信息>();
        s.敌方阵容数据 = 空阵容<选人界面脚本.选项信息>();
        g.SetActive(true);
    }

    /// <summary>Each pool is closed by a "暂无" entry, which ends the page.</summary>
    static List<选人界面脚本.选项信息> 图标池(string[] 名称, bool 角色) =>
        名称.Select(n => new 选人界面脚本.选项信息 { 图标名称 = n, 图标贴图 = Spr(n + "图标"), 图标绑定对象 = 角色 ? Prefabs.角色[n] : null })
            .Append(new 选人界面脚本.选项信息 { 图标名称 = "暂无" }).ToList();

    static void 通用战斗场景()
    {
        var cam = 主镜头();
        var 跟随 = Add<镜头跟随脚本>(cam.gameObject);
        Set(跟随, "smoothSpeed", 5f);
        跟随.重设镜头范围(-15, 15, -3, 3);
        Add<ParallaxCamera>(cam.gameObject);
        Add<RadialBlur>(cam.gameObject)._material = new Material { name = "径向模糊" };

        var 画布 = Obj("Canvas").transform;

        // 显示UI脚本: readouts per side, icons, the on-screen skill buttons and the stick.
        var hud = Add<显示UI脚本>("显示UI管理", 画布);
        hud.敌方UI面板 = Obj("敌方UI面板", 画布, false);
        hud.敌方状态面板 = Obj("敌方状态面板", 画布);
        hud.己方显示 = 状态显示("己方", Obj("己方状态面板", 画布).transform, Obj("己方UI面板", 画布).transform);
        hud.敌方显示 = 状态显示("敌方", hud.敌方状态面板.transform, hud.敌方UI面板.transform);
        hud.字幕文本 = Text("字幕", 画布);
        hud.字幕文本.gameObject.SetActive(false);
        hud.技能按钮面板 = Obj("技能按钮面板", 画布);
        hud.技能按钮 = new[] { "普攻", "一技能", "二技能", "奥义", "替身", "秘卷", "通灵", "子技能一", "子技能二" }
            .Select((n, i) => Btn(n + "按钮", hud.技能按钮面板.transform, i < 7)).ToList();
        hud.虚拟摇杆 = Obj("虚拟摇杆", 画布);
        var 摇杆 = Add<stick>(hud.虚拟摇杆);
        摇杆.content = Obj("摇杆", hud.虚拟摇杆.transform).AddComponent<RectTransform>();

        // 战斗通用事件
        var 事件 = Add<战斗通用事件>("战斗通用事件");
        事件.伤害跳字预制体 = Prefabs.伤害跳字预制体;
        事件.忍战模式面板 = Obj("忍战模式面板", 画布, false);
        Text("击败数量", 事件.忍战模式面板.transform);
        事件.奥义图 = Add<Image>(Obj("奥义图", 画布, false));
        事件.战斗倒计时文本 = Text("战斗倒计时", 画布);

        // 战斗UI管理脚本
        var ui = Add<战斗UI管理脚本>("战斗UI管理", 画布);
        ui.玩法模式文本 = Text("玩法模式", 画布);
        ui.spriteToSet1 = Spr("暂停中");
        ui.spriteToSet2 = Spr("暂停");
        ui.暂停按钮 = Btn("暂停按钮", 画布);
        ui.暂停按钮img = ui.暂停按钮.GetComponent<Image>();
        ui.辅助功能面板 = Obj("辅助功能面板", 画布, false);
        ui.复位按钮 = Btn("复位按钮", ui.辅助功能面板.transform);
        ui.人机按钮 = Btn("人机按钮", ui.辅助功能面板.transform);
        ui.无限火力按钮 = Btn("无限火力按钮", ui.辅助功能面板.transform);
        ui.回复按钮 = Btn("回复按钮", ui.辅助功能面板.transform);
        ui.暂停面板 = Obj("暂停面板", 画布, false);
        ui.选人按钮 = Btn("选人按钮", ui.暂停面板.transform);
        ui.继续按钮 = Btn("继续按钮", ui.暂停面板.transform);
        ui.退出按钮 = Btn("退出按钮", ui.暂停面板.transform);
        ui.切换设备按钮 = Btn("切换设备按钮", ui.暂停面板.transform);
        ui.战斗结束面板 = Obj("战斗结束面板", 画布, false);
        ui.战斗结束按钮 = new List<Button> { Btn("重新开始", ui.战斗结束面板.transform), Btn("退出", ui.战斗结束面板.transform) };
        ui.过场展示 = Obj("过场展示", 画布, false);
        Add<Image>(ui.过场展示);
        Add<贴图存储脚本>(ui.过场展示).贴图 = Sprs("过场", 2);
        Add<Animator>(ui.过场展示).runtimeAnimatorController = Controller(new[] { Clip("开始战斗", 24, false), Clip("胜负已分", 24, false) });

        // 秘卷通灵功能
        var 秘卷 = Add<秘卷通灵功能>("秘卷通灵");
        秘卷.音频播放器预制体 = Prefabs.音频播放器;
        秘卷.秘卷预制体 = new List<GameObject> { Prefabs.纯特效, Prefabs.秘卷特效, Prefabs.霸体特效, Prefabs.秘卷特效, Prefabs.秘卷特效 };
        秘卷.通灵预制体 = new List<GameObject> { Prefabs.纯特效, Prefabs.通灵特效, Prefabs.通灵特效 };
        秘卷.秘卷音效 = Sounds("秘卷音效", 6);
        秘卷.通灵音效 = Sounds("通灵音效", 4);
    }

    static 显示UI脚本.状态显示 状态显示(string 方, Transform 状态, Transform 图标) => new 显示UI脚本.状态显示
    {
        血量文本 = Text(方 + "血量", 状态),
        奥义点数文本 = Text(方 + "奥义点数", 状态),
        能量文本 = Text(方 + "能量", 状态),
        保护值文本 = Text(方 + "保护值", 状态),
        连击文本 = Text(方 + "连击", 状态),
        冷却文本 = new[] { "一技能", "二技能", "秘卷", "通灵", "替身" }.Select(n => Text(方 + n + "冷却", 图标)).ToArray(),
        技能图标 = new[] { "普攻", "一技能", "二技能" }.Select(n => Add<Image>(方 + n + "图标", 图标)).ToArray(),
        秘卷图标 = Add<Image>(方 + "秘卷图标", 图标),
        通灵图标 = Add<Image>(方 + "通灵图标", 图标),
    };
}
