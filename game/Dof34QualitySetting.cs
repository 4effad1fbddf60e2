/*
 * Declares two serializable settings, numbered one and two.
 */
using UnityEngine;

[System.Serializable]
public enum Dof34QualitySetting : int
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}
