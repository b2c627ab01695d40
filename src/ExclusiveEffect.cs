/*
 * A unit effect that adds nothing of its own to UnitEffect.
 */
using UnityEngine;

public class ExclusiveEffect : UnitEffect {

}
