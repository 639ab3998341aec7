/// <summary>
/// Declares plain enums numbered from zero by default, with no explicit values or flags.
/// </summary>
public enum E_人机难度
{关闭, 简单, 一般, 困难, 地狱}

public enum E_击退效果
{暂无, 水平击退}

public enum E_吸附效果
{暂无, 水平吸附, 中心吸附}

public enum E_抓取类型
{原地抓取, 固定抓取, 跟随抓取}

public enum E_抖动类型
{暂无, 单次, 两次, 多次, 上下, 随机方向}

/// <summary>
/// Here 暂无 comes last, so it equals 5, whereas in the other enums 暂无 equals 0.
/// </summary>
public enum E_攻击效果
{击飞, 浮空, 僵直, 抓取, 触地, 暂无}

public enum E_攻击类型
{通用攻击, 破抓攻击}

public enum E_给豆类型
{暂无, 一技能, 二技能, 组合技}

public enum E_跟随类型
{不跟随, 跟随底座, 跟随角色, 跟随特效}
