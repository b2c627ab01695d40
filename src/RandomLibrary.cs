using UnityEngine;
using System;

/// <summary>
/// Position-keyed random numbers: the same inputs always give the same value, in every run and
/// on any thread, so the world can be rebuilt from coordinates alone. Every value also depends on
/// the world seed of the save being played, so each seed gives its own world.
/// </summary>
public static class RandomLibrary
{
	/// <summary>
	/// The seed of the current save (SaveMaster.gameSeed, set when the game scene wakes); 0 when no
	/// save is loaded, which is also the default world's seed.
	/// </summary>
	public static int seed
	{
		get
		{
			// Read without Unity's null check, since worker threads call this too; a destroyed
			// SaveMaster clears instance itself.
			SaveMaster saveMaster = SaveMaster.instance;
			if(ReferenceEquals(saveMaster, null))
			{
				return 0;
			}
			return saveMaster.gameSeed;
		}
	}

	/// <summary>
	/// A value in -1..1 for the point (x, y).
	/// </summary>
	public static float Rand(float x, float y)
	{
		return Normalized(x, y) * 2f - 1f;
	}

	/// <summary>
	/// A value from min up to (not including) max for the point (x, y): Rand mapped onto the range,
	/// so Range(x, y, 0, 1) is (Rand(x, y) + 1) / 2.
	/// </summary>
	public static float Range(float x, float y, float min, float max)
	{
		return min + Normalized(x, y) * (max - min);
	}

	static float Normalized(float x, float y)
	{
		uint h = Hash(FloatBits(x), FloatBits(y), (uint)seed);
		// The top 24 bits fill a float's mantissa exactly, giving 0..1 without reaching 1.
		return (h >> 8) * (1f / 16777216f);
	}

	/// <summary>
	/// -0 hashes as 0, so a coordinate's sign never changes the value at zero.
	/// </summary>
	internal static uint FloatBits(float f)
	{
		if(f == 0f)
		{
			f = 0f;
		}
		return (uint)BitConverter.SingleToInt32Bits(f);
	}

	/// <summary>
	/// MurmurHash3 (32-bit) of three words.
	/// </summary>
	internal static uint Hash(uint a, uint b, uint c)
	{
		uint h = 0x9E3779B9u;
		h = MixIn(h, a);
		h = MixIn(h, b);
		h = MixIn(h, c);
		h ^= 12u;
		h ^= h >> 16;
		h *= 0x85EBCA6Bu;
		h ^= h >> 13;
		h *= 0xC2B2AE35u;
		h ^= h >> 16;
		return h;
	}

	static uint MixIn(uint h, uint k)
	{
		k *= 0xCC9E2D51u;
		k = (k << 15) | (k >> 17);
		k *= 0x1B873593u;
		h ^= k;
		h = (h << 13) | (h >> 19);
		return h * 5u + 0xE6546B64u;
	}
}
