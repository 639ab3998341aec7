/*
 * Each frame, checks whether a circle offset from the object overlaps a ground-layer collider and
 * stores the grounded flag; the editor draws the same circle when selected.
 */
using UnityEngine;


public class PhysicsCheck : MonoBehaviour
{
    public bool 是否落地;//检测是否落地的状态
    public float 落地检测半径;//检测落地区域的半径大小
    public LayerMask 地面检测层;//地面层,用于检测碰撞物是否在地面上
    public Vector2 底座偏差;//检测区域的位置偏差

    void Start()
    {

    }

    void Update()
    {
        Check();
    }

    public void Check()
    {
        // The returned collider converts to true when anything is hit and false when nothing is.
        是否落地 = Physics2D.OverlapCircle((Vector2)transform.position + 底座偏差, 落地检测半径, 地面检测层);//在指定范围内检测是否在地面
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere((Vector2)transform.position + 底座偏差, 落地检测半径);//绘制检测区域
    }
}
