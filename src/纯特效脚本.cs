/*
 * Plays a spawned visual and can fade it out: once 渐隐销毁 is called, Update waits 渐隐持续时间, then
 * lowers alpha over 渐隐消失时间 and destroys the object. 对象池销毁 instead restores the stored scale before
 * pooling.
 */
using UnityEngine;

public class 纯特效脚本 : MonoBehaviour
{
    public string 特殊功能;
    public int 特殊序号;
    public float 持续时间;
    public float 消失时间;

    public float 飞行时间;
    public bool 是否触发;
    Color 颜色;
    SpriteRenderer 贴图;
    public Character 绑定角色;

    [SerializeField]bool 是否渐隐;

    public float 渐隐持续时间 = 0.1f;
    public float 渐隐消失时间 = 0.3f;
    public float 总渐隐时间;

    public Vector2 原始大小;




    private void Awake()
    {
        贴图 = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {

        颜色 = 贴图.color;
        总渐隐时间 = 渐隐消失时间;
    }

    private void Update()
    {
        if (是否渐隐)
        {
            if(渐隐持续时间 >0)
            {
                渐隐持续时间 -= Time.deltaTime;
                return;
            }

            if (渐隐消失时间 > 0)
            {
                渐隐消失时间 -= Time.deltaTime;
                // Alpha is remaining time over total; e.g. 0.15 of 0.3 s left gives 0.5.
                颜色.a = 渐隐消失时间 / 总渐隐时间;
                贴图.color = 颜色;

            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public void 渐隐销毁()
    {
        是否渐隐 = true;
    }
    public void 对象池销毁()
    {
        transform.localScale = new Vector3(原始大小.x, 原始大小.y,1);
        ObjectPool.Instance.PushObject(gameObject);

    }


}
