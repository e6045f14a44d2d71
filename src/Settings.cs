/*
 * On Awake, asks Unity to run at a target of 60 frames per second.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
	void Awake()
	{
		UnityEngine.Application.targetFrameRate = 60;
	}
}
