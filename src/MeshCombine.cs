using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshCombine : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		// One combine entry per filter, including this object's own MeshFilter, which
		// GetComponentsInChildren also returns.
		CombineInstance[] combine = new CombineInstance[filters.Length];
		for (int i = 0; i < filters.Length; i++) {
			combine[i].mesh = filters[i].sharedMesh;
			// Each piece is carried into this object's space, where the combined mesh is drawn.
			combine[i].transform = transform.worldToLocalMatrix * filters[i].transform.localToWorldMatrix;
			
			// Deactivating the sources also deactivates this object, since its own filter is in
			// the list; it is reactivated below.
			filters[i].gameObject.SetActive(false);
		}
		// A fresh mesh is assigned so the combine does not write into a shared asset.
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		transform.gameObject.SetActive(true);
	}
}
