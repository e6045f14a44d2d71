using UnityEngine;

/// <summary>
/// Grass drawn on the ground with the textures of the current style; Scene.Destylize turns it off.
/// </summary>
public class GrassBatches : MonoBehaviour
{
	public Texture[] textures = new Texture[0];

	public void PlaceGrassBatches(Texture[] textures)
	{
		this.textures = textures;
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}
}
