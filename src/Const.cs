/*
 * Holds the single string constant 游戏模式 for access from other code.
 */
using UnityEngine;

/* 方便一键访问webgl的 */
public class Const
{
    public const string 游戏模式 = "游戏模式";
}
