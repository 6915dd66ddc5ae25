// Stand-in for the Unity engine: Time (a fixed step of 1/30 s, simulated time).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get { return (float)EngineHost.s_dTime; } }
	}
}
