/*
 * Explicit values make Low zero and so the default quality.
 */
using UnityEngine;



public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0
}
