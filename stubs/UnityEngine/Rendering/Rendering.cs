// Stand-in for the UnityEngine.Rendering enums the game's mesh code sets.
namespace UnityEngine.Rendering
{
	public enum LightProbeUsage
	{
		Off = 0
	}

	public enum ReflectionProbeUsage
	{
		Off = 0
	}

	public enum ShadowCastingMode
	{
		Off = 0
	}
}
