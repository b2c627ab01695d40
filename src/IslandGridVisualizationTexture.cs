using UnityEngine;

public class IslandGridVisualizationTexture : MonoBehaviour {
	public int width = 2048, height = 2048;
	public bool button;
	bool _lastButtonValue;
	Color[] pix;
	Texture2D _texture;

	void Start() {
		SetTexture(width,height);
	}

	void Update() {
		// Toggling button in the inspector, either way, rebuilds the texture.
		if (_lastButtonValue != button) {
			SetTexture(width,height);
			_lastButtonValue = button;
		}
	}

	void SetTexture(int width, int height) {
		var tex = new Texture2D(width,height);
		pix = new Color[tex.width * tex.height];

		// Shifts pixels so that grid origin sits at the texture centre; with width 2048, pixel
		// 1024 maps to grid 0. Rows are shifted by half the height in ColorPixel.
		int centerOffset = width / 2;

		// The last build's texture goes as this one replaces it.
		if (_texture) {
			Destroy(_texture);
		}
		_texture = tex;
		renderer.material.mainTexture = tex;

		for (int y = 0;y < tex.height;y++) {
			for (int x = 0;x < tex.width;x++) {
				pix[y * tex.width + x] = ColorPixel(x,y,centerOffset);
			}
		}

		tex.SetPixels(pix);
		tex.Apply();
	}

	/// <summary>
	/// Green marks a cell holding an island, blue an empty one.
	/// </summary>
	Color ColorPixel(int x, int y, int offset) {
		if (IslandPlacement.instance.DoesContainIsland(x - offset,y - height / 2)){
			return Color.green;
		}
		else {
			return Color.blue;
		}
	}
}
