/*
 * Integer codes for a skill's area shape and targeting mode, kept as const fields in static
 * classes rather than as enums.
 */
using UnityEngine;

// 스킬 영역 타입.
public static class sSkill_AreaType
{
	public const int eAreaType_Line = 0;
	public const int eAreaType_Fan = 1;
	public const int eAreaType_Circle = 2;
}

// 스킬 타겟 타입.
public static class sSkill_TargetType
{
	public const int eTargetType_Self = 0;
	public const int eTargetType_NoneTarget = 1;
	public const int eTargetType_Target = 2;
	public const int eTargetType_TargetChain = 3;
	public const int eTargetType_Position = 4;
}
