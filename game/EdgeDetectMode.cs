/*
 * Declares five serializable detection modes, numbered zero through four.
 */
using UnityEngine;

[System.Serializable]
public enum EdgeDetectMode : int
{
	TriangleDepthNormals = 0,
	RobertsCrossDepthNormals = 1,
	SobelDepth = 2,
	SobelDepthThin = 3,
	TriangleLuminance = 4,
}
