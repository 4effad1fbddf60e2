/*
 * Declares three serializable targets, where the combined value 3 equals 1 plus 2.
 */
using UnityEngine;

[System.Serializable]
public enum BokehDestination : int
{
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}
