/*
 * Keeps two touch-zone images framing the selected asset on screen, and gives SelectAndDrag the
 * screen rectangle it hit-tests presses against. SelectAndDrag reports back through
 * TouchInGizmoBounds: while no press lies inside, the images ease to the rectangle's corners at
 * full scale; otherwise they shrink onto the asset's projected body center. Each Update rebuilds
 * the rectangle from six projected bound points, and the zones hide when the selection is cleared
 * elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;


public class TalnovoTouchgizmos : MonoBehaviour
{
	private Game game;
	private X_Asset asset;

	private bool onOff;

	public Image gizmosTouchzoneLeft;
	public Image gizmosTouchzoneRight;

	[HideInInspector]
	public Vector3 leftTargetPosition;
	[HideInInspector]
	public Vector3 rightTargetPosition;
	[HideInInspector]
	public Vector3 targetScale;

	/// <summary>
	/// True collapses both zones onto the asset center.
	/// </summary>
	private bool touchInGizmoBound;

	public Vector3 assetPosition{ get; set; }
	public Vector3 assetUpperLeftBound{ get; set; }
	public Vector3 assetLowerRightBound{ get; set; }


	public void Initialization(Game game)
	{
		this.game = game;
		OnAssetSelected(null);
		TouchInGizmoBounds(false);
	}



	void Update()
	{
		// A deselection made elsewhere is picked up here each frame, hiding both zones.
		if(game.controls.selectAndDrag.GetSelectedAsset() == null)
		{
			OnAssetSelected(null);
		}

		// With no asset or no collider the rectangle is not rebuilt, so SelectAndDrag keeps
		// testing the previous one.
		if(asset == null || asset._collider == null) return;
		assetPosition = GetAssetPosition();
		assetUpperLeftBound = GetAssetUpperLeftPoint();
		assetLowerRightBound = GetAssetLowerRightPoint();

		if(touchInGizmoBound == false)
		{
			leftTargetPosition = assetUpperLeftBound;
			rightTargetPosition = assetLowerRightBound;
			targetScale = Vector3.one;
		}else
		{
			leftTargetPosition = assetPosition;
			rightTargetPosition = assetPosition;
			targetScale = Vector3.zero;
		}


		// Lerp clamps t to 1, so at 60 fps each step covers about 0.83 of the gap, and at 50 fps
		// or slower the zones jump straight to the target.
		gizmosTouchzoneLeft.transform.position = Vector3.Lerp(gizmosTouchzoneLeft.transform.position, leftTargetPosition, 50 * Time.deltaTime);
		gizmosTouchzoneRight.transform.position = Vector3.Lerp(gizmosTouchzoneRight.transform.position, rightTargetPosition, 50 * Time.deltaTime);
		gizmosTouchzoneLeft.transform.localScale = Vector3.Lerp(gizmosTouchzoneLeft.transform.localScale, targetScale, 50 * Time.deltaTime);
		gizmosTouchzoneRight.transform.localScale = Vector3.Lerp(gizmosTouchzoneRight.transform.localScale, targetScale, 50 * Time.deltaTime);
	}


	public void OnAssetSelected(X_Asset asset)
	{
		this.asset = asset;

		if(asset == null)
		{
			onOff = false;
		}
		else
		{
			onOff = true;
		}
		gizmosTouchzoneLeft.enabled = onOff;
		gizmosTouchzoneRight.enabled = onOff;
		if (asset)
		{
			gizmosTouchzoneLeft.color = Color.white;
			gizmosTouchzoneRight.color = Color.white;
		}
	}



	public void TouchInGizmoBounds(bool touchInGizmoBound)
	{
		this.touchInGizmoBound = touchInGizmoBound;
	}


	// -- BOUNDS AND POINTS

	public Vector3 GetAssetPosition()
	{
		return Camera.main.WorldToScreenPoint(asset.anatomy.bodyCenter.position);
	}

	public Vector3 GetAssetUpperLeftPoint()
	{
		Vector3[] outerPoints = GetOuterPoints();
		// Top starts at 0 and left at infinity, so points all below the screen bottom still give a
		// top of 0; the margin is a fiftieth of the screen, 38.4 px left and 21.6 px up on 1920 by
		// 1080.
		float highestValueOfY = 0;
		float lowestValueOfX = Mathf.Infinity;
		foreach (Vector3 point in outerPoints)
		{
			if(point.y > highestValueOfY)
			{
				highestValueOfY = point.y;
			}
			if(point.x < lowestValueOfX)
			{
				lowestValueOfX = point.x;
			}
		}
		return new Vector3(lowestValueOfX, highestValueOfY, 0) + new Vector3(-Screen.width/50f, Screen.height/50f, 0);
	}

	public Vector3 GetAssetLowerRightPoint()
	{
		Vector3[] outerPoints = GetOuterPoints();
		float lowestValueOfY = Mathf.Infinity;
		float highestValueOfX = 0;
		foreach (Vector3 point in outerPoints)
		{
			if(point.y < lowestValueOfY)
			{
				lowestValueOfY = point.y;
			}
			if(point.x > highestValueOfX)
			{
				highestValueOfX = point.x;
			}
		}
		return new Vector3(highestValueOfX, lowestValueOfY, 0) + new Vector3(Screen.width/50f, -Screen.height/50f, 0);
	}

	Vector3[] GetOuterPoints()
	{
		// Six points, the bound center plus and minus each extent axis rather than the eight box
		// corners, projected to screen pixels with Camera.main.
		Vector3[] col = new Vector3[6]
		{

			asset.anatomy.GetBoundCenter() + new Vector3(asset.anatomy.GetExtents().x, 0, 0),
			asset.anatomy.GetBoundCenter() + new Vector3(-asset.anatomy.GetExtents().x, 0, 0),
			asset.anatomy.GetBoundCenter() + new Vector3(0, asset.anatomy.GetExtents().y, 0),
			asset.anatomy.GetBoundCenter() + new Vector3(0, -asset.anatomy.GetExtents().y, 0),
			asset.anatomy.GetBoundCenter() + new Vector3(0, 0, asset.anatomy.GetExtents().z),
			asset.anatomy.GetBoundCenter() + new Vector3(0, 0, -asset.anatomy.GetExtents().z)
		};
		Vector3[] completePointArray = new Vector3[6]
		{

			Camera.main.WorldToScreenPoint(col[0]),
			Camera.main.WorldToScreenPoint(col[1]),
			Camera.main.WorldToScreenPoint(col[2]),
			Camera.main.WorldToScreenPoint(col[3]),
			Camera.main.WorldToScreenPoint(col[4]),
			Camera.main.WorldToScreenPoint(col[5])
		};

		return completePointArray;
	}
}
