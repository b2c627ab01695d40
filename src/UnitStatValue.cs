using UnityEngine;

[System.Serializable]
public class UnitStatValue : System.ICloneable, IDescription
{
	/// <summary>
	/// The stat.
	/// </summary>
	public UnitStat stat;
	
	/// <summary>
	/// The value.
	/// </summary>
	public float value;
	
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UnitStatValue"/> class.
	/// </summary>
	public UnitStatValue()
	{
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UnitStatValue"/> class.
	/// </summary>
	/// <param name="stat">Stat.</param>
	/// <param name="value">Value.</param>
	public UnitStatValue(UnitStat stat, float value)
	{
		this.stat = stat;
		this.value = value;
	}
	
	public object Clone()
	{
		// This is a shallow copy; both fields are value types, so the clone is fully independent.
		return this.MemberwiseClone();
	}
	
	/// <summary>
	/// Generates the description.
	/// </summary>
	/// <value>The description.</value>
	public string description
	{
		get
		{
			// An example output is "5 Armor" followed by a newline.
			return value + " " + stat.ToString() + "\n";
		}
	}
	
	/// <summary>
	/// Gets the transform if available for this object or return null.
	/// Useful for descriptions attached to weapon ranks
	/// </summary>
	/// <value>The transform.</value>
	public Transform transform
	{
		get
		{
			// A stat value has no scene object, so this always returns null.
			return null;
		}
	}
}
