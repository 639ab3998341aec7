/*
 * Runs the 通灵 effects 熊猫, 鲨鱼 and 西瓜, plus 水牢术命中, by spawning hit boxes from B动画事件 on fixed frames
 * of the current clip. 熊猫 and 西瓜 also shake the screen, and 西瓜 leaves a crater effect and slides
 * forward. Tracking and callbacks follow the 秘卷特效脚本 scheme, except that 命中回调 clears 霸体 without
 * checking it first.
 */
using System.Linq;
using UnityEngine;

public class 通灵特效脚本 : 攻击特效脚本
{
    protected override void B动画事件(int 触发帧)
    {
        if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "熊猫")
        {
            if (触发帧 == 1)
            {
                // One 7×3 box knocks the target airborne whether it is in the air, standing or
                // lying down, followed by a strength-2 screen shake with an empty type string.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(7f, 3f), "熊猫", 绑定角色, this, new float[] { 0f, 6f }, 0.3f, 100, 1, "通灵", "击飞", 12f, "空中受击1", "击飞", 12f, "空中受击1", "击飞", 12f, "空中受击1", "暂无", 0, "受击动作", "", "暂无", 2, 1, 1f, 5f, "暂无", 0f, 0.1f, 0f, "暂无", 1, 0, "暂无", 0, "暂无", "暂无");
                战斗通用事件.Instance.屏幕抖动("", 2);

            }



        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "鲨鱼")
        {
            if (触发帧 == 2)
            {


                // 鲨鱼 reuses the 散 boxes: 10×5 on frame 2 and 14×6 on frame 4, each asking for
                // 清除霸体.
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(10f, 5), "散", 绑定角色, this, new float[] { 0f, 6f }, 0.3f, 300, 2, "秘卷", "击飞", 8f, "空中受击1", "僵直", 1f, "地面受击2", "触地", 1f, "地面受击2", "暂无", 0, "受击动作", "", "水平击退", 2, 1, 15f, 15f, "暂无", 0f, 0f, 0f, "单次", 1, 0, "暂无", 0, "暂无", "清除霸体");



            }

            else if (触发帧 == 4)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(14f, 6), "散", 绑定角色, this, new float[] { 0f, 6f }, 0.3f, 300, 2, "秘卷", "击飞", 10f, "空中受击1", "僵直", 1.2f, "地面受击1", "触地", 1.2f, "地面受击2", "暂无", 0, "受击动作", "", "水平击退", 2, 1, 25f, 15f, "暂无", 0f, 0f, 0f, "单次", 2, 0, "暂无", 0, "暂无", "清除霸体");





            }

        }
        else if (特效动画.GetCurrentAnimatorClipInfo(0)[0].clip.name == "西瓜")
        {
            // 西瓜 events start at frame 0.
            if (触发帧 == 0)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(10f, 3.5f), "西瓜", 绑定角色, this, new float[] { 0f, 7f }, 0.3f, 130, 1, "通灵", "击飞", 5f, "空中受击1", "击飞", 12f, "空中受击1", "击飞", 12f, "空中受击1", "暂无", 0, "受击动作", "", "水平击退", 1, 1, 10f, 6f, "暂无", 0f, 0.1f, 0f, "暂无", 1, 1, "打击", 4, "暂无", "暂无");
                战斗通用事件.Instance.屏幕抖动("", 1);
                // The crater comes from 通用特效预制体[0] at double size, faces 攻击方向, and stays put
                // rather than following the base.
                生成纯特效(通用特效预制体[0],new Vector2(特效底座.transform.position.x,特效底座.transform.position.y),new Vector2(2,2),攻击方向,"圆形坑","不跟随");
            }
            else if (触发帧 == 1)
            {
                生成攻击框(new Vector2(特效底座.transform.position.x + 0 * 攻击方向, 特效底座.transform.position.y), "跟随底座", new Vector2(10f, 3.5f), "西瓜", 绑定角色, this, new float[] { 0f, 8f }, 0.3f, 100, 1, "通灵", "击飞", 6f, "空中受击2", "击飞", 12f, "空中受击2", "击飞", 12f, "空中受击2", "暂无", 0, "受击动作", "", "水平击退", 1, 1, 15f, 6f, "暂无", 0f, 0f, 0f, "暂无", 1, 1, "打击", 4, "暂无", "暂无");
                // Starts the slide after the second hit: 4.5 units at speed 8 in 攻击方向, about 0.56
                // s, carrying the parented boxes along with the base.
                水平移动(4.5f, 8f);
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
        // The threshold of 100 shrinks to each closer match, so the loop ends on the nearest
        // opposing character in range; ties keep the later entry.
        float 追踪距离 = 100;
        Vector2 追击目标 = new Vector2(0,0);
        bool 找到目标 = false;

        Character[] 战斗场上角色 = null;


        // 己方 effects hunt 敌方 characters and vice versa; other 归属 values do nothing.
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

                    // The base jumps onto the target only within 9.5 across and 3.5 vertically,
                    // and its z becomes 0 from the Vector2.
                    if (找到目标 && Mathf.Abs(追击目标.x - 特效底座.transform.position.x) <= 9.5f && Mathf.Abs(追击目标.y - 特效底座.transform.position.y) <= 3.5f)
                    {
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

        // No 是否霸体 check is made here before 霸体解除 is called.
        if (回调效果 == "清除霸体")
        {
            命中目标.霸体解除();
        }
    }

    public override void 抓取回调(string 回调效果, Character 特效绑定角色, Character 命中目标)
    {
        if (回调效果 == "水牢术抓取")
        {
            // Plays 水牢术命中, then 2.5 s later resumes 水牢术 at frame 7.
            特效动画.Play("水牢术命中");
            StartCoroutine(动画切换协程("水牢术", 7, 2.5f));
        }



    }

}
