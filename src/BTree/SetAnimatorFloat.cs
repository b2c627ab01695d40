/*
 * Behavior-tree leaf that writes a fixed float into an animator parameter. It hashes the parameter
 * name once in Start, and it fails when no animator is assigned or the write throws.
 */
using UnityEngine;
using BTree;

namespace BTree
{
	public class SetAnimatorFloat : Behavior
	{
		public Animator animator;
		public string variable;
		public float val;

		int _varID;

		void Start ()
		{
			_varID = Animator.StringToHash (variable);
		}

		#region Monobehaviour Methods
		protected override BTStatus BehaviorUpdate()
		{
			if (!animator)
				return BTStatus.Failure;
			else
			{
				try
				{
					animator.SetFloat (_varID, val);
					return BTStatus.Success;
				}
				catch
				{
					Debug.LogError ("SetAnimatorVariable " + name + ": Failed to update variable. Make sure it exists in the animator");
					return BTStatus.Failure;
				}
			}
		}
		#endregion
	}
}
