using UnityEngine;

public class 图标信息脚本 : MonoBehaviour
{
    public E_图标类型 图标类型;
    public E_图标归属 图标归属;
    public GameObject 绑定预制体;
    public string 绑定对象名称;
    public int 序号;

    /* 这两个属性是这一脚本关键使用的 */
    //需入队时初始化的变量
    public enum E_图标归属
    {
        己方,
        敌方,
        无
    }
    //需入队时初始化的变量
    public enum E_图标类型
    {
        被选图标,
        已选图标,
        切页图标,
        纯摆设
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
