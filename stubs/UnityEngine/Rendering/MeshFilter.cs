// Stand-in for UnityEngine.MeshFilter: sharedMesh, and mesh, which gives this filter its own copy of the shared mesh the first time it is read (or a new empty mesh when there is none); a mesh assigned through mesh is this filter's own.
using System;

namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh mesh
		{
			get
			{
				if(m_Mesh != null && ReferenceEquals(m_Mesh.owner, this)) return m_Mesh;
				m_Mesh = m_Mesh != null ? m_Mesh.Duplicate(m_Mesh.name + " Instance") : new Mesh();
				m_Mesh.owner = this;
				return m_Mesh;
			}
			set { m_Mesh = value; if(value != null) value.owner = this; }
		}
	}
}
