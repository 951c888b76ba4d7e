/*
 * Makes a grass patch translucent or opaque through its child renderer's material.
 */
using UnityEngine;
using Debuger;


public class UGrass : MonoBehaviour {
	private Material mat;

	public void SetGrassTranslucence(bool isTrue) {
		// Does nothing until Start has found a renderer.
		if (mat) {
			mat.SetInt("_Underneath", isTrue ? 1 : 0);
			mat.color = isTrue ? new Color(1, 1, 1, 0.5f) : Color.white;
		}
	}

	void Start () {
		var rdr = this.GetComponentInChildren<Renderer>();
		if (rdr) {
			// Renderer.material gives this renderer its own material instance, so the changes do
			// not reach other grass patches.
			mat = rdr.material;
		}
	}
}
