/*
 * Each frame, moves the camera toward a bound character, leading by a fixed distance in its 攻击方向
 * and sitting 3 units higher. During a timed close-up it instead moves toward a fixed point at a
 * set speed. Both modes clamp the result to a rectangle set by 重设镜头范围. Nothing moves until 镜头绑定
 * has supplied the character.
 */
using UnityEngine;

public class 镜头跟随脚本 : MonoBehaviour
{
    public Character 主控角色;
    
    public Transform target;

    public bool 是否镜头特写;
    public Vector3 镜头特写目标点;
    public float 镜头特写速度;
    public float 镜头特写时间;

    [SerializeField]
    private float 前视点数值 = 6f;

    [SerializeField]
    private float smoothSpeed;

    [SerializeField]
    private float minX;
    [SerializeField]
    private float maxX;
    [SerializeField]
    private float minY;
    [SerializeField]
    private float maxY;

    void Start()
    {
        
   
    }

    void Update()
    {
        if(主控角色 != null && target != null)
        {
            if (是否镜头特写 == false)//摇镜头
            {
                // A Lerp with factor smoothSpeed * Time.deltaTime eases the camera toward the aim
                // point, and z is kept. Example: with 前视点数值 6 and 攻击方向.x of -1, the aim sits 6
                // units left of the target.
                transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x + 主控角色.攻击方向.x*前视点数值, target.position.y + 3f, transform.position.z),smoothSpeed*Time.deltaTime);

                // 将镜头的位置限制在指定的最小和最大值之间
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
            }
            else//镜头特写
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(镜头特写目标点.x, 镜头特写目标点.y, transform.position.z), 镜头特写速度 * Time.deltaTime);

                // 将镜头的位置限制在指定的最小和最大值之间
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
            }

            // The timer counts down after the move, so a close-up runs for about the given seconds
            // and then returns to following.
            if(是否镜头特写)
            {
                if(镜头特写时间 > 0)
                {
                    镜头特写时间 -= Time.deltaTime;
                }else
                {
                    镜头特写时间 = 0f;
                    是否镜头特写 = false;
                }
            }


        }

    }

    //重新设置镜头范围
    public void 重设镜头范围( float x1, float x2, float y1, float y2)
    {
        minX = x1;
        maxX = x2;
        minY = y1;
        maxY = y2;
    }

    //镜头特写
    public void 镜头特写(Vector3 目标点, float 速度, float 时间)
    {
        镜头特写目标点 = 目标点;
        镜头特写速度 = 速度;
        镜头特写时间 = 时间;
        是否镜头特写 = true;
    }

    //镜头绑定
    public void 镜头绑定(GameObject 绑定角色)
    {
        // The Character may sit on a child object, while the followed Transform is the bound root.
        主控角色 = 绑定角色.GetComponentInChildren<Character>();
        target = 绑定角色.GetComponent<Transform>();
    }


}
