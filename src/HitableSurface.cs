using System;
using UnityEngine;

/// <summary>
/// Surface being hit
/// </summary>
public class HitableSurface : MonoBehaviour, ICopyableComponent {
	public SurfaceType type;

	/// <summary>
	/// Surface hit callback. Return false to cancel the default OnHit processes
	/// </summary>
	public event Func<HitMessage, bool> surfaceHit;

	[HideInInspector]
	public bool isActive = true;

	HitMessageModifier[] _hitModifiers;

	public void OnHit(HitMessage hit) {
		if(!isActive) {
			return;
		}

		//Modify the hit first
		ApplyHitModifiers(hit);

		//then apply to the rest of the application
		if(surfaceHit != null) {
			surfaceHit(hit);
		}
	}

	public void CopyTo(GameObject go) {
		// Only the surface type is copied; subscribers and isActive stay at their defaults on the
		// copy.
		HitableSurface copy = go.AddComponent<HitableSurface>();
		copy.type = this.type;
	}

	/// <summary>
	/// Call again after adding or removing HitMessageModifier components at runtime; the array is
	/// cached.
	/// </summary>
	public void RefreshHitModifierReferences() {
		_hitModifiers = GetComponents<HitMessageModifier>();
	}

	void Start() {
		RefreshHitModifierReferences();
	}

	void ApplyHitModifiers(HitMessage hit) {
		if(_hitModifiers != null) {
			foreach(HitMessageModifier modifier in _hitModifiers) {
				modifier.ModifyHitMessage(hit);
			}
		}
	}
}

/// <summary>
/// Event args for a surface being hit
/// </summary>
public class SurfaceHitEventArgs : EventArgs {
	public readonly HitMessage hit;
	public readonly HitableSurface surface;

	public SurfaceHitEventArgs(HitMessage hit, HitableSurface surface) {
		this.hit = hit;
		this.surface = surface;
	}
}
