// Stand-in for UnityEngine.LayerMask: 32-bit layer bit mask, with a settable static table of the 32 layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int i) { LayerMask m; m.m_Mask = i; return m; }

		// Index = layer number; null or "" = unnamed. Unity's built-in layers are pre-filled; others may be set freely.
		public static string[] layerNames = new string[32] {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		// -1 when no layer has this name.
		public static int NameToLayer(string name)
		{
			string[] t = layerNames;
			if (t == null || string.IsNullOrEmpty(name)) return -1;
			for (int i = 0; i < t.Length && i < 32; i++) if (t[i] == name) return i;
			return -1;
		}
		// "" for unnamed or out-of-range layers.
		public static string LayerToName(int layer)
		{
			string[] t = layerNames;
			if (t == null || layer < 0 || layer >= 32 || layer >= t.Length) return "";
			return t[layer] ?? "";
		}
		// Bit mask of all named layers; unknown names are ignored.
		public static int GetMask(params string[] names)
		{
			int m = 0;
			if (names == null) return 0;
			foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}
}
