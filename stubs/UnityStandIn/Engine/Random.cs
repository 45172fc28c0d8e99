// Stand-in for Unity's UnityEngine.Random: seedable pseudo-random numbers.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int mSeed = Environment.TickCount;
		static System.Random rng = new System.Random(mSeed);

		public static int seed { get { return mSeed; } set { mSeed = value; rng = new System.Random(value); } }

		// 0..1 inclusive.
		public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

		// min..max, both inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min..max-1; min when max <= min.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
