// Stand-in for UnityEngine.Random (engine not available here); seedable with InitState.
using System;

namespace UnityEngine {

	public static class Random {
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>
		/// Never 1 here, though Unity's Random.value can return 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max) {
			if (min < max) {
				return rng.Next(min, max);
			}
			if (min == max) {
				return min;
			}
			return rng.Next(max + 1, min + 1);
		}
	}
}
