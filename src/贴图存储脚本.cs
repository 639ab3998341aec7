using System.Collections.Generic;
using UnityEngine;

/* 存放贴图，供其他脚本按序号读取 */
public class 贴图存储脚本 : MonoBehaviour
{
    /// <summary>
    /// Readers take sprites by position, so reordering this list changes which sprite each one
    /// gets.
    /// </summary>
    public List<Sprite> 贴图 = new List<Sprite>();
}
