/*
 * The first instance to start creates a master FoliageWind whose coroutine writes the static
 * windVector into every registered material each frame. Every other instance adds the renderer's
 * shared material at matIndex to that list once, skipping duplicates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FoliageWind : MonoBehaviour {
	
	public static Vector4 windVector = new Vector4 (12, 3.6f, 1, 1);
	public static List<Material> sharedMaterials = new List<Material>();
	int _windPropertyID;
	Material _mat;

	public static FoliageWind masterInstance;

	public int matIndex = 1;

	public IEnumerator UpdateSharedMaterials() {
		int windID = Shader.PropertyToID("_WaveAndDistance");
		while (true) {
			foreach(Material mat in sharedMaterials) {
				mat.SetVector(windID, windVector);
			}
			yield return null;
		}
	}
	
	void Start () {
		if (!masterInstance) {
			GameObject masterObject = new GameObject();
			masterInstance = masterObject.AddComponent<FoliageWind> ();
			masterInstance.StartCoroutine(masterInstance.UpdateSharedMaterials());
		}
		// The master created above reaches its own Start later and is skipped here.
		if (this != masterInstance) {
			Material mat = renderer.sharedMaterials[matIndex];
			if(!sharedMaterials.Contains(mat)) {
				sharedMaterials.Add(mat);
			}

		}
	}
}
