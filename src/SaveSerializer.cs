using UnityEngine;
using System.Text.Json;

/// <summary>
/// Stores one value as one PlayerPrefs string under exactly its key, so PlayerPrefs.DeleteKey
/// removes it again.
/// </summary>
public static class SaveSerializer
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static void Save<T>(T value, string key)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value, options));
	}

	/// <summary>
	/// A missing key loads as null.
	/// </summary>
	public static T Load<T>(string key) where T : class
	{
		if(!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key), options);
	}
}
