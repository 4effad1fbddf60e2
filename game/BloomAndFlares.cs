/*
 * Declares two serializable blend modes and three serializable on, off and auto options.
 */
using UnityEngine;

[System.Serializable]
public enum BloomScreenBlendMode : int
{
	Screen = 0,
	Add = 1,
}
[System.Serializable]
public enum HDRBloomMode : int
{
	Auto = 0,
	On = 1,
	Off = 2,
}
