// Stand-in for UnityEngine.UI.Selectable: the interactable flag of uGUI controls, which CanvasGroups up the hierarchy can also switch off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		// False when this control or a CanvasGroup above it (up to one that ignores its parents) is not interactable.
		public virtual bool IsInteractable()
		{
			if(!m_Interactable) return false;
			for(var t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach(var g in t.GetComponents<CanvasGroup>())
				{
					if(!g.interactable) return false;
					if(g.ignoreParentGroups) stop = true;
				}
				if(stop) break;
			}
			return true;
		}
	}
}
