/*
 * Passes once more than time seconds of Time.time have passed since the last reset. The timer
 * resets at Start and whenever a Conditional on this object raises conditionsMetEvent.
 */
using UnityEngine;

public class TimePassedCondition : Condition {
  public bool prewarm;
  public float time;
  float _lastTime = 0.0f;

  public override bool OnCheckCondition(object o) {
    if (Time.time > _lastTime + time) {
      return true;
    }
    return false;
  }

  protected override void Start() {
    base.Start();
    var conditionals = GetComponents<Conditional>();
    foreach (var c in conditionals) {
      c.conditionsMetEvent += OnConditionalSuccess;
    }
    _lastTime = Time.time;
    if (prewarm) {
      // Backdating by time lets the condition pass on the first later frame, instead of waiting a
      // full interval.
      _lastTime -= time;
    }
  }

  /// <summary>
  /// Unsubscribes from the same Conditional components so that their events stop calling into this
  /// object.
  /// </summary>
  void OnDestroy() {
    var conditionals = GetComponents<Conditional>();
    foreach (var c in conditionals) {
      c.conditionsMetEvent -= OnConditionalSuccess;
    }
  }

  void OnConditionalSuccess() {
    _lastTime = Time.time;
  }
}
