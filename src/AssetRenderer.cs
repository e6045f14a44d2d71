/*
 * Serializable pairing of a renderer with default and highlighted materials.
 */
using UnityEngine;

[System.Serializable]
public class AssetRenderer {
	
	public Renderer renderer;
	public Material defaultMaterial;
	public Material highlightedMaterial;
	
	public AssetRenderer (Renderer renderer) {
		
		this.renderer = renderer;
	}
}
