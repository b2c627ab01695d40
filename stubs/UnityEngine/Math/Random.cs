// Stand-in for UnityEngine.Random: static seedable random source (xorshift128), thread-safe, with Unity's range rules.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static readonly object sync = new object();
		static int seedValue;
		static uint s0, s1, s2, s3;

		// Fixed start seed so runs are reproducible; assign seed to reseed.
		static Random() { Reseed(0); }

		public static int seed
		{
			get { lock (sync) return seedValue; }
			set { lock (sync) Reseed(value); }
		}

		static void Reseed(int v)
		{
			seedValue = v;
			uint h = (uint)v;
			s0 = Mix(ref h); s1 = Mix(ref h); s2 = Mix(ref h); s3 = Mix(ref h);
			if ((s0 | s1 | s2 | s3) == 0) s0 = 1;
		}
		// splitmix32-style mixer used only for seeding.
		static uint Mix(ref uint h)
		{
			h += 0x9E3779B9u;
			uint z = h;
			z = (z ^ (z >> 16)) * 0x85EBCA6Bu;
			z = (z ^ (z >> 13)) * 0xC2B2AE35u;
			return z ^ (z >> 16);
		}
		static uint Next()
		{
			lock (sync)
			{
				uint t = s0 ^ (s0 << 11);
				s0 = s1; s1 = s2; s2 = s3;
				s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
				return s3;
			}
		}

		// Uniform in [0, 1], both ends included.
		public static float value { get { return (Next() >> 9) / 8388607f; } }

		// Float range: min..max, both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// Int range: min included, max excluded; min when max <= min.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			ulong span = (ulong)((long)max - min);
			ulong r = ((ulong)Next() << 32) | Next();
			return (int)(min + (long)(r % span));
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double ang = value * 2.0 * Math.PI, rad = Math.Sqrt(value);
				return new Vector2((float)(Math.Cos(ang) * rad), (float)(Math.Sin(ang) * rad));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double zz = value * 2.0 - 1.0, ang = value * 2.0 * Math.PI, rr = Math.Sqrt(Math.Max(0.0, 1.0 - zz * zz));
				return new Vector3((float)(rr * Math.Cos(ang)), (float)(rr * Math.Sin(ang)), (float)zz);
			}
		}

		public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
	}
}
