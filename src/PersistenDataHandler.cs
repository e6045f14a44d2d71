/*
 * Removes duplicate persistent objects for five types. For each type whose static instance is set,
 * it finds every object of that type and destroys the GameObject of each one that isn't the
 * registered instance. Types with no registered instance are left untouched.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PersistenDataHandler
{
	public static void CleanUpPersistentData()
	{
		if (CurrentUser.currentUser != null)
		{
			foreach (CurrentUser o in UnityEngine.Object.FindObjectsOfType(typeof(CurrentUser)))
			{
				if (o != CurrentUser.currentUser)
				{
					// Destroying the whole GameObject also removes any other components on it.
					UnityEngine.Object.Destroy(o.gameObject);
				}
			}
		}
		// The same check repeats for each type, so a new persistent type needs its own block.
		if (AssetBundlesLoader.assetBundlesLoader != null)
		{
			foreach (AssetBundlesLoader o in UnityEngine.Object.FindObjectsOfType(typeof(AssetBundlesLoader)))
			{
				if (o != AssetBundlesLoader.assetBundlesLoader)
				{
					UnityEngine.Object.Destroy(o.gameObject);
				}
			}
		}
		if (SceneHandler.sceneHandler != null)
		{
			foreach (SceneHandler o in UnityEngine.Object.FindObjectsOfType(typeof(SceneHandler)))
			{
				if (o != SceneHandler.sceneHandler)
				{
					UnityEngine.Object.Destroy(o.gameObject);
				}
			}
		}
		if (TalnovoWebView.talnovoWebView != null)
		{
			foreach (TalnovoWebView o in UnityEngine.Object.FindObjectsOfType(typeof(TalnovoWebView)))
			{
				if (o != TalnovoWebView.talnovoWebView)
				{
					UnityEngine.Object.Destroy(o.gameObject);
				}
			}
		}
		if (PersistentSceneData.persistentSceneData != null)
		{
			foreach (PersistentSceneData o in UnityEngine.Object.FindObjectsOfType(typeof(PersistentSceneData)))
			{
				if (o != PersistentSceneData.persistentSceneData)
				{
					UnityEngine.Object.Destroy(o.gameObject);
				}
			}
		}
	}
}
