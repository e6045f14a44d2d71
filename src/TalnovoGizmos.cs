/*
 * Collects every Gizmo child, inactive ones included, initializes each, and starts with all
 * hidden. SwitchOnOff gives each gizmo the asset and activates only the one whose index equals
 * currentGizmo, which NextGizmo cycles between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class TalnovoGizmos : MonoBehaviour
{
	private Game game;
	private Gizmo[] gizmos;
	private int currentGizmo;
	public RotationGizmo rotationGizmo{get; set;}
	public ScaleGizmo scaleGizmo{ get; set; }


	public void Initialization(Game game)
	{
		this.game = game;
		InitializeGizmos();
	}

	void InitializeGizmos()
	{
		rotationGizmo = GetComponentInChildren<RotationGizmo>(true);
		scaleGizmo = GetComponentInChildren<ScaleGizmo>(true);
		gizmos = GetComponentsInChildren<Gizmo>(true);
		foreach (Gizmo gizmo in gizmos)
		{ 
			gizmo.Initialization(game);
		}
		SwitchOnOff(false, null);
	}

	public void NextGizmo()
	{
		
		currentGizmo++;
		if (currentGizmo > 1) currentGizmo = 0;
	}

	public void SwitchOnOff(bool onOff, X_Asset asset = null)
	{
		int i = 0;
		foreach (Gizmo gizmo in gizmos)
		{
			gizmo.asset = asset;
			// Adds half white to the main color: (0.2, 0.4, 0.6, 1) becomes (0.7, 0.9, 1.1, 1.5).
			if(asset) gizmo.image.color = asset.mainColor + (Color.white / 2);
			gizmo.SetActive(onOff && i == currentGizmo);
			i++;
		}
	}
}
