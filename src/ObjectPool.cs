using System.Collections.Generic;
using UnityEngine;

/* 对象池：特效、音频、伤害跳字等按预制体回收复用 */
public class ObjectPool
{
    private static ObjectPool instance;
    public static ObjectPool Instance => instance ??= new ObjectPool();

    private Dictionary<GameObject, Queue<GameObject>> 对象池 = new Dictionary<GameObject, Queue<GameObject>>();
    private Dictionary<GameObject, GameObject> 所属预制体 = new Dictionary<GameObject, GameObject>();

    public GameObject GetObject(GameObject 预制体)
    {
        if (对象池.TryGetValue(预制体, out Queue<GameObject> 队列))
        {
            while (队列.Count > 0)
            {
                GameObject 对象 = 队列.Dequeue();
                // 随父物体一起被销毁的对象跳过
                if (对象 != null)
                {
                    对象.transform.SetParent(null);
                    对象.SetActive(true);
                    return 对象;
                }
            }
        }
        GameObject 新对象 = Object.Instantiate(预制体);
        新对象.SetActive(true);
        所属预制体[新对象] = 预制体;
        return 新对象;
    }

    public void PushObject(GameObject 对象)
    {
        对象.SetActive(false);
        if (!所属预制体.TryGetValue(对象, out GameObject 预制体))
        {
            return;
        }
        if (!对象池.ContainsKey(预制体))
        {
            对象池[预制体] = new Queue<GameObject>();
        }
        if (!对象池[预制体].Contains(对象))
        {
            对象池[预制体].Enqueue(对象);
        }
    }

    public void 对象池初始化()
    {
        对象池.Clear();
        所属预制体.Clear();
    }
}
