using UnityEngine;

/// <summary>
/// A test that a Conditional or a ConditionTree runs on the object it sits on. Subclasses write
/// OnCheckCondition; o is whatever the caller passes, often null.
/// </summary>
public abstract class Condition : MonoBehaviour
{
	public bool CheckCondition(object o)
	{
		return OnCheckCondition(o);
	}

	public abstract bool OnCheckCondition(object o);

	protected virtual void Start() {}
}
