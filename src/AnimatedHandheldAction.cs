using UnityEngine;

/// <summary>
/// A handheld action that plays clip on the player's hand and stops when the clip has run its
/// length. The clip's animation events, such as BeginDamagePeriod and EndDamagePeriod, reach the
/// hand's HandheldAnimationEventCatcher.
/// </summary>
public abstract class AnimatedHandheldAction : HandheldAction
{
	public AnimationClip clip;

	protected override void OnStartAction()
	{
		base.OnStartAction();

		PlayClip();
		Invoke("OnAnimationComplete", clip.length);
	}

	protected override void OnInterruptAction()
	{
		base.OnInterruptAction();

		CancelInvoke("OnAnimationComplete");
		StopClip();
	}

	protected override void OnStopAction()
	{
		base.OnStopAction();

		CancelInvoke("OnAnimationComplete");
		StopClip();
	}

	/// <summary>
	/// Cuts the animation short, as when a swing bounces off what it hit, and ends the action with
	/// it.
	/// </summary>
	protected void StopAnimation()
	{
		StopAction();
	}

	private void OnAnimationComplete()
	{
		StopAction();
	}

	/// <summary>
	/// Plays on the hand's legacy Animation, adding the clip to it when missing; without one, the
	/// hand's Animator goes to the state named after the clip, from its start.
	/// </summary>
	private void PlayClip()
	{
		Transform hand = Player.GetHandTransform();
		Animation handAnimation = hand.animation;

		if (handAnimation)
		{
			if (handAnimation[clip.name] == null)
			{
				handAnimation.AddClip(clip, clip.name);
			}

			// Stopping first restarts the clip when it is still playing from the last action.
			handAnimation.Stop(clip.name);
			handAnimation.Play(clip.name);
		}
		else
		{
			Animator handAnimator = hand.GetComponent<Animator>();
			if (handAnimator)
			{
				handAnimator.Play(clip.name, 0, 0f);
			}
		}
	}

	/// <summary>
	/// An Animator state cannot be stopped, so it is sent to the clip's end instead.
	/// </summary>
	private void StopClip()
	{
		Transform hand = Player.GetHandTransform();
		Animation handAnimation = hand.animation;

		if (handAnimation)
		{
			handAnimation.Stop(clip.name);
		}
		else
		{
			Animator handAnimator = hand.GetComponent<Animator>();
			if (handAnimator)
			{
				handAnimator.Play(clip.name, 0, 1f);
			}
		}
	}
}
