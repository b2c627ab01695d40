// Stand-in for UnityEngine.LineRenderer (Unity 4 API): stores the vertex positions, widths and colours it is given.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];
		public bool useWorldSpace = true;
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;

		public int positionCount { get { return m_Positions.Length; } }
		public void SetVertexCount(int count) { System.Array.Resize(ref m_Positions, Mathf.Max(0, count)); }
		public void SetPosition(int index, Vector3 position)
		{
			if(index < 0 || index >= m_Positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			m_Positions[index] = position;
		}
		/// <summary>
		/// GetPosition with an index outside the count throws from the array here, while
		/// SetPosition only logs an error and returns.
		/// </summary>
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}
}
