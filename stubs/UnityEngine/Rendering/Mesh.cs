// Stand-in for UnityEngine.Mesh and CombineInstance: vertex arrays (read back as copies, as Unity does), triangles, bounds, RecalculateNormals/RecalculateBounds and CombineMeshes, which concatenates the meshes through their matrices.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct CombineInstance
	{
		Mesh m_Mesh;
		int m_SubMeshIndex;
		Matrix4x4 m_Transform;
		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public int subMeshIndex { get { return m_SubMeshIndex; } set { m_SubMeshIndex = value; } }
		public Matrix4x4 transform { get { return m_Transform; } set { m_Transform = value; } }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_UV = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];
		Bounds m_Bounds;
		[NonSerialized] internal Object owner;   // the MeshFilter that made this instance, see MeshFilter.mesh

		public Mesh() { }

		static T[] Copy<T>(T[] a) { return a != null ? (T[])a.Clone() : new T[0]; }

		public Vector3[] vertices { get { return Copy(m_Vertices); } set { m_Vertices = Copy(value); } }
		public Vector3[] normals { get { return Copy(m_Normals); } set { m_Normals = Copy(value); } }
		public Vector4[] tangents { get { return Copy(m_Tangents); } set { m_Tangents = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_UV); } set { m_UV = Copy(value); } }
		public Color[] colors { get { return Copy(m_Colors); } set { m_Colors = Copy(value); } }
		public int vertexCount { get { return m_Vertices.Length; } }
		/// <summary>
		/// Always one submesh in this stub, unlike Unity, where a mesh can hold several.
		/// </summary>
		public int subMeshCount { get { return 1; } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		// Setting the triangles checks them against the vertices and recalculates the bounds.
		public int[] triangles
		{
			get { return Copy(m_Triangles); }
			set
			{
				var t = Copy(value);
				if(t.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
				foreach(int i in t) if(i < 0 || i >= m_Vertices.Length) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
				m_Triangles = t;
				RecalculateBounds();
			}
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0];
			m_UV = new Vector2[0]; m_Colors = new Color[0]; m_Triangles = new int[0]; m_Bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if(m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach(var v in m_Vertices) b.Encapsulate(v);
			m_Bounds = b;
		}

		// Each vertex gets the normalized sum of the (area-weighted) normals of the triangles that use it.
		public void RecalculateNormals()
		{
			var n = new Vector3[m_Vertices.Length];
			for(int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			for(int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}

		internal Mesh Duplicate(string newName)
		{
			var m = new Mesh { m_Vertices = Copy(m_Vertices), m_Normals = Copy(m_Normals), m_Tangents = Copy(m_Tangents), m_UV = Copy(m_UV),
				m_Colors = Copy(m_Colors), m_Triangles = Copy(m_Triangles), m_Bounds = m_Bounds };
			m.name = newName;
			return m;
		}

		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

		// Replaces this mesh's data with all the given meshes, each carried through its matrix (when useMatrices is set);
		// a channel that some meshes lack is padded (white for colours, zero otherwise) when any other mesh has it.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var parts = new List<(Mesh mesh, Matrix4x4 matrix)>();
			for(int i = 0; i < combine.Length; i++)
			{
				if(combine[i].mesh == null) { Debug.LogError("Combine mesh instance " + i + " is null."); continue; }
				parts.Add((combine[i].mesh, useMatrices ? combine[i].transform : Matrix4x4.identity));
			}
			bool hasNormals = parts.Exists(p => p.mesh.m_Normals.Length > 0), hasTangents = parts.Exists(p => p.mesh.m_Tangents.Length > 0);
			bool hasUV = parts.Exists(p => p.mesh.m_UV.Length > 0), hasColors = parts.Exists(p => p.mesh.m_Colors.Length > 0);
			var verts = new List<Vector3>(); var norms = new List<Vector3>(); var tans = new List<Vector4>();
			var uvs = new List<Vector2>(); var cols = new List<Color>(); var tris = new List<int>();
			foreach(var (mesh, m) in parts)
			{
				int baseIndex = verts.Count, count = mesh.m_Vertices.Length;
				Matrix4x4 normalMatrix = m.inverse.transpose;
				for(int i = 0; i < count; i++)
				{
					verts.Add(m.MultiplyPoint(mesh.m_Vertices[i]));
					if(hasNormals) norms.Add(i < mesh.m_Normals.Length ? normalMatrix.MultiplyVector(mesh.m_Normals[i]).normalized : Vector3.zero);
					if(hasTangents)
					{
						if(i < mesh.m_Tangents.Length)
						{
							Vector4 t = mesh.m_Tangents[i];
							Vector3 d = m.MultiplyVector(new Vector3(t.x, t.y, t.z)).normalized;
							tans.Add(new Vector4(d.x, d.y, d.z, t.w));
						}
						else tans.Add(Vector4.zero);
					}
					if(hasUV) uvs.Add(i < mesh.m_UV.Length ? mesh.m_UV[i] : Vector2.zero);
					if(hasColors) cols.Add(i < mesh.m_Colors.Length ? mesh.m_Colors[i] : Color.white);
				}
				foreach(int t in mesh.m_Triangles) tris.Add(baseIndex + t);
			}
			m_Vertices = verts.ToArray(); m_Normals = norms.ToArray(); m_Tangents = tans.ToArray();
			m_UV = uvs.ToArray(); m_Colors = cols.ToArray(); m_Triangles = tris.ToArray();
			RecalculateBounds();
		}
	}
}
