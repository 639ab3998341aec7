/*
 * Holds match settings, chosen characters and their instances, key bindings and lineup data in one
 * object that is kept across scene loads and reached through the static Instance. Awake keeps the
 * first instance and destroys the GameObject of any later copy, so values set in one scene survive
 * into the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class 全局管理脚本 : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Awake; other scripts read and write the fields through it, e.g. the battle
    /// UI reads the character instances and toggles 设备类型.
    /// </summary>
    public static 全局管理脚本 Instance { get; private set; }

    public bool 是否小队模式;
    public bool 是否有2p选人;
    public bool 是否对战人机;

    public string 玩法模式 = "演练模式";
    public string 玩法模式细分;
    /// <summary>
    /// The battle UI switches this only between "手机" and "电脑"; with any other value both of its
    /// toggles do nothing.
    /// </summary>
    public string 设备类型 = "手机";

    //登场角色
    //1p
    public GameObject 己方登场角色;
    //2p
    public GameObject 敌方登场角色;

    public GameObject 地图场景;
    public Character 己方角色实例;
    public Character 敌方角色实例;

    //登场角色秘卷与通灵ID
    //1p
    public string 己方登场秘卷;
    public string 敌方登场秘卷;
    public string 己方登场通灵;
    public string 敌方登场通灵;

    //对战相关数值
    [Header("对战玩法设置")]
    //对战血量倍率
    public int 对战玩法血量倍率;
    //对战战斗时间
    public float 对战玩法战斗时间;
    //人机难度
    public string 对战玩法人机难度;


    [Header("键位设置")]
    //1P操作面板
    public KeyCode 己方普攻 = KeyCode.J;
    public KeyCode 己方一技能 = KeyCode.U;
    public KeyCode 己方二技能 = KeyCode.I;
    public KeyCode 己方奥义 = KeyCode.O;
    public KeyCode 己方秘卷 = KeyCode.K;
    public KeyCode 己方通灵 = KeyCode.L;
    public KeyCode 己方替身 = KeyCode.Space;
    public KeyCode 己方子技能一 = KeyCode.Alpha7;
    public KeyCode 己方子技能二 = KeyCode.Alpha8;

    //2P操作面板
    public KeyCode 敌方普攻 = KeyCode.Keypad1;
    public KeyCode 敌方一技能 = KeyCode.Keypad4;
    public KeyCode 敌方二技能 = KeyCode.Keypad5;
    public KeyCode 敌方奥义 = KeyCode.Keypad6;
    public KeyCode 敌方秘卷 = KeyCode.Keypad2;
    public KeyCode 敌方通灵 = KeyCode.Keypad3;
    public KeyCode 敌方替身 = KeyCode.Keypad0;
    public KeyCode 敌方子技能一 = KeyCode.Keypad7;
    public KeyCode 敌方子技能二 = KeyCode.Keypad8;

    [Header("阵容数据")]
    public List<阵容信息> 己方阵容数据;
    public List<阵容信息> 敌方阵容数据;
    /// <summary>
    /// Serializable, so the lineup lists can be filled in the inspector.
    /// </summary>
    [System.Serializable]
    public class 阵容信息
    {
        public string 图标名称;
        public Sprite 图标贴图;
        public GameObject 图标绑定对象;
    }
    private void Awake()
    {
        if (Instance != null)
        {
            // A copy created by reloading a scene removes itself, so the first instance's data is
            // the one that stays.
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
