/*
 * Supplies the moves 雷电击, 散, 水牢术 and 水牢术命中 for the base attack effect: B动画事件 reads the current
 * clip name and spawns hit or grab boxes on fixed frames, each centred on the base. The grab box
 * on frame 5 of 水牢术 carries the 水牢术抓取 callback. 抓取回调 answers that callback by playing 水牢术命中 and,
 * 2.5 s later, returning to 水牢术 at frame 7. 雷电击追踪 teleports the base onto the nearest opposing
 * character when it is close enough.
 */
using System.Linq;
using UnityEngine;

public class 秘卷特效脚本 : 攻击特效脚本
{
    protected override void B动画事件(int 触发帧)
    {

        // The clip name is read again in each else-if branch. The first matching name decides, and
        // frame numbers with no case do nothing.
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "雷电击")
        {
            if (触发帧 == 4)
            {

                // The offset 0 * 攻击方向 puts the box on the base's x whatever the direction.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(4f, 2.2f), "雷电击", 绑定角色, this, new float[] { 0f, 6f }, 0.3f, 300, 1, "秘卷", "击飞", 9f, "空中受击1", "僵直", 1.5f, "地面受击1", "触地", 1.5f, "地面受击2", "暂无", 0, "受击动作", "", "暂无", 2, 1, 15f, 5f, "暂无", 0f, 0.1f, 0f, "单次", 2, 0, "暂无", 0, "闪蓝","暂无");

            }



        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "散")
        {
            // 散 hits twice: frame 2 uses a 10×5 box, and frame 4 a larger 14×6 box with faster
            // knockback, both asking for the 清除霸体 callback.
            if (触发帧 == 2)
            {


                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(10f, 5), "散", 绑定角色, this, new float[] { 0f, 6f }, 0.3f, 300, 2, "秘卷", "击飞", 8f, "空中受击1", "僵直", 1f, "地面受击2", "触地", 1f, "地面受击2", "暂无", 0, "受击动作", "", "水平击退", 2, 1, 15f, 15f, "暂无", 0f, 0f, 0f, "单次", 1, 0, "暂无", 0, "暂无", "清除霸体");



            }

            else if (触发帧 == 4)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(14f, 6), "散", 绑定角色, this, new float[] { 0f, 6f }, 0.3f, 300, 2, "秘卷", "击飞", 10f, "空中受击1", "僵直", 1.2f, "地面受击1", "触地", 1.2f, "地面受击2", "暂无", 0, "受击动作", "", "水平击退", 2, 1, 25f, 15f, "暂无", 0f, 0f, 0f, "单次", 2, 0, "暂无", 0, "暂无", "清除霸体");





            }

        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "水牢术")
        {
            if (触发帧 == 3)
            {
                // These grab boxes do not follow the base, so they stay where spawned. The
                // horizontal grab offset 攻击方向*0 is always 0.
                生成抓取框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不跟随", new Vector2(5.5f, 2.2f), "水牢", 绑定角色, this, new float[] { 0f, 5f }, 0.2f, 150, 2, "秘卷", true, "水牢抓取", "固定抓取", 1.6f, "空中受击1", 3.5f, "水牢抓取", 攻击方向*0, "暂无", 2, 1, 10, 20, 0f, 0, "单次", 1, 0, "暂无", 1, "暂无","暂无","暂无");
            }
            else if(触发帧 == 5)
            {
                // Only this second grab passes 水牢术抓取 as its 抓取回调 string, which 抓取回调 below turns
                // into the 水牢术命中 sequence.
                生成抓取框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不跟随", new Vector2(6f, 2.5f), "水牢", 绑定角色, this, new float[] { 0f, 6f }, 0.2f, 250, 2, "秘卷", true, "水牢抓取", "固定抓取", 1.6f, "抓取受击1", 3.5f, "水牢抓取", 攻击方向*0, "暂无", 2, 1, 10, 20,0f,0,"单次",1,0,"暂无",1,"暂无","暂无","水牢术抓取");
            }
            else if(触发帧 == 8)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不跟随", new Vector2(8, 5f), "水牢", 绑定角色, this, new float[] { 0f, 6f }, 0.2f, 80, 2, "秘卷", "暂无", 3f, "空中受击1", "暂无", 1f, "地面受击2", "暂无", 1f, "地面受击2", "击飞", 8f, "空中受击1", "水牢抓取", "暂无击退", 2, 1, 15f, 15f, "暂无", 0f, 0f, 0f, "单次", 1, 1, "暂无", 0, "闪白", "暂无");
            }

        }else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "水牢术命中")
        {
            if(触发帧 == 1)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "不跟随", new Vector2(5, 2), "水牢", 绑定角色, this, new float[] { 0f, 6f }, 0.2f, 50, 1, "秘卷", "浮空", 2f, "空中受击1", "僵直", 1f, "地面受击2", "触地", 1, "地面受击2", "暂无", 0, "受击动作", "", "暂无击退", 2, 1, 15f, 15f, "暂无", 0f, 0f, 0f, "单次", 1, 1, "暂无", 0, "闪白","暂无");
            }
        }

    }

    public void 雷电击追踪()
    {
        // Starts at 100 and shrinks to each closer match, so only characters within 100 units
        // count and the loop ends on the nearest; ties go to the later array entry.
        float 追踪距离 = 100;
        Vector2 追击目标 = new Vector2(0, 0);
        bool 找到目标 = false;

        Character[] 战斗场上角色 = null;


        // Searches only when 归属 is 己方 or 敌方, targeting the other side; any other value leaves the
        // base where it is.
        if (归属 == "己方")
        {

            try
            {
                战斗场上角色 = FindObjectsOfType<Character>();
            }
            finally
            {



                if (战斗场上角色 != null)
                {
                    for (int i = 0; i < 战斗场上角色.Count(); i++)
                    {
                        if (战斗场上角色[i].角色归属 == "敌方" && Vector2.Distance(战斗场上角色[i].底座位置.position, 特效底座.transform.position) <= 追踪距离)
                        {
                            追踪距离 = Vector2.Distance(战斗场上角色[i].底座位置.position, 特效底座.transform.position);
                            追击目标 = 战斗场上角色[i].底座位置.position;
                            找到目标 = true;
                        }
                    }

                    print("追踪距离x：" + Mathf.Abs(追击目标.x - 特效底座.transform.position.x) + ";追踪距离y: " + Mathf.Abs(追击目标.y - 特效底座.transform.position.y));

                    // The base jumps only if the target is within 9.5 across and 3.5 vertically;
                    // e.g. enemies at 30 and 8 units give 追踪距离 100→30→8, and the second is taken
                    // if it fits.
                    if (找到目标 && Mathf.Abs(追击目标.x - 特效底座.transform.position.x) <= 9.5f && Mathf.Abs(追击目标.y - 特效底座.transform.position.y) <= 3.5f)
                    {
                        // Assigning the Vector2 sets the base's z to 0.
                        特效底座.transform.position = 追击目标;
                    }


                }



            }

        }
        else if (归属 == "敌方")
        {
            try
            {
                战斗场上角色 = FindObjectsOfType<Character>();
            }
            finally
            {



                if (战斗场上角色 != null)
                {
                    for (int i = 0; i < 战斗场上角色.Count(); i++)
                    {
                        if (战斗场上角色[i].角色归属 == "己方" && Vector2.Distance(战斗场上角色[i].底座位置.position, 特效底座.transform.position) <= 追踪距离)
                        {
                            追踪距离 = Vector2.Distance(战斗场上角色[i].底座位置.position, 特效底座.transform.position);
                            追击目标 = 战斗场上角色[i].底座位置.position;
                            找到目标 = true;
                        }
                    }

                    // Same rules as the 己方 branch, mirrored to target 己方 characters and without
                    // the log line.
                    if (找到目标 && Mathf.Abs(追击目标.x - 特效底座.transform.position.x) <= 9.5f && Mathf.Abs(追击目标.y - 特效底座.transform.position.y) <= 3.5f)
                    {
                        特效底座.transform.position = 追击目标;
                    }


                }



            }

        }
    }

    public override void 命中回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {

        // Only 清除霸体 is handled, and only while the target is in 霸体.
        if (回调效果 == "清除霸体" && 命中目标.是否霸体)
        {
            命中目标.霸体解除();
        }
    }

    public override void 抓取回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {
        if (回调效果 == "水牢术抓取")
        {
            // Switches to 水牢术命中, whose frame-1 event adds a small hit. The coroutine then resumes
            // 水牢术 at frame 7, just before the frame-8 burst.
            特效动画.Play("水牢术命中");
            StartCoroutine(动画切换协程("水牢术", 7, 2.5f));
        }



    }
}
