/*
 * Edge detection modes with explicit values from zero to four.
 */
namespace RENSAREN.UnityCommons.PostProcessingEffects
{
	public enum EdgeDetectMode 
	{
        TriangleDepthNormals = 0,
		RobertsCrossDepthNormals = 1,
		SobelDepth = 2,
		SobelDepthThin = 3,
		TriangleLuminance = 4
	}
}
