/*
 * Runs named scroll (秘卷) and summon (通灵) skills for a Character. Each branch sets that skill's
 * cooldown on the character, spawns effect prefabs through the character's own spawn methods, and
 * plays a clip on an audio player taken from ObjectPool. Other scripts reach this component
 * through the static Instance set in Awake.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;       // 获取场景信息
using UnityEngine.UI;                    // 获取ui信息
using UnityEngine.EventSystems;          // 获取事件信息
using UnityEngine.InputSystem;


public class 秘卷通灵功能 : MonoBehaviour
{

    //绑定组件

    [Header("音频播放器预制体")]
    public GameObject 音频播放器预制体;
    /// <summary>
    /// Entries 0 to 4 are read by 秘卷, and entry 2 also by 生成霸体特效, so the list needs at least five
    /// entries.
    /// </summary>
    [Header("秘卷预制体")]
    public List<GameObject> 秘卷预制体;
    /// <summary>
    /// Entry 0 is the seal effect spawned on every 通灵 call; 熊猫 and 鲨鱼 both use entry 1.
    /// </summary>
    [Header("通灵预制体")]
    public List<GameObject> 通灵预制体;

    /// <summary>
    /// Entries 1 to 5 are read, so the list needs at least six clips.
    /// </summary>
    [Header("秘卷音效")]
    public List<AudioClip> 秘卷音效;
    /// <summary>
    /// Entries 1 to 3 are read, so the list needs at least four clips.
    /// </summary>
    [Header("通灵音效")]
    public List<AudioClip> 通灵音效;

    public static 秘卷通灵功能 Instance { get; private set; }

    //方法

    void Awake()
    {
        // The first instance is kept; any later one destroys its whole GameObject and returns
        // before it can overwrite Instance.
        if (Instance != null)
        {
            Destroy(this.gameObject);           // 销毁这个物体
            return;
        }
        Instance = this;
    }

    //秘卷方法
    public void 秘卷(string 秘卷名称,Character 绑定角色,string 角色名称)
    {
        // Names must match exactly; an unmatched name falls through every branch and leaves the
        // cooldown unchanged.
        if (秘卷名称 == "查克拉")
        {
            绑定角色.秘卷冷却计时 = 20f;
            绑定角色.当前奥义点数 += 2;

            绑定角色.生成纯特效(秘卷预制体[0], new Vector2(绑定角色.底座位置.position.x, 绑定角色.底座位置.position.y + 1.5f), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "查克拉", "不跟随");
            战斗通用事件.Instance.显示UI更新();

            播放音效(秘卷音效[2]);
        }
        else if (秘卷名称 == "雷电击")
        {
            绑定角色.秘卷冷却计时 = 15f;

            // The attack spawns 3 units ahead along 攻击方向.x; with x = -1 it lands 3 units to the
            // left of 底座位置.
            绑定角色.生成攻击特效(秘卷预制体[1], new Vector2(绑定角色.底座位置.position.x + 3f * 绑定角色.攻击方向.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "雷电击", 绑定角色, 绑定角色.角色归属, "暂无", 0);
            播放音效(秘卷音效[3]);

        }
        else if (秘卷名称 == "霸体")
        {
            绑定角色.秘卷冷却计时 = 30f;
            绑定角色.霸体(3.5f);
            //特效
            生成霸体特效(绑定角色);

            播放音效(秘卷音效[4]);
        }
        else if (秘卷名称 == "散")
        {
            绑定角色.秘卷冷却计时 = 25f;

            绑定角色.生成攻击特效(秘卷预制体[3], new Vector2(绑定角色.底座位置.position.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "散", 绑定角色, 绑定角色.角色归属, "暂无", 0);

            播放音效(秘卷音效[5]);
        }
        else if (秘卷名称 == "水牢术")
        {
            绑定角色.秘卷冷却计时 = 23f;
            绑定角色.生成攻击特效(秘卷预制体[4], new Vector2(绑定角色.底座位置.position.x + 4f * 绑定角色.攻击方向.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "水牢术", 绑定角色, 绑定角色.角色归属, "暂无", 0);

            播放音效(秘卷音效[1]);
        }
    }

    //受击秘卷方法
    public void 受击秘卷(string 秘卷名称,Character 绑定角色,string 角色名称)
    {

    }

    //通灵方法
    public void 通灵(string 通灵名称,Character 绑定角色,string 角色名称)
    {
        // This runs before the name check, so an unknown name still shows the seal effect but sets
        // no cooldown.
        绑定角色.生成纯特效(通灵预制体[0], new Vector2(绑定角色.底座位置.position.x + 0.5f * 绑定角色.攻击方向.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "通灵印", "不跟随");

        if (通灵名称 == "熊猫")
        {
            绑定角色.通灵冷却计时 = 30f;
            绑定角色.霸体(3f);
            生成霸体特效(绑定角色);
            绑定角色.生成攻击特效(通灵预制体[1], new Vector2(绑定角色.底座位置.position.x + 4.5f * 绑定角色.攻击方向.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "熊猫", 绑定角色, 绑定角色.角色归属, "暂无", 0);
            播放音效(通灵音效[2]);
        }
        else if (通灵名称 == "鲨鱼")
        {
            绑定角色.通灵冷却计时 = 30f;
            绑定角色.生成攻击特效(通灵预制体[1], new Vector2(绑定角色.底座位置.position.x + 2f * 绑定角色.攻击方向.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "鲨鱼", 绑定角色, 绑定角色.角色归属, "暂无", 0);

            播放音效(通灵音效[3]);
        }
        else if (通灵名称 == "西瓜")
        {
            绑定角色.通灵冷却计时 = 30f;
            绑定角色.生成攻击特效(通灵预制体[2], new Vector2(绑定角色.底座位置.position.x + 3f * 绑定角色.攻击方向.x, 绑定角色.底座位置.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "西瓜", 绑定角色, 绑定角色.角色归属, "暂无", 0);
            播放音效(通灵音效[1]);
        }
    }

    //生成霸体特效
    public void 生成霸体特效(Character 绑定角色)
    {
        // FindObjectOfType returns null when no such script exists; the member access then throws,
        // and the catch spawns the effect instead.
        try
        {
            //查找脚本，如果脚本的角色不是自己，则生成
            // Only one 霸体特效销毁脚本 is looked up; if it belongs to another character a new effect is
            // spawned, so the character who already owns that effect gets no duplicate.
            if (FindObjectOfType<霸体特效销毁脚本>().绑定特效.绑定角色 != 绑定角色)
            {
                绑定角色.生成纯特效(秘卷预制体[2], new Vector2(绑定角色.底座位置.transform.position.x, 绑定角色.底座位置.transform.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "霸体", "跟随角色");
            }
        }
        catch (Exception)
        {
            绑定角色.生成纯特效(秘卷预制体[2], new Vector2(绑定角色.底座位置.transform.position.x, 绑定角色.底座位置.transform.position.y), new Vector2(1f, 1f), (int)绑定角色.攻击方向.x, "霸体", "跟随角色");
        }
    }

    /// <summary>
    /// 音量 defaults to 1, full volume.
    /// </summary>
    public void 播放音效(AudioClip 音频,float 音量 = 1f)
    {
        GameObject 音频对象 = ObjectPool.Instance.GetObject(音频播放器预制体);
        AudioSource 音频源 = 音频对象.GetComponent<AudioSource>();
        音频源.volume = 音量;
        音频源.clip = 音频;
        音频源.Play();

        音频对象.GetComponent<音频销毁脚本>().enabled = true;
    }
}
