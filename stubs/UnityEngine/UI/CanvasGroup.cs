// Stand-in for UnityEngine.CanvasGroup: alpha, interactable, blocksRaycasts and ignoreParentGroups for a uGUI subtree, stored (interactable is honoured by Selectable).
namespace UnityEngine
{
	public sealed class CanvasGroup : Component
	{
		[SerializeField] float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}
}
