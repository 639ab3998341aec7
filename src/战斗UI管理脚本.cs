/*
 * Drives the battle scene's overlay. Start wires buttons for pause, resume, restart, scene exits,
 * health refill, the AI toggle, cooldown spam and device switching. Update offers the same debug
 * hotkeys in "测试模式" or "演练模式", plus the V device toggle in any mode. Pausing works through 是否暂停
 * and Time.timeScale, so each handler that loads a scene sets timeScale back to 1. Character and
 * settings data come from 全局管理脚本.Instance, which must already exist when Start runs.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class 战斗UI管理脚本 : MonoBehaviour
{
    public static 战斗UI管理脚本 Instance { get; private set; }

    public TextMeshProUGUI 玩法模式文本;
    public Sprite spriteToSet1;
    public Sprite spriteToSet2;
    public Image 暂停按钮img;

    public Button 暂停按钮;
    public Button 复位按钮;
    public Button 人机按钮;
    public Button 无限火力按钮;
    public Button 回复按钮;

    public bool 是否暂停;
    public bool 是否人机启用;
    public bool 无限火力启用;
    private float 无限火力计时;

    //功能界面
    //辅助功能面板
    public GameObject 辅助功能面板;

    //暂停界面
    public GameObject 暂停面板;
    public Button 选人按钮;
    public Button 继续按钮;
    public Button 退出按钮;
    public Button 切换设备按钮;

    //战斗结束界面
    public GameObject 战斗结束面板;
    public List<Button> 战斗结束按钮;

    public GameObject 过场展示;


    /// <summary>
    /// There is no DontDestroyOnLoad here, so the instance lives only as long as its scene.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

    }

    void Start()
    {

        暂停按钮.onClick.AddListener(暂停游戏);
        复位按钮.onClick.AddListener(重启场景);
        回复按钮.onClick.AddListener(状态回复);
        无限火力按钮.onClick.AddListener(无限火力);
        人机按钮.onClick.AddListener(人机启用);

        //暂停界面
        选人按钮.onClick.AddListener(选人);
        继续按钮.onClick.AddListener(继续);
        退出按钮.onClick.AddListener(退出);

        //战斗结束界面
        战斗结束按钮[0].onClick.AddListener(重启场景);
        战斗结束按钮[1].onClick.AddListener(退出);
        //切换设备界面
        切换设备按钮.onClick.AddListener(() => {

            if (全局管理脚本.Instance.设备类型 == "手机")
            {
                全局管理脚本.Instance.设备类型 = "电脑";
                显示UI脚本.Instance.图标显示模式("电脑");
            }
            else if (全局管理脚本.Instance.设备类型 == "电脑")
            {
                全局管理脚本.Instance.设备类型 = "手机";
                显示UI脚本.Instance.图标显示模式("手机");
            }
        });

        玩法模式文本.text = 全局管理脚本.Instance.玩法模式;
    }

    void 退出()
    {
        SceneManager.LoadScene("主界面");

        Time.timeScale = 1f;
    }

    void 继续()
    {

        // Acts only while paused, so repeated clicks do nothing; spriteToSet2 puts back the
        // unpaused button image.
        if (是否暂停 ==true)
				{
            是否暂停 = false;
            暂停面板.SetActive(false);
            暂停按钮img.sprite = spriteToSet2;
            Time.timeScale = 1f;
            
        }

    }
       
    
    void 选人()
    {
        SceneManager.LoadScene("选人界面");
        Time.timeScale = 1f;
    }
    public void 暂停游戏()
    {
        if (是否暂停 == false)
        {
            是否暂停 = true;
            暂停按钮img.sprite = spriteToSet1;
            // A timeScale of 0 stops scaled time until 继续 or a scene load sets it back to 1.
            Time.timeScale = 0f;
            暂停面板.SetActive(true);
           
        }
    }

    /// <summary>
    /// Toggles 是否启用人机 on every 人机控制脚本 whose bound character's 角色归属 is "敌方". The button text turns
    /// red when the flag is on and white when it is off.
    /// </summary>
    void 人机启用()
    {
        人机控制脚本[] 人机控制 = null;
        try
        {
            //查找所有人机控制脚本
            人机控制 = FindObjectsOfType<人机控制脚本>();
            if (是否人机启用 == false)//如果人机未启用
										{
                是否人机启用 = true;
                人机按钮.GetComponentInChildren<TextMeshProUGUI>().color = Color.red;
                //遍历检测敌方角色，并启用其人机控制
                for (int i = 0; i < 人机控制.Count(); i++)
                {

                    if (人机控制[i].绑定角色.角色归属 == "敌方")
                    {
                        人机控制[i].是否启用人机 = true;
                    }
                }
            }
            else
            {
                是否人机启用 = false;
                人机按钮.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
                for (int i = 0; i < 人机控制.Count(); i++)
                {
                    if (人机控制[i].绑定角色.角色归属 == "敌方")
                    {
                        人机控制[i].是否启用人机 = false;
                    }
                }
            }

        }
        finally
        {
            // The count covers every script found, not only those bound to "敌方". An empty or null
            // result clears the flag and turns the button text black, overriding the toggle above.
            if (人机控制 == null || 人机控制.Length == 0)
            {
                print("无可用敌方");
                是否人机启用 = false;
                人机按钮.GetComponentInChildren<TextMeshProUGUI>().color = Color.black;
            }
            else
            {
                print("已启用人机");

            }
        }


    }

    /// <summary>
    /// This only flips the flag and the button colour; the cooldown resets themselves happen in
    /// Update.
    /// </summary>
    void 无限火力()
				{
        if (无限火力启用 == false)
        {
            无限火力启用 = true;
            无限火力按钮.GetComponentInChildren<TextMeshProUGUI>().color = Color.red;
        }
        else
        {
            无限火力启用 = false;
            无限火力按钮.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
        }
    }
        
      

    /// <summary>
    /// Fills each side's 当前血量 up to 总血量 by adding the missing amount, e.g. 总血量 100 and 当前血量 30 adds
    /// 70, shown 3.5 units above the character. A side that is already full gets nothing. Both
    /// character instances must be set.
    /// </summary>
    void 状态回复()
    {
        //回复生命值
        int lackhp1 = 全局管理脚本.Instance.己方角色实例.总血量 - 全局管理脚本.Instance.己方角色实例.当前血量;
        int lackhp2 = 全局管理脚本.Instance.敌方角色实例.总血量 - 全局管理脚本.Instance.敌方角色实例.当前血量;
        if (lackhp1 >0)
        {
            战斗通用事件.Instance.生成恢复跳字(lackhp1, new Vector2(全局管理脚本.Instance.己方角色实例.transform.position.x, 全局管理脚本.Instance.己方角色实例.transform.position.y + 3.5f));
            全局管理脚本.Instance.己方角色实例.当前血量 += lackhp1;
        }
     
        if (lackhp2 >0)
        {
            战斗通用事件.Instance.生成恢复跳字(lackhp2,new Vector2(全局管理脚本.Instance.敌方角色实例.transform.position.x, 全局管理脚本.Instance.敌方角色实例.transform.position.y + 3.5f));
            全局管理脚本.Instance.敌方角色实例.当前血量+= lackhp2;
        }
        
        //刷新状态栏
        显示UI脚本.Instance.状态UI更新();

    }
    void 重启场景()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1f;
    }


    void Update()
    {
        // The debug hotkeys and 无限火力 work only in these two modes.
        if (全局管理脚本.Instance.玩法模式 == "测试模式" || 全局管理脚本.Instance.玩法模式 == "演练模式")
        {
            //清除CD
            if (Input.GetKeyDown(KeyCode.N))
            {
                全局管理脚本.Instance.己方角色实例.冷却重置();
                全局管理脚本.Instance.敌方角色实例.冷却重置();
            }
            //回复生命值   
            if (Input.GetKeyDown(KeyCode.H))
            {
                状态回复();

            }
            //切换人机时检测
            //快捷按钮
            if (Input.GetKeyDown(KeyCode.X))
            {
                人机启用();

            }
            //无限火力
            if (无限火力启用 == true)
            {
                // The timer adds deltaTime every frame. Once it reaches 0.15 s it resets to 0 and
                // clears both sides' cooldowns, so at 60 fps this happens roughly every 9 to 10
                // frames.
                if(无限火力计时 <0.2f)
                {
                    无限火力计时 += Time.deltaTime;
                    if(无限火力计时 >= 0.15f)
                    {
                        无限火力计时 = 0;
                        全局管理脚本.Instance.己方角色实例.冷却重置();
                        全局管理脚本.Instance.敌方角色实例.冷却重置();
                    }
                }
               
            }
           

        }

        //手机电脑键盘切换
        if (Input.GetKeyDown(KeyCode.V))
        {
            // Does the same as the 切换设备按钮 listener in Start.
            if (全局管理脚本.Instance.设备类型 == "手机")
            {
                全局管理脚本.Instance.设备类型 = "电脑";
                显示UI脚本.Instance.图标显示模式("电脑");
            }
            else if (全局管理脚本.Instance.设备类型 == "电脑")
            {
                全局管理脚本.Instance.设备类型 = "手机";
                显示UI脚本.Instance.图标显示模式("手机");
            }
        }

    }


}
