// Stand-in for UnityEngine.Time, driven by Engine.Frame (engine not available here).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.FixedDeltaTime; }
		}

		public static float smoothDeltaTime
		{
			get { return Engine.FixedDeltaTime; }
		}

		public static float time
		{
			get { return (float)Engine.now; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)Engine.now; }
		}
	}
}
