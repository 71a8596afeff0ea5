/*
 * Serializable range from Min to Max paired with a Multiplier value.
 */
using System;

[Serializable]
public class AngleMultiplierData
{
	public float Min;
	public float Max;
	public float Multiplier;
}
