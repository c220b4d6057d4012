using UnityEngine;

public static class AccessMathUtil
{
	/// <summary>
	/// Drops the fraction, so -2.7 gives -2 and 2.7 gives 2.
	/// </summary>
	public static float RoundToZero(float value)
	{
		return value < 0 ? Mathf.Ceil(value) : Mathf.Floor(value);
	}
}
