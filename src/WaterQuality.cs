using UnityEngine;

/// <summary>
/// Ranks water quality levels so that higher integer values mean higher quality.
/// </summary>
public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0,
}
