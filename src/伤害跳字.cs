/*
 * Shows a floating damage or recovery number. An 初始化 overload sets its colour, size and hold time,
 * then Update keeps it still, raises it and fades it until it goes back to ObjectPool.
 */
using UnityEngine;
using TMPro;

public class 伤害跳字 : MonoBehaviour
{
    TextMeshPro 文本组件;
    Color 颜色;
    //数组只会默认在组件附加时分配索引,编辑器的预制制作期间唯一可以做以不用代码实现的预赋值就是这个脚本预制件
    public Color[] 预设颜色;
    float 停留时间 = 0.5f;
    public float 销毁速度 = 0.8f;
    public Vector3 移动速度 = new Vector3(0, 10, 0);
    bool 是否暴击;

    private void Awake()
    {
        文本组件 = GetComponent<TextMeshPro>();
    }

    public void 初始化(int 伤害值,string 归属,bool 是否暴击)
    {
        this.是否暴击 = 是否暴击;
        // A critical hit keeps the current 停留时间, which is 0.5 on first use and after each return
        // to the pool.
        if (!是否暴击)
        { 停留时间 = 0.2f; }
        if (归属 == "敌方")
        {
            if (是否暴击)
            {
                颜色 = 预设颜色[1];
                文本组件.fontSize = 10;
            }
            else
            {
                颜色 = 预设颜色[0];
                文本组件.fontSize = 8;
            }
        }
        else
        {
            if (是否暴击)
            {
                颜色 = 预设颜色[3];
                文本组件.fontSize = 10;
            }
            else
            {
                颜色 = 预设颜色[2];
                文本组件.fontSize = 8;
            }
        }
        文本组件.color = 颜色;
        文本组件.SetText(伤害值.ToString(), true);
    }

    //重载方法：伤害类型便一个参数，只代表恢复了频闪
    public void 初始化(int 恢复值)
    {
        停留时间 = 0.6f;
        颜色 = 预设颜色[4];
        文本组件.fontSize = 9;
        文本组件.color = 颜色;
        文本组件.SetText(恢复值.ToString(), true);
    }

    private void Update()
    {
        if (停留时间 > 0)
        {
            停留时间 -= Time.deltaTime;
        }
        else
        {
            this.transform.position += 移动速度 * Time.deltaTime;
            // Example: alpha 1 with 销毁速度 0.8 fades out in 1.25 s after the hold ends.
            颜色.a -= Time.deltaTime * 销毁速度;
            文本组件.color = 颜色;
            if (颜色.a <= 0)
            {
                ObjectPool.Instance.PushObject(gameObject);
                // Restored because the non-critical and recovery paths overwrite it, while a
                // critical hit relies on the stored value.
                停留时间 = 0.5f;//要默认值恢复
            }
        }
    }
}
