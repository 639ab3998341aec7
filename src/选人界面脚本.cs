/*
 * Drives a lineup-selection screen: a pool of icon buttons is built once, filled page by page from
 * one of three option lists (角色, 秘卷, 通灵), and each click writes the picked entry into a nine-slot
 * lineup for the side being edited. Slots 0–2 hold characters, 3–5 hold 秘卷 and 6–8 hold 通灵, and
 * 当前选择序号 picks the row inside that group. Start loads the existing lineup from 全局管理脚本.Instance and
 * hides controls that single-player or non-squad play does not use. The confirm button checks the
 * slot count, copies both lineups back to that global object, plays a fade and loads the battle
 * scene after 2.5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Slider = UnityEngine.UI.Slider;

public class 选人界面脚本 : MonoBehaviour
{
    [Header("辅助数据")]
    public int 当前选择序号;
    public E_选择目标 选择目标 = E_选择目标.角色;
    public E_选择方 选择方 = E_选择方.己方;

    public enum E_选择目标
    {
        角色, 通灵, 秘卷
    }
    public enum E_选择方
    {
        己方, 敌方
    }

    /// <summary>
    /// Number of icon buttons left visible on the current page. 图标位置初始化 sets it to the index of the
    /// first empty pool entry, or to 显示数量 when the page is full.
    /// </summary>
    private int 打断计数 = 0;
    public int 当前页数 = 1;
    public int 总页数 = 1;
    [Range(10, 40)]
    public int 显示数量;

    /// <summary>
    /// Index 0 is the 己方 highlight box and index 1 the 敌方 one; 设置红蓝框位置 and 点击选人 move them.
    /// </summary>
    public Transform[] 红蓝选框 = new Transform[2];

    public Sprite[] 选择方提示图片组 = new Sprite[2];

    public List<Button> 选项按钮 = new List<Button>();
    /// <summary>
    /// Click gate: false until 图标位置初始化 has run, and cleared while 点击选人 updates the lineup.
    /// </summary>
    private bool 是否可操作;

    public Animator[] 角色动态立绘 = new Animator[2];
    public TextMeshProUGUI[] 角色名文本 = new TextMeshProUGUI[2];

    [Header("绑定数据")]
    public GameObject 可选图标;
    public Transform 图标组父物体;

    public Image 选择方提示图片;
    public TextMeshProUGUI 报错提示文本;

    public Button[] 切页按钮组 = new Button[5];
    /// <summary>
    /// Nine slot buttons per side in three groups of three: 0–2 characters, 3–5 秘卷, 6–8 通灵.
    /// </summary>
    public Button[] 己方已选按钮组 = new Button[9];
    public Button[] 敌方已选按钮组 = new Button[9];
    public Button 退出按钮;
    public Button 确认按钮;

    public GameObject 敌方阵容面板;
    public GameObject[] 选项实例;

    public Animator 场景淡出图片;

    [Header("忍者池数据")]
    public List<选项信息> 角色图标数据;
    public List<选项信息> 秘卷图标数据;
    public List<选项信息> 通灵图标数据;
    public Sprite 默认选项贴图;

    [Header("阵容数据")]
    public List<选项信息> 己方阵容数据;
    public List<选项信息> 敌方阵容数据;


    [Serializable]
    public class 选项信息
    {
        public string 图标名称;
        public Sprite 图标贴图;
        public GameObject 图标绑定对象;
    }

    [Header("音频音效")]
    public AudioSource 音效源;

    private void Awake()
    {
        //生成选项按钮
        选项实例 = new GameObject[显示数量];
        for (int i = 0; i < 显示数量; i++)
        {
            GameObject temp = Instantiate(可选图标, Vector3.zero, Quaternion.identity, 图标组父物体);
            选项实例[i] = temp;
            选项实例[i].name = i.ToString();
            选项按钮[i] = 选项实例[i].GetComponentInChildren<Button>();
            选项按钮[i].onClick.AddListener(() => { 点击选人(temp); });
        }

        //绑定页签切换事件
        切页按钮组[0].onClick.AddListener(() =>
        {
            if (选择目标 != E_选择目标.角色)
            {
                选择目标 = E_选择目标.角色;
                当前选择序号 = 0;
                设置红蓝框位置();
                图标位置初始化();
            }
        });
        切页按钮组[1].onClick.AddListener(() =>
        {
            if (选择目标 != E_选择目标.秘卷)
            {
                选择目标 = E_选择目标.秘卷;
                当前选择序号 = 0;
                设置红蓝框位置();
                图标位置初始化();
            }
        });
        切页按钮组[2].onClick.AddListener(() =>
        {
            if (选择目标 != E_选择目标.通灵)
            {
                选择目标 = E_选择目标.通灵;
                当前选择序号 = 0;
                设置红蓝框位置();
                图标位置初始化();
            }
        });
        //绑定选择方切换事件
        切页按钮组[3].onClick.AddListener(() =>
        {
            if (选择方 != E_选择方.己方)
            {
                选择方 = E_选择方.己方;
                选择方提示图片.sprite = 选择方提示图片组[0];
                当前选择序号 = 0;
                设置红蓝框位置();
                if (选择目标 != E_选择目标.角色)
                {
                    选择目标 = E_选择目标.角色;
                    当前选择序号 = 0;
                    设置红蓝框位置();
                    图标位置初始化();
                }
            }
        });
        切页按钮组[4].onClick.AddListener(() =>
        {
            if (选择方 != E_选择方.敌方)
            {
                选择方 = E_选择方.敌方;
                选择方提示图片.sprite = 选择方提示图片组[1];
                当前选择序号 = 0;
                设置红蓝框位置();
                if (选择目标 != E_选择目标.角色)
                {
                    选择目标 = E_选择目标.角色;
                    当前选择序号 = 0;
                    设置红蓝框位置();
                    图标位置初始化();
                }
            }
        });

        // Fills the first page. This also sets 是否可操作, so clicks are ignored until it has run.
        图标位置初始化();
    }

    void 已选按钮初始化()
    {
        if(!全局管理脚本.Instance.是否有2p选人)//如果没有2p选人
        {
            切页按钮组[3].gameObject.SetActive(false);
            切页按钮组[4].gameObject.SetActive(false);
            选择方提示图片.gameObject.SetActive(false);

            角色动态立绘[1].gameObject.SetActive(false);
            角色名文本[1].gameObject.SetActive(false);
            敌方阵容面板.SetActive(false);
        }

        if(!全局管理脚本.Instance.是否小队模式)//如果不是小队模式
        {
            // Outside squad mode only the first slot of each group (0, 3, 6) stays visible. This
            // matches 继续选人, which keeps 当前选择序号 at 0 in that mode.
            for (int i = 0; i < 9; i++) 
            {
                if ((i != 0) && (i != 3) && (i != 6))
                {
                    己方已选按钮组[i].gameObject.SetActive(false);
                    敌方已选按钮组[i].gameObject.SetActive(false);
                }
            }

        }

        // Copies each global slot whose name and sprite are both set into the local lineup and
        // shows its sprite; slot 0 also fills that side's portrait and name. Slots where either
        // value is null keep whatever the local list already held.
        for (int i = 0; i < 9; i++)
        {
            if(全局管理脚本.Instance.己方阵容数据[i].图标名称 != null && 全局管理脚本.Instance.己方阵容数据[i].图标贴图 != null)
            {
                己方阵容数据[i].图标名称 = 全局管理脚本.Instance.己方阵容数据[i].图标名称;
                己方阵容数据[i].图标贴图 = 全局管理脚本.Instance.己方阵容数据[i].图标贴图;
                己方阵容数据[i].图标绑定对象 = 全局管理脚本.Instance.己方阵容数据[i].图标绑定对象;

                己方已选按钮组[i].gameObject.GetComponentInChildren<Image>().sprite = 全局管理脚本.Instance.己方阵容数据[i].图标贴图;
                if (i == 0)
                {
                    if(己方阵容数据[i].图标绑定对象 != null)
                    {
                        // Replace turns every letter n in the name into a line break, so the name
                        // is split wherever it contains n.
                        角色名文本[0].text = 全局管理脚本.Instance.己方阵容数据[i].图标名称.Replace("n","\n");
                        // The portrait reuses the animator controller and scale of the Animator
                        // found under the bound object, then starts the 待机 state.
                        角色动态立绘[0].runtimeAnimatorController = 全局管理脚本.Instance.己方阵容数据[i].图标绑定对象.GetComponentInChildren<Animator>().runtimeAnimatorController;
                        角色动态立绘[0].transform.localScale = 全局管理脚本.Instance.己方阵容数据[i].图标绑定对象.GetComponentInChildren<Animator>().gameObject.transform.localScale;
                        角色动态立绘[0].Play("待机");
                    }
                }

            }

            if (全局管理脚本.Instance.敌方阵容数据[i].图标名称 != null && 全局管理脚本.Instance.敌方阵容数据[i].图标贴图 != null)
            {
                敌方阵容数据[i].图标名称 = 全局管理脚本.Instance.敌方阵容数据[i].图标名称;
                敌方阵容数据[i].图标贴图 = 全局管理脚本.Instance.敌方阵容数据[i].图标贴图;
                敌方阵容数据[i].图标绑定对象 = 全局管理脚本.Instance.敌方阵容数据[i].图标绑定对象;

                敌方已选按钮组[i].gameObject.GetComponentInChildren<Image>().sprite = 全局管理脚本.Instance.敌方阵容数据[i].图标贴图;
                if (i == 0)
                {
                    if (敌方阵容数据[i].图标绑定对象 != null)
                    {
                        角色名文本[1].text = 全局管理脚本.Instance.敌方阵容数据[i].图标名称.Replace("n", "\n");
                        角色动态立绘[1].runtimeAnimatorController = 全局管理脚本.Instance.敌方阵容数据[i].图标绑定对象.GetComponentInChildren<Animator>().runtimeAnimatorController;
                        角色动态立绘[1].transform.localScale = 全局管理脚本.Instance.敌方阵容数据[i].图标绑定对象.GetComponentInChildren<Animator>().gameObject.transform.localScale;
                        角色动态立绘[1].Play("待机");
                    }
                }

            }

        }
    }

    /// <summary>
    /// The active side's box jumps to the first icon, and the other box is parked at world point
    /// (-300, 0, 0).
    /// </summary>
    void 设置红蓝框位置()
    {
        if(选择方 == E_选择方.己方)
        {
            红蓝选框[0].position = 图标组父物体.GetChild(0).position;
            红蓝选框[1].position = new Vector3(-300f,0f,0f);
        }else
        {
            红蓝选框[1].position = 图标组父物体.GetChild(0).position;
            红蓝选框[0].position = new Vector3(-300f, 0f, 0f);
        }
    }

    void 重置选择()
    {
        Debug.Log("重置选项");
    }

    void 点击选人(GameObject obj)
    {
        if (是否可操作)
        {
            是否可操作 = false;
            // The button object's name is its pool index, set in Awake. Example: with 显示数量 20,
            // page 2 and button 3, the pick is pool entry (2 - 1) * 20 + 3 = 23.
            int index = int.Parse(obj.name);
            if (选择方 == E_选择方.己方)
            {
                if (选择目标 == E_选择目标.角色)
                {
                    Debug.Log("选择：" + 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标名称);
                    // Stores a reference to the pool entry itself, because 选项信息 is a class. The
                    // slot and the pool therefore share one object.
                    己方阵容数据[当前选择序号] = 角色图标数据[(当前页数 - 1) * 显示数量 + index];
                    己方已选按钮组[当前选择序号].GetComponentInChildren<Image>().sprite = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标贴图;

                    角色名文本[0].text = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标名称.Replace("n", "\n");
                    if (角色图标数据[(当前页数 - 1) * 显示数量 + index].图标绑定对象 != null)
                    {
                        角色动态立绘[0].runtimeAnimatorController = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标绑定对象.GetComponentInChildren<Animator>().runtimeAnimatorController;
                        角色动态立绘[0].transform.localScale = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标绑定对象.GetComponentInChildren<Animator>().gameObject.transform.localScale;
                        角色动态立绘[0].Play("待机");
                    }

                    红蓝选框[0].position = obj.GetComponent<Transform>().position;
                    继续选人();
                }else if(选择目标 == E_选择目标.秘卷)
                {
                    Debug.Log("选择：" + 秘卷图标数据[(当前页数 - 1) * 显示数量 + index].图标名称);
                    // 秘卷 slots are offset by 3. In squad mode row 2 writes slot 5; otherwise row 0
                    // writes slot 3.
                    己方阵容数据[当前选择序号+3] = 秘卷图标数据[(当前页数 - 1) * 显示数量 + index];
                    己方已选按钮组[当前选择序号+3].GetComponentInChildren<Image>().sprite = 秘卷图标数据[(当前页数 - 1) * 显示数量 + index].图标贴图;
                    红蓝选框[0].position = obj.GetComponent<Transform>().position;
                    继续选人();
                }else
                {
                    Debug.Log("选择：" + 通灵图标数据[(当前页数 - 1) * 显示数量 + index].图标名称);
                    // 通灵 slots are offset by 6, giving slots 6–8.
                    己方阵容数据[当前选择序号 + 6] = 通灵图标数据[(当前页数 - 1) * 显示数量 + index];
                    己方已选按钮组[当前选择序号 + 6].GetComponentInChildren<Image>().sprite = 通灵图标数据[(当前页数 - 1) * 显示数量 + index].图标贴图;
                    红蓝选框[0].position = obj.GetComponent<Transform>().position;
                    继续选人();
                }
            }
            else
            {
                // The 敌方 branch mirrors the 己方 one: it writes 敌方阵容数据 and moves highlight box 1 and
                // the second portrait.
                if (选择目标 == E_选择目标.角色)
                {
                    Debug.Log("选择：" + 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标名称);
                    敌方阵容数据[当前选择序号] = 角色图标数据[(当前页数 - 1) * 显示数量 + index];
                    敌方已选按钮组[当前选择序号].GetComponentInChildren<Image>().sprite = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标贴图;

                    角色名文本[1].text = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标名称.Replace("n", "\n");
                    if (角色图标数据[(当前页数 - 1) * 显示数量 + index].图标绑定对象 != null)
                    {
                        角色动态立绘[1].runtimeAnimatorController = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标绑定对象.GetComponentInChildren<Animator>().runtimeAnimatorController;
                        角色动态立绘[1].transform.localScale = 角色图标数据[(当前页数 - 1) * 显示数量 + index].图标绑定对象.GetComponentInChildren<Animator>().gameObject.transform.localScale;
                        角色动态立绘[1].Play("待机");
                    }

                    红蓝选框[1].position = obj.GetComponent<Transform>().position;
                    继续选人();
                }
                else if (选择目标 == E_选择目标.秘卷)
                {
                    Debug.Log("选择：" + 秘卷图标数据[(当前页数 - 1) * 显示数量 + index].图标名称);
                    敌方阵容数据[当前选择序号 + 3] = 秘卷图标数据[(当前页数 - 1) * 显示数量 + index];
                    敌方已选按钮组[当前选择序号 + 3].GetComponentInChildren<Image>().sprite = 秘卷图标数据[(当前页数 - 1) * 显示数量 + index].图标贴图;
                    红蓝选框[1].position = obj.GetComponent<Transform>().position;
                    继续选人();
                }
                else
                {
                    Debug.Log("选择：" + 通灵图标数据[(当前页数 - 1) * 显示数量 + index].图标名称);
                    敌方阵容数据[当前选择序号 + 6] = 通灵图标数据[(当前页数 - 1) * 显示数量 + index];
                    敌方已选按钮组[当前选择序号 + 6].GetComponentInChildren<Image>().sprite = 通灵图标数据[(当前页数 - 1) * 显示数量 + index].图标贴图;
                    红蓝选框[1].position = obj.GetComponent<Transform>().position;
                    继续选人();
                }
            }
            是否可操作 = true;
        }

    }

    /// <summary>
    /// In squad mode the row advances 0 → 1 → 2 and wraps back to 0, so three clicks fill a group.
    /// Otherwise every pick stays on row 0.
    /// </summary>
    void 继续选人()
    {
        if (全局管理脚本.Instance.是否小队模式)
        {
            if(当前选择序号 < 2)
            {
                当前选择序号 += 1;
            }else
            {
                当前选择序号 = 0;
            }
        }else
        {
            当前选择序号 = 0;
        }
    }

    void 图标位置初始化()
    {
        // Starts by assuming a full page; the loops below lower this value at the first empty
        // entry.
        打断计数 = 显示数量;

        if(选择目标 == E_选择目标.角色)
        {
            for (int i = 0; i < 显示数量;i++)
            {
                // An entry named 暂无, or one with no name, marks the end of the pool and stops the
                // loop. The list therefore needs such a marker, or enough entries to fill every
                // button on the page. A named entry without a sprite shows 默认选项贴图.
                if ((角色图标数据[(当前页数 - 1) * 显示数量 + i].图标名称 != "暂无") && (角色图标数据[(当前页数 - 1) * 显示数量 + i].图标名称 != null))
                {
                    if (角色图标数据[(当前页数 - 1) * 显示数量 + i].图标贴图 != null)
                    {
                        选项实例[i].GetComponentInChildren<Image>().sprite = 角色图标数据[(当前页数 - 1) * 显示数量 + i].图标贴图;
                    }else
                    {
                        选项实例[i].GetComponentInChildren<Image>().sprite = 默认选项贴图;
                    }
                }else
                {
                    打断计数 = i;
                    break;
                }
            }            
        }

        if (选择目标 == E_选择目标.秘卷)
        {
            for (int i = 0; i < 显示数量; i++)
            {
                if ((秘卷图标数据[(当前页数 - 1) * 显示数量 + i].图标名称 != "暂无") && (秘卷图标数据[(当前页数 - 1) * 显示数量 + i].图标名称 != null))
                {
                    if (秘卷图标数据[(当前页数 - 1) * 显示数量 + i].图标贴图 != null)
                    {
                        选项实例[i].GetComponentInChildren<Image>().sprite = 秘卷图标数据[(当前页数 - 1) * 显示数量 + i].图标贴图;
                    }
                    else
                    {
                        选项实例[i].GetComponentInChildren<Image>().sprite = 默认选项贴图;
                    }
                }
                else
                {
                    打断计数 = i;
                    break;
                }
            }
        }

        if (选择目标 == E_选择目标.通灵)
        {
            for (int i = 0; i < 显示数量; i++)
            {
                if ((通灵图标数据[(当前页数 - 1) * 显示数量 + i].图标名称 != "暂无") && (通灵图标数据[(当前页数 - 1) * 显示数量 + i].图标名称 != null))
                {
                    if (通灵图标数据[(当前页数 - 1) * 显示数量 + i].图标贴图 != null)
                    {
                        选项实例[i].GetComponentInChildren<Image>().sprite = 通灵图标数据[(当前页数 - 1) * 显示数量 + i].图标贴图;
                    }
                    else
                    {
                        选项实例[i].GetComponentInChildren<Image>().sprite = 默认选项贴图;
                    }
                }
                else
                {
                    打断计数 = i;
                    break;
                }
            }
        }
        
        // Example: with 显示数量 20 and the end marker at i = 7, buttons 0–6 stay active and 7–19 are
        // hidden.
        for (int i = 0; i < 显示数量; i++)
        {
            if(i >= 打断计数)
            {
                选项实例[i].gameObject.SetActive(false);
            } else
            {
                选项实例[i].gameObject.SetActive(true);
            }
        }
        

        是否可操作 = true;
    }

    void Start()
    {
        // Places each portrait horizontally under its name text by treating the text's position as
        // screen coordinates. y keeps the portrait's own value, and z is set to 0.
        角色动态立绘[0].gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(角色名文本[0].gameObject.transform.position).x, 角色动态立绘[0].gameObject.transform.position.y, 0f);

        角色动态立绘[1].gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(角色名文本[1].gameObject.transform.position).x, 角色动态立绘[1].gameObject.transform.position.y, 0f);


        已选按钮初始化();


        // These listeners are added here and removed in OnDisable.
        退出按钮.onClick.AddListener(返回主界面);
        确认按钮.onClick.AddListener(选人完成);


    }

    void 返回主界面()
    {
        SceneManager.LoadScene("主界面");
    }

    void 选人完成()
    {
        // Counts slots whose name differs from the empty string. The lineup is accepted only at
        // exactly 3 filled slots per side outside squad mode, or 9 in squad mode. Without a second
        // picker only 己方 is checked and failures go to the log. With one, both sides must match
        // and failures show in 报错提示文本.
        int 己方计数 = 0;
        int 敌方计数 = 0;
        for (int i = 0; i < 9; i++)
        {
            if (己方阵容数据[i].图标名称 != string.Empty)
            {
                己方计数++;
            }
            if (敌方阵容数据[i].图标名称 != string.Empty)
            {
                敌方计数++;
            }
        }
        if (!全局管理脚本.Instance.是否有2p选人)
        {
            if (!全局管理脚本.Instance.是否小队模式)
            {
                if (己方计数 == 3)
                {
                    记录阵容();
                }else
                {
                    Debug.Log("上阵人数不足！！");
                }
            }
            else
            {
                if (己方计数 == 9)
                {
                    记录阵容();
                }
                else
                {
                    Debug.Log("上阵人数不足！！");
                }
            }
        }else
        {
            if (!全局管理脚本.Instance.是否小队模式)
            {
                if (己方计数 == 3 && 敌方计数 == 3)
                {
                    记录阵容();
                }
                else
                {
                    报错提示文本.text = "上阵人数不足！";
                }
            }
            else
            {
                if (己方计数 == 9 && 敌方计数 == 9)
                {
                    记录阵容();
                }
                else
                {
                    报错提示文本.text = "上阵人数不足！";
                }
            }
        }
    }

    void 记录阵容()
    {
        报错提示文本.text = "战斗即将开始！";
        // Copies field by field into the existing global entries, so the global lists keep their
        // own objects. Those lists must already hold nine entries each.
        for (int i = 0; i < 9; i++)
        {
            全局管理脚本.Instance.己方阵容数据[i].图标名称 = 己方阵容数据[i].图标名称;
            全局管理脚本.Instance.己方阵容数据[i].图标贴图 = 己方阵容数据[i].图标贴图;
            全局管理脚本.Instance.己方阵容数据[i].图标绑定对象 = 己方阵容数据[i].图标绑定对象;

            全局管理脚本.Instance.敌方阵容数据[i].图标名称 = 敌方阵容数据[i].图标名称;
            全局管理脚本.Instance.敌方阵容数据[i].图标贴图 = 敌方阵容数据[i].图标贴图;
            全局管理脚本.Instance.敌方阵容数据[i].图标绑定对象 = 敌方阵容数据[i].图标绑定对象;
        }

        // Slot 0, the first character, becomes each side's entering character.
        全局管理脚本.Instance.己方登场角色 = 己方阵容数据[0].图标绑定对象;
        全局管理脚本.Instance.敌方登场角色 = 敌方阵容数据[0].图标绑定对象;

        Debug.Log("开始战斗");

        gameObject.GetComponent<AudioSource>().Play();

        场景淡出图片.Play("场景淡出");

        // The 2.5 second wait gives the 场景淡出 animation time to play before WaitTimeSeconds loads
        // the battle scene.
        StartCoroutine(WaitTimeSeconds(2.5f));
        
    }

    void OnDisable()
    {
        // Only the Start listeners are removed here; the listeners added in Awake stay attached.
        退出按钮.onClick.RemoveListener(返回主界面);
        确认按钮.onClick.RemoveListener(选人完成);
    }

    IEnumerator WaitTimeSeconds(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("通用战斗场景");
    }
}
