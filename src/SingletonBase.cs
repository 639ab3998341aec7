/*
 * Gives each subclass T one static Instance: the first object to Awake claims it, and later ones
 * destroy their own GameObject.
 */
using UnityEngine;

/* 对象的单例 */
public class SingletonBase<T> : MonoBehaviour where T : SingletonBase<T>
{
    private static T instance;
    public static T Instance => instance;

    protected virtual void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this as T;
    }
    protected virtual void OnDestroy()
    {
        // This check stops a destroyed duplicate from clearing the original's Instance.
        if (instance == this)
        {
            instance = null;
        }
    }
}
