/*
 * Declares three serializable enums, where blurriness values are 1, 2 and 4 and resolution values
 * are 2 to 4.
 */
using UnityEngine;

[System.Serializable]
public enum DofBlurriness : int
{
	Low = 1,
	High = 2,
	VeryHigh = 4,
}
[System.Serializable]
public enum TweakMode34 : int
{
	Basic = 0,
	Complex = 1,
}
[System.Serializable]
public enum DofResolution : int
{
	High = 2,
	Medium = 3,
	Low = 4,
}
