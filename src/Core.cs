/*
 * Static toolbox shared by the game: it runs and prunes action hook lists, builds 2D look-at
 * rotations and screen positions, fills defaults into savegames parsed from JSON, maps asset and
 * bundle names, and shortens strings. It also builds API and account URLs whose base depends on
 * whether the build is a debug build, converts Unix timestamps, and checks that required pack
 * items were loaded. The methods share no state; each works only on its arguments plus Unity
 * globals such as PlayerPrefs and Input.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

//	This class contains misc algorithms and some toolbox methods

public class Core : MonoBehaviour {

	/// <summary>
	/// Each value is an angle in degrees that GetLookAt2DRotation subtracts, so a sprite drawn
	/// facing that way ends up pointing at the target.
	/// </summary>
	public enum FacingDirection
	{
		UP = 270,
		DOWN = 90,
		LEFT = 180,
		RIGHT = 0,
	}

	public enum TalnovoUrlTarget
	{
		API,
		ACCOUNT,
	}

	public static void TriggerHooks(List<ActionHook> hooks, object[] parameters = null)
	{
		// Looping over a copy lets RemoveHook change the real list mid-loop, which would otherwise
		// break the enumerator.
		foreach (ActionHook h in new List<ActionHook>(hooks))
		{
			if(h.action.Target == null)
			{
				RemoveHook(hooks, h.name);
			}
			else
			{
				h.action(h.parameters, parameters);
			}
		}
	}

	public static void RemoveHook(List<ActionHook> hooks, string hookToRemove)
	{
		foreach (ActionHook h in hooks)
		{
			if(h.name == hookToRemove)
			{
				// The break is needed because the list is being enumerated; only the first hook
				// with a matching name is removed.
				hooks.Remove(h);
				break;
			}
		}
	}

	public static int CreateUniqueInt()
	{
		// Hashes a fresh GUID down to an int and drops its sign.
		return Mathf.Abs(System.Guid.NewGuid().GetHashCode());
	}


	public static Quaternion GetLookAt2DRotation(Vector3 sourcePoint, Vector3 targetPoint, FacingDirection facing)
	{
		Vector3 vectorDistance = targetPoint - sourcePoint;
		float angleDegrees = Mathf.Atan2( vectorDistance.y, vectorDistance.x ) * Mathf.Rad2Deg;
		// For example, a target straight up from the source gives 90 degrees. A sprite facing DOWN
		// (90) then gets 0, and one facing RIGHT (0) gets 90, about the Z axis.
		angleDegrees = angleDegrees - (int)facing;
		return Quaternion.AngleAxis(angleDegrees, Vector3.forward);
	}

	
	public static Vector2 GetScreenPosition(Camera camera, Transform targetTransform)
	{
		if (targetTransform && camera)
		{
			Vector3 vector = camera.WorldToScreenPoint(targetTransform.position);
			// The implicit conversion to Vector2 drops z, which is the depth from the camera.
			return vector;
		}
		
		return Vector2.zero;
	}


	public static bool CheckLongTermToken(string token)
	{
		string tkn = PlayerPrefs.GetString("LongTermToken");
		if (tkn == token) return true;
		return false;
	}


	public static SaveGame ConstructSavegameFromJson(string json, RemoteScene scene, Game game)
	{
		SaveGame savegame = JsonUtility.FromJson<SaveGame>(json);

		// JsonUtility leaves fields missing from the JSON at their defaults, so zero values here
		// are replaced with usable ones.
		if(savegame.cameraLocalPosition == Vector3.zero)
			savegame.cameraLocalPosition = new Vector3(0f, 0f, -5f);

		if(savegame.assetBundleVersion == 0)
			savegame.assetBundleVersion = 1;

		// Set author, if using saved scene from db
		if(scene != null && !string.IsNullOrEmpty(scene.creator))
		{
			// Author should be the one who created the scene in the first place
			savegame.originalAuthor = scene.creator;
			// Edit_author will be changed to the logged in user
			// if we happen to edit a scene loaded from db
			if(game.IsUserLoggedIn())
			{
				savegame.editingAuthor = game.GetCurrentUser().username;
			}
		}

		return savegame;
	}

	public static string CheckAssetName(string assetName)
	{
		switch(assetName)
		{
		case "X_Slingshoot":
			return "X_Controls_Slingshoot";
		default:
			return assetName;
		}
	}

	// Used together with the above function, because
	// prefab names and asset bundle names are different.
	// eg. 'x_slingshoot' - 'x_controls_slingshoot'
	public static string CheckAssetBundleSlug(string assetBundleSlug)
	{
		switch(assetBundleSlug)
		{
		case "x_slingshoot":
			return "x_controls_slingshoot";
		default:
			return assetBundleSlug;
		}
	}

	public static string EllipsifyOverflowString(string sourceString,int length, int startIndex = 0)
	{
		// Strings that fit are only trimmed and get no ellipsis; the length test uses the
		// untrimmed string.
		if(sourceString.Length <= length){
			
			return sourceString.TrimEnd();
			
		}else {
			
			string trimmedString = sourceString.TrimEnd();
			// The clamp keeps the cut within the trimmed string. For example, "Hello world" with
			// length 5 gives "Hello...".
			string reducedString = trimmedString.Substring(startIndex, Mathf.Clamp(length,0,trimmedString.Length - startIndex));
			return reducedString + "...";
		}
	}


	public static string CreateTalnovoUrl(Game game, string endpointPath, TalnovoUrlTarget urlTarget = TalnovoUrlTarget.API)
	{
		string target = "api";
		string baseUrl = game.liveUrlBase;
		
		// Debug builds, which include the editor, go to the stage base instead of the live one.
		if(Debug.isDebugBuild)
		{
			baseUrl = game.stageUrlBase;
		}
		
		switch(urlTarget)
		{
		case TalnovoUrlTarget.ACCOUNT:
			target = "account";
			break;
		default:
			break;
		}
		
		// Trimming the slashes prevents doubled separators, so a base of "base/" and an endpoint
		// of "/login" give "base/api/login".
		string url = baseUrl.TrimEnd('/') + "/" + target;
		Debug.Log(url + "/" + endpointPath.TrimStart('/'));
		return url + "/" + endpointPath.TrimStart('/');
	}

	public static System.DateTime UnixTimeStampToDateTime( long unixTimeStamp )
	{
		// Unix timestamp is seconds past epoch
		System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
		// The result is in UTC.
		dateTime = dateTime.AddSeconds( unixTimeStamp );
		return dateTime;
	}

	/// <summary>
	/// Returns true when an item is missing, so true means failure. It stops at and logs only the
	/// first missing slug.
	/// </summary>
	public static bool CheckLoadedItems(PackItem[] requiredAssets, X_Item[] loadedItems)
	{
		bool hasError = false;
		foreach(PackItem item in requiredAssets)
		{
			bool hasMatch = false;
			foreach(X_Item loadedItem in loadedItems)
			{
				if(loadedItem.slug == item.slug)
				{
					hasMatch = true;
					break;
				}
			}

			if(!hasMatch)
			{
				Debug.LogError("Item not found: " + item.slug);
				hasError = true;
				break;
			}
		}

		return hasError;
	}

	public static float GetInputAsFloat(string key)
    {
        // Returns 1 while the named key is held and 0 otherwise.
        if (Input.GetKey(key))
        {
            return 1f;
        }

        return 0f;
    }
}
