/*
 * Drives the main menu. Button listeners either open sub-panels or write the chosen mode and flags
 * into 全局管理脚本.Instance before loading the 选人界面 scene. 是否可操作 acts as an input lock: OnEnable raises
 * it, and 切换场景 and OnDisable drop it, so handlers that check it ignore clicks once a scene change
 * has begun. 当前玩法面板 remembers the last opened sub-panel so that 返回主界面 can hide it. The battle
 * panel's seven buttons are rewired each time it opens and dispatch on their GameObject names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class 主界面控制脚本 : MonoBehaviour
{
    public Button button1, button2, button3;
    public Button button4, button5, button6, button7;
    public Button button8;
    public Button 玩法返回按钮;
    public AudioSource 背景音乐;
    public AudioSource 按钮音效;

    public bool 是否可操作;

    public GameObject 当前玩法面板;
    public GameObject 玩法总面板;
    public GameObject 合作界面面板;
    public GameObject 无尽试炼面板;
    public GameObject 强者挑战面板;
    public GameObject 对战玩法面板;

    [Header("る对战玩法专用按钮る")]
    public List<Button> 对战玩法按钮 = new List<Button>(7);

    private void OnEnable()
    {
        button3.onClick.AddListener(忍界大战玩法);
        button5.onClick.AddListener(演练玩法);
        button6.onClick.AddListener(对战玩法);
        button7.onClick.AddListener(返回开始界面);
        button8.onClick.AddListener(合作界面);
        玩法返回按钮.onClick.AddListener(返回主界面);
        是否可操作 = true;
    }

    void 返回主界面()
    {
        按钮音效.Play();
        // 当前玩法面板 must already point at a panel, set by 合作界面 or 对战玩法 or assigned in the Inspector,
        // or this call fails.
        当前玩法面板.SetActive(false);
        玩法总面板.SetActive(false);
    }

    void 合作界面()
    {
        按钮音效.Play();
        玩法总面板.SetActive(true);
        合作界面面板.SetActive(true);
        当前玩法面板 = 合作界面面板;
    }
    private void 返回开始界面()
    {
        if (是否可操作 == false)
        {
            return;
        }
        按钮音效.Play();
        StartCoroutine(切换场景("开始界面"));
    }
    private void OnDisable()
    {
        是否可操作 = false;
        /* 移除动态的监听事件 */
        button1.onClick.RemoveListener(强者挑战玩法);
        button2.onClick.RemoveListener(丰饶之间玩法);
        button3.onClick.RemoveListener(忍界大战玩法);
        button4.onClick.RemoveListener(无尽试炼玩法);
        button5.onClick.RemoveListener(演练玩法);
        button6.onClick.RemoveListener(对战玩法);
        button7.onClick.RemoveListener(返回开始界面);
        button8.onClick.RemoveListener(合作界面);
        玩法返回按钮.onClick.RemoveListener(返回主界面);
    }

    private void 强者挑战玩法()
    {
        按钮音效.Play();
        // The mode and flags are written before the delayed load, so they are in place when 切换场景
        // starts loading the next scene.
        全局管理脚本.Instance.玩法模式 = "强者挑战";
        全局管理脚本.Instance.是否小队模式 = false;
        全局管理脚本.Instance.是否有2p选人 = false;
        StartCoroutine(切换场景("选人界面"));
    }
    private void 丰饶之间玩法()
    {
        
    }
    private void 无尽试炼玩法()
    {
        按钮音效.Play();
        全局管理脚本.Instance.玩法模式 = "无尽试炼";
        全局管理脚本.Instance.是否小队模式 = false;
        全局管理脚本.Instance.是否有2p选人 = false;
        StartCoroutine(切换场景("选人界面"));
    }
    private void 忍界大战玩法()
    {
        if (是否可操作 == false)
        {
            return;
        }
        按钮音效.Play();
        全局管理脚本.Instance.玩法模式 = "忍界大战";
        全局管理脚本.Instance.是否小队模式 = false;
        全局管理脚本.Instance.是否有2p选人 = false;
        StartCoroutine(切换场景("选人界面"));
    }
    private void 演练玩法()
    {
        if (是否可操作)
        {
            按钮音效.Play();
            全局管理脚本.Instance.玩法模式 = "演练模式";
            全局管理脚本.Instance.是否小队模式 = false;
            全局管理脚本.Instance.是否有2p选人 = true;
            StartCoroutine(切换场景("选人界面"));
        }
    }
    private void 对战玩法()
    {
        if (是否可操作)
        {
            是否可操作 = false;
            按钮音效.Play();
            玩法总面板.SetActive(true);
            对战玩法面板.SetActive(true);
            当前玩法面板 = 对战玩法面板;
            对战玩法设置显示();
            for (int i = 0; i < 7; i++)
            {
                // obj is declared inside the loop so each lambda captures its own button.
                // Capturing i instead would make every listener read i == 7 when clicked.
                GameObject obj = 对战玩法按钮[i].gameObject;
                // Clearing first keeps repeated openings of the panel from stacking duplicate
                // handlers on the same button.
                对战玩法按钮[i].onClick.RemoveAllListeners();
                对战玩法按钮[i].onClick.AddListener(()=>对战玩法按钮点击(obj));
            }
            是否可操作 = true;
        }
        
    }

    void 对战玩法设置显示()
    {
        // Example: 对战玩法血量倍率 200 shows as "200%" and 对战玩法战斗时间 120 as "120S". Each of these buttons
        // needs a TextMeshProUGUI in its children.
        对战玩法按钮[4].gameObject.GetComponentInChildren<TextMeshProUGUI>().text = 全局管理脚本.Instance.对战玩法血量倍率.ToString()+"%";
        对战玩法按钮[5].gameObject.GetComponentInChildren<TextMeshProUGUI>().text = 全局管理脚本.Instance.对战玩法战斗时间.ToString()+"S";
        对战玩法按钮[6].gameObject.GetComponentInChildren<TextMeshProUGUI>().text = 全局管理脚本.Instance.对战玩法人机难度;
    }


    void 对战玩法按钮点击(GameObject obj)
    {
        if (是否可操作 == false)
        {
            return;
        }
        // Buttons are told apart by GameObject name, so renaming one in the scene changes which
        // branch it takes.
        if (obj.name == "Button1")
        {
            全局管理脚本.Instance.玩法模式 = "忍术对战";
            全局管理脚本.Instance.玩法模式细分 = "玩家单人";
            全局管理脚本.Instance.是否小队模式 = false;
            全局管理脚本.Instance.是否有2p选人 = true;
            全局管理脚本.Instance.是否对战人机 = false;
            StartCoroutine(切换场景("选人界面"));
        }
        else if (obj.name == "Button2")
        {
            全局管理脚本.Instance.玩法模式 = "忍术对战";
            全局管理脚本.Instance.玩法模式细分 = "人机单人";
            全局管理脚本.Instance.是否小队模式 = false;
            全局管理脚本.Instance.是否有2p选人 = true;
            全局管理脚本.Instance.是否对战人机 = true;
            StartCoroutine(切换场景("选人界面"));
        }
        else if (obj.name == "血量设置")
        {
            // Cycles 100, 200, 300, then back to 100. Any other stored value matches no branch and
            // stays unchanged.
            if (全局管理脚本.Instance.对战玩法血量倍率 == 100)
            { 全局管理脚本.Instance.对战玩法血量倍率 = 200;}
            else if (全局管理脚本.Instance.对战玩法血量倍率 == 200) { 全局管理脚本.Instance.对战玩法血量倍率 = 300; }
            else if (全局管理脚本.Instance.对战玩法血量倍率 == 300) { 全局管理脚本.Instance.对战玩法血量倍率 = 100; }
            对战玩法设置显示();
        }
        else if (obj.name == "时间设置")
        {
            // Cycles 60, 120, 180, 999, then back to 60, and other values stay unchanged.
            if (全局管理脚本.Instance.对战玩法战斗时间 == 60)
            { 全局管理脚本.Instance.对战玩法战斗时间 = 120; }
            else if (全局管理脚本.Instance.对战玩法战斗时间 == 120) { 全局管理脚本.Instance.对战玩法战斗时间 = 180; }
            else if (全局管理脚本.Instance.对战玩法战斗时间 == 180) { 全局管理脚本.Instance.对战玩法战斗时间 = 999; }
            else if (全局管理脚本.Instance.对战玩法战斗时间 == 999) { 全局管理脚本.Instance.对战玩法战斗时间 = 60; }
            对战玩法设置显示();
        }
        else if (obj.name == "人机难度")
        {
            // Toggles between 简单 and 一般, and any other string stays as is.
            if (全局管理脚本.Instance.对战玩法人机难度 == "简单")
            { 全局管理脚本.Instance.对战玩法人机难度 = "一般"; }
            else if (全局管理脚本.Instance.对战玩法人机难度 == "一般") { 全局管理脚本.Instance.对战玩法人机难度 = "简单"; }
            对战玩法设置显示();
        }
        else
        {
            print("功能开发中……");
        }

    }

    IEnumerator 切换场景(string 场景名)
    {
        是否可操作 = false;
        // Input is locked first. The wait uses real time, so Time.timeScale does not slow it, and
        // the lock is never lifted here because the loaded scene replaces this one.
        yield return new WaitForSecondsRealtime(0.5f);
        SceneManager.LoadSceneAsync(场景名);
    }


}
