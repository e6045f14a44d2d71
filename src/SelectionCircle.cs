/*
 * Shows a ground circle under one asset while that asset is selected and the editor substate is
 * active. Initialization must run first: it tints the circle with the asset's main color at half
 * alpha, hides it, and tints the fraction circle for character assets or destroys it otherwise.
 * Each LateUpdate, Enabling sets the circles' visibility, and while shown the circle follows the
 * body center at y 0 with no rotation. OnRemove hides both and destroys the object.
 */
using UnityEngine;

public class SelectionCircle : MonoBehaviour 
{
		private Game game;

		private X_Asset asset;
		public GameObject fractionCircle;
		private Renderer fractionCircleRenderer;

		private bool onOff;
		private bool oldOnOff;

		private Renderer renderer;
		private Transform assetCenter;

		public void Initialization(Game game, X_Asset asset)
		{
			this.game = game;
			this.asset = asset;
			assetCenter = asset.transform;
			Color tintColor = new Color(asset.mainColor.r, asset.mainColor.g, asset.mainColor.b, 0.5f);
			renderer = GetComponentInChildren<Renderer>();
			renderer.material.SetColor("_TintColor", tintColor);
			renderer.enabled = false;
			oldOnOff = false;
			SetFractionCircle();
		}

		void SetFractionCircle()
		{
			fractionCircleRenderer = fractionCircle.GetComponentInChildren<Renderer>();
			if(asset.characterAsset)
			{
				fractionCircleRenderer.material.SetColor("_TintColor", asset.characterAsset.GetFractionColor(1));
			}else
			{
				// After Destroy, Unity's overloaded null check makes fractionCircle compare as
				// null, so later frames skip its branches.
				Destroy(fractionCircle);
			}
		}

		void LateUpdate()
		{
			if(asset == null) return;
			if(Enabling() == true)
			{
				PositioningSelectionCircle();
			}
			if(fractionCircle)
			{
				PositioningFractionCircle();
			}
		}

		bool Enabling()
		{
			if(fractionCircle)
			{
				if(game.gui.guiSubState == GuiSubState.editorActive)
				{
					fractionCircleRenderer.enabled = true;
				}else
				{
					fractionCircleRenderer.enabled = false;
				}
				
			}
			// oldOnOff holds last frame's state, so renderer.enabled is written only on a change
			// between shown and hidden.
			if(game.controls.selectAndDrag.GetSelectedAsset() == asset && game.gui.guiSubState == GuiSubState.editorActive)
			{
				onOff = true;
				if(oldOnOff == false)
				{
					renderer.enabled = true;
				}
			}else
			{
				onOff = false;
				if(oldOnOff == true)
				{
					renderer.enabled = false;
				}
			}
			oldOnOff = onOff;
			return onOff;
		}

		void PositioningSelectionCircle()
		{

			transform.position = new Vector3(asset.anatomy.bodyCenter.transform.position.x, 0, asset.anatomy.bodyCenter.transform.position.z);
			transform.rotation = Quaternion.identity;
		}

		void PositioningFractionCircle()
		{
			
		}

		public void OnRemove()
		{
			renderer.enabled = false;
			if(fractionCircleRenderer)
			{
				fractionCircleRenderer.enabled = false;
			}
			Destroy(gameObject);
		}
}
