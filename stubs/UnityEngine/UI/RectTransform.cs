// Stand-in for UnityEngine.RectTransform: the uGUI layout rectangle (anchors, pivot, anchored position, size), stored. It takes the place of the GameObject's Transform.
using System.Linq;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		// The rectangle in local space: sizeDelta plus the anchors' share of the parent's size, placed around the pivot.
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				var p = parent as RectTransform;
				if(p != null)
				{
					Rect pr = p.rect;
					size.x += (anchorMax.x - anchorMin.x) * pr.width;
					size.y += (anchorMax.y - anchorMin.y) * pr.height;
				}
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		// Added to a GameObject, it replaces the plain Transform: same local pose, same place under the parent, same children.
		void Awake()
		{
			var go = gameObject;
			var old = go.components.OfType<Transform>().FirstOrDefault(t => !ReferenceEquals(t, this) && !t.destroyed);
			if(old == null) return;
			localPosition = old.localPosition; localRotation = old.localRotation; localScale = old.localScale;
			foreach(var child in old.children.ToArray()) child.SetParent(this, false);
			var p = old.parent;
			if(p != null)
			{
				int index = p.children.IndexOf(old);
				p.children.Remove(old);
				SetParentRaw(p);
				p.children.Remove(this);
				p.children.Insert(index < 0 ? p.children.Count : index, this);
			}
			old.destroyed = true;
			go.components.Remove(old);
			go.components.Remove(this);
			go.components.Insert(0, this);
		}
	}
}
