using UnityEngine;

// does nothing passes or fails unconditionally
public class TestCondition : Condition {
  public bool doesConditionPass = true;

  /// <summary>
  /// Ignores the passed object; the result is only the inspector flag.
  /// </summary>
  public override bool OnCheckCondition(object o)
	{
    return doesConditionPass;
	}
}
