/*
 * Returns its own object to the pool once the bound effect's character leaves 霸体.
 */
using UnityEngine;

public class 霸体特效销毁脚本 : MonoBehaviour
{
    public 纯特效脚本 绑定特效;
    private void Update()
    {

        if (!绑定特效.绑定角色.是否霸体)
        {
            ObjectPool.Instance.PushObject(gameObject);
        }

    }
}
