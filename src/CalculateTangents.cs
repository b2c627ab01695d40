using UnityEngine;

/// <summary>
/// Computes per-vertex tangents from triangle edges and UV deltas so normal-mapped shading has a
/// tangent basis.
/// </summary>
public class CalculateTangents : MonoBehaviour {
	public MeshFilter mesh;
	
	/// <summary>
	/// Assumes the mesh has uv and normals arrays as long as vertices, and a triangle count that is
	/// a multiple of three.
	/// </summary>
	public static void calculateMeshTangents (Mesh mesh) {
        //speed up math by copying the mesh arrays
        int[] triangles = mesh.triangles;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uv = mesh.uv;
        Vector3[] normals = mesh.normals;
		
        // Read once into locals because each mesh property getter returns a fresh array copy.
        int indexCount = triangles.Length;
        int vertexCount = vertices.Length;
 
        //variable definitions
        Vector3[] tan1 = new Vector3[vertexCount];
        Vector3[] tan2 = new Vector3[vertexCount];
        Vector4[] tangents = new Vector4[vertexCount];
		
        for (long i = 0; i < indexCount; i += 3) {
            //get the triangle indices for each triangle
            long i1 = triangles[i + 0];
            long i2 = triangles[i + 1];
            long i3 = triangles[i + 2];
 
            //get the three vertices that make the faces
            Vector3 v1 = vertices[i1];
            Vector3 v2 = vertices[i2];
            Vector3 v3 = vertices[i3];
 
            //get the texture coordinates
            Vector2 w1 = uv[i1];
            Vector2 w2 = uv[i2];
            Vector2 w3 = uv[i3];
 
            //calculate triangle edges
            float x1 = v2.x - v1.x;
            float x2 = v3.x - v1.x;
            float y1 = v2.y - v1.y;
            float y2 = v3.y - v1.y;
            float z1 = v2.z - v1.z;
            float z2 = v3.z - v1.z;
 
            //calculate edges between UV coordinates
            float s1 = w2.x - w1.x;
            float s2 = w3.x - w1.x;
            float t1 = w2.y - w1.y;
            float t2 = w3.y - w1.y;
 
            //inverse of the determinant of the matrix made by the edges and inverse UV edges.  In the equations, this part is 1/(dS1 * dT2 - dS2 * dT1)
            //A triangle whose UVs are collinear or coincide has a zero determinant and adds no tangent.
            float determinant = s1 * t2 - s2 * t1;
            float r = determinant == 0.0f ? 0.0f : 1.0f / determinant;
			
            //calculate the tangent and bitangents
            Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
            Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);
 
            // Tangents are summed across every triangle sharing a vertex, averaging the basis over
            // shared faces.
            tan1[i1] += sdir;
            tan1[i2] += sdir;
            tan1[i3] += sdir;
            tan2[i1] += tdir;
            tan2[i2] += tdir;
            tan2[i3] += tdir;
        }
		
        //throw the values into the tangents[] array.
        for (long i = 0; i < vertexCount; i++) {
            Vector3 n = normals[i];
            Vector3 t = tan1[i];
 
            //create a tangent vector out of the values we calculated
            Vector3.OrthoNormalize(ref n, ref t);
            tangents[i].x = t.x;
            tangents[i].y = t.y;
            tangents[i].z = t.z;
 
            // The w sign records UV handedness: if the cross of normal and tangent points against
            // the accumulated bitangent, w is -1 so the shader flips the bitangent.
            tangents[i].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[i]) < 0.0f) ? -1.0f : 1.0f;
        }
		
		//put the new tangents back in
		mesh.tangents = tangents;
		
    }
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Recomputes every frame on the filter's mesh instance.
		calculateMeshTangents(mesh.mesh);
		
	}
}
