// Stand-in for UnityEngine.UI.Image: a uGUI picture that stores its sprite and fill amount.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite;
		public bool preserveAspect;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}
