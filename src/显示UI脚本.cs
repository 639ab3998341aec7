using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/* 战斗界面显示：双方血量、奥义点数、冷却、保护值、连击、技能图标，以及手机模式的技能按钮与摇杆 */
public class 显示UI脚本 : SingletonBase<显示UI脚本>
{
    [Header("面板")]
    public GameObject 敌方UI面板;
    public GameObject 敌方状态面板;
    public GameObject 虚拟摇杆;
    public GameObject 技能按钮面板;
    public TextMeshProUGUI 字幕文本;

    [Header("己方/敌方显示")]
    public 状态显示 己方显示;
    public 状态显示 敌方显示;

    [Serializable]
    public class 状态显示
    {
        public TextMeshProUGUI 血量文本;
        public TextMeshProUGUI 奥义点数文本;
        public TextMeshProUGUI 能量文本;
        public TextMeshProUGUI 保护值文本;
        public TextMeshProUGUI 连击文本;
        //冷却-一技能/二技能/秘卷/通灵/替身
        public TextMeshProUGUI[] 冷却文本 = new TextMeshProUGUI[5];
        //图标-普攻/一技能/二技能
        public Image[] 技能图标 = new Image[3];
        public Image 秘卷图标;
        public Image 通灵图标;
    }

    [Header("手机技能按钮")]
    //按键-普攻0/一技能1/二技能2/奥义3/替身4/秘卷5/通灵6/子技能一7/子技能二8
    public List<Button> 技能按钮 = new List<Button>(9);
    public float 按键缓存时间 = 0.1f;

    private Character 己方角色;
    private Character 敌方角色;
    private int 己方连击数;
    private int 敌方连击数;
    private float 字幕计时;

    void Start()
    {
        for (int i = 0; i < 技能按钮.Count; i++)
        {
            // Copying i into a local gives each listener its own index; capturing the loop
            // variable directly would leave every button sending the final value of i.
            int 序号 = i;
            技能按钮[i].onClick.AddListener(() => 技能按钮点击(序号));
        }
    }

    void Update()
    {
        //技能按钮缓存逐帧递减
        if (己方角色 != null)
        {
            for (int i = 0; i < 己方角色.按键输入缓存.Length; i++)
            {
                // A click sets the slot to 按键缓存时间 and it counts down to 0. With the default 0.1,
                // an input stays buffered for about six frames at 60 fps, and the clamp stops it
                // going negative.
                己方角色.按键输入缓存[i] = Mathf.Clamp(己方角色.按键输入缓存[i] - Time.deltaTime, 0, 按键缓存时间);
            }
        }
        //受击结束后连击重新计数
        if (己方角色 != null && 己方角色.受击状态 == "无")
        {
            // This runs every frame while the character is not being hit, so the count only builds
            // up inside one uninterrupted hit sequence.
            己方连击数 = 0;
            己方显示.连击文本.text = "";
        }
        if (敌方角色 != null && 敌方角色.受击状态 == "无")
        {
            敌方连击数 = 0;
            敌方显示.连击文本.text = "";
        }
        if (字幕计时 > 0)
        {
            字幕计时 -= Time.deltaTime;
            // The subtitle is hidden once, when the timer crosses zero. A new 字幕显示 call shows it
            // again and restarts the timer.
            if (字幕计时 <= 0)
            {
                字幕文本.gameObject.SetActive(false);
            }
        }
    }

    void 技能按钮点击(int 序号)
    {
        if (全局管理脚本.Instance.己方角色实例 != null)
        {
            // 序号 is used directly as the 按键输入缓存 index, so the button list order must match the
            // buffer slot order.
            全局管理脚本.Instance.己方角色实例.按键输入缓存[序号] = 按键缓存时间;
        }
    }

    public void UI绑定(Character 角色, string 归属)
    {
        if (归属 == "己方")
        {
            己方角色 = 角色;
        }
        else if (归属 == "敌方")
        {
            敌方角色 = 角色;
        }
        // Binding either side refreshes both status panels but only the cooldowns of the bound
        // side. An unrecognised 归属 binds nothing.
        状态UI更新();
        冷却UI更新(归属);
    }

    public void 状态UI更新()
    {
        状态显示更新(己方角色, 己方显示);
        状态显示更新(敌方角色, 敌方显示);
    }

    void 状态显示更新(Character 角色, 状态显示 显示)
    {
        if (角色 == null)
        {
            return;
        }
        显示.血量文本.text = 角色.当前血量 + "/" + 角色.总血量;
        显示.奥义点数文本.text = 角色.当前奥义点数 + "/" + 角色.总奥义点数;
        // Energy is floored, so 49.9 of 100 shows as "49/100".
        显示.能量文本.text = Mathf.Floor(角色.当前能量) + "/" + Mathf.Floor(角色.总能量);
    }

    public void 冷却UI更新(string 归属)
    {
        // Any value other than "己方" selects the enemy side.
        Character 角色 = 归属 == "己方" ? 己方角色 : 敌方角色;
        状态显示 显示 = 归属 == "己方" ? 己方显示 : 敌方显示;
        if (角色 == null)
        {
            return;
        }
        float[] 冷却 = { 角色.一技能冷却计时, 角色.二技能冷却计时, 角色.秘卷冷却计时, 角色.通灵冷却计时, 角色.替身冷却计时 };
        for (int i = 0; i < 冷却.Length; i++)
        {
            // Ceil keeps a last fraction visible, so 0.2 s left shows "1". A value of zero or
            // below clears the text. The array order must match the five 冷却文本 slots.
            显示.冷却文本[i].text = 冷却[i] > 0 ? Mathf.Ceil(冷却[i]).ToString() : "";
        }
    }

    public void 保护值UI更新(string 归属, int 保护等级)
    {
        (归属 == "己方" ? 己方显示 : 敌方显示).保护值文本.text = 保护等级.ToString();
    }

    public void 连击统计更新(string 归属)
    {
        if (归属 == "己方")
        {
            己方连击数++;
            己方显示.连击文本.text = 己方连击数 + "连击";
        }
        else
        {
            敌方连击数++;
            敌方显示.连击文本.text = 敌方连击数 + "连击";
        }
    }

    public void 技能图标更新(string 归属, Sprite 普攻图标, Sprite 一技能图标, Sprite 二技能图标)
    {
        状态显示 显示 = 归属 == "己方" ? 己方显示 : 敌方显示;
        显示.技能图标[0].sprite = 普攻图标;
        显示.技能图标[1].sprite = 一技能图标;
        显示.技能图标[2].sprite = 二技能图标;
    }

    public void 秘卷通灵图标更新(string 归属, Sprite 秘卷图标, Sprite 通灵图标)
    {
        状态显示 显示 = 归属 == "己方" ? 己方显示 : 敌方显示;
        显示.秘卷图标.sprite = 秘卷图标;
        显示.通灵图标.sprite = 通灵图标;
    }

    public void 图标显示模式(string 模式)
    {
        if (模式 == "手机")
        {
            技能按钮面板.SetActive(true);
            虚拟摇杆.SetActive(true);
        }
        else if (模式 == "电脑")
        {
            技能按钮面板.SetActive(false);
            虚拟摇杆.SetActive(false);
        }
    }

    public void 字幕显示(string 字幕, float 秒)
    {
        字幕文本.text = 字幕;
        字幕文本.gameObject.SetActive(true);
        字幕计时 = 秒;
    }

    public void 子技能启用()
    {
        // Slots 7 and 8 are the two sub-skill buttons in the index list above.
        技能按钮[7].gameObject.SetActive(true);
        技能按钮[8].gameObject.SetActive(true);
    }

    public void 子技能关闭()
    {
        技能按钮[7].gameObject.SetActive(false);
        技能按钮[8].gameObject.SetActive(false);
    }
}
