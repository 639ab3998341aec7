// The start: builds the assets, loads 开始界面, runs frames of 1/60 s and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public const float 帧 = 1f / 60f;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        bool quit = false;
        Application.quitting += () => quit = true;
        Boot();
        Console.WriteLine(Run("show"));
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (line.Trim() == "quit") break;
        }
    }

    /// <summary>Builds the prefabs and scenes, then loads 开始界面 and runs its first frame.</summary>
    public static void Boot()
    {
        Engine.Reset();
        Prefabs.全部生成();
        Scenes.注册();
        Engine.LoadNow("开始界面");
        Engine.Step(帧);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0, n = (int)Math.Round(seconds / 帧); i < n && !Application.quitRequested; i++) Engine.Step(帧);
    }

    static IEnumerable<GameObject> Active() => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject);

    /// <summary>Runs one command line and returns what a player would see.</summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        try
        {
            switch (w[0])
            {
                case "click":
                    var g = Active().FirstOrDefault(o => o.name == string.Join(" ", w.Skip(1)));
                    var b = g?.GetComponentInChildren<Button>();
                    if (b == null || !b.isActiveAndEnabled || !b.interactable) return "error: no active button " + string.Join(" ", w.Skip(1));
                    b.onClick.Invoke();
                    Engine.Step(帧);
                    return "";
                case "hold":
                    var keys = w[1].Split('+').Select(k => Enum.Parse<KeyCode>(k)).ToList();
                    keys.ForEach(k => Engine.keys.Add(k));
                    Wait(float.Parse(w[2], CultureInfo.InvariantCulture));
                    keys.ForEach(k => Engine.keys.Remove(k));
                    Engine.Step(帧);
                    return "";
                case "drag":
                case "release":
                    var s = UnityEngine.Object.FindObjectOfType<stick>();
                    if (s == null) return "error: no stick on screen";
                    if (w[0] == "drag") s.OnDrag(new PointerEventData { position = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)) });
                    else s.OnEndDrag(new PointerEventData());
                    Engine.Step(帧);
                    return "";
                case "wait":
                    Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                    return "";
                case "show":
                    return Show();
                case "quit":
                    return "";
            }
            return "error: unknown command " + w[0] + " (click NAME, hold KEYS SECONDS, drag X Y, release, wait SECONDS, show, quit)";
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return "error: " + e.Message;
        }
    }

    public static string Show()
    {
        var o = new StringBuilder();
        o.AppendLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        var texts = UnityEngine.Object.FindObjectsOfType<TMP_Text>().Where(t => t.isActiveAndEnabled && t.text.Length > 0 && t.name != t.text + "文字");
        o.AppendLine("texts: " + string.Join("; ", texts.Select(t => t.name + "=" + t.text.Replace("\n", ""))));
        o.AppendLine("panels: " + string.Join(", ", Active().Where(g => g.name.EndsWith("面板") || g.name == "过场展示").Select(g => g.name)));
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Character>())
            o.AppendLine($"fighter: {c.角色归属} {c.角色名称} HP {c.当前血量}/{c.总血量} 受击 {c.受击状态} 攻击 {c.攻击状态} clip {c.当前动画名} pos {c.底座位置.position}");
        return o.ToString().TrimEnd();
    }
}
