// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: the enabled flag, the materials (with Unity's instancing on first read of material/materials) and world bounds from the mesh and the transform. Drawing does nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material[] m_Materials = new Material[0];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if(m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		// Reading gives this renderer its own copy of the shared material the first time; the copy then is the shared material.
		// A renderer without any material gets a fresh default one, so scripts that tint it keep working.
		public Material material
		{
			get
			{
				if(m_Materials.Length == 0) m_Materials = new Material[1];
				return Instance(0);
			}
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { for(int i = 0; i < m_Materials.Length; i++) Instance(i); return (Material[])m_Materials.Clone(); }
			set { sharedMaterials = value; }
		}

		Material Instance(int i)
		{
			var m = m_Materials[i];
			if(m == null) m = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
			else if(ReferenceEquals(m.owner, this)) return m;
			else m = new Material(m) { name = m.name + " (Instance)" };
			m.owner = this;
			return m_Materials[i] = m;
		}

		internal virtual Mesh boundsMesh { get { var f = GetComponent<MeshFilter>(); return f != null ? f.sharedMesh : null; } }

		// The mesh's local bounds carried to world space by the transform; without a mesh, a unit cube around the transform.
		public Bounds bounds
		{
			get
			{
				var mesh = boundsMesh;
				Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 c = local.center, e = local.extents;
				var result = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
				for(int i = 0; i < 8; i++)
					result.Encapsulate(m.MultiplyPoint3x4(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return result;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		Mesh m_Mesh;
		Transform[] m_Bones = new Transform[0];
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Transform[] bones { get { return (Transform[])m_Bones.Clone(); } set { m_Bones = value != null ? (Transform[])value.Clone() : new Transform[0]; } }
		internal override Mesh boundsMesh { get { return m_Mesh; } }
	}
}
