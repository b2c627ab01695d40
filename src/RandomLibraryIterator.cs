using UnityEngine;
using System;

/// <summary>
/// A deterministic stream of random numbers: two iterators made from the same inputs (and the
/// same world seed, see RandomLibrary.seed) give the same sequence in every run. Islands seed one
/// from their virtual position so their contents can be rebuilt. Not for use from two threads at
/// once.
/// </summary>
public class RandomLibraryIterator
{
	ulong _state;

	public RandomLibraryIterator(float x, float y)
	{
		uint bx = RandomLibrary.FloatBits(x);
		uint by = RandomLibrary.FloatBits(y);
		uint s = (uint)RandomLibrary.seed;
		_state = ((ulong)RandomLibrary.Hash(bx, by, s) << 32) | RandomLibrary.Hash(by, bx, ~s);
	}

	/// <summary>
	/// A value in -1..1.
	/// </summary>
	public float Next()
	{
		return NextNormalized() * 2f - 1f;
	}

	/// <summary>
	/// A value in 0..1, never reaching 1.
	/// </summary>
	public float NextNormalized()
	{
		return (NextUInt() >> 8) * (1f / 16777216f);
	}

	/// <summary>
	/// An int from min to max, both included: NextRange(1, 1) is always 1.
	/// </summary>
	public int NextRange(int min, int max)
	{
		long count = (long)max - min + 1;
		double u = NextUInt() / 4294967296.0;
		return (int)(min + (long)Math.Floor(u * count));
	}

	/// <summary>
	/// A float from min up to max.
	/// </summary>
	public float NextRange(float min, float max)
	{
		return min + NextNormalized() * (max - min);
	}

	/// <summary>
	/// A standard normal value (mean 0, deviation 1), by the Box-Muller transform.
	/// </summary>
	public float NextNormalDistribution()
	{
		double u1 = 1.0 - NextUInt() / 4294967296.0;
		double u2 = NextUInt() / 4294967296.0;
		return (float)(Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2));
	}

	/// <summary>
	/// A point spread evenly over the unit disc.
	/// </summary>
	public Vector2 NextInUnitCircle()
	{
		float angle = NextNormalized() * 2f * Mathf.PI;
		float radius = Mathf.Sqrt(NextNormalized());
		return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
	}

	/// <summary>
	/// SplitMix64: steps the state and returns the high half of the mixed value.
	/// </summary>
	uint NextUInt()
	{
		_state += 0x9E3779B97F4A7C15UL;
		ulong z = _state;
		z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
		z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
		z ^= z >> 31;
		return (uint)(z >> 32);
	}
}
