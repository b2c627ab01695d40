using UnityEngine;

/// <summary>
/// Drives the movement parameters of the Animator on the player's hand, so the held item bobs,
/// sneaks and runs with the player. A hand without an Animator is left alone.
/// </summary>
public static class HandAnimator
{
	public static bool bob
	{
		set
		{
			SetBool("Bob", value);
		}
	}

	public static bool sneaking
	{
		set
		{
			SetBool("Sneaking", value);
		}
	}

	public static bool running
	{
		set
		{
			SetBool("Running", value);
		}
	}

	private static void SetBool(string parameter, bool value)
	{
		if (!Player.instance)
		{
			return;
		}

		Animator animator = Player.GetHandTransform().GetComponent<Animator>();
		if (animator)
		{
			animator.SetBool(parameter, value);
		}
	}
}
